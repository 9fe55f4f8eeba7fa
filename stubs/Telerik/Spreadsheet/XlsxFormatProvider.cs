// Stand-in for Telerik's spreadsheet XLSX format provider, written from the project's callers:
// Export writes the stand-in Workbook to a real .xlsx through ClosedXML (values, fonts, fills,
// colours, bold, alignment, indent, borders and column widths).
using System;
using System.IO;
using System.Windows.Media;
using ClosedXML.Excel;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
{
    /// <summary>Writes workbooks as Office Open XML spreadsheets (.xlsx).</summary>
    public class XlsxFormatProvider
    {
        /// <summary>Writes the workbook to the stream as .xlsx; the stream is left open.</summary>
        public void Export(Workbook workbook, Stream output)
        {
            if (workbook == null) throw new ArgumentNullException(nameof(workbook));
            if (output == null) throw new ArgumentNullException(nameof(output));

            using (XLWorkbook xl = new XLWorkbook())
            {
                foreach (Worksheet sheet in workbook.Worksheets)
                    WriteSheet(xl.Worksheets.Add(sheet.Name), sheet);
                if (xl.Worksheets.Count == 0)
                    xl.Worksheets.Add("Sheet1");

                // ClosedXML wants a seekable stream; the finished package is copied to the output.
                using (MemoryStream buffer = new MemoryStream())
                {
                    xl.SaveAs(buffer);
                    buffer.Position = 0;
                    buffer.CopyTo(output);
                }
                output.Flush();
            }
        }

        private static void WriteSheet(IXLWorksheet ws, Worksheet sheet)
        {
            foreach (CellData c in sheet.CellMap.Values)
            {
                IXLCell cell = ws.Cell(c.Row + 1, c.Column + 1);
                // Any value that is not a double becomes a text cell through its ToString text in
                // this stub, whereas Telerik's provider writes numbers, booleans and formulas each
                // as its own kind of cell.
                if (c.Value is double)
                    cell.Value = (double)c.Value;
                else if (c.Value != null)
                    cell.Value = c.Value.ToString();

                // Number formats and text wrapping are not carried over in this stub, whereas
                // Telerik's provider exports them with the rest of a cell's formatting.
                IXLStyle style = cell.Style;
                if (c.FontFamily != null) style.Font.FontName = c.FontFamily;
                if (c.FontSize.HasValue) style.Font.FontSize = Math.Round(c.FontSize.Value * 72.0 / 96.0, 1);
                if (c.IsBold.HasValue) style.Font.Bold = c.IsBold.Value;
                if (c.ForeColor.HasValue) style.Font.FontColor = ToXl(c.ForeColor.Value);
                if (c.Fill.HasValue) style.Fill.BackgroundColor = ToXl(c.Fill.Value);
                if (c.HorizontalAlignment.HasValue) style.Alignment.Horizontal = ToXl(c.HorizontalAlignment.Value);
                if (c.VerticalAlignment.HasValue) style.Alignment.Vertical = ToXl(c.VerticalAlignment.Value);
                if (c.Indent.HasValue && c.Indent.Value > 0) style.Alignment.Indent = c.Indent.Value;

                if (c.Left != null) { style.Border.LeftBorder = ToXl(c.Left.Style); if (c.Left.Color != null) style.Border.LeftBorderColor = ToXl(c.Left.Color.LocalValue); }
                if (c.Top != null) { style.Border.TopBorder = ToXl(c.Top.Style); if (c.Top.Color != null) style.Border.TopBorderColor = ToXl(c.Top.Color.LocalValue); }
                if (c.Right != null) { style.Border.RightBorder = ToXl(c.Right.Style); if (c.Right.Color != null) style.Border.RightBorderColor = ToXl(c.Right.Color.LocalValue); }
                if (c.Bottom != null) { style.Border.BottomBorder = ToXl(c.Bottom.Style); if (c.Bottom.Color != null) style.Border.BottomBorderColor = ToXl(c.Bottom.Color.LocalValue); }
            }

            // Widths are kept in device-independent pixels; Excel counts characters of about 7 px
            // plus 5 px of padding.
            foreach (var pair in sheet.ColumnWidths)
                ws.Column(pair.Key + 1).Width = Math.Max(0, Math.Round((pair.Value.Value - 5) / 7.0, 2));
        }

        private static XLColor ToXl(Color c)
        {
            return XLColor.FromArgb(c.A, c.R, c.G, c.B);
        }

        private static XLAlignmentHorizontalValues ToXl(RadHorizontalAlignment a)
        {
            switch (a)
            {
                case RadHorizontalAlignment.Left: return XLAlignmentHorizontalValues.Left;
                case RadHorizontalAlignment.Center: return XLAlignmentHorizontalValues.Center;
                case RadHorizontalAlignment.Right: return XLAlignmentHorizontalValues.Right;
                case RadHorizontalAlignment.Fill: return XLAlignmentHorizontalValues.Fill;
                case RadHorizontalAlignment.Justify: return XLAlignmentHorizontalValues.Justify;
                case RadHorizontalAlignment.CenterContinuous: return XLAlignmentHorizontalValues.CenterContinuous;
                case RadHorizontalAlignment.Distributed: return XLAlignmentHorizontalValues.Distributed;
                default: return XLAlignmentHorizontalValues.General;
            }
        }

        private static XLAlignmentVerticalValues ToXl(RadVerticalAlignment a)
        {
            switch (a)
            {
                case RadVerticalAlignment.Top: return XLAlignmentVerticalValues.Top;
                case RadVerticalAlignment.Center: return XLAlignmentVerticalValues.Center;
                case RadVerticalAlignment.Justify: return XLAlignmentVerticalValues.Justify;
                case RadVerticalAlignment.Distributed: return XLAlignmentVerticalValues.Distributed;
                default: return XLAlignmentVerticalValues.Bottom;
            }
        }

        private static XLBorderStyleValues ToXl(CellBorderStyle s)
        {
            switch (s)
            {
                case CellBorderStyle.Hair: return XLBorderStyleValues.Hair;
                case CellBorderStyle.Dotted: return XLBorderStyleValues.Dotted;
                case CellBorderStyle.DashDotDot: return XLBorderStyleValues.DashDotDot;
                case CellBorderStyle.DashDot: return XLBorderStyleValues.DashDot;
                case CellBorderStyle.Dashed: return XLBorderStyleValues.Dashed;
                case CellBorderStyle.Thin: return XLBorderStyleValues.Thin;
                case CellBorderStyle.MediumDashDotDot: return XLBorderStyleValues.MediumDashDotDot;
                case CellBorderStyle.SlantDashDot: return XLBorderStyleValues.SlantDashDot;
                case CellBorderStyle.MediumDashDot: return XLBorderStyleValues.MediumDashDot;
                case CellBorderStyle.MediumDashed: return XLBorderStyleValues.MediumDashed;
                case CellBorderStyle.Medium: return XLBorderStyleValues.Medium;
                case CellBorderStyle.Thick: return XLBorderStyleValues.Thick;
                case CellBorderStyle.Double: return XLBorderStyleValues.Double;
                default: return XLBorderStyleValues.None;
            }
        }
    }
}
