using DashboardApplication.DataConnection.ViewModel;

namespace DashboardApplication.DataConnection
{
    /// <summary>
    /// The sign-in page of an OAuth web resource; it closes once the access token is obtained.
    /// A PIN box is shown for the sign-ins that answer with a PIN.
    /// </summary>
    public partial class OAuthWindow
    {
        public OAuthWindow()
        {
            this.InitializeComponent();
            this.DataContext = new OAuthViewModel(this);
        }
    }
}
