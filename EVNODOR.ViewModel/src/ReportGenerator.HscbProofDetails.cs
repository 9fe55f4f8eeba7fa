/*
 * Builds the detailed proof section of a connection report as WPF FlowDocument markup, added piece
 * by piece to sb through WriteFLine, WriteTableBlock, WriteFTextBlock, WriteImage and direct
 * sb.Append calls. The single method reads geometry and settings from pos2report and calculated
 * values from its IResultsHSCB argument, and turns them into formula rows with utilisation ratios.
 * It computes only a few values itself, such as spacing comparisons, edge distances, reinforcement
 * areas and bolt lengths. Rows collect in the list tSL, go out as one table and are then cleared,
 * so each section starts empty. Sections run in a fixed order, several gated by application type,
 * DSTV type, anchor type or column edge distance, and one Figure opened in the plate section is
 * closed only after the interaction diagram.
 */
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Documents;
using System.Windows.Automation;
using System.Xml.Linq;
#region Framework WPF.Telerik
#endregion

namespace EVNODOR.ViewModel
{
    #region GUTACHTEN

    public partial class ReportGenerator : ResultViewModelBase
    {
        #region Methods

        /// <summary>
        /// Writes every proof block for one anchor result in a fixed order, from hole spacing
        /// through bolts, plates, sockets, concrete failure, reinforcement and bolt lengths. Most
        /// numbers come precomputed from results; the method formats them, picks comparison signs
        /// and marks ratios above 1 in red. It relies on the class members sb, pos2report, Tc, Tp,
        /// Bc, Hc and EU being set beforehand.
        /// </summary>
        private void AddProofDetailsToReport(IResultsHSCB results)
        {
            // Shared row buffer: each inner list is one table row, and every section must clear it
            // after WriteTableBlock so rows do not leak into the next table.
            List<List<string>> tSL = new List<List<string>>();
            // Column widths for the four-column tables; later sections reassign this list to fit
            // their own layouts.
            List<int> C1 = new List<int> { 220, 10, 10, 460 };
            #region LW Vergleich
            // The hole-spacing comparison is written only for sandwich walls; every other
            // application type starts at the socket distances.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.SandwichWand)
            {
                // KeepTogether plus a Figure anchored at the column's left edge keeps the title
                // and the spacing table in one unbroken block; both tags are closed after the
                // table.
                sb.Append("<Paragraph KeepTogether=" + "\"True\"" + ">");
                sb.Append("<Figure CanDelayPlacement=" + "\"False\"" + " HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

                WriteFLine(GeneralResource.RSProofTitleEC3_35, "Black", true);
                // When the maximum hole distance is not checked, a blank line and a hint precede
                // the table so the reader knows the upper limits are not binding.
                if (!pos2report.HUC.CheckMaxHoleDist)
                {
                    WriteFLine("");
                    WriteFLine(GeneralResource.RSNoRestrictivDistHint);
                }

                // Both distances are read in millimetres through the Linear.mm indexer, and the
                // larger one is what the 4 x tc + 40 row tests.
                double y0 = pos2report.HUC.Y0[Linear.mm];
                double u0 = pos2report.HUC.U0[Linear.mm];
                double u = Math.Max(y0, u0);

                // The sign is "≥" when the rule holds and the less-than symbol otherwise. For
                // example, with E1 = 40 and a hole diameter of 22 the limit is 26.4, so the row
                // reads "40.0 mm ≥ 1.2 x d0 = … = 26.4 mm".
                string sign = (results.VProofValues.E1 >= 1.2 * results.HSCB.Lochdurchmesser) ? "≥" : SymbolCodes.LessThan;
                List<string> DistE1 = new List<string> { GeneralResource.RSDistInLoadDirection, "", "", "e1 = " + results.VProofValues.E1.ToString("F1") + " mm " + sign + " 1.2 x d" + Subscript("0", "", false) + " = 1.2 x " + results.HSCB.Lochdurchmesser.ToString("F0") + " mm = " + (1.2 * results.HSCB.Lochdurchmesser).ToString("F1") + " mm" };
                tSL.Add(DistE1);

                // Upper edge limit: with Tc = 15 the limit is 4 x 15 + 40 = 100 mm, and u =
                // max(y0, u0) must not exceed it for "≤" to appear.
                sign = (u <= 4 * Tc + 40) ? "≤" : SymbolCodes.GreaterThan;
                DistE1 = new List<string> { "", "", "", "e1 = " + u.ToString("F1") + " mm " + sign + " 4 x t" + Subscript("c", "", false) + " + 40 = 4 x " + Tc.ToString("F1") + " + 40 = " + (4 * Tc + 40).ToString("F1") + " mm" };
                tSL.Add(DistE1);

                sign = (results.VProofValues.P1 >= 2.2 * results.HSCB.Lochdurchmesser) ? "≥" : SymbolCodes.LessThan;
                DistE1 = new List<string> { "", "", "", "p1 = " + results.VProofValues.P1.ToString("F1") + " mm " + sign + " 2.2 x d" + Subscript("0", "", false) + " = 2.2 x " + results.HSCB.Lochdurchmesser.ToString("F0") + " mm = " + (2.2 * results.HSCB.Lochdurchmesser).ToString("F1") + " mm" };
                tSL.Add(DistE1);

                // y1 is the larger of 2.2 x hole diameter and the foot height, and it serves as
                // the hole pitch in the next line.
                double y1 = Math.Max(2.2 * results.HSCB.Lochdurchmesser, results.HSCB.Fusshoehe);
                double distP1 = (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.UWand) ? pos2report.HUC.Y1[Linear.mm] : y1;
                // With two rows the larger of the pitch and the remaining gap is checked. For
                // example, Hc = 300, u0 = 40 and y0 = 40 leave 220; a pitch of 60 gives max(60,
                // 160) = 160. With any other row count the whole 220 is checked.
                double distP1E3 = (results.VProofValues.AnzahlReihen == 2) ? Math.Max(distP1, (Hc - u0 - y0) - distP1) : Hc - u0 - y0;
                // Limit is the smaller of 14 x tc and 200 mm; with Tc = 15 that is min(210, 200) =
                // 200.
                sign = distP1E3 <= Math.Min(14 * Tc, 200) ? "≤" : SymbolCodes.GreaterThan;
                DistE1 = new List<string> { "", "", "", "p1 = " + distP1E3.ToString("F1") + " mm " + sign + " min(14 x t" + Subscript("c", "", false) + " = 14 x " + Tc.ToString("F1") + ", 200) = " + Math.Min(14 * Tc, 200).ToString("F1") + " mm" };
                tSL.Add(DistE1);

                // This row and the next test E2 against the lower limit 1.2 x d0 and the upper
                // limit 4 x tc + 40, mirroring the e1 rows.
                sign = (results.VProofValues.E2 >= 1.2 * results.HSCB.Lochdurchmesser) ? "≥" : SymbolCodes.LessThan;
                DistE1 = new List<string> { GeneralResource.RSDistLotLoadDirection, "", "", "e2 = " + results.VProofValues.E2.ToString("F1") + " mm "  + sign + " 1.2 x d" + Subscript("0", "", false) + " = 1.2 x " + results.HSCB.Lochdurchmesser.ToString("F0") + " mm = " + (1.2 * results.HSCB.Lochdurchmesser).ToString("F1") + " mm" };
                tSL.Add(DistE1);

                sign = results.VProofValues.E2 <= 4 * Tc + 40 ? "≤" : SymbolCodes.GreaterThan;
                DistE1 = new List<string> { "", "", "", "e2 = " + results.VProofValues.E2.ToString("F1") + " mm " + sign + " 4 x t" + Subscript("c", "", false) + " + 40 = 4 x " + Tc.ToString("F1") + " + 40 = " + (4 * Tc + 40).ToString("F1") + " mm" };
                tSL.Add(DistE1);

                // Points per row is ZuggurtPts.Count divided by AnzahlReihen; the p2 rows appear
                // only when a row has more than one point. For example, 6 points in 2 rows give 3.
                if ((results.HSCB.ZuggurtPts.Count / results.VProofValues.AnzahlReihen) > 1)
                {
                    sign = (results.VProofValues.P2 >= 2.4 * results.HSCB.Lochdurchmesser) ? "≥" : SymbolCodes.LessThan;
                    DistE1 = new List<string> { "", "", "", "p2 = " + results.VProofValues.P2.ToString("F1") + " mm " + sign + " 2.4 x d" + Subscript("0", "", false) + " = 2.4 x " + results.HSCB.Lochdurchmesser.ToString("F0") + " mm = " + (2.4 * results.HSCB.Lochdurchmesser).ToString("F1") + " mm" };
                    tSL.Add(DistE1);

                    double distP2 = results.VProofValues.P2;
                    int z = 0;
                    // Walks the points of one row. Whenever DruckgurtPts marks index i with 1, the
                    // gap from the previously marked index z (initially 0) is measured and the
                    // largest gap kept. For example, ZuggurtPts 50, 120, 190 with only index 2
                    // marked give max(P2, 190 - 50 = 140).
                    for (int i = 1; i < (results.HSCB.ZuggurtPts.Count / results.VProofValues.AnzahlReihen); ++i)
                    {
                        if (results.HSCB.DruckgurtPts[i] == 1)
                        {
                            distP2 = Math.Max(distP2, results.HSCB.ZuggurtPts[i] - results.HSCB.ZuggurtPts[z]);
                            z = i;
                        }
                    }

                    // The largest marked gap is tested against the same min(14 x tc, 200) limit
                    // used for p1.
                    sign = distP2 <= Math.Min(14 * Tc, 200) ? "≤" : SymbolCodes.GreaterThan;
                    DistE1 = new List<string> { "", "", "", "p2 = " + distP2.ToString("F1") + " mm " + sign + " min(14 x t" + Subscript("c", "", false) + " = 14 x " + Tc.ToString("F1") + ", 200) = " + Math.Min(14 * Tc, 200).ToString("F1") + " mm" };
                    tSL.Add(DistE1);
                }

                // The first argument matches the four strings per row, and C1 supplies the widths.
                WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);
                tSL.Clear();

                sb.Append("</Figure>");
                sb.Append("</Paragraph>");
            }
            #endregion
            #region Muffenabstaende

            // Socket spacing: the row compares the provided spacing P2 with the minimum axis
            // distance AchsAbstand of the anchor.
            WriteFLine(GeneralResource.RSProofTitleMuffeDist, "Black");
            List<string> D = new List<string> { GeneralResource.RSDistMuff, "", "", "a" + Subscript("ij", "", false) + " = " + results.VProofValues.P2.ToString("F1") + " mm " + (results.VProofValues.P2 >= results.HSCB.AchsAbstand ? "≥" : SymbolCodes.LessThan) + " a" + Subscript("ij,min", "", false) + " = " + results.HSCB.AchsAbstand.ToString("F0") + " mm " };
            tSL.Add(D);

            double bCol = pos2report.Geometry.Bcol[Linear.mm];
            // A centred face plate leaves equal margins of (bCol - Bc) / 2. Otherwise R1 is one
            // margin and r2 is the rest. For example, bCol = 400 and Bc = 300 centred give fp = r2
            // = r = 50.
            double fp = pos2report.HUC.IsFPMittig ? (bCol - Bc) / 2.0 : pos2report.HUC.R1[Linear.mm];
            double r2 = bCol - Bc - fp;
            double r = Math.Min(fp, r2);
            // The socket's edge distance is the smaller plate margin plus E2. With r = 50 and E2 =
            // 40 the row shows 90.0 mm, compared with RandabstandBeton.
            D = new List<string> { GeneralResource.RSDistRandMuff, "", "", "a" + Subscript("ij,edge", "", false) + " = " + (r + results.VProofValues.E2).ToString("F1") + " mm " + ((r + results.VProofValues.E2) >= results.HSCB.RandabstandBeton ? "≥" : SymbolCodes.LessThan) + " min a" + Subscript("ij,edge", "", false) + " = " + results.HSCB.RandabstandBeton.ToString("F0") + " mm " };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSDistYRandMuff, "", "", "u = " + EU.ToString("F1") + " mm ≥ min u = " + results.HSCB.Randabstand.ToString("F0") + " mm " };
            tSL.Add(D);

            WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);
            tSL.Clear();
            #endregion

            #region Anker
            // Bolt tables use a wide second column for the formula and a narrow last one for the
            // value.
            C1 = new List<int> { 220, 390, 10, 80 };
            WriteFLine(GeneralResource.RSProofTitleHSCBBolt, "Black");
            // Values print with one decimal and a kN suffix; the resistances are taken from
            // BoltData, not computed here.
            D = new List<string> { GeneralResource.RSTensionLoad + " " + GeneralResource.RSBolts, "N" + Subscript("ij,Ed", "", false), "=", String.Format("{0:F1} kN", results.BoltData.VorhZugkraft_N) };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSLoadCapacityTLimit, "N" + Subscript("ij,Rd", "", false) + " = k" + Subscript("2", "", false) + " * f" + Subscript("ub", "", false) + "/" + SymbolCodes.gamma + Subscript("M2", "", false) + " * A" + Subscript("Sp", "", false), "=", String.Format("{0:F1} kN", results.BoltData.MaxZugkraft_N) };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSShearLoad + " " + GeneralResource.RSBolts, "V" + Subscript("ij,Ed", "", false) + " = (V" + Subscript("Ed", "", false) + " - V" + Subscript("fr,Ed,inf", "", false)  + ")/n" + Subscript("ges", "", false), "=", String.Format("{0:F1} kN", results.BoltData.VorhQuerkraft_V) };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSLoadCapacitySLimit, "V" + Subscript("ij,Rd", "", false) + " = " + SymbolCodes.aplha + Subscript("v", "", false) + " * f" + Subscript("ub", "", false) + "/" + SymbolCodes.gamma + Subscript("M2", "", false) + " * A" + Subscript("Sp", "", false), "=", String.Format("{0:F1} kN", results.BoltData.MaxQuerkraft_V) };
            tSL.Add(D);

            string CP; string D1 = ""; string bClass;

            // Selects the coating text for the bolt description: "fv" and any unknown code both
            // give the fv text, "gv" gives none, and "A4" gives the A4 screw text.
            switch (pos2report.HUC.CPSleeve)
            {
                case "fv":
                    CP = GeneralResource.CPSleeveFV;
                    break;
                case "gv":
                    CP = "";
                    break;
                case "A4":
                    CP = GeneralResource.CPScrewA4;
                    break;
                default:
                    CP = GeneralResource.CPSleeveFV;
                    break;
            }

            // A diameter of 25 is labelled M27; any other diameter prints as M followed by the
            // number, such as M20.
            D1 = results.HSCB.Durchmesser != 25 ? string.Format("M{0}", results.HSCB.Durchmesser) : "M27";

            // For the "fv" sleeve a "U" is appended to the screw class; every other code keeps the
            // class as it is.
            bClass = (pos2report.HUC.CPSleeve == "fv" ? pos2report.ConstructiveSpec.ScrewClass + "U" : pos2report.ConstructiveSpec.ScrewClass);

            D = new List<string> { GeneralResource.RSBolts + " " + D1 + " - " + bClass + ", " + CP, SymbolCodes.aplha + Subscript("v", "", false), "=", String.Format("{0:F2}", results.BoltData.Alpha_v) };
            tSL.Add(D);

            // Utilisation is demand over resistance. Above 1 the number is wrapped in a red Span
            // and followed by "≥ 1.0". For example, 45 / 60 = 0.75 prints as "0.75  ≤ 1.0".
            double bZug = results.BoltData.VorhZugkraft_N / results.BoltData.MaxZugkraft_N;
            D = new List<string> { "", "N" + Subscript("ij,Ed", "", false) + " / N" + Subscript("Rd", "", false), "=", bZug > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", bZug) : String.Format("{0:F2}  ≤ 1.0", bZug) };
            tSL.Add(D);

            double bQuer =results.BoltData.VorhQuerkraft_V / results.BoltData.MaxQuerkraft_V;
            D = new List<string> { "", "V" + Subscript("ij,Ed", "", false) + " / V" + Subscript("Rd", "", false), "=", bQuer > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", bQuer) : String.Format("{0:F2}  ≤ 1.0", bQuer) };
            tSL.Add(D);

            // The combined check is read from BoltData.Nachweis rather than rebuilt from bZug and
            // bQuer; only the formula text shows the sum of squares.
            double nachweis = results.BoltData.Nachweis;
            D = new List<string> { "", "(N" + Subscript("ij,Ed","", false) + "/N" + Subscript("Rd", "", false) + ")" + Superscript("2", "", false) + " + (V" + Subscript("ij,Ed", "", false) + "/V" + Subscript("Rd", "", false) + ")" + Superscript("2", "", false), "=", nachweis > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", nachweis) : String.Format("{0:F2}  ≤ 1.0", nachweis) };
            tSL.Add(D);

            WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);
            tSL.Clear();
            #endregion

            #region Platten
            // This Paragraph and Figure wrap the bearing check and are closed right after its
            // table, before the punching check.
            sb.Append("<Paragraph KeepTogether=" + "\"True\"" + ">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=" + "\"False\"" + " HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            // The bearing title is shown unless the application is a U wall without DSTV. The same
            // condition gates the table below, while the rows are cleared either way.
            if((pos2report.ConstructiveSpec.ApplicationTyp != EApplicationTyp.UWand) || (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.UWand && pos2report.HUC.DstvTyp != EDSTVTyp.NoDSTV))
                WriteFLine(GeneralResource.RSProofTitleEC3_36, "Black"); 

            D = new List<string> { GeneralResource.RSBearingStressFbRd, "F" + Subscript("b,Rd", "", false) + " = k" + Subscript("1", "", false) + " * " + SymbolCodes.aplha + Subscript("b", "", false) + " * f" + Subscript("u", "", false) + " * d * t" + Subscript("c", "", false) + " / " + SymbolCodes.gamma + Subscript("M2", "", false), "=", String.Format("{0:F2} kN", results.VProofValues.FbRd) };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSFacePlateFU, "f" + Subscript("u", "", false), "=", String.Format("{0:F1} N/mm²", pos2report.HUC.ZugfestigkeitFP) };
            tSL.Add(D);

            double BetaLL = results.VProofValues.Lochleibung_Beta;
            // Lochleibung_Beta is used as provided; V over F_b,Rd is only the label for that
            // precomputed ratio.
            D = new List<string> { "", "V" + Subscript("ij,Ed", "", false) + "/F" + Subscript("b,Rd", "", false), "=", BetaLL > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", BetaLL) : String.Format("{0:F2}  ≤ 1.0", BetaLL) };
            tSL.Add(D);

            if ((pos2report.ConstructiveSpec.ApplicationTyp != EApplicationTyp.UWand) || (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.UWand && pos2report.HUC.DstvTyp != EDSTVTyp.NoDSTV))
                WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);
            tSL.Clear();

            sb.Append("</Figure>");
            sb.Append("</Paragraph>");

            // The punching check is written for every application type, unlike the bearing check
            // above.
            WriteFLine(GeneralResource.RSProofHintEC3_36_Punching, "Black");
            D = new List<string> { GeneralResource.RSPunchingBpRd, "B" + Subscript("p,Rd", "", false) + " = 0.6 * " + SymbolCodes.pi + " * d" + Subscript("m", "", false) + " * t" + Subscript("c", "", false) + " * f" + Subscript("u", "", false) + " / " + SymbolCodes.gamma + Subscript("M2", "", false), "=", String.Format("{0:F2} kN", results.VProofValues.BpRd) };
            tSL.Add(D);

            // The mean diameter is the average of the minimum corner size and the nominal size.
            // For example, e = 36 and s = 32 give 34.0 mm.
            D = new List<string> { GeneralResource.RSPunchingDm, "d" + Subscript("m", "", false), "=", String.Format("{0:F1} mm", (results.HSCB.EckMassMinE + results.HSCB.NennMassS) / 2) };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSPunchingE, "min. e", "=", String.Format("{0:F1} mm", results.HSCB.EckMassMinE) };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSPunchingS, "s", "=", String.Format("{0:F1} mm", results.HSCB.NennMassS) };
            tSL.Add(D);

            double BetaP = results.VProofValues.Durchstanz_Beta;
            D = new List<string> { "", "N" + Subscript("ij,Ed", "", false) + "/B" + Subscript("p,Rd", "", false), "=", BetaP > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", BetaP) : String.Format("{0:F2}  ≤ 1.0", BetaP) };
            tSL.Add(D);

            WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);
            tSL.Clear();

            // Opens a kept-together Paragraph and Figure that stay open across the socket proofs
            // and the interaction diagram; they are closed after the diagram's own figure.
            sb.Append("<Paragraph KeepTogether=" + "\"True\"" + ">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=" + "\"False\"" + " HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            #endregion
            #region Muffen
            WriteFLine(GeneralResource.RSProofTitleHSCBSocket, "Black");
            // Fills the two placeholders of RSProofSocketHint with the ij,Ed subscript and the
            // product label built from the diameter.
            WriteFLine(String.Format(GeneralResource.RSProofSocketHint, Subscript("ij,Ed", "", false), String.Format("EVNODOR-B {0}", results.HSCB.Durchmesser)));
            D = new List<string> { GeneralResource.RSProofSocketT, "N" + Subscript("ij,Ed", "", false) + " = Z" + Subscript("Ed", "", false) + "/n" + Subscript("z", "", false), "=", String.Format("{0:F1} kN", (results.MuffenData.VorhZugkraft_N)) };

            // Socket tension and shear ratios are MuffenData demand over its resistance, shown
            // with the same red-above-1 rule as the bolts.
            double vz_n_muffe = results.MuffenData.VorhZugkraft_N / results.MuffenData.MaxZugkraft_N;
            D = new List<string> { "", "N" + Subscript("ij,Ed", "", false) + "/N" + Subscript("ij,Rd,i", "", false) + "(V" + Subscript("ij,Ed", "", false) + ")", "=", vz_n_muffe > 1 ? string.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", vz_n_muffe) : string.Format("{0:F2}  ≤ 1.0", vz_n_muffe) };
            tSL.Add(D);

            double vz_v_muffe = results.MuffenData.VorhQuerkraft_V / results.MuffenData.MaxQuerkraft_V;
            D = new List<string> { "", "V" + Subscript("ij,Ed", "", false) + "/V" + Subscript("ij,Rd,i", "", false) + "(N" + Subscript("ij,Ed", "", false) + ")", "=", vz_v_muffe > 1 ? string.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", vz_v_muffe) : string.Format("{0:F2}  ≤ 1.0", vz_v_muffe) };
            tSL.Add(D);

            // The combined socket ratio comes directly from MuffenData.Nachweis.
            double vz_ges_muffe = results.MuffenData.Nachweis;
            D = new List<string> { "", GeneralResource.RSCombinedFailure, "=", vz_ges_muffe > 1 ? string.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", vz_ges_muffe) : string.Format("{0:F2}  ≤ 1.0", vz_ges_muffe) };
            tSL.Add(D);

            WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);
            tSL.Clear();
            #endregion
            #region Muffenstab
            // The diagram is an XElement; a missing Height attribute yields null through ?. and so
            // an empty Height value in the Figure tag.
            XElement interactionDiagram = AddSocketInteractionDiagramVN(results);
            string height = interactionDiagram.Attribute("Height")?.Value;

            sb.Append("<Paragraph>");
            // A separate Figure, anchored at the content's left and one content width wide, holds
            // the diagram; its height is copied from the diagram element.
            sb.Append("<Figure HorizontalAnchor=\"ContentLeft\" Height=\"" + height + "\" Width=\"1Content\">");
            sb.Append("<Paragraph>");
            // The diagram element's markup is appended as text inside its own Paragraph.
            sb.Append(interactionDiagram);
            sb.Append("</Paragraph>");
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");

            // Closes the Figure and Paragraph opened before the socket proofs, so the diagram sits
            // inside that kept-together block.
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");

            WriteFLine(GeneralResource.RSProofTitleHSCBZug, "Black");
            D = new List<string> { GeneralResource.RSSteelLoadCapacity, "N" + Subscript("ij,Rd,s", "", false), "=", String.Format("{0:F2} kN", results.HSCB.MaxZugkraft_Frd) };
            tSL.Add(D);

            // Steel tension utilisation divides VProofValues.VorhZugkraft_N by the HSCB steel
            // resistance MaxZugkraft_Frd, not by the socket resistance used above.
            double bZugkraft = results.VProofValues.VorhZugkraft_N / results.HSCB.MaxZugkraft_Frd;
            D = new List<string> { "", "N" + Subscript("ij,Ed,s", "", false) + "/N" + Subscript("ij,Rd,s", "", false), "=", bZugkraft > 1 ? string.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", bZugkraft) : string.Format("{0:F2}  ≤ 1.0", bZugkraft) };
            tSL.Add(D);

            WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);
            tSL.Clear();
            #endregion
            #region Ausbruchbemessung
            WriteFLine(GeneralResource.RSBlowOutFailureProof, "Black");

            // The local blow-out resistance and its ratio are precomputed; the formula string
            // documents them only.
            D = new List<string> { GeneralResource.RSResisanceLocalQuer, "V" + Subscript("ij,c,loc,Rd", "", false) + " =(1.44/" + SymbolCodes.gamma + Subscript("c", "", false) + ") * S" + Subscript("w", "", false) + Superscript("2", "", false) + " * (f" + Subscript("ck", "", false) + " * R" + Subscript("p,0.2", "", false) + ")" + Superscript("0.5", "", false) + " ", "=", String.Format("{0:F1} kN", results.VProofValues.LokalerBetonausbruch_Vrd) };
            tSL.Add(D);

            double BetaVku = results.VProofValues.LokalerBetonausbruch_Beta;
            D = new List<string> { "", "V" + Subscript("ij,Ed", "", false) + "/V" + Subscript("ij,c,loc,Rd", "", false), "=", BetaVku > 1 ? string.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", BetaVku) : string.Format("{0:F2}  ≤ 1.0", BetaVku) };
            tSL.Add(D);

            WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);
            tSL.Clear();
            WriteFLine(GeneralResource.RSConcreteEdgeFailureProof, "Black");

            // Edge-failure demand, resistance and ratio all come from VProofValues; the text
            // states the averaging formula behind the demand.
            D = new List<string> { GeneralResource.RSStressEdgeFailure, "V" + Subscript("concrete,Ed", "", false) + " = (V" + Subscript("Ed", "", false) + " + V" + Subscript("fr,Ed,sup", "", false) + ")/2", "=", String.Format("{0:F1} kN", results.VProofValues.Betonkantenbruch_Ved) };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSResisanceEdgeFailure, "V" + Subscript("concrete,Rd", "", false) + " =15 * " + SymbolCodes.aplha + "/" +  SymbolCodes.gamma + Subscript("c", "", false) + " * b" + Subscript("c", "", false) + " * L" + Subscript("M", "", false) + " * f" + Subscript("ck", "", false) + Superscript("0.25", "", false) + " ", "=", String.Format("{0:F1} kN", results.VProofValues.Betonkantenbruch_Vrd) };
            tSL.Add(D);

            double BetaBku = results.VProofValues.Betonkantenbruch_Beta;
            D = new List<string> { "", "V" + Subscript("concrete,Ed", "", false) + "/V" + Subscript("concrete,Rd", "", false), "=", BetaBku > 1 ? string.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", BetaBku) : string.Format("{0:F2}  ≤ 1.0", BetaBku) };
            tSL.Add(D);

            WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);
            tSL.Clear();
            #endregion

            #region Aufhängebewehrung

            // Suspension reinforcement is needed when the distance below the column is positive
            // and shorter than 15 x the socket length. For example, Laenge = 30 gives 450 mm, so
            // 300 takes this branch. Zero or negative distances go to the else branch.
            if (pos2report.Geometry.L2col[Linear.mm] < results.MuffenData.Laenge * 15 && pos2report.Geometry.L2col[Linear.mm] > 0)
            {
                // Starts a new page before the suspension reinforcement block.
                sb.Append("<Section BreakPageBefore=\"true\"/>");

                WriteFLine(GeneralResource.RSProofMinEdgeDist20, "Black");

                D = new List<string> { GeneralResource.RSBottomEdgeDistMuffe, "r" + Subscript("1", "", false) + " = " + (pos2report.Geometry.L2col[Linear.mm] + EU).ToString("F1") + " ≥ min r" + Subscript("1", "", false), "=", String.Format("200 mm") };
                tSL.Add(D);

                WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);
                tSL.Clear();

                List<string> tableHead = new List<string> { "", GeneralResource.RSSusReHint };
                WriteFLine(GeneralResource.RSProofTitleSusRe, "Black");
                WriteFLine(GeneralResource.RSSusReHint);

                // Ved in kN is turned into N by the factor 1000, so dividing by fyd in N/mm² gives
                // mm². For example, 200 kN and fyd = 435 give 200000 / 435 = 459.77 mm².
                D = new List<string> { GeneralResource.RSSusReRqd + Superscript("*", "", false), "A" + Subscript("s,Auf", "", false) + " = V" + Subscript("Ed", "", false) + " / f" + Subscript("yd", "", false) + " = " + (pos2report.DesignLoad.Ved[Pointload.kN] * 1000).ToString("F0") + " / " + results.VCALPAR.fyd.ToString("F1"), "=", String.Format("{0:F2} mm²", ((pos2report.DesignLoad.Ved[Pointload.kN] * 1000) / results.VCALPAR.fyd)) };
                tSL.Add(D);

                WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);
                tSL.Clear();

                WriteFLine(Subscript("*", "", false) + GeneralResource.RSSusReLayout);

                // A two-by-two table: captions in the first row, and in the second row the
                // single-anchor and anchor-group sketches loaded from pack URIs at 250 x 150.
                sb.Append("<Table>");
                sb.Append("<TableRowGroup>");
                sb.Append("<TableRow>");
                sb.Append("<TableCell>");
                WriteFLine("Einzel Anker", "Black", true, "Center", "");
                sb.Append("</TableCell>");
                sb.Append("<TableCell>");
                WriteFLine("EVNODOR-B Anker Gruppe", "Black", true, "Center", "");
                sb.Append("</TableCell>");
                sb.Append("</TableRow>");
                sb.Append("<TableRow>");
                sb.Append("<TableCell>");
                WriteImage("pack://application:,,,/EVNODOR.Windows.Controls;component/Images/AufhangBew.png", 250, 150);
                sb.Append("</TableCell>");
                sb.Append("<TableCell>");
                WriteImage("pack://application:,,,/EVNODOR.Windows.Controls;component/Images/AufhangBewGrp.png", 250, 150);
                sb.Append("</TableCell>");
                sb.Append("</TableRow>");
                sb.Append("</TableRowGroup>");
                sb.Append("</Table>");
            }
            else
            {
                WriteFLine(GeneralResource.RSProofMinEdgeDistFacePlate, "Black");
                // A distance of zero or less prints as "∞"; positive values use the "#" format,
                // which rounds to a whole number.
                var distRC = pos2report.Geometry.L2col[Linear.mm] > 0 ? pos2report.Geometry.L2col[Linear.mm].ToString("#") : "∞";
                // The minimum is 15 x socket length, the same threshold that chose this branch.
                // For example, Laenge = 30 gives 450.0 mm.
                D = new List<string> { GeneralResource.RSBottomEdgeDistFacePlate, "r" + Subscript("c", "", false) + " = " + distRC + " ≥ min r" + Subscript("c", "", false) + " = 15 * L" + Subscript("M", "", false), "=", String.Format("{0:F1} mm", results.MuffenData.Laenge * 15) };
                tSL.Add(D);

                // This table's first column is widened to 230.
                C1 = new List<int> { 230, 380, 10, 80 };

                WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);
                tSL.Clear();
            }
            #endregion
            #region Spalten
            // Splitting reinforcement always starts on a new page.
            sb.Append("<Section BreakPageBefore=\"true\"/>");
            WriteFLine(GeneralResource.RSProofTitleSplitting, "Black");
            D = new List<string> { GeneralResource.RSSplittingPRe, "", "", "" };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSTensionFlange, "Z" + Subscript("s1,Ed," + GeneralResource.RSTensionFlange, "", false) + " = 0.25 * V" + Subscript("ij,Ed", "", false) + " * (1 - S" + Subscript("w", "", false) + "/a" + Subscript("ij,max," + GeneralResource.RSTensionFlange, "", false) + ")", "=", String.Format("{0:F2} kN", results.VProofValues.PrimSpaltzug_Zed) };
            tSL.Add(D);

            D = new List<string> { "", GeneralResource.RSRqd + "A" + Subscript("sw,1," + GeneralResource.RSTensionFlange, "", false) + " = Z" + Subscript("s1,Ed", "", false) + " / f" + Subscript("yd", "", false), "=", String.Format("{0:F2} mm²", results.VProofValues.PrimSpaltzugZug_Asw) };
            tSL.Add(D);
            
            D = new List<string> { GeneralResource.RSCompressFlange, "Z" + Subscript("s1,Ed," + GeneralResource.RSCompressFlange, "", false) + " = 0.25 * V" + Subscript("ij,Ed", "", false) + " * (1 - S" + Subscript("w", "", false) + "/a" + Subscript("ij,max," + GeneralResource.RSCompressFlange, "", false) + ")", "=", String.Format("{0:F2} kN", results.VProofValues.PrimSpaltzug_Zed) };
            tSL.Add(D);

            D = new List<string> { "", GeneralResource.RSRqd + " A" + Subscript("sw,1," + GeneralResource.RSCompressFlange, "", false) + " = Z" + Subscript("s1,Ed," + GeneralResource.RSCompressFlange, "", false) + " / f" + Subscript("yd", "", false), "=", String.Format("{0:F2} mm²", results.VProofValues.PrimSpaltzugDruck_Asw) };
            tSL.Add(D);
            
            D = new List<string> { GeneralResource.RSSplittingSRe, "", "", "" };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSTensionFlange, "Z" + Subscript("s2,Ed," + GeneralResource.RSTensionFlange, "", false) + " = 0.25 * V" + Subscript("Ed", "", false) + "/2 * (1 - Σa" + Subscript("ij", "", false) + "/b" + Subscript("col", "", false) + ")", "=", String.Format("{0:F1} kN", results.VProofValues.SecSpaltzugZug_Zed) };
            tSL.Add(D);

            D = new List<string> { "", GeneralResource.RSRqd + " A" + Subscript("sw,2," + GeneralResource.RSTensionFlange, "", false) + " = Z" + Subscript("s2,Ed," + GeneralResource.RSTensionFlange, "", false) + "/f" + Subscript("yd", "", false), "=", String.Format("{0:F2} mm²", results.VProofValues.SecSpaltzugZug_Asw) };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSCompressFlange, "Z" + Subscript("s2,Ed," + GeneralResource.RSCompressFlange, "", false) + " = 0.25 * V" + Subscript("concrete,Ed", "", false) + " * (1 - Σa" + Subscript("ij", "", false) + "/b" + Subscript("col", "", false) + ")", "=", String.Format("{0:F1} kN", results.VProofValues.SecSpaltzugDruck_Zed) };
            tSL.Add(D);

            D = new List<string> { "", GeneralResource.RSRqd + " A" + Subscript("sw,2," + GeneralResource.RSCompressFlange, "", false) + " = Z" + Subscript("s2,Ed," + GeneralResource.RSCompressFlange, "", false) + "/f" + Subscript("yd", "", false), "=", String.Format("{0:F2} mm²", results.VProofValues.SecSpaltzugDruck_Asw) };
            tSL.Add(D);

            tSL.Clear();

            // n counts both tension and compression points and is the divisor in the
            // compression-side primary splitting force.
            int n = results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt;

            // With a single compression point the force is 0. Otherwise it is 0.25 x Ved / n x (1
            // - key width / largest compression-side spacing). For example, Ved = 400, n = 4,
            // width 30 and spacing 150 give 0.25 x 100 x 0.8 = 20 kN.
            double solidPDS = (results.HSCB.AnzahlDruckgurt == 1) ? 0 :
            ((0.25 * pos2report.DesignLoad.Ved[Pointload.kN] / n) * (1 - results.HSCB.MuffenSchluesselweite / results.VProofValues.MaxSchraubenabstand_aijMaxDruck));

            List<string> tableHead1 = new List<string> { GeneralResource.RSRqd + " "
                 + GeneralResource.RSReimforcement, "min d" + Subscript("sw", "", false) + " [mm]", "Z" + Subscript("s1,Ed", "", false) + " [kN]", GeneralResource.RSRqd + " A" + Subscript("sw,1", "", false)
                + " [cm²]", "Z" + Subscript("s2,Ed", "", false) + " [kN]", GeneralResource.RSRqd + " A" + Subscript("sw,2", "", false) + " [cm²]"};

            // Areas are divided by 100 to turn mm² into the cm² named in the column heads; forces
            // keep two decimals.
            D = new List<string> { GeneralResource.RSTensionFlange, String.Format("{0:F0}", results.HSCB.Dsw2),
            String.Format("{0:F2}", results.VProofValues.PrimSpaltzug_Zed), String.Format("{0:F2}", ((results.VProofValues.PrimSpaltzugZug_Asw) / 100.0)), String.Format("{0:F2}", results.VProofValues.SecSpaltzugZug_Zed),
            String.Format("{0:F2}", ((results.VProofValues.SecSpaltzugZug_Asw) / 100.0)) };
            tSL.Add(D);

            // The compression row shows the locally computed solidPDS instead of PrimSpaltzug_Zed.
            D = new List<string> { GeneralResource.RSCompressFlange, String.Format("{0:F0}", results.HSCB.Dsw2), String.Format("{0:F2}", solidPDS),
                String.Format("{0:F2}", ((results.VProofValues.PrimSpaltzugDruck_Asw) / 100.0)), String.Format("{0:F2}", results.VProofValues.SecSpaltzugDruck_Zed),
                String.Format("{0:F2}", ((results.VProofValues.SecSpaltzugDruck_Asw) / 100.0)) };
            tSL.Add(D);

            C1 = new List<int> { 200, 100 };
            // Six columns with a header row, black text and centred alignment; only two widths are
            // passed in C1.
            WriteTableBlock(6, "", tableHead1, tSL, null, null, "Black", "Black", true, C1, null, "Center", "Center");
            tSL.Clear();

            // A missing resource string is replaced by an empty line.
            WriteFLine(GeneralResource.RSSplitReHint ?? "");

            // Secondary splitting bars are allowed up to two thirds of Bc. For example, Bc = 300
            // gives 200 mm.
            double maxDsw2 = (2.0 / 3.0) * Bc;
            D = new List<string> { GeneralResource.RSReSplitDs2, String.Format("d"
                 + Subscript("s2", "", false) + " = {0:F0} mm", maxDsw2), "", "" };
            tSL.Add(D);
            C1 = new List<int> { 305, 90 };
            WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1);

            tSL.Clear();

            List<string> tableHead2 = new List<string> { GeneralResource.RSSelectedRe, GeneralResource.RSReArt, GeneralResource.RSSectionFromTo
                + " [mm]", "min d" + Subscript("sw", "", false) + " [mm]", GeneralResource.RSSel + " Ø" + Subscript("sw", "", false) + " [mm]", GeneralResource.NumberShort, "A"
                + Subscript("sw,prov", "", false) + " [cm²]"};

            // The larger bar count of tension and compression is used. Area is π / 4 x d² x count
            // / 100 in cm². For example, d = 10 and 4 bars give 78.54 x 4 / 100 = 3.14 cm².
            int Nsw = Math.Max(results.VProofValues.PrimSpaltzugZug_Nsw, results.VProofValues.PrimSpaltzugDruck_Nsw);
            double Asw = (Math.PI / 4) * Math.Pow(results.VProofValues.SpaltzugZug_Dsw, 2)
                * Nsw / 100.0;

            // tSL is replaced by a new list whose first row is the primary splitting stirrup over
            // the 0 to 20 mm section.
            tSL = new List<List<string>> { new List<string> {GeneralResource.RSSplittingPRe + " A" + Subscript("sw,1", "", false), GeneralResource.Stirrup, "0 / 20",
                String.Format("{0:F0}", results.HSCB.Dsw2), String.Format("{0:F0}", results.VProofValues.SpaltzugZug_Dsw),
                String.Format("{0}", Nsw),  String.Format("{0:F2}", Asw) } 
                };

            // The secondary row uses the same diameter SpaltzugZug_Dsw, with the larger of the two
            // secondary counts and the section from 50 mm to maxDsw2.
            int Nsw2 = Math.Max(results.VProofValues.SecSpaltzugZug_Nsw, results.VProofValues.SecSpaltzugDruck_Nsw);
            Asw = (Math.PI / 4) * Math.Pow(results.VProofValues.SpaltzugZug_Dsw, 2)
                * Nsw2 / 100.0;

            tSL.Add(new List<string> { GeneralResource.RSSplittingSRe + " A" + Subscript("sw,2", "", false), GeneralResource.Stirrup, "50 / " + String.Format("{0:F0}", maxDsw2),
                String.Format("{0:F0}", results.HSCB.Dsw2), String.Format("{0:F0}", results.VProofValues.SpaltzugZug_Dsw),
                String.Format("{0}", Nsw2),  String.Format("{0:F2}", Asw) });
            C1 = new List<int> { 300, 100, 100, 50 };
            WriteTableBlock(7, "", tableHead2, tSL, null, null, "Black", "Black", true, C1, null, "Center", "Center");
            #endregion
            #region Bügel, Längsbewehrung
            tSL.Clear();
            // The corner bar size is Laengsbewehrung only for diameter 20 with type SH_Typ1,
            // otherwise DslEdge; minL is reused in the tables and in the reinforcement proposal.
            float minL = results.HSCB.Durchmesser == 20 && results.HSCB.Type == EHSCBType.SH_Typ1 ? results.HSCB.Laengsbewehrung : results.HSCB.DslEdge;
            WriteFTextBlock(GeneralResource.RSProofTitleOtherRe, null);
            WriteFLine(GeneralResource.RSOtherReHint ?? "");

            List<string> tableHead3 = new List<string> { GeneralResource.RSRqd + " " + GeneralResource.RSReimforcement, GeneralResource.RSReArt, "min d" + Subscript("s", "", false) + " [mm]", "Anz."};

            D = new List<string> { GeneralResource.RSMinRe + " A" + Subscript("sl,corner", "", false), GeneralResource.RSRodRe, String.Format("{0:F0}", minL), String.Format("{0}", results.VProofValues.AnzahlLaengsEdge) };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSMinRe + " A" + Subscript("sl,intermediate", "", false), GeneralResource.RSRodRe, String.Format("{0:F0}", results.HSCB.DslBetween), String.Format("{0}", results.VProofValues.AnzahlLaengsBetween) };
            tSL.Add(D);

            C1 = new List<int> { 300, 100, 50, 50 };
            WriteTableBlock(4, GeneralResource.RSMinReTitle, tableHead3, tSL, null, null, "Black", "Black", true, C1, null, "Center", "Center");

            tSL.Clear();

            // SD anchors get their own anchorage heading; every other type, including SH_Typ1 and
            // SA_Typ1, gets the general one.
            if (results.HSCB.Type == EHSCBType.SH_Typ1 || results.HSCB.Type == EHSCBType.SA_Typ1)
                WriteFTextBlock(GeneralResource.RSAnchorageHSCB, null);
            else if (results.HSCB.Type == EHSCBType.SD)
                WriteFTextBlock(GeneralResource.RSAnchorageHSCB_SD, null);
            else
                WriteFTextBlock(GeneralResource.RSAnchorageHSCB, null);

            List<string> textBlock = new List<string>();

            // Three type-specific lines are added for SH_Typ1, SD and SB; other types, such as
            // SA_Typ1, get none before the common _c and _d lines.
            if (results.HSCB.Type == EHSCBType.SH_Typ1)
            {
                textBlock.Add(GeneralResource.RSAnchorageHSCBSH);
                textBlock.Add(GeneralResource.RSAnchorageHSCBSH_a);
                textBlock.Add(GeneralResource.RSAnchorageHSCBSH_b);
            }
            else if (results.HSCB.Type == EHSCBType.SD)
            {
                textBlock.Add(GeneralResource.RSAnchorageHSCBSD);
                textBlock.Add(GeneralResource.RSAnchorageHSCBSD_a);
                textBlock.Add(GeneralResource.RSAnchorageHSCBSD_b);
            }
            else if (results.HSCB.Type == EHSCBType.SB)
            {
                textBlock.Add(GeneralResource.RSAnchorageHSCBSB);
                textBlock.Add(GeneralResource.RSAnchorageHSCBSB_a);
                textBlock.Add(GeneralResource.RSAnchorageHSCBSB_b);
            }
           
            textBlock.Add(GeneralResource.RSAnchorageHSCBSH_c);
            textBlock.Add(GeneralResource.RSAnchorageHSCBSH_d);

            // Only SB adds a blank line, the overlap-length title with a colon, and the overlap
            // hint, which becomes empty if its resource is null.
            if (results.HSCB.Type == EHSCBType.SB)
            {
                textBlock.Add("");
                textBlock.Add(GeneralResource.RSOverlapLenHSCBSB + ":");
                textBlock.Add(GeneralResource.RSOverlapHint??"");
            }

            WriteFTextBlock(null, textBlock);

            textBlock.Clear();
            // Column width and depth are each compared with the anchor's minimum and tagged with
            // the concrete grade from the constructive spec.
            D = new List<string> { GeneralResource.RSStructB, "b" + Subscript("col", "", false) + " = " + pos2report.Geometry.Bcol[Linear.mm].ToString("F0") + " mm", "≥", "b" + Subscript("col,min", "", false) + " = " + results.HSCB.BColMin.ToString("F0") + " mm; " + pos2report.ConstructiveSpec.Concrete };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSStructT, "h" + Subscript("col", "", false) + " = " + pos2report.Geometry.Hcol[Linear.mm].ToString("F0") + " mm", "≥", "h" + Subscript("col,min", "", false) + " = " + results.HSCB.HColMin.ToString("F0") + " mm; " + pos2report.ConstructiveSpec.Concrete };
            tSL.Add(D);
            C1 = new List<int> { 150, 100, 20, 150 };
            // The column-size table is skipped for SB and SD, and its rows are cleared either way.
            if (results.HSCB.Type != EHSCBType.SB && results.HSCB.Type != EHSCBType.SD)
                WriteTableBlock(4, "", null, tSL, "", "", "", "", false, C1, null, "Center", "Left", "Left");
            tSL.Clear();

            D = new List<string> { GeneralResource.RSLongitudinalReHSCB, GeneralResource.RSRodRe, String.Format("{0:F0}", minL), "4" };
            tSL.Add(D);

            // The plate stirrup count is Hc / 100 rounded up, with a fixed 8 mm diameter. For
            // example, Hc = 250 gives 3.
            D = new List<string> { "min. " + GeneralResource.RSStirrupOutput + " a" + Subscript("sw", "", false), GeneralResource.Stirrup, "8", String.Format("{0:F0}", Math.Ceiling(Hc / 100.0)) };
            tSL.Add(D);

            // One list of four values per table line, passed to WriteTableBlock as the merge
            // layout; the third list differs with a 3 in its second position.
            List<List<int>> merge = new List<List<int>> { new List<int> { 1, 1, 1, 1 }, new List<int> { 1, 1, 1, 1 },
                new List<int> { 1, 3, 1, 1 } };
            C1 = new List<int> { 300, 100, 50, 50 };
            WriteTableBlock(4, "", tableHead3, tSL, null, null, "Black", "Black", true, C1, merge, "Center", "Center");

            tSL.Clear();
            WriteFLine(GeneralResource.RSAnchorageHSCBHint);
            #endregion
            #region Bewehrungsvorschlag

            // The reinforcement proposal also starts on a new page.
            sb.Append("<Section BreakPageBefore=\"true\"/>");

            WriteFLine(GeneralResource.RSReProposalTitle, "black");
            WriteFLine(GeneralResource.RSReProposalHint ?? "");
            // The "#" format rounds the stirrup sizes to whole numbers and prints nothing when a
            // value is zero.
            WriteFLine(String.Format(GeneralResource.RSStirrupHint, results.VProofValues.Stirrup_B.ToString("#"), results.VProofValues.Stirrup_H.ToString("#")));

            List<string> tableHead4 = new List<string> { GeneralResource.RSSelectedRe, GeneralResource.RSReArt, "Ø [mm]", GeneralResource.NumberShort, GeneralResource.RSRemark };

            // The corner bar size is first the larger of the column's bar size and minL, and may
            // be reduced below.
            double dslSalt = Math.Max(pos2report.ConstructiveSpec.ColReDs[Linear.mm], (double)minL);
            double cnom = pos2report.ConstructiveSpec.Cnom[Linear.mm];
            double daltsw = Math.Max(pos2report.ConstructiveSpec.Dsw[Linear.mm], results.HSCB.Dsw2);
            // The bend allowance is 4 x the stirrup size below 20 mm and 7 x from 20 mm up. For
            // example, 10 mm gives 40 and 20 mm gives 140.
            double daltsw5 = daltsw < 20 ? 4 * daltsw : 7 * daltsw;
            // cornerBarCentre locates the corner bar centre inside the bent stirrup. For example, cnom = 30,
            // dsw = 10 and ds = 16 give 30 + 10 + 20 - (20 - 8) x 0.7071 = 51.5 mm.
            double cornerBarCentre = cnom + daltsw + daltsw5 / 2.0 - (daltsw5 / 2.0 - dslSalt / 2.0) * Math.Sin(Math.PI / 4);

            // If the first tension point lies more than 200 mm from the corner bar centre, the
            // corner bar falls back to minL. For example, a point at 260 with a centre at 51.5
            // gives 208.5.
            if (results.HSCB.ZuggurtPts[0] - cornerBarCentre > 200)
            {
                dslSalt = minL;
            }

            D = new List<string> { GeneralResource.RSLongitudinalReHSCB, GeneralResource.RSRodRe, String.Format("{0:F0}", dslSalt), "4", "1 " + GeneralResource.RSRod + " " + GeneralResource.RSEachCorner };

            tSL.Add(D);

            // A double corbel doubles the count of intermediate longitudinal bars.
            var doubleMultiplier = pos2report.ConstructiveSpec.IsDoubleCorbel ? 2 : 1;
            D = new List<string> { GeneralResource.RSLongitudinalReHSCB, GeneralResource.RSRodRe, String.Format("{0:F0}", results.HSCB.DslBetween),  String.Format("{0}", doubleMultiplier * results.VProofValues.AnzahlLaengsBetween), GeneralResource.RSOneBetweenSocket };

            tSL.Add(D);

            D = new List<string> { GeneralResource.RSStirrupsFaceplate, GeneralResource.Stirrup, "8",
            String.Format("{0:F0}", Math.Ceiling(Hc / 100.0)), String.Format(GeneralResource.RSStirrupsFPRemark, "h" + Subscript("c", "", false) + " = " + Hc.ToString("F0")) };

            tSL.Add(D);


            // The proposal lists twice the splitting stirrup counts from the tables above, Nsw and
            // Nsw2.
            D = new List<string> { GeneralResource.RSSplittingPRe + " A" + Subscript("sw,1", "", false), GeneralResource.Stirrup, String.Format("{0:F0}", results.VProofValues.SpaltzugZug_Dsw),
             String.Format("{0}", Nsw * 2),  GeneralResource.RSSplitReRemark };
            tSL.Add(D);

            D = new List<string> { GeneralResource.RSSplittingSRe + " A" + Subscript("sw,2", "", false), GeneralResource.Stirrup, String.Format("{0:F0}", results.VProofValues.SpaltzugZug_Dsw),
             String.Format("{0}", Nsw2 * 2), String.Format(GeneralResource.RSSplitReSecRemark, "d" + Subscript("s2", "", false) + " = "
                + String.Format("{0:F0}", maxDsw2), Nsw2) };
            tSL.Add(D);

            C1 = new List<int> { 300, 100, 50, 50, 200 };
            WriteTableBlock(5, "", tableHead4, tSL, null, null, "Black", "Black", true, C1, null, "Center", "Center");
            tSL.Clear();

            // The same condition as the suspension reinforcement proof adds the extra notes table
            // on suspension and overlap.
            if (pos2report.Geometry.L2col[Linear.mm] < results.MuffenData.Laenge * 15 && pos2report.Geometry.L2col[Linear.mm] > 0)
            {
                WriteFLine(GeneralResource.RSSusReExtra ?? "");
                List<string> Head = new List<string> { GeneralResource.RSSelectedRe, GeneralResource.RSRemark };

                D = new List<string> { GeneralResource.RSSusRe, GeneralResource.RSSusReLayout };
                tSL.Add(D);

                D = new List<string> { GeneralResource.RSSusReOverlap, GeneralResource.RSOverlapProofHint };
                tSL.Add(D);

                D = new List<string> { GeneralResource.RSHSCBOverlap, GeneralResource.RSOverlapProofHint };
                tSL.Add(D);

                C1 = new List<int> { 300, 400 };
                WriteTableBlock(2, "", Head, tSL, null, null, "Black", "Black", true, C1, null, "Center", "Center");
                tSL.Clear();
            }
            #endregion

            #region Anerkennung bzw. Bestätigung verankerung ARBY

            WriteFLine(GeneralResource.RSAnchorAndBoltTitle, "black");
            // The formwork-fixing text variant depends on whether DeltaT is positive.
            D = new List<string> { GeneralResource.RSAnchorForworkFix, pos2report.Geometry.DeltaT[Linear.mm] > 0 ? GeneralResource.RSAnchorFormWorkFix2 : GeneralResource.RSAnchorFormWorkFix1 };
            tSL.Add(D);
            D = new List<string> { GeneralResource.RSAnchorLenCal, "" };
            tSL.Add(D);

            double H = pos2report.Geometry.Hcol[Linear.mm];
            double cv = results.VCALPAR.CvBst;
            // The SH_Typ1 rod length is column depth minus cover minus plate thickness. For
            // example, H = 400, cv = 35 and Tp = 20 give 345 mm, or 335 with Δt = 10.
            double cp = H - cv - Tp;
            double deltaT = pos2report.Geometry.DeltaT[Linear.mm];
            double d = results.HSCB.Durchmesser;
            double dsw = Pos2Report.ConstructiveSpec.Dsw[Linear.mm];

            if (results.HSCB.Type == EHSCBType.SH_Typ1)
            {
                D = new List<string> { GeneralResource.RSRodLength, deltaT > 0 ? "L = h" + Subscript("col", "", false) + " - c" + Subscript("v", "", false) + " - t" + Subscript("p", "", false) + " - Δt = " + H.ToString("F0") + " - " + cv.ToString("F0") + " - " + Tp.ToString("F0") + " - " + deltaT.ToString("F0") + " = " + (cp - deltaT).ToString("F0") + " mm" :
                "L = h" + Subscript("col", "", false) + " - c" + Subscript("v", "", false) + " - t" + Subscript("p", "", false) + " = " +  H.ToString("F0") + " - " + cv.ToString("F0") + " - " + Tp.ToString("F0") + " = " + cp.ToString("F0") + " mm" };
                tSL.Add(D);
            }
            else if (results.HSCB.Type == EHSCBType.SD)
            {
                // For SD, cp is overwritten with H - 2 x Tp, and the Δt term is also doubled. For
                // example, H = 400 and Tp = 20 give 360, or 340 with Δt = 10.
                cp = H - (2 * Tp);
                D = new List<string> { GeneralResource.RSRodLength, deltaT > 0 ? "L = h" + Subscript("col", "", false) + " - 2 x t" + Subscript("p", "", false) + " - 2 x Δt = "  + H.ToString("F0") + " - " + (2 * Tp).ToString("F0") + " - " + (2 * deltaT).ToString("F0") + " = " + (cp - (2 * deltaT)).ToString("F0") + " mm" :
                "L = h" + Subscript("col", "", false) + " - 2 x t" + Subscript("p", "", false) + " = " + H.ToString("F0") + " - " + (2 * Tp).ToString("F0") + " = " + cp.ToString("F0") + " mm" };
                tSL.Add(D);
            }
            else if (results.HSCB.Type == EHSCBType.SA_Typ1)
            {
                // SA_Typ1 shows only the precomputed rod length TatStablaengeS, with no formula.
                D = new List<string> { GeneralResource.RSRodLength,"L = " + results.VProofValues.TatStablaengeS.ToString("F0") + " mm" };
                tSL.Add(D);
            }
            else if(results.HSCB.Type == EHSCBType.SB)
            {
                    // SB needs two lengths, x at the socket and y on the anchorage side, both
                    // taken from VProofValues; the Δt term appears in the text only when DeltaT is
                    // positive.
                    D = new List<string> { GeneralResource.RSRodLength + " x " + GeneralResource.RSAtSocket,
                    "x = h"+ Subscript("col", "", false) + " - c"+ Subscript("v", "", false) + " - d"+ Subscript("col,w", "", false)
                    + " - t" + Subscript("p", "", false) + (deltaT > 0 ? " - Δt" : "") + " = "+ results.VProofValues.TatStablaengeSBX.ToString("F0") + " mm" };
                    tSL.Add(D);

                    D = new List<string> { GeneralResource.RSRodLength + " y " + GeneralResource.RSAnchorageSide,
                    "y = d"+ Subscript("s", "", false) + " + D"+ Subscript("br", "", false) + "/2 "
                    + "+ l"+ Subscript("0", "", false) + " = "+ results.VProofValues.TatStablaengeSBY.ToString("F0") };
                    tSL.Add(D);
            }

            D = new List<string> { "", GeneralResource.RSWith };
            tSL.Add(D);

            D = new List<string> { "", "- " + GeneralResource.RSStructT + "  h" + Subscript("col", "", false) + " = " + H.ToString("F0") + " mm" };
            tSL.Add(D);

            D = new List<string> { "", "- " + GeneralResource.ConcretCover + "  c" + Subscript("v", "", false) + " = " + cv.ToString("F0") + " mm" };
            tSL.Add(D);

            D = new List<string> { "", "- Ø " + GeneralResource.RSStirrupOutput + "  d" + Subscript("col,w", "", false) + " = " + dsw.ToString("F0") + " mm" };
            tSL.Add(D);

            D = new List<string> { "", "- " + GeneralResource.RSHSCBPP_T + "  t" + Subscript("p", "", false) + " = " + Tp.ToString("F0") + " mm" };
            tSL.Add(D);

            D = new List<string> { "", "- " + String.Format(GeneralResource.RSDeltaTDesc, Pos2Report.Geometry.DeltaT[Linear.mm].ToString("#")) };

            // The Δt description row is added only for a positive DeltaT; its "#" format prints
            // the rounded whole number.
            if (pos2report.Geometry.DeltaT[Linear.mm] > 0)
                tSL.Add(D);

            if (results.HSCB.Type == EHSCBType.SB)
            {
                // The bending diameter is 10 x the anchor diameter, and the overlap is y - D_br /
                // 2 - d. For example, d = 20 and y = 500 give 500 - 100 - 20 = 380 mm.
                double dBend = d * 10;
                D = new List<string> { "", "- " + GeneralResource.RSAnchorD + "  d" + Subscript("s", "", false) + " = " + d.ToString("F0") + " mm" };
                tSL.Add(D);

                D = new List<string> { "", "- " + GeneralResource.RSBendingD + "  D" + Subscript("br", "", false) + " = " + dBend.ToString("F0") + " mm" };
                tSL.Add(D);

                D = new List<string> { "", "- " + GeneralResource.RSOverlapTensionRod + "  l" + Subscript("0", "", false) + " = " + (results.VProofValues.TatStablaengeSBY - dBend / 2.0 - d).ToString("F0") + " mm" };
                tSL.Add(D);

            }

            double maxEinschraub = results.HSCB.MaxEinschraubtief;
            double minEinschraub = results.HSCB.MinEinschraubtief;
            double discT = results.HSCB.DiscT;

            var T = Tc;
            var discName = GeneralResource.RSFaceplateT;

            // For U walls without DSTV, the plate thickness depends on the DSTV size: M16 gives 9,
            // M20 gives 12 if DstvBez contains 'H' and 10 otherwise, M24 and M27 give 12, and
            // other sizes keep Tc. The label switches to the angle thickness.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.UWand && pos2report.HUC.DstvTyp == EDSTVTyp.NoDSTV)
            {
                switch (results.DSTV.M)
                {
                    case 16:
                        T = 9;
                        break;

                    case 20:
                        T = pos2report.HUC.DstvBez.Contains('H') ? 12 : 10;
                        break;

                    case 24:
                    case 27:
                        T = 12;
                        break;
                }

                discName = GeneralResource.RSDickeWinkel;
            }

            // Bolt lengths add screw-in depth, plate or angle thickness T, Tp and disc thickness.
            // For example, 30 + 12 + 20 + 4 = 66.0 mm maximum.
            var mL = maxEinschraub + T + Tp + discT;
            var minLen = minEinschraub + T + Tp + discT;

            D = new List<string> { GeneralResource.RSBoltLenCalc, "min. " + GeneralResource.RSBoltLen + " L" + Subscript("s,min", "", false) + " = s + tp + tc + h = " + minLen.ToString("F1") + " mm" };
            tSL.Add(D);

            D = new List<string> { "", "max. " + GeneralResource.RSBoltLen + " L" + Subscript("s,max", "", false) + " = a + tp + tc + h = " + mL.ToString("F1") + " mm" };
            tSL.Add(D);

            D = new List<string> { "", GeneralResource.RSWith };
            tSL.Add(D);

            D = new List<string> { "", "- min. " + GeneralResource.RSScrewInDepthSocket + "  s = " + minEinschraub.ToString("F1") + " mm" };
            tSL.Add(D);

            D = new List<string> { "", "- max. " + GeneralResource.RSScrewInDepthSocket + "  a = " + maxEinschraub.ToString("F1") + " mm" };
            tSL.Add(D);

            D = new List<string> { "", "- " + GeneralResource.RSHSCBPP_T  + "  t" + Subscript("p", "", false) + " = " + Tp.ToString("F0") + " mm" };
            tSL.Add(D);

            D = new List<string> { "", "- " + discName + "  t" + Subscript("c", "", false) + " = " + T.ToString("F0") + " mm" };
            tSL.Add(D);

            D = new List<string> { "", "- " + GeneralResource.RSDiscT + "  h = " + discT.ToString("F1") + " mm" };
            tSL.Add(D);

            // Two-column text table; the last three arguments set the alignment.
            C1 = new List<int> { 300, 400 };
            WriteTableBlock(2, "", null, tSL, "", "", "", "", false, C1, null, "Center", "Left", "Left");
            tSL.Clear();
            #endregion
        }
        #endregion
    }
    #endregion
}
