/*
 * Code-behind that only loads the control's XAML markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace EVNODOR.Windows.Controls
{
    public partial class ValidationMessageControl : UserControl
    {
        public ValidationMessageControl()
        {
            InitializeComponent();
        }
    }
}
