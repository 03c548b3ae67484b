/*
 * Collects MySQL connection settings for an ODBC data source, checks them, and lists the databases
 * on the server. The connection fields (ServerName, PortNumber, UserName, Password, Database,
 * DriverName) are inherited from ConnectionParameter; this class adds a named pipe, a socket and
 * the database list. LoadDatabaseCommand runs LoadDataBases. That method builds a connection
 * string without a database, asks the injected IConnectionProvider for the database names and
 * stores them in Databases. SetDatabaseCommand then copies the chosen Database into the static
 * MySqlQueryHelper.DatabaseName. SetPropertiesFromDnsInfo fills the fields from a DSN registry
 * key, and IsInvalidConnectionString checks them in a fixed order before they are used.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    #region USING DIRECTIVES

    using System;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Management;
    using System.Threading.Tasks;

    using DashboardApplication.CustomControls;
    using DashboardApplication.CustomControls.AlertWindows;
    using DashboardApplication.DataConnection.DataProvider;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;

    using Microsoft.Win32;

    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;

    #endregion

    /// <summary>
    /// Because it derives from ConnectionParameter, the settings are held directly on this
    /// instance, and the override members below supply the MySQL-specific validation, reset, DSN
    /// loading and database-free connection string.
    /// </summary>
    public class OdbcMySqlUserControlViewModel : ConnectionParameter, IConnectionViewModel
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// Backing store for ValidateField. Only ValidateFieldValues writes it in this class, and
        /// its setter raises no change notification.
        /// </summary>
        private bool _validateFields;
        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Gets or sets the connection provider.
        /// </summary>
        /// <value>The connection provider.</value>
        private IConnectionProvider ConnectionProvider { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [validate field].
        /// </summary>
        /// <value><c>true</c> if [validate field]; otherwise, <c>false</c>.</value>
        public bool ValidateField
        {
            get
            {
                return _validateFields;
            }
            set
            {
                _validateFields = value;
            }
        }

        /// <summary>
        /// Gets or sets dataBases.
        /// </summary>
        /// <value>List of  dataBases.</value>
        private ObservableCollection<string> _databases;

        public ObservableCollection<string> Databases
        {
            get
            {
                return _databases;
            }
            // Only code in this assembly can replace the list, and each replacement raises a
            // change notification for Databases.
            internal set
            {
                _databases = value;
                OnPropertyChanged("Databases");
            }
        }

        /// <summary>
        /// Gets or sets the named pipe.
        /// </summary>
        /// <value>The named pipe.</value>
        private string _namedPipe;

        public string NamedPipe
        {
            get
            {
                return _namedPipe;
            }
            set
            {
                _namedPipe = value;
                OnPropertyChanged("NamedPipe");
            }
        }

        /// <summary>
        /// Gets or sets the socket.
        /// </summary>
        /// <value>The socket.</value>
        private string _socket;

        public string Socket
        {
            get
            {
                return _socket;
            }
            set
            {
                _socket = value;
                OnPropertyChanged("Socket");
            }
        }
        /// <summary>
        /// Starts true. LoadDataBases sets it false while the server is queried and back to true on
        /// both success and failure.
        /// </summary>
        private bool _isLoaded = true;
        public bool IsLoaded
        {
            get
            {
                return _isLoaded;
            }
            set
            {
                _isLoaded = value;
                OnPropertyChanged("IsLoaded");
            }
        }
        private string _connectionString;

        public string OdbcMySqlConnectionString
        {
            get
            {
                // Each read rebuilds the string from the current fields. GetDataConnectionString
                // writes the result back through the setter before the backing field is returned,
                // so the value matches the latest settings.
                GetDataConnectionString();
                return _connectionString;
            }
            set
            {
                _connectionString = value;
                OnPropertyChanged("ConnectionString");
            }
        }
        /// <summary>
        /// Gets or sets the load database command.
        /// </summary>
        /// <value>The LoadDatabase command.</value>
        public System.Windows.Input.ICommand LoadDatabaseCommand { get; set; }
        /// <summary>
        /// Gets or sets the set database command.
        /// </summary>
        /// <value> the SetDataBase command.</value>
        public System.Windows.Input.ICommand SetDatabaseCommand { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="OdbcMySqlUserControlViewModel"/> class.
        /// </summary>
        #endregion

        #region CONSTRUCTORS

        public OdbcMySqlUserControlViewModel(IConnectionProvider connectionProvider)
        {
            ConnectionProvider = connectionProvider;
            // Both commands are bound once here. LoadDataBases protects itself against overlapping
            // runs with IsFirstCall.
            LoadDatabaseCommand = new RelayCommand(LoadDataBases);
            SetDatabaseCommand = new RelayCommand(SetDataBase);
        }

        /// <summary>
        /// Re-entry guard for LoadDataBases. It is cleared when a load starts and set back to true
        /// on every exit path, so a second command issued while the asynchronous query is still
        /// running is ignored.
        /// </summary>
        private bool IsFirstCall = true;
        #endregion

        #region public
        /// <summary>
        /// Validate field for odbc
        /// </summary>
        public override void ValidateFieldValues()
        {
            // True only when server, user name, password, database and port are all non-empty. For
            // example, a blank Password gives false even when the other four are filled.
            ValidateField = !(string.IsNullOrEmpty(ServerName)) && !(string.IsNullOrEmpty(UserName)) && !(string.IsNullOrEmpty(Password)) && !(string.IsNullOrEmpty(Database)) && !(string.IsNullOrEmpty(PortNumber));
        }

        /// <summary>
        /// set database for odbc 
        /// </summary>
        /// <param name="command"></param>
        private void SetDataBase(object command)
        {
            // This writes a static property, so the chosen database is seen by any code that reads
            // MySqlQueryHelper.DatabaseName, not just by this instance.
            Syncfusion.Dashboard.Base.Helpers.MySqlQueryHelper.DatabaseName = Database;
        }
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private async void LoadDataBases(object command)
        {
            if (IsFirstCall)
            {
                IsFirstCall = false;
                // The string is built without a database name, so the listing can run before any
                // database has been chosen.
                string testConnectionString = ConnectionStringWithoutDatabase;
                if (string.IsNullOrEmpty(ServerName))
                {
                    AlertBox.Show(ResourceWrapper.DataConnectionAlertBoxMessageServerNameNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                    IsFirstCall = true;
                    return;
                }
                if (string.IsNullOrEmpty(testConnectionString))
                {
                    IsFirstCall = true;
                    return;
                }

                // From here the load is in progress. IsLoaded stays false until the awaited call
                // completes or throws.
                IsLoaded = false;
                try
                {
                    await GetDataConnectionDatabases();
                    IsFirstCall = true;
                }
                catch (Exception queryCommandException)
                {
                    // On failure, an earlier list is emptied so names from a previous server are
                    // not offered. Databases can still be null if no load has succeeded yet, hence
                    // the check.
                    if (Databases != null)
                    {
                        Databases.Clear();
                    }
                    IsLoaded = true;
                    IsFirstCall = true;
                    AlertBox.Show(queryCommandException.Message, ResourceWrapper.DataConnectionHeaderTextDashboard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                }

                IsLoaded = true;

            }
        }

        /// <summary>
        /// Gets the connection string without the database name.
        /// </summary>
        public override string ConnectionStringWithoutDatabase
        {
            get
            {
                // The string is concatenated from the fields. For example, DriverName D, server
                // db1, port 3306, user u and password p give
                // "Driver={D};Server=db1;Port=3306;uid=u;Pwd=p;".
                return "Driver={" + DriverName + "};Server=" + ServerName + ";Port=" + PortNumber + ";uid=" + UserName + ";Pwd=" + Password + ";";
            }
        }

        /// <summary>
        /// Method to set data for reset
        /// </summary>
        internal override void ResetViewModel()
        {
            Socket = string.Empty;
            NamedPipe = string.Empty;
            ServerName = string.Empty;
            // 3306 is restored as the default port, while every other field is cleared.
            PortNumber = "3306";
            UserName = string.Empty;
            Password = string.Empty;
            Database = string.Empty;
        }

        /// <summary>
        /// Invalids the connection string.
        /// </summary>
        /// <param name="isTestConnection">Indicates whether a test connection is made.</param>
        /// <returns>Indicating whether the connection string is invalid.</returns>
        public override bool IsInvalidConnectionString(bool isTestConnection)
        {
            // Checks run in a fixed order and stop at the first problem, each showing one alert:
            // server, then port, then user name and password, then database. With both user name
            // and password empty, only the combined message appears, not the two single ones.
            if (string.IsNullOrEmpty(ServerName))
            {
                AlertBox.Show(ResourceWrapper.DataConnectionAlertBoxMessageServerNameNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                return true;
            }
            if (string.IsNullOrEmpty(PortNumber))
            {
                AlertBox.Show(ResourceWrapper.DataConnectionAlertBoxMessagePortNumberNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                return true;
            }

            if (string.IsNullOrEmpty(Password) && string.IsNullOrEmpty(UserName))
            {
                AlertBox.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                return true;
            }
            else if (string.IsNullOrEmpty(Password))
            {
                AlertBox.Show(ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                return true;
            }
            else if (string.IsNullOrEmpty(UserName))
            {
                AlertBox.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                return true;
            }
            // A test connection does not need a database, so the database name is required only
            // when isTestConnection is false.
            if (!isTestConnection && string.IsNullOrEmpty(Database))
            {
                AlertBox.Show(ResourceWrapper.DatabaseNameShouldNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Method to set connection properties from dsn.
        /// </summary>
        /// <param name="reg">The reg.</param>
        public override void SetPropertiesFromDnsInfo(RegistryKey reg)
        {
            // Resetting first means any value missing from the key keeps its default; for example,
            // a key without PORT leaves 3306. A null key leaves just those defaults.
            this.ResetViewModel();
            if (reg == null)
            {
                return;
            }

            // Value names are matched by exact, case-sensitive comparison, so only upper-case
            // names such as SERVER are read, and unrecognized names are skipped.
            foreach (string item in reg.GetValueNames())
            {
                if (item == "SERVER")
                {
                    ServerName = reg.GetValue(item).ToString();
                }
                if (item == "PORT")
                {
                    PortNumber = reg.GetValue(item).ToString();
                }
                if (item == "NAMED_PIPE")
                {
                    NamedPipe = reg.GetValue(item).ToString();
                }
                if (item == "SOCKET")
                {
                    Socket = reg.GetValue(item).ToString();
                }
                if (item == "UID")
                {
                    UserName = reg.GetValue(item).ToString();
                }
                if (item == "PWD")
                {
                    Password = reg.GetValue(item).ToString();
                }
                if (item == "DATABASE")
                {
                    Database = reg.GetValue(item).ToString();
                }
            }
        }


        /// <summary>
        /// Gets the data connection string.
        /// </summary>
        public void GetDataConnectionString()
        {
            // Converts this view model's fields into ConnectionParameters and lets
            // ConnectionStringGenerator produce the ODBC MySQL string. The result is stored
            // through the OdbcMySqlConnectionString setter.
            ConnectionParameters connectionParameter = MainWindowViewModel.GetConnectionParameters(this);
            ConnectionStringGenerator connectionStringGenerator = new ConnectionStringGenerator();
            OdbcMySqlConnectionString = connectionStringGenerator.GetConnectionString(connectionParameter, ConnectionProviderType.OdbcDataConnectionProvider, OdbcDbmsType.MySql);
        }

        /// <summary>
        /// Gets the data connection databases.
        /// </summary>
        public async Task GetDataConnectionDatabases()
        {
            // Passes the string built without a database name, like the PostgreSQL view model,
            // so a database left from an earlier server does not break the listing.
            var x = await ConnectionProvider.GetDataProviderDatabases(ConnectionStringWithoutDatabase, ConnectionProviderType.OdbcDataConnectionProvider, OdbcDbmsType.MySql);
            ObservableCollection<string> collection = x;
            Databases = collection;
            // A null result is stored as is, with no alert. An empty list shows the
            // RestrictedDatabaseMessage alert.
            if (Databases != null && Databases.Count == 0)
            {
                AlertBox.Show(ResourceWrapper.RestrictedDatabaseMessage, ResourceWrapper.DataConnectionHeaderTextDashboard, System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Information, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
            }
        }

        #endregion
    }
}
