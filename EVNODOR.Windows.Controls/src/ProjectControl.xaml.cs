using EVNODOR.ViewModel;
using System.Windows.Controls;

namespace EVNODOR.Windows.Controls
{
    /// <summary>
    /// ProjectControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ProjectControl : InputControlBase<ProjectControlViewModel>
    {
        /// <summary>
        /// Project input pane; its behaviour comes from the InputControlBase for this view model.
        /// </summary>
        public ProjectControl()
        {
            InitializeComponent();
        }

    }
}
