/*
 * Builds two report sections as markup: the proof of the EVNODOR anchors and the proof of the
 * stirrups, for a shear corbel or for a beam bracket or beam bearing. Both methods read the same
 * pos2report inputs and results and branch on the application type. Headings and hints go out
 * through WriteFLine, and rows go into a shared four-cell table list. WriteTableBlock renders that
 * list as a block, and the list is cleared for the next block. Each method opens a paragraph and
 * figure first and closes them after its branch, so the opening and closing appends must stay
 * paired.
 */
using HDFrame.Data;
using HDFrame.Globalization;
using HDFrame.Measurement;
using HDFrame.Update;
using HDFrame.Update.WpfDialog;
using EVNODOR.Contracts;
using EVNODOR.Services;
using EVNODOR.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

namespace EVNODOR.ViewModel
{
    /// <summary>
    /// Berechnungsergebnisse in Dokument einfügen.
    /// </summary>
    public partial class ReportGenerator : ResultViewModelBase
    {
        #region Nachweis EVNODOR-Anker in Konsole einfügen

        /// <summary>
        /// Methode zum Aufbau einer Textausgabe zum Nachweis vom EVNODOR-Anchor
        /// </summary>
        /// <param name="results">Die Berechnungsergebnisse. Aus der Klasse IResult zu ziehen</param>
        public void AddProofOfEVNODORAnchorageInCorbel(IResults results)
        {
            // Tabellenzeile mit beliebig vielen Spalten
            List<List<string>> listTabelle = new List<List<string>>();
            // Breite der Tabellenspalten
            List<int> breiten = new List<int> { 65, 310, 260, 115 };
            // Tabellenzeile mit beliebig vielen Spalten
            List<string> liste;

            // The concrete designation c30 is the key into the minimum-dimension dictionaries of
            // both branches. Lc is read in millimetres, and only the shear-corbel branch uses it.
            string c30 = pos2report.ConstructiveSpec.Concrete;
            double Lc = pos2report.Geometry.Lc[Linear.mm];

            // The paragraph and figure opened here are closed only after the branch at the end of
            // the method, so these two appends must stay outside the branches.
            sb.Append("<Paragraph KeepTogether=\"True\">"); // Start des Dokumentenabschnitts
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            // Schubkonsole
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Schubkonsole)
            {
                // min Werte auslesen
                double MinBc = pos2report.EVNODORAnchor.MinBcDict[c30];  // in mm
                // Minimum width and length for the shear corbel depend on the concrete. They are
                // used twice: in the rule table and in the test that picks the multi-layer proof.
                double MinLc = pos2report.EVNODORAnchor.MinLcDict[c30];  // in mm

                // Bericht schreiben - Nachweis des EVNODOR-Ankers
                this.WriteFLine(GeneralResource.RSProofTitle48, "Black", true, "", "14", false);
                // The empty line separates the bold title from the design-rule heading and table.
                this.WriteFLine("");
                // Konstruktionsregeln prüfen
                this.WriteFLine(GeneralResource.RSValidationDesignRules);
                // Each rule row has four cells: symbol, provided value, required minimum with
                // unit, and an empty last cell. They match the widths 65, 310, 260 and 115. Bc is
                // printed unformatted, while the other values use "0.0".
                liste = new List<string> { $"b{Subscript("c", "", false)}", $"= {Bc}", $"≥ min b{Subscript("c", "", false)} = {MinBc} mm", "" };
                listTabelle.Add(liste);
                liste = new List<string> { $"l{Subscript("c", "", false)}", $"= {Lc}", $"≥ min l{Subscript("c", "", false)} = {MinLc} mm", ""};
                listTabelle.Add(liste);
                // Side cover compares CvEVNODOR from the results with C_EVNODOR from the anchor
                // data. The beam branch repeats this row and the next three unchanged.
                liste = new List<string> { $"c{Subscript("nom,EVNODOR,side", "", false)}", $"= {results.VCALPAR.CvEVNODOR.ToString("0.0")}", $"≥ min c{Subscript("sc,bar", "", false)} = {pos2report.EVNODORAnchor.C_EVNODOR} mm", "" };
                listTabelle.Add(liste);
                liste = new List<string> { $"ü", $"= {results.VHSCAC.Ue.ToString("0.0")}", $"≥ min ü = {results.VHSCAC.Uemin.ToString("0.0")} mm", "" };
                listTabelle.Add(liste);
                // The anchorage length is not stored. It is built as Ue + AL, and its minimum as
                // Uemin + AL. For example, Ue 150, Uemin 120 and AL 60 print "= 210.0" and "=
                // 180.0 mm".
                liste = new List<string> { $"l{Subscript("bd", "", false)}", $"= {(results.VHSCAC.Ue + results.VHSCAC.AL).ToString("0.0")}", $"≥ min l{Subscript("bd", "", false)} = {(results.VHSCAC.Uemin + results.VHSCAC.AL).ToString("0.0")} mm", "" };
                listTabelle.Add(liste);
                liste = new List<string> { $"d{Subscript("w,head", "", false)}", $"= {results.VSC.Dswv.ToString("0.0")}", $"≥ min d{Subscript("w,head", "", false)} = {pos2report.EVNODORAnchor.Dswv.ToString("0.0")} mm", "" };
                listTabelle.Add(liste);
                // Renders the rule rows as their own four-column block and empties the list, so
                // the rows that follow start a new table.
                WriteTableBlock(4, "", null, listTabelle, "", "", "", "", false, breiten, null);  // Überschriften
                listTabelle.Clear();

                // Eine Lage, und alle Konstruktionsregeln sind erfüllt. Wenn nicht, dann Nachweis für mehrere Lagen
                // Mehrere Lagen
                if (pos2report.Results.VHSCCS.nLayer >1 || Bc < MinBc || Lc < MinLc)
                {
                    // Reached when there is more than one layer or Bc or Lc is below its minimum.
                    // For example, nLayer 1 with Bc 300 ≥ 250 but Lc 200 < 250 still lands here.
                    // The same list is passed on, and any rows it still holds are rendered by the
                    // table call at the end of the method.
                    MultiLayerEVNODORAnchorage(results, listTabelle);
                }//
                else
                {
                    // Only a single layer that meets every minimum gets this hint instead of the
                    // multi-layer proof.
                    this.WriteFLine("");
                    this.WriteFLine(GeneralResource.RSProofHint48_1);
                    //  Für die Konstruktion werden mind. 2 Lagen vorausgesetzt!
                    //  Überschreiten des Bemessungswertes der Tragfähigkeit ist zulässig.
                    //  Mit Kopf ankern erfolgt bei nur einer Lage wie Haken zu behandeln,
                    //  bei mehr als einer Lage ist Versagen durch horz. Herausreißen ausgeschlossen.
                }
            }

            // Balkenknagge oder Balkenauflagerung
            else if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Balkenknagge ||
                pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Balkenauflagerung)
            {
                // min Werte auslesen
                double MinBc = pos2report.EVNODORAnchor.MinBcbeamDict[c30];  // in mm
                // Beam bracket and beam bearing use their own width and height dictionaries, also
                // keyed by the concrete.
                double MinHc = pos2report.EVNODORAnchor.MinHcbeamDict[c30];  // in mm
                // lager holds the elastomeric-bearing flag. Later it picks the a_L formula and the
                // middle term of the ü_prov row.
                bool lager = pos2report.ConstructiveSpec.UseElastomerlager;

                // Bericht schreiben - Nachweis des EVNODOR-Ankers
                this.WriteFLine(GeneralResource.RSProofTitle62, "Black", true, "", "14", false);
                // Each bearing case writes an empty line followed by its own hint text.
                if (pos2report.ConstructiveSpec.UseElastomerlager)
                {
                    this.WriteFLine("");
                    this.WriteFLine(GeneralResource.RSProofHint62_lager2);
                }
                else
                {
                    this.WriteFLine("");
                    this.WriteFLine(GeneralResource.RSProofHint62_lager1);
                    //  Für die Konstruktion werden mind. 2 Lagen ε ≥ 100 mm bzw. 4 Lagen ε ≥ 50 mm
                    //  in der Dicke der Fertigteilstütze vorausgesetzt!
                    //  a1 und l2 = Innerer Achsenabstand der Verankerungsbewehrung.
                }
                this.WriteFLine("");
                this.WriteFLine(GeneralResource.RSValidationDesignRules);
                // For beam members, width b and height h replace b_c and l_c. Bc and Hc are
                // printed unformatted against their minimums.
                liste = new List<string> { $"b", $"= {Bc}", $"≥ min b = {MinBc} mm", "" };
                listTabelle.Add(liste);
                liste = new List<string> { $"h", $"= {Hc}", $"≥ min h = {MinHc} mm", "" };
                listTabelle.Add(liste);
                liste = new List<string> { $"c{Subscript("nom,EVNODOR,side", "", false)}", $"= {results.VCALPAR.CvEVNODOR.ToString("0.0")}", $"≥ min c{Subscript("sc,bar", "", false)} = {pos2report.EVNODORAnchor.C_EVNODOR} mm", "" };
                listTabelle.Add(liste);
                liste = new List<string> { $"ü", $"= {results.VHSCAC.Ue.ToString("0.0")}", $"≥ min ü = {results.VHSCAC.Uemin.ToString("0.0")} mm", "" };
                listTabelle.Add(liste);
                liste = new List<string> { $"l{Subscript("bd", "", false)}", $"= {(results.VHSCAC.Ue + results.VHSCAC.AL).ToString("0.0")}", $"≥ min l{Subscript("bd", "", false)} = {(results.VHSCAC.Uemin + results.VHSCAC.AL).ToString("0.0")} mm", "" };
                listTabelle.Add(liste);
                liste = new List<string> { $"d{Subscript("w,head", "", false)}", $"= {results.VSC.Dswv.ToString("0.0")}", $"≥ min d{Subscript("w,head", "", false)} = {pos2report.EVNODORAnchor.Dswv.ToString("0.0")} mm", "" };
                listTabelle.Add(liste);
                // From here on, rows for the proofs below are collected and rendered only by the
                // table call after the branch.
                WriteTableBlock(4, "", null, listTabelle, "", "", "", "", false, breiten, null);  // Überschriften
                listTabelle.Clear();

                // Eine Lage, und alle Konstruktionsregeln sind erfüllt. Wenn nicht, dann Nachweis für mehrere Lagen
                // Mehrere Lagen
                if (pos2report.Results.VHSCCS.nLayer > 1 || Bc < MinBc || Hc < MinHc)
                {
                    // Multi-layer proof when nLayer exceeds one or Bc or Hc is under its minimum.
                    // The tension-force and lever-arm rows that follow are appended to the same
                    // list, so they appear only in this case.
                    MultiLayerEVNODORAnchorage(results, listTabelle);

                    // NK tcut/a_L5 < tcut,lim 
                    liste = new List<string>
                    {
                        $"Z{Subscript("Ed", "", false)}"
                    };
                    // The formula cell states the tension force with a lower bound of half the
                    // shear force.
                    liste.Add(
                        $"= V{Subscript("Ed", "", false)} * (a{Subscript("l", "", false)} / z + N{Subscript("Ed", "", false)}) ≥ 0.5 * V{Subscript("Ed", "", false)}"
                        );
                    // The value cell substitutes Ved and Ned in kN, a_l as d / 10 and z as 0.9 * d
                    // / 10. For example, d 400 prints 40.0 and 36.0. This line is text only: the
                    // result shown next is the stored Zed, not computed here.
                    liste.Add(
                        $"= {pos2report.DesignLoad.Ved[Pointload.kN].ToString("0.0", invC)} * ({(pos2report.Results.VCALPAR.d / 10).ToString("0.0", invC)} / {(0.9 * pos2report.Results.VCALPAR.d / 10).ToString("0.0", invC)} + {pos2report.DesignLoad.Ned[Pointload.kN].ToString("0.0", invC)}) ≥ 0.5 * {pos2report.DesignLoad.Ved[Pointload.kN].ToString("0.0", invC)}"
                        );
                    // Zed is divided by 1000 and labelled kN. For example, Zed 125000 prints 125.0
                    // kN.
                    liste.Add(
                        $"= {(pos2report.Results.VHSCAC.Zed / 1000).ToString("0.0", invC)} kN"
                        );
                    listTabelle.Add(liste);

                    // a_l and z leave the third cell empty and put the value in the fourth, with d
                    // divided by 10 and labelled cm. d 400 gives 40.0 cm and 36.0 cm.
                    liste = new List<string> { $"a{Subscript("l", "", false)}", "= 1.0 * d", "", $"= {(pos2report.Results.VCALPAR.d / 10).ToString("0.0", invC)} cm" };
                    listTabelle.Add(liste);
                    liste = new List<string> { $"z", "= 0.9 * d", "", $"= {(0.9 * pos2report.Results.VCALPAR.d / 10).ToString("0.0", invC)} cm" };
                    listTabelle.Add(liste);
                }// mehrere Lagen

                // NK Verankerung der EVNODOR-Anker
                double l_bd_rqd = Math.Max(pos2report.Results.VHSCAC.Uemin + pos2report.Results.VHSCAC.AL, 6.7 * pos2report.EVNODORAnchor.Thread);
                // With an elastomeric bearing, its A_L2 length is deducted from the provided
                // length. Without one, nothing is deducted.
                double A_L = pos2report.ConstructiveSpec.UseElastomerlager == true ? pos2report.Geometry.A_L2[Linear.mm] : 0;
                // Provided length is A minus CvBst minus that deduction. For example, A 300, CvBst
                // 30 and no bearing give 270, so the ratio below is 210 / 270 = 0.7778, shown as
                // 77.78 % in black.
                double l_bd_prov = pos2report.Geometry.A[Linear.mm] - pos2report.Results.VCALPAR.CvBst - A_L; // Stegbreite einer Knagge
                // Utilisation of the anchorage length: required over provided. Example: l_bd_rqd
                // 240 mm and l_bd_prov 200 mm give 1.2, shown red as 120.00 %. If l_bd_prov is
                // zero the division gives infinity, and if it is negative the ratio is negative
                // and is shown red as ∞.
                double NK = l_bd_rqd / l_bd_prov;
                // The utilisation row leaves the formula cell empty. It puts the quotient in the
                // third cell and the coloured percentage in the fourth.
                liste = new List<string>
                {
                    $"l{Subscript("bd,rqd", "6", true)} / l{Subscript("bd,prov", "6", true)}",
                    "",
                    $"= {l_bd_rqd.ToString("0.0", invC)} / {l_bd_prov.ToString("0.0", invC)}",
                    NK < 0 ? "= <Span Foreground=\"Red\">∞</Span>" :
                    NK > 1 ? $"= <Span Foreground=\"Red\">{NK.ToString("P", invC)}</Span>" : $"= {NK.ToString("P", invC)}"
                };
                listTabelle.Add(liste);

                    // r_bd,rqd
                    double l_bd_rqd_a = Math.Max(pos2report.Results.VHSCAC.Uemin + pos2report.Results.VHSCAC.AL, 6.7 * pos2report.EVNODORAnchor.Thread);
                // Detail row for the required length. Values use "F0" without decimals, and the
                // result cell shows l_bd_rqd_a, formed by the same maximum as l_bd_rqd.
                liste = new List<string>
                {
                    $"l{Subscript("bd,rqd", "", false)}", $"= a{Subscript("L", "", false)} + ü{Subscript("min", "", false)} ≥ 6.7 * d{Subscript("A", "", false)}",
                    $"= {pos2report.Results.VHSCAC.AL.ToString("F0", invC)} + {pos2report.Results.VHSCAC.Uemin.ToString("F0", invC)} ≥ 6.7 * {pos2report.EVNODORAnchor.Thread.ToString("F0", invC)}",
                    $"= {l_bd_rqd_a.ToString("F0", invC)} mm"
                };
                listTabelle.Add(liste);
                // r_bd,prov
                liste = new List<string>
                {
                    $"l{Subscript("bd,prov", "", false)}", $"= t - c{Subscript("v", "", false)} - a{Subscript("L2", "", false)}",
                    $"= {pos2report.Geometry.A[Linear.mm].ToString("F0", invC)} - {pos2report.Results.VCALPAR.CvBst.ToString("F0", invC)} - {A_L.ToString("F0", invC)}",
                    $"= {l_bd_prov.ToString("F0", invC)} mm"
                };
                // The provided-length row prints its last term from A_L, which shows 0 without a
                // bearing. For example, it reads 300 - 30 - 0 = 270 mm.
                listTabelle.Add(liste);

                // a_L
                if (lager)
                {
                    // With a bearing, a_L is shown as Ved in N over fcd times the bearing width
                    // B_L. The result cell prints the stored AL, so the shown inputs are not
                    // divided out here.
                    liste = new List<string>
                    {
                        $"a{Subscript("L", "", false)}", $"= V{Subscript("Ed", "", false)} / ({SymbolCodes.sigma} * b{Subscript("L", "", false)})",
                        $"= {pos2report.DesignLoad.Ved[Pointload.N].ToString("F0", invC)} / ({pos2report.Results.VCALPAR.fcd.ToString("0.00", invC)} * {pos2report.Geometry.B_L[Linear.mm].ToString("F0", invC)})",
                        $"= {pos2report.Results.VHSCAC.AL.ToString("F0", invC)} mm"
                    };
                    listTabelle.Add(liste);
                }
                else
                {
                    // Without a bearing, the formula doubles Ved and divides by fcd times Bc. For
                    // example, Ved 200000, fcd 17.00 and Bc 300 show 2 * 200000 / (17.00 * 300).
                    // The result cell again prints the stored AL.
                    liste = new List<string>
                    {
                        $"a{Subscript("L", "", false)}", $"= 2 * V{Subscript("Ed", "", false)} / ({SymbolCodes.sigma} * b)",
                        $"= 2 * {pos2report.DesignLoad.Ved[Pointload.N].ToString("F0", invC)} / ({pos2report.Results.VCALPAR.fcd.ToString("0.00", invC)} * {pos2report.Geometry.Bc[Linear.mm].ToString("F0", invC)})",
                        $"= {pos2report.Results.VHSCAC.AL.ToString("F0", invC)} mm"
                    };
                    listTabelle.Add(liste);
                }

                // ü_min
                liste = new List<string>
                {
                    $"ü{Subscript("min", "", false)}", "", "", $"= {pos2report.Results.VHSCAC.Uemin.ToString("F0", invC)} mm"
                };
                // ü_min has only a result cell, printed without decimals.
                listTabelle.Add(liste);

                // ü_prov
                liste = new List<string>
                {
                    $"ü{Subscript("prov", "", false)}",
                    $"= t - c{Subscript("v", "", false)} - a{Subscript("L", "", false)} - a{Subscript("L2", "", false)}",
                    $"= {pos2report.Geometry.A[Linear.mm].ToString("F0", invC)} - {pos2report.Results.VCALPAR.CvBst.ToString("F0", invC)} - {(lager ? pos2report.Geometry.A_L[Linear.mm].ToString("F0", invC) : pos2report.Results.VHSCAC.AL.ToString("F0", invC))} - {A_L.ToString("F0", invC)}",
                    $"= {pos2report.Results.VHSCAC.Ue.ToString("F0", invC)} mm"
                };
                // The ü_prov row lists A, CvBst, then A_L with a bearing or AL without one, then
                // the A_L deduction. Its result cell is the stored Ue.
                listTabelle.Add(liste);

                // ü_min / ü_prov
                double NK_ue = pos2report.Results.VHSCAC.Uemin / pos2report.Results.VHSCAC.Ue;
                // The overhang ratio Uemin / Ue is coloured like the anchorage ratio. For example,
                // 120 / 150 prints 80.00 % in black and 180 / 150 prints 120.00 % in red. A
                // negative quotient prints a red ∞.
                liste = new List<string>
                {
                    $"ü{Subscript("min", "", false)} / ü{Subscript("prov", "", false)}",
                    "",
                    $"= {pos2report.Results.VHSCAC.Uemin.ToString("F0", invC)} / {pos2report.Results.VHSCAC.Ue.ToString("F0", invC)}",
                    NK_ue < 0 ? "= <Span Foreground=\"Red\">∞</Span>" :
                    NK_ue > 1 ? $"= <Span Foreground=\"Red\">{NK_ue.ToString("P", invC)}</Span>" : $"= {NK_ue.ToString("P", invC)}"
                };
                listTabelle.Add(liste);
            }

            // Tabelle abschließen
            WriteTableBlock(4, "", null, listTabelle, "", "", "", "", false, breiten, null);  // Überschriften
            // Clearing after the final render leaves the list empty even when the method ends
            // without any branch.
            listTabelle.Clear();
            // Closes the figure and paragraph from the start. For an application type that matches
            // neither branch, only these tags and the final table call on an empty list are
            // produced.
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");
        }

        #endregion

        #region Nachweis der Bügelbewehrung in den Konsolen in Konsole einfügen


        /// <summary>
        /// Methode zum Aufbau einer Textausgabe zum Nachweis der Bügelbewehrung in ebenen Konsolen
        /// </summary>
        /// <param name="results">Die Berechnungsergebnisse. Aus der Klasse IResult zu ziehen</param>
        public void AddStirrupsLayouts(IResults results)
        {
            // Tabellenzeile mit beliebig vielen Spalten (erst einmal die Überschriften)
            List<List<string>> listTabelle = new List<List<string>>();
            // Breite der Tabellenspalten
            List<int> breiten = new List<int> { 75, 300, 260, 115 };
            // Tabellenzeile mit beliebig vielen Spalten
            List<string> liste;

            // Same frame as the anchorage section; it is closed after the branch for every
            // application type.
            sb.Append("<Paragraph KeepTogether=\"True\">"); // Start des Dokumentenabschnitts
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            // Fall: Schubkonsole, freie Kante - Bügelbewehrung
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Schubkonsole)
            {
                // Bericht schreiben - Nachweis des EVNODOR-Ankers
                this.WriteFLine(GeneralResource.RSProofTitle49, "Black", true, "", "14", false);

                // a_C / h_c 
                double NK = pos2report.Geometry.Ac[Linear.mm] / pos2report.Geometry.Hc[Linear.mm];
                // Shows a_c / h_c against 0.5. For example, 120 / 300 = 0.40 prints ≤ 0.5 and 180
                // / 300 = 0.60 prints > 0.5. Together with Betha, this NK picks which link proof
                // follows.
                liste = new List<string>
                {
                    $"a{Subscript("c", "", false)} / h{Subscript("c", "", false)}",
                    $"= {pos2report.Geometry.Ac[Linear.mm].ToString("0.0", invC)} / {pos2report.Geometry.Hc[Linear.mm].ToString("0.0", invC)}",
                    $"= {NK.ToString("0.00", invC)}",
                    NK <= 0.5 ? $"{SymbolCodes.LessThanEqual} 0.5" : $"{SymbolCodes.GreaterThan} 0.5"
                };
                listTabelle.Add(liste);
                // V_Ed / V_Rd,c,rcc
                double Betha = pos2report.Results.VSRC.Beta;
                // Load ratio row: Fed in kN over VRdmax / 1000. The quotient cell shows the stored
                // Beta rather than dividing here. Betha above 0.3 prints > 0.3.
                liste = new List<string>
                {
                    $"V{Subscript("Ed", "", false)} / V{Subscript("Rd,c,rcc", "", false)}",
                    $"= {pos2report.DesignLoad.Fed[Pointload.kN].ToString("0.0", invC)} / {(pos2report.Results.VSRC.VRdmax / 1000).ToString("0.0", invC)}",
                    $"= {pos2report.Results.VSRC.Beta.ToString("0.00", invC)}",
                    Betha <= 0.3 ? $"{SymbolCodes.LessThanEqual} 0.3" : $"{SymbolCodes.GreaterThan} 0.3"
                };
                listTabelle.Add(liste);
                // Renders the two ratio rows and clears the list before the assumed link counts.
                WriteTableBlock(4, "", null, listTabelle, "", "", "", "", false, breiten, null);  // Überschriften
                listTabelle.Clear();

                // Hilfe "Annahme !"
                this.WriteFLine("");
                this.WriteFLine(GeneralResource.RSProofTitle49_1);
                // n_link,est platzieren
                liste = new List<string> // a_l
                {
                    $"n{Subscript("sw,v,La1", "", false)}",
                    "", "",  $"= 1 {""}"
                };
                // One vertical link is assumed in the first layer. A second-layer row, also with
                // one link, is added only when nLayer exceeds one.
                listTabelle.Add(liste);
                if (pos2report.Results.VHSCCS.nLayer > 1)
                {
                    liste = new List<string> // l_1
                    {
                        $"n{Subscript("sw,v,La2", "", false)}",
                        "", "",  $"= 1 {""}"
                    };
                    listTabelle.Add(liste);
                }
                // The assumption rows form their own block, separate from the link proofs below.
                WriteTableBlock(4, "", null, listTabelle, "", "", "", "", false, breiten, null);  // Überschriften
                listTabelle.Clear();

                // Nachweis A_s,Link
                if (NK <= 0.5 && Betha > 0.3)
                {
                    // The horizontal-link proof needs a_c / h_c ≤ 0.5 and Beta > 0.3. NK 0.40 with
                    // Beta 0.45 enters. NK 0.40 with Beta 0.25 skips every link proof. NK 0.60
                    // goes to the 0.7 * F_Ed proof further down.
                    this.WriteFLine("");
                    this.WriteFLine(GeneralResource.RSProofTitle49_2);
                    // Required link area is half of AsHSCerf, divided by 100 and labelled cm². For
                    // example, AsHSCerf 400 prints 0.5 * 4.00 = 2.00 cm².
                    liste = new List<string> // As,Link
                    {
                        $"A{Subscript("s,link", "", false)}",
                        $"= 0.5 * A{Subscript("s,sc,T", "", false)}",
                        $"= 0.5 * {(pos2report.Results.VHSCCS.AsHSCerf/ 100).ToString("0.00", invC)}",
                        $"= {(0.5 * pos2report.Results.VHSCCS.AsHSCerf / 100).ToString("0.00", invC)} cm²"
                    };
                    listTabelle.Add(liste);
                    
                    // A_w,h,est = n_sw,h * 3.14 * (d_sw,h)² / 4
                    liste = new List<string> // Aswh_est
                    {
                        $"A{Subscript("sw,h,prov", "", false)}",
                        $"= 2 * n{Subscript("sw,h,prov", "", false)} * {SymbolCodes.pi} * d{Superscript("2", "", false)}{Subscript("sw,h", "", false)} / 4",
                        "",
                        $"= {(2 * pos2report.Results.VSC.nSwerfH * Math.PI * (pos2report.Results.VSC.Dswh * pos2report.Results.VSC.Dswh) / 4 / 100).ToString("0.00", invC)} cm²"
                    };
                    // Adds the provided horizontal area, counted with two legs per link as 2 *
                    // nSwerfH * π * Dswh² / 4 / 100. For example, 2 links of 10 give 3.14 cm².
                    listTabelle.Add(liste);

                    // n_link = A_s,Link / Aswh_est
                    liste = new List<string> // n_wsw
                    {
                        $"n{Subscript("sw,h,prov", "", false)}", "", "", $"= {pos2report.Results.VSC.nSwerfH} {""}"
                    };
                    // nSwerfH is printed as stored, not derived from the two areas above.
                    listTabelle.Add(liste);
                    WriteTableBlock(4, "", null, listTabelle, "", "", "", "", false, breiten, null);  // Überschriften
                    listTabelle.Clear();

                    // Layout text 2 is chosen when separate corbel stirrups are set or Bcol
                    // exceeds Bc; otherwise layout text 1. The same test decides below whether
                    // vertical-link rows are added.
                    if (pos2report.ConstructiveSpec.SeparateCorbelStirrup || pos2report.Geometry.Bcol[Linear.mm] > pos2report.Geometry.Bc[Linear.mm])
                        this.WriteFLine(GeneralResource.StirrupLayout2);  // mehre Stützen nebeneinander oder aufeinander
                    else
                        this.WriteFLine(GeneralResource.StirrupLayout1);  // eine Stütze
                }

                // Repeats the horizontal-link condition. Under it, vertical-link rows are added
                // only in the layout-2 case. The else-if handles a_c / h_c above 0.5 whatever Beta
                // is.
                if (NK <= 0.5 && Betha > 0.3)
                {
                    if (pos2report.ConstructiveSpec.SeparateCorbelStirrup || pos2report.Geometry.Bcol[Linear.mm] > pos2report.Geometry.Bc[Linear.mm])
                    {
                        this.WriteFLine("");
                        this.WriteFLine(GeneralResource.RSProofTitle49_3);

                        // A_s,Link
                        liste = new List<string> // As,Link
                        {
                            $"A{Subscript("s,link", "", false)}",
                            $"= 0.5 * A{Subscript("s,sc,T", "", false)}",
                            $"= 0.5 * {(pos2report.Results.VHSCCS.AsHSCerf/ 100).ToString("0.00", invC)}",
                            $"= {(0.5 * pos2report.Results.VHSCCS.AsHSCerf / 100).ToString("0.00", invC)} cm²"
                        };
                        // The required vertical area repeats the 0.5 * AsHSCerf row of the
                        // horizontal proof.
                        listTabelle.Add(liste);

                        // A_w,est = n_sw * 3.14 * (d_sw)² / 4
                        liste = new List<string> // Aswh_est
                        {
                            $"A{Subscript("sw,v,prov", "", false)}",
                            $"= 2 * n{Subscript("sw,v,prov", "", false)} * {SymbolCodes.pi} * d{Superscript("2", "", false)}{Subscript("sw,v", "", false)} / 4",
                            "",
                            $"= {(2 * pos2report.Results.VSC.nSwerfV * Math.PI * (pos2report.Results.VSC.Dswv * pos2report.Results.VSC.Dswv) / 4 / 100).ToString("0.00", invC)} cm²"
                        };
                        // Provided vertical area uses nSwerfV and Dswv in the same two-leg
                        // formula. For example, 3 links of 8 give 2 * 3 * π * 64 / 4 / 100 = 3.02
                        // cm².
                        listTabelle.Add(liste);

                        // n_link = A_s,Link / Aswh_est
                        liste = new List<string> // n_wsw
                        {
                            $"n{Subscript("sw,v,prov", "", false)}", "", "", $"= {pos2report.Results.VSC.nSwerfV} {""}"
                        };
                        listTabelle.Add(liste);
                    }
                }
                else if (NK > 0.5)
                {
                    // For a_c / h_c above 0.5, the required area comes from the force instead of
                    // from the tension reinforcement.
                    this.WriteFLine("");
                    this.WriteFLine(GeneralResource.RSProofTitle49_3);

                    // A_s,Link
                    liste = new List<string> // As,Link
                    {
                        $"A{Subscript("s,link", "", false)}",
                        $"= 0.7 * F{Subscript("Ed", "", false)} / f{Subscript("yd", "", false)}",
                        $"= 0.7 * {pos2report.DesignLoad.Fed[Pointload.kN].ToString("0.00", invC)} / {(pos2report.Results.VCALPAR.fyd / 10).ToString("0.0", invC)}",
                        $"= {(0.7 * pos2report.DesignLoad.Fed[Pointload.kN] / (pos2report.Results.VCALPAR.fyd / 10)).ToString("0.00", invC)} cm²"
                    };
                    // The row just built divides 0.7 * Fed in kN by fyd / 10. For example, Fed 100
                    // and fyd 435 give 0.7 * 100 / 43.5 = 1.61 cm².
                    listTabelle.Add(liste);

                    // A_w,est = n_sw * 3.14 * (d_sw)² / 4
                    liste = new List<string> // Aswh_est
                    {
                        $"A{Subscript("sw,v,prov", "", false)}",
                        $"= 2 * n{Subscript("sw,v,prov", "", false)} * {SymbolCodes.pi} * d{Superscript("2", "", false)}{Subscript("sw,v", "", false)} / 4",
                        "",
                        $"= {(2 * pos2report.Results.VSC.nSwerfV * Math.PI * (pos2report.Results.VSC.Dswv * pos2report.Results.VSC.Dswv) / 4 / 100).ToString("0.00", invC)} cm²"
                    };
                    listTabelle.Add(liste);

                    // n_link = A_s,Link / Aswh_est
                    liste = new List<string> // n_wsw
                    {
                        $"n{Subscript("sw,v,prov", "", false)}", "", "", $"= {pos2report.Results.VSC.nSwerfV} {""}"
                    };
                    listTabelle.Add(liste);
                }
                // Renders the vertical-link rows from whichever branch added them. With NK ≤ 0.5
                // and Beta ≤ 0.3, or in the layout-1 case, the list is empty here.
                WriteTableBlock(4, "", null, listTabelle, "", "", "", "", false, breiten, null);  // Überschriften
                listTabelle.Clear();
            }

            // Fall: Balkenknagge oder Balkenauflagerung - Stegbewehrung.
            else if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Balkenknagge ||
                pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Balkenauflagerung)
            {
                // Bericht schreiben - Nachweis der Bügelbewehrung am Balkenkopf
                this.WriteFLine(GeneralResource.RSProofTitle61, "Black", true, "", "14", false);

                // n_link,est platzieren
                this.WriteFLine("");
                // The beam branch writes its hint before the same assumed one-link-per-layer rows
                // as the shear corbel. The second-layer row appears only for nLayer above one.
                this.WriteFLine(GeneralResource.RSProofHint61_1);
                liste = new List<string> // a_l
                {
                    $"n{Subscript("sw,v,La1", "", false)}",
                    "", "",  $"= 1 {""}"
                };
                listTabelle.Add(liste);
                if (pos2report.Results.VHSCCS.nLayer > 1)
                {
                    liste = new List<string> // l_1
                    {
                        $"n{Subscript("sw,v,La2", "", false)}",
                        "", "",  $"= 1 {""}"
                    };
                    listTabelle.Add(liste);
                }
                WriteTableBlock(4, "", null, listTabelle, "", "", "", "", false, breiten, null);  // Überschriften
                listTabelle.Clear();

                // This hint follows the rendered link table and precedes the line that depends on
                // the application type.
                this.WriteFLine(GeneralResource.RSProofHint61_2);
                this.WriteFLine("");
                // A beam bearing prints the slab-shear note; a beam bracket prints a single "-"
                // line in its place.
                if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Balkenauflagerung)
                    this.WriteFLine(GeneralResource.RSShearReSlab); // Eine PrL Platte in Verlängerung des Balken, 1.5 * d wirkt mit. Dieser Bereich muss mit Querbewehrung vorhanden sein.
                else
                    this.WriteFLine("-");

                this.WriteFLine("");
                this.WriteFLine(GeneralResource.RSProofHint61_3);
                // betha is computed here as VEdred / VRdc rather than taken from the stored Beta.
                // For example, 240 / 200 = 1.2 adds the length and spacing rows, while 180 / 200 =
                // 0.9 shows only n_sw.
                double betha = pos2report.Results.VSRC.VEdred / pos2report.Results.VSRC.VRdc;

                // nsw,link = n_sw,v * l_sw_v / s_sw,v
                liste = new List<string> // n_wsw
                {
                    $"n{Subscript("sw", "", false)}", "", "", $"= {pos2report.Results.VSC.nSwerfV} {""}"
                };
                listTabelle.Add(liste);
                if (betha > 1)
                {
                    // l_sw prints d with the "#" pattern, rounded to a whole number without
                    // decimals. s_sw prints SwVer with one decimal.
                    liste = new List<string> // l_wsw
                    {
                        $"l{Subscript("sw", "", false)}", "", "", $"= {pos2report.Results.VCALPAR.d.ToString("#", invC)} mm"
                    };
                    listTabelle.Add(liste);
                    liste = new List<string> // s_sw,v
                    {
                        $"s{Subscript("sw", "", false)}", "", "", $"= {pos2report.Results.VSC.SwVer.ToString("0.0", invC)} mm"
                    };
                    listTabelle.Add(liste);
                }
                // Renders the link-count rows and clears the list before the frame is closed.
                WriteTableBlock(4, "", null, listTabelle, "", "", "", "", false, breiten, null);  // Überschriften
                listTabelle.Clear();
            }

            // Closes the frame opened at the start of the method, after whichever branch ran.
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");
        }

        #endregion



    }
}
