/*
 * Progress window bound to its own MergedReportViewModel: updateValue sets the value and a label
 * such as "Pos 12", and the bar's ValueChanged handler writes the percentage text.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace EVNODOR.MergedReport
{
    /// <summary>
    /// Interaktionslogik für MergedReportProgress.xaml
    /// </summary>
    public partial class MergedReportProgress : Window
    {
        private MergedReportViewModel mrViewModel;

        public MergedReportProgress ()
        {
            InitializeComponent();
            mrViewModel = new MergedReportViewModel();
            DataContext = mrViewModel;
        }

        public void updateValue ( int val, string pos )
        {
            this.mrViewModel.ProgressValue = val;
            this.mrViewModel.ProgressPosNr = "Pos " + pos;
        }

        private void RadProgressBar1_ValueChanged ( object sender, RoutedPropertyChangedEventArgs<double> e )
        {
            // The percentage is Value divided by the range: Value 45 with Minimum 0 and Maximum
            // 100 gives 45 %.
            int perc = Convert.ToInt32((this.ReportProgress.Value/(this.ReportProgress.Maximum - this.ReportProgress.Minimum)) * 100);

            this.PercentageLabel.Text = perc.ToString() + " %";
        }
    }
}
