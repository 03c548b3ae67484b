namespace DashboardConnectionSwitcher.View.WebDataSource_UserControls
{
    using System.Windows;
    using DashboardConnectionSwitcher.ViewModel.WebDataSourceUserControls;

    /// <summary>
    /// Signs in to an OAuth provider in an embedded browser.
    /// </summary>
    public partial class OAuthWindow : Window
    {
        public OAuthWindow()
        {
            this.InitializeComponent();
            this.DataContext = new OAuthViewModel(this);
        }
    }
}
