/*
 * Builds Eyeshot meshes for a connection drawing and checks DSTV input. The two frame methods read
 * millimetre dimensions from Pos2Draw and trace a closed outline point by point in the YZ plane,
 * with X fixed at 0. They turn that outline into a Region, mesh it, extrude it along X and pass it
 * to AddEntityWithMaterial with the concrete material. Ends where a member carries on are drawn as
 * randomly jittered break lines. The profile and plate methods return flat, unextruded XY-plane
 * meshes made from lines, arcs or a rectangle minus circles, and IsDstvInputValid only reads
 * Pos2Draw and compares dimension sums.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using devDept.Eyeshot;
using devDept.Graphics;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Eyeshot.Translators;

using System.Windows.Controls.Primitives;


using System.Windows;
using Size = System.Windows.Size;
using Point = devDept.Geometry.Point3D;
using Rectangle = System.Windows.Shapes.Rectangle;

using Viewport = devDept.Eyeshot.Viewport;

using System.Windows.Media;

using EVNODOR.Contracts;
using HDFrame.Measurement;

namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase : Model
    {

        #region Public Member
        /// <summary>
        /// Draws a block of height hcol with a beam outline of depth hc hanging below it. Along Z
        /// the layout is l2col, then hc, then l1col, with each side length clamped first.
        /// </summary>
        protected void CreateFrameCorner()
        {

            double bcol = Pos2Draw.Geometry.Bcol[HDFrame.Measurement.Linear.mm];
            double hcol = Pos2Draw.Geometry.Hcol[HDFrame.Measurement.Linear.mm];
            double l1col = Pos2Draw.Geometry.L1col[HDFrame.Measurement.Linear.mm];
            double l2col = Pos2Draw.Geometry.L2col[HDFrame.Measurement.Linear.mm];

            double bc = Pos2Draw.Geometry.Bc[HDFrame.Measurement.Linear.mm];
            double hc = Pos2Draw.Geometry.Hc[HDFrame.Measurement.Linear.mm];

            // Evaluates to hc + 50 for every hc, because Math.Min(400, hc + 50) is never larger
            // than hc + 50. For example, hc = 500 gives 550.
            double y2 = Math.Max(Math.Min(400, hc + 50), hc + 50);
            double z;
            // Unseeded Random that supplies the break-line jitter, so the drawn outline can differ
            // from call to call.
            var rand = new Random();
            // Each break step moves about rgLength along the edge, shifted by Random.Next(-10,
            // 10), which is -10..9 because the upper bound is exclusive. Sideways offsets are
            // -5..4.
            int rgVertikalBar = 10;
            int rgHorizontalBar = 5;
            double rgLength = 25.1;
            IList<Point> ptsColumn = new List<Point>();
            IList<Point> ptsBeam = new List<Point>();
            Point point;


            // Limits how far the drawing reaches on each side. A concrete beam gets at least 300,
            // or hcol + 20 if larger (hcol = 400 gives 420); every other type gets a fixed 250.
            double col_p = Pos2Draw.ConstructiveSpec.ApplicationTyp==EApplicationTyp.ConcreteBeam ? Math.Max(300, (hcol + 20)) : 250;

            // A negative value or one above col_p is replaced by col_p, so l2col = -1 with col_p =
            // 250 gives x = 250. The original sign is still tested below to choose a break line.
            double x = l2col;
            double xBeam = l1col;
            if (l1col < 0 || l1col > col_p)
                xBeam = col_p;
            if (l2col < 0 || l2col > col_p)
                x = col_p;

            // The outline starts at the top-left corner (Y = hcol, Z = 0) and runs down the left
            // edge.
            ptsColumn.Add(new Point(0, hcol, 0));

            // Number of break segments along the edge. For example, hcol = 300 gives trunc(300 /
            // 25.1) = 11, so the loop adds 10 jittered points and the final point is snapped to Y
            // = 0.
            var rgColumn = Convert.ToInt32(Math.Truncate(hcol / rgLength));
            double actualRgPosition = hcol;

            // A negative l2col draws the left end as a jagged cut; otherwise the edge is a
            // straight line to (0, 0, 0).
            if (l2col < 0)
            {
                for (int i = 0; i < rgColumn - 1; i++)
                {
                    actualRgPosition = actualRgPosition - rgLength + rand.Next(-rgVertikalBar, rgVertikalBar);
                    point = new Point(0, actualRgPosition, rand.Next(-rgHorizontalBar, rgHorizontalBar));
                    ptsColumn.Add(new Point(point.X, point.Y, point.Z));
                }
                // Keeps the last jittered Z so the corner lines up with the break line rather than
                // jumping back to Z = 0.
                ptsColumn.Add(new Point(0, 0, ptsColumn.Last().Z));

            }
            else
                ptsColumn.Add(new Point(0, 0, 0));

            // Right edge of the outline along Z. For example, x = 250, hc = 300 and xBeam = 250
            // put it at Z = 800, with the beam occupying Z = 250..550.
            double xColumn = xBeam + hc + x;
            double xColumn2 = x;
            // The beam's bottom break line is split across its depth, so hc = 300 gives 11
            // segments.
            rgColumn = Convert.ToInt32(Math.Truncate(hc / rgLength));
            // When the two widths match within 0.1, the beam outline is spliced into the column
            // outline so that a single extrusion produces both.
            if (Math.Abs(bcol - bc) < 0.1)
            {
                // Goes down the left beam face to Y = -y2, runs jagged along the bottom toward Z =
                // x + hc, then climbs back to Y = 0 before the outline continues right.
                ptsColumn.Add(new Point(0, 0, xColumn2));
                ptsColumn.Add(new Point(0, -y2, xColumn2));
                actualRgPosition = -y2;
                z = xColumn2;
                for (int i = 0; i < rgColumn - 1; i++)
                {
                    z = z + rgLength + rand.Next(-rgVertikalBar, rgVertikalBar);
                    point = new Point(0, actualRgPosition + rand.Next(-rgHorizontalBar, rgHorizontalBar), z);
                    ptsColumn.Add(new Point(point.X, point.Y, point.Z));
                }
                ptsColumn.Add(new Point(0, -y2, xColumn2 + hc));
                ptsColumn.Add(new Point(0, 0, xColumn2 + hc));

            }
            else
            {
                // A separate closed beam outline; its first point is repeated at the end so the
                // LinearPath is closed.
                ptsBeam.Add(new Point(0, 0, xColumn2));
                ptsBeam.Add(new Point(0, -y2, xColumn2));
                actualRgPosition = -y2;
                z = xColumn2;
                for (int i = 0; i < rgColumn - 1; i++)
                {
                    z = z + rgLength + rand.Next(-rgVertikalBar, rgVertikalBar);
                    point = new Point(0, actualRgPosition + rand.Next(-rgHorizontalBar, rgHorizontalBar), z);
                    ptsBeam.Add(new Point(point.X, point.Y, point.Z));
                }
                ptsBeam.Add(new Point(0, -y2, xColumn2 + hc));
                ptsBeam.Add(new Point(0, 0, xColumn2 + hc));
                ptsBeam.Add(new Point(0, 0, xColumn2));
            }

            // The right edge mirrors the left: it is jagged when l1col is negative, climbing from
            // Y = 0 to hcol around Z = xColumn.
            ptsColumn.Add(new Point(0, 0, xColumn));
            if (l1col < 0)
            {
                rgColumn = Convert.ToInt32(Math.Truncate(hcol / rgLength));
                actualRgPosition = 0;
                for (int i = 0; i < rgColumn - 1; i++)
                {
                    actualRgPosition = actualRgPosition + rgLength + rand.Next(-rgVertikalBar, rgVertikalBar);
                    point = new Point(0, actualRgPosition, xColumn + rand.Next(-rgHorizontalBar, rgHorizontalBar));
                    ptsColumn.Add(new Point(point.X, point.Y, point.Z));
                }
                ptsColumn.Add(new Point(0, hcol, ptsColumn.Last().Z));
            }
            else
                ptsColumn.Add(new Point(0, hcol, xColumn));

            // This closing point equals the start point, which gives the Region a closed boundary.
            ptsColumn.Add(new Point(0, hcol, 0));

            //Column
            LinearPath lpColumn = new LinearPath(ptsColumn);
            // Meshes the planar region with tolerance 0.15, then extrudes it by the column width
            // bcol along X, perpendicular to the YZ outline.
            Region region = new Region(lpColumn);
            Mesh m1 = region.ConvertToMesh(0.15, Mesh.natureType.Smooth);
            m1.ExtrudePlanar(new Vector3D(bcol, 0, 0));
            m1.EntityData = "Column";
            m1.Selectable = false;

            AddEntityWithMaterial(ref m1, concreteMatName, "Default");


            // The separate beam outline is meshed only when the widths differ. It is extruded by
            // bc and shifted by half the difference to centre it, so bcol = 400 and bc = 300 shift
            // it by 50.
            if (Math.Abs(bcol - bc) > .1)
            {
                LinearPath lpBeam = new LinearPath(ptsBeam);
                region = new Region(lpBeam);
                Mesh m2 = region.ConvertToMesh(0.15, Mesh.natureType.Smooth);
                m2.ExtrudePlanar(new Vector3D(bc, 0, 0));
                m2.Translate((bcol - bc) / 2, 0, 0);
                m2.EntityData = "Beam";
                m2.Selectable = false;
                AddEntityWithMaterial(ref m2, concreteMatName, "Default");
            }
        }


        /// <summary>
        /// Draws a block with a slab standing against its face. The slab top sits dr below the
        /// block top, and the slab is offset along Z by D_L when UseElastomerlager is set.
        /// </summary>
        public void CreateBeamSlapSupport()
        {

            double lc = Pos2Draw.Geometry.L2col[HDFrame.Measurement.Linear.mm];
            double bc = Pos2Draw.Geometry.Bc[HDFrame.Measurement.Linear.mm];
            double hc = Pos2Draw.Geometry.Hc[HDFrame.Measurement.Linear.mm];

            // Like CreateFrameCorner, this always evaluates to hc + 50.
            double y2 = Math.Max(Math.Min(400, hc + 50), hc + 50);
            double z;
            double dr = 30; //Ausladung Lager to Out
            var rand = new Random();
            int rgVertikalBar = 10;
            int rgHorizontalBar = 5;
            double rgLength = 25.1;
            IList<Point> ptsColumn = new List<Point>();
            IList<Point> ptsBeam = new List<Point>();
            Point point;


            double a_l = Pos2Draw.Geometry.A_L[HDFrame.Measurement.Linear.mm];
            double d_l = Pos2Draw.Geometry.D_L[HDFrame.Measurement.Linear.mm];
            double d_b = Pos2Draw.Geometry.A[HDFrame.Measurement.Linear.mm];
            double e_l = Pos2Draw.Geometry.A_L2[HDFrame.Measurement.Linear.mm];

            // Without UseElastomerlager, D_L and A_L2 are dropped and A_L is replaced by A, so
            // length2Draw reduces to A + dr.
            if (!Pos2Draw.ConstructiveSpec.UseElastomerlager)
            {
                d_l=0.0;
                e_l = 0.0;
                a_l = d_b;
            }


            // For example, A = 200 without UseElastomerlager gives Math.Max(200, 200 + 0) + 30 =
            // 230.
            double length2Draw = Math.Max(d_b, a_l + e_l) + dr;

            // With length2Draw = 230, a concrete beam gets Math.Max(300, 250) = 300.
            double col_p = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ConcreteBeam ? Math.Max(300, (length2Draw + 20)) : 250;

            // Only x is clamped. xBeam is set to bc and later serves as the block's extrusion
            // width.
            double x = lc;
            double xBeam = bc;
            if (lc < 0 || lc > col_p)
                x = col_p;




            // The block's left edge is always a jagged break line from Y = length2Draw down to 0,
            // followed by straight edges along Z = x and back to the start.
            ptsColumn.Add(new Point(0, length2Draw, 0));

            var rgColumn = Convert.ToInt32(Math.Truncate(length2Draw / rgLength));
            double actualRgPosition = length2Draw;

            for (int i = 0; i < rgColumn - 1; i++)
            {
                actualRgPosition = actualRgPosition - rgLength + rand.Next(-rgVertikalBar, rgVertikalBar);
                point = new Point(0, actualRgPosition, rand.Next(-rgHorizontalBar, rgHorizontalBar));
                ptsColumn.Add(new Point(point.X, point.Y, point.Z));
            }
            ptsColumn.Add(new Point(0, 0, ptsColumn.Last().Z));

            ptsColumn.Add(new Point(0, 0, x));
            ptsColumn.Add(new Point(0, length2Draw, x));
            ptsColumn.Add(new Point(0, length2Draw, 0));






            // The slab starts d_l further along Z than the block face, so without
            // UseElastomerlager it touches the block at Z = x.
            double xBeamSlap = d_l + x;

            // The slab top lies dr below the block top; with length2Draw = 230 it sits at Y = 200.
            ptsBeam.Add(new Point(0, length2Draw - dr, xBeamSlap));
            ptsBeam.Add(new Point(0, -y2, xBeamSlap));


            actualRgPosition = -y2;
            z = xBeamSlap;
            // For example, hc = 300 gives 11 segments, which is 10 jittered points along the slab
            // bottom.
            rgColumn = Convert.ToInt32(Math.Truncate(hc / rgLength));
            for (int i = 0; i < rgColumn - 1; i++)
            {
                z = z + rgLength + rand.Next(-rgVertikalBar, rgVertikalBar);
                point = new Point(0, actualRgPosition + rand.Next(-rgHorizontalBar, rgHorizontalBar), z);
                ptsBeam.Add(new Point(point.X, point.Y, point.Z));
            }
            ptsBeam.Add(new Point(0, -y2, xBeamSlap + hc));
            ptsBeam.Add(new Point(0, length2Draw - dr, xBeamSlap + hc));
            ptsBeam.Add(new Point(0, length2Draw - dr, xBeamSlap));





            //Column
            var lpColumn = new LinearPath(ptsColumn);
            var geomColumn = new Region(lpColumn);
            Mesh mColumn = geomColumn.ConvertToMesh(0.15, Mesh.natureType.Smooth);
            // The block is extruded by xBeam, which equals bc.
            mColumn.ExtrudePlanar(new Vector3D(xBeam, 0, 0));
            mColumn.EntityData = "Column";
            mColumn.Selectable = false;

            AddEntityWithMaterial(ref mColumn, concreteMatName, "Default");

            //Column Slap
            var lpColumnSlap = new LinearPath(ptsBeam);
            var geomColumnSlap = new Region(lpColumnSlap);
            Mesh mColumnSlap = geomColumnSlap.ConvertToMesh(0.15, Mesh.natureType.Smooth);
            mColumnSlap.ExtrudePlanar(new Vector3D(bc, 0, 0));
            // Because xBeam equals bc, this translation is zero and both meshes share the same X
            // range.
            mColumnSlap.Translate((xBeam - bc) / 2, 0, 0);
            mColumnSlap.EntityData = "BeamSlap";
            mColumnSlap.Selectable = false;
            AddEntityWithMaterial(ref mColumnSlap, concreteMatName, "Default");
        }

        #region CreateIProfil
        /// <summary>
        /// Einen I-Profil ungefähr mit 2mm Fehler im Vergleich mit exakten Zeichnung erstellen
        /// </summary>
        /// <param name="b">Breite</param>
        /// <param name="h">Höhe</param>
        /// <param name="tw">Steglängendicke</param>
        /// <param name="tf">Flanschdicke</param> 
        /// <param name="r">Kehlenhalbmesser</param>
        public Mesh CreateIProfil(double b, double h, double tw, double tf, double r)
        {
            // The outline runs counter-clockwise from the bottom-left corner. It goes along the
            // bottom flange, up the right side of the web with its two fillets, across the top
            // flange, then down the left side of the web.
            IList<Point> pts = new List<Point>();
            pts.Add(new Point(0, 0, 0));
            pts.Add(new Point(b, 0, 0));
            pts.Add(new Point(b, tf, 0));
            pts.Add(new Point(b / 2 + tw / 2 + r, tf, 0));
            pts.Add(new Point(b / 2 + tw / 2, tf + r, 0));
            pts.Add(new Point(b / 2 + tw / 2, h - tf - r, 0));
            pts.Add(new Point(b / 2 + tw / 2 + r, h - tf, 0));
            pts.Add(new Point(b, h - tf, 0));
            pts.Add(new Point(b, h, 0));
            pts.Add(new Point(0, h, 0));
            pts.Add(new Point(0, h - tf, 0));
            pts.Add(new Point(b / 2 - tw / 2 - r, h - tf, 0));
            pts.Add(new Point(b / 2 - tw / 2, h - tf - r, 0));
            pts.Add(new Point(b / 2 - tw / 2, tf + r, 0));
            pts.Add(new Point(b / 2 - tw / 2 - r, tf, 0));
            pts.Add(new Point(0, tf, 0));
            Line l1 = new Line(pts[0], pts[1]);
            Line l2 = new Line(pts[1], pts[2]);
            Line l3 = new Line(pts[2], pts[3]);
            // Each fillet arc is given by centre, start and end, with the centre r away from the
            // flange face. For example, a1 is centred at (b/2 + tw/2 + r, tf + r), so it turns
            // from the flange onto the web.
            Arc a1 = new Arc(new Point(pts[3].X, pts[3].Y + r, 0), pts[3], pts[4]);
            Line l4 = new Line(pts[4], pts[5]);
            Arc a2 = new Arc(new Point(pts[6].X, pts[6].Y - r, 0), pts[5], pts[6]);
            Line l5 = new Line(pts[6], pts[7]);
            Line l6 = new Line(pts[7], pts[8]);
            Line l7 = new Line(pts[8], pts[9]);
            Line l8 = new Line(pts[9], pts[10]);
            Line l9 = new Line(pts[10], pts[11]);
            Arc a3 = new Arc(new Point(pts[11].X, pts[11].Y - r, 0), pts[11], pts[12]);
            Line l10 = new Line(pts[12], pts[13]);
            Arc a4 = new Arc(new Point(pts[14].X, pts[14].Y + r, 0), pts[13], pts[14]);
            Line l11 = new Line(pts[14], pts[15]);
            Line l12 = new Line(pts[15], pts[0]);
            // The curve order must follow the point order so the CompositeCurve forms one
            // connected, closed loop.
            var curves = new ICurve[] { l1, l2, l3, a1, l4, a2, l5, l6, l7, l8, l9, a3, l10, a4, l11, l12 };
            CompositeCurve cc = new CompositeCurve(curves);
            Region region = new Region(cc);
            // Returns a flat, meshed cross-section in the XY plane; nothing is extruded here.
            Mesh mesh = region.ConvertToMesh(0.15, Mesh.natureType.Smooth);

            return mesh;
        }
        #endregion

        #region CreateLProfil
        /// <summary>
        /// Create L-Profil
        /// </summary>
        /// <param name="a">Breite wang</param>
        /// <param name="b">Länge wang</param>
        /// <param name="t">Deckedickte</param>
        /// <param name="r1">radius 1 im Kreuzungspunkt</param>
        /// <param name="r2">rasius 2 wang</param>
        public Mesh CreateLProfil(double a, double b, double t, double r1, double r2)
        {
            // The leg along X has length b and the leg along Y has length a, both of thickness t.
            // The outline starts at the outer corner at the origin.
            IList<Point> pts = new List<Point>();
            pts.Add(new Point(0, 0, 0));
            pts.Add(new Point(b, 0, 0));
            pts.Add(new Point(b, t - r2, 0));
            pts.Add(new Point(b - r2, t, 0));
            pts.Add(new Point(t + r1, t, 0));
            pts.Add(new Point(t, t + r1, 0));
            pts.Add(new Point(t, a - r2, 0));
            pts.Add(new Point(t - r2, a, 0));
            pts.Add(new Point(0, a, 0));
            Line l1 = new Line(pts[0], pts[1]);
            Line l2 = new Line(pts[1], pts[2]);
            // a1 and a3 round the leg tips with radius r2, a1 centred at (b - r2, t - r2) and a3
            // at (t - r2, a - r2). a2 is the root fillet with radius r1, centred at (t + r1, t +
            // r1).
            Arc a1 = new Arc(new Point(pts[3].X, pts[2].Y, 0), pts[2], pts[3]);
            Line l3 = new Line(pts[3], pts[4]);
            Arc a2 = new Arc(new Point(pts[4].X, pts[5].Y, 0), pts[4], pts[5]);
            Line l4 = new Line(pts[5], pts[6]);
            Arc a3 = new Arc(new Point(pts[7].X, pts[6].Y, 0), pts[6], pts[7]);
            Line l5 = new Line(pts[7], pts[8]);
            Line l6 = new Line(pts[8], pts[0]);
            var curves = new ICurve[] { l1, l2, a1, l3, a2, l4, a3, l5, l6 };
            CompositeCurve cc = new CompositeCurve(curves);
            Region region = new Region(cc);
            Mesh mesh = region.ConvertToMesh(0.15, Mesh.natureType.Smooth);

            return mesh;
        }

        /// <summary>
        /// returns a mesh based on the width, length, ds (hole radius; callers pass half the bolt size) 
        /// and a list of holes coordinates the offset is the distance from the center as a 2D-Point.
        /// </summary>
        /// <param name="b, h, ds, coordinates, offsetDistance"></param>
        public Mesh CreatePlateWithHole(double b, double h, double ds, IList<Point> holes, Vector2D offset = null)
        {
            // A non-positive width or height yields null instead of a mesh, so callers must handle
            // null.
            if (b <= 0 || h <= 0)
                return null;
            IList<Point> pts = new List<Point>();
            pts.Add(new Point(0, 0, 0));
            pts.Add(new Point(b, 0, 0));
            pts.Add(new Point(b, h, 0));
            pts.Add(new Point(0, h, 0));
            // Repeats the origin so the rectangle's path is closed.
            pts.Add(new Point(0, 0, 0));


            // Only the rectangle is shifted, not the holes. For example, b = 200 and h = 100 with
            // offset (-100, -50) spans -100..100 by -50..50, so hole coordinates are read in that
            // centred frame.
            if (offset != null)
            {
                foreach (var pt in pts)
                {
                    pt.X += offset.X;
                    pt.Y += offset.Y;
                }

            }
            List<Region> regions = new List<Region>();
            // holes is enumerated without a null check. Each hole becomes a circle of radius ds at
            // its X and Y in the XY plane, ignoring Z, and no circles are made when ds <= 0.
            foreach (var h1 in holes)
            {
                if (ds > 0)
                    regions.Add(Region.CreateCircle(Plane.XY, h1.X, h1.Y, ds));
            }
            LinearPath lp = new LinearPath(pts);
            Region region2;
            // Without circles the plain rectangle is meshed; otherwise all circles are subtracted
            // from it in one Difference call.
            if (regions.Any())
            {
                Region region1 = new Region(lp);
                region2 = Region.Difference(region1, regions.ToArray());
            }
            else
                region2 = new Region(lp);
            return region2.ConvertToMesh(0.15, Mesh.natureType.Smooth);
        }


        #endregion

        #region IsDstvInputValid


        /// <summary>
        /// Check ob die Inputs für Dstv richtig sind
        /// </summary>
        public bool IsDstvInputValid()
        {
            // DSTV types numbered from I0 upward skip every check and count as valid.
            if ((int)Pos2Draw.HUC.DstvTyp >= (int)EDSTVTyp.I0)
                return true;

            // Tolerance used only by the three sum-equality checks; the later comparisons are
            // exact.
            Double eps = 0.5;

            // The width must equal w1 + 2·w2 + 2·w3. For example, Bc = 300 with w1 = 100, w2 = 40
            // and w3 = 60 passes, while Bc = 300.6 differs by 0.6 and fails.
            if (Math.Abs(Pos2Draw.ResultsHSCB.DSTV.Bc - (Pos2Draw.ResultsHSCB.DSTV.w1 + 2 * Pos2Draw.ResultsHSCB.DSTV.w2 + 2 * Pos2Draw.ResultsHSCB.DSTV.w3)) > eps)
                return false;

            // The height must be matched within eps by the e1..e4 chain here and by the u1 + u2 +
            // ht chain next.
            if (Math.Abs(Pos2Draw.ResultsHSCB.DSTV.Hc - (Pos2Draw.ResultsHSCB.DSTV.e1 + Pos2Draw.ResultsHSCB.DSTV.e2 + Pos2Draw.ResultsHSCB.DSTV.e3 + Pos2Draw.ResultsHSCB.DSTV.e4)) > eps)
                return false;

            if (Math.Abs(Pos2Draw.ResultsHSCB.DSTV.Hc - (Pos2Draw.ResultsHSCB.DSTV.u1 + Pos2Draw.ResultsHSCB.DSTV.u2 + Pos2Draw.ResultsHSCB.DSTV.ht)) > eps)
                return false;

            // bt must lie between w1 and the full width summed in the first check.
            if (Pos2Draw.ResultsHSCB.DSTV.bt > Pos2Draw.ResultsHSCB.DSTV.w1 + 2 * Pos2Draw.ResultsHSCB.DSTV.w2 + 2 * Pos2Draw.ResultsHSCB.DSTV.w3 || Pos2Draw.ResultsHSCB.DSTV.w1 > Pos2Draw.ResultsHSCB.DSTV.bt)
                return false;
            // u1 plus tf must fit within e1, and u2 plus tf must fit within e3 + e4.
            if (Pos2Draw.ResultsHSCB.DSTV.u1 + Pos2Draw.ResultsHSCB.DSTV.tf > Pos2Draw.ResultsHSCB.DSTV.e1)
                return false;

            if (Pos2Draw.ResultsHSCB.DSTV.u2 + Pos2Draw.ResultsHSCB.DSTV.tf > Pos2Draw.ResultsHSCB.DSTV.e4 + Pos2Draw.ResultsHSCB.DSTV.e3)
                return false;

            // The two u values plus e2 must not exceed the height.
            if (Pos2Draw.ResultsHSCB.DSTV.Hc < Pos2Draw.ResultsHSCB.DSTV.u1 + Pos2Draw.ResultsHSCB.DSTV.e2 + Pos2Draw.ResultsHSCB.DSTV.u2)
                return false;
            if (Pos2Draw.ResultsHSCB.DSTV.u1 > Pos2Draw.ResultsHSCB.DSTV.e1)
                return false;

            // Type-specific limits on u2: H0 and H1 cap it at e3, while H2 and H3 require at least
            // e4 and cap it at e3 + e4.
            if (Pos2Draw.HUC.DstvTyp == EDSTVTyp.H0 || Pos2Draw.HUC.DstvTyp == EDSTVTyp.H1)
                if (Pos2Draw.ResultsHSCB.DSTV.u2 > Pos2Draw.ResultsHSCB.DSTV.e3)
                    return false;

            if (Pos2Draw.HUC.DstvTyp == EDSTVTyp.H2 || Pos2Draw.HUC.DstvTyp == EDSTVTyp.H3)
                if (Pos2Draw.ResultsHSCB.DSTV.u2 < Pos2Draw.ResultsHSCB.DSTV.e4)
                    return false;

            if (Pos2Draw.HUC.DstvTyp == EDSTVTyp.H2)
                if (Pos2Draw.ResultsHSCB.DSTV.u2 > Pos2Draw.ResultsHSCB.DSTV.e3 + Pos2Draw.ResultsHSCB.DSTV.e4)
                    return false;

            if (Pos2Draw.HUC.DstvTyp == EDSTVTyp.H3)
                if (Pos2Draw.ResultsHSCB.DSTV.u2 > Pos2Draw.ResultsHSCB.DSTV.e3 + Pos2Draw.ResultsHSCB.DSTV.e4)
                    return false;

            return true;
        }

        #endregion
        #endregion
    }


}
