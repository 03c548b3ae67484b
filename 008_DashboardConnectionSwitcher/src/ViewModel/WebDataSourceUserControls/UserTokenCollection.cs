using System.Collections.ObjectModel;
using System.Windows;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.RestApi;

namespace DashboardConnectionSwitcher.ViewModel.WebDataSourceUserControls
{
    /// <summary>
    /// User collection Authentication
    /// </summary>
    public class UserTokenCollection
    {
        #region Properties for User collection
        /// <summary>
        /// The access token.
        /// </summary>
        private string accessToken;
        /// <summary>
        /// Holds the refresh token; this class only stores it and never uses it itself.
        /// </summary>
        private string refreshToken;

        /// <summary>
        /// The client ID.
        /// </summary>
        private string clientID;

        /// <summary>
        /// The client secret.
        /// </summary>
        private string clientSecret;

        /// <summary>
        /// The OAuth redirect URL.
        /// </summary>
        private string oauthRedirectURL;

        /// <summary>
        /// The name of the token.
        /// </summary>
        private string tokenName;

        /// <summary>
        /// A value indicating whether this instance is checked.
        /// </summary>
        private bool isChecked;

        /// <summary>
        /// The visibility of this instance.
        /// </summary>
        private Visibility isVisible;
        #endregion
        /// <summary>
        /// This class has no change notices, so UI bound to these properties does not update when
        /// they are set in code.
        /// </summary>
        private WebResourceTypes webResourcesTypes;
        
        /// <summary>
        /// Gets or sets the web resources types.
        /// </summary>
        /// <value>
        /// The web resources types.
        /// </value>
        public WebResourceTypes WebResourcesTypes
        {
            get
            {
                return webResourcesTypes;
            }

            set
            {
                webResourcesTypes = value;
            }
        }

        /// <summary>
        /// An integer form kept next to WebResourcesTypes; the two are not kept in sync here.
        /// </summary>
        private int webResourcesType;
        
        /// <summary>
        /// Gets or sets the type of the web resources.
        /// </summary>
        /// <value>
        /// The type of the web resources.
        /// </value>
        public int WebResourcesType
        {
            get
            {
                return webResourcesType;
            }

            set
            {
                webResourcesType = value;
            }
        }
        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        /// <value>
        /// The token.
        /// </value>
        public string AccessToken
        {
            get
            {
                return accessToken;
            }

            set
            {
                accessToken = value;
            }
        }

        /// <summary>
        /// Gets or sets the refresh token.
        /// </summary>
        /// <value>
        /// The refresh token.
        /// </value>
        public string RefreshToken
        {
            get
            {
                return refreshToken;
            }

            set
            {
                refreshToken = value;
            }
        }
        /// <summary>
        /// Gets or sets the client identifier.
        /// </summary>
        /// <value>
        /// The client identifier.
        /// </value>
        public string ClientID
        {
            get
            {
                return clientID;
            }

            set
            {
                clientID = value;
            }
        }
        /// <summary>
        /// Gets or sets the client secret.
        /// </summary>
        /// <value>
        /// The client secret.
        /// </value>
        public string ClientSecret
        {
            get
            {
                return clientSecret;
            }

            set
            {
                clientSecret = value;
            }
        }

        /// <summary>
        /// Gets or sets the oauth redirect URL.
        /// </summary>
        /// <value>
        /// The oauth redirect URL.
        /// </value>
        public string OAuthRedirectURL
        {
            get
            {
                return oauthRedirectURL;
            }

            set
            {
                oauthRedirectURL = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the token.
        /// </summary>
        /// <value>
        /// The name of the token.
        /// </value>
        public string TokenName
        {
            get
            {
                return tokenName;
            }

            set
            {
                tokenName = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="UserTokenCollection"/> is checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                isChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets the is visible.
        /// </summary>
        /// <value>
        /// The is visible.
        /// </value>
        public Visibility IsVisible
        {
            get
            {
                return isVisible;
            }

            set
            {
                isVisible = value;
            }
        }
        /// <summary>
        /// Gets or sets the name of the screen.
        /// </summary>
        /// <value>
        /// The name of the screen.
        /// </value>
        public string ScreenName { get; set; }
        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        public string Url { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is registered application.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is registered application; otherwise, <c>false</c>.
        /// </value>
        public bool IsRegisteredApp { get; set; }
        /// <summary>
        /// Gets or sets the type of the authentication.
        /// </summary>
        /// <value>
        /// The type of the authentication.
        /// </value>
        public int AuthenticationType { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is access token.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is access token; otherwise, <c>false</c>.
        /// </value>
        public bool IsAccessToken { get; set; }
        /// <summary>
        /// The URLs and grant type are stored as given; nothing here checks that they agree with
        /// one another.
        /// </summary>
        public string AuthorizationUrl { get; set; }
        public string AccessTokenUrl { get; set; }
        public AuthorizationFlow GrantType { get; set; }
        public string OAuthUserName { get; set; }
        /// <summary>
        /// Held as plain text in memory together with ClientSecret.
        /// </summary>
        public string OAuthPassword { get; set; }


        /// <summary>
        /// Gets or sets the type of the source connection.
        /// </summary>
        /// <value>
        /// The type of the source connection.
        /// </value>
        public ConnectionProviderType  SourceConnectionTypeOfAgent { get; set; }

        /// <summary>
        /// Gets or sets the type of the REST service method.
        /// </summary>
        /// <value>
        /// The type of the REST service method.
        /// </value>
        public RequestType RequestType { get; set; }

        /// <summary>
        /// Gets or sets the type of the accept.
        /// </summary>
        /// <value>
        /// The type of the accept.
        /// </value>
        public AcceptType AcceptType { get; set; }
        /// <summary>
        /// Both collections start out null, so callers must create them before adding items.
        /// </summary>
        public ObservableCollection<NameValuePair> Headers { get; set; }
        public ObservableCollection<NameValuePair> ParametersQueryList { get; set; }
        public string RawValue { get; set; }
        /// <summary>
        /// Nothing here enforces a choice between the query list and RawValue.
        /// </summary>
        public bool IsParameterQuery { get; set; }
    }
}
