/*
 * Backs the ODBC connection form for OdbcDbmsType.MySql. It keeps server, port, credential,
 * socket, named-pipe and database fields and validates them before use. LoadDatabaseCommand asks
 * the injected IConnectionProvider for the database list using ConnectionStringWithoutDatabase,
 * and lowers IsLoaded while that runs. SetDatabaseCommand copies the chosen database into the
 * static MySqlQueryHelper.DatabaseName, which is state shared beyond this model. The full string
 * is rebuilt by ConnectionStringGenerator on each read of OdbcMySqlConnectionString, and
 * server-name listing and cube retrieval throw NotSupportedException.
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
using Syncfusion.Dashboard.Base.Helpers;

#endregion

namespace DashboardConnectionSwitcher.ViewModel.ODBCUserControls
{
    public class OdbcMySqlUserControlViewModel : ConnectionParameter, IConnectionViewModel
    {

        public OdbcMySqlUserControlViewModel(IConnectionProvider connectionProvider)
        {
            ConnectionProvider = connectionProvider;
            LoadDatabaseCommand = new RelayCommand(LoadDataBases);
            SetDatabaseCommand = new RelayCommand(SetDataBase);
        }

        private string connectionString;
        private string socket;
        private string namedPipe;
        private ObservableCollection<string> databases;
        private bool validateFields;
        /// <summary>
        /// Starts true, meaning idle; LoadDataBases sets it false only while a fetch runs.
        /// </summary>
        private bool isLoaded = true;

        public bool ValidateField
        {
            get { return validateFields; }
            set { validateFields = value; }
        }

        public ObservableCollection<string> Databases
        {
            get { return databases; }
            // The internal setter lets other types in this assembly replace the list, and each
            // assignment raises change notification.
            internal set
            {
                databases = value;
                OnPropertyChanged("Databases");
            }
        }

        /// <summary>
        /// NamedPipe and Socket are filled from the NAMED_PIPE and SOCKET registry values;
        /// ConnectionStringWithoutDatabase includes neither of them.
        /// </summary>
        public string NamedPipe
        {
            get { return namedPipe; }
            set
            {
                namedPipe = value;
                OnPropertyChanged("NamedPipe");
            }
        }

        public string Socket
        {
            get { return socket; }
            set
            {
                socket = value;
                OnPropertyChanged("Socket");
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
        /// Each read regenerates the value through GetDataConnectionString, which assigns it back
        /// through the setter. That setter announces the change under the name ConnectionString.
        /// </summary>
        public string OdbcMySqlConnectionString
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
        public RelayCommand SetDatabaseCommand { get; set; }

        /// <summary>
        /// There is no integrated-security branch: credentials and port are always included. For
        /// example, DriverName D, ServerName db, PortNumber 3306, UserName u and Password p give
        /// Driver={D};Server=db;Port=3306;uid=u;Pwd=p;.
        /// </summary>
        public override string ConnectionStringWithoutDatabase
        {
            get
            {
                return "Driver={" + DriverName + "};" +
                      "Server=" + ServerName + ";" +
                      "Port=" + PortNumber + ";" +
                      "uid=" + UserName + ";" +
                      "Pwd=" + Password + ";";

            }
        }

        private IConnectionProvider ConnectionProvider { get; set; }

        #region Override Methods

        /// <summary>
        /// Unlike the MsSql form, this one requires a port as well as a user name, password and
        /// database.
        /// </summary>
        public override void ValidateFieldValues()
        {
            ValidateField = !string.IsNullOrEmpty(ServerName) && !string.IsNullOrEmpty(UserName) &&
                            !string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(Database) && !string.IsNullOrEmpty(PortNumber);
        }

        /// <summary>
        /// Shows one alert for the first failing check and returns true. The checks run in the
        /// order server, port, both credentials, password, user name, then Database. The Database
        /// check is skipped when isTestConnection is true.
        /// </summary>
        public override bool IsInvalidConnectionString(bool isTestConnection)
        {
            if (string.IsNullOrEmpty(ServerName))
            {
                AlertBox.Show("Server name should not be empty", "Dashboard",
                   MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }
            if (string.IsNullOrEmpty(PortNumber))
            {
                AlertBox.Show("Port Number must not be empty", "Dashboard",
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
                AlertBox.Show("User name must not be empty", "User name must not be empty", MessageBoxButton.OK,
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
        /// Resets first, so missing values stay at their reset defaults (port 3306, the rest
        /// empty), and a null key stops there. Value names are compared exactly as the upper-case
        /// text written here, and the password is read from PWD.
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

                if (key == "NAMED_PIPE")
                    NamedPipe = reg.GetValue(key).ToString();

                if (key == "SOCKET")
                    Socket = reg.GetValue(key).ToString();

                if (key == "UID")
                    UserName = reg.GetValue(key).ToString();

                if (key == "PWD")
                    Password = reg.GetValue(key).ToString();

                if (key == "DATABASE")
                    Database = reg.GetValue(key).ToString();
            }
        }

        public void GetDataConnectionString()
        {
            var connectionParameters = MainWindowViewModel.GetConnectionParameters(this);

            var connectionEditor = new ConnectionStringGenerator();

            OdbcMySqlConnectionString = connectionEditor.GetConnectionString(connectionParameters, ConnectionProviderType.Odbc, OdbcDbmsType.MySql);
        }

        /// <summary>
        /// Only a non-null, empty result shows the hint about restricted read permission or typing
        /// the name by hand.
        /// </summary>
        public void GetDataConnectionDatabases()
        {
            Databases = ConnectionProvider.GetDataProviderDatabases(ConnectionStringWithoutDatabase, ConnectionProviderType.Odbc, OdbcDbmsType.MySql);
            if (Databases != null && Databases.Count==0)
                AlertBox.Show("Either read permission is restricted for the user or there is no database found in the server. If read permission is restricted, type the database name manually.",
                              System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.None);
        }

        /// <summary>
        /// This interface member is not supported for this source and throws NotSupportedException
        /// when called.
        /// </summary>
        public void GetCube()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Server-name listing is not offered for this source; calls throw.
        /// </summary>
        public void GetDataConnectionServerNames()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Internal Methods

        internal override void ResetViewModel()
        {
            Socket = string.Empty;
            NamedPipe = string.Empty;
            ServerName = string.Empty;
            // The port is reset to 3306 rather than left empty, so a reset model already passes
            // the port checks in ValidateFieldValues and IsInvalidConnectionString.
            PortNumber = "3306";
            UserName = string.Empty;
            Password = string.Empty;
            Database = string.Empty;
        }

        #endregion

        #region Private Methods

        private void SetDataBase(object command)
        {
            // Writes to a static member, so the chosen name is seen by every user of
            // MySqlQueryHelper, not just by this model.
            MySqlQueryHelper.DatabaseName = Database;
        }

        /// <summary>
        /// Checks only the server name before fetching. No credential check is made here, unlike in
        /// the MsSql and Oracle forms, and any exception from the fetch is shown by its own
        /// message.
        /// </summary>
        private void LoadDataBases(object command)
        {
            var odbcConnectionString = ConnectionStringWithoutDatabase;
            if (string.IsNullOrEmpty(ServerName))
            {
                AlertBox.Show("Server name should not be empty", "Dashboard",
                   MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }
            if (String.IsNullOrEmpty(odbcConnectionString)) return;
            IsLoaded = false;
            try
            {
                GetDataConnectionDatabases();
            }
            catch (Exception e)
            {
                // IsLoaded is restored before the alert; execution then continues past the catch,
                // which sets it again.
                IsLoaded = true;
                AlertBox.Show(e.Message, "Dashboard", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
            }
            IsLoaded = true;
        }
        #endregion
    }
}
