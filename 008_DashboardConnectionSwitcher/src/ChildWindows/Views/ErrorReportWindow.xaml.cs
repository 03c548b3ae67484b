namespace DashboardConnectionSwitcher.ChildWindows.Views
{
    using DashboardConnectionSwitcher.ChildWindows.ViewModels;
    using DashboardConnectionSwitcher.CustomControls;

    /// <summary>
    /// Shows the data sources whose columns the new connection lacks and asks which to overwrite.
    /// </summary>
    public partial class ErrorReportWindow : CustomWindow
    {
        public ErrorReportWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the report's view model (also the DataContext).
        /// </summary>
        public ErrorReporViewModel ViewModel { get; set; }
    }
}
