/*
 * Runs the GitHub sign-in page in a WPF WebBrowser hosted by a GitHub window and turns the page it
 * lands on into an access token. Commands bound to the browser's navigation events swap a loading
 * indicator with the browser, and script error dialogs are silenced after each navigation. A code
 * in the query, or an access_token in the fragment, is exchanged through WebDataConnectorViewModel
 * using the static webResourceName. The result goes into that class's shared AccessToken, and a
 * non-empty shared token closes the window.
 */
using DashboardApplication.Helpers;
using DashboardApplication.ViewModel;
using System;
using System.Windows;
using System.Windows.Input;
using Syncfusion.Dashboard.Base.Data;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Web;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Globalization;
using System.Reflection;
using System.Web.Util;
using System.Web.Script.Serialization;

namespace DashboardApplication.DataConnection.ViewModel
{
    public class GitHubViewModel : ViewModelBase
    {
        #region Public Prperties
        /// <summary>
        /// Every navigation's token exchange reads this value. It is static, so one value serves
        /// all instances.
        /// </summary>
        public static WebResourceTypes webResourceName;
        public GitHub Owner { get; set; }
        public string AccessToken { get; set; }
        #region ICommands 
        public ICommand NavigatedCommand { get; set; }
        public ICommand NavigatingCommand { get; set; }
        public ICommand LoadCompletedCommand { get; set; }
        #endregion 
        #region loading indicator
        Visibility _indicatorVisiblity;
        public Visibility IndicatorVisiblity
        {
            get { return _indicatorVisiblity; }
            set { _indicatorVisiblity = value; OnPropertyChanged("IndicatorVisiblity"); }
        }

        #endregion

        #region Browser Visibility

        Visibility _browserVisiblity;
        public Visibility BrowserVisiblity
        {
            get { return _browserVisiblity; }
            set { _browserVisiblity = value; OnPropertyChanged("BrowserVisiblity"); }
        }

        #endregion

        #endregion

        #region Consttuctor
        public GitHubViewModel(GitHub owner)
        {
            Owner = owner;
            NavigatedCommand = new RelayCommand(webBrowserNavigated);
            NavigatingCommand = new RelayCommand(BrowserNavigating);
            LoadCompletedCommand = new RelayCommand(BrowserLoadCompleted);
            // This handler is attached directly to the control, apart from NavigatedCommand, so
            // script errors are silenced after every navigation.
            Owner.Browser.Navigated += (a, b) =>
            {
                HideScriptErrors(Owner.Browser, true);
            };
        }
        #endregion

        #region Commands


        void webBrowserNavigated(object sender)
        {
            // The command parameter is used as the event's NavigationEventArgs, whose Uri supplies
            // both the query and the fragment.
            var e = sender as System.Windows.Navigation.NavigationEventArgs;
            string fragment = e.Uri.Fragment;
            string query = e.Uri.Query;
            string codes = string.Empty;
            if (!string.IsNullOrEmpty(query))
            {
                // Example: the query ?code=abc&state=x loses every ? and parses to the code abc.
                query = new Regex("#").Replace(query, "?", 1);
                query = query.Replace("?", string.Empty);
                codes = HttpUtility.ParseQueryString(query).Get("code");
            }
            if (!string.IsNullOrEmpty(fragment))
            {
                // Only the first # becomes ?, so the fragment #access_token=t&scope=repo yields
                // the access_token t.
                fragment = new Regex("#").Replace(fragment, "?", 1);
                AccessToken = System.Web.HttpUtility.ParseQueryString(fragment).Get("access_token");
                if (!string.IsNullOrEmpty(AccessToken))
                {
                    // A fragment token goes to WebBrowserNavigate with a null code, while a code
                    // goes with a null token. When both are present, the code result, handled
                    // later, overwrites this one.
                    AccessToken = WebDataConnectorViewModel.WebBrowserNavigate(null, webResourceName, AccessToken, false);

                }
                // The shared token is assigned whenever a fragment exists, even if it held no
                // access_token.
                WebDataConnectorViewModel.AccessToken = AccessToken;
            }
            if (!String.IsNullOrEmpty(codes))
            {
                AccessToken = WebDataConnectorViewModel.WebBrowserNavigate(codes, webResourceName, null, false);
                WebDataConnectorViewModel.AccessToken = AccessToken;
            }
            // Closing depends on the shared static token, not on this instance's property.
            if (!string.IsNullOrEmpty(WebDataConnectorViewModel.AccessToken))
            {
                Owner.Close();
            }
            IndicatorVisiblity = Visibility.Collapsed;
            BrowserVisiblity = Visibility.Visible;
        }


        public static void HideScriptErrors(System.Windows.Controls.WebBrowser wb, bool hide)
        {
            // The WPF control exposes no silent mode. Reflection therefore reads its private field
            // holding the underlying COM browser and sets that browser's Silent property. If
            // either lookup returns null, the call ends without effect.
            FieldInfo fiComWebBrowser = typeof(System.Windows.Controls.WebBrowser).GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fiComWebBrowser == null) return;
            object objComWebBrowser = fiComWebBrowser.GetValue(wb);
            if (objComWebBrowser == null) return;
            objComWebBrowser.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, objComWebBrowser, new object[] { hide }, CultureInfo.CurrentCulture);
        }



        private void BrowserNavigating(object sender)
        {
            IndicatorVisiblity = Visibility.Visible;
            BrowserVisiblity = Visibility.Collapsed;
        }

        private void BrowserLoadCompleted(object sender)
        {
            IndicatorVisiblity = Visibility.Collapsed;
            BrowserVisiblity = Visibility.Visible;
        }



        #endregion
    }
}
