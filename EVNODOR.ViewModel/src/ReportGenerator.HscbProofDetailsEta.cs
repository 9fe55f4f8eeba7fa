/*
 * Writes a long report section into the flow-document markup held by sb, mixing WriteFLine text,
 * WriteTableBlock tables and hand-written XAML tags. Layout and specification values come through
 * Pos2Report and pos2report, and check results come through the IResultsHSCB argument. Most
 * numbers are shown as already computed; only a few are derived here, such as utilization ratios,
 * lap lengths, stirrup counts and hole coordinates. A single rows list and a single colWidth list
 * serve every table: rows is filled, passed to WriteTableBlock and cleared before the next table.
 * Each raw Paragraph, Figure or Table tag opened on sb is closed later in the method, so sections
 * must keep their open and close order.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.Generic;
using HDFrame;
using HDFrame.Measurement;
using HDFrame.Contact;
using HDFrame.Common;
using HDFrame.Data;
using HDFrame.SoftReg;
using HDFrame.Update.WpfDialog;
using HDFrame.PdfViewer;
using HDFrame.Globalization;
using EVNODOR.Contracts;
using EVNODOR.Windows.Commands;

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator: ResultViewModelBase
    {
        /// <summary>
        /// Reads results.HSCB, BoltData, VProofValues, MuffenData, VCALPAR and VUSD, and later DSTV
        /// or the HSCB point lists, without null checks. All of them, and Pos2Report with its
        /// Geometry and ConstructiveSpec, must be set before this is called.
        /// </summary>
        private void AddProofDetailsToReportETA(IResultsHSCB results)
        {
            List<List<string>> rows = new List<List<string>>();
            // Six widths for the six-cell rule rows below: symbol, "=", actual value, comparison
            // sign, limit label, limit value.
            List<int> colWidth = new List<int>() { 60, 400, 70, 20, 80, 80 };
            List<string> tmpStr;
            // Every geometry value is read through the Linear.mm indexer, so the lengths compared
            // and printed below are millimetre values.
            double _bcol = Pos2Report.Geometry.Bcol[Linear.mm];
            double _bc = Pos2Report.Geometry.Bc[Linear.mm];
            double _hcol = Pos2Report.Geometry.Hcol[Linear.mm];
            double _l1col = Pos2Report.Geometry.L1col[Linear.mm];

            // _dz1 is the same ColReDs value that the d_plate,L1 row reads directly. _dl (SwShear)
            // and _swz (Sw) are later the divisors of the transverse stirrup counts and the
            // spacing cap.
            double _dz1 = Pos2Report.ConstructiveSpec.ColReDs[Linear.mm];
            double _dl = pos2report.ConstructiveSpec.SwShear[Linear.mm];
            double _swz = pos2report.ConstructiveSpec.Sw[Linear.mm];

            // Stays 0 unless the Biegung branch sets it. The overview table prints it only when ly
            // is non-zero, so for other types the D column shows "-".
            double _c2sc = 0d;

            WriteFLine(Resources.GeneralResource.RSProofTitleConstructivDesign, "Black", true, "", "14", false);
            WriteFLine(Resources.GeneralResource.RSConstructRules);

            // The first edge distance is half the free width when IsFPMittig is set, and HUC.R1
            // otherwise. For example, with _bcol 400 and _bc 300, a centred layout gives c1 = c2 =
            // 50. With R1 = 30 it gives c1 30, c2 70 and mincH1 30.
            double c1 = Pos2Report.HUC.IsFPMittig ? (_bcol - _bc) / 2d : Pos2Report.HUC.R1[Linear.mm];
            double c2 = _bcol - _bc - c1;
            // The smaller side governs. It is reused for the displayed c2 (mincH1 + E2) and for
            // the bent-bar cover c_sc in the Biegung branch.
            double mincH1 = Math.Min(c1, c2);
            // The larger of the specified stirrup diameter and HSCB.Dsw2 is the value shown in
            // every d_w and d_col,w row and in the splitting stirrup rows of the overview.
            double dswc = Math.Max(Pos2Report.ConstructiveSpec.Dsw[Linear.mm], (double)results.HSCB.Dsw2);
            // Lookup of the minimum spacing by bar diameter: 12, 14, 16, 20 and 25 map to the
            // listed values, and any other diameter keeps the default of 30.
            double minp = 30;
            switch (results.HSCB.Durchmesser)
            {
                case 12:
                    minp = 30;
                    break;
                case 14:
                    minp = 35;
                    break;
                case 16:
                    minp = 38;
                    break;
                case 20:
                    minp = 48;
                    break;
                case 25:
                    minp = 66;
                    break;
            }
            // The rule rows only print both sides with "≥"; no comparison is evaluated, so a
            // failing value gets no red marking here, unlike the ratio rows further down.
            tmpStr = new List<string>() { "p" + Subscript("2", "", false), "=", String.Format("{0:F1} mm", results.VProofValues.P2), "≥", "min p" + Subscript("2", "", false) + " =", String.Format("{0:F0} mm", minp) };
            rows.Add(tmpStr);
            // The displayed edge distance is mincH1 plus VProofValues.E2. For example, 30 + 45
            // prints "75.0 mm" against RandabstandBeton.
            tmpStr = new List<string>() { "c" + Subscript("2", "", false), "=", String.Format("{0:F1} mm", mincH1 + results.VProofValues.E2), "≥", "min c" + Subscript("2", "", false) + " =", String.Format("{0:F0} mm", results.HSCB.RandabstandBeton) };
            rows.Add(tmpStr);
            tmpStr = new List<string>() { "d" + Subscript("plate,L1", "", false), "=", String.Format("{0:F0} mm", Pos2Report.ConstructiveSpec.ColReDs[Linear.mm]), "≥", "min d" + Subscript("plate,L1", "", false) + " =", String.Format("{0:F0} mm", results.HSCB.DslEdge) };
            rows.Add(tmpStr);
            tmpStr = new List<string>() { "d" + Subscript("plate,L2", "", false), "=", String.Format("{0:F0} mm", results.HSCB.DslBetween), "≥", "min d" + Subscript("plate,L2", "", false) + " =", String.Format("{0:F0} mm", results.HSCB.DslBetween) };
            rows.Add(tmpStr);
            tmpStr = new List<string>() { "d" + Subscript("w,plate", "", false), "=", String.Format("{0:F0} mm", dswc), "≥", "min d" + Subscript("w,plate", "", false) + " =", String.Format("{0:F0} mm", results.HSCB.Dsw2) };
            rows.Add(tmpStr);
            // Six cells per row match the six colWidth entries. Clearing afterwards keeps these
            // rows from being passed again with the bolt table.
            WriteTableBlock(6, "", null, rows, "", "", "", "", false, colWidth);
            rows.Clear();


            /// 3. Bolt proof acc. to EC3-1.8
            colWidth = new List<int>() { 320, 300, 10, 80 };
            // BetaP is printed with one decimal, and it also scales the shear resistance in the
            // shear ratio below.
            double BetaP = results.BoltData.BetaP;
            WriteFLine(Resources.GeneralResource.RSProofTitleHSCBBolt, "Black", true, "", "14", false);

            tmpStr = new List<String>() { Resources.GeneralResource.RSReduceFactorBetaP, "", "", "" };
            rows.Add(tmpStr);
            // The formula is display text only; the value after "=" is BoltData.BetaP as computed
            // elsewhere.
            tmpStr = new List<string>() { "", "ß" + Subscript("p", "", false) + " = min[(9 * d" + Subscript("th", "", false) + " / (8 * d" + Subscript("th", "", false) + " + 3 * t" + Subscript("p", "", false) + "); 1.0]", "=", String.Format("{0:F1}", BetaP) };
            rows.Add(tmpStr);

            tmpStr = new List<String>() { Resources.GeneralResource.RSLoadCapacitySLimit, "", "", "" };
            rows.Add(tmpStr);
            tmpStr = new List<string>() {"", "F" + Subscript("v,Rd", "", false) + " = " + SymbolCodes.aplha + Subscript("v", "", false) + " * f" + Subscript("ub", "", false) + " * A" + Subscript("s", "", false) + "/" + SymbolCodes.gamma + Subscript("M2", "", false), "=", String.Format("{0:F1} kN", results.BoltData.MaxQuerkraft_V) };
            rows.Add(tmpStr);

            string sCPSleeve, sCPScrew, sScrewClass;
            // Maps the sleeve code to the text inside the alpha_v label. "fv" and any unknown
            // value, null included, give CPSleeveFV; "gv" gives an empty string; "A4" gives
            // CPScrewA4.
            switch (pos2report.HUC.CPSleeve)
            {
                case "fv":
                    sCPSleeve = Resources.GeneralResource.CPSleeveFV;
                    break;
                case "gv":
                    sCPSleeve = "";
                    break;
                case "A4":
                    sCPSleeve = Resources.GeneralResource.CPScrewA4;
                    break;
                default:
                    sCPSleeve = Resources.GeneralResource.CPSleeveFV;
                    break;
            }
            // The thread label is "M" plus the diameter, except that diameter 25 is labelled
            // "M27". The same string selects the installation torque near the end of the method.
            sCPScrew = results.HSCB.Durchmesser == 25 ? "M27" : String.Format("M{0}", results.HSCB.Durchmesser);
            // For "fv" sleeves the screw class gets a "U" suffix; every other sleeve code keeps
            // ScrewClass unchanged.
            sScrewClass = pos2report.HUC.CPSleeve == "fv" ? pos2report.ConstructiveSpec.ScrewClass + "U" : pos2report.ConstructiveSpec.ScrewClass;

            tmpStr = new List<string>() {"", SymbolCodes.aplha + Subscript("v", "", false) + " (" + Resources.GeneralResource.RSBolts + " " + sCPScrew + " - " +
                sScrewClass + ", " + sCPSleeve + ")" , "=", String.Format("{0:F2}", results.BoltData.Alpha_v) };
            rows.Add(tmpStr);

            double valpha_v;
            // Shear utilization is VorhQuerkraft_V / (BetaP · MaxQuerkraft_V). For example, 50 /
            // (0.9 · 80) = 0.694, printed "0.69 ≤ 1.0". A zero denominator yields Infinity or NaN
            // rather than an exception, because the operands are double.
            valpha_v = results.BoltData.VorhQuerkraft_V / (BetaP * results.BoltData.MaxQuerkraft_V);

            // The last cell follows the pattern used by every ratio row: a value above 1 is
            // wrapped in a red Span with "≥ 1.0", and anything else, including exactly 1.0 and
            // NaN, prints plain with "≤ 1.0".
            tmpStr = new List<string> { "",
                                        String.Format("V{0}{1} / (ß{2} * F{3}) = {4:F1}/{5:F1}", 
                                        Superscript("h", "", false),
                                        Subscript("Ed", "", false),
                                        Subscript("p", "", false),
                                        Subscript("v,Rd", "", false),
                                        results.BoltData.VorhQuerkraft_V,
                                        BetaP * results.BoltData.MaxQuerkraft_V),
                                        "=",
                                        valpha_v > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", valpha_v) : String.Format("{0:F2}  ≤ 1.0", valpha_v)
                                    };
            rows.Add(tmpStr);
            // Tension utilization is the acting tension divided by MaxZugkraft_N. Unlike the shear
            // ratio, BetaP is not applied here.
            double valpha_n = results.BoltData.VorhZugkraft_N / results.BoltData.MaxZugkraft_N;

            tmpStr = new List<String>() { Resources.GeneralResource.RSLoadCapacityTLimit, "", "", "" };
            rows.Add(tmpStr);

            tmpStr = new List<string> { "", "F" + Subscript("t,Rd", "", false) + " = k" + Subscript("2", "", false) + " * f" + Subscript("ub", "", false) + " * A" + Subscript("s", "", false) + "/" + SymbolCodes.gamma + Subscript("M2", "", false), "=", String.Format("{0:F1} kN", results.BoltData.MaxZugkraft_N) };
            rows.Add(tmpStr);

            tmpStr = new List<string> { "",
                                        string.Format("N{0}{1} / F{2} = {3:F1}/{4:F1}", 
                                        Superscript("h", "", false),
                                        Subscript("Ed", "", false),
                                        Subscript("t,Rd", "", false),
                                        results.BoltData.VorhZugkraft_N, 
                                        results.BoltData.MaxZugkraft_N),
                                        "=",                                        
                                        valpha_n > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", valpha_n) : String.Format("{0:F2}  ≤ 1.0", valpha_n)
            };
            rows.Add(tmpStr);
            // The combined value is taken from BoltData.Nachweis; this method does not recompute
            // it from the two ratios above. The squared-sum formula beside it is label text.
            double valpha = results.BoltData.Nachweis;

            tmpStr = new List<string> { Resources.GeneralResource.RSLoadCapacityCombi, "", "", "" };
            rows.Add(tmpStr);
            tmpStr = new List<string>() { "",
                                          string.Format("(N{0}{1}/F{2}){3}",
                                                         Superscript("h", "", false),
                                                         Subscript("Ed", "", false),
                                                         Subscript("t,Rd", "", false),
                                                         Superscript("2", "", false)) + " + " +
                                          string.Format("(V{0}{1}/(ß{2}*F{3})){4}",
                                                         Superscript("h", "", false),
                                                         Subscript("Ed", "", false),
                                                         Subscript("p", "", false),
                                                         Subscript("v,Rd", "", false),
                                                         Superscript("2", "", false)),
                                                         "=",
                                          valpha > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", valpha) : String.Format("{0:F2}  ≤ 1.0", valpha)
            };
            rows.Add(tmpStr);
            // Four cells per row, using the 320/300/10/80 widths set before the bolt title.
            WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
            rows.Clear();


            // The KeepTogether paragraph and the Figure opened here wrap the bearing block and are
            // closed right after its table, before the punching section.
            sb.Append("<Paragraph KeepTogether=\"True\">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            // The title and table are skipped only when the application type is ConcreteSteel and
            // DstvTyp is WAB together. Any other combination writes them.
            if (pos2report.ConstructiveSpec.ApplicationTyp != EApplicationTyp.ConcreteSteel || pos2report.HUC.DstvTyp != EDSTVTyp.WAB)
                WriteFLine(Resources.GeneralResource.RSProofTitleEC3_36, "Black", true, "", "14", false);
            // A P2 of exactly 0 selects the single-row bearing form with factor 1.5 and also
            // writes the hint line. Any other P2 lists e1, e2, p1 and p2 and the k1·alpha_b form.
            // In both cases the resistance value is VProofValues.FbRd.
            if (results.VProofValues.P2 == 0)
            {
                WriteFLine(Resources.GeneralResource.RSProofHintEC3_36);
                tmpStr = new List<string>() { Resources.GeneralResource.RSBearingStressFbRd, "F" + Subscript("b,Rd", "", false) + " = 1.5 * f" + Subscript("u", "", false) + " * d * t" + Subscript("plate", "", false) + " / " + SymbolCodes.gamma + Subscript("M2", "", false), "=", String.Format("{0:F2} kN", results.VProofValues.FbRd) };
                rows.Add(tmpStr);
            }
            else
            {
                tmpStr = new List<string>() { "e" + Subscript("1", "", false), "", "=", String.Format("{0:F0} mm", results.VProofValues.E1) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "e" + Subscript("2", "", false), "", "=", String.Format("{0:F0} mm", results.VProofValues.E2) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "p" + Subscript("1", "", false), "", "=", String.Format("{0:F0} mm", results.VProofValues.P1) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "p" + Subscript("2", "", false), "", "=", String.Format("{0:F0} mm", results.VProofValues.P2) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "F" + Subscript("b,Rd", "", false), "= k" + Subscript("1", "", false) + " * " + SymbolCodes.aplha + Subscript("b", "", false) + " * f" + Subscript("u", "", false) + " * d * t" + Subscript("plate", "", false) + " / " + SymbolCodes.gamma + Subscript("M2", "", false), "=", String.Format("{0:F2} kN", results.VProofValues.FbRd) };
                rows.Add(tmpStr);
            }

            // Bearing utilization comes precomputed from Lochleibung_Beta and is printed with the
            // same red rule.
            double beta = results.VProofValues.Lochleibung_Beta;

            tmpStr = new List<string>() { "V" + Superscript("h", "", false) + Subscript("Ed", "", false) + "/F" + Subscript("b,Rd", "", false), "", "=", beta > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", (beta)) : String.Format("{0:F2}  ≤ 1.0", (beta)) };
            rows.Add(tmpStr);
            // Uses the same condition as the title. When the table is skipped, the rows built
            // above are thrown away by the Clear on the next line, so nothing leaks into the
            // punching table.
            if (pos2report.ConstructiveSpec.ApplicationTyp != EApplicationTyp.ConcreteSteel || pos2report.HUC.DstvTyp != EDSTVTyp.WAB)
                WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
            rows.Clear();

            sb.Append("</Figure>");
            sb.Append("</Paragraph>");

            // The punching block is written outside the keep-together figure, so its layout is not
            // tied to the bearing block.
            WriteFLine(Resources.GeneralResource.RSProofHintEC3_36_Punching, "Black", true, "", "14", false);
            tmpStr = new List<string> { "B" + Subscript("p,Rd", "", false), "= 0.6 * " + SymbolCodes.pi + " * d" + Subscript("m", "", false) + " * t" + Subscript("plate", "", false) + " * f" + Subscript("u", "", false) + " / " + SymbolCodes.gamma + Subscript("M2", "", false), "=", String.Format("{0:F2} kN", results.VProofValues.BpRd) };
            rows.Add(tmpStr);

            // dm is the mean of EckMassMinE and NennMassS. For example, (30 + 27) / 2 = 28.5 mm.
            tmpStr = new List<string> { "d" + Subscript("m", "", false), "= (min. e + s) /2", "=", String.Format("{0:F1} mm", (results.HSCB.EckMassMinE + results.HSCB.NennMassS) / 2) };
            rows.Add(tmpStr);

            tmpStr = new List<string> { "min. e", "= " + Resources.GeneralResource.RSPunchingE, "=", String.Format("{0:F1} mm", results.HSCB.EckMassMinE) };
            rows.Add(tmpStr);

            tmpStr = new List<string> { "s", "= " + Resources.GeneralResource.RSPunchingS, "=", String.Format("{0:F1} mm", results.HSCB.NennMassS) };
            rows.Add(tmpStr);

            // Punching utilization comes from Durchstanz_Beta. The "N / B" text before it shows
            // BoltData.VorhZugkraft_N over BpRd with two decimals.
            double betap = results.VProofValues.Durchstanz_Beta;
            tmpStr = new List<string> { "N" + Superscript("h", "", false) + Subscript("Ed", "", false) + "/B" + Subscript("p,Rd", "", false), string.Format("={0:F2} / {1:F2}", results.BoltData.VorhZugkraft_N, results.VProofValues.BpRd), "=", betap > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", (betap)) : String.Format("{0:F2}  ≤ 1.0", (betap)) };
            rows.Add(tmpStr);

            WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
            rows.Clear();

            // This figure stays open through the socket table and the interaction diagram and is
            // closed after the diagram's own nested paragraph and figure.
            sb.Append("<Paragraph KeepTogether=\"True\">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            /// 4. Sleeve proof
            WriteFLine(Resources.GeneralResource.RSProofTitleHSCBSocket, "Black", true, "", "14", false);
            // The resource text is a format string that takes the superscript "h" and subscript
            // "Ed" fragments as arguments 0 and 1.
            WriteFLine(String.Format(Resources.GeneralResource.RSProofSocketHint, Superscript("h", "", false), Subscript("Ed", "", false)));

            // Socket tension ratio is MuffenData.VorhZugkraft_N / MuffenData.MaxZugkraft_N. A
            // ratio above 1 turns red.
            double vz_n_muffe = results.MuffenData.VorhZugkraft_N / results.MuffenData.MaxZugkraft_N;
            tmpStr = new List<string>() { "N" + Superscript("h", "", false) + Subscript("Ed", "", false) +  "/N" + Subscript("Rd,socket", "", false) + "(V" + Superscript("h", "", false) + Subscript("Ed", "", false) + ")", "", "=", vz_n_muffe > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", vz_n_muffe) : String.Format("{0:F2}  ≤ 1.0", vz_n_muffe) };
            rows.Add(tmpStr);

            // Socket shear ratio is built the same way from the MuffenData shear values.
            double vz_v_muffe = results.MuffenData.VorhQuerkraft_V / results.MuffenData.MaxQuerkraft_V;
            tmpStr = new List<string>() { "V" + Superscript("h", "", false) + Subscript("Ed", "", false) + "/V" + Subscript("Rd,socket", "", false) + "(N" + Superscript("h", "", false) + Subscript("Ed", "", false) + ")", "", "=", vz_v_muffe > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", vz_v_muffe) : String.Format("{0:F2}  ≤ 1.0", vz_v_muffe) };
            rows.Add(tmpStr);

            // The combined socket value is read from MuffenData.Nachweis, not derived from the two
            // ratios above.
            double vz_ges_muffe = results.MuffenData.Nachweis;
            tmpStr = new List<string>() { Resources.GeneralResource.RSCombinedFailure, "", "=", vz_ges_muffe > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", vz_ges_muffe) : String.Format("{0:F2}  ≤ 1.0", vz_ges_muffe) };
            rows.Add(tmpStr);
            WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
            rows.Clear();


            // If the diagram element has no Height attribute, the null-conditional gives null.
            // String concatenation then writes Height="" instead of throwing.
            XElement img = AddSocketInteractionDiagramVN(results);
            string imgHeight = img.Attribute("Height")?.Value;
            sb.Append("<Paragraph>");
            // The inner figure takes its height from the diagram. The diagram element is appended
            // between its own paragraph tags.
            sb.Append("<Figure HorizontalAnchor=\"ContentLeft\" Height=\"" + imgHeight + "\" Width=\"1Content\">");
            sb.Append("<Paragraph>");
            sb.Append(img);
            sb.Append("</Paragraph>");
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");

            sb.Append("</Figure>");
            sb.Append("</Paragraph>");



            /// 5. Proof of anchor
            WriteFLine(Resources.GeneralResource.RSProofTitleHSCBZug, "Black", true, "", "14", false);

            // This row has five cells (symbol, "=", formula, "=", value), which is why the table
            // below is written with five columns.
            tmpStr = new List<string>() { "N" + Subscript("Rd,s,sc", "", false), "=", SymbolCodes.pi + " / 4 * d" + Subscript("a", "", false) + "² * f" + Subscript("yd,sc", "", false), "=", String.Format("{0:F2} kN", results.HSCB.MaxZugkraft_Frd) };
            rows.Add(tmpStr);

            // This ratio divides VProofValues.VorhZugkraft_N, not the BoltData tension used in the
            // bolt checks, by HSCB.MaxZugkraft_Frd.
            double vz_n_hscbz = results.VProofValues.VorhZugkraft_N / results.HSCB.MaxZugkraft_Frd;
            tmpStr = new List<string>() { "N" + Superscript("h", "", false) + Subscript("Ed", "", false) + "/N" + Subscript("Rd,s,sc", "", false), "=", String.Format("{0:F1} / {1:F1}", results.VProofValues.VorhZugkraft_N, results.HSCB.MaxZugkraft_Frd), "=", vz_n_hscbz > 1 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", (vz_n_hscbz)) : String.Format("{0:F2}  ≤ 1.0", (vz_n_hscbz)) };
            rows.Add(tmpStr);

            // Five widths for the anchor resistance table; the next line restores six widths for
            // the anchorage rule tables.
            colWidth = new List<int>() { 60, 420, 130, 20, 80 };
            WriteTableBlock(5, "", null, rows, "", "", "", "", false, colWidth);
            rows.Clear();
            colWidth = new List<int>() { 60, 420, 50, 20, 80, 80 };

            //// Typ = EVNODOR-SH
            if (results.HSCB.Type == EHSCBType.Schub)
            {
                // The Schub type lists five detailing rules. The actual values are printed with
                // plain "{0}", so they carry no unit or rounding, while the limits use F0 with
                // "mm".
                WriteFLine(Resources.GeneralResource.RSProofTitleAnchorageHSCBSH, "black", true, "", "14", false);
                WriteFLine(Resources.GeneralResource.RSValidationDesignRules);

                tmpStr = new List<string>() { "b" + Subscript("col", "", false), "=", String.Format("{0}", _bcol), "≥", "min b" + Subscript("col", "", false) + " =", String.Format("{0:F0} mm", results.HSCB.BColMin) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "h" + Subscript("col", "", false), "=", String.Format("{0}", _hcol), "≥", "min h" + Subscript("col", "", false) + " =", String.Format("{0:F0} mm", results.HSCB.HColMin) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "d" + Subscript("col,L", "", false), "=", String.Format("{0}", _dz1), "≥", "min d" + Subscript("col,L", "", false) + " =", String.Format("{0:F0} mm", results.HSCB.DslEdge) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "d" + Subscript("col,w", "", false), "=", String.Format("{0}", dswc), "≥", "min d" + Subscript("col,w", "", false) + " =", String.Format("{0:F0} mm", results.HSCB.Dsw2) };
                rows.Add(tmpStr);
                // The upper limit of 100 mm is a literal and is checked against _dl, the SwShear
                // spacing. No comparison is evaluated.
                tmpStr = new List<string>() { "s" + Subscript("col,w,hc", "", false), "=", String.Format("{0}", _dl), "≤", "max s" + Subscript("col,w,hc", "", false) + " =", "100 mm" };
                rows.Add(tmpStr);

                WriteTableBlock(6, "", null, rows, "", "", "", "", false, colWidth);
                rows.Clear();
            }

            // Assigned only inside the Biegung branch and used only there.
            double c2min;

            //// Typ = EVNODOR-SB
            if (results.HSCB.Type == EHSCBType.Biegung)
            {
                // The bending roller diameter is kept in _c2sc so that the overview table can
                // print it in the D column for this type.
                _c2sc = results.VProofValues.Biegrollendurchmesser;

                WriteFLine(Resources.GeneralResource.RSProofTitleAnchorageHSCBSB, "black", true, "", "14", false);
                WriteFLine(Resources.GeneralResource.RSValidationDesignRules);

                // The minimum roller diameter is ten times the bar diameter. For example, diameter
                // 20 gives "200 mm".
                tmpStr = new List<string>() { "D", "=", String.Format("{0}", _c2sc), "≥", "min D =", String.Format("{0:F0} mm", (results.HSCB.Durchmesser * 10)) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "d" + Subscript("col,L", "", false), "=", String.Format("{0}", _dz1), "≥", "min d" + Subscript("col,L", "", false) + " =", String.Format("{0:F0} mm", results.HSCB.DslEdge) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "d" + Subscript("col,w", "", false), "=", String.Format("{0}", dswc), "≥", "min d" + Subscript("col,w", "", false) + " =", String.Format("{0:F0} mm", results.HSCB.Dsw2) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "s" + Subscript("col,w,hc", "", false), "=", String.Format("{0}", _dl), "≤", "max s" + Subscript("col,w,hc", "", false) + " =", "100 mm" };
                rows.Add(tmpStr);
                // The minimum cover is the larger of 50 and 3·d. Diameter 16 gives 50, because 48
                // is below 50; diameter 20 gives 60.
                c2min = Math.Max(50d, 3 * results.HSCB.Durchmesser);
                // Cover to the bent bar is mincH1 + E2 − d/2. For example, 30 + 40 − 10 = 60.0,
                // compared with c2min.
                tmpStr = new List<string>() { "c" + Subscript("sc,col,Bieg", "", false), "=", (mincH1 + results.VProofValues.E2 - results.HSCB.Durchmesser / 2).ToString("0.0"), "≥", "min c" + Subscript("sc,col,Bieg", "", false) + Superscript("1)", "", false) + " =", String.Format("{0:F0} mm", c2min) };
                rows.Add(tmpStr);
                // Same six-column layout with a narrower comparison column and a wider limit label
                // column, which fit the superscript footnote mark.
                colWidth = new List<int>() { 60, 400, 70, 15, 90, 80 };
                WriteTableBlock(6, "", null, rows, "", "", "", "", false, colWidth);
                rows.Clear();

                // The null-coalescing guard passes an empty line when the resource string is
                // missing. Several other optional hint resources below use the same guard.
                WriteFLine(Resources.GeneralResource.RSMinCnomSideDbr15 ?? "");
                WriteFLine(Resources.GeneralResource.RSOverlapInColumn);
                WriteFLine(Resources.GeneralResource.RSOverlapInColumnHint1);
                WriteFLine(Resources.GeneralResource.RSOverlapLength + " l" + Subscript("0", "", false) + " (" + Resources.GeneralResource.RSStraightEnd + ")");
                // alpha1 is fixed at 1, so it does not change l0 or the printed alpha1 row.
                double alpha1 = 1d;
                // alpha6 is 1.4 for diameters below 16 and 2.0 from 16 upward.
                double alpha6 = results.HSCB.Durchmesser < 16 ? 1.4 : 2.0;
                // The minimum lap is the largest of 0.3·α6·(d/4)·fyd/fbd, 15·d and 200. For
                // example, d 20, α6 2.0, fyd 435 and fbd 2.7 give 483.3, beating 300 and 200. The
                // label also names α1, which is 1 here.
                double l0min = Math.Max(0.3 * alpha6 * (results.HSCB.Durchmesser / 4d) * (results.VCALPAR.fyd / results.VCALPAR.fbd), 15d * results.HSCB.Durchmesser);
                l0min = Math.Max(200, l0min);
                // The tension force is divided by π/4·d², the area shown in the σsd label, and
                // scaled by 1000 so that the result is printed in N/mm². For example, 100 over
                // 314.16 times 1000 gives 318.3.
                double sigma_sd = results.VProofValues.VorhZugkraft_N / (0.7853981633974483 * Math.Pow(results.HSCB.Durchmesser, 2)) * 1000;
                // The basic anchorage length is (d/4)·σsd/fbd. Continuing the example, 5 · 318.3 /
                // 2.7 = 589.4 mm.
                double lbrqd = (results.HSCB.Durchmesser / 4d) * sigma_sd / results.VCALPAR.fbd;



                // The lap length in the example is 1 · 2.0 · 589.4 ≈ 1179 mm. The row prints "≥
                // l0,min" as text; no comparison against l0min is evaluated.
                double l0 = alpha1 * alpha6 * lbrqd;

                tmpStr = new List<string>() { "l" + Subscript("0","",false), "= " + SymbolCodes.aplha + Subscript("1","",false) + " * " + SymbolCodes.aplha+ Subscript("6","",false) + " * l" + Subscript("b,rqd","",false), "=", String.Format("{0:F0} mm ≥ l{1}", l0, Subscript("0,min","",false)) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "l" + Subscript("0,min","",false), "= max[0.3 * " + SymbolCodes.aplha+ Subscript("1","",false) + " * " + SymbolCodes.aplha+ Subscript("6","",false) + " * d" + Subscript("a","",false) + " / 4 * f" + Subscript("yd","",false) + " / f" + Subscript("bd","",false) + "; 15 * d" + Subscript("a","",false)  + "; 200]", "=", String.Format("{0:F0} mm", l0min) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { SymbolCodes.aplha + Subscript("1","",false), "=", "=", String.Format("{0:F1}", alpha1) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { SymbolCodes.aplha + Subscript("6","",false), "=", "=", String.Format("{0:F1}", alpha6) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "l" + Subscript("b,rqd","",false), "= d" + Subscript("a","",false) + " / 4 * " + SymbolCodes.sigma + Subscript("sd","",false) + " / f" + Subscript("bd","",false), "=", String.Format("{0:F0} mm", lbrqd) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { SymbolCodes.sigma+ Subscript("sd","",false), "= N" + Superscript("h","",false) + Subscript("Ed","",false) + " / (" + SymbolCodes.pi + " / 4 * d" + Subscript("a","",false) + "²)", "=", String.Format("{0:F1} N/mm²", sigma_sd) };
                rows.Add(tmpStr);
                // The lap table uses four columns with extra alignment arguments for its cells.
                colWidth = new List<int>() { 320, 300, 10, 85 };

                WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth, null, "Center", "Left");
                rows.Clear();
                WriteFLine(Resources.GeneralResource.RSOverlapInColumnHint2);
            }
            // // Typ = EVNODOR-SD
            if (results.HSCB.Type == EHSCBType.SchubTragkraft)
            {
                // The SchubTragkraft type repeats the three detailing rules without the column
                // size checks, then writes the two double-connection notes.
                WriteFLine(Resources.GeneralResource.RSProofTitleAnchorageHSCBSD, "black", true, "", "14", false);
                WriteFLine(Resources.GeneralResource.RSValidationDesignRules);
                tmpStr = new List<string>() { "d" + Subscript("col,L", "", false), "=", String.Format("{0}", _dz1), "≥", "min d" + Subscript("col,L", "", false) + " =", String.Format("{0:F0} mm", results.HSCB.DslEdge) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "d" + Subscript("col,w", "", false), "=", String.Format("{0}", dswc), "≥", "min d" + Subscript("col,w", "", false) + " =", String.Format("{0:F0} mm", results.HSCB.Dsw2) };
                rows.Add(tmpStr);
                tmpStr = new List<string>() { "s" + Subscript("col,w,hc", "", false), "=", String.Format("{0}", _dl), "≤", "max s" + Subscript("col,w,hc", "", false) + " =", "100 mm" };
                rows.Add(tmpStr);
                // Resets the six-column widths after the Biegung branch, which may have changed
                // them.
                colWidth = new List<int>() { 60, 420, 50, 20, 80, 80 };
                WriteTableBlock(6, "", null, rows, "", "", "", "", false, colWidth);
                rows.Clear();

                WriteFLine(Resources.GeneralResource.RSAnchorageDoubleConnect);
                WriteFLine(Resources.GeneralResource.RSAnchorageDoubleConnectHint);
            }

            // 5.5 Concrete semi failures
            WriteFLine(Resources.GeneralResource.RSProofConcreteFailure, "Black", true, "", "14", false);
            // The concrete failure checks show resistances from VProofValues with one decimal, and
            // the ratios use the red rule with an explicit 1.0 threshold.
            WriteFLine(Resources.GeneralResource.RSBlowOutFailureProof);
            tmpStr = new List<string>() { Resources.GeneralResource.RSResisanceLocalQuer, "V" + Subscript("Rd,c,l,bcj", "", false) + " = k" + Subscript("8", "", false) + "/" + SymbolCodes.gamma + Subscript("c", "", false) + " * d" + Subscript("socket", "", false) + Superscript("2", "", false) + " * (f" + Subscript("ck", "", false) + " * R" + Subscript("p,0.2", "", false) + ")" + Superscript("0.5", "", false) + " ", "=", String.Format("{0:F1} kN", results.VProofValues.LokalerBetonausbruch_Vrd) };
            rows.Add(tmpStr);
            // The local blow-out ratio is read from LokalerBetonausbruch_Beta, not divided here.
            double ved1 = results.VProofValues.LokalerBetonausbruch_Beta;
            tmpStr = new List<string>() { "", "V" + Superscript("h", "", false) + Subscript("Ed", "", false) + "/V" + Subscript("Rd,c,l,bcj", "", false), "=", ved1 > 1.0 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", (ved1)) : String.Format("{0:F2}  ≤ 1.0", (ved1)) };
            rows.Add(tmpStr);

            // These four widths stay in force for every table up to the reinforcement overview.
            colWidth = new List<int>() { 320, 300, 10, 80 };
            WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
            rows.Clear();

            WriteFLine(Resources.GeneralResource.RSConcreteEdgeFailureProof);

            // The acting edge force row shows Betonkantenbruch_Ved as computed elsewhere; the
            // averaging formula is label text.
            tmpStr = new List<string>() { Resources.GeneralResource.RSStressEdgeFailure, "V" + Subscript("Ed,c", "", false) + " = (V" + Subscript("Ed", "", false) + " + V" + Subscript("Ed,fr,sup", "", false) + ") / 2", "=", String.Format("{0:F1} kN", results.VProofValues.Betonkantenbruch_Ved) };
            rows.Add(tmpStr);

            tmpStr = new List<string>() { Resources.GeneralResource.RSResisanceEdgeFailure, "V" + Subscript("Rd,c,bcj", "", false) + " = k" + Subscript("9", "", false) + " * b" + Subscript("plate", "", false) + " * L" + Subscript("socket", "", false) + " * " + SymbolCodes.aplha + Subscript("cc", "", false) + "/" + SymbolCodes.gamma + Subscript("c", "", false) + " * f" + Subscript("ck", "", false) + Superscript("0.25", "", false) + " ", "=", String.Format("{0:F1} kN", results.VProofValues.Betonkantenbruch_Vrd) };
            rows.Add(tmpStr);
            // The edge failure ratio is read from Betonkantenbruch_Beta.
            double ved2 = results.VProofValues.Betonkantenbruch_Beta;

            tmpStr = new List<string>() { "", "V" + Subscript("Ed,c", "", false) + "/V" + Subscript("Rd,c,bcj", "", false), "=", ved2 > 1.0 ? String.Format("<Span Foreground=\"Red\">{0:F2}</Span> ≥ 1.0", (ved2)) : String.Format("{0:F2}  ≤ 1.0", (ved2)) };
            rows.Add(tmpStr);
            WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
            rows.Clear();

            // Suspension reinforcement
            double l2col = Pos2Report.Geometry.L2col[Linear.mm];
            // Suspension reinforcement is treated as required only when L2col is positive and at
            // most 15 times MuffenData.Laenge. For example, Laenge 40 sets the limit at 600, so
            // L2col 500 takes this branch, while 0, a negative value or 700 take the else branch.
            if (l2col <= results.MuffenData.Laenge * 15d && l2col > 0d)
            {
                WriteFLine(Resources.GeneralResource.RSProofMinEdgeDist20, "Black", true, "", "14", false);
                // The printed r1 is L2col plus EU; the 200 mm minimum is a literal, and no
                // comparison is evaluated.
                tmpStr = new List<string>() { Resources.GeneralResource.RSBottomEdgeDistMuffe, String.Format("r{0} = {1:F1} ≥ min r{2}", Subscript("1", "", false), pos2report.Geometry.L2col[Linear.mm] + EU, Subscript("1", "", false)), "=", "200 mm" };
                rows.Add(tmpStr);
                WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
                rows.Clear();

                WriteFLine(Resources.GeneralResource.RSSuspRe ?? "", "Black", true, "", "14", false);
                WriteFLine(Resources.GeneralResource.RSSuspReHint ?? "");
                WriteFLine(Resources.GeneralResource.RSSuspReHint1 ?? "");
                // The printed limit uses HSCB.Muffenlaenge, while the branch test above uses
                // MuffenData.Laenge.
                tmpStr = new List<string>() { "c" + Subscript("1", "", false) + " - e" + Subscript("1", "", false), String.Format("= {0:F0} {1} 15 * L{2}", l2col, SymbolCodes.LessThan, Subscript("socket", "", false)), "=", String.Format("{0:F0} mm", 15f * results.HSCB.Muffenlaenge) };
                rows.Add(tmpStr);
                WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
                rows.Clear();

                WriteFLine(Resources.GeneralResource.RSSelectedRe + ":");
                // The required area is Fed in kN times 1000, divided by fyd. For example, 150 kN
                // with fyd 435 gives 150000 / 435 ≈ 345 mm².
                tmpStr = new List<string>() { Resources.GeneralResource.RSSusReRqd + Superscript("*", "", false),
                                              String.Format("A{0} = V{1} / f{2} = {3:F0} / {4:F1}",
                                                            Subscript("s,sup", "", false),
                                                            Subscript("Ed", "", false),
                                                            Subscript("yd", "", false),
                                                            pos2report.DesignLoad.Fed[Pointload.kN] * 1000d,
                                                            results.VCALPAR.fyd),
                                              "=",
                                              String.Format("{0:F0} mm²", pos2report.DesignLoad.Fed[Pointload.kN] * 1000d / results.VCALPAR.fyd) };
                rows.Add(tmpStr);
                WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
                rows.Clear();

                WriteFLine(Subscript("*", "", false) + Resources.GeneralResource.RSSusReLayout);
                // Two-by-two raw table: the first row holds two captions written with WriteFLine,
                // and the second row holds two images of 250 by 150 loaded from pack URIs of the
                // controls assembly.
                sb.Append("<Table>");
                sb.Append("<TableRowGroup>");
                sb.Append("<TableRow>");
                sb.Append("<TableCell>");
                WriteFLine("Einzel Anker", "Black", true, "Center", "", false);
                sb.Append("</TableCell>");
                sb.Append("<TableCell>");
                WriteFLine("EVNODOR-B Anker Gruppe", "Black", true, "Center", "", false);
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
                WriteFLine(Resources.GeneralResource.RSSuspRe ?? "", "Black", true, "", "14", false);
                WriteFLine(Resources.GeneralResource.RSSuspReHint ?? "");
                WriteFLine(Resources.GeneralResource.RSSuspReHint1 ?? "");
                // A negative L2col is printed as "∞ >", and zero or larger values print the number
                // with ">". The ∞ text therefore appears only in this branch.
                tmpStr = new List<string>() { "c" + Subscript("1", "", false) + " - e" + Subscript("1", "", false), l2col < 0d ? "= ∞ " + SymbolCodes.GreaterThan + " 15 * L" + Subscript("socket", "", false) : String.Format("= {0:F0} {1} 15 * L{2}", l2col, SymbolCodes.GreaterThan, Subscript("socket", "", false)), "=", String.Format("{0:F0} mm", 15f * results.HSCB.Muffenlaenge) };
                rows.Add(tmpStr);
                WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
                rows.Clear();

                WriteFLine(Resources.GeneralResource.RSSelectedRe + ":");
                WriteFLine(" - " + Resources.GeneralResource.RSNoSuspReRqd);
            }

            // Splitting reinforcement
            WriteFLine(Resources.GeneralResource.RSArrangementStirrups, "Black", true, "", "14", false);
            // The splitting section writes the load area hint with h_sp = 2/3·b_plate as the
            // format argument, then the primary and secondary tables.
            WriteFLine(Resources.GeneralResource.RSSplittReLoadArea);
            WriteFLine(String.Format(Resources.GeneralResource.RSSplittReLoadAreaHint, "h" + Subscript("sp", "", false) + " = 2/3*b" + Subscript("plate", "", false)));
            WriteFLine("");
            WriteFLine(Resources.GeneralResource.RSSplittingPRe + ", " + Resources.GeneralResource.RSSplittPReDist);
            tmpStr = new List<string>() { "Z" + Subscript("Ed,sp1", "", false), "= V" + Superscript("h", "", false) + Subscript("Ed", "", false) + "/4 * (1 - d" + Subscript("socket", "", false) + " / max p" + Subscript("2", "", false) + ")", "=", String.Format("{0:F2} kN", results.VProofValues.PrimSpaltzug_Zed) };
            rows.Add(tmpStr);
            // Dividing by 100 turns the mm² area into the cm² printed in the row.
            tmpStr = new List<string>() { "A" + Subscript("sw,sp1", "", false), "= Z" + Subscript("Ed,sp1", "", false) + " / f" + Subscript("ywd", "", false) + ")", "=", String.Format("{0:F2} cm²", results.VProofValues.PrimSpaltzugZug_Asw / 100d) };
            rows.Add(tmpStr);
            WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
            rows.Clear();

            // The number of primary stirrups is the larger of the tension-side and
            // compression-side counts.
            int nPrimStirrups = Math.Max(results.VProofValues.PrimSpaltzugZug_Nsw, results.VProofValues.PrimSpaltzugDruck_Nsw);
            // The provided area is π/4·Dsw²·n / 100 in cm². For example, diameter 10 with 4
            // stirrups gives 78.54 · 4 / 100 = 3.14 cm².
            double aswProv = 0.7853981633974483 * Math.Pow(results.VProofValues.SpaltzugZug_Dsw, 2d) * nPrimStirrups / 100d;
            WriteFLine(Resources.GeneralResource.RSSelectedRe + "(D = 4d) " + Resources.GeneralResource.RSProLayer + ":");
            WriteFLine(String.Format(" - {0}: Ø{1:F0} / {2} {3} = {4:F2} cm²", Resources.GeneralResource.RSStirrupClosedHor, results.VProofValues.SpaltzugZug_Dsw, nPrimStirrups, Resources.GeneralResource.RSPiece, aswProv));

            // 2d/3d keeps the division in floating point; integer 2/3 would be 0. For example, _bc
            // 300 gives 200, and 250 gives 166.666….
            double hsp = 2d / 3d * _bc;
            // hsp is inserted with "{1}" and no format specifier, so non-integer heights print at
            // full double precision.
            WriteFLine(Resources.GeneralResource.RSSplittingSRe + ", " + String.Format(Resources.GeneralResource.RSSplittSReDist, String.Format("h{0} = {1}", Subscript("sp", "", false), hsp)));
            tmpStr = new List<string>() { "Z" + Subscript("Ed,sp2,T", "", false), "= 0.25 * V" + Subscript("Ed", "", false) + "/2 * (1 - ∑p" + Subscript("2,i", "", false) + " / b" + Subscript("col", "", false) + ")", "=", String.Format("{0:F2} kN", results.VProofValues.SecSpaltzugZug_Zed) };
            rows.Add(tmpStr);
            tmpStr = new List<string>() { "Z" + Subscript("Ed,sp2,C", "", false), "= 0.25 * V" + Subscript("Ed,c", "", false) + " * (1 - ∑p" + Subscript("2,i", "", false) + " / b" + Subscript("col", "", false) + ")", "=", String.Format("{0:F2} kN", results.VProofValues.SecSpaltzugDruck_Zed) };
            rows.Add(tmpStr);
            // The required secondary area is the larger of the tension and compression values,
            // converted to cm² on display.
            double aswSec = Math.Max(results.VProofValues.SecSpaltzugZug_Asw, results.VProofValues.SecSpaltzugDruck_Asw);
            tmpStr = new List<string>() { "A" + Subscript("sw,sp2", "", false), "= max(Z" + Subscript("Ed,sp2,T", "", false) + ", Z" + Subscript("Ed,sp2,C", "", false) + ") / f" + Subscript("ywd", "", false) + ")", "=", String.Format("{0:F2} cm²", aswSec / 100d) };
            rows.Add(tmpStr);
            WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
            rows.Clear();

            // The secondary count is again the maximum of the two sides. aswProv is reused and
            // recomputed with the same SpaltzugZug_Dsw diameter.
            int nSecStirrups = Math.Max(results.VProofValues.SecSpaltzugZug_Nsw, results.VProofValues.SecSpaltzugDruck_Nsw);
            aswProv = 0.7853981633974483 * Math.Pow(results.VProofValues.SpaltzugZug_Dsw, 2d) * nSecStirrups / 100d;
            WriteFLine(Resources.GeneralResource.RSSelectedRe + "(D = 4d):");
            WriteFLine(String.Format(" - {0}: Ø{1:F0} / {2} {3} = {4:F2} cm²", Resources.GeneralResource.RSStirrupClosedHor, results.VProofValues.SpaltzugZug_Dsw, nSecStirrups, Resources.GeneralResource.RSPiece, aswProv));

            // Transverse reinforcement at the end plate
            WriteFLine(Resources.GeneralResource.RSTransverseReEndPlate ?? "");
            WriteFLine(Resources.GeneralResource.RSTransverseReHint ?? "");
            // The required count is floor(Hc / _dl) + 1. For example, Hc 250 and spacing 60 give
            // floor(4.17) + 1 = 5.
            tmpStr = new List<string>() { "n" + Subscript("col,w,rqd", "", false), "= h" + Subscript("plate", "", false) + " / s" + Subscript("col,w,hc", "", false) + " + 1", "=", String.Format("{0:F0}", Math.Floor(Hc / _dl) + 1d) };
            rows.Add(tmpStr);
            WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
            rows.Clear();

            WriteFLine(Resources.GeneralResource.RSTransverseReProv + ":");
            // The provided count uses the Sw spacing instead. With Hc 250 and spacing 100 it gives
            // floor(2.5) + 1 = 3.
            tmpStr = new List<string>() { "n" + Subscript("col,w,prov", "", false), "= h" + Subscript("plate", "", false) + " / s" + Subscript("col,w", "", false) + " + 1", "=", String.Format("{0:F0}", Math.Floor(Hc / _swz) + 1d) };
            rows.Add(tmpStr);
            WriteTableBlock(4, "", null, rows, "", "", "", "", false, colWidth);
            rows.Clear();

            // Additional stirrups are the difference between the two floors, without the +1 each.
            // For example, Hc = 300, shear spacing 50 and spacing 100 give 6 − 3 = 3.
            double nTransverseAdd = Math.Floor(Hc / _dl) - Math.Floor(Hc / _swz);
            // The additional stirrups are listed with the SpaltzugZug_Dsw diameter. The count
            // prints with "{2}", so it keeps no unit.
            WriteFLine(Resources.GeneralResource.RSSelectedRe + "(D = 4d):");
            WriteFLine(String.Format(" - {0}: Ø{1:F0} / {2} {3}", Resources.GeneralResource.RSStirrupClosedHor, results.VProofValues.SpaltzugZug_Dsw, nTransverseAdd, Resources.GeneralResource.RSPiece));

            // The keep-together figure wraps the whole reinforcement overview and its hint block
            // and is closed after WriteFTextBlock.
            sb.Append("<Paragraph KeepTogether=\"True\">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            // Reinforcement overview
            WriteFLine(Resources.GeneralResource.RSReOverview, "Black", true, "", "14", false);
            // Eight header cells; they match the eight values in every overview row and the eight
            // widths passed with them.
            List<string> headerStr = new List<string>() { Resources.GeneralResource.RSReimforcement, "Ø [mm]", Resources.GeneralResource.RSCount, Resources.GeneralResource.RSReSection, "L1 [mm]", "L2 [mm]", "D", Resources.GeneralResource.RSRemark };
            rows = new List<List<string>>();
            double da = results.HSCB.Durchmesser;
            // tpd adds DeltaT and TP. The default bar length is the column height less the cover
            // CvBst and that sum; the Schub type keeps this default.
            double tpd = Pos2Report.Geometry.DeltaT[Linear.mm] + Pos2Report.Geometry.TP[Linear.mm];
            double lx = _hcol - results.VCALPAR.CvBst - tpd;
            double ly = 0d;
            Tuple<string, string> hscbBez = getHSCBBez(results.HSCB);
            string hscbName = hscbBez.Item1;
            // Bar length by type: Biegung takes the X and Y lengths from VProofValues,
            // SchubTragkraft uses _hcol − 2·tpd, and TragkraftSzugstab uses TatStablaengeS. The
            // SchubTragkraft formula is kept consistent with the anchor length text further down.
            if (results.HSCB.Type == EHSCBType.Biegung)
            {
                _c2sc = results.VProofValues.Biegrollendurchmesser;
                lx = results.VProofValues.TatStablaengeSBX;
                ly = results.VProofValues.TatStablaengeSBY;
            }
            else if (results.HSCB.Type == EHSCBType.SchubTragkraft)
                lx = _hcol - 2d * tpd;
            else if (results.HSCB.Type == EHSCBType.TragkraftSzugstab)
                lx = results.VProofValues.TatStablaengeS;

            // The tension bar row counts the ZuggurtPts entries. A zero ly, as for every type
            // except Biegung with a Y length, prints "-" in the L2 and D columns.
            tmpStr = new List<string>() { Resources.GeneralResource.RSSteelSocketBar + " / T", String.Format("{0:F0}", da), String.Format("{0:F0}", results.HSCB.ZuggurtPts.Count()), "1", String.Format("{0:F0}", lx), (ly == 0d) ? "-" : String.Format("{0:F0}", ly), (ly == 0d) ? "-" : String.Format("{0:F0}", _c2sc), String.Format("{0} {1:F0}", hscbName, da) };
            rows.Add(tmpStr);
            // For bent bars the compression row's L1 is shortened by one diameter. For example, lx
            // 350 and d 20 give 330; straight bars keep lx.
            tmpStr = new List<string>() { Resources.GeneralResource.RSSteelSocketBar + " / C", String.Format("{0:F0}", da), String.Format("{0:F0}", results.HSCB.DruckgurtPts.Count()), "1", (ly == 0d) ? String.Format("{0:F0}", lx) : String.Format("{0:F0}", (lx - da)), (ly == 0d) ? "-" : String.Format("{0:F0}", ly), (ly == 0d) ? "-" : String.Format("{0:F0}", _c2sc), String.Format("{0} {1:F0}", hscbName, da) };
            rows.Add(tmpStr);

            // The larger of the column bar diameter and HSCB.DslEdge is used both for the
            // additional corner bars and in the cover formula below.
            double dslAdditional = Math.Max(pos2report.ConstructiveSpec.ColReDs[Linear.mm], (double)results.HSCB.DslEdge);
            double cnom = pos2report.ConstructiveSpec.Cnom[Linear.mm];
            // The bend diameter is 4·d below 20 mm and 7·d from 20 mm upward. The "4d" and "7d"
            // remarks in the stirrup rows follow the same threshold.
            double _sl = dswc < 20 ? 4 * dswc : 7 * dswc;
            // Gives the position of the corner bar inside the bent stirrup. For example, cnom 30,
            // dswc 10 (so _sl 40) and bar 20 give 30 + 10 + 20 − 10·sin(45°) ≈ 52.9 mm.
            double c2lmin = cnom + dswc + _sl / 2d - (_sl / 2d - dslAdditional / 2d) * Math.Sin(Math.PI / 4d);

            // Two extra bars are added for each side where the gap between c2lmin and the
            // outermost tension point exceeds 200. For example, a first point at 300 leaves 247.1,
            // so nc becomes 2. The result can only be 0, 2 or 4.
            int nc = 0;
            if (results.HSCB.ZuggurtPts[0] - c2lmin > 200) nc += 2;
            if (_bcol - c2lmin - results.HSCB.ZuggurtPts.Last() > 200) nc += 2;

            // Custom format "#" rounds to an integer and prints an empty string for 0.
            tmpStr = new List<string>() { Resources.GeneralResource.RSColRePrev, Pos2Report.ConstructiveSpec.ColReDs[Linear.mm].ToString("#"), "4", "1", "-", "-", "-", "1 " + Resources.GeneralResource.RSBarProCorner };
            rows.Add(tmpStr);
            tmpStr = new List<string>() { Resources.GeneralResource.RSColReAdditional, String.Format("{0:F0}", dslAdditional), String.Format("{0}", nc), "1", "-", "-", "-", "1 " + Resources.GeneralResource.RSRod + " " + Resources.GeneralResource.RSEachCorner };
            // The additional corner bar row is built always but only added when at least one gap
            // needed bars.
            if (nc > 0)
                rows.Add(tmpStr);
            // A double corbel doubles the number of between-socket bars.
            int _nLach = pos2report.ConstructiveSpec.IsDoubleCorbel ? 2 : 1;
            tmpStr = new List<string>() { Resources.GeneralResource.RSColReAdditional + " " + Resources.GeneralResource.RSBetweenSocket, String.Format("{0:F0}", results.HSCB.DslBetween), String.Format("{0}", _nLach * results.VProofValues.AnzahlLaengsBetween), "1", "-", "-", "-", Resources.GeneralResource.RSColReBetweenAnchorageHint };
            rows.Add(tmpStr);
            // Primary splitting stirrups are listed as "2 x n" using the count chosen above, with
            // bend remark 4d or 7d by the 20 mm threshold.
            tmpStr = new List<string>() { Resources.GeneralResource.RSSplittingPRe ?? "", String.Format("{0:F0}", dswc), String.Format("2 x {0}", nPrimStirrups), "2", String.Format("{0:F0}", results.VProofValues.Stirrup_B), String.Format("{0:F0}", results.VProofValues.Stirrup_H), dswc < 20 ? "4d" : "7d", Resources.GeneralResource.RSSplitReRemark };
            rows.Add(tmpStr);
            tmpStr = new List<string>() { Resources.GeneralResource.RSSplittingSRe ?? "", String.Format("{0:F0}", dswc), String.Format("2 x {0}", nSecStirrups), "2", String.Format("{0:F0}", results.VProofValues.Stirrup_B), String.Format("{0:F0}", results.VProofValues.Stirrup_H), dswc < 20 ? "4d" : "7d", String.Format(Resources.GeneralResource.RSSplitReSecRemark, String.Format("h{0} = {1:F0}", Subscript("sp", "", false), hsp), nSecStirrups) };
            rows.Add(tmpStr);
            // The stirrup zone starts as Geometry.Hc and is shortened below where the top or
            // bottom edge distance falls inside the cover.
            double l1 = Pos2Report.Geometry.Hc[Linear.mm];
            // The stirrup diameter is the largest of the specified diameter, HSCB.Dsw2 and the
            // splitting stirrup diameter, read here through pos2report.ResultsHSCB.
            double dstirrup1 = Math.Max(pos2report.ConstructiveSpec.Dsw[Linear.mm], (double)results.HSCB.Dsw2);
            dstirrup1 = Math.Max(pos2report.ResultsHSCB.VProofValues.SpaltzugZug_Dsw, dstirrup1);
            // When L1col is between 0 and CvBst, the zone loses the shortfall plus half a stirrup.
            // For example, CvBst 40, L1col 25 and diameter 10 take off 40 − 25 + 5 = 20. Negative
            // distances are skipped.
            if (pos2report.Geometry.L1col[Linear.mm] >=0 && pos2report.Geometry.L1col[Linear.mm] < pos2report.Results.VCALPAR.CvBst)
                l1 -= (pos2report.Results.VCALPAR.CvBst - pos2report.Geometry.L1col[Linear.mm] + dstirrup1/2d);
            if (pos2report.Geometry.L2col[Linear.mm] >= 0 && pos2report.Geometry.L2col[Linear.mm] < pos2report.Results.VCALPAR.CvBst)
                l1 -= (pos2report.Results.VCALPAR.CvBst - pos2report.Geometry.L2col[Linear.mm] + dstirrup1/2d );
            // Count at the normal spacing, floored: l1 300 with Sw 100 gives floor(4) = 4. The
            // shear-spacing count is ceiled, so 300 / 70 + 1 = 5.29 gives 6.
            int n1st1 = (int)Math.Floor(l1 / pos2report.ConstructiveSpec.Sw[Linear.mm] + 1);
            int n1st2 = (int)Math.Ceiling(l1 / pos2report.ConstructiveSpec.SwShear[Linear.mm] + 1);
            var n1h = pos2report.Results.VSC.nSwerfH;
            // The total is the larger of the normal count plus nSwerfH and the shear count. For
            // example, 4 + 1 = 5 against 6 gives 6, leaving n1st3 = 6 − 4 − 1 = 1 extra stirrup.
            var n1st = Math.Max(n1st1 + n1h, n1st2);
            int n1st3 = n1st - n1st1 - n1h;
            // A negative difference means the normal stirrups already cover the shear count, so no
            // extra stirrups are added.
            int n1st4 = n1st3 > 0 ? n1st3 : 0;
            double dstirruphsc = 0;
            // The actual spacing is l1 / (n − 1), capped at _dl. In the example it is min(70, 300
            // / 5) = 60 mm. A count of 0 or 1 leaves it at 0 and avoids dividing by zero.
            if (n1st > 1) dstirruphsc = Math.Min(_dl, l1 / (n1st - 1));
            tmpStr = new List<string>() { Resources.GeneralResource.RSColStirrupPrev ?? "", String.Format("{0:F0}", dstirrup1), String.Format("{0}", n1st1), "2", String.Format("{0:F0}", results.VProofValues.Stirrup_B), String.Format("{0:F0}", results.VProofValues.Stirrup_H), dstirrup1 < 20 ? "4d" : "7d", "s = " + dstirruphsc.ToString("F0") + " mm" };
            rows.Add(tmpStr);
            // The additional stirrups are nSwerfH plus the extras. Format "#" prints an empty cell
            // when that sum is 0.
            tmpStr = new List<string>() { Resources.GeneralResource.RSColStirrupAdditional ?? "", String.Format("{0:F0}", dstirrup1), (n1h + n1st4).ToString("#"), "2", String.Format("{0:F0}", results.VProofValues.Stirrup_B), String.Format("{0:F0}", results.VProofValues.Stirrup_H), dstirrup1 < 20 ? "4d" : "7d", "s = " + dstirruphsc.ToString("F0") + " mm" };
            rows.Add(tmpStr);
            // This test admits L2col = 0 and compares with HSCB.Muffenlaenge. The row has "?" in
            // every dimension cell and shows only the required area, computed as in the suspension
            // section.
            if ((pos2report.Geometry.L2col[Linear.mm] >= 0) && (pos2report.Geometry.L2col[Linear.mm] <= 15 * results.HSCB.Muffenlaenge))
            {
                tmpStr = new List<string>() { Resources.GeneralResource.RSSusRe + "\n" + Resources.GeneralResource.RSSusReDesiner, "?", "?", "?", "?", "?", "?", String.Format("rqd. A" + Subscript("s,sup", "", false) + " = {0:F0} mm²", ((pos2report.DesignLoad.Fed[Pointload.kN]*1000)/ results.VCALPAR.fyd)) };
                rows.Add(tmpStr);
            }
            if (results.VCALPAR.IsColumnHeadConnection)
            {
                // Here the bend remark switches to 7d above 16 mm, not at the 20 mm threshold used
                // for the other stirrups.
                string _d2 = results.VUSD.StirrupU1_Ds > 16 ? "7d" : "4d";
                tmpStr = new List<string>() { Resources.GeneralResource.RSVerUBar + " " + Resources.GeneralResource.RSOverlapColBar, results.VUSD.StirrupU1_Ds.ToString("#"), results.VUSD.StirrupU1_Count.ToString("#"), "2", results.VUSD.StirrupU1_B.ToString("#"), results.VUSD.StirrupU1_H.ToString("#"), _d2, Resources.GeneralResource.RSOverlapLongitudinalBar };
                rows.Add(tmpStr);
                _d2 = results.VUSD.StirrupU2_Ds > 16 ? "7d" : "4d";
                // The spacing is StirrupU2_S divided by StirrupU2_Count, printed with no decimals.
                tmpStr = new List<string>() { Resources.GeneralResource.RSVerUBar ?? "", results.VUSD.StirrupU2_Ds.ToString("#"), results.VUSD.StirrupU2_Count.ToString("#"), "2", results.VUSD.StirrupU2_B.ToString("#"), results.VUSD.StirrupU2_H.ToString("#"), _d2, "s = " + (results.VUSD.StirrupU2_S / results.VUSD.StirrupU2_Count).ToString("F0") + " mm" };
                rows.Add(tmpStr);
            }
            string _fmt1 = "Black";
            // Eight widths match the eight header cells; the _fmt1 colour and the true flag are
            // passed only for this table.
            colWidth = new List<int>() { 270, 50, 50, 90, 50, 50, 50, 100 };
            WriteTableBlock(8, "", headerStr, rows, "", "", "", _fmt1, true, colWidth, null, "Center", "Center", "Left");
            rows.Clear();
            WriteFTextBlock(null,
                new List<string>()
                {
                    Resources.GeneralResource.RSSirrupHint,
                    Resources.GeneralResource.RSColumnReHint,
                    Resources.GeneralResource.RSColReAdditionalHint
                });

            sb.Append("</Figure>");
            sb.Append("</Paragraph>");

            /// ------------------------------------------------------------------------------------------------
            ///  Anchor and bolt
            /// ------------------------------------------------------------------------------------------------
            WriteFLine(Resources.GeneralResource.RSAnchorAndBoltTitle, "black", true, "", "14", false);
            // Each attention row has two cells: a caption and text. The formwork hint depends on
            // whether DeltaT is positive.
            List<string> attentionStr = new List<string>() { Resources.GeneralResource.RSAnchorForworkFix, pos2report.Geometry.DeltaT[Linear.mm] > 0 ? Resources.GeneralResource.RSAnchorFormWorkFix2 : Resources.GeneralResource.RSAnchorFormWorkFix1 };
            rows.Add( attentionStr );
            attentionStr = new List<string>() {Resources.GeneralResource.RSAnchorLenCal, "" };
            rows.Add(attentionStr);
            double _cv = results.VCALPAR.CvBst;
            // _hc is the column height less the cover and Tp. The Schub row subtracts DeltaT on
            // top when it is positive; for example, 400 − 40 − 20 = 340, less 10 gives 330 mm.
            double _hc =_hcol - _cv - Tp;
            double _deltaT = Pos2Report.Geometry.DeltaT[Linear.mm];
            double _durchmesser = results.HSCB.Durchmesser;
            double _tatstlg = results.VProofValues.TatStablaengeSBY;
            if (results.HSCB.Type == EHSCBType.Schub)
            {
                attentionStr = new List<string>() { Resources.GeneralResource.RSRodLength, _deltaT > 0 ? String.Format("L = h{0} - c{1} - t{2} - Δt = {3:F0} - {4:F0} - {5:F0} - {6:F0} = {7:F0} mm", Subscript("col", "", false), Subscript("v", "", false), Subscript("p", "", false), _hcol, _cv, Tp, _deltaT, _hc - _deltaT) : String.Format("L = h{0} - c{1} - t{2} = {3:F0} - {4:F0} - {5:F0} = {6:F0} mm", Subscript("col", "", false), Subscript("v", "", false), Subscript("p", "", false), _hcol, _cv, Tp,_hc)  };
                rows.Add(attentionStr);
            }
            else if (results.HSCB.Type == EHSCBType.SchubTragkraft)
            {
                // The SchubTragkraft type subtracts Tp and DeltaT twice and no cover. For example,
                // 400 − 40 = 360, and with Δt 10 the printed length is 340 mm.
                _hc = _hcol - 2 * Tp;
                attentionStr = new List<string>() { Resources.GeneralResource.RSRodLength, _deltaT > 0 ? String.Format("L = h{0} - 2 x t{1} - 2 x Δt = {2:F0} - {3:F0} - {4:F0} = {5:F0} mm", Subscript("col", "", false), Subscript("p", "", false), _hcol, 2 * Tp, 2 * _deltaT, _hc - 2 * _deltaT) : String.Format("L = h{0} - 2 x t{1} = {2:F0} - {3:F0} = {4:F0} mm", Subscript("col", "", false), Subscript("p", "", false), _hcol, 2 * Tp, _hc) };
                rows.Add(attentionStr);
            }
            else if (results.HSCB.Type == EHSCBType.TragkraftSzugstab)
            {
                attentionStr = new List<string>() {Resources.GeneralResource.RSRodLength, String.Format( "L = {0:F0} mm", results.VProofValues.TatStablaengeS)  };
                rows.Add(attentionStr);
            }
            else if (results.HSCB.Type == EHSCBType.Biegung)
            {
                // The x label gains " - Δt" only for positive DeltaT. The printed value is
                // TatStablaengeSBX as computed elsewhere.
                string fmlab = "x = h" + Subscript("col","",false) + " - c" + Subscript("v","",false) + " - d" + Subscript("col,w","",false) + " - t" + Subscript("p", "", false);
                if (_deltaT > 0)
                    fmlab += " - Δt";
                attentionStr = new List<string>() { Resources.GeneralResource.RSRodLength + " x " + Resources.GeneralResource.RSAtSocket, String.Format("{0} = {1:F0} mm", fmlab, results.VProofValues.TatStablaengeSBX)  };
                rows.Add(attentionStr);

                attentionStr = new List<string>() { Resources.GeneralResource.RSRodLength + " y " + Resources.GeneralResource.RSAnchorageSide, String.Format("y = d{0} + D{1}/2 + l{2} = {3:F0} mm", Subscript("a", "", false), Subscript("br", "", false), Subscript("0","",false), _tatstlg) };
                rows.Add(attentionStr);
            }

            // The legend rows repeat the inputs used in the length formulas; the Δt line below is
            // built always but added only when DeltaT is positive.
            attentionStr = new List<string>() { "", Resources.GeneralResource.RSWith };
            rows.Add(attentionStr);
            attentionStr = new List<string>() { "", String.Format("- {0}  h{1} = {2:F0} mm", Resources.GeneralResource.RSStructT, Subscript("col", "", false), _hcol) };
            rows.Add(attentionStr);
            attentionStr = new List<string>() { "", String.Format("- {0}  c{1} = {2:F0} mm", Resources.GeneralResource.ConcretCover, Subscript("v", "", false), _cv) };
            rows.Add(attentionStr);
            attentionStr = new List<string>() { "", String.Format("- {0}  t{1} = {2:F0} mm", Resources.GeneralResource.RSHSCBPP_T, Subscript("p", "", false), Tp) };
            rows.Add(attentionStr);
            attentionStr = new List<string>() { "", String.Format("- {0} Δt = {1:F0} mm", Resources.GeneralResource.RSConnectLevelDeltaT, Pos2Report.Geometry.DeltaT[Linear.mm]) };
            if (Pos2Report.Geometry.DeltaT[Linear.mm] > 0)
                rows.Add(attentionStr);
            


            if (results.HSCB.Type == EHSCBType.Biegung)
            {
                double _bendD = results.VProofValues.Biegrollendurchmesser;
                attentionStr = new List<string>() { "", String.Format("- {0}  d{1} = {2:F0} mm", Resources.GeneralResource.RSAnchorD, Subscript("a", "", false), _durchmesser) };
                rows.Add(attentionStr);
                attentionStr = new List<string>() { "", String.Format("- {0}  D{1} = {2:F0} mm", Resources.GeneralResource.RSBendingD, Subscript("br","",false), _bendD) };
                rows.Add(attentionStr);
                // The overlap length follows from y = d + D/2 + l0. For example, 800 − 200/2 − 20
                // = 680 mm.
                attentionStr = new List<string>() {"", String.Format("- {0}  l{1} = {2:F0} mm", Resources.GeneralResource.RSOverlapTensionRod, Subscript("0", "", false), ( results.VProofValues.TatStablaengeSBY - _bendD/2d - _durchmesser)) }; 
                rows.Add(attentionStr);
            }

            /// Anchor Length formwork fix

            double te = results.HSCB.MaxEinschraubtief;
            // The minimum and maximum screw-in depths give the two ends of the bolt length range.
            double ti = results.HSCB.MinEinschraubtief;
            double t = results.HSCB.DiscT;
            // The fixing thickness defaults to Tc; the next block replaces it only for
            // ConcreteSteel with WAB.
            double tfix = Tc;
            string tfixText = Resources.GeneralResource.RSFaceplateT;
            // For that case DSTV.M selects the thickness: 16 gives 9, 20 gives 12 with an 'H' in
            // DstvBez and 10 otherwise, and 24 or 25 give 12. Any other M keeps Tc while the label
            // still switches to RSDickeWinkel.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ConcreteSteel && pos2report.HUC.DstvTyp == EDSTVTyp.WAB)
            {
                switch (results.DSTV.M)
                {
                    case 16: tfix = 9; break;
                    case 20: tfix = pos2report.HUC.DstvBez.Contains('H') ? 12 : 10; break;
                    case 24:
                    case 25: tfix = 12; break;
                }
                tfixText = Resources.GeneralResource.RSDickeWinkel;
            }
            // Both lengths add tfix, Tp and the disc thickness to a screw-in depth. For example,
            // te 30, ti 24, tfix 10, Tp 20 and t 4 give 64 and 58 mm.
            double anklmax = te + tfix + Tp + t;
            double anklmin = ti + tfix + Tp + t;
            


            attentionStr = new List<string>() { Resources.GeneralResource.RSBoltLenCalc, String.Format("min. {0} L{1} = L{2} + t{3} + t{4} + t{5} = {6:F1} mm", Resources.GeneralResource.RSBoltLen, Subscript("s,min", "", false), Subscript("sd,min", "", false), Subscript("p","",false), Subscript("fix","",false), Subscript("w","",false), anklmin) };
            rows.Add(attentionStr);
            attentionStr = new List<string>() { "", String.Format("max. {0} L{1} = L{2} + t{3} + t{4} + t{5} = {6:F1} mm", Resources.GeneralResource.RSBoltLen, Subscript("s,max", "", false), Subscript("sd,max", "", false), Subscript("p", "", false), Subscript("fix", "", false), Subscript("w", "", false), anklmax) };
            rows.Add(attentionStr);
            attentionStr = new List<string>() { "", Resources.GeneralResource.RSWith };
            rows.Add(attentionStr);
            attentionStr = new List<string>() { "", String.Format("- min. {0}  L{1} = {2:F1} mm", Resources.GeneralResource.RSScrewInDepthSocket, Subscript("sd,min", "", false), ti) };
            rows.Add(attentionStr);
            attentionStr = new List<string>() { "", String.Format("- max. {0}  L{1} = {2:F1} mm", Resources.GeneralResource.RSScrewInDepthSocket, Subscript("sd,max", "", false), te) };
            rows.Add(attentionStr);
            attentionStr = new List<string>() { "", String.Format("- {0}  t{1} = {2:F0} mm",Resources.GeneralResource.RSHSCBPP_T, Subscript("p", "", false), Tp) };
            rows.Add(attentionStr);
            attentionStr = new List<string>() { "", String.Format("- {0}  t{1} = {2:F0} mm", tfixText, Subscript("fix", "", false), tfix) };
            rows.Add(attentionStr);
            attentionStr = new List<string>() { "", String.Format("- {0}  t{1} = {2:F1} mm", Resources.GeneralResource.RSDiscT, Subscript("w", "", false), t) };
            rows.Add(attentionStr);

            // Two-column layout for the formwork and length rows gathered since the overview table
            // was cleared.
            colWidth = new List<int>() { 300, 400};
            WriteTableBlock(2, "", null, rows, "", "", "", "", false, colWidth, null, "Center", "Left");
            rows.Clear();

            // Anchor installation torque
            int ta = 35;
            // Torque by thread label: M12 35, M14 60, M16 90, M20 180, M27 420. Any other label
            // keeps the initial 35.
            switch (sCPScrew)
            {
                case "M12": ta = 35; break;
                case "M14": ta = 60; break;
                case "M16": ta = 90; break;
                case "M20": ta = 180; break;
                case "M27": ta = 420; break;
            }
            // The torque hint resource is a format string that takes the torque and a subscript
            // fragment.
            WriteFLine(Resources.GeneralResource.RSInstTorque, "Black", true, "", "14", false);
            WriteFLine( String.Format( Resources.GeneralResource.RSInstTorqueHint, ta, Subscript("A,Handfest","",false)) );
            WriteFLine( Resources.GeneralResource.RSInstTorqueHint2);

            /*************************************************************************************************/
            /****** Plate hole layout ********************************************************************/
            /*************************************************************************************************/
            double _offx = (Bp - _bc) / 2d;
            // Both offsets centre the pattern. In the formulas below they cancel against Bp/2 and
            // Hp/2, so x reduces to Z − c1 − _bc/2 and the top-row y to EO − Hc/2.
            double _offy = (Hp - Hc) / 2d;
            // Coordinates are relative to the centre of the plate pattern. Sockets and anchors are
            // listed and drawn separately.
            List<System.Windows.Point> socketpts = new List<System.Windows.Point>();
            List<System.Windows.Point> anchorpts = new List<System.Windows.Point>();

            // Any ConcreteSteel application, whatever its DstvTyp, takes its points from the DSTV
            // result; other applications build them from the HSCB tension and compression lists.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ConcreteSteel )
            {
                int n = results.DSTV.hscbPts.Count;
                int mdst = results.DSTV.col;
                for (int i = 0; i < n; i++)
                {
                    // X is shifted by half of _bc and Y is mirrored about Hc/2. For example, (200,
                    // 50) with _bc 300 and Hc 250 becomes (50, 75).
                    socketpts.Add(new Point(results.DSTV.hscbPts[i].X - _bc / 2d, -results.DSTV.hscbPts[i].Y + Hc / 2d));
                }
                // With more than two DSTV columns, four anchors are placed: x midway between the
                // first two points and between points mdst−2 and mdst−1, and y from the first and
                // last points. This relies on the first mdst points forming one row.
                if (mdst > 2)
                {
                    double x1 = (results.DSTV.hscbPts[0].X + results.DSTV.hscbPts[1].X) / 2d - _bc / 2d;
                    double y1 = -results.DSTV.hscbPts[0].Y + Hc / 2d;
                    double x2 = (results.DSTV.hscbPts[mdst - 2].X + results.DSTV.hscbPts[mdst - 1].X) / 2d - _bc / 2d;
                    double y2 = -results.DSTV.hscbPts[n - 1].Y + Hc / 2d;
                    anchorpts.Add(new Point(x1, y1));
                    anchorpts.Add(new Point(x2, y1));
                    anchorpts.Add(new Point(x1, y2));
                    anchorpts.Add(new Point(x2, y2));
                }
                else
                {
                    // With two or fewer columns, two anchors sit at x = 0. Their Y is pt.Y − Hc/2,
                    // the opposite sign from the socket rows above.
                    anchorpts.Add(new Point(0, results.DSTV.hscbPts[0].Y - Hc / 2d));
                    anchorpts.Add(new Point(0, results.DSTV.hscbPts[n - 1].Y - Hc / 2d));
                }
            }
            else
            {
                // n is the number of top-row positions; with two rows it becomes the rounded-up
                // half of AnzahlZuggurt.
                int n = results.HSCB.AnzahlZuggurt;
                int _ndr = results.VProofValues.AnzahlReihen;
                // DivRem plus the remainder rounds up. For example, 5 gives 2 remainder 1, so n =
                // 3.
                if (_ndr== 2)
                {
                    n = Math.DivRem(n, 2, out int rem);
                    n += rem;
                }
                int j = 0;
                // The list is pre-filled with default points for every tension and compression
                // socket so that the indexed writes below can fill slots out of order. Slots never
                // written stay at (0, 0) and still appear in the table.
                for (int i = results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt; i > 0; i--) 
                    socketpts.Add( new Point());

                for (int i = 0; i < n; i++)
                {                    
                    // For example, _bc 300, c1 50 and a tension point at 80 give x = 80 − 50 − 150
                    // = −120.
                    double x = _offx + results.HSCB.ZuggurtPts[i] - c1 - Bp / 2d;
                    double y = _offy + EO - Hp / 2d;

                    socketpts[i] = new Point(x, y);
                    // A second tension row goes into slot n + i, lowered by Fusshoehe, only while
                    // that slot lies within AnzahlZuggurt. With 5 bars and n = 3, i = 0 and 1 fill
                    // slots 3 and 4, and i = 2 adds none.
                    if (_ndr == 2 && n + i < results.HSCB.AnzahlZuggurt)
                    {
                        y += (results.HSCB.Fusshoehe);
                        socketpts[n + i] = new Point(x, y); 
                    }

                    // Only non-zero DruckgurtPts entries get a bottom-row socket. They are packed
                    // after the tension slots through the separate counter j.
                    if (results.HSCB.DruckgurtPts[i] != 0)
                    {
                        y = _offy + Hc - EU - Hp / 2d;
                        socketpts[results.HSCB.AnzahlZuggurt + j] = new Point(x, y);
                        j++;
                    }
                }
                // More than two positions per row give four anchors, with x1 midway between the
                // first two tension points and x2 its mirror image.
                if (n > 2)
                {
                    // For example, points 80 and 180 with c1 50 and _bc 300 give x1 = 130 − 50 −
                    // 150 = −70 and x2 = 70.
                    double x1 = _offx + results.HSCB.ZuggurtPts[0] - c1  +  ( results.HSCB.ZuggurtPts[1] - results.HSCB.ZuggurtPts[0]) / 2d - Bp / 2d;
                    double y1 = _offy + EO - Hp / 2d;
                    double x2 = -x1;
                    double y2 = _offy + Hc - EU - Hp / 2d;
                    anchorpts.Add( new Point( x1, y1));
                    anchorpts.Add(new Point(x2, y1));
                    anchorpts.Add(new Point(x1, y2));
                    anchorpts.Add(new Point( x2, y2));
                }
                else {
                    double x1 = 0;
                    // With exactly two positions the anchors sit on the top and bottom socket
                    // rows. With fewer, they move inward by half of Fusshoehe.
                    double y1 = (n == 2) ? _offy + EO - Hp / 2d : _offy + EO + (results.HSCB.Fusshoehe)/2d - Hp / 2d;
                    anchorpts.Add(new Point(x1, y1));
                    y1 = (n == 2) ? _offy + Hc - EU - Hp / 2d : _offy + Hc - EU - (results.HSCB.Fusshoehe)/2d - Hp / 2d;
                    anchorpts.Add(new Point(x1, y1));
                }
            }            
            // The same ConcreteSteel-and-WAB test as before; its negation is passed as the last
            // pattern argument.
            bool _dstv = pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.ConcreteSteel && pos2report.HUC.DstvTyp == EDSTVTyp.WAB;
            XElement img2 = ExportPlateHolePattern(socketpts, anchorpts, results.HSCB.Lochdurchmesser, _bc, Hc, Bp, Hp, EO, EU, true, !_dstv );
            string imgHeight2 = img2.Attribute("Height")?.Value;

            // _netab is set to true, so the wrapping paragraph and figure are always written here
            // and closed after the table.
            bool _netab = true;
            if (_netab)
            {
                sb.Append("<Paragraph KeepTogether=\"True\">");
                sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
            }
            // An outer borderless two-column table puts the coordinate table on the left (380) and
            // the pattern image on the right (320).
            sb.Append("<Table CellSpacing=\"0\">");
            sb.Append("<Table.Columns>");
            sb.Append("<TableColumn Width=\"380\"/>");
            sb.Append("<TableColumn Width=\"320\"/>");
            sb.Append("</Table.Columns>");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            // The inner bordered table has three columns. Its first row spans all three columns
            // with the RSHoleCoord title, and the second row is the header for the first point
            // list.
            sb.Append("<Table CellSpacing=\"0\" BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<Table.Columns>");
            sb.Append("<TableColumn Width=\"200\"/>");
            sb.Append("<TableColumn Width=\"89\"/>");
            sb.Append("<TableColumn Width=\"89\"/>");
            sb.Append("</Table.Columns>");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell ColumnSpan=\"3\" BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append(Resources.GeneralResource.RSHoleCoord);
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append(Resources.GeneralResource.RSNailHole);
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append("x [mm]");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append("y [mm]");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");

            // anchorpts are listed under the RSNailHole header, each with an empty first cell.
            // Coordinates are printed with "{0}", so values like −70 or 33.333333333333336 appear
            // unrounded.
            for (int i = 0; i < anchorpts.Count; i++)
            {
                sb.Append("<TableRow>");
                sb.Append("<TableCell>");
                sb.Append("</TableCell>");
                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                sb.Append("<Paragraph TextAlignment=\"Center\">");
                sb.Append(String.Format("{0}", anchorpts[i].X));
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                sb.Append("<Paragraph TextAlignment=\"Center\">");
                sb.Append(String.Format("{0}", anchorpts[i].Y));
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
                sb.Append("</TableRow>");
            }
            // The second header row, titled RSAnchor, introduces the socketpts list.
            sb.Append("<TableRow>");
            sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append(Resources.GeneralResource.RSAnchor);
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append("x [mm]");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append("y [mm]");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
            // Socket rows are numbered from 1 in list order, with tension slots first, then the
            // second tension row and compression slots. Pre-filled slots that were never set
            // appear as 0, 0.
            for (int i = 0; i < socketpts.Count; i++)
            {
                sb.Append("<TableRow>");
                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                sb.Append("<Paragraph TextAlignment=\"Center\">");
                sb.Append(String.Format("{0}", i + 1));
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                sb.Append("<Paragraph TextAlignment=\"Center\">");
                sb.Append(String.Format("{0}", socketpts[i].X));
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                sb.Append("<Paragraph TextAlignment=\"Center\">");
                sb.Append(String.Format("{0}", socketpts[i].Y));
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
                sb.Append("</TableRow>");
            }
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");
            sb.Append("</TableCell>");
            sb.Append("<TableCell>");
            sb.Append("<Paragraph>");
            // The image figure has a fixed size of 300 by 300, independent of the Height attribute
            // of the exported pattern element.
            sb.Append(String.Format("<Figure HorizontalAnchor=\"ColumnLeft\" Height=\"{0}\" Width=\"{1}\">", 300, 300));
            sb.Append("<Paragraph>");
            sb.Append(img2);
            sb.Append("</Paragraph>");
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");
            // Closes the paragraph and figure opened under the same _netab flag; both checks must
            // stay in step so the tags balance.
            if (_netab)
            {
                sb.Append("</Figure>");
                sb.Append("</Paragraph>");
            }
        }
    }
}
