using DashboardApplication.CustomControls;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.DataConnection.DataProvider;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace DashboardApplication.ViewModel.DataConnection
{
    /// <summary>
    /// The View model class of hive user control class.
    /// </summary>
    public class HiveUserControlViewModel : ViewModelBase, IConnectionViewModel
    {
        /// <summary>
        /// Hold the information about connectionstring.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Hold the information about database.
        /// </summary>
        private ObservableCollection<string> _databases;

        /// <summary>
        /// Custom Control for Alert Box
        /// </summary>
        private IAlertBoxService _alertBoxService;

        /// <summary>
        /// Holds the information about _model
        /// </summary>
        private ConnectionParameter _model;

        /// <summary>
        /// Initializes a new instance of the <see cref="HiveUserControlViewModel"/> class.
        /// </summary>
        /// <param name="connectionProvider">The connection provider.</param>
        /// <param name="alertBoxService">The alert box service.</param>
        public HiveUserControlViewModel(IConnectionProvider connectionProvider, IAlertBoxService alertBoxService)
        {
            this.ConnectionProvider = connectionProvider;
            _alertBoxService = alertBoxService;
            this.Model = new ConnectionParameter();
            this.GetDatabaseCommand = new RelayCommand(this.GetDatabases);
            this.SetDatabaseCommand = new RelayCommand(this.SetDataBase);
        }

        /// <summary>
        /// Gets or sets the HiveConnectionString.
        /// </summary>
        /// <value>
        /// The cube connection string.
        /// </value>
        public string HiveConnectionString
        {
            get
            {
                // Reading regenerates the string through GetDataConnectionString, which writes it
                // back via the setter and raises the change on each read.
                this.GetDataConnectionString();
                return this._connectionString;
            }

            set
            {
                this._connectionString = value;
                this.OnPropertyChanged("HiveConnectionString");
            }
        }

        /// <summary>
        /// Gets or sets the Databases.
        /// </summary>
        /// <value>
        /// The Databases.
        /// </value>
        public ObservableCollection<string> Databases
        {
            get
            {
                return _databases;
            }

            private set
            {
                _databases = value;
                this.OnPropertyChanged("Databases");
            }
        }

        /// <summary>
        /// Gets or sets the Command to Get Database
        /// </summary>
        public RelayCommand GetDatabaseCommand { get; set; }

        /// <summary>
        /// Holds the value of load wait cursor
        /// </summary>
        bool _isCursorLoaded = true;

        /// <summary>
        /// Gets or sets the is cursor loaded.
        /// </summary>
        /// <value>The is cursor loaded.</value>
        public bool IsCursorLoaded
        {
            get { return _isCursorLoaded; }
            set
            {
                _isCursorLoaded = value;
                this.OnPropertyChanged("IsCursorLoaded");
            }
        }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public ConnectionParameter Model
        {
            get
            {
                return this._model;
            }

            set
            {
                this._model = value;
                this.OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Get or set the ComboSelectionChangeCommand
        /// </summary>
        public RelayCommand SetDatabaseCommand { get; set; }

        /// <summary>
        /// The property "ConnectionProvider" is used to hold the connection provider details.
        /// </summary>
        private IConnectionProvider ConnectionProvider { get; set; }

        /// <summary>
        /// Gets the data connection string.
        /// </summary>
        public void GetDataConnectionString()
        {
            ConnectionParameters connectionParameters = MainWindowViewModel.GetConnectionParameters(this.Model);
            ConnectionStringGenerator connectionString = new ConnectionStringGenerator();
            this.HiveConnectionString = connectionString.GetConnectionString(connectionParameters, ConnectionProviderType.Hive, OdbcDbmsType.Other);
        }

        /// <summary>
        /// Gets the cube.
        /// </summary>
        public void GetCube()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the data connection databases.
        /// </summary>
        /// <returns>Retuns task with databases.</returns>
        public async Task GetDataConnectionDatabases()
        {
            // Replaces the whole collection so the bound list rebinds. If the call throws,
            // Databases keeps its previous instance.
            this.Databases = await this.ConnectionProvider.GetDataProviderDatabases(this.HiveConnectionString, ConnectionProviderType.Hive, OdbcDbmsType.Other);
        }

        /// <summary>
        /// Gets the data connection server names.
        /// </summary>
        public void GetDataConnectionServerNames()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Used to reset the View Model 
        /// </summary>
        internal void ResetViewModel()
        {
            this.Model.PortNumber = string.Empty;
            this.Model.Database = string.Empty;
            this.Model.ServerName = string.Empty;
        }

        /// <summary>
        /// Acts as a re-entry guard. It is set false while a fetch is running, so repeated clicks
        /// are ignored until the call completes or fails.
        /// </summary>
        bool IsFirstCall = true;

        /// <summary>
        /// Get Databases
        /// </summary>
        /// <param name="command">command</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private async void GetDatabases(object command)
        {
            // Checks run in order: server, port, then credentials. Only the first missing value is
            // reported.
            if (IsFirstCall)
            {
                if (string.IsNullOrEmpty(this.Model.ServerName))
                {
                    _alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageServerNameNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                if (string.IsNullOrEmpty(this.Model.PortNumber))
                {
                    _alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessagePortNumberNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                // Credentials are required only for secure login. When both are empty, one
                // combined message is shown instead of two separate ones.
                if (this.Model.IsSecureLogin)
                {
                    if (string.IsNullOrEmpty(this.Model.Password) && string.IsNullOrEmpty(this.Model.UserName))
                    {
                        _alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }

                    if (string.IsNullOrEmpty(this.Model.Password))
                    {
                        _alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }

                    if (string.IsNullOrEmpty(this.Model.UserName))
                    {
                        _alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                }

                // Reading HiveConnectionString rebuilds it from the current model before the empty
                // check.
                if (!string.IsNullOrEmpty(this.HiveConnectionString))
                {
                    IsFirstCall = false;
                    try
                    {
                        this.IsCursorLoaded = false;
                        await this.GetDataConnectionDatabases();
                        this.IsCursorLoaded = true;
                        // The guard is restored on success and in the catch, so a failure does not
                        // block later attempts.
                        IsFirstCall = true;
                    }
                    catch (Exception ex)
                    {
                        // Stale database names from an earlier server are cleared when the fetch
                        // fails.
                        if (this.Databases != null)
                        {
                            this.Databases.Clear();
                        }

                        ExceptionLog.WriteExceptionLog(ex);
                        this.IsCursorLoaded = true;
                        IsFirstCall = true;
                        // This HResult is the generic one shared by AggregateException and others.
                        // It is treated as bad credentials only when the message text reports an
                        // authentication failure or no HiveServer connection.
                        if (ex.HResult == -2146233088)
                        {
                            if (ex.InnerException == null || ex.InnerException.ToString().Contains("No connection could be made"))
                            {
                                if (ex.Message.Contains("Authentication failed for user") || ex.Message.ToString().Contains("Could not open a connection to HiveServer"))
                                {
                                    _alertBoxService.Show(ResourceWrapper.LogOnErrorInvalidUserNamePassword, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                                    return;
                                }
                            }
                        }

                        // This HResult is that of FormatException, which is reported as an invalid
                        // connection string.
                        if (ex.HResult == -2146233033)
                        {
                            _alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageInvalidConnectionString, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                            return;
                        }

                        // Any other failure falls through to a general connection error that
                        // carries the exception.
                        _alertBoxService.Show((String)null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Set Database
        /// </summary>
        /// <param name="command">command</param>
        private void SetDataBase(object command)
        {
        }
    }
}
