/*
 * Holds the fields of an Oracle connection made through an ODBC driver, checks them with alerts,
 * and loads the server's database list. Reading OdbcOracleConnectionString rebuilds the string
 * from the current fields each time, so validation, database loading and connecting all use the
 * latest values. Fields come from the user or from a DSN's registry key, which clears them first.
 * LoadDatabases runs behind LoadDatabaseCommand and holds IsLoaded false while the provider is
 * queried.
 */
namespace DashboardApplication.DataConnection.ViewModel.Odbc
{
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using System.Windows;
    using DashboardApplication.CustomControls;
    using DashboardApplication.CustomControls.AlertWindows;
    using DashboardApplication.DataConnection.DataProvider;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using Microsoft.Win32;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// View model for an Oracle connection made through an ODBC driver. There is no trusted mode,
    /// so user name and password are always required; the connection fields come from
    /// ConnectionParameter.
    /// </summary>
    public class OdbcOracleUserControlViewModel : ConnectionParameter
    {
        private readonly IAlertBoxService alertBoxService;

        private ObservableCollection<string> databases;

        private string connectionString;

        /// <summary>
        /// True when no database load is running; LoadDatabases sets it false only while it awaits
        /// the provider.
        /// </summary>
        private bool isLoaded = true;

        public OdbcOracleUserControlViewModel(IConnectionProvider connectionProvider, IAlertBoxService alertBoxService)
        {
            this.ConnectionProvider = connectionProvider;
            this.alertBoxService = alertBoxService;
            // The command only starts the async load; failures are handled inside LoadDatabases,
            // since an async void method cannot pass them to the caller.
            this.LoadDatabaseCommand = new RelayCommand(this.LoadDatabases);
        }

        /// <summary>
        /// Set by ValidateFieldValues: true only when server, user name, password and database are
        /// all non-empty. Port and service name are not checked.
        /// </summary>
        public bool ValidateField { get; set; }

        public System.Windows.Input.ICommand LoadDatabaseCommand { get; set; }

        public bool IsLoaded
        {
            get { return this.isLoaded; }
            set { this.isLoaded = value; this.OnPropertyChanged("IsLoaded"); }
        }

        public ObservableCollection<string> Databases
        {
            get { return this.databases; }
            internal set { this.databases = value; this.OnPropertyChanged("Databases"); }
        }

        /// <summary>Gets the connection string built from the current fields.</summary>
        public string OdbcOracleConnectionString
        {
            get
            {
                // Regenerated on every read, so no cached string is returned after a field
                // changes.
                this.GetDataConnectionString();
                return this.connectionString;
            }

            set
            {
                this.connectionString = value;
                this.OnPropertyChanged("ConnectionString");
            }
        }

        private IConnectionProvider ConnectionProvider { get; set; }

        public override void ValidateFieldValues()
        {
            this.ValidateField = !string.IsNullOrEmpty(ServerName) && !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(Database);
        }

        /// <summary>Shows an alert at the first missing field; the database is needed only to connect.</summary>
        public override bool IsInvalidConnectionString(bool isTestConnection)
        {
            // Checks run in this order: server, then user name and password together, then
            // password, then user name. Server "db1" with an empty user name and password "x"
            // shows the user-name alert only.
            if (this.IsMissingServerOrCredentials())
            {
                return true;
            }

            // A test connection passes with an empty database; a real connection needs one.
            if (!isTestConnection && string.IsNullOrEmpty(Database))
            {
                AlertBox.Show(ResourceWrapper.DatabaseNameShouldNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return true;
            }

            return false;
        }

        /// <summary>Fills the fields from the DSN's registry key after clearing them.</summary>
        public override void SetPropertiesFromDnsInfo(RegistryKey reg)
        {
            // Clearing first keeps values of a previously chosen DSN from surviving when this key
            // lacks them. The port is not cleared, so a key without PORT keeps the earlier port.
            this.ResetViewModel();
            if (reg == null)
            {
                return;
            }

            // Value names are matched exactly, so "server" in lower case is ignored. No value sets
            // ServiceName, which stays empty after the reset.
            foreach (string item in reg.GetValueNames())
            {
                if (item == "SERVER")
                {
                    ServerName = reg.GetValue(item).ToString();
                }

                if (item == "PORT")
                {
                    PortNumber = reg.GetValue(item).ToString();
                }

                if (item == "UID")
                {
                    UserName = reg.GetValue(item).ToString();
                }

                if (item == "PWD")
                {
                    Password = reg.GetValue(item).ToString();
                }

                if (item == "DATABASE")
                {
                    Database = reg.GetValue(item).ToString();
                }
            }
        }

        public void GetDataConnectionString()
        {
            ConnectionParameters connectionParameter = MainWindowViewModel.GetConnectionParameters(this);
            // The parameters are built from this view model, and the string is generated for the
            // ODBC provider with the Oracle DBMS type.
            this.OdbcOracleConnectionString = new ConnectionStringGenerator().GetConnectionString(connectionParameter, ConnectionProviderType.OdbcDataConnectionProvider, OdbcDbmsType.Oracle);
        }

        public async Task GetDataConnectionDatabases()
        {
            // The list is replaced on every load. An empty list shows the restricted-database
            // notice; a null result shows nothing.
            this.Databases = await this.ConnectionProvider.GetDataProviderDatabases(this.OdbcOracleConnectionString, ConnectionProviderType.OdbcDataConnectionProvider, OdbcDbmsType.Oracle);
            if (this.Databases != null && this.Databases.Count == 0)
            {
                this.alertBoxService.Show(ResourceWrapper.RestrictedDatabaseMessage, MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }

        /// <summary>Clears the fields; the port stays until a data source sets another.</summary>
        internal override void ResetViewModel()
        {
            // The port is left out here, as SetPropertiesFromDnsInfo relies on.
            ServerName = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            Database = string.Empty;
            ServiceName = string.Empty;
        }

        private bool IsMissingServerOrCredentials()
        {
            // Returns the message for the first missing field, or null when server, user name and
            // password are all set.
            string message = string.IsNullOrEmpty(ServerName) ? ResourceWrapper.DataConnectionAlertBoxMessageServerNameNotEmpty :
                string.IsNullOrEmpty(Password) && string.IsNullOrEmpty(UserName) ? ResourceWrapper.DataConnectionAlertBoxMessageUserNamePasswordEmpty :
                string.IsNullOrEmpty(Password) ? ResourceWrapper.DataConnectionAlertBoxMessagePasswordEmpty :
                string.IsNullOrEmpty(UserName) ? ResourceWrapper.DataConnectionAlertBoxMessageUserNameEmpty : null;
            if (message != null)
            {
                AlertBox.Show(message, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
            }

            return message != null;
        }

        private async void LoadDatabases(object command)
        {
            // The string check reads the property, which regenerates it; an empty result stops the
            // load without an alert, after the field alerts above have passed.
            if (this.IsMissingServerOrCredentials() || string.IsNullOrEmpty(this.OdbcOracleConnectionString))
            {
                return;
            }

            // Cleared before the await and set back on both the success and the failure path, so
            // the busy state always ends.
            this.IsLoaded = false;
            try
            {
                await this.GetDataConnectionDatabases();
            }
            catch (Exception exception)
            {
                // Restored before the error alert, so the busy state ends while the exception
                // message is shown.
                this.IsLoaded = true;
                AlertBox.Show(exception.Message, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            this.IsLoaded = true;
        }
    }
}
