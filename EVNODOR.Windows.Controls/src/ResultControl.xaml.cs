/*
 * A view based on InputControlBase with ResultViewModel; its constructor only loads the XAML
 * content.
 */
using EVNODOR.ViewModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EVNODOR.Windows.Controls
{
    /// <summary>
    /// ResultControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ResultControl : InputControlBase<ResultViewModel>
    {
        public ResultControl()
        {
            InitializeComponent();
        }

    }
}
