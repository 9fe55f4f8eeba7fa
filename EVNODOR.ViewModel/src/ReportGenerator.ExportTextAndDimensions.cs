/*
 * Writes drawing primitives as XAML-style XElements appended to a parent element the caller
 * supplies: text as outline Path geometry, an elliptical arc as Path figures, an ellipse placed by
 * a translate transform, and horizontal and vertical dimension annotations built from lines, dot
 * markers and a measured label. Every numeric attribute goes through a NumberFormatInfo whose
 * decimal separator is ".", so the output does not depend on the machine culture. Text is never
 * written as a text element. FormattedText builds glyph geometry, and ExportGeometryGroup writes
 * that into Path.Data, so labels become filled outlines. The two dimension methods draw in
 * handleBrush3's color and scale their lengths and font size by dimtextscale.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using HDFrame;

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator: ResultViewModelBase
    {
        /// <summary>
        /// Appends text as a Path of glyph outlines, placed so that insPt is the anchor chosen by
        /// xAgn and yAgn, and turned by rotate degrees about that anchor. Fill and stroke both take
        /// txtBrush's color, and dTextThick sets only the outline stroke width.
        /// </summary>
        public virtual void ExportText(XElement xParent, Point insPt, string text, double dTextSize, bool underline, SolidColorBrush txtBrush,
                double dTextThick, Typeface typeface, double rotate = 0,
                AlignmentX xAgn = AlignmentX.Center,
                AlignmentY yAgn = AlignmentY.Center)
        {
            // XAML reads numbers with "." as the separator, so a culture that writes decimal
            // commas would otherwise corrupt values and point lists.
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            double dTextScale = 1;
            dTextSize *= dTextScale;

            // A null typeface falls back to Arial Narrow at Light weight.
            if (typeface == null)
                typeface = new Typeface(new FontFamily("Arial Narrow"), FontStyles.Normal, FontWeights.Light,
                    FontStretches.Normal);
            FormattedText ft = new FormattedText(text, System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight, typeface, dTextSize, txtBrush, pixelperdip);
            // Applied to ft before BuildGeometry below, so that call sees the modified text; the
            // brush passed is handleBrush1, not txtBrush.
            if (underline)
                SetUnderline(ref ft, handleBrush1, 1);
            double textWidth = ft.Width;
            double xOffset = 0, yOffset = 0;
            // Each offset is the anchor's distance from the text box's left or top. For example,
            // width 40, size 10, insPt (100,50) and Center/Center give xOffset 20, yOffset 5 and a
            // box at (80,45).
            switch (xAgn)
            {
                case AlignmentX.Left: xOffset = 0; break;
                case AlignmentX.Center: xOffset = textWidth / 2; break;
                case AlignmentX.Right: xOffset = textWidth; break;
            }
            // Vertical alignment uses the nominal size dTextSize rather than ft.Height, so Center
            // puts insPt half a font size below the box top.
            switch (yAgn)
            {
                case AlignmentY.Top: yOffset = 0; break;
                case AlignmentY.Center: yOffset = dTextSize / 2; break;
                case AlignmentY.Bottom: yOffset = dTextSize; break;
            }
            Rect txtRect = new Rect(insPt.X - xOffset, insPt.Y - yOffset, textWidth, dTextSize);

            XElement xText = new XElement("Path",
                new XAttribute("StrokeThickness", dTextThick.ToString(nfi)),
                new XAttribute("StrokeDashArray", ""),
                new XAttribute("StrokeDashCap", "Flat"),
                new XAttribute("StrokeDashOffset", "0"),
                new XAttribute("StrokeStartLineCap", "Flat"),
                new XAttribute("StrokeEndLineCap", "Flat"),
                new XAttribute("StrokeLineJoin", "Miter"),
                new XAttribute("StrokeMiterLimit", "10"),
                new XAttribute("Fill", txtBrush.Color.ToString()),
                new XAttribute("Stroke", txtBrush.Color.ToString())
            );
            XElement xTextData = new XElement("Path.Data");
            xText.Add(xTextData);
            // The glyph origin is the box's top-left. Only a GeometryGroup result is exported; any
            // other geometry type leaves Path.Data empty, and the Path is still added.
            Geometry gep = ft.BuildGeometry(new Point(txtRect.Left, txtRect.Top));
            if (gep is GeometryGroup)
            {
                ExportGeometryGroup(xTextData, gep as GeometryGroup);
            }
            // A rotation under 0.01 degrees in magnitude counts as none. The center, txtRect.Left
            // + xOffset and txtRect.Top + yOffset, equals insPt, so the text turns about its
            // anchor.
            if (Math.Abs(rotate) > 0.01)
            {
                XElement xTextTrans = new XElement("Path.RenderTransform");
                XElement xRotTrans = new XElement("RotateTransform",
                    new XAttribute("Angle", rotate.ToString(nfi)),
                    new XAttribute("CenterX", (txtRect.Left + xOffset).ToString(nfi)),
                    new XAttribute("CenterY", (txtRect.Top + yOffset).ToString(nfi)));
                xTextTrans.Add(xRotTrans);
                xText.Add(xTextTrans);
            }
            xParent.Add(xText);
        }

        /// <summary>
        /// Appends one elliptical arc from startPt to endPt as a Path whose PathGeometry is given
        /// by a Figures mini-language string. Thickness and colors are strings written verbatim.
        /// </summary>
        private void exportArcSegment(XElement xParent, string strokeThick, string fillColor, string strokeColor,
                Point startPt, Point endPt, double xRadius, double yRadius, SweepDirection sDir, bool isLargeArc, double rotation=0)
        {
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            XElement xEllipse = new XElement("Path",
            new XAttribute("StrokeThickness", strokeThick),
            new XAttribute("StrokeDashArray", ""),
            new XAttribute("StrokeDashCap", "Flat"),
            new XAttribute("StrokeDashOffset", "0"),
            new XAttribute("StrokeStartLineCap", "Flat"),
            new XAttribute("StrokeEndLineCap", "Flat"),
            new XAttribute("StrokeLineJoin", "Miter"),
            new XAttribute("StrokeMiterLimit", "10"),
            new XAttribute("Fill", fillColor),
            new XAttribute("Stroke", strokeColor)
            );
            XElement xArrowData = new XElement("Path.Data");
            xEllipse.Add(xArrowData);
            XElement xPathGeo = new XElement("PathGeometry");
            StringBuilder sb = new StringBuilder();
            // AppendFormat with nfi formats Point and Size through IFormattable, giving "x,y"
            // pairs. Start (0,0), end (10,0), radii 5 and 5, rotation 0, a small arc and Clockwise
            // yield "M 0,0 A 5,5 0 0,1 10,0".
            sb.AppendFormat(nfi, "M {0} ", startPt);

            // The large-arc flag is 1 when isLargeArc is set, and the sweep flag is 1 only for
            // Clockwise. rotation is the ellipse's x-axis rotation in degrees.
            sb.AppendFormat(nfi, "A {0} {1} {2},{3} {4} ",
                new Size(xRadius, yRadius),
                rotation,
                isLargeArc ? "1" : "0",
                (sDir == SweepDirection.Clockwise) ? "1" : "0",
                endPt);
            
            // Trim drops the trailing space left by each format string.
            xPathGeo.Add(new XAttribute("Figures", sb.ToString().Trim( )));
            xArrowData.Add(xPathGeo);
            xParent.Add(xEllipse);
        }

        /// <summary>
        /// Appends an ellipse of xSize by ySize centered on (ptX, ptY), stroked in strokeBrush's
        /// color.
        /// </summary>
        private void exportEllipse(XElement xParent, SolidColorBrush strokeBrush, string strokeThick, string fillColor, 
                            double ptX, double ptY, double xSize, double ySize)
        {
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            XElement xEllipse = new XElement("Ellipse",
                new XAttribute("Height", ySize.ToString(nfi)),
                new XAttribute("Width", xSize.ToString(nfi)),
                new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                new XAttribute("Stroke", strokeBrush.Color.ToString()),
                new XAttribute("StrokeThickness", strokeThick));
            // A null or empty fillColor writes no Fill attribute, leaving the ellipse unfilled.
            if ((fillColor != null) && (fillColor != ""))
                xEllipse.Add(new XAttribute("Fill", fillColor));

            // An Ellipse's own origin is its top-left, so translating by half its size centers it;
            // ptX 10 with xSize 4 gives X 8. RenderTransformOrigin has no effect on a pure
            // translation.
            XElement xPosTrans = new XElement("Ellipse.RenderTransform");
            XElement xTrans = new XElement("TranslateTransform",
                new XAttribute("X", (ptX - xSize / 2).ToString(nfi)),
                new XAttribute("Y", (ptY - ySize / 2).ToString(nfi)));
            xPosTrans.Add(xTrans);
            xEllipse.Add(xPosTrans);

            xParent.Add(xEllipse);
        }

        /// <summary>
        /// Appends a horizontal dimension at height dLocate between x positions dStart and dEnd: a
        /// dimension line, two extension lines, a dot at each end and a label. A span under 0.05
        /// draws nothing. The sign of xDir sets which way the extension lines reach, and magnitudes
        /// 2 and 3 move the label beside dStart or dEnd. xDir must be nonzero, because the integer
        /// division by Math.Abs(xDir) would throw.
        /// </summary>
        private void ExportXDimension(XElement xParent, Point dimPt, double dStart, double dEnd, double dLocate, int xDir, string dimtext="") 
        {
            if (Math.Abs(dEnd - dStart) < 0.05)
                return;

            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            // The integer expression reduces xDir to exactly ±5, so -3 gives -15 / 3 = -5 and only
            // its sign affects these lengths; all of them are then multiplied by dimtextscale.
            double dExtLen = 5 * dimtextscale, dDimLine = 5 * xDir / Math.Abs(xDir) * dimtextscale, dDimLen = 15 * xDir / Math.Abs(xDir) * dimtextscale;
            double dDotSize = 1.5 *dimtextscale;
            double fontSize = 12 * dimtextscale;
            Typeface tf = new Typeface(new FontFamily("Arial Narrow"), FontStyles.Normal, FontWeights.Normal,
                    FontStretches.Normal);

            // xCD is the direction from dStart to dEnd, so the dimension line overshoots both ends
            // outward by dExtLen. dStart 100, dEnd 40 and scale 1 give a line from 105 to 35.
            int xCD = dStart > dEnd ? -1 : 1;

            XElement xExtLineX1 = new XElement("Line",
                new XAttribute("X1", (dStart- dExtLen * xCD).ToString(nfi)),
                new XAttribute("Y1", dLocate.ToString(nfi)),
                new XAttribute("X2", (dEnd + dExtLen * xCD).ToString(nfi)),
                new XAttribute("Y2", dLocate.ToString(nfi)),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5"));
            xParent.Add(xExtLineX1);
            // Extension lines run vertically through each end from dLocate - dDimLine to dLocate +
            // dDimLen. With a positive xDir and scale 1, that is 5 above the dimension line to 15
            // below it, since Y grows downward; a negative xDir mirrors this.
            XElement xExtLineX2 = new XElement("Line",
                new XAttribute("X1", dStart.ToString(nfi)),
                new XAttribute("Y1", (dLocate - dDimLine).ToString(nfi)),
                new XAttribute("X2", dStart.ToString(nfi)),
                new XAttribute("Y2", (dLocate + dDimLen).ToString(nfi)),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5"));
            xParent.Add(xExtLineX2);

            // The dot is centered on the start intersection by moving its top-left back by half
            // its size, the same way exportEllipse places an ellipse.
            XElement xStartX = new XElement("Ellipse",
                new XAttribute("Height", dDotSize.ToString(nfi)),
                new XAttribute("Width", dDotSize.ToString(nfi)),
                new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                new XAttribute("Fill", handleBrush3.Color.ToString()),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5"));

            XElement xPosTransX = new XElement("Ellipse.RenderTransform");
            XElement xTransX = new XElement("TranslateTransform",
                new XAttribute("X", (dStart - dDotSize / 2).ToString(nfi)),
                new XAttribute("Y", (dLocate - dDotSize / 2).ToString(nfi)));
            xPosTransX.Add(xTransX);
            xStartX.Add(xPosTransX);
            xParent.Add(xStartX);

            // The end extension line matches the start one, so both ends reach the same distances
            // from dLocate.
            XElement xExtLineX3 = new XElement("Line",
                new XAttribute("X1", dEnd.ToString(nfi)),
                new XAttribute("Y1", (dLocate - dDimLine).ToString(nfi)),
                new XAttribute("X2", dEnd.ToString(nfi)),
                new XAttribute("Y2", (dLocate + dDimLen).ToString(nfi)),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5"));
            xParent.Add(xExtLineX3);

            XElement xEndX = new XElement("Ellipse",
                new XAttribute("Height", dDotSize.ToString(nfi)),
                new XAttribute("Width", dDotSize.ToString(nfi)),
                new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                new XAttribute("Fill", handleBrush3.Color.ToString()),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5"));

            XElement xPosTransX2 = new XElement("Ellipse.RenderTransform");
            XElement xTransX2 = new XElement("TranslateTransform",
                new XAttribute("X", (dEnd - dDotSize / 2).ToString(nfi)),
                new XAttribute("Y", (dLocate - dDotSize / 2).ToString(nfi)));
            xPosTransX2.Add(xTransX2);
            xEndX.Add(xPosTransX2);
            xParent.Add(xEndX);

            // The label is the absolute span with one decimal, dropped when it rounds to a whole
            // number: 12.04 gives "12", 12.96 gives "13" and 12.46 gives "12.5". A non-empty
            // dimtext replaces the label.
            double dDim = Math.Abs(dEnd - dStart);
            string strDim = dDim.ToString("F1");
            if (Math.Abs(Math.Round(dDim, 1) - Math.Round(dDim, 0)) < 0.1)
                strDim = dDim.ToString("F0");
            if (dimtext != "") strDim = dimtext;
            FormattedText ft = new FormattedText(strDim, System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight, tf, fontSize, handleBrush3, pixelperdip);
            double dTextWidth = ft.Width +2;
            // By default the label is centered on the span's midpoint, and its box ends at
            // dLocate, so the text sits just above the line. Only Left and Top are used below.
            // Magnitude 2 puts the box's left edge dTextWidth + 2 before dStart, and magnitude 3
            // starts it 2 after dEnd.
            Rect txtPos = new Rect((dStart + dEnd) / 2 - dTextWidth / 2, dLocate - (fontSize+2), dTextWidth+2, fontSize+2);
            if (xDir ==2 || xDir == -2)
                txtPos = new Rect(dStart - dTextWidth -2, dLocate - (fontSize + 2), dTextWidth+2, fontSize+2);
            else if (xDir ==3 || xDir == -3)
                txtPos = new Rect(dEnd + 2, dLocate - (fontSize + 2), dTextWidth+2, fontSize+2);
            // The label is written as outline geometry with a 0.1 stroke and a fill of the same
            // color; as in ExportText, only a GeometryGroup result reaches Path.Data.
            double dOtl = 0.1;
            XElement xTextOtl = new XElement("Path", new XAttribute("StrokeThickness", dOtl.ToString(nfi)), new XAttribute("StrokeDashArray", ""),
                            new XAttribute("StrokeDashCap", "Flat"), new XAttribute("StrokeDashOffset", "0"), new XAttribute("StrokeStartLineCap", "Flat"), new XAttribute("StrokeEndLineCap", "Flat"), new XAttribute("StrokeLineJoin", "Miter"),
                            new XAttribute("StrokeMiterLimit", "10"), new XAttribute("Fill", handleBrush3.Color.ToString()), new XAttribute("Stroke", handleBrush3.Color.ToString()));
            XElement xTextOtlData = new XElement("Path.Data");
            xTextOtl.Add(xTextOtlData);
            Geometry gop = ft.BuildGeometry(new Point(txtPos.Left, txtPos.Top));
            if (gop is GeometryGroup)
            {
                ExportGeometryGroup(xTextOtlData, gop as GeometryGroup);
            }
            xParent.Add(xTextOtl);
        }

        /// <summary>
        /// The vertical counterpart draws a dimension line at x = dLocate between y positions
        /// dStart and dEnd, with horizontal extension lines, end dots and a label turned to run
        /// along the line. A span under 0.05 draws nothing. Here yDir is multiplied in directly
        /// rather than reduced to its sign, so its magnitude scales the extension lengths and the
        /// label shift, and 0 shrinks the extension lines to points at dLocate.
        /// </summary>
        private void ExportYDimension(XElement xParent, Point dimPt, double dStart, double dEnd, double dLocate, int yDir, string dimtext="")
        {
            if (Math.Abs(dEnd - dStart) < 0.05)
                return;

            int yCD = dStart > dEnd ? -1 : 1;
            double dExtLen = 5 * dimtextscale, dDimLine = 5 * yDir * dimtextscale, dDimLen = 15 * yDir * dimtextscale;
            double dDotSize = 1.5 * dimtextscale;
            double fontSize = 12 * dimtextscale;
            Typeface tf = new Typeface(new FontFamily("Arial Narrow"), FontStyles.Normal, FontWeights.Normal,
                    FontStretches.Normal);

            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            // yCD makes the vertical dimension line overshoot both ends outward by dExtLen, as in
            // the horizontal case.
            XElement xExtLineX1 = new XElement("Line",
                new XAttribute("X1", dLocate.ToString(nfi)),
                new XAttribute("Y1", (dStart - dExtLen * yCD).ToString(nfi)),
                new XAttribute("X2", dLocate.ToString(nfi)),
                new XAttribute("Y2", (dEnd + dExtLen * yCD).ToString(nfi)),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5"));
            xParent.Add(xExtLineX1);
            // Extension lines run horizontally through each end from dLocate - dDimLen to dLocate
            // + dDimLine. With yDir 1 and scale 1 that is 15 to the left of the dimension line and
            // 5 to the right, the reverse of ExportXDimension for a positive direction.
            XElement xExtLineX2 = new XElement("Line",
                new XAttribute("X1", (dLocate - dDimLen).ToString(nfi)),
                new XAttribute("Y1", dStart.ToString(nfi)),
                new XAttribute("X2", (dLocate + dDimLine).ToString(nfi)),
                new XAttribute("Y2", dStart.ToString(nfi)),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5"));
            xParent.Add(xExtLineX2);

            XElement xStartX = new XElement("Ellipse",
                new XAttribute("Height", dDotSize.ToString(nfi)),
                new XAttribute("Width", dDotSize.ToString(nfi)),
                new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                new XAttribute("Fill", handleBrush3.Color.ToString()),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5"));

            // The dot marker is centered on (dLocate, dStart) by half-size translation.
            XElement xPosTransX = new XElement("Ellipse.RenderTransform");
            XElement xTransX = new XElement("TranslateTransform",
                new XAttribute("X", (dLocate - dDotSize / 2).ToString(nfi)),
                new XAttribute("Y", (dStart - dDotSize / 2).ToString(nfi)));
            xPosTransX.Add(xTransX);
            xStartX.Add(xPosTransX);
            xParent.Add(xStartX);

            XElement xExtLineX3 = new XElement("Line",
                new XAttribute("X1", (dLocate - dDimLen).ToString(nfi)),
                new XAttribute("Y1", dEnd.ToString(nfi)),
                new XAttribute("X2", (dLocate + dDimLine).ToString(nfi)),
                new XAttribute("Y2", dEnd.ToString(nfi)),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5"));
            xParent.Add(xExtLineX3);

            XElement xEndX = new XElement("Ellipse",
                new XAttribute("Height", dDotSize.ToString(nfi)),
                new XAttribute("Width", dDotSize.ToString(nfi)),
                new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                new XAttribute("Fill", handleBrush3.Color.ToString()),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5"));

            XElement xPosTransX2 = new XElement("Ellipse.RenderTransform");
            XElement xTransX2 = new XElement("TranslateTransform",
                new XAttribute("X", (dLocate - dDotSize / 2).ToString(nfi)),
                new XAttribute("Y", (dEnd - dDotSize / 2).ToString(nfi)));
            xPosTransX2.Add(xTransX2);
            xEndX.Add(xPosTransX2);
            xParent.Add(xEndX);

            // The label uses the same one-decimal rounding and dimtext override as the horizontal
            // dimension.
            double dDim = Math.Abs(dEnd - dStart);
            string strDim = dDim.ToString("F1");
            if (Math.Abs(Math.Round(dDim, 1) - Math.Round(dDim, 0)) < 0.1)
                strDim = dDim.ToString("F0");
            if (dimtext != "") strDim = dimtext;
            FormattedText ft = new FormattedText(strDim, System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight, tf, fontSize, handleBrush3, pixelperdip);
            double dTextWidth = ft.Width + 2;
            // The unrotated box is centered horizontally on dimPt.X and vertically on the span's
            // midpoint, which is also the rotation center below.
            Rect txtPos = new Rect(dimPt.X - dTextWidth / 2, (dStart + dEnd) / 2 -(fontSize/2+1), dTextWidth +2 , fontSize+2);
            double dOtl = 0.1;
            XElement xTextOtl = new XElement("Path", new XAttribute("StrokeThickness", dOtl.ToString(nfi)), new XAttribute("StrokeDashArray", ""),
                            new XAttribute("StrokeDashCap", "Flat"), new XAttribute("StrokeDashOffset", "0"), new XAttribute("StrokeStartLineCap", "Flat"), new XAttribute("StrokeEndLineCap", "Flat"), new XAttribute("StrokeLineJoin", "Miter"),
                            new XAttribute("StrokeMiterLimit", "10"), new XAttribute("Fill", handleBrush3.Color.ToString()), new XAttribute("Stroke", handleBrush3.Color.ToString()));
            XElement xTextOtlData = new XElement("Path.Data");
            xTextOtl.Add(xTextOtlData);
            Geometry gop = ft.BuildGeometry(new Point(txtPos.Left, txtPos.Top));
            if (gop is GeometryGroup)
            {
                ExportGeometryGroup(xTextOtlData, gop as GeometryGroup);
            }
            // A TransformGroup applies its children in order. First a -90 degree turn about
            // (dimPt.X, midpoint) makes the text read bottom to top, then a horizontal shift of
            // (|dLocate - dimPt.X| + fontSize/2 + 1) * yDir moves it. The shift's direction comes
            // from yDir alone. With dimPt.X equal to dLocate, fontSize 12 and yDir 1, the label
            // moves 7 right and spans about dLocate to dLocate + 14.
            XElement xTextTrans = new XElement("Path.RenderTransform");
            XElement xGroupTrans = new XElement("TransformGroup");
            XElement xRotTrans = new XElement("RotateTransform",
                new XAttribute("Angle", "-90"),
                new XAttribute("CenterX", dimPt.X.ToString(nfi)),
                new XAttribute("CenterY", ((dStart + dEnd) / 2).ToString(nfi)));
            xGroupTrans.Add(xRotTrans);
            XElement xTTrans = new XElement("TranslateTransform",
                new XAttribute("X", ((Math.Abs(dLocate - dimPt.X) + fontSize/2+1)* yDir).ToString(nfi)),
                new XAttribute("Y", "0"));
            xGroupTrans.Add(xTTrans);
            xTextTrans.Add(xGroupTrans);
            xTextOtl.Add(xTextTrans);
            xParent.Add(xTextOtl);
        }
    }
}
