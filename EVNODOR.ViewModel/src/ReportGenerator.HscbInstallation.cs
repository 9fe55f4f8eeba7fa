/*
 * Builds the installation part of the report for one HSCB result and appends it as flow-document
 * markup to the shared builder sb. It does this through the WriteFLine, WriteFTextBlock and
 * WriteTableBlock helpers and through direct Append calls. The method first derives order numbers,
 * tightening torque and thread text from the anchor diameter, sleeve code, material and type. It
 * then fills maxCols with label/value rows, flushes them as a table and clears the list before
 * starting the next table. After the anchor, bolt and plate tables it computes anchor and
 * plate-point coordinates, writes them into a nested table and places the drawing from
 * ExportPlateHolePattern beside them. It reads pos2report and the members Bc, Hc, Tc, Bp, Hp, Tp,
 * EO and EU but never assigns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

using EVNODOR.Contracts;
using EVNODOR.ViewModel.Resources;

using HDFrame.Measurement;


namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator: ResultViewModelBase
    {
        /// <summary>
        /// Writes the whole installation section for one result. results.HSCB, pos2report and its
        /// HUC, Geometry and ConstructiveSpec parts are used without null checks, so all of them
        /// must be set before the call.
        /// </summary>
        private void AddInstToReport(IResultsHSCB results)
        {
            // Opens a new section with a page break, so the installation part starts on a fresh
            // page after whatever was appended to sb before it.
            sb.Append("<Section BreakPageBefore=\"true\"/>");

            this.WriteFLine(EVNODOR.ViewModel.Resources.GeneralResource.RSInstTitleHSCB, "Black", true, fontzize: "16");

            // maxCols holds the rows of the table being built, one inner list per row with the
            // label first and the value second. It is cleared after each WriteTableBlock call so
            // that rows do not carry over into the next table.
            var maxCols = new List<List<string>>();
            // Column widths for the two-column tables; this same list is passed to each
            // WriteTableBlock call in the method.
            var colw = new List<int> { 200, 500 };

            // Thread text: diameter 25 is shown as M27 and any other diameter as M followed by its
            // value, so 16 gives M16. The same text labels the accessories and the bolts further
            // down.
            string ihSize = results.HSCB.Durchmesser != 25 ? $"M{results.HSCB.Durchmesser}" : "M27";
            
            // Heading for the first table. Its rows are collected in maxCols and written by the
            // first WriteTableBlock call below.
            this.WriteFTextBlock(EVNODOR.ViewModel.Resources.GeneralResource.RSAnchor, null);

            maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSAnchorSys, EVNODOR.ViewModel.Resources.GeneralResource.RSAnchorSysName });

            // Defaults that apply when the diameter is none of 12, 14, 16, 20 or 25. In that case
            // the torque stays 35 and all three order numbers stay bare prefixes with no suffix.
            int torque = 35;
            string hscbOrderNo = "1060.";
            string accessoriesOrderNo = "1060.410.";
            string hscbshOrderNo = "1060.";

            // Each diameter branch sets the torque and appends a five-digit suffix to the
            // accessories number. It also picks the SH suffix from the sleeve code, and any
            // unlisted sleeve code gets the same suffix as fv. Example: diameter 14 with sleeve A4
            // and material B500B NR gives SH 1060.852, accessories 1060.410.00005 and torque 60.
            if (results.HSCB.Durchmesser == 12)
            {
                torque = 35;
                accessoriesOrderNo = $"{accessoriesOrderNo}00004";
                switch (pos2report.HUC.CPSleeve)
                {
                    case "gv":
                        hscbshOrderNo = $"{hscbshOrderNo}730"; break;
                    case "fv":
                        hscbshOrderNo = $"{hscbshOrderNo}710"; break;
                    case "A4":
                        // Only diameters 12 and 14 make the A4 suffix depend on the material:
                        // B500B NR ends it in 2 instead of 0. For diameters 16, 20 and 25 the
                        // material is ignored.
                        hscbshOrderNo = $"{hscbshOrderNo}{((pos2report.HUC.Material == "B500B NR") ? "722" : "720")}"; break;
                    default:
                        hscbshOrderNo = $"{hscbshOrderNo}710"; break;
                }
            }
            else if (results.HSCB.Durchmesser == 14)
            {
                torque = 60;
                accessoriesOrderNo = $"{accessoriesOrderNo}00005";
                switch (pos2report.HUC.CPSleeve)
                {
                    case "gv":
                        hscbshOrderNo = $"{hscbshOrderNo}860"; break;
                    case "fv":
                        hscbshOrderNo = $"{hscbshOrderNo}840"; break;
                    case "A4":
                        hscbshOrderNo = $"{hscbshOrderNo}{((pos2report.HUC.Material == "B500B NR") ? "852" : "850")}"; break;
                    default:
                        hscbshOrderNo = $"{hscbshOrderNo}840"; break;
                }
            }
            else if (results.HSCB.Durchmesser == 16)
            {
                torque = 90;
                accessoriesOrderNo = $"{accessoriesOrderNo}00001";
                switch (pos2report.HUC.CPSleeve)
                {
                    case "gv":
                        hscbshOrderNo = $"{hscbshOrderNo}030"; break;
                    case "fv":
                        hscbshOrderNo = $"{hscbshOrderNo}010"; break;
                    case "A4":
                        hscbshOrderNo = $"{hscbshOrderNo}020"; break;
                    default:
                        hscbshOrderNo = $"{hscbshOrderNo}010"; break;
                }
            }
            else if (results.HSCB.Durchmesser == 20)
            {
                torque = 180;
                accessoriesOrderNo = $"{accessoriesOrderNo}00002";
                switch (pos2report.HUC.CPSleeve)
                {
                    case "gv":
                        hscbshOrderNo = $"{hscbshOrderNo}060"; break;
                    case "fv":
                        hscbshOrderNo = $"{hscbshOrderNo}040"; break;
                    case "A4":
                        hscbshOrderNo = $"{hscbshOrderNo}050"; break;
                    default:
                        hscbshOrderNo = $"{hscbshOrderNo}040"; break;
                }
            }
            else if (results.HSCB.Durchmesser == 25)
            {
                torque = 420;
                accessoriesOrderNo = $"{accessoriesOrderNo}00003";
                switch (pos2report.HUC.CPSleeve)
                {
                    case "gv":
                        hscbshOrderNo = $"{hscbshOrderNo}090"; break;
                    case "fv":
                        hscbshOrderNo = $"{hscbshOrderNo}070"; break;
                    case "A4":
                        hscbshOrderNo = $"{hscbshOrderNo}080"; break;
                    default:
                        hscbshOrderNo = $"{hscbshOrderNo}070"; break;
                }
            }

            // hscbOrderNo is filled from a separate table for each type, and type H simply reuses
            // the SH number. The SH number is computed for every type because the two-line type B
            // item below prints it as well.
            if (results.HSCB.Type == EHSCBType.HSCB_H)
            {
                hscbOrderNo = hscbshOrderNo;
            }
            else if (results.HSCB.Type == EHSCBType.HSCB_D)
            {
                // Types D, S and B follow the same diameter and sleeve pattern as the SH table and
                // differ only in their three-digit suffixes. A diameter outside the list leaves
                // hscbOrderNo at 1060. with no suffix.
                if (results.HSCB.Durchmesser == 12)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}790"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}770"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}{((pos2report.HUC.Material == "B500B NR") ? "782" : "780")}"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}770"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 14)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}920"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}900"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}{((pos2report.HUC.Material == "B500B NR") ? "912" : "910")}"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}900"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 16)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}230"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}210"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}220"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}210"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 20)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}260"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}240"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}250"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}240"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 25)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}290"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}270"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}280"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}270"; break;
                    }
                }
            }
            else if (results.HSCB.Type == EHSCBType.HSCB_S)
            {
                if (results.HSCB.Durchmesser == 12)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}830"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}810"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}{((pos2report.HUC.Material == "B500B NR") ? "822" : "820")}"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}810"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 14)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}950"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}930"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}{((pos2report.HUC.Material == "B500B NR") ? "942" : "940")}"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}930"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 16)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}330"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}310"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}320"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}310"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 20)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}360"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}340"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}350"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}340"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 25)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}390"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}370"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}380"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}370"; break;
                    }
                }
            }
            else if (results.HSCB.Type == EHSCBType.HSCB_B)
            {
                if (results.HSCB.Durchmesser == 12)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}760"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}740"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}{((pos2report.HUC.Material == "B500B NR") ? "752" : "750")}"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}740"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 14)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}890"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}870"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}{((pos2report.HUC.Material == "B500B NR") ? "882" : "880")}"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}870"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 16)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}130"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}110"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}120"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}110"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 20)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}160"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}140"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}150"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}140"; break;
                    }
                }
                else if (results.HSCB.Durchmesser == 25)
                {
                    switch (pos2report.HUC.CPSleeve)
                    {
                        case "gv":
                            hscbOrderNo = $"{hscbOrderNo}190"; break;
                        case "fv":
                            hscbOrderNo = $"{hscbOrderNo}170"; break;
                        case "A4":
                            hscbOrderNo = $"{hscbOrderNo}180"; break;
                        default:
                            hscbOrderNo = $"{hscbOrderNo}170"; break;
                    }
                }
            }

            // Adds the item row. The count is tension plus compression anchors, and the length
            // property read from VProofValues depends on the type. A Type that matches none of the
            // four branches adds no item row at all.
            if (results.HSCB.Type == EHSCBType.HSCB_H)
            {
                // For type H, material B500B NR switches the designation to the A4-B500BNR
                // variant, and any other material prints the plain SH designation. Lengths are
                // rounded to whole millimetres by F0.
                maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSItemName, pos2report.HUC.Material == "B500B NR" ? $"{results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt} x EVNODOR-B SH {results.HSCB.Durchmesser}-A4-B500BNR, " + $"L = {results.VProofValues.TatStablaengeSH:F0} mm, {EVNODOR.ViewModel.Resources.GeneralResource.OrderNo} {hscbOrderNo}" : $"{results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt} x EVNODOR-B SH {results.HSCB.Durchmesser}, " + $"L = {results.VProofValues.TatStablaengeSH:F0} mm, {EVNODOR.ViewModel.Resources.GeneralResource.OrderNo} {hscbOrderNo}" });
            }
            else if (results.HSCB.Type == EHSCBType.HSCB_D)
            {
                maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSItemName, $"{results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt} x EVNODOR-B SD {results.HSCB.Durchmesser}, " + $"L = {results.VProofValues.TatStablaenge:F0} mm," + $" {EVNODOR.ViewModel.Resources.GeneralResource.OrderNo} {hscbOrderNo}"});
            }
            else if (results.HSCB.Type == EHSCBType.HSCB_S)
            {
                maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSItemName, $"{results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt} x EVNODOR-B S {results.HSCB.Durchmesser}, " + $"L = {results.VProofValues.TatStablaengeS:F0} mm, {EVNODOR.ViewModel.Resources.GeneralResource.OrderNo} {hscbOrderNo}" });
            }
            else if (results.HSCB.Type == EHSCBType.HSCB_B)
            {
                // For type B the designation text decides the layout. If Druckgurtbezeichnung
                // contains EVNODOR-B SB, all anchors are listed as one SB line. Otherwise the
                // tension anchors are listed as SB and the compression anchors as SH, the latter
                // with the SH order number.
                if (results.Druckgurtbezeichnung.Contains("EVNODOR-B SB"))
                {
                    // dBr is ten times the diameter, so diameter 16 prints dBr = 160 mm.
                    maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSItemName, $"{results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt} x EVNODOR-B SB {results.HSCB.Durchmesser} / " + $"x = {results.VProofValues.TatStablaengeSBX:F0} mm / " + $"y = {results.VProofValues.TatStablaengeSBY:F0} mm / " + $"dBr = {results.HSCB.Durchmesser * 10:F0} mm - 90°, " + $"{EVNODOR.ViewModel.Resources.GeneralResource.OrderNo} {hscbOrderNo}" });
                }
                else
                {
                    maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSItemName, $"{results.HSCB.AnzahlZuggurt} x EVNODOR-B SB {results.HSCB.Durchmesser} / " + $"x = {results.VProofValues.TatStablaengeSBX:F0} mm / " + $"y = {results.VProofValues.TatStablaengeSBY:F0} mm / " + $"dBr = {results.HSCB.Durchmesser * 10:F0} mm - 90°, " + $"{EVNODOR.ViewModel.Resources.GeneralResource.OrderNo} {hscbOrderNo}" });
                    maxCols.Add(new List<string> { "", $"{results.HSCB.AnzahlDruckgurt} x EVNODOR-B SH {results.HSCB.Durchmesser}, " + $"L = {results.VProofValues.TatStablaengeSH:F0} mm, " + $"{EVNODOR.ViewModel.Resources.GeneralResource.OrderNo} {hscbshOrderNo}" });
                }
            }

            // RSMuffHint is a format string that is filled with the thread value from
            // results.HSCB.Gewinde.
            maxCols.Add(new List<string> { "", string.Format(EVNODOR.ViewModel.Resources.GeneralResource.RSMuffHint, results.HSCB.Gewinde) });
            // Screw-in depth range printed with one decimal. The same two values are the first
            // term of the bolt length formulas further down.
            maxCols.Add(new List<string> { "", $"{EVNODOR.ViewModel.Resources.GeneralResource.RSScrewInDepthSocket} " + $"min / max = {results.HSCB.MinEinschraubtief:F1} mm / {results.HSCB.MaxEinschraubtief:F1} mm" });

            // Type D counts two bolts, accessories and washers per anchor, and every other type
            // counts one. Example: 3 tension and 2 compression D anchors give 10 of each.
            int hscbNumsPerRow = results.HSCB.Type == EHSCBType.HSCB_D ? 2 : 1;

            // A positive DeltaT in millimetres adds the three accessory rows. Zero or a negative
            // value omits them.
            if (pos2report.Geometry.DeltaT[Linear.mm] > 0)
            {
                maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSAccessories, $"{(results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt) * hscbNumsPerRow} x {EVNODOR.ViewModel.Resources.GeneralResource.RSHSCBFlachkopf}" });
                maxCols.Add(new List<string> { "", $"{ihSize}, {EVNODOR.ViewModel.Resources.GeneralResource.OrderNo} {accessoriesOrderNo}" });
                maxCols.Add(new List<string> { "", EVNODOR.ViewModel.Resources.GeneralResource.RSAccessoriesSeal });
            }

            // Uses the same DeltaT test as the accessories: a positive value selects FormWorkFix2,
            // and anything else selects FormWorkFix1.
            maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSAnchorForworkFix, (pos2report.Geometry.DeltaT[Linear.mm] > 0 ? EVNODOR.ViewModel.Resources.GeneralResource.RSAnchorFormWorkFix2 : EVNODOR.ViewModel.Resources.GeneralResource.RSAnchorFormWorkFix1) });
            maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSInstInstruct, EVNODOR.ViewModel.Resources.GeneralResource.RSInstDoc});
            maxCols.Add(new List<string> { "", EVNODOR.ViewModel.Resources.GeneralResource.RSInstReHint });

            // The extra reinforcement hint is added only when L2col lies strictly between 0 and
            // fifteen times MuffenData.Laenge. Example: Laenge 40 gives a limit of 600, so L2col
            // 500 adds the row while 0 or 600 do not.
            if (pos2report.Geometry.L2col[Linear.mm] < results.MuffenData.Laenge * 15 && pos2report.Geometry.L2col[Linear.mm] > 0)
            {
                maxCols.Add(new List<string> { "", EVNODOR.ViewModel.Resources.GeneralResource.RSInstSusReHint });
            }

            // Type B adds its own reinforcement hint row after the optional hint above.
            if (results.HSCB.Type == EHSCBType.HSCB_B)
            {
                maxCols.Add(new List<string> { "", EVNODOR.ViewModel.Resources.GeneralResource.RSInstSBHReint });
            }

            // The corrosion note is the last row of the anchor table.
            maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSNote, EVNODOR.ViewModel.Resources.GeneralResource.RSCorrosionHint });

            // Flushes the anchor table. The Clear that follows is needed because maxCols is reused
            // for the bolt table.
            this.WriteTableBlock(2, "", null, maxCols, "", "", "", "", false, colw, null, "Center", "Left", "Left", "Center");
            maxCols.Clear();

            this.WriteFTextBlock(EVNODOR.ViewModel.Resources.GeneralResource.RSBoltAndDisc, null);

            // Coating texts for the bolts and washers come from the sleeve code. fv uses the FV
            // text for both and gv leaves both empty. A4 uses the A4 texts. Any other code keeps
            // the FV sleeve text from this initial value and leaves the bolt text empty.
            string cpSleeveCoat = EVNODOR.ViewModel.Resources.GeneralResource.CPSleeveFV;
            string cpScrewCoat = "";
            switch (pos2report.HUC.CPSleeve)
            {
                case "fv":
                    cpSleeveCoat = EVNODOR.ViewModel.Resources.GeneralResource.CPSleeveFV;
                    cpScrewCoat = cpSleeveCoat;
                    break;
                case "gv":
                    cpSleeveCoat = "";
                    break;
                case "A4":
                    cpSleeveCoat = EVNODOR.ViewModel.Resources.GeneralResource.CPSleeveA4;
                    cpScrewCoat = EVNODOR.ViewModel.Resources.GeneralResource.CPScrewA4;
                    break;
                default:
                    break;
            }
            // Sleeve fv appends U to the screw class and puts the tZn marker into the sample
            // designation. Every other sleeve code prints the class unchanged and leaves az empty.
            string boltClass = pos2report.HUC.CPSleeve == "fv" ? pos2report.ConstructiveSpec.ScrewClass + "U" : pos2report.ConstructiveSpec.ScrewClass;
            // The bolt count uses the same per-anchor factor as the accessories, so type D doubles
            // it.
            maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSBolts, $"{(results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt) * hscbNumsPerRow} x {ihSize} - {boltClass}, {cpScrewCoat}" });
            string az = pos2report.HUC.CPSleeve == "fv" ? $"- tZn" : "";
            maxCols.Add(new List<string> { "", $"{string.Format(EVNODOR.ViewModel.Resources.GeneralResource.RSBoltSample, ihSize, boltClass, az)}" });

            // The bolt length is the sum of the screw-in depth, dTWscH, Tp and the disc thickness.
            // dTWscH defaults to Tc.
            double dTEsMax = results.HSCB.MaxEinschraubtief;
            double dTEsMin = results.HSCB.MinEinschraubtief;
            double dTDGMin = results.HSCB.DiscT;
            double dTWscH = Tc;

            // In the DSTV combination, dTWscH comes from the DSTV bolt size instead of Tc. Size 16
            // gives 9, and 20 gives 10, or 12 when DstvBez contains H. Sizes 24 and 27 give 12,
            // and any other size keeps Tc.
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FPDSTV_PPDSTV && pos2report.HUC.DstvTyp == EDSTVTyp.FPRHSCI_PPRHSCI)
            {
                switch (results.DSTV.M)
                {
                    case 16: dTWscH = 9.0; break;
                    case 20: dTWscH = 10.0;
                        if (pos2report.HUC.DstvBez.Contains('H')) dTWscH = 12.0; break;
                    case 24:
                    case 27: dTWscH = 12.0; break;
                }
            }

            // The minimum and maximum lengths share the last three terms and differ only in the
            // screw-in depth. Example: depths 20.0 and 30.0 with dTWscH 10, Tp 15 and disc 4.0
            // give 49.0 mm and 59.0 mm.
            double hsCbBoltedMax = dTEsMax + (dTWscH + 0.0) + Tp + dTDGMin;
            double hsCbBoltedMin = dTEsMin + (dTWscH + 0.0) + Tp + dTDGMin;

            // The printed formula lists Tp before dTWscH, which leaves the sum unchanged. Those
            // two terms use F0 while the total uses F1, so fractional values appear rounded in the
            // formula text but stay exact in the printed result.
            maxCols.Add(new List<string> { "", $"min. {EVNODOR.ViewModel.Resources.GeneralResource.RSBoltLen} L{Subscript("s,min")} = {dTEsMin:F1} + {Tp:F0} + {dTWscH:F0}" + $" + {dTDGMin:F1} = {hsCbBoltedMin:F1} mm" });
            maxCols.Add(new List<string> { "", $"max. {EVNODOR.ViewModel.Resources.GeneralResource.RSBoltLen} L{Subscript("s,max")} = {dTEsMax:F1} + {Tp:F0} + {dTWscH:F0}" + $" + {dTDGMin:F1} = {hsCbBoltedMax:F1} mm" });

            // The format "#" rounds the hole diameter to a whole number and yields an empty string
            // when it is zero.
            string washerInfo = string.Format(EVNODOR.ViewModel.Resources.GeneralResource.RSWasherInfo, results.HSCB.Lochdurchmesser.ToString("#"), cpSleeveCoat);
            maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSWasher, $"{(results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt) * hscbNumsPerRow} x {washerInfo}" });

            // The torque comes from the diameter switch at the top of the method.
            maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSInstTorque, $"{string.Format(EVNODOR.ViewModel.Resources.GeneralResource.RSInstTorqueHint, torque, Subscript("A,Handfest"))}" });

            // Only type D gets the extra SD instruction row, which goes with its doubled bolt and
            // washer counts.
            if (results.HSCB.Type == EHSCBType.HSCB_D)
            {
                maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSInstSD, EVNODOR.ViewModel.Resources.GeneralResource.RSInstSDHint });
            }

            // Flushes the bolt and washer table and clears maxCols for the plate tables.
            this.WriteTableBlock(2, "", null, maxCols, "", "", "", "", false, colw, null, "Center", "Left", "Left", "Center");
            maxCols.Clear();

            // Figure and table
            var hscbPts = new List<System.Windows.Point>();
            var fpPts = new List<System.Windows.Point>();

            // wscLen holds Bcol in millimetres. It is used only to compute center when IsFPMittig
            // is set.
            double wscLen = pos2report.Geometry.Bcol[Linear.mm];
            // wspX and wspY are half the difference of Bp and Bc, and of Hp and Hc. They offset
            // each anchor position in the non-DSTV pattern.
            double wspX = (Bp - Bc) / 2.0;
            double wspY = (Hp - Hc) / 2.0;
            // center is subtracted from every non-DSTV anchor x. It is half of wscLen minus Bc
            // when IsFPMittig is true, and R1 in mm otherwise.
            var center = pos2report.HUC.IsFPMittig ? (wscLen - Bc) / 2 : pos2report.HUC.R1[Linear.mm];

            string cpSleeve = pos2report.HUC.CPSleeve;
            // The hole text uses 27 for diameter 25, as ihSize does. Example: diameter 16 with
            // sleeve fv prints 16.31 with tolerance +0/-0.26, gv prints 16.20 with +0/-0.20, and
            // any other sleeve prints 16.15±0.1.
            int boltDiameter_mm = results.HSCB.Durchmesser == 25 ? 27 : results.HSCB.Durchmesser;
            string wspHoleDia = $"{boltDiameter_mm:F0}";
            if (cpSleeve == "fv")
            {
                wspHoleDia = $"{boltDiameter_mm:F0}.31 {Superscript("+0")}{Subscript("-0.26")}";
            }
            else if (cpSleeve == "gv")
            {
                wspHoleDia = $"{boltDiameter_mm:F0}.20 {Superscript("+0")}{Subscript("-0.20")}";
            }
            else
            {
                wspHoleDia = $"{boltDiameter_mm:F0}.15±0.1";
            }

            // Same condition as the dTWscH override. When it is true, the face plate table is
            // skipped and ExportPlateHolePattern receives false for its last argument.
            bool hidePPInfo = pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FPDSTV_PPDSTV && pos2report.HUC.DstvTyp == EDSTVTyp.FPRHSCI_PPRHSCI;

            if (!hidePPInfo)
            {
                // The face plate table shows the hole diameter as an upper limit taken from
                // Lochdurchmesser.
                this.WriteFTextBlock(EVNODOR.ViewModel.Resources.GeneralResource.RSHSCBFP, null);

                maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSOrder, EVNODOR.ViewModel.Resources.GeneralResource.RSOrderInfoFP});
                maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSFacePlateSize, $"b{Subscript("c")} = {Bc:F0} x h{Subscript("c")} = {Hc:F0} x t{Subscript("c")} = {Tc:F0} mm ({EVNODOR.ViewModel.Resources.GeneralResource.RSFacePlateTHint})" });
                maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSHoleDia, $"d{Subscript("0")} ≤ {results.HSCB.Lochdurchmesser:F0} mm ({EVNODOR.ViewModel.Resources.GeneralResource.RSHoleDiaHint})" });
                this.WriteTableBlock(2, "", null, maxCols, "", "", "", "", false, colw, null, "Center", "Left", "Left", "Center");
                maxCols.Clear();
            }

            // The position plate table is written in every case, after the optional face plate
            // table.
            this.WriteFTextBlock(EVNODOR.ViewModel.Resources.GeneralResource.RSHSCBPP, null);

            // CPSleeve must be non-null here because StartsWith is called on it. Any code that
            // starts with A, such as A4, selects the A4 ordering text.
            maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSOrder, cpSleeve.StartsWith("A") ? EVNODOR.ViewModel.Resources.GeneralResource.RSOrderInfoPP_A4 : EVNODOR.ViewModel.Resources.GeneralResource.RSOrderInfoPP});
            maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSPosPlateSize, $"b{Subscript("p")} = {Bp:F0} x h{Subscript("p")} = {Hp:F0}" + $" x t{Subscript("p")} = {Tp:F0} mm ({EVNODOR.ViewModel.Resources.GeneralResource.RSPosPlateTHint})"});
            maxCols.Add(new List<string> { EVNODOR.ViewModel.Resources.GeneralResource.RSHoleDia, $"d{Subscript("0")} = " + wspHoleDia + " mm" });
            this.WriteTableBlock(2, "", null, maxCols, "", "", "", "", false, colw, null, "Center", "Left", "Left", "Center");
            maxCols.Clear();

            // Hole Pattern
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FPDSTV_PPDSTV)
            {
                // In the DSTV case the points come from results.DSTV. Each point is shifted by
                // half Bc in x and half Hc in y, and its Y is negated. Example: point (40, 30)
                // with Bc 200 and Hc 300 becomes (-60, 120). At least one DSTV point is required.
                var hscbCount = results.DSTV.hscbPts.Count;
                var colCount = results.DSTV.col;

                // List 2D HSCB Points
                for (int i = 0; i < hscbCount; i++)
                {
                    hscbPts.Add(new System.Windows.Point(results.DSTV.hscbPts[i].X - (Bc / 2.0), -results.DSTV.hscbPts[i].Y + (Hc / 2.0)));
                }

                // List PP Points
                if (colCount > 2)
                {
                    // With more than two columns there are four plate points. Their x values are
                    // the midpoints of the first two and of the last two points among the first
                    // colCount points, and their y values come from the first and last points.
                    // This reads the first colCount points as one row, so hscbCount must be at
                    // least colCount.
                    var pt1X = (results.DSTV.hscbPts[0].X + results.DSTV.hscbPts[1].X) / 2.0 - (Bc / 2.0);  //assume pt 0 and 1
                    var pt1Y = -results.DSTV.hscbPts[0].Y + (Hc / 2.0);
                    var pt2X = (results.DSTV.hscbPts[colCount - 2].X + results.DSTV.hscbPts[colCount - 1].X) / 2.0 - (Bc / 2.0);
                    var pt2Y = -results.DSTV.hscbPts[hscbCount - 1].Y + (Hc / 2.0);
                    fpPts.Add(new System.Windows.Point(pt1X, pt1Y));
                    fpPts.Add(new System.Windows.Point(pt2X, pt1Y));
                    fpPts.Add(new System.Windows.Point(pt1X, pt2Y));
                    fpPts.Add(new System.Windows.Point(pt2X, pt2Y));
                }
                else
                {
                    // With one or two columns both plate points lie on x = 0, at the y of the
                    // first and of the last DSTV point.
                    fpPts.Add(new System.Windows.Point(0, -results.DSTV.hscbPts[0].Y + (Hc / 2.0)));
                    fpPts.Add(new System.Windows.Point(0, -results.DSTV.hscbPts[hscbCount - 1].Y + (Hc / 2.0)));
                }
            }
            else
            {
                // Outside DSTV, wspAnz is the number of tension anchors per row. With two rows it
                // is half the count rounded up: 5 gives DivRem 2 with remainder 1, so 3 anchors in
                // the first row and 2 in the second.
                var wspAnz = results.HSCB.AnzahlZuggurt;
                if (results.VProofValues.AnzahlReihen == 2) { wspAnz = Math.DivRem(wspAnz, 2, out int rem) + rem; }

                int wsx = 0;
                // Fills hscbPts with (0,0) for every anchor so that the loop below can assign by
                // index. Any entry the loop does not reach stays (0,0).
                for (int i = 0; i < results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt; i++) { hscbPts.Add(new System.Windows.Point()); }

                for (int i = 0; i < wspAnz; i++)
                {
                    // x is the tension position from ZuggurtPts plus wspX, minus center and half
                    // Bp. The y of the first row is built from wspY, EO and half Hp.
                    var x = wspX + results.HSCB.ZuggurtPts[i] - center - (Bp / 2.0);
                    var y = wspY + EO - (Hp / 2.0);
                    hscbPts[i] = new System.Windows.Point(x, y);
                    // The second-row anchor takes index wspAnz + i with the same x, but only while
                    // that index is still a tension anchor. With 5 tension anchors, i = 0 and 1
                    // fill indices 3 and 4, and i = 2 adds none.
                    if (results.VProofValues.AnzahlReihen == 2 && wspAnz + i < results.HSCB.AnzahlZuggurt)
                    {
                        y += pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FPDSTV_PPDSTV ? results.DSTV.e3 : results.HSCB.Fusshoehe;
                        hscbPts[wspAnz + i] = new System.Windows.Point(x, y);
                    }

                    // A nonzero DruckgurtPts entry adds a compression anchor at this i's x, on the
                    // y built from Hc and EU. wsx packs these anchors in order after the tension
                    // anchors, so the index need not equal AnzahlZuggurt + i. DruckgurtPts must
                    // have at least wspAnz entries.
                    if (results.HSCB.DruckgurtPts[i] != 0)
                    {
                        y = wspY + Hc - EU - (Hp / 2.0);
                        hscbPts[results.HSCB.AnzahlZuggurt + wsx] = new System.Windows.Point(x, y);
                        wsx++;
                    }
                }

                // List PP Points
                if (wspAnz > 2)
                {
                    // With more than two anchors per row, x1 is the midpoint of the first two
                    // tension anchors in the same shifted frame. x2 mirrors it about 0, which
                    // gives four plate points on the EO and EU rows.
                    var x1 = wspX + results.HSCB.ZuggurtPts[0] - center + (results.HSCB.ZuggurtPts[1] - results.HSCB.ZuggurtPts[0]) / 2.0 - (Bp / 2.0);

                    var y1 = wspY + EO - (Hp / 2.0);
                    var x2 = -x1;
                    var y2 = wspY + Hc - EU - (Hp / 2.0);

                    fpPts.Add(new System.Windows.Point(x1, y1));
                    fpPts.Add(new System.Windows.Point(x2, y1));
                    fpPts.Add(new System.Windows.Point(x1, y2));
                    fpPts.Add(new System.Windows.Point(x2, y2));
                }
                else
                {
                    // With two or fewer anchors per row, both plate points lie on x = 0. With
                    // exactly two they share the anchor rows' y. With fewer, each is moved by half
                    // Fusshoehe toward the middle.
                    var x1 = 0.0;
                    var y1 = wspAnz == 2 ? wspY + EO - (Hp / 2.0) : wspY + EO + results.HSCB.Fusshoehe / 2.0 - (Hp / 2.0);

                    fpPts.Add(new System.Windows.Point(x1, y1));

                    y1 = wspAnz == 2 ? wspY + Hc - EU - (Hp / 2.0) : wspY + Hc - EU - results.HSCB.Fusshoehe / 2.0 - (Hp / 2.0);

                    fpPts.Add(new System.Windows.Point(x1, y1));
                }
            }

            // Builds the drawing from both point lists, using the same Bc, Hc, Bp, Hp, EO and EU
            // values as the coordinates. The last flag carries hidePPInfo inverted.
            var dom = ExportPlateHolePattern(hscbPts, fpPts, results.HSCB.Lochdurchmesser, Bc, Hc, Bp, Hp, EO, EU, true, !hidePPInfo);
            var domHeight = dom.Attribute("Height")?.Value;

            // useTable is set to true, so the KeepTogether paragraph and the outer figure are
            // opened here and closed at the end. These two blocks must stay paired or the markup
            // would be unbalanced.
            bool useTable = true;
            if (useTable)
            {
                sb.Append("<Paragraph KeepTogether=\"True\">");
                sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
            }

            // Outer two-column table: the left cell holds the coordinate table and the right cell
            // holds the drawing.
            sb.Append("<Table CellSpacing=\"0\">");
            sb.Append("<Table.Columns>");
            sb.Append("<TableColumn Width=\"380\"/>");
            sb.Append("<TableColumn Width=\"320\"/>");
            sb.Append("</Table.Columns>");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            // Inner bordered table with three columns for label, x and y. Its first row spans all
            // three columns and carries the title.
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
            sb.Append(EVNODOR.ViewModel.Resources.GeneralResource.RSHoleCoord ?? "");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append(EVNODOR.ViewModel.Resources.GeneralResource.RSNailHole ?? "");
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

            // Plate point rows get an empty, borderless label cell. Coordinates go through
            // string.Format with "{0}", so the doubles print unrounded in the current culture.
            for (int i = 0; i < fpPts.Count; i++)
            {
                sb.Append("<TableRow>");
                sb.Append("<TableCell>");
                sb.Append("</TableCell>");
                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                sb.Append("<Paragraph TextAlignment=\"Center\">");
                sb.Append(string.Format("{0}", fpPts[i].X));
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                sb.Append("<Paragraph TextAlignment=\"Center\">");
                sb.Append(string.Format("{0}", fpPts[i].Y));
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
                sb.Append("</TableRow>");
            }

            // Heading row for the anchor block, which repeats the x and y captions under the
            // anchor label.
            sb.Append("<TableRow>");
            sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append(EVNODOR.ViewModel.Resources.GeneralResource.RSAnchor ?? "");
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

            // Anchors are numbered from 1 in hscbPts order. Outside DSTV that order lists tension
            // anchors first and then compression anchors in the order wsx packed them.
            for (int i = 0; i < hscbPts.Count; i++)
            {
                sb.Append("<TableRow>");
                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                sb.Append("<Paragraph TextAlignment=\"Center\">");
                sb.Append(string.Format("{0}", (i + 1)));
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                sb.Append("<Paragraph TextAlignment=\"Center\">");
                sb.Append(string.Format("{0}", hscbPts[i].X));
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                sb.Append("<Paragraph TextAlignment=\"Center\">");
                sb.Append(string.Format("{0}", hscbPts[i].Y));
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
                sb.Append("</TableRow>");
            }

            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");
            sb.Append("</TableCell>");
            sb.Append("<TableCell>");
            sb.Append("<Paragraph>");
            // The drawing sits in a 300 by 300 figure in the right cell, and sb.Append(dom)
            // inserts its text form.
            sb.Append("<Figure HorizontalAnchor=\"ColumnLeft\" Height=\"" + 300 + "\" Width=\"" + 300 + "\">");
            sb.Append("<Paragraph>");
            sb.Append(dom);
            sb.Append("</Paragraph>");
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");

            // Closes the figure and the paragraph that were opened under the same useTable test
            // above.
            if (useTable)
            {
                sb.Append("</Figure>");
                sb.Append("</Paragraph>");
            }
        }
    }
}
