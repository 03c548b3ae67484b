namespace DashboardConnectionSwitcher.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Data;
    using DashboardConnectionSwitcher.Model;
    using Microsoft.Win32;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// The ODBC connection page of one database kind: lists the installed drivers and the user and
    /// system data source names of that kind from the registry, and gives the connection string of
    /// the chosen driver's settings.
    /// </summary>
    public class OdbcUserControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OdbcUserControlViewModel"/> class.
        /// </summary>
        /// <param name="selectedOdbcDbms">The database kind that the page connects to.</param>
        public OdbcUserControlViewModel(OdbcDbmsType selectedOdbcDbms)
        {
            this.ODBCModel = new ODBCUserControlModel { SelectedDbmsTypeVisibility = selectedOdbcDbms };
            List<string> drivers = this.ODBCModel.Odbcdriver.GetSupportedDrivers(false, selectedOdbcDbms);
            this.ODBCModel.OdbcDrivers = new ObservableCollection<string>(drivers);
            var dsnCollection = new List<DataSourceNameInformation>();
            using (RegistryKey userKey = Registry.CurrentUser.OpenSubKey("Software\\ODBC\\ODBC.INI\\ODBC Data Sources"))
            {
                AddDataSourceNames(userKey, drivers, DsnType.User, dsnCollection);
            }

            using (RegistryKey systemKey = GetRegistryKey(Environment.Is64BitOperatingSystem ? "SOFTWARE\\WOW6432node\\ODBC\\ODBC.INI\\ODBC Data Sources" : "SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources"))
            {
                AddDataSourceNames(systemKey, drivers, DsnType.System, dsnCollection);
            }

            this.ODBCModel.DsnCollection = dsnCollection;
            this.ODBCModel.DataSourceNameList = new ListCollectionView(dsnCollection);
            this.ODBCModel.DataSourceNameList.GroupDescriptions.Add(new PropertyGroupDescription("InformationType"));
        }

        /// <summary>
        /// Gets the page's model: the chosen data source name or driver and its settings.
        /// </summary>
        public ODBCUserControlModel ODBCModel { get; private set; }

        /// <summary>
        /// Gets the connection string of the chosen driver's settings.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                switch (this.ODBCModel.SelectedDbmsType)
                {
                    case OdbcDbmsType.MsSql:
                        return this.ODBCModel.MsSqlViewModel.OdbcMsSqlConnectionString;
                    case OdbcDbmsType.MySql:
                        return this.ODBCModel.MySqlViewModel.OdbcMySqlConnectionString;
                    case OdbcDbmsType.Oracle:
                        return this.ODBCModel.OracleViewModel.OdbcOracleConnectionString;
                    case OdbcDbmsType.MsAccess:
                        return this.ODBCModel.MsAccessViewModel.ConnectionString;
                    case OdbcDbmsType.ODBCHive:
                        return this.ODBCModel.OdbcHiveViewModel.OdbcHiveConnectionString;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Opens a key of HKEY_LOCAL_MACHINE in the view of the operating system's bitness.
        /// </summary>
        /// <param name="keyPath">The key's path; the root when empty.</param>
        /// <returns>The key, or null when it does not exist.</returns>
        public static RegistryKey GetRegistryKey(string keyPath)
        {
            RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            return string.IsNullOrEmpty(keyPath) ? root : root.OpenSubKey(keyPath);
        }

        /// <summary>
        /// Clears the chosen data source name and driver and returns to data source name mode.
        /// </summary>
        internal void ResetViewModel()
        {
            this.ODBCModel.SelectedDataSourceName = null;
            this.ODBCModel.DataSourceName = string.Empty;
            this.ODBCModel.DriverName = string.Empty;
            this.ODBCModel.IsDnsConnection = true;
        }

        /// <summary>
        /// Adds the data source names of a registry key ("ODBC Data Sources": name = driver) whose
        /// driver is one of the supported ones.
        /// </summary>
        private static void AddDataSourceNames(RegistryKey key, List<string> drivers, DsnType type, List<DataSourceNameInformation> dsnCollection)
        {
            if (key == null)
            {
                return;
            }

            foreach (string name in key.GetValueNames())
            {
                string driver = Convert.ToString(key.GetValue(name), System.Globalization.CultureInfo.InvariantCulture);
                if (drivers.Any(i => i.Equals(driver)))
                {
                    dsnCollection.Add(new DataSourceNameInformation { Name = name, Driver = driver, InformationType = type });
                }
            }
        }
    }
}
