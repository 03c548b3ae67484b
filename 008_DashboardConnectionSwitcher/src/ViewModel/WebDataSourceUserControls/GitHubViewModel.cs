using DashboardConnectionSwitcher.Helper;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace DashboardConnectionSwitcher.ViewModel.WebDataSourceUserControls
{
    // Inside the namespace, so that it is found before the DashboardConnectionSwitcher.View namespace.
    using View = DashboardConnectionSwitcher.View.WebDataSource_UserControls;

    /// <summary>
    /// Viewmodel for GitHub
    /// </summary>
    public class GitHubViewModel: ViewModelBase
    {
        #region Private Fields
        private Visibility indicatorVisiblity;
        private Visibility browserVisiblity;
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="GitHubViewModel" /> class.
        /// </summary>
        /// <param name="owner">The owner window.</param>
        public GitHubViewModel(View.GitHub owner)
        {
            // Every handler below reaches the browser through Owner, so it has to be set before
            // the Navigated subscription.
            Owner = owner;
            NavigatedCommand = new RelayCommand(WebBrowserNavigated);
            NavigatingCommand = new RelayCommand(BrowserNavigating);
            LoadCompletedCommand = new RelayCommand(BrowserLoadCompleted);
            // Script errors are silenced again after each navigation because the COM browser
            // object may not exist before the first one.
            this.Owner.Browser.Navigated += (a, b) =>
            {
                HideScriptErrors(this.Owner.Browser, true);
            };

        }

        #region Properties
        /// <summary>
        /// Gets or sets the name of the web resource.
        /// </summary>
        /// <value>
        /// The name of the web resource.
        /// </value>
        public static Syncfusion.Dashboard.Base.Data.WebResourceTypes WebResourceName { get; set; }
        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>
        /// The owner.
        /// </value>
        public View.GitHub Owner { get; set; }

        /// <summary>
        /// Gets or sets the navigated command.
        /// </summary>
        /// <value>
        /// The navigated command.
        /// </value>
        public ICommand NavigatedCommand { get; set; }
        /// <summary>
        /// Gets or sets the navigating command.
        /// </summary>
        /// <value>
        /// The navigating command.
        /// </value>
        public ICommand NavigatingCommand { get; set; }
        /// <summary>
        /// Gets or sets the load completed command.
        /// </summary>
        /// <value>
        /// The load completed command.
        /// </value>
        public ICommand LoadCompletedCommand { get; set; }
        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        public string AccessToken { get; set; }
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
                return this.indicatorVisiblity;
            }
            set
            {
                this.indicatorVisiblity = value;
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
                return this.browserVisiblity;
            }
            set
            {
                this.browserVisiblity = value;
                OnPropertyChanged("BrowserVisiblity");
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Hides the script errors.
        /// </summary>
        /// <param name="wb">The wb.</param>
        /// <param name="hide">if set to <c>true</c> [hide].</param>
        static public void HideScriptErrors(WebBrowser wb, bool hide)
        {
            // The WPF WebBrowser does not expose the COM Silent flag, so it is reached through the
            // private field by reflection; if the field or its value is missing, nothing is
            // changed.
            var fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (fiComWebBrowser == null) return;
            object objComWebBrowser = fiComWebBrowser.GetValue(wb);
            if (objComWebBrowser == null) return;
            objComWebBrowser.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.SetProperty, null, objComWebBrowser, new object[] { hide }, CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// Browsers the navigating.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void BrowserNavigating(object sender)
        {
            IndicatorVisiblity = Visibility.Visible;
            BrowserVisiblity = Visibility.Collapsed;
        }
        /// <summary>
        /// Browsers the load completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void BrowserLoadCompleted(object sender)
        {
            IndicatorVisiblity = Visibility.Collapsed;
            BrowserVisiblity = Visibility.Visible;
        }
        /// <summary>
        /// Webs the browser navigated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void WebBrowserNavigated(object sender)
        {
            // The command parameter is taken to be the NavigationEventArgs; any other parameter
            // makes eventArgs null and throws on the next line.
            var eventArgs = sender as NavigationEventArgs;
            string accessToken = eventArgs.Uri.Fragment;
            string code = eventArgs.Uri.Query;
            string authorizationCode = string.Empty;
            if (!string.IsNullOrEmpty(code))
            {
                // Only the first '#' becomes '?'; after that every '?' is stripped so
                // ParseQueryString sees plain key=value pairs, e.g. "?code=ab" gives "code=ab".
                code = new Regex("#").Replace(code, "?", 1);
                code = code.Replace("?", string.Empty);
                authorizationCode = HttpUtility.ParseQueryString(code).Get("code");
            }
            if (!string.IsNullOrEmpty(accessToken))
            {
                // The fragment "#access_token=x&y=1" becomes "?access_token=x&y=1", and
                // ParseQueryString drops the leading '?'.
                accessToken = new Regex("#").Replace(accessToken, "?", 1);
                this.AccessToken = HttpUtility.ParseQueryString(accessToken).Get("access_token");
                if (!string.IsNullOrEmpty(this.AccessToken))
                {
                    // A raw token from the fragment is passed through WebBrowserNavigate with a
                    // null code, and only the returned value is kept.
                    this.AccessToken = WebDataConnectorViewModel.WebBrowserNavigate(null, WebResourceName, this.AccessToken, false);
                }
                // The shared static token is written even when it is null or empty, which clears
                // any earlier value.
                WebDataConnectorViewModel.AccessToken = this.AccessToken;
            }
            // When both a fragment token and a code are present, the result from the code is the
            // one that stays.
            if (!string.IsNullOrEmpty(authorizationCode))
            {
                this.AccessToken = WebDataConnectorViewModel.WebBrowserNavigate(authorizationCode, WebResourceName, null, false);
                WebDataConnectorViewModel.AccessToken = this.AccessToken;
            }
            // The window stays open until the shared token is set, so pages with no token keep the
            // browser in view.
            if (!string.IsNullOrEmpty(WebDataConnectorViewModel.AccessToken))
            {
                this.Owner.Close();
            }
            IndicatorVisiblity = Visibility.Collapsed;
            BrowserVisiblity = Visibility.Visible;
        }
        #endregion

    }

}
