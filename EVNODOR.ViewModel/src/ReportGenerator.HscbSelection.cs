/*
 * Builds the report sections for one connection result by appending table and image markup to sb,
 * using shared state such as pos2report, invC, Tc, Tp, Bc and Hc. AddInputsToReport writes three
 * parameter tables (concrete, faceplate, load) and then a side-by-side pair of view images.
 * AddHSCBSelectionText writes the bar and bolt tables and then a figure of plate and flange images
 * with captions, and it picks the designation, bar length and counts from the bar type.
 * ResumeOfProofText writes the utilisation table, one row per check, with ratios above 1.0 marked
 * red. getHSCBBez maps a type to a designation and description pair. Each method opens and closes
 * every markup element it appends, so the methods can be called in any order and their output
 * follows that call order.
 */
#region

using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Media;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using Telerik.Windows.Controls;
using System.Windows;
using EVNODOR.Services;
using EVNODOR.ViewModel.Resources;
using System.Linq;

#endregion

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Adds the input parameters to the report.
        /// </summary>
        public void AddInputsToReport(IResultsHSCB results)
        {
            //RS Concrete Paramener 
            WriteFTextBlock(GeneralResource.RSConcreteParameter, new List<string>(), false);
            // One row list is reused for all three input tables and is cleared after each
            // WriteTableBlock call, so rows from one table never carry into the next.
            List<List<string>> rows = new List<List<string>>();

            rows.Add(new List<string>() { GeneralResource.RSConcreteStrength, "", pos2report.ConstructiveSpec.Concrete });

            // Undefined exposure class is shown as "-" rather than the enum name; any other value
            // prints its enum name.
            var expositionsKlasse = pos2report.ConstructiveSpec.Expositionsklasse == EExposureClass.Undefined ? "-" : pos2report.ConstructiveSpec.Expositionsklasse.ToString();

            rows.Add(new List<string>() { GeneralResource.Expositionsklasse, "", expositionsKlasse });
            // A BondCondition of 0 selects the first bond text; every other value, not just 1,
            // selects the second.
            rows.Add(new List<string>() { GeneralResource.RSBondCondition, "", pos2report.ConstructiveSpec.BondCondition == 0 ? GeneralResource.BondCondition1 : GeneralResource.BondCondition2 });
            // Cover is read in millimetres and printed with one decimal through invC, e.g. 35
            // becomes "35.0 [mm]".
            rows.Add(new List<string>() { GeneralResource.ConcretCover, "c" + Subscript("nom", "", false), pos2report.ConstructiveSpec.Cnom[Linear.mm].ToString("0.0", invC) + " [mm]" });
            // Only the value 1 reads as Yes; 0 or any other value reads as No.
            rows.Add(new List<string>() { GeneralResource.ReduceDeltaCdev, "", pos2report.ConstructiveSpec.ReducedDeltaCdev == 1 ? GeneralResource.Yes : GeneralResource.No });
            // The "#" format rounds to a whole number and prints nothing for zero, e.g. 299.6
            // becomes "300 [mm]" and 0 becomes " [mm]".
            rows.Add(new List<string>() { GeneralResource.RSColumnB, "b" + Subscript("col", "", false), pos2report.Geometry.Bcol[Linear.mm].ToString("#", invC) + " [mm]" });
            rows.Add(new List<string>() { GeneralResource.RSColumnH, "h" + Subscript("col", "", false), pos2report.Geometry.Hcol[Linear.mm].ToString("#", invC) + " [mm]" });
            // The Xb row is built first but added only when L2col is zero or positive; a negative
            // value leaves the row out of the table.
            var rowB = new List<string>() { GeneralResource.RSColumnXb, "X" + Subscript("b", "", false), pos2report.Geometry.L2col[Linear.mm].ToString("F0", invC) + " [mm]" };
            if (pos2report.Geometry.L2col[Linear.mm] >= 0)
                rows.Add(rowB);
            // The same column widths are reused for all three input tables.
            var colWidths = new List<int>() { 250, 100 };
            // The first argument, 3, matches the three cells in each row: description, symbol and
            // value.
            WriteTableBlock(3, "", null, rows, "", "", "", "", false, colWidths, null, "Center", "Left", "Left", "Center", null, null, false);
            rows.Clear();

            //RS HUC Parameter 
            WriteFTextBlock(GeneralResource.RSHUCParameter, new List<string>(), false);
            rows.Add(new List<string>() { GeneralResource.RSFaceplateB, "b" + Subscript("c", "", false), Bc.ToString("#", invC) + " [mm]" });
            rows.Add(new List<string>() { GeneralResource.RSFaceplateH, "h" + Subscript("c", "", false), Hc.ToString("#", invC) + " [mm]" });
            // The depth d is derived as Hc minus Y0 in millimetres, e.g. Hc 400 and Y0 50 give
            // "350 [mm]".
            rows.Add(new List<string>() { GeneralResource.RSFaceplateD, "d", (Hc - pos2report.HUC.Y0[Linear.mm]).ToString("#", invC) + " [mm]" });
            rows.Add(new List<string>() { GeneralResource.RSIncFriction, "", pos2report.HUC.FrictionInclude ? GeneralResource.Yes : GeneralResource.No });
            // Flush formwork reads Yes when DeltaT is zero or negative; any positive offset reads
            // No.
            rows.Add(new List<string>() { GeneralResource.RSFlushFormwork, "", pos2report.Geometry.DeltaT[Linear.mm] > 0 ? GeneralResource.No : GeneralResource.Yes });
            WriteTableBlock(3, "", null, rows, "", "", "", "", false, colWidths, null, "Center", "Left", "Left", "Center", null, null, false);
            rows.Clear();

            //RS Load 
            WriteFTextBlock(GeneralResource.RSLoad, new List<string>(), false);
            // Forces are printed in kN and the moment in kNm, each with one decimal through invC.
            rows.Add(new List<string>() { GeneralResource.RSLoadFEd, "V" + Subscript("Ed", "", false), pos2report.DesignLoad.Ved[Pointload.kN].ToString("0.0", invC) + " [kN]" });
            rows.Add(new List<string>() { GeneralResource.RSLoadHEd, "N" + Subscript("Ed", "", false), pos2report.DesignLoad.Ned[Pointload.kN].ToString("0.0", invC) + " [kN]" });
            rows.Add(new List<string>() { GeneralResource.RSLoadMEd, "M" + Subscript("Ed", "", false), pos2report.DesignLoad.Med[PointMoment.kNm].ToString("0.0", invC) + " [kNm]" });
            WriteTableBlock(3, "", null, rows, "", "", "", "", false, colWidths, null, "Center", "Left", "Left", "Center", null, null, false);
            rows.Clear();

            // RS Images
            var imagePath0 = pos2report.Geometry.ImagePath.Replace(".png", "_Top.png");
            var imagePath1 = pos2report.Geometry.ImagePath.Replace(".png", "_Left.png");

            // A one-row, two-cell table places the top view and the left view side by side, each
            // at 300 by 300.
            sb.Append("<Table>");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");

            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10,0\"/>", imagePath0, 300, 300));
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");

            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10,0\"/>", imagePath1, 300, 300));
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");

            sb.Append("</TableRow>");
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");
        }

        /// <summary>
        /// Writes the connection selection section: a heading, the bar table, the socket hints, the
        /// bolt table and a figure with plate and flange images. It writes nothing when results is
        /// null or its SolutionName is empty.
        /// </summary>
        private void AddHSCBSelectionText(IResultsHSCB results)
        {
            // Both tables in this section use black for the border colour and for the cell border
            // colour.
            var borderColor = "Black";
            var borderColorTC = "Black";

            // Prüfungen
            if (results == null || results.SolutionName == "")
                return;

            // Everything from here on reads results, so the null and empty-name guard above must
            // stay ahead of it.
            WriteFLine(GeneralResource.RSHSCBConnect, "Black", true, "", "14", false);
            // Six headers match the six cells of each row and the six column widths.
            List<string> headers = new List<string>() { "", GeneralResource.RSCount, GeneralResource.RSHSCBType, "Ø[mm]", "L [mm]", GeneralResource.RSMat };
            List<int> colWidths = new List<int>() { 100, 70, 120, 100, 100, 140 };
            List<List<string>> rows = new List<List<string>>();

            WriteFTextBlock(GeneralResource.RSSCBars, null, false);

            // Identifizierung der EVNODOR-B Bezeichnung
            string hscbBezeichnung;
            // hscbBezeichnungSHSB is the designation shown on the compression row. It differs from
            // the tension designation only in the SBSB case.
            string hscbBezeichnungSHSB, nachweisDetails;

            // Each type selects its designation and the bar length printed in the tables and
            // captions. SH, SHSK and S each read their own length property, SBSB adds its X and Y
            // lengths, and any other type falls back to the SH values.
            switch (results.HSCB.Type)
            {
                case EHSCBType.SH:
                    hscbBezeichnung = "EVNODOR-B SH";
                    hscbBezeichnungSHSB = hscbBezeichnung;
                    nachweisDetails = results.VProofValues.TatStablaengeSH.ToString("#");
                    break;

                case EHSCBType.SHSK:
                    hscbBezeichnung = "EVNODOR-B SD";
                    hscbBezeichnungSHSB = hscbBezeichnung;
                    nachweisDetails = results.VProofValues.TatStablaenge.ToString("#");
                    break;

                case EHSCBType.S:
                    hscbBezeichnung = "EVNODOR-B S";
                    hscbBezeichnungSHSB = hscbBezeichnung;
                    nachweisDetails = results.VProofValues.TatStablaengeS.ToString("#");
                    break;

                case EHSCBType.SBSB:
                    hscbBezeichnung = "EVNODOR-B SB";
                    // For SBSB the compression row shows the SB designation only when
                    // Druckgurtbezeichnung contains it; otherwise it shows the SH designation.
                    hscbBezeichnungSHSB = results.Druckgurtbezeichnung.Contains("EVNODOR-B SB") ? "EVNODOR-B SB" : "EVNODOR-B SH";
                    // The two lengths are summed before rounding, e.g. 300 and 250 give "550".
                    nachweisDetails = (results.VProofValues.TatStablaengeSBX + results.VProofValues.TatStablaengeSBY).ToString("#");
                    break;

                default:
                    // Default
                    hscbBezeichnung = "EVNODOR-B SH";
                    hscbBezeichnungSHSB = hscbBezeichnung;
                    nachweisDetails = results.VProofValues.TatStablaengeSH.ToString("#");
                    break;
            }

            // With one row of bars, the tension count prints as a plain number.
            var zuggurte = string.Format("{0}", results.HSCB.AnzahlZuggurt);
            // With two rows, the count is split as evenly as possible. An even count such as 6
            // gives 3 and remainder 0, so result equals divResult and prints "2x3". An odd 7 gives
            // 3 and remainder 1, so result is 4 and prints " 4+3", with the larger share first.
            if (results.VProofValues.AnzahlReihen == 2)
            {
                int divResult = Math.DivRem(results.HSCB.AnzahlZuggurt, 2, out int remainder);
                int result = divResult + remainder;
                zuggurte = result == divResult ? $"2x{result}" : $" {result}+{divResult}";
            }
            // The tension and compression rows share diameter, length and material; only the
            // label, count and designation differ.
            var row = new List<string>() { GeneralResource.RSTensionFlange, zuggurte, hscbBezeichnung, results.HSCB.Durchmesser.ToString("#"), nachweisDetails, results.HSCB.Material };
            rows.Add(row);

            row = new List<string>() { GeneralResource.RSCompressFlange, results.HSCB.AnzahlDruckgurt.ToString(), hscbBezeichnungSHSB, results.HSCB.Durchmesser.ToString("#"), nachweisDetails, results.HSCB.Material };
            rows.Add(row);
            WriteTableBlock(6, "", headers, rows, null, null, borderColor, borderColorTC, false, colWidths, null, "Right", "Right", "Left", "Center", null, null, false);
            rows.Clear();

            // The socket hint text is filled with the thread value Gewinde; the second hint is
            // fixed text.
            WriteFLine(string.Format(GeneralResource.RSMuffHint, results.HSCB.Gewinde));
            WriteFLine(GeneralResource.RSSocketThreadHint);

            WriteFTextBlock(GeneralResource.RSBolts, null, false);

            // The bolt designation is "M" plus the bar diameter, except that a diameter of 25 maps
            // to "M27", e.g. 20 gives "M20".
            var dlgBez = results.HSCB.Durchmesser != 25 ? $"M{results.HSCB.Durchmesser}" : "M27";
            var meLength = results.HSCB.MaxEinschraubtief;
            var miLength = results.HSCB.MinEinschraubtief;
            var s = results.HSCB.DiscT;
            // Each bolt length limit adds the screw-in depth to Tc, Tp and DiscT. For example, a
            // maximum depth of 30, a minimum of 20, Tc 20, Tp 15 and a disc of 4 give lsmax 69 and
            // lsmin 59.
            var lsmax = meLength + Tc + Tp + s;
            var lsmin = miLength + Tc + Tp + s;
            // SHSK doubles the bolt count, e.g. 4 tension and 4 compression bars give 16 bolts;
            // every other type gives 8 for the same bars.
            int mul = results.HSCB.Type == EHSCBType.SHSK ? 2 : 1;

            // The six bolt headers reuse the bar table's six column widths.
            headers = new List<string>() { "", GeneralResource.RSCount, GeneralResource.RSType, $"L{Subscript("s,min", "", false)} [mm]", $"L{Subscript("s,max", "", false)} [mm]", GeneralResource.RSStrengthclass };
            // When CPSleeve is exactly "fv", the suffix "U-tZn" is appended to the screw class;
            // otherwise the class is printed as stored.
            string scb = pos2report.HUC.CPSleeve == "fv" ? $"{pos2report.ConstructiveSpec.ScrewClass}U-tZn" : pos2report.ConstructiveSpec.ScrewClass;
            row = new List<string>() { "", ((results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt) * mul).ToString(), dlgBez, lsmin.ToString("0.0"), lsmax.ToString("0.0"), scb };
            rows.Add(row);
            WriteTableBlock(6, "", headers, rows, null, null, borderColor, borderColorTC, false, colWidths, null, "Right", "Right", "Left", "Center", null, null, false);
            rows.Clear();

            // RS Images
            var imagePath1 = pos2report.Geometry.ImagePath.Replace(".png", "_PP.png");
            var imagePath2 = pos2report.Geometry.ImagePath.Replace(".png", "_FP.png");
            var imagePath3 = pos2report.Geometry.ImagePath.Replace(".png", "_ZG.png");
            var imagePath4 = pos2report.Geometry.ImagePath.Replace(".png", "_DG.png");
            // A Finish starting with "A" selects the SocketA4 text; any other Finish selects the
            // SocketFvGv text, and both flange captions use it.
            var socketArt = results.HSCB.Finish.StartsWith("A") ? GeneralResource.SocketA4 : GeneralResource.SocketFvGv;

            // The whole figure sits inside a KeepTogether paragraph, and each element opened here
            // is closed at the end of the method, so any added row must keep the tags balanced.
            sb.Append("<Paragraph KeepTogether=\"True\">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
            sb.Append("<Table>");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            sb.Append("<Paragraph TextAlignment=\"Left\">");
            sb.Append("<Bold>");
            sb.Append(string.Format("EVNODOR-B P {0} (t = {1:F0} mm)", GeneralResource.RSHSCBPP, Tp));
            sb.Append("</Bold>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            // The second plate column (FP caption and image) is left out only for a Joist
            // application with an IJoist DSTV type. The same condition guards the image cell
            // below, so the header and image rows stay the same width.
            if (!(pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Joist && pos2report.HUC.DstvTyp == EDSTVTyp.IJoist))
            {
                sb.Append("<TableCell>");
                sb.Append("<Paragraph TextAlignment=\"Left\">");
                sb.Append("<Bold>");
                sb.Append(string.Format("EVNODOR-B FP {0} (t = {1:F0} mm)", GeneralResource.RSHSCBFP, Tc));
                sb.Append("</Bold>");
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
            }
            sb.Append("</TableRow>");

            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            // Plate images are 300 by 300; the flange images further down are 300 by 280.
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>", imagePath1, 300, 300));
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");
            if (!(pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Joist && pos2report.HUC.DstvTyp == EDSTVTyp.IJoist))
            {
                sb.Append("<TableCell>");
                sb.Append("<BlockUIContainer>");
                sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>", imagePath2, 300, 300));
                sb.Append("</BlockUIContainer>");
                sb.Append("</TableCell>");
            }

            sb.Append("</TableRow>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            sb.Append("<Paragraph TextAlignment=\"Left\">");
            sb.Append("<Bold>");
            // For SBSB the tension caption is Zuggurtbezeichnung as given. Other types compose
            // count, designation, diameter and length; for example 4 plus 4 SH bars of diameter 20
            // and length "300" give "8 x EVNODOR-B SH - 20 - 300".
            if (results.HSCB.Type == EHSCBType.SBSB)
            {
                sb.Append(results.Zuggurtbezeichnung);
            }
            else
            {
                sb.Append(string.Format("{0} x {1} - {2:#} - {3}", results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt, hscbBezeichnung, results.HSCB.Durchmesser, nachweisDetails));
            }
            sb.Append("</Bold>");
            sb.Append("</Paragraph>");
            sb.Append("<Paragraph TextAlignment=\"Left\">");
            sb.Append("<Bold>");
            sb.Append(results.HSCB.Material + ", " + GeneralResource.RSSocket + " " + socketArt);
            sb.Append("</Bold>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            // Only SBSB gets a second caption cell, for the compression flange; for other types
            // this caption row has one cell, while the image row below always has two.
            if (results.HSCB.Type == EHSCBType.SBSB)
            {
                sb.Append("<TableCell>");
                sb.Append("<Paragraph TextAlignment=\"Left\">");
                sb.Append("<Bold>");
                sb.Append(results.Druckgurtbezeichnung);
                sb.Append("</Bold>");
                sb.Append("</Paragraph>");
                sb.Append("<Paragraph TextAlignment=\"Left\">");
                sb.Append("<Bold>");
                sb.Append(results.HSCB.Material + ", " + GeneralResource.RSSocket + " " + socketArt);
                sb.Append("</Bold>");
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
            }

            sb.Append("</TableRow>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>", imagePath3, 300, 280));
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");
            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>", imagePath4, 300, 280));
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");

            sb.Append("</TableRow>");
            // SHSK adds an installation hint row whose single cell spans both columns.
            if (results.HSCB.Type == EHSCBType.SHSK)
            {
                sb.Append("<TableRow>");
                sb.Append("<TableCell ColumnSpan=\"2\">");
                sb.Append("<Paragraph TextAlignment=\"Left\">");
                sb.Append(GeneralResource.RSInstSD + ": " + GeneralResource.RSInstSDHint);
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
                sb.Append("</TableRow>");
            }
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");
        }

        /// <summary>
        /// Writes the proof summary table: each row holds a load, a resistance and a utilisation
        /// ratio, with ratios above 1.0 shown in red. The title and the table are written only when
        /// VProofValues is present.
        /// </summary>
        private void ResumeOfProofText(IResultsHSCB results)
        {
            var borderColor = "Black";
            var borderColorTC = "Black";
            // Three widths are given for the four columns of this table.
            var colWidths = new List<int> { 250, 150, 150 };
            List<List<string>> rows = new List<List<string>>();
            // This row is not added to rows; it is passed to WriteTableBlock as the header line.
            var row = new List<string>() { "", GeneralResource.LoadsHeader + " [kN]", GeneralResource.RSResisance + " [kN]", GeneralResource.RSUtilisation };

            // When VProofValues is null the whole section, title included, is skipped.
            if (results.VProofValues != null)
            {
                // Zugkraft EVNODOR
                var beta = results.VProofValues.VorhZugkraft_N / results.HSCB.MaxZugkraft_Frd;
                var rowData = new List<string>() { GeneralResource.RSTensionLoad + " EVNODOR-B ", results.VProofValues.VorhZugkraft_N.ToString("F1"), results.HSCB.MaxZugkraft_Frd.ToString("F1"),
                beta > 1.0 ? "<Span Foreground=\"Red\">" + beta.ToString("P", invC) + "</Span>" : beta.ToString("P", invC) };
                rows.Add(rowData);

                // Zugkraft Schraube
                beta = results.BoltData.VorhZugkraft_N / results.BoltData.MaxZugkraft_N;
                rowData = new List<string>() { GeneralResource.RSTensionLoad + " " + GeneralResource.RSBolts, results.BoltData.VorhZugkraft_N.ToString("F1"), results.BoltData.MaxZugkraft_N.ToString("F1"),
                beta > 1.0 ? "<Span Foreground=\"Red\">" + beta.ToString("P", invC) + "</Span>" : beta.ToString("P", invC) };
                rows.Add(rowData);

                // Querkraft Schraube
                beta = results.BoltData.VorhQuerkraft_V / results.BoltData.MaxQuerkraft_V;
                rowData = new List<string>() { GeneralResource.RSShearLoad + " " + GeneralResource.RSBolts, results.BoltData.VorhQuerkraft_V.ToString("F1"), results.BoltData.MaxQuerkraft_V.ToString("F1"),
                beta > 1.0 ? "<Span Foreground=\"Red\">" + beta.ToString("P", invC) + "</Span>" : beta.ToString("P", invC) };
                rows.Add(rowData);

                // Kombinierter Nachweis Schraube
                beta = results.BoltData.Nachweis;
                rowData = new List<string>() { GeneralResource.RSCombinedFailure + " " + GeneralResource.RSBolts, "", "",
                beta > 1.0 ? "<Span Foreground=\"Red\">" + beta.ToString("P", invC) + "</Span>" : beta.ToString("P", invC) };
                rows.Add(rowData);

                // Lochleibung
                beta = results.VProofValues.Lochleibung_Beta;
                rowData = new List<string>() { GeneralResource.RSShearLoad + " " + GeneralResource.RSBearingStress, results.BoltData.VorhQuerkraft_V.ToString("F1"), results.VProofValues.FbRd.ToString("F1"),
                beta > 1.0 ? "<Span Foreground=\"Red\">" + beta.ToString("P", invC) + "</Span>" : beta.ToString("P", invC) };
                rows.Add(rowData);

                // Durchstanz
                beta = results.VProofValues.Durchstanz_Beta;
                rowData = new List<string>() { GeneralResource.RSTensionLoad + " " + GeneralResource.RSPunchingShear, results.BoltData.VorhZugkraft_N.ToString("F1"), results.VProofValues.BpRd.ToString("F1"),
                beta > 1.0 ? "<Span Foreground=\"Red\">" + beta.ToString("P", invC) + "</Span>" : beta.ToString("P", invC) };
                rows.Add(rowData);

                // Zugkraft Muffe
                beta = results.MuffenData.VorhZugkraft_N / results.MuffenData.MaxZugkraft_N;
                rowData = new List<string>() { GeneralResource.RSTensionLoad + " " + GeneralResource.RSSocket, results.MuffenData.VorhZugkraft_N.ToString("F1"), results.MuffenData.MaxZugkraft_N.ToString("F1"),
                beta > 1.0 ? "<Span Foreground=\"Red\">" + beta.ToString("P", invC) + "</Span>" : beta.ToString("P", invC) };
                rows.Add(rowData);

                // Querkraft Muffe
                beta = results.MuffenData.VorhQuerkraft_V / results.MuffenData.MaxQuerkraft_V;
                rowData = new List<string>() { GeneralResource.RSShearLoad + " " + GeneralResource.RSSocket, results.MuffenData.VorhQuerkraft_V.ToString("F1"), results.MuffenData.MaxQuerkraft_V.ToString("F1"),
                beta > 1.0 ? "<Span Foreground=\"Red\">" + beta.ToString("P", invC) + "</Span>" : beta.ToString("P", invC) };
                rows.Add(rowData);

                // Kombinierter Nachweis Muffe
                beta = results.MuffenData.Nachweis;
                rowData = new List<string>() { GeneralResource.RSCombinedFailure + " " + GeneralResource.RSSocket, "", "",
                beta > 1.0 ? $"<Span Foreground=\"Red\">{beta:F2}</Span> ≥ 1.0" : $"{beta:F2}  ≤ 1.0" };
                rows.Add(rowData);

                // Lokaler Betonausbruch
                beta = results.VProofValues.LokalerBetonausbruch_Beta;
                rowData = new List<string>() { GeneralResource.RSBlowOutFailure, results.MuffenData.VorhQuerkraft_V.ToString("F1"), results.VProofValues.LokalerBetonausbruch_Vrd.ToString("F1"),
                beta > 1.0 ? "<Span Foreground=\"Red\">" + beta.ToString("P", invC) + "</Span>" : beta.ToString("P", invC) };
                rows.Add(rowData);

                // Betonkantenbruch
                beta = results.VProofValues.Betonkantenbruch_Beta;
                rowData = new List<string>() { GeneralResource.RSConcreteEdgeFailure, results.VProofValues.Betonkantenbruch_Ved.ToString("F1"), results.VProofValues.Betonkantenbruch_Vrd.ToString("F1"),
                beta > 1.0 ? "<Span Foreground=\"Red\">" + beta.ToString("P", invC) + "</Span>" : beta.ToString("P", invC) };
                rows.Add(rowData);

                // Ausgabe der Ergebnisse
                WriteFLine(GeneralResource.RSResumeTitle, "Black", true, "", "14", false);
                WriteTableBlock(4, "", row, rows, null, null, borderColor, borderColorTC, false, colWidths, null, "Right", "Right", "Left", "Left", null, null, false);
                rows.Clear();
            }
        }

        /// <summary>
        /// Maps a bar type to its designation and localized description, using the same
        /// designations as the switch in AddHSCBSelectionText; any unlisted type falls back to the
        /// SH pair.
        /// </summary>
        public Tuple<string, string> getHSCBBez(IHSCB_Data HSCB)
        {
            string hscbBezeichnung;
            string hscbBeschreibung;

            switch (HSCB.Type)
            {
                case EHSCBType.SH:
                    hscbBezeichnung = "EVNODOR-B SH";
                    hscbBeschreibung = GeneralResource.RSHSCBSHDesc;
                    break;

                case EHSCBType.SHSK:
                    hscbBezeichnung = "EVNODOR-B SD";
                    hscbBeschreibung = GeneralResource.RSHSCBSDDesc;
                    break;

                case EHSCBType.S:
                    hscbBezeichnung = "EVNODOR-B S";
                    hscbBeschreibung = GeneralResource.RSHSCBSDesc;
                    break;

                case EHSCBType.SBSB:
                    hscbBezeichnung = "EVNODOR-B SB";
                    hscbBeschreibung = GeneralResource.RSHSCBSBDesc;
                    break;

                default:
                    // Default
                    hscbBezeichnung = "EVNODOR-B SH";
                    hscbBeschreibung = GeneralResource.RSHSCBSHDesc;
                    break;
            }
            // Item1 holds the designation and Item2 holds the description.
            return Tuple.Create(hscbBezeichnung, hscbBeschreibung);
        }
    }
}
