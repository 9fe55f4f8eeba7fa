/*
 * Shows a bill of materials in a pivot grid and uses a checkable tree to choose which positions
 * feed it. The grid can be exported to an xlsx file or printed. The constructor wraps the view
 * model's positions in a single ProjectToReport root, binds that root to the tree and fills the
 * pivot's local data provider from the view model. Every user-initiated check change fills that
 * provider again. Excel export turns the pivot's export model into a Telerik workbook cell by
 * cell, then writes it to a file chosen in a save dialog. ProjectToReport keeps the root check
 * state and its positions in step in both directions, and a flag stops the two updates from
 * feeding each other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using System.Windows.Input;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;

using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Controls.Pivot.Export;
using System.Windows.Forms;
using EVNODOR.ViewModel;
using System.Windows.Automation;
using Telerik.Windows.Controls;
using Telerik.Pivot.Core;



using Telerik.Windows;

namespace EVNODOR.Windows
{
    /// <summary>
    /// Interaktionslogik für BOMWindow.xaml
    /// </summary>
    public partial class BOMWindow : Window
    {
        /// <summary>
        /// The tree has one root only, and both check handlers reach it as projects[0].
        /// </summary>
        List<ProjectToReport> projects = new System.Collections.Generic.List<ProjectToReport>();

        BomViewModel bomviewModel = new BomViewModel();
        public BOMWindow()
        {
            InitializeComponent();

            DataContext = bomviewModel;

            projects.Add(new ProjectToReport());
            projects[0].ProjectName = bomviewModel.ProjectLabel;
            // GetPosToUse runs before PostionsToUse is read, so the root's children reflect the
            // view model's state after that call.
            bomviewModel.GetPosToUse();
            projects[0].PostionsToUse = bomviewModel.PostionsToUse;

            PosTreeView.ItemsSource = projects;
            PosTreeView.ExpandAll();

            

            // The pivot grid's data provider is declared as a window resource under this key, and
            // here it gets its first data.
            LocalDataSourceProvider localDataSourceProvider = this.Resources["LocalDataProvider"] as LocalDataSourceProvider;
            localDataSourceProvider.ItemsSource = bomviewModel.GetBillOfMaterialData();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ExcelExport_Click(object sender, RoutedEventArgs e)
        {
            this.ExportToExcel();
        }

        private void ExportToExcel()
        {
            // This is the WinForms dialog, so the result is compared with DialogResult.OK rather
            // than a nullable bool.
            SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.DefaultExt = "xlsx";
            sfd.Filter = "Excel Workbook (xlsx) | *.xlsx |All Files (*.*) | *.*";

            DialogResult result = sfd.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // The using block disposes the file stream even if building or exporting the
                    // workbook throws. Only IOException is caught and shown.
                    using (Stream stream = sfd.OpenFile())
                    {
                        Workbook workbook = this.GenerateWorkbook();
                        XlsxFormatProvider provider = new XlsxFormatProvider();
                        provider.Export(workbook, stream);
                    }
                }
                catch (IOException ex)
                {
                    System.Windows.MessageBox.Show(ex.Message);
                }
            }
        }

        private Workbook GenerateWorkbook()
        {
            // The export model is a snapshot of the grid's current layout: row and column counts
            // plus per-cell values, spans and styling.
            PivotExportModel pivotGridExport = PivotGrid_BOM.GenerateExport();
            Workbook workbook = new Workbook();
            // With history off, the formatting calls below are not recorded for undo.
            // SuspendLayoutUpdate batches layout work until ResumeLayoutUpdate at the end.
            workbook.History.IsEnabled = false;

            Worksheet worksheet = workbook.Worksheets.Add();

            workbook.SuspendLayoutUpdate();

            int rowCount = pivotGridExport.RowCount;
            int columnCount = pivotGridExport.ColumnCount;

            // Base font and fill for the whole exported range; the per-cell properties set below
            // override them. An empty grid (zero rows or columns) has no range to format.
            if (rowCount > 0 && columnCount > 0)
            {
                CellSelection allCells = worksheet.Cells[0, 0, rowCount - 1, columnCount - 1];
                allCells.SetFontFamily(new ThemableFontFamily(PivotGrid_BOM.FontFamily));
                allCells.SetFontSize(12);
                allCells.SetFill(GenerateFill(PivotGrid_BOM.Background));
            }

            foreach (PivotExportCellInfo cellInfo in pivotGridExport.Cells)
            {
                int startRow = cellInfo.Row;
                // Spans are inclusive. A cell at row 2 with RowSpan 3 covers rows 2 to 4.
                int endRow = startRow + cellInfo.RowSpan - 1;

                int startColumn = cellInfo.Column;
                int endColumn = startColumn + cellInfo.ColumnSpan - 1;

                // The value, alignment and indent go only to the top-left cell of a span. Fill,
                // colour and borders are applied later to the whole spanned range.
                CellSelection cellSelection = worksheet.Cells[startRow, startColumn];

                object value = cellInfo.Value;
                if (value != null)
                {
                    // The value is written in its string form, whatever its original type.
                    cellSelection.SetValue(Convert.ToString(value));
                    cellSelection.SetVerticalAlignment(RadVerticalAlignment.Top);
                    cellSelection.SetHorizontalAlignment(this.GetHorizontalAlignment(cellInfo.TextAlignment));
                    int indent = cellInfo.Indent;
                    // An indent is set only when it is positive, so unindented cells keep the
                    // default.
                    if (indent > 0)
                    {
                        cellSelection.SetIndent(indent);
                    }
                }

                cellSelection = worksheet.Cells[startRow, startColumn, endRow, endColumn];
                SetCellProperties(cellInfo, cellSelection);
            }

            // Each exported column is auto-fitted and then widened by 15, so an auto-fit width of
            // 60 becomes 75.
            for (int i = 0; i < columnCount; i++)
            {
                ColumnSelection columnSelection = worksheet.Columns[i];
                columnSelection.AutoFitWidth();
                double width = worksheet.Columns[i].GetWidth().Value.Value + 15;
                columnSelection.SetWidth(new ColumnWidth(width, false));
            }

            // The hint goes two rows below the last exported row. With 10 rows, the grid uses rows
            // 0 to 9, rows 10 and 11 stay empty, and the hint lands in row 12.
            CellSelection hintText = worksheet.Cells[rowCount + 2, 0];
           
            hintText.SetValue(HintText.Text);
            hintText.SetVerticalAlignment(RadVerticalAlignment.Top);
            hintText.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            workbook.ResumeLayoutUpdate();

            return workbook;
        }

        /// <summary>
        /// Maps WPF text alignment to the spreadsheet's alignment. Any value not matched falls back
        /// to Justify.
        /// </summary>
        private RadHorizontalAlignment GetHorizontalAlignment(System.Windows.TextAlignment textAlignment)
        {
            switch (textAlignment)
            {
                case System.Windows.TextAlignment.Center:
                    return RadHorizontalAlignment.Center;
                case System.Windows.TextAlignment.Left:
                    return RadHorizontalAlignment.Left;
                case System.Windows.TextAlignment.Right:
                    return RadHorizontalAlignment.Right;
                case System.Windows.TextAlignment.Justify:
                    return RadHorizontalAlignment.Justify;
            }
            return RadHorizontalAlignment.Justify;
        }

        /// <summary>
        /// Applies one export cell's styling to its full spanned range. Only solid brushes are
        /// translated, so other backgrounds keep the base fill. Bold is set only when a weight is
        /// given and differs from Normal.
        /// </summary>
        private static void SetCellProperties(PivotExportCellInfo cellInfo, CellSelection cellSelection)
        {
            IFill fill = GenerateFill(cellInfo.Background);
            if (fill != null)
            {
                cellSelection.SetFill(fill);
            }
            SolidColorBrush solidForegroundBrush = cellInfo.Foreground as SolidColorBrush;
            if (solidForegroundBrush != null)
            {
                cellSelection.SetForeColor(new ThemableColor(solidForegroundBrush.Color));
            }
            if (cellInfo.FontWeight.HasValue && cellInfo.FontWeight.Value != FontWeights.Normal)
            {
                cellSelection.SetIsBold(true);
            }

            SolidColorBrush borderBrush = cellInfo.BorderBrush as SolidColorBrush;
            // Borders are written only when the cell has both a solid border brush and a
            // thickness. Each side's style comes from GetBorderStyle.
            if (borderBrush != null && cellInfo.BorderThickness.HasValue)
            {
                Thickness borderThickness = cellInfo.BorderThickness.Value;
                ThemableColor borderColor = new ThemableColor(borderBrush.Color);
                CellBorder leftBorder = new CellBorder(GetBorderStyle(borderThickness.Left), borderColor);
                CellBorder topBorder = new CellBorder(GetBorderStyle(borderThickness.Top), borderColor);
                CellBorder rigtBorder = new CellBorder(GetBorderStyle(borderThickness.Right), borderColor);
                CellBorder bottomBorder = new CellBorder(GetBorderStyle(borderThickness.Bottom), borderColor);

                // For a cell with a background, the two inner borders of the range are set to None
                // so no grid lines show inside a spanned block. The last two border arguments stay
                // null.
                CellBorder innerBorder = null;
                if (cellInfo.Background != null)
                {
                    innerBorder = new CellBorder(CellBorderStyle.None, borderColor);
                }

                cellSelection.SetBorders(new CellBorders(leftBorder, topBorder, rigtBorder, bottomBorder,
                                              innerBorder, innerBorder, null, null));
            }
        }

        /// <summary>
        /// Buckets a border thickness: 0.5 gives None, 1 gives Thin, 2.5 gives Medium, and 3 or
        /// more gives Thick.
        /// </summary>
        private static CellBorderStyle GetBorderStyle(double thickness)
        {
            if (thickness < 1)
            {
                return CellBorderStyle.None;
            }
            else if (thickness < 2)
            {
                return CellBorderStyle.Thin;
            }
            else if (thickness < 3)
            {
                return CellBorderStyle.Medium;
            }
            else
            {
                return CellBorderStyle.Thick;
            }
        }

        /// <summary>
        /// Returns a solid fill for a SolidColorBrush and null for null or any other brush.
        /// SetCellProperties skips the null.
        /// </summary>
        private static IFill GenerateFill(Brush brush)
        {
            if (brush != null)
            {
                SolidColorBrush solidBrush = brush as SolidColorBrush;
                if (solidBrush != null)
                {
                    return PatternFill.CreateSolidFill(solidBrush.Color);
                }
            }
            return null;
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
            // Prints the grid as a visual, using the view model's title as the print job
            // description.
            if (printDialog.ShowDialog() == true)
                printDialog.PrintVisual(PivotGrid_BOM, bomviewModel.BOMTitle);
        }

        /// <summary>
        /// Gives the brush's colour and true for a solid brush; for anything else it gives white
        /// and false.
        /// </summary>
        bool GetColor(Brush brush, out Color color)
        {
            var scb = brush as SolidColorBrush;
            if (scb != null)
            {
                color = scb.Color;
                return true;
            }
            color = Colors.White;
            return false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Expands the tree again once the window has loaded, in addition to the call in the
            // constructor.
            PosTreeView.ExpandAll();
        }

        private void PosTreeView_Unchecked(object sender, RadRoutedEventArgs e)
        {
            RadTreeViewItem changedItem = e.OriginalSource as RadTreeViewItem;
            // A change on a leaf makes the root recompute its own state from its positions.
            if (changedItem != null && !changedItem.HasItems) { projects[0].DetermineCheckState(); }
            // Only changes made by the user reload the pivot data. The wait cursor shows while
            // GetBillOfMaterialData runs.
            if ((e as RadTreeViewCheckEventArgs).IsUserInitiated)
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                LocalDataSourceProvider localDataSourceProvider = this.Resources["LocalDataProvider"] as LocalDataSourceProvider;
                localDataSourceProvider.ItemsSource = bomviewModel.GetBillOfMaterialData();
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void PosTreeView_Checked(object sender, RadRoutedEventArgs e)
        {
            RadTreeViewItem changedItem = e.OriginalSource as RadTreeViewItem;
            // Same steps as the unchecked handler, so checking and unchecking both recompute the
            // root and reload the data.
            if (changedItem != null && !changedItem.HasItems) { projects[0].DetermineCheckState(); }
            if ((e as RadTreeViewCheckEventArgs).IsUserInitiated)
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;
                LocalDataSourceProvider localDataSourceProvider = this.Resources["LocalDataProvider"] as LocalDataSourceProvider;
                localDataSourceProvider.ItemsSource = bomviewModel.GetBillOfMaterialData();
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private enum Position
        {
            First,
            Middle,
            Last
        }
    }

    /// <summary>
    /// Root tree node that holds the project name and its positions, and exposes a two-state check
    /// box.
    /// </summary>
    public class ProjectToReport : Telerik.Windows.Controls.ViewModelBase
    {
        /// <summary>
        /// The root starts checked.
        /// </summary>
        private bool _isChecked = true;
        /// <summary>
        /// Set while the setter pushes a new state down to the positions. Any nested set, or any
        /// DetermineCheckState call, made during that push returns early.
        /// </summary>
        private bool reentrancyCheck = false;
        

        public string ProjectName { get; set; }
        public IEnumerable<BomPos> PostionsToUse { get; set; }
        public ToggleState CheckState
        {
            get
            {
                return _isChecked ? ToggleState.On : ToggleState.Off;
            }
            set
            {
                ToggleState state = _isChecked ? ToggleState.On : ToggleState.Off;
                // Only a real change is acted on, so setting the current state again does nothing.
                if (state != value)
                {
                    if (reentrancyCheck)
                        return;

                    reentrancyCheck = true;
                    _isChecked = value == ToggleState.On;
                    UpdateCheckState();
                    this.OnPropertyChanged("CheckState");
                    reentrancyCheck = false;
                }
            }
        }

        private void UpdateCheckState()
        {
            foreach (BomPos item in PostionsToUse)
            {
                // Positions that are not calculated are always forced Off, whatever the root state
                // is.
                if (item.Calculated) { item.CheckState = CheckState; }
                else item.CheckState = ToggleState.Off;
            }
        }

        /// <summary>
        /// The root is On when at least one position is On; with 0 of 5 positions On it turns Off.
        /// The field is set directly, so the positions are not pushed again, but the change is
        /// still announced.
        /// </summary>
        public void DetermineCheckState()
        {
            if (reentrancyCheck)
                return;

            if (PostionsToUse.Count(x => x.CheckState == ToggleState.On) == 0) _isChecked = false;
            else _isChecked = true;

            this.OnPropertyChanged("CheckState");

        }
    }
}
