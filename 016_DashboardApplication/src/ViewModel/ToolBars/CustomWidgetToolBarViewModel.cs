using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel.ToolBars
{
    /// <summary>
    /// View model of the custom widget tool bar: the custom widget it edits.
    /// </summary>
    public class CustomWidgetToolBarViewModel : ViewModelBase
    {
        private DashboardCustomWidget dashboardCustomWidget;

        public DashboardCustomWidget DashboardCustomWidget
        {
            get
            {
                return this.dashboardCustomWidget;
            }

            set
            {
                this.dashboardCustomWidget = value;
                this.OnPropertyChanged("DashboardCustomWidget");
            }
        }
    }
}
