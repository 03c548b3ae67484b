using DashboardApplication.DataConnection.ViewModel;

namespace DashboardApplication.DataConnection
{
    /// <summary>
    /// The GitHub sign-in page; it closes once the access token is obtained.
    /// </summary>
    public partial class GitHub
    {
        public GitHub()
        {
            this.InitializeComponent();
            var viewModel = new GitHubViewModel(this);
            this.DataContext = viewModel;
            this.Browser.Navigating += (sender, e) => viewModel.NavigatingCommand.Execute(e);
            this.Browser.Navigated += (sender, e) => viewModel.NavigatedCommand.Execute(e);
            this.Browser.LoadCompleted += (sender, e) => viewModel.LoadCompletedCommand.Execute(e);
        }
    }
}
