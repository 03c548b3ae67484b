using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;

using System.Threading.Tasks;
using System.Windows.Input;

using Microsoft.Win32;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.DataConnection.DataProvider;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.Helpers;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.Localization;
using System.Windows;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Odbc Microsoft SqlServer 
    /// </summary>
    public class OdbcMsSqlUserControlViewModel : ConnectionParameter, IConnectionViewModel
    {
        #region Private Fields

        /// <summary>
        /// Holds the value to indicate all values are valid or not.
        /// </summary>
        private bool _validateFields = false;

        /// <summary>
        /// Holds the database list
        /// </summary>
        private ObservableCollection<string> _databases;

        /// <summary>
        /// Holds the _serverNames list
        /// </summary>
        private ObservableCollection<string> _serverNames;

        /// <summary>
        /// Holds the alert service to show
        /// </summary>
        private IAlertBoxService alertBoxService;

        /// <summary>
        /// Holds the value to store connection string for odbc mssql
        /// </summary>
        private string _connectionString = string.Empty;

        #endregion

        #region Public Properties


        /// <summary>
        /// Gets the property value to indicate the all the connection fields valid
        /// </summary>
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
        /// Gets or sets the _serverNames list.
        /// </summary>
        public ObservableCollection<string> ServerNames
        {
            get
            {
                return _serverNames;
            }
            private set
            {
                _serverNames = value;
                OnPropertyChanged("ServerNames");
            }
        }

        /// <summary>
        /// Gets the database list.
        /// </summary>
        public ObservableCollection<string> Databases
        {
            get
            {
                return _databases;
            }
            private set
            {
                _databases = value;
                OnPropertyChanged("Databases");
            }
        }

        /// <summary>
        /// Gets or sets the value to check if the View model is loaded.
        /// </summary>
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
        /// <summary>
        /// Gets the property storing Load Database Command.
        /// </summary>
        public ICommand LoadDatabaseCommand { get; set; }

        /// <summary>
        /// Gets the property storing Load Server Command.
        /// </summary>
        public ICommand LoadServerCommand { get; set; }

        /// <summary>
        /// Gets the Property Connection Provider
        /// </summary>
        private IConnectionProvider ConnectionProvider { get; set; }

        #endregion

        /// <summary>
        /// HoldvalueforIsLoaded
        /// </summary>
        private bool _isLoaded = true;

        /// <summary>
        /// Holds the value to indicate that no loading is in progress
        /// </summary>
        private bool IsFirstCall = true;

        #region Constructor
        /// <summary>
        /// Initialize the  Odbc Mssql Control View Model.
        /// </summary>
        /// <param name="connectionProvider">The connection provider.</param>
        /// <param name="alertBoxService">The alert box service.</param>
        public OdbcMsSqlUserControlViewModel(IConnectionProvider connectionProvider, IAlertBoxService alertBoxService)
        {
            // Both services are stored without checks and are used directly by the load and
            // validation methods.
            this.alertBoxService = alertBoxService;
            ConnectionProvider = connectionProvider;
            this.LoadServerCommand = new RelayCommand(this.LoadServerNames);
            this.LoadDatabaseCommand = new RelayCommand(this.LoadDatabases);
        }

        /// <summary>
        /// Loads the  Server names.
        /// </summary>
        /// <param name="command">Object Windows Input for Load Server Command.</param>
        private void LoadServerNames(object command)
        {
            // Shares IsFirstCall with LoadDatabases, so loading servers and loading databases
            // block each other. GetDataConnectionServerNames restores the flag when it
            // completes, whether or not enumeration fails.
            if (IsFirstCall)
            {
                this.IsFirstCall = false;
                this.GetDataConnectionServerNames();
            }
        }

        /// <summary>
        /// Gets the database list.
        /// </summary>
        /// <param name="command">Object parameter details.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private async void LoadDatabases(object command)
        {
            if (this.IsFirstCall)
            {
                // The string is built from the current fields before validation. It decides
                // whether loading starts, and the query lists the databases with it too.
                string connectionStringWithOutDatabase = this.ConnectionStringWithoutDatabase;
                if (string.IsNullOrEmpty(this.ServerName))
                {
                    alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageServerNameNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                // Under Windows authentication, the user name and password are not required for
                // loading.
                if (!this.IsTrustedConnection)
                {
                    if (string.IsNullOrEmpty(Password) && string.IsNullOrEmpty(UserName))
                    {
                        alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;

                    }

                    if (string.IsNullOrEmpty(Password))
                    {
                        alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                    if (string.IsNullOrEmpty(UserName))
                    {
                        alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                }

                if (!string.IsNullOrEmpty(connectionStringWithOutDatabase))
                {
                    // IsLoaded goes false for the duration of the request. On success it is reset
                    // after the try block, and on failure inside the catch before returning.
                    this.IsFirstCall = false;
                    this.IsLoaded = false;
                    try
                    {
                        await this.GetDataConnectionDatabases();
                        this.IsFirstCall = true;
                    }
                    catch (Exception ex)
                    {
                        if (Databases != null)
                            Databases.Clear();
                        this.IsLoaded = true;
                        this.IsFirstCall = true;
                        ExceptionLog.WriteExceptionLog(ex, null, "LoadDatabases", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\DataConnection\\ViewModel\\Odbc\\OdbcMsSqlUcViewModel.cs", 141);
                        // Matches one specific HResult value and swaps in the server-name error
                        // message; any other error shows its own message.
                        alertBoxService.Show((ex.HResult == -2146232060) ? ResourceWrapper.SqlServerNameError : ex.Message, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                    this.IsLoaded = true;
                }
            }
        }
        #endregion
     
        #region Public methods

        /// <summary>
        /// Check that all the mandatory fields are filled.
        /// </summary>
        public override void ValidateFieldValues()
        {
            // UserName and Password are required only without a trusted connection, matching
            // LoadDatabases and IsInvalidConnectionString.
            ValidateField = !string.IsNullOrEmpty(ServerName) && (IsTrustedConnection || (!string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password))) && !string.IsNullOrEmpty(Database);
        }

        /// <summary>
        /// Gets the connectionstring without database for Odbc OdbcMsSql.
        /// </summary>
        public override string ConnectionStringWithoutDatabase
        {
            get
            {
                if (this.IsTrustedConnection)
                {
                    // Example: with DriverName "X" and ServerName "S", this returns
                    // "Driver={X};Integrated Security=true;Server=S;MARS_Connection=yes;".
                    return "Driver={" + DriverName + "};Integrated Security=true;Server=" + ServerName + ";MARS_Connection=yes;";
                }
                else
                {
                    // Values are concatenated unescaped, so a ';' inside the user name or password
                    // ends that field early in the resulting string.
                    return "Driver={" + DriverName + "};Uid=" + UserName + ";Pwd=" + Password + ";Server=" + ServerName + ";MARS_Connection=yes;";
                }
            }
        }

        /// <summary>
        /// Gets or sets the connection string when Odbc Mssql is selected.
        /// </summary>
        public string OdbcMsSqlConnectionString
        {
            get
            {
                // Like the Hive view model, every read regenerates the string from the current
                // fields through the setter.
                GetDataConnectionString();
                return _connectionString;
            }
            set
            {
                _connectionString = value;
                // The setter raises "ConnectionString", not this property's own name, so bindings
                // to OdbcMsSqlConnectionString are not notified by it.
                OnPropertyChanged("ConnectionString");
            }
        }

        /// <summary>
        /// Check that the connection string created is valid or not.
        /// </summary>
        /// <param name="isTestConnection">Is the connection gets called for testing</param>
        /// <returns>True if the connection string is null, otherwise false</returns>
        public override bool IsInvalidConnectionString(bool isTestConnection)
        {
            if (string.IsNullOrEmpty(this.ServerName))
            {
                this.alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageServerNameNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }

            if (!this.IsTrustedConnection)
            {
                if (string.IsNullOrEmpty(this.Password) && string.IsNullOrEmpty(UserName))
                {
                    this.alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return true;
                }

                if (string.IsNullOrEmpty(this.Password))
                {
                    this.alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return true;
                }

                if (string.IsNullOrEmpty(this.UserName))
                {
                    this.alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return true;
                }
            }
            if (!isTestConnection && string.IsNullOrEmpty(this.Database))
            {
                this.alertBoxService.Show(ResourceWrapper.DatabaseNameShouldNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }
            return false;
        }

        internal override void ResetViewModel()
        {
            this.ServerName = string.Empty;
            this.UserName = string.Empty;
            this.Password = string.Empty;
            this.Database = string.Empty;
            this.AuthenticationType = 0;
            this.IsTrustedConnection = false;
        }

        /// <summary>
        /// Set DSN Information in user control View Model
        /// </summary>
        /// <param name="reg"></param>
        public override void SetPropertiesFromDnsInfo(RegistryKey reg)
        {
            // Resetting first means a DSN without a LastUser entry leaves the user name empty and
            // always clears the password.
            ResetViewModel();
            if (reg == null)
                return;
            //foreach loop which reads registry key values
            var valueNames = reg.GetValueNames();
            foreach (var key in valueNames)
            {
                if (key == "Server")
                    this.ServerName = reg.GetValue(key).ToString();

                if (key == "Trusted_Connection")
                    this.IsTrustedConnection = (reg.GetValue(key).ToString() == "Yes") ? true : false;

                if (key == "LastUser")
                    this.UserName = reg.GetValue(key).ToString();

                if (key == "Database")
                    this.Database = reg.GetValue(key).ToString();
            }
        }

        /// <summary>
        /// Gets the server names list.
        /// </summary>
        public async void GetDataConnectionServerNames()
        {
            this.IsLoaded = false;
            // Server enumeration runs on a thread-pool thread to keep the UI responsive. This is
            // an async void method, so an exception is handled here and IsLoaded and IsFirstCall
            // are restored afterwards.
            try
            {
                ObservableCollection<string> serverNames = await Task.Run<ObservableCollection<string>>(() => ConnectionProvider.GetDataProviderServerNames(ConnectionProviderType.ODBC, OdbcDbmsType.MSSQL));
                ServerNames = serverNames;
            }
            catch (Exception ex)
            {
                alertBoxService.Show(ex.Message, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
            }
            this.IsLoaded = true;
            this.IsFirstCall = true;
        }

        /// <summary>
        /// Gets the database list for the given data connection parameters.
        /// </summary>
        public async Task GetDataConnectionDatabases()
        {
            ObservableCollection<string> databases = await ConnectionProvider.GetDataProviderDatabases(ConnectionStringWithoutDatabase, ConnectionProviderType.ODBC, OdbcDbmsType.MSSQL);
            Databases = databases;
            // An empty, non-null list means the server answered but returned no databases, which
            // is reported separately from an error. A null result shows no message.
            if (Databases != null && Databases.Count == 0)
            {
                alertBoxService.Show(ResourceWrapper.RestrictedDatabaseMessage, MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }
        /// <summary>
        /// Gets the connection string for Odbc Mssql from the given data connection parameters.
        /// </summary>
        public void GetDataConnectionString()
        {
            ConnectionParameters connectionParameters = MainWindowViewModel.GetConnectionParameters(this);
            ConnectionStringGenerator generator = new ConnectionStringGenerator();
            OdbcMsSqlConnectionString = generator.GetConnectionString(connectionParameters, ConnectionProviderType.ODBC, OdbcDbmsType.MSSQL);
        }
        #endregion
        #region Private methods
        #endregion
    }
}
