/*
 * Switches the data connection behind dashboards. A selected connection-type index becomes a
 * provider type plus a reset per-provider view model. The active provider's inputs are exposed as
 * a connection string and a ConnectionParameters object, and they can be checked, test-connected
 * or used to rebuild a data source's schema tree against the new connection. ConnectionTypeChanged
 * runs on a BackgroundWorker, sends some resets to the UI dispatcher and then asks the main window
 * view model to reload dashboard information. GetNewTableSchemaInformation clones the supplied
 * schema tree, queries each old table or view name on the new source and renames nodes whose names
 * clash, while PopulateFiles and the two JSON methods parse file sources and share the
 * jsonDataInfo and resultJsonTableInfo fields. Each test-connection method sets IsFirstCall to
 * true on every path through its try/catch and reports the outcome in IsConnectionSuccess.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.IO;
using System.Data.SqlClient;
using System.ComponentModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Json;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Json.Base;
using Syncfusion.Dashboard.Json.Base.Connection;
using DashboardConnectionSwitcher.Model;
using DashboardConnectionSwitcher.Alertbox;
using Syncfusion.ThriftHive.Base;
using Syncfusion.Dashboard.Base.Helpers;
using DashboardConnectionSwitcher.CustomControls;
using DashboardConnectionSwitcher.Helper;
using DashboardConnectionSwitcher.DataProvider;
using Microsoft.WindowsAzure.Storage;
using Microsoft.AnalysisServices;
using System.Data.Odbc;
using Syncfusion.Dashboard.Base.Salesforce;
using System.Threading.Tasks;
using Syncfusion.Dashboard.Base.Data.Helpers;
using System.Globalization;
using Syncfusion.Dashboard.Base.Data.RestApi;
using System.Runtime.CompilerServices;
using System.Data.Common;
using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
using Syncfusion.Dashboard.Base.Serialization.HelperClasses;
using System.Data.SqlTypes;
using Npgsql;
using CefSharp;
using DashboardConnectionSwitcher.ViewModel.ODBCUserControls;

namespace DashboardConnectionSwitcher.ViewModel
{
    /// <summary>
    /// Implements the business logic for switching the connections of dashboards
    /// </summary>
    public class ConnectionSwitcherViewModel : ViewModelBase
    {
        #region Fields 

        /// <summary>
        /// Property for the model of Main window
        /// </summary>        
        private ConnectionSwitcherModel model;

        /// <summary>
        /// Property for Header for conection type
        /// </summary>        
        private string connectionTypeHeader;

        /// <summary>
        /// Property for Warning message for no dashboarads
        /// </summary>        
        private string warningMessageForNoDashboards;

        /// <summary>
        /// Property for processing indicator visibility,
        /// it defines whether the indicator should be visible or not
        /// </summary>        
        private bool processingIndicatorVisibility;

        /// <summary>
        /// Collection property for table schema informations
        /// </summary>        
        private List<SchemaInfo> tableSchemaInfos;

        /// <summary>
        /// Json data info property
        /// </summary>        
        private JsonDataInfo jsonDataInfo;

        /// <summary>
        /// Json table info property
        /// </summary>        
        private Syncfusion.Dashboard.Json.Base.Schema.JsonTableInfo resultJsonTableInfo;

        /// <summary>
        /// Header field 
        /// </summary>
        private string header = string.Empty;

        /// <summary>
        /// isFirstCall field
        /// </summary>
        bool isFirstCall = true;

        /// <summary>
        /// Collection of selected tables
        /// </summary>
        private List<SchemaInfo> selectedTables = new List<SchemaInfo>();
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ConnectionSwitcherViewModel class
        /// </summary>
        public ConnectionSwitcherViewModel()
        {
            // The data provider is created first because the model constructor on the next line
            // receives this same instance, so it must already exist.
            this.SwitcherDataProvider = new ConnectionSwitcherDataProvider();
            // Assigning through the Model property rather than the field raises the change
            // notification, so bindings that read nested view models through Model see the initial
            // model.
            this.Model = new ConnectionSwitcherModel(this.SwitcherDataProvider);

            // The command forwards its parameter untouched to ConnectionTypeChanged, which treats
            // that parameter as the MainWindow; a binding that passes anything else leaves the
            // worker without a window to update.
            this.ConnectionTypeSelectionCommand = new RelayCommand(this.ConnectionTypeChanged);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Model of MainWindow
        /// </summary>
        public ConnectionSwitcherModel Model
        {
            get
            {
                return this.model;
            }

            set
            {
                this.model = value;
                // The notification uses the literal property name, so renaming the property
                // without changing this string stops bound controls from refreshing when the model
                // is replaced.
                this.OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Prpoerty to does not show 'Please Wait' in database connection tab option.        
        /// </summary>
        public bool IsFirstCall
        {
            // Each test-connection method in this class sets this back to true when it finishes,
            // whether the test succeeded or failed; nothing here sets it to false.
            get { return isFirstCall; }
            set { isFirstCall = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether isConnectionSuccess
        /// </summary>               
        public bool IsConnectionSuccess { get; set; }

        /// <summary>
        /// Gets or sets an instance of SwitcherDataProvider
        /// </summary>        
        public ConnectionSwitcherDataProvider SwitcherDataProvider { get; set; }

        /// <summary>
        /// Gets or sets ConnectionTypeSelectionCommand.
        /// </summary>
        public RelayCommand ConnectionTypeSelectionCommand { get; set; }

        /// <summary>
        /// Gets connection string
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Chooses the connection string from the nested view model that matches the
                // current provider type. Each case dereferences its nested view model directly, so
                // that view model must exist for the selected type; ConnectionTypeChanged creates
                // or reuses it whenever the type changes.
                switch (this.Model.ConnectionType)
                {
                    case ConnectionProviderType.MicrosoftSqlServer:
                        // SQL Server, Azure, SSAS and PostgreSQL expose provider-specific string
                        // properties, while ODBC, ODBC ANSI SQL, SalesForce and SQLite expose a
                        // plain ConnectionString.
                        return this.Model.SqlViewModel.SqlConnectionString;                        
                    case ConnectionProviderType.ExcelWorkbook:
                        // All file-based sources share the ExcelWorkbook provider type, so CSV,
                        // JSON and text files also read their string from the file view model
                        // here.
                        return this.Model.FileViewModel.FileConnectionString;                        
                    case ConnectionProviderType.Hive:
                        return this.Model.HiveViewModel.HiveConnectionString;                        
                    case ConnectionProviderType.Odbc:
                        return this.Model.OdbcViewModel.ConnectionString;                        
                    case ConnectionProviderType.OdbcAnsiSql:
                        return this.Model.OdbcAnsiSqlViewModel.ConnectionString;                       
                    case ConnectionProviderType.AzureTableStorage:
                        return this.Model.AzureTableStorageViewModel.AzureTableStorageConnectionString;                       
                    case ConnectionProviderType.SalesForce:
                        return this.Model.SalesForceViewModel.ConnectionString;                       
                    case ConnectionProviderType.SQLite:
                        return this.Model.SqLiteViewModel.ConnectionString;                        
                    case ConnectionProviderType.WebData:
                        // For web data the string returned is the REST URL itself, the same value
                        // that ConnectionParameters places in Url and ValidateCredentials checks
                        // for emptiness.
                        return this.Model.WebDataConnectorViewModel.Rest;                        
                    case ConnectionProviderType.Ssas:
                        return this.Model.SsasViewModel.SsasConnectionString;                                                
                    case ConnectionProviderType.PostgreSQL:
                        return this.Model.PostgreSqlViewModel.PostgreSqlConnectionString;                        
                    // A provider type with no case yields an empty string rather than throwing, so
                    // callers that split or parse this value see an empty input for such types.
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets connection parameters.
        /// </summary>
        public ConnectionParameters ConnectionParameters
        {
            get
            {
                // Builds the parameter object from the active provider's model fields at the time
                // of the read; most cases construct a new object each time, so changes made to the
                // form after the read are not reflected in a previously returned instance.
                ConnectionProviderType connectionProviderType = this.Model.ConnectionType;
                switch (connectionProviderType)
                {
                    case ConnectionProviderType.MicrosoftSqlServer:
                        // SQL Server mapping is delegated to a static helper that reads the SQL
                        // model; every other case copies its fields inline below.
                        return SqlUserControlViewModel.GetConnectionParameters(this.Model.SqlViewModel.Model);                       
                    case ConnectionProviderType.ExcelWorkbook:
                        // The file case copies both local-path and cloud fields together; which
                        // set is meaningful to the consumer depends on IsCloud and IsLocal, which
                        // are copied alongside them.
                        return new ConnectionParameters
                        {
                            FilePath = this.Model.FileViewModel.Model.FilePath,
                            CloudLink = this.Model.FileViewModel.Model.CloudLink,
                            CloudType = this.Model.FileViewModel.Model.CloudType,
                            IsCloud = this.Model.FileViewModel.Model.IsCloud,
                            ServerFileName = this.Model.FileViewModel.Model.ServerFileName,
                            ServerFileExtension = this.Model.FileViewModel.Model.ServerFileExtension,
                            ServerName = this.Model.FileViewModel.Model.ServerName,
                            UserName = this.Model.FileViewModel.Model.UserName,
                            Password = this.Model.FileViewModel.Model.Password,
                            ItemId = this.Model.FileViewModel.Model.ItemId,
                            CloudUserName = this.Model.FileViewModel.Model.CloudUserName,
                            CloudPassword = this.Model.FileViewModel.Model.CloudPassword,
                            IsLocal = this.Model.FileViewModel.Model.IsLocal
                        };                        
                    case ConnectionProviderType.Hive:
                        // Direct Hive copies server, database, port, server type and the
                        // secure-login flag together with the credentials.
                        return new ConnectionParameters
                        {
                            ServerName = this.Model.HiveViewModel.Model.ServerName,
                            Database = this.Model.HiveViewModel.Model.Database,
                            PortNumber = this.Model.HiveViewModel.Model.PortNumber,
                            ServerType = this.Model.HiveViewModel.Model.ServerType,
                            IsSecuredLogin = this.Model.HiveViewModel.Model.IsSecureLogin,
                            UserName = this.Model.HiveViewModel.Model.UserName,
                            Password = this.Model.HiveViewModel.Model.Password
                        };                       
                    case ConnectionProviderType.Odbc:
                        // The ODBC branch chooses fields by the DBMS type stored on this screen's
                        // Model, which ConnectionTypeChanged sets together with the new ODBC view
                        // model; the DSN name, DSN type, DNS flag and driver name are read from
                        // the shared ODBC model in every sub-case.
                        ODBCUserControlModel odbcUserControlViewModel =  this.Model.OdbcViewModel.ODBCModel;
                        switch (this.Model.OdbcDbmsType)
                        {
                            case OdbcDbmsType.MicrosoftSqlServer:
                                // IsTrustedConnection equal to true maps to AuthenticationType 0
                                // and any other value to 1; for example a trusted connection gives
                                // 0 and a user-and-password connection gives 1.
                                return new ConnectionParameters
                                {
                                    ServerName = odbcUserControlViewModel.MsSqlViewModel.ServerName,
                                    AuthenticationType = odbcUserControlViewModel.MsSqlViewModel.IsTrustedConnection == true ? 0 : 1,
                                    UserName = odbcUserControlViewModel.MsSqlViewModel.UserName,
                                    Password = odbcUserControlViewModel.MsSqlViewModel.Password,
                                    Database = odbcUserControlViewModel.MsSqlViewModel.Database,
                                    IsDnsConnection = odbcUserControlViewModel.IsDnsConnection,
                                    DsnName = odbcUserControlViewModel.DataSourceName,
                                    DsnType = odbcUserControlViewModel.DataSourceNameType,
                                    OdbcDriverName = odbcUserControlViewModel.DriverName,
                                };
                                                            
                            case OdbcDbmsType.MySql:
                                // MySQL over ODBC adds the port number to the usual server,
                                // credential and database fields.
                                return new ConnectionParameters
                                {
                                    ServerName = odbcUserControlViewModel.MySqlViewModel.ServerName,
                                    PortNumber = odbcUserControlViewModel.MySqlViewModel.PortNumber,
                                    UserName = odbcUserControlViewModel.MySqlViewModel.UserName,
                                    Password = odbcUserControlViewModel.MySqlViewModel.Password,
                                    Database = odbcUserControlViewModel.MySqlViewModel.Database,
                                    IsDnsConnection = odbcUserControlViewModel.IsDnsConnection,
                                    DsnName = odbcUserControlViewModel.DataSourceName,
                                    DsnType = odbcUserControlViewModel.DataSourceNameType,
                                    OdbcDriverName = odbcUserControlViewModel.DriverName,
                                };                                
                            case OdbcDbmsType.Oracle:
                                // Oracle over ODBC carries both a port number and a service name
                                // in addition to server, credentials and database.
                                return new ConnectionParameters
                                {
                                    ServerName = odbcUserControlViewModel.OracleViewModel.ServerName,
                                    UserName = odbcUserControlViewModel.OracleViewModel.UserName,
                                    Password = odbcUserControlViewModel.OracleViewModel.Password,
                                    Database = odbcUserControlViewModel.OracleViewModel.Database,
                                    IsDnsConnection = odbcUserControlViewModel.IsDnsConnection,
                                    DsnName = odbcUserControlViewModel.DataSourceName,
                                    DsnType = odbcUserControlViewModel.DataSourceNameType,
                                    OdbcDriverName = odbcUserControlViewModel.DriverName,
                                    PortNumber = odbcUserControlViewModel.OracleViewModel.PortNumber,
                                    ServiceName = odbcUserControlViewModel.OracleViewModel.ServiceName
                                };                               
                            case OdbcDbmsType.MsAccess:
                                // MS Access is file-based, so it carries path and cloud fields
                                // instead of server credentials; its IsLocal value is read from
                                // the file view model, not from the Access model.
                                return new ConnectionParameters
                                {
                                    FilePath = odbcUserControlViewModel.MsAccessViewModel.FilePath,
                                    IsDnsConnection = odbcUserControlViewModel.IsDnsConnection,
                                    DsnName = odbcUserControlViewModel.DataSourceName,
                                    DsnType = odbcUserControlViewModel.DataSourceNameType,                                    
                                    OdbcDriverName = odbcUserControlViewModel.DriverName,
                                    CloudLink = odbcUserControlViewModel.MsAccessViewModel.CloudLink,
                                    CloudType = odbcUserControlViewModel.MsAccessViewModel.CloudType,
                                    IsCloud = odbcUserControlViewModel.MsAccessViewModel.IsCloud,
                                    CloudUserName = odbcUserControlViewModel.MsAccessViewModel.CloudUserName,
                                    CloudPassword = odbcUserControlViewModel.MsAccessViewModel.CloudPassword,
                                    ItemId = odbcUserControlViewModel.MsAccessViewModel.ItemId,
                                    ServerFileName = odbcUserControlViewModel.MsAccessViewModel.ServerFileName,
                                    ServerFileExtension = odbcUserControlViewModel.MsAccessViewModel.ServerFileExtension,
                                    IsLocal = this.Model.FileViewModel.Model.IsLocal
                                };                               
                            case OdbcDbmsType.Hive:
                                // Hive over ODBC copies the secure-login flag, server type and
                                // port from the ODBC Hive sub-model, plus the shared DSN fields.
                                return new ConnectionParameters
                                {
                                    ServerName = odbcUserControlViewModel.OdbcHiveViewModel.ServerName,
                                    IsSecuredLogin = odbcUserControlViewModel.OdbcHiveViewModel.IsSecureLogin,
                                    ServerType = odbcUserControlViewModel.OdbcHiveViewModel.ServerType,
                                    PortNumber = odbcUserControlViewModel.OdbcHiveViewModel.PortNumber,
                                    UserName = odbcUserControlViewModel.OdbcHiveViewModel.UserName,
                                    Password = odbcUserControlViewModel.OdbcHiveViewModel.Password,
                                    Database = odbcUserControlViewModel.OdbcHiveViewModel.Database,
                                    DsnName = odbcUserControlViewModel.DataSourceName,
                                    DsnType = odbcUserControlViewModel.DataSourceNameType,
                                    IsDnsConnection = odbcUserControlViewModel.IsDnsConnection,
                                    OdbcDriverName = odbcUserControlViewModel.DriverName,
                                };                                
                        }
                        // An ODBC DBMS type with no case above leaves the inner switch, then this
                        // break, and the property ends with the empty object at the bottom.
                        break;
                    case ConnectionProviderType.OdbcAnsiSql:
                         // ODBC ANSI SQL reuses the main window's builder; the driver name is
                         // assigned afterwards so the driver currently selected on this screen is
                         // the value that remains on the returned object.
                         ConnectionParameters connectionParameters = MainWindowViewModel.GetConnectionParameters(this.Model.OdbcAnsiSqlViewModel);
                         connectionParameters.OdbcDriverName = this.Model.OdbcAnsiSqlViewModel.SelectedDriver;
                        return connectionParameters;                        
                    case ConnectionProviderType.AzureTableStorage:
                        // Azure table storage needs only the account name and key; no other
                        // parameter field is set for it.
                        return new ConnectionParameters
                        {
                            AccountName = this.Model.AzureTableStorageViewModel.Model.AccountName,
                            AccountKey = this.Model.AzureTableStorageViewModel.Model.AccountKey,
                        };                        
                    case ConnectionProviderType.SalesForce:
                        // SalesForce passes user name, password and the login URL, which
                        // ConnectionTypeChanged defaults after resetting that view model.
                        return new ConnectionParameters
                        {
                            UserName = this.Model.SalesForceViewModel.Model.UserName,
                            Password = this.Model.SalesForceViewModel.Model.Password,
                            Url = this.Model.SalesForceViewModel.Model.Url
                        };                        
                    case ConnectionProviderType.SQLite:
                        // SQLite copies its own path and cloud fields, but like MS Access it takes
                        // IsLocal from the file view model rather than from the SQLite model.
                        return new ConnectionParameters
                        {
                            FilePath = this.Model.SqLiteViewModel.Model.FilePath,
                            CloudLink = this.Model.SqLiteViewModel.Model.CloudLink,
                            CloudType = this.Model.SqLiteViewModel.Model.CloudType,
                            ServerFileName = this.Model.SqLiteViewModel.Model.ServerFileName,
                            ServerFileExtension = this.Model.SqLiteViewModel.Model.ServerFileExtension,
                            IsCloud = this.Model.SqLiteViewModel.Model.IsCloud,
                            CloudUserName = this.Model.SqLiteViewModel.Model.CloudUserName,
                            CloudPassword = this.Model.SqLiteViewModel.Model.CloudPassword,
                            IsLocal = this.Model.FileViewModel.Model.IsLocal
                        };                        
                    case ConnectionProviderType.WebData:
                         // Access token, refresh token and screen name are read from static
                         // members of WebDataConnectorViewModel and are therefore shared by every
                         // instance; all other fields come from the current instance.
                         connectionParameters = new ConnectionParameters
                        {
                            Url = this.Model.WebDataConnectorViewModel.Rest,
                            AuthenticationType = this.Model.WebDataConnectorViewModel.AuthenticationType,
                            WebResourcesTypes = this.Model.WebDataConnectorViewModel.WebResourceType,
                            UserName = this.Model.WebDataConnectorViewModel.UserName,
                            Password = this.Model.WebDataConnectorViewModel.Password,
                            AzureAccessKey = this.Model.WebDataConnectorViewModel.AzureAccessKey,
                            AccessToken = WebDataConnectorViewModel.AccessToken,
                            RefreshToken = WebDataConnectorViewModel.RefreshToken,
                            ScreenName = WebDataConnectorViewModel.ScreenName,
                            ClientID = this.Model.WebDataConnectorViewModel.ClientID,
                            ClientSecret = this.Model.WebDataConnectorViewModel.ClientSecret,
                            TokenName = this.Model.WebDataConnectorViewModel.TokenName,
                            OAuthRedirectURL = this.Model.WebDataConnectorViewModel.OAuthRedirectURL,
                            IsRegisteredApp = this.Model.WebDataConnectorViewModel.IsExistingApp,
                            IsChecked = this.Model.WebDataConnectorViewModel.IsChecked,
                            IsAccessToken = this.Model.WebDataConnectorViewModel.IsAccessToken,
                            GrantType = this.Model.WebDataConnectorViewModel.GrantType,
                            AuthorizationUrl = this.Model.WebDataConnectorViewModel.AuthorizationUrl,
                            AccessTokenUrl = this.Model.WebDataConnectorViewModel.AccessTokenUrl,
                            OAuthUserName = this.Model.WebDataConnectorViewModel.OAuthUserName,
                            OAuthPassword = this.Model.WebDataConnectorViewModel.OAuthPassword,
                            RequestType = this.Model.WebDataConnectorViewModel.RequestType,
                            IsParameterQuery = this.Model.WebDataConnectorViewModel.IsParameterQuery,
                            RawValue = this.Model.WebDataConnectorViewModel.RawValue,
                            AcceptType = this.Model.WebDataConnectorViewModel.AcceptType,
                        };
                        // Headers are added one at a time through Clone(); the null-conditional
                        // check means a missing or empty header list leaves the parameter's own
                        // list as constructed.
                        if (this.Model.WebDataConnectorViewModel?.Headers?.Count > 0)
                        {
                            foreach (NameValuePair nameValuePair in this.Model.WebDataConnectorViewModel.Headers)
                            {
                                connectionParameters.Headers.Add(nameValuePair.Clone());
                            }
                        }
                        // Query-string parameters follow the same pair-by-pair Clone() rule as
                        // headers before the object is returned.
                        if (this.Model.WebDataConnectorViewModel.ParameterQueryList?.Count > 0)
                        {
                            foreach (NameValuePair nameValuePair in this.Model.WebDataConnectorViewModel.ParameterQueryList)
                            {
                                connectionParameters.ParametersQueryList.Add(nameValuePair.Clone());
                            }
                        }
                        return connectionParameters;                        
                    case ConnectionProviderType.Ssas:
                        // For SSAS the cube path is sent in ServerName and the source type in
                        // ServerType, so consumers must read those two fields with that meaning.
                        return new ConnectionParameters
                        {
                            AuthenticationType = this.Model.SsasViewModel.Model.AuthenticationType,
                            ServerType = this.Model.SsasViewModel.Model.SourceType,
                            ServerName = this.Model.SsasViewModel.Model.CubePath,
                            UserName = this.Model.SsasViewModel.Model.UserName,
                            Password = this.Model.SsasViewModel.Model.Password,
                            Database = this.Model.SsasViewModel.Model.Database
                        };                        
                    case ConnectionProviderType.PostgreSQL:
                        // PostgreSQL copies server, credentials, database and port; no
                        // authentication type is set for it.
                        return new ConnectionParameters
                        {
                            ServerName = this.Model.PostgreSqlViewModel.Model.ServerName,
                            UserName = this.Model.PostgreSqlViewModel.Model.UserName,
                            Password = this.Model.PostgreSqlViewModel.Model.Password,
                            Database = this.Model.PostgreSqlViewModel.Model.Database,
                            PortNumber = this.Model.PostgreSqlViewModel.Model.PortNumber
                        };                        
                }

                // Reached for provider types with no case and for unmatched ODBC DBMS types, so
                // the property returns an empty parameter object there instead of null.
                return new ConnectionParameters();
            }
        }

        /// <summary>
        /// Gets or sets connection type header
        /// </summary>        
        public string ConnectionTypeHeader
        {
            get
            {
                return this.connectionTypeHeader;
            }

            set
            {
                this.connectionTypeHeader = value;
                // The literal name must match the property name for bound header text to update
                // when it is reassigned.
                this.OnPropertyChanged("ConnectionTypeHeader");
            }
        }

        /// <summary>
        /// Gets or sets warning message for no dashboards
        /// </summary>
        public string WarningMessageForNoDashboards
        {
            get
            {
                return this.warningMessageForNoDashboards;
            }

            set
            {
                this.warningMessageForNoDashboards = value;
                // Set by the completion handler of the worker in ConnectionTypeChanged, after the
                // header text for the newly chosen index has been recomputed.
                this.OnPropertyChanged("WarningMessageForNoDashboards");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether 
        /// the Processing indicator should be visible or not
        /// </summary>        
        public bool ProcessingIndicatorVisibility
        {
            get
            {
                return this.processingIndicatorVisibility;
            }

            set
            {
                this.processingIndicatorVisibility = value;
                // Raising the notification on every set lets a bound busy indicator show or hide
                // as soon as the flag flips, even if the value did not change.
                this.OnPropertyChanged("ProcessingIndicatorVisibility");
            }
        }

        /// <summary>
        /// Gets or sets Password property
        /// </summary>
        internal string Password { get; set; }

        /// <summary>
        /// Gets or sets SchemaProvider property
        /// </summary>
        internal SchemaProvider SchemaProvider { get; set; }                             

        /// <summary>
        ///  Gets or sets an instance of ExcelPasswordBox.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called only in this so initialize as private")]
        private ExcelPasswordBox ExcelPasswordBox { get; set; }

        /// <summary>
        /// Gets or sets an instance of Excel Workbook object.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called only in this so initialize as private")]
        private Syncfusion.XlsIO.IWorkbook Workbook { get; set; }

        /// <summary>
        /// Gets or sets an instance of Excel Engine.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called only in this so initialize as private")]
        private Syncfusion.XlsIO.ExcelEngine ExcelEngine { get; set; }
        #endregion        

        #region ICommand members      
        #endregion

        #region Public methods        
        /// <summary>
        /// This method gets Connection Type Header.
        /// </summary>
        /// <returns>Returns connection type</returns>        
        public string GetConnectionTypeHeader()
        {
            // Maps the selected combo index to a display name and stores it in the header field
            // before returning it. The index order matches the cases in ConnectionTypeChanged and
            // ResetViewModel, so adding or moving a type means updating all three switches
            // together. An index outside 0 to 18, such as a negative one, returns the last stored
            // name, which is an empty string until a valid index has been seen.
            int ind = this.Model.SelectedConnectionType;
            switch (ind)
            {
                case 0:
                    // The assignment inside the return both caches and returns the name; for
                    // example index 2 stores and returns "JSON", and a later call with index -1
                    // returns "JSON" again.
                    return header = "Excel";
               
                case 1:
                    return header = "CSV";
                
                case 2:
                    return header = "JSON";
                
                case 3:
                    return header = "Text and XER";
                
                case 4:
                    return header = "Microsoft SQL Server";
                
                case 5:
                    return header = "Microsoft SQL Server Analysis Services";
                
                case 6:
                    return header = "Postgre SQL";
                
                case 7:
                    return header = "SQlite";
                
                case 8:
                    // Indices 8 to 12 are the ODBC variants; ConnectionTypeChanged creates a new
                    // ODBC view model for each of them with the matching DBMS type.
                    return header = "ODBC- Microsoft SQL Server";
                
                case 9:
                    return header = "ODBC MySQL";

                case 10:
                    return header = "ODBC Oracle";

                case 11:
                    return header = "ODBC Hive";

                case 12:
                    return header = "ODBC MsAccess";

                case 13:
                    return header = "ODBC ANSI SQL";
                
                case 14:
                    return header = "Microsoft Azure Table Storage";

                case 15:
                    return header = "Sales force";

                case 16:
                    // Index 16 uses the Hive provider type as well; ConnectionTypeChanged sets its
                    // port field to 10001, while index 18 uses the same view model with 10000.
                    return header = "Spark SQL";

                case 17:
                    return header = "Web Data Source";

                case 18:
                    return header = "Hive";

                default:
                    // Falls back to whatever header was stored by the last matched index.
                    return header;
            }
        }

        /// <summary>
        /// This method validates credentials based on excel source type.
        /// </summary>
        /// <param name="isTestConnection">returns invalid connection string</param>
        /// <param name="results">returns MessageBoxResult value</param>
        public void ValidateCredentials(out MessageBoxResult results, bool isTestConnection)
        {
            // Checks the inputs of the active provider and reports through the out parameter.
            // Every path that passes its checks ends with MessageBoxResult.None, while a failed
            // inline check shows an alert and stores what the alert box returned. Several
            // providers delegate to their own view models; for ODBC and ODBC ANSI SQL a true
            // result from the delegate is mapped to OK and false to None.
            switch (this.Model.ConnectionType)
            {
                case ConnectionProviderType.MicrosoftSqlServer:
                    // SQL Server delegates the whole check, including the isTestConnection
                    // distinction, to a static helper on its control view model and returns
                    // whatever result it sets.
                    SqlUserControlViewModel.ValidateCredentials(out results, this.Model.SqlViewModel.Model,isTestConnection);                    
                    return;
                case ConnectionProviderType.ExcelWorkbook:
                    // For file sources an empty connection string is the only thing checked here;
                    // the nested tests decide which missing input to report.
                    if (string.IsNullOrEmpty(this.ConnectionString))
                    {
                        // A cloud source first needs a cloud type; for the two link-based cloud
                        // types named below it then also needs a link.
                        if (this.Model.FileViewModel.Model.IsCloud)
                        {
                            if (string.IsNullOrEmpty(this.Model.FileViewModel.Model.CloudType))
                            {
                                results = AlertBox.Show("Cloud service should not be empty.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                                return;
                            }
                            else if (this.Model.FileViewModel.Model.CloudType == "Google Drive"
                                || this.Model.FileViewModel.Model.CloudType == "Dropbox")
                            {
                                if (string.IsNullOrEmpty(this.Model.FileViewModel.Model.CloudLink))
                                {
                                    results = AlertBox.Show("File should not be empty.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                                    return;
                                }                                
                            }
                            // Reached for any other cloud type, or for a link-based one whose link
                            // is present: the connection string is still empty, so the download is
                            // reported as failed with an internet hint.
                            results = AlertBox.Show("An error occurred while downloading the file from online.", "Make sure you are connected to the internet.",MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                            return;
                        }
                        // For a non-cloud source the empty connection string is reported as a
                        // missing file path.
                        results = AlertBox.Show("File Path should not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }

                    // A non-empty connection string passes and falls through to the final None
                    // assignment at the end of the method.
                    break;
                case ConnectionProviderType.SQLite:
                    // SQLite repeats the same empty-string, cloud type, link and file-path checks
                    // against its own model.
                    if (string.IsNullOrEmpty(this.ConnectionString))
                    {
                        if (this.Model.SqLiteViewModel.Model.IsCloud)
                        {
                            if (string.IsNullOrEmpty(this.Model.SqLiteViewModel.Model.CloudType))
                            {
                                results = AlertBox.Show("Cloud service should not be empty.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                                return;
                            }
                            else if (this.Model.SqLiteViewModel.Model.CloudType == "Google Drive"
                                || this.Model.SqLiteViewModel.Model.CloudType == "Dropbox")
                            {
                                if (string.IsNullOrEmpty(this.Model.SqLiteViewModel.Model.CloudLink))
                                {
                                    results = AlertBox.Show("File should not be empty.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                                    return;
                                }                                
                            }
                            results = AlertBox.Show("An error occurred while downloading the file from online.", "Make sure you are connected to the internet.", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                            return;
                        }
                        results = AlertBox.Show("File Path should not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                    break;
                case ConnectionProviderType.PostgreSQL:
                    // PostgreSQL delegates to a static helper with the same signature shape as SQL
                    // Server.
                    PostgreSqlUserControlViewModel.ValidateCredentials(out results, this.Model.PostgreSqlViewModel.Model, isTestConnection);
                    return;
                case ConnectionProviderType.Hive:
                    // Hive validates through an instance method on its view model, which sets the
                    // out value itself.
                    this.Model.HiveViewModel.ValidateCredentials(out results,isTestConnection);                    
                    return;
                case ConnectionProviderType.SalesForce:
                    // URL, user name and password are checked in that order and only the first
                    // missing one is reported; for example an empty URL with an empty password
                    // shows only the URL message.
                    if (string.IsNullOrEmpty(this.Model.SalesForceViewModel.Model.Url))
                    {
                        results = AlertBox.Show("URL must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                    else if (string.IsNullOrEmpty(this.Model.SalesForceViewModel.Model.UserName))
                    {
                        results = AlertBox.Show("Username must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                    else if (string.IsNullOrEmpty(this.Model.SalesForceViewModel.Model.Password))
                    {
                        results = AlertBox.Show("Password must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }

                    results = MessageBoxResult.None;
                    break;
                case ConnectionProviderType.Ssas:
                    // All four emptiness flags are computed up front; the database flag is
                    // consulted only for a non-test validation further down.
                    bool isServerNameEmpty = string.IsNullOrEmpty(this.Model.SsasViewModel.Model.CubePath);
                    bool isDatabaseNameEmpty = string.IsNullOrEmpty(this.Model.SsasViewModel.Model.Database);
                    bool isUsernameEmpty = string.IsNullOrEmpty(this.Model.SsasViewModel.Model.UserName);
                    bool isPasswordEmpty = string.IsNullOrEmpty(this.Model.SsasViewModel.Model.Password);
                    // The server name, taken from the cube path, is required in every
                    // authentication mode.
                    if (isServerNameEmpty)
                    {
                        results = AlertBox.Show("Server name should not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                    else if (this.Model.SsasViewModel.Model.AuthenticationType == 1)
                    {
                        // Credentials are required only when AuthenticationType is 1. With both
                        // fields empty a single combined message is shown; otherwise the password
                        // is checked before the user name.
                        if (isUsernameEmpty && isPasswordEmpty)
                        {
                            results = AlertBox.Show("Please fill the server credentials", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                            return;
                        }
                        else if (isPasswordEmpty)
                        {
                            results = AlertBox.Show("Password must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                            return;
                        }
                        else if (isUsernameEmpty)
                        {
                            results = AlertBox.Show("Username must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                            return;
                        }
                    }

                    // A test connection may run without a database, but a non-test validation
                    // needs one; for example isTestConnection false with an empty database shows
                    // the alert and stops.
                    if (!isTestConnection && isDatabaseNameEmpty)
                    {
                        results = AlertBox.Show("Database name required.",
                                                 MessageBoxButton.OK,
                                                 MessageBoxImage.Exclamation,
                                                 MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }

                    results = MessageBoxResult.None;
                    break;
                case ConnectionProviderType.WebData:
                    // AuthenticationType 1 needs only a URL; 0 needs URL, user name and password
                    // in that order; any other value passes without checks.
                    if (this.Model.WebDataConnectorViewModel.AuthenticationType == 1 && string.IsNullOrEmpty(this.Model.WebDataConnectorViewModel.Rest))
                    {
                        results = AlertBox.Show("URL must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                    else if (this.Model.WebDataConnectorViewModel.AuthenticationType == 0)
                    {
                        if (string.IsNullOrEmpty(this.Model.WebDataConnectorViewModel.Rest))
                        {
                            results = AlertBox.Show("URL must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                            return;
                        }
                        else if (string.IsNullOrEmpty(this.Model.WebDataConnectorViewModel.UserName))
                        {
                            results = AlertBox.Show("Username must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                            return;
                        }
                        else if (string.IsNullOrEmpty(this.Model.WebDataConnectorViewModel.Password))
                        {
                            results = AlertBox.Show("Password must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                            return;
                        }
                    }
                    // Web data returns directly rather than breaking, but the outcome is the same
                    // None result.
                    results = MessageBoxResult.None;
                    return;
                case ConnectionProviderType.Odbc:
                    // ODBC maps the model's boolean onto the out value: true becomes OK and false
                    // becomes None, and the isTestConnection flag is passed through.
                    results = this.Model.OdbcViewModel.ODBCModel.ValidateConnectionString(isTestConnection) ? MessageBoxResult.OK : MessageBoxResult.None;
                    return;
                case ConnectionProviderType.AzureTableStorage:
                    // An empty connection string skips the Azure check entirely and ends with
                    // None.
                    if (!string.IsNullOrEmpty(this.ConnectionString))
                    {
                        try
                        {
                            CloudStorageAccount.Parse(this.ConnectionString);
                        }
                        catch (Exception ex)
                        {
                            // After a parse failure the string is split on ';' and each segment on
                            // '='; the value after '=' in the second segment is reported as the
                            // account name and in the third as the account key. For example
                            // "a;n=;k=v" has an empty second value and shows the account-name
                            // message; if neither is empty the parser's own message is shown.
                            string[] connectionString = this.ConnectionString.Split(';');
                            if (string.IsNullOrEmpty(connectionString[1].Split('=')[1]))
                            {
                                results = AlertBox.Show("Account name required.", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None);
                                return;
                            }
                            else if (string.IsNullOrEmpty(connectionString[2].Split('=')[1]))
                            {
                                results = AlertBox.Show("Account key required.", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None);
                                return;
                            }

                            results = AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None);
                            return;
                        }
                    }

                    break;
                case ConnectionProviderType.OdbcAnsiSql:
                    // ODBC ANSI SQL passes false to its check whatever isTestConnection is, and
                    // maps true to OK and false to None.
                    results = this.Model.OdbcAnsiSqlViewModel.IsInvalidConnectionString(false) ? MessageBoxResult.OK : MessageBoxResult.None;
                    return;
                default:
                    break;
            }

            // Shared exit for cases that broke out of the switch without setting a result and for
            // provider types with no case.
            results = MessageBoxResult.None;
        }

        /// <summary>
        /// Method to get connection parameters
        /// </summary>
        /// <returns>Returns connection parameters.</returns>
        public ConnectionParameters GetConnectionParametersForWeb()
        {
            // Builds web parameters from the current web view model, like the WebData case of
            // ConnectionParameters, but the token source depends on IsAccessToken and the header
            // and query lists are cleared before they are filled.
            ConnectionParameters connectionParameters = new ConnectionParameters();
            var viewModel = this.Model.WebDataConnectorViewModel;
            connectionParameters.Url = viewModel.Rest;
            connectionParameters.UserName = viewModel.UserName;
            connectionParameters.Password = viewModel.Password;
            connectionParameters.AzureAccessKey = viewModel.AzureAccessKey;
            connectionParameters.AuthenticationType = viewModel.AuthenticationType;
            // IsAccessToken picks where tokens come from: true uses HaveAccessToken and
            // HaveRefreshToken on this instance, false uses the static AccessToken and
            // RefreshToken on the type. The screen name is taken from the static member in both
            // cases.
            connectionParameters.AccessToken = viewModel.IsAccessToken ? viewModel.HaveAccessToken : WebDataConnectorViewModel.AccessToken;
            connectionParameters.RefreshToken = viewModel.IsAccessToken ? viewModel.HaveRefreshToken : WebDataConnectorViewModel.RefreshToken;
            connectionParameters.WebResourcesTypes = viewModel.WebResourceType;
            connectionParameters.ScreenName = WebDataConnectorViewModel.ScreenName;
            connectionParameters.ClientID = viewModel.ClientID;
            connectionParameters.ClientSecret = viewModel.ClientSecret;
            connectionParameters.OAuthRedirectURL = viewModel.OAuthRedirectURL;
            connectionParameters.IsRegisteredApp = viewModel.IsExistingApp;
            connectionParameters.IsChecked = viewModel.IsChecked;
            connectionParameters.TokenName = viewModel.TokenName;
            connectionParameters.IsAccessToken = viewModel.IsAccessToken;
            connectionParameters.GrantType = viewModel.GrantType;
            connectionParameters.AuthorizationUrl = viewModel.AuthorizationUrl;
            connectionParameters.AccessTokenUrl = viewModel.AccessTokenUrl;
            connectionParameters.OAuthUserName = viewModel.OAuthUserName;
            connectionParameters.OAuthPassword = viewModel.OAuthPassword;
            connectionParameters.RequestType = viewModel.RequestType;
            connectionParameters.AcceptType = viewModel.AcceptType;
            connectionParameters.IsParameterQuery = viewModel.IsParameterQuery;
            connectionParameters.RawValue = viewModel.RawValue;
            // Clearing first makes the result hold exactly the pairs cloned from the view model,
            // regardless of what the new object's lists held after construction.
            connectionParameters.Headers.Clear();
            connectionParameters.ParametersQueryList.Clear();
            
            // A null or empty header list adds nothing; the null-conditional guards only the list,
            // while viewModel itself is dereferenced directly above.
            if (viewModel.Headers?.Count > 0)
            {
                foreach (NameValuePair nameValuePair in viewModel.Headers)
                {
                    connectionParameters.Headers.Add(nameValuePair.Clone());
                }
            }
            if (viewModel.ParameterQueryList?.Count > 0)
            {
                foreach (NameValuePair nameValuePair in viewModel.ParameterQueryList)
                {
                    connectionParameters.ParametersQueryList.Add(nameValuePair.Clone());
                }
            }
            return connectionParameters;
        }

        /// <summary>
        /// This method gets new table schema info collection
        /// </summary>
        /// <param name="oldDatasource">Represents old datasource.</param>
        /// <param name="newConnectionType">Represents newconnection type.</param>
        /// <param name="isReconnectedWithExtractMode">Represents is connected with extract mode.</param>
        /// <param name="newConnectionString">Represents new connection string.</param>
        /// <param name="newSelectedDbmsType">Represents new selected dbms type.</param>
        /// <param name="schemaCollections">Represents schema information collection.</param>
        /// <returns>Returns an instance of list of schema info</returns>        
        public List<SchemaInfo> GetNewTableSchemaInformation(
            DataSource oldDatasource,
            ConnectionProviderType newConnectionType,
            bool isReconnectedWithExtractMode,
            string newConnectionString,
            OdbcDbmsType newSelectedDbmsType,
            List<SchemaInfo> schemaCollections)
        {
            // Rebuilds the schema tree for a data source being moved to a new connection. The old
            // data source contributes only the captions of its top-level nodes; the nodes
            // themselves come from clones of schemaCollections, which are filled by live queries
            // for relational sources or matched by name for the others. The result is returned as
            // a new list and nothing is assigned to the old data source here.
            ClientDataProvider dataProvider = new ClientDataProvider();
            SchemaInfo schema = new SchemaInfo();
            List<string> tableNames = new List<string>();
            string tempSelectedSchema = string.Empty;
            // Both tables are reassigned inside the loops. When a column query is skipped because
            // no schema name was derived, GenerateTableColumnInfo receives this initial empty
            // table or whatever an earlier node left in it.
            DataTable datatable = new DataTable();
            DataTable datatablecolumns = new DataTable();
            List<SchemaInfo> newSchemaCollections = new List<SchemaInfo>();
            // Each item is cloned into the working list, and all later edits to children and
            // captions are made on these clones.
            schemaCollections.ForEach(item => newSchemaCollections.Add((SchemaInfo)item.Clone()));
            var newSchemaInfoCollections = new List<SchemaInfo>();
            // Sources that can be queried by table name are rebuilt from the new connection;
            // Excel, SQLite, web data, SalesForce and Azure skip querying and are matched against
            // the cloned collection in the else branch.
            if (newConnectionType != ConnectionProviderType.ExcelWorkbook &&
                newConnectionType != ConnectionProviderType.SQLite && newConnectionType != ConnectionProviderType.WebData
                && newConnectionType != ConnectionProviderType.SalesForce && newConnectionType != ConnectionProviderType.AzureTableStorage)
            {
                if (newConnectionType != ConnectionProviderType.OdbcAnsiSql)
                {
                    // Every queried type except ODBC ANSI SQL has the default child nodes of the
                    // clones adjusted for reconnecting before any query runs.
                    MainwindowDataProvider.UpdateSchemaDefaultChildforReconnect(newSchemaCollections, newConnectionType, newSelectedDbmsType);
                }

                // The old top-level captions become the list of table or view names looked up in
                // every query below; with an old tree of no nodes the queries are skipped and the
                // result stays empty.
                oldDatasource.TreeViewSchemaInfo.ForEach(i => tableNames.Add(i.Caption));
                newSchemaCollections.ForEach(items =>
                {
                    // Once any schema item has produced nodes, later items are skipped, so only
                    // the first item that yields matches contributes. For example, with items A
                    // and B where A yields nothing, B is processed; if A yields two nodes, B is
                    // ignored.
                    if (newSchemaInfoCollections.Count == 0)
                    {
                        // Each child of a schema item is a category node such as Tables or Views;
                        // children with other names pass through every case without work.
                        items.SchemaInfoCollection.ForEach(i =>
                        {
                            switch (newConnectionType)
                            {
                                case ConnectionProviderType.MicrosoftSqlServer:
                                    // A SQL connection is created for every category child, but it
                                    // is used only when the child is Tables or Views.
                                    var dbConnection = new SqlConnection(newConnectionString);
                                    if (i.ColumnName == "Tables")
                                    {
                                        // Nothing is queried when the old data source had no
                                        // top-level nodes.
                                        if (tableNames.Count > 0)
                                        {
                                            //// For selected tables
                                            datatable = ClientDataProvider.GetSchemaTable(
                                                SqlQueryHelper.GetTables(tableNames), dbConnection);
                                            // The result is given the category name before it is
                                            // handed to the generator together with the node type.
                                            datatable.TableName = "Tables";
                                            SchemaInfo.GenerateTableInfo(
                                                datatable,
                                                i,
                                                NodeType.Tables,
                                                newConnectionType,
                                                newSelectedDbmsType,
                                                this.selectedTables);
                                            // Children are re-sorted by caption after generation,
                                            // so the column step and the later positional
                                            // comparison see them in caption order.
                                            i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                            // GetNewSchema derives a schema name from the table
                                            // rows and the old names; when it returns null the
                                            // column query is skipped and the previous contents of
                                            // datatablecolumns are reused for every node.
                                            tempSelectedSchema = MainwindowDataProvider.GetNewSchema(datatable, tableNames);
                                            if (tempSelectedSchema != null)
                                            {
                                                datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(
                                                    SqlQueryHelper.GetReconnectedTableQuery(tableNames, tempSelectedSchema),
                                                    dbConnection);
                                            }

                                            // The same column table is passed to
                                            // GenerateTableColumnInfo for every table node under
                                            // this category, and the table name is reset to "Table
                                            // Columns" before each call.
                                            i.SchemaInfoCollection.ForEach(j =>
                                            {
                                                datatablecolumns.TableName = "Table Columns";
                                                SchemaInfo.GenerateTableColumnInfo(
                                                    datatablecolumns,
                                                    j,
                                                    NodeType.TableColumns,
                                                    newConnectionType,
                                                    newSelectedDbmsType,
                                                    this.selectedTables);
                                            });

                                            // Matching nodes are taken from the cloned collections
                                            // by the derived schema name, the old names and the
                                            // category name, then appended to the result.
                                            newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromMultipleSchemas(
                                                newSchemaCollections,
                                                tableNames,
                                                tempSelectedSchema,
                                                i.ColumnName));
                                        }
                                    }
                                    else if (i.ColumnName == "Views")
                                    {
                                        if (tableNames.Count > 0)
                                        {
                                            //// For selected tables
                                            datatable = ClientDataProvider.GetSchemaTable(
                                                SqlQueryHelper.GetViews(tableNames), dbConnection);
                                            // For views the schema name is derived before
                                            // GenerateTableInfo runs; for tables it is derived
                                            // afterwards.
                                            datatable.TableName = "Views";
                                            tempSelectedSchema = MainwindowDataProvider.GetNewSchema(datatable, tableNames);
                                            SchemaInfo.GenerateTableInfo(
                                                datatable,
                                                i,
                                                NodeType.Views,
                                                newConnectionType,
                                                newSelectedDbmsType,
                                                this.selectedTables);
                                            i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                            if (tempSelectedSchema != null)
                                            {
                                                // The view column query uses the same derived schema
                                                // name and old names as the table case, but through
                                                // the view query helper.
                                                datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(
                                                    SqlQueryHelper.GetReconnectedViewQuery(tableNames, tempSelectedSchema),
                                                    dbConnection);
                                            }

                                            i.SchemaInfoCollection.ForEach(j =>
                                            {
                                                datatablecolumns.TableName = "Table Columns";
                                                SchemaInfo.GenerateTableColumnInfo(
                                                    datatablecolumns,
                                                    j,
                                                    NodeType.TableColumns,
                                                    newConnectionType,
                                                    newSelectedDbmsType,
                                                    this.selectedTables);
                                            });

                                            newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromMultipleSchemas(
                                                newSchemaCollections,
                                                tableNames,
                                                tempSelectedSchema,
                                                i.ColumnName));
                                        }
                                    }

                                    break;
                                case ConnectionProviderType.OdbcAnsiSql:
                                    // An ODBC ANSI SQL helper is created for each category child
                                    // from the new connection string; its second constructor
                                    // argument is true.
                                    var odbcAnsiSql = new OdbcAnsiSqlHelper(newConnectionString, true);
                                    if (i.ColumnName == "Tables")
                                    {
                                        // Every old name must be present among this category's
                                        // children, compared by ColumnName; if even one is
                                        // missing, nothing from this category is added. For
                                        // example old names [A, B] with children [A] skips the
                                        // category entirely.
                                        if (tableNames.Count > 0 && tableNames.All(tableName => i.SchemaInfoCollection.Any(newTableSchema =>
                                        newTableSchema.ColumnName == tableName)))
                                        {
                                            tableNames.ForEach(tableName =>
                                            {
                                                // Only the matching children have their column
                                                // information refreshed from the new connection; no
                                                // table list is queried for this provider.
                                                SchemaInfo tableSchema = i.SchemaInfoCollection.FirstOrDefault(newTableSchema => newTableSchema.ColumnName == tableName);
                                                if (tableSchema != null)
                                                {
                                                    odbcAnsiSql.UpdateColumnInfo(tableSchema, newConnectionString);
                                                }
                                            });
                                            // Here the schema name passed to the selection step is
                                            // the parent item's ColumnName rather than a name
                                            // derived from query rows.
                                            newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromMultipleSchemas(
                                                newSchemaCollections,
                                                tableNames,
                                                items.ColumnName,
                                                i.ColumnName));
                                        }
                                    }
                                    else if (i.ColumnName == "Views")
                                    {
                                        // Views follow the same all-names-present rule as tables
                                        // before their columns are refreshed.
                                        if (tableNames.Count > 0 && tableNames.All(viewName => i.SchemaInfoCollection.Any(
                                            newViewSchema => newViewSchema.ColumnName == viewName)))
                                        {
                                            tableNames.ForEach(viewName =>
                                            {
                                                SchemaInfo viewSchema = i.SchemaInfoCollection.FirstOrDefault(newViewSchema => newViewSchema.ColumnName == viewName);
                                                if (viewSchema != null)
                                                {
                                                    odbcAnsiSql.UpdateColumnInfo(viewSchema, newConnectionString);
                                                }
                                            });
                                            newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromMultipleSchemas(
                                                newSchemaCollections,
                                                tableNames,
                                                items.ColumnName,
                                                i.ColumnName));
                                        }
                                    }
                                    break;
                                case ConnectionProviderType.PostgreSQL:
                                    // PostgreSQL folds the category and non-empty checks into one
                                    // condition; otherwise the steps mirror SQL Server, except
                                    // that its reconnect query helpers take the schema name first
                                    // and the old names second.
                                    NpgsqlConnection postgreSqlConnection = new NpgsqlConnection(newConnectionString);
                                    if (i.ColumnName == "Tables" && tableNames.Count > 0)
                                    {
                                        datatable = ClientDataProvider.GetSchemaTable(PostgreSqlQueryHelper.GetTables(tableNames), postgreSqlConnection);
                                        datatable.TableName = "Tables";
                                        // The schema name is derived before generation here too,
                                        // and a null result again skips the column query.
                                        tempSelectedSchema = MainwindowDataProvider.GetNewSchema(datatable, tableNames);
                                        SchemaInfo.GenerateTableInfo(datatable, i, NodeType.Tables, newConnectionType, newSelectedDbmsType, this.selectedTables);
                                        i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                        if (tempSelectedSchema != null)
                                        {
                                            datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(
                                                PostgreSqlQueryHelper.GetReconnectedTableQuery(tempSelectedSchema, tableNames),
                                                postgreSqlConnection);
                                        }

                                        i.SchemaInfoCollection.ForEach(j =>
                                        {
                                            datatablecolumns.TableName = "Table Columns";
                                            SchemaInfo.GenerateTableColumnInfo(
                                                datatablecolumns,
                                                j,
                                                NodeType.TableColumns,
                                                newConnectionType,
                                                newSelectedDbmsType,
                                                this.selectedTables);
                                        });

                                        newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromMultipleSchemas(newSchemaCollections, tableNames, tempSelectedSchema, i.ColumnName));
                                    }
                                    else if (i.ColumnName == "Views" && tableNames.Count > 0)
                                    {
                                        // Views use the PostgreSQL view query helper and the same
                                        // derive, generate, sort and column steps as tables.
                                        datatable = ClientDataProvider.GetSchemaTable(PostgreSqlQueryHelper.GetViews(tableNames), postgreSqlConnection);
                                        datatable.TableName = "Views";
                                        tempSelectedSchema = MainwindowDataProvider.GetNewSchema(datatable, tableNames);
                                        SchemaInfo.GenerateTableInfo(datatable, i, NodeType.Views, newConnectionType, newSelectedDbmsType, this.selectedTables);
                                        i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                        if (tempSelectedSchema != null)
                                        {
                                            datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(
                                                PostgreSqlQueryHelper.GetReconnectedViewQuery(tempSelectedSchema, tableNames),
                                                postgreSqlConnection);
                                        }

                                        i.SchemaInfoCollection.ForEach(j =>
                                        {
                                            datatablecolumns.TableName = "Table Columns";
                                            SchemaInfo.GenerateTableColumnInfo(
                                                datatablecolumns,
                                                j,
                                                NodeType.TableColumns,
                                                newConnectionType,
                                                newSelectedDbmsType,
                                                this.selectedTables);
                                        });

                                        newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromMultipleSchemas(
                                            newSchemaCollections, tableNames, tempSelectedSchema, i.ColumnName));
                                    }
                                    break;

                                case ConnectionProviderType.Odbc:
                                    switch (newSelectedDbmsType)
                                    {
                                        case OdbcDbmsType.MySql:
                                            // MySQL over ODBC uses the first cloned schema item,
                                            // through its ToString form, as the schema name; the
                                            // list cannot be empty here because the outer loop is
                                            // iterating over it.
                                            schema = newSchemaCollections[0];
                                            OdbcConnection dbOdbcConnection = new OdbcConnection(newConnectionString);
                                            if (i.ColumnName == "Tables")
                                            {
                                                if (tableNames.Count > 0)
                                                {
                                                    //// For selected tables
                                                    datatable = dataProvider.GetSchemaColumnUsingAdapter(MySqlQueryHelper.GetTableQuery(schema.ToString()), dbOdbcConnection);
                                                    // Unlike SQL Server, the table query takes only the
                                                    // schema name, so every table in that schema is
                                                    // listed; only the column query is narrowed to the
                                                    // old names.
                                                    datatable.TableName = "Tables";
                                                    SchemaInfo.GenerateTableInfo(
                                                        datatable,
                                                        i,
                                                        NodeType.Tables,
                                                        newConnectionType,
                                                        newSelectedDbmsType,
                                                        this.selectedTables);
                                                    i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                                    datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(
                                                        MySqlQueryHelper.GetReconnectedTableQuery(schema.ToString(), tableNames), dbOdbcConnection);

                                                    i.SchemaInfoCollection.ForEach(j =>
                                                    {
                                                        datatablecolumns.TableName = "Table Columns";
                                                        SchemaInfo.GenerateTableColumnInfo(
                                                            datatablecolumns,
                                                            j,
                                                            NodeType.TableColumns,
                                                            newConnectionType,
                                                            newSelectedDbmsType,
                                                            this.selectedTables);
                                                    });

                                                    // Result nodes are picked from the single schema
                                                    // item by old names and category name, not across
                                                    // all cloned items.
                                                    newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromSelectedSchema(
                                                        tableNames,
                                                        schema,
                                                        i.ColumnName));
                                                }
                                            }
                                            else if (i.ColumnName == "Views")
                                            {
                                                if (tableNames.Count > 0)
                                                {
                                                    //// For selected tables
                                                    datatable = dataProvider.GetSchemaColumnUsingAdapter(MySqlQueryHelper.GetViewQuery(schema.ToString()), dbOdbcConnection);
                                                    // MySQL views use the view query helpers with the
                                                    // same schema and old names as the table branch.
                                                    datatable.TableName = "Views";
                                                    SchemaInfo.GenerateTableInfo(
                                                        datatable,
                                                        i,
                                                        NodeType.Views,
                                                        newConnectionType,
                                                        newSelectedDbmsType,
                                                        this.selectedTables);
                                                    i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                                    datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(
                                                        MySqlQueryHelper.GetReconnectedViewQuery(schema.ToString(), tableNames), dbOdbcConnection);

                                                    i.SchemaInfoCollection.ForEach(j =>
                                                    {
                                                        datatablecolumns.TableName = "Table Columns";
                                                        SchemaInfo.GenerateTableColumnInfo(
                                                            datatablecolumns,
                                                            j,
                                                            NodeType.TableColumns,
                                                            newConnectionType,
                                                            newSelectedDbmsType,
                                                            this.selectedTables);
                                                    });

                                                    newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromSelectedSchema(
                                                        tableNames,
                                                        schema,
                                                        i.ColumnName));
                                                }
                                            }

                                            break;
                                        case OdbcDbmsType.Oracle:
                                            // Oracle over ODBC also works on the first cloned
                                            // schema item only.
                                            schema = newSchemaCollections[0];
                                            OdbcConnection oraOdbcConnection = new OdbcConnection(newConnectionString);
                                            if (i.ColumnName == "Tables")
                                            {
                                                if (tableNames.Count > 0)
                                                {
                                                    //// For selected tables
                                                    datatable = dataProvider.GetSchemaColumnUsingAdapter(OracleQueryHelper.GetTables(schema.ToString()), oraOdbcConnection);
                                                    datatable.TableName = "Tables";
                                                    SchemaInfo.GenerateTableInfo(
                                                        datatable,
                                                        i,
                                                        NodeType.Tables,
                                                        newConnectionType,
                                                        newSelectedDbmsType,
                                                        this.selectedTables);
                                                    i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                                    // Oracle fetches columns one old name at a time and
                                                    // runs every node's generator against each result;
                                                    // for example two old names and three nodes make two
                                                    // queries and six generator calls.
                                                    foreach (string tableName in tableNames)
                                                    {
                                                        datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(
                                                            OracleQueryHelper.GetTableColumnsQuery(schema.ToString(), tableName), oraOdbcConnection);

                                                        i.SchemaInfoCollection.ForEach(j =>
                                                        {
                                                            datatablecolumns.TableName = "Table Columns";
                                                            SchemaInfo.GenerateTableColumnInfo(
                                                                datatablecolumns,
                                                                j,
                                                                NodeType.TableColumns,
                                                                newConnectionType,
                                                                newSelectedDbmsType,
                                                                this.selectedTables);
                                                        });
                                                    }

                                                    newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromSelectedSchema(
                                                        tableNames,
                                                        schema,
                                                        i.ColumnName));
                                                }
                                            }
                                            else if (i.ColumnName == "Views")
                                            {
                                                //// For selected tables
                                                if (tableNames.Count > 0)
                                                {
                                                    // Oracle views repeat the per-name column loop with
                                                    // the view column query.
                                                    datatable = dataProvider.GetSchemaColumnUsingAdapter(OracleQueryHelper.GetViews(schema.ToString()), oraOdbcConnection);
                                                    datatable.TableName = "Views";
                                                    SchemaInfo.GenerateTableInfo(
                                                        datatable,
                                                        i,
                                                        NodeType.Views,
                                                        newConnectionType,
                                                        newSelectedDbmsType,
                                                        this.selectedTables);
                                                    i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                                    foreach (string tableName in tableNames)
                                                    {
                                                        datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(
                                                            OracleQueryHelper.GetViewColumnsQuery(schema.ToString(), tableName), oraOdbcConnection);
                                                        i.SchemaInfoCollection.ForEach(j =>
                                                        {
                                                            datatablecolumns.TableName = "Table Columns";
                                                            SchemaInfo.GenerateTableColumnInfo(
                                                                datatablecolumns,
                                                                j,
                                                                NodeType.TableColumns,
                                                                newConnectionType,
                                                                newSelectedDbmsType,
                                                                this.selectedTables);
                                                        });
                                                    }

                                                    newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromSelectedSchema(
                                                        tableNames,
                                                        schema,
                                                        i.ColumnName));
                                                }
                                            }

                                            break;
                                        case OdbcDbmsType.MicrosoftSqlServer:
                                            // ODBC to SQL Server reuses the SQL Server query
                                            // helpers over an ODBC connection, with the same
                                            // derive-schema-then-query-columns steps; the
                                            // connection variable is the one declared in the MySQL
                                            // case, which is in scope for the whole switch.
                                            dbOdbcConnection = new OdbcConnection(newConnectionString);
                                            if (i.ColumnName == "Tables")
                                            {
                                                if (tableNames.Count > 0)
                                                {
                                                    //// For selected tables
                                                    datatable = ClientDataProvider.GetSchemaTable(SqlQueryHelper.GetTables(tableNames), dbOdbcConnection);
                                                    datatable.TableName = "Tables";
                                                    SchemaInfo.GenerateTableInfo(
                                                        datatable,
                                                        i,
                                                        NodeType.Tables,
                                                        newConnectionType,
                                                        newSelectedDbmsType,
                                                        this.selectedTables);
                                                    i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                                    tempSelectedSchema = MainwindowDataProvider.GetNewSchema(datatable, tableNames);
                                                    if (tempSelectedSchema != null)
                                                    {
                                                        datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(
                                                            SqlQueryHelper.GetReconnectedTableQuery(tableNames, tempSelectedSchema),
                                                            dbOdbcConnection);
                                                    }

                                                    i.SchemaInfoCollection.ForEach(j =>
                                                    {
                                                        datatablecolumns.TableName = "Table Columns";
                                                        SchemaInfo.GenerateTableColumnInfo(
                                                            datatablecolumns,
                                                            j,
                                                            NodeType.TableColumns,
                                                            newConnectionType,
                                                            newSelectedDbmsType,
                                                            this.selectedTables);
                                                    });

                                                    newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromMultipleSchemas(
                                                        newSchemaCollections,
                                                        tableNames,
                                                        tempSelectedSchema,
                                                        i.ColumnName));
                                                }
                                            }
                                            else if (i.ColumnName == "Views")
                                            {
                                                if (tableNames.Count > 0)
                                                {
                                                    //// For selected tables
                                                    datatable = ClientDataProvider.GetSchemaTable(SqlQueryHelper.GetViews(tableNames), dbOdbcConnection);
                                                    datatable.TableName = "Views";
                                                    tempSelectedSchema = MainwindowDataProvider.GetNewSchema(datatable, tableNames);
                                                    SchemaInfo.GenerateTableInfo(
                                                        datatable,
                                                        i,
                                                        NodeType.Views,
                                                        newConnectionType,
                                                        newSelectedDbmsType,
                                                        this.selectedTables);
                                                    i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                                    if (tempSelectedSchema != null)
                                                    {
                                                        datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(
                                                            SqlQueryHelper.GetReconnectedViewQuery(tableNames, tempSelectedSchema),
                                                            dbOdbcConnection);
                                                    }

                                                    i.SchemaInfoCollection.ForEach(j =>
                                                    {
                                                        datatablecolumns.TableName = "Table Columns";
                                                        SchemaInfo.GenerateTableColumnInfo(
                                                            datatablecolumns,
                                                            j,
                                                            NodeType.TableColumns,
                                                            newConnectionType,
                                                            newSelectedDbmsType,
                                                            this.selectedTables);
                                                    });

                                                    newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromMultipleSchemas(
                                                        newSchemaCollections,
                                                        tableNames,
                                                        tempSelectedSchema,
                                                        i.ColumnName));
                                                }
                                            }
                                            break;
                                        case OdbcDbmsType.Hive:
                                            {
                                                // Hive over ODBC uses the first cloned schema item
                                                // as the schema prefix for column queries.
                                                schema = newSchemaCollections[0];

                                                HqlConnection connection;
                                                // The connection string is split on commas: field 0
                                                // is passed first, field 1 is parsed as an integer,
                                                // and field 2 selects HiveServer1 when it parses to
                                                // 0 and HiveServer2 otherwise. With six or more
                                                // fields, fields 4 and 5 are passed as two extra
                                                // constructor arguments and field 3 is not read. For
                                                // example "h,10000,1" opens HiveServer2 with no
                                                // extra arguments, and a non-numeric field 1 throws
                                                // a FormatException.
                                                string[] connectionString = newConnectionString.Split(',');
                                                if (connectionString.Length >= 6)
                                                {
                                                    connection = new HqlConnection(
                                                        connectionString[0],
                                                        Convert.ToInt32(connectionString[1], CultureInfo.InvariantCulture),
                                                        Convert.ToInt32(connectionString[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2,
                                                        connectionString[4],
                                                        connectionString[5]);
                                                }
                                                else
                                                {
                                                    connection = new HqlConnection(
                                                        connectionString[0],
                                                        Convert.ToInt32(connectionString[1], CultureInfo.InvariantCulture),
                                                        Convert.ToInt32(connectionString[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2);
                                                }

                                                if (i.ColumnName == "Tables")
                                                {
                                                    if (tableNames.Count > 0)
                                                    {
                                                        //// For selected tables
                                                        datatable = ClientDataProvider.GetHiveSchemas(HiveQueryHelper.TableQuery(newConnectionString), connection);
                                                        // The table query is built from the whole connection
                                                        // string and is the same for the Tables and Views
                                                        // categories.
                                                        datatable.TableName = "Tables";
                                                        SchemaInfo.GenerateTableInfo(
                                                            datatable,
                                                            i,
                                                            NodeType.Tables,
                                                            newConnectionType,
                                                            newSelectedDbmsType,
                                                            this.selectedTables);
                                                        i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                                        i.SchemaInfoCollection.ForEach(j =>
                                                        {
                                                            // Columns are fetched with one query per node,
                                                            // addressed as the schema item's ToString value, a
                                                            // dot, and the node's ColumnName.
                                                            datatablecolumns = ClientDataProvider.GetHiveSchemas(
                                                                HiveQueryHelper.AllTableColumnsQuery(schema + "." + j.ColumnName),
                                                                connection);
                                                            datatablecolumns.TableName = "Table Columns";
                                                            SchemaInfo.GenerateTableColumnInfo(
                                                                datatablecolumns,
                                                                j,
                                                                NodeType.TableColumns,
                                                                newConnectionType,
                                                                newSelectedDbmsType,
                                                                this.selectedTables);
                                                        });

                                                        newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromSelectedSchema(
                                                            tableNames,
                                                            schema,
                                                            i.ColumnName));
                                                    }
                                                }
                                                else if (i.ColumnName == "Views")
                                                {
                                                    if (tableNames.Count > 0)
                                                    {
                                                        // Views run the same table query as Tables; only the
                                                        // category name and node type passed to the
                                                        // generator differ.
                                                        datatable = ClientDataProvider.GetHiveSchemas(HiveQueryHelper.TableQuery(newConnectionString), connection);
                                                        datatable.TableName = "Views";
                                                        SchemaInfo.GenerateTableInfo(
                                                            datatable,
                                                            i,
                                                            NodeType.Views,
                                                            newConnectionType,
                                                            newSelectedDbmsType,
                                                            this.selectedTables);
                                                        i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                                        //// For selected tables
                                                        i.SchemaInfoCollection.ForEach(j =>
                                                        {
                                                            datatablecolumns = ClientDataProvider.GetHiveSchemas(
                                                                HiveQueryHelper.AllTableColumnsQuery(schema + "." + j.ColumnName),
                                                                connection);
                                                            datatablecolumns.TableName = "Table Columns";
                                                            SchemaInfo.GenerateTableColumnInfo(
                                                                datatablecolumns,
                                                                j,
                                                                NodeType.TableColumns,
                                                                newConnectionType,
                                                                newSelectedDbmsType,
                                                                this.selectedTables);
                                                        });

                                                        newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromSelectedSchema(
                                                            tableNames,
                                                            schema,
                                                            i.ColumnName));
                                                    }
                                                }
                                            }

                                            break;
                                        case OdbcDbmsType.MsAccess:
                                            // MS Access over ODBC reads tables and columns through
                                            // SchemaProvider, which must be assigned before this
                                            // call because it is not created anywhere in this
                                            // class.
                                            schema = newSchemaCollections[0];
                                            if (i.ColumnName == "Tables")
                                            {
                                                if (tableNames.Count > 0)
                                                {
                                                    datatable = this.SchemaProvider.GetTables(schema.ToString());
                                                    datatable.TableName = "Tables";
                                                    SchemaInfo.GenerateTableInfo(
                                                        datatable,
                                                        i,
                                                        NodeType.Tables,
                                                        newConnectionType,
                                                        newSelectedDbmsType,
                                                        this.selectedTables);
                                                    i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                                    i.SchemaInfoCollection.ForEach(j =>
                                                    {
                                                        // Only nodes whose ColumnName exactly matches an old
                                                        // name (ordinal, case-sensitive) get columns, read
                                                        // with the name of the node's grandparent as schema.
                                                        // The column generator receives the screen's current
                                                        // provider type rather than newConnectionType.
                                                        if (tableNames.Any(name => name.Equals(j.ColumnName, StringComparison.Ordinal)))
                                                        {
                                                            DataTable tableColumns = this.SchemaProvider.GetTableColumns(j.Parent.Parent.ColumnName, j.ColumnName);
                                                            tableColumns.TableName = "Table Columns";
                                                            SchemaInfo.GenerateTableColumnInfo(
                                                                tableColumns,
                                                                j,
                                                                NodeType.TableColumns,
                                                                this.Model.ConnectionType,
                                                                newSelectedDbmsType,
                                                                this.selectedTables);
                                                        }
                                                    });

                                                    newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromSelectedSchema(
                                                        tableNames,
                                                        schema,
                                                        i.ColumnName));
                                                }
                                            }
                                            else if (i.ColumnName == "Views")
                                            {
                                                if (tableNames.Count > 0)
                                                {
                                                    // Access views go through GetViews, but their
                                                    // columns are read with the same GetTableColumns
                                                    // call used for tables.
                                                    datatable = this.SchemaProvider.GetViews(schema.ToString());
                                                    datatable.TableName = "Views";
                                                    SchemaInfo.GenerateTableInfo(
                                                        datatable,
                                                        i,
                                                        NodeType.Views,
                                                        newConnectionType,
                                                        newSelectedDbmsType,
                                                        this.selectedTables);
                                                    i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                                    i.SchemaInfoCollection.ForEach(j =>
                                                    {
                                                        if (tableNames.Any(name => name.Equals(j.ColumnName, StringComparison.Ordinal)))
                                                        {
                                                            DataTable viewColumns = this.SchemaProvider.GetTableColumns(j.Parent.Parent.ColumnName, j.ColumnName);
                                                            viewColumns.TableName = "Table Columns";
                                                            SchemaInfo.GenerateTableColumnInfo(
                                                                viewColumns,
                                                                j,
                                                                NodeType.TableColumns,
                                                                this.Model.ConnectionType,
                                                                newSelectedDbmsType,
                                                                this.selectedTables);
                                                        }
                                                    });

                                                    newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromSelectedSchema(
                                                        tableNames,
                                                        schema,
                                                        i.ColumnName));
                                                }
                                            }

                                            break;
                                    }

                                    break;

                                case ConnectionProviderType.Hive:
                                    {
                                        // The direct Hive provider uses the same comma-separated
                                        // parsing and the same table and column queries as the
                                        // ODBC Hive case.
                                        schema = newSchemaCollections[0];
                                        HqlConnection connection;
                                        string[] connectionString = newConnectionString.Split(',');
                                        // Six or more fields select the constructor with the two
                                        // extra arguments from fields 4 and 5; fewer fields use
                                        // the three-argument form.
                                        if (connectionString.Length >= 6)
                                        {
                                            connection = new HqlConnection(
                                                connectionString[0],
                                                Convert.ToInt32(connectionString[1], CultureInfo.InvariantCulture),
                                                Convert.ToInt32(connectionString[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2,
                                                connectionString[4],
                                                connectionString[5]);
                                        }
                                        else
                                        {
                                            connection = new HqlConnection(
                                                connectionString[0],
                                                Convert.ToInt32(connectionString[1], CultureInfo.InvariantCulture),
                                                Convert.ToInt32(connectionString[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2);
                                        }

                                        if (i.ColumnName == "Tables")
                                        {
                                            if (tableNames.Count > 0)
                                            {
                                                //// For selected tables
                                                datatable = ClientDataProvider.GetHiveSchemas(HiveQueryHelper.TableQuery(newConnectionString), connection);
                                                datatable.TableName = "Tables";
                                                SchemaInfo.GenerateTableInfo(
                                                    datatable,
                                                    i,
                                                    NodeType.Tables,
                                                    newConnectionType,
                                                    newSelectedDbmsType,
                                                    this.selectedTables);
                                                i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                                i.SchemaInfoCollection.ForEach(j =>
                                                {
                                                    datatablecolumns = ClientDataProvider.GetHiveSchemas(
                                                        HiveQueryHelper.AllTableColumnsQuery(schema + "." + j.ColumnName),
                                                        connection);
                                                    datatablecolumns.TableName = "Table Columns";
                                                    SchemaInfo.GenerateTableColumnInfo(
                                                        datatablecolumns,
                                                        j,
                                                        NodeType.TableColumns,
                                                        newConnectionType,
                                                        newSelectedDbmsType,
                                                        this.selectedTables);
                                                });

                                                newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromSelectedSchema(
                                                    tableNames,
                                                    schema,
                                                    i.ColumnName));
                                            }
                                        }
                                        else if (i.ColumnName == "Views")
                                        {
                                            if (tableNames.Count > 0)
                                            {
                                                // Hive views also use the table query, with only the
                                                // category name and node type changed.
                                                datatable = ClientDataProvider.GetHiveSchemas(HiveQueryHelper.TableQuery(newConnectionString), connection);
                                                datatable.TableName = "Views";
                                                SchemaInfo.GenerateTableInfo(
                                                    datatable,
                                                    i,
                                                    NodeType.Views,
                                                    newConnectionType,
                                                    newSelectedDbmsType,
                                                    this.selectedTables);
                                                i.SchemaInfoCollection = i.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();

                                                //// For selected tables
                                                i.SchemaInfoCollection.ForEach(j =>
                                                {
                                                    datatablecolumns = ClientDataProvider.GetHiveSchemas(
                                                        HiveQueryHelper.AllTableColumnsQuery(schema + "." + j.ColumnName),
                                                        connection);
                                                    datatablecolumns.TableName = "Table Columns";
                                                    SchemaInfo.GenerateTableColumnInfo(
                                                        datatablecolumns,
                                                        j,
                                                        NodeType.TableColumns,
                                                        newConnectionType,
                                                        newSelectedDbmsType,
                                                        this.selectedTables);
                                                });

                                                newSchemaInfoCollections.AddRange(MainwindowDataProvider.GetSchemaInfoCollectionFromSelectedSchema(
                                                    tableNames,
                                                    schema,
                                                    i.ColumnName));
                                            }
                                        }
                                    }

                                    break;
                            }
                        });
                    }
                });

                // Positional renaming runs only when the rebuilt list has exactly as many nodes as
                // the old tree. At each index a node whose caption differs from the old caption is
                // sent through UpdateUniqueColumnNames against the nodes accepted so far. For
                // example old [A, B] and new [A, C]: index 1 differs, so C is compared with [A]
                // and renamed only if A has the same key and unique name.
                if (newSchemaInfoCollections.Count == oldDatasource.TreeViewSchemaInfo.Count)
                {
                    List<SchemaInfo> updatedSchemaInfos = new List<SchemaInfo>();
                    for (int index = 0; index < oldDatasource.TreeViewSchemaInfo.Count; index++)
                    {
                        if (newSchemaInfoCollections[index].Caption != oldDatasource.TreeViewSchemaInfo[index].Caption)
                        {
                            updatedSchemaInfos.Add(
                                this.UpdateUniqueColumnNames(
                                    newSchemaInfoCollections[index],
                                    updatedSchemaInfos,
                                    newConnectionType,
                                    newSelectedDbmsType,
                                    newConnectionString));
                        }
                        else
                        {
                            updatedSchemaInfos.Add(newSchemaInfoCollections[index]);
                        }
                    }

                    // The list is refilled in place so the same instance is returned below; with
                    // differing counts the unrenamed list is returned as built.
                    newSchemaInfoCollections.Clear();
                    newSchemaInfoCollections.AddRange(updatedSchemaInfos);
                }
            }
            else
            {
                // Sources that are not queried are matched by name: for each old node, every
                // cloned node whose ColumnName equals the old Header is added. When its
                // UniqueColumnName equals the old Caption it is added as is; otherwise it goes
                // through UpdateUniqueColumnNames against the nodes already collected.
                oldDatasource.TreeViewSchemaInfo.ForEach(item =>
                {
                    newSchemaCollections.ForEach(schemaCollection =>
                    {
                        // Matching is nested, so one cloned node matching two old nodes is added
                        // twice, and an old node with no match contributes nothing.
                        if (item.Header == schemaCollection.ColumnName)
                        {
                            if (item.Caption == schemaCollection.UniqueColumnName)
                            {
                                newSchemaInfoCollections.Add(schemaCollection);
                            }
                            else
                            {
                                newSchemaInfoCollections.Add(
                                    this.UpdateUniqueColumnNames(
                                        schemaCollection,
                                        newSchemaInfoCollections,
                                        newConnectionType,
                                        newSelectedDbmsType,
                                        newConnectionString));
                            }
                        }
                    });
                });
            }

            // For ODBC ANSI SQL reconnected in extract mode, key information is updated on every
            // resulting node after all other processing has finished.
            if (newConnectionType == ConnectionProviderType.OdbcAnsiSql && isReconnectedWithExtractMode)
            {
                newSchemaInfoCollections.ForEach(table =>
                {
                    MainwindowDataProvider.UpdateSchemaKeyInformationForOdbcAnsiSql(table);
                });
            }

            return newSchemaInfoCollections;
        }

        /// <summary>
        /// Populates files with delimiter schema.
        /// </summary>
        /// <param name="pathExtension">Represents an instance of path extension.</param>
        /// <param name="args">Represents an instance of DoWorkEventArgs.</param>
        /// <param name="conString">Represents connection string.</param>
        /// <returns> List of schema info </returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1115:ParameterMustFollowComma", Justification = "Reviewed.")]
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1116:SplitParametersMustStartOnLineAfterDeclaration", Justification = "Reviewed.")]
        [SuppressMessage("StyleCop.CSharp.LayoutRules", "SA1500:CurlyBracketsForMultiLineStatementsMustNotShareLine", Justification = "Reviewed.")]
        public List<SchemaInfo> PopulateFiles(string pathExtension, DoWorkEventArgs args, string conString)
        {
            // Chooses a parser by extension: .csv and .txt use the CSV helper with the separator
            // from the file model, .xer the XER helper, .json in any casing the JSON path, and
            // everything else the Excel helper. The .csv, .txt and .xer comparisons are
            // case-sensitive, so ".CSV" goes to the Excel branch. Each branch stores its result in
            // tableSchemaInfos before returning it.
            if (pathExtension.Equals(".csv") || pathExtension.Equals(".txt"))
            {
                // The helper receives the connection string with the literal "FilePath = " prefix
                // removed; for example "FilePath = data.csv" becomes "data.csv".
                Syncfusion.Dashboard.Base.Data.Helpers.CsvSchemaInfoHelper csv = new Syncfusion.Dashboard.Base.Data.Helpers.CsvSchemaInfoHelper(conString.Replace("FilePath = ", string.Empty));
                csv.SeparatorSymbol = this.Model.FileViewModel.Model.Separator;
                // The separator is assigned before the column info is read, so the parse uses the
                // separator currently shown in the file model.
                tableSchemaInfos = csv.GetTableColumnInfo();
            }
            else if (pathExtension.Equals(".xer"))
            {
                Syncfusion.Dashboard.Base.Data.Helpers.XERSchemaInfoHelper xer = new Syncfusion.Dashboard.Base.Data.Helpers.XERSchemaInfoHelper(conString.Replace("FilePath = ", string.Empty));
                tableSchemaInfos = xer.GetXERTableColumnInfo();
            }
            else if (pathExtension.Equals(".json", StringComparison.InvariantCultureIgnoreCase))
            {
                // The JSON branch strips the prefix from the ConnectionString property rather than
                // from conString, and passes true for isJsonFile with an empty JSON string.
                tableSchemaInfos = TryToGenerateJsonTableSchemaInformation(true, string.Empty, ConnectionString.Replace("FilePath = ", string.Empty));
            }
            else
            {
                // The Excel helper is disposed when the block ends; Workbook and ExcelEngine are
                // taken from it before that and kept on this view model.
                using (var schemaInfoHelper = new Syncfusion.Dashboard.Base.Data.Helpers.ExcelSchemaInfoHelper(conString,true))
                {
                    #region Password Request Event
                    // PopulateFiles can run on a background worker (it receives DoWorkEventArgs),
                    // so the dialog is created and shown through the dispatcher. Invoke is
                    // synchronous, so the handler returns only after the dialog has closed and any
                    // new password has been stored.
                    schemaInfoHelper.PasswordRequired += (objt, arguement) =>
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.Background,
                        new Action(() =>
                        {
                            // A closed window cannot be shown again, so each request gets a new
                            // password window.
                            ExcelPasswordBox = new ExcelPasswordBox();
                            ExcelPasswordBox.btnOk.Click += (senders, er) =>
                            {
                                // OK copies the typed password; Cancel clears it, which makes the
                                // check below skip updating the helper, the model and the event
                                // arguments.
                                this.Password = ExcelPasswordBox.ExcelPassword.Password;
                                ExcelPasswordBox.Close();
                            };

                            ExcelPasswordBox.btnCancel.Click += (argu, e) =>
                            {
                                this.Password = string.Empty;
                                ExcelPasswordBox.Close();
                            };

                            ExcelPasswordBox.ShowDialog();

                            // A non-empty password is written to the helper, to the file model so
                            // later ConnectionParameters reads carry it, and to the event
                            // arguments; an empty one leaves all three unchanged.
                            if (!string.IsNullOrEmpty(this.Password))
                            {
                                schemaInfoHelper.PasswordString = this.Password;
                                this.Model.FileViewModel.Model.Password = this.Password;
                                arguement.NewPassword = this.Password;
                            }
                        }));
                    };
                    #endregion                                                

                    // Schemas are populated only after the handler is attached, so a protected
                    // workbook can prompt for its password during this call.
                    schemaInfoHelper.PopulateSchemas();
                    this.Workbook = schemaInfoHelper.Workbook;
                    this.ExcelEngine = schemaInfoHelper.ExcelEngine;
                  
                    // If every sheet has no columns, including the case of no sheets since All is
                    // true on an empty list, the worker is cancelled, an alert is shown and
                    // tableSchemaInfos is returned unchanged, which is whatever an earlier call
                    // left or null.
                    if (schemaInfoHelper.ListOfSchema.All(i => i.SchemaInfoCollection.Count == 0))
                    {
                        if (args != null)
                        {
                            args.Cancel = true;
                        }

                        AlertBox.Show("No columns were found in the selected work sheet.", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        return tableSchemaInfos;
                    }                

                    tableSchemaInfos = schemaInfoHelper.ListOfSchema;
                }
            }
            return tableSchemaInfos;
        }

        /// <summary>
        /// Tries to generate json table schema information based on source.
        /// </summary>
        /// <param name="isJsonFile">Represents json file.</param>
        /// <param name="jsonstring">Represents json string.</param>
        /// <param name="connectionPath">Represents connection path.</param>
        /// <returns>Returns list of schema info</returns>        
        public List<SchemaInfo> TryToGenerateJsonTableSchemaInformation(bool isJsonFile, string jsonstring, string connectionPath)
        {
            // Starts from the cached jsonDataInfo, passes it by ref to the overload below, and on
            // success converts its resultant tables into schema nodes. On failure an empty list is
            // returned and the cache keeps its earlier value, because the overload does not touch
            // the ref argument when it fails.
            JsonDataInfo jsonInformation = jsonDataInfo;
            List<SchemaInfo> schemaInformation = new List<SchemaInfo>();
            JsonConnectionDetails jsonConnectionDetails = JsonDataProvider.GetJsonConnectionDetails(isJsonFile, jsonstring, connectionPath);
            if (this.TryToGenerateJsonTableSchemaInformation(jsonConnectionDetails, ref jsonInformation))
            {
                // The overload has already assigned jsonDataInfo; this line stores the same
                // instance again before the conversion reads it.
                jsonDataInfo = jsonInformation;
                schemaInformation = JsonDataInfo.GetTableSchemaInfoCollection(jsonDataInfo.ResultantJsonTables);
                return schemaInformation;
            }
            else
            {
                return schemaInformation;
            }
        }

        /// <summary>
        /// Test sql connection
        /// </summary>
        public async Task TestSqlConnectionAsync()
        {
            // An empty test connection string is reported as a missing database name and the
            // method returns before any connection attempt.
            if (string.IsNullOrEmpty(this.Model.SqlViewModel.TestConnectionString))
            {
                this.IsFirstCall = true;
                IsConnectionSuccess = false;

                AlertBox.Show(
                        "Data base name required.",
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning,
                        MessageBoxResult.OK, MessageBoxOptions.None);

                return;
            }

            try
            {
                SqlConnection dbConnection = new SqlConnection(this.Model.SqlViewModel.TestConnectionString);
                // OpenAsync lets the UI thread keep running; the connection is closed straight
                // after opening and nothing is queried.
                await dbConnection.OpenAsync();
                dbConnection.Close();
                this.IsFirstCall = true;
                IsConnectionSuccess = true;                
            }
            catch (Exception ex)
            {
                this.IsFirstCall = true;
                IsConnectionSuccess = false;
                // Login failures are recognised by a substring of the exception message and
                // reported with a fixed credentials message; any other error shows its own
                // message.
                if (ex.Message.Contains("Login failed for user"))
                {
                    AlertBox.Show(
                        "Invalid user name or password",
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        MessageBoxResult.OK, MessageBoxOptions.None);
                }
                else
                {
                    AlertBox.Show(ex.Message,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        MessageBoxResult.OK, MessageBoxOptions.None);
                }
            }
        }

        /// <summary>
        /// Test Postgre sql connection
        /// </summary>
        public async Task TestPostgreSqlConnection()
        {
            // The test string is read once here for the checks, then read again from the view
            // model when the connection is created.
            string testConnection = this.Model.PostgreSqlViewModel.PostgreSqlTestConnectionString;
            if (string.IsNullOrEmpty(testConnection))
            {
                this.IsFirstCall = true;
                IsConnectionSuccess = false;

                AlertBox.Show(
                        "Data base name required.",
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning,
                        MessageBoxResult.OK, MessageBoxOptions.None);

                return;
            }

            // A test connection string equal to this exact text is treated as a failed test with
            // no alert shown.
            if (testConnection == "No such host is known")
            {
                this.IsFirstCall = true;
                IsConnectionSuccess = false;
                return;
            }

            try
            {
                NpgsqlConnection dbConnection = new NpgsqlConnection(this.Model.PostgreSqlViewModel.PostgreSqlTestConnectionString);
                // Open runs on a thread-pool task because it is a synchronous call; Close runs
                // after the await returns.
                await Task.Run(() =>
                {
                    dbConnection.Open();
                });

                dbConnection.Close();
                IsConnectionSuccess = true;
                this.IsFirstCall = true;
            }
            catch (Exception ex)
            {
                this.IsFirstCall = true;
                IsConnectionSuccess = false;
                // The same login-failure substring as the SQL Server test decides between the
                // fixed message and the exception's own message.
                if (ex.Message.Contains("Login failed for user"))
                {
                    AlertBox.Show(
                        "Invalid user name or password",
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        MessageBoxResult.OK, MessageBoxOptions.None);
                }
                else
                {
                    AlertBox.Show(ex.Message,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        MessageBoxResult.OK, MessageBoxOptions.None);
                }
            }
        }

        /// <summary>
        /// Test SSAS connection.
        /// </summary>
        public async Task TestSsasConnection()
        {
            try
            {
                // Connect runs on a thread-pool task with this view model's ConnectionString,
                // which is the SSAS string only while the provider type is Ssas. If Connect
                // returns without throwing but Connected is false, IsConnectionSuccess keeps its
                // previous value and no alert is shown.
                var olapServer = new Server();
                await Task.Run(() =>
                {
                    olapServer.Connect(this.ConnectionString);
                });
                this.IsFirstCall = true;
                if (olapServer.Connected)
                {
                    IsConnectionSuccess = true;
                }
            }
            catch (Exception ex)
            {
                this.IsFirstCall = true;
                IsConnectionSuccess = false;
                AlertBox.Show(
                    ex.Message,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error,
                    MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }

        /// <summary>
        /// Test Azure table storage connection.
        /// </summary>
        public void TestAzureTableStorageConnection()
        {
            try
            {
                // Only the account string is parsed; no request is sent. On failure the same ';'
                // and '=' split used in ValidateCredentials chooses the message, with a missing
                // name or key shown as a warning and any other parse error as an error.
                CloudStorageAccount.Parse(this.ConnectionString);
                this.IsFirstCall = true;
                IsConnectionSuccess = true;
            }
            catch (Exception e)
            {
                this.IsFirstCall = true;
                IsConnectionSuccess = false;
                string[] connectionString = this.ConnectionString.Split(';');                
                if (string.IsNullOrEmpty(connectionString[1].Split('=')[1]))
                {
                    AlertBox.Show("Account name required.",
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning,
                        MessageBoxResult.None, MessageBoxOptions.None);
                }
                else if (string.IsNullOrEmpty(connectionString[2].Split('=')[1]))
                {
                    AlertBox.Show("Account key required.",
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning,
                        MessageBoxResult.None, MessageBoxOptions.None);
                }
                else
                {
                    AlertBox.Show(e.Message,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        MessageBoxResult.None, MessageBoxOptions.None);
                }
            }
        }

        /// <summary>
        /// Test sales force connection
        /// </summary>
        public async Task TestSalesForceConnection()
        {
            try
            {
                // The connection string is split on commas and passed to the SOAP logon helper on
                // a thread-pool task; success means the call returned without throwing.
                await Task.Run(() =>
                    {
                        SalesForceCommonFunctions.GetSoapSalesForceLogOn(this.ConnectionString.Split(','));
                    });

                this.IsFirstCall = true;
                IsConnectionSuccess = true;
            }
            catch (Exception ex)
            {
                this.IsFirstCall = true;
                IsConnectionSuccess = false;

                // The login-failure substring check here is the same one used for the SQL Server
                // and PostgreSQL tests.
                if (ex.Message.Contains("Login failed for user"))
                {
                    AlertBox.Show(
                        "Invalid user name or password",
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        MessageBoxResult.OK, MessageBoxOptions.None);
                }
                else
                {
                    AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                }
            }                                                 
        }

        /// <summary>
        /// Test odbc ANSI sql connection
        /// </summary>
        public async Task TestOdbcAnsiSqlConnection()
        {
            try
            {
                // Uses the ANSI SQL view model's test connection string rather than the
                // ConnectionString property, and only opens and closes the connection.
                OdbcConnection dbConnection = new OdbcConnection(this.Model.OdbcAnsiSqlViewModel.TestConnectionString);
                await dbConnection.OpenAsync();
                dbConnection.Close();
                this.IsFirstCall = true;
                IsConnectionSuccess = true;                
            }
            catch (OdbcException ex)
            {
                // OdbcException is caught before the general handler, so driver errors show their
                // own message directly.
                this.IsFirstCall = true;
                IsConnectionSuccess = false;
                AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
            }
            catch (Exception ex)
            {
                this.IsFirstCall = true;
                IsConnectionSuccess = false;
                // Only this one HResult value gets the fixed server-not-found text; every other
                // exception shows its message.
                if (ex.HResult == -2146232060)
                {
                    AlertBox.Show(
                        "Server not found or was not accessible.",
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                AlertBox.Show(ex.Message,
                MessageBoxButton.OK,
                MessageBoxImage.Error,
                MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }


        /// <summary>
        /// Test odbc connection.
        /// </summary>
        public async Task TestOdbcConnection()
        {
            // Every ODBC DBMS type except Hive is tested by opening an OdbcConnection on a
            // thread-pool task; Hive is tested with an HqlConnection and a query instead.
            if (this.Model.OdbcViewModel.ODBCModel.SelectedDbmsType != OdbcDbmsType.Hive)
            {
                try
                {
                    OdbcConnection dbConnection = new OdbcConnection(this.Model.OdbcViewModel.ConnectionString);
                    await Task.Run(() =>
                    {
                        dbConnection.Open();
                    });
                    dbConnection.Close();
                    IsConnectionSuccess = true;
                    this.IsFirstCall = true;
                }
                catch (OdbcException ex)
                {
                    this.IsFirstCall = true;
                    IsConnectionSuccess = false;
                    AlertBox.Show(ex.Message,MessageBoxButton.OK,MessageBoxImage.Error,MessageBoxResult.OK, MessageBoxOptions.None);
                }
                catch (Exception ex)
                {
                    this.IsFirstCall = true;
                    IsConnectionSuccess = false;
                    // As in the ANSI SQL test, one HResult value is replaced by a fixed
                    // server-not-found message.
                    if (ex.HResult == -2146232060)
                    {
                        AlertBox.Show(
                            "Server not found or was not accessible.",
                            MessageBoxButton.OK,
                            MessageBoxImage.Error,
                            MessageBoxResult.OK, MessageBoxOptions.None);

                        return;
                    }

                    AlertBox.Show(ex.Message,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        MessageBoxResult.OK, MessageBoxOptions.None);
                }
            }
            else
            {
                //// If Spark-SQL (Thrift Server)
                HqlConnection hqlDbConnection = null;
                // The ODBC connection string uses the same comma-separated layout as the schema
                // code: field 0 first, field 1 parsed as an integer, field 2 choosing HiveServer1
                // when it is 0.
                string[] sparkConnectionString = this.Model.OdbcViewModel.ConnectionString.Split(',');
                try
                {
                    // Secure login decides whether fields 4 and 5 are passed, so with secure login
                    // the string needs at least six fields.
                    if (this.Model.OdbcViewModel.ODBCModel.OdbcHiveViewModel.IsSecureLogin)
                    {
                        hqlDbConnection = new HqlConnection(
                       sparkConnectionString[0],
                       Convert.ToInt32(sparkConnectionString[1], CultureInfo.InvariantCulture),
                       Convert.ToInt32(sparkConnectionString[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2,
                       sparkConnectionString[4],
                       sparkConnectionString[5]);
                    }
                    else
                    {
                        hqlDbConnection = new HqlConnection(
                        sparkConnectionString[0],
                        Convert.ToInt32(sparkConnectionString[1], CultureInfo.InvariantCulture),
                        Convert.ToInt32(sparkConnectionString[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2);
                    }

                    await Task.Run(() =>
                    {
                        hqlDbConnection.Open();
                    });

                    // After opening, SHOW DATABASES runs synchronously on the calling thread, and
                    // any exception from it lands in the same catch.
                    HqlCommand hqlCmd = new HqlCommand("SHOW DATABASES", hqlDbConnection);
                    hqlCmd.ExecuteNonQuery();
                    hqlDbConnection.Close();
                    IsConnectionSuccess = true;
                    this.IsFirstCall = true;
                }
                catch (Exception ex)
                {
                    
                    this.IsFirstCall = true;
                    IsConnectionSuccess = false;
                    // A HiveServer1 query failure is matched by its exact message and, like errors
                    // not otherwise matched, shows the generic server message; one HResult value
                    // gets an uninitialised-connection-string message instead.
                    if (ex.Message.Equals("Could not execute the query in HiveServer, try using HiveServer2"))
                    {
                        AlertBox.Show(
                               "There is a problem in connecting the server.",
                               MessageBoxButton.OK,
                               MessageBoxImage.Error,
                               MessageBoxResult.OK,
                               MessageBoxOptions.None);
                    }
                    else if (ex.HResult == -2146233080)
                    {
                        AlertBox.Show(
                            "The Connection string property has not been initialized.",
                            MessageBoxButton.OK,
                            MessageBoxImage.Error,
                            MessageBoxResult.None, MessageBoxOptions.None);
                    }
                    else{
                        AlertBox.Show(
                            "There is a problem in connecting the server.", MessageBoxButton.OK,MessageBoxImage.Error,MessageBoxResult.OK, MessageBoxOptions.None);
                    }
                }
            }
        }

        /// <summary>
        /// Test Hive connection.
        /// </summary>
        public async Task TestHiveConnection()
        {
            // The direct Hive string is split before the try, using the same comma-separated
            // layout as the ODBC Hive case.
            string[] hiveConnectionString = this.Model.HiveViewModel.HiveConnectionString.Split(',');
            try
            {
                HqlConnection hqlDbConnection;
                // The secure-login flag on the Hive model chooses the five-argument constructor
                // that reads fields 4 and 5.
                if (this.Model.HiveViewModel.Model.IsSecureLogin)
                {
                    hqlDbConnection = new HqlConnection(
                        hiveConnectionString[0],
                        Convert.ToInt32(hiveConnectionString[1], CultureInfo.InvariantCulture),
                        Convert.ToInt32(hiveConnectionString[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2,
                        hiveConnectionString[4],
                        hiveConnectionString[5]);
                }
                else
                {
                    hqlDbConnection = new HqlConnection(
                        hiveConnectionString[0],
                        Convert.ToInt32(hiveConnectionString[1], CultureInfo.InvariantCulture),
                        Convert.ToInt32(hiveConnectionString[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2);
                }

                await Task.Run(() =>
                {
                    hqlDbConnection.Open();
                });

                // SHOW DATABASES confirms that the opened connection can run a query before the
                // test counts as successful.
                HqlCommand hqlCmd = new HqlCommand("SHOW DATABASES", hqlDbConnection);
                hqlCmd.ExecuteNonQuery();
                hqlDbConnection.Close();
                IsConnectionSuccess = true;
                this.IsFirstCall = true;
            }
            catch (Exception ex)
            {
                this.IsFirstCall = true;
                IsConnectionSuccess = false;
                // For one HResult value, a message containing "Authentication failed for user",
                // with either no inner exception or an inner exception whose text contains "No
                // connection could be made", shows a credentials message with OK and Cancel
                // buttons; other errors with that HResult show the generic server message.
                if (ex.HResult == -2146233088)
                {
                    if ((ex.InnerException == null || ex.InnerException.ToString().Contains("No connection could be made"))
                        && ex.Message.Contains("Authentication failed for user"))
                    {
                        AlertBox.Show(
                        "Invalid user name or password",
                        MessageBoxButton.OKCancel,
                        MessageBoxImage.Error,
                        MessageBoxResult.OK, MessageBoxOptions.None);
                    }
                    else
                    {
                        AlertBox.Show(
                            "There is a problem in connecting the server.", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }
                }
                else if (ex.Message.Equals("Could not execute the query in HiveServer, try using HiveServer2"))
                {
                    AlertBox.Show("There is a problem in connecting the server.",
                                MessageBoxButton.OK,
                                MessageBoxImage.Error,
                                MessageBoxResult.OK, MessageBoxOptions.None);
                }
                else if (ex.HResult == -2146233080)
                {
                    AlertBox.Show(
                        "The Connection string property has not been initialized.",
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        MessageBoxResult.None, MessageBoxOptions.None);
                }else{
                    AlertBox.Show(
                            "There is a problem in connecting the server.",
                            MessageBoxButton.OK,
                            MessageBoxImage.Error,
                            MessageBoxResult.OK, MessageBoxOptions.None);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Tries to generate json table schema information.
        /// </summary>
        /// <param name="jsonConnectionDetails">Represents json connection details.</param>
        /// <param name="jsonDataInformation">Represents json data information.</param>
        /// <returns>Returns true if success else false</returns>        
        internal bool TryToGenerateJsonTableSchemaInformation(JsonConnectionDetails jsonConnectionDetails, ref JsonDataInfo jsonDataInformation)
        {
            // Validation errors from GetValidJsonObject are shown and make the method return false
            // before any schema work; exceptions after this point other than OutOfMemoryException
            // reach the caller.
            try
            {
                JsonDataProvider.GetValidJsonObject(jsonConnectionDetails);
            }
            catch (Exception jsonError)
            {
                AlertBox.Show(jsonError.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                return false;
            }

            // The full table info is kept in resultJsonTableInfo because the out-of-memory path
            // trims its selected schemas in place.
            resultJsonTableInfo = JsonDataProvider.GetJsonSourceTableWithAllSchemaInfos(jsonConnectionDetails);

            ObservableCollection<Syncfusion.Dashboard.Json.Base.Schema.JsonTableInfo> filteredJsonTableInfos = new ObservableCollection<Syncfusion.Dashboard.Json.Base.Schema.JsonTableInfo>();
            filteredJsonTableInfos.Add(resultJsonTableInfo);
            try
            {
                jsonDataInformation = new JsonDataInfo
                {
                    JsonTableInfoCollection = filteredJsonTableInfos,
                    ResultantJsonTables = JsonDataProvider.GetJsonTables(jsonConnectionDetails, filteredJsonTableInfos)
                };
            }
            catch (OutOfMemoryException)
            {
                // On OutOfMemoryException the selected schemas are cut down by
                // CompressResultantJsonTableSchemas and table generation runs once more; if the
                // retry also fails the exception propagates.
                filteredJsonTableInfos.Clear();
                CompressResultantJsonTableSchemas();
                filteredJsonTableInfos.Add(resultJsonTableInfo);
                jsonDataInformation = new JsonDataInfo
                {
                    JsonTableInfoCollection = filteredJsonTableInfos,
                    ResultantJsonTables = JsonDataProvider.GetJsonTables(jsonConnectionDetails, filteredJsonTableInfos)
                };
            }

            // The cache field is assigned here as well as through the ref parameter, so both hold
            // the same instance on success.
            jsonDataInfo = jsonDataInformation;
            return true;
        }

        /// <summary>
        /// This method allows resets view model.
        /// </summary>
        internal void ResetViewModel()
        {
            // Resets only the view model behind the current index, with the same grouping as
            // ConnectionTypeChanged: 0 to 3 share the file view model, 8 to 12 the ODBC one, and
            // 16 and 18 the Hive one. Any other index, including a negative one, does nothing. The
            // nested view model is used directly, so it must already exist.
            switch (this.Model.SelectedConnectionType)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    this.Model.FileViewModel.ResetViewModel();
                    break;
                case 4:
                    this.Model.SqlViewModel.ResetViewModel();
                    break;
                case 5:
                    this.Model.SsasViewModel.ResetViewModel();
                    break;
                case 6:
                    this.Model.PostgreSqlViewModel.ResetViewModel();
                    break;
                case 7:
                    this.Model.SqLiteViewModel.ResetViewModel();
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                    this.Model.OdbcViewModel.ResetViewModel();
                    break;
                case 13:
                    this.Model.OdbcAnsiSqlViewModel.ResetViewModel();
                    break;
                case 14:
                    this.Model.AzureTableStorageViewModel.ResetViewModel();
                    break;
                case 15:
                    this.Model.SalesForceViewModel.ResetViewModel();
                    break;
                case 16:
                case 18:
                    this.Model.HiveViewModel.ResetViewModel();
                    break;
                case 17:
                    // Web data is cleared through Reset rather than ResetViewModel.
                    this.Model.WebDataConnectorViewModel.Reset();
                    break;
            }
        }

        /// <summary>
        /// This method Method for setting connection type header.
        /// </summary>
        /// <param name="parameter">Represents an instance of Mainwindow</param>
        private void ConnectionTypeChanged(object parameter)
        {
            // mainWindow is used throughout the worker without a null check, so the command must
            // receive the MainWindow as its parameter.
            MainWindow mainWindow = parameter as MainWindow;
            // All switching work runs in DoWork on a BackgroundWorker; the completion handler runs
            // after DoWork ends and clears the main page's busy state.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (obje, arg) =>
            {
                // The busy indicator is shown only when a dashboard file path is set and an index
                // is selected.
                if (!string.IsNullOrEmpty(mainWindow.ViewModel.Model.FilePath) && this.Model.SelectedConnectionType >= 0)
                {
                   mainWindow.ViewModel.Model.MainPageProcessingVisibility = Visibility.Visible;                  
                }
                // The web view model's IsConnect flag is set to true on every type change, before
                // the switch and whatever the chosen index.
                this.Model.WebDataConnectorViewModel.IsConnect = true;
                switch (this.Model.SelectedConnectionType)
                {
                    case 0:
                        // Indices 0 to 3 all map to the ExcelWorkbook provider type and differ
                        // only in the IsTxt and IsCsv flags and the data provider's FileType: 0
                        // Excel, 1 CSV, 2 JSON, 3 text.
                        this.Model.ConnectionType = ConnectionProviderType.ExcelWorkbook;
                        // The file view model is created once and reused afterwards. Its reset is
                        // sent to the UI thread with a synchronous Invoke, so the flags below are
                        // set only after the reset has finished and are not replaced by it.
                        this.Model.FileViewModel = this.Model.FileViewModel == null ? new FileFormatsViewModel(new ConnectionDataProvider(), new DialogService()) : this.Model.FileViewModel;
                        Application.Current.Dispatcher.Invoke(new Action(() => 
                        {
                            this.Model.FileViewModel.ResetViewModel();
                            }));
                        this.Model.FileViewModel.IsTxt = false;
                        this.Model.FileViewModel.IsCsv = false;
                        this.Model.FileViewModel.DataProvider.FileType = Syncfusion.Dashboard.Base.Data.Connection.ConnectionModel.FileTypeInfo.Excel;
                        break;
                    case 1:
                        this.Model.ConnectionType = ConnectionProviderType.ExcelWorkbook;
                        this.Model.FileViewModel = this.Model.FileViewModel == null ? new FileFormatsViewModel(new ConnectionDataProvider(), new DialogService()) : this.Model.FileViewModel;
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            this.Model.FileViewModel.ResetViewModel();
                        }));
                        this.Model.FileViewModel.IsTxt = false;
                        // CSV is the only file index that sets IsCsv; only index 3 sets IsTxt.
                        this.Model.FileViewModel.IsCsv = true;
                        this.Model.FileViewModel.DataProvider.FileType = Syncfusion.Dashboard.Base.Data.Connection.ConnectionModel.FileTypeInfo.Csv;
                        break;
                    case 2:
                        this.Model.ConnectionType = ConnectionProviderType.ExcelWorkbook;
                        this.Model.FileViewModel = this.Model.FileViewModel == null ? new FileFormatsViewModel(new ConnectionDataProvider(), new DialogService()) : this.Model.FileViewModel;
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            this.Model.FileViewModel.ResetViewModel();
                        }));
                        this.Model.FileViewModel.IsTxt = false;
                        this.Model.FileViewModel.IsCsv = false;
                        this.Model.FileViewModel.DataProvider.FileType = Syncfusion.Dashboard.Base.Data.Connection.ConnectionModel.FileTypeInfo.Json;
                        break;
                    case 3:
                        this.Model.ConnectionType = ConnectionProviderType.ExcelWorkbook;
                        this.Model.FileViewModel = this.Model.FileViewModel == null ? new FileFormatsViewModel(new ConnectionDataProvider(), new DialogService()) : this.Model.FileViewModel;
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            this.Model.FileViewModel.ResetViewModel();
                        }));
                        this.Model.FileViewModel.IsTxt = true;
                        this.Model.FileViewModel.IsCsv = false;
                        this.Model.FileViewModel.DataProvider.FileType = Syncfusion.Dashboard.Base.Data.Connection.ConnectionModel.FileTypeInfo.Txt;
                        break;
                    case 4:
                        this.Model.ConnectionType = ConnectionProviderType.MicrosoftSqlServer;
                        // SQL Server, SSAS and PostgreSQL view models are reused when present and
                        // reset directly on the worker thread.
                        this.Model.SqlViewModel = this.Model.SqlViewModel == null ? new SqlUserControlViewModel(new ConnectionDataProvider()) : this.Model.SqlViewModel;
                        this.Model.SqlViewModel.ResetViewModel();
                        break;
                    case 5:
                        this.Model.ConnectionType = ConnectionProviderType.Ssas;
                        this.Model.SsasViewModel = this.Model.SsasViewModel == null ? new SsasUserControlViewModel(new ConnectionDataProvider()) : this.Model.SsasViewModel;
                        this.Model.SsasViewModel.ResetViewModel();
                        break;
                    case 6:
                        this.Model.ConnectionType = ConnectionProviderType.PostgreSQL;
                        this.Model.PostgreSqlViewModel = this.Model.PostgreSqlViewModel == null ? new PostgreSqlUserControlViewModel(new ConnectionDataProvider()) : this.Model.PostgreSqlViewModel;
                        this.Model.PostgreSqlViewModel.ResetViewModel();
                        break;
                    case 7:
                        this.Model.ConnectionType = ConnectionProviderType.SQLite;
                        this.Model.SqLiteViewModel = this.Model.SqLiteViewModel == null ? new SqLiteViewModel() : this.Model.SqLiteViewModel;
                        // SQLite, like the file view model, is reset through a synchronous
                        // dispatcher call.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            this.Model.SqLiteViewModel.ResetViewModel();
                        })); 
                        break;
                    case 8:
                        this.Model.ConnectionType = ConnectionProviderType.Odbc;
                        // ODBC always receives a new view model for the chosen DBMS type, and the
                        // DBMS type is also stored on the model because ConnectionParameters reads
                        // it from there.
                        this.Model.OdbcViewModel = new OdbcUserControlViewModel(OdbcDbmsType.MicrosoftSqlServer);
                        this.Model.OdbcDbmsType = OdbcDbmsType.MicrosoftSqlServer;
                        this.Model.OdbcViewModel.ResetViewModel();
                        break;
                    case 9:
                        this.Model.ConnectionType = ConnectionProviderType.Odbc;
                        this.Model.OdbcViewModel = new OdbcUserControlViewModel(OdbcDbmsType.MySql);
                        this.Model.OdbcDbmsType = OdbcDbmsType.MySql;
                        this.Model.OdbcViewModel.ResetViewModel();
                        break;
                    case 10:
                        this.Model.ConnectionType = ConnectionProviderType.Odbc;
                        this.Model.OdbcViewModel = new OdbcUserControlViewModel(OdbcDbmsType.Oracle);
                        this.Model.OdbcDbmsType = OdbcDbmsType.Oracle;
                        this.Model.OdbcViewModel.ResetViewModel();
                        break;
                    case 11:
                        this.Model.ConnectionType = ConnectionProviderType.Odbc;
                        this.Model.OdbcViewModel = new OdbcUserControlViewModel(OdbcDbmsType.Hive);
                        this.Model.OdbcDbmsType = OdbcDbmsType.Hive;
                        this.Model.OdbcViewModel.ResetViewModel();
                        break;
                    case 12:
                        this.Model.ConnectionType = ConnectionProviderType.Odbc;
                        this.Model.OdbcViewModel = new OdbcUserControlViewModel(OdbcDbmsType.MsAccess);
                        // MS Access also gets a fresh Access sub-view model before the reset.
                        this.Model.OdbcViewModel.ODBCModel.MsAccessViewModel = new OdbcMSAccessUserControlViewModel();
                        this.Model.OdbcDbmsType = OdbcDbmsType.MsAccess;
                        this.Model.OdbcViewModel.ResetViewModel();
                        break;
                    case 13:
                        this.Model.ConnectionType = ConnectionProviderType.OdbcAnsiSql;
                        this.Model.OdbcAnsiSqlViewModel = this.Model.OdbcAnsiSqlViewModel == null ? new OdbcAnsiSqlUserControlViewModel() : this.Model.OdbcAnsiSqlViewModel;
                        this.Model.OdbcAnsiSqlViewModel.ResetViewModel();
                        break;
                    case 14:
                        this.Model.ConnectionType = ConnectionProviderType.AzureTableStorage;
                        this.Model.AzureTableStorageViewModel = this.Model.AzureTableStorageViewModel == null ? new AzureTableStorageViewModel(new ConnectionDataProvider()) : this.Model.AzureTableStorageViewModel;
                        this.Model.AzureTableStorageViewModel.ResetViewModel();
                        break;
                    case 15:
                        this.Model.ConnectionType = ConnectionProviderType.SalesForce;
                        this.Model.SalesForceViewModel = this.Model.SalesForceViewModel == null ? new SalesForceUserControlViewModel(new ConnectionDataProvider()) : this.Model.SalesForceViewModel;
                        this.Model.SalesForceViewModel.ResetViewModel();
                        // The default login URL is assigned after ResetViewModel, so it is the
                        // value left in place.
                        this.Model.SalesForceViewModel.Model.Url = "https://login.salesforce.com";
                        break;
                    case 16:
                        this.Model.ConnectionType = ConnectionProviderType.Hive;
                        this.Model.HiveViewModel = this.Model.HiveViewModel == null ? new HiveUserControlViewModel(new ConnectionDataProvider()) : this.Model.HiveViewModel;
                        this.Model.HiveViewModel.ResetViewModel();
                        // Index 16 sets the port field to 10001 after the reset; index 18 shares
                        // the same Hive view model and sets 10000.
                        this.Model.HiveViewModel.Model.PortNumber = "10001";
                        break;
                    case 17:
                        this.Model.ConnectionType = ConnectionProviderType.WebData;
                        this.Model.WebDataConnectorViewModel = this.Model.WebDataConnectorViewModel == null ? new WebDataConnectorViewModel() : this.Model.WebDataConnectorViewModel;
                        this.Model.WebDataConnectorViewModel.Reset();
                        break;
                    case 18:
                        this.Model.ConnectionType = ConnectionProviderType.Hive;
                        this.Model.HiveViewModel = this.Model.HiveViewModel == null ? new HiveUserControlViewModel(new ConnectionDataProvider()) : this.Model.HiveViewModel;
                        this.Model.HiveViewModel.ResetViewModel();
                        this.Model.HiveViewModel.Model.PortNumber = "10000";
                        break;
                }

                // Dashboard information is cleared before any reload, so nothing from the previous
                // type remains if the reload below is skipped.
                mainWindow.ViewModel.Model.DashboardInformation = null;

                // Dashboards are reloaded only when CollectionOfSydxPresent has entries, a file
                // path is set and an index is selected; the reload runs on this worker thread.
                if (mainWindow.ViewModel.Model.CollectionOfSydxPresent?.Count > 0 && !string.IsNullOrEmpty(mainWindow.ViewModel.Model.FilePath) && this.Model.SelectedConnectionType >= 0)
                {
                    mainWindow.ViewModel.GetDashboardandDataSourceInformations(mainWindow.ViewModel.Model.CollectionOfSydxPresent);                    
                }
            };
            worker.RunWorkerCompleted += (obje, arg) => 
            {
                // Runs after DoWork; the warning text is rebuilt from the new header, so index 4
                // gives "Microsoft SQL Server connections not found in the selected dashboards."
                // followed by the rest of the sentence.
                mainWindow.ViewModel.Model.MainPageProcessingVisibility = Visibility.Collapsed; 
                this.WarningMessageForNoDashboards = this.GetConnectionTypeHeader() + " connections not found in the selected dashboards. Please try choosing another connection type or a different set of dashboards. ";
            };
            worker.RunWorkerAsync(this);
        }

        /// <summary>
        /// This method allows user to update unique columns name.
        /// </summary>
        /// <param name="schema">Represents an instance of SchemaInfo.</param>
        /// <param name="schemaList">Represents an instance of schema info list.</param>
        /// <param name="connectionType">Represents an instance of connection provider type.</param>
        /// <param name="odbcDmsType">Represents an instance of odbc dbms type.</param>
        /// <param name="connectionString">Represents an instance of connectionstring</param>
        /// <returns> SchemaInfo </returns>
        private SchemaInfo UpdateUniqueColumnNames(SchemaInfo schema, List<SchemaInfo> schemaList, ConnectionProviderType connectionType, OdbcDbmsType odbcDmsType, string connectionString)
        {
            // The node is compared only with list entries that share its Key; with none, it is
            // returned as is, without cloning or re-keying its children.
            var existingSchema = schemaList.Where(item => item.Key == schema.Key).ToList();
            if (existingSchema.Count > 0)
            {
                schema = schema.Clone() as SchemaInfo;
                // A clash on UniqueColumnName appends the smallest free numeric suffix to both
                // unique name and caption; for example, with Orders and Orders_1 already present
                // under the same key, _1 is taken, _2 is free, and the result is Orders_2.
                if (existingSchema.Any(x => x.UniqueColumnName == schema.UniqueColumnName))
                {
                    int i = 1;
                    while (true)
                    {
                        if (!existingSchema.Any(x => x.UniqueColumnName == schema.UniqueColumnName + "_" + i))
                        {
                            break;
                        }

                        i++;
                    }

                    schema.UniqueColumnName = schema.UniqueColumnName + "_" + i;
                    schema.Caption = schema.Caption + "_" + i;
                }

                // Children of the clone are re-keyed even without a clash: each gets the parent's
                // unique name, an underscore and its column name through HideComma, a new key from
                // RelationalEngine.GetKey, and the clone as parent with the clone's parent key.
                schema.SchemaInfoCollection.ForEach(k =>
                {
                    k.UniqueColumnName = MainwindowDataProvider.HideComma(schema.UniqueColumnName + "_" + k.ColumnName);
                    k.Key = RelationalEngine.GetKey(connectionType, odbcDmsType, schema.UniqueColumnName, k.ColumnName, connectionString);
                    k.Parent = schema;
                    k.ParentKey = schema.ParentKey;
                    // For ODBC Oracle the separator becomes a dot instead of an underscore; this
                    // check reads the screen's current provider type rather than the
                    // connectionType argument.
                    if (this.Model.ConnectionType == ConnectionProviderType.Odbc && odbcDmsType == OdbcDbmsType.Oracle)
                    {
                        k.UniqueColumnName = MainwindowDataProvider.HideComma(schema.UniqueColumnName + "." + k.ColumnName);
                    }
                });
            }

            return schema;
        }

        /// <summary>
        /// This method compress resultant json table schemas.
        /// </summary>
        private void CompressResultantJsonTableSchemas()
        {
            ObservableCollection<Syncfusion.Dashboard.Json.Base.Schema.JsonSchemaInfo> compressedJsonDataSchemaInformation = new ObservableCollection<Syncfusion.Dashboard.Json.Base.Schema.JsonSchemaInfo>();
            // Keeps only the first two selected schemas; with fewer than two, the selection is
            // replaced by an empty collection.
            if (resultJsonTableInfo.SelectedJsonSchemas.Count >= 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    compressedJsonDataSchemaInformation.Add(resultJsonTableInfo.SelectedJsonSchemas[i]);
                }
            }

            resultJsonTableInfo.SelectedJsonSchemas = compressedJsonDataSchemaInformation;
        }
        #endregion
    }
}
