// Stand-in for Telerik's WPF control library, written from the project's callers: RadPivotGrid and
// its export model. The stand-in does no pivoting: it shows the data provider's items as a flat,
// read-only table (one column per public property), and GenerateExport returns that table (a header
// row of property names, then one row per item).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Pivot.Core;
using Telerik.Windows.Controls.Pivot.Export;

namespace Telerik.Windows.Controls
{
    /// <summary>Pivot grid stand-in: a read-only data grid over DataProvider's items.</summary>
    public class RadPivotGrid : DataGrid
    {
        /// <summary>
        /// Feeds a DataGrid straight from a LocalDataSourceProvider's ItemsSource, refreshing on
        /// the provider's PropertyChanged (sent to the UI thread when raised elsewhere), and
        /// exports a header row plus one row per item, with columns taken from the first item's
        /// browsable properties.
        /// </summary>
        public static readonly DependencyProperty DataProviderProperty = DependencyProperty.Register(
            "DataProvider", typeof(IDataProvider), typeof(RadPivotGrid),
            new FrameworkPropertyMetadata(null, OnDataProviderChanged));

        public RadPivotGrid()
        {
            this.IsReadOnly = true;
            this.AutoGenerateColumns = true;
        }

        public IDataProvider DataProvider
        {
            get { return (IDataProvider)this.GetValue(DataProviderProperty); }
            set { this.SetValue(DataProviderProperty, value); }
        }

        /// <summary>The items the provider currently holds (empty when there is none).</summary>
        internal IList<object> ProviderItems
        {
            get
            {
                // Only a LocalDataSourceProvider yields items here, and no row, column or
                // aggregate descriptions are applied, whereas Telerik's provider groups and
                // aggregates the items by them.
                LocalDataSourceProvider local = this.DataProvider as LocalDataSourceProvider;
                if (local == null || local.ItemsSource == null)
                    return new List<object>();
                return local.ItemsSource.Cast<object>().ToList();
            }
        }

        private static void OnDataProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadPivotGrid grid = (RadPivotGrid)d;
            IDataProvider oldProvider = e.OldValue as IDataProvider;
            IDataProvider newProvider = e.NewValue as IDataProvider;
            if (oldProvider != null)
                oldProvider.PropertyChanged -= grid.OnProviderPropertyChanged;
            if (newProvider != null)
                newProvider.PropertyChanged += grid.OnProviderPropertyChanged;
            grid.Refresh();
        }

        private void OnProviderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
                this.Refresh();
            else
                this.Dispatcher.BeginInvoke(new Action(this.Refresh));
        }

        private void Refresh()
        {
            LocalDataSourceProvider local = this.DataProvider as LocalDataSourceProvider;
            this.ItemsSource = local != null ? local.ItemsSource : null;
        }
    }
}

namespace Telerik.Windows.Controls.Pivot.Export
{
    /// <summary>Creates the export model of a pivot grid.</summary>
    public static class PivotExportExtensions
    {
        private static readonly Brush HeaderBackground = Freeze(new SolidColorBrush(Color.FromRgb(0xE6, 0xE6, 0xE6)));
        private static readonly Brush CellForeground = Freeze(new SolidColorBrush(Colors.Black));
        private static readonly Brush CellBorder = Freeze(new SolidColorBrush(Color.FromRgb(0xA0, 0xA0, 0xA0)));

        /// <summary>
        /// The grid's current table as cells: row 0 holds the column headers (bold, grey), the rows
        /// below one item each; numbers are right-aligned. No items gives zero rows and columns.
        /// </summary>
        public static PivotExportModel GenerateExport(this RadPivotGrid pivotGrid)
        {
            if (pivotGrid == null) throw new ArgumentNullException(nameof(pivotGrid));

            IList<object> items = pivotGrid.ProviderItems;
            List<PivotExportCellInfo> cells = new List<PivotExportCellInfo>();
            if (items.Count == 0)
                return new PivotExportModel(0, 0, cells);

            PropertyDescriptor[] columns = TypeDescriptor.GetProperties(items[0])
                .Cast<PropertyDescriptor>()
                .Where(p => p.IsBrowsable)
                .ToArray();

            for (int c = 0; c < columns.Length; c++)
            {
                cells.Add(new PivotExportCellInfo(0, c)
                {
                    Value = columns[c].DisplayName,
                    TextAlignment = TextAlignment.Left,
                    Background = HeaderBackground,
                    Foreground = CellForeground,
                    FontWeight = FontWeights.Bold,
                    BorderBrush = CellBorder,
                    BorderThickness = new Thickness(1)
                });
            }

            for (int r = 0; r < items.Count; r++)
            {
                for (int c = 0; c < columns.Length; c++)
                {
                    object value = items[r] == null ? null : columns[c].GetValue(items[r]);
                    // Every cell keeps RowSpan and ColumnSpan at 1, unlike Telerik's export, where
                    // grouped header cells span several rows or columns.
                    cells.Add(new PivotExportCellInfo(r + 1, c)
                    {
                        Value = value,
                        TextAlignment = IsNumber(value) ? TextAlignment.Right : TextAlignment.Left,
                        Foreground = CellForeground,
                        FontWeight = FontWeights.Normal,
                        BorderBrush = CellBorder,
                        BorderThickness = new Thickness(1)
                    });
                }
            }
            return new PivotExportModel(items.Count + 1, columns.Length, cells);
        }

        private static bool IsNumber(object value)
        {
            return value is byte || value is sbyte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal;
        }

        private static Brush Freeze(Brush b)
        {
            b.Freeze();
            return b;
        }
    }

    /// <summary>The exported table of a pivot grid.</summary>
    public class PivotExportModel
    {
        public PivotExportModel(int rowCount, int columnCount, IEnumerable<PivotExportCellInfo> cells)
        {
            this.RowCount = rowCount;
            this.ColumnCount = columnCount;
            this.Cells = cells.ToList();
        }

        public int RowCount { get; private set; }
        public int ColumnCount { get; private set; }
        public IEnumerable<PivotExportCellInfo> Cells { get; private set; }
    }

    /// <summary>One exported cell with its position, span, value and look.</summary>
    public class PivotExportCellInfo
    {
        public PivotExportCellInfo(int row, int column)
        {
            this.Row = row;
            this.Column = column;
            this.RowSpan = 1;
            this.ColumnSpan = 1;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
        public int RowSpan { get; set; }
        public int ColumnSpan { get; set; }
        public object Value { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public int Indent { get; set; }
        public Brush Background { get; set; }
        public Brush Foreground { get; set; }
        public FontWeight? FontWeight { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness? BorderThickness { get; set; }
    }
}
