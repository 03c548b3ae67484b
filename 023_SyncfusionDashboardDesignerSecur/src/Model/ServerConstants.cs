namespace Syncfusion.DashboardDesigner.Security.Model
{
    public static class ServerConstants
    {
        public const string ContentType = "application/json";

        /// <summary>
        /// Header name that pairs with ContentType as its value.
        /// </summary>
        public const string ContentMode = "Content-Type";

        public const string Authorization = "Authorization";

        /// <summary>
        /// Scheme word only; the caller adds the space and token after it.
        /// </summary>
        public const string Bearer = "Bearer";

        /// <summary>
        /// Verb string for request methods, distinct from the RequestTypes enum.
        /// </summary>
        public const string MethodTypePost = "POST";

        /// <summary>
        /// The Server end point used to get the group
        /// </summary>
        public const string GetGroupsApi = "/api/v2.0/groups";

        /// <summary>
        /// The Server end point used to get the users
        /// </summary>
        public const string GetAllUsersApi = "/api/v1.0/users";

        /// <summary>
        /// The Add Dashboard API
        /// </summary>
        public const string AddDashboardApi = "/api/v4.0/dashboards";

        /// <summary>
        /// The Add Datasource API
        /// </summary>
        public const string AddDataSourceApi = "/api/v2.0/dashboards/data-sources";

        /// <summary>
        /// The Add Widget API
        /// </summary>
        public const string AddWidgetApi = "/api/v4.0/dashboards/widgets";

        /// <summary>
        /// The edit Dashboard API
        /// </summary>
        public const string EditDashboardApi = "/api/v4.0/dashboards";

        /// <summary>
        /// The edit Datasource API
        /// </summary>
        public const string EditDataSourceApi = "/api/v2.0/dashboards/data-sources";

        /// <summary>
        /// The edit Widget API
        /// </summary>
        public const string EditWidgetApi = "/api/v4.0/dashboards/widgets";

        /// <summary>
        /// The Dashboard download api
        /// </summary>
        public const string DownloadDashboardApi = "/api/Dashboards/download";

        /// <summary>
        /// The File download api
        /// </summary>
        public const string DownloadFileApi = "/api/v3.0/items/{id}/download";

        /// <summary>
        /// The Datasource download api
        /// </summary>
        public const string DownloadDataSourceApi = "/api/Dashboards/data-sources/download";

        /// <summary>
        /// The Widget download api
        /// </summary>
        public const string DownloadWidgetApi = "/api/dashboards/widgets/download";

        /// <summary>
        /// The end point used to get dashboards
        /// </summary>
        public const string GetDashboardsApi = "/api/v4.0/items?itemType=";

        /// <summary>
        /// The end point used to get files
        /// </summary>
        public const string GetFileApi = "/api/v3.0/items/?itemType=File";

        /// <summary>
        /// The Add file api
        /// </summary>
        public const string AddFileApi = "/api/v3.0/files";

        /// <summary>
        /// The get user's categories with write permission
        /// </summary>
        public const string GetWriteCategories = "/api/categories/with-permissions/get ";

        /// <summary>
        /// The Widget end point
        /// </summary>
        public const string GetWidgetsApi = "/api/dashboards/widgets/get";

        /// <summary>
        /// The Server end point used to get the system settings
        /// </summary>
        public const string GetSystemSettingsApi = "/api/system-settings/get";

        /// <summary>
        /// The Server end point used to get the Logged in user info
        /// </summary>
        public const string GetUserDetailsApi = "/api/v2.0/users/{username}";

        /// <summary>
        /// Server endpoint for checking name duplication
        /// </summary>
        public const string IsItemPresentApi = "/api/items/is-name-exists";

        /// <summary>
        /// Validate whether the service can connect with server or not.
        /// </summary>
        public const string ValidateServiceApi = "/api/accounts/validate-service";

        /// <summary>
        /// The Server end point used to get the users
        /// </summary>
        public const string GetUsersInGroupApi = "/api/v1.0/groups/{id}/users";

        /// <summary>
        /// The server end point used to get the server version
        /// </summary>
        public const string GetServerVersionApi = "/api/server-version/get";

        /// <summary>
        /// The Server end point used to add the favorite items
        /// </summary>
        public const string UpdateFavorite = "/api/favorites/edit";

        /// <summary>
        /// The Server end point used to get the SSO settings
        /// </summary>
        public const string GetSsoSettings = "/api/sso-settings/get";

        /// <summary>
        /// The Server end point that issues the access token for a user name and password
        /// </summary>
        public const string TokenApi = "/api/token";
    }
}
