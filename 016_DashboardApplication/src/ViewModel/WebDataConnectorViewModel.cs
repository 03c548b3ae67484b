/*
 * Backs the web data connection page of the data source wizard with bindable fields for the
 * address, request and sign-in, an OAuth sign-in flow, dashboard-parameter substitution in the
 * address, and a per-user file of saved sign-ins. A sign-in starts in GetAccessExecuted, which
 * copies the app details into static fields and then either posts straight to a token address or
 * opens a sign-in window through GetAccess. WebBrowserNavigate, GetTwitterToken and RequestToken
 * read those static fields and leave their result in the static AccessToken and RefreshToken, so
 * every instance sees the same last token. GetResultForOAuth reads data with a saved token and
 * renews it once when the request is refused. Saved sign-ins pass through ReadUserDataCollection
 * and WriteUserDataCollection, which keep the whole list as encrypted JSON wrapped in an XML
 * string.
 */
namespace DashboardApplication.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using System.Xml.Serialization;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.RestApi;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// The web data (REST) connection of the data source wizard: the address, request, headers and
    /// query parameters, and the basic or OAuth sign-in with the tokens it keeps for reuse.
    /// </summary>
    public partial class WebDataConnectorViewModel : ViewModelBase
    {
        // The URL placeholder of a dashboard parameter, "@{{:Name}}"; a date range adds ".Starting"
        // or ".Ending" to the name.
        private static readonly Regex ParameterPlaceholder = new Regex("@{{:(.+?)}}");

        /// <summary>
        /// App details of the sign-in in progress, kept static so the static token methods can
        /// reach them. GetAccessExecuted and GetResultForOAuth set them, and GetAccess,
        /// WebBrowserNavigate and GetTwitterToken read them, so a later sign-in in any instance
        /// overwrites the values of an earlier one.
        /// </summary>
        private static string userClientID;
        private static string userClientSecret;
        private static string userOAuthRedirectURL;
        private static string userAccessTokenURL;
        /// <summary>
        /// Read only by GetAccess, as the sign-in page of any resource that has no fixed one, such
        /// as a custom OAuth.
        /// </summary>
        private static string userAuthorizedURL;
        /// <summary>
        /// Handed to OAuthViewModel by GetAccess before its window opens.
        /// </summary>
        private static AuthorizationFlow userGrantType;

        private int authenticationType;
        private string azureAccessKey;
        private string password;
        private string rest;
        private string userName;
        private WebResourceTypes webResourceType;
        private ObservableCollection<NameValuePair> headers;
        private ObservableCollection<NameValuePair> parameterQueryList;
        private Visibility parameterQueryVisibility;
        private bool isParameterQuery;
        private string rawValue;
        private RequestType requestType;
        private AcceptType acceptType;
        private string haveAccessToken;
        private string haveRefreshToken;
        private string clientID;
        private string clientSecret;
        private string oauthRedirectURL;
        private bool isExistingApp;
        private bool isAccessToken;
        private bool isNewApp;
        private Visibility isCustomOAuth;
        private Visibility isNewAppVisibility;
        private Visibility isExistingAppVisibility;
        private Visibility isAccessTokenVisibility;
        private Visibility userInfoVisibility;
        private Visibility basicAndOAuthNextVisibility;
        private bool isEnableListedItem;
        private bool isChecked;
        private string oauthUserName;
        private string oauthPassword;
        private string authorizationUrl;
        private string accessTokenUrl;
        private string grantTypes;
        private AuthorizationFlow grantType;
        private List<UserTokenCollection> userTokenCollectionList;
        private List<UserTokenCollection> selectedUserTokenCollectionList;
        private string tokenName;
        private UserTokenCollection selectedUserToken;
        private bool isConnect;
        private string accessTokenObtainedText;
        private string contentText;

        /// <summary>
        /// Order matters here. WebResourceType is set before GenerateExistingAppList, which filters
        /// the saved sign-ins by it, and before TokenName, which becomes the resource name plus "
        /// Token", e.g. "Twitter Token". Setting GrantTypes also sets GrantType to
        /// AuthorizationCode through its setter.
        /// </summary>
        public WebDataConnectorViewModel()
        {
            this.GetAccessClick = new RelayCommand(this.GetAccessExecuted);
            this.WebResourceType = WebResourceTypes.Twitter;
            this.GenerateExistingAppList();
            this.TokenName = this.WebResourceType + " Token";
            this.IsExistingAppVisibility = Visibility.Collapsed;
            this.IsNewAppVisibility = Visibility.Visible;
            this.IsAccessTokenVisibility = Visibility.Collapsed;
            this.UserInfoVisibility = Visibility.Collapsed;
            this.IsCustomOAuth = Visibility.Collapsed;
            // A new instance starts as a new-app sign-in that can connect at once;
            // AuthenticationTypeValueSelection clears IsConnect when OAuth is chosen.
            this.IsNewApp = true;
            this.IsConnect = true;
            this.GrantTypes = "Authorization Code";
            this.AcceptType = AcceptType.JSON;
            this.RequestType = RequestType.GET;
            // Headers must not be null, because SetHeader in the REST API part searches it with
            // FirstOrDefault before adding to it.
            this.Headers = new ObservableCollection<NameValuePair>();
            this.ParameterQueryList = new ObservableCollection<NameValuePair>();
            this.ParameterQueryVisibility = Visibility.Collapsed;
            this.AccessTokenObtainedText = string.Empty;
        }

        /// <summary>
        /// Signs in to the chosen web resource with the app details entered.
        /// </summary>
        public ICommand GetAccessClick { get; set; }

        /// <summary>
        /// The access token of the last sign-in, shared by the sign-in windows.
        /// </summary>
        public static string AccessToken { get; set; }

        /// <summary>
        /// Refresh token of the last sign-in. After GetTwitterToken it holds the token secret
        /// instead, and RequestToken only replaces it when an answer carries a refresh token.
        /// </summary>
        public static string RefreshToken { get; set; }

        public static string ScreenName { get; set; }

        /// <summary>
        /// Whether the last OAuth request failed.
        /// </summary>
        public static bool HasError { get; set; }

        /// <summary>
        /// The wizard this connection belongs to.
        /// </summary>
        public DataSourceWizardViewModel DataSourceWizardViewModel { get; set; }

        /// <summary>
        /// Whether the address names a parameter the dashboard does not have.
        /// </summary>
        public bool IsInvalidUrl { get; set; }

        public int AuthenticationType
        {
            get { return this.authenticationType; }
            set { this.authenticationType = value; this.OnPropertyChanged("AuthenticationType"); }
        }

        public string AzureAccessKey
        {
            get { return this.azureAccessKey; }
            set { this.azureAccessKey = value; this.OnPropertyChanged("AzureAccessKey"); }
        }

        public string Password
        {
            get { return this.password; }
            set { this.password = value; this.OnPropertyChanged("Password"); }
        }

        /// <summary>
        /// The request address. IsValidOAuthFields requires it for every sign-in, and the REST API
        /// connector copies its UrlContentText here.
        /// </summary>
        public string Rest
        {
            get { return this.rest; }
            set { this.rest = value; this.OnPropertyChanged("Rest"); }
        }

        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; this.OnPropertyChanged("UserName"); }
        }

        public WebResourceTypes WebResourceType
        {
            get { return this.webResourceType; }
            set { this.webResourceType = value; this.OnPropertyChanged("WebResourceType"); }
        }

        /// <summary>
        /// The REST API connector adds or updates its key and e-mail entries here by header name,
        /// so existing rows with those names are overwritten, not duplicated.
        /// </summary>
        public ObservableCollection<NameValuePair> Headers
        {
            get { return this.headers; }
            set { this.headers = value; this.OnPropertyChanged("Headers"); }
        }

        public ObservableCollection<NameValuePair> ParameterQueryList
        {
            get { return this.parameterQueryList; }
            set { this.parameterQueryList = value; this.OnPropertyChanged("ParameterQueryList"); }
        }

        public Visibility ParameterQueryVisibility
        {
            get { return this.parameterQueryVisibility; }
            set { this.parameterQueryVisibility = value; this.OnPropertyChanged("ParameterQueryVisibility"); }
        }

        public bool IsParameterQuery
        {
            get { return this.isParameterQuery; }
            set { this.isParameterQuery = value; this.OnPropertyChanged("IsParameterQuery"); }
        }

        public string RawValue
        {
            get { return this.rawValue; }
            set { this.rawValue = value; this.OnPropertyChanged("RawValue"); }
        }

        public RequestType RequestType
        {
            get { return this.requestType; }
            set { this.requestType = value; this.OnPropertyChanged("RequestType"); }
        }

        public AcceptType AcceptType
        {
            get { return this.acceptType; }
            set { this.acceptType = value; this.OnPropertyChanged("AcceptType"); }
        }

        public string HaveAccessToken
        {
            get { return this.haveAccessToken; }
            set { this.haveAccessToken = value; this.OnPropertyChanged("HaveAccessToken"); }
        }

        public string HaveRefreshToken
        {
            get { return this.haveRefreshToken; }
            set { this.haveRefreshToken = value; this.OnPropertyChanged("HaveRefreshToken"); }
        }

        public string ClientID
        {
            get { return this.clientID; }
            set { this.clientID = value; this.OnPropertyChanged("ClientID"); }
        }

        public string ClientSecret
        {
            get { return this.clientSecret; }
            set { this.clientSecret = value; this.OnPropertyChanged("ClientSecret"); }
        }

        public string OAuthRedirectURL
        {
            get { return this.oauthRedirectURL; }
            set { this.oauthRedirectURL = value; this.OnPropertyChanged("OAuthRedirectURL"); }
        }

        public bool IsExistingApp
        {
            get { return this.isExistingApp; }
            set { this.isExistingApp = value; this.OnPropertyChanged("IsExistingApp"); }
        }

        public bool IsAccessToken
        {
            get { return this.isAccessToken; }
            set { this.isAccessToken = value; this.OnPropertyChanged("IsAccessToken"); }
        }

        public bool IsNewApp
        {
            get { return this.isNewApp; }
            set { this.isNewApp = value; this.OnPropertyChanged("IsNewApp"); }
        }

        public Visibility IsCustomOAuth
        {
            get { return this.isCustomOAuth; }
            set { this.isCustomOAuth = value; this.OnPropertyChanged("IsCustomOAuth"); }
        }

        public Visibility IsNewAppVisibility
        {
            get { return this.isNewAppVisibility; }
            set { this.isNewAppVisibility = value; this.OnPropertyChanged("IsNewAppVisibility"); }
        }

        public Visibility IsExistingAppVisibility
        {
            get { return this.isExistingAppVisibility; }
            set { this.isExistingAppVisibility = value; this.OnPropertyChanged("IsExistingAppVisibility"); }
        }

        public Visibility IsAccessTokenVisibility
        {
            get { return this.isAccessTokenVisibility; }
            set { this.isAccessTokenVisibility = value; this.OnPropertyChanged("IsAccessTokenVisibility"); }
        }

        public Visibility UserInfoVisibility
        {
            get { return this.userInfoVisibility; }
            set { this.userInfoVisibility = value; this.OnPropertyChanged("UserInfoVisibility"); }
        }

        /// <summary>
        /// The Next button of the basic and OAuth sign-in pages.
        /// </summary>
        public Visibility BasicAndOAuthNextVisibility
        {
            get { return this.basicAndOAuthNextVisibility; }
            set { this.basicAndOAuthNextVisibility = value; this.OnPropertyChanged("BasicAndOAuthNextVisibility"); }
        }

        public bool IsEnableListedItem
        {
            get { return this.isEnableListedItem; }
            set { this.isEnableListedItem = value; this.OnPropertyChanged("IsEnableListedItem"); }
        }

        public bool IsChecked
        {
            get { return this.isChecked; }
            set { this.isChecked = value; this.OnPropertyChanged("IsChecked"); }
        }

        public string OAuthUserName
        {
            get { return this.oauthUserName; }
            set { this.oauthUserName = value; this.OnPropertyChanged("OAuthUserName"); }
        }

        public string OAuthPassword
        {
            get { return this.oauthPassword; }
            set { this.oauthPassword = value; this.OnPropertyChanged("OAuthPassword"); }
        }

        public string AuthorizationUrl
        {
            get { return this.authorizationUrl; }
            set { this.authorizationUrl = value; this.OnPropertyChanged("AuthorizationUrl"); }
        }

        public string AccessTokenUrl
        {
            get { return this.accessTokenUrl; }
            set { this.accessTokenUrl = value; this.OnPropertyChanged("AccessTokenUrl"); }
        }

        /// <summary>
        /// The grant type as the user picks it; it sets <see cref="GrantType"/>.
        /// </summary>
        public string GrantTypes
        {
            get
            {
                return this.grantTypes;
            }

            set
            {
                this.grantTypes = value;
                // Only these four exact labels change GrantType. Any other text, including a
                // different letter case such as "implicit", is stored but leaves the previous
                // GrantType in place.
                switch (value)
                {
                    case "Authorization Code":
                        this.GrantType = AuthorizationFlow.AuthorizationCode;
                        break;
                    case "Implicit":
                        this.GrantType = AuthorizationFlow.Implicit;
                        break;
                    case "Password":
                        this.GrantType = AuthorizationFlow.Password;
                        break;
                    case "Client Credential":
                        this.GrantType = AuthorizationFlow.ClientCredentials;
                        break;
                }

                this.OnPropertyChanged("GrantTypes");
            }
        }

        public AuthorizationFlow GrantType
        {
            get { return this.grantType; }
            set { this.grantType = value; this.OnPropertyChanged("GrantType"); }
        }

        /// <summary>
        /// Every saved sign-in.
        /// </summary>
        public List<UserTokenCollection> UserTokenCollectionList
        {
            get { return this.userTokenCollectionList; }
            set { this.userTokenCollectionList = value; this.OnPropertyChanged("UserTokenCollectionList"); }
        }

        /// <summary>
        /// The saved sign-ins of the chosen web resource.
        /// </summary>
        public List<UserTokenCollection> SelectedUserTokenCollectionList
        {
            get { return this.selectedUserTokenCollectionList; }
            set { this.selectedUserTokenCollectionList = value; this.OnPropertyChanged("SelectedUserTokenCollectionList"); }
        }

        public string TokenName
        {
            get { return this.tokenName; }
            set { this.tokenName = value; this.OnPropertyChanged("TokenName"); }
        }

        public UserTokenCollection SelectedUserToken
        {
            get { return this.selectedUserToken; }
            set { this.selectedUserToken = value; this.OnPropertyChanged("SelectedUserToken"); }
        }

        /// <summary>
        /// Whether the wizard can connect now; an OAuth sign-in needs its token first.
        /// </summary>
        public bool IsConnect
        {
            get { return this.isConnect; }
            set { this.isConnect = value; this.OnPropertyChanged("IsConnect"); }
        }

        public string AccessTokenObtainedText
        {
            get { return this.accessTokenObtainedText; }
            set { this.accessTokenObtainedText = value; this.OnPropertyChanged("AccessTokenObtainedText"); }
        }

        /// <summary>
        /// The text of the wizard's connect button while this connection is shown.
        /// </summary>
        public string ContentText
        {
            get { return this.contentText; }
            set { this.contentText = value; this.OnPropertyChanged("ContentText"); }
        }

        /// <summary>
        /// Built by joining the per-user application data folder, the token folder constant and the
        /// file name. Reading and writing both use it, so a change here leaves an earlier saved
        /// file unread.
        /// </summary>
        private static string UserDataCollectionPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionUserTokenCollection + "UserDataCollection.xml"; }
        }

        /// <summary>
        /// Whether the text is JSON.
        /// </summary>
        public static bool IsValidJson(string text)
        {
            // Null, empty or blank text is rejected before parsing is tried.
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            try
            {
                // Any single JSON token passes, so a bare 42 or true counts as JSON as well as an
                // object or an array.
                JToken.Parse(text);
                return true;
            }
            catch (JsonReaderException)
            {
                return false;
            }
        }

        /// <summary>
        /// Whether the address uses a parameter of the dashboard.
        /// </summary>
        public static bool IsParameterizedURL(ConnectionParameters parameters, List<DashboardParameter> dashboardParameters)
        {
            // True as soon as one placeholder names an existing parameter, even when other
            // placeholders in the same address are unknown. An address with no placeholders, or a
            // null parameter list, gives false.
            return GetPlaceholderNames(parameters).Any(name => FindParameter(name, dashboardParameters) != null);
        }

        /// <summary>
        /// Whether the address uses a parameter the dashboard does not have.
        /// </summary>
        public static bool IsinvalidParameter(WebDataConnectorViewModel model, ConnectionParameters parameters, List<DashboardParameter> dashboardParameters)
        {
            // True when any placeholder name, after its date-range suffix is removed, matches no
            // parameter. With a null parameter list every placeholder counts as unknown, so any
            // placeholder at all makes this true.
            return GetPlaceholderNames(parameters).Any(name => FindParameter(name, dashboardParameters) == null);
        }

        /// <summary>
        /// Puts the current values of the dashboard parameters into the address and marks whether
        /// it had any.
        /// </summary>
        public static ConnectionParameters ReplaceURLwithParameterValues(ConnectionParameters parameters, List<DashboardParameter> dashboardParameters)
        {
            // IsParameterized is written on every call, so a stale true is cleared when the
            // address no longer holds a known placeholder. The parameters object is changed in
            // place and then returned.
            parameters.IsParameterized = IsParameterizedURL(parameters, dashboardParameters);
            if (parameters.IsParameterized)
            {
                // Example: with a parameter Period,
                // "…?from=@{{:Period.Starting}}&to=@{{:Period.Ending}}" receives Period's
                // RangeStartDate and RangeEndDate, while "@{{:Period}}" receives its DefaultValue.
                // Each value is formatted with the invariant culture and then percent-escaped, so
                // a space becomes %20.
                parameters.Url = ParameterPlaceholder.Replace(parameters.Url, match =>
                {
                    string name = match.Groups[1].Value;
                    DashboardParameter parameter = FindParameter(name, dashboardParameters);
                    if (parameter == null)
                    {
                        // An unknown placeholder stays in the address as written, so
                        // IsinvalidParameter can still find it afterwards.
                        return match.Value;
                    }

                    // This suffix test has to agree with the stripping in FindParameter; otherwise
                    // a range placeholder would find its parameter but receive DefaultValue
                    // instead of a range end.
                    object value = name.EndsWith("." + CustomDateMode.Starting, StringComparison.Ordinal) ? parameter.RangeStartDate
                        : name.EndsWith("." + CustomDateMode.Ending, StringComparison.Ordinal) ? parameter.RangeEndDate
                        : parameter.DefaultValue;
                    return Uri.EscapeDataString(Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty);
                });
            }

            return parameters;
        }

        /// <summary>
        /// Exchanges a Twitter request token and verifier for the access token and secret.
        /// </summary>
        public static string GetTwitterToken(string token, string verifier)
        {
            // Uses the client ID and secret left in the static fields by the last
            // GetAccessExecuted or GetResultForOAuth. The token secret of the answer goes into the
            // static RefreshToken slot.
            var accessToken = SyncfusionOAuthUtility.GetAccessToken(userClientID, userClientSecret, token, verifier);
            AccessToken = accessToken.Token;
            RefreshToken = accessToken.TokenSecret;
            return accessToken.Token;
        }

        /// <summary>
        /// Takes the access token for the code a sign-in returned; a Facebook token is exchanged
        /// for a long-lived one, and any other given token is kept as it is.
        /// </summary>
        public static string WebBrowserNavigate(string code, WebResourceTypes webResource, string access, bool isFromETool)
        {
            // The token address comes from GetAccessTokenUrl: it is fixed for the named services,
            // and otherwise it is the static userAccessTokenURL.
            string tokenUrl = GetAccessTokenUrl(webResource, userAccessTokenURL);
            // With no token yet, the code is exchanged for one. With isFromETool the code is sent
            // as a refresh token instead of an authorization code.
            if (access == null)
            {
                string body = isFromETool
                    ? "client_id=" + userClientID + "&client_secret=" + userClientSecret + "&refresh_token=" + code + "&grant_type=refresh_token"
                    : "code=" + code + "&client_id=" + userClientID + "&client_secret=" + userClientSecret + "&redirect_uri=" + userOAuthRedirectURL + "&grant_type=authorization_code";
                // RequestToken returns null on any failure and then leaves the static AccessToken
                // unchanged, so this falls back to whatever token was held before.
                return RequestToken(tokenUrl, body) ?? AccessToken;
            }

            if (webResource == WebResourceTypes.Facebook)
            {
                // The exchange travels in the query string, and the POST body is empty because
                // RequestToken sends an empty string for null.
                string query = "?grant_type=fb_exchange_token&client_id=" + userClientID + "&client_secret=" + userClientSecret + "&fb_exchange_token=" + access;
                return RequestToken(tokenUrl + query, null) ?? AccessToken;
            }

            // Any other resource keeps the token it was given; the static AccessToken is not
            // updated on this path.
            return access;
        }

        /// <summary>
        /// Reads the web resource with an OAuth token; a refused token is renewed once with the
        /// refresh token and the renewed sign-in is saved again.
        /// </summary>
        public static Task<string> GetResultForOAuth(ConnectionParameters parameter)
        {
            // The static app details are replaced with this connection's values, so a later
            // WebBrowserNavigate or GetTwitterToken uses them.
            userClientID = parameter.ClientID;
            userClientSecret = parameter.ClientSecret;
            userOAuthRedirectURL = parameter.OAuthRedirectURL;
            userAccessTokenURL = parameter.AccessTokenUrl;
            // Seeding AccessToken with the saved token means a failed renewal below falls back to
            // this same token through the ?? operator.
            AccessToken = parameter.AccessToken;
            HasError = false;
            RestApiServer restApiServer = new RestApiServer();
            string result = restApiServer.GetResultForOAuth(parameter);
            // A renewal happens only when the first request is refused and a refresh token is
            // saved. Without a refresh token, HasError stays true and the first result is
            // returned.
            if (restApiServer.HasError)
            {
                HasError = true;
                if (!string.IsNullOrEmpty(parameter.RefreshToken))
                {
                    string body = "client_id=" + parameter.ClientID + "&client_secret=" + parameter.ClientSecret + "&refresh_token=" + parameter.RefreshToken + "&grant_type=refresh_token";
                    // The renewal posts a refresh_token grant to the token address of the
                    // resource, fixed or custom, and puts the new access token on the parameters
                    // before the single retry.
                    parameter.AccessToken = RequestToken(GetAccessTokenUrl(parameter.WebResourcesTypes, parameter.AccessTokenUrl), body) ?? AccessToken;
                    result = restApiServer.GetResultForOAuth(parameter);
                    // HasError now reflects only the retry; a second refusal is not renewed again.
                    HasError = restApiServer.HasError;
                    // The file is read again here because this method is static and has no
                    // instance list. The entry with the same resource type and token name is
                    // replaced by one built from the renewed parameters; when no entry matches,
                    // the file is left untouched.
                    List<UserTokenCollection> saved = ReadUserDataCollection();
                    int index = saved.FindIndex(token => token.WebResourcesTypes == parameter.WebResourcesTypes && token.TokenName == parameter.TokenName);
                    if (index >= 0)
                    {
                        saved[index] = CreateUserToken(parameter, parameter.TokenName);
                        WriteUserDataCollection(saved);
                    }
                }
            }

            // All the work above runs synchronously, so the returned task has already completed.
            return Task.FromResult(result);
        }

        /// <summary>
        /// Shows the sign-in fields of the chosen authentication: 0 basic, 1 Azure key, 2 OAuth
        /// (stored as 3), which connects only once it has a token.
        /// </summary>
        public void AuthenticationTypeValueSelection(int selectedindex)
        {
            // IsConnect is set back to true first, so switching away from OAuth re-enables
            // connecting. An index other than 0, 1 or 2 leaves AuthenticationType unchanged.
            this.IsConnect = true;
            switch (selectedindex)
            {
                case 0:
                    this.AuthenticationType = 0;
                    break;
                case 1:
                    this.AuthenticationType = 1;
                    break;
                case 2:
                    this.AuthenticationType = AuthenticationProvider.OAuth;
                    this.IsConnect = false;
                    break;
            }
        }

        /// <summary>
        /// Saves the sign-in of this connection first in the list of saved sign-ins (at most 25),
        /// unless the same token is saved already.
        /// </summary>
        public void AddUserDataCollection(ConnectionParameters param)
        {
            if (this.UserTokenCollectionList == null)
            {
                this.UserTokenCollectionList = new List<UserTokenCollection>();
            }

            // A duplicate needs the same token name, access token and resource type. A renewed
            // token under the same name is therefore saved as a new entry.
            if (this.UserTokenCollectionList.Any(token => token.TokenName == this.TokenName && token.AccessToken == param.AccessToken && token.WebResourcesTypes == param.WebResourcesTypes))
            {
                return;
            }

            // With 25 saved, the entry at index 24, the oldest, is dropped before the new one is
            // inserted at index 0. The list stays at 25, newest first.
            if (this.UserTokenCollectionList.Count >= 25)
            {
                this.UserTokenCollectionList.RemoveAt(24);
            }

            this.UserTokenCollectionList.Insert(0, CreateUserToken(param, this.TokenName));
            // The whole list is written back to the encrypted file after each addition.
            WriteUserDataCollection(this.UserTokenCollectionList);
        }

        /// <summary>
        /// Empties the connection for a new one.
        /// </summary>
        public void Reset()
        {
            // Only the fields below are cleared. Headers, query parameters, OAuth addresses, grant
            // type and the static tokens keep their values.
            this.UserName = string.Empty;
            this.Password = string.Empty;
            this.Rest = string.Empty;
            this.AzureAccessKey = string.Empty;
            this.ClientID = string.Empty;
            this.ClientSecret = string.Empty;
            this.OAuthRedirectURL = string.Empty;
            this.AuthenticationType = 0;
            this.WebResourceType = WebResourceTypes.Twitter;
            this.AccessTokenObtainedText = string.Empty;
        }

        /// <summary>
        /// Opens the sign-in page of the web resource; its window takes the token the resource
        /// answers with.
        /// </summary>
        private static void GetAccess(WebResourceTypes network)
        {
            // These OAuthViewModel statics tell the sign-in window which resource and grant type
            // it serves, so they are set before any window opens.
            OAuthViewModel.webResource = network;
            OAuthViewModel.GranType = userGrantType;
            string destinationUrl;
            switch (network)
            {
                case WebResourceTypes.Twitter:
                    // Twitter first fetches a request token over the network with the app details,
                    // and only then can the sign-in page be opened.
                    destinationUrl = "http://twitter.com/oauth/authenticate?oauth_token=" + SyncfusionOAuthUtility.GetRequestToken(userClientID, userClientSecret, userOAuthRedirectURL).Token;
                    break;
                case WebResourceTypes.Facebook:
                    destinationUrl = "https://www.facebook.com/dialog/oauth?client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL + "&scope=public_profile,user_friends,user_likes,email,read_insights,ads_read,ads_management,manage_pages&display=popup&response_type=token&locale=en_US";
                    break;
                case WebResourceTypes.LinkedIn:
                    destinationUrl = "https://www.linkedin.com/oauth/v2/authorization?response_type=code&client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL + "&state=987654321&scope=r_basicprofile,rw_company_admin,r_emailaddress,w_share";
                    break;
                case WebResourceTypes.Google:
                    destinationUrl = "https://accounts.google.com/o/oauth2/auth?access_type=offline&client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL + "&scope=https://www.googleapis.com/auth/adwords+https://www.googleapis.com/auth/analytics.readonly+https://www.googleapis.com/auth/drive.readonly+https://www.googleapis.com/auth/plus.me+https://www.googleapis.com/auth/yt-analytics.readonly+https://www.googleapis.com/auth/youtube.readonly+https://www.googleapis.com/auth/adsense.readonly+https://www.google.com/webmasters/tools/feeds+https://www.googleapis.com/auth/dfareporting+https://www.googleapis.com/auth/doubleclicksearch+https://www.googleapis.com/auth/calendar.readonly+https://www.googleapis.com/auth/bigquery.readonly+https://www.googleapis.com/auth/webmasters.readonly+https://spreadsheets.google.com/feeds+https://www.googleapis.com/auth/gmail.readonly&response_type=code&approval_prompt=force&pageId=none";
                    break;
                case WebResourceTypes.Yahoo:
                    destinationUrl = "https://api.login.yahoo.com/oauth2/request_auth?client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL + "&response_type=code&language=en-us";
                    break;
                case WebResourceTypes.Instagram:
                    destinationUrl = "https://api.instagram.com/oauth/authorize/?client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL + "&response_type=code&scope=basic+public_content+comments+relationships+likes+follower_list";
                    break;
                case WebResourceTypes.Dropbox:
                    destinationUrl = "https://www.dropbox.com/oauth2/authorize?response_type=token&client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL;
                    break;
                case WebResourceTypes.GitHub:
                    // GitHub uses its own window and view model and returns early, so the
                    // OAuthWindow below is never shown for it.
                    GitHubViewModel.webResourceName = network;
                    var gitHub = new GitHub { Title = network.ToString() };
                    gitHub.Browser.Navigate("https://github.com/login/oauth/authorize?client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL + "&scope=user,repo,public_repo");
                    gitHub.ShowDialog();
                    return;
                default:
                    // Any other resource, including a custom OAuth, opens the authorization
                    // address the user entered.
                    destinationUrl = userAuthorizedURL;
                    break;
            }

            var window = new OAuthWindow { Title = network.ToString() };
            window.Browser.Load(destinationUrl);
            // ShowDialog blocks until the window closes, so GetAccessExecuted can check
            // AccessToken as soon as this returns.
            window.ShowDialog();
        }

        /// <summary>
        /// Signs in with the app details entered, under a token name not saved yet; a custom
        /// OAuth with a password or client credentials grant asks the token address directly.
        /// </summary>
        private void GetAccessExecuted(object parameter)
        {
            // The static app details are set before the duplicate and field checks, so they change
            // even when the sign-in stops at one of those checks.
            userClientID = this.ClientID;
            userClientSecret = this.ClientSecret;
            userOAuthRedirectURL = this.OAuthRedirectURL;
            userAuthorizedURL = this.AuthorizationUrl;
            userAccessTokenURL = this.AccessTokenUrl;
            userGrantType = this.GrantType;
            // A token name must be unique only within one resource; the same name under another
            // resource is accepted.
            if (this.UserTokenCollectionList != null && this.UserTokenCollectionList.Any(token => token.TokenName == this.TokenName && token.WebResourcesTypes == this.WebResourceType))
            {
                AlertBox.Show(ResourceWrapper.TokenNameAlreadyExist, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                return;
            }

            if (!this.IsValidOAuthFields())
            {
                AlertBox.Show(ResourceWrapper.DataConnectionAuthenticationRequired, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            this.IsExistingApp = false;
            // AccessToken is cleared so the check at the end only sees a token obtained by this
            // attempt.
            AccessToken = null;
            try
            {
                // Password and client-credential grants of a custom OAuth need no browser, because
                // RequestToken posts the credentials and sets AccessToken itself. For example, a
                // Password grant posts client_id, client_secret, grant_type=password and the
                // escaped user name and password.
                if (this.WebResourceType == WebResourceTypes.CustomOAuth && (this.GrantType == AuthorizationFlow.Password || this.GrantType == AuthorizationFlow.ClientCredentials))
                {
                    string body = "client_id=" + this.ClientID + "&client_secret=" + this.ClientSecret + (this.GrantType == AuthorizationFlow.Password
                        ? "&grant_type=password&username=" + Uri.EscapeDataString(this.OAuthUserName) + "&password=" + Uri.EscapeDataString(this.OAuthPassword)
                        : "&grant_type=client_credentials");
                    RequestToken(this.AccessTokenUrl, body);
                }
                else
                {
                    GetAccess(this.WebResourceType);
                }
            }
            catch (WebException exception)
            {
                // RequestToken handles its own errors and returns null, so this catch covers the
                // network calls made through GetAccess.
                ExceptionLog.WriteExceptionLog(exception);
                AlertBox.Show(ResourceWrapper.CheckInternetConnection, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            // An empty token after the attempt, for example from a failed token request, leaves
            // IsConnect and the message as they were.
            if (!string.IsNullOrEmpty(AccessToken))
            {
                this.AccessTokenObtainedText = ResourceWrapper.AccessTokenObtainedText;
                this.IsConnect = true;
            }
        }

        /// <summary>
        /// Whether the fields the chosen sign-in needs are filled.
        /// </summary>
        private bool IsValidOAuthFields()
        {
            // The client ID and the request address are needed for every resource.
            if (string.IsNullOrEmpty(this.ClientID) || string.IsNullOrEmpty(this.Rest))
            {
                return false;
            }

            // A named resource needs only its client secret and redirect address in addition.
            if (this.WebResourceType != WebResourceTypes.CustomOAuth)
            {
                return !string.IsNullOrEmpty(this.ClientSecret) && !string.IsNullOrEmpty(this.OAuthRedirectURL);
            }

            // For a custom OAuth the grant decides what else is needed. Implicit needs no token
            // address, Password needs a user name and password but no redirect address, and the
            // default arm, which covers ClientCredentials, needs only the secret and the token
            // address.
            switch (this.GrantType)
            {
                case AuthorizationFlow.AuthorizationCode:
                    return !string.IsNullOrEmpty(this.ClientSecret) && !string.IsNullOrEmpty(this.OAuthRedirectURL) && !string.IsNullOrEmpty(this.AuthorizationUrl) && !string.IsNullOrEmpty(this.AccessTokenUrl);
                case AuthorizationFlow.Implicit:
                    return !string.IsNullOrEmpty(this.ClientSecret) && !string.IsNullOrEmpty(this.OAuthRedirectURL) && !string.IsNullOrEmpty(this.AuthorizationUrl);
                case AuthorizationFlow.Password:
                    return !string.IsNullOrEmpty(this.ClientSecret) && !string.IsNullOrEmpty(this.OAuthUserName) && !string.IsNullOrEmpty(this.OAuthPassword) && !string.IsNullOrEmpty(this.AccessTokenUrl);
                default:
                    return !string.IsNullOrEmpty(this.ClientSecret) && !string.IsNullOrEmpty(this.AccessTokenUrl);
            }
        }

        private static IEnumerable<string> GetPlaceholderNames(ConnectionParameters parameters)
        {
            // A null parameter object or an empty address gives no names, so every Any built on
            // this result is false.
            if (parameters == null || string.IsNullOrEmpty(parameters.Url))
            {
                return Enumerable.Empty<string>();
            }

            // The lazy (.+?) stops at the first "}}", so "@{{:A}}x@{{:B}}" gives the names A and B
            // rather than one name spanning both. Names keep any date suffix, and the query is
            // evaluated only when it is enumerated.
            return ParameterPlaceholder.Matches(parameters.Url).Cast<Match>().Select(match => match.Groups[1].Value);
        }

        private static DashboardParameter FindParameter(string placeholderName, List<DashboardParameter> dashboardParameters)
        {
            // Without a parameter list, no name can match.
            if (dashboardParameters == null)
            {
                return null;
            }

            string name = placeholderName;
            // A trailing .Starting or .Ending is stripped so that both ends of a date range find
            // the same parameter, e.g. "Period.Ending" becomes "Period". The final comparison is
            // exact and case-sensitive.
            foreach (string suffix in new[] { "." + CustomDateMode.Starting, "." + CustomDateMode.Ending })
            {
                if (name.EndsWith(suffix, StringComparison.Ordinal))
                {
                    name = name.Substring(0, name.Length - suffix.Length);
                }
            }

            return dashboardParameters.FirstOrDefault(parameter => parameter.ParameterName == name);
        }

        private static string GetAccessTokenUrl(WebResourceTypes webResource, string customUrl)
        {
            // The named services have fixed token addresses. Twitter, Dropbox, a custom OAuth and
            // any other resource use the address given, which may be null.
            switch (webResource)
            {
                case WebResourceTypes.Google:
                    return "https://accounts.google.com/o/oauth2/token";
                case WebResourceTypes.Yahoo:
                    return "https://api.login.yahoo.com/oauth2/get_token";
                case WebResourceTypes.LinkedIn:
                    return "https://www.linkedin.com/oauth/v2/accessToken";
                case WebResourceTypes.Instagram:
                    return "https://api.instagram.com/oauth/access_token/";
                case WebResourceTypes.GitHub:
                    return "https://github.com/login/oauth/access_token";
                case WebResourceTypes.Facebook:
                    return "https://graph.facebook.com/oauth/access_token";
                default:
                    return customUrl;
            }
        }

        /// <summary>
        /// Posts to the token address and keeps the access and refresh tokens of the answer; null
        /// when the request fails.
        /// </summary>
        private static string RequestToken(string url, string body)
        {
            try
            {
                using (var client = new WebClient())
                {
                    // The answer is requested as JSON, and the body is sent form-encoded.
                    client.Headers[HttpRequestHeader.Accept] = "application/json";
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    JObject answer = JObject.Parse(client.UploadString(url, "POST", body ?? string.Empty));
                    // A refresh token is replaced only when the answer has one, so a renewal that
                    // returns none keeps the previous refresh token.
                    if (answer["refresh_token"] != null)
                    {
                        RefreshToken = (string)answer["refresh_token"];
                    }

                    // A missing access_token casts to null, so the call then returns null even
                    // though the request itself succeeded.
                    AccessToken = (string)answer["access_token"];
                    return AccessToken;
                }
            }
            catch (Exception exception)
            {
                // Any failure, whether network, an error status or an answer that is not a JSON
                // object, is logged and returned as null. If it happens before the assignments
                // above, both static tokens keep their values.
                ExceptionLog.WriteExceptionLog(exception);
                return null;
            }
        }

        /// <summary>
        /// Copies the sign-in fields of the connection parameters into a saved entry under the
        /// given name. AddUserDataCollection passes the page's TokenName, and GetResultForOAuth
        /// passes the name already on the parameters.
        /// </summary>
        private static UserTokenCollection CreateUserToken(ConnectionParameters param, string tokenName)
        {
            return new UserTokenCollection
            {
                ClientID = param.ClientID,
                ClientSecret = param.ClientSecret,
                OAuthRedirectURL = param.OAuthRedirectURL,
                WebResourcesTypes = param.WebResourcesTypes,
                AccessToken = param.AccessToken,
                RefreshToken = param.RefreshToken,
                ScreenName = param.ScreenName,
                TokenName = tokenName,
                GrantType = param.GrantType,
                AuthorizationUrl = param.AuthorizationUrl,
                AccessTokenUrl = param.AccessTokenUrl,
                OAuthUserName = param.OAuthUserName,
                OAuthPassword = param.OAuthPassword,
                ParametersQueryList = param.ParametersQueryList,
                RawValue = param.RawValue,
                Headers = param.Headers
            };
        }

        /// <summary>
        /// The saved sign-ins; the file holds them as encrypted JSON.
        /// </summary>
        private static List<UserTokenCollection> ReadUserDataCollection()
        {
            // With no file yet the result is an empty list, so a first run needs nothing on disk.
            if (!File.Exists(UserDataCollectionPath))
            {
                return new List<UserTokenCollection>();
            }

            using (FileStream reader = new FileStream(UserDataCollectionPath, FileMode.Open))
            {
                // This reverses WriteUserDataCollection: the file holds an XML-serialized string,
                // which is decrypted and then parsed as JSON. Text that parses to JSON null gives
                // an empty list.
                string saved = new XmlSerializer(typeof(string)).Deserialize(reader) as string;
                return JsonConvert.DeserializeObject<List<UserTokenCollection>>(RelationalEngine.DecryptConnectionString(saved)) ?? new List<UserTokenCollection>();
            }
        }

        private static void WriteUserDataCollection(List<UserTokenCollection> tokens)
        {
            // The token folder is created if it is absent, with no effect if it already exists;
            // the StreamWriter then replaces the whole file.
            Directory.CreateDirectory(Path.GetDirectoryName(UserDataCollectionPath));
            using (StreamWriter writer = new StreamWriter(UserDataCollectionPath))
            {
                // The list is turned into JSON first, then encrypted, then wrapped as an XML
                // string; ReadUserDataCollection undoes these steps in reverse order.
                new XmlSerializer(typeof(string)).Serialize(writer, ConnectionStringGenerator.EncryptConnectionString(JsonConvert.SerializeObject(tokens)));
            }
        }

        /// <summary>
        /// Lists the saved sign-ins, those of the chosen web resource apart.
        /// </summary>
        private void GenerateExistingAppList()
        {
            this.UserTokenCollectionList = ReadUserDataCollection();
            // The selection uses the resource type current at the time of the call.
            this.SelectedUserTokenCollectionList = this.UserTokenCollectionList.Where(token => token.WebResourcesTypes == this.WebResourceType).ToList();
        }
    }
}
