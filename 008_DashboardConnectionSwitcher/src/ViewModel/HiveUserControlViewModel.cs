/*
 * Backs a Hive connection form around a `ConnectionParameter` model. Each read of
 * `HiveConnectionString` regenerates the string from the model with the Hive provider type.
 * `GetDatabaseCommand` runs `GetDatabases`, which calls `ValidateCredentials`, fetches database
 * names through the injected `IConnectionProvider` while `IsCursorLoaded` is false, and turns
 * exceptions into alert boxes. `ValidateCredentials` shows an alert for the first empty required
 * field and returns the alert's result, or `None` when every check passes. `SetDatabaseCommand`'s
 * handler has an empty body.
 */
using DashboardConnectionSwitcher.DataProvider;
using DashboardConnectionSwitcher.Helper;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using System.Collections.ObjectModel;
using DashboardConnectionSwitcher.Alertbox;
using System.Windows;
using System;

namespace DashboardConnectionSwitcher.ViewModel
{
    public class HiveUserControlViewModel : ViewModelBase, IConnectionViewModel
    {
        #region Constructor
        
        public HiveUserControlViewModel(IConnectionProvider connectionProvider)
        {
            this.ConnectionProvider = connectionProvider;
            this.Model = new ConnectionParameter();
            this.GetDatabaseCommand = new RelayCommand(new Action<object>(this.GetDatabases));
            this.SetDatabaseCommand = new RelayCommand(new Action<object>(this.SetDataBase));
        }

        #endregion
        #region Interface
        /// <summary>
        /// Assigned only in the constructor and used only by `GetDataConnectionDatabases` to list
        /// databases.
        /// </summary>
        private IConnectionProvider ConnectionProvider { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// The getter calls `GetDataConnectionString`, which writes back through this setter, so
        /// each read rebuilds the string from the current model and raises a change notification.
        /// </summary>
        public string HiveConnectionString
        {
            get
            {
                this.GetDataConnectionString();
                return this.connectionString;
            }

            set
            {
                this.connectionString = value;
                this.OnPropertyChanged("HiveConnectionString");
            }
        }

        /// <summary>
        /// The private setter means only this class replaces the list; `GetDataConnectionDatabases`
        /// swaps in a whole new collection rather than editing the current one.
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

        public RelayCommand GetDatabaseCommand { get; set; }

        #endregion

        #region Properties
        private string connectionString;
        private ObservableCollection<string> databases;
        /// <summary>
        /// True means idle. `GetDatabases` sets it false before the fetch and back to true on both
        /// the success path and the exception path.
        /// </summary>
        private bool isCursorLoaded = true;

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

        public ConnectionParameter Model
        {
            get
            {
                return model;
            }

            set
            {
                model = value;
                OnPropertyChanged("Model");
            }
        }
        private ConnectionParameter model;

        public RelayCommand SetDatabaseCommand { get; set; }

        #endregion
        #region Methods
       
        /// <summary>
        /// Uses the Hive provider type; the Excel DBMS type argument is passed as well.
        /// </summary>
        public void GetDataConnectionString()
        {
            var connectionParameters = MainWindowViewModel.GetConnectionParameters(Model);
            var p = new ConnectionStringGenerator();
            HiveConnectionString = p.GetConnectionString(connectionParameters, ConnectionProviderType.Hive, Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Excel);
        }
        public void GetCube()
        {
        }
        /// <summary>
        /// Passing `HiveConnectionString` regenerates the string first, so the provider sees
        /// current model values. Exceptions are not caught here but in `GetDatabases`.
        /// </summary>
        public void GetDataConnectionDatabases()
        {
           Databases = ConnectionProvider.GetDataProviderDatabases(this.HiveConnectionString,ConnectionProviderType.Hive, Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Excel);
        }
     
        public void GetDataConnectionServerNames()
        {
           
        }
    
        /// <summary>
        /// Clears only the port, database and server fields; user name, password and
        /// `IsSecureLogin` keep their values.
        /// </summary>
        internal void ResetViewModel()
        {
            this.Model.PortNumber = string.Empty;
            this.Model.Database = string.Empty;
            this.Model.ServerName = string.Empty;
        }
        /// <summary>
        /// Checks run in order: server name, port, database (skipped when `isTestConnection` is
        /// true), then, under secure login, both credentials empty, password, then user name. For
        /// example, secure login with a user name but no password shows "Password must not be
        /// empty" and returns that alert's result.
        /// </summary>
        internal void ValidateCredentials(out MessageBoxResult results, bool isTestConnection)
        {
            if (string.IsNullOrEmpty(this.Model.ServerName))
            {
                results = AlertBox.Show("Server name should not be empty", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            if (string.IsNullOrEmpty(this.Model.PortNumber))
            {
                results = AlertBox.Show("Port number should not be empty", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            if (!isTestConnection && string.IsNullOrEmpty(this.Model.Database))
            {
                results = AlertBox.Show("Database name required.", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            if (this.Model.IsSecureLogin)
            {
                if (string.IsNullOrEmpty(this.Model.Password) && string.IsNullOrEmpty(this.Model.UserName))
                {
                    results = AlertBox.Show("Please fill the server credentials", "Please fill the server credentials", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                if (string.IsNullOrEmpty(this.Model.Password))
                {
                    results = AlertBox.Show("Password must not be empty", "Password must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                if (string.IsNullOrEmpty(this.Model.UserName))
                {
                    results = AlertBox.Show("Username must not be empty", "Username must not be empty", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }
            }

            results = MessageBoxResult.None;
        }
        private void GetDatabases(object command)
        {
            MessageBoxResult results;
            // Passes true so a database name is not required, since this call is what lists the
            // databases.
            this.ValidateCredentials(out results, true);
            // The string is regenerated from the model here, and the fetch runs only when the
            // generator produces a non-empty string.
            if (!string.IsNullOrEmpty(this.HiveConnectionString))
            {
                try
                {
                    IsCursorLoaded = false;
                    this.GetDataConnectionDatabases();
                    IsCursorLoaded = true;
                }
                catch (Exception ex)
                {
                    IsCursorLoaded = true;
                    // An exception matching this HResult, with either no inner exception or one
                    // mentioning a refused connection, and a message about failed authentication
                    // or an unreachable server, is reported as bad credentials.
                    if (ex.HResult == -2146233088
                        && (ex.InnerException == null || ex.InnerException.ToString().Contains("No connection could be made"))
                        && (ex.Message.Contains("Authentication failed for user") || ex.Message.ToString().Contains("Could not open a connection to HiveServer")))
                    {
                        AlertBox.Show("Invalid username or password.", MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    } 
                    else if (ex.HResult == -2146233033)
                    {
                        AlertBox.Show("The Connection string property has not been initialized", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                    else
                    {
                        AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                }
            }
        }

        private void SetDataBase(object command)
        { 
        }
        #endregion
    }
}
