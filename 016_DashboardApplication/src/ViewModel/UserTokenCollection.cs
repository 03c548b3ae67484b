/*
 * Holds one saved sign-in as plain settable properties: the app details, the access and refresh
 * tokens, the grant type with its addresses and user credentials, and the request's headers, query
 * parameters and raw body. WebDataConnectorViewModel fills it from connection parameters and
 * writes whole lists of it to the user's encrypted token file, matching entries by resource type
 * and token name.
 */
namespace DashboardApplication.ViewModel
{
    using System.Collections.ObjectModel;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.RestApi;

    /// <summary>
    /// A saved sign-in of the web data connection: the app, its tokens and the request it was
    /// used for.
    /// </summary>
    public class UserTokenCollection
    {
        public string TokenName { get; set; }

        public WebResourceTypes WebResourcesTypes { get; set; }

        public string ClientID { get; set; }

        public string ClientSecret { get; set; }

        public string OAuthRedirectURL { get; set; }

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public string ScreenName { get; set; }

        public AuthorizationFlow GrantType { get; set; }

        public string AuthorizationUrl { get; set; }

        public string AccessTokenUrl { get; set; }

        public string OAuthUserName { get; set; }

        public string OAuthPassword { get; set; }

        public ObservableCollection<NameValuePair> Headers { get; set; }

        public ObservableCollection<NameValuePair> ParametersQueryList { get; set; }

        public string RawValue { get; set; }
    }
}
