/*
 * Backs the ODBC connection form for OdbcDbmsType.MsSql. It holds the server, credential and
 * database fields inherited from ConnectionParameter, checks them, and builds ODBC connection
 * strings from them. The load commands fill ServerNames and Databases through the injected
 * IConnectionProvider, and lower IsLoaded while a fetch runs. Databases are listed with
 * ConnectionStringWithoutDatabase, which uses integrated security or a user id and password
 * depending on IsTrustedConnection. The full string is rebuilt by ConnectionStringGenerator on
 * each read of OdbcMsSqlConnectionString, and SetPropertiesFromDnsInfo seeds the fields from a
 * registry key after ResetViewModel clears them.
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
    public class OdbcMsSqlUserControlViewModel : ConnectionParameter, IConnectionViewModel
    {
        /// <summary>
        /// Starts true, the idle state; each fetch sets it false only while it runs.
        /// </summary>
        private bool isLoaded = true;
        public OdbcMsSqlUserControlViewModel(IConnectionProvider connectionProvider)
        {
            ConnectionProvider = connectionProvider;
            LoadServerCommand = new RelayCommand(LoadServerNames);
            LoadDatabaseCommand = new RelayCommand(LoadDatabases);
        }

        private bool validateFields;
        private ObservableCollection<string> databases;
        private ObservableCollection<string> serverNames;
        private string connectionString;

        #region Properties

        /// <summary>
        /// Holds the result of ValidateFieldValues. The setter raises no change notification, so
        /// bindings see a new value only when they read it again.
        /// </summary>
        public bool ValidateField
        {
            get { return validateFields; }
            set { validateFields = value; }
        }

        public ObservableCollection<string> ServerNames
        {
            get { return serverNames; }
            private set
            {
                serverNames = value;
                OnPropertyChanged("ServerNames");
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

        public bool IsLoaded
        {
            get { return isLoaded; }
            set
            {
                isLoaded = value;
                OnPropertyChanged("IsLoaded");
            }
        }

        /// <summary>
        /// Every read rebuilds the string through GetDataConnectionString, which writes it back
        /// through the setter. The setter raises the change under the name ConnectionString, not
        /// under this property's name.
        /// </summary>
        public string OdbcMsSqlConnectionString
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

        public RelayCommand LoadDatabaseCommand { get; set; }
        public RelayCommand LoadServerCommand { get; set; }

        /// <summary>
        /// With IsTrustedConnection, DriverName D and ServerName srv, this yields
        /// Driver={D};Integrated Security=true;Server=srv;MARS_Connection=yes; otherwise Uid and
        /// Pwd take the place of the integrated-security part. No Database key is added, so the
        /// string can list databases before one is chosen.
        /// </summary>
        public override string ConnectionStringWithoutDatabase
        {
            get
            {
                if (IsTrustedConnection)
                    return "Driver={" + DriverName + "};" +
                           "Integrated Security=true;" +
                           "Server=" + ServerName + ";" +
                           "MARS_Connection=yes;";
                return "Driver={" + DriverName + "};" +
                       "Uid=" + UserName + ";" +
                       "Pwd=" + Password + ";" +
                       "Server=" + ServerName + ";" +
                       "MARS_Connection=yes;";
            }
        }

        private IConnectionProvider ConnectionProvider { get; set; }

        #endregion

        #region Override Methods

        /// <summary>
        /// Sets ValidateField without showing alerts. Database is always required here, unlike the
        /// test-connection path of IsInvalidConnectionString.
        /// </summary>
        public override void ValidateFieldValues()
        {
            // The user name and password are required only for untrusted connections.
            ValidateField = !string.IsNullOrEmpty(ServerName) &&
                            (IsTrustedConnection || (!string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password))) && !string.IsNullOrEmpty(Database);
        }

        /// <summary>
        /// Shows one alert for the first failed check and returns true; returns false when all
        /// checks pass. The order is server, then credentials for untrusted connections (both empty
        /// gives a combined message before the single-field ones), then Database. The Database
        /// check is skipped when isTestConnection is true, so a test can run before a database is
        /// picked.
        /// </summary>
        public override bool IsInvalidConnectionString(bool isTestConnection)
        {

            if (string.IsNullOrEmpty(ServerName))
            {
                AlertBox.Show("Server name should not be empty", "Dashboard",
                   MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }


            if (!IsTrustedConnection)
            {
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
        /// Clears all fields first, so values the key lacks stay empty and a null key leaves the
        /// model reset. Names are matched exactly and case-sensitively, and Trusted_Connection
        /// counts as trusted only for the exact text Yes. No password is read, and the user name
        /// comes from LastUser.
        /// </summary>
        public override void SetPropertiesFromDnsInfo(RegistryKey reg)
        {
            ResetViewModel();
            if (reg == null) return;
            foreach (string key in reg.GetValueNames())
            {
                if (key == "Server")
                    ServerName = reg.GetValue(key).ToString();

                if (key == "Trusted_Connection")
                    IsTrustedConnection = reg.GetValue(key).ToString() == "Yes";

                if (key == "LastUser")
                    UserName = reg.GetValue(key).ToString();

                if (key == "Database")
                    Database = reg.GetValue(key).ToString();
            }
        }

        public void GetDataConnectionServerNames()
        {
            // IsLoaded is lowered around the provider call so the view can show the list as
            // loading.
            IsLoaded = false;
            ServerNames = ConnectionProvider.GetDataProviderServerNames(ConnectionProviderType.Odbc, OdbcDbmsType.MsSql);
            IsLoaded = true;
        }

        public void GetDataConnectionDatabases()
        {
            Databases = ConnectionProvider.GetDataProviderDatabases(ConnectionStringWithoutDatabase, ConnectionProviderType.Odbc, OdbcDbmsType.MsSql);
            // A null result shows nothing; only a non-null empty list prompts the user to type the
            // database name.
            if (Databases != null && Databases.Count == 0)
                AlertBox.Show("Either read permission is restricted for the user or there is no database found in the server. If read permission is restricted, type the database name manually.",
                              System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.None);
        }

        public void GetDataConnectionString()
        {
            // MainWindowViewModel gathers the parameters from this model, and a new
            // ConnectionStringGenerator turns them into the string with the Odbc and MsSql
            // selectors. Assigning the result raises change notification.
            var connectionParameters = MainWindowViewModel.GetConnectionParameters(this);

            var connectionEditor = new ConnectionStringGenerator();

            OdbcMsSqlConnectionString = connectionEditor.GetConnectionString(connectionParameters, ConnectionProviderType.Odbc, OdbcDbmsType.MsSql);
        }

        /// <summary>
        /// Cube retrieval is not supported for this source; any call throws NotSupportedException.
        /// </summary>
        public void GetCube()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Clearing AuthenticationType and IsTrustedConnection puts the form back into user id and
        /// password mode.
        /// </summary>
        internal override void ResetViewModel()
        {
            ServerName = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            Database = string.Empty;
            AuthenticationType = 0;
            IsTrustedConnection = false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Command handler; the parameter is ignored.
        /// </summary>
        private void LoadServerNames(object command)
        {
            GetDataConnectionServerNames();
        }

        /// <summary>
        /// Repeats the server and credential checks of IsInvalidConnectionString but leaves out the
        /// Database check, because this list is what lets the user choose a database.
        /// </summary>
        private void LoadDatabases(object command)
        {
            var odbcConnectionString = ConnectionStringWithoutDatabase;
            if (string.IsNullOrEmpty(ServerName))
            {
                AlertBox.Show("Server name should not be empty", "Dashboard",
                   MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            if (!IsTrustedConnection)
            {
                if (string.IsNullOrEmpty(Password) && string.IsNullOrEmpty(UserName))
                {
                    AlertBox.Show("Please fill the server credentials", "Please fill the server credentials",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return ;

                }
                if (string.IsNullOrEmpty(Password))
                {
                    AlertBox.Show("Password must not be empty", "Password must not be empty", MessageBoxButton.OK,
                        MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return ;
                }
                if (string.IsNullOrEmpty(UserName))
                {
                    AlertBox.Show("Username must not be empty", "Username must not be empty", MessageBoxButton.OK,
                        MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return ;
                }

            }
            // The list is fetched with ConnectionStringWithoutDatabase, which leaves out the
            // database. The server-level string is only tested here for being non-empty.
            if (!string.IsNullOrEmpty(odbcConnectionString))
            {
                IsLoaded = false;
                try
                {
                    GetDataConnectionDatabases();
                }
                catch (Exception e)
                {
                    // IsLoaded is restored before the alert and the return, so the view does not
                    // stay busy after a failure. One particular HResult is shown as a
                    // server-not-found message; any other exception is shown by its own message.
                    IsLoaded = true;
                    AlertBox.Show(e.HResult == -2146232060 ? "Server not found or was not accessible." : e.Message, "Dashboard", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }
                IsLoaded = true;
            }
        }

        #endregion

    }
}
