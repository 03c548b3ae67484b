/*
 * Backs a SQL Server connection form. It holds a ConnectionParameter model, fills server and
 * database lists through the connection provider, and builds connection strings from the model.
 * GetServerCommand starts a background server lookup. GetDatabaseCommand first checks the server
 * name and, for SQL Server authentication, the user name and password, and then queries the
 * databases. Both commands share the IsFirstCall flag as a busy guard: a command clears it when it
 * starts, and sets it back when validation fails, when a lookup finishes or when an error is
 * reported. Failures are written to ExceptionLog and shown through the alert box service.
 */
namespace DashboardApplication.ViewModel
{
    using DashboardApplication.CustomControls.AlertWindows;
    using DashboardApplication.DataConnection.DataProvider;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// Change notifications pass the property name as a string to OnPropertyChanged, so renaming a
    /// property means updating its string as well.
    /// </summary>
    public class SqlUserControlViewModel : ViewModelBase, IConnectionViewModel
    {
        #region Private Fields

        /// <summary>
        /// Gets or sets the connection provider.
        /// </summary>
        /// <value>The connection provider.</value>
        private IConnectionProvider ConnectionProvider { get; set; }

        /// <summary>
        /// The list of all the databases
        /// </summary>
        private ObservableCollection<string> _databases;

        private ConnectionParameter _model;

        /// <summary>
        /// Starts as true so that bound UI shows no lookup in progress until
        /// GetDataConnectionServerNames runs.
        /// </summary>
        private bool _isServerNamesLoaded = true;

        private ObservableCollection<string> _serverNames;

        /// <summary>
        /// Shared by both command handlers. While it is false, either command returns without doing
        /// anything, so a second click cannot start a parallel lookup.
        /// </summary>
        private bool IsFirstCall = true;

        private IAlertBoxService alertBoxService;

        /// <summary>
        /// Backing value for SqlConnectionString; it is regenerated from Model every time that
        /// property is read.
        /// </summary>
        private string _connectionString;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlUserControlViewModel" /> class.
        /// </summary>
        /// <param name="connectionProvider">The connection provider.</param>
        /// <param name="alertBoxService">Alert Box Service</param>
        public SqlUserControlViewModel(IConnectionProvider connectionProvider, IAlertBoxService alertBoxService)
        {
            this.alertBoxService = alertBoxService;
            ConnectionProvider = connectionProvider;
            // Model is created before the commands are wired, so the connection-string getters
            // never see a null Model.
            Model = new ConnectionParameter();
            GetServerCommand = new RelayCommand(GetServerNames);
            GetDatabaseCommand = new RelayCommand(GetDatabases);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the list of databases
        /// </summary>
        public ObservableCollection<string> Databases
        {
            get
            {
                return _databases;
            }

            set
            {
                _databases = value;
                OnPropertyChanged("Databases");
            }
        }

        /// <summary>
        /// Gets or sets the list of all the servers
        /// </summary>
        public ObservableCollection<string> ServerNames
        {
            get { return _serverNames; }
            // Only this class replaces the collection, and it does so with the result of the
            // server lookup.
            private set
            {
                _serverNames = value;
                OnPropertyChanged("ServerNames");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [server names loaded].
        /// </summary>
        /// <value><c>true</c> if [server names loaded]; otherwise, <c>false</c>.</value>
        public bool IsServerNamesLoaded
        {
            get { return _isServerNamesLoaded; }

            set
            {
                _isServerNamesLoaded = value;
                OnPropertyChanged("IsServerNamesLoaded");
            }
        }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public ConnectionParameter Model
        {
            get { return _model; }
            set
            {
                _model = value;
                OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Gets or sets the SQL connection string.
        /// </summary>
        /// <value>The SQL connection string.</value>
        public string SqlConnectionString
        {
            get
            {
                // Reading the property rebuilds the string from Model and raises PropertyChanged
                // through the setter. Any value assigned from outside is therefore replaced on the
                // next read.
                GetDataConnectionString();
                return _connectionString;
            }

            set
            {
                _connectionString = value;
                OnPropertyChanged("SqlConnectionString");
            }
        }

        /// <summary>
        /// Gets the test connection string.
        /// </summary>
        /// <value>The test connection string.</value>
        public string TestConnectionString
        {
            // The database lookup uses this string, not SqlConnectionString, so it always connects
            // without choosing a database.
            get { return TestConnectionStringWithoutDatabase; }
        }

        /// <summary>
        /// Gets or sets the command to get the server name
        /// </summary>
        /// <value>The get server command.</value>
        public RelayCommand GetServerCommand { get; set; }

        /// <summary>
        /// Gets the test connection string.
        /// </summary>
        /// <value>The test connection string.</value>
        public string TestConnectionStringWithoutDatabase
        {
            get
            {
                // SQL Server authentication embeds the user ID and the quoted password, and leaves
                // Initial Catalog blank. For example, server "srv1", user "u" and password "p"
                // give Data Source=srv1;User ID=u;Password="p";Initial Catalog=
                // ;MultipleActiveResultSets=True. Any other AuthenticationType value takes the
                // trusted (Windows) branch.
                if (Model.AuthenticationType == (int)AuthenticationType.SqlServer)
                {
                    return "Data Source=" + Model.ServerName + ";User ID=" + Model.UserName + ";Password=\"" + Model.Password + "\";Initial Catalog= ;MultipleActiveResultSets=True";
                }
                else
                {
                    return "Data Source = " + Model.ServerName + ";Trusted_Connection = true; MultipleActiveResultSets=True";
                }
            }
        }

        /// <summary>
        /// Gets or sets the command to get the database name
        /// </summary>
        /// <value>The get database command.</value>
        public RelayCommand GetDatabaseCommand { get; set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Gets the name of the server.
        /// </summary>
        /// <param name="command">The command.</param>
        private void GetServerNames(object command)
        {
            // GetDataConnectionServerNames is async void, so this returns at its first await.
            // IsFirstCall is set back in that method's finally block.
            if (IsFirstCall)
            {
                IsFirstCall = false;
                GetDataConnectionServerNames();
            }
        }

        /// <summary>
        /// Gets the databases.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private async void GetDatabases(object command)
        {
            // The handler is async void, so exceptions from the awaited lookup are caught here
            // rather than reaching the command.
            if (IsFirstCall)
            {
                IsFirstCall = false;
                GetDataConnectionString();

                // A server name is required for both authentication types.
                if (string.IsNullOrEmpty(Model.ServerName))
                {
                    this.alertBoxService.Show(
                                         ResourceWrapper
                                             .DataConnectionAlertBoxMessageServerNameNotEmpty,
                                         ResourceWrapper.DataConnectionHeaderTextDashboard,
                                         MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                    IsFirstCall = true;
                    return;
                }

                // Credentials are checked only for SQL Server authentication. The both-empty case
                // is tested first so that one message covers both fields. Each failing branch sets
                // IsFirstCall back before returning, so the user can correct the input and retry.
                if (Model.AuthenticationType == (int)AuthenticationType.SqlServer)
                {
                    if (string.IsNullOrEmpty(Model.Password) &&
                        string.IsNullOrEmpty(Model.UserName))
                    {
                        this.alertBoxService.Show(
                                            ResourceWrapper
                                                .DataConnectionAlertBoxMessageUserNamePasswordEmpty,
                                            ResourceWrapper
                                                .DataConnectionAlertBoxMessageUserNamePasswordEmpty,
                                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK,
                                            MessageBoxOptions.None);
                        IsFirstCall = true;
                        return;
                    }
                    else if (string.IsNullOrEmpty(Model.Password))
                    {
                        this.alertBoxService.Show(
                                            ResourceWrapper
                                                .DataConnectionAlertBoxMessagePasswordEmpty,
                                            ResourceWrapper
                                                .DataConnectionAlertBoxMessagePasswordEmpty,
                                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK,
                                            MessageBoxOptions.None);
                        IsFirstCall = true;
                        return;
                    }
                    else if (string.IsNullOrEmpty(Model.UserName))
                    {
                        this.alertBoxService.Show(
                                            ResourceWrapper
                                                .DataConnectionAlertBoxMessageUserNameEmpty,
                                            ResourceWrapper
                                                .DataConnectionAlertBoxMessageUserNameEmpty,
                                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK,
                                            MessageBoxOptions.None);
                        IsFirstCall = true;
                        return;
                    }
                }

                // Reading SqlConnectionString here regenerates it once more from the current
                // Model.
                if (!string.IsNullOrEmpty(SqlConnectionString))
                {
                    try
                    {
                        await GetDataConnectionDatabases();
                        // Unlocks the commands after a successful lookup.
                        IsFirstCall = true;
                    }
                    catch (Exception exception)
                    {
                        /* Resetting the value to default value whhile exception occures */
                        if (Databases != null)
                        {
                            // Clears the previous server's list so that stale database names are
                            // not left in the view after a failure.
                            Databases.Clear();
                        }

                        ExceptionLog.WriteExceptionLog(exception, null, "GetDatabases");
                        IsFirstCall = true;
                        // Login failures are detected by a substring of the exception message, so
                        // this branch depends on the exact wording of the driver's message.
                        if (exception.Message.Contains("Login failed for user"))
                        {
                            this.alertBoxService.Show(ResourceWrapper.LogOnErrorInvalidUserNamePassword, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        }
                        else
                        {
                            this.alertBoxService.Show(null, ResourceWrapper.ConnectionErrorMessage, null, exception, MessageBoxImage.Error);
                        }

                        IsServerNamesLoaded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the view model.
        /// </summary>
        internal void ResetViewModel()
        {
            // Clears the form. The user name defaults to the machine name, a backslash, then the
            // current account name.
            Model.Password = string.Empty;
            Model.UserName = Environment.MachineName + "\\" + Environment.UserName;
            Model.AuthenticationType = 0;
            Model.Database = string.Empty;
            Model.ServerName = string.Empty;
        }

        public async void GetDataConnectionServerNames()
        {
            // Stays false until the finally block below, so bound UI can show that a lookup is
            // running.
            this.IsServerNamesLoaded = false;
            try
            {
                // The provider call runs on the thread pool so the UI thread stays responsive. The
                // resulting collection is assigned to ServerNames after the await.
                this.ServerNames = await Task.Run(() => this.ConnectionProvider.GetDataProviderServerNames(ConnectionProviderType.ODBC, OdbcDbmsType.SQLSERVER));
            }
            catch (Exception exception)
            {
                ExceptionLog.WriteExceptionLog(exception, null, "GetDataConnectionServerNames");
                this.alertBoxService.Show(null, ResourceWrapper.ConnectionErrorMessage, null, exception, MessageBoxImage.Error);
            }
            finally
            {
                this.IsServerNamesLoaded = true;
                // Setting IsFirstCall back to true unlocks both commands once the lookup has finished,
                // whether it succeeded or failed.
                this.IsFirstCall = true;
            }
        }

        public async Task GetDataConnectionDatabases()
        {
            // Replaces the whole collection. An empty list produces an information message, while
            // a null result leaves Databases null and shows nothing. Exceptions are not caught
            // here; GetDatabases catches them.
            this.Databases = await ConnectionProvider.GetDataProviderDatabases(TestConnectionString, ConnectionProviderType.ODBC, OdbcDbmsType.SQLSERVER);
            if (this.Databases != null && this.Databases.Count == 0)
            {
                this.alertBoxService.Show(ResourceWrapper.RestrictedDatabaseMessage, MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }

        public void GetDataConnectionString()
        {
            // A new generator is created on each call. The result is assigned through the
            // SqlConnectionString setter, which raises PropertyChanged.
            var connectionParameters = MainWindowViewModel.GetConnectionParameters(Model);
            Syncfusion.Dashboard.Base.ConnectionStringGenerator connectionStringGenerator = new Syncfusion.Dashboard.Base.ConnectionStringGenerator();
            this.SqlConnectionString = connectionStringGenerator.GetConnectionString(connectionParameters, Syncfusion.Dashboard.Base.Data.ConnectionProviderType.ODBC, Syncfusion.Dashboard.Base.Data.OdbcDbmsType.SQLSERVER);
        }

        public void GetCube()
        {
        }

        #endregion Public Methods
    }
}
