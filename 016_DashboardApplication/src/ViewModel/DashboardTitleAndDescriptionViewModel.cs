namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// Data context of the title and description editor. The editor's text boxes are read and
    /// written by the title editor that hosts it, so it holds no state of its own.
    /// </summary>
    public class DashboardTitleAndDescriptionViewModel : ViewModelBase
    {
    }
}
