/*
 * Builds the position-plate page of a report and renders it to XPS. PositionPlateDrawing reads the
 * current report position and computes anchor and nail-hole points in coordinates centred on the
 * plate. It writes heading and material tables into the shared sb buffer, then calls
 * ExportPositionPlateDrawing to get a scaled XAML Canvas with outlines, holes and chained
 * dimensions. The canvas and a hole-diameter table go into one outer table. Both Create methods
 * parse that XAML into a FlowDocument, add headers and footers through DocumentPaginatorWrapper,
 * write it to a temporary .xps file, and record PageCount and ReportFileName.
 */
using devDept.Geometry;

using HDFrame.Common;
using HDFrame.Contact;
using HDFrame.Data;
using HDFrame.Measurement;
using HDFrame.SoftReg;

using EVNODOR.Contracts;
using EVNODOR.Services;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Globalization;

using _Rectangle = System.Windows.Shapes.Rectangle;
using Point = System.Windows.Point;
using CultureInfo = System.Globalization.CultureInfo;
using StringToStringFunction = System.Func<string, string>;

using HDFrame.PdfViewer;

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        #region PositionPlateDrawing

        /// <summary>
        /// Returns a Canvas element for the plate drawing. anchorPts and nailPts use the plate
        /// centre as origin, and every point is shifted by half the plate size so the plate's
        /// top-left corner lands at canvas (0,0). pp draws the plate outline and fp draws the
        /// column outline centred inside it. The four plate corners are appended to both passed
        /// lists, so the caller's lists are changed by this call.
        /// </summary>
        private XElement ExportPositionPlateDrawing(List<Point> anchorPts,
                                                    List<Point> nailPts,
                                                    double dLoch,
                                                    double Bc,
                                                    double Hc,
                                                    double Bp,
                                                    double Hp,
                                                    double EO,
                                                    double EU,
                                                    bool pp = true,
                                                    bool fp = false)
        {
            // A fixed "." separator makes every attribute written with ToString(nfi) parse as a
            // XAML number whatever the current culture is, so 12.5 never becomes "12,5".
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            // Half of the plate's excess over the column, which is where a centred column starts
            // inside the plate; for example Bp=400 and Bc=300 give diffB=50.
            var diffB = (Bp - Bc) / 2;
            var diffH = (Hp - Hc) / 2;
            // Only these truncated sizes feed the scale, so with pp false the fit uses the column
            // size instead of the plate size.
            var bplotLoch = pp ? (int)Bp : (int)Bc;
            var hplotLoch = pp ? (int)Hp : (int)Hc;
            var fontsize = 8;
            var opacity = 0.1;
            var margin = 20d;

            // The outermost dimension rows sit 3*margin beyond the plate's right and bottom edges,
            // so the scale fits (size + 60) into 600 in both directions. For example Bp=300 and
            // Hp=400 give min(600/360, 600/460) = 1.304.
            var scale = Math.Min(600 / (bplotLoch + margin * 3), 600 / (hplotLoch + margin * 3));
            // Rounds down to one decimal, so 1.304 becomes 1.3; rounding down never enlarges the
            // drawing past the fit.
            scale = Math.Floor(scale * 10) / 10;

            var graph = new XElement("Canvas",
                new XAttribute("Width", "600"),
                new XAttribute("Height", "600"),
                new XAttribute("Margin", "10"));
            var scaleTrans = new XElement("ScaleTransform", new XAttribute("ScaleX", scale.ToString("F2", nfi)), new XAttribute("ScaleY", scale.ToString("F2", nfi)));
            // Builds the property-element name "Canvas.LayoutTransform", so the scale is set in
            // XAML property syntax and affects layout size, not only rendering.
            graph.Add(new XElement(graph.Name?.ToString() + ".LayoutTransform", scaleTrans));
            if (pp)
            {
                // Four lines trace the plate rectangle from (0,0) through (Bp,0) and (Bp,Hp) back
                // to (0,Hp).
                graph.Add(new XElement("Line",  
                    new XAttribute("X1", (0).ToString(nfi)), 
                    new XAttribute("Y1", (0).ToString(nfi)), 
                    new XAttribute("X2", Bp.ToString(nfi)), 
                    new XAttribute("Y2", (0).ToString(nfi)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()), 
                    new XAttribute("StrokeThickness", "0.5")));
                graph.Add(new XElement("Line",  
                    new XAttribute("X1", Bp.ToString(nfi)), 
                    new XAttribute("Y1", (0).ToString(nfi)), 
                    new XAttribute("X2", Bp.ToString(nfi)), 
                    new XAttribute("Y2", Hp.ToString(nfi)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()), 
                    new XAttribute("StrokeThickness", "0.5")));
                graph.Add(new XElement("Line",  
                    new XAttribute("X1", Bp.ToString(nfi)), 
                    new XAttribute("Y1", Hp.ToString(nfi)), 
                    new XAttribute("X2", (0).ToString(nfi)), 
                    new XAttribute("Y2", Hp.ToString(nfi)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()), 
                    new XAttribute("StrokeThickness", "0.5")));
                graph.Add(new XElement("Line",  
                    new XAttribute("X1", (0).ToString(nfi)), 
                    new XAttribute("Y1", Hp.ToString(nfi)), 
                    new XAttribute("X2", (0).ToString(nfi)), 
                    new XAttribute("Y2", (0).ToString(nfi)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()), 
                    new XAttribute("StrokeThickness", "0.5")));
            }
            if (fp)
            {
                // The column rectangle is inset by diffB and diffH on each side, so it sits
                // centred on the plate.
                graph.Add(new XElement("Line",  
                    new XAttribute("X1", diffB.ToString(nfi)), 
                    new XAttribute("Y1", diffH.ToString(nfi)), 
                    new XAttribute("X2", (Bc + diffB).ToString(nfi)), 
                    new XAttribute("Y2", diffH.ToString(nfi)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()), 
                    new XAttribute("StrokeThickness", "0.5")));
                graph.Add(new XElement("Line",  
                    new XAttribute("X1", (Bc + diffB).ToString(nfi)), 
                    new XAttribute("Y1", diffH.ToString(nfi)), 
                    new XAttribute("X2", (Bc + diffB).ToString(nfi)), 
                    new XAttribute("Y2", (Hc + diffH).ToString(nfi)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()), 
                    new XAttribute("StrokeThickness", "0.5")));
                graph.Add(new XElement("Line",  
                    new XAttribute("X1", (Bc + diffB).ToString(nfi)), 
                    new XAttribute("Y1", (Hc + diffH).ToString(nfi)), 
                    new XAttribute("X2", diffB.ToString(nfi)), 
                    new XAttribute("Y2", (Hc + diffH).ToString(nfi)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()), 
                    new XAttribute("StrokeThickness", "0.5")));
                graph.Add(new XElement("Line",  
                    new XAttribute("X1", diffB.ToString(nfi)), 
                    new XAttribute("Y1", (Hc + diffH).ToString(nfi)), 
                    new XAttribute("X2", diffB.ToString(nfi)), 
                    new XAttribute("Y2", diffH.ToString(nfi)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()), 
                    new XAttribute("StrokeThickness", "0.5")));
            }

            // Anchor holes are drawn at diameter dLoch. Only the first one gets the "ØdL" label,
            // placed dLoch/2 + 2 below its top value, so the label appears once however many
            // anchors there are.
            for (int i = 0; i < anchorPts.Count; i++)
            {
                var left = anchorPts[i].X + (Bp / 2);
                var top = anchorPts[i].Y + (Hp / 2);
                exportEllipse(xParent: graph, strokeBrush: handleBrush1, strokeThick: "0.5", fillColor: "", ptX: left, ptY: top, xSize: dLoch, ySize: dLoch);
                if (i == 0)
                    ExportText(xParent: graph, insPt: new Point(left, (top + (dLoch / 2) + 2)), text: "ØdL", dTextSize: fontsize, underline: false, rotate: 0, txtBrush: handleBrush1, dTextThick: opacity, typeface: null);
            }
            // Nail holes are drawn at a fixed size of 3. The label takes nailPts.Count before the
            // plate corners are appended further down, so it counts only real nail holes.
            for (int i = 0; i < nailPts.Count; i++)
            {
                var left = nailPts[i].X + (Bp / 2);
                var top = nailPts[i].Y + (Hp / 2);
                exportEllipse(xParent: graph, strokeBrush: handleBrush1, strokeThick: "0.5", fillColor: "", ptX: left, ptY: top, xSize: 3, ySize: 3);
                if (i == 0)
                    ExportText(xParent: graph, insPt: new Point(left, (top + (5))), text: string.Format("{0}x{1} Ø5", nailPts.Count, Resources.GeneralResource.RSNailHole), dTextSize: fontsize, underline: false, rotate: 0, txtBrush: handleBrush1, dTextThick: opacity, typeface: null);
            }

            // The plate corners in centred coordinates. Adding them to both lists makes each
            // dimension chain start at 0 and end at the plate edge once shifted by half the plate
            // size.
            var ptsP = new List<Point>
            {
                new Point(-(Bp / 2), -(Hp / 2)),
                new Point((Bp / 2), -(Hp / 2)),
                new Point((Bp / 2), (Hp / 2)),
                new Point(-(Bp / 2), (Hp / 2))
            };
            anchorPts.AddRange(ptsP);
            nailPts.AddRange(ptsP);

            // Separate copies let the X order and the Y order be sorted independently, and keep
            // anchor chains apart from nail chains.
            var cmpXY = new PointCompareXY();
            var cmpYX = new PointCompareYX();
            var pts4Xs = new List<Point>(anchorPts);
            var pts4Ys = new List<Point>(anchorPts);
            pts4Xs.Sort(cmpXY);
            pts4Ys.Sort(cmpYX);
            var pts4Xs1 = new List<Point>(nailPts);
            var pts4Ys1 = new List<Point>(nailPts);
            pts4Xs1.Sort(cmpXY);
            pts4Ys1.Sort(cmpYX);
            // The overall height, 0 to Hp, goes on the outermost row at Bp + 3*margin.
            double y1 = 0, y2 = Hp;
            ExportYDimension(xParent: graph, dimPt: new Point(Bp + margin, (y2 + y1) / 2), dStart: y1, dEnd: y2, dLocate: Bp + (margin * 3), yDir: 1);
            // Chains the anchor Y values. For each point, the first later point whose Y differs by
            // at least 0.01 closes one segment. For example Y values -150, -150, -100, 100, 150
            // with Hp=300 give segments 0–50, 50–250 and 250–300.
            for (int i = 0; i < pts4Ys.Count; i++)
            {
                for (int j = i + 1; j < pts4Ys.Count; j++)
                {
                    if (Math.Abs(pts4Ys[j].Y - pts4Ys[i].Y) < 0.01)
                        continue;

                    y1 = pts4Ys[i].Y + Hp / 2d;
                    y2 = pts4Ys[j].Y + Hp / 2d;
                    // The anchor chain sits at Bp + margin, the row nearest the plate.
                    ExportYDimension(xParent: graph, dimPt: new Point(Bp, (y2 + y1) / 2), dStart: y1, dEnd: y2, dLocate: (Bp + margin), yDir: 1);
                    // Setting i to j-1, plus the outer i++, resumes at j, so points sharing a Y
                    // are skipped and each distinct step is dimensioned once. If no later point
                    // differs, the inner loop ends without drawing anything.
                    i = j - 1;
                    break;
                }
            }
            for (int i = 0; i < pts4Ys1.Count; i++)
            {
                for (int j = i + 1; j < pts4Ys1.Count; j++)
                {
                    if (Math.Abs(pts4Ys1[j].Y - pts4Ys1[i].Y) < 0.01)
                        continue;

                    y1 = pts4Ys1[i].Y + Hp / 2d;
                    y2 = pts4Ys1[j].Y + Hp / 2d;
                    // The nail chain uses the same walk on the row at Bp + 2*margin, between the
                    // anchor chain and the overall height.
                    ExportYDimension(graph, new Point(Bp + margin, (y2 + y1) / 2), y1, y2, Bp + (margin * 2), 1);
                    i = j - 1;
                    break;
                }
            }
            double x1 = 0, x2 = Bp;
            // The overall width, 0 to Bp, sits below the plate at Hp + 3*margin, mirroring the
            // height rows on the right.
            ExportXDimension(graph, new Point((x2 + x1) / 2, Hp + (margin * 2)), x1, x2, Hp + margin * 3, -1);
            for (int i = 0; i < pts4Xs.Count; i++)
            {
                for (int j = i + 1; j < pts4Xs.Count; j++)
                {
                    if (Math.Abs(pts4Xs[j].X - pts4Xs[i].X) < 0.01)
                        continue;

                    x1 = pts4Xs[i].X + Bp / 2d;
                    x2 = pts4Xs[j].X + Bp / 2d;
                    // The anchor X chain goes on the row nearest the plate bottom, at Hp + margin.
                    ExportXDimension(graph, new Point((x2 + x1) / 2, Hp), x1, x2, (Hp + margin), -1);
                    i = j - 1;
                    break;
                }
            }
            for (int i = 0; i < pts4Xs1.Count; i++)
            {
                for (int j = i + 1; j < pts4Xs1.Count; j++)
                {
                    if (Math.Abs(pts4Xs1[j].X - pts4Xs1[i].X) < 0.01)
                        continue;

                    x1 = pts4Xs1[i].X + Bp / 2d;
                    x2 = pts4Xs1[j].X + Bp / 2d;
                    // The nail X chain goes on the middle row at Hp + 2*margin.
                    ExportXDimension(graph, new Point((x2 + x1) / 2, Hp + (margin)), x1, x2, Hp + margin * 2, -1);
                    i = j - 1;
                    break;
                }
            }
            return graph;
        }

        /// <summary>
        /// Returns FlowDocument XAML text for the position-plate page. It returns an empty string
        /// when there is no report position, the application type is neither HSCBS nor HSCBSIQ, or
        /// there are no HSCB results. Plate and column sizes come from the Bp, Hp, Bc, Hc, EO, EU
        /// and Tp members, and all output goes through sb.
        /// </summary>
        public string PositionPlateDrawing()
        {
            // && binds tighter than ||, so this exits when pos2report is null or when the type
            // matches neither allowed value.
            if (pos2report == null || pos2report.ConstructiveSpec.ApplicationTyp != EApplicationTyp.HSCBS && pos2report.ConstructiveSpec.ApplicationTyp != EApplicationTyp.HSCBSIQ) return string.Empty;
            var results = pos2report.ResultsHSCB;
            if (results == null) return string.Empty;

            double bcol = pos2report.Geometry.Bcol[Linear.mm];
            double diffB = (Bp - Bc) / 2;
            double diffH = (Hp - Hc) / 2;

            // r1 is half the gap between bcol and Bc when IsFPMittig is set; otherwise it is the
            // configured R1 in mm. It is subtracted from every tension-anchor x below.
            double r1 = pos2report.HUC.IsFPMittig ? (bcol - Bc) / 2d : pos2report.HUC.R1[Linear.mm];

            CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
            // Every write from here on lands in sb, and ExitFlowDocument closes the document
            // before sb's text is returned.
            InitFlowDocument("Arial", "12", "650");
            List<Point> fixUps = new List<Point>();
            List<Point> nailPts = new List<Point>();

            #region Anker_Position
            if (pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCBSIQ)
            {
                // The DSTV points are mirrored in Y and shifted by half the column size into
                // centred coordinates. For example (50,40) with Bc=200 and Hc=300 becomes
                // (-50,110). The indexing below needs at least numOfCols points.
                int numOfPts = results.DSTV.hscbPts.Count;
                int numOfCols = results.DSTV.col;
                for (int i = 0; i < numOfPts; i++)
                {
                    //diff. der Anker und die Platte sind zentriert mit einander und der Stütze
                    //Mittelpunkt ist der Ursprung
                    fixUps.Add(new Point(results.DSTV.hscbPts[i].X - Bc / 2, -results.DSTV.hscbPts[i].Y + Hc / 2));
                }
                // With more than two columns, four nail holes form a rectangle. Its x values are
                // the midpoints of points 0/1 and of points numOfCols-2/numOfCols-1, and its y
                // values come from the first and last point.
                if (numOfCols > 2)
                {
                    double x1 = (results.DSTV.hscbPts[0].X + results.DSTV.hscbPts[1].X) / 2 - (Bc / 2);
                    double y1 = -results.DSTV.hscbPts[0].Y + Hc / 2;
                    double x2 = (results.DSTV.hscbPts[numOfCols - 2].X + results.DSTV.hscbPts[numOfCols - 1].X) / 2 - Bc / 2;
                    double y2 = -results.DSTV.hscbPts[numOfPts - 1].Y + Hc / 2;
                    nailPts.Add(new Point(x1, y1));
                    nailPts.Add(new Point(x2, y1));
                    nailPts.Add(new Point(x1, y2));
                    nailPts.Add(new Point(x2, y2));
                }
                else
                {
                    // Otherwise two nail holes sit at x=0, taking y from the first and the last
                    // DSTV point.
                    nailPts.Add(new Point(0, results.DSTV.hscbPts[0].Y - (Hc / 2)));
                    nailPts.Add(new Point(0, results.DSTV.hscbPts[numOfPts - 1].Y - (Hc / 2)));
                }
            }
            else
            {
                // Without DSTV points, positions are built from the HSCB results. n ends up as the
                // number of tension anchors per row.
                int n = results.HSCB.AnzahlZuggurt;
                if (results.VProofValues.AnzahlReihen == 2)
                {
                    // With two rows, n is the ceiling of half the count; for example 5 gives
                    // DivRem 2 remainder 1, so n=3.
                    n = Math.DivRem(n, 2, out int tmp);
                    n += tmp;
                }
                int numOfZuggurt = 0;
                // Pre-sizes the list so the indexed writes below stay in range. Tension anchors
                // fill the first AnzahlZuggurt slots, and compression anchors follow in order.
                for (int i = 0; i < results.HSCB.AnzahlZuggurt + results.HSCB.AnzahlDruckgurt; i++)
                    fixUps.Add(new Point());

                for (int i = 0; i < n; i++)
                {
                    // Starting from the column's offset inside the plate, x0 adds the anchor
                    // position less r1, and subtracting Bp/2 (and Hp/2 for y0) moves the point
                    // into plate-centred coordinates.
                    double x0 = diffB + results.HSCB.ZuggurtPts[i] - r1 - Bp / 2d;
                    double y0 = diffH + EO - Hp / 2d;
                    fixUps[i] = new Point(x0, y0);
                    // The second-row copy goes into slot n+i. With 5 tension anchors and n=3, i=0
                    // and i=1 fill slots 3 and 4, while i=2 has no partner because 5 is not less
                    // than 5.
                    if (results.VProofValues.AnzahlReihen == 2 && n + i < results.HSCB.AnzahlZuggurt)
                    {
                        // Inside this branch the type is never HSCBSIQ, so the second row is
                        // always offset by Fusshoehe.
                        y0 += pos2report.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCBSIQ ? results.DSTV.e3 : results.HSCB.Fusshoehe;
                        fixUps[n + i] = new Point(x0, y0);
                    }
                    // A nonzero DruckgurtPts entry adds a compression anchor at the same x on the
                    // bottom line Hc-EU. It is stored after all tension slots, and numOfZuggurt
                    // counts the compression anchors written so far.
                    if (results.HSCB.DruckgurtPts[i] != 0)
                    {
                        y0 = diffH + Hc - EU - Hp / 2d;
                        fixUps[results.HSCB.AnzahlZuggurt + numOfZuggurt] = new Point(x0, y0);
                        numOfZuggurt++;
                    }
                }
                if (n > 2)
                {
                    // With more than two anchors per row, the nails sit midway between the first
                    // two anchors and at the mirrored x about the plate centre, on both the top
                    // and the bottom anchor lines.
                    double x0 = diffB + results.HSCB.ZuggurtPts[0] - r1 + (results.HSCB.ZuggurtPts[1] - results.HSCB.ZuggurtPts[0]) / 2d - Bp / 2d;
                    double y0 = diffH + EO - Hp / 2d;
                    double x1 = -x0;
                    double y1 = diffH + Hc - EU - Hp / 2d;
                    nailPts.Add(new Point(x0, y0));
                    nailPts.Add(new Point(x1, y0));
                    nailPts.Add(new Point(x0, y1));
                    nailPts.Add(new Point(x1, y1));
                }
                else
                {
                    // With two or fewer anchors per row, two nails sit on the vertical centre
                    // line. With exactly two anchors they lie on the anchor lines; otherwise each
                    // is moved Fusshoehe/2 inward.
                    double x0 = 0;
                    double y0 = n == 2 ? diffH + EO - Hp / 2d : diffH + EO + results.HSCB.Fusshoehe / 2d - Hp / 2d;
                    nailPts.Add(new Point(x0, y0));
                    y0 = n == 2 ? diffH + Hc - EU - Hp / 2d : diffH + Hc - EU - results.HSCB.Fusshoehe / 2d - Hp / 2d;
                    nailPts.Add(new Point(x0, y0));
                }
            }
            #endregion

            // dLoch feeds the hole circle size in the drawing, the "M" row of the info table and
            // the diameter strings below.
            int dLoch = results.HSCB.Durchmesser == 25 ? 27 : results.HSCB.Durchmesser;
            var sleev = pos2report.HUC.CPSleeve;
            // The same headline text is rebuilt in both Create methods for the page header.
            string headline = string.Format("EVNODOR-B P-SK bxhxt = {0:F0}x{1:F0}x{2:F0} mm-{3}", Bp, Hp, Tp, sleev);


            #region Top Info
            this.WriteFLine("");
            this.WriteFLine(Resources.GeneralResource.RSTechDrawingPP ?? "", "Black", true, "Left", "16", false);
            this.WriteFLine("Dalnono " + headline, "Black", true, "Left", "14", false);

            // The sleeve selects the drawing reference and the steel text: "A4" and "gv" have
            // their own values, and any other sleeve keeps the defaults.
            string bez = "HUC123B";
            if (sleev == "A4") bez = "HUC125B";
            else if (sleev == "gv") bez = "HUC121C";

            List<List<string>> datestyles = new List<List<string>>();
            string sstahl = Resources.GeneralResource.CPSleeveFV;
            if (sleev == "A4") sstahl = Resources.GeneralResource.CPSleeveA4;
            else if (sleev == "gv") sstahl = Resources.GeneralResource.CPSleeveGV;
            // For A4 the material cell shows only the sleeve steel text; every other sleeve is
            // prefixed with "S235, ".
            List<string> data = new List<string>()
            {
                Resources.GeneralResource.RSMat, "", sleev == "A4" ? (sstahl ?? "") : "S235, " + sstahl
            };
            datestyles.Add(data);
            data = new List<string>()
            {
                string.Format("{0} M{1:F0}", Resources.GeneralResource.RSHoleDiaScrew, dLoch), "", "ØdL = " + Resources.GeneralResource.RSValueInTable
            };
            datestyles.Add(data);
            data = new List<string>()
            {
                Resources.GeneralResource.RSHoleDiaNail ?? "", "", "Ø5"
            };
            datestyles.Add(data);
            data = new List<string>()
            {
                Resources.GeneralResource.RSBasisDrawing ?? "", "", bez ?? ""
            };
            datestyles.Add(data);

            List<int> colwdths = new List<int>() { 220, 70 };

            WriteTableBlock(3, "", null, datestyles, "", "", "", "", false, colwdths, null, "Center", "Left", "Left", "Left", null);
            #endregion

            // The row list is reused, so it is cleared after the info table has been written from
            // it.
            datestyles.Clear();

            // fixUps and nailPts gain the four plate corners during this call; they are not read
            // again in this method.
            XElement graph = ExportPositionPlateDrawing(anchorPts: fixUps, nailPts: nailPts, dLoch: dLoch, Bc: Bc, Hc: Hc, Bp: Bp, Hp: Hp, EO: EO,
                                                        EU: EU, pp: true, fp: false);
            //two tables will be written. The leght of the two tables is the same
            #region Text Info
            List<string> datahdrs = new List<string>()
            {
                "Ø", "Ød" + Subscript("L", "") + " [mm]"
            };
            List<int> spans = new List<int>()
            {
                1, 2
            };
            List<string> strs = new List<string>()
            {
                "Nennwert/Wartość nominalna", "vor Verzinkung/przed cynkowaniem", "nach Verzinkung/po cynkowaniu"
            };
            datestyles = new List<List<string>>();
            string s1, s2;
            // Only "fv" and "gv" get their own strings; A4 and any other sleeve fall to the last
            // branch with s2 empty. For example dLoch 27 with "fv" gives "27.35±0.1", and s2
            // starts with "27.31" followed by a superscript and a subscript part.
            if (sleev == "fv")
            {
                s1 = string.Format("{0:F0}.35±0.1", dLoch);
                s2 = string.Format("{0:F0}.31 {1}{2}", dLoch, Superscript("+0"), Subscript("-0.26"));
            }
            else if (sleev == "gv")
            {
                s1 = string.Format("{0:F0}.27±0.1", dLoch);
                s2 = string.Format("{0:F0}.20 {1}{2}", dLoch, Superscript("+0"), Subscript("-0.20"));
            }
            else
            {
                s1 = string.Format("{0:F0}.15±0.1", dLoch);
                s2 = "";
            }
            data = new List<string>()
            {
                string.Format("{0:F0}", dLoch), s1, s2
            };
            datestyles.Add(data);
            int bspan = 3;
            string bshdr = "Black", bsrow = "Black", bghdr = "LightGray", bgrow = "lightgray";
            colwdths = new List<int>() { 250, 120, 110 };
            // For A4 the table shrinks to two columns: strs becomes the header pair, the grouped
            // header and spans are dropped, and the single row holds dLoch and s1.
            if (sleev == "A4")
            {
                datestyles.Clear();
                strs = new List<string>()
                {
                    "Nennwert/Wartość nominalna Ø", "Ød" + Subscript("L") + " [mm]"
                };
                datahdrs = null;
                spans = null;
                data = new List<string>()
                {
                    string.Format("{0:F0}", dLoch), s1
                };
                datestyles.Add(data);
                bspan = 2;
            }

            //cretaing a table
            sb.Append("<Table>");
            // The outer table has one column. Its first row holds a 600x600 Figure with the
            // canvas, and its second row holds the hole-diameter table.
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            sb.Append("<Paragraph>");
            sb.Append(string.Format("<Figure HorizontalAnchor=\"ColumnLeft\" Height=\"{0}\" Width=\"{1}\">", 600, 600));
            sb.Append("<Paragraph>");
            // Appending an XElement appends its ToString() output, which is the serialised XML of
            // the canvas and all its children.
            sb.Append(graph);
            sb.Append("</Paragraph>");
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");

            // Called between the cell tags appended to sb, so whatever it adds to sb falls inside
            // the second row.
            WriteTableBlock(bspan, "", strs, datestyles, bghdr, bgrow, bshdr, bsrow, true, colwdths, null, "Center", "Center", "Center", "Center", datahdrs, spans);
            datestyles.Clear();

            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");
            #endregion

            // The hint line follows the outer table, after both the drawing and the diameter
            // table.
            WriteFLine(Resources.GeneralResource.RSPPHoleDiaHint);


            // The finished text is what both Create methods feed to XamlReader.Load as
            // FlowDocument markup.
            ExitFlowDocument();
            return sb.ToString();
        }

        #endregion ...................................

        #region CreateXpsDrawings
        /// <summary>
        /// Renders PositionPlateDrawing into a new temporary XPS file on the calling thread and
        /// returns the still-open XpsDocument. The caller then owns closing it. PageCount and
        /// ReportFileName are updated on success, and null comes back when there is no report
        /// position.
        /// </summary>
        public XpsDocument CreateXpsDrawings()
        {
            try
            {
                if (pos2report == null) return null;
                var headline = string.Format("EVNODOR-B P-SK bxhxt = {0:F0}x{1:F0}x{2:F0} mm-{3}", Bp, Hp, Tp, pos2report.HUC.CPSleeve);
                // GetRandomFileName already has its own extension, so appending ".xps" yields a
                // name such as "name.ext.xps" that ends in .xps.
                string drwPositionPlate = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();

                drwPositionPlate = drwPositionPlate + ".xps";

                XpsDocument outxpsDocPositionPlate =
                     new XpsDocument(drwPositionPlate, FileAccess.ReadWrite);


                var xpsWPositionPlate = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(outxpsDocPositionPlate);

                // An empty result from PositionPlateDrawing leaves the reader with no root
                // element, so the load throws and the exception reaches the caller through the
                // catch.
                string st = PositionPlateDrawing();
                System.IO.StringReader sr = new System.IO.StringReader(st);
                System.Xml.XmlReader xr = XmlReader.Create(sr);
                System.Windows.Documents.FlowDocument tmpDoc;
                tmpDoc = System.Windows.Markup.XamlReader.Load(xr) as System.Windows.Documents.FlowDocument;
                DocumentPaginator paginatorTmpDoc_Fp = ((IDocumentPaginatorSource)tmpDoc).DocumentPaginator;

                //--------------------Page Footer and Headers------------------------------
                paginatorTmpDoc_Fp = new DocumentPaginatorWrapper(paginatorTmpDoc_Fp,
                new Size(794, 1123), new Size(24, 24) /*top,left*/, Pos2Report,
                PageStartNr, PageNrPrefix, PageNrSuffix, countryaddress, Showwatermaker, FrameMode, headline);

                //--------------------Page Footer and Headers------------------------------
                xpsWPositionPlate.Write(paginatorTmpDoc_Fp);
                   
                
                // Read after Write has produced every page, so the value is the final page count.
                PageCount = paginatorTmpDoc_Fp.PageCount;
                ReportFileName = drwPositionPlate;
                sr.Dispose();
                xr.Dispose();
                return outxpsDocPositionPlate;
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Produces the same output as CreateXpsDrawings. The XAML string is built on the calling
        /// thread, while parsing, pagination and writing run through the dispatcher of this object.
        /// </summary>
        public XpsDocument CreateXpsDrawingsBackground()
        {
            try
            {
                if (pos2report == null) return null;
                var headline = string.Format("EVNODOR-B P-SK bxhxt = {0:F0}x{1:F0}x{2:F0} mm-{3}", Bp, Hp, Tp, pos2report.HUC.CPSleeve);
                string drwPositionPlate = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();

                drwPositionPlate = drwPositionPlate + ".xps";

                XpsDocument outxpsDocPositionPlate =
                     new XpsDocument(drwPositionPlate, FileAccess.ReadWrite);


                var xpsWPositionPlate = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(outxpsDocPositionPlate);

                string st = PositionPlateDrawing();
                System.IO.StringReader sr = new System.IO.StringReader(st);
                System.Xml.XmlReader xr = XmlReader.Create(sr);
                System.Windows.Documents.FlowDocument tmpDoc = new System.Windows.Documents.FlowDocument();
                // Invoke is synchronous, so ReportFileName is set and the document returned only
                // after the dispatcher has finished writing. The WPF document objects are created
                // and used on the dispatcher's thread.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    tmpDoc = System.Windows.Markup.XamlReader.Load(xr) as System.Windows.Documents.FlowDocument;
                    DocumentPaginator paginatorTmpDoc = ((IDocumentPaginatorSource)tmpDoc).DocumentPaginator;

                    //--------------------Page Footer and Headers------------------------------
                    paginatorTmpDoc = new DocumentPaginatorWrapper(paginatorTmpDoc,
                    new Size(794, 1123), new Size(24, 24) /*top,left*/, Pos2Report,
                    PageStartNr, PageNrPrefix, PageNrSuffix, countryaddress, Showwatermaker, FrameMode, headline);

                    //--------------------Page Footer and Headers------------------------------
                    xpsWPositionPlate.Write(paginatorTmpDoc);
                    // Set inside the delegate because the paginator exists only there; it is read
                    // after Write has completed.
                    PageCount = paginatorTmpDoc.PageCount;
                }));

                ReportFileName = drwPositionPlate;
                return outxpsDocPositionPlate;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
