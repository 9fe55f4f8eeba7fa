/*
 * Builds the connector part of the report: a heading, then a table with one row per connector
 * layer, with sub-rows for a second connector type, and then hints, a formwork accessory table,
 * images, cover and spacing tables, and closing hint lines. It reads the results passed in,
 * together with the class members pos2report, Pos2Report, Bc and sb. Output goes through
 * WriteFLine, WriteFTextBlock and WriteTableBlock, or as raw flow-document XAML appended to sb.
 * The stirrup section comes from AddStirrupSelectionText, called partway through. Sections appear
 * in the order they are written, and one content list is reused for every table and emptied after
 * each one.
 */
using HDFrame.Contact;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.DataSet;
using EVNODOR.ViewModel.Resources;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps;
using Telerik.Windows.Controls;

namespace EVNODOR.ViewModel {
    /// <summary>
    /// 报告生成类
    /// </summary>
    public partial class ReportGenerator : ResultViewModelBase {

        /// <summary>
        /// 添加关于HSC的部分
        /// </summary>
        /// <param name="results"></param>
        private void AddEVNODORSelectionText(IResults results) {

            // These two colours are passed as both border colours to every WriteTableBlock call in
            // this method.
            string borderc = "Black";
            string border2c = "Black";

            // With no results or an empty solution name, the method returns before writing
            // anything, including the heading and the stirrup section.
            if (results == null || results.SolutionName == "") return;

            WriteFLine(EVNODOR.ViewModel.Resources.GeneralResource.RSReimforcementOutput, borderc, true, "", "14", false);

            // The base header has five columns. For the EVNODOR-H-G and HBS-05-SG types two
            // coordinate columns are added, making seven, and this matches the column count chosen
            // later for WriteTableBlock.
            List<string> thrst_header = new List<string>() {
                "",
                EVNODOR.ViewModel.Resources.GeneralResource.RSCount,
                EVNODOR.ViewModel.Resources.GeneralResource.RSHSCType,
                "L [mm]",
                EVNODOR.ViewModel.Resources.GeneralResource.AnchorHeader,
            };

            if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG") {
                thrst_header.Add("X [mm]");
                thrst_header.Add("Y [mm]");
            }

            // Seven widths, one per possible column. The last two (70) are only used when the X
            // and Y columns are present.
            List<int> widths = new List<int> {
                150, //最上面一栏
                100,
                100,
                100,
                100,
                70,
                70
            };

            List<List<string>> content = new List<List<string>>();

            WriteFTextBlock(GeneralResource.RSHSCOutput, null);

            //1
            string hscname = results.VHSCCS.EVNODORType + "-" + results.VHSCCS.DA.ToString("#");
            string hschead = results.VHSCCS.EVNODORHead;

            // For HBS-05-SG the name gets an asterisk and the head column shows "-" instead of
            // EVNODORHead. Both layer rows reuse these values.
            if (results.VHSCCS.EVNODORType == "HBS-05-SG") {
                hscname = hscname + "*";
                hschead = "-";
            }

            // The length cell shows L_EVNODOR without decimals only for the StandFertigteil
            // application type; otherwise it shows "-".
            List<string> slayer1 = new List<string> {
                "1. EVNODOR-"+ EVNODOR.ViewModel.Resources.GeneralResource.RSLayer ,
                results.VCD.nEVNODOR1.ToString(),
                hscname,
                pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.StandFertigteil ? results.VHSCCS.L_EVNODOR.ToString("F0") : "-",
                hschead,
            };

            // The X and Y cells are appended so that the row has the same seven cells as the
            // header for these types.
            if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG") {
                slayer1.Add(results.VHSCCS.XHSCBG.ToString("#"));
                slayer1.Add(results.VHSCCS.YHSCBG.ToString("#"));
            }

            content.Add(slayer1);

            // An empty EVNODORType2 means there is no second type, and no sub-row is added.
            if (results.VHSCCS.EVNODORType2 != "") {
                // In the extra-type rows, the count is doubled for a double corbel. The primary
                // layer rows still print the single-corbel counts nEVNODOR1 and nEVNODOR2.
                int evnodorCounter1 = results.VCD.nEVNODOR1;

                if (pos2report.ConstructiveSpec.IsDoubleCorbel)
                    evnodorCounter1 *= 2;


                // The blank first cell makes this row read as a continuation of the layer row
                // above it. It uses L_EVNODOR_2 and the unmodified EVNODORHead, not hschead.
                List<string> slayer1_2 = new List<string> {
                    "",
                    evnodorCounter1.ToString(),
                    results.VHSCCS.EVNODORType2 + "-" + results.VHSCCS.DA.ToString("#"),
                    pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.StandFertigteil ? results.VHSCCS.L_EVNODOR_2.ToString("F0") : "-",
                    results.VHSCCS.EVNODORHead,
                };

                content.Add(slayer1_2);
            }

            //2层
            if (results.VHSCCS.nLayer == 2) {
                int evnodorCounter1 = results.VCD.nEVNODOR2;

                if (pos2report.ConstructiveSpec.IsDoubleCorbel)
                    evnodorCounter1 *= 2;

                // Second-layer length for the EVNODOR-H-G and HBS-05-SG types is shortened by one
                // diameter DA. Example: L_EVNODOR 400 and DA 20 give 380.
                double L_dfh = results.VHSCCS.L_EVNODOR;
                if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
                    L_dfh = L_dfh - results.VHSCCS.DA;

                List<string> slayer2 = new List<string> {
                    "2. EVNODOR-" +  EVNODOR.ViewModel.Resources.GeneralResource.RSLayer,
                    results.VCD.nEVNODOR2.ToString(),
                    hscname,
                    pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.StandFertigteil ? L_dfh.ToString("F0") : "-",
                    hschead
                };

                // X is reduced by one diameter for layer two. Example: XHSCBG 150 and DA 20 give
                // "130", while Y stays unchanged.
                if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG") {
                    slayer2.Add((results.VHSCCS.XHSCBG - results.VHSCCS.DA).ToString("#"));
                    slayer2.Add(results.VHSCCS.YHSCBG.ToString("#"));
                }

                content.Add(slayer2);

                if (results.VHSCCS.EVNODORType2 != "") {

                    List<string> slayer2_2 = new List<string> {
                    "",
                    evnodorCounter1.ToString(),
                    results.VHSCCS.EVNODORType2 + "-" + results.VHSCCS.DA.ToString("#"),
                    pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.StandFertigteil ? results.VHSCCS.L_EVNODOR_2.ToString("F0") : "-",
                    results.VHSCCS.EVNODORHead
                };
                    content.Add(slayer2_2);
                }
            }

            // The column count, 7 or 5, follows the same type test that decided the header length.
            if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
                WriteTableBlock(7, "", thrst_header, content, null, null, borderc, border2c, false, widths, null, "Right", "Right", "Left", "Center");
            else
                WriteTableBlock(5, "", thrst_header, content, null, null, borderc, border2c, false, widths, null, "Right", "Right", "Left", "Center");
            // Emptying the list here keeps these rows out of the next table, which reuses the same
            // list.
            content.Clear();

            // This hint is shown only for StandFertigteil with these two types. It inserts a
            // subscript A and 15 times DA; for example, DA 20 prints "300".
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.StandFertigteil && (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")) {
                WriteFTextBlock("",
                    new List<string>() {
                        string.Format(GeneralResource.RSHSCBGHint,Subscript("A", "", false),(15*results.VHSCCS.DA).ToString("#")),
                        GeneralResource.RSHSCBGHint1});
            }

            // The stirrup output is placed after the connector table and before the formwork
            // accessories.
            AddStirrupSelectionText(results);

            //2.添加模版辅助连接件
            if (results.VHSCCS.FormworkAccessories != EFormworkAccessories.Keine && pos2report.ConstructiveSpec.CorbelType != "M") {
                WriteFTextBlock(EVNODOR.ViewModel.Resources.GeneralResource.RSFA, null);

                string name = "";
                // The provided count nHSCvorh is doubled for a double corbel, so 4 becomes 8.
                int counter = pos2report.ConstructiveSpec.IsDoubleCorbel ? 2 * results.VHSCCS.nHSCvorh : results.VHSCCS.nHSCvorh;

                // Three accessory values have a name. Any other value leaves the name empty, and
                // the row is still written.
                switch (results.VHSCCS.FormworkAccessories) {
                    case EFormworkAccessories.Dome2_7_7:
                        name = GeneralResource.RSFA3905 + " 3905"; break;
                    case EFormworkAccessories.Dome2_9_8a:
                        name = GeneralResource.RSFA6365 + " 6365"; break;
                    case EFormworkAccessories.Dome3_8:
                        name = GeneralResource.RSFA3916 + " 3916"; break;
                }

                // The row holds name, count, DA as a whole number, Hzub without decimals and a
                // blank last cell, matching the five-column header below.
                List<string> slayer2 = new List<string> {
                    name,
                    counter.ToString(),
                    (results.VHSCCS.DA).ToString("#"),
                    results.VHSCCS.Hzub.ToString("F0"),
                    "",
                };

                content.Add(slayer2);

                // The header is replaced for this table. The widths list still has seven entries,
                // of which five columns are used.
                thrst_header = new List<string>() {"",EVNODOR.ViewModel.Resources.GeneralResource.RSCount,"Ø[mm]","H[mm]",""};

                WriteTableBlock(5, "", thrst_header, content, null, null, borderc, border2c, false, widths, null, "Right", "Right", "Left", "Center");

                content.Clear();
            }

            // Each view image path comes from the geometry image path by replacing ".png" with a
            // suffix. For example, "a.png" becomes "a_Top.png". Replace changes every occurrence
            // of ".png" in the path.
            string img_path = pos2report.Geometry.ImagePath;
            img_path = img_path.Replace(".png", "_Top.png");
            string img_path_left = pos2report.Geometry.ImagePath;
            img_path_left = img_path_left.Replace(".png", "_Left.png");
            string img_path_td = pos2report.Geometry.ImagePath;
            img_path_td = img_path_td.Replace(".png", "_TD.png");
            string img_path_ad = pos2report.Geometry.ImagePath;
            img_path_ad = img_path_ad.Replace(".png", "_LD.png");

            // A raw XAML table puts the top and left images side by side, 300 by 300 each. The
            // table is appended straight to sb.
            sb.Append("<Table>");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10,0\"/>", img_path, 300, 300));
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");
            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10,0\"/>", img_path_left, 300, 300));
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");

            // The layout hints are written only for the StandFertigteil application. The
            // EVNODOR-SD hint also needs a corbel type other than "M".
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.StandFertigteil) {
                if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
                    WriteFLine(GeneralResource.RSHSCBGHint2, "black", false, "", "", true);
                else
                    WriteFLine(GeneralResource.RSSirrupHint1);

                if (results.VHSCCS.EVNODORType == "EVNODOR-SD" && pos2report.ConstructiveSpec.CorbelType != "M")
                    WriteFLine(GeneralResource.RSHSCHDHint);
            }

            // This Paragraph and Figure stay open until the view image table is closed further
            // down. The opening and closing tags must stay paired in this order.
            sb.Append("<Paragraph KeepTogether=\"True\">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            // DA is read through Pos2Report.Results here, not through the results parameter. The
            // spacing formulas below use it.
            double DA = Pos2Report.Results.VHSCCS.DA;
            WriteFTextBlock(EVNODOR.ViewModel.Resources.GeneralResource.RSHSCPlacement, null);

            // The cover values are printed with one decimal, in the same order as the header cells
            // built below.
            List<string> thrst_vorspannung = new List<string> {
                results.VCALPAR.CvBst.ToString("0.0"),
                results.VCALPAR.CvEVNODOR.ToString("0.0"),
                results.VCALPAR.CvEVNODORKopf.ToString("0.0"),
                results.VCALPAR.CvEVNODOR_o.ToString("0.0"),
                results.VCALPAR.CvEVNODORKopf_o.ToString("0.0")
            };

            content.Add(thrst_vorspannung);

            // Five equal widths replace the earlier list for the cover and spacing tables.
            widths = new List<int> { 150, 150, 150, 150, 150 };

            thrst_vorspannung = new List<string> {
                "C" + Subscript("v","",false) + " [mm]",
                "C" + Subscript("nom,EVNODOR,side","",false) + " [mm]",
                "C" + Subscript("nom,EVNODORHead,side","",false) + " [mm]",
                "C" + Subscript("nom,EVNODOR,top","",false) + " [mm]"
                ,"C" + Subscript("1","",false) + " [mm]"
            };

            WriteTableBlock(5, "", thrst_vorspannung, content, null, null, borderc, border2c, false, widths, null, "Left", "Left", "Left", "Center");

            content.Clear();

            // The layer counts are also read through Pos2Report.Results, and they set the number
            // of gaps in the spacing formulas.
            int nlayer1 = Pos2Report.Results.VCD.nEVNODOR1;
            int nlayer2 = Pos2Report.Results.VCD.nEVNODOR2;

            // Clear spacing of the first-layer connectors across the width Bc: the width minus
            // both side covers and one diameter, shared over (count - 1) gaps. Example: Bc 300,
            // CvEVNODOR 30, DA 20, three connectors give (300 - 60 - 20) / 2 = 110.
            double d1 = (Bc - 2 * results.VCALPAR.CvEVNODOR - DA) / (nlayer1 - 1);
            // d2 uses the same formula for layer two. Because this is double division, a count of
            // 1 raises no exception, and d2 is only printed when nlayer2 is above 1.
            double d2 = (Bc - 2 * results.VCALPAR.CvEVNODOR - DA) / (nlayer2 - 1);

            // The last cell is E_EVNODOR + G_EVNODOR - headL, shown only with two layers and a
            // corbel type other than "M". Example: 100 + 50 - 30 gives "120.0".
            List<string> thrst_vorspanung1 = new List<string> {
                results.VCALPAR.d1.ToString("0.0"),
                results.VHSCAC.Ue.ToString("0.0"),
                d1.ToString("0.0"),
                nlayer2>1?d2.ToString("0.0"):"-",
                (nlayer2 > 1 && pos2report.ConstructiveSpec.CorbelType != "M")?(pos2report.EVNODORAnchor.E_EVNODOR + pos2report.EVNODORAnchor.G_EVNODOR - results.VCALPAR.headL).ToString("0.0"):""
            };

            content.Add(thrst_vorspanung1);

            // The header follows the same condition as the last data cell, so both are blank
            // together.
            thrst_vorspannung = new List<string> {
                "d" + Subscript("1","",false) + " [mm]",
                "Ü" + Subscript("prov","",false) + " [mm]",
                "S" + Subscript("EVNODOR,La1","",false) + " [mm]",
                "S" + Subscript("EVNODOR,La2","",false) + " [mm]",
                (nlayer2 > 1 && pos2report.ConstructiveSpec.CorbelType != "M")?"e"+ Subscript("EVNODOR","",false) + " [mm]":""
            };

            WriteTableBlock(5, "", thrst_vorspannung, content, null, null, borderc, border2c, false, widths, null, "Left", "Left", "Left", "Center");

            content.Clear();

            // A second raw table has a row of underlined bold titles above a row with the _TD and
            // _LD images.
            sb.Append("<Table>");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");

            sb.Append("<TableCell>");
            sb.Append("<Paragraph TextAlignment=\"Left\">");
            sb.Append("<Underline><Bold>");
            sb.Append(GeneralResource.RSTopView);
            sb.Append("</Bold></Underline>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");

            sb.Append("<TableCell>");
            sb.Append("<Paragraph TextAlignment=\"Left\">");
            sb.Append("<Underline><Bold>");
            sb.Append(GeneralResource.RSLeftView);
            sb.Append("</Bold></Underline>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");

            sb.Append("</TableRow>");
            sb.Append("<TableRow>");

            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>", img_path_td, 300, 300));
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");

            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10\"/>", img_path_ad, 300, 300));
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");

            sb.Append("</TableRow>");
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");

            sb.Append("</Figure>");
            sb.Append("</Paragraph>");


            // Each hint is preceded by an empty string, used as a spacer line. The Cdev hint is
            // added only when ReducedDeltaCdev equals 1, and the elastomer hint only when
            // UseElastomerlager is set.
            List<string> contents = new List<string>();

            contents.Add("");
            contents.Add(EVNODOR.ViewModel.Resources.GeneralResource.RSHintLines1);

            if (pos2report.ConstructiveSpec.ReducedDeltaCdev == 1) {
                contents.Add("");
                contents.Add(EVNODOR.ViewModel.Resources.GeneralResource.RSHintLines_Cdev);
            }
            if (pos2report.ConstructiveSpec.UseElastomerlager) {
                contents.Add("");
                contents.Add(EVNODOR.ViewModel.Resources.GeneralResource.RSHintLines_Elastmo);
            }
            WriteFTextBlock(GeneralResource.RSHintLinesHeader, contents);
        }
    }
}
