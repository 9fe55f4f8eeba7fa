// Stand-in for Telerik's spreadsheet document model (Telerik.Windows.Documents.Spreadsheet), written
// from the project's callers: an in-memory workbook of worksheets whose cells keep a value and the
// formatting the callers set (font, fill, colour, bold, alignment, indent, borders) and whose columns
// keep a width. XlsxFormatProvider writes it to a real .xlsx file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>A workbook: an ordered list of worksheets.</summary>
    public class Workbook
    {
        private int layoutSuspendCount;

        public Workbook()
        {
            this.History = new WorkbookHistory();
            this.Worksheets = new WorksheetCollection(this);
        }

        /// <summary>Undo history settings (the stand-in keeps no history).</summary>
        public WorkbookHistory History { get; private set; }

        public WorksheetCollection Worksheets { get; private set; }

        public void SuspendLayoutUpdate() { this.layoutSuspendCount++; }

        public void ResumeLayoutUpdate()
        {
            if (this.layoutSuspendCount > 0)
                this.layoutSuspendCount--;
        }
    }

    /// <summary>Undo history of a workbook.</summary>
    public class WorkbookHistory
    {
        public WorkbookHistory() { this.IsEnabled = true; }

        public bool IsEnabled { get; set; }
    }

    /// <summary>The worksheets of a workbook.</summary>
    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly Workbook workbook;
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        internal WorksheetCollection(Workbook workbook) { this.workbook = workbook; }

        public int Count { get { return this.sheets.Count; } }

        public Worksheet this[int index] { get { return this.sheets[index]; } }

        /// <summary>Adds a worksheet named "SheetN" with the next free number.</summary>
        public Worksheet Add()
        {
            int n = this.sheets.Count + 1;
            while (this.sheets.Any(s => string.Equals(s.Name, "Sheet" + n, StringComparison.OrdinalIgnoreCase)))
                n++;
            Worksheet sheet = new Worksheet(this.workbook, "Sheet" + n);
            this.sheets.Add(sheet);
            return sheet;
        }

        public IEnumerator<Worksheet> GetEnumerator() { return this.sheets.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
    }

    /// <summary>A worksheet: cells addressed by 0-based row and column, and column widths.</summary>
    public class Worksheet
    {
        internal readonly SortedDictionary<long, CellData> CellMap = new SortedDictionary<long, CellData>();
        internal readonly SortedDictionary<int, ColumnWidth> ColumnWidths = new SortedDictionary<int, ColumnWidth>();

        /// <summary>Telerik's default column width in device-independent pixels.</summary>
        internal const double DefaultColumnWidth = 65;

        internal Worksheet(Workbook workbook, string name)
        {
            this.Workbook = workbook;
            this.Name = name;
            this.Cells = new Cells(this);
            this.Columns = new Columns(this);
        }

        public Workbook Workbook { get; private set; }
        public string Name { get; set; }
        public Cells Cells { get; private set; }
        public Columns Columns { get; private set; }

        internal static long Key(int row, int column) { return ((long)row << 20) | (uint)column; }

        internal CellData GetOrCreate(int row, int column)
        {
            long key = Key(row, column);
            CellData data;
            if (!this.CellMap.TryGetValue(key, out data))
            {
                data = new CellData(row, column);
                this.CellMap[key] = data;
            }
            return data;
        }

        internal CellData TryGet(int row, int column)
        {
            CellData data;
            this.CellMap.TryGetValue(Key(row, column), out data);
            return data;
        }
    }

    /// <summary>Value and formatting of one cell (null members are unset).</summary>
    internal class CellData
    {
        public CellData(int row, int column) { this.Row = row; this.Column = column; }

        public int Row;
        public int Column;
        /// <summary>A double for numbers, a string otherwise, null when empty.</summary>
        public object Value;
        public string FontFamily;
        /// <summary>In device-independent pixels.</summary>
        public double? FontSize;
        public Color? Fill;
        public Color? ForeColor;
        public bool? IsBold;
        public RadHorizontalAlignment? HorizontalAlignment;
        public RadVerticalAlignment? VerticalAlignment;
        public int? Indent;
        public CellBorder Left, Top, Right, Bottom;
    }

    /// <summary>Gives cell ranges of a worksheet.</summary>
    public class Cells
    {
        private readonly Worksheet worksheet;

        internal Cells(Worksheet worksheet) { this.worksheet = worksheet; }

        public CellSelection this[int rowIndex, int columnIndex]
        {
            get { return new CellSelection(this.worksheet, rowIndex, columnIndex, rowIndex, columnIndex); }
        }

        public CellSelection this[int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex]
        {
            get { return new CellSelection(this.worksheet, fromRowIndex, fromColumnIndex, toRowIndex, toColumnIndex); }
        }
    }

    /// <summary>
    /// A rectangular cell range; each Set... call applies to every cell in it. A range whose end lies
    /// before its start (e.g. [0, 0, -1, -1]) is empty.
    /// </summary>
    public class CellSelection
    {
        private readonly Worksheet worksheet;
        private readonly int fromRow, fromColumn, toRow, toColumn;

        internal CellSelection(Worksheet worksheet, int fromRow, int fromColumn, int toRow, int toColumn)
        {
            if (fromRow < 0 || fromColumn < 0)
                throw new ArgumentOutOfRangeException("fromRow", "Cell indexes start at 0.");
            this.worksheet = worksheet;
            this.fromRow = fromRow;
            this.fromColumn = fromColumn;
            this.toRow = toRow;
            this.toColumn = toColumn;
        }

        private IEnumerable<CellData> All()
        {
            for (int r = this.fromRow; r <= this.toRow; r++)
                for (int c = this.fromColumn; c <= this.toColumn; c++)
                    yield return this.worksheet.GetOrCreate(r, c);
        }

        /// <summary>
        /// Sets the value: text that reads as a number in the current culture is stored as a number,
        /// anything else as text; null or "" clears the cell.
        /// </summary>
        public void SetValue(string value)
        {
            object stored = null;
            if (!string.IsNullOrEmpty(value))
            {
                double d;
                if (double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d)
                    && !double.IsNaN(d) && !double.IsInfinity(d))
                    stored = d;
                else
                    stored = value;
            }
            foreach (CellData c in this.All()) c.Value = stored;
        }

        public void SetFontFamily(ThemableFontFamily fontFamily)
        {
            string name = fontFamily == null ? null : fontFamily.Name;
            foreach (CellData c in this.All()) c.FontFamily = name;
        }

        /// <summary>Font size in device-independent pixels.</summary>
        public void SetFontSize(double fontSize)
        {
            foreach (CellData c in this.All()) c.FontSize = fontSize;
        }

        /// <summary>Sets a solid fill; null removes the fill.</summary>
        public void SetFill(IFill fill)
        {
            PatternFill pf = fill as PatternFill;
            Color? color = pf != null && pf.PatternType != PatternType.None ? pf.PatternColor : (Color?)null;
            foreach (CellData c in this.All()) c.Fill = color;
        }

        public void SetForeColor(ThemableColor color)
        {
            Color? value = color == null ? (Color?)null : color.LocalValue;
            foreach (CellData c in this.All()) c.ForeColor = value;
        }

        public void SetIsBold(bool value)
        {
            foreach (CellData c in this.All()) c.IsBold = value;
        }

        public void SetHorizontalAlignment(RadHorizontalAlignment value)
        {
            foreach (CellData c in this.All()) c.HorizontalAlignment = value;
        }

        public void SetVerticalAlignment(RadVerticalAlignment value)
        {
            foreach (CellData c in this.All()) c.VerticalAlignment = value;
        }

        public void SetIndent(int value)
        {
            foreach (CellData c in this.All()) c.Indent = value;
        }

        /// <summary>
        /// Sets the outer borders of the range and the inner horizontal/vertical borders between its
        /// cells. A null border leaves that edge unchanged (the diagonals are not kept).
        /// </summary>
        public void SetBorders(CellBorders borders)
        {
            if (borders == null)
                return;
            foreach (CellData c in this.All())
            {
                CellBorder left = c.Column == this.fromColumn ? borders.Left : borders.InsideVertical;
                CellBorder right = c.Column == this.toColumn ? borders.Right : borders.InsideVertical;
                CellBorder top = c.Row == this.fromRow ? borders.Top : borders.InsideHorizontal;
                CellBorder bottom = c.Row == this.toRow ? borders.Bottom : borders.InsideHorizontal;
                if (left != null) c.Left = left;
                if (right != null) c.Right = right;
                if (top != null) c.Top = top;
                if (bottom != null) c.Bottom = bottom;
            }
        }
    }

    /// <summary>Gives column ranges of a worksheet.</summary>
    public class Columns
    {
        private readonly Worksheet worksheet;

        internal Columns(Worksheet worksheet) { this.worksheet = worksheet; }

        public ColumnSelection this[int columnIndex]
        {
            get { return new ColumnSelection(this.worksheet, columnIndex); }
        }
    }

    /// <summary>One column of a worksheet.</summary>
    public class ColumnSelection
    {
        private readonly Worksheet worksheet;
        private readonly int column;

        internal ColumnSelection(Worksheet worksheet, int column)
        {
            if (column < 0) throw new ArgumentOutOfRangeException(nameof(column));
            this.worksheet = worksheet;
            this.column = column;
        }

        /// <summary>
        /// Fits the width to the longest text in the column, estimated from the number of characters
        /// and the font size (0.6 of the font size per character plus a margin).
        /// </summary>
        public void AutoFitWidth()
        {
            double width = 0;
            foreach (CellData c in this.worksheet.CellMap.Values.Where(x => x.Column == this.column && x.Value != null))
            {
                string text = c.Value is double ? ((double)c.Value).ToString(CultureInfo.CurrentCulture) : c.Value.ToString();
                double fontSize = c.FontSize ?? 14.666666666666666; // Calibri 11 pt
                double w = text.Length * fontSize * 0.6 + 2 * fontSize * 0.6 * (c.Indent ?? 0) + 8;
                if (c.IsBold == true) w *= 1.08;
                width = Math.Max(width, w);
            }
            if (width <= 0)
                width = Worksheet.DefaultColumnWidth;
            this.worksheet.ColumnWidths[this.column] = new ColumnWidth(width, false);
        }

        /// <summary>The column's width in device-independent pixels.</summary>
        public RangePropertyValue<ColumnWidth> GetWidth()
        {
            ColumnWidth w;
            if (!this.worksheet.ColumnWidths.TryGetValue(this.column, out w))
                w = new ColumnWidth(Worksheet.DefaultColumnWidth, false);
            return new RangePropertyValue<ColumnWidth>(false, w);
        }

        public void SetWidth(ColumnWidth value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            this.worksheet.ColumnWidths[this.column] = value;
        }
    }

    /// <summary>A property value of a range; IsIndeterminate when the cells differ.</summary>
    public class RangePropertyValue<T>
    {
        public RangePropertyValue(bool isIndeterminate, T value)
        {
            this.IsIndeterminate = isIndeterminate;
            this.Value = value;
        }

        public bool IsIndeterminate { get; private set; }
        public T Value { get; private set; }
    }

    /// <summary>A column width in device-independent pixels; IsCustom when set by the user.</summary>
    public class ColumnWidth
    {
        public ColumnWidth(double value, bool isCustom)
        {
            this.Value = value;
            this.IsCustom = isCustom;
        }

        public double Value { get; private set; }
        public bool IsCustom { get; private set; }
    }

    /// <summary>A font family for cells.</summary>
    public class ThemableFontFamily
    {
        public ThemableFontFamily(FontFamily fontFamily)
        {
            if (fontFamily == null) throw new ArgumentNullException(nameof(fontFamily));
            // A composite source such as "Segoe UI, Arial" names its first family first.
            string source = fontFamily.Source ?? "";
            this.Name = source.Split(',')[0].Trim();
            if (this.Name.Length == 0)
                this.Name = "Calibri";
        }

        /// <summary>The family name.</summary>
        public string Name { get; private set; }
    }

    /// <summary>A colour for cells.</summary>
    public class ThemableColor
    {
        public ThemableColor(Color color) { this.LocalValue = color; }

        public Color LocalValue { get; private set; }
    }

    /// <summary>A cell fill.</summary>
    public interface IFill
    {
    }

    /// <summary>Pattern types of a PatternFill.</summary>
    public enum PatternType
    {
        None,
        Solid
    }

    /// <summary>A pattern fill; the stand-in knows solid fills.</summary>
    public class PatternFill : IFill
    {
        public PatternFill(PatternType patternType, Color patternColor, Color backgroundColor)
        {
            this.PatternType = patternType;
            this.PatternColor = patternColor;
            this.BackgroundColor = backgroundColor;
        }

        public PatternType PatternType { get; private set; }
        public Color PatternColor { get; private set; }
        public Color BackgroundColor { get; private set; }

        public static PatternFill CreateSolidFill(Color color)
        {
            return new PatternFill(PatternType.Solid, color, color);
        }
    }

    /// <summary>Line styles of a cell border.</summary>
    public enum CellBorderStyle
    {
        None,
        Hair,
        Dotted,
        DashDotDot,
        DashDot,
        Dashed,
        Thin,
        MediumDashDotDot,
        SlantDashDot,
        MediumDashDot,
        MediumDashed,
        Medium,
        Thick,
        Double
    }

    /// <summary>One border edge of a cell: style and colour.</summary>
    public class CellBorder
    {
        public CellBorder(CellBorderStyle style, ThemableColor color)
        {
            this.Style = style;
            this.Color = color;
        }

        public CellBorderStyle Style { get; private set; }
        public ThemableColor Color { get; private set; }
    }

    /// <summary>The borders of a cell range.</summary>
    public class CellBorders
    {
        public CellBorders(CellBorder left, CellBorder top, CellBorder right, CellBorder bottom,
                           CellBorder insideHorizontal, CellBorder insideVertical,
                           CellBorder diagonalUp, CellBorder diagonalDown)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
            this.InsideHorizontal = insideHorizontal;
            this.InsideVertical = insideVertical;
            this.DiagonalUp = diagonalUp;
            this.DiagonalDown = diagonalDown;
        }

        public CellBorder Left { get; private set; }
        public CellBorder Top { get; private set; }
        public CellBorder Right { get; private set; }
        public CellBorder Bottom { get; private set; }
        public CellBorder InsideHorizontal { get; private set; }
        public CellBorder InsideVertical { get; private set; }
        public CellBorder DiagonalUp { get; private set; }
        public CellBorder DiagonalDown { get; private set; }
    }

    /// <summary>Horizontal alignment of cell content.</summary>
    public enum RadHorizontalAlignment
    {
        General,
        Left,
        Center,
        Right,
        Fill,
        Justify,
        CenterContinuous,
        Distributed
    }

    /// <summary>Vertical alignment of cell content.</summary>
    public enum RadVerticalAlignment
    {
        Top,
        Center,
        Bottom,
        Justify,
        Distributed
    }
}
