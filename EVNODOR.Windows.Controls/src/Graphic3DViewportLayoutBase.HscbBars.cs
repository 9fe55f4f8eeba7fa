/*
 * Builds a 3D model of connector bars for one section and adds it to the scene. It reads section
 * sizes from Pos2Draw in millimetres, defines connector blocks through HSCBConnector and, for
 * ShearCorbel, HSCB_SB, then places block references at each ZuggurtPts position and, along the
 * first row, Druckstab_Mark markers with their matching lower connectors. Cylinder meshes are
 * added between neighbouring positions and, where an edge gap is wide enough, along the edges. The
 * resulting stirrup sizes are written into Pos2Draw.ResultsHSCB.VProofValues and passed to
 * CreateSpaltzugBewehrung. hscb and Pos2Draw must be set before the call, and every path ends with
 * Invalidate.
 */
namespace EVNODOR.Windows.Controls
{
	using System;
	using HDFrame.Measurement;
	using devDept.Eyeshot;
	using devDept.Eyeshot.Entities;
	using devDept.Geometry;
	using EVNODOR.Contracts;
	public partial class Graphic3DViewportLayoutBase : devDept.Eyeshot.Model
	{
        /// <summary>
        /// HSCBType picks which upper connector block is defined; the placement steps below are the
        /// same for every type.
        /// </summary>
        public void CreateHSCBStab(EHSCBType HSCBType)
        {
            // With no hscb or fewer than one Zuggurt, nothing is added, but the view is still
            // invalidated so that it redraws.
            if (hscb == null || hscb.AnzahlZuggurt < 1)
            {
                Invalidate();
                return;
            }
            double B = Pos2Draw.Geometry.Bcol[HDFrame.Measurement.Linear.mm];
            double H = Pos2Draw.Geometry.Hcol[HDFrame.Measurement.Linear.mm];
            double L1 = Pos2Draw.Geometry.L1col[HDFrame.Measurement.Linear.mm];
            double L2 = Pos2Draw.Geometry.L2col[HDFrame.Measurement.Linear.mm];
            double Hc = Pos2Draw.Geometry.Hc[HDFrame.Measurement.Linear.mm];
            // The drawn length on each side of Hc is capped at 250 mm, and a negative value also
            // falls back to 250. For example, L1 = 400 gives 250, L1 = 120 stays 120, and L1 = -1
            // gives 250.
            double minDistH = 250;
            double dist4DrawingLeftSide = L1;
            if (L1 < 0 || L1 > minDistH)
                dist4DrawingLeftSide = minDistH;
            double dist4DrawingRightSide = (L2 < 0 || L2 > minDistH) ? minDistH : L2;
            double TC = Pos2Draw.Geometry.TC[HDFrame.Measurement.Linear.mm];
            double Deltat = Pos2Draw.Geometry.DeltaT[HDFrame.Measurement.Linear.mm];
            double Y0 = Pos2Draw.HUC.Y0[HDFrame.Measurement.Linear.mm];
            double U0 = Pos2Draw.HUC.U0[HDFrame.Measurement.Linear.mm];
            double dia = hscb.Durchmesser;
            double cvBst = Pos2Draw.ResultsHSCB.VCALPAR.CvBst;
			double dsw = Pos2Draw.ConstructiveSpec.Dsw[HDFrame.Measurement.Linear.mm];

            double hShearConnector = Pos2Draw.Geometry.DeltaT[HDFrame.Measurement.Linear.mm] + Pos2Draw.Geometry.TP[HDFrame.Measurement.Linear.mm];
            double Fussbreite = Pos2Draw.ResultsHSCB.HSCB.Fussbreite;
            double Fusshoehe = Pos2Draw.ResultsHSCB.HSCB.Fusshoehe;
            // LochDurchm is never below Fusshoehe. For example, Lochdurchmesser 10 with Fusshoehe
            // 30 gives max(22, 30) = 30.
            double LochDurchm = Math.Max(2.2 * Pos2Draw.ResultsHSCB.HSCB.Lochdurchmesser, Fusshoehe);
            // offset is the depth shift of the second row when AnzahlReihen is 2. It is HUC.Y1 for
            // column connections and LochDurchm otherwise.
            double offset = (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ColumnConnection) ?
                Pos2Draw.HUC.Y1[HDFrame.Measurement.Linear.mm] : LochDurchm;
            // Default bar length is the section height less the cover value cvBst and the connector
            // height at the top.
            double TatStabla = H - cvBst - hShearConnector;
            BlockReference ent2;
            // fSbY is the height at which each Druckstab_Mark reference is inserted.
            double fSbY = Deltat - TC;
            string EVNODOR_B_ConnectorName = "";
            string EVNODOR_B_SB_ConnectorName = "";
            string connName;
            {
                // Only ShearCorbel defines SB blocks. A non-empty block name later makes the
                // placement loops use that block at height hShearConnector instead of connName.
                if (HSCBType == EHSCBType.ShearCorbel)
                {
                    double SBDorn = Pos2Draw.ResultsHSCB.VProofValues.Biegrollendurchmesser;
                    // Depth anchor of the SB block. For example, Hc 300, side 250, Y0 50, dia 20
                    // and SBDorn 80 give 300 + 250 - 50 - 10 - 40 = 450.
                    double yAnchor = Hc + dist4DrawingRightSide - Y0 - dia / 2 - SBDorn / 2;
                    if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2)
                        yAnchor -= offset;
                    double SbLaengeX = Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSBX
                        - SBDorn / 2 - dia;
                    double SbLaengeY = Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSBY
                        - SBDorn / 2 - dia;
                    EVNODOR_B_ConnectorName = HSCB_SB(dia, SBDorn, SbLaengeX, SbLaengeY, Fussbreite, Fusshoehe,
                        yAnchor, Pos2Draw.Geometry.TP[HDFrame.Measurement.Linear.mm] + Pos2Draw.Geometry.TC[HDFrame.Measurement.Linear.mm], true);
                    // The second SB block is used for the Druckgurt positions. It is one dia
                    // shorter in X and anchored from U0 instead of Hc - Y0.
                    if (Pos2Draw.ResultsHSCB.Druckgurtbezeichnung.Contains("EVNODOR-B SB"))
                    {
                        SbLaengeX -= dia;
                        yAnchor = (dist4DrawingRightSide + U0 - dia / 2 - SBDorn / 2);
                        EVNODOR_B_SB_ConnectorName = HSCB_SB(dia, SBDorn, SbLaengeX, SbLaengeY, Fussbreite, Fusshoehe,
                        yAnchor, Pos2Draw.Geometry.TP[HDFrame.Measurement.Linear.mm] + Pos2Draw.Geometry.TC[HDFrame.Measurement.Linear.mm], true);
                    }
                }
                // connName defaults to the EVNODOR-B-SH block with length H - cvBst -
                // hShearConnector. The branches below replace it for ShearConnector (length
                // TatStablaengeS) and ShearDoubleCorbel (length H - 2 * hShearConnector).
                connName = HSCBConnector(dia, TatStabla, Fussbreite, Fusshoehe, Pos2Draw.Geometry.TP[HDFrame.Measurement.Linear.mm] + Pos2Draw.Geometry.TC[HDFrame.Measurement.Linear.mm], "EVNODOR-B-SH", true);

                if (HSCBType == EHSCBType.ShearConnector)
                {
                    TatStabla = Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeS;
                    connName = HSCBConnector(dia, TatStabla, Fussbreite, Fusshoehe, Pos2Draw.Geometry.TP[HDFrame.Measurement.Linear.mm] + Pos2Draw.Geometry.TC[HDFrame.Measurement.Linear.mm], "EVNODOR-B-S", true);
                }
                else if (HSCBType == EHSCBType.ShearDoubleCorbel)
                {
                    TatStabla = H - 2 * hShearConnector;
                    connName = HSCBConnector(dia, TatStabla, Fussbreite, Fusshoehe, Pos2Draw.Geometry.TP[HDFrame.Measurement.Linear.mm] + Pos2Draw.Geometry.TC[HDFrame.Measurement.Linear.mm], "EVNODOR-B-SD", true);
                }
                
                hscb_platzhalter("Druckstab_Mark", dia / 2);
                int nZuggurt = hscb ?.AnzahlZuggurt ?? 0;
                int n = nZuggurt;
                int n2 = 0;
                // With two rows the positions are split so the first row gets the extra one. For
                // example, 7 gives n2 = 3 and rem = 1, so n = 4 in the first row and indices 4 to
                // 6 in the second.
                if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2)
                {
                    n2 = Math.DivRem(nZuggurt, 2, out int rem);
                    n = n2 + rem;
                }
                // Both arrays have nZuggurt slots, but druckgurtPtsL is filled only for the first
                // n indices, and only those indices are read below.
                var zuggurtPtsL = new Point2D[nZuggurt];
                var druckgurtPtsL = new Point2D[nZuggurt];
                for (int i = 0; i < n; i++)
                {
                    // X comes from ZuggurtPts. The second coordinate is a depth, and it differs
                    // only in using Hc - Y0 for Zuggurt and U0 for Druckgurt.
                    zuggurtPtsL[i] = new Point2D(Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], dist4DrawingRightSide + Hc - Y0);
                    druckgurtPtsL[i] = new Point2D(Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], dist4DrawingRightSide + U0);
                }
                for(int i = n; i < n + n2; i++)
                {
                    zuggurtPtsL[i] = new Point2D(Pos2Draw.ResultsHSCB.HSCB.ZuggurtPts[i], dist4DrawingRightSide + Hc - Y0 - offset);
                }

                double spaltzugDorndurchmesser = Pos2Draw.ResultsHSCB.HSCB.DslBetween;
                double spaltzugStabDurchmesser = Pos2Draw.ResultsHSCB.HSCB.Dsw2;
                // fSbCOY is the largest of Dsw, Dsw2 and SpaltzugZug_Dsw. It sets the clearance of
                // the bars above cvBst.
                double fSbCOY = Math.Max(Pos2Draw.ConstructiveSpec.Dsw[HDFrame.Measurement.Linear.mm], spaltzugStabDurchmesser);
                fSbCOY = Math.Max(Pos2Draw.ResultsHSCB.VProofValues.SpaltzugZug_Dsw, fSbCOY);
                double fSbRE = Pos2Draw.ResultsHSCB.VCALPAR.minDsLCol;
                // BlockReference takes the point X as X, a height as Y and the point's second
                // coordinate as Z. SB blocks sit at hShearConnector, and other blocks at TatStabla
                // + hShearConnector.
                for (int i = 0; i < nZuggurt; i++)
                {
                    if (EVNODOR_B_ConnectorName != "")
                        ent2 = new BlockReference(zuggurtPtsL[i].X, hShearConnector,
                        zuggurtPtsL[i].Y, EVNODOR_B_ConnectorName, 1, 1, 1, 0);

                    else
                        ent2 = new BlockReference(zuggurtPtsL[i].X, TatStabla + hShearConnector,
                        zuggurtPtsL[i].Y, connName, 1, 1, 1, 0);
                    ent2.Attributes.Add("Nr", i.ToString());
                    ent2.EntityData = "EVNODOR_B_Connection";
                    ent2.LineWeight = 0.10f;
                    // The first n references go on layer ZGurt_3D and the second row goes on
                    // ZGurt2_3D.
                    Entities.Add(ent2, (i < n) ? "ZGurt_3D" : "ZGurt2_3D");
                    // Column head connections get no rods. Otherwise one rod is added between each
                    // pair of adjacent first-row positions, at the midpoint X and at height cvBst
                    // + fSbCOY + radius.
                    if (Pos2Draw.ResultsHSCB.VCALPAR.IsColumnHeadConnection)
                    {
                    }
                    else
                    if (i < n - 1)
                    {
                        Mesh rod2 = MakeCylinder(spaltzugDorndurchmesser / 2,
                            dist4DrawingLeftSide + Hc + dist4DrawingRightSide, 36);
                        rod2.Translate((zuggurtPtsL[i].X + zuggurtPtsL[i + 1].X) / 2, cvBst + fSbCOY + spaltzugDorndurchmesser / 2, 0);
                        rod2.ColorMethod = colorMethodType.byLayer;
                        rod2.Color = System.Drawing.Color.SteelBlue;
                        rod2.EntityData = "EVNODOR_B_Connection";
                        Entities.Add(rod2);
                        if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.ShearDoubleCorbel ||
                            Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
                        {
                            // Moving the copy by H - 2y puts it the same distance from the top.
                            // For example, y = 50 and H = 400 move it by 300 to 350.
                            Mesh rod3 = (Mesh)rod2.Clone();
                            rod3.Translate(0, H - (cvBst + fSbCOY + spaltzugDorndurchmesser / 2) * 2, 0);
                            Entities.Add(rod3);
                        }
                    }
                }

                bool visible = true;
                for (int i = 0; i < n; i++)
                {
                    // i2 mirrors the index about the middle. For n = 6, i = 0 to 5 gives i2 = 0,
                    // 1, 2, 2, 1, 0, so symmetric pairs share a tag.
                    int i2 = (i < n / 2) ? i : n - 1 - i;
                    // The two end marks are never selectable. Inner marks are selectable unless
                    // the hole-distance check below rejects them.
                    visible = i != 0 && i != (n - 1);
                    if (Pos2Draw.HUC.CheckMaxHoleDist && i != 0 && i != (n - 1))
                    {
                        // The allowed spacing is 14 * TC, capped at 200 mm. For example, TC 10
                        // gives 140 and TC 20 gives 200.
                        double dMaxBohrungsabstand = Math.Min(14 * Pos2Draw.Geometry.TC[HDFrame.Measurement.Linear.mm], 200);
                        // dAbst is the spacing that would remain if position i were left out,
                        // measured between its two neighbours.
                        double dAbst = druckgurtPtsL[i + 1].X - druckgurtPtsL[i - 1].X;
                        // For the pair of positions next to the middle, the span also skips the
                        // middle partner and any neighbours whose DruckgurtPts is 0. For n = 6 and
                        // i = 2, it runs from the first non-zero index at or below 1 to the first
                        // at or above 4.
                        if (i2 + 1 == n / 2)
                        {
                            if (i < n / 2)
                            {
                                int i3 = i - 1;
                                while (Pos2Draw.ResultsHSCB.HSCB.DruckgurtPts[i3] == 0) i3--;
                                double d1 = druckgurtPtsL[i3].X;
                                int i4 = i + 2;
                                while (Pos2Draw.ResultsHSCB.HSCB.DruckgurtPts[i4] == 0) i4++;
                                double d2 = druckgurtPtsL[i4].X;
                                dAbst = d2 - d1;
                            }
                            else
                            {
                                int i3 = i - 2;
                                while (Pos2Draw.ResultsHSCB.HSCB.DruckgurtPts[i3] == 0) i3--;
                                double d1 = druckgurtPtsL[i3].X;
                                int i4 = i + 1;
                                while (Pos2Draw.ResultsHSCB.HSCB.DruckgurtPts[i4] == 0) i4++;
                                double d2 = druckgurtPtsL[i4].X;
                                dAbst = d2 - d1;
                            }
                        }
                        // A mark can be selected only if leaving it out keeps the span within
                        // dMaxBohrungsabstand.
                        visible = dAbst <= dMaxBohrungsabstand;
                    }

                    BlockReference ent;
                        ent = new BlockReference(druckgurtPtsL[i].X, fSbY,
                            druckgurtPtsL[i].Y, "Druckstab_Mark", 1, 1, 1, 0);
                    ent.EntityData = "EVNODOR_B_Mark_" + i2;
                    ent2 = ent;
                    // When MuffenstaebeUntenAenderbar is false, no mark is selectable, whatever
                    // the spacing checks gave.
                    if (Pos2Draw.ResultsHSCB.VProofValues.MuffenstaebeUntenAenderbar)                            
                        ent2.Selectable = visible;
                    else ent2.Selectable = false;
                    Entities.Add(ent2);

                    // A DruckgurtPts value of 0 keeps the marker but draws no lower connector at
                    // that position.
                    if (Pos2Draw.ResultsHSCB.HSCB.DruckgurtPts[i] == 0)
                        continue;

                    if (EVNODOR_B_SB_ConnectorName != "")
                        ent2 = new BlockReference(druckgurtPtsL[i].X, hShearConnector,
                        druckgurtPtsL[i].Y, EVNODOR_B_SB_ConnectorName, 1, 1, 1, 0);

                    else
                        ent2 = new BlockReference(druckgurtPtsL[i].X, TatStabla + hShearConnector,
                        druckgurtPtsL[i].Y, connName, 1, 1, 1, 0);
                    ent2.Attributes.Add("Nr", i.ToString());
                    // The suffix i2 matches the marker's EntityData, so a marker and its
                    // connector, and their mirror pair, share one tag.
                    ent2.EntityData = "EVNODOR_B_Connection_" + i2;
                    if (Pos2Draw.ResultsHSCB.VProofValues.MuffenstaebeUntenAenderbar)
                        ent2.Selectable = visible;
                    else ent2.Selectable = false;
                    ent2.LineWeight = 0.10f;
                    Entities.Add(ent2, "DGurt_3D");
                }

                //Spaltzugbewehrung
                int n_ZO_M6 = Pos2Draw.ResultsHSCB.VProofValues.PrimSpaltzugZug_Nsw;
                int n_ZU_M6 = Pos2Draw.ResultsHSCB.VProofValues.PrimSpaltzugDruck_Nsw;
                int n_ZO_M10 = Pos2Draw.ResultsHSCB.VProofValues.SecSpaltzugZug_Nsw;
                int n_ZU_M10 = Pos2Draw.ResultsHSCB.VProofValues.SecSpaltzugDruck_Nsw;
                // Stirrup width and height default to the section size less cvBst on both sides.
                // The edge-bar steps below narrow the width.
                double hStir = B - 2 * cvBst;
                double dStir = H - 2 * cvBst;
                double hRandbewehr = cvBst;
                // spaltzugDorndurchmesser is reused here as the edge bar diameter, the larger of
                // ColReDs and minDsLCol.
                spaltzugDorndurchmesser = Math.Max(Pos2Draw.ConstructiveSpec.ColReDs[HDFrame.Measurement.Linear.mm], fSbRE);
                double coverY = Pos2Draw.ConstructiveSpec.Cnom[HDFrame.Measurement.Linear.mm];
                // For example, fSbCOY = 12 gives 48, and fSbCOY = 20 gives 140.
                double spaltzugStabDurchmesserM10 = fSbCOY < 20 ? 4 * fSbCOY : 7 * fSbCOY;
                // centerLongBar is the height of the edge bar's centre. For example, coverY 30,
                // fSbCOY 12, M10 48 and Dorn 16 give 30 + 12 + 24 - 16 * 0.7071, about 54.7.
                double centerLongBar = coverY + fSbCOY + spaltzugStabDurchmesserM10 / 2
                    - (spaltzugStabDurchmesserM10 / 2 -
                    spaltzugDorndurchmesser / 2) * Math.Sin(Math.PI / 4);
                // Edge bars are added left of the first position only when it lies more than 200
                // mm beyond centerLongBar. One bar goes at centerLongBar and one at H -
                // centerLongBar.
                if (zuggurtPtsL[0].X - centerLongBar > 200)
                {
                    double XisSBez = zuggurtPtsL[0].X - dia / 2 - spaltzugDorndurchmesser / 2;
                    // Where L2 or L1 is non-negative, the bar is shortened by coverY at that end,
                    // and the start depth moves to coverY for L2.
                    double ZisSBez = L2 >= 0 ? coverY : 0;
                    double hisSBez1 = (L2 >= 0) ? dist4DrawingLeftSide + Hc + dist4DrawingRightSide - coverY : dist4DrawingLeftSide + Hc + dist4DrawingRightSide;
                    if (L1 >= 0) hisSBez1 -= coverY;
                    Mesh SBR = MakeCylinder(spaltzugDorndurchmesser / 2, hisSBez1, 36);
                    SBR.Translate(XisSBez, centerLongBar, ZisSBez);
                    SBR.ColorMethod = colorMethodType.byLayer;
                    SBR.Color = System.Drawing.Color.SteelBlue;
                    SBR.EntityData = "EVNODOR_B_Connection";

                    Entities.Add(SBR);

                    Mesh SBR2 = MakeCylinder(spaltzugDorndurchmesser / 2, hisSBez1, 36);
                    SBR2.Translate(XisSBez, H - centerLongBar, ZisSBez);
                    SBR2.ColorMethod = colorMethodType.byLayer;
                    SBR2.Color = System.Drawing.Color.SteelBlue;
                    SBR2.EntityData = "EVNODOR_B_Connection";
                    Entities.Add(SBR2);
                    double d_gap = fSbCOY + spaltzugStabDurchmesserM10 / 2
                        - (spaltzugStabDurchmesserM10 / 2 - spaltzugDorndurchmesser / 2) * Math.Sin(Math.PI / 4);
                    // The stirrup width then starts at XisSBez - d_gap instead of cvBst, and
                    // hRandbewehr records that start.
                    hStir = B - (XisSBez - d_gap) - cvBst;
                    hRandbewehr = XisSBez - d_gap;
                }
                // The right side mirrors the left check using the last first-row position, n - 1.
                if (B - centerLongBar - zuggurtPtsL[n - 1].X > 200)
                {
                    double XisSBez = zuggurtPtsL[n - 1].X + dia / 2 + spaltzugDorndurchmesser / 2;
                    double ZisSBez = L2 >= 0 ? coverY : 0;
                    double hisSBez1 = (L2 >= 0) ? dist4DrawingLeftSide + Hc + dist4DrawingRightSide - coverY : dist4DrawingLeftSide + Hc + dist4DrawingRightSide;
                    if (L1 >= 0) hisSBez1 -= coverY;
                    Mesh SBR = MakeCylinder(spaltzugDorndurchmesser / 2, hisSBez1, 36);
                    SBR.Translate(XisSBez, centerLongBar, ZisSBez);
                    SBR.ColorMethod = colorMethodType.byLayer;
                    SBR.Color = System.Drawing.Color.SteelBlue;
                    SBR.EntityData = "EVNODOR_B_Connection";

                    Entities.Add(SBR);

                    Mesh SBR2 = MakeCylinder(spaltzugDorndurchmesser / 2, hisSBez1, 36);
                    SBR2.Translate(XisSBez, H - centerLongBar, ZisSBez);
                    SBR2.ColorMethod = colorMethodType.byLayer;
                    SBR2.Color = System.Drawing.Color.SteelBlue;
                    SBR2.EntityData = "EVNODOR_B_Connection";
                    Entities.Add(SBR2);
                    double d_gap = fSbCOY + spaltzugStabDurchmesserM10 / 2
                        - (spaltzugStabDurchmesserM10 / 2 - spaltzugDorndurchmesser / 2) * Math.Sin(Math.PI / 4);
                    // hStir is reduced by B - cvBst - XisSBez - d_gap, which accounts for the
                    // right strip.
                    hStir -= B - cvBst - XisSBez - d_gap;
                }
                // The final stirrup sizes are stored in VProofValues before the
                // CreateSpaltzugBewehrung call.
                Pos2Draw.ResultsHSCB.VProofValues.Stirrup_B = hStir;
                Pos2Draw.ResultsHSCB.VProofValues.Stirrup_H = dStir;

                // The depth positions passed are one dia in front of the first Zuggurt and the
                // first Druckgurt point.
                CreateSpaltzugBewehrung(n_ZO_M6, n_ZU_M6, n_ZO_M10, n_ZU_M10, Pos2Draw.ResultsHSCB.VProofValues.SpaltzugZug_Dsw,
                    zuggurtPtsL[0].Y - dia, druckgurtPtsL[0].Y - dia, hRandbewehr, cvBst, hStir, dStir);
                Invalidate();
            }
}
		}
}
