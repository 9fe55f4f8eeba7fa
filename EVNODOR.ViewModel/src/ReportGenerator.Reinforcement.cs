/*
 * Builds three reinforcement tables for the report: the corbel table, a beam/slab overview, and
 * the column reinforcement over the corbel height. Each method fills a list of eight-cell rows
 * (name, diameter, count, sections, L1, L2, bend, remark), passes it to WriteTableBlock with a
 * fixed width list, and then adds hint paragraphs through WriteFTextBlock. Input comes from the
 * IResults argument and from the pos2report/Pos2Report members (geometry read in mm, constructive
 * spec, anchor dimensions). The corbel and column methods work out the horizontal stirrup height,
 * count and spacing in the same way. The column method asks GetAdditionalColRe whether four extra
 * corner bars are needed, and that answer also changes its stirrup width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.ViewModel.Resources;

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Lists anchor bars per layer, then horizontal stirrups (only when K1 ≤ 0.5), then
        /// vertical stirrups between column and load, then vertical stirrups at the anchor head.
        /// When the corbel has a slope (Lsc and Evnodor both positive), each stirrup lying in the
        /// slope gets its own row with a shortened leg, and the remaining stirrups are grouped into
        /// one row.
        /// </summary>
        private void AddReinforcementCorbel(IResults results)
        {
            WriteFLine(Resources.GeneralResource.RSCorbelReTitel, "Black", true, "", "14", false);
            // Every row added to cells must have eight entries to match this header and the 8
            // passed to WriteTableBlock.
            List<string> header = new List<string> { GeneralResource.RSReimforcement, "Ø [mm]", GeneralResource.RSCount, GeneralResource.RSReSection, "L1 [mm]", "L2 [mm]", "D", GeneralResource.RSRemark };
            List<List<string>> cells = new List<List<string>>();
            // Only these two anchor types are bent bars, so only they get the X/Y leg lengths and
            // a 15d bend. All other types give one straight length L_EVNODOR with no L2 and no bend.
            bool comp = results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG";
            // The first-type row uses nEVNODOR1 as is, while the second-type row below doubles its
            // count for a double corbel.
            List<string> line1 = new List<string> { GeneralResource.RSAnchorBarHeaded + " 1. " + GeneralResource.RSLayer, results.VHSCCS.DA.ToString("#"), results.VCD.nEVNODOR1.ToString(), "1", comp ? results.VHSCCS.XHSCBG.ToString("#") : results.VHSCCS.L_EVNODOR.ToString("F0"), comp ? results.VHSCCS.YHSCBG.ToString("#") : "-", comp ? "15d" : "-", $"{results.VHSCCS.EVNODORType}-{results.VHSCCS.DA}" };
            cells.Add(line1);
            // A non-empty EVNODORType2 adds a second anchor-bar row of the same diameter, with its own
            // length L_EVNODOR_2 and no bend.
            if (results.VHSCCS.EVNODORType2 != "")
            {
                int tNout1 = results.VCD.nEVNODOR1;
                // Only the second-type bars are doubled for a double corbel. Example: nEVNODOR1 = 3
                // gives 6 bars.
                if (pos2report.ConstructiveSpec.IsDoubleCorbel) tNout1 *= 2;
                List<string> line2 = new List<string> { "", results.VHSCCS.DA.ToString("#"), tNout1.ToString(), "1", results.VHSCCS.L_EVNODOR_2.ToString("F0"), "-", "-", $"{results.VHSCCS.EVNODORType2}-{results.VHSCCS.DA}" };
                cells.Add(line2);
            }
            // For the second layer, the bent-bar legs are X − DA and Y + DA. Example: XHSCBG 400,
            // YHSCBG 200, DA 16 gives 384 and 216. line1 can be reused because the first list is
            // already in cells.
            if (results.VHSCCS.nLayer == 2)
            {
                line1 = new List<string> { GeneralResource.RSAnchorBarHeaded + " 2. " + GeneralResource.RSLayer, results.VHSCCS.DA.ToString("#"), results.VCD.nEVNODOR2.ToString(), "1", comp ? (results.VHSCCS.XHSCBG - results.VHSCCS.DA).ToString("#") : results.VHSCCS.L_EVNODOR.ToString("F0"), comp ? (results.VHSCCS.YHSCBG + results.VHSCCS.DA).ToString("#") : "-", comp ? "15d" : "-", $"{results.VHSCCS.EVNODORType}-{results.VHSCCS.DA}" };
                cells.Add(line1);
                // Second-type row for layer 2, built like the layer 1 row but counted from
                // nEVNODOR2.
                if (results.VHSCCS.EVNODORType2 != "")
                {
                    int tNout2 = results.VCD.nEVNODOR2;
                    if (pos2report.ConstructiveSpec.IsDoubleCorbel) tNout2 *= 2;
                    List<string> line2 = new List<string> { "", results.VHSCCS.DA.ToString("#"), tNout2.ToString(), "1", results.VHSCCS.L_EVNODOR_2.ToString("F0"), "-", "-", $"{results.VHSCCS.EVNODORType2}-{results.VHSCCS.DA}" };
                    cells.Add(line2);
                }
            }

            // All geometry is read through the Linear.mm indexer, so every length below is in
            // millimetres.
            double tHc = Pos2Report.Geometry.Hc[Linear.mm];
            double tLc = Pos2Report.Geometry.Lc[Linear.mm];
            double tEvnodor = Pos2Report.Geometry.Evnodor[Linear.mm];
            double tLsc = Pos2Report.Geometry.Lsc[Linear.mm];
            double tAc = Pos2Report.Geometry.Ac[Linear.mm];

            // A value of 2 (separate corbel stirrups) selects the branches that use LswHor_bc and
            // multiply counts by tXtraLayer_str. A value of 1 uses LswHor_bcolc.
            int tLayer_Str = Pos2Report.ConstructiveSpec.SeparateCorbelStirrup ? 2 : 1;

            // Usable height for horizontal stirrups. It starts at Hc. For each column side
            // distance L1col/L2col that is non-negative but below the cover CvBst, the shortfall
            // plus half a stirrup diameter is removed. Example: Hc 500, CvBst 40, L1col 10, Dswh
            // 12 gives 500 − (30 + 6) = 464.
            double tHHor = pos2report.Geometry.Hc[Linear.mm];
            if (pos2report.Geometry.L1col[Linear.mm] >= 0 && pos2report.Geometry.L1col[Linear.mm] < pos2report.Results.VCALPAR.CvBst)
                tHHor -= pos2report.Results.VCALPAR.CvBst - pos2report.Geometry.L1col[Linear.mm] + results.VSC.Dswh / 2;
            if (pos2report.Geometry.L2col[Linear.mm] >= 0 && pos2report.Geometry.L2col[Linear.mm] < pos2report.Results.VCALPAR.CvBst)
                tHHor -= pos2report.Results.VCALPAR.CvBst - pos2report.Geometry.L2col[Linear.mm] + results.VSC.Dswh / 2;
            // Two candidate counts are computed from the height: the count at spacing Sw (rounded
            // down) and the count at SwShear (rounded up). Example: 464/150 + 1 = 4.09 gives 4,
            // and 464/100 + 1 = 5.64 gives 6.
            int tnSw = (int)Math.Floor(tHHor / pos2report.ConstructiveSpec.Sw[Linear.mm] + 1);
            int tSwShear = (int)Math.Ceiling(tHHor / pos2report.ConstructiveSpec.SwShear[Linear.mm] + 1);
            int tnSwShear = pos2report.Results.VSC.nSwerfH;
            // The total is the larger of the Sw count plus the required shear count nSwerfH, and
            // the SwShear count. Example: 4 + 1 = 5 against 6 gives 6.
            int tnSwTotal = Math.Max(tnSw + tnSwShear, tSwShear);
            double tSw = 0;
            // With one stirrup or none, tSw stays 0 and no division takes place. Otherwise the
            // even spacing is capped at Swhor. Example: 464/5 = 92.8 against Swhor 100 gives 92.8.
            if (tnSwTotal > 1) tSw = Math.Min(results.VSC.Swhor, tHHor / (tnSwTotal - 1));

            // Used only to choose between "-" and the spacing text in the remark of the vertical
            // rows.
            int tnSwHorxtra = results.VSC.nSwerfV;
            // When false, each stirrup group is written as one row with full leg lengths.
            bool comp_ok = tLsc > 0 && tEvnodor > 0;

            double tCBst = Pos2Report.Results.VCALPAR.CvBst;
            double tCHSCKopf = Pos2Report.Results.VCALPAR.CvEVNODORKopf_o;
            double tE = Pos2Report.EVNODORAnchor.E_EVNODOR;
            double tF = Pos2Report.EVNODORAnchor.F_EVNODOR;
            double tG = Pos2Report.EVNODORAnchor.G_EVNODOR;
            string tEVNODORHead = Pos2Report.Results.VHSCCS.EVNODORHead;
            // Head type "V" uses dimension G, and any other head type uses F.
            double tI = tEVNODORHead == "V" ? tG : tF;
            double dS = results.VSC.Dswh;
            double dV = results.VSC.Dswv;
            // Multiplies stirrup counts in the separate-stirrup and vertical rows. It is 2 for a
            // double corbel.
            int tXtraLayer_str = pos2report.ConstructiveSpec.IsDoubleCorbel ? 2 : 1;
            // Bend entry for horizontal stirrups: 7d above 16 mm, otherwise 4d. It is reassigned
            // later for the vertical diameter.
            string rate = dS > 16 ? "7d" : "4d";

            if (results.VSC.K1 <= 0.5)
            {
                double hdefault = pos2report.ConstructiveSpec.CorbelType == "M" ? 0 : tE;
                // hu is the depth taken by the anchor head from the top: head cover, plus tI, plus
                // half a stirrup. Two layers add a second tI and hdefault. Example: cover 30, tI
                // 20, dS 12 gives 56. With two layers and E 10 it gives 30 + 40 + 10 + 6 = 86.
                double hu = tCHSCKopf + tI + dS / 2;
                if (pos2report.Results.VHSCCS.nLayer == 2) hu = tCHSCKopf + 2 * tI + hdefault + dS / 2;

                // c is the bottom offset. a is half the height left after hu, c and the span of
                // the shear stirrups. Example: Hc 500, hu 56, c 58, tSw 92.8, 3 shear stirrups
                // gives a = (500 − 56 − 58 − 185.6)/2 = 100.2 and g = 343.8.
                double c = tCBst + dV + dS / 2;
                double a = (tHc - hu - c - tSw * (tnSwShear - 1)) / 2;
                double g = tHc - hu - a;

                if (tLayer_Str == 1)
                {
                    if (comp_ok)
                    {
                        // tPos grows while the spacing still clears c and the stirrup stack plus
                        // tPos spacings leaves at least hu. g then becomes (tnSwShear + tPos −
                        // 1)·tSw. Example: tSw 92.8, tnSwShear 3 stops at tPos 3, so g = 464.
                        int tPos = 1;
                        while (tSw >= tCBst + dV + dS / 2 && tHc - tnSwShear * tSw - tPos * tSw >= hu) tPos++;
                        g = tnSwShear * tSw + (tPos - 1) * tSw;
                        // Walks down from the top stirrup. Each stirrup in the slope gets its own
                        // row with count 1. The first stirrup outside the slope gets a row
                        // counting itself and all stirrups below it (i + 1), and then the loop
                        // stops. Only the top row carries the title.
                        for (int i = tnSwShear - 1; i >= 0; i--)
                        {
                            // A stirrup lying within the sloped height Evnodor is shortened in
                            // proportion to its depth in the slope. Example: Evnodor 200, Lsc 100,
                            // distance 50 gives tdH = (200 − 50)·100/200 = 75 mm.
                            if (Math.Abs(g - tSw * i) < tEvnodor)
                            {
                                double tdH = (tEvnodor - (g - tSw * i)) * tLsc / tEvnodor;
                                // For a double corbel, the shortening is doubled before it is
                                // subtracted from LswHor_bcolc.
                                if (pos2report.ConstructiveSpec.IsDoubleCorbel) tdH *= 2;
                                List<string> line2 = new List<string> { i == tnSwShear - 1 ? GeneralResource.RSStirrupHor : "", results.VSC.Dswh.ToString("#"), "1", "2", results.VSC.LswHor_a.ToString("#"), (results.VSC.LswHor_bcolc - tdH).ToString("#"), rate, tnSwShear == 1 ? "-" : "s = " + results.VSC.Swhor.ToString("F0") + " mm" };
                                cells.Add(line2);
                            }
                            else
                            {
                                // Example: stopping at i = 1 gives one row of 2 stirrups at full
                                // length LswHor_bcolc.
                                List<string> line2 = new List<string> { i == tnSwShear - 1 ? GeneralResource.RSStirrupHor : "", results.VSC.Dswh.ToString("#"), (i + 1).ToString("#"), "2", results.VSC.LswHor_a.ToString("#"), results.VSC.LswHor_bcolc.ToString("#"), results.VSC.Dswh > 16 ? "7d" : "4d", tnSwShear == 1 ? "-" : "s = " + results.VSC.Swhor.ToString("F0") + " mm" };
                                cells.Add(line2);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Without slope data, one row holds all nSwerfH stirrups at full length.
                        List<string> line2 = new List<string> { GeneralResource.RSStirrupHor, results.VSC.Dswh.ToString("#"), results.VSC.nSwerfH.ToString("F0"), "2", results.VSC.LswHor_a.ToString("#"), results.VSC.LswHor_bcolc.ToString("#"), dS > 16 ? "7d" : "4d", tnSwShear == 1 ? "-" : "s = " + results.VSC.Swhor.ToString("F0") + " mm" };
                        cells.Add(line2);
                    }
                }
                else
                {
                    // Separate-stirrup case: g keeps the value from the a/g formula above, L2
                    // comes from LswHor_bc, and counts are multiplied by tXtraLayer_str. Every row
                    // repeats the title.
                    if (comp_ok)
                    {
                        for (int i = tnSwShear - 1; i >= 0; i--)
                        {
                            if (Math.Abs(g - tSw * i) < tEvnodor)
                            {
                                double tdH = (tEvnodor - (g - tSw * i)) * tLsc / tEvnodor;
                                List<string> line2 = new List<string> { GeneralResource.RSStirrupHor, results.VSC.Dswh.ToString("#"), tXtraLayer_str.ToString("#"), "2", results.VSC.LswHor_a.ToString("#"), (results.VSC.LswHor_bc - tdH).ToString("#"), rate, tnSwShear == 1 ? "-" : "s = " + results.VSC.Swhor.ToString("F0") + " mm" };
                                cells.Add(line2);
                            }
                            else
                            {
                                List<string> line2 = new List<string> { GeneralResource.RSStirrupHor, results.VSC.Dswh.ToString("#"), ((i + 1) * tXtraLayer_str).ToString("#"), "2", results.VSC.LswHor_a.ToString("#"), results.VSC.LswHor_bc.ToString("#"), rate, tnSwShear == 1 ? "-" : "s = " + results.VSC.Swhor.ToString("F0") + " mm" };
                                cells.Add(line2);
                                break;
                            }
                        }
                    }
                    else
                    {
                        List<string> line2 = new List<string> { GeneralResource.RSStirrupHor, results.VSC.Dswh.ToString("#"), (results.VSC.nSwerfH * tXtraLayer_str).ToString("F0"), "2", results.VSC.LswHor_a.ToString("#"), results.VSC.LswHor_bc.ToString("#"), rate, tnSwShear == 1 ? "-" : "s = " + results.VSC.Swhor.ToString("F0") + " mm" };
                        cells.Add(line2);
                    }
                }
            }

            // From here on, the bend entry follows the vertical diameter Dswv.
            rate = dV > 16 ? "7d" : "4d";
            double tLschMax = results.VSC.LswVer_b;
            double tLschMax0 = results.VSC.LswVer_b2;

            // Title for the vertical stirrups between column and load, with a subscripted Ed after
            // V.
            string t_Title = GeneralResource.RSStirrupVer + " " + GeneralResource.RSBetweenColAndLoad + " V" + Subscript("Ed", "", false);

            // When K1 ≤ 0.5 and K2 > 0.3, these stirrups are listed only if corbel stirrups are
            // separate. In every other case the else branch lists them.
            if (results.VSC.K1 <= 0.5 && results.VSC.K2 > 0.3)
            {
                if (pos2report.ConstructiveSpec.SeparateCorbelStirrup)
                {
                    if (comp_ok)
                    {
                        // Positions are measured from −Ac at SwVer spacing. Stirrups beyond Lc −
                        // Lsc stand over the slope and get a shortened leg, as in the horizontal
                        // case. Example: Lc 300, Lsc 100, Evnodor 200, position 250 gives LswVer_b −
                        // 50·2 = LswVer_b − 100.
                        double tSchPos = -tAc;
                        double tSchSw = results.VSC.SwVer;
                        // Each stirrup whose absolute position exceeds Lc − Lsc gets its own row
                        // counting tXtraLayer_str. The first one that does not exceed it gets a
                        // row for itself and all later stirrups, then the loop ends.
                        for (int t = 0; t < results.VSC.nSwerfV; t++)
                        {
                            if (Math.Abs(tSchPos + tSchSw * t) > tLc - tLsc)
                            {
                                tLschMax = results.VSC.LswVer_b - (Math.Abs(tSchPos + tSchSw * t) - (tLc - tLsc)) * tEvnodor / tLsc;
                                List<string> line2 = new List<string> { t > 0 ? "" : t_Title, results.VSC.Dswv.ToString("#"), tXtraLayer_str.ToString("#"), "2", results.VSC.LswVer_a.ToString("#"), tLschMax.ToString("#"), rate, tnSwHorxtra == 1 ? "-" : "s = " + results.VSC.SwVer.ToString("F0") + " mm" };
                                cells.Add(line2);
                            }
                            else
                            {
                                // Example: nSwerfV 5, stopping at t = 2 on a single corbel gives a
                                // count of 3.
                                List<string> line2 = new List<string> { t > 0 ? "" : t_Title, results.VSC.Dswv.ToString("#"), ((results.VSC.nSwerfV - t) * tXtraLayer_str).ToString("#"), "2", results.VSC.LswVer_a.ToString("#"), results.VSC.LswVer_b.ToString("#"), rate, tnSwHorxtra == 1 ? "-" : "s = " + results.VSC.SwVer.ToString("F0") + " mm" };
                                cells.Add(line2);
                                break;
                            }
                        }
                    }
                    else
                    {
                        List<string> line2 = new List<string> { t_Title, results.VSC.Dswv.ToString("#"), (results.VSC.nSwerfV * tXtraLayer_str).ToString("F0"), "2", results.VSC.LswVer_a.ToString("#"), results.VSC.LswVer_b.ToString("#"), rate, tnSwHorxtra == 1 ? "-" : "s = " + results.VSC.SwVer.ToString("F0") + " mm" };
                        cells.Add(line2);

                    }
                }
            }
            else
            {
                // Same position walk as in the separate-stirrup branch, using the same lengths and
                // counts.
                if (comp_ok)
                {
                    double tSchPos = -tAc;
                    double tSchSw = results.VSC.SwVer;
                    for (int t = 0; t < results.VSC.nSwerfV; t++)
                    {
                        if (Math.Abs(tSchPos + tSchSw * t) > tLc - tLsc)
                        {
                            tLschMax = results.VSC.LswVer_b - (Math.Abs(tSchPos + tSchSw * t) - (tLc - tLsc)) * tEvnodor / tLsc;
                            List<string> line2 = new List<string> { t > 0 ? "" : t_Title, results.VSC.Dswv.ToString("#"), tXtraLayer_str.ToString("#"), "2", results.VSC.LswVer_a.ToString("#"), tLschMax.ToString("#"), rate, tnSwHorxtra == 1 ? "-" : "s = " + results.VSC.SwVer.ToString("F0") + " mm" };
                            cells.Add(line2);
                        }
                        else
                        {
                            List<string> line2 = new List<string> { t > 0 ? "" : t_Title, results.VSC.Dswv.ToString("#"), ((results.VSC.nSwerfV - t) * tXtraLayer_str).ToString("#"), "2", results.VSC.LswVer_a.ToString("#"), results.VSC.LswVer_b.ToString("#"), rate, tnSwHorxtra == 1 ? "-" : "s = " + results.VSC.SwVer.ToString("F0") + " mm" };
                            cells.Add(line2);
                            break;
                        }
                    }
                }
                else
                {
                    // Without slope data, the row is added only when nSwerfV is positive, so a
                    // zero count leaves no empty row.
                    List<string> line2 = new List<string> { t_Title, results.VSC.Dswv.ToString("#"), (results.VSC.nSwerfV * tXtraLayer_str).ToString("#"), "2", results.VSC.LswVer_a.ToString("F0"), results.VSC.LswVer_b.ToString("F0"), rate, tnSwHorxtra == 1 ? "-" : "s = " + results.VSC.SwVer.ToString("F0") + " mm" };
                    if (tnSwHorxtra > 0) cells.Add(line2);
                }
            }

            // The layer 1 anchor-head stirrup row is always listed, counting tXtraLayer_str, with
            // LswVer_a/LswVer_b and no spacing remark.
            line1 = new List<string>
            {
                GeneralResource.RSStirrupVer + " " + GeneralResource.RSAtAnchorHead + " 1. " + GeneralResource.RSLayer,
                results.VSC.Dswv.ToString("#"),tXtraLayer_str.ToString("#"),"2",
                results.VSC.LswVer_a.ToString("F0"),results.VSC.LswVer_b.ToString("F0"),rate,"-"
            };
            cells.Add(line1);

            // The layer 2 row uses LswVer_b2 as L2 and is added only when there are two layers.
            line1 = new List<string>
            {
                GeneralResource.RSStirrupVer + " " + GeneralResource.RSAtAnchorHead + " 2. " + GeneralResource.RSLayer,
                results.VHSCCS.nLayer==1?"-":results.VSC.Dswv.ToString("#"),results.VHSCCS.nLayer==1?"-":tXtraLayer_str.ToString("#"),results.VHSCCS.nLayer==1?"-":"2",
                results.VHSCCS.nLayer==1?"-":results.VSC.LswVer_a.ToString("F0"),results.VHSCCS.nLayer==1?"-":results.VSC.LswVer_b2.ToString("F0"),results.VHSCCS.nLayer==1?"-":rate,"-"
            };
            if (results.VHSCCS.nLayer == 2) cells.Add(line1);

            string color = "Black";
            // Eight widths, one per header column, in the same order as the header.
            List<int> colWidth = new List<int> { 270, 50, 50, 90, 50, 50, 50, 100 };
            WriteTableBlock(8, "", header, cells, "", "", "", color, true, colWidth);
            // Two hint paragraphs are written under the table.
            WriteFTextBlock(null, new List<string> { GeneralResource.RSSirrupHint, GeneralResource.RSCorbelReHint });

        }

        /// <summary>
        /// Simplified table for beams and slabs. Anchor lengths are shown as "...", a single
        /// vertical row covers the minimum shear reinforcement, and anchor-head rows count 1 with
        /// no double-corbel factor. The content is wrapped in raw Paragraph/Figure markup on sb,
        /// and the closing tags at the end must stay paired with these openings.
        /// </summary>
        private void AddReinforcementBeamSlab(IResults results)
        {
            sb.Append("<Paragraph KeepTogether=\"True\">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
            WriteFLine(Resources.GeneralResource.RSReOverview, "Black", true, "", "14", false);
            List<string> header = new List<string> { GeneralResource.RSReimforcement, "Ø [mm]", GeneralResource.RSCount, GeneralResource.RSReSection, "L1 [mm]", "L2 [mm]", "D", GeneralResource.RSRemark };
            List<List<string>> cells = new List<List<string>>();
            List<string> line1 = new List<string> { GeneralResource.RSAnchorBarHeaded + " 1. " + GeneralResource.RSLayer, results.VHSCCS.DA.ToString("#"), results.VCD.nEVNODOR1.ToString(), "1", "...", "-", "-", $"{results.VHSCCS.EVNODORType}-{results.VHSCCS.DA}" };
            cells.Add(line1);
            if (results.VHSCCS.nLayer == 2)
            {
                line1 = new List<string> { GeneralResource.RSAnchorBarHeaded + " 2. " + GeneralResource.RSLayer, results.VHSCCS.DA.ToString("#"), results.VCD.nEVNODOR2.ToString(), "1", "...", "-", "-", $"{results.VHSCCS.EVNODORType}-{results.VHSCCS.DA}" };
                cells.Add(line1);
            }

            // Here the vertical count nSwerfV is used only to write "-" instead of a spacing when
            // there is a single stirrup.
            int tnSwShear = results.VSC.nSwerfV;
            string t_Title = GeneralResource.RSStirrupVer + " " + GeneralResource.RSMinShearRe;
            List<string> line2 = new List<string>
            {
                t_Title, results.VSC.Dswv.ToString("#"),results.VSC.nSwerfV.ToString("#"), "2", results.VSC.LswVer_a.ToString("F0"),results.VSC.LswVer_b.ToString("F0"),
                results.VSC.Dswv>16? "7d":"4d",
                tnSwShear==1?"-":"s = "+results.VSC.SwVer.ToString("F0")+" mm"
            };
            cells.Add(line2);

            line1 = new List<string>
            {
                GeneralResource.RSStirrupVer + " " + GeneralResource.RSAtAnchorHead + " 1. " + GeneralResource.RSLayer,
                results.VSC.Dswv.ToString("#"),"1","2",
                results.VSC.LswVer_a.ToString("F0"),results.VSC.LswVer_b.ToString("F0"),
                results.VSC.Dswv>16?"7d":"4d",
                "-"
            };
            cells.Add(line1);
            // Added even for one layer. In that case every cell except the title shows "-".
            line1 = new List<string>
            {
                GeneralResource.RSStirrupVer + " " + GeneralResource.RSAtAnchorHead + " 2. " + GeneralResource.RSLayer,
                results.VHSCCS.nLayer==1?"-":results.VSC.Dswv.ToString("#"),
                results.VHSCCS.nLayer==1?"-":"1",
                results.VHSCCS.nLayer==1?"-":"2",
                results.VHSCCS.nLayer==1?"-":results.VSC.LswVer_a.ToString("F0"),
                results.VHSCCS.nLayer==1?"-":results.VSC.LswVer_b2.ToString("F0"),
                results.VHSCCS.nLayer==1?"-":(results.VSC.Dswv>16?"7d":"4d"),
                "-"
            };
            cells.Add(line1);

            string color = "Black";
            List<int> colWidth = new List<int> { 270, 50, 50, 90, 50, 50, 50, 100 };
            WriteTableBlock(8, "", header, cells, "", "", "", color, true, colWidth);
            // Three hint paragraphs follow this table, one more than the corbel and column tables.
            WriteFTextBlock(null, new List<string> { GeneralResource.RSSirrupHint, GeneralResource.RSProvShearReHint, GeneralResource.RSEN1992_1_1_1094_Hint });

            sb.Append("</Figure>");
            sb.Append("</Paragraph>");

        }

        /// <summary>
        /// Returns the number of extra column bars (4 or 0) and their diameter. DsE is the larger
        /// of the column bar diameter and minDsLCol. The tie diameter is the larger of Dsw and
        /// Dswcol, with a bend of 4× below 20 mm and 7× otherwise. t_L1 is cover + tie + half bend
        /// − (half bend − DsE/2)·sin 45°. Extra bars are returned when the distance to the anchor
        /// axis, less t_L1, exceeds 6·DsE.
        /// </summary>
        private Tuple<int, double> GetAdditionalColRe(IResults results)
        {
            double minDsLcol = results.VCALPAR.minDsLCol;
            double DsE = Math.Max(pos2report.ConstructiveSpec.ColReDs[Linear.mm], minDsLcol);
            double t_CSt = pos2report.ConstructiveSpec.Cnom[Linear.mm];
            double tclTie = Math.Max(pos2report.ConstructiveSpec.Dsw[Linear.mm], pos2report.EVNODORAnchor.Dswcol);

            double sw_ = tclTie < 20 ? 4 * tclTie : 7 * tclTie;
            // Example: Cnom 30, tie 10 gives a bend of 40. With DsE 20, t_L1 = 30 + 10 + 20 −
            // 10·0.7071 ≈ 52.9. Then with Bcol 400, Bc 300, CvEVNODOR 40, DA 20: 50 + 40 + 10 −
            // 52.9 ≈ 47.1, which is under 120, so the result is (0, 20).
            double t_L1 = t_CSt + tclTie + sw_ / 2 - (sw_ / 2 - DsE / 2) * Math.Sin(45 * Math.PI / 180);
            double tCol_b = pos2report.Geometry.Bcol[Linear.mm];
            double tc_b = pos2report.Geometry.Bc[Linear.mm];
            if ((tCol_b - tc_b) / 2 + results.VCALPAR.CvEVNODOR + results.VHSCCS.DA / 2 - t_L1 > 6 * DsE)
                return Tuple.Create(4, DsE);
            else
                return Tuple.Create(0, DsE);

        }

        /// <summary>
        /// Lists the four existing corner bars, the optional four extra bars, the existing and
        /// additional column stirrups over the corbel height, and, for a column head connection,
        /// two U-bar rows.
        /// </summary>
        private void AddColumnReinforcementOverCorbelHeight(IResults results)
        {
            WriteFLine(Resources.GeneralResource.RSColumnReTitel, "Black", true, "", "14", false);
            List<string> header = new List<string> { GeneralResource.RSReimforcement, "Ø [mm]", GeneralResource.RSCount, GeneralResource.RSReSection, "L1 [mm]", "L2 [mm]", "D", GeneralResource.RSRemark };
            List<List<string>> cells = new List<List<string>>();
            List<string> line1 = new List<string> { GeneralResource.RSColRePrev, Pos2Report.ConstructiveSpec.ColReDs[Linear.mm].ToString("#"), "4", "1", "-", "-", "-", "1 " + GeneralResource.RSBarProCorner };
            cells.Add(line1);
            var t_Extra = GetAdditionalColRe(results);
            if (t_Extra.Item1 > 0)
            {
                line1 = new List<string> { GeneralResource.RSColReAdditional, t_Extra.Item2.ToString("#"), t_Extra.Item1.ToString("#"), "1", "-", "-", "-", "1 " + GeneralResource.RSBarProCorner };
                cells.Add(line1);
            }


            // Reduces the corbel height in the same way as the horizontal stirrup height in
            // AddReinforcementCorbel.
            double t_HcH = pos2report.Geometry.Hc[Linear.mm];
            if (pos2report.Geometry.L1col[Linear.mm] >= 0 && pos2report.Geometry.L1col[Linear.mm] < pos2report.Results.VCALPAR.CvBst)
                t_HcH -= pos2report.Results.VCALPAR.CvBst - pos2report.Geometry.L1col[Linear.mm] + results.VSC.Dswh / 2;
            if (pos2report.Geometry.L2col[Linear.mm] >= 0 && pos2report.Geometry.L2col[Linear.mm] < pos2report.Results.VCALPAR.CvBst)
                t_HcH -= pos2report.Results.VCALPAR.CvBst - pos2report.Geometry.L2col[Linear.mm] + results.VSC.Dswh / 2;

            int tnSw = (int)Math.Floor(t_HcH / pos2report.ConstructiveSpec.Sw[Linear.mm] + 1);
            int tSwShear = (int)Math.Ceiling(t_HcH / pos2report.ConstructiveSpec.SwShear[Linear.mm] + 1);
            int tnSwShear = pos2report.Results.VSC.nSwerfH;
            int tnSwTotal = Math.Max(tnSw + tnSwShear, tSwShear);
            // Additional stirrups are those the SwShear count needs beyond tnSw + tnSwShear, and
            // are never negative. Example: 6 − 4 − 1 = 1.
            int tnadd = tnSwTotal - tnSw - tnSwShear;
            int tnAddLayer = tnadd > 0 ? tnadd : 0;
            double tSw = 0;
            if (tnSwTotal > 1) tSw = Math.Min(results.VSC.Swhor, t_HcH / (tnSwTotal - 1));

            int tLayer_Str = Pos2Report.ConstructiveSpec.SeparateCorbelStirrup ? 2 : 1;

            // Core dimensions are the column sizes less twice the cover CvBst.
            double hc_k = pos2report.Geometry.Hcol[Linear.mm] - 2 * Pos2Report.Results.VCALPAR.CvBst;
            double bc_k = pos2report.Geometry.Bcol[Linear.mm] - 2 * Pos2Report.Results.VCALPAR.CvBst;
            string rate = results.VSC.Dswh > 16 ? "7d" : "4d";

            // With non-separate stirrups, the spacing is recomputed without the shear stirrups.
            // Example: 464/(6 − 1 − 1) = 116.
            if (tLayer_Str == 1) tSw = t_HcH / (tnSwTotal - tnSwShear - 1);
            // With extra bars, the stirrup width becomes LswVer_a plus two extra-bar diameters
            // instead of the core width.
            bc_k = t_Extra.Item1 > 0 ? results.VSC.LswVer_a + 2 * t_Extra.Item2 : bc_k;
            // Separate corbel stirrups also count the shear stirrups as additional column
            // stirrups.
            int t_AddLayerStr = tLayer_Str == 1 ? tnAddLayer : tnSwShear + tnAddLayer;

            // The spacing shown on the existing-stirrup row is tSw when additional stirrups exist,
            // otherwise the spec's SwShear.
            double tcopySw = t_AddLayerStr > 0 ? tSw : pos2report.ConstructiveSpec.SwShear[Linear.mm];

            line1 = new List<string> { GeneralResource.RSColStirrupPrev ?? "", results.VSC.Dswh.ToString("#"), tnSw.ToString("#"), "2", bc_k.ToString("#"), hc_k.ToString("#"), rate, "s = " + tcopySw.ToString("F0") + " mm" };
            cells.Add(line1);

            line1 = new List<string> { GeneralResource.RSColStirrupAdditional ?? "", results.VSC.Dswh.ToString("#"), t_AddLayerStr.ToString("#"), "2", bc_k.ToString("#"), hc_k.ToString("#"), rate, "s = " + tSw.ToString("F0") + " mm" };
            // The additional-stirrup row appears only when there is at least one such stirrup.
            if (t_AddLayerStr > 0) cells.Add(line1);

            // U1 bars are listed as overlapping the longitudinal bars. For U2 the spacing is
            // StirrupU2_S divided by the count. Example: 300 over 3 gives 100 mm.
            if (results.VCALPAR.IsColumnHeadConnection)
            {
                rate = results.VUSD.StirrupU1_Ds > 16 ? "7d" : "4d";
                line1 = new List<string> { GeneralResource.RSVerUBar + " " + GeneralResource.RSOverlapColBar, results.VUSD.StirrupU1_Ds.ToString("#"), results.VUSD.StirrupU1_Count.ToString("#"), "2", results.VUSD.StirrupU1_B.ToString("#"), results.VUSD.StirrupU1_H.ToString("#"), rate, GeneralResource.RSOverlapLongitudinalBar };
                cells.Add(line1);

                rate = results.VUSD.StirrupU2_Ds > 16 ? "7d" : "4d";
                line1 = new List<string> { GeneralResource.RSVerUBar ?? "", results.VUSD.StirrupU2_Ds.ToString("#"), results.VUSD.StirrupU2_Count.ToString("#"), "2", results.VUSD.StirrupU2_B.ToString("#"), results.VUSD.StirrupU2_H.ToString("#"), rate, "s = " + (results.VUSD.StirrupU2_S / results.VUSD.StirrupU2_Count).ToString("F0") + " mm" };
                cells.Add(line1);
            }

            string color = "Black";
            List<int> colWidth = new List<int> { 270, 50, 50, 90, 50, 50, 50, 100 };
            WriteTableBlock(8, "", header, cells, "", "", "", color, true, colWidth);
            WriteFTextBlock(null, new List<string> { GeneralResource.RSSirrupHint, GeneralResource.RSColumnReHint });
        }
    }
}
