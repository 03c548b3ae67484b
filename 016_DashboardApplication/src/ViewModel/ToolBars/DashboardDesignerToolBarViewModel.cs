namespace DashboardApplication.ViewModel.ToolBars
{
    /// <summary>
    /// View model of the dashboard designer tool bar: the dashboard designer it edits.
    /// </summary>
    public class DashboardDesignerToolBarViewModel : ViewModelBase
    {
        private DashboardDesigner dashboardDesigner;

        public DashboardDesigner DashboardDesigner
        {
            get
            {
                return this.dashboardDesigner;
            }

            set
            {
                this.dashboardDesigner = value;
                this.OnPropertyChanged("DashboardDesigner");
            }
        }
    }
}
