namespace EVNODOR.ViewModel
{
    /// <summary>
    /// View model of the project input pane, which shows no data of its own yet.
    /// </summary>
    public class ProjectControlViewModel : ViewModelBase
    {
    }
}
