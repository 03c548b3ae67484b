using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.DashboardDesigner.Security.Model;

namespace Syncfusion.DashboardDesigner.Security
{
    /// <summary>
    /// Logs on to the dashboard server and calls its REST end points with the bearer token; keeps
    /// the accounts that the designer remembers in the log-on file.
    /// </summary>
    public class UserManager
    {
        /// <summary>
        /// The token of the last log-on, shared by every manager: requests run as the user who
        /// logged on last.
        /// </summary>
        public static Token _token;

        /// <summary>
        /// The server and user name that <see cref="_token"/> was issued for.
        /// </summary>
        private static string _tokenOwner;

        /// <summary>
        /// The message of the last refused publish.
        /// </summary>
        public string _errorMessage;

        private readonly string _server;
        private readonly string _userName;
        private readonly string _password;
        private readonly string _filePath;
        private readonly string _folder;
        private UserInformation _currentUser;

        /// <summary>
        /// A manager for one account of one server.
        /// </summary>
        public UserManager(string server, string userName, string password)
        {
            _server = server;
            _userName = userName;
            _password = password;
        }

        /// <summary>
        /// A manager for one account that keeps its single sign-on token in the given folder.
        /// </summary>
        public UserManager(string server, string userName, string password, string folder)
            : this(server, userName, password)
        {
            _folder = folder;
        }

        /// <summary>
        /// The designer's manager: its accounts are saved in <paramref name="filePath"/>, and its
        /// requests run as <see cref="CurrentUser"/>.
        /// </summary>
        public UserManager(string filePath, string folder)
        {
            _filePath = filePath;
            _folder = folder;
            UserDetails = new ObservableCollection<UserInformation>();
        }

        /// <summary>
        /// The account that the designer works as; the designer's manager saves each change.
        /// </summary>
        public UserInformation CurrentUser
        {
            get
            {
                return _currentUser;
            }

            set
            {
                _currentUser = value;
                if (_filePath != null)
                {
                    SaveUserInformation();
                }
            }
        }

        public ObservableCollection<UserInformation> UserDetails { get; set; }

        /// <summary>
        /// The access token of a single sign-on log-on, or null.
        /// </summary>
        public string AdfsToken { get; set; }

        /// <summary>
        /// The answer of the last single sign-on log-on.
        /// </summary>
        public Token AdfsActionResult { get; set; }

        /// <summary>
        /// The file that caches the single sign-on token.
        /// </summary>
        public string AdfsFileName { get; set; }

        public SSOSettingsResponse SsoSettings { get; set; }

        public ApiUserDetail UserManagerDetails
        {
            get { return GetUserDetail(); }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<ApiUserDetail> AllUsers
        {
            get { return Request<List<ApiUserDetail>>(ServerConstants.GetAllUsersApi, RequestTypes.Get, null); }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<GroupResponse> Groups
        {
            get { return Request<List<GroupResponse>>(ServerConstants.GetGroupsApi, RequestTypes.Get, null); }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<ItemDetail> CreatePermissionCategories
        {
            get { return Request<List<ItemDetail>>(ServerConstants.GetWriteCategories.Trim(), RequestTypes.Get, null); }
        }

        public ItemResponse SystemSettings
        {
            get { return Request<ItemResponse>(ServerConstants.GetSystemSettingsApi, RequestTypes.Get, null); }
        }

        private string Server
        {
            get { return _server ?? (CurrentUser != null ? CurrentUser.Server : null); }
        }

        private string UserName
        {
            get { return _server != null ? _userName : (CurrentUser != null ? CurrentUser.UserName : null); }
        }

        private string Password
        {
            get { return _server != null ? _password : (CurrentUser != null ? CurrentUser.Password : null); }
        }

        /// <summary>
        /// Logs on with the user name and password. A refused log-on returns the server's token
        /// with its reason; the shared token is replaced either way.
        /// </summary>
        public Token GenerateToken()
        {
            _token = RequestToken(false);
            _tokenOwner = Server + "|" + UserName;
            return _token;
        }

        /// <summary>
        /// Whether the current user can still log on, with the server's reason or the error when
        /// not.
        /// </summary>
        public Tuple<bool, string> IsLogOnValid()
        {
            if (CurrentUser == null || string.IsNullOrEmpty(CurrentUser.UserName))
            {
                return Tuple.Create(false, string.Empty);
            }

            if (CurrentUser.Provider == LoginProvider.AzureAdfs)
            {
                return Tuple.Create(AdfsToken != null, string.Empty);
            }

            try
            {
                var token = GenerateToken();
                return Tuple.Create(token != null && token.LoginResult == "True", token != null ? token.LoginStatusInfo ?? string.Empty : string.Empty);
            }
            catch (Exception exception)
            {
                return Tuple.Create(false, exception.Message);
            }
        }

        public string GetServerVersion()
        {
            return Request<string>(ServerConstants.GetServerVersionApi, RequestTypes.Get, null, false);
        }

        /// <summary>
        /// Returns the version of the given server, asked before any sign-in (the designer's
        /// manager asks a server that none of its accounts may be signed in to).
        /// </summary>
        public string GetServerVersion(string server)
        {
            return new UserManager(server, null, null).GetServerVersion();
        }

        public SSOSettingsResponse GetSsoSettings()
        {
            return SsoSettings = Request<SSOSettingsResponse>(ServerConstants.GetSsoSettings, RequestTypes.Get, null, false);
        }

        public ApiUserDetail GetUserDetail()
        {
            return Request<ApiUserDetail>(ServerConstants.GetUserDetailsApi.Replace("{username}", Uri.EscapeDataString(UserName)), RequestTypes.Get, null);
        }

        /// <summary>
        /// Logs on through the server's single sign-on with the Windows credentials of this
        /// process, when the server has it enabled, and caches the token in the folder.
        /// </summary>
        public void ExternalLoginAdfs(SSOSettingsResponse settings)
        {
            SsoSettings = settings;
            if (settings == null || !settings.IsEnabled)
            {
                return;
            }

            AdfsActionResult = RequestToken(true);
            if (AdfsActionResult != null && AdfsActionResult.LoginResult == "True")
            {
                _token = AdfsActionResult;
                _tokenOwner = Server + "|" + UserName;
                AdfsFileName = Path.Combine(_folder, Uri.EscapeDataString(new UriBuilder(Server).Host + "_" + UserName) + ".adfs");
                AdfsToken = AdfsActionResult.AccessToken;
                File.WriteAllText(AdfsFileName, AdfsToken);
            }
        }

        public void ClearAdfsCacheFile()
        {
            if (AdfsFileName != null && File.Exists(AdfsFileName))
            {
                File.Delete(AdfsFileName);
            }
        }

        /// <summary>
        /// Makes the single sign-on log-on of another manager the current one and saves it.
        /// </summary>
        public void SetAdfsToken(Token result)
        {
            AdfsActionResult = result;
            AdfsToken = result != null ? result.AccessToken : null;
            _token = result;
            _tokenOwner = Server + "|" + UserName;
            if (CurrentUser != null && CurrentUser.AdfsFileName != null && AdfsToken != null)
            {
                File.WriteAllText(CurrentUser.AdfsFileName, AdfsToken);
            }

            SaveUserInformation();
        }

        /// <summary>
        /// Makes <paramref name="user"/> the current user and logs it on: the token, or null for a
        /// single sign-on account, whose cached token is read into <see cref="AdfsToken"/>.
        /// </summary>
        public object SwitchUser(UserInformation user)
        {
            CurrentUser = user;
            AdfsToken = null;
            if (user == null)
            {
                return null;
            }

            if (user.Provider == LoginProvider.AzureAdfs)
            {
                AdfsToken = user.AdfsFileName != null && File.Exists(user.AdfsFileName) ? File.ReadAllText(user.AdfsFileName) : null;
                _token = AdfsToken != null ? new Token { AccessToken = AdfsToken, LoginResult = "True" } : null;
                _tokenOwner = Server + "|" + UserName;
                return null;
            }

            return GenerateToken();
        }

        /// <summary>
        /// Reads the saved accounts and logs the saved current user on again.
        /// </summary>
        public object LoadUserInformation()
        {
            var saved = JObject.Parse(File.ReadAllText(_filePath));
            UserDetails = saved["UserDetails"].ToObject<ObservableCollection<UserInformation>>() ?? new ObservableCollection<UserInformation>();
            var current = saved["CurrentUser"].ToObject<UserInformation>();
            return SwitchUser(current != null ? UserDetails.FirstOrDefault(i => i.Server == current.Server && i.UserName == current.UserName) : null);
        }

        public void SaveUserInformation()
        {
            File.WriteAllText(_filePath, JsonConvert.SerializeObject(new { CurrentUser, UserDetails }));
        }

        public void AddUser(UserInformation user)
        {
            if (UserDetails.Any(i => i.Server == user.Server && i.UserName == user.UserName))
            {
                throw new DesignerSecurityException("The user " + user.UserName + " of " + user.Server + " is already added.");
            }

            UserDetails.Add(user);
            SaveUserInformation();
        }

        public void EditUser(UserInformation previousUser, UserInformation newUser)
        {
            UserDetails[UserDetails.IndexOf(previousUser)] = newUser;
            if (CurrentUser == previousUser)
            {
                CurrentUser = newUser;
            }

            SaveUserInformation();
        }

        public void RemoveUser(UserInformation user)
        {
            if (user != null)
            {
                UserDetails.Remove(user);
            }

            SaveUserInformation();
        }

        public void LogOff()
        {
            CurrentUser = null;
            AdfsToken = null;
            _token = null;
            _tokenOwner = null;
        }

        public EntityData<ApiItemDetail> AllCategories()
        {
            return Request<EntityData<ApiItemDetail>>(ServerConstants.GetDashboardsApi + ItemType.Category, RequestTypes.Get, null);
        }

        public EntityData<ApiItemDetail> GetItems(PublishType publishType)
        {
            return Request<EntityData<ApiItemDetail>>(ServerConstants.GetDashboardsApi + ToItemType(publishType), RequestTypes.Get, null);
        }

        public EntityData<ApiItemDetail> GetFileItems(ItemType itemType)
        {
            return Request<EntityData<ApiItemDetail>>(ServerConstants.GetFileApi, RequestTypes.Get, null);
        }

        public EntityData<ItemDetail> GetWidgets()
        {
            return Request<EntityData<ItemDetail>>(ServerConstants.GetWidgetsApi, RequestTypes.Get, null);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<ApiUserDetail> GetUsersInGroup(int groupId)
        {
            return Request<List<ApiUserDetail>>(ServerConstants.GetUsersInGroupApi.Replace("{id}", groupId.ToString(System.Globalization.CultureInfo.InvariantCulture)), RequestTypes.Get, null);
        }

        /// <summary>
        /// Downloads an item: a file as it is stored, any other item as the server's response with
        /// its content.
        /// </summary>
        public ItemResponse DownloadItem(Guid id, PublishType publishType)
        {
            switch (ToItemType(publishType))
            {
                case ItemType.File:
                    return new ItemResponse { Status = true, FileContent = Send(ServerConstants.DownloadFileApi.Replace("{id}", id.ToString()), RequestTypes.Get, null, true) };
                case ItemType.Datasource:
                    return Request<ItemResponse>(ServerConstants.DownloadDataSourceApi, RequestTypes.Post, new { ItemId = id });
                case ItemType.Widget:
                    return Request<ItemResponse>(ServerConstants.DownloadWidgetApi, RequestTypes.Post, new { ItemId = id });
                default:
                    return Request<ItemResponse>(ServerConstants.DownloadDashboardApi, RequestTypes.Post, new { ItemId = id });
            }
        }

        public bool IsItemPresent(string itemName, PublishCategory category, string type)
        {
            var itemType = ToItemType((PublishType)Enum.Parse(typeof(PublishType), type));
            return Request<bool>(ServerConstants.IsItemPresentApi, RequestTypes.Post, new { ItemName = itemName, CategoryId = category != null ? (Guid?)category.CategoryId : null, ItemType = itemType.ToString() });
        }

        public bool UpdateFavoriteSettings(bool isFavorite, Guid itemId)
        {
            return Request<bool>(ServerConstants.UpdateFavorite, RequestTypes.Post, new { ItemId = itemId, Favorite = isFavorite });
        }

        /// <summary>
        /// Adds the file as a new item; a refused publish is answered with the server's status
        /// code and message, kept in <see cref="_errorMessage"/>.
        /// </summary>
        public ApiItemResponse PublishItem(string filePath, string dashboardTitle, string description, PublishCategory category, PublishType publishType, bool isPublic, string extension, bool isUnlisted)
        {
            var api = Pick(publishType, ServerConstants.AddDashboardApi, ServerConstants.AddDataSourceApi, ServerConstants.AddWidgetApi, ServerConstants.AddFileApi);
            var output = Answer<ApiItemResponse>(api, RequestTypes.Post, ItemBody(filePath, dashboardTitle, description, null, category, isPublic, isUnlisted, extension, null));
            _errorMessage = output != null ? output.Message : null;
            return output;
        }

        public ApiItemResponse UpdateItem(string filePath, string dashboardTitle, string description, string versionComment, PublishCategory category, PublishType publishType, bool isPublic, bool isUnlisted)
        {
            var api = Pick(publishType, ServerConstants.EditDashboardApi, ServerConstants.EditDataSourceApi, ServerConstants.EditWidgetApi, ServerConstants.AddFileApi);
            return Answer<ApiItemResponse>(api, RequestTypes.Put, ItemBody(filePath, dashboardTitle, description, versionComment, category, isPublic, isUnlisted, null, null));
        }

        public ApiResponse UpdateDatasourceItem(string filePath, string dashboardTitle, string description, string versionComment, PublishCategory category, PublishType publishType, bool isPublic)
        {
            return Answer<ApiResponse>(ServerConstants.EditDataSourceApi, RequestTypes.Put, ItemBody(filePath, dashboardTitle, description, versionComment, category, isPublic, false, null, null));
        }

        public ApiResponse UpdateFile(string filePath, string fileName, string description, string versionComment, PublishCategory category, PublishType publishType, Guid guid)
        {
            return Answer<ApiResponse>(ServerConstants.AddFileApi, RequestTypes.Put, ItemBody(filePath, fileName, description, versionComment, category, false, false, Path.GetExtension(filePath), guid));
        }

        /// <summary>
        /// The item type of the server that a publish type stands for; everything that is not a
        /// data source, widget or file is a dashboard.
        /// </summary>
        private static ItemType ToItemType(PublishType publishType)
        {
            switch (publishType)
            {
                case PublishType.Datasource:
                case PublishType.PublishDataSource:
                case PublishType.Export:
                    return ItemType.Datasource;
                case PublishType.Widget:
                case PublishType.PublishWidget:
                    return ItemType.Widget;
                case PublishType.File:
                    return ItemType.File;
                default:
                    return ItemType.Dashboard;
            }
        }

        private static string Pick(PublishType publishType, string dashboardApi, string dataSourceApi, string widgetApi, string fileApi)
        {
            var itemType = ToItemType(publishType);
            return itemType == ItemType.Datasource ? dataSourceApi : itemType == ItemType.Widget ? widgetApi : itemType == ItemType.File ? fileApi : dashboardApi;
        }

        private static object ItemBody(string filePath, string name, string description, string versionComment, PublishCategory category, bool isPublic, bool isUnlisted, string extension, Guid? itemId)
        {
            return new
            {
                ItemId = itemId,
                Name = name,
                Description = description,
                VersionComment = versionComment,
                CategoryId = category != null ? (Guid?)category.CategoryId : null,
                IsPublic = isPublic,
                IsUnlisted = isUnlisted,
                Extension = extension,
                ItemContent = File.ReadAllBytes(filePath)
            };
        }

        /// <summary>
        /// Posts the credentials to the token end point; a refusal that carries a body is read as
        /// the token with its reason.
        /// </summary>
        private Token RequestToken(bool integrated)
        {
            var form = "grant_type=password&username=" + Uri.EscapeDataString(UserName ?? string.Empty) + "&password=" + Uri.EscapeDataString(Password ?? string.Empty);
            var request = CreateRequest(ServerConstants.TokenApi, RequestTypes.Post, false);
            request.UseDefaultCredentials = integrated;
            request.ContentType = "application/x-www-form-urlencoded";
            try
            {
                return JsonConvert.DeserializeObject<Token>(Encoding.UTF8.GetString(Send(request, Encoding.UTF8.GetBytes(form))));
            }
            catch (WebException webException) when (webException.Response is HttpWebResponse)
            {
                return Refusal<Token>(webException);
            }
        }

        /// <summary>
        /// Like <see cref="Request{T}"/>, but a refusal that carries a body is returned as the
        /// answer; a refusal without one is null.
        /// </summary>
        private T Answer<T>(string api, RequestTypes requestType, object body) where T : class
        {
            try
            {
                return Request<T>(api, requestType, body);
            }
            catch (WebException webException) when (webException.Response is HttpWebResponse)
            {
                return Refusal<T>(webException);
            }
        }

        /// <summary>
        /// The body that the server sent with a refusal.
        /// </summary>
        private static T Refusal<T>(WebException webException)
        {
            using (var reader = new StreamReader(webException.Response.GetResponseStream()))
            {
                return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
            }
        }

        private T Request<T>(string api, RequestTypes requestType, object body, bool authorize = true)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(Send(api, requestType, body, authorize)));
        }

        private byte[] Send(string api, RequestTypes requestType, object body, bool authorize)
        {
            var request = CreateRequest(api, requestType, authorize);
            if (body == null)
            {
                return Send(request, null);
            }

            request.ContentType = ServerConstants.ContentType;
            return Send(request, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body)));
        }

        /// <summary>
        /// A request to the server's end point, with the bearer token of this manager's user; the
        /// user logs on first when the shared token is another user's.
        /// </summary>
        private HttpWebRequest CreateRequest(string api, RequestTypes requestType, bool authorize)
        {
            if (authorize && (_token == null || _tokenOwner != Server + "|" + UserName))
            {
                GenerateToken();
            }

            var request = (HttpWebRequest)WebRequest.Create(Server.TrimEnd('/') + api);
            request.Method = requestType == RequestTypes.Post ? ServerConstants.MethodTypePost : requestType.ToString().ToUpperInvariant();
            if (authorize && _token != null)
            {
                request.Headers.Add(ServerConstants.Authorization, ServerConstants.Bearer + " " + _token.AccessToken);
            }

            return request;
        }

        private static byte[] Send(HttpWebRequest request, byte[] content)
        {
            if (content != null)
            {
                request.ContentLength = content.Length;
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(content, 0, content.Length);
                }
            }

            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
