/*
 * Builds the 3D reinforcement and connector model for one set of connector points, working in
 * millimetres from the shared Pos2Draw data. CreateHSCBStab places one block reference per point
 * and sorts it onto a layer by its index. It then adds cylinders between neighbouring points and,
 * when there is room, four corner cylinders. It stores the resulting stirrup width and height back
 * into Pos2Draw before calling CreateSpaltzugBewehrung, then redraws. RebuildHSCCCorbel removes
 * every entity tagged "HSCC_Corbel", which includes the cylinders made here, and calls
 * CreateHSCCCorbel.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using EVNODOR.Windows.Commands;
using System.Collections.Generic;
using System;
using devDept.Eyeshot;
using devDept.Eyeshot.Translators;
using EVNODOR.Contracts;
using System.Linq;
using System.Drawing;
using System.Windows.Media.TextFormatting;
using HDFrame.Measurement;
using EVNODOR.Extended;

namespace EVNODOR.Windows.Controls
{
    public partial class Graphic3DViewportLayoutBase : Model
    {
        /// <summary>
        /// Returns at once for an empty point list, because later steps read hscbPts[0] and
        /// hscbPts.Last().
        /// </summary>
        public void CreateHSCBStab(EHSCBType HSCBType, IList<Point3D> hscbPts, double klemmL)
        {
            if (hscbPts.Count < 1) return;
            var Hc = Pos2Draw.Geometry.Hcol[Linear.mm];
            var Bc = Pos2Draw.Geometry.Bcol[Linear.mm];
            var L1 = Pos2Draw.Geometry.L1col[Linear.mm];
            var L2 = Pos2Draw.Geometry.L2col[Linear.mm];
            var Hcol = Pos2Draw.Geometry.Hc[Linear.mm];

            // A negative length, or one above 250, becomes 250; for example L1 = -1 gives 250 and
            // L1 = 100 stays 100.
            double maxL = 250.0;
            var L1_ = L1;
            if (L1 < 0.0 || L1 > maxL)
                L1_ = maxL;
            var L2_ = (L2 < 0.0 || L2 > maxL) ? maxL : L2;


            var DsHSCB = Pos2Draw.ResultsHSCB.HSCB.Durchmesser;

            var CvBst = Pos2Draw.ResultsHSCB.VCALPAR.CvBst;
            double ds = Pos2Draw.ConstructiveSpec.Dsw[Linear.mm];
            double DslBetween = Pos2Draw.ResultsHSCB.HSCB.DslBetween;
            var Dsw = Pos2Draw.ResultsHSCB.HSCB.Dsw2;
            // cB_ is the largest of three bar diameters and sets the Y offset of the cylinders and
            // corner bars below.
            var cB_ = Math.Max(Pos2Draw.ConstructiveSpec.Dsw[Linear.mm], Dsw);
            cB_ = Math.Max(Pos2Draw.ResultsHSCB.VProofValues.SpaltzugZug_Dsw, cB_);

            double delta = Pos2Draw.Geometry.DeltaT[Linear.mm] + Pos2Draw.Geometry.TP[Linear.mm];
            double width = Pos2Draw.ResultsHSCB.HSCB.Fussbreite;
            double hight = Pos2Draw.ResultsHSCB.HSCB.Fusshoehe;

            var hangerDslY = Math.Max(2.2 * Pos2Draw.ResultsHSCB.HSCB.Lochdurchmesser, hight);
            double Dsl = Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Concrete ? Pos2Draw.HUC.Y1[Linear.mm] : hangerDslY;

            // Tstab plus delta is the Y insertion height of a connector block; for example Hc =
            // 400, CvBst = 30 and delta = 20 give Tstab = 350 and Y = 370.
            double Tstab = Hc - CvBst - delta;

            // For Concrete, rowCount equals the column count only when DSTV.row exceeds 2, and is
            // 0 otherwise.
            int columnCount, rowCount = 0;
            if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Concrete)
            {
                columnCount = Pos2Draw.HUC.DstvTyp == EDSTVTyp.Rectangular2Columns ? 2 : Pos2Draw.ResultsHSCB.DSTV.col;
                rowCount = Pos2Draw.ResultsHSCB.DSTV.row > 2 ? Pos2Draw.HUC.DstvTyp == EDSTVTyp.Rectangular2Columns ? 2 : Pos2Draw.ResultsHSCB.DSTV.col : 0;
            }
            else//HAngerBewehrung Zuggurt
            {
                // Gives 0 columns when hscb is null.
                columnCount = hscb?.AnzahlZuggurt ?? 0;
                rowCount = 0;
                if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2)
                {
                    // With two rows the total is split and the odd one goes to the columns; for
                    // example 5 gives rowCount 2 and columnCount 3.
                    rowCount = Math.DivRem(columnCount, 2, out var remainder);
                    columnCount = rowCount + remainder;
                }
            }

            string truss = "";
            string trussD = "";
            // Only BlockerGirder builds truss blocks. zCoord drops by half the bar diameter and
            // half the bending roll diameter, and by Dsl more when there are two rows.
            if (HSCBType == EHSCBType.BlockerGirder)
            {
                var biegeRollenDurchmesser = Pos2Draw.ResultsHSCB.VProofValues.Biegrollendurchmesser;
                var zCoord = hscbPts[0].Z - DsHSCB / 2 - biegeRollenDurchmesser / 2;
                if (Pos2Draw.ResultsHSCB.VProofValues.AnzahlReihen == 2) zCoord -= Dsl;
                var topLenght = Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSBX - ds - biegeRollenDurchmesser / 2 - DsHSCB;
                var bottomLenght = Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeSBY - biegeRollenDurchmesser / 2 - DsHSCB;
                truss = HSCB_SB(DsHSCB, biegeRollenDurchmesser, topLenght, bottomLenght, width, hight, zCoord, klemmL);
                // A second truss, used for the last group of points, starts from the last point's
                // Z with a top length shorter by one diameter and a different clamp length.
                if (Pos2Draw.ResultsHSCB.Druckgurtbezeichnung.Contains("EVNODOR-B SB"))
                {
                    topLenght -= DsHSCB;
                    zCoord = hscbPts.Last().Z - DsHSCB / 2 - biegeRollenDurchmesser / 2;
                    trussD = HSCB_SB(DsHSCB, biegeRollenDurchmesser, topLenght, bottomLenght, width, hight, zCoord, Pos2Draw.Geometry.TP[Linear.mm] + Pos2Draw.Geometry.TC[Linear.mm]);
                }
            }
            // The SH connector is the default; stirrup and bar types replace it with their own bar
            // length. For BlockerGirder a non-empty truss wins in the loop.
            string connector = HSCBConnector(DsHSCB, Tstab, width, hight, klemmL, "EVNODOR-B-SH");

            if (HSCBType == EHSCBType.BlockerStirrup)
            {
                Tstab = Pos2Draw.ResultsHSCB.VProofValues.TatStablaenge;
                connector = HSCBConnector(DsHSCB, Tstab, width, hight, klemmL, "EVNODOR-B-SD");
            }
            else if (HSCBType == EHSCBType.BlockerBar)
            {
                Tstab = Pos2Draw.ResultsHSCB.VProofValues.TatStablaengeS;
                connector = HSCBConnector(DsHSCB, Tstab, width, hight, klemmL, "EVNODOR-B-S");
            }

            // When neither block name was produced nothing is drawn, and the stirrup values in
            // Pos2Draw stay unchanged.
            if (string.IsNullOrEmpty(connector) && string.IsNullOrEmpty(truss)) return;

            var minDsCol = Pos2Draw.ResultsHSCB.VCALPAR.minDsLCol;
            var ScrewCol = Pos2Draw.HUC.DstvTyp == EDSTVTyp.Rectangular2Columns ? 2 : Pos2Draw.HUC.ScrewCol;
            for (int i = 0; i < hscbPts.Count; i++)
            {
                // A truss block is inserted at Y = delta, and a connector block at Y = Tstab +
                // delta.
                var blk = truss != "" ? new BlockReference(hscbPts[i].X, delta, hscbPts[i].Z, truss, 1, 1, 1, 0) : new BlockReference(hscbPts[i].X, Tstab + delta, hscbPts[i].Z, connector, 1, 1, 1, 0);
                {
                    // For Concrete with HSCB72_18, the block turns a quarter turn about the Y axis
                    // around its own insertion point.
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Concrete && (HSCBType == EHSCBType.HSCB72_18))
                        blk.Rotate(Math.PI / 2.0, Vector3D.AxisY, new Point3D(hscbPts[i].X, Tstab + delta, hscbPts[i].Z));
                }
                blk.Attributes.Add("Nr", i.ToString());
                blk.EntityData = "EVNODOR_B_Connection";
                blk.LineWeight = 0.1f;
                // Indices below columnCount go to ZGurt_3D, the next rowCount to ZGurt2_3D, and
                // the rest to DGurt_3D. For example, 3 columns, 2 rows and 6 points give 0–2, 3–4
                // and 5.
                if (i < columnCount)
                    Entities.Add(blk, "ZGurt_3D");
                else if (i >= columnCount + rowCount)
                {
                    // The DGurt block is built again so it can use trussD; the block made above is
                    // not added for these indices.
                    blk = trussD != "" ? new BlockReference(hscbPts[i].X, delta, hscbPts[i].Z, trussD, 1, 1, 1, 0) : new BlockReference(hscbPts[i].X, Tstab + delta, hscbPts[i].Z, connector, 1, 1, 1, 0);
                    if (Pos2Draw.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Concrete && (HSCBType == EHSCBType.HSCB72_18))
                        blk.Rotate(Math.PI / 2.0, Vector3D.AxisY, new Point3D(hscbPts[i].X, Tstab + delta, hscbPts[i].Z));
                    blk.Attributes.Add("Nr", i.ToString());
                    blk.EntityData = "EVNODOR_B_Connection";
                    blk.LineWeight = 0.1f;
                    Entities.Add(blk, "DGurt_3D");
                }
                else
                    Entities.Add(blk, "ZGurt2_3D");

                // Column-head connections get no cylinders, and this also skips the corbel
                // cylinder for that point.
                if (Pos2Draw.ResultsHSCB.VCALPAR.IsColumnHeadConnection)
                    continue;
                //Schloesser
                if (i >= ScrewCol - 1) continue;
                {
                    var S = MakeCylinder(DslBetween / 2.0, L1_ + Hc + L2_, 36);
                    S.Translate((hscbPts[i].X + hscbPts[i + 1].X) / 2f, CvBst + cB_ + DslBetween / 2, 0);
                    S.ColorMethod = colorMethodType.byLayer;
                    S.Color = Color.SteelBlue;
                    // The "HSCC_Corbel" tag lets RebuildHSCCCorbel find and remove these
                    // cylinders.
                    S.EntityData = "HSCC_Corbel";
                    Entities.Add(S);

                    if (Pos2Draw.ResultsHSCB.HSCB.Type == EHSCBType.BlockerStirrup || Pos2Draw.ConstructiveSpec.IsDoubleCorbel)
                    {
                        var S2 = (Mesh)S.Clone();
                        // Moving by Hcol - 2y puts the copy at Hcol - y, which mirrors it across
                        // the section height.
                        S2.Translate(0, Pos2Draw.Geometry.Hcol[Linear.mm] - (CvBst + cB_ + DslBetween / 2) * 2, 0);
                        Entities.Add(S2);
                    }
                }
            }

            var PrimSpaltzugZug_Nsw = Pos2Draw.ResultsHSCB.VProofValues.PrimSpaltzugZug_Nsw;//SpZB
            var PrimSpaltzugDruck_Nsw = Pos2Draw.ResultsHSCB.VProofValues.PrimSpaltzugDruck_Nsw;
            var SecSpaltzugZug_Nsw = Pos2Draw.ResultsHSCB.VProofValues.SecSpaltzugZug_Nsw;
            var SecSpaltzugDruck_Nsw = Pos2Draw.ResultsHSCB.VProofValues.SecSpaltzugDruck_Nsw;
            var ZapfenH = hscbPts[0].Z - DsHSCB;
            var B = Bc - 2 * CvBst;
            var H = Hc - 2 * CvBst;
            var SbA = CvBst;
            var Dst = Math.Max(Pos2Draw.ConstructiveSpec.ColReDs[Linear.mm], minDsCol);
            // DslBetween now holds the corner bar diameter for the offset formulas below.
            DslBetween = Dst;
            var Cnom = Pos2Draw.ConstructiveSpec.Cnom[Linear.mm];
            // For example, cB_ = 12 gives Cb = 48, and cB_ = 25 gives Cb = 175.
            double Cb = (cB_ < 20.0) ? 4 * cB_ : 7 * cB_;
            // For example, Cnom = 30, cB_ = 12, Cb = 48 and Dst = 16 give 66 - 16·0.7071 ≈ 54.7.
            double ColCDstAdd = Cnom + cB_ + Cb / 2 - ((Cb / 2) - DslBetween / 2) * Math.Sin(Math.PI / 4.0);
            // Corner bars are drawn only when the first point lies more than 200 beyond that
            // offset in X.
            if (hscbPts[0].X - ColCDstAdd > 200.0)
            {
                double ColCDstX = hscbPts[0].X - DsHSCB / 2.0 - Dst / 2.0;
                double ColCDstZ = 0;
                // Full length L1_ + Hc + L2_ is cut by Cnom at each end whose raw length is
                // non-negative; a cut at the L2 end also shifts the start in Z by Cnom.
                double ColCDstY = L1_ + Hc + L2_;
                if (Pos2Draw.Geometry.L1col[Linear.mm] >= 0.0)
                    ColCDstY -= Cnom;
                if (Pos2Draw.Geometry.L2col[Linear.mm] >= 0.0)
                {
                    ColCDstY -= Cnom;
                    ColCDstZ = Cnom;
                }

                // The four bars sit at (x, a), (Bc - x, a), (Bc - x, Hc - a) and (x, Hc - a),
                // symmetric in width Bc and height Hc.
                var ColC1 = MakeCylinder(Dst / 2.0, ColCDstY, 36);
                ColC1.Translate(ColCDstX, ColCDstAdd, ColCDstZ);
                ColC1.ColorMethod = colorMethodType.byLayer;
                ColC1.Color = Color.SteelBlue;
                ColC1.EntityData = "EVNODOR_B_Connection";
                Entities.Add(ColC1);

                var ColC2 = MakeCylinder(Dst / 2.0, ColCDstY, 36);
                ColC2.Translate(Bc - ColCDstX, ColCDstAdd, ColCDstZ);
                ColC2.ColorMethod = colorMethodType.byLayer;
                ColC2.Color = Color.SteelBlue;
                ColC2.EntityData = "EVNODOR_B_Connection";
                Entities.Add(ColC2);

                var ColC3 = MakeCylinder(Dst / 2.0, ColCDstY, 36);
                ColC3.Translate(Bc - ColCDstX, Hc - ColCDstAdd, ColCDstZ);
                ColC3.ColorMethod = colorMethodType.byLayer;
                ColC3.Color = Color.SteelBlue;
                ColC3.EntityData = "EVNODOR_B_Connection";
                Entities.Add(ColC3);

                var ColC4 = MakeCylinder(Dst / 2.0, ColCDstY, 36);
                ColC4.Translate(ColCDstX, Hc - ColCDstAdd, ColCDstZ);
                ColC4.ColorMethod = colorMethodType.byLayer;
                ColC4.Color = Color.SteelBlue;
                ColC4.EntityData = "EVNODOR_B_Connection";
                Entities.Add(ColC4);

                // tmpD is ColCDstAdd without Cnom, so SbA ends up as ColCDstX - tmpD and B is Bc
                // less twice that.
                double tmpD = cB_ + Cb / 2.0 - ((Cb / 2.0) - DslBetween / 2.0) * Math.Sin(Math.PI / 4.0);
                B = Bc - 2.0 * (ColCDstX - tmpD);
                SbA = (Bc - B) / 2.0;
            }

            // Without corner bars these stay at Bc and Hc less twice CvBst, and SbA stays CvBst.
            Pos2Draw.ResultsHSCB.VProofValues.Stirrup_B = B;
            Pos2Draw.ResultsHSCB.VProofValues.Stirrup_H = H;

            // The two Z limits come from the first and last points, each less one bar diameter.
            CreateSpaltzugBewehrung(PrimSpaltzugZug_Nsw, PrimSpaltzugDruck_Nsw, SecSpaltzugZug_Nsw, SecSpaltzugDruck_Nsw, Pos2Draw.ResultsHSCB.VProofValues.SpaltzugZug_Dsw,
                    ZapfenH, hscbPts.Last().Z - DsHSCB, SbA, CvBst, B, H);
            // Requests a redraw so the added entities appear.
            Invalidate();
        }


        /// <summary>
        /// Removes the tagged entities and rebuilds them. Does nothing without Pos2Draw, and any
        /// exception ends the method quietly.
        /// </summary>
        public void RebuildHSCCCorbel()
        {
            try
            {
                if (Pos2Draw == null)
                    return;
                // ToList takes a snapshot so that Entities is not changed while it is being
                // enumerated.
                var HSCCEntities = Entities.Where(x => x.EntityData as string == "HSCC_Corbel").ToList();
                foreach (var e in HSCCEntities)
                {
                    Entities.Remove(e);
                }
                CreateHSCCCorbel();
            }
            catch (Exception ex)
            {
                return;
            }

        }


    }
}
