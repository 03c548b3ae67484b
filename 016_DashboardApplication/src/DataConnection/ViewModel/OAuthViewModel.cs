/*
 * Drives an OAuthWindow's CefSharp browser through a provider's sign-in and captures the resulting
 * token. The constructor subscribes to the browser's frame load events and hides the PIN box and
 * button; that button copies the typed PIN into the static TwitterPin. Each frame load start,
 * while WebDataConnectorViewModel's shared AccessToken is empty, parses the frame URL and
 * exchanges what it finds through that class. It closes the window once a shared token exists. The
 * static webResource and GranType choose how the URL is parsed.
 */
using CefSharp;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Windows;
using System.Web;
using System.Windows.Input;
using DashboardApplication.Helpers;
using System.Web.Util;
using System.Web.Script.Serialization;
using System.Security.Cryptography;

namespace DashboardApplication.DataConnection.ViewModel
{
    public class OAuthViewModel : ViewModelBase
    {
        #region Private Members
        OAuthWindow Owner;
        #endregion
        #region Public Members
        public static WebResourceTypes webResource;
        public static AuthorizationFlow GranType;
        public string AccessToken { get; set; }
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
        #region FrameLoadStartCommand
        /// <summary>
        /// Gets or sets the FrameLoadStartCommand property. This property
        /// raises the Frameloadstart event of webbrowser.
        /// </summary>
        public ICommand FrameLoadStartCommand { get; set; }
        #endregion
        #region FrameLoadEndCommand
        /// <summary>
        /// Gets or sets the FrameLoadEndCommand property. This property
        /// raises the FrameLoadEnd event of webbrowser.
        /// </summary>
        public ICommand FrameLoadEndCommand { get; set; }


        #endregion
        #endregion
        #region Constructor
        public OAuthViewModel(OAuthWindow owner)
        {
            this.Owner = owner;
            owner.Browser.FrameLoadStart += Browser_FrameLoadStart;
            owner.Browser.FrameLoadEnd += Browser_FrameLoadEnd;
            owner.btnGetPin.Click += btnGetPin_Click;
            owner.btnGetPin.Visibility = Visibility.Collapsed;
            owner.txtPin.Visibility = Visibility.Collapsed;

        }

        void btnGetPin_Click(object sender, RoutedEventArgs e)
        {
            // The PIN is kept in a static property, so it stays available after this window closes
            // and is shared by all instances.
            TwitterPin = Owner.txtPin.Text;
        }
        #endregion
        #region Public Properties
        public static string TwitterPin { get; set; }
        #endregion

        #region Private Methods
        #region FrameLoadEnd event
        /// <summary>
        /// This function used for when the browser loading is end and also the indicator will disappear.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Browser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            IndicatorVisiblity = Visibility.Collapsed;
            BrowserVisiblity = Visibility.Visible;
        }
        #endregion
        #region FrameLoadStart event
        /// <summary>
        /// This function raises whent the frame load start.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Browser_FrameLoadStart(object sender, FrameLoadStartEventArgs e)
        {
            // Once a shared token exists, later frame loads skip parsing and only reset the
            // indicator and browser visibility.
            if (String.IsNullOrEmpty(WebDataConnectorViewModel.AccessToken))
            {
                string[] codes = null;
                string code = string.Empty;
                // GitHub, MailChimp and implicit-flow Shopify return their values after #, and the
                // other resources after ?, so the URL is split on that character.
                if (webResource == WebResourceTypes.GitHub || webResource == WebResourceTypes.MailChimp || (webResource == WebResourceTypes.Shopify && GranType == AuthorizationFlow.Implicit))
                    codes = e.Url.Split('#');
                else
                    codes = e.Url.Split('?');
                if (codes.Length > 1)
                {
                    for (int j = 0; j < codes.Length; j++)
                    {
                        code = HttpUtility.ParseQueryString(codes[j]).Get("code");
                        this.AccessToken = HttpUtility.ParseQueryString(codes[j]).Get("access_token");
                    }
                    if (webResource == WebResourceTypes.Twitter)
                    {
                        // Twitter reads oauth_verifier and oauth_token from the second part only.
                        // Both must be present for GetTwitterToken to be called; otherwise the
                        // token becomes null, replacing whatever the loop found.
                        string id = HttpUtility.ParseQueryString(codes[1]).Get("oauth_verifier");
                        string id1 = (!String.IsNullOrEmpty(id)) ? HttpUtility.ParseQueryString(codes[1]).Get("oauth_token") : null;
                        this.AccessToken = (!String.IsNullOrEmpty(id) && !String.IsNullOrEmpty(id1)) ? WebDataConnectorViewModel.GetTwitterToken(id1, id) : null;
                    }
                }
                // The Twitter result is already final, so only other resources send a found access
                // token through WebBrowserNavigate.
                if (!string.IsNullOrEmpty(AccessToken) && webResource != WebResourceTypes.Twitter)
                {
                    this.AccessToken = WebDataConnectorViewModel.WebBrowserNavigate(null, webResource, AccessToken, false);

                }
                // The shared token is assigned even when it is null or empty. A code found above
                // is exchanged next and replaces it.
                WebDataConnectorViewModel.AccessToken = this.AccessToken;
                if (!String.IsNullOrEmpty(code))
                {
                    this.AccessToken = WebDataConnectorViewModel.WebBrowserNavigate(code, webResource, null, false);
                    WebDataConnectorViewModel.AccessToken = this.AccessToken;
                }
                // When the AccessToken is not null Then the OAuth window will be closed in chromewebbrowser.
                if (!string.IsNullOrEmpty(WebDataConnectorViewModel.AccessToken))
                {
                    // Dispatcher.Invoke runs Close on the view model's dispatcher thread, because
                    // CefSharp can raise frame events on another thread.
                    this.Dispatcher.Invoke(() =>
                    {
                        this.Owner.Close();
                    });


                }

            }
            // This runs on every frame load start, including those that begin after a token was
            // obtained.
            IndicatorVisiblity = Visibility.Collapsed;
            BrowserVisiblity = Visibility.Visible;
        }
        #endregion
        #endregion
    }
}
