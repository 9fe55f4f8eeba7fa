/*
 * Builds the HSCC section of a report by appending flow-document markup to the shared sb builder
 * and by passing row lists to WriteTableBlock and text to WriteFLine. AddHSCCImages writes one
 * kept-together figure made of two captioned drawing tables, whose image paths come from
 * pos2report.Geometry.ImagePath, followed by a plate-size hint line. AddHSCCInputsToReport fills
 * one list of three-string rows, writes it as a titled block, clears it and refills it for the
 * next block. Both methods turn the anchor type of results.HSCB into product text with a switch.
 * The inputs method also reads pos2report for geometry, material, sleeve and load values.
 */
using System;
using System.Collections.Generic;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.ViewModel.Resources;

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Appends the drawing figure for one corbel result. The figure holds a caption-and-image
        /// table for the anchors, a heading line, and a second table with front and side views.
        /// After the figure it writes a hint line with the load plate dimensions.
        /// </summary>
        private void AddHSCCImages(IResultsHSCC results)
        {
            // A null result or an empty solution name leaves the report unchanged. Nothing is
            // appended and neither WriteFLine call runs.
            if (results == null || results.SolutionName=="")
                return;

            // The Paragraph and Figure opened here stay open across both tables and the heading
            // line. They are closed only after the second table, so every append in between lands
            // inside the figure and must stay paired with the two closing appends.
            sb.Append("<Paragraph KeepTogether=\"True\">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            // Picks the product text and the value shown after the diameter in the caption. Each
            // known type reads its own VHSCBPFVAL field, and SB adds its X and Y values, so 300
            // and 200 give "500". Any other type falls back to the SH text and field. The "#"
            // format rounds to a whole number and turns zero into an empty string.
            string type;
            string diameter;
            switch (results.HSCB.Type)
            {
                case EHSCBType.SH:
                    type = "EVNODOR-B SH";
                    diameter = results.VHSCBPFVAL.TatStablaengeSH.ToString("#");
                    break;
                case EHSCBType.SD:
                    type = "EVNODOR-B SD";
                    diameter = results.VHSCBPFVAL.TatStablaenge.ToString("#");
                    break;
                case EHSCBType.S:
                    type = "EVNODOR-B S";
                    diameter = results.VHSCBPFVAL.TatStablaengeS.ToString("#");
                    break;
                case EHSCBType.SB:
                    type = "EVNODOR-B SB";
                    diameter = (results.VHSCBPFVAL.TatStablaengeSBX + results.VHSCBPFVAL.TatStablaengeSBY).ToString("#");
                    break;
                default:
                    type = "EVNODOR-B SH";
                    diameter = results.VHSCBPFVAL.TatStablaengeSH.ToString("#");
                    break;
            }
            // Each drawing path is the geometry image path with ".png" replaced by a suffix, so
            // "pos.png" becomes "pos_PP.png", "pos_FP.png", "pos_ZG.png", "pos_DG.png" and
            // "pos_HSCC.png". Replace acts on every occurrence, and a path without ".png" is used
            // unchanged for all five images.
            var imgPP = pos2report.Geometry.ImagePath;
            imgPP = imgPP.Replace(".png", "_PP.png");

            var imgFP = pos2report.Geometry.ImagePath;
            imgFP = imgFP.Replace(".png", "_FP.png");

            var imgZG = pos2report.Geometry.ImagePath;
            imgZG = imgZG.Replace(".png", "_ZG.png");

            var imgDG = pos2report.Geometry.ImagePath;
            imgDG = imgDG.Replace(".png", "_DG.png");

            var imgDraw = pos2report.Geometry.ImagePath;
            imgDraw = imgDraw.Replace(".png", "_HSCC.png");

            // The socket text depends only on the first letter of the finish. A finish starting
            // with "A" selects the A4 text, and any other finish selects the shared FV/GV text.
            // The same value goes into the material line of the tension caption and of the
            // optional BarSB caption.
            var socket = results.HSCB.Finish.StartsWith("A") ? GeneralResource.SocketA4 : GeneralResource.SocketFvGv;

            // The first table starts with a caption row of two cells, then an image row with the
            // PP drawing in the first cell and the ZG drawing in the second.
            sb.Append("<Table CellSpacing=\"0\">");
            sb.Append("<TableRowGroup>");

            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append("<Bold>");
            // Plate thickness is printed with F0, so 14.6 gives "t = 15 mm".
            sb.Append($"HSCC P {GeneralResource.RSHSCBPP} (t = {results.HSCC.PPlateThickness:F0} mm)");
            sb.Append("</Bold>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");

            sb.Append("<TableCell>");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append("<Bold>");
            // For SB the caption is the prebuilt tension chord name. Other types build the caption
            // from the sum of tension and compression anchor counts, the type, the diameter and
            // the length. For example, 2 + 2, SH, 16 and 400 gives "4 EVNODOR-B SH - 16 - 400".
            sb.Append(results.HSCB.Type==EHSCBType.SB? results.Zuggurtbezeichnung: $"{results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt} {type} - {results.HSCB.Durchmesser:#} - {diameter}");
            sb.Append("</Bold>");
            sb.Append("</Paragraph>");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append("<Bold>");
            sb.Append(results.HSCB.Material + ", " + GeneralResource.RSSocket + " " + socket);
            sb.Append("</Bold>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");

            sb.Append("<TableRow>");

            sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<BlockUIContainer>");
            sb.Append($"<Image Source=\"{imgPP}\" Width=\"{300}\" Height=\"{280}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>");
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");

            sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<BlockUIContainer>");
            sb.Append($"<Image Source=\"{imgZG}\" Width=\"{300}\" Height=\"{280}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>");
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");

            sb.Append("</TableRow>");

            // The flag on results.HSCC, not the anchor type, decides whether a compression chord
            // caption row and a DG image row follow. Each of these rows has a single cell. The DG
            // image is 280 wide instead of 300.
            if (results.HSCC.BarSB)
            {
                sb.Append("<TableRow>");

                sb.Append("<TableCell>");
                sb.Append("<Paragraph TextAlignment=\"Center\">");
                sb.Append("<Bold>");
                sb.Append(results.Druckgurtbezeichnung);
                sb.Append("</Bold>");
                sb.Append("</Paragraph>");
                sb.Append("<Paragraph TextAlignment=\"Center\">");
                sb.Append("<Bold>");
                sb.Append(results.HSCB.Material + ", " + GeneralResource.RSSocket + " " + socket);
                sb.Append("</Bold>");
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");

                sb.Append("</TableRow>");

                sb.Append("<TableRow>");

                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                sb.Append("<BlockUIContainer>");
                sb.Append($"<Image Source=\"{imgDG}\" Width=\"{280}\" Height=\"{280}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>");
                sb.Append("</BlockUIContainer>");
                sb.Append("</TableCell>");

                sb.Append("</TableRow>");
            }
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");

            // Called between the two tables while the Figure is still open, so the heading sits
            // inside the figure.
            WriteFLine("HSCC Konsole " + results.HSCC.Name + " ", "Black", true, "Center", "14", false);

            // The second table pairs front-view and side-view captions with the FP drawing and the
            // HSCC drawing beneath them.
            sb.Append("<Table CellSpacing=\"0\">");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append("<Bold>");
            sb.Append(GeneralResource.FrontView);
            sb.Append("</Bold>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("<TableCell>");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append("<Bold>");
            sb.Append(GeneralResource.SideView);
            sb.Append("</Bold>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
            sb.Append("<TableRow>");

            sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<BlockUIContainer>");
            sb.Append($"<Image Source=\"{imgFP}\" Width=\"{300}\" Height=\"{280}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>");
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");

            sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            sb.Append("<BlockUIContainer>");
            sb.Append($"<Image Source=\"{imgDraw}\" Width=\"{300}\" Height=\"{280}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>");
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");

            sb.Append("</TableRow>");

            // Only the SD type gets an extra row that spans both columns and carries the
            // installation hint.
            if (results.HSCB.Type==EHSCBType.SD)
            {
                sb.Append("<TableRow>");
                sb.Append("<TableCell ColumnSpan=\"2\">");
                sb.Append("<Paragraph TextAlignment=\"Left\">");
                sb.Append(GeneralResource.RSInstSD+": "+GeneralResource.RSInstSDHint);
                sb.Append("</Paragraph>");
                sb.Append("</TableCell>");
                sb.Append("</TableRow>");
            }
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");

            // Closes, in reverse order, the Figure and Paragraph opened before the first table.
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");

            // Plate length and width are formatted to one decimal, so 250 and 180 become "250.0"
            // and "180.0". They fill the first two placeholders of the hint format, and a
            // subscript L fills the third.
            WriteFLine(string.Format(GeneralResource.RSProofHSCCHint0, results.HSCC.LastplatteLaenge.ToString("0.0"),
                      results.HSCC.LastplatteBreite.ToString("0.0"), Subscript("L", "", false)));
        }

        /// <summary>
        /// Writes the input data for an HSCC result as six titled blocks: corbel, anchor, general
        /// input, column parameters, end plate design and loads. Each row is a label, a symbol
        /// (often empty) and a value. One list is reused for every block and cleared after each
        /// WriteTableBlock call so no rows carry over. Unlike AddHSCCImages, results is
        /// dereferenced without a null check, so it must not be null.
        /// </summary>
        public void AddHSCCInputsToReport(IResultsHSCC results)
        {
            var mytable = new List<List<String>>();
            var columnWidths = new List<int> { 200, 70 };

            // Systemdaten            
            var mytableRow = new List<string> { GeneralResource.RSCorbelSys, "", GeneralResource.RSHSCCName };
            mytable.Add(mytableRow);

            // Item
            mytableRow = new List<string> { GeneralResource.RSCorbel, "", GeneralResource.RSType + " " + results.SolutionName};
            mytable.Add(mytableRow);

            // Material
            mytableRow = new List<string> { GeneralResource.RSMatCorProtect, "", GeneralResource.RSHSCCMatDesc };
            mytable.Add(mytableRow);

            // Typenprüfung
            mytableRow = new List<string> { GeneralResource.RSTypenStatik, "", GeneralResource.RSTypeTest11032 };
            mytable.Add(mytableRow);

            // Leistungserklärung
            mytableRow = new List<string> { GeneralResource.RSTypenblatt, "", GeneralResource.RSHSCCName + " " + GeneralResource.RSType + " " + results.SolutionName + " (" + GeneralResource.RSAnhang + " B)" };
            mytable.Add(mytableRow);

            mytableRow = new List<string> { GeneralResource.RSDoP, "", GeneralResource.RSDoPNoHSCC };
            mytable.Add(mytableRow);

            WriteTableBlock(3, GeneralResource.RSCorbel, null, mytable, "", "", "", "", false, columnWidths);           
            // Emptied so the anchor block starts with no rows.
            mytable.Clear();

            // system data anchor
            mytableRow = new List<string> { GeneralResource.RSAnchorSys, "", GeneralResource.RSAnchorSysName };
            mytable.Add(mytableRow);

            string type;
            string description;
            // Same type-to-product mapping as in AddHSCCImages, here paired with a description
            // resource. Unknown types fall back to the SH text and description.
            switch (results.HSCB.Type)
            {
                case EHSCBType.SH:
                    type = "EVNODOR-B SH";
                    description = GeneralResource.RSHSCBSHDesc;
                    break;
                case EHSCBType.SD:
                    type = "EVNODOR-B SD";
                    description = GeneralResource.RSHSCBSDDesc;
                    break;
                case EHSCBType.S:
                    type = "EVNODOR-B S";
                    description = GeneralResource.RSHSCBSDesc;
                    break;
                case EHSCBType.SB:
                    type = "EVNODOR-B SB";
                    description = GeneralResource.RSHSCBSBDesc;
                    break;
                default:
                    type = "EVNODOR-B SH";
                    description = GeneralResource.RSHSCBSHDesc;
                    break;
            }

            // Item
            var shear = results.HSCB.Durchmesser == 25 ? "27" : results.HSCB.Durchmesser.ToString("#");

            // Only SB names the thread size in the item text, as in "EVNODOR-B SB 25 / M 27". The
            // other types show just the type and diameter.
            mytableRow = new List<string> { GeneralResource.RSItemName, "", type != "EVNODOR-B SB" ? type + " " + results.HSCB.Durchmesser.ToString("#") : type + " " + results.HSCB.Durchmesser.ToString("#") + " / M " + shear };
            // The thread size comes from shear, which maps a diameter of 25 to "27" and formats
            // any other diameter with "#". So SB with 20 gives "EVNODOR-B SB 20 / M 20", while SH
            // with 16 gives "EVNODOR-B SH 16".
            mytable.Add(mytableRow);

            // Nominal dimension
            mytableRow = new List<string> { GeneralResource.RSNominalDia, "", "Ød" + Subscript("a", "", false) + " = " + results.HSCB.Durchmesser.ToString("#") + " mm" };
            mytable.Add(mytableRow);

            // Form ,Beschreibung                       
            mytableRow = new List<string> { GeneralResource.RSAnchorForm, "", type == "EVNODOR-B SB" ? description + "/" + GeneralResource.RSHSCBSHDesc : description };
            // For SB, the form text joins the SB description and the SH description with a slash.
            // Every other type shows only its own description.
            mytable.Add(mytableRow);

            // Material
            mytableRow = new List<string> { GeneralResource.RSMat + " " + GeneralResource.RSAnchorRebar, "", results.HSCB.Material + ", f" + Subscript("yk", "", false) + " = 500 N/mm², γ" + Subscript("s", "", false) + " = 1.15" };
            mytable.Add(mytableRow);

            // Material Form            
            string formSocket;
            string materialSocket;
            // The sleeve code is compared case-sensitively against "fv", "gv" and "A4". Any other
            // value, null included, takes the same texts as "fv". fv and gv share the material
            // text and differ only in the form text. formSocket is reused further down in the
            // corrosion, bolt and washer rows.
            switch (pos2report.HUC.CPSleeve)
            {
                case "fv":
                    formSocket = GeneralResource.CPSleeveFV;
                    materialSocket = "1.0715, R" + Subscript("p0,2", "", false) + " ≥ 440 N/mm²";
                    break;
                case "gv":
                    formSocket = GeneralResource.CPSleeveGV;
                    materialSocket = "1.0715, R" + Subscript("p0,2", "", false) + " ≥ 440 N/mm²";
                    break;
                case "A4":
                    formSocket = GeneralResource.CPSleeveA4;
                    materialSocket = "1.4571/1.4404, R" + Subscript("p0,2", "", false) + " ≥ 440 N/mm²";
                    break;
                default:
                    formSocket = GeneralResource.CPSleeveFV;
                    materialSocket = "1.0715, R" + Subscript("p0,2", "", false) + " ≥ 440 N/mm²";
                    break;
            }

            mytableRow = new List<string> { GeneralResource.RSMat + " " + GeneralResource.RSAnchorSocket, "", materialSocket + ", " + formSocket };
            mytable.Add(mytableRow);

            // Approvals
            mytableRow = new List<string> { GeneralResource.RSApprovals, "", GeneralResource.RSApproval1974 + "<LineBreak/>" + GeneralResource.REETA230978 + "<LineBreak/>" + GeneralResource.RSApproval2167 };
            // The three approvals are joined with LineBreak elements, so they appear on separate
            // lines within one value cell.
            mytable.Add(mytableRow);
          
            mytableRow = new List<string> { GeneralResource.RSDoP, "", GeneralResource.RSDoPNo };
            mytable.Add(mytableRow);

            WriteTableBlock(3, GeneralResource.RSHead, null, mytable, "", "", "", "", false, columnWidths);    
            
            mytable.Clear();

            // Design code and general input
            mytableRow = new List<string> { GeneralResource.Designcode, "", GeneralResource.RSDesignCodeNoHSCB };
            mytable.Add(mytableRow);

            mytableRow = new List<string> { GeneralResource.RSScrewConnKat, "", GeneralResource.RSScrewConn };
            mytable.Add(mytableRow);

            WriteTableBlock(3, GeneralResource.RSGeneralInput, null, mytable, "", "", "", "", false, columnWidths);
            mytable.Clear();           

            // Concret
            mytableRow = new List<string> { GeneralResource.Concrete, "", GeneralResource.RSStrengthclass + " " + pos2report.ConstructiveSpec.Concrete + ",  γ" + Subscript("c","",false) + " = 1.5" };
            mytable.Add(mytableRow);

            // Reinforcement
            mytableRow = new List<string> { GeneralResource.RSReimforcement, "", "B500, f" + Subscript("yk", "", false) + " = 500 N/mm²,  γ" + Subscript("s", "", false) + " = 1.15" };
            mytable.Add(mytableRow);

            // Zustand der Bewehrung bei der Bemessung
            mytableRow = new List<string> { GeneralResource.RSBondCondition, "", pos2report.ConstructiveSpec.BondCondition == 0 ? GeneralResource.BondCondition1 : GeneralResource.BondCondition2 };
            // A BondCondition of 0 selects the first text, and any other value selects the second.
            mytable.Add(mytableRow);
           
            // Expositionsklasse
            var exposureClass = pos2report.ConstructiveSpec.Expositionsklasse == EExposureClass.None ? "-" : pos2report.ConstructiveSpec.Expositionsklasse.ToString();
            // EExposureClass.None prints "-", and any other class prints its enum name.
            mytableRow = new List<string> { GeneralResource.Expositionsklasse, "", exposureClass };
            mytable.Add(mytableRow);

            // Betondeckung
            mytableRow = new List<string> { GeneralResource.ConcretCover, "c" + Subscript("nom", "", false), pos2report.ConstructiveSpec.Cnom[Linear.mm].ToString("0.0", invC) + " mm" };
            // Cover is read in millimetres with one decimal and invariant culture, so 35 gives
            // "35.0 mm".
            mytable.Add(mytableRow);

            // Delta cdev reduzieren

            if (pos2report.ConstructiveSpec.Expositionsklasse == EExposureClass.None)
            {
                // Added only when no exposure class is set. A ReducedDeltaCdev of 1 prints Yes,
                // and any other value prints No.
                mytableRow = new List<string> { GeneralResource.ReduceDeltaCdev, "", pos2report.ConstructiveSpec.ReducedDeltaCdev == 1 ? GeneralResource.Yes : GeneralResource.No };
                mytable.Add(mytableRow);
            }


            // Column B
            mytableRow = new List<string> { GeneralResource.RSColumnB, "b" + Subscript("col", "", false), pos2report.Geometry.Bcol[Linear.mm].ToString("#", invC) + " mm" };
            // Column sizes use "#" with invariant culture, so a zero size prints as " mm" with no
            // number.
            mytable.Add(mytableRow);

            // Column H
            mytableRow = new List<string> { GeneralResource.RSColumnH, "h" + Subscript("col", "", false), pos2report.Geometry.Hcol[Linear.mm].ToString("#", invC) + " mm" };
            mytable.Add(mytableRow);

            // Column L1
            mytableRow = new List<string> { GeneralResource.RSColumnL1Oben, "L" + Subscript("col,1", "", false), pos2report.Geometry.L1col[Linear.mm].ToString("F0", invC) + " mm" };
            // The row is built either way, but a negative L1col leaves it out of the table while
            // zero or more keeps it. L2col below follows the same rule, so -1 hides its row.
            if (pos2report.Geometry.L1col[Linear.mm] >= 0)
                mytable.Add(mytableRow);
          
            // Column L2
            mytableRow = new List<string> { GeneralResource.RSColumnL2Unten, "L" + Subscript("col,2", "", false), pos2report.Geometry.L2col[Linear.mm].ToString("F0", invC) + " mm" };
            if (pos2report.Geometry.L2col[Linear.mm] >= 0)
                mytable.Add(mytableRow);
                     

            // Column Reinforcement bar Ø
            mytableRow = new List<string> { GeneralResource.RSColReL + " Ø", "d" + Subscript("col,L", "", false), pos2report.ConstructiveSpec.ColReDs[Linear.mm].ToString("#", invC) + " [mm]" };
            mytable.Add(mytableRow);

            // Column Stirrup Ø
            mytableRow = new List<string> { GeneralResource.RSStirrup + " Ø", "d" + Subscript("col,w", "", false), pos2report.ConstructiveSpec.Dsw[Linear.mm].ToString("#", invC) + " [mm]" };
            mytable.Add(mytableRow);

            // Column Stirrup Spacing
            mytableRow = new List<string> { GeneralResource.RSColSw, "s" + Subscript("col,w", "", false), pos2report.ConstructiveSpec.Sw[Linear.mm].ToString("#", invC) + " [mm]" };
            mytable.Add(mytableRow);

            // Column Shear stirrup Spacing
            mytableRow = new List<string> { GeneralResource.RSColSwKS, "s" + Subscript("col,w,hc", "", false), pos2report.ConstructiveSpec.SwShear[Linear.mm].ToString("#", invC) + " [mm]" };
            mytable.Add(mytableRow);

            WriteTableBlock(3, GeneralResource.RSColumnParameter, null, mytable, "", "", "", "", false, columnWidths);
            mytable.Clear(); 


            // The thread text maps a diameter of 25 to "M27". Any other diameter is interpolated
            // with its default formatting, so 16 gives "M16".
            var diameter = results.HSCB.Durchmesser != 25 ? $"M{results.HSCB.Durchmesser}" : "M27";                      
            // With gv the form text is dropped from the bolt and washer rows. With fv the screw
            // class gets a trailing "U". Any other sleeve code keeps both unchanged.
            var formAnchorRod = pos2report.HUC.CPSleeve == "gv" ? "" : formSocket;
            var classAnchorRod = pos2report.HUC.CPSleeve == "fv" ? pos2report.ConstructiveSpec.ScrewClass + "U" : pos2report.ConstructiveSpec.ScrewClass;

            // Korrosionsschutz
            mytableRow = new List<string> { GeneralResource.RSCorrosionResist, "", string.Format(GeneralResource.RSCorrosionResistInfo, formSocket) };
            mytable.Add(mytableRow);

            // Ankerstange                                  
            mytableRow = new List<string> { GeneralResource.RSBolts, "", $"{GeneralResource.RSBolts} {diameter} - {classAnchorRod} {formAnchorRod}" };
            mytable.Add(mytableRow);

            // Only fv sets this suffix. It fills the third placeholder of both the bolt and washer
            // sample formats.
            var extraInfo = pos2report.HUC.CPSleeve == "fv" ? "- tZn " : "";
            mytableRow = new List<string> { "", "", string.Format(GeneralResource.RSBoltSample, diameter, classAnchorRod, extraInfo) };
            mytable.Add(mytableRow);

            // Unterlegscheibe
            mytableRow = new List<string> { GeneralResource.RSWasher, "", string.Format(GeneralResource.RSWasherInfo, results.HSCB.Lochdurchmesser.ToString("#"), formAnchorRod) };
            mytable.Add(mytableRow);
           
            mytableRow = new List<string> { "", "", string.Format(GeneralResource.RSWasherSample, results.HSCB.Lochdurchmesser.ToString("#"), formAnchorRod, extraInfo) };
            mytable.Add(mytableRow);

            var torque = 35;
            // Torque is looked up by exact thread text. A diameter of 25, mapped to "M27", gives
            // 420, while a text not listed, such as "M24", keeps the starting value of 35.
            switch (diameter)
            {
                case "M12": torque = 35; break;
                case "M14": torque = 60; break;
                case "M16": torque = 90; break;
                case "M20": torque = 180; break;
                case "M27": torque = 420; break;
                default:
                    break;
            }

            mytableRow = new List<string> { GeneralResource.RSInstTorque, "", string.Format(GeneralResource.RSInstTorqueHint, torque, Subscript("A,Handfest", "", false)) };
            mytable.Add(mytableRow);

            // Plate dimensions are each rounded to a whole number with "#" and invariant culture,
            // then joined with " x ".
            mytableRow = new List<string> { GeneralResource.RSPosPlateSize, "b" + Subscript("p", "", false) + " x h" + Subscript("p", "", false) + " x t" + Subscript("p", "", false), Bp.ToString("#", invC) + " x " + Hp.ToString("#", invC) + " x " + Tp.ToString("#", invC) + " mm (" + GeneralResource.RSPosPlateTHint + ")" };
            mytable.Add(mytableRow);

            // A DeltaT above 0 mm selects the non-flush description, and zero or a negative value
            // selects the flush one. The next row prints the same DeltaT with F0.
            mytableRow = new List<string> { GeneralResource.RSConnectLevelCol, "", pos2report.Geometry.DeltaT[Linear.mm] > 0 ? GeneralResource.RSFlushFormworkNoDesc : GeneralResource.RSFlushFormworkYesDesc };
            mytable.Add(mytableRow);

            mytableRow = new List<string> { GeneralResource.RSConnectLevelDeltaT , "Δt", $"{Pos2Report.Geometry.DeltaT[Linear.mm]:F0} mm" };
            mytable.Add(mytableRow);

            WriteTableBlock(3, GeneralResource.RSEndplateDesign, null, mytable, "", "", "", "", false, columnWidths);          
            mytable.Clear(); 

            // Applied load
            mytableRow = new List<string> { GeneralResource.VLoad, "V" + Subscript("Ed", "", false), pos2report.DesignLoad.Fed[Pointload.kN].ToString("0.0", invC) + " kN" };
            // Loads are read in kN with one decimal and invariant culture, so 125 gives "125.0
            // kN".
            mytable.Add(mytableRow);

            mytableRow = new List<string> { GeneralResource.HLoad, "H" + Subscript("Ed", "", false), pos2report.DesignLoad.Hed[Pointload.kN].ToString("0.0", invC) + " kN" };               
            mytable.Add(mytableRow);

            // Unlike the earlier blocks, this call passes further layout arguments after
            // columnWidths.
            WriteTableBlock(3, GeneralResource.RSLoad, null, mytable, "", "", "", "", false, columnWidths, null, "Center", "Left", "Left", "Left", null, null, true);
            mytable.Clear(); 
        }
    }

}
