/*
 * Collects PostgreSQL server, port, credentials and database in a ConnectionParameter model and
 * turns them into a connection string through ConnectionStringGenerator. The database list is
 * fetched through the injected IConnectionProvider with a test string that leaves out the database
 * name, so databases can be listed before one is chosen. GetDatabaseCommand drives the flow: it
 * regenerates the string, validates the credentials, clears IsLoaded while fetching, and sets it
 * back on both the success and the failure paths.
 */
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Connection;
using DashboardConnectionSwitcher.Alertbox;
using DashboardConnectionSwitcher.DataProvider;
using DashboardConnectionSwitcher.Helper;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace DashboardConnectionSwitcher.ViewModel
{
    /// <summary>
    /// PostgreSql User Control View Model in order to get PostgreSql connection string
    /// </summary>
    public class PostgreSqlUserControlViewModel : ViewModelBase, IConnectionViewModel
    {
        private ConnectionParameter model;
        private ObservableCollection<string> databases;
        private string connectionString;
        /// <summary>
        /// Starts true and is false only while GetPostgreSqlDatabases is fetching.
        /// </summary>
        private bool isLoaded = true;
 
        /// <summary>
        /// Initializes a new instance of the <see cref="PostgreSqlUserControlViewModel" /> class.
        /// </summary>
        public PostgreSqlUserControlViewModel(IConnectionProvider connectionProvider)
        {
            this.ConnectionProvider = connectionProvider; 
            this.Model = new ConnectionParameter(); 
 
            this.GetDatabaseCommand = new RelayCommand(new Action<object>(this.GetPostgreSqlDatabases));
        }
        /// <summary>
        ///  Gets or sets a value indicating whether Is Databases Loaded.
        /// </summary>        
        public bool IsLoaded
        {
            get
            {
                return this.isLoaded; 
            } 
            set
            {
                this.isLoaded = value; 
                this.OnPropertyChanged("IsLoaded");
            }
        }

        /// <summary>
        /// Gets the Databases in server 
        /// </summary> 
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
        /// Gets or sets the GetDatabaseCommand
        /// </summary> 
        public RelayCommand GetDatabaseCommand { get; set; }

        /// <summary>
        /// Gets or sets the Model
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
        /// Gets or sets PostgreSql Connection string.
        /// </summary> 
        public string PostgreSqlConnectionString
        {
            get
            {
                // Every read regenerates the string from the model and stores it through the
                // setter, so each read also raises a change notification for this property.
                this.GetDataConnectionString();
                return this.connectionString;
            }

            set
            {
                this.connectionString = value;
                this.OnPropertyChanged("PostgreSqlConnectionString");
            }
        }

        /// <summary>
        /// Gets the Postgre Sql Test Connection String without DataBase Name
        /// </summary> 
        public string PostgreSqlTestConnectionString
        {
            get
            {
                // Built by the provider from the same model but without the database name, so it
                // works before a database is chosen.
                return this.ConnectionProvider.TestConnectionStringWithoutDataBaseName(this.Model); 
            }
        }

        /// <summary>
        /// Gets or sets the Connection Provider
        /// </summary> 
        private IConnectionProvider ConnectionProvider { get; set; }

        /// <summary>
        /// Gets PostgreSql DataBase connection string
        /// </summary> 
        public void GetDataConnectionString()
        {
            // Model values are first converted to the library's parameter type through
            // MainWindowViewModel, then passed to the generator with the PostgreSql provider type.
            Syncfusion.Dashboard.Base.Data.ConnectionParameters dataConnectionParameter = MainWindowViewModel
                                 .GetConnectionParameters(this.Model);
            Syncfusion.Dashboard.Base.ConnectionStringGenerator connectionStringGenerator = new ConnectionStringGenerator();
            this.PostgreSqlConnectionString = connectionStringGenerator.GetConnectionString(dataConnectionParameter, ConnectionProviderType.PostgreSql, OdbcDbmsType.Unknown);

        }

        /// <summary>
        /// Not used for this connection type.
        /// </summary> 
        public void GetDataConnectionServerNames()
        {
        }

        /// <summary>
        /// Gets the DataBases in server 
        /// </summary> 
        public void GetDataConnectionDatabases()
        {
            // The provider result replaces the list outright. Exceptions from the provider are not
            // handled here; GetPostgreSqlDatabases catches them.
            this.Databases = this.ConnectionProvider.GetDataProviderDatabases(this.PostgreSqlTestConnectionString, ConnectionProviderType.PostgreSql, OdbcDbmsType.Unknown);
            // A null result shows nothing. Only an empty list shows the hint, since an empty list
            // can mean missing read permission and the name can still be typed.
            if (this.Databases != null && this.Databases.Count == 0)
            {
                AlertBox.Show("Either read permission is restricted for the user or there is no database found in the server. If read permission is restricted, type the database name manually.", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }

        /// <summary>
        /// Not used for this connection type.
        /// </summary>
        public void GetCube()
        {
        }

        /// <summary>
        /// Validate the credentials.
        /// </summary>
        /// <param name="results">Return Result as Message Box Results</param>
        /// <param name="model">Return  model</param>
        /// <param name="isTestConnection">Return Test Connection status</param>
        internal static void ValidateCredentials(out MessageBoxResult results, ConnectionParameter model, bool isTestConnection)
        {
            // Checks run in the order server, user, password, then database, and stop at the first
            // failure. The out value is the alert's result, or None when every check passes. The
            // database is required only when not testing, because databases are listed before one
            // is chosen.
            if (string.IsNullOrEmpty(model.ServerName))
            {
                results = AlertBox.Show("Server name should not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            if (string.IsNullOrEmpty(model.UserName))
            {
                results = AlertBox.Show("Username must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            if (string.IsNullOrEmpty(model.Password))
            {
                results = AlertBox.Show("Password must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            if (!isTestConnection && string.IsNullOrEmpty(model.Database))
            {
                results = AlertBox.Show("Database name required.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            results = MessageBoxResult.None;
        }

        /// <summary>
        /// Reset Viewmodel.
        /// </summary>
        internal void ResetViewModel()
        {
            this.Model.ServerName = string.Empty;
            // The port is reset to 5432 rather than cleared, so a fresh form still holds a port
            // value.
            this.Model.PortNumber = "5432";
            this.Model.UserName = string.Empty;
            this.Model.Password = string.Empty;
            this.Model.Database = string.Empty;
        }

        /// <summary>
        /// Gets PostgreSql Databases.
        /// </summary>
        /// <param name="command">The command</param>
        private void GetPostgreSqlDatabases(object command)
        {
            // Reading the property generates the string. An empty result, or a result equal to
            // that exact host message, ends the command with no fetch and no alert.
            string connectionString = this.PostgreSqlConnectionString;
            if (string.IsNullOrEmpty(connectionString))
            {
                return;
            }

            if (connectionString == "No such host is known")
            {
                return;
            }

            // The string is regenerated again before the validation and the fetch below.
            this.GetDataConnectionString();
            MessageBoxResult messageBoxResult;
            PostgreSqlUserControlViewModel.ValidateCredentials(out messageBoxResult, this.Model, true);
            // Cleared before the fetch; both exits below set it back to true.
            this.IsLoaded = false;
            if (!string.IsNullOrEmpty(this.PostgreSqlConnectionString))
            {
                try
                {
                    this.GetDataConnectionDatabases();
                }
                catch (Exception e)
                {
                    // One specific HResult gets a fixed server-not-found message, and every other
                    // exception shows its own message.
                    if (e.HResult == -2146232060)
                    {
                        AlertBox.Show("Server not found or was not accessible.", "Dashboard", MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }
                    else
                    {
                        AlertBox.Show(e.Message, "Dashboard", MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }

                    this.IsLoaded = true;
                    return;
                }
            }

            this.IsLoaded = true;
        }
    }
}
