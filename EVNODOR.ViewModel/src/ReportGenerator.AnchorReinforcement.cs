/*
 * Builds the report sections for anchor reinforcement. Each formula becomes a four-cell row:
 * symbol, symbolic formula, formula with numbers, and result. Rows are gathered in lists and
 * written as tables. AddEVNODORReinforcement writes its own title and two table blocks, but only
 * for the normal application type, while MultiLayerEVNODORAnchorage only appends rows to a list
 * the caller supplies. Stored values in N and mm are scaled for display (divided by 1000 for kN,
 * 100 for cm², 10 for cm or kN/cm²), and ratios above 1.0 are wrapped in a red Span.
 */
using HDFrame.Globalization;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Most values come from pos2report, but the required area in one row and the provided and
        /// layer counts come from the results argument, so both must describe the same calculation.
        /// Apart from the connector area and two ratios, every result printed is a stored value,
        /// not recomputed here.
        /// </summary>
        public void AddEVNODORReinforcement(IResults results)
        {
            // One row buffer serves both table blocks; it is cleared after each write so no row is
            // printed twice.
            List<List<string>> eqlines = new List<List<string>>();
            // One width per cell: symbol, formula, substituted values, result; every row built
            // below has exactly four cells to match.
            List<int> columnWidth = new List<int>() { 65, 310, 260, 115 };

            // For any other application type the method writes nothing, not even the title.
            if (this.pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Normal)
            {
                WriteFLine(GeneralResource.RSProofTitle44, "Black", true, "", "14", false);

                #region Z mit A erf
                List<string> line = new List<string>();
                line.Add($"Z{Subscript("Ed","",false)}");
                line.Add($"= F{Subscript("Ed","",false)} * a{Subscript("c","",false)} / z{Subscript("0","",false)} + H{Subscript("Ed", "", false)} * (a{Subscript("H", "", false)} + z{Subscript("0", "", false)}) / z{Subscript("0", "", false)}");
                // The printed factor is a_c/z0 raised to at least 0.4, so a_c = 100 mm and z0 =
                // 400 mm show 0.4, not 0.25.
                line.Add($"= {pos2report.DesignLoad.Fed[Pointload.kN].ToString("0.0", invC)} * {Math.Max(pos2report.Geometry.Ac[Linear.mm] / pos2report.Results.VHSCCS.z0, 0.4).ToString("0.0", invC)} + {pos2report.DesignLoad.Hed[Pointload.kN].ToString("0.0", invC)} * ({pos2report.Results.VCALPAR.aH.ToString("F0", invC)} + {pos2report.Results.VHSCCS.z0.ToString("F0", invC)}) / {pos2report.Results.VHSCCS.z0.ToString("F0", invC)}");
                // Zed is stored in N, so for example 125000 prints as 125.0 kN.
                line.Add($"= {(pos2report.Results.VHSCCS.Zed / 1000).ToString("0.0", invC)} kN");
                eqlines.Add(line);

                // The accepted range 0.4 to 2 includes both ends; outside it the value is printed
                // in red with the bound it breaks, e.g. 0.30 < 0.4 or 2.50 > 2.0.
                bool AcZoProof = pos2report.Results.VHSCCS.Ac_z0 >= 0.4 && pos2report.Results.VHSCCS.Ac_z0 <= 2;
                line = new List<string>
                {
                    $"a{Subscript("c", "", false)}/z{Subscript("0", "", false)}",
                    "",
                    $"= {pos2report.Geometry.Ac[Linear.mm].ToString("#", invC)} / {pos2report.Results.VHSCCS.z0.ToString("#", invC)}",
                    AcZoProof?$"= {pos2report.Results.VHSCCS.Ac_z0.ToString("0.00", invC)}":
                    pos2report.Results.VHSCCS.Ac_z0 < 0.4? $"= <Span Foreground=\"Red\">{pos2report.Results.VHSCCS.Ac_z0.ToString("0.00", invC)} {SymbolCodes.LessThan} 0.4</Span>":
                    $"= <Span Foreground=\"Red\">{pos2report.Results.VHSCCS.Ac_z0.ToString("0.00", invC)} {SymbolCodes.GreaterThan} 2.0</Span>"
                };
                eqlines.Add(line);

                // Lever arm row: d = 500 mm, F_Ed = 200 kN and V_Rd,max = 500 kN give 500 · (1 −
                // 0.16) = 420 mm; the printed result is the stored z0.
                line = new List<string>
                {
                    $"z{Subscript("0", "", false)}",
                    $"= d * (1 - 0.4 * F{Subscript("Ed", "", false)} / V{Subscript("Rd,c,rcc", "", false)})",
                    $"= {pos2report.Results.VCALPAR.d.ToString("F0", invC)} * (1 - 0.4 * {pos2report.DesignLoad.Fed[Pointload.kN].ToString("0.0", invC)} / {(pos2report.Results.VSRC.VRdmax / 1000).ToString("0.0", invC)})",
                    $"= {pos2report.Results.VHSCCS.z0.ToString("F0", invC)} mm"
                };
                eqlines.Add(line);

                line = new List<string> { $"a{Subscript("H","",false)}",
                    $"= d{Subscript("1","",false)} + d{Subscript("L","",false)}",
                    $"= {pos2report.Results.VCALPAR.d1.ToString("0.0", invC)} + {pos2report.Geometry.D_L[Linear.mm].ToString("F0", invC)}",
                    $"= {pos2report.Results.VCALPAR.aH.ToString("0.0", invC)} mm"
                };
                eqlines.Add(line);

                // Writes the first table (Z_Ed and the rows feeding it) with cells aligned center,
                // left, left, center.
                WriteTableBlock(4, "", null, eqlines, "", "", "", "", false, columnWidth, null, "Center", "Left", "Left", "Center");
                eqlines.Clear();

                // Z_Ed in kN divided by f_yd in kN/cm² gives cm², e.g. 125.0 / 43.48 = 2.87 cm²;
                // the ≥ A_s,min part is only text and the result is the stored required area.
                line = new List<string>
                {
                    $"A{Subscript("s,sc,T","",false)}",
                    $"= Z{Subscript("Ed","",false)} / f{Subscript("yd,sc","", false)} ≥ A{Subscript("s,min","", false)}",
                    $"= {(pos2report.Results.VHSCCS.Zed / 1000).ToString("0.0", invC)} / {(pos2report.Results.VCALPAR.fyd / 10).ToString("0.00", invC)} ≥ {(pos2report.Results.VHSCCS.AsHSCmin / 100).ToString("0.00", invC)}",
                    $"= {(pos2report.Results.VHSCCS.AsHSCerf / 100).ToString("0.00", invC)} cm²"
                };
                eqlines.Add(line);

                // Cross-section of one connector in cm², from the thread size in mm divided by 10.
                // This is the A in the n_EVNODOR,rqd and A_s,EVNODOR,prov rows. For example, a thread of
                // 20 gives π/4 · 2.0² = 3.14 cm².
                double ASHSC = Math.PI / 4 * Math.Pow(pos2report.EVNODORAnchor.Thread / 10, 2);
                // The required count is printed to one decimal and is not rounded up, so 6.28 /
                // 3.14 shows 2.0.
                line = new List<string>
                {
                    $"n{Subscript("EVNODOR,rqd","",false)}",
                    $"= A{Subscript("s,sc,T","",false)} / A",
                    $"= {(results.VHSCCS.AsHSCerf / 100).ToString("0.00", invC)} / {ASHSC.ToString("0.00", invC)}",
                    $"= {((results.VHSCCS.AsHSCerf / 100) / ASHSC).ToString("F1")} {""}"
                };
                eqlines.Add(line);

                // No substituted values are printed for the minimum area: the third cell stays
                // empty and only the formula, with sHc and sBc inserted as text, and the stored
                // result appear.
                line = new List<string> { $"A{Subscript("s,min","",false)}",
                    $"= (f{Subscript("ctm","",false)} * W{Subscript("c","",false)} + Z{Subscript("Ed","",false)} * (z{Subscript("0","",false)} - z{Subscript("s1","",false)} - W{Subscript("c","",false)} / ({sHc} * {sBc}))) / (z{Subscript("0","",false)} * f{Subscript("yk","",false)})",
                    string.Empty,
                    $"= {(pos2report.Results.VHSCCS.AsHSCmin / 100).ToString("0.00", invC)} cm²"
                };
                eqlines.Add(line);

                // Upper limit of 8 % of the gross section: H_c = 20 cm and B_c = 20 cm give 0.08 ·
                // 20 · 20 = 32 cm².
                line = new List<string> {
                    $"A{Subscript("s,max","",false)}",
                    $"= 0.08 * {sHc} * {sBc}",
                    $"= 0.08 * {pos2report.Geometry.Hc[Linear.cm].ToString("0.0", invC)} * {pos2report.Geometry.Bc[Linear.cm].ToString("0.0", invC)}",
                    $"= {(pos2report.Results.VHSCCS.AsHSCmax / 100).ToString("0.00", invC)} cm²"
                };
                eqlines.Add(line);

                // Shows the provided count times one connector area, while the result cell comes
                // from the stored provided area.
                line = new List<string> { $"A{Subscript("s,EVNODOR,prov","",false)}",
                    $"= n{Subscript("EVNODOR,prov", "", false)} * A",
                    $"= {results.VCD.nHSCvorh} * {ASHSC.ToString("0.00", invC)}",
                    $"= {(pos2report.Results.VHSCCS.AsHSCvorh / 100).ToString("0.00", invC)} cm²"
                };
                eqlines.Add(line);


                // Beta comes ready-made from the results; the "P" format prints it as a percentage
                // with two decimals, e.g. 0.85 becomes 85.00 %.
                line = new List<string> {
                    $"{SymbolCodes.beta}{Subscript("As","",false)}",
                    $"= A{Subscript("s,sc,T","",false)} / A{Subscript("s,EVNODOR,prov","",false)}",
                    $"= {(pos2report.Results.VHSCCS.AsHSCerf / 100).ToString("0.00", invC)} / {(pos2report.Results.VHSCCS.AsHSCvorh / 100).ToString("0.00", invC)}",
                    pos2report.Results.VHSCCS.Beta > 1 ? $"= <Span Foreground=\"Red\">{pos2report.Results.VHSCCS.Beta.ToString("P", invC)}</Span>" : $"= {pos2report.Results.VHSCCS.Beta.ToString("P", invC)}"
                };
                eqlines.Add(line);

                // A_s,min divided by A_s,EVNODOR,prov. A result above 1.0 means too little
                // reinforcement is provided, and the row turns red. A provided area of zero makes
                // this division yield infinity or NaN rather than throw.
                double AsbetaMin = pos2report.Results.VHSCCS.AsHSCmin / pos2report.Results.VHSCCS.AsHSCvorh;

                line = new List<string> {
                    $"{SymbolCodes.beta}{Subscript("As,min","",false)}",
                    $"= A{Subscript("s,min","",false)} / A{Subscript("s,EVNODOR,prov","",false)}",
                    $"= {(pos2report.Results.VHSCCS.AsHSCmin / 100).ToString("0.00", invC)} / {(pos2report.Results.VHSCCS.AsHSCvorh / 100).ToString("0.00", invC)}",
                    AsbetaMin > 1.0 ? $"= <Span Foreground=\"Red\">{AsbetaMin.ToString("P", invC)}</Span>": $"= {AsbetaMin.ToString("P", invC)}"
                };
                eqlines.Add(line);
                // A_s,EVNODOR,prov divided by A_s,max. A result above 1.0 means the 8 % upper limit is
                // exceeded. For example, 4.00 / 3.20 = 125 % is shown in red.
                double AsbetaMax = pos2report.Results.VHSCCS.AsHSCvorh / pos2report.Results.VHSCCS.AsHSCmax;
                line = new List<string> {
                    $"{SymbolCodes.beta}{Subscript("As,max","",false)}",
                    $"= A{Subscript("s,EVNODOR,prov","",false)} / A{Subscript("s,max","",false)}",
                    $"= {(pos2report.Results.VHSCCS.AsHSCvorh / 100).ToString("0.00", invC)} / {(pos2report.Results.VHSCCS.AsHSCmax / 100).ToString("0.00", invC)}",
                    AsbetaMax > 1.0 ? $"= <Span Foreground=\"Red\">{AsbetaMax.ToString("P", invC)}</Span>" : $"= {AsbetaMax.ToString("P", invC)}"
                };
                eqlines.Add(line);

                #endregion Z mit A erf

                #region result of EVNODOR analysis

                // These count rows still go into the second table, because eqlines is only written
                // after them; their formula and substitution cells stay empty.
                line = new List<string> { $"n{Subscript("EVNODOR,prov","",false)}",
                    string.Empty,
                    string.Empty,
                    $"= {results.VCD.nHSCvorh} {""}"
                };
                eqlines.Add(line);

                line = new List<string> { $"n{Subscript("EVNODOR,La1","",false)}",
                    string.Empty,
                    string.Empty,
                    $"= {results.VCD.nEVNODOR1} {""}"
                };
                eqlines.Add(line);

                line = new List<string> { $"n{Subscript("EVNODOR,La2","",false)}",
                    string.Empty,
                    string.Empty,
                    $"= {results.VCD.nEVNODOR2} {""}"
                };
                eqlines.Add(line);

                // Writes the second table with the area checks and counts, then empties the
                // buffer.
                WriteTableBlock(4, "", null, eqlines, "", "", "", "", false, columnWidth, null, "Center", "Left", "Left", "Center");
                eqlines.Clear();
                #endregion result of EVNODOR analysis

            }
        }

        /// <summary>
        /// Appends the multi-layer anchorage rows to the caller's list in this order: utilization,
        /// Z_Rd,a, l_bd for some types, f̄_cd, A_c0 and A_c1. Writing the table is left to the
        /// caller.
        /// </summary>
        protected void MultiLayerEVNODORAnchorage(IResults results, List<List<string>> lines)
        {
            List<string> line;

            // Utilization Z_Ed / Z_Rd,a from the stored values; a result above 1.0 is shown in
            // red.
            double zWert = pos2report.Results.VHSCAC.Zed / pos2report.Results.VHSCAC.Zrd;
            line = new List<string> { $"Z{Subscript("Ed","",false)} / Z{Subscript("Rd,a","",false)}",
                string.Empty,
                $"= {(pos2report.Results.VHSCAC.Zed / 1000).ToString("0.0", invC)} / {(pos2report.Results.VHSCAC.Zrd / 1000).ToString("0.0", invC)}",
                zWert > 1.0 ? $"= <Span Foreground=\"Red\">{zWert.ToString("P", invC)}</Span>":$"= {zWert.ToString("P", invC)}"
            };
            lines.Add(line);

            // Bearing length taken off the bond length; it stays 0 unless an elastomer bearing is
            // used.
            double x2 = 0;

            if (pos2report.ConstructiveSpec.UseElastomerlager)
                x2 = pos2report.Geometry.A_L2[Linear.mm];
            // Provided bond length in mm: A minus CvBst minus the bearing length, e.g. 300 − 30 −
            // 20 = 250 mm, printed as 25.0 cm.
            var x = pos2report.Geometry.A[Linear.mm] - pos2report.Results.VCALPAR.CvBst - x2;

            // Bond of the provided connectors plus bearing on A_c0; inputs are scaled to cm, cm²
            // and kN/cm² so each term is in kN, and the result is the stored Z_Rd,a.
            line = new List<string>
            {
                $"Z{Subscript("Rd,a","",false)}",
                $"= n{Subscript("EVNODOR","",false)} * {SymbolCodes.pi} * d{Subscript("A","",false)} * l{Subscript("bd,prov","",false)} * f{Subscript("bd","",false)} + A{Subscript("c0","",false)} * f{"&#773;"}{Subscript("cd","",false)}",
                $"= {results.VHSCCS.nHSCvorh.ToString()} * {Math.PI.ToString("0.00", invC)} * {(results.VHSCCS.DA / 10).ToString("0.0", invC)} * {(x / 10).ToString("0.0", invC)} * {(results.VCALPAR.fbd / 10).ToString("0.00", invC)} + { (results.VHSCAC.Ac0 / 100).ToString("0.0", invC)} * { (results.VHSCAC._fcd / 10).ToString("0.0", invC)}",
                $"= {(results.VHSCAC.Zrd / 1000).ToString("0.0", invC)} kN"
            };
            lines.Add(line);

            // Horizontal band and corbel connection types get no l_bd row; every other type gets
            // one.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.horizontalband || pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.connectionCorbel)
            {
            }
            else
            {
                // The printed result adds Ue and AL from the results instead of evaluating the
                // shown sum.
                line = new List<string> { $"l{Subscript("bd","",false)}",
                $"= a{Subscript("L","",false)} + a{Subscript("d2","",false)} - c{Subscript("v,Bst","",false)}",
                $"= {pos2report.Geometry.A_L[Linear.cm].ToString("0.0", invC)} + {(results.VCALPAR.ad2 / 10).ToString("0.0", invC)} - {(results.VCALPAR.CvBst / 10).ToString("0.0", invC)}",
                $"= {((results.VHSCAC.Ue + results.VHSCAC.AL) / 10).ToString("0.0", invC)} cm"
            };
                lines.Add(line);
            }

            // "&#773;" is placed right after f so the symbol prints with a bar. For example f_cd =
            // 2.0 kN/cm² and A_c1/A_c0 = 4 give 2.0 · 2 = 4.0, below the cap of 6.0.
            line = new List<string>
            {
                    $"f{"&#773;"}{Subscript("cd","",false)}",
                    $"= f{Subscript("cd","", false)} * (A{Subscript("c1","",false)} / A{Subscript("c0","",false)}){Superscript("0.5","",false)} ≤ 3.0 * f{Subscript("cd","", false)}",
                    $"= {(pos2report.Results.VCALPAR.fcd / 10).ToString("0.0", invC)} * ({(pos2report.Results.VHSCAC.Ac1 / 100).ToString("0.0", invC)} / {(pos2report.Results.VHSCAC.Ac0 / 100).ToString("0.0", invC)}){Superscript("0.5","",false)} ≤ 3.0 * {(pos2report.Results.VCALPAR.fcd/10).ToString("0.0", invC)}",
                    $"= {(pos2report.Results.VHSCAC._fcd / 10).ToString("0.0", invC)} kN/cm²"
            };
            lines.Add(line);

            // A_c0 and A_c1 rows show only their stored areas, converted from mm² to cm² by
            // dividing by 100.
            line = new List<string>
                {$"A{Subscript("c0","",false)}",string.Empty, string.Empty, $"= {(pos2report.Results.VHSCAC.Ac0 / 100).ToString("0.0", invC)} cm²"
            };
            lines.Add(line);

            line = new List<string>
                {$"A{Subscript("c1","",false)}",string.Empty, string.Empty, $"= {(pos2report.Results.VHSCAC.Ac1 / 100).ToString("0.0", invC)} cm²"
            };
            lines.Add(line);
        }
    }
}
