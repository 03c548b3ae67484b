/*
 * Backs the ODBC Hive connection form. It holds the server, port, secure-login, credential and
 * database fields inherited from ConnectionParameter, checks them, and builds the Hive ODBC
 * connection string from them. The GetDatabaseCommand path validates the fields, reads
 * OdbcHiveConnectionString (which regenerates the string on every read), asks the connection
 * provider for the database list and publishes it through Databases. IsFirstCall keeps that path
 * from running again while a load is awaiting, and IsCursorLoaded is false for the same span.
 * SetPropertiesFromDnsInfo resets the form and refills it from a DSN registry key.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using System.Threading.Tasks;

using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.DataConnection.DataProvider;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.Helpers;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.Localization;
using System.Windows;
using DashboardApplication.ViewModel;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Odbc Hive 
    /// </summary>
    public class OdbcHiveUserControlViewModel : ConnectionParameter, IConnectionViewModel
    {
        #region Private Members
        /// <summary>
        /// HoldvaluetoIndicateconnectionvaluesvalid
        /// </summary> 
        private bool _validateFields = false;
        /// <summary>
        /// Holdvaluetodisplaywindows
        /// </summary>
        private IAlertBoxService _alertBoxService;
        /// <summary>
        /// Holdvalueforconnectionstring
        /// </summary>
        private string _connectionString = string.Empty;

        /// <summary>
        /// Holds the database list
        /// </summary>
        private ObservableCollection<string> _databases;

        #endregion

        #region Constructor
        /// <summary>
        /// Initialize the  Odbc Hive Control View Model.
        /// </summary>
        /// <param name="connectionProvider">The connection provider.</param>
        /// <param name="alertBoxService">The alert box to show.</param>
        public OdbcHiveUserControlViewModel(IConnectionProvider connectionProvider, IAlertBoxService alertBoxService)
        {
            // The provider runs the database query, and the alert service shows every validation
            // and failure message. Both are dereferenced without checks, so they must be non-null
            // before GetDatabaseCommand or IsInvalidConnectionString runs.
            ConnectionProvider = connectionProvider;
            _alertBoxService = alertBoxService;
            GetDatabaseCommand = new RelayCommand(GetDatabases);
            SetDatabaseCommand = new RelayCommand(SetDataBase);
            this.SecureLoginClick = new RelayCommand(this.SecureLoginClickExecuted);
        }

        private void SecureLoginClickExecuted(object obj)
        {
            // Credentials are cleared only when IsSecureLogin is already true at the moment the
            // command runs. When it is false, UserName and Password keep their values.
            if (this.IsSecureLogin)
            {
                this.UserName = string.Empty;
                this.Password = string.Empty;
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets  the value to indicate the connection values are valid or not.
        /// </summary>
        public bool ValidateField 
        { 
            get 
            { 
                return _validateFields;
            } 
            // Unlike the other setters here, this one raises no property-change notification, so a
            // bound view sees a new value only when it reads the property again.
            set 
            { 
                _validateFields = value;
            } 
        }

        /// <summary>
        /// Gets or sets the connection string when Odbc Hive is selected.
        /// </summary>
        public string OdbcHiveConnectionString
        {
            get
            {
                // Each read rebuilds the string from the current fields. GetDataConnectionString
                // assigns the result back through the setter, so every read also raises a change
                // notification for this property before _connectionString is returned.
                GetDataConnectionString();
                return _connectionString;
            }
            set
            {
                _connectionString = value;
                OnPropertyChanged("OdbcHiveConnectionString");
            }
        }

        /// <summary>
        /// Gets the database list.
        /// </summary>
        public ObservableCollection<string> Databases
        {
            get
            {
                return _databases;
            }
            private set
            {
                _databases = value;
                OnPropertyChanged("Databases");
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Gets the Property storing Get Database Command.
        /// </summary>
        public RelayCommand GetDatabaseCommand { get; set; }

        /// <summary>
        /// Gets or sets the value to avoid excution while in busy state
        /// </summary>
        public bool IsCursorLoaded
        {
            get
            {
                return _isCursorLoaded;
            }
            set
            {
                _isCursorLoaded = value;
                OnPropertyChanged("IsCursorLoaded");
            }
        }

        /// <summary>
        /// False only while GetDatabases awaits the provider. It starts true, so the form begins
        /// idle.
        /// </summary>
        private bool _isCursorLoaded = true;

        /// <summary>
        /// Guard against running GetDatabases twice at once. It is set false just before the await
        /// and set back to true on both success and failure, so pressing the command again during a
        /// load does nothing.
        /// </summary>
        private bool IsFirstCall = true;

        /// <summary>
        /// Gets the Property storing Set Database Command.
        /// </summary>
        public RelayCommand SetDatabaseCommand { get; set; }

        /// <summary>
        /// Gets the Property Connection Provider
        /// </summary>
        private IConnectionProvider ConnectionProvider { get; set; }

        /// <summary>
        /// Gets the Property to Secure Login click
        /// </summary>
        public RelayCommand SecureLoginClick { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the connection string for Odbc Hive from the given data connection parameters.
        /// </summary>
        public void GetDataConnectionString()
        {
            // The parameters come from this view model's own fields, so the string reflects
            // whatever the form holds at the moment of the call.
            ConnectionParameters connectionParameters = MainWindowViewModel.GetConnectionParameters(this);
            ConnectionStringGenerator generator = new ConnectionStringGenerator();
            // Writing through the setter stores the result and raises the change notification. The
            // getter that called this method then returns the stored value.
            OdbcHiveConnectionString = generator.GetConnectionString(connectionParameters, ConnectionProviderType.ODBC, OdbcDbmsType.HIVE);
        }

        /// <summary>
        /// Gets the database list for the given data connection parameters.
        /// </summary>
        public async Task GetDataConnectionDatabases()
        {
            // Reading OdbcHiveConnectionString here regenerates the string first. Provider
            // exceptions are not caught in this method and propagate to the catch in GetDatabases.
            ObservableCollection<string> databases = await ConnectionProvider.GetDataProviderDatabases(OdbcHiveConnectionString, ConnectionProviderType.ODBC, OdbcDbmsType.HIVE);
            // The list is replaced as a whole rather than edited in place, so the setter's
            // notification is what tells the view that a new list arrived.
            Databases = databases;
        }

        /// <summary>
        /// Check that all the mandatory fields are filled.
        /// </summary>
        public override void ValidateFieldValues()
        {
            // Password and UserName are required only under secure login, matching the pop-up
            // checks below.
            ValidateField = !string.IsNullOrEmpty(ServerName) && !string.IsNullOrEmpty(PortNumber)
                && (!IsSecureLogin || (!string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(UserName))) && !string.IsNullOrEmpty(Database);
        }

        /// <summary>
        /// Check that the connection string created is valid or not.
        /// </summary>
        /// <param name="isTestConnection">Is the connection gets called for testing</param>
        /// <returns>True if the connection string is null, otherwise false</returns>
        public override bool IsInvalidConnectionString(bool isTestConnection)
        {
            // Checks run in a fixed order and stop at the first failure, so the user sees a single
            // alert: server first, then the credential cases under secure login, then the
            // database. The port number is not checked here, unlike in GetDatabases.
            if (string.IsNullOrEmpty(this.ServerName))
            {
                this._alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageServerNameNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }
            if (this.IsSecureLogin)
            {
                // The case where both fields are empty is tested first, so it gets its own
                // combined message instead of the password-only one.
                if (string.IsNullOrEmpty(this.Password) && string.IsNullOrEmpty(this.UserName))
                {
                    this._alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return true;
                }

                if (string.IsNullOrEmpty(this.Password))
                {
                    this._alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return true;
                }

                if (string.IsNullOrEmpty(this.UserName))
                {
                    this._alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return true;
                }
            }
            // A test connection needs no database. For example, with isTestConnection true and
            // Database empty, the method still returns false once the earlier checks pass.
            if (!isTestConnection && string.IsNullOrEmpty(this.Database))
            {
                this._alertBoxService.Show(ResourceWrapper.DatabaseNameShouldNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }
            return false;
        }

        internal override void ResetViewModel()
        {
            // Clears port, secure login, database and server. UserName and Password keep their
            // current values.
            this.PortNumber = string.Empty;
            this.IsSecureLogin = false;
            this.Database = string.Empty;
            this.ServerName = string.Empty;
        }

        /// <summary>
        /// Set DSN Information in user control View Model
        /// </summary>
        /// <param name="reg"></param>
        public override void SetPropertiesFromDnsInfo(RegistryKey reg)
        {
            // Resetting first means any value the key lacks, and the port, which is never read
            // from the key, ends up empty or false instead of carrying over from the previous DSN.
            // With a null key the form stays in this reset state.
            ResetViewModel();
            if (reg == null)
                return;
            //foreach loop which reads registry key values
            var valueNames = reg.GetValueNames();
            foreach (var key in valueNames)
            {
                // Value names are compared case-sensitively, and any other names in the key are
                // ignored.
                if (key == "Server")
                    this.ServerName = reg.GetValue(key).ToString();

                // Anything other than the exact text "No" counts as secure login. For example,
                // "Yes" and "no" both give true.
                if (key == "Secure_Login")
                    this.IsSecureLogin = (reg.GetValue(key).ToString() == "No") ? false : true;

                if (key == "Database")
                    this.Database = reg.GetValue(key).ToString();
            }

        }
        #endregion

        #region Private methods

        /// <summary>
        /// This handler is async void, so no caller can observe its exceptions. Failures of the
        /// load are therefore caught and reported inside the method.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private async void GetDatabases(object command)
        {
            // The whole body is skipped while a previous load is still awaiting.
            if (IsFirstCall)
            {
                if (string.IsNullOrEmpty(this.ServerName))
                {
                    _alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageServerNameNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                // Unlike IsInvalidConnectionString, this path requires a port before any query is
                // attempted.
                if (string.IsNullOrEmpty(this.PortNumber))
                {
                    _alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessagePortNumberNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                if (this.IsSecureLogin)
                {
                    if (string.IsNullOrEmpty(this.Password) && string.IsNullOrEmpty(this.UserName))
                    {
                        _alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }

                    if (string.IsNullOrEmpty(this.Password))
                    {
                        _alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }

                    if (string.IsNullOrEmpty(this.UserName))
                    {
                        _alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                }

                // Reading the property regenerates the string. If it comes back empty, the call
                // ends silently, with no alert and no change to either flag.
                if (!string.IsNullOrEmpty(OdbcHiveConnectionString))
                {
                    IsFirstCall = false;
                    try
                    {
                        // Set false only after validation has passed, so a rejected request never
                        // leaves the form in the busy state.
                        IsCursorLoaded = false;
                        await GetDataConnectionDatabases();
                        IsCursorLoaded = true;
                        IsFirstCall = true;
                    }
                    catch (Exception e)
                    {
                        // On failure the previous list is emptied rather than kept. Both flags are
                        // restored before any alert is shown, so the command works again after the
                        // message closes.
                        if (Databases != null)
                            Databases.Clear();
                        IsCursorLoaded = true;
                        IsFirstCall = true;

                        // This specific HResult gets the localized invalid-connection-string
                        // message and is not logged. The other two branches log the exception and
                        // show its own message text.
                        if (e.HResult == -2146233033)
                        {
                            _alertBoxService.Show(ResourceWrapper.DataConnectionAlertBoxMessageInvalidConnectionString, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                        }
                        else if (e.Message.Equals("Could not execute the query in HiveServer, try using HiveServer2"))
                        {
                            ExceptionLog.WriteExceptionLog(e, null, "GetDatabases", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\DataConnection\\ViewModel\\Odbc\\OdbcHiveUcViewModel.cs", 278);
                            // This exact provider message is shown with an information icon
                            // instead of an error icon, with OK and Cancel buttons.
                            _alertBoxService.Show(e.Message, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
                        }
                        else
                        {
                            ExceptionLog.WriteExceptionLog(e, null, "GetDatabases", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\DataConnection\\ViewModel\\Odbc\\OdbcHiveUcViewModel.cs", 284);
                            _alertBoxService.Show(e.Message, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        }
                    }
                }
            }
        }

        private void SetDataBase(object command)
        { }
        #endregion
    }
}
