/*
 * A window that wires its browser's navigation events to its own GitHubViewModel, which also
 * receives the window itself.
 */
namespace DashboardConnectionSwitcher.View.WebDataSource_UserControls
{
    using System.Windows;
    using DashboardConnectionSwitcher.ViewModel.WebDataSourceUserControls;

    /// <summary>
    /// Signs in to GitHub in a browser window.
    /// </summary>
    public partial class GitHub : Window
    {
        public GitHub()
        {
            this.InitializeComponent();
            var viewModel = new GitHubViewModel(this);
            this.DataContext = viewModel;
            // Each handler passes the event's arguments as the command parameter, so the view
            // model sees every Navigating, Navigated and LoadCompleted event.
            this.Browser.Navigating += (sender, e) => viewModel.NavigatingCommand.Execute(e);
            this.Browser.Navigated += (sender, e) => viewModel.NavigatedCommand.Execute(e);
            this.Browser.LoadCompleted += (sender, e) => viewModel.LoadCompletedCommand.Execute(e);
        }
    }
}
