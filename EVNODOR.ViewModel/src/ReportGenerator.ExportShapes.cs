/*
 * Builds XAML-style XElement trees for a report, with culture-independent numbers written with a
 * "." decimal separator. Two helpers append a stroked Path, either a rectangle or a point list, to
 * a given parent element. The larger method returns a scaled Canvas holding a diagram: it picks
 * axis ranges from Durchmesser, draws the axes, grid and labels, and then plots a curve from the
 * "Muffen.dat" rows matching that Durchmesser. Finally it marks the pair
 * VorhZugkraft_N/VorhQuerkraft_V with a cross and guide lines. It relies on handleBrush1,
 * handleBrush2, handleBrush4 and ExportText from the rest of the class.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;

using EVNODOR.Contracts;
using Point = System.Windows.Point;

namespace EVNODOR.ViewModel
{
    /// <summary>
    /// report generator of EVNODOR-Bar 
    /// </summary>
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Appends one Path whose data is a square-cornered RectangleGeometry, so the rectangle is
        /// written as Path markup like the polyline below.
        /// </summary>
        void ExportRectangle(XElement xParent, SolidColorBrush strokeBrush, string strokeThick, string fillColor, Rect rect)
        {
            // A fresh NumberFormatInfo with "." as decimal separator keeps coordinates such as 2.5
            // from becoming "2,5" under a culture that uses a comma.
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            XElement xPath = new XElement("Path",
                new XAttribute("Stroke", strokeBrush.Color.ToString()),
                new XAttribute("StrokeThickness", strokeThick),
                new XAttribute("StrokeDashArray", ""));

            // A null or empty fillColor leaves out the Fill attribute, which leaves the shape
            // unfilled.
            if (fillColor != null && fillColor != "")
                xPath.Add(new XAttribute("Fill", fillColor));

            XElement xPathData = new XElement("Path.Data");
            xPath.Add(xPathData);
            xPathData.Add(
                new XElement("RectangleGeometry",
                new XAttribute("Rect", rect.ToString(nfi)),
                new XAttribute("RadiusX", "0"),
                new XAttribute("RadiusY", "0")
                ));
            xParent.Add(xPath);

        }
        /// <summary>
        /// Turns pts into path mini-language and appends it as a PathGeometry. pts must hold at
        /// least one point, because pts[0] is read unguarded. For example, (0,0),(10,5) closed
        /// gives "M 0,0 L 10,5 Z".
        /// </summary>
        void ExportPolyline(XElement xParent, SolidColorBrush strokeBrush, string strokeThick, string fillColor, List<Point> pts, bool IsClosed = false)
        {
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            XElement xPath = new XElement("Path",
                new XAttribute("Stroke", strokeBrush.Color.ToString()),
                new XAttribute("StrokeThickness", strokeThick),
                new XAttribute("StrokeDashArray", ""));

            if (fillColor != null && fillColor != "")
                xPath.Add(new XAttribute("Fill", fillColor));

            XElement xPathData = new XElement("Path.Data");
            xPath.Add(xPathData);

            XElement xPathGeo = new XElement("PathGeometry");

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(nfi, "M {0} ", pts[0]);

            for (int i = 1; i < pts.Count; i++)
                sb.AppendFormat(nfi, "L {0} ", pts[i]);

            // "Z" closes the figure back to the first point. Without it the outline stays open.
            if (IsClosed) sb.Append("Z ");

            // Trim drops the trailing space that each appended command leaves behind.
            xPathGeo.Add(new XAttribute("Figures", sb.ToString().Trim()));
            xPathData.Add(xPathGeo);

            xParent.Add(xPath);
        }
        /// <summary>
        /// Every coordinate is in chart units, and the Canvas LayoutTransform enlarges them. The y
        /// values are stored as yMax minus the value because Canvas y grows downward.
        /// </summary>
        XElement AddSocketInteractionDiagram(IResultsHSCB results)
        {
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            int xMax = 100;
            int yMax = 80;
            int step = 5;

            double textHeight = 6;

            // Diameters not listed here fall to default and share the 12 setting of 100 by 80.
            switch (results.HSCB.Durchmesser)
            {
                default:
                case 12:
                    break;
                case 14:
                    xMax = 120;
                    yMax = 100;
                    break;
                case 16:
                    xMax = 140;
                    yMax = 120;
                    break;
                case 20:
                    xMax = 200;
                    yMax = 160;
                    break;
                case 25:
                    xMax = 400;
                    yMax = 320;
                    break;
            }

            XElement xCanvas = new XElement("Canvas",
                new XAttribute("Width", "700"),
                new XAttribute("Height", "300"),
                new XAttribute("Margin", "200,0,0,0"));

            // Fits the chart plus label room into the 700 by 300 box. For Durchmesser 12: 700/106
            // ≈ 6.60 and 300/92 ≈ 3.26, so the minimum is 3.26.
            double scale = Math.Min(700 / (xMax + textHeight), 300 / (yMax + textHeight * 2));

            // Scales above 1 round down to whole numbers; smaller ones round down to tenths. This
            // turns 3.26 into 3, and for 25 turns 300/332 ≈ 0.904 into 0.9.
            if (scale > 1)
                scale = Math.Floor(scale);
            else scale = Math.Floor(scale * 10) / 10;

            XElement xScale = new XElement("ScaleTransform",
                new XAttribute("ScaleX", scale.ToString(nfi)),
                new XAttribute("ScaleY", scale.ToString(nfi)));

            // Writes the property-element name "Canvas.LayoutTransform", so the scale applies to
            // the whole Canvas during layout.
            xCanvas.Add(new XElement(xCanvas.Name + ".LayoutTransform", xScale));

            // Draws the x-axis at y = yMax, which is the bottom edge of the chart.
            xCanvas.Add(new XElement("Line",
                new XAttribute("X1", 0.0.ToString(nfi)),
                new XAttribute("Y1", yMax.ToString(nfi)),
                new XAttribute("X2", xMax.ToString(nfi)),
                new XAttribute("Y2", yMax.ToString(nfi)),
                new XAttribute("Stroke", handleBrush1.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5")));

            xCanvas.Add(new XElement("Line",
                new XAttribute("X1", 0.0.ToString(nfi)),
                new XAttribute("Y1", yMax.ToString(nfi)),
                new XAttribute("X2", 0.0.ToString(nfi)),
                new XAttribute("Y2", 0.0.ToString(nfi)),
                new XAttribute("Stroke", handleBrush1.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5")));

            // Draws the horizontal grid at 0, 5, …, yMax−5. The x-axis already covers yMax. For
            // yMax 80 that is 16 lines.
            for (int i = 0; i < (yMax / step); i++)
            {
                xCanvas.Add(new XElement("Line",
                   new XAttribute("X1", 0.0.ToString(nfi)),
                   new XAttribute("Y1", (step * i).ToString(nfi)),
                   new XAttribute("X2", xMax.ToString(nfi)),
                   new XAttribute("Y2", (step * i).ToString(nfi)),
                   new XAttribute("Stroke", handleBrush2.Color.ToString()),
                   new XAttribute("StrokeThickness", "0.1")));
            }

            // Starts at i = 1 because x = 0 is already drawn as the y-axis.
            for (int i = 1; i <= (xMax / step); i++)
            {
                xCanvas.Add(new XElement("Line",
                    new XAttribute("X1", (step * i).ToString(nfi)),
                    new XAttribute("Y1", 0.0.ToString(nfi)),
                    new XAttribute("X2", (step * i).ToString(nfi)),
                    new XAttribute("Y2", yMax.ToString(nfi)),
                    new XAttribute("Stroke", handleBrush2.Color.ToString()),
                    new XAttribute("StrokeThickness", "0.1")));
            }

            // Axis labels are placed every 20 units, four grid steps apart.
            step *= 4;
            // Dividing by scale keeps label text about 12 pixels tall after the LayoutTransform.
            // For example, scale 3 gives 4 units. Durchmesser 25 uses a fixed 6 units instead.
            textHeight = results.HSCB.Durchmesser == 25 ? 6 : 12 / scale;
            double strokeThickness = 0.1;
            // The loop includes xMax, so for 100 the labels are 0, 20, …, 100. They sit half a
            // text height below the axis.
            for (int i = 0; i <= (xMax / step); i++)
            {
                ExportText(xCanvas, new Point(step * i, yMax + textHeight / 2), (step * i).ToString(nfi), textHeight, false, handleBrush1, strokeThickness,
                    null, 0, AlignmentX.Center, AlignmentY.Center);
            }

            // Row i sits at y = 20·i but shows yMax−20·i, so values rise upward. For yMax 80 that
            // shows 80, 60, 40, 20. The bottom 0 is left to the x-axis label, and the text is
            // rotated 90.
            for (int i = 0; i < (yMax / step); i++)
            {
                ExportText(xCanvas, new Point(-3, step * i), (yMax - step * i).ToString(nfi), textHeight, false, handleBrush1, strokeThickness,
                    null, 90, AlignmentX.Center, AlignmentY.Center);
            }

            // xMax / 2 is integer division, which centres the title under the axis.
            ExportText(xCanvas, new Point(xMax / 2, yMax + textHeight + 2), "Nij,Rd [kN]", textHeight, false, handleBrush1, strokeThickness,
                    null, 0, AlignmentX.Center, AlignmentY.Top);

            ExportText(xCanvas, new Point(-textHeight - 2, yMax / 2), "Vij,Rd [kN]", textHeight, false, handleBrush1, strokeThickness,
                    null, 90, AlignmentX.Center, AlignmentY.Top);

            // loading
            var ResourceStream = DataSet.DataSet.GetStream("Muffen.dat");
            XElement runtimeTable = XElement.Load(ResourceStream);
            // Keeps only the Muffenparameter rows whose Durchmesser equals the result's, in
            // document order.
            var records = from el in runtimeTable.Elements("Muffenparameter")
                          where (int)el.Element("Durchmesser") == results.HSCB.Durchmesser
                          select el;

            var xList = records.ToList();

            // With no matching rows, the grid and labels are returned without the curve or marker.
            if (!xList.Any())
                return xCanvas;

            // curve
            XElement xPath = new XElement("Path",
                                new XAttribute("StrokeThickness", 0.5),
                                new XAttribute("StrokeDashArray", ""),
                                new XAttribute("StrokeDashCap", "Flat"),
                                new XAttribute("StrokeDashOffset", "0"),
                                new XAttribute("StrokeStartLineCap", "Flat"),
                                new XAttribute("StrokeEndLineCap", "Flat"),
                                new XAttribute("StrokeLineJoin", "Miter"),
                                new XAttribute("StrokeMiterLimit", "10"),
                                new XAttribute("Stroke", handleBrush1.Color.ToString()));
            XElement xPathData = new XElement("Path.Data");
            xPath.Add(xPathData);
            XElement xPathGeo = new XElement("PathGeometry");
            XElement xPathFig = new XElement("PathFigure");
            // The y value is flipped and formatted to two decimals. A Querkraft_V of "30" with
            // yMax 80 becomes "50.00". The x value is copied as the raw text of Zugkraft_N.
            string yCoord = (yMax - Convert.ToSingle(xList.First().Element("Querkraft_V")?.Value, nfi)).ToString("0.00", nfi);
            xPathFig.Add(new XAttribute("StartPoint", xList.First().Element("Zugkraft_N")?.Value + "," + yCoord));
            XElement xPathSeg = new XElement("PathFigure.Segments");
            // Each row, including the first, becomes its own one-point PolyLineSegment. The first
            // segment therefore has zero length from StartPoint.
            foreach (var el in xList)
            {
                XElement xPolySeg = new XElement("PolyLineSegment");
                yCoord = (yMax - Convert.ToSingle(el.Element("Querkraft_V")?.Value, nfi)).ToString("0.00", nfi);
                xPolySeg.Add(new XAttribute("Points", el.Element("Zugkraft_N")?.Value + "," + yCoord));
                xPathSeg.Add(xPolySeg);
            }
            xPathFig.Add(xPathSeg);
            // The elements are linked by reference, so the order of these Add calls does not
            // change the output.
            xPathData.Add(xPathGeo);
            xPathGeo.Add(xPathFig);
            xCanvas.Add(xPath);


            double psiN = results.MuffenData.VorhZugkraft_N;
            double psiV = results.MuffenData.VorhQuerkraft_V;

            // Four copies of the plotted point become the ends of the cross's two diagonals.
            var p1 = new Point(psiN, yMax - psiV);
            var p2 = new Point(psiN, yMax - psiV);
            var p3 = new Point(psiN, yMax - psiV);
            var p4 = new Point(psiN, yMax - psiV);

            // Offsetting by 3/scale keeps each arm about 3 pixels long after scaling. For example,
            // scale 3 gives 1 unit.
            p1.X -= 3 / scale;
            p1.Y -= 3 / scale;

            p2.X += 3 / scale;
            p2.Y += 3 / scale;

            p3.X -= 3 / scale;
            p3.Y += 3 / scale;

            p4.X += 3 / scale;
            p4.Y -= 3 / scale;

            // This diagonal runs from the upper-left copy to the lower-right copy. The next Line
            // draws the other diagonal.
            xCanvas.Add(new XElement("Line",
                   new XAttribute("X1", (p1.X).ToString(nfi)),
                   new XAttribute("Y1", (p1.Y).ToString(nfi)),
                   new XAttribute("X2", (p2.X).ToString(nfi)),
                   new XAttribute("Y2", (p2.Y).ToString(nfi)),
                   new XAttribute("Stroke", handleBrush4.Color.ToString()),
                   new XAttribute("StrokeThickness", 0.5)));


            xCanvas.Add(new XElement("Line",
                   new XAttribute("X1", (p3.X).ToString(nfi)),
                   new XAttribute("Y1", (p3.Y).ToString(nfi)),
                   new XAttribute("X2", (p4.X).ToString(nfi)),
                   new XAttribute("Y2", (p4.Y).ToString(nfi)),
                   new XAttribute("Stroke", handleBrush4.Color.ToString()),
                   new XAttribute("StrokeThickness", 0.5)));

            // Vorh. Querkraft in X-Richtung
            xCanvas.Add(new XElement("Line",
                new XAttribute("X1", "0.0"),
                new XAttribute("Y1", (yMax - psiV).ToString(nfi)),
                new XAttribute("X2", psiN.ToString(nfi)),
                new XAttribute("Y2", (yMax - psiV).ToString(nfi)),
                new XAttribute("Stroke", handleBrush4.Color.ToString()),
                new XAttribute("StrokeThickness", 0.1)));

            // Vorh. Zugkraft in Y-Richtung
            xCanvas.Add(new XElement("Line",
                new XAttribute("X1", psiN.ToString(nfi)),
                new XAttribute("Y1", yMax.ToString(nfi)),
                new XAttribute("X2", psiN.ToString(nfi)),
                new XAttribute("Y2", (yMax - psiV).ToString(nfi)),
                new XAttribute("Stroke", handleBrush4.Color.ToString()),
                new XAttribute("StrokeThickness", 0.1)));

            return xCanvas;
        }
    }
}
