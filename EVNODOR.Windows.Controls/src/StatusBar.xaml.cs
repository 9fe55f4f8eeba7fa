/*
 * Code-behind for a status bar bound to StatusBarViewModel through InputControlBase. Holding Alt
 * while double-clicking it opens a PlusServiceWindow as a modal dialog.
 */
using EVNODOR.Extended;
using EVNODOR.ViewModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVNODOR.Windows.Controls
{
    public partial class StatusBar : InputControlBase<StatusBarViewModel>
    {
        private PlusServiceWindow plusServiceWindow;

        public StatusBar()
        {
            InitializeComponent();
        }
        
        private void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Alt) != 0)
            {
                // Each qualifying double-click creates a new window and replaces the stored
                // reference.
                plusServiceWindow = new PlusServiceWindow();
                plusServiceWindow.ShowDialog();
            }
        }
    }
}
