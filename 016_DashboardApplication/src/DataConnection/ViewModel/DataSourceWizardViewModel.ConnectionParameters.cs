/*
 * Restores a saved connection into the wizard's per-provider view models and runs the wizard's
 * connection tests. SetConnectionParameters switches on the current ConnectionType and sets the
 * DefaultConnectionType index for that provider. It then copies the saved ConnectionParameters
 * fields into the matching child view model; the REST branch also rebuilds visibility flags, the
 * token selection, headers and query parameters. TestConnection dispatches on the same
 * ConnectionType to a per-provider test. It shares the IsFirstCall flag with the four tests
 * defined here, each of which sets the flag back when it finishes or catches an error. Results
 * reach the user only through AlertBox messages.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Data.Odbc;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using DashboardApplication.CustomControls;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using DashboardApplication.ViewModel.DataConnection;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Salesforce;
    using System.Windows.Controls;
    using Microsoft.AnalysisServices;
    using Microsoft.WindowsAzure.Storage.Table;
    using Microsoft.WindowsAzure.Storage;
    using Microsoft.WindowsAzure.Storage.Blob;
    #endregion
    /// <summary>
    /// Represents the Data Source Wizard view model
    /// </summary>
    public partial class DataSourceWizardViewModel : DependencyObject, INotifyPropertyChanged, IDisposable
    {
        #region Methods

        /// <summary>
        /// Initializes the connection values
        /// </summary>
        internal void SetConnectionParameters(ConnectionParameters connectionParameters, OdbcDbmsType odbcDbmsServerType, string connectionString)
        {
            // The provider comes from the ConnectionType property, not from the arguments.
            // odbcDbmsServerType is read only in the ODBC branch, and connectionString only for
            // cloud files and for ANSI SQL ODBC.
            switch (ConnectionType)
            {
                case ConnectionProviderType.File:
                    // For a cloud file the extension is taken from connectionString instead of
                    // FilePath. For example, with IsCloud true and a connectionString ending in
                    // "sales.csv", the result is ".csv" whatever FilePath holds.
                    string fileExtension = connectionParameters.IsCloud ? Path.GetExtension(connectionString) : Path.GetExtension(connectionParameters.FilePath);
                    // Only the JSON check below ignores case; the others need the exact lowercase
                    // extension. An extension that matches no branch leaves DefaultConnectionType
                    // and the file type as they were, while the location fields after the branches
                    // are still copied.
                    if (fileExtension.Equals(".xls") || fileExtension.Equals(".xlsx"))
                    {
                        DefaultConnectionType = 0;
                        this.FileViewModel.DataProvider.FileType = FileTypeInfo.Excel;
                    }
                    else if (fileExtension.Equals(".csv") || fileExtension.Equals(".tsv"))
                    {
                        DefaultConnectionType = 1;
                        this.FileViewModel.DataProvider.FileType = FileTypeInfo.Csv;
                        // The separator character itself goes to the model; the switch below turns
                        // it into the separator list index.
                        this.FileViewModel.Model.Separator = connectionParameters.Separator;
                        // Maps ',' to 0, ';' to 1, space to 2 and tab to 3. Any other character
                        // keeps the previous SeparatorType.
                        switch (connectionParameters.Separator)
                        {
                            case ',':
                                this.FileViewModel.SeparatorType = 0;
                                break;
                            case ';':
                                this.FileViewModel.SeparatorType = 1;
                                break;
                            case ' ':
                                this.FileViewModel.SeparatorType = 2;
                                break;
                            case '\t':
                                this.FileViewModel.SeparatorType = 3;
                                break;
                        }
                        this.FileViewModel.IsCsv = true;
                    }
                    else if (fileExtension.Equals(".json", StringComparison.OrdinalIgnoreCase))
                    {
                        DefaultConnectionType = 2;
                        this.FileViewModel.DataProvider.FileType = FileTypeInfo.Json;
                    }
                    else if (fileExtension.Equals(".txt"))
                    {
                        // A .txt file shares index 3 and the TextFile type with .xer and sets
                        // IsTxt. Its separator is handled the same way as for CSV.
                        DefaultConnectionType = 3;
                        this.FileViewModel.DataProvider.FileType = FileTypeInfo.TextFile;
                        this.FileViewModel.Model.Separator = connectionParameters.Separator;
                        switch (connectionParameters.Separator)
                        {
                            case ',':
                                this.FileViewModel.SeparatorType = 0;
                                break;
                            case ';':
                                this.FileViewModel.SeparatorType = 1;
                                break;
                            case ' ':
                                this.FileViewModel.SeparatorType = 2;
                                break;
                            case '\t':
                                this.FileViewModel.SeparatorType = 3;
                                break;
                        }
                        this.FileViewModel.IsTxt = true;
                    }
                    else if (fileExtension.Equals(".xer"))
                    {
                        // A .xer file reuses the text-file index and type and presets the tab
                        // index 3, but copies no Separator into the model.
                        DefaultConnectionType = 3;
                        this.FileViewModel.DataProvider.FileType = FileTypeInfo.TextFile;
                        this.FileViewModel.SeparatorType = 3;
                        this.FileViewModel.IsTxt = true;
                        this.FileViewModel.IsXer = false;
                    }
                    // These location and cloud fields are copied for every file type, including an
                    // extension that matched no branch above.
                    this.FileViewModel.Model.FilePath = connectionParameters.FilePath;
                    this.FileViewModel.Model.IsLocal = connectionParameters.IsLocal;
                    this.FileViewModel.Model.IsCloud = connectionParameters.IsCloud;
                    this.FileViewModel.Model.CloudType = connectionParameters.CloudType;
                    this.FileViewModel.Model.CloudLink = connectionParameters.CloudLink;
                    this.FileViewModel.SelectedCloudType = connectionParameters.CloudType;
                    // SelectedFile and Model.ServerFileName both receive ServerFileName, so the
                    // picker's selection and the model name the same server file.
                    this.FileViewModel.SelectedFile = connectionParameters.ServerFileName;
                    this.FileViewModel.Model.ServerFileName = connectionParameters.ServerFileName;
                    this.FileViewModel.Model.ItemId = connectionParameters.ItemId;
                    this.FileViewModel.Model.ServerFileExtension = connectionParameters.ServerFileExtension;
                    this.FileViewModel.Model.CloudUserName = connectionParameters.CloudUserName;
                    this.FileViewModel.Model.CloudPassword = connectionParameters.CloudPassword;

                    // This mapping runs for every file type after the extension branches. For a
                    // .xer file, a saved separator of ',', ';' or space replaces the tab index 3
                    // set above; any other character keeps it.
                    switch (connectionParameters.Separator)
                    {
                        case ',':
                            this.FileViewModel.SeparatorType = 0;
                            break;
                        case ';':
                            this.FileViewModel.SeparatorType = 1;
                            break;
                        case ' ':
                            this.FileViewModel.SeparatorType = 2;
                            break;
                        case '\t':
                            this.FileViewModel.SeparatorType = 3;
                            break;
                    }

                    break;
                case ConnectionProviderType.MSSQL:
                    // Server, authentication type, credentials and database are copied exactly as
                    // saved.
                    DefaultConnectionType = 4;
                    this.SqlViewModel.Model.AuthenticationType = connectionParameters.AuthenticationType;
                    this.SqlViewModel.Model.ServerName = connectionParameters.ServerName;
                    this.SqlViewModel.Model.UserName = connectionParameters.UserName;
                    this.SqlViewModel.Model.Password = connectionParameters.Password;
                    this.SqlViewModel.Model.Database = connectionParameters.Database;                    
                    break;

                case ConnectionProviderType.SSAS:
                    DefaultConnectionType = 5;
                    this.SsasViewModel.Model.AuthenticationType = connectionParameters.AuthenticationType;
                    // For SSAS the saved ServerType becomes SourceType and the saved ServerName
                    // becomes CubePath.
                    this.SsasViewModel.Model.SourceType = connectionParameters.ServerType;
                    this.SsasViewModel.Model.CubePath = connectionParameters.ServerName;
                    this.SsasViewModel.Model.UserName = connectionParameters.UserName;
                    this.SsasViewModel.Model.Password = connectionParameters.Password;
                    this.SsasViewModel.Model.Database = connectionParameters.Database;
                    break;
                case ConnectionProviderType.PostgreSQL:
                    DefaultConnectionType = 6;
                    this.PostgreSqlViewModel.Model.ServerName = connectionParameters.ServerName;
                    this.PostgreSqlViewModel.Model.UserName = connectionParameters.UserName;
                    this.PostgreSqlViewModel.Model.Password = connectionParameters.Password;
                    this.PostgreSqlViewModel.Model.Database = connectionParameters.Database;
                    this.PostgreSqlViewModel.Model.PortNumber = connectionParameters.PortNumber;
                    break;
                case ConnectionProviderType.SQLITE:
                    DefaultConnectionType = 7;
                    // SQLite restores the same location and cloud fields as the file branch, but
                    // sets no file type or separator.
                    this.SqLiteViewModel.Model.FilePath = connectionParameters.FilePath;
                    this.SqLiteViewModel.Model.IsCloud = connectionParameters.IsCloud;
                    this.SqLiteViewModel.Model.IsLocal = connectionParameters.IsLocal;
                    this.SqLiteViewModel.Model.CloudType = connectionParameters.CloudType;
                    this.SqLiteViewModel.Model.CloudLink = connectionParameters.CloudLink;
                    this.SqLiteViewModel.SelectedCloudType = connectionParameters.CloudType;
                    this.SqLiteViewModel.SelectedFile = connectionParameters.ServerFileName;
                    this.SqLiteViewModel.Model.ServerFileName = connectionParameters.ServerFileName;
                    this.SqLiteViewModel.Model.ItemId = connectionParameters.ItemId;
                    this.SqLiteViewModel.Model.ServerFileExtension = connectionParameters.ServerFileExtension;
                    this.SqLiteViewModel.Model.CloudUserName = connectionParameters.CloudUserName;
                    this.SqLiteViewModel.Model.CloudPassword = connectionParameters.CloudPassword;
                    break;
                case ConnectionProviderType.ODBC:
                    // Each ODBC DBMS maps to its item of the wizard's list, 8 to 12; any other DBMS
                    // value leaves the previous panel index in place.
                    switch (odbcDbmsServerType)
                    {
                        case OdbcDbmsType.Msql:
                            DefaultConnectionType = 8;
                            break;
                        case OdbcDbmsType.MySql:
                            DefaultConnectionType = 9;
                            break;
                        case OdbcDbmsType.Oracle:
                            DefaultConnectionType = 10;
                            break;
                        case OdbcDbmsType.Hive:
                            DefaultConnectionType = 11;
                            break;
                        case OdbcDbmsType.MsAccess:
                            DefaultConnectionType = 12;
                            break;
                    }
                    // OdbcViewModel copies the connection fields itself, given the DBMS type,
                    // after the list index is chosen above.
                    this.OdbcViewModel.SetConnectionParameters(connectionParameters, odbcDbmsServerType);
                    break;
                case ConnectionProviderType.ODBC_ANSI_SQL:
                    DefaultConnectionType = 13;
                    // The ANSI SQL driver name and the connection string argument are restored as
                    // given, not rebuilt from separate fields.
                    this.OdbcAnsiSqlViewModel.SelectedDriver = connectionParameters.OdbcDriverName;
                    this.OdbcAnsiSqlViewModel.GeneratedConnectionString = connectionString;
                    break;
                case ConnectionProviderType.AzureTableConnector:
                    DefaultConnectionType = 14;
                    // Only the account name and key are restored for table storage.
                    this.AzureTableStorageViewModel.Model.AccountName = connectionParameters.AccountName;
                    this.AzureTableStorageViewModel.Model.AccountKey = connectionParameters.AccountKey;
                    break;
                case ConnectionProviderType.SalesForce:
                    DefaultConnectionType = 15;
                    this.SalesForceViewModel.Model.Url = connectionParameters.Url;
                    this.SalesForceViewModel.Model.UserName = connectionParameters.UserName;
                    this.SalesForceViewModel.Model.Password = connectionParameters.Password;
                    break;
                case ConnectionProviderType.Hive:
                    // The port is compared as the exact text "10000". "10000" selects index 18,
                    // while anything else, such as "10001" or "443", selects 16.
                    DefaultConnectionType = connectionParameters.PortNumber.Equals("10000") ? 18 : 16;
                    this.HiveViewModel.Model.ServerName = connectionParameters.ServerName;
                    this.HiveViewModel.Model.PortNumber = connectionParameters.PortNumber;
                    this.HiveViewModel.Model.ServerType = connectionParameters.ServerType;
                    this.HiveViewModel.Model.IsSecureLogin = connectionParameters.IsSecuredLogin;
                    this.HiveViewModel.Model.UserName = connectionParameters.UserName;
                    this.HiveViewModel.Model.Password = connectionParameters.Password;
                    this.HiveViewModel.Model.Database = connectionParameters.Database;
                    break;
                case ConnectionProviderType.REST:
                    DefaultConnectionType = 17;
                    // REST copies authentication, resource type, endpoint, client and credential
                    // fields first, because the mode and grant handling below read them back from
                    // the view model.
                    this.WebDataConnectorViewModel.AuthenticationType = connectionParameters.AuthenticationType;
                    this.WebDataConnectorViewModel.WebResourceType = connectionParameters.WebResourcesTypes;
                    this.WebDataConnectorViewModel.Rest = connectionParameters.Url;
                    this.WebDataConnectorViewModel.ClientID = connectionParameters.ClientID;
                    this.WebDataConnectorViewModel.ClientSecret = connectionParameters.ClientSecret;
                    this.WebDataConnectorViewModel.OAuthRedirectURL = connectionParameters.OAuthRedirectURL;
                    this.WebDataConnectorViewModel.UserName = connectionParameters.UserName;
                    this.WebDataConnectorViewModel.Password = connectionParameters.Password;
                    this.WebDataConnectorViewModel.TokenName = connectionParameters.TokenName;
                    this.WebDataConnectorViewModel.IsConnect = true;
                    this.WebDataConnectorViewModel.IsAccessToken = connectionParameters.IsAccessToken;
                    this.WebDataConnectorViewModel.GrantType = connectionParameters.GrantType;
                    this.WebDataConnectorViewModel.AuthorizationUrl = connectionParameters.AuthorizationUrl;
                    this.WebDataConnectorViewModel.AccessTokenUrl = connectionParameters.AccessTokenUrl;
                    this.WebDataConnectorViewModel.OAuthUserName = connectionParameters.OAuthUserName;
                    this.WebDataConnectorViewModel.OAuthPassword = connectionParameters.OAuthPassword;
                    // Called after AuthenticationType has been assigned, so it works from the
                    // restored value. The obtained-token text is then cleared.
                    this.WebDataConnectorViewModel.AuthenticationTypeValueSelection(this.WebDataConnectorViewModel.AuthenticationType);
                    this.WebDataConnectorViewModel.AccessTokenObtainedText = string.Empty;
                    // The custom OAuth settings are shown only when the saved web resource type is
                    // Custom.
                    this.WebDataConnectorViewModel.IsCustomOAuth = connectionParameters.WebResourcesTypes == WebResourceTypes.Custom ? Visibility.Visible : Visibility.Collapsed;
                    // Maps the restored grant flow to its display text. Any other flow leaves
                    // GrantTypes unchanged.
                    switch (this.WebDataConnectorViewModel.GrantType)
                    {
                        case AuthorizationFlow.AuthorizationCode:
                            this.WebDataConnectorViewModel.GrantTypes = "Authorization Code";
                            break;
                        case AuthorizationFlow.Implicit:
                            this.WebDataConnectorViewModel.GrantTypes = "Implicit";
                            break;
                        case AuthorizationFlow.Password:
                            this.WebDataConnectorViewModel.GrantTypes = "Password";
                            break;
                        case AuthorizationFlow.ClientCredential:
                            this.WebDataConnectorViewModel.GrantTypes = "Client Credential";
                            break;
                        default:
                            break;
                    }

                    // Three modes are checked in this order: registered app, access token, new
                    // app. IsRegisteredApp wins even when IsAccessToken is also set.
                    if (connectionParameters.IsRegisteredApp)
                    {
                        this.WebDataConnectorViewModel.IsExistingAppVisibility = Visibility.Visible;
                        this.WebDataConnectorViewModel.IsNewAppVisibility = Visibility.Collapsed;
                        this.WebDataConnectorViewModel.IsAccessTokenVisibility = Visibility.Collapsed;
                        this.WebDataConnectorViewModel.IsExistingApp = true;
                        this.WebDataConnectorViewModel.IsConnect = true;
                        this.WebDataConnectorViewModel.IsNewApp = false;
                        // Starts from an empty token so that no earlier selection survives. If
                        // UserTokenCollectionList is null, the selection stays this empty token
                        // and the filtered list and flags below are not touched.
                        this.WebDataConnectorViewModel.SelectedUserToken = new UserTokenCollection();

                        if (this.WebDataConnectorViewModel.UserTokenCollectionList != null)
                        {
                            List<UserTokenCollection> selectedCollectionList = new List<UserTokenCollection>();
                            // Keeps only tokens whose web resource type matches the saved one.
                            // Among them, the last whose TokenName equals the restored TokenName
                            // becomes selected; with two such tokens, the later one wins.
                            foreach (var item in this.WebDataConnectorViewModel.UserTokenCollectionList)
                            {
                                if (item.WebResourcesTypes == connectionParameters.WebResourcesTypes)
                                {
                                    selectedCollectionList.Add(item);
                                    if (item.TokenName == this.WebDataConnectorViewModel.TokenName)
                                    {
                                        this.WebDataConnectorViewModel.SelectedUserToken = item;
                                    }
                                }
                            }

                            this.WebDataConnectorViewModel.SelectedUserTokenCollectionList = selectedCollectionList;
                            this.WebDataConnectorViewModel.IsEnableListedItem = true;
                            // Inside the registered-app path, IsAccessToken is cleared here even
                            // though it was copied from the saved parameters above.
                            this.WebDataConnectorViewModel.IsAccessToken = false;
                            this.WebDataConnectorViewModel.UserInfoVisibility = Visibility.Visible;
                        }
                    }
                    else if (connectionParameters.IsAccessToken)
                    {
                        this.WebDataConnectorViewModel.IsNewAppVisibility = Visibility.Collapsed;
                        this.WebDataConnectorViewModel.IsExistingAppVisibility = Visibility.Collapsed;
                        this.WebDataConnectorViewModel.IsAccessTokenVisibility = Visibility.Visible;

                        this.WebDataConnectorViewModel.IsExistingApp = false;
                        this.WebDataConnectorViewModel.IsNewApp = false;
                        this.WebDataConnectorViewModel.IsAccessToken = true;
                        // The stored access and refresh tokens are restored only in the
                        // access-token mode.
                        this.WebDataConnectorViewModel.HaveAccessToken = connectionParameters.AccessToken;
                        this.WebDataConnectorViewModel.HaveRefreshToken = connectionParameters.RefreshToken;
                    }
                    else
                    {
                        this.WebDataConnectorViewModel.IsNewAppVisibility = Visibility.Visible;
                        this.WebDataConnectorViewModel.IsAccessTokenVisibility = Visibility.Collapsed;
                        this.WebDataConnectorViewModel.IsExistingAppVisibility = Visibility.Collapsed;

                        this.WebDataConnectorViewModel.IsExistingApp = false;
                        // With neither a registered app nor an access token, the wizard shows the
                        // new-app panel.
                        this.WebDataConnectorViewModel.IsNewApp = true;
                        this.WebDataConnectorViewModel.IsAccessToken = false;
                    }

                    this.WebDataConnectorViewModel.RequestType = connectionParameters.RequestType;
                    this.WebDataConnectorViewModel.AcceptType = connectionParameters.AcceptType;
                    this.WebDataConnectorViewModel.IsParameterQuery = connectionParameters.IsParameterQuery;
                    this.WebDataConnectorViewModel.RawValue = connectionParameters.RawValue;
                    // Both lists are cleared before adding, so restoring twice does not pile up
                    // entries. Each saved header and query parameter is added as the result of its
                    // Clone() call rather than as the saved object.
                    this.WebDataConnectorViewModel.Headers.Clear();
                    this.WebDataConnectorViewModel.ParameterQueryList.Clear();

                    if (connectionParameters.Headers != null && connectionParameters.Headers.Count > 0)
                    {
                        foreach (var item in connectionParameters.Headers)
                        {
                            this.WebDataConnectorViewModel.Headers.Add(item.Clone());
                        }
                    }

                    if (connectionParameters.ParametersQueryList != null && connectionParameters.ParametersQueryList.Count > 0)
                    {
                        foreach (var parameter in connectionParameters.ParametersQueryList)
                        {
                            this.WebDataConnectorViewModel.ParameterQueryList.Add(parameter.Clone());
                        }
                    }

                    // The parameter-query panel is shown or hidden to match the saved
                    // IsParameterQuery flag.
                    if (connectionParameters.IsParameterQuery)
                    {
                        this.WebDataConnectorViewModel.ParameterQueryVisibility = Visibility.Visible;
                    }
                    else
                    {
                        this.WebDataConnectorViewModel.ParameterQueryVisibility = Visibility.Collapsed;
                    }

                    this.WebDataConnectorViewModel.BasicAndOAuthNextVisibility = Visibility.Visible;
                    this.WebDataConnectorViewModel.IsConnect = true;

                    // For any authentication other than Anonymous, and only when the view model
                    // holds a wizard back-reference, the wizard's ConnectionMode is set to the
                    // Next button text.
                    if (this.WebDataConnectorViewModel.AuthenticationType != (int)Syncfusion.Dashboard.Base.Data.RestApi.AuthenticationType.Anonymous && this.WebDataConnectorViewModel.DataSourceWizardViewModel != null)
                    {
                        this.WebDataConnectorViewModel.DataSourceWizardViewModel.ConnectionMode = ResourceWrapper.DataSourceWizardWindowNextButtonContent;
                    }

                    break;
            }
        }
        

        /// <summary>
        /// Used to test different types of connection
        /// </summary>
        /// <param name="parameter">parameter</param>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times"), SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void TestConnection(object parameter)
        {
            // IsFirstCall acts as a busy flag. The async tests return to this method at their
            // first await while still running, so the flag stays false until they finish, and a
            // call made meanwhile does nothing.
            if (IsFirstCall)
            {
                IsFirstCall = false;
                switch (ConnectionType)
                {
                    // For SQLite and MySQL no test runs, so IsFirstCall is set back to true at once.
                    case ConnectionProviderType.SQLITE:
                    case ConnectionProviderType.MySql:
                        IsFirstCall = true;
                        break;
                    case ConnectionProviderType.MSSQL:
                        TestSqlConnection();
                        break;
                    case ConnectionProviderType.PostgreSQL:
                        TestPostgreSqlConnection();
                        break;
                    case ConnectionProviderType.Hive:
                        TestHiveConnection();
                        break;
                    case ConnectionProviderType.File:
                        TestFilesConnection();
                        break;
                    case ConnectionProviderType.ODBC:
                        TestOdbcConnection();
                        break;
                    case ConnectionProviderType.ODBC_ANSI_SQL:
                        TestOdbcAnsiSqlConnection();
                        break;
                    case ConnectionProviderType.SalesForce:
                        TestSalesForceConnection();
                        break;
                    case ConnectionProviderType.AzureTableConnector:
                        TestAzureTableStorageConnection();
                        break;
                    case ConnectionProviderType.SSAS:
                        TestSsasConnection();
                        break;
                    case ConnectionProviderType.REST:
                        // The REST test is the credential validation with isTestConnection set to
                        // true. Its result is not examined, and the flag is reset right after.
                        MessageBoxResult result;
                        this.ValidateCredentials(out result, isTestConnection: true);
                        IsFirstCall = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Validates The availability of server and database.
        /// </summary>
        private async void TestSsasConnection()
        {
            try
            {
                MessageBoxResult result;
                // ValidateCredentials runs inside the try, so an exception it throws also resets
                // the flag. A result of OK ends the test without connecting.
                this.ValidateCredentials(out result, isTestConnection: true);
                if (result == MessageBoxResult.OK)
                {
                    IsFirstCall = true;
                    return;
                }

                // A new Analysis Services Server object is created for each test.
                Microsoft.AnalysisServices.Server olapServer = new Microsoft.AnalysisServices.Server();
                // Connect runs on a thread-pool task, so the UI thread is free while it waits.
                // Await rethrows a connect failure into the catch below.
                await Task.Run(() => { olapServer.Connect(ConnectionString); });
                IsFirstCall = true;
                // If Connect returns without error but Connected is false, the flag is reset and
                // no message is shown.
                if (olapServer.Connected)
                {
                    AlertBox.Show(ResourceWrapper.TestConnectionSucceed, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                }
            }
            catch (Exception ex)
            {
                IsFirstCall = true;
                // Any failure, from validation or from connecting, shows the general connection
                // error with the exception attached.
                AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
            }
        }

        private void TestAzureTableStorageConnection()
        {
            try
            {
                // Only parses the string with the storage library and sends no request to the
                // service, so success here means the string is well formed.
                CloudStorageAccount.Parse(ConnectionString);
                IsFirstCall = true;
            }
            catch (Exception ex)
            {
                IsFirstCall = true;
                // The reason is reported through the shared helper, and the return skips the
                // success alert below.
                ShowAzureConnectionStringError(this.ConnectionString, ex);
                return;
            }
            AlertBox.Show(ResourceWrapper.TestConnectionSucceed, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
        }

        /// <summary>
        /// Tells why an Azure Table Storage connection string did not parse, for the test, the
        /// connect and the wizard's connection check alike.
        /// </summary>
        internal static void ShowAzureConnectionStringError(string connectionString, Exception ex)
        {
            // The string is assumed to follow the standard layout, with the account name in the
            // second ';' segment and the key in the third. For example,
            // "DefaultEndpointsProtocol=https;AccountName=;AccountKey=k" splits so that segment 1 is
            // "AccountName=", and its value after '=' is "", which triggers the empty-name alert. A
            // string with fewer segments, or a segment without '=', gets the parser's own message.
            string[] connectionStringProperties = connectionString.Split(';');
            if (connectionStringProperties.Length > 1 && connectionStringProperties[1].IndexOf('=') >= 0 && string.IsNullOrEmpty(connectionStringProperties[1].Split('=')[1]))
            {
                AlertBox.Show(ResourceWrapper.AccountNameShouldNotEmpty, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
            }
            else if (connectionStringProperties.Length > 2 && connectionStringProperties[2].IndexOf('=') >= 0 && string.IsNullOrEmpty(connectionStringProperties[2].Split('=')[1]))
            {
                AlertBox.Show(ResourceWrapper.AccountKeyShouldNotEmpty, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
            }
            else
            {
                AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
            }
        }

        private async void TestSalesForceConnection()
        {
            MessageBoxResult result;
            // ValidateCredentials runs before the try block. An OK result ends the test without
            // logging on.
            this.ValidateCredentials(out result, isTestConnection: true);
            if (result == MessageBoxResult.OK)
            {
                IsFirstCall = true;
                return;
            }
            try
            {
                // IsCursorLoaded is false while the log-on runs, and it is set back to true both
                // on success and on a caught error.
                IsCursorLoaded = false;

                // The connection string is split on ',' and the pieces are passed to the SOAP
                // log-on helper on a thread-pool task. The success alert follows only if no
                // exception comes back through the await.
                SforceService service = await Task.Run(() => { return SalesForceCommonFunctions.GetSoapSalesForceLogOn(ConnectionString.Split(',')); });
                AlertBox.Show(ResourceWrapper.TestConnectionSucceed, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                IsCursorLoaded = true;
                IsFirstCall = true;
            }
            catch (Exception ex)
            {
                IsCursorLoaded = true;
                IsFirstCall = true;
                // Every caught error is logged first. A message containing "INVALID_LOGIN" gets
                // the user name and password alert; any other message gets the general connection
                // error with the exception.
                ExceptionLog.WriteExceptionLog(ex);
                if (ex.Message.Contains("INVALID_LOGIN"))
                {
                    AlertBox.Show(ResourceWrapper.LogOnErrorInvalidUserNamePassword, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                }
                else
                {
                    AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
                }
            }
        }

        private async void TestOdbcAnsiSqlConnection()
        {
            // If IsInvalidConnectionString(true) returns true, the test ends before any connection
            // is made, and only the busy flag is reset.
            if (this.OdbcAnsiSqlViewModel.IsInvalidConnectionString(true))
            {
                IsFirstCall = true;
                return;
            }
            try
            {
                // The test opens TestConnectionString, not the GeneratedConnectionString that
                // SetConnectionParameters restores.
                var dbConnection = new OdbcConnection(this.OdbcAnsiSqlViewModel.TestConnectionString);
                IsCursorLoaded = false;
                // OpenAsync is awaited, so the UI stays responsive. The success alert appears only
                // after the open completes, and Close follows the alert.
                await dbConnection.OpenAsync();
                AlertBox.Show(ResourceWrapper.TestConnectionSucceed, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                dbConnection.Close();
                IsCursorLoaded = true;
                IsFirstCall = true;
            }
            catch (OdbcException ex)
            {
                // OdbcException is caught ahead of the general handler, so driver errors get the
                // general connection alert with the exception attached.
                IsCursorLoaded = true;
                IsFirstCall = true;
                ExceptionLog.WriteExceptionLog(ex);
                AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                IsCursorLoaded = true;
                IsFirstCall = true;
                ExceptionLog.WriteExceptionLog(ex);
                // Other exceptions with this HResult value get the server-name alert under the
                // dashboard data-connection header; any other exception gets the general alert.
                if (ex.HResult == -2146232060)
                {
                    AlertBox.Show(ResourceWrapper.SqlServerNameError, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                }
                else
                {
                    AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
                }
            }
        }
        #endregion
    }
}
