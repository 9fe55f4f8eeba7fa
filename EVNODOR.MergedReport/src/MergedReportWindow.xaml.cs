/*
 * Dialog where the user reviews which positions go into the merged report and picks an output. The
 * three export buttons store Pdf, XPS or Preview under Report/ExportFormat, the value
 * MergedReportControler reads when merging, and close with DialogResult true; Cancel closes
 * without setting it. The tree shows a single ProjectToReport whose check state follows its
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using EVNODOR.Contracts;
using EVNODOR.ViewModel;

namespace EVNODOR.MergedReport
{
    /// <summary>
    /// Interaktionslogik für MergedReport.xaml
    /// </summary>
    public partial class MergedReportWindow : Window
    {
        private List<ProjectToReport> projects = new List<ProjectToReport>();
        private MergedReportViewModel mrViewModel = new MergedReportViewModel();

        public MergedReportWindow ( )
        {
            InitializeComponent();
            DataContext = mrViewModel;
            Width = mrViewModel.PlusWidth;
            // Called here, before initPosTreeView copies PostionsToUse and ProjectLabel into the
            // tree.
            mrViewModel.GetPosToUse();
        }

        public void initPosTreeView ( )
        {
            // Each call adds one project node; the other handlers only use projects[0].
            this.projects.Add( new ProjectToReport( ) );
            this.projects[0].ProjectName = mrViewModel.ProjectLabel;
            this.projects[0].PostionsToUse = mrViewModel.PostionsToUse;
            this.PosTreeView.ItemsSource = this.projects;
            this.PosTreeView.ExpandAll();
        }

        #region Events
        private void PDFReport_Click (object sender, RoutedEventArgs e)
        {
            HDFrame.Setting.SetValue("Report", "ExportFormat", "Pdf");
            // The format is stored before closing because it is read later from settings; setting
            // DialogResult makes ShowDialog return true.
            this.DialogResult = true;
            this.Close();
        }

        private void XPSReport_Click (object sender, RoutedEventArgs e)
        {
            HDFrame.Setting.SetValue("Report", "ExportFormat", "XPS");
            this.DialogResult = true;
            this.Close();
        }

        private void PrintButton_Click (object sender, RoutedEventArgs e)
        {
            HDFrame.Setting.SetValue("Report", "ExportFormat", "Preview");
            this.DialogResult = true;
            this.Close();
        }

        private void CancelButton_Click (object sender, RoutedEventArgs e)
        {
            // No DialogResult is set, so ShowDialog returns false.
            this.Close();
        }

        private void Window_Loaded ( object sender, RoutedEventArgs e )
        {
            // Requires initPosTreeView to run before the window loads; otherwise ItemsSource is
            // null and indexing it throws.
            this.PosTreeView.SelectedItem = ((List<ProjectToReport>) this.PosTreeView.ItemsSource)[0];
        }

        private void CheckSort_Checked ( object sender, RoutedEventArgs e )
        {
            // Sorts a copy, so the view model keeps the original order for unchecking; StringNum
            // compares the names. Assigning a new list to ItemsSource makes the tree rebuild from
            // the changed project.
            List<ReportPos> sortedreportpositions = new List<ReportPos>(this.mrViewModel.PostionsToUse);

            sortedreportpositions.Sort(( a, b ) => new StringNum(a.Name).CompareTo(new StringNum(b.Name)));

            this.projects[0].PostionsToUse = sortedreportpositions;

            this.PosTreeView.ItemsSource = new List<ProjectToReport>(this.projects);
            this.PosTreeView.ExpandAll();
        }

        private void CheckSort_Unchecked ( object sender, RoutedEventArgs e )
        {
            // Restores the view model's original order by wrapping it in a new collection.
            ObservableCollection<ReportPos> unsortedreportpositions = new ObservableCollection<ReportPos>(this.mrViewModel.PostionsToUse);

            this.projects[0].PostionsToUse = unsortedreportpositions;
            this.PosTreeView.ItemsSource = new List<ProjectToReport>(this.projects);
            this.PosTreeView.ExpandAll();
        }

        private void PosTreeView_Unchecked ( object sender, Telerik.Windows.RadRoutedEventArgs e )
        {
            // Only leaf items, the positions, recompute the project's state; the project node's
            // own toggle goes through CheckState.
            Telerik.Windows.Controls.RadTreeViewItem item = e.OriginalSource as Telerik.Windows.Controls.RadTreeViewItem;

            if (item != null && !item.HasItems)
            this.projects[0].DetermineCheckState();

        }

        private void PosTreeView_Checked ( object sender, Telerik.Windows.RadRoutedEventArgs e )
        {
            Telerik.Windows.Controls.RadTreeViewItem item = e.OriginalSource as Telerik.Windows.Controls.RadTreeViewItem;

            if (item != null && !item.HasItems)
            this.projects[0].DetermineCheckState();
        }
        #endregion
    }
}
