using DashboardConnectionSwitcher.Alertbox;
using DashboardConnectionSwitcher.DataProvider;
using DashboardConnectionSwitcher.Helper;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace DashboardConnectionSwitcher.ViewModel
{
    /// <summary>
    /// Class used to perform sql operation with user control.
    /// </summary>
    public class SqlUserControlViewModel : ViewModelBase, IConnectionViewModel
    {
        #region Fields
        /// <summary>
        /// Contains the database.
        /// </summary>
        private ObservableCollection<string> databases;

        /// <summary>
        /// Contains model parameters.
        /// </summary>
        private ConnectionParameter model;

        /// <summary>
        /// Contains Server name collection.
        /// </summary>
        private ObservableCollection<string> serverNames;

        /// <summary>
        /// Contains server connection string.
        /// </summary>
        private string connectionString;

        /// <summary>
        /// Variable used to manage the server name's loading.
        /// </summary>
        private bool isServerNamesLoaded = true;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlUserControlViewModel"/> class.
        /// </summary>
        public SqlUserControlViewModel(IConnectionProvider connectionProvider)
        {
            // The provider does every server and database lookup. Model starts empty, so nothing
            // can be listed until the user fills in a server.
            this.ConnectionProvider = connectionProvider;
            this.Model = new ConnectionParameter();
            this.GetServerCommand = new RelayCommand(this.GetServerNames);
            this.GetDatabaseCommand = new RelayCommand(this.GetDatabases);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the databases.
        /// </summary>
        public ObservableCollection<string> Databases
        {
            get
            {
                return this.databases;
            }

            set
            {
                this.databases = value;
                this.OnPropertyChanged("Databases");
            }
        }

        /// <summary>
        /// Gets the server name.
        /// </summary>
        public ObservableCollection<string> ServerNames
        {
            get
            {
                return this.serverNames;
            }

            private set
            {
                this.serverNames = value;
                this.OnPropertyChanged("ServerNames");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is server names loaded].
        /// </summary>
        /// <value><c>true</c> if [is server names loaded]; otherwise, <c>false</c>.</value>
        public bool IsServerNamesLoaded
        {
            get
            {
                return this.isServerNamesLoaded;
            }

            set
            {
                this.isServerNamesLoaded = value;
                this.OnPropertyChanged("IsServerNamesLoaded");
            }
        }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        public ConnectionParameter Model
        {
            get
            {
                return this.model;
            }

            set
            {
                this.model = value;
                this.OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Gets the Sql Connection string.
        /// </summary>
        public string SqlConnectionString
        {
            get
            {
                // Every read rebuilds the string from the current Model through the setter. The
                // value therefore always matches Model, and each read also raises a change
                // notification for this property.
                this.GetDataConnectionString();
                return this.connectionString;
            }

            set
            {
                this.connectionString = value;
                this.OnPropertyChanged("SqlConnectionString");
            }
        }

        /// <summary>
        /// Gets the Sql Connection string used to test the connection.
        /// </summary>
        public string TestConnectionString
        {
            get
            {
                // Testing uses the same string as database listing, which names no catalog, so a
                // test works before any database is chosen.
                return this.TestConnectionStringWithoutDatabase;
            }
        }

        /// <summary>
        /// Gets the Sql Connection string to use when getting a list of databases on the selected connection.
        /// </summary>
        public string TestConnectionStringWithoutDatabase
        {
            get
            {
                // AuthenticationType 1 means a SQL login with user name and password. Every other
                // value, including the 0 set on reset, uses Windows credentials. With ServerName
                // "srv", UserName "sa" and Password "pw" this gives "Data Source=srv;User
                // ID=sa;Password=pw;Initial Catalog= ;MultipleActiveResultSets=True".
                if (this.Model.AuthenticationType == 1)
                {
                    return "Data Source=" + this.Model.ServerName + ";User ID=" + this.Model.UserName + ";Password=" + this.Model.Password + ";Initial Catalog= ;MultipleActiveResultSets=True";
                }
                else
                {
                    // The user name and password held in Model play no part in this string.
                    return "Data Source = " + this.Model.ServerName + ";Trusted_Connection = true; MultipleActiveResultSets=True";
                }
            }
        }

        /// <summary>
        /// Gets or sets the get server command to perform server operation.
        /// </summary>
        /// <value>The get server command.</value>
        public RelayCommand GetServerCommand { get; set; }

        /// <summary>
        /// Gets or sets the get database command to perform database operation.
        /// </summary>
        /// <value>The get database command.</value>
        public RelayCommand GetDatabaseCommand { get; set; }
        #endregion

        #region Private Properties
        /// <summary>
        /// Gets or sets the connection provider.
        /// </summary>
        private IConnectionProvider ConnectionProvider
        {
            get;
            set;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Validates the credentials.
        /// </summary>
        /// <param name="results">The result to redirect next step of execution.</param>
        /// <param name="model">Contains server parameter.</param>
        /// <param name="isTestConnection">if set to <c>true</c> [is test connection].</param>
        public static void ValidateCredentials(out MessageBoxResult results, ConnectionParameter model, bool isTestConnection)
        {
            // Checks run in a fixed order and stop at the first failure, which shows one warning
            // and returns whatever the alert returns. MessageBoxResult.None is returned only when
            // every check passes, so callers must compare against None.
            if (string.IsNullOrEmpty(model.ServerName))
            {
                results = AlertBox.Show("Server name should not be empty", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            // User name and password are checked only for a SQL login, since Windows
            // authentication uses neither.
            if (model.AuthenticationType == 1)
            {
                // When both fields are empty, one combined message is shown. This check must stay
                // ahead of the single-field checks, or only the password message would appear.
                if (string.IsNullOrEmpty(model.Password) && string.IsNullOrEmpty(model.UserName))
                {
                    results = AlertBox.Show("Please fill the server credentials", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                if (string.IsNullOrEmpty(model.Password))
                {
                    results = AlertBox.Show("Password must not be empty", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                if (string.IsNullOrEmpty(model.UserName))
                {
                    results = AlertBox.Show("Username should not be empty", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }
            }

            // Test and listing calls use a string with no catalog, so a database is required only
            // for the final connection.
            if (!(isTestConnection) && string.IsNullOrEmpty(model.Database))
            {
                results = AlertBox.Show("Database name required.", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            results = MessageBoxResult.None;
        }

        /// <summary>
        /// Gets the data connection server names.
        /// </summary>
        public void GetDataConnectionServerNames()
        {
            // The flag stays false for the length of the provider call. It is set back only when
            // the call returns normally.
            IsServerNamesLoaded = false;
            this.ServerNames = this.ConnectionProvider.GetDataProviderServerNames(ConnectionProviderType.SQL, OdbcDbmsType.ALL);
            IsServerNamesLoaded = true;
        }

        /// <summary>
        /// Gets the data connection databases.
        /// </summary>
        public void GetDataConnectionDatabases()
        {
            // Uses the string with no catalog, so databases can be listed before one is chosen.
            Databases = this.ConnectionProvider.GetDataProviderDatabases(this.TestConnectionString, ConnectionProviderType.SQL, OdbcDbmsType.ALL);

            // An empty list is taken to mean the login may not see any databases. A null result
            // shows no message.
            if (Databases != null && Databases.Count == 0)
            {
                AlertBox.Show("Restricted Database", MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }

        /// <summary>
        /// Gets the data connection string.
        /// </summary>
        public void GetDataConnectionString()
        {
            // The generator, not TestConnectionStringWithoutDatabase, formats this string, so the
            // two can differ for the same Model.
            ConnectionParameters parameters = GetConnectionParameters(this.Model);
            ConnectionStringGenerator generator = new ConnectionStringGenerator();
            this.SqlConnectionString = generator.GetConnectionString(parameters, ConnectionProviderType.SQL, OdbcDbmsType.ALL);
        }

        /// <summary>
        /// Gets the cube.
        /// </summary>
        public void GetCube()
        {
        }

        /// <summary>
        /// Gets the connection parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Return the ConnectionParameters object.</returns>
        internal static ConnectionParameters GetConnectionParameters(ConnectionParameter parameter)
        {
            // Copies Model field by field into the library's parameter type. A field added to
            // ConnectionParameter reaches the generator only if it is also copied here.
            return new ConnectionParameters
            {
                AuthenticationType = parameter.AuthenticationType,
                AccountKey = parameter.AccountKey,
                AccountName = parameter.AccountName,
                DriverName = parameter.DriverName,
                ServerName = parameter.ServerName,
                ServiceName = parameter.ServiceName,
                ServerType = parameter.ServerType,
                UserName = parameter.UserName,
                Password = parameter.Password,
                Database = parameter.Database,
                PortNumber = parameter.PortNumber,
                FilePath = parameter.FilePath,
                SourceType = parameter.SourceType,
                IsCloud = parameter.IsCloud,
                IsLocal = parameter.IsLocal,
                CloudType = parameter.CloudType,
                CloudLink = parameter.CloudLink,
                CloudUserName = parameter.UserName,
                CloudPassword = parameter.CloudPassword,
                IsTrustedConnection = parameter.IsTrustedConnection,
                IsSecuredLogin = parameter.IsSecureLogin,
                CubePath = parameter.CubePath,
                Url = parameter.Url,
                Separator = parameter.Separator
            };
        }

        /// <summary>
        /// Resets the view model.
        /// </summary>
        internal void ResetViewModel()
        {
            // Returns the form to Windows authentication with no server or database. The user name
            // is prefilled as machine and account, for example "BUILD01\admin", although Windows
            // authentication does not read it.
            this.Model.Password = string.Empty;
            this.Model.UserName = Environment.MachineName + "\\" +
                                  Environment.UserName;
            this.Model.AuthenticationType = 0;
            this.Model.Database = string.Empty;
            this.Model.ServerName = string.Empty;
        }

        /// <summary>
        /// Gets the server names.
        /// </summary>
        /// <param name="command">The command.</param>
        private void GetServerNames(object command)
        {
            this.GetDataConnectionServerNames();
        }

        /// <summary>
        /// Gets the databases.
        /// </summary>
        /// <param name="command">The command.</param>
        private void GetDatabases(object command)
        {
            // Builds the string first, so the steps below see the current Model.
            this.GetDataConnectionString();

            MessageBoxResult result;
            // Test mode, so no database is required at this stage.
            ValidateCredentials(out result, this.Model, true);
            if (result == MessageBoxResult.None && !string.IsNullOrEmpty(SqlConnectionString))
            {
                try
                {
                    this.GetDataConnectionDatabases();
                }
                catch (Exception e)
                {
                    // Login failures are recognised only by the server's message text, so this
                    // match depends on that wording. Any other error is shown as it stands.
                    if (e.Message.Contains("Login failed for user"))
                    {
                        AlertBox.Show("Invalid username or password.", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }
                    else
                    {
                        AlertBox.Show(e.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }
                    // Sets the loading flag back, so the view does not stay in its loading state
                    // after a failed lookup.
                    IsServerNamesLoaded = true;
                }
            }
        }
        #endregion
    }
}
