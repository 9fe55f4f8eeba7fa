/*
 * Code-behind for a dialog bound to DSTVWindowViewModel. Save stores the configuration through
 * SaveConfig, and Add calls AddConfig. Cancel closes the window without saving.
 */
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EVNODOR.ViewModel;


namespace EVNODOR.Windows
{
    /// <summary>
    /// Interaktionslogik für DSTVWindow.xaml
    /// </summary>
    public partial class DSTVWindow
    {
        

        DSTVWindowViewModel dstvviewModel = new DSTVWindowViewModel();

        public DSTVWindow()
        {
            
            InitializeComponent();
            DataContext = dstvviewModel;
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void Save_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            dstvviewModel.SaveConfig();

            // When the plus version is enabled the window stays open after saving. Otherwise
            // DialogResult is set to true and the window closes.
            if (!dstvviewModel.IsPlusVersionEnabled)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void AddButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            dstvviewModel.AddConfig();
        }
    }
}
