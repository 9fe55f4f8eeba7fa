/*
 * Builds the Eyeshot 3D scene for a column connection from the values held in Pos2Draw.
 * CreateColumnHUC draws the column as one solid. Its ends are jagged when a length is negative. It
 * cuts a pocket for the plate, or two pockets for a double corbel, and then hands off to the
 * corbel, DSTV or position/face plate builders, depending on the application type.
 * CreateDSTVAnschluss reads the DSTV results and sets plate sizes for the DSTV type. It builds
 * either two angles with bolts or a flush plate, then an end plate and a beam stub, and passes the
 * moved marker points to CreateHSCBStab. RebuildHUCPositionPlate removes the tagged position plate
 * entities and builds them again.
 */
using HDFrame.Measurement;
using EVNODOR.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using etm = devDept.Eyeshot.Entities;
using DrawingColor = System.Drawing.Color;
using devDept.Geometry;
using devDept.Eyeshot.Entities;

namespace EVNODOR.Windows.Controls
{

    public partial class Graphic3DViewportLayoutBase : devDept.Eyeshot.Model
    {
        /// <summary>
        /// Every part is placed with the same xFPkanten, f and lkantenNeu offsets, so plates, stub
        /// and marker points line up. For a double corbel or EVNODOR_DI, each part is also cloned
        /// through the mirror t11.
        /// </summary>
        public void CreateDSTVAnschluss()
        {
            if (!IsDstvInputValid()) return;
            if (Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts.Count < 1) return;

            double deltaY = 220;
            double holeSpacing = 300;
            double w1 = Pos2Draw.ResultsHSCB.DSTV.w1;
            double w2 = Pos2Draw.ResultsHSCB.DSTV.w2;
            double w3 = Pos2Draw.ResultsHSCB.DSTV.w3;
            double e1 = Pos2Draw.ResultsHSCB.DSTV.e1;
            double e2 = Pos2Draw.ResultsHSCB.DSTV.e2;
            double e3 = Pos2Draw.ResultsHSCB.DSTV.e3;
            double e4 = Pos2Draw.ResultsHSCB.DSTV.e4;
            double u1 = Pos2Draw.ResultsHSCB.DSTV.u1;
            double u2 = Pos2Draw.ResultsHSCB.DSTV.u2;

            double Bstiel = Pos2Draw.ResultsHSCB.DSTV.Bc;
            double Hstiel = Pos2Draw.ResultsHSCB.DSTV.Hc;
            double Tstiel = Pos2Draw.ResultsHSCB.DSTV.Tc;
            double h = Pos2Draw.ResultsHSCB.DSTV.ht;
            double b = Pos2Draw.ResultsHSCB.DSTV.bt;
            double r = Pos2Draw.ResultsHSCB.DSTV.rt;
            double d = Pos2Draw.ResultsHSCB.DSTV.tw;
            double t = Pos2Draw.ResultsHSCB.DSTV.tf;
            int M = Pos2Draw.ResultsHSCB.DSTV.M;
            int rowHoles = Pos2Draw.ResultsHSCB.DSTV.row;
            int colHoles = Pos2Draw.ResultsHSCB.DSTV.col;

            double BStiel = Pos2Draw.Geometry.Bcol[Linear.mm];
            double HStiel = Pos2Draw.Geometry.Hcol[Linear.mm];
            double lkanten = Pos2Draw.Geometry.L2col[Linear.mm];
            double xFPkanten = Pos2Draw.HUC.IsFPMittig ? (BStiel - Bstiel) / 2 : Pos2Draw.HUC.R1[Linear.mm];
            double maxDistance = 250; // Höchstabstand der Laschen zur Anlageebene, falls ein höherer Wert eingegeben wurde
            // A negative or too large input length is replaced by the cap: 300 → 250 and -1 → 250,
            // while 120 stays 120.
            double lkantenNeu = lkanten < 0 || lkanten > maxDistance ? maxDistance : lkanten;
            double ddFP = Tstiel;
            double f = Pos2Draw.Geometry.DeltaT[Linear.mm];
            double BP = Pos2Draw.Geometry.BP[Linear.mm];
            double HP = Pos2Draw.Geometry.HP[Linear.mm];
            double TP = Pos2Draw.Geometry.TP[Linear.mm];
            double dT = TP + Tstiel;
            if (Pos2Draw.HUC.DstvTyp == EDSTVTyp.DD || Pos2Draw.HUC.DstvTyp == EDSTVTyp.DDP)
            {
                // HSCB-PP-Anlage, Flansch und PP-Platte werden aus dDSTV-Daten ermittelt.
                BP = Bstiel + 10;
                HP = Hstiel + 10;
                // DD centres the beam depth in the column height, while DDP puts it 5 mm short of
                // the end. With Hstiel 400 and h 300, DD gives 50 and DDP gives 105.
                u1 = Pos2Draw.HUC.DstvTyp == EDSTVTyp.DD ? (Hstiel - h) / 2 : Hstiel - h + 5;
                xFPkanten = Pos2Draw.HUC.IsFPMittig ? (BStiel - Bstiel) / 2 : Pos2Draw.HUC.R1[Linear.mm];
                ddFP = Tstiel;
            }
            else if (Pos2Draw.HUC.DstvTyp == EDSTVTyp.Anschluss)
            {
                // The angle length is edge distance + edge distance + (rows − 1) × pitch. With e1
                // 40, e2 70 and 3 rows, deltaY = 40 + 40 + 140 = 220.
                deltaY = e1 + e1 + (rowHoles - 1) * e2;
                BP = Bstiel + 10;
                HP = Hstiel + 10;
                // The beam is centred on the angle length. With h 300 and deltaY 220, u1 = -150 +
                // 110 = -40.
                u1 = -h / 2 + deltaY / 2;
                ddFP = 0;
                xFPkanten = Pos2Draw.HUC.IsFPMittig ? (BStiel - Bstiel) / 2 : Pos2Draw.HUC.R1[Linear.mm];
            }
            if (Pos2Draw.ResultsHSCB.DSTV.hscbPts == null) return;
            // The points are cloned, so the in-place transforms further down change copies and not
            // the stored DSTV results.
            var hscbPoints = new List<Point3D>(Pos2Draw.ResultsHSCB.DSTV.hscbPts.Select(x => x.Clone() as Point3D));
            var t11 = new Transformation();

            //Spiegelung der Punkte und Plate an der XZ-Ebene
            Plane hscbMirrorPlane = Plane.XZ;
            // The XZ plane is moved to half the column depth, so a mirrored clone lands on the
            // opposite column face.
            hscbMirrorPlane.Origin = new Point3D(0, HStiel / 2, 0);
            t11.Mirror(hscbMirrorPlane);

            if (Pos2Draw.HUC.DstvTyp == EDSTVTyp.Anschluss)
            {
                #region Winkelanschluss erstellen

                var lDia = 100.0;
                var lTw = lDia;
                var lTf = 10.0;
                var lCutter = 0.0;

                // Angle leg sizes, thickness and hole size depend on bolt size and column count.
                // Any other M keeps the defaults 100/100/10 with a zero hole.
                switch (M)
                {
                    case 16:
                        lTw = colHoles == 1 ? 90 : 75;
                        lDia = colHoles == 1 ? 90 : 150;
                        lTf = 9;
                        lCutter = lDia > 90 ? 12 : 11;
                        break;

                    case 20:
                        lTw = colHoles == 1 ? 100 : 90;
                        lDia = colHoles == 1 ? 100 : 180;
                        // For M20, a designation containing the letter H gets 12 mm angle
                        // thickness instead of 10.
                        lTf = Pos2Draw.HUC.DstvBez.Contains('H') ? 12 : 10;
                        lCutter = lDia > 100 ? 14 : 12;
                        break;

                    case 24:
                    case 25:
                        lTw = colHoles == 1 ? 120 : 100;
                        lDia = colHoles == 1 ? 120 : 200;
                        lTf = 12;
                        lCutter = lDia > 120 ? 15 : 13;
                        break;
                }

                var rPickH = lCutter / 2;
                dT = TP + lTf;

                //L-Profil Links
                var lLeft = CreateLProfil(lDia, lTw, lTf, lCutter, rPickH);
                // The angle profile is extruded along Z by deltaY, so its length matches the bolt
                // group computed above.
                lLeft.ExtrudePlanar(new Vector3D(0, 0, deltaY));


                var symMid = new Mirror(Plane.XZ);
                var symLeft = new Mirror(Plane.YZ);
                // The XZ mirror flips the angle in Y. The right angle is then a YZ mirror of the
                // left, so the two legs face each other.
                lLeft.TransformBy(symMid);

                //L-Profil Rechts
                Mesh lRight = (Mesh)lLeft.Clone();
                lRight.TransformBy(symLeft);

                // The two angles sit d/2 on either side of the web centre line at xFPkanten +
                // Bstiel/2, so they straddle the web. In Z they are centred within Hstiel.
                lLeft.Translate(xFPkanten + Bstiel / 2 + d / 2, f, lkantenNeu + (Hstiel - deltaY) / 2);
                lRight.Translate(xFPkanten + Bstiel / 2 - d / 2, f, lkantenNeu + (Hstiel - deltaY) / 2);
                lLeft.EntityData = "DSTV_Connection_WL";
                lLeft.Selectable = false;
                lLeft.LineWeight = 0.1f;
                AddEntityWithMaterial(ref lLeft, metalMatName, "FP_3D");

                lRight.EntityData = "DSTV_Connection_WL";
                lRight.Selectable = false;
                lRight.LineWeight = 0.1f;
                AddEntityWithMaterial(ref lRight, metalMatName, "FP_3D");

                if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.EVNODOR_DI || Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
                {
                    Mesh lLeftB = (Mesh)lLeft.Clone();
                    lLeftB.TransformBy(t11);
                    AddEntityWithMaterial(ref lLeftB, metalMatName, "FP_3D");

                    Mesh lRightB = (Mesh)lRight.Clone();
                    lRightB.TransformBy(t11);
                    AddEntityWithMaterial(ref lRightB, metalMatName, "FP_3D");
                }

                // Bolt size 25 is drawn with the M27 screw model. Every other M is passed through
                // as it is.
                var m = Math.Abs(M - 25) < 0.1 ? 27 : M;
                // The grip length is two angle thicknesses plus the web thickness. The bolt is
                // then turned about Y so its axis runs across the web.
                Mesh pickH = SechskantSchraube((int)m, true, false, (lTf * 2 + d), true);
                pickH.Rotate(-Math.PI / 2, Vector3D.AxisY);

                var listWLL = new List<Point3D>() { new Point3D(0, -w1, e1) };
                // Rows are inserted at the front, so the list runs from the highest Z down. With
                // e1 40, e2 70 and 3 rows, the Z values are 180, 110, 40.
                while (rowHoles > listWLL.Count)
                {
                    listWLL.Insert(0, new Point3D(0, -w1, e1 + listWLL.Count * e2));
                }


                if (colHoles == 2 && w2 > 0)
                {
                    // j holds the starting count, so only the first column's points are copied,
                    // each shifted by -w2 in Y for the second column.
                    for (int j = listWLL.Count, i = 0; i < j; i++)
                    {
                        listWLL.Add(new Point3D(listWLL[i].X, listWLL[i].Y - w2, listWLL[i].Z));
                    }
                }

                foreach (var sLL in listWLL)
                {
                    Mesh temp = (Mesh)pickH.Clone();
                    temp.Translate(sLL.X, sLL.Y, sLL.Z);
                    // The local hole offsets are moved to the outer face of one angle (web centre
                    // − d/2 − lTf) and to the same f and height base as the angles.
                    temp.Translate(xFPkanten + Bstiel / 2 - d / 2 - lTf, f, lkantenNeu + (HP - deltaY) / 2);
                    temp.ColorMethod = etm.colorMethodType.byLayer;
                    temp.Color = System.Drawing.Color.DarkSlateGray;
                    temp.EntityData = "DSTV_Screw";

                    Entities.Add(temp);

                    if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.EVNODOR_DI || Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
                    {
                        Mesh tempHSCB = (Mesh)temp.Clone();
                        tempHSCB.TransformBy(t11);
                        Entities.Add(tempHSCB);
                    }
                }

                #endregion Winkelanschluss erstellen
            }
            else
            {
                // FP im Anlageabschicht
                Mesh lPlateFp = CreatePlateWithHole(Bstiel, Hstiel, M / 2, hscbPoints, null);
                if (lPlateFp != null)
                {
                    // The plate is drawn in XY, turned into the XZ plane at the column face, and
                    // extruded by ddFP in -Y.
                    lPlateFp.Rotate(Math.PI / 2, Vector3D.AxisX);
                    lPlateFp.Translate(xFPkanten, f, lkantenNeu);
                    lPlateFp.ExtrudePlanar(new Vector3D(0, -ddFP, 0));
                    lPlateFp.EntityData = "DSTV_Connection_FP";
                    lPlateFp.Selectable = false;
                    lPlateFp.LineWeight = 0.1f;
                    AddEntityWithMaterial(ref lPlateFp, metalMatName2, "FP_3D");
                    if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.EVNODOR_DI || Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
                    {
                        Mesh lPlateFpb = (Mesh)lPlateFp.Clone();
                        lPlateFpb.TransformBy(t11);
                        AddEntityWithMaterial(ref lPlateFpb, metalMatName2, "FP_3D");
                    }
                }
            }

            // The hole points refer to the Bstiel × Hstiel outline. The negative offset recentres
            // them on the larger BP × HP plate. With BP = Bstiel + 10, the shift is -5.
            Mesh lPlate = CreatePlateWithHole(BP, HP, M / 2, hscbPoints, new Vector2D(-(BP - Bstiel) / 2, -(HP - Hstiel) / 2)); // Stirnplatte
            if (lPlate != null)
            {
                lPlate.Rotate(Math.PI / 2, Vector3D.AxisX);
                // The plate starts at f + TP and is extruded by -TP, so it fills the band from f
                // to f + TP.
                lPlate.Translate(xFPkanten, f + TP, lkantenNeu);
                lPlate.ExtrudePlanar(new Vector3D(0, -TP, 0));
                lPlate.EntityData = "DSTV_Connection_PP";
                lPlate.Selectable = false;
                lPlate.LineWeight = 0.1f;
                AddEntityWithMaterial(ref lPlate, metalMatName, "PP_3D");
                if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.EVNODOR_DI || Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
                {
                    Mesh lPlateb = (Mesh)lPlate.Clone();
                    lPlateb.TransformBy(t11);
                    AddEntityWithMaterial(ref lPlateb, metalMatName, "PP_3D");
                }
            }

            //I-Profil erstellen
            Mesh lStiel = CreateIProfil(b, h, d, t, r);
            lStiel.Rotate(Math.PI / 2, Vector3D.AxisX);
            // For angles, dT is TP + lTf, so the stub starts lTf behind f, beyond the angle
            // flange. Otherwise it starts ddFP behind f.
            if (Pos2Draw.HUC.DstvTyp == EDSTVTyp.Anschluss)
                lStiel.Translate(xFPkanten + (Bstiel - b) / 2, f - (dT - TP), lkantenNeu + u1);
            else
                lStiel.Translate(xFPkanten + (Bstiel - b) / 2, f - ddFP, lkantenNeu + u1);
            // The stub length is 300 mm, or the column height if that is smaller.
            holeSpacing = Math.Min(Hstiel, holeSpacing);
            lStiel.ExtrudePlanar(new Vector3D(0, -holeSpacing, 0));
            lStiel.EntityData = "DSTV_Connection_Beam";
            lStiel.Selectable = false;
            lStiel.LineWeight = 0.1f;
            lStiel.ColorMethod = etm.colorMethodType.byLayer;
            lStiel.Color = System.Drawing.Color.SlateGray;
            Entities.Add(lStiel);
            if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.EVNODOR_DI || Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
            {
                Mesh lStielb = (Mesh)lStiel.Clone();
                lStielb.TransformBy(t11);
                Entities.Add(lStielb);
            }

            // Markierungspunkte der FP für die HSCB-Stäbe transformieren
            List<Point3D> markerPointsHDE = new List<Point3D>(hscbPoints);

            // These are the rotation and translation used for the plates, so the markers land on
            // the plate hole positions.
            Rotation FPRotation = new Rotation(Math.PI / 2, Vector3D.AxisX); //Rotation des Gebildes
            Translation FPTranslation = new Translation(xFPkanten, f, lkantenNeu); //Translation des Gebildes 
            foreach (Point3D markerPoint in markerPointsHDE)
            {
                markerPoint.TransformBy(FPRotation); //Punkte rotieren
                markerPoint.TransformBy(FPTranslation); //Punkte transitieren
            }
            // dT is passed as the thickness the bars must pass through: TP + Tstiel, or TP + lTf
            // for angles.
            CreateHSCBStab(Pos2Draw.ResultsHSCB.HSCB.Type, markerPointsHDE, dT); //simple HSCB-Zuggurt-Stäbe erstellen
        }

        /// <summary>
        /// The column profile lies in the YZ plane, with Y across the column depth and Z along its
        /// length. The plate pocket is cut out of the extruded solid before the connection builder
        /// named by the application type is called.
        /// </summary>
        public void CreateColumnHUC()
        {
            var DecolGeometry = Pos2Draw.Geometry;
            double bStiel = DecolGeometry.Bcol[Linear.mm];
            double hStiel = DecolGeometry.Hcol[Linear.mm];
            double l1Stiel = DecolGeometry.L1col[Linear.mm];
            double l2Stiel = DecolGeometry.L2col[Linear.mm];
            double bc = DecolGeometry.Bc[Linear.mm];
            double hc = DecolGeometry.Hc[Linear.mm];
            double bp = DecolGeometry.BP[Linear.mm];
            double hp = DecolGeometry.HP[Linear.mm];
            double Divbp_Bc = (bp - bc) / 2;
            double Divhp_Hc = (hp - hc) / 2;
            // A centred plate uses the free width split in two. Otherwise R1 is reduced by half
            // the plate overhang beyond Bc.
            double xFPkanten = Pos2Draw.HUC.IsFPMittig ? (bStiel - bp) / 2 : Pos2Draw.HUC.R1[Linear.mm] - Divbp_Bc;
            double maxDistance = 250; // Höchstabstand der Laschen zur Anlageebene, falls ein höherer Wert eingegeben wurde
            double laschenAnlage1 = l1Stiel;
            double laschenAnlage2 = l2Stiel;
            // The same 250 mm cap as in the DSTV path applies. A negative length also shows as
            // 250, drawn with a jagged end further down.
            if (l1Stiel < 0 || l1Stiel > maxDistance) laschenAnlage1 = maxDistance;
            if (l2Stiel < 0 || l2Stiel > maxDistance) laschenAnlage2 = maxDistance;

            // DSTV results with a height override the geometry sizes, and the plate becomes 10 mm
            // larger than the section in each direction.
            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV && Pos2Draw.ResultsHSCB.DSTV.Hc > 0)
            {
                bc = Pos2Draw.ResultsHSCB.DSTV.Bc;
                hc = Pos2Draw.ResultsHSCB.DSTV.Hc;
                bp = bc + 10;
                hp = hc + 10;
            }

            var random = new Random();
            var maxRand = 10; // max. Zufallsunterschied in X-Richtung 
            var maxWellRand = 5; // max. Zufallsunterschied in Y-Richtung 
            var wellenbreite = 25.1; // Breite der Wellen in den Laschen
            IList<Point3D> profList = new List<Point3D>();
            profList.Add(new Point3D(0, hStiel, 0)); //Punkt 1
            var anz1 = Convert.ToInt32(Math.Truncate(hStiel / wellenbreite));
            var newY = hStiel;
            if (l2Stiel < 0)
            {
                for (int i = 0; i < anz1 - 1; i++)
                {
                    newY = newY - wellenbreite + random.Next(-maxRand, maxRand);
                    var temp = new Point3D(0, newY, random.Next(-maxWellRand, maxWellRand));
                    profList.Add(new Point3D(temp.X, temp.Y, temp.Z));
                }

                profList.Add(new Point3D(0, 0, profList.Last().Z)); // Punkt 7
            }
            else
            {
                profList.Add(new Point3D(0, 0, 0)); // Punkt 4;
            }

            // The pocket depth is the gap DeltaT plus the plate thickness. DHCP with a corbel
            // object uses its plate thickness and its height minus the top.
            var gesTp = DecolGeometry.DeltaT[Linear.mm] + DecolGeometry.TP[Linear.mm];
            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DHCP && hscc != null)
            {
                gesTp = DecolGeometry.DeltaT[Linear.mm] + hscc.PPlateThickness;
                hc = hscc.KonsolHoehe - hscc.TopThickness;
            }

            // The drawn length is lower length + section height + upper length. For example, 250 +
            // 400 + 100 = 750. The pocket starts at the lower length.
            var bzStiel = laschenAnlage1 + hc + laschenAnlage2;
            var plattenBasis = laschenAnlage2;
            profList.Add(new Point3D(0, 0, bzStiel));// Punkt 8
            if (l1Stiel < 0)
            {
                newY = 0;
                for (int i = 0; i < anz1 - 1; i++)
                {
                    newY = newY + wellenbreite + random.Next(-maxRand, maxRand);
                    var temp = new Point3D(0, newY, bzStiel + random.Next(-maxWellRand, maxWellRand));
                    profList.Add(new Point3D(temp.X, temp.Y, temp.Z));
                }
                profList.Add(new Point3D(0, hStiel, profList.Last().Z)); // Punkt 11
            }
            else
            {
                profList.Add(new Point3D(0, hStiel, bzStiel));
            }
            profList.Add(new Point3D(0, hStiel, 0));

            // The outline runs along the bottom edge from (hStiel, 0) to (0, 0), up to the top,
            // and back across. Each edge is jagged only when its raw length input is negative.
            List<Point2D> profList2 = new List<Point2D>() { new Point2D(hStiel, 0) };
            // The jagged edge count is the column depth divided by 25.1, truncated. A depth of 400
            // gives 15, and the loop adds 14 random points. Random.Next(-10, 10) returns -10 to 9.
            anz1 = Convert.ToInt32(Math.Truncate(hStiel / wellenbreite));
            var newX = hStiel;
            if (l2Stiel < 0)
            {
                for (int i = 0; i < anz1 - 1; i++)
                {
                    newX = newX - wellenbreite + random.Next(-maxRand, maxRand);
                    var temp = new Point2D(newX, random.Next(-maxWellRand, maxWellRand));
                    profList2.Add(new Point2D(temp.X, temp.Y));
                }
                profList2.Add(new Point2D(0, profList2.Last().Y)); // Punkt 7
            }
            else
            {
                profList2.Add(new Point2D(0, 0));
            }

            profList2.Add(new Point2D(0, bzStiel));// Punkt 8
            if (l1Stiel < 0)
            {
                newX = 0;
                for (int i = 0; i < anz1 - 1; i++)
                {
                    newX = newX + wellenbreite + random.Next(-maxRand, maxRand);
                    var temp = new Point2D(newX, bzStiel + random.Next(-maxWellRand, maxWellRand));
                    profList2.Add(new Point2D(temp.X, temp.Y));
                }
                profList2.Add(new Point2D(hStiel, profList2.Last().Y)); // Punkt 11
            }
            else
            {
                profList2.Add(new Point2D(hStiel, bzStiel));
            }
            profList2.Add(new Point2D(hStiel, 0));

            // Abstand der Stirnplatte zur Profilunterkante
            var distanzDesPlatteZumProfilUnten = Divhp_Hc;

            // For DSTV types the plate is 10 mm taller than the section, so a 5 mm gap centres it.
            if ((Pos2Draw.HUC.DstvTyp == EDSTVTyp.DD || Pos2Draw.HUC.DstvTyp == EDSTVTyp.DDP) || Pos2Draw.HUC.DstvTyp == EDSTVTyp.Anschluss)
                distanzDesPlatteZumProfilUnten = 5;

            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DHCP && (hscc != null))
            {
                distanzDesPlatteZumProfilUnten = hscc.PPlateDistanceBottom;
                hp = hscc.PPlateHeigth;
                bp = hscc.PPlateWidth;
                xFPkanten = Pos2Draw.HUC.IsFPMittig ? (bStiel - bp) / 2 : Pos2Draw.HUC.R1[Linear.mm] - Divbp_Bc; 
            }

            // The pocket rectangle starts at x = -10, so the cut reaches past the column face at
            // 0. It spans gesTp in depth and hp in height, beginning
            // distanzDesPlatteZumProfilUnten below the plate base.
            var profList3 = new List<Point2D>();
            profList3.Add(new Point2D(0, plattenBasis - distanzDesPlatteZumProfilUnten));
            profList3.Add(new Point2D(gesTp, plattenBasis - distanzDesPlatteZumProfilUnten));
            profList3.Add(new Point2D(gesTp, plattenBasis - distanzDesPlatteZumProfilUnten + hp));
            profList3.Add(new Point2D(0, plattenBasis - distanzDesPlatteZumProfilUnten + hp));
            profList3.Add(new Point2D(-10, plattenBasis - distanzDesPlatteZumProfilUnten + hp));
            profList3.Add(new Point2D(-10, plattenBasis - distanzDesPlatteZumProfilUnten));
            profList3.Add(new Point2D(0, plattenBasis - distanzDesPlatteZumProfilUnten));

            var linearPath = new etm.LinearPath(Plane.YZ, profList2.ToArray());
            var region = new etm.Region(linearPath);

            // The jagged outline is extruded by the column width into one B-rep solid.
            var brep = region.ExtrudeAsBrep(-bStiel, 0, 0.001);

            var linearPath2 = new etm.LinearPath(Plane.YZ, profList3.ToArray());
            var region2 = new etm.Region(linearPath2);
            region2.Translate(xFPkanten, 0, 0);

            // Der mgl. vorhandene Stirnplatten-Deckel auf dem Kragstumpf...
            if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.EVNODOR_DI || Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
            {
                Region temp = (Region)region2.Clone();
                // The shift moves the pocket from the front face to the back face. A pocket
                // spanning -10…gesTp ends up at hStiel − gesTp … hStiel + 10.
                temp.Translate(0, hStiel - gesTp + 10, 0);
                brep.ExtrudeRemove(temp, bp);
            }

            // Both pockets are cut bp wide along X, starting at xFPkanten.
            brep.ExtrudeRemove(region2, bp);

            brep.EntityData = "Column";
            brep.MaterialName = concreteMatName;
            brep.LineWeight = 0.1f;

            // The column is drawn in gray with alpha 50, so parts inside the column remain
            // visible.
            Entities.Add(brep, "Default", DrawingColor.FromArgb(50, DrawingColor.Gray));

            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DHCP)
                CreateHSCCCorbel();
            else if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
            {
                // The DSTV builder places its own plates and bars, so the position/face plate
                // builders are not called.
                CreateDSTVAnschluss(); return; // Rückkehr bei DSTV-Anschluss
            }
            else
            {
                CreateHUCPositionPlate();
                CreateHUCFacePlate();
                CreateHSCBStab(Pos2Draw.ResultsHSCB.HSCB.Type);
            }
        }

        public void RebuildHUCPositionPlate()
        {
            try
            {
                if (Pos2Draw == null) return;
                // ToList materialises the matches before removal, so Entities is not changed while
                // it is being enumerated.
                List<Entity> PpPListToRemove = Entities.Where(x => x.EntityData as string == "EVNODOR_B_Connection_PP").ToList();
                foreach (var item in PpPListToRemove)
                {
                    Entities.Remove(item);
                }

                CreateHUCPositionPlate();
            }
            catch (Exception)
            {
            }
        }
    }   
}
