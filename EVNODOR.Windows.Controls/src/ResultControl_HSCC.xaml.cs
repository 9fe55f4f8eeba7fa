using EVNODOR.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace EVNODOR.Windows.Controls
{
    /// <summary>
    /// ResultControl_HSCC.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ResultControl_HSCC : InputControlBase<ResultHSCCViewModel>
    {
        /// <summary>
        /// Result pane bound to the HSCC result view model; its logic comes from InputControlBase.
        /// </summary>
        public ResultControl_HSCC()
        {
            InitializeComponent();
        }

    }
}
