/*
 * Backs the ODBC Hive connection form. The server, port, credential and database values inherited
 * from ConnectionParameter feed a connection string, which the library's ConnectionStringGenerator
 * rebuilds from MainWindowViewModel.GetConnectionParameters(this) on every read. The get-databases
 * command runs the same required-field checks as IsInvalidConnectionString, plus a port check,
 * stopping at the first failure with an alert. It then asks the injected IConnectionProvider for
 * the Hive database list and clears IsCursorLoaded while that call runs. SetPropertiesFromDnsInfo
 * resets the fields and then refills them from a data source registry key. ValidateFieldValues
 * only sets a flag, while IsInvalidConnectionString shows alerts.
 */
#region Directives
using System;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using DashboardConnectionSwitcher.DataProvider;
using WindowAlert = DashboardConnectionSwitcher.Alertbox;
using DashboardConnectionSwitcher.Helper;
using System.Data;
using System.Linq;
using System.Data.Odbc;
using System.Data.SqlClient;
using Syncfusion.Dashboard.Base.Data;
#endregion Directives

namespace DashboardConnectionSwitcher.ViewModel.ODBCUserControls
{
    /// <summary>
    /// ODBC Hive user control viewmodel
    /// </summary>
    /// <seealso cref="DashboardConnectionSwitcher.DataProvider.ConnectionParameter" />
    /// <seealso cref="DashboardConnectionSwitcher.DataProvider.IConnectionViewModel" />
    public class OdbcHiveUserControlViewModel : ConnectionParameter, IConnectionViewModel
    {
        #region Fields
        /// <summary>
        /// Stays false until ValidateFieldValues computes it; ValidateFieldValues is the only
        /// method here that assigns ValidateField.
        /// </summary>
        private bool validateFields = false; //Represnt whether the all connection parameters were given properly or not.

        /// <summary>
        /// Holds the most recently generated string; every read of OdbcHiveConnectionString
        /// overwrites it, so a value assigned from outside lasts only until the next read.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// True means idle. GetDatabases sets it to false for the length of the provider call and
        /// restores it on both the success and the exception paths.
        /// </summary>
        private bool isCursorLoaded = true;
        private ObservableCollection<string> databases;

        #endregion

        #region ctor
        /// <summary>
        /// The provider is kept for GetDataConnectionDatabases, and each command wraps one of the
        /// private handlers below.
        /// </summary>
        public OdbcHiveUserControlViewModel(IConnectionProvider connectionProvider)
        {
            ConnectionProvider = connectionProvider;
            GetDatabaseCommand = new RelayCommand(GetDatabases);
            SetDatabaseCommand = new RelayCommand(SetDataBase);
            SecureLoginClick = new RelayCommand(SecureLoginClickExecuted);
        }
        #endregion

        #region Properties


        /// <summary>
        /// Gets or sets a value indicating whether [validate field].
        /// </summary>
        /// <value>
        /// <c>true</c> if [validate field]; otherwise, <c>false</c>.
        /// </value>
        public bool ValidateField
        {
            get
            {
                return this.validateFields;
            }
            set
            {
                this.validateFields = value;
            }
        }

        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        /// <value>
        /// The database.
        /// </value>
        public ObservableCollection<string> Databases
        {
            get
            {
                return this.databases;
            }
            private set
            {
                this.databases = value;
                this.OnPropertyChanged("Databases");
            }
        }

        /// <summary>
        /// Gets or sets the ODBC hive connection string.
        /// </summary>
        /// <value>
        /// The ODBC hive connection string.
        /// </value>
        public string OdbcHiveConnectionString
        {
            get
            {
                // Regenerates on every read: GetDataConnectionString assigns through the setter,
                // so each read also raises PropertyChanged for this property.
                GetDataConnectionString();
                return this.connectionString;
            }
            set
            {
                this.connectionString = value;
                OnPropertyChanged("OdbcHiveConnectionString");
            }
        }

        /// <summary>
        /// Gets or sets the get database command.
        /// </summary>
        /// <value>
        /// The get database command.
        /// </value>
        public RelayCommand GetDatabaseCommand
        {
            get;
            set;
        }
        public bool IsCursorLoaded
        {
            get
            {
                return isCursorLoaded;
            }

            set
            {
                isCursorLoaded = value;
                OnPropertyChanged("IsCursorLoaded");
            }
        }

        /// <summary>
        /// Gets or sets the set database command.
        /// </summary>
        /// <value>
        /// The set database command.
        /// </value>
        public RelayCommand SetDatabaseCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the secure login click.
        /// </summary>
        /// <value>
        /// The secure login click.
        /// </value>
        public RelayCommand SecureLoginClick
        {
            get;
            set;
        }

        #endregion Properties

        /// <summary>
        /// Assigned only in the constructor and used only by GetDataConnectionDatabases.
        /// </summary>
        private IConnectionProvider ConnectionProvider { get; set; }

        #region Methods

        /// <summary>
        /// Gets the data connection string.
        /// </summary>
        public void GetDataConnectionString()
        {
            // The parameters are read from this instance at call time, so the string reflects the
            // current field values.
            Syncfusion.Dashboard.Base.Data.ConnectionParameters cnParams = MainWindowViewModel.GetConnectionParameters(this);
            Syncfusion.Dashboard.Base.ConnectionStringGenerator stringGenerator = new Syncfusion.Dashboard.Base.ConnectionStringGenerator();
            // The assignment goes to the setter, not the getter, so the getter calling this method
            // does not recurse.
            OdbcHiveConnectionString = stringGenerator.GetConnectionString(cnParams, Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Odbc, OdbcDbmsType.Hive);

        }

        /// <summary>
        /// Gets the cube.
        /// </summary>
        public void GetCube()
        {
        }

        /// <summary>
        /// Gets the data connection databases.
        /// </summary>
        public void GetDataConnectionDatabases()
        {
            // Reading OdbcHiveConnectionString here rebuilds the string first. The returned
            // collection replaces the old one as a whole, so bindings are notified through the
            // Databases setter.
            this.Databases = ConnectionProvider.GetDataProviderDatabases(this.OdbcHiveConnectionString, Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Odbc, OdbcDbmsType.Hive);
        }

        /// <summary>
        /// Gets the data connection server names.
        /// </summary>
        public void GetDataConnectionServerNames()
        {
        }

        /// <summary>
        /// Validates the field values.
        /// </summary>
        public override void ValidateFieldValues()
        {
            // A password is required only when IsSecureLogin is true, while a user name is
            // required in both cases; the port is checked here but not in
            // IsInvalidConnectionString.
            ValidateField = (!string.IsNullOrEmpty(ServerName) && !string.IsNullOrEmpty(PortNumber) && (!IsSecureLogin || !string.IsNullOrEmpty(Password)) && !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Database));
        }

        /// <summary>
        /// Validates the connection string.
        /// </summary>
        /// <returns></returns>
        public override bool IsInvalidConnectionString( bool isTestConnection)
        {
            // Checks run in a fixed order and stop at the first failure, which shows one alert and
            // returns true; a return of true means the input is invalid.
            if (string.IsNullOrEmpty(ServerName))
            {
                WindowAlert.AlertBox.Show("Server name should not be empty", "Dashboard", 
                    MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }

            // Credentials are checked only under secure login. If both are empty, a single
            // combined message is shown instead of the two separate ones.
            if (IsSecureLogin)
            {
                if (string.IsNullOrEmpty(Password) && string.IsNullOrEmpty(UserName))
                {
                    WindowAlert.AlertBox.Show("Please fill the server credentials", "Please fill the server credentials", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);  
                    return true;
                }

                if (string.IsNullOrEmpty(Password))
                {
                    WindowAlert.AlertBox.Show("Password must not be empty", "Password must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return true;
                }

                if (string.IsNullOrEmpty(UserName))
                {
                    WindowAlert.AlertBox.Show("Username must not be empty", "Username must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return true;
                }
            }
            // The database is required only outside a test connection. For example, a test with a
            // server name, no secure login and an empty Database returns false.
            if (!isTestConnection && string.IsNullOrEmpty(Database))
            {
                WindowAlert.AlertBox.Show("Database name required.", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the properties from DNS information.
        /// </summary>
        /// <param name="reg">The reg.</param>
        public override void SetPropertiesFromDnsInfo(RegistryKey reg)
        {
            // Resetting first keeps values from a previously loaded data source from surviving
            // when this key lacks an entry. A null key leaves the fields in their reset state.
            ResetViewModel();
            if (reg == null)
            {
                return;
            }
            // Only the Server, Secure_Login and Database names are read, matched case-sensitively,
            // so PortNumber stays empty after a load.
            foreach (string str in reg.GetValueNames())
            {
                if (str == "Server")
                {
                    this.ServerName = reg.GetValue(str).ToString();
                }
                if (str == "Secure_Login")
                {
                    // The stored "No" maps to IsSecureLogin = false; any other value maps to true.
                    this.IsSecureLogin = reg.GetValue(str).ToString() != "No";
                }
                if (str == "Database")
                {
                    this.Database = reg.GetValue(str).ToString();
                }
            }
        }

        /// <summary>
        /// Resets the view model.
        /// </summary>
        internal override void ResetViewModel()
        {
            // UserName and Password are not touched here, so they keep their values across a
            // reset.
            PortNumber = string.Empty;
            IsSecureLogin = false;
            Database = string.Empty;
            ServerName = string.Empty;
        }


        /// <summary>
        /// Gets the databases.
        /// </summary>
        /// <param name="command">The command.</param>
        private void GetDatabases(object command)
        {
            // Follows the same order as IsInvalidConnectionString but adds the port check. It
            // never checks Database, because this command is what fills the list the database is
            // chosen from.
            if (string.IsNullOrEmpty(ServerName))
            {
                WindowAlert.AlertBox.Show("Server name should not be empty", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            if (string.IsNullOrEmpty(PortNumber))
            {
                WindowAlert.AlertBox.Show("Port number should not be empty", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            if (IsSecureLogin)
            {
                if (string.IsNullOrEmpty(Password) && string.IsNullOrEmpty(UserName))
                {
                    WindowAlert.AlertBox.Show("Please fill the server credentials", "Please fill the server credentials", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                if (string.IsNullOrEmpty(Password))
                {
                    WindowAlert.AlertBox.Show("Password must not be empty", "Password must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                if (string.IsNullOrEmpty(UserName))
                {
                    WindowAlert.AlertBox.Show("Username must not be empty", "Username must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }
            }
            // Reading the property regenerates the string. If the generator returns an empty
            // string, nothing happens and no alert is shown.
            if (!string.IsNullOrEmpty(this.OdbcHiveConnectionString))
            {
                try
                {
                    // The provider call is synchronous, so the flag is false only while it runs.
                    this.IsCursorLoaded = false;
                    GetDataConnectionDatabases();
                    this.IsCursorLoaded = true;
                }
                catch (Exception ex)
                {
                    this.IsCursorLoaded = true;

                    // An exception with this HResult gets a fixed message; any other exception has
                    // its own message shown.
                    if (ex.HResult == -2146233033)
                    {
                        WindowAlert.AlertBox.Show("The Connection string property has not been initialized", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                    else
                    {

                        // Only this exact message gets the information icon; the rest use the
                        // error icon. Both use OKCancel, and the button chosen is not examined.
                        if (ex.Message.Equals("Could not execute the query in HiveServer, try using HiveServer2"))
                        {
                            WindowAlert.AlertBox.Show(ex.Message, "Dashboard", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.None);
                        }
                        else
                        {
                            WindowAlert.AlertBox.Show(ex.Message, "Dashboard", MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Secures the login click executed.
        /// </summary>
        /// <param name="obj">The object.</param>
        void SecureLoginClickExecuted(object obj)
        {
            // Credentials are emptied only if IsSecureLogin is true when the command runs;
            // otherwise they are left as they are.
            if (IsSecureLogin)
            {
                UserName = string.Empty;
                Password = string.Empty;
            }
        }

        /// <summary>
        /// Sets the database.
        /// </summary>
        /// <param name="command"></param>
        private void SetDataBase(object command)
        {

        }
        #endregion Methods
    }
}
