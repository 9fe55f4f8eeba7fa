using System.Windows;

namespace EVNODOR.Windows
{
    /// <summary>
    /// The main window: a grid for the ribbon, the client page and the status bar.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
