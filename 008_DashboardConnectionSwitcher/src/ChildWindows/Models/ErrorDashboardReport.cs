/*
 * Report model pairing a dashboard's name with its data-source error reports; each setter raises a
 * change notification through the base view model, even for unchanged values.
 */
namespace DashboardConnectionSwitcher.ChildWindows.Models
{
    using DashboardConnectionSwitcher.ViewModel;
    using System.Collections.Generic;

    public class ErrorDashboardReport : ViewModelBase
    {
        private string dashboardName;

        private List<ErrorDataSourceReport> dataSourceInfos;

        public string DashboardName
        {
            get
            {
                return this.dashboardName;
            }
            set
            {
                this.dashboardName = value;
                this.OnPropertyChanged(nameof(DashboardName));
            }
        }

        public List<ErrorDataSourceReport> DataSourceErrors
        {
            get
            {
                return this.dataSourceInfos;
            }
            set
            {
                this.dataSourceInfos = value;
                // Only assigning a new list notifies bindings; adding to the current List raises
                // no event.
                this.OnPropertyChanged(nameof(DataSourceErrors));
            }
        }
    }
}
