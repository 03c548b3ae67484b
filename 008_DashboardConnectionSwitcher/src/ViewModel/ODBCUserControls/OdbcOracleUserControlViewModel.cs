/*
 * Backs the ODBC connection form for OdbcDbmsType.Oracle, keeping server, port, credential and
 * database fields and validating them before use. Unlike the other ODBC forms, it fetches its
 * database list with the full string from OdbcOracleConnectionString, which
 * ConnectionStringGenerator rebuilds on every read. LoadDatabaseCommand checks the server and
 * credentials, then calls the injected IConnectionProvider while IsLoaded is false.
 * SetPropertiesFromDnsInfo fills the fields from a registry key after ResetViewModel clears them.
 * Server-name listing and cube retrieval throw NotSupportedException.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using DashboardConnectionSwitcher.Alertbox;
using DashboardConnectionSwitcher.DataProvider;
using DashboardConnectionSwitcher.Helper;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;

#endregion

namespace DashboardConnectionSwitcher.ViewModel.ODBCUserControls
{
    public class OdbcOracleUserControlViewModel : ConnectionParameter, IConnectionViewModel
    {
        public OdbcOracleUserControlViewModel(IConnectionProvider connectionDataProvider)
        {
            ConnectionProvider = connectionDataProvider;
            LoadDatabaseCommand = new RelayCommand(LoadDatabases);
        }
        private bool validateFields;
        private ObservableCollection<string> databases;
        private string connectionString;
        /// <summary>
        /// Starts true, the idle state; LoadDatabases lowers it only while a fetch is running.
        /// </summary>
        private bool isLoaded = true;

        /// <summary>
        /// Unlike in the sibling view models, this setter raises change notification, so a bound
        /// view updates when ValidateFieldValues runs.
        /// </summary>
        public bool ValidateField
        {
            get { return validateFields; }
            set
            {
                validateFields = value;
                OnPropertyChanged("ValidateField");
            }
        }

        public RelayCommand LoadDatabaseCommand { get; set; }

        public bool IsLoaded
        {
            get { return isLoaded; }
            set
            {
                isLoaded = value;
                OnPropertyChanged("IsLoaded");
            }
        }

        public ObservableCollection<string> Databases
        {
            get { return databases; }
            private set
            {
                databases = value;
                OnPropertyChanged("Databases");
            }
        }

        private IConnectionProvider ConnectionProvider { get; set; }
       
        /// <summary>
        /// Reading regenerates the string through GetDataConnectionString and its setter, so each
        /// read has a side effect. The change is announced as ConnectionString.
        /// </summary>
        public string OdbcOracleConnectionString
        {
            get
            {
                GetDataConnectionString();
                return connectionString;
            }
            set
            {
                connectionString = value;
                OnPropertyChanged("ConnectionString");
            }
        }

        #region Override Methods

        /// <summary>
        /// Server, user name, password and database must all be non-empty; there is no
        /// trusted-connection or port case here.
        /// </summary>
        public override void ValidateFieldValues()
        {
            ValidateField = !string.IsNullOrEmpty(ServerName) && !string.IsNullOrEmpty(UserName) &&
                            !string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(Database);
        }

        /// <summary>
        /// Shows a single alert for the first failure and returns true. It checks the server, both
        /// credentials together, the password, the user name, and last the Database, which a test
        /// connection skips. A false result means all checks passed.
        /// </summary>
        public override bool IsInvalidConnectionString(bool isTestConnection)
        {
            if (string.IsNullOrEmpty(ServerName))
            {
                AlertBox.Show("Server name should not be empty", "Dashboard",
                   MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }
            if (string.IsNullOrEmpty(Password) && string.IsNullOrEmpty(UserName))
            {
                AlertBox.Show("Please fill the server credentials", "Please fill the server credentials",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }
            if (string.IsNullOrEmpty(Password))
            {
                AlertBox.Show("Password must not be empty", "Password must not be empty", MessageBoxButton.OK,
                    MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }

            if (string.IsNullOrEmpty(UserName))
            {
                AlertBox.Show("Username must not be empty", "Username must not be empty", MessageBoxButton.OK,
                    MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }

            if (!isTestConnection && string.IsNullOrEmpty(Database))
            {
                AlertBox.Show("Database name required.", "Dashboard",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);

                return true;
            }
            return false;
        }

        /// <summary>
        /// The reset runs first, so absent values stay cleared and a null key leaves the model
        /// reset; names are compared exactly as upper-case text. When the key has no PORT value,
        /// PortNumber keeps whatever it held before, since ResetViewModel does not set it.
        /// </summary>
        public override void SetPropertiesFromDnsInfo(RegistryKey reg)
        {
            ResetViewModel();
            if (reg == null) return;
            foreach (string key in reg.GetValueNames())
            {
                if (key == "SERVER")
                    ServerName = reg.GetValue(key).ToString();

                if (key == "PORT")
                    PortNumber = reg.GetValue(key).ToString();

                if (key == "UID")
                    UserName = reg.GetValue(key).ToString();

                if (key == "PWD")
                    Password = reg.GetValue(key).ToString();

                if (key == "DATABASE")
                    Database = reg.GetValue(key).ToString();

            }
        }

        /// <summary>
        /// Server-name listing is not offered for this source; calls throw.
        /// </summary>
        public void GetDataConnectionServerNames()
        {
            throw new NotSupportedException();
        }
        public void GetDataConnectionDatabases()
        {
            // Reading OdbcOracleConnectionString here builds the full string, database included,
            // rather than a server-only one. A non-null empty result triggers the hint to type the
            // database name by hand.
            Databases = ConnectionProvider.GetDataProviderDatabases(OdbcOracleConnectionString,ConnectionProviderType.Odbc, OdbcDbmsType.Oracle);
            if (Databases != null && Databases.Count == 0)
                AlertBox.Show("Either read permission is restricted for the user or there is no database found in the server. If read permission is restricted, type the database name manually.",
                              System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.None);
        }

        /// <summary>
        /// Collects the parameters from this model through MainWindowViewModel and passes them,
        /// with the Odbc and Oracle selectors, to a new ConnectionStringGenerator. The assignment
        /// raises change notification.
        /// </summary>
        public void GetDataConnectionString()
        {
            var connectionParameters = MainWindowViewModel.GetConnectionParameters(this);

            var connectionEditor = new ConnectionStringGenerator();

            OdbcOracleConnectionString = connectionEditor.GetConnectionString(connectionParameters, ConnectionProviderType.Odbc, OdbcDbmsType.Oracle);
        }

        /// <summary>
        /// Cube retrieval is not supported for this source; any call throws.
        /// </summary>
        public void GetCube()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Internal Methods

        internal override void ResetViewModel()
        {
            ServerName = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            Database = string.Empty;
            // ServiceName is cleared too, though SetPropertiesFromDnsInfo never sets it.
            ServiceName = string.Empty;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Applies the same server and credential checks as IsInvalidConnectionString, without the
        /// Database check, before any fetch.
        /// </summary>
        private void LoadDatabases(object obj)
        {
            if (string.IsNullOrEmpty(ServerName))
            {
                AlertBox.Show("Server name should not be empty", "Dashboard",
                   MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }
            if (string.IsNullOrEmpty(Password) && string.IsNullOrEmpty(UserName))
            {
                AlertBox.Show("Please fill the server credentials", "Please fill the server credentials",
                    MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }
            if (string.IsNullOrEmpty(Password))
            {
                AlertBox.Show("Password must not be empty", "Password must not be empty", MessageBoxButton.OK,
                    MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            if (string.IsNullOrEmpty(UserName))
            {
                AlertBox.Show("Username must not be empty", "Username must not be empty", MessageBoxButton.OK,
                    MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }
            // This read already builds the connection string once, and GetDataConnectionDatabases
            // builds it again when it reads the property.
            if (!string.IsNullOrEmpty(OdbcOracleConnectionString))
            {
                IsLoaded = false;
                try
                {
                    GetDataConnectionDatabases();
                }
                catch (Exception e)
                {
                    // IsLoaded goes back to true before the alert. One specific HResult is
                    // reported as a server-not-found message, and any other exception by its own
                    // message.
                    IsLoaded = true;
                    AlertBox.Show(e.HResult == -2146232060 ? "Server not found or was not accessible." : e.Message, "Dashboard",
                              System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }
                IsLoaded = true;
            }
        }
        #endregion
    } 
}
