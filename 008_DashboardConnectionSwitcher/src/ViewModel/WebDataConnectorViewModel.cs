/*
 * Backs a WPF connection dialog for web data sources. It exposes bindable properties and relay
 * commands for basic, OAuth and direct-token authentication, and runs several OAuth token
 * exchanges itself. Instance members hold the form state and raise change notifications. Static
 * fields carry credentials, endpoint addresses and the current access and refresh tokens between
 * the instance handlers, the modal browser windows and the static token methods. Accessbtn_Click
 * copies the form into those statics before GetAccess opens a browser window or
 * GetAccessForCustomOAuth posts directly, and token responses reach AccessToken and RefreshToken
 * through ShowReceivedData. Saved tokens are kept as one file under the roaming application data
 * folder, which GenarateExistingAppList reads and the two add methods rewrite whole.
 */
#define CODE_ANALYSIS

namespace DashboardConnectionSwitcher.ViewModel
{
    #region WebDataSourceClassReference
    using DashboardConnectionSwitcher.ViewModel.WebDataSourceUserControls;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data.RestApi;
    using Syncfusion.Dashboard.Base.Engine;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using System.Xml.Serialization;
    #endregion

    /// <summary>
    /// Class WebDataConnectorViewModel.
    /// </summary>
    public class WebDataConnectorViewModel : ViewModelBase
    {
        #region FieldDeclaration
        /// <summary>
        /// Shared by every instance and the static methods. GetResultForOAuth clears it before each
        /// call and sets it when RestApiServer reports an error, so it reflects only the latest
        /// request.
        /// </summary>
        private static bool hasError = false;
        /// <summary>
        /// Static copies of the OAuth form values: client ID, secret, redirect, authorization URL,
        /// token URL and grant type. Accessbtn_Click and GetResultForOAuth fill them. GetAccess,
        /// GetTwitterToken and WebBrowserNavigate are static and can read only these copies, not
        /// the instance properties.
        /// </summary>
        private static string userClientID;
        private static string userClientSecret;
        private static string userOAuthRedirectURL;
        private static string userAuthorizedURL;
        private static string userAccessTokenURL;
        private static Syncfusion.Dashboard.Base.Data.AuthorizationFlow userGrantType;
        /// <summary>
        /// In-memory copy of the saved token list used by the static add and remove methods.
        /// RemoveUserDataCollection reloads it from disk and AdditionUserDataCollection writes it
        /// back. It is a separate list from the instance UserTokenCollectionList.
        /// </summary>
        private static List<UserTokenCollection> userDataCollectionList = new List<UserTokenCollection>();
        /// <summary>
        /// Token names of every saved entry, rebuilt by GenarateExistingAppList.
        /// SetdefaultTokenName and AdditionUserDataCollection check new names against it and pick a
        /// numbered variant on a clash.
        /// </summary>
        private static List<string> loggedUserNameList = new List<string>();
        /// <summary>
        /// Authorization page address that GetAccess builds for the chosen network and loads into
        /// the browser window. A network with no case in that switch keeps the previous call's
        /// value.
        /// </summary>
        private static string destinationURL = string.Empty;
        /// <summary>
        /// Token endpoint chosen by WebBrowserNavigate or GetAccessTokenFromRefreshToken. Because
        /// it is static, a resource type with no case in their switch reuses whatever endpoint the
        /// previous call left.
        /// </summary>
        private static string getAccessUrl;
        /// <summary>
        /// Network passed to the latest GetAccess call; the same value is published to
        /// OAuthViewModel.WebResource.
        /// </summary>
        private static Syncfusion.Dashboard.Base.Data.WebResourceTypes networkname;
        /// <summary>
        /// Backing store for the static AccessToken property. Every token path, whether browser,
        /// direct post, refresh or saved selection, leaves its result here.
        /// </summary>
        private static string accessToken;
        private static string refreshToken;
        private static string screenName;
        /// <summary>
        /// Written by RemoveUserDataCollection's loop. It ends as the removed entry's slot, or as
        /// the list count when nothing matched. GetResultForOAuth reuses it to reinsert the
        /// refreshed entry at the same place.
        /// </summary>
        private static int index = 0;
        /// <summary>
        /// Authentication mode code set by AuthenticationTypeValueSelection: 0 with the basic panel
        /// shown, 1 with all three panels hidden, and 3 with the OAuth panel shown.
        /// </summary>
        private int authenticationType;
        private string azureAccessKey;
        private string password;
        private string rest;
        private string userName;
        private Syncfusion.Dashboard.Base.Data.WebResourceTypes webResourceType;
        /// <summary>
        /// Rows for request headers; the add and remove commands edit them. parameterQueryList
        /// below does the same for query parameters.
        /// </summary>
        private ObservableCollection<Syncfusion.Dashboard.Base.Data.RestApi.NameValuePair> headers = new ObservableCollection<NameValuePair>();
        private Visibility parameterQueryVisibility;
        private bool isParameterQuery;
        private string rawValue;
        private bool isRaw;
        private ObservableCollection<Syncfusion.Dashboard.Base.Data.RestApi.NameValuePair> parameterQueryList = new ObservableCollection<NameValuePair>();
        private List<Syncfusion.Dashboard.Base.Data.RequestType> requestTypes = new List<Syncfusion.Dashboard.Base.Data.RequestType>();
        private List<Syncfusion.Dashboard.Base.Data.AcceptType> acceptTypes = new List<Syncfusion.Dashboard.Base.Data.AcceptType>();
        private List<Syncfusion.Dashboard.Base.Data.WebResourceTypes> webResourceTypes = new List<Syncfusion.Dashboard.Base.Data.WebResourceTypes>();
        private Syncfusion.Dashboard.Base.Data.RequestType requestType;
        private Syncfusion.Dashboard.Base.Data.AcceptType acceptType;
        private Visibility postRequestVisibility;
        private string haveAccessToken;
        private string haveRefreshToken;
        private string clientID;
        private string clientSecret;
        private string oauthRedirectURL;
        private bool isExistingApp;
        private bool isAccessToken;
        private bool isNewApp;
        private Visibility isCustomOAuth;
        private Visibility isOAuthVisibility;
        private Visibility isBasicVisibility;
        private Visibility isAzureVisibility;
        private Visibility isNewAppVisibility;
        private Visibility isExistingAppVisibility;
        private Visibility isAccessTokenVisibility;
        private Visibility userInfoVisibility;
        private bool isEnableListedItem;
        private bool isChecked;
        private string oauthUserName;
        private string oauthPassword;
        private string authorizationUrl;
        private string accessTokenUrl;
        /// <summary>
        /// Display text of the grant type. Its setter translates the text into grantType, and that
        /// setter in turn drives the URL and password visibilities.
        /// </summary>
        private string grantTypes;
        private Syncfusion.Dashboard.Base.Data.AuthorizationFlow grantType;
        private Visibility passwordTypeVisibility;
        private Visibility authorizationUrlVisibility;
        private Visibility accesstokenUrlVisibility;
        private Visibility redirectUrlVisibility;
        private List<string> grantTypeList;
        private List<UserTokenCollection> userTokenCollection;
        /// <summary>
        /// Saved tokens filtered to the current WebResourceType; ExistingApp_Click,
        /// Networks_SelectionChanged and GenarateExistingAppList rebuild it.
        /// </summary>
        private List<UserTokenCollection> selectedUserTokenCollection;
        private string tokenName;
        /// <summary>
        /// Enables connecting. NewApp_Click and the OAuth authentication choice clear it, and
        /// Accessbtn_Click sets it once a token has been obtained.
        /// </summary>
        private bool isConnect;
        private string accessTokenObtainedText;
        private UserTokenCollection selectedUserToken;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="WebDataConnectorViewModel"/> class.
        /// </summary>
        public WebDataConnectorViewModel()
        {
            // Each command wraps one private handler. The remove handlers expect the command
            // parameter to be the NameValuePair row to delete.
            this.AuthenticationTypeSelection = new Helper.RelayCommand(this.AuthenticationType_SelectionChanged);
            this.NetworkSelectionChanged = new Helper.RelayCommand(this.Networks_SelectionChanged);
            this.TokenSelectionChanged = new Helper.RelayCommand(this.Token_SelectionChanged);
            this.GetAccessClick = new Helper.RelayCommand(this.Accessbtn_Click);
            this.DocumentClick = new Helper.RelayCommand(this.Document_Click);
            this.NewAppClick = new Helper.RelayCommand(this.NewApp_Click);
            this.ExistingAppClick = new Helper.RelayCommand(this.ExistingApp_Click);
            this.HavingAccessTokenClick = new Helper.RelayCommand(this.DirectAccessToken_Click);
            this.HeaderAdd = new Helper.RelayCommand(this.AddHeader_Clicked);
            this.ParameterAdd = new Helper.RelayCommand(this.AddParameter_Clicked);
            this.HeaderRemove = new Helper.RelayCommand(this.RemoveHeader_Clicked);
            this.ParameterRemove = new Helper.RelayCommand(this.RemoveParameter_Clicked);
            this.RawClick = new Helper.RelayCommand(this.Raw_Clicked);
            this.ParameterQueryClick = new Helper.RelayCommand(this.ParameterQuery_Clicked);
            // Must run before the token name is chosen. It loads the saved tokens and rebuilds
            // loggedUserNameList, which SetdefaultTokenName reads to avoid reusing a saved name.
            this.GenarateExistingAppList();
            TokenName = this.WebResourceType + " Token";
            SetdefaultTokenName(TokenName);
            // Initial layout: the basic and new-app panels are shown, and the Azure, OAuth,
            // existing-app, direct-token and user-info panels are hidden.
            this.IsAzureVisibility = Visibility.Collapsed;
            this.IsOAuthVisibility = Visibility.Collapsed;
            this.IsBasicVisibility = Visibility.Visible;
            this.IsExistingAppVisibility = Visibility.Collapsed;
            this.IsNewAppVisibility = Visibility.Visible;
            this.IsAccessTokenVisibility = Visibility.Collapsed;
            this.UserInfoVisibility = Visibility.Collapsed;
            this.IsNewApp = true;
            this.IsConnect = true;
            this.IsCustomOAuth = Visibility.Collapsed;
            // Combo box sources enumerate every enum value, so new enum members appear without
            // further changes. The grant type list is plain text and must match, character for
            // character, the strings the GrantTypes setter switches on.
            this.WebResourceTypes = Enum.GetValues(typeof(Syncfusion.Dashboard.Base.Data.WebResourceTypes)).Cast<Syncfusion.Dashboard.Base.Data.WebResourceTypes>().ToList();
            this.GrantTypeList = new List<string> { "Authorization Code", "Implicit", "Password", "Client Credential" };
            this.RequestTypes = Enum.GetValues(typeof(Syncfusion.Dashboard.Base.Data.RequestType)).Cast<Syncfusion.Dashboard.Base.Data.RequestType>().ToList();
            this.AcceptTypes = Enum.GetValues(typeof(Syncfusion.Dashboard.Base.Data.AcceptType)).Cast<Syncfusion.Dashboard.Base.Data.AcceptType>().ToList();
            this.WebResourceType = Syncfusion.Dashboard.Base.Data.WebResourceTypes.Twitter;
            // Setting the text cascades through GrantType to the four URL and password
            // visibilities, here giving the authorization-code layout.
            this.GrantTypes = "Authorization Code";
            this.AcceptType = Syncfusion.Dashboard.Base.Data.AcceptType.JSON;
            // GET collapses the POST section through the RequestType setter.
            this.RequestType = Syncfusion.Dashboard.Base.Data.RequestType.GET;
            // Assigning new collections raises change notifications, so bound grids switch to
            // these empty lists.
            this.Headers = new ObservableCollection<NameValuePair>();
            this.ParameterQueryList = new ObservableCollection<NameValuePair>();
            // Raw body mode is the starting choice; the parameter-query grid stays hidden until
            // ParameterQuery_Clicked.
            this.IsRaw = true;
            this.IsParameterQuery = false;
            this.ParameterQueryVisibility = Visibility.Collapsed;
            this.AccessTokenObtainedText = string.Empty;
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Gets or sets the AccessToken.
        /// </summary>
        /// <value>The  AccessToken.</value>
        public static string AccessToken  
        {
            // Shared token slot for all instances. ShowReceivedData, GetTwitterToken,
            // Token_SelectionChanged and GetResultForOAuth write it. Accessbtn_Click reads it
            // after the browser dialog closes to decide whether a token was obtained.
            get
            {
                return WebDataConnectorViewModel.accessToken;
            }

            set 
            {
                WebDataConnectorViewModel.accessToken = value;
            } 
        }
        /// <summary>
        /// Gets or sets a value indicating whether [has error].
        /// </summary>
        public static bool HasError
        {
            // Outcome flag of the latest GetResultForOAuth call. It stays true when the retry with
            // a refreshed token also fails.
            get
            {
                return WebDataConnectorViewModel.hasError;
            }

            set
            {
                WebDataConnectorViewModel.hasError = value;
            }
        }
        /// <summary>
        /// Gets or sets the RefreshToken.
        /// </summary>
        /// <value>The RefreshToken.</value>
        public static string RefreshToken
        {
            // For Twitter this holds the token secret from GetTwitterToken. Otherwise it holds
            // whatever refresh_token value ShowReceivedData last parsed or a saved entry supplied.
            get
            {
                return WebDataConnectorViewModel.refreshToken;
            }

            set
            {
                WebDataConnectorViewModel.refreshToken = value;
            }
        }
        /// <summary>
        /// Gets or sets the ScreenName.
        /// </summary>
        /// <value>The  Screen Name.</value>
        public static string ScreenName
        {
            // Set from the selected saved entry in Token_SelectionChanged; no other method here
            // writes it.
            get
            {
                return WebDataConnectorViewModel.screenName;
            }

            set
            {
                WebDataConnectorViewModel.screenName = value;
            }
        }
        /// <summary>
        /// Gets or sets the Command.
        /// </summary>
        /// <value>The Command.</value>
        public ICommand AuthenticationTypeSelection
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the NetworkSelectionChanged.
        /// </summary>
        /// <value>The value.</value>
        public ICommand NetworkSelectionChanged
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the TokenSelectionChanged.
        /// </summary>
        /// <value>The value.</value>
        public ICommand TokenSelectionChanged
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the GetAccessClick.
        /// </summary>
        /// <value>The value.</value>
        public ICommand GetAccessClick
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the NewAppClick.
        /// </summary>
        /// <value>The value.</value>
        public ICommand NewAppClick
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the ExistingAppClick.
        /// </summary>
        /// <value>The value.</value>
        public ICommand ExistingAppClick
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the HavingAccessTokenClick.
        /// </summary>
        /// <value>The value.</value>
        public ICommand HavingAccessTokenClick
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the DocumentClick.
        /// </summary>
        /// <value>The value.</value>
        public ICommand DocumentClick
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the GrantTypeSelection.
        /// </summary>
        /// <value>The value.</value>
        public ICommand GrantTypeSelection
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the HeaderAdd.
        /// </summary>
        /// <value>The value.</value>
        public ICommand HeaderAdd
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the HeaderRemove.
        /// </summary>
        /// <value>The value.</value>
        public ICommand HeaderRemove
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the ParameterAdd.
        /// </summary>
        /// <value>The value.</value>
        public ICommand ParameterAdd
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the ParameterRemove.
        /// </summary>
        /// <value>The value.</value>
        public ICommand ParameterRemove
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the RawClick.
        /// </summary>
        /// <value>The value.</value>
        public ICommand RawClick
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the ParameterQueryClick.
        /// </summary>
        /// <value>The value.</value>
        public ICommand ParameterQueryClick
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the authentication type.
        /// </summary>
        /// <value>
        /// The authentication type.
        /// </value>
        public int AuthenticationType
        {
            get
            {
                return this.authenticationType;
            }

            set
            {
                this.authenticationType = value;
                // The name passed to OnPropertyChanged must equal the property name exactly, or
                // bindings will not refresh. Every instance setter in this class follows that
                // pattern.
                this.OnPropertyChanged("AuthenticationType");
            }
        }

        /// <summary>
        /// Gets or sets the azure access key.
        /// </summary>
        /// <value>
        /// The azure access key.
        /// </value>
        public string AzureAccessKey
        {
            get
            {
                return this.azureAccessKey;
            }

            set
            {
                this.azureAccessKey = value;
                this.OnPropertyChanged("AzureAccessKey");
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password
        {
            get
            {
                return this.password;
            }

            set
            {
                this.password = value;
                this.OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Gets or sets the rest.
        /// </summary>
        /// <value>
        /// The rest.
        /// </value>
        public string Rest
        {
            get
            {
                return this.rest;
            }

            set
            {
                this.rest = value;
                this.OnPropertyChanged("Rest");
            }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName
        {
            get
            {
                return this.userName;
            }

            set
            {
                this.userName = value;
                this.OnPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Gets or sets the WebResourceType.
        /// </summary>
        /// <value>
        /// The WebResourceType.
        /// </value>
        public Syncfusion.Dashboard.Base.Data.WebResourceTypes WebResourceType
        {
            get
            {
                return this.webResourceType;
            }

            set
            {
                this.webResourceType = value;
                // This setter only raises the notification. Clearing the token and re-filtering
                // saved entries happens in Networks_SelectionChanged, which runs through the
                // NetworkSelectionChanged command.
                this.OnPropertyChanged("WebResourceType");
            }
        }

        /// <summary>
        /// Gets or sets the HeadersCollection.
        /// </summary>
        /// <value>
        /// The HeadersCollection.
        /// </value>
        public ObservableCollection<NameValuePair> Headers
        {
            get
            {
                return this.headers;
            }

            set
            {
                this.headers = value;
                this.OnPropertyChanged("Headers");
            }
        }

        /// <summary>
        /// Gets or sets the ParameterQueryHeaders.
        /// </summary>
        /// <value>
        /// The ParameterQueryHeaders.
        /// </value>
        public ObservableCollection<NameValuePair> ParameterQueryList
        {
            get
            {
                return this.parameterQueryList;
            }

            // Replacing the collection notifies the bound grid. ParameterQuery_Clicked relies on
            // this when it swaps in an empty list.
            set
            {
                this.parameterQueryList = value;
                this.OnPropertyChanged("ParameterQueryList");
            }
        }

        /// <summary>
        /// Gets or sets the ParameterQueryVisibility.
        /// </summary>
        /// <value>
        /// The ParameterQueryVisibility.
        /// </value>
        public Visibility ParameterQueryVisibility
        {
            get
            {
                return this.parameterQueryVisibility;
            }

            set
            {
                this.parameterQueryVisibility = value;
                this.OnPropertyChanged("ParameterQueryVisibility");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is parameter query.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is parameter query; otherwise, <c>false</c>.
        /// </value>
        public bool IsParameterQuery
        {
            get
            {
                return this.isParameterQuery;
            }

            set
            {
                this.isParameterQuery = value;
                this.OnPropertyChanged("IsParameterQuery");
            }
        }

        /// <summary>
        /// Gets or sets the raw value.
        /// </summary>
        /// <value>
        /// The raw value.
        /// </value>
        public string RawValue
        {
            get
            {
                return this.rawValue;
            }

            set
            {
                this.rawValue = value;
                this.OnPropertyChanged("RawValue");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is raw.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is raw; otherwise, <c>false</c>.
        /// </value>
        public bool IsRaw
        {
            get
            {
                return this.isRaw;
            }

            set
            {
                this.isRaw = value;
                this.OnPropertyChanged("IsRaw");
            }
        }

        /// <summary>
        /// Gets or sets the WebResourceTypes.
        /// </summary>
        /// <value>
        /// The WebResourceTypes.
        /// </value>
        public List<Syncfusion.Dashboard.Base.Data.WebResourceTypes> WebResourceTypes
        {
            get
            {
                return this.webResourceTypes;
            }

            set
            {
                this.webResourceTypes = value;
                this.OnPropertyChanged("WebResourceTypes");
            }
        }

        /// <summary>
        /// Gets or sets the RequestTypes.
        /// </summary>
        /// <value>
        /// The RequestTypes.
        /// </value>
        public List<Syncfusion.Dashboard.Base.Data.RequestType> RequestTypes
        {
            get
            {
                return this.requestTypes;
            }

            set
            {
                this.requestTypes = value;
                this.OnPropertyChanged("RequestTypes");
            }
        }

        /// <summary>
        /// Gets or sets the AcceptTypes.
        /// </summary>
        /// <value>
        /// The AcceptTypes.
        /// </value>
        public List<Syncfusion.Dashboard.Base.Data.AcceptType> AcceptTypes
        {
            get
            {
                return this.acceptTypes;
            }

            set
            {
                this.acceptTypes = value;
                this.OnPropertyChanged("AcceptTypes");
            }
        }

        /// <summary>
        /// Gets or sets the RequestType.
        /// </summary>
        /// <value>
        /// The RequestType.
        /// </value>
        public Syncfusion.Dashboard.Base.Data.RequestType RequestType
        {
            get
            {
                return this.requestType;
            }

            set
            {
                this.requestType = value;
                // Only POST shows the body section; GET and every other request type collapse it.
                // The test reads the field just assigned, so the visibility always matches the new
                // value.
                if (this.RequestType == Syncfusion.Dashboard.Base.Data.RequestType.POST)
                {
                    this.PostRequestVisibility = Visibility.Visible;
                }
                else
                {
                    this.PostRequestVisibility = Visibility.Collapsed;
                }

                this.OnPropertyChanged("RequestType");
            }
        }

        /// <summary>
        /// Gets or sets the AcceptType.
        /// </summary>
        /// <value>
        /// The AcceptType.
        /// </value>
        public Syncfusion.Dashboard.Base.Data.AcceptType AcceptType
        {
            get
            {
                return this.acceptType;
            }

            set
            {
                this.acceptType = value;
                this.OnPropertyChanged("AcceptType");
            }
        }

        /// <summary>
        /// Gets or sets the PostRequestVisibility.
        /// </summary>
        /// <value>
        /// The PostRequestVisibility.
        /// </value>
        public Visibility PostRequestVisibility
        {
            get
            {
                return this.postRequestVisibility;
            }

            set
            {
                this.postRequestVisibility = value;
                this.OnPropertyChanged("PostRequestVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        public string HaveAccessToken
        {
            get
            {
                return this.haveAccessToken;
            }

            set
            {
                this.haveAccessToken = value;
                this.OnPropertyChanged("HaveAccessToken");
            }
        }

        /// <summary>
        /// Gets or sets the refresh token.
        /// </summary>
        /// <value>
        /// The refresh token.
        /// </value>
        public string HaveRefreshToken
        {
            get
            {
                return this.haveRefreshToken;
            }

            set
            {
                this.haveRefreshToken = value;
                this.OnPropertyChanged("HaveRefreshToken");
            }
        }

        /// <summary>
        /// Gets or sets the client ID.
        /// </summary>
        /// <value>
        /// The client ID.
        /// </value>
        public string ClientID
        {
            get
            {
                return this.clientID;
            }

            set
            {
                this.clientID = value;
                this.OnPropertyChanged("ClientID");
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
                return this.clientSecret;
            }

            set
            {
                this.clientSecret = value;
                this.OnPropertyChanged("ClientSecret");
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
                return this.oauthRedirectURL;
            }

            set
            {
                this.oauthRedirectURL = value;
                this.OnPropertyChanged("OAuthRedirectURL");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is existing application.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is existing application; otherwise, <c>false</c>.
        /// </value>
        public bool IsExistingApp
        {
            get
            {
                return this.isExistingApp;
            }

            // Networks_SelectionChanged reads this flag to choose between filtering saved entries
            // and resetting the new-app fields.
            set
            {
                this.isExistingApp = value;
                this.OnPropertyChanged("IsExistingApp");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is access token.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is access token; otherwise, <c>false</c>.
        /// </value>
        public bool IsAccessToken
        {
            get
            {
                return this.isAccessToken;
            }

            set
            {
                this.isAccessToken = value;
                this.OnPropertyChanged("IsAccessToken");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is new application.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is new application; otherwise, <c>false</c>.
        /// </value>
        public bool IsNewApp
        {
            get
            {
                return this.isNewApp;
            }

            // Networks_SelectionChanged combines this flag with the CustomOAuth type to decide
            // IsCustomOAuth.
            set
            {
                this.isNewApp = value;
                this.OnPropertyChanged("IsNewApp");
            }
        }
       
        /// <summary>
        /// Gets or sets the IsCustomOAuth.
        /// </summary>
        /// <value>
        /// The IsCustomOAuth.
        /// </value>
        public Visibility IsCustomOAuth
        {
            get
            {
                return this.isCustomOAuth;
            }

            set
            {
                this.isCustomOAuth = value;
                this.OnPropertyChanged("IsCustomOAuth");
            }
        }
        /// <summary>
        /// Gets or sets the IsOAuthVisibility.
        /// </summary>
        /// <value>
        /// The IsOAuthVisibility.
        /// </value>
        public Visibility IsOAuthVisibility
        {
            get
            {
                return this.isOAuthVisibility;
            }

            set
            {
                this.isOAuthVisibility = value;
                this.OnPropertyChanged("IsOAuthVisibility");
            }
        }
        /// <summary>
        /// Gets or sets the IsBasicVisibility.
        /// </summary>
        /// <value>
        /// The IsBasicVisibility.
        /// </value>
        public Visibility IsBasicVisibility
        {
            get
            {
                return this.isBasicVisibility;
            }

            set
            {
                this.isBasicVisibility = value;
                this.OnPropertyChanged("IsBasicVisibility");
            }
        }
        /// <summary>
        /// Gets or sets the IsAzureVisibility.
        /// </summary>
        /// <value>
        /// The IsAzureVisibility.
        /// </value>
        public Visibility IsAzureVisibility
        {
            get
            {
                return this.isAzureVisibility;
            }

            set
            {
                this.isAzureVisibility = value;
                this.OnPropertyChanged("IsAzureVisibility");
            }
        }
        /// <summary>
        /// Gets or sets the IsNewAppVisibility.
        /// </summary>
        /// <value>
        /// The IsNewAppVisibility.
        /// </value>
        public Visibility IsNewAppVisibility
        {
            get
            {
                return this.isNewAppVisibility;
            }

            set
            {
                this.isNewAppVisibility = value;
                this.OnPropertyChanged("IsNewAppVisibility");
            }
        }
        /// <summary>
        /// Gets or sets the IsExistingAppVisibility.
        /// </summary>
        /// <value>
        /// The IsExistingAppVisibility.
        /// </value>
        public Visibility IsExistingAppVisibility
        {
            get
            {
                return this.isExistingAppVisibility;
            }

            set
            {
                this.isExistingAppVisibility = value;
                this.OnPropertyChanged("IsExistingAppVisibility");
            }
        }
        /// <summary>
        /// Gets or sets the IsAccessTokenVisibility.
        /// </summary>
        /// <value>
        /// The IsAccessTokenVisibility.
        /// </value>
        public Visibility IsAccessTokenVisibility
        {
            get
            {
                return this.isAccessTokenVisibility;
            }

            set
            {
                this.isAccessTokenVisibility = value;
                this.OnPropertyChanged("IsAccessTokenVisibility");
            }
        }
        /// <summary>
        /// Gets or sets the UserInfoVisibility.
        /// </summary>
        /// <value>
        /// The UserInfoVisibility.
        /// </value>
        public Visibility UserInfoVisibility
        {
            get
            {
                return this.userInfoVisibility;
            }

            set
            {
                this.userInfoVisibility = value;
                this.OnPropertyChanged("UserInfoVisibility");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled item.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled item; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnableListedItem
        {
            get
            {
                return this.isEnableListedItem;
            }

            set
            {
                this.isEnableListedItem = value;
                this.OnPropertyChanged("IsEnableListedItem");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                this.isChecked = value;
                this.OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Gets or sets the name of the oauth user.
        /// </summary>
        /// <value>
        /// The name of the oauth user.
        /// </value>
        public string OAuthUserName
        {
            get
            {
                return this.oauthUserName;
            }

            set
            {
                this.oauthUserName = value;
                this.OnPropertyChanged("OAuthUserName");
            }
        }

        /// <summary>
        /// Gets or sets the oauth password.
        /// </summary>
        /// <value>
        /// The oauth password.
        /// </value>
        public string OAuthPassword
        {
            get
            {
                return this.oauthPassword;
            }

            set
            {
                this.oauthPassword = value;
                this.OnPropertyChanged("OAuthPassword");
            }
        }

        /// <summary>
        /// Gets or sets the authorization URL.
        /// </summary>
        /// <value>
        /// The authorization URL.
        /// </value>
        public string AuthorizationUrl
        {
            get
            {
                return this.authorizationUrl;
            }

            set
            {
                this.authorizationUrl = value;
                this.OnPropertyChanged("AuthorizationUrl");
            }
        }

        /// <summary>
        /// Gets or sets the access token URL.
        /// </summary>
        /// <value>
        /// The access token URL.
        /// </value>
        public string AccessTokenUrl
        {
            get
            {
                return this.accessTokenUrl;
            }

            set
            {
                this.accessTokenUrl = value;
                this.OnPropertyChanged("AccessTokenUrl");
            }
        }

        /// <summary>
        /// Gets or sets the grant types.
        /// </summary>
        /// <value>
        /// The grant types.
        /// </value>
        public string GrantTypes
        {
            get
            {
                return this.grantTypes;
            }

            set
            {
                this.grantTypes = value;
                // Maps the display text from GrantTypeList to the flow enum. Text that matches
                // none of the four cases is still stored and announced, but GrantType keeps its
                // old value. GrantType's setter runs first, so its visibility notifications come
                // before this one.
                switch (this.grantTypes)
                {
                    case "Authorization Code":
                        this.GrantType = Syncfusion.Dashboard.Base.Data.AuthorizationFlow.AuthorizationCode;
                        break;
                    case "Implicit":
                        this.GrantType = Syncfusion.Dashboard.Base.Data.AuthorizationFlow.Implicit;
                        break;
                    case "Password":
                        this.GrantType = Syncfusion.Dashboard.Base.Data.AuthorizationFlow.Password;
                        break;
                    case "Client Credential":
                        this.GrantType = Syncfusion.Dashboard.Base.Data.AuthorizationFlow.ClientCredentials;
                        break;
                }

                this.OnPropertyChanged("GrantTypes");
            }
        }

        /// <summary>
        /// Gets or sets the grant types.
        /// </summary>
        /// <value>
        /// The grant types.
        /// </value>
        public Syncfusion.Dashboard.Base.Data.AuthorizationFlow GrantType
        {
            get
            {
                return this.grantType;
            }

            set
            {
                this.grantType = value;
                // Shows only the inputs each flow needs. Authorization code shows the redirect,
                // authorization and token URLs; implicit drops the token URL; password shows user
                // name and password plus the token URL; client credentials keeps only the token
                // URL. IsValidOAuthFields requires the same fields, plus Rest. Any other value
                // leaves all four visibilities as they were.
                switch (this.grantType)
                {
                    case Syncfusion.Dashboard.Base.Data.AuthorizationFlow.AuthorizationCode:
                        this.PasswordTypeVisibility = Visibility.Collapsed;
                        this.RedirectUrlVisibility = Visibility.Visible;
                        this.AuthorizationUrlVisibility = Visibility.Visible;
                        this.AccesstokenUrlVisibility = Visibility.Visible;
                        break;
                    case Syncfusion.Dashboard.Base.Data.AuthorizationFlow.Implicit:
                        this.PasswordTypeVisibility = Visibility.Collapsed;
                        this.RedirectUrlVisibility = Visibility.Visible;
                        this.AuthorizationUrlVisibility = Visibility.Visible;
                        this.AccesstokenUrlVisibility = Visibility.Collapsed;
                        break;
                    case Syncfusion.Dashboard.Base.Data.AuthorizationFlow.Password:
                        this.PasswordTypeVisibility = Visibility.Visible;
                        this.RedirectUrlVisibility = Visibility.Collapsed;
                        this.AuthorizationUrlVisibility = Visibility.Collapsed;
                        this.AccesstokenUrlVisibility = Visibility.Visible;
                        break;
                    case Syncfusion.Dashboard.Base.Data.AuthorizationFlow.ClientCredentials:
                        this.PasswordTypeVisibility = Visibility.Collapsed;
                        this.RedirectUrlVisibility = Visibility.Collapsed;
                        this.AuthorizationUrlVisibility = Visibility.Collapsed;
                        this.AccesstokenUrlVisibility = Visibility.Visible;
                        break;
                }

                this.OnPropertyChanged("GrantType");
            }
        }

        /// <summary>
        /// Gets or sets the PasswordTypeVisibility.
        /// </summary>
        /// <value>
        /// The PasswordTypeVisibility.
        /// </value>
        public Visibility PasswordTypeVisibility
        {
            get
            {
                return this.passwordTypeVisibility;
            }

            set
            {
                this.passwordTypeVisibility = value;
                this.OnPropertyChanged("PasswordTypeVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the AuthorizationUrlVisibility.
        /// </summary>
        /// <value>
        /// The AuthorizationUrlVisibility.
        /// </value>
        public Visibility AuthorizationUrlVisibility
        {
            get
            {
                return this.authorizationUrlVisibility;
            }

            set
            {
                this.authorizationUrlVisibility = value;
                this.OnPropertyChanged("AuthorizationUrlVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the AccesstokenUrlVisibility.
        /// </summary>
        /// <value>
        /// The AccesstokenUrlVisibility.
        /// </value>
        public Visibility AccesstokenUrlVisibility
        {
            get
            {
                return this.accesstokenUrlVisibility;
            }

            set
            {
                this.accesstokenUrlVisibility = value;
                this.OnPropertyChanged("AccesstokenUrlVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the RedirectUrlVisibility.
        /// </summary>
        /// <value>
        /// The RedirectUrlVisibility.
        /// </value>
        public Visibility RedirectUrlVisibility
        {
            get
            {
                return this.redirectUrlVisibility;
            }

            set
            {
                this.redirectUrlVisibility = value;
                this.OnPropertyChanged("RedirectUrlVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the GrantTypeList.
        /// </summary>
        /// <value>
        /// The GrantTypeList.
        /// </value>
        public List<string> GrantTypeList
        {
            get
            {
                return this.grantTypeList;
            }

            set
            {
                this.grantTypeList = value;
                this.OnPropertyChanged("GrantTypeList");
            }
        }

        /// <summary>
        /// Gets or sets the UserTokenCollection.
        /// </summary>
        /// <value>
        /// The UserTokenCollection.
        /// </value>
        public List<UserTokenCollection> UserTokenCollectionList
        {
            // Full saved token list for this instance. GenarateExistingAppList loads it and
            // AddUserDataCollection extends it. It stays null until a saved file is found or a
            // token is added.
            get
            {
                return this.userTokenCollection;
            }

            set
            {
                this.userTokenCollection = value;
                this.OnPropertyChanged("UserTokenCollectionList");
            }
        }

        /// <summary>
        /// Gets or sets the SelectedUserTokenCollectionList.
        /// </summary>
        /// <value>
        /// The SelectedUserTokenCollectionList.
        /// </value>
        public List<UserTokenCollection> SelectedUserTokenCollectionList
        {
            get
            {
                return this.selectedUserTokenCollection;
            }

            set
            {
                this.selectedUserTokenCollection = value;
                this.OnPropertyChanged("SelectedUserTokenCollectionList");
            }
        }
        /// <summary>
        /// Gets or sets the token name.
        /// </summary>
        /// <value>
        /// The token name.
        /// </value>
        public string TokenName
        {
            get
            {
                return this.tokenName;
            }

            // Accessbtn_Click checks this name against saved entries for the same network, and
            // AddUserDataCollection stores it with the new entry.
            set
            {
                this.tokenName = value;
                this.OnPropertyChanged("TokenName");
            }
        }

        /// <summary>
        /// Gets or sets the SelectedUserToken.
        /// </summary>
        /// <value>
        /// The SelectedUserToken.
        /// </value>
        public UserTokenCollection SelectedUserToken
        {
            get
            {
                return this.selectedUserToken;
            }

            // Current selection in the saved-token list. TokenSelectionChanged copies it into the
            // form, and ResetFieldsForOAuth sets it to null.
            set
            {
                this.selectedUserToken = value;
                this.OnPropertyChanged("SelectedUserToken");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is connect.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is connect; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnect
        {
            get
            {
                return this.isConnect;
            }

            set
            {
                this.isConnect = value;
                this.OnPropertyChanged("IsConnect");
            }
        }

        /// <summary>
        /// Gets or sets the access token obtained text.
        /// </summary>
        /// <value>
        /// The access token obtained text.
        /// </value>
        public string AccessTokenObtainedText
        {
            get
            {
                return this.accessTokenObtainedText;
            }

            // Empty except after a successful Accessbtn_Click; mode, network and
            // authentication-type changes clear it.
            set
            {
                this.accessTokenObtainedText = value;
                this.OnPropertyChanged("AccessTokenObtainedText");
            }
        }

        /// <summary>
        /// Gets the twitter token.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="verifier">The verifier.</param>
        /// <returns>string.</returns>
        public static string GetTwitterToken(string token, string verifier)
        {
            // Exchanges the request token and verifier for an access token, using the client ID
            // and secret staged in the static fields. Accessbtn_Click or GetResultForOAuth must
            // therefore have run first. The returned token secret is stored in RefreshToken, and
            // the token is both stored and returned.
            var oauthAA = Syncfusion.Dashboard.Base.Data.RestApi.SyncfusionOAuthUtility.GetAccessToken(userClientID, userClientSecret, token, verifier);

            AccessToken = oauthAA.Token;

            RefreshToken = oauthAA.TokenSecret;

            return oauthAA.Token;
        }

        /// <summary>
        /// Webs the browser navigate.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="webResource">The web resource.</param>
        /// <param name="access">The access.</param>
        /// <param name="isFromETool">if set to <c>true</c> [is forwarded from eTool].</param>
        /// <returns>access token</returns>
        public static string WebBrowserNavigate(string code, Syncfusion.Dashboard.Base.Data.WebResourceTypes webResource, string access, bool isFromETool)
        {
            // Chooses the token endpoint for the resource. CustomOAuth uses the token URL staged
            // from the form. Twitter, Dropbox and any other type without a case leave getAccessUrl
            // as the previous call set it.
            switch (webResource)
            {   
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Google:
                    getAccessUrl = "https://accounts.google.com/o/oauth2/token";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Yahoo:
                    getAccessUrl = "https://api.login.yahoo.com/oauth2/get_token";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.LinkedIn:
                    getAccessUrl = "https://www.linkedin.com/oauth/v2/accessToken";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Instagram:
                    getAccessUrl = "https://api.instagram.com/oauth/access_token/";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.GitHub:
                    getAccessUrl = "https://github.com/login/oauth/access_token";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Facebook:
                    getAccessUrl = "https://graph.facebook.com/oauth/access_token";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.CustomOAuth:
                    getAccessUrl = userAccessTokenURL;
                    break;
            }

            // Three paths. With no access token, the code is exchanged by POST; with isFromETool,
            // the code is treated as a refresh token instead. A supplied Facebook token is traded
            // through a query-string request. Any other supplied token is returned unchanged.
            if (access == null)
            {
                HttpWebRequest webRequest = WebRequest.Create(new Uri(getAccessUrl)) as HttpWebRequest;
                // The as cast yields null when the address does not produce an HTTP request. The
                // request is then skipped and the method returns the current AccessToken.
                if (webRequest != null)
                {
                    webRequest.Method = "POST";
                    webRequest.ContentType = "application/x-www-form-urlencoded";
                    webRequest.Accept = "application/json";
                    byte[] requestBytes = new byte[0];
                    // The normal path sends an authorization_code grant with the redirect URI.
                    // With isFromETool, the code argument goes out as refresh_token under a
                    // refresh_token grant, and no redirect URI is sent.
                    if (!isFromETool)
                    {
                        // Example body:
                        // code=ABC&client_id=ID&client_secret=SEC&redirect_uri=R&grant_type=authorization_code,
                        // encoded as ASCII at one byte per character.
                        requestBytes = Encoding.ASCII.GetBytes("code=" + code + "&client_id=" + userClientID + "&client_secret=" + userClientSecret + "&redirect_uri=" + userOAuthRedirectURL + "&grant_type=authorization_code");
                    }
                    else
                    {
                        requestBytes = Encoding.ASCII.GetBytes("&client_id=" + userClientID + "&client_secret=" + userClientSecret + "&refresh_token=" + code + "&grant_type=refresh_token");
                    }

                    // HttpWebRequest needs ContentLength set before the request stream is opened,
                    // and it must equal the byte count written next.
                    webRequest.ContentLength = requestBytes.Length;
                    webRequest.GetRequestStream().Write(requestBytes, 0, requestBytes.Length);
                    // Only the response read is guarded. A failure from GetResponse, such as an
                    // HTTP error status, is swallowed, and the method falls through to return the
                    // current AccessToken. Opening the request stream happens above, outside the
                    // try, so its exceptions reach the caller.
                    try
                    {
                        Stream respStream = webRequest.GetResponse().GetResponseStream();
                        if (respStream != null)
                        {
                            return ShowReceivedData(new StreamReader(respStream).ReadToEnd());
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else if (webResource == Syncfusion.Dashboard.Base.Data.WebResourceTypes.Facebook)
            {
                // fb_exchange_token grant: every value rides in the query string, so no body or
                // content type is set on this request.
                string accesstokenparameter = "?grant_type=fb_exchange_token&client_id=" + userClientID + "&client_secret=" + userClientSecret + "&fb_exchange_token=" + access;
                HttpWebRequest webRequest = WebRequest.Create(new Uri(getAccessUrl + accesstokenparameter)) as HttpWebRequest;
                if (webRequest != null)
                {
                    webRequest.Method = "POST";
                    webRequest.Accept = "application/json";
                    try
                    {
                        Stream respStream = webRequest.GetResponse().GetResponseStream();
                        if (respStream != null)
                        {
                            string responseFromServer = new StreamReader(respStream).ReadToEnd();
                            // Replaces only the first '#' with '?', because the count argument is
                            // 1. ShowReceivedData then splits on '=' only if a second '#' remains
                            // in the text; otherwise it splits on ':'.
                            Regex rgx = new Regex("#");
                            responseFromServer = rgx.Replace(responseFromServer, "?", 1);
                            return ShowReceivedData(responseFromServer);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // A supplied token for any other network needs no exchange. It is returned as
                // given, and the static AccessToken is not touched.
                return access;
            }

            // Reached when the request could not be built or failed. Returns whatever AccessToken
            // already held, which may be a value from an earlier call or null.
            return WebDataConnectorViewModel.AccessToken;
        }

        /// <summary>
        /// Gets the access token from refresh token.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>string value</returns>
        public static string GetAccessTokenFromRefreshToken(Syncfusion.Dashboard.Base.Data.ConnectionParameters parameter)
        {
            // Same endpoint table as WebBrowserNavigate, but CustomOAuth takes its token URL from
            // the parameter rather than the staged static field. getAccessUrl is still the shared
            // static, so unlisted types reuse the previous endpoint.
            switch (parameter.WebResourcesTypes)
            {
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Google:
                    getAccessUrl = "https://accounts.google.com/o/oauth2/token";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Yahoo:
                    getAccessUrl = "https://api.login.yahoo.com/oauth2/get_token";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.LinkedIn:
                    getAccessUrl = "https://www.linkedin.com/oauth/v2/accessToken";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Instagram:
                    getAccessUrl = "https://api.instagram.com/oauth/access_token/";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.GitHub:
                    getAccessUrl = "https://github.com/login/oauth/access_token";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Facebook:
                    getAccessUrl = "https://graph.facebook.com/oauth/access_token";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.CustomOAuth:
                    getAccessUrl = parameter.AccessTokenUrl;
                    break;
            }

            HttpWebRequest webRequest = WebRequest.Create(new Uri(getAccessUrl)) as HttpWebRequest;
            if (webRequest != null)
            {
                webRequest.Method = "POST";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.Accept = "application/json";
                byte[] requestBytes = new byte[0];
                // Refresh grant body built only from the parameter's client ID, secret and refresh
                // token, ASCII encoded; the staged static credentials are not used here.
                requestBytes = Encoding.ASCII.GetBytes("&client_id=" + parameter.ClientID + "&client_secret=" + parameter.ClientSecret + "&refresh_token=" + parameter.RefreshToken + "&grant_type=refresh_token");

                webRequest.ContentLength = requestBytes.Length;
                webRequest.GetRequestStream().Write(requestBytes, 0, requestBytes.Length);
                // Errors from the token server are swallowed, and the caller then gets the current
                // AccessToken unchanged. GetResultForOAuth ignores the return value and reads
                // AccessToken afterwards, so both outcomes reach it the same way.
                try
                {
                    Stream respStream = webRequest.GetResponse().GetResponseStream();
                    if (respStream != null)
                    {
                        return ShowReceivedData(new StreamReader(respStream).ReadToEnd());
                    }
                }
                catch
                {
                }
            }

            return WebDataConnectorViewModel.AccessToken;
        }

        /// <summary>
        /// Shows the received data.
        /// </summary>
        /// <param name="responseFromServer">The response from server.</param>
        /// <returns>string value</returns>
        public static string ShowReceivedData(string responseFromServer)
        {
            // Drops the first and last character, which for a JSON object are the braces, then
            // splits the rest on commas. The input must be at least two characters long. Example:
            // {"access_token":"abc","refresh_token":"def"} gives two segments; splitting the first
            // on ':' and removing quotes yields abc, and the second yields def.
            responseFromServer = responseFromServer.Substring(1, responseFromServer.Length - 2);
            // Parsing assumes a flat object whose values contain no commas, since each comma
            // starts a new segment.
            string[] result = responseFromServer.Split(new[] { ',' });
            foreach (string temp in result)
            {
                if (temp.Contains("access_token"))
                {
                    // A response containing '#' is read as key=value pairs, anything else as
                    // key:value. Only element 1 is kept, that is the text between the first and
                    // second separator, with quotes and outer spaces removed.
                    string[] accessToken = responseFromServer.Contains("#") ? temp.Split(new[] { '=' }) : temp.Split(new[] { ':' });
                    WebDataConnectorViewModel.AccessToken = accessToken[1].Replace('"'.ToString(), string.Empty).Trim();
                    AccessToken = WebDataConnectorViewModel.AccessToken;
                }

                // A separate if rather than else-if, so each segment is tested for both keys.
                // Other keys, such as expiry fields, are ignored. Line feeds are also removed from
                // the refresh token, so a value followed by a newline before the closing brace
                // comes out bare.
                if (temp.Contains("refresh_token"))
                {
                    string[] refreshToken = responseFromServer.Contains("#") ? temp.Split(new[] { '=' }) : temp.Split(new[] { ':' });
                    WebDataConnectorViewModel.RefreshToken = refreshToken[1].Replace('"'.ToString(), string.Empty).Replace("\n", string.Empty).Trim();
                    RefreshToken = WebDataConnectorViewModel.RefreshToken;
                }
            }

            // Returns the shared AccessToken: the parsed value, or whatever it held before when no
            // segment contained access_token.
            return WebDataConnectorViewModel.AccessToken;
        }
        #endregion

        /// <summary>
        /// Gets the result for o auth.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>string value</returns>
        public async static Task<string> GetResultForOAuth(Syncfusion.Dashboard.Base.Data.ConnectionParameters parameter)
        {
            // Stages the parameter's credentials into the static fields and seeds AccessToken, so
            // the refresh path below works from the same values as the request. Nothing inside is
            // awaited, so the method runs synchronously and returns an already completed task.
            WebDataConnectorViewModel.userClientID = parameter.ClientID;
            WebDataConnectorViewModel.userClientSecret = parameter.ClientSecret;
            WebDataConnectorViewModel.userOAuthRedirectURL = parameter.OAuthRedirectURL;
            WebDataConnectorViewModel.userAuthorizedURL = parameter.AuthorizationUrl;
            WebDataConnectorViewModel.userAccessTokenURL = parameter.AccessTokenUrl;
            WebDataConnectorViewModel.userGrantType = parameter.GrantType;
            WebDataConnectorViewModel.AccessToken = parameter.AccessToken;
            WebDataConnectorViewModel.HasError = false;
            string result = null;
            // RestApiServer performs the data request; its HasError flag is checked after each
            // call to detect failure.
            RestApiServer restApiServer = new RestApiServer();
            result = restApiServer.GetResultForOAuth(parameter);
            if (restApiServer.HasError)
            {
                WebDataConnectorViewModel.HasError = true;
                // Removing the stale saved entry first also records its position in the static
                // index, so the re-add below lands in the same slot. Example: saved [A, B, C] with
                // B failing leaves [A, C] and index 1, and the refreshed B is reinserted at 1,
                // giving [A, B, C].
                RemoveUserDataCollection(parameter);   
                // Without a refresh token the error stands. The entry stays removed from the
                // in-memory list, and the file is not rewritten on this path.
                if(!string.IsNullOrEmpty(parameter.RefreshToken))
                {
                    // Clears the flag before the retry, so only the retry's outcome decides the
                    // final HasError.
                    hasError = false;
                    // The returned value is ignored. The refreshed token is read from the static
                    // AccessToken, which after a failed refresh still holds the parameter's old
                    // token seeded above.
                    GetAccessTokenFromRefreshToken(parameter);
                    parameter.AccessToken = AccessToken;
                    result = restApiServer.GetResultForOAuth(parameter);
                    if (restApiServer.HasError)
                    {
                        WebDataConnectorViewModel.HasError = true;
                    }

                    // Saved whether or not the retry succeeded, carrying the token now in
                    // parameter.AccessToken, at the slot recorded during removal.
                    AdditionUserDataCollection(parameter, index);
                }
            }

            return result;
        }
        /// <summary>
        /// Adds the user data collection.
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <param name="index">The index.</param>
        public static void AdditionUserDataCollection(Syncfusion.Dashboard.Base.Data.ConnectionParameters param, int index)
        {
            // Builds a saved entry from the parameter, inserts it into the static list and
            // rewrites the whole token file from that list. Unlike AddUserDataCollection, it keeps
            // param.TokenName and does not copy grant type, query parameters, raw value or
            // headers.
            string webResourceName = param.WebResourcesTypes.ToString();
            UserTokenCollection dataCollection = new UserTokenCollection();
            dataCollection.ClientID = param.ClientID;
            dataCollection.ClientSecret = param.ClientSecret;
            dataCollection.OAuthRedirectURL = param.OAuthRedirectURL;
            dataCollection.WebResourcesTypes = param.WebResourcesTypes;
            dataCollection.AccessToken = param.AccessToken;
            dataCollection.RefreshToken = param.RefreshToken;
            dataCollection.ScreenName = param.ScreenName;
            dataCollection.AuthorizationUrl = param.AuthorizationUrl;
            dataCollection.AccessTokenUrl = param.AccessTokenUrl;
            dataCollection.OAuthUserName = param.OAuthUserName;
            // OAuthPassword receives the password.
            dataCollection.OAuthPassword = param.OAuthPassword;
            dataCollection.TokenName = param.TokenName;
            if (loggedUserNameList != null)
            {
                // A taken name becomes the resource type name plus a counter. Example: with
                // "Google Token" taken, the entry is renamed "Google1". The scan continues with
                // the new name, so a later entry equal to "Google1" moves it to "Google2"; entries
                // already passed are not rechecked.
                int i = 1;
                foreach (string collection in loggedUserNameList)
                {
                    if (collection == dataCollection.TokenName)
                    {
                        dataCollection.TokenName = webResourceName.ToString();
                        dataCollection.TokenName = dataCollection.TokenName + i++;
                    }
                }
            }

            // Caps the list at 25 by dropping the entry at position 24 before inserting. An
            // insert index past the end of the list places the entry at the end.
            if (userDataCollectionList.Count >= 25)
            {
                userDataCollectionList.RemoveAt(24);
            }

            userDataCollectionList.Insert(Math.Min(index, userDataCollectionList.Count), dataCollection);
            // Same folder and file name that RemoveUserDataCollection and GenarateExistingAppList
            // read, so all of these paths must change together.
            string directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Syncfusion\\" + "\\DashboardDesigner\\UserTokenCollection\\";
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Syncfusion\\" + "\\DashboardDesigner\\UserTokenCollection\\UserDataCollection.xml";
            // On disk the list is JSON, passed through
            // ConnectionStringGenerator.EncryptConnectionString and written as one XML-serialized
            // string. The readers undo these steps with RelationalEngine.DecryptConnectionString.
            // StreamWriter truncates the file, so the previous contents are replaced.
            XmlSerializer ser = new XmlSerializer(typeof(string));
            using (StreamWriter writer = new StreamWriter(path))
            {
                ser.Serialize(writer, ConnectionStringGenerator.EncryptConnectionString(JsonConvert.SerializeObject(userDataCollectionList)));
            }
        }
        /// <summary>
        /// Removes the user data collection.
        /// </summary>
        /// <param name="param">The parameter.</param>
        public static void RemoveUserDataCollection(Syncfusion.Dashboard.Base.Data.ConnectionParameters param)
        {
            // Reloads the saved list from disk into the static userDataCollectionList, discarding
            // in-memory changes, then removes the first entry whose resource type and token name
            // both match. Only the in-memory list changes; the file is left as it is.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Syncfusion\\" + "\\DashboardDesigner\\UserTokenCollection\\UserDataCollection.xml";
            List<UserTokenCollection> returnCollection = new List<UserTokenCollection>();
            XmlSerializer ser = new XmlSerializer(typeof(string));
            if (File.Exists(path))
            {
                using (FileStream reader = new FileStream(path, FileMode.Open))
                {
                    returnCollection = JsonConvert.DeserializeObject<List<UserTokenCollection>>(RelationalEngine.DecryptConnectionString(ser.Deserialize(reader) as string));
                }

                userDataCollectionList = new List<UserTokenCollection>();
                userDataCollectionList.AddRange(returnCollection);
                // The static index serves as the loop counter, so afterwards it holds the removed
                // entry's position or, with no match, the list count. When the file does not
                // exist, neither the list nor index changes.
                for (index = 0; index < userDataCollectionList.Count; index++)
                {
                    if (userDataCollectionList[index].WebResourcesTypes == param.WebResourcesTypes && userDataCollectionList[index].TokenName == param.TokenName)
                    {
                        userDataCollectionList.RemoveAt(index);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the access.
        /// </summary>
        /// <param name="networks">The networks.</param>
        public static void GetAccess(Syncfusion.Dashboard.Base.Data.WebResourceTypes networks)
        {
            // Deletes every file in the current user's Cookies folder before signing in, one at a
            // time. A file that cannot be deleted shows its error message, and the loop continues
            // with the next file.
            string[] filePaths = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Cookies));

            foreach (string filePath in filePaths)
            {
                try
                {
                    File.Delete(filePath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            // Publishes the network and the staged grant type to OAuthViewModel's static members
            // before any window is created.
            OAuthViewModel.WebResource = networkname = networks;
            OAuthViewModel.GranType = userGrantType;
            // Builds the authorization page address from the staged client ID and redirect URL.
            // Twitter first fetches a request token from the library and places it in the address.
            // CustomOAuth uses the authorization URL staged from the form as is.
            switch (networkname)
            {
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Twitter:
                    var oauth = Syncfusion.Dashboard.Base.Data.RestApi.SyncfusionOAuthUtility.GetRequestToken(userClientID, userClientSecret, userOAuthRedirectURL);
                    WebDataConnectorViewModel.destinationURL = "http://twitter.com/oauth/authenticate?oauth_token=" + oauth.Token;
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Facebook:
                    WebDataConnectorViewModel.destinationURL = "https://www.facebook.com/dialog/oauth?client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL + "&scope=public_profile,user_friends,user_likes,email,read_insights,ads_read,ads_management,manage_pages&display=popup&response_type=token&locale=en_US";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.LinkedIn:
                    WebDataConnectorViewModel.destinationURL = "https://www.linkedin.com/oauth/v2/authorization?response_type=code&client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL + "&state=987654321&scope=r_basicprofile,rw_company_admin,r_emailaddress,w_share";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Google:
                    WebDataConnectorViewModel.destinationURL = "https://accounts.google.com/o/oauth2/auth?access_type=offline&client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL + "&scope=https://www.googleapis.com/auth/adwords+https://www.googleapis.com/auth/analytics.readonly+https://www.googleapis.com/auth/drive.readonly+https://www.googleapis.com/auth/plus.me+https://www.googleapis.com/auth/yt-analytics.readonly+https://www.googleapis.com/auth/youtube.readonly+https://www.googleapis.com/auth/adsense.readonly+https://www.google.com/webmasters/tools/feeds+https://www.googleapis.com/auth/dfareporting+https://www.googleapis.com/auth/doubleclicksearch+https://www.googleapis.com/auth/calendar.readonly+https://www.googleapis.com/auth/bigquery.readonly+https://www.googleapis.com/auth/webmasters.readonly+https://spreadsheets.google.com/feeds+https://www.googleapis.com/auth/gmail.readonly&response_type=code&approval_prompt=force&pageId=none";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Yahoo:
                    WebDataConnectorViewModel.destinationURL = "https://api.login.yahoo.com/oauth2/request_auth?client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL + "&response_type=code&language=en-us";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Instagram:
                    WebDataConnectorViewModel.destinationURL = "https://api.instagram.com/oauth/authorize/?client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL + "&response_type=code&scope=basic+public_content+comments+relationships+likes+follower_list";
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.Dropbox:
                    WebDataConnectorViewModel.destinationURL = "https://www.dropbox.com/oauth2/authorize?response_type=token&client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL;
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.GitHub:
                    WebDataConnectorViewModel.destinationURL = "https://github.com/login/oauth/authorize?client_id=" + userClientID + "&redirect_uri=" + userOAuthRedirectURL + "&scope=user,repo,public_repo";
                    // GitHub gets its own dialog: GitHubViewModel.WebResourceName is set, its
                    // Browser navigates to the address, and it is shown here. The shared window
                    // below is skipped for this network.
                    View.WebDataSource_UserControls.GitHub git = new View.WebDataSource_UserControls.GitHub();
                    git.Title = networkname.ToString(); 
                    GitHubViewModel.WebResourceName = networkname;
                    git.Browser.Navigate(destinationURL);
                    git.ShowDialog();
                    break;
                case Syncfusion.Dashboard.Base.Data.WebResourceTypes.CustomOAuth:
                    WebDataConnectorViewModel.destinationURL = userAuthorizedURL;
                    break;
            }

            // Every other network, including types without a case, opens the shared OAuth window
            // on destinationURL. ShowDialog is modal, so GetAccess returns only after the window
            // closes. This lets Accessbtn_Click test AccessToken right after the call.
            if (networkname != Syncfusion.Dashboard.Base.Data.WebResourceTypes.GitHub)
            {
                View.WebDataSource_UserControls.OAuthWindow window = new View.WebDataSource_UserControls.OAuthWindow();
                window.Title = networkname.ToString();
                window.Browser.Load(WebDataConnectorViewModel.destinationURL);
                window.ShowDialog();
            }
        }
        /// <summary>
        /// Resets the fields for OAuth.
        /// </summary>
        public void ResetFieldsForOAuth()
        {
            // Clears the OAuth inputs and the selected saved token. TokenName, WebResourceType,
            // GrantType, Rest and the static tokens are left untouched.
            this.ClientID = string.Empty;
            this.ClientSecret = string.Empty;
            this.OAuthRedirectURL = string.Empty;
            this.AuthorizationUrl = string.Empty;
            this.AccessTokenUrl = string.Empty;
            this.OAuthUserName = string.Empty;
            this.OAuthPassword = string.Empty;
            this.HaveAccessToken = string.Empty;
            this.HaveRefreshToken = string.Empty;
            this.SelectedUserToken = null;
        }

        /// <summary>
        /// Determines whether [is valid o auth fields].
        /// </summary>
        /// <returns><c>true</c> if [is valid o auth fields]; otherwise, <c>false</c>.</returns>
        public bool IsValidOAuthFields()
        {
            // Rest is required in every case. For CustomOAuth the required set follows the grant
            // type and matches the fields the GrantType setter shows; for example, implicit with
            // an empty AccessTokenUrl still passes. Every other network needs client ID, secret
            // and redirect URL. A grant type outside the four cases passes without checks.
            if (WebResourceType == Syncfusion.Dashboard.Base.Data.WebResourceTypes.CustomOAuth)
            {
                switch (GrantType)
                {
                    case Syncfusion.Dashboard.Base.Data.AuthorizationFlow.AuthorizationCode:
                        if ((string.IsNullOrEmpty(ClientID) || string.IsNullOrEmpty(ClientSecret) || string.IsNullOrEmpty(OAuthRedirectURL) || string.IsNullOrEmpty(AuthorizationUrl) || string.IsNullOrEmpty(AccessTokenUrl) || string.IsNullOrEmpty(Rest)))
                        {
                            return false;
                        }

                        break;
                    case Syncfusion.Dashboard.Base.Data.AuthorizationFlow.Implicit:
                        if ((string.IsNullOrEmpty(ClientID) || string.IsNullOrEmpty(ClientSecret) || string.IsNullOrEmpty(OAuthRedirectURL) || string.IsNullOrEmpty(AuthorizationUrl) || string.IsNullOrEmpty(Rest)))
                        {
                            return false;
                        }

                        break;
                    case Syncfusion.Dashboard.Base.Data.AuthorizationFlow.Password:
                        if ((string.IsNullOrEmpty(OAuthUserName) || string.IsNullOrEmpty(OAuthPassword) || string.IsNullOrEmpty(AccessTokenUrl) || string.IsNullOrEmpty(ClientID) || string.IsNullOrEmpty(ClientSecret) || string.IsNullOrEmpty(Rest)))
                        {
                            return false;
                        }

                        break;
                    case Syncfusion.Dashboard.Base.Data.AuthorizationFlow.ClientCredentials:
                        if ((string.IsNullOrEmpty(ClientID) || string.IsNullOrEmpty(ClientSecret) ||  string.IsNullOrEmpty(AccessTokenUrl) || string.IsNullOrEmpty(Rest)))
                        {
                            return false;
                        }

                        break;
                }
            }
            else
            {
                if ((string.IsNullOrEmpty(ClientID) || string.IsNullOrEmpty(ClientSecret) || string.IsNullOrEmpty(OAuthRedirectURL) || string.IsNullOrEmpty(Rest)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Resets the fields.
        /// </summary>
        public void Reset()
        {
            // Returns the basic form to its starting values: Twitter, authentication code 0 and
            // empty credentials. The panel visibilities are not touched, because setting
            // AuthenticationType only notifies; AuthenticationTypeValueSelection is what changes
            // the panels.
            this.UserName = string.Empty;
            this.Password = string.Empty;
            this.Rest = string.Empty;
            this.AzureAccessKey = string.Empty;
            this.ClientID = string.Empty;
            this.ClientSecret = string.Empty;
            this.OAuthRedirectURL = string.Empty;
            this.AuthenticationType = 0;
            this.WebResourceType = Syncfusion.Dashboard.Base.Data.WebResourceTypes.Twitter;
            this.AccessTokenObtainedText = string.Empty;
        }

        /// <summary>
        /// Adds the user data collection.
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <param name="index">The index.</param>
        public void AddUserDataCollection(Syncfusion.Dashboard.Base.Data.ConnectionParameters param, int index)
        {
            // Saves the current connection into the instance list and the file. The token name
            // comes from this.TokenName, not the parameter, and grant type, query parameters, raw
            // body and headers are kept. The insertion is not clamped, so index must lie between 0
            // and the list's count or List.Insert throws.
            UserTokenCollection dataCollection = new UserTokenCollection();
            dataCollection.ClientID = param.ClientID;
            dataCollection.ClientSecret = param.ClientSecret;
            dataCollection.OAuthRedirectURL = param.OAuthRedirectURL;
            dataCollection.WebResourcesTypes = param.WebResourcesTypes;
            dataCollection.AccessToken = param.AccessToken;
            dataCollection.RefreshToken = param.RefreshToken;
            dataCollection.ScreenName = param.ScreenName;
            dataCollection.TokenName = this.TokenName;
            dataCollection.GrantType = param.GrantType;
            dataCollection.AuthorizationUrl = param.AuthorizationUrl;
            dataCollection.AccessTokenUrl = param.AccessTokenUrl;
            dataCollection.OAuthUserName = param.OAuthUserName;
            dataCollection.OAuthPassword = param.OAuthPassword;
            dataCollection.ParametersQueryList = param.ParametersQueryList;
            dataCollection.RawValue = param.RawValue;
            dataCollection.Headers = param.Headers;
            if (this.UserTokenCollectionList == null)
            {
                this.UserTokenCollectionList = new List<UserTokenCollection>();
            }

            // An entry with the same name, access token and resource type counts as already saved.
            // The method returns without inserting or writing the file.
            if (UserTokenCollectionList.Any(i => i.TokenName == dataCollection.TokenName && i.AccessToken == param.AccessToken && i.WebResourcesTypes == dataCollection.WebResourcesTypes))
            {
                return;
            }

            if (userDataCollectionList.Count >= 25)
            {
                userDataCollectionList.RemoveAt(24);
            }
            // Inserts the dataCollection instance created for this call.
            this.UserTokenCollectionList.Insert(index, dataCollection);
            string directoryPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Syncfusion\\" + "\\DashboardDesigner\\UserTokenCollection\\";
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Syncfusion\\" + "\\DashboardDesigner\\UserTokenCollection\\UserDataCollection.xml";
            XmlSerializer ser = new XmlSerializer(typeof(string));
            using (StreamWriter writer = new StreamWriter(path))
            {
                // Writes the whole instance list and replaces the file, using the same JSON,
                // EncryptConnectionString and XML string layering that the readers expect.
                ser.Serialize(writer, ConnectionStringGenerator.EncryptConnectionString(JsonConvert.SerializeObject(this.UserTokenCollectionList)));
            }
        }

        /// <summary>
        /// Authentications the type value selection.
        /// </summary>
        /// <param name="selectedindex">Index of the selectedindex.</param>
        public void AuthenticationTypeValueSelection(int selectedindex)
        {
            // IsConnect is reset to true first, and only the OAuth choice clears it; it stays
            // false until Accessbtn_Click obtains a token.
            this.IsConnect = true;
            // Maps the selected index to a panel and a stored code. Index 0 shows the basic panel
            // and stores 0; 1 hides all three panels and stores 1; 2 shows the OAuth panel and
            // stores 3. Any other index changes only IsConnect, and the Azure panel is hidden in
            // all three cases.
            switch (selectedindex)
            {
                case 0:
                    this.IsAzureVisibility = Visibility.Collapsed;
                    this.IsOAuthVisibility = Visibility.Collapsed;
                    this.IsBasicVisibility = Visibility.Visible;
                    this.AuthenticationType = 0;
                    break;
                case 1:
                    this.IsAzureVisibility = Visibility.Collapsed;
                    this.IsOAuthVisibility = Visibility.Collapsed;
                    this.IsBasicVisibility = Visibility.Collapsed;
                    this.AuthenticationType = 1;
                    break;
                case 2:
                    this.IsAzureVisibility = Visibility.Collapsed;
                    this.IsOAuthVisibility = Visibility.Visible;
                    this.IsBasicVisibility = Visibility.Collapsed;
                    this.AuthenticationType = 3;
                    this.IsConnect = false;
                    break;
            }
        }

        #region Private Methods
        /// <summary>
        /// Handles the token selection change.
        /// </summary>
        /// <param name="sender">sender</param>
        private void Token_SelectionChanged(object sender)
        {
            // Loads a saved entry into the form and the shared statics, so a later connect uses
            // its tokens without a new sign-in. The entry's OAuth user name, password, headers and
            // query parameters are not copied. Nothing happens when the selection is null, as
            // after ResetFieldsForOAuth.
            if (this.SelectedUserToken != null)
            {
                this.ClientID = this.SelectedUserToken.ClientID;
                this.ClientSecret = this.SelectedUserToken.ClientSecret;
                this.OAuthRedirectURL = this.SelectedUserToken.OAuthRedirectURL;
                this.WebResourceType = this.SelectedUserToken.WebResourcesTypes;
                WebDataConnectorViewModel.ScreenName = this.SelectedUserToken.ScreenName;
                this.TokenName = this.SelectedUserToken.TokenName;
                this.AuthorizationUrl = this.SelectedUserToken.AuthorizationUrl;
                this.AccessTokenUrl = this.SelectedUserToken.AccessTokenUrl;
                this.GrantType = this.SelectedUserToken.GrantType;
                WebDataConnectorViewModel.AccessToken = this.SelectedUserToken.AccessToken;
                WebDataConnectorViewModel.RefreshToken = this.SelectedUserToken.RefreshToken;
                this.IsExistingApp = true;
                this.IsChecked = true;
                WebDataConnectorViewModel.AccessToken = this.SelectedUserToken.AccessToken;
                this.UserInfoVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Handles the Click event of the Accessbtn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        private void Accessbtn_Click(object sender)
        {
            // Stages the form values into the static fields first, because GetAccess,
            // GetTwitterToken and WebBrowserNavigate are static and read only those.
            WebDataConnectorViewModel.userClientID = this.ClientID;
            WebDataConnectorViewModel.userClientSecret = this.ClientSecret;
            WebDataConnectorViewModel.userOAuthRedirectURL = this.OAuthRedirectURL;
            WebDataConnectorViewModel.userAuthorizedURL = this.AuthorizationUrl;
            WebDataConnectorViewModel.userAccessTokenURL = this.AccessTokenUrl;
            WebDataConnectorViewModel.userGrantType = this.GrantType;
            if (UserTokenCollectionList != null)
            {
                // Rejects a token name already saved for the same network before any network
                // activity. The same name under a different network is allowed.
                if (UserTokenCollectionList.Any(i => i.TokenName == this.TokenName && i.WebResourcesTypes == this.WebResourceType))
                {
                    DashboardConnectionSwitcher.Alertbox.AlertBox.Show("Token name already exists. Please change the token name.", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                    return;
                }
            }

            if (!this.IsValidOAuthFields())
            {
                DashboardConnectionSwitcher.Alertbox.AlertBox.Show("Please fill all the fields.", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }

            this.IsExistingApp = false;
            // Clearing the shared token makes the success check at the end reflect only this
            // attempt.
            WebDataConnectorViewModel.AccessToken = null;
            bool isOnline;
            // Connectivity probe: opens a fixed public endpoint. Any exception, including DNS or
            // proxy failures, counts as offline, and the method then stops after the warning.
            try
            {
                using (var client = new WebClient())
                using (client.OpenRead("http://clients3.google.com/generate_204"))
                {
                    isOnline = true;
                }
            }
            catch
            {
                isOnline = false;
            }

            if (isOnline == false)
            {
                DashboardConnectionSwitcher.Alertbox.AlertBox.Show("There is no Internet connection.", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }

            // CustomOAuth with the password or client-credential grant needs no browser and posts
            // directly to the token URL. Every other case goes through the browser dialog in
            // GetAccess.
            if (this.WebResourceType == Syncfusion.Dashboard.Base.Data.WebResourceTypes.CustomOAuth)
            {
                if (this.GrantType == Syncfusion.Dashboard.Base.Data.AuthorizationFlow.Password || this.GrantType == Syncfusion.Dashboard.Base.Data.AuthorizationFlow.ClientCredentials)
                {
                    this.GetAccessForCustomOAuth();
                }
                else
                {
                    GetAccess(WebResourceType);
                }
            }
            else
            {
                GetAccess(WebResourceType);
            }

            // Reached after the modal dialog or the direct request ends. Success is judged only by
            // the shared AccessToken being non-empty. On failure the text stays empty and
            // IsConnect keeps its value.
            if (!string.IsNullOrEmpty(WebDataConnectorViewModel.AccessToken))
            {
                this.AccessTokenObtainedText = "Access Token obtained successfully.";
                this.IsConnect = true;
                this.IsConnect = true;
            }
        }
        /// <summary>
        /// Defining CODE_ANALYSIS at the top of the file keeps this attribute, which is conditional
        /// on that symbol, so analysis tools see the CA2202 suppression.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "Dispose method should not called")]
        private void GetAccessForCustomOAuth()
        {
            // Posts the password or client-credential grant to the staged token URL;
            // Accessbtn_Click has already checked the needed fields. ShowReceivedData stores the
            // tokens in the shared statics, and its return value is not needed here.
            HttpWebRequest webRequest = WebRequest.Create(new Uri(WebDataConnectorViewModel.userAccessTokenURL)) as HttpWebRequest;
            if (webRequest != null)
            {
                webRequest.Method = "POST";
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.Accept = "application/json";
                byte[] requestBytes = new byte[0];
                // The password grant sends user name and password together with the client
                // credentials. Anything else reaching here gets the client-credentials grant, for
                // example grant_type=client_credentials&client_id=ID&client_secret=SEC.
                if (this.GrantType == Syncfusion.Dashboard.Base.Data.AuthorizationFlow.Password)
                {
                    requestBytes = Encoding.ASCII.GetBytes("grant_type=password&username=" + this.OAuthUserName + "&password=" + this.OAuthPassword + "&client_id=" + this.ClientID + "&client_secret=" + this.ClientSecret);
                }
                else
                {
                    requestBytes = Encoding.ASCII.GetBytes("grant_type=client_credentials&client_id=" + this.ClientID + "&client_secret=" + this.ClientSecret);
                }
                webRequest.ContentLength = requestBytes.Length;
                // Here the request stream is opened inside the try, so connection failures while
                // sending are reported as well.
                try
                {
                    webRequest.GetRequestStream().Write(requestBytes, 0, requestBytes.Length);
                    Stream respStream = webRequest.GetResponse().GetResponseStream();
                    if (respStream != null)
                    {
                        ShowReceivedData(new StreamReader(respStream).ReadToEnd());
                    }
                }
                catch(WebException exception)
                {
                    // exception.Response is null for failures with no HTTP reply, such as DNS or
                    // connection errors; then its own message is shown. Other exception types are
                    // not caught.
                    if (exception.Response == null)
                    {
                        DashboardConnectionSwitcher.Alertbox.AlertBox.Show(exception.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }

                    // For an HTTP error status, the server's reply body is shown as the message.
                    using (Stream stream = exception.Response.GetResponseStream())
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        DashboardConnectionSwitcher.Alertbox.AlertBox.Show(reader.ReadToEnd(), MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                }
            }
        }
        /// <summary>
        /// Documents_s the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void Document_Click(object sender)
        {
            // Opens the help page through the shell's default handler for web addresses.
            Process.Start("https://help.example/dashboard-platform/dashboard-designer/connecting-via-oauth");
        }

        /// <summary>
        /// Handles the authentication type selection change.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void AuthenticationType_SelectionChanged(object sender)
        {
            // Clears the success text, then reapplies the panel layout from the bound
            // AuthenticationType value.
            this.AccessTokenObtainedText = string.Empty;
            this.AuthenticationTypeValueSelection(AuthenticationType);
        }

        /// <summary>
        /// Networkses the selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void Networks_SelectionChanged(object sender)
        {
            // Changing network discards the shared token and the success text, and the default
            // name follows the new type, for example "Google Token".
            WebDataConnectorViewModel.AccessToken = string.Empty;
            this.AccessTokenObtainedText = string.Empty;
            this.TokenName = WebResourceType + " Token";
            // The custom endpoint inputs appear only when creating a new app for CustomOAuth.
            if (this.IsNewApp && this.WebResourceType == Syncfusion.Dashboard.Base.Data.WebResourceTypes.CustomOAuth)
            {
                this.IsCustomOAuth = Visibility.Visible;
            }
            else
            {
                this.IsCustomOAuth = Visibility.Collapsed;
            }

            // Existing-app mode sets IsVisible on every saved entry for the new network, changing
            // the shared entry objects, and the matching ones become
            // SelectedUserTokenCollectionList. The list is enabled only when at least one entry
            // matches.
            if (this.IsExistingApp)
            {
                List<UserTokenCollection> userTokenCollection = new List<UserTokenCollection>();
                if (UserTokenCollectionList != null)
                {
                    foreach (UserTokenCollection tokenCollection in UserTokenCollectionList)
                    {
                        if (tokenCollection.WebResourcesTypes == WebResourceType)
                        {
                            tokenCollection.IsVisible = Visibility.Visible;
                            userTokenCollection.Add(tokenCollection);
                        }
                        else
                        {
                            tokenCollection.IsVisible = Visibility.Collapsed;
                        }
                    }

                    SelectedUserTokenCollectionList = userTokenCollection;
                }

                if (SelectedUserTokenCollectionList != null && SelectedUserTokenCollectionList.Count != 0)
                {
                    this.IsEnableListedItem = true;
                }
                else
                {
                    this.IsEnableListedItem = false;
                }
            }
            else
            {
                // New-app or direct-token mode picks a free default name and clears the
                // credentials typed for the previous network.
                SetdefaultTokenName(this.TokenName);
                this.ClientID = string.Empty;
                this.ClientSecret = string.Empty;
                this.OAuthRedirectURL = string.Empty;
            }
        }

        /// <summary>
        /// Sets the token name.
        /// </summary>
        /// <param name="webResourceTypeName">Name of the web resource type.</param>
        private void SetdefaultTokenName(string webResourceTypeName)
        {
            // Finds the first free name by appending a counter, and rescans the whole list after
            // each rename because the new name may collide with an earlier entry. Example: with
            // "Google Token" and "Google Token1" saved, "Google Token" becomes "Google Token1",
            // then the free "Google Token2". The counter only grows and the list is finite, so the
            // loop ends.
            this.TokenName = webResourceTypeName;
            int i = 1;
            if (loggedUserNameList != null)
            {
                bool isRenamed = true;
                while (isRenamed)
                {
                    isRenamed = false;
                    foreach (string collection in loggedUserNameList)
                    {
                        if (collection == this.TokenName)
                        {
                            this.TokenName = webResourceTypeName;
                            this.TokenName = webResourceTypeName + i++;
                            isRenamed = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the Add control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        private void AddHeader_Clicked(object sender)
        {
            // Adds an empty row for the grid to edit in place; empty names are not filtered out
            // here.
            this.Headers.Add(new NameValuePair { ParameterName = string.Empty, ParameterValue = string.Empty });
        }

        /// <summary>
        /// Handles the Click event of the Add control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        private void AddParameter_Clicked(object sender)
        {
            this.ParameterQueryList.Add(new NameValuePair { ParameterName = string.Empty, ParameterValue = string.Empty });
        }

        /// <summary>
        /// Handles the Click event of the Remove control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        private void RemoveHeader_Clicked(object sender)
        {
            // The command parameter is the row to delete. A null parameter, or one that the as
            // cast turns into null, removes nothing.
            if (sender != null)
            {
                this.Headers.Remove(sender as NameValuePair);
            }
        }

        /// <summary>
        /// Handles the Click event of the Remove control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        private void RemoveParameter_Clicked(object sender)
        {
            if (sender != null)
            {
                this.ParameterQueryList.Remove(sender as NameValuePair);
            }
        }

        /// <summary>
        /// Parameters the query_ clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void ParameterQuery_Clicked(object sender)
        {
            // Query mode and raw mode are exclusive. Switching to query mode replaces the list
            // with a new empty one, so rows entered earlier are dropped.
            this.IsRaw = false;
            this.IsParameterQuery = true;
            this.ParameterQueryList = new ObservableCollection<NameValuePair>();
            this.ParameterQueryVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Raws the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void Raw_Clicked(object sender)
        {
            // Switching back to raw mode clears the raw text. The parameter rows stay in their
            // list, but their grid is hidden.
            this.IsRaw = true;
            this.IsParameterQuery = false;
            this.RawValue = string.Empty;
            this.ParameterQueryVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Existings the application_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void ExistingApp_Click(object sender)
        {
            // Shows the saved-token panel and filters saved entries to the current network, with
            // IsConnect true. When no saved list exists, the previous filtered list and enabled
            // state are kept.
            this.IsExistingAppVisibility = Visibility.Visible;
            this.IsNewAppVisibility = Visibility.Collapsed;
            this.IsAccessTokenVisibility = Visibility.Collapsed;
            this.AccessTokenObtainedText = string.Empty;
            this.IsExistingApp = true;
            this.IsNewApp = false;
            this.IsConnect = true;
            this.IsAccessToken = false;
            List<UserTokenCollection> userTokenCollection = new List<UserTokenCollection>();
            if (UserTokenCollectionList != null)
            {
                foreach (UserTokenCollection tokenCollection in UserTokenCollectionList)
                {
                    if (tokenCollection.WebResourcesTypes == WebResourceType)
                    {
                        userTokenCollection.Add(tokenCollection);
                    }
                }

                this.SelectedUserTokenCollectionList = userTokenCollection;
                if (this.SelectedUserTokenCollectionList.Count != 0)
                {
                    this.IsEnableListedItem = true;
                }
                else
                {
                    this.IsEnableListedItem = false;
                }
            }

            // Runs last so the form starts blank and no earlier selection stays applied until the
            // user picks an entry.
            this.ResetFieldsForOAuth();
        }

        /// <summary>
        /// Newapp_s the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void NewApp_Click(object sender)
        {
            // A new app starts without a token, so IsConnect stays false until Accessbtn_Click
            // obtains one. The token name is reset to a free default for the current network.
            this.IsNewAppVisibility = Visibility.Visible;
            this.IsExistingAppVisibility = Visibility.Collapsed;
            this.IsAccessTokenVisibility = Visibility.Collapsed;
            this.AccessTokenObtainedText = string.Empty;
            this.IsNewApp = true;
            this.IsExistingApp = false;
            this.IsConnect = false;
            this.IsAccessToken = false;
            this.SetdefaultTokenName(this.WebResourceType + " Token");
            this.ResetFieldsForOAuth();
        }

        /// <summary>
        /// Directs the access token_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void DirectAccessToken_Click(object sender)
        {
            // Direct-token mode hides the other two panels and enables connecting at once, then
            // picks a free default name and clears the OAuth inputs.
            this.IsNewAppVisibility = Visibility.Collapsed;
            this.IsExistingAppVisibility = Visibility.Collapsed;
            this.IsAccessTokenVisibility = Visibility.Visible;
            this.AccessTokenObtainedText = string.Empty;
            this.IsNewApp = false;
            this.IsExistingApp = false;
            this.IsAccessToken = true;
            this.IsConnect = true;
            this.SetdefaultTokenName(this.WebResourceType + " Token");
            this.ResetFieldsForOAuth();
        }

        /// <summary>
        /// Genarates the existing application list.
        /// </summary>
        private void GenarateExistingAppList()
        {
            // Reads the token file written by the add methods, reversing their layers: XML string,
            // then RelationalEngine.DecryptConnectionString, then JSON. When the file is missing
            // nothing changes, and UserTokenCollectionList stays as it was, which is null in a new
            // instance.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Syncfusion\\" + "\\DashboardDesigner\\UserTokenCollection\\UserDataCollection.xml";
            List<UserTokenCollection> returnCollection = new List<UserTokenCollection>();
            XmlSerializer ser = new XmlSerializer(typeof(string));
            if (File.Exists(path))
            {
                using (FileStream reader = new FileStream(path, FileMode.Open))
                {
                    returnCollection = JsonConvert.DeserializeObject<List<UserTokenCollection>>(RelationalEngine.DecryptConnectionString(ser.Deserialize(reader) as string)); 
                }

                if (this.UserTokenCollectionList != null)
                {
                    this.UserTokenCollectionList.Clear();
                }
                else
                {
                    this.UserTokenCollectionList = new List<UserTokenCollection>();
                }

                // The deserialized list replaces the instance list outright.
                this.UserTokenCollectionList = this.UserTokenCollectionList = returnCollection;
                // Entries whose numeric WebResourcesType is nonzero get WebResourcesTypes set from
                // it by a cast. A zero value leaves WebResourcesTypes as deserialized.
                this.UserTokenCollectionList.ForEach(i =>
                {
                    if (i.WebResourcesType != 0)
                    {
                        i.WebResourcesTypes = (Syncfusion.Dashboard.Base.Data.WebResourceTypes)i.WebResourcesType;
                    }
                });
                // Rebuilds the static name list from every saved entry across all networks, and
                // collects the entries for the current network into
                // SelectedUserTokenCollectionList. Because the name list is static, all instances
                // share it.
                loggedUserNameList = new List<string>();
                List<UserTokenCollection> collection = new List<UserTokenCollection>();
                foreach (UserTokenCollection control in this.UserTokenCollectionList)
                {
                    loggedUserNameList.Add(control.TokenName);
                    if (control.WebResourcesTypes == this.WebResourceType)
                    {
                        collection.Add(control);
                    }
                }

                this.SelectedUserTokenCollectionList = collection;
            }
        }

        #endregion
    }
}
