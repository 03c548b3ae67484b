using System;
using System.Windows;
using DashboardConnectionSwitcher.Helper;
using Syncfusion.Dashboard.Base.Data;
using CefSharp;
using System.Web;

namespace DashboardConnectionSwitcher.ViewModel.WebDataSourceUserControls
{
    // Inside the namespace, so that it is found before the DashboardConnectionSwitcher.View namespace.
    using View = DashboardConnectionSwitcher.View.WebDataSource_UserControls;

    /// <summary>
    /// Viewmodel for OAuth window
    /// </summary>
    /// <seealso cref="DashboardConnectionSwitcher.ViewModel.WebDataSourceUserControls.ViewModelBase" />
    public class OAuthViewModel: ViewModelBase
    {
        #region Properties


        /// <summary>
        /// Gets or sets the web resource.
        /// </summary>
        /// <value>
        /// The web resource.
        /// </value>
        public static WebResourceTypes WebResource { get; set; }

        /// <summary>
        /// Gets or sets the gran type.
        /// </summary>
        /// <value>
        /// The gran type.
        /// </value>
        public static AuthorizationFlow GranType { get; set; }
        #region TwitterProperty
        /// <summary>
        /// Gets or sets the twitter pin.
        /// </summary>
        /// <value>
        /// The twitter pin.
        /// </value>
        public static string TwitterPin { get; set; }
        #endregion

        /// <summary>
        /// Gets or sets the indicator visiblity.
        /// </summary>
        /// <value>
        /// The indicator visiblity.
        /// </value>
        public Visibility IndicatorVisiblity
        {
            get
            {
                return indicatorVisiblity;
            }
            set
            {
                indicatorVisiblity = value;
                OnPropertyChanged("IndicatorVisiblity");
            }
        }

        /// <summary>
        /// Gets or sets the browser visiblity.
        /// </summary>
        /// <value>
        /// The browser visiblity.
        /// </value>
        public Visibility BrowserVisiblity
        {
            get
            {
                return browserVisiblity;
            }
            set
            {
                browserVisiblity = value;
                OnPropertyChanged("BrowserVisiblity");
            }
        }

        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        public string AccessToken { get; set; }

        #endregion

        #region Private Fileds

        View.OAuthWindow owner;

        private Visibility indicatorVisiblity;
        private Visibility browserVisiblity;
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="OAuthViewModel" /> class.
        /// </summary>
        /// <param name="ownerWindow">The owner window.</param>
        public OAuthViewModel(View.OAuthWindow ownerWindow)
        {
            this.owner = ownerWindow;
            // FrameLoadStart fires for every frame and off the UI thread, which is why closing the
            // window below goes through the Dispatcher.
            ownerWindow.Browser.FrameLoadStart += Browser_FrameLoadStart;
            ownerWindow.Browser.FrameLoadEnd += Browser_FrameLoadEnd;
            ownerWindow.btnGetPin.Click+=BtnGetPin_Click;
            // The PIN input is hidden at start; nothing here shows it again.
            ownerWindow.btnGetPin.Visibility = Visibility.Collapsed;
            ownerWindow.txtPin.Visibility = Visibility.Collapsed;
        }

        private void BtnGetPin_Click(object sender, RoutedEventArgs e)
        {
            // The PIN is kept in a static, so it lasts beyond this window and is shared by every
            // instance.
            TwitterPin = owner.txtPin.Text;
        }

        /// <summary>
        /// Browsers the frame load end.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="FrameLoadEndEventArgs"/> instance containing the event data.</param>
        private void Browser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            IndicatorVisiblity = Visibility.Collapsed;
            BrowserVisiblity = Visibility.Visible;
        }

        /// <summary>
        /// Browsers the frame load start.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="FrameLoadStartEventArgs"/> instance containing the event data.</param>
        void Browser_FrameLoadStart(object sender, FrameLoadStartEventArgs e)
        {
            // Once a shared token exists, later frame loads only reset visibility and do not parse
            // the URL again.
            if (string.IsNullOrEmpty(WebDataConnectorViewModel.AccessToken))
            {
                string[] token = null;
                string authorizationCode = string.Empty;
                // These flows return the values in the fragment after '#'; all others return them
                // in the query after '?'.
                if (WebResource == WebResourceTypes.Yahoo || WebResource == WebResourceTypes.Google || (WebResource == WebResourceTypes.GitHub && GranType == AuthorizationFlow.Implicit))
                {
                    token = e.Url.Split(new char[] { '#' });
                }
                else
                {
                    token = e.Url.Split(new char[] { '?' });
                }
                if (token.Length > 1)
                {
                    // Every part is parsed, and later parts overwrite earlier ones, so only the
                    // code and token from the last part are kept, even when those are null.
                    for (int i = 0; i < token.Length; i++)
                    {
                        authorizationCode = HttpUtility.ParseQueryString(token[i]).Get("code");
                        AccessToken = HttpUtility.ParseQueryString(token[i]).Get("access_token");
                    }
                    if (WebResource == WebResourceTypes.Twitter)
                    {
                        // Twitter replaces the token with one built from oauth_token and
                        // oauth_verifier in the first part after the split; if either is missing
                        // the token becomes null.
                        string verifier = HttpUtility.ParseQueryString(token[1]).Get("oauth_verifier");
                        string requestToken = !string.IsNullOrEmpty(verifier) ? HttpUtility.ParseQueryString(token[1]).Get("oauth_token") : null;
                        AccessToken = !string.IsNullOrEmpty(verifier) && !string.IsNullOrEmpty(requestToken) ? WebDataConnectorViewModel.GetTwitterToken(requestToken, verifier) : null;
                    }
                }
                // Twitter is left out because GetTwitterToken has already returned the final
                // token.
                if (!string.IsNullOrEmpty(AccessToken) && WebResource != WebResourceTypes.Twitter)
                {
                    AccessToken = WebDataConnectorViewModel.WebBrowserNavigate(null, WebResource, AccessToken, false);
                }

                WebDataConnectorViewModel.AccessToken = AccessToken;

                if (!string.IsNullOrEmpty(authorizationCode))
                {
                    // An authorization code takes precedence over any token found earlier and
                    // overwrites the shared value.
                    AccessToken = WebDataConnectorViewModel.WebBrowserNavigate(authorizationCode, WebResource, null, false);
                    WebDataConnectorViewModel.AccessToken = AccessToken;
                }
                if (!string.IsNullOrEmpty(WebDataConnectorViewModel.AccessToken))
                {
                    this.Dispatcher.Invoke(()=> {
                        owner.Close();
                    });
                }
            }
            IndicatorVisiblity = Visibility.Collapsed;
            BrowserVisiblity = Visibility.Visible;
        }
    }

}
