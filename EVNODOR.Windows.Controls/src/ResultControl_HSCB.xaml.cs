using EVNODOR.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace EVNODOR.Windows.Controls
{
    /// <summary>
    /// ResultControl_HSCB.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ResultControl_HSCB : InputControlBase<ResultHSCBViewModel>
    {
        /// <summary>
        /// Result pane bound to the HSCB result view model; its logic comes from InputControlBase.
        /// </summary>
        public ResultControl_HSCB()
        {
            InitializeComponent();
        }
    }
}
