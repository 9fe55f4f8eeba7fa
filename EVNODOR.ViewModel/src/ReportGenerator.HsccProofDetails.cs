/*
 * Builds the HSCC detail report as flow-document XAML text, which is appended to the shared
 * builder sb. DetailReportHSCC and DetailReportHSCCETA each return an empty string when pos2report
 * has no HSCC results. Otherwise each calls InitFlowDocument, writes a title and then inputs,
 * proofs and images, adds extra sections when bFull is set, and calls ExitFlowDocument before
 * returning sb.ToString(). AddProofDetailsToReport writes the proof section between those steps,
 * and it picks one of two edge-distance proofs from the column edge distance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Printing;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Xps;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using System.Windows.Interop;

using HDFrame.Measurement;
using HDFrame.Common;
using HDFrame.PdfViewer;

using HDFrame;
using HDFrame.Contact;
using EVNODOR.Contracts;


using k = EVNODOR.ViewModel.Resources.GeneralResource;

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Writes the proof section into sb. It expects the flow document to be open already,
        /// because both report methods call it after InitFlowDocument.
        /// </summary>
        private void AddProofDetailsToReport(IResultsHSCC results)
        {
            // Rows are gathered here for WriteTableBlock and cleared after each block, so rows
            // from one table don't carry over into the next.
            List<List<string>> input = new List<List<string>>();
            List<int> group = new List<int> { 180, 430, 10, 80 };

            // This raw XAML element starts the proof section on a new page.
            sb.Append("<Section BreakPageBefore=\"true\"/>");

            WriteFLine(k.RSProofTitleHSCC, "Black", true, "", "16", false);
            WriteFLine(k.RSProofTitleHSCCElement, "Black", true, "", "14", false);
            WriteFLine(k.RSProofHSCCHint1);
            WriteFLine(k.RSProofHSCCHint5);

            WriteFLine($"{k.RSProofHSCCHint2}: a{Subscript("L")} = {results.HSCC.LastplatteLaenge:F1}mm b{Subscript("L")} = {results.HSCC.LastplatteBreite:F1}mm");

            WriteFLine(k.RSProofHSCCHint3);

            WriteFLine(k.RSProofHSCCHint4);

            // Each row holds four cells, the same count passed to WriteTableBlock: label,
            // inequality, "=", value.
            List<string> sl = new List<string>() { k.RSHSCCSafety, $"V{Subscript("Ed")} = {pos2report.DesignLoad.Fed[Pointload.kN]:F1} ≤ V{Subscript("Rd")}", "=", $"{results.VRd:F1} kN" };
            input.Add(sl);
            // The horizontal resistance is shown as 20% of VRd, rounded up to a whole number. For
            // example, VRd = 123.4 gives Ceiling(24.68) = 25, printed as "25.0 kN".
            sl = new List<string>() { "", $"H{Subscript("Ed")} = {pos2report.DesignLoad.Hed[Pointload.kN]:F1} ≤ H{Subscript("Rd")}", "=", $"{Math.Ceiling(results.VRd * 0.2):F1} kN" };
            input.Add(sl);
            WriteTableBlock(4, "", null, input, "", "", "", "", false, group);
            input.Clear();

            // The suspension reinforcement proof is chosen only when L2col is positive and below
            // 15 × SocketLength. For example, SocketLength 20 sets the limit at 300, so L2col 250
            // takes this branch. Zero, negative or larger values take the face-plate branch.
            if (pos2report.Geometry.L2col[Linear.mm] < results.HSCC.SocketLength * 15 && pos2report.Geometry.L2col[Linear.mm] > 0)
            {
                WriteFLine(k.RSProofMinEdgeDist20V, "Black", true, "", "14", false);
                // The printed r1 is L2col plus EU, compared against a fixed 200 mm.
                sl = new List<string> { k.RSBottomEdgeDistMuffe, $"r{Subscript("1")} = {pos2report.Geometry.L2col[Linear.mm] + EU:F1} ≥ min r{Subscript("1")}", "=", $"200 mm" };
                input.Add(sl);
                WriteTableBlock(4, "", null, input, "", "", "", "", false, group);
                input.Clear();

                List<string> sl2 = new List<string> { "", k.RSSusReHint };
                WriteFTextBlock(k.RSProofTitleSusRe, sl2);
                List<string> sl1 = new List<string>();
                sl1.Add(k.RSSusReRqd + Superscript("*"));
                // Fed is multiplied by 1000 before it is divided by fyd. For example, Fed 50 and
                // fyd 435 give 50000 / 435 = 114.94 mm².
                sl1.Add($"A{Subscript("s,sup")} = V{Subscript("Ed")} / f{Subscript("yd")} = {pos2report.DesignLoad.Fed[Pointload.kN] * 1000:F0} / {results.VCALPAR.fyd:F1}");
                sl1.Add("=");
                sl1.Add($"{pos2report.DesignLoad.Fed[Pointload.kN] * 1000 / results.VCALPAR.fyd:F2} mm²");
                sl = sl1;
                input.Add(sl);
                WriteTableBlock(4, "", null, input, "", "", "", "", false, group);
                input.Clear();

                // This line pairs with the "*" marker added to the required-reinforcement label
                // above.
                WriteFLine($"{Subscript("*")}{k.RSSusReLayout}");
            }
            else
            {
                WriteFLine(k.RSProofMinEdgeDistFacePlateV, "Black", true, "", "14", false);
                // A non-positive L2col is shown as "∞", and a positive one is formatted with no
                // decimals.
                string sPLGeometryMinEdgeDist = pos2report.Geometry.L2col[Linear.mm] > 0 ? $"{pos2report.Geometry.L2col[Linear.mm]:#}" : "∞";
                List<string> sl1 = new List<string>();
                sl1.Add(k.RSBottomEdgeDistFacePlate);
                sl1.Add("r" + Subscript("c") + " = " +
                                sPLGeometryMinEdgeDist +
                                " ≥ min r" + Subscript("c") + " = 15 * L" + Subscript("M"));
                sl1.Add("=");
                sl1.Add($"{results.HSCC.SocketLength * 15:F1} mm");
                sl = sl1;
                input.Add(sl);
                WriteTableBlock(4, "", null, input, "", "", "", "", false, group);
                input.Clear();
            }

            // The overall verdict line comes from results.IsFailed: red when it is set, green
            // otherwise.
            if (results.IsFailed)
                WriteFLine(k.NotAllSingleProofsAreSuccessful, "Red", true, "Center", "16", false);
            else
                WriteFLine(k.ProofsAreSuccessful, "Green", true, "Center", "16", false);

            string sFullPath = pos2report.Geometry.ImagePath;
            // String.Replace changes every ".png" in the path, so the top and left view files are
            // found by that suffix next to the base image.
            sFullPath = sFullPath.Replace(".png", "_Top.png");

            string sFullPathLeft = pos2report.Geometry.ImagePath;
            sFullPathLeft = sFullPathLeft.Replace(".png", "_Left.png");

            int iImageWidth = 300;
            int iImageHeight = 300;

            // The two views sit in one table row as two cells side by side, each fixed at 300 ×
            // 300.
            sb.Append("<Table>");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append($"<Image Source=\"{sFullPath}\" Width=\"{iImageWidth}\" Height=\"{iImageHeight}\" HorizontalAlignment=\"Left\" Margin=\"10,0\"/>");
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");
            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append($"<Image Source=\"{sFullPathLeft}\" Width=\"{iImageWidth}\" Height=\"{iImageHeight}\" HorizontalAlignment=\"Left\" Margin=\"10,0\"/>");
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");

            WriteFLine(k.RSColumnStirrupsHint);

            // The overlapping-joints note is added only for the parallel HSCB arrangement.
            if (results.HSCB.Type == EHSCBType.Parallelanordnung)
                WriteFLine(k.RSOverlappingJointsInfo);
        }

        /// <summary>
        /// This is the standard report. It places the norm hint and a packed application image in
        /// one table row, and when bFull is set it adds reinforcement and installation sections.
        /// </summary>
        public string DetailReportHSCC()
        {
            IResultsHSCC res = pos2report?.ResultsHSCC;
            if (res == null)
                return String.Empty;

            InitFlowDocument("Arial", "12", "650");

            WriteFLine();
            WriteFLine(k.RSReportTitleHSCC, "Black", true, "", "16", false);
            // The three declared columns are 550, 100 and 100 wide, but only two cells follow.
            sb.Append("<Table>");
            sb.Append("<Table.Columns>");
            sb.Append("<TableColumn Width=\"550\"/>");
            sb.Append("<TableColumn Width=\"100\"/>");
            sb.Append("<TableColumn Width=\"100\"/>");
            sb.Append("</Table.Columns>");

            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");


            sb.Append("<TableCell>");
            // WriteFLine writes into sb, so this line lands inside the open TableCell.
            WriteFLine(k.RSREportHintNorm);
            sb.Append("</TableCell>");

            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append(
                $"<Image Source=\"pack://application:,,,/EVNODOR.Windows;component/Images/HSCC_TP.png\" Width=\"{100}\" Height=\"{50}\" HorizontalAlignment=\"Left\"  VerticalAlignment=\"Top\" Margin=\"10,0\"/>");
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");


            sb.Append("</TableRow>");
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");

            AddHSCCInputsToReport(res);
            AddProofDetailsToReport(res);
            AddHSCCImages(res);

            if (bFull)
            {
                AddReinforcementToReport(res);
                AddInstToReport(res);
            }
            ExitFlowDocument();
            return sb.ToString();
        }

        /// <summary>
        /// This ETA variant writes the norm hint as a plain line. When bFull is set, it replaces
        /// the installation section with a product list and a torque note.
        /// </summary>
        public string DetailReportHSCCETA()
        {
            IResultsHSCC res = pos2report?.ResultsHSCC;
            if (res == null)
                return String.Empty;

            InitFlowDocument("Arial", "12", "650");
            WriteFLine();

            WriteFLine(k.RSReportTitleHSCC, "Black", true, "", "16", false);
            WriteFLine(k.RSREportHintNorm);

            AddHSCCInputsToReport(res);
            AddProofDetailsToReport(res);
            AddHSCCImages(res);
            if(bFull)
            {
                AddReinforcementToReport(res);
                AddProductListHSCB();
                // 35 is the starting value, and any size with no case below keeps it.
                Int32 dauer = 35;
                String sDurchm = $"M{res.HSCB.Durchmesser}";
                // Diameter 25 is relabelled "M27" here, so it takes the 420 case.
                if (res.HSCB.Durchmesser == 25)
                    sDurchm = "M27";
                switch(sDurchm)
                {
                    case "M12":
                        dauer = 35;
                        break;
                    case "M14":
                        dauer = 60;
                        break;
                    case "M16":
                        dauer = 90;
                        break;
                    case "M20":
                        dauer = 180;
                        break;
                    case "M27":
                        dauer = 420;
                        break;
                    default:
                        break;
                }
                WriteFLine(k.RSInstTorque, "Black", true, "", "14", false);
                // The chosen dauer value and a subscript go into the RSInstTorqueHint format
                // string as its arguments 0 and 1.
                WriteFLine(String.Format(k.RSInstTorqueHint, dauer, Subscript("A,Handfest")));
                WriteFLine(k.RSInstTorqueHint2);
            }
            ExitFlowDocument();
            return sb.ToString();
        }
    }
}
