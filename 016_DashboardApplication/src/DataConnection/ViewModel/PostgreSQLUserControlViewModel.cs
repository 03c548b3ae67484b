/*
 * Collects PostgreSQL connection settings for the Npgsql provider and lists the databases
 * available on the server. The settings live in a separate ConnectionParameter held in Model, and
 * every alert goes through the injected IAlertBoxService. GetDatabaseCommand runs
 * GetPostgreSqlDatabases, which regenerates the connection string from Model and validates server,
 * user name and password. It then calls GetDataConnectionDatabases, which asks the injected
 * IConnectionProvider for database names using a string without a database name and stores them in
 * Databases. IsFirstCall and IsLoaded are shared across these steps to block repeated requests and
 * report progress.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    #region USING DIRECTIVES

    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;
    using Npgsql;
    using DashboardApplication.CustomControls;
    using DashboardApplication.CustomControls.AlertWindows;
    using DashboardApplication.DataConnection.DataProvider;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;

    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;

    #endregion

    public class PostgreSqlUserControlViewModel : ViewModelBase, IConnectionViewModel
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// Injected in the constructor; all alerts in this class go through it rather than through
        /// the static AlertBox.
        /// </summary>
        private IAlertBoxService alertBoxService;

        private ObservableCollection<string> _databases;

        /// <summary>
        /// Holds all connection fields. The constructor creates it empty, and it is replaced only
        /// through Model.
        /// </summary>
        private ConnectionParameter _model;

        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private string _connectionString;

        #endregion

        #region PUBLIC PROPERTIES
        /// <summary>
        /// Gets or sets the connection provider.
        /// </summary>
        /// <value>The connection provider.</value>
        private IConnectionProvider ConnectionProvider { get; set; }

        /// <summary>
        /// Gets or sets the load database command.
        /// </summary>
        /// <value>The load database command.</value>

        public System.Windows.Input.ICommand LoadDatabaseCommand { get; set; }
        /// <summary>
        /// Starts true and is false while GetPostgreSqlDatabases waits for the database list.
        /// </summary>
        private bool _isLoaded = true;
        public bool IsLoaded
        {
            get
            {
                return this._isLoaded;
            }
            set
            {
                this._isLoaded = value;
                this.OnPropertyChanged("IsLoaded");
            }
        }
        /// <summary>
        /// Gets or sets dataBases.
        /// </summary>
        /// <value>List of  dataBases.</value>
        public ObservableCollection<string> Databases
        {
            get
            {
                return this._databases;
            }
            // Only this class replaces the list, in GetDataConnectionDatabases. The failure path
            // clears the existing instance instead of replacing it.
            private set
            {
                this._databases = value;
                this.OnPropertyChanged("Databases");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PostgreSqlUserControlViewModel"/> class.
        /// </summary>

        #endregion

        #region CONSTRUCTORS

        public PostgreSqlUserControlViewModel(IConnectionProvider connectionProvider, IAlertBoxService alertBoxService)
        {
            this.alertBoxService = alertBoxService;
            this.ConnectionProvider = connectionProvider;
            // Model must exist before any command runs, because validation and both connection
            // string properties read its fields.
            this.Model = new ConnectionParameter();
            this.GetDatabaseCommand = new RelayCommand(this.GetPostgreSqlDatabases);
        }
        /// <summary>
        /// Re-entry guard. GetPostgreSqlDatabases clears it on entry and resets it on its early
        /// returns, after success and in the catch block, so a command repeated while a query is in
        /// flight does nothing.
        /// </summary>
        private bool IsFirstCall = true;
        #endregion

        #region Public

        /// <summary>
        /// Method to get postgre sql databases
        /// </summary>
        /// <param name="command">command parameter</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private async void GetPostgreSqlDatabases(object command)
        {
            if(IsFirstCall)
            {
                IsFirstCall = false;
                // Reading the property regenerates the string from Model. An empty result stops
                // the command without an alert.
                string testConnectionString = PostgreSqlConnectionString;
                if (string.IsNullOrEmpty(testConnectionString))
                {
                    IsFirstCall = true;
                    return;
                }
                // The result is compared with the localized NoSuchHostIsKnown text; when they are
                // equal the command ends quietly.
                if (testConnectionString == ResourceWrapper.NoSuchHostIsKnown)
                {
                    IsFirstCall = true;
                    return;
                }
                GetDataConnectionString();
                // Required fields are checked after the string is built, in the order server, user
                // name, password. The first empty one shows its alert and ends the command.
                if (string.IsNullOrEmpty(this.Model.ServerName))
                {
                    this.alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageServerNameNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                    IsFirstCall = true;
                    return;
                }
                if (string.IsNullOrEmpty(this.Model.UserName))
                {
                    this.alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                    IsFirstCall = true;
                    return;
                }
                if (string.IsNullOrEmpty(this.Model.Password))
                {
                    this.alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                    IsFirstCall = true;
                    return;
                }
                IsLoaded = false;
                if (!string.IsNullOrEmpty(PostgreSqlConnectionString))
                {
                    try
                    {
                        await GetDataConnectionDatabases();
                        IsFirstCall = true;                          
                    }
                    catch (Exception queryCommandException)
                    {
                        if (Databases != null)
                        {
                            Databases.Clear();
                        }
                        // The exception is logged before any alert is shown.
                        ExceptionLog.WriteExceptionLog(queryCommandException);
                        IsFirstCall = true;
                        // This one HResult value gets the SqlServerNameError resource message; any
                        // other exception shows its own message.
                        if (queryCommandException.HResult == -2146232060)
                        {
                            this.alertBoxService.Show(ResourceWrapper.SqlServerNameError, ResourceWrapper.DataConnectionHeaderTextDashboard, System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                        }
                        else
                        {
                            this.alertBoxService.Show(queryCommandException.Message, ResourceWrapper.DataConnectionHeaderTextDashboard, System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Error, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                        }
                        IsLoaded = true;
                        return;
                    }
                }
                IsLoaded = true;
            }
        }

        public void GetDataConnectionString()
        {
            ConnectionParameters connectionParameter = MainWindowViewModel.GetConnectionParameters(this.Model);
            ConnectionStringGenerator connectionStringGenerator = new ConnectionStringGenerator();
            // Stores the generated Npgsql string through the PostgreSqlConnectionString setter,
            // which raises that property's change notification.
            PostgreSqlConnectionString = connectionStringGenerator.GetConnectionString(connectionParameter, ConnectionProviderType.NpgSqlDataConnectionProvider, OdbcDbmsType.Unknown);
        }

        /// <summary>
        /// Gets the data connection databases.
        /// </summary>
        public async Task GetDataConnectionDatabases()
        {
            // The list is fetched with PostgreSqlTestConnectionString, which leaves out the
            // database name, rather than with PostgreSqlConnectionString.
            var x = await ConnectionProvider.GetDataProviderDatabases(this.PostgreSqlTestConnectionString, ConnectionProviderType.NpgSqlDataConnectionProvider, OdbcDbmsType.Unknown);
            ObservableCollection<string> collection = x;
            Databases = collection;
            // A null result is stored without an alert. An empty list shows
            // RestrictedDatabaseMessage.
            if (Databases != null && Databases.Count == 0)
            {
                this.alertBoxService.Show(ResourceWrapper.RestrictedDatabaseMessage, System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Information, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
            }
        }

        public string PostgreSqlConnectionString
        {
            get
            {
                // Each read rebuilds the string from Model before returning it, so the value
                // follows the latest field edits.
                GetDataConnectionString();
                return _connectionString;
            }
            set
            {
                this._connectionString = value;
                this.OnPropertyChanged("PostgreSqlConnectionString");
            }
        }
        public string PostgreSqlTestConnectionString
        {
            get
            {           
                        // The connection provider builds this from Model on each read, without the
                        // database name, so databases can be listed before one is chosen.
                        return ConnectionProvider.TestConnectionStringWithoutDataBaseName(this.Model);
            }
        }
        /// <summary>
        /// Gets or sets the get database command.
        /// </summary>
        /// <value>The GetDatabase command.</value>
        public DashboardApplication.Helpers.RelayCommand GetDatabaseCommand
        {
            get;
            set;
        }

        #endregion

        #region INTERNAL


        /// <summary>
        /// Reset the connection parameter values.
        /// </summary>
        internal void ResetViewModel()
        {
            this.Model.ServerName = string.Empty;
            // 5432 is restored as the default port; the other fields are cleared.
            this.Model.PortNumber = "5432";
            this.Model.UserName = string.Empty;
            this.Model.Password = string.Empty;
            this.Model.Database = string.Empty;
        }

        #endregion
        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public ConnectionParameter Model
        {
            get
            {
                return _model;
            }

            set
            {
                // Replacing Model raises its change notification. PostgreSqlConnectionString and
                // PostgreSqlTestConnectionString read the new instance on their next access.
                _model = value;
                this.OnPropertyChanged("Model");
            }
        }
    }
}
