using System.Windows;

namespace EVNODOR.Windows
{
    /// <summary>
    /// The main window: a grid for the ribbon, the client page and the status bar; its view model
    /// binds the file, bill of materials, DSTV, contact and link commands and sets the title.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            MainWindowViewModel viewModel = new MainWindowViewModel(this);
            DataContext = viewModel;
            Closing += viewModel.Window_Closing;
        }
    }
}
