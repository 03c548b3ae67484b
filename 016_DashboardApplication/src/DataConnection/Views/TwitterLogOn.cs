using System.Windows;
using DashboardApplication.DataConnection.ViewModel;
using Syncfusion.Dashboard.Base.Data.RestApi;

namespace DashboardApplication.DataConnection
{
    /// <summary>
    /// The Twitter sign-in: Twitter's authorize page for a new request token, and the PIN it
    /// shows, which the user types in.
    /// </summary>
    public class TwitterLogOn : OAuthWindow
    {
        public TwitterLogOn(string consumerKey, string consumerSecret)
        {
            OAuthViewModel.TwitterPin = null;
            this.resultResponse = SyncfusionOAuthUtility.GetRequestToken(consumerKey, consumerSecret, "oob");
            this.txtPin.Visibility = Visibility.Visible;
            this.btnGetPin.Visibility = Visibility.Visible;
            this.btnGetPin.Click += (sender, e) => this.Close();
            this.Browser.Load("https://api.twitter.com/oauth/authorize?oauth_token=" + this.resultResponse.Token);
        }

        /// <summary>
        /// The request token the PIN belongs to.
        /// </summary>
        public OAuthToken resultResponse { get; private set; }

        /// <summary>
        /// The PIN the user typed; empty when the window was closed without one.
        /// </summary>
        public string TwitterPin
        {
            get { return OAuthViewModel.TwitterPin; }
        }
    }
}
