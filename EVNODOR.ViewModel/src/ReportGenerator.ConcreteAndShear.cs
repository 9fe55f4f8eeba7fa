/*
 * Writes two proof sections of a calculation report as WPF flow-document markup appended to sb: a
 * concrete compression check under the bearing and a shear resistance check. Both methods mostly
 * format values already held in pos2report (design loads, geometry and the VCCF, VSRC, VCALPAR and
 * VSC results). A few displayed terms, such as the shear utilization ratio and the stirrup areas,
 * are computed in place. Each table row is a list of four strings (symbol, formula, substituted
 * numbers, result) collected in rowsTable and handed to WriteTableBlock, after which the list is
 * cleared for the next table. ApplicationTyp decides which sections and rows appear, and any
 * utilization above 1 is wrapped in a red Span.
 */
using HDFrame.Common;
using HDFrame.Measurement;
using HDFrame.SoftReg;
using EVNODOR.Contracts;
using EVNODOR.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Printing;
using System.Windows.Documents;

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Writes the compression proof only when ApplicationTyp is Frei or UseElastomerlager is
        /// set; in every other case the method appends nothing to sb.
        /// </summary>
        public void AddProofOfConcreteCompression(IResults results)
        {
            // Rows of the table; each inner list holds four cells matching the four column widths
            // below.
            List<List<string>> rowsTable = new List<List<string>>();

            // Column widths for symbol, formula, substitution and result; they add up to 65 + 310
            // + 260 + 115 = 750.
            List<int> colwithRow1 = new List<int>() { 65, 310, 260, 115 };

            List<string> RowColLine1;

            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Frei || pos2report.ConstructiveSpec.UseElastomerlager)
            {
                // The Paragraph and Figure opened here are closed at the end of this block, so
                // title, table and hint sit inside one Paragraph; KeepTogether asks the WPF layout
                // not to split that paragraph across pages.
                sb.Append("<Paragraph KeepTogether=\"True\">");
                sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

                WriteFLine(EVNODOR.ViewModel.Resources.GeneralResource.RSProofTitle47, "Black", true, "", "14", false);

                double evaValue = 0;

                string resultstring = "";

                // Frei takes the load from Fed; an elastomer bearing with any other ApplicationTyp
                // takes it from Ved, and resultstring labels the ratio row to match.
                if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Frei)
                {
                    evaValue = pos2report.DesignLoad.Fed[Pointload.kN];

                    resultstring = $"F{Subscript("Ed")} / F{Subscript("Rd,u")}";
                }
                else
                {
                    evaValue = pos2report.DesignLoad.Ved[Pointload.kN];

                    resultstring = $"V{Subscript("Ed")} / F{Subscript("Rd,u")}";
                }

                // The formula caps the capacity at 3.0 times A_c0 * f_cd; the result cell divides
                // the stored FRdLP by 1000 for kN, e.g. 250000 prints "250.0 kN".
                List<string> RowCol1 = new List<string>();
                RowCol1.Add($"F{Subscript("Rd,u")}");
                RowCol1.Add($"= A{Subscript("c0")} * f{Subscript("cd")} * (A{Subscript("c1")} / A{Subscript("c0")}){Superscript("0.5")} ≤ A{Subscript("c0")} * f{Subscript("cd")} * 3.0");
                RowCol1.Add("");
                RowCol1.Add($"= {(pos2report.Results.VCCF.FRdLP / 1000.0).ToString("0.0", invC)} kN");

                RowColLine1 = RowCol1;
                rowsTable.Add(RowColLine1);

                // fcd divided by 10 converts N/mm² to kN/cm², e.g. 14.17 prints "1.42 kN/cm²".
                RowColLine1 = new List<string>()
                {
                    $"f{Subscript("cd")}",
                    "",
                    "",
                    $"= {(pos2report.Results.VCALPAR.fcd / 10).ToString("0.00", invC)} kN/cm²"
                };
                rowsTable.Add(RowColLine1);

                // Areas are divided by 100 to go from mm² to cm², e.g. 40000 prints "400.0 cm²";
                // the A_c1 row below uses the same conversion.
                RowColLine1 = new List<string>()
                {
                    $"A{Subscript("c0")}",
                    $"= a{Subscript("L")} * b{Subscript("L")}",
                    "",
                    $"= {(pos2report.Results.VCCF.Ac0LP / 100.0).ToString("0.0", invC)} cm²"
                };
                rowsTable.Add(RowColLine1);

                RowColLine1 = new List<string>()
                {
                    $"A{Subscript("c1")}",
                    $"= a{Subscript("L2")} * b{Subscript("L2")}",
                    "",
                    $"= {(pos2report.Results.VCCF.Ac1LP / 100.0).ToString("0.0", invC)} cm²"
                };
                rowsTable.Add(RowColLine1);

                // The substitution shows the load and F_Rd,u in kN, but the result cell uses the
                // stored Beta instead of dividing them. The "P" format multiplies by 100, so 0.853
                // prints "85.30 %"; values above 1 turn red, exactly 1 does not.
                RowColLine1 = new List<string>()
                {
                    resultstring,
                    "",
                    $"= {(evaValue).ToString("0.0", invC)} / {(pos2report.Results.VCCF.FRdLP / 1000.0).ToString("0.0", invC)}",
                    pos2report.Results.VCCF.Beta > 1 ? $"= <Span Foreground=\"Red\">{pos2report.Results.VCCF.Beta.ToString("P", invC)}</Span>" : $"= {pos2report.Results.VCCF.Beta.ToString("P", invC)}"
                };
                rowsTable.Add(RowColLine1);

                // Four columns with the widths above and alignments Center, Left, Left, Center for
                // the four cells of each row.
                WriteTableBlock(4, "", null, rowsTable, "", "", "", "", false, colwithRow1, null, "Center", "Left", "Left", "Center");

                rowsTable.Clear();

                WriteFLine(EVNODOR.ViewModel.Resources.GeneralResource.RSBearingPlateHint);

                // Figure must be closed before Paragraph to match the nesting opened at the start
                // of the block.
                sb.Append("</Figure>");
                sb.Append("</Paragraph>");
            }
        }

        /// <summary>
        /// Shear proof with two layouts. Frei writes one strut capacity table. Balken and Stütze
        /// write the check without shear reinforcement, and when that utilization exceeds 1 they
        /// add tables for stirrups and maximum capacity. Other ApplicationTyp values write nothing.
        /// </summary>
        public void AddProofOfShearResistanceCorbel(IResults results)
        {
            // Partial factor for concrete, used only in displayed text and in the C_Rd,c row (0.15
            // / 1.5 = 0.10); the stored results are not derived from it here.
            double gammaC = 1.5;

            List<List<string>> rowsTable = new List<List<string>>();

            // Widths add up to 75 + 300 + 260 + 115 = 750, the same total as the compression
            // table.
            List<int> colwithRow1 = new List<int>() { 75, 300, 260, 115 };

            List<string> RowColLine1;

            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Frei)
            {
                WriteFLine(EVNODOR.ViewModel.Resources.GeneralResource.RSProofTitle43, "Black", true, "", "14", false);

                // For Frei the shear force V_Ed is shown as equal to the vertical design load
                // F_Ed.
                RowColLine1 = new List<string>()
                {
                    $"V{Subscript("Ed")}",
                    $"= F{Subscript("Ed")}",
                    "",
                    $"= {pos2report.DesignLoad.Fed[Pointload.kN].ToString("0.0", invC)} kN"
                };

                rowsTable.Add(RowColLine1);

                // The substitution uses b_c and z in mm and fck divided by 10, while the result
                // cell shows the stored VRdmax divided by 1000 for kN rather than the product of
                // the shown numbers.
                List<string> RowCol1 = new List<string>();
                RowCol1.Add($"V{Subscript("Rd,c,rcc")}");
                RowCol1.Add($"= 0.5 * v * b{Subscript("c")} * z * f{Subscript("ck")} / {SymbolCodes.gamma}{Subscript("c")}");
                RowCol1.Add($"= 0.5 * {pos2report.Results.VSRC.v.ToString("0.00", invC)} * {pos2report.Geometry.Bc[Linear.mm].ToString("F0", invC)} * {pos2report.Results.VSRC.z.ToString("F0", invC)} * {(pos2report.Results.VCALPAR.fck / 10.0).ToString("0.0", invC)} / {gammaC.ToString("0.0", invC)}");
                RowCol1.Add($"= {(pos2report.Results.VSRC.VRdmax / 1000.0).ToString("0.0", invC)} kN");
                rowsTable.Add(RowCol1);

                RowColLine1 = new List<string>()
                {
                    $"v",
                    $"= max [0.7 - f{Subscript("ck")} / 200; 0.5]",
                    $"= max [0.7 - {pos2report.Results.VCALPAR.fck.ToString("0.0", invC)} / 200; 0.5]",
                    $"= {pos2report.Results.VSRC.v.ToString("0.00", invC)}"

                };
                rowsTable.Add(RowColLine1);

                // z is read from VSRC, so "0.9 * d" is text only; d = 260 prints "= 0.9 * 260.0"
                // beside whatever z holds.
                RowColLine1 = new List<string>()
                {
                    "z",
                    "= 0.9 * d",
                    $"= 0.9 * {pos2report.Results.VCALPAR.d.ToString("0.0", invC)}",
                    $"= {pos2report.Results.VSRC.z.ToString("0.0", invC)} mm"
                };
                rowsTable.Add(RowColLine1);

                // d is computed here as Hc minus d1 in mm, e.g. 300 - 40 = 260, instead of being
                // read from VCALPAR.d like the z row above.
                RowColLine1 = new List<string>()
                {
                    "d",
                    $"= h{Subscript("c")} - d{Subscript("1")}",
                    $"= {pos2report.Geometry.Hc[Linear.mm].ToString("F0", invC)} - {pos2report.Results.VCALPAR.d1.ToString("F0", invC)}",
                    $"= {(pos2report.Geometry.Hc[Linear.mm] - pos2report.Results.VCALPAR.d1).ToString("F0", invC)} mm"
                };
                rowsTable.Add(RowColLine1);

                RowColLine1 = new List<string>()
                {
                    $"d{Subscript("1")}",
                    "",
                    "",
                    $"= {(pos2report.Results.VCALPAR.d1).ToString("0.0", invC)} mm"
                };
                rowsTable.Add(RowColLine1);

                // The ratio row shows Fed over VRdmax in kN, with the stored VSRC.Beta in the
                // result cell, red above 1.
                RowColLine1 = new List<string>()
                {
                    $"V{Subscript("Ed")} / V{Subscript("Rd,c,rcc")}",
                    "",
                    $"= {(pos2report.DesignLoad.Fed[Pointload.kN]).ToString("0.0", invC)} / {(pos2report.Results.VSRC.VRdmax / 1000.0).ToString("0.0", invC)}",
                    pos2report.Results.VSRC.Beta > 1 ? $"= <Span Foreground=\"Red\">{pos2report.Results.VSRC.Beta.ToString("P", invC)}</Span>" : $"= {pos2report.Results.VSRC.Beta.ToString("P", invC)}"
                };

                rowsTable.Add(RowColLine1);

                WriteTableBlock(4, "", null, rowsTable, "", "", "", "", false, colwithRow1, null, "Center", "Left", "Left", "Center");

                rowsTable.Clear();
            }
            else if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Balken || pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Stütze)
            {
                // For Balken and Stütze the check uses the shear force reduced by the line load
                // acting over the distance d.
                WriteFLine(EVNODOR.ViewModel.Resources.GeneralResource.RSProofTitle63, "Black", true, "", "14", false);

                // The utilization is computed here, e.g. VEdred 80000 / VRdc 100000 = 0.8. If VRdc
                // is zero, double division gives infinity, which shows red and writes the
                // reinforcement part. If VEdred is also zero the result is NaN, which compares
                // false, so that part is skipped.
                double UVerwertung = pos2report.Results.VSRC.VEdred / pos2report.Results.VSRC.VRdc;

                WriteFLine(EVNODOR.ViewModel.Resources.GeneralResource.RSProofTitle63_1);

                WriteFLine(EVNODOR.ViewModel.Resources.GeneralResource.RSProofHint63);

                // d is divided by 1000 to turn mm into m so it matches Pd in kN/m, e.g. 450 prints
                // "0.450"; the result divides the stored VEdred by 1000 for kN.
                RowColLine1 = new List<string>()
                {
                    $"V{Subscript("Ed,red")}",
                    $"= V{Subscript("Ed")} - p{Subscript("Ed")} * d",
                    $"= {pos2report.DesignLoad.Ved[Pointload.kN].ToString("0.0", invC)} - {pos2report.DesignLoad.Pd[Lineload.kN_m].ToString("0.0", invC)} * {(pos2report.Results.VCALPAR.d / 1000).ToString("0.000", invC)}",
                    $"= {(pos2report.Results.VSRC.VEdred / 1000.0).ToString("0.0", invC)} kN"
                };

                rowsTable.Add(RowColLine1);

                // The result is the stored VRdc; the lower bound V_Rd,c,min named in the formula
                // gets its own row further down.
                List<string> RowCol1 = new List<string>();
                RowCol1.Add($"V{Subscript("Rd,c")}");
                RowCol1.Add($"= [C{Subscript("Rd,c")} * {SymbolCodes.kappa} * (100 * {SymbolCodes.rho}{Subscript("l")} * f{Subscript("ck")}){Superscript("l/3")} + 0.12 * {SymbolCodes.sigma}{Subscript("cp")}] * b{Subscript("w")} * d ≥ V{Subscript("Rd,c,min")}");
                RowCol1.Add("");
                RowCol1.Add($"= {(pos2report.Results.VSRC.VRdc / 1000.0).ToString("0.0", invC)} kN");
                rowsTable.Add(RowCol1);

                // C_Rd,c is computed in place from gammaC, so 0.15 / 1.5 prints "0.10".
                RowColLine1 = new List<string>()
                {
                    $"C{Subscript("Rd,c")}",
                    $"= 0.15 / {SymbolCodes.gamma}{Subscript("C")}",
                    $"= 0.15 / {gammaC.ToString("0.00", invC)} ",
                    $"= {(0.15 / gammaC).ToString("0.00", invC)}"
                };

                rowsTable.Add(RowColLine1);

                // The "#" format rounds d to a whole number and prints nothing for zero; the κ
                // value comes from VSRC.Kappa.
                RowColLine1 = new List<string>()
                {
                    $"{SymbolCodes.kappa}",
                    $"= 1 + (200 / d ){Superscript("0.5")} ≤ 2.0",
                    $"= 1 + (200 / {pos2report.Results.VCALPAR.d.ToString("#", invC)}){Superscript("0.5")} ≤ 2.0",
                    $"= {(pos2report.Results.VSRC.Kappa).ToString("0.00", invC)}"

                };
                rowsTable.Add(RowColLine1);

                // Area of the anchors from results, not pos2report: count nHSCvorh times the
                // circle area of the thread diameter, e.g. 4 * π * 16² / 4 = 804.2. It only feeds
                // the displayed ρ_l substitution.
                double Abp = results.VHSCCS.nHSCvorh * Math.PI * pos2report.EVNODORAnchor.Thread * pos2report.EVNODORAnchor.Thread / 4.0;

                // The ρ_l result is the stored RhoL; the shown quotient uses Bc and Hc in mm.
                RowColLine1 = new List<string>()
                {
                    $"{SymbolCodes.rho}{Subscript("l")}",
                    $"= A{Subscript("s,sc")} / (b * h) ≤ 0.02",
                    $"= {(Abp).ToString("0.0")} / ({pos2report.Geometry.Bc[Linear.mm].ToString("#")} * {pos2report.Geometry.Hc[Linear.mm].ToString("#")}) ≤ 0.02",
                    $"= {(pos2report.Results.VSRC.RhoL).ToString("0.000", invC)}"

                };
                rowsTable.Add(RowColLine1);

                // N_Ed is shown in N and the limit uses fcd as stored; the result cell is the
                // stored SigmaCp.
                RowColLine1 = new List<string>()
                {
                    $"{SymbolCodes.sigma}{Subscript("cp")}",
                    $"= N{Subscript("Ed")} / (b * h) ≤ 0.2 * f{Subscript("cd")}",
                    $"= {(pos2report.DesignLoad.Ned[Pointload.N]).ToString("0.0")} / ({pos2report.Geometry.Bc[Linear.mm].ToString("#")} * {pos2report.Geometry.Hc[Linear.mm].ToString("#")}) ≤ 0.2 *{pos2report.Results.VCALPAR.fcd.ToString("0.0", invC)}",
                    $"= {(pos2report.Results.VSRC.SigmaCp).ToString("0.00", invC)}"

                };
                rowsTable.Add(RowColLine1);

                // The result is VRdcmin divided by 1000 for kN; v_min and σ_cp are substituted
                // from the stored Vmin and SigmaCp.
                RowColLine1 = new List<string>()
                {
                    $"V{Subscript("Rd,c,min")}",
                    $"= (v{Subscript("min")} + 0.12 * {SymbolCodes.sigma}{Subscript("cp")}) * b{Subscript("w")} * d",
                    $"= ({pos2report.Results.VSRC.Vmin.ToString("0.0", invC)} + 0.12 * {pos2report.Results.VSRC.SigmaCp.ToString("0.00", invC)}) * {pos2report.Geometry.Bc[Linear.mm].ToString("#", invC)} * {pos2report.Results.VCALPAR.d.ToString("#", invC)}",
                    $"= {(pos2report.Results.VSRC.VRdcmin / 1000.0).ToString("0.0", invC)} kN"

                };
                rowsTable.Add(RowColLine1);

                // Factor is display text only, picked by d: d up to 600 shows 0.0525 and d above
                // 800 shows 0.0375, e.g. d = 450 gives 0.0525.
                string Factor = $"0.0525";
                if (pos2report.Results.VCALPAR.d > 800)
                    Factor = $"0.0375";
                else if (pos2report.Results.VCALPAR.d > 600)
                    Factor = $"x";

                // The substitution cell stays empty and the result is the stored Vmin.
                RowColLine1 = new List<string>()
                {
                    $"v{Subscript("min")}",
                    $"= ({Factor} / {SymbolCodes.gamma}{Subscript("C")}) * {SymbolCodes.kappa}{Superscript("3/2")} * f{Subscript("ck")}{Superscript("1/2")}",
                    $"",
                    $"= {pos2report.Results.VSRC.Vmin.ToString("0.0", invC)}"

                };
                rowsTable.Add(RowColLine1);

                // The ratio row shows VEdred and VRdc in kN, and the result cell holds UVerwertung
                // computed above, red above 1.
                RowColLine1 = new List<string>()
                {
                    $"V{Subscript("Ed,red")}/V{Subscript("Rd,c")}",
                    "",
                    $"= {(pos2report.Results.VSRC.VEdred / 1000.0).ToString("0.0", invC)} / {(pos2report.Results.VSRC.VRdc / 1000.0).ToString("0.0", invC)}",
                    UVerwertung > 1 ? $"= <Span Foreground=\"Red\">{UVerwertung.ToString("P", invC)}</Span>" : $"= {UVerwertung.ToString("P", invC)}"
                };
                rowsTable.Add(RowColLine1);

                WriteTableBlock(4, "", null, rowsTable, "", "", "", "", false, colwithRow1, null, "Center", "Left", "Left", "Center");

                rowsTable.Clear();

                // The hint uses the same "greater than 1" test as the colouring, so a utilization
                // of exactly 1 counts as met.
                string rowCol1 = UVerwertung > 1 ? EVNODOR.ViewModel.Resources.GeneralResource.RSProofHint63_2 : EVNODOR.ViewModel.Resources.GeneralResource.RSProofHint63_1;

                WriteFLine(rowCol1, "Center");

                // The stirrup, strut and maximum capacity tables are written only when the check
                // without shear reinforcement fails; otherwise the method ends after the hint.
                if (UVerwertung > 1)
                {
                    WriteFLine(string.Format(EVNODOR.ViewModel.Resources.GeneralResource.RSProofTitle63_2, Subscript("sw"), Subscript("Rd,max")));
                    WriteFLine(EVNODOR.ViewModel.Resources.GeneralResource.RSProofHint623);
                    // 1 / tan(π/2) stands for cot 90° and prints "0.0" because the double result
                    // is about 6e-17, and sin(π/2) prints "1.0". The result multiplies asw by 10,
                    // turning mm²/mm into cm²/m, e.g. 0.5 becomes 5.0.
                    RowCol1 = new List<string>()
                    {
                        $"a{Subscript("sw")}",
                        $"= V{Subscript("Ed")} / (f{Subscript("ywd")} * z * (cot{SymbolCodes.theta} + cot{SymbolCodes.aplha}) * sin{SymbolCodes.aplha})",
                        $"= {pos2report.DesignLoad.Ved[Pointload.N].ToString("0.0", invC)} / ({pos2report.Results.VCALPAR.fyd.ToString("0.0", invC)}) * {pos2report.Results.VSRC.z.ToString("0.0", invC)} * ({pos2report.Results.VSRC.CotTheta.ToString("0.0", invC)} + {(1/ Math.Tan(Math.PI/2)).ToString("0.0", invC)}) * {(Math.Sin(Math.PI / 2)).ToString("0.0", invC)})",
                        $"= {(pos2report.Results.VSRC.asw * 10).ToString("0.0", invC)} cm²/m"
                    };
                    rowsTable.Add(RowCol1);

                    // The ?? operator gives an empty symbol cell if SymbolCodes.aplha is null; the
                    // angle is fixed at 90°.
                    rowsTable.Add(new List<string>() { SymbolCodes.aplha ?? "", "", "", "= 90°" });

                    // Both bounds of z involve the top cover CvEVNODOR_o; the result is the stored
                    // z rounded to whole mm.
                    RowColLine1 = new List<string>()
                    {
                        $"z",
                        $"= min [max [d - c{Subscript("v,EVNODOR,top")} - 30, d - 2 * c{Subscript("v,EVNODOR,top")}]; 0.9 * d]",
                        $"= min [max [{pos2report.Results.VCALPAR.d.ToString("0.0", invC)} - {pos2report.Results.VCALPAR.CvEVNODOR_o.ToString("0.0", invC)} - 30, {pos2report.Results.VCALPAR.d.ToString("0.0", invC)} - 2 * {pos2report.Results.VCALPAR.CvEVNODOR_o.ToString("0.0", invC)}]; 0.9 * {pos2report.Results.VCALPAR.d.ToString("0.0", invC)}]",
                        $"= {pos2report.Results.VSRC.z.ToString("F0", invC)} mm"
                    };

                    rowsTable.Add(RowColLine1);

                    // The third cell holds the allowed range of cotθ instead of a substitution;
                    // the value is the stored CotTheta.
                    RowColLine1 = new List<string>()
                    {
                        $"cot{SymbolCodes.theta}",
                        $"= (1.2 + 1.4 * {SymbolCodes.sigma}{Subscript("cp")} / f{Subscript("cd")}) / (1 - V{Subscript("Rd,cc")} / V{Subscript("Ed")}) ",
                        $"(1.0 ≤ cot{SymbolCodes.theta} ≤ 3.0)",
                        $"= {pos2report.Results.VSRC.CotTheta.ToString("0.00", invC)}"

                    };
                    rowsTable.Add(RowColLine1);

                    // The factor c is substituted as 0.5; the result is the stored VRdcc divided
                    // by 1000 for kN.
                    RowCol1 = new List<string>()
                    {
                        $"V{Subscript("Rd,cc")}",
                        $"= c * 0.48 * f{Subscript("ck")}{Superscript("1/3")} * (1 - 1.2 * {SymbolCodes.sigma}{Subscript("cp")} / f{Subscript("cd")}) * b{Subscript("w")} * z",
                        $"= 0.5 * 0.48 * {pos2report.Results.VCALPAR.fck.ToString("0.0", invC)}{Superscript("l/3")} * (1 - 1.2 * {pos2report.Results.VSRC.SigmaCp.ToString("0.00", invC)} / {pos2report.Results.VCALPAR.fcd.ToString("0.0", invC)}) * {pos2report.Geometry.Bc[Linear.mm].ToString("#", invC)} * {pos2report.Results.VSRC.z.ToString("0.0", invC)}",
                        $"= {(pos2report.Results.VSRC.VRdcc / 1000.0).ToString("0.0", invC)} kN"
                    };
                    rowsTable.Add(RowCol1);

                    // α_cw is shown as 1.0 and cot α as cot 90°, printed "0.00"; the result is
                    // VRdmaxEC in kN.
                    RowCol1 = new List<string>()
                    {
                        $"V{Subscript("Rd,max,1")}",
                        $"= {SymbolCodes.aplha}{Subscript("cw")} * {SymbolCodes.nu}{Subscript("1")} * f{Subscript("cd")} * b{Subscript("w")} * z * (cot{SymbolCodes.theta} + cot{SymbolCodes.aplha}) / (1 + cot{Superscript("2")}{SymbolCodes.theta})",
                        $"= 1.0 * {pos2report.Results.VSRC.nue1.ToString("0.00", invC)} * {pos2report.Results.VCALPAR.fcd.ToString("0.0", invC)} * {pos2report.Geometry.Bc[Linear.mm].ToString("#", invC)} * {pos2report.Results.VSRC.z.ToString("0.0", invC)} * ({pos2report.Results.VSRC.CotTheta.ToString("0.00", invC)} + {(1 / Math.Tan(Math.PI / 2)).ToString("0.00", invC)}) / (1 + {pos2report.Results.VSRC.CotTheta.ToString("0.00", invC)}{Superscript("2")})",
                        $"= {(pos2report.Results.VSRC.VRdmaxEC / 1000.0).ToString("0.0", invC)} kN"
                    };
                    rowsTable.Add(RowCol1);

                    // This ends the first stirrup table; the heading below starts a separate table
                    // for the second capacity limit.
                    WriteTableBlock(4, "", null, rowsTable, "", "", "", "", false, colwithRow1, null, "Center", "Left", "Left", "Center");

                    rowsTable.Clear();
                    WriteFLine(EVNODOR.ViewModel.Resources.GeneralResource.RSProofTitle63_3);

                    // This table uses cm and kN/cm²: Bc in cm, z as 0.9 * d / 10 (d = 450 gives
                    // 40.5 cm) and fck / 10; the result is VrdmaxDIBt in kN.
                    RowCol1 = new List<string>()
                    {
                        $"V{Subscript("Rd,c,rcc")}",
                        $"= 0.5 * v * b * z * f{Subscript("ck")} / {SymbolCodes.gamma}{Subscript("c")}",
                        $"= 0.5 * {pos2report.Results.VSRC.v.ToString("0.00", invC)} * {pos2report.Geometry.Bc[Linear.cm].ToString("0.0", invC)} * {(pos2report.Results.VCALPAR.d * 0.9 / 10).ToString("0.0", invC)} * {(pos2report.Results.VCALPAR.fck / 10.0).ToString("0.0", invC)} / {gammaC.ToString("0.0", invC)}",
                        $"= {(pos2report.Results.VSRC.VrdmaxDIBt / 1000.0).ToString("0.0", invC)} kN"
                    };
                    rowsTable.Add(RowCol1);

                    rowsTable.Add(new List<string>()
                    {
                        $"v",
                        $"= 0.7 - f{Subscript("ck")} / 200 ≥ 0.5",
                        $"= 0.7 - {pos2report.Results.VCALPAR.fck.ToString("0.0", invC)} / 200 ≥ 0.5",
                        $"= {(pos2report.Results.VSRC.v).ToString("0.00", invC)}"
                    });

                    // z is recomputed here for display as 0.9 * d in cm, separately from the
                    // stored VSRC.z used in the previous table.
                    rowsTable.Add(new List<string>()
                    {
                        "z",
                        "= 0.9 * d",
                        $"= 0.9 * {(pos2report.Results.VCALPAR.d / 10.0).ToString("0.0", invC)}",
                        $"= {(pos2report.Results.VCALPAR.d * 0.9 / 10).ToString("0.0", invC)} cm"
                    });


                    WriteTableBlock(4, "", null, rowsTable, "", "", "", "", false, colwithRow1, null, "Center", "Left", "Left", "Center");

                    rowsTable.Clear();

                    // V_Rd,max is the stored VRdmax, shown as the smaller of the two limits above.
                    RowCol1 = new List<string>()
                    {
                        $"V{Subscript("Rd,max")}",
                        $"= min [V{Subscript("Rd,max,1")}, V{Subscript("Rd,c,rcc")} ]",
                        "",
                        $"= {(pos2report.Results.VSRC.VRdmax / 1000.0).ToString("0.0", invC)} kN"
                    };
                    rowsTable.Add(RowCol1);

                    // The final ratio shows Ved over VRdmax in kN, with the stored VSRC.Beta in
                    // the result cell, red above 1.
                    rowsTable.Add(new List<string>()
                    {
                        $"V{Subscript("Ed")} / V{Subscript("Rd,max")}",
                        "",
                        $"= {pos2report.DesignLoad.Ved[Pointload.kN].ToString("0.0", invC)} / {(pos2report.Results.VSRC.VRdmax / 1000.0).ToString("0.0", invC)}",
                        pos2report.Results.VSRC.Beta > 1 ? $"= <Span Foreground=\"Red\">{pos2report.Results.VSRC.Beta.ToString("P", invC)}</Span>" : $"= {pos2report.Results.VSRC.Beta.ToString("P", invC)}"
                    });

                    WriteTableBlock(4, "", null, rowsTable, "", "", "", "", false, colwithRow1, null, "Center", "Left", "Left", "Center");

                    rowsTable.Clear();

                    // The heading is filled with a subscript before the minimum stirrup table that
                    // follows.
                    WriteFLine(String.Format(EVNODOR.ViewModel.Resources.GeneralResource.RSProofTitle63_4, Subscript("sw")));

                    // The required area is computed here from Ved in N and fyd, e.g. 0.7 * 100000
                    // / 435 = 160.9 mm², divided by 100 to print "1.61 cm²".
                    rowsTable.Add(new List<string>()
                    {
                        $"A{Subscript("sw,rqd")}",
                        $"≥ 0.7 * V{Subscript("Ed")} / f{Subscript("ywd")}",
                        $"= 0.7 * {pos2report.DesignLoad.Ved[Pointload.N].ToString("0.0", invC)} / {pos2report.Results.VCALPAR.fyd.ToString("0.0", invC)}",
                        $"= {(0.7 * pos2report.DesignLoad.Ved[Pointload.N] / pos2report.Results.VCALPAR.fyd / 100).ToString("0.00", invC)} cm²"
                    });

                    // The stirrup length is shown as d in mm; nothing is computed.
                    rowsTable.Add(new List<string>()
                    {
                        $"l{Subscript("sw")}",
                        "= d",
                        "",
                        $"= {pos2report.Results.VCALPAR.d.ToString("0.0", invC)} mm"
                    });


                    // The provided area counts two legs per stirrup: n * 2 * π * D² / 4, so 4
                    // stirrups of 10 mm give 628.3 mm², printed "6.28 cm²".
                    RowCol1 = new List<string>()
                    {
                        $"A{Subscript("sw,prov")}",
                        $"= n{Subscript("sw,prov")} * 2 * {SymbolCodes.pi} * d{Subscript("sw")}{Superscript("2")} / 4",
                        $"= {pos2report.Results.VSC.nSwerfV.ToString("F0", invC)} * 2 * {SymbolCodes.pi} * {pos2report.Results.VSC.Dswv.ToString("0.0", invC)}{Superscript("2")} / 4",
                        $"= {(pos2report.Results.VSC.nSwerfV * 2 * Math.PI * pos2report.Results.VSC.Dswv * pos2report.Results.VSC.Dswv / 4.0 / 100).ToString("0.00", invC)} cm²"
                    };
                    rowsTable.Add(RowCol1);

                    // "F0" rounds the count, so a fractional nSwerfV prints as a whole number.
                    rowsTable.Add(new List<string>()
                    {
                        $"n{Subscript("sw,prov")}",
                        "",
                        "",
                        $"= {pos2report.Results.VSC.nSwerfV.ToString("F0", invC)}"
                    });

                    // This is the last table; clearing afterwards leaves rowsTable empty when the
                    // method returns.
                    WriteTableBlock(4, "", null, rowsTable, "", "", "", "", false, colwithRow1, null, "Center", "Left", "Left", "Center");

                    rowsTable.Clear();
                }
            }
        }
    }
}
