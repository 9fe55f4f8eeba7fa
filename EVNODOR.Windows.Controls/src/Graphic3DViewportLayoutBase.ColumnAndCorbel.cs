/*
 * Draws a concrete column with one or two corbels in the Eyeshot model, taking all sizes in
 * millimetres from Pos2Draw. The column's side view is traced as one closed polyline in the YZ
 * plane (mesh2D), with Y running across the column depth 0..hcol and Z along its length 0..lineZ.
 * Corbels that are not merged into that outline get their own closed loops: mesh2D_1 on the Y < 0
 * face and mesh2D_2 beyond Y = hcol. An end of the column is drawn as an irregular random edge
 * when its length L1col or L2col is negative. Each outline becomes a region that is meshed and
 * extruded along X; for T and K corbels whose width bc differs from bcol, the column is instead
 * built as a solid and the joint profile is cut from it. Each list is walked as one polygon, so
 * its points must be appended in the order the edges run around the shape.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.Extended;
using EVNODOR.Windows.Commands;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase : devDept.Eyeshot.Model
    {       
        /// <summary>
        /// Główny algorytm rysujący słup ze wspornikiem
        /// </summary>
        protected void CreateColumnandCorbel()
        {
            // corbelTyp selects the profile: "M", "R", "G" and "S" give a plain corbel, "T" adds a
            // trapezoid joint and "K" a toothed joint; any other value adds no corbel points.
            string corbelTyp = Pos2Draw.ConstructiveSpec.CorbelType;
            bool isDoubleCorbel = Pos2Draw.ConstructiveSpec.IsDoubleCorbel;

            // hcol is the column depth along Y and bcol its width along X (the extrusion
            // direction); hc and lc are the corbel height and projection; lsc is the horizontal
            // run and evnodor the rise of the chamfer at the corbel tip.
            double bcol = Pos2Draw.Geometry.Bcol[Linear.mm];
            double hcol = Pos2Draw.Geometry.Hcol[Linear.mm];
            double L1col = Pos2Draw.Geometry.L1col[Linear.mm];
            double L2col = Pos2Draw.Geometry.L2col[Linear.mm];
            double bc = Pos2Draw.Geometry.Bc[Linear.mm];
            double hc = Pos2Draw.Geometry.Hc[Linear.mm];
            double lc = Pos2Draw.Geometry.Lc[Linear.mm];
            double evnodor = Pos2Draw.Geometry.Evnodor[Linear.mm];
            double lsc = Pos2Draw.Geometry.Lsc[Linear.mm];
            // maxHeight caps the column lengths drawn above and below the corbel. For SlupBeton it
            // is at least 300 and grows with hcol (hcol = 400 gives 420); otherwise it is 250.
            double maxHeight = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.SlupBeton ? Math.Max(300, hcol + 20) : 250;
            double Lcor = L1col;
            double Lcor2 = L2col;
            // A negative or too large length is replaced by maxHeight; a negative one also makes
            // that end irregular further down.
            if (L1col < 0 || L1col > maxHeight)
                Lcor = maxHeight;
            if (L2col < 0 || L2col > maxHeight)
                Lcor2 = maxHeight;


            // The random offsets make the irregular end edges. rnd.Next(-10, 10) yields -10..9 and
            // rnd.Next(-5, 5) yields -5..4, so each step varies by those amounts around
            // rndHeightSpan.
            Random rnd = new Random();
            int rndMaxError = 10;
            int rndMaxError2 = 5;
            double rndHeightSpan = 25.1;

            IList<Point3D> mesh2D = new List<Point3D>();
            IList<Point3D> mesh2D_1 = new List<Point3D>();
            IList<Point3D> mesh2D_2 = new List<Point3D>();

            // The outline starts at the bottom corner on the far face (Y = hcol, Z = 0) and runs
            // toward Y = 0 along the bottom end.
            mesh2D.Add(new Point3D(0, hcol, 0));
            Point3D point;
            // spanCount is the number of whole 25.1 mm steps across the depth; hcol = 400 gives
            // 15, so 14 random points are added before the corner.
            int spanCount = Convert.ToInt32(Math.Truncate(hcol / rndHeightSpan));
            double currentHeight = hcol;
            // A negative L2col draws the bottom end as a jagged line; otherwise it is a single
            // straight edge.
            if (L2col < 0)
            {
                for (int i = 0; i < spanCount - 1; i++)
                {
                    // Each step moves 25.1 mm toward Y = 0 plus a random -10..9, and the point's Z
                    // wobbles by -5..4 around zero.
                    currentHeight = currentHeight - rndHeightSpan + rnd.Next(-rndMaxError, rndMaxError);
                    point = new Point3D(0, currentHeight, rnd.Next(-rndMaxError2, rndMaxError2));
                    mesh2D.Add(new Point3D(point.X, point.Y, point.Z));
                }
                // The corner reuses the last random Z, so the edge stays continuous where it meets
                // the Y = 0 face.
                mesh2D.Add(new Point3D(0, 0, mesh2D.Last().Z));
            }
            else
            {
                mesh2D.Add(new Point3D(0, 0, 0));
            }
            
            // Z layout along the column: 0..Lcor2 lies below the corbel, lineZ_2..lineZ_2 + hc is
            // the corbel, then Lcor lies above it, ending at lineZ.
            double lineZ = Lcor + hc + Lcor2;
            double lineZ_2 = Lcor2;
            if (corbelTyp == "M")
            {
                // When the corbel is as wide as the column (within 0.1 mm), its profile is folded
                // into the column outline itself. No separate corbel mesh is made then, matching
                // the condition checked before the corbel meshes are built.
                if (Math.Abs(bcol - bc) < 0.1)
                {
                    mesh2D.Add(new Point3D(0, 0, lineZ_2));
                    // Corbel profile on the Y < 0 side: the bottom runs out to lc - lsc, the
                    // chamfer rises to evnodor at the tip, and the front face goes up to hc.
                    mesh2D.Add(new Point3D(0, -(lc - lsc), lineZ_2));
                    mesh2D.Add(new Point3D(0, -lc, lineZ_2 + evnodor));
                    mesh2D.Add(new Point3D(0, -lc, lineZ_2 + hc));
                    mesh2D.Add(new Point3D(0, 0, lineZ_2 + hc));
                    mesh2D.Add(new Point3D(0, 0, lineZ));
                }
                else
                {
                    // With different widths the corbel becomes its own closed loop, starting and
                    // ending at (0, 0, lineZ_2), and the column face stays straight.
                    mesh2D_1.Add(new Point3D(0, 0, lineZ_2));
                    mesh2D_1.Add(new Point3D(0, -(lc - lsc), lineZ_2));
                    mesh2D_1.Add(new Point3D(0, -lc, lineZ_2 + evnodor));
                    mesh2D_1.Add(new Point3D(0, -lc, lineZ_2 + hc));
                    mesh2D_1.Add(new Point3D(0, 0, lineZ_2 + hc));
                    mesh2D_1.Add(new Point3D(0, 0, lineZ_2));
                    // The column outline goes straight up the Y = 0 face to the top end.
                    mesh2D.Add(new Point3D(0, 0, lineZ));
                }
            }
            else if (corbelTyp == "T")
            {
                // Tj and Uj shape the trapezoid joint. It starts Uj above the corbel bottom,
                // reaches Tj into the column with Tj/2 slopes at both ends, and closes at the
                // corbel top.
                var Tj = Pos2Draw.Geometry.Tj[Linear.mm];
                var Uj = Pos2Draw.Geometry.Uj[Linear.mm];
                // The column outline gets a recess into its face (toward positive Y) where the
                // joint sits.
                mesh2D.Add(new Point3D(0, 0, lineZ_2 + Uj));
                mesh2D.Add(new Point3D(0, Tj, lineZ_2 + Uj + Tj / 2));
                mesh2D.Add(new Point3D(0, Tj, lineZ_2 + hc - Tj / 2));
                mesh2D.Add(new Point3D(0, 0, lineZ_2 + hc));
                mesh2D.Add(new Point3D(0, 0, lineZ));

                // The corbel loop repeats the same joint edge, so the joint fills the recess. It
                // then continues over the corbel top, down the tip and along the chamfered bottom
                // back to its start.
                mesh2D_1.Add(new Point3D(0, 0, lineZ_2));
                mesh2D_1.Add(new Point3D(0, 0, lineZ_2 + Uj));
                mesh2D_1.Add(new Point3D(0, Tj, lineZ_2 + Uj + Tj / 2));
                mesh2D_1.Add(new Point3D(0, Tj, lineZ_2 + hc - Tj / 2));
                mesh2D_1.Add(new Point3D(0, 0, lineZ_2 + hc));
                mesh2D_1.Add(new Point3D(0, -lc, lineZ_2 + hc));
                mesh2D_1.Add(new Point3D(0, -lc, lineZ_2 + evnodor));
                mesh2D_1.Add(new Point3D(0, -(lc - lsc), lineZ_2));
                mesh2D_1.Add(new Point3D(0, 0, lineZ_2));
            }
            else if (corbelTyp == "K")
            {
                var Tj = Pos2Draw.Geometry.Tj[Linear.mm];
                // The K joint has seven vertical segments of height hSquare that alternate between
                // Y = Tj and Y = 0, linked by slopes that each rise Tj/2. There are eight such
                // rises counting the first and last, hence (nSquare + 1) * Tj / 2. For hc = 400
                // and Tj = 20, hSquare = (400 - 80) / 7 ≈ 45.71.
                const int nSquare = 7;
                double hSquare = (hc - (nSquare + 1) * Tj / 2) / nSquare;
                // ptS1 and ptS2 are the lower and upper ends of the current segment; the first
                // segment sits at Y = Tj.
                Point3D ptS1 = new Point3D(0, Tj, lineZ_2 + Tj / 2);
                Point3D ptS2 = new Point3D(0, Tj, lineZ_2 + Tj / 2 + hSquare);

                mesh2D.Add(new Point3D(0, 0, lineZ_2));
                mesh2D.Add(new Point3D(ptS1.X, ptS1.Y, ptS1.Z));
                mesh2D.Add(new Point3D(ptS2.X, ptS2.Y, ptS2.Z));

                mesh2D_1.Add(new Point3D(0, 0, lineZ_2));
                mesh2D_1.Add(new Point3D(ptS1.X, ptS1.Y, ptS1.Z));
                mesh2D_1.Add(new Point3D(ptS2.X, ptS2.Y, ptS2.Z));
                // Each pass lifts both ends by hSquare + Tj/2 and flips the side: odd passes go to
                // Y = 0 and even ones to Y = Tj, so segments 0, 2, 4 and 6 lie at Tj. Fresh points
                // are added so that later changes to ptS1 and ptS2 do not reach the list entries.
                for (int i = 1; i < nSquare; i++)
                {
                    ptS1.Z += hSquare + Tj / 2;
                    ptS2.Z += hSquare + Tj / 2;
                    if(i % 2 == 0)
                    {
                        ptS1.Y = Tj;
                        ptS2.Y = Tj;
                    }  
                    else
                    {
                        ptS1.Y = 0;
                        ptS2.Y = 0;
                    }
                    mesh2D.Add(new Point3D(ptS1.X, ptS1.Y, ptS1.Z));
                    mesh2D.Add(new Point3D(ptS2.X, ptS2.Y, ptS2.Z));

                    mesh2D_1.Add(new Point3D(ptS1.X, ptS1.Y, ptS1.Z));
                    mesh2D_1.Add(new Point3D(ptS2.X, ptS2.Y, ptS2.Z));

                }
                // This final slope returns to Y = 0. Its Z works out to lineZ_2 + Tj/2 + 7·hSquare
                // + 7·Tj/2 = lineZ_2 + hc, which is the corbel top.
                ptS1.Y = 0;
                ptS1.Z += hSquare + Tj / 2;

                mesh2D.Add(new Point3D(ptS1.X, ptS1.Y, ptS1.Z));
                mesh2D.Add(new Point3D(0, 0, lineZ));

                mesh2D_1.Add(new Point3D(ptS1.X, ptS1.Y, ptS1.Z));
                // The corbel loop continues from the joint over the top, then around the tip and
                // chamfer, and closes at its start.
                mesh2D_1.Add(new Point3D(0, 0, lineZ_2 + hc));
                mesh2D_1.Add(new Point3D(0, -lc, lineZ_2 + hc));
                mesh2D_1.Add(new Point3D(0, -lc, lineZ_2 + evnodor));
                mesh2D_1.Add(new Point3D(0, -(lc - lsc), lineZ_2));
                mesh2D_1.Add(new Point3D(0, 0, lineZ_2));

            }
            else if (corbelTyp == "R" || corbelTyp == "G" || corbelTyp == "S")
            {
                // R, G and S share the plain profile: a separate corbel loop with a straight
                // column face.
                mesh2D_1.Add(new Point3D(0, 0, lineZ_2));
                mesh2D_1.Add(new Point3D(0, -(lc - lsc), lineZ_2));
                mesh2D_1.Add(new Point3D(0, -lc, lineZ_2 + evnodor));
                mesh2D_1.Add(new Point3D(0, -lc, lineZ_2 + hc));
                mesh2D_1.Add(new Point3D(0, 0, lineZ_2 + hc));
                mesh2D_1.Add(new Point3D(0, 0, lineZ_2));
                mesh2D.Add(new Point3D(0, 0, lineZ));
            }
            // A negative L1col makes the top end jagged, stepping from Y = 0 toward hcol around Z
            // = lineZ; otherwise the top is a straight edge.
            if (L1col < 0)
            {
                currentHeight = 0;
                for (int i = 0; i < spanCount - 1; i++)
                {
                    currentHeight = currentHeight + rndHeightSpan + rnd.Next(-rndMaxError, rndMaxError);
                    point = new Point3D(0, currentHeight, lineZ + rnd.Next(-rndMaxError2, rndMaxError2));
                    mesh2D.Add(new Point3D(point.X, point.Y, point.Z));
                }
                // The corner at Y = hcol keeps the last random Z, so the top edge meets the far
                // face continuously.
                mesh2D.Add(new Point3D(0, hcol, mesh2D.Last().Z));
            }
            else
            {
                mesh2D.Add(new Point3D(0, hcol, lineZ));
            }
            // The second corbel sits on the far face (Y = hcol). The column outline now runs
            // downward, so points go from the corbel top to its bottom, mirroring the first corbel
            // with Y measured from hcol.
            if (isDoubleCorbel)
            {
                if (corbelTyp == "M")
                {
                    if (Math.Abs(bcol - bc) < 0.1)
                    {
                        // As in the single M case, equal widths fold this corbel, which points out
                        // to hcol + lc, into the column outline.
                        mesh2D.Add(new Point3D(0, hcol, lineZ_2 + hc));
                        mesh2D.Add(new Point3D(0, hcol + lc, lineZ_2 + hc));
                        mesh2D.Add(new Point3D(0, hcol + lc, lineZ_2 + evnodor));
                        mesh2D.Add(new Point3D(0, hcol + lc - lsc, lineZ_2));
                        mesh2D.Add(new Point3D(0, hcol, lineZ_2));
                    }
                    else
                    {
                        // This is a separate closed loop that starts and ends at (0, hcol, lineZ_2
                        // + hc).
                        mesh2D_2.Add(new Point3D(0, hcol, lineZ_2 + hc));
                        mesh2D_2.Add(new Point3D(0, hcol + lc, lineZ_2 + hc));
                        mesh2D_2.Add(new Point3D(0, hcol + lc, lineZ_2 + evnodor));
                        mesh2D_2.Add(new Point3D(0, hcol + lc - lsc, lineZ_2));
                        mesh2D_2.Add(new Point3D(0, hcol, lineZ_2));
                        mesh2D_2.Add(new Point3D(0, hcol, lineZ_2 + hc));
                    }
                }
                else if (corbelTyp == "T")
                {
                    var Tj = Pos2Draw.Geometry.Tj[Linear.mm];
                    var Uj = Pos2Draw.Geometry.Uj[Linear.mm];
                    // The recess goes into the column from the far face, toward hcol - Tj, top
                    // first.
                    mesh2D.Add(new Point3D(0, hcol, lineZ_2 + hc));
                    mesh2D.Add(new Point3D(0, hcol - Tj, lineZ_2 + hc - Tj / 2));
                    mesh2D.Add(new Point3D(0, hcol - Tj, lineZ_2 + Uj + Tj / 2));
                    mesh2D.Add(new Point3D(0, hcol, lineZ_2 + Uj));

                    mesh2D_2.Add(new Point3D(0, hcol, lineZ_2 + hc));
                    mesh2D_2.Add(new Point3D(0, hcol - Tj, lineZ_2 + hc - Tj / 2));
                    mesh2D_2.Add(new Point3D(0, hcol - Tj, lineZ_2 + Uj + Tj / 2));
                    mesh2D_2.Add(new Point3D(0, hcol, lineZ_2 + Uj));
                    // After the joint the loop continues down, out along the chamfered bottom to
                    // hcol + lc, and back over the top.
                    mesh2D_2.Add(new Point3D(0, hcol, lineZ_2));
                    mesh2D_2.Add(new Point3D(0, hcol + lc - lsc, lineZ_2));
                    mesh2D_2.Add(new Point3D(0, hcol + lc, lineZ_2 + evnodor));
                    mesh2D_2.Add(new Point3D(0, hcol + lc, lineZ_2 + hc));
                    mesh2D_2.Add(new Point3D(0, hcol, lineZ_2 + hc));
                }
                else if (corbelTyp == "K")
                {
                    // The mirrored K teeth start at the corbel top with the first segment at hcol
                    // - Tj. Each pass lowers both ends by hSquare + Tj/2; odd passes sit at hcol
                    // and even ones at hcol - Tj, so the last segment ends Tj/2 above lineZ_2.
                    mesh2D.Add(new Point3D(0, hcol, lineZ_2 + hc));
                    var Tj = Pos2Draw.Geometry.Tj[Linear.mm];
                    const int nSquare = 7;
                    double hSquare = (hc - (nSquare + 1) * Tj / 2) / nSquare;
                    Point3D ptS1 = new Point3D(0, hcol - Tj, lineZ_2 + hc - Tj / 2);
                    Point3D ptS2 = new Point3D(0, hcol - Tj, lineZ_2 + hc - Tj / 2 - hSquare);

                    mesh2D.Add(new Point3D(ptS1.X, ptS1.Y, ptS1.Z));
                    mesh2D.Add(new Point3D(ptS2.X, ptS2.Y, ptS2.Z));

                    mesh2D_2.Add(new Point3D(0, hcol, lineZ_2 + hc));
                    mesh2D_2.Add(new Point3D(ptS1.X, ptS1.Y, ptS1.Z));
                    mesh2D_2.Add(new Point3D(ptS2.X, ptS2.Y, ptS2.Z));
                    for (int i = 1; i < nSquare; i++)
                    {
                        ptS1.Z -= hSquare + Tj / 2;
                        ptS2.Z -= hSquare + Tj / 2;
                        if (i % 2 == 0)
                        {
                            ptS1.Y = hcol - Tj;
                            ptS2.Y = hcol - Tj;
                        }
                        else
                        {
                            ptS1.Y = hcol;
                            ptS2.Y = hcol;
                        }
                        mesh2D.Add(new Point3D(ptS1.X, ptS1.Y, ptS1.Z));
                        mesh2D.Add(new Point3D(ptS2.X, ptS2.Y, ptS2.Z));

                        mesh2D_2.Add(new Point3D(ptS1.X, ptS1.Y, ptS1.Z));
                        mesh2D_2.Add(new Point3D(ptS2.X, ptS2.Y, ptS2.Z));

                    }
                    // This final slope runs from that last segment back to the face at the corbel
                    // bottom.
                    mesh2D.Add(new Point3D(0, hcol, lineZ_2));

                    mesh2D_2.Add(new Point3D(0, hcol, lineZ_2));
                    mesh2D_2.Add(new Point3D(0, hcol + (lc - lsc), lineZ_2));
                    mesh2D_2.Add(new Point3D(0, hcol + lc, lineZ_2 + evnodor));
                    mesh2D_2.Add(new Point3D(0, hcol + lc, lineZ_2 + hc));
                    mesh2D_2.Add(new Point3D(0, hcol, lineZ_2 + hc));

                }
                else if (corbelTyp == "R" || corbelTyp == "G" || corbelTyp == "S")
                {
                    mesh2D_2.Add(new Point3D(0, hcol, lineZ_2 + hc));
                    mesh2D_2.Add(new Point3D(0, hcol + lc, lineZ_2 + hc));
                    mesh2D_2.Add(new Point3D(0, hcol + lc, lineZ_2 + evnodor));
                    mesh2D_2.Add(new Point3D(0, hcol + lc - lsc, lineZ_2));
                    mesh2D_2.Add(new Point3D(0, hcol, lineZ_2));
                    mesh2D_2.Add(new Point3D(0, hcol, lineZ_2 + hc));
                }
            }
            // The closing point equals the start, completing the column outline.
            mesh2D.Add(new Point3D(0, hcol, 0));

            // For T or K corbels of a different width, the column is built as a solid and the
            // joint is cut only over the corbel width. A recess in mesh2D, extruded by bcol, would
            // run through the whole column width.
            if ((corbelTyp == "T" || corbelTyp == "K") && Math.Abs(bcol - bc) > 0.1)
            {
                // This is the plain column outline in 2D: the first coordinate holds what mesh2D
                // holds in Y and the second what it holds in Z. The ends get new random points,
                // generated the same way as above.
                List<Point2D> ptoExtruded = new List<Point2D>() { new Point2D(hcol, 0) };
                spanCount = Convert.ToInt32(Math.Truncate(hcol / rndHeightSpan));
                currentHeight = hcol;

                Point2D point2D;
                if (L2col < 0)
                {
                    for (int i = 0; i < spanCount - 1; i++)
                    {
                        currentHeight = currentHeight - rndHeightSpan + rnd.Next(-rndMaxError, rndMaxError);
                        point2D = new Point2D(currentHeight, rnd.Next(-rndMaxError2, rndMaxError2));
                        ptoExtruded.Add(new Point2D(point2D.X, point2D.Y));
                    }
                    ptoExtruded.Add(new Point2D(0, ptoExtruded.Last().Y));
                }
                else
                {
                    ptoExtruded.Add(new Point2D(0, 0));
                }

                // The Y = 0 face runs straight from bottom to top; the joint is removed from the
                // solid afterwards.
                ptoExtruded.Add(new Point2D(0, lineZ));

                if (L1col < 0)
                {
                    currentHeight = 0;
                    for (int i = 0; i < spanCount - 1; i++)
                    {
                        currentHeight = currentHeight + rndHeightSpan + rnd.Next(-rndMaxError, rndMaxError);
                        point2D = new Point2D(currentHeight, lineZ + rnd.Next(-rndMaxError2, rndMaxError2));
                        ptoExtruded.Add(new Point2D(point2D.X, point2D.Y));
                    }
                    ptoExtruded.Add(new Point2D(hcol, ptoExtruded.Last().Y));
                }
                else
                {
                    ptoExtruded.Add(new Point2D(hcol, lineZ));
                }
                ptoExtruded.Add(new Point2D(hcol, 0));

                var Tj = Pos2Draw.Geometry.Tj[Linear.mm];
                var Uj = Pos2Draw.Geometry.Uj[Linear.mm];
                // ptoCor is the region cut from the column: the joint profile plus the corbel's
                // rectangle out to -lc. The part with a negative first coordinate lies outside the
                // column outline.
                var ptoCor = new List<Point2D>();
                if (corbelTyp == "T")
                {
                    ptoCor.Add(new Point2D(0, lineZ_2 + Uj));
                    ptoCor.Add(new Point2D(Tj, lineZ_2 + Uj + Tj / 2));
                    ptoCor.Add(new Point2D(Tj, lineZ_2 + hc - Tj / 2));
                    ptoCor.Add(new Point2D(0, lineZ_2 + hc));
                    ptoCor.Add(new Point2D(-lc, lineZ_2 + hc));
                    ptoCor.Add(new Point2D(-lc, lineZ_2));
                    ptoCor.Add(new Point2D(0, lineZ_2 + Uj));
                }
                else if (corbelTyp == "K")
                {
                    // This uses the same tooth layout as the K corbel loop above, in 2D.
                    const int nSquare = 7;
                    double hSquare = (hc - (nSquare + 1) * Tj / 2) / nSquare;
                    Point2D ptS1 = new Point2D(Tj, lineZ_2 + Tj / 2);
                    Point2D ptS2 = new Point2D(Tj, lineZ_2 + Tj / 2 + hSquare);

                    ptoCor.Add(new Point2D(0, lineZ_2));
                    ptoCor.Add(new Point2D(ptS1.X, ptS1.Y));
                    ptoCor.Add(new Point2D(ptS2.X, ptS2.Y));
                    for (int i = 1; i < nSquare; i++)
                    {
                        ptS1.Y += hSquare + Tj / 2;
                        ptS2.Y += hSquare + Tj / 2;
                        if (i % 2 == 0)
                        {
                            ptS1.X = Tj;
                            ptS2.X = Tj;
                        }
                        else
                        {
                            ptS1.X = 0;
                            ptS2.X = 0;
                        }
                        ptoCor.Add(new Point2D(ptS1.X, ptS1.Y));
                        ptoCor.Add(new Point2D(ptS2.X, ptS2.Y));
                    }
                    ptS1.X = 0;
                    ptS1.Y += hSquare + Tj / 2;
                    ptoCor.Add(new Point2D(ptS1.X, ptS1.Y));
                    ptoCor.Add(new Point2D(-lc, lineZ_2 + hc));
                    ptoCor.Add(new Point2D(-lc, lineZ_2));
                    ptoCor.Add(new Point2D(0, lineZ_2));
                }

                // The outline is extruded into a B-rep of width bcol. The cut region is shifted by
                // (bcol - bc)/2, the same shift the corbel mesh gets, so the recess matches the
                // corbel's width bc.
                var line = new LinearPath(Plane.YZ, ptoExtruded.ToArray());
                var region = new Region(line);
                var extruded = region.ExtrudeAsBrep(-bcol, 0, 0.001);
                var line2 = new LinearPath(Plane.YZ, ptoCor.ToArray());
                var zoneSubstract = new Region(line2);
                zoneSubstract.Translate((bcol - bc) / 2,0,0);
                extruded.ExtrudeRemove(zoneSubstract, bc);

                if (isDoubleCorbel)
                {
                    // This mirrors the cut profile onto the far face (first coordinate becomes
                    // hcol - x). It changes the points in ptoCor in place, so it has to come after
                    // the first cut.
                    foreach (var p in ptoCor)
                    {
                        p.X = hcol - p.X;
                    }

                    var line2_2 = new LinearPath(Plane.YZ, ptoCor.ToArray());
                    var zoneSubstract2 = new Region(line2_2);
                    zoneSubstract2.Translate((bcol - bc) / 2, 0, 0);
                    extruded.ExtrudeRemove(zoneSubstract2, -bc);
                }
                extruded.EntityData = "Column";
                extruded.MaterialName = Graphic3DViewportLayoutBase.concreteMatName;
                extruded.LineWeight = 0.1f;
                // The solid is added in gray with alpha 50, so it is semi-transparent.
                Entities.Add(extruded, "Default", System.Drawing.Color.FromArgb(50, System.Drawing.Color.Gray));
            }
            else
            {
                // In every other case the whole column outline is meshed and extruded by bcol
                // along X.
                var line = new LinearPath(mesh2D);
                var region = new Region(line);
                var mesh = region.ConvertToMesh(0.15, Mesh.natureType.Smooth);
                mesh.ExtrudePlanar(new Vector3D(bcol, 0, 0));

                mesh.EntityData = "Column";
                mesh.Selectable = false;
                mesh.LineWeight = 0.1f;

                AddEntityWithMaterial(ref mesh, concreteMatName, "Default");
            }
            // Separate corbel meshes are built unless the M corbel was folded into the column. The
            // loop is extruded by bc and shifted by (bcol - bc)/2 to centre it in the column
            // width; for bcol = 400 and bc = 300 the corbel spans X = 50..350.
            if(corbelTyp != "M" || Math.Abs(bcol - bc) > 0.1)
            {
                var line2 = new LinearPath(mesh2D_1);
                var region2 = new Region(line2);
                var mesh2 = region2.ConvertToMesh(0.15, Mesh.natureType.Smooth);
                mesh2.ExtrudePlanar(new Vector3D(bc, 0, 0));
                mesh2.Translate((bcol - bc) / 2, 0, 0);
                mesh2.EntityData = "Corbel";
                mesh2.Selectable = false;
                mesh2.LineWeight = 0.1f;

                AddEntityWithMaterial(ref mesh2, concreteMatName2, "Default");

                // The second corbel loop gets the same width and centring and is tagged "Corbel2".
                if (isDoubleCorbel)
                {
                    var line3 = new LinearPath(mesh2D_2);
                    var region3 = new Region(line3);
                    var mesh3 = region3.ConvertToMesh(0.15, Mesh.natureType.Smooth);
                    mesh3.ExtrudePlanar(new Vector3D(bc, 0, 0));
                    mesh3.EntityData = "Corbel2";
                    mesh3.Selectable = false;
                    mesh3.Translate((bcol - bc) / 2, 0, 0);
                    mesh3.LineWeight = 0.1f;

                    AddEntityWithMaterial(ref mesh3, concreteMatName2, "Default");
                }

            }
        }

    }
}
