/*
 * Drives an ODBC connection form. It lists the installed drivers and the user and system data
 * source names read from the Windows registry, keeping only those whose driver is supported for
 * the DBMS type given at construction. Choosing a data source or a driver maps the driver to a
 * DBMS type, then creates or resets the matching child view model (MS SQL, MySQL, Oracle, MS
 * Access or Hive). For a data source, that child is then filled from the DSN's registry key.
 * Connection strings, validation and the ConnectionParameters snapshot all go to the child that
 * matches SelectedDbmsType, so that child must exist before those members are read.
 * SetConnectionParameters restores a saved connection by replaying the same setters and then
 * overwriting the child's fields.
 */
using DashboardApplication;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.DataConnection.DataProvider;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DashboardApplication.Localization;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Windows.Shared;
using DashboardApplication.ViewModel;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Class Used For Odbc
    /// </summary>
    public class OdbcUserControlViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// User and system DSN entries gathered by SetAllDnsList; SetConnectionParameters searches
        /// this list to reselect a saved data source.
        /// </summary>
        private List<DataSourceNameInformation> _dsnCollection;
        /// <summary>
        /// Starts true, so the form opens in data-source-name mode rather than direct-driver mode.
        /// </summary>
        private bool _isDnsConnection = true;
        /// <summary>
        /// Odbc driver information
        /// </summary>
        private readonly OdbcDriver _odbcModel = new OdbcDriver();
        /// <summary>
        /// Driver names offered in direct-driver mode, filled once by SetAllDriverList from the
        /// constructor.
        /// </summary>
        private ObservableCollection<string> _odbcDrivers;
        private string _dataSourceName;
        private string _driverName;
        /// <summary>
        /// Derived from the current driver name through OdbcDriver.GetDbmsType; decides which child
        /// view model every connection string, validation and details member talks to.
        /// </summary>
        private OdbcDbmsType _selectedDbmsType;
        /// <summary>
        /// Set by the constructor and by SetConnectionParameters, and passed to GetSupportedDrivers
        /// to filter both the driver list and the DSN lists.
        /// </summary>
        private OdbcDbmsType _selectedDbmsTypeVisibility;
        /// <summary>
        /// Child view models, one per DBMS type. OdbcDbmsTypeChanged creates each one lazily when a
        /// driver of that type is chosen, and each stays null until then.
        /// </summary>
        private OdbcMsSqlUserControlViewModel _msSqlViewModel;
        private OdbcMySqlUserControlViewModel _mySqlViewModel;
        private DashboardApplication.DataConnection.ViewModel.Odbc.OdbcOracleUserControlViewModel _oracleViewModel;
        private OdbcHiveUserControlViewModel _odbcHiveViewModel;
        /// <summary>
        /// Grouped view over the DSN entries that the form binds to.
        /// </summary>
        private ListCollectionView _dataSourceNameList;
        private DataSourceNameInformation _selectedDataSourceName;
        private DashboardApplication.DataConnection.ViewModel.Odbc.OdbcMSAccessUserControlViewModel _msAccessViewModel;
        private bool _odbcConnectionTypeEnabled;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="OdbcUserControlViewModel" /> class.
        /// </summary>
        /// <param name="selectedOdbcDbms">The selected odbc DBMS.</param>
        public OdbcUserControlViewModel(OdbcDbmsType selectedOdbcDbms)
        {
            // Set first, because SetAllDriverList and SetAllDnsList both filter by this value;
            // with the calls reordered they would filter against the enum's default value.
            SelectedDbmsTypeVisibility = selectedOdbcDbms;
            this.SetAllDriverList();
            this.SetAllDnsList();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the Drivers for Odbc
        /// </summary>
        public ObservableCollection<string> OdbcDrivers
        {
            get { return _odbcDrivers; }
            // Private setter, so only SetAllDriverList replaces the collection.
            private set
            {
                _odbcDrivers = value;
                this.OnPropertyChanged("OdbcDrivers");
            }
        }

        /// <summary>
        /// Gets or sets the data source name list.
        /// </summary>
        /// <value>The data source name list.</value>
        public ListCollectionView DataSourceNameList
        {
            get { return _dataSourceNameList; }
            // Raises no change notification, so bindings are not told when the view is replaced
            // after they first read it.
            set
            {
                _dataSourceNameList = value;
            }
        }

        /// <summary>
        /// Gets or sets the DSN collection.
        /// </summary>
        /// <value>The DSN collection.</value>
        private List<DataSourceNameInformation> DsnCollection
        {
            get { return _dsnCollection; }
            set
            {
                _dsnCollection = value;
                this.OnPropertyChanged("DsnCollection");
            }
        }

        /// <summary>
        /// Gets or sets the driver name.
        /// </summary>
        /// <value>The driver name.</value>
        public string DriverName
        {
            get { return _driverName; }
            set
            {
                _driverName = value;
                // Every assignment re-maps the driver to a DBMS type. It then goes through
                // OdbcDbmsTypeChanged, which creates or resets the matching child and hands it the
                // driver name, so setting DriverName discards whatever values the child held.
                SelectedDbmsType = _odbcModel.GetDbmsType(_driverName);
                this.OdbcDbmsTypeChanged();
                this.OnPropertyChanged("DriverName");
            }
        }

        /// <summary>
        /// Gets or sets the data source name.
        /// </summary>
        /// <value>The type of the data source name.</value>
        public DsnType DataSourceNameType { get; set; }
        /// <summary>
        /// Gets or sets the selected data source name.
        /// </summary>
        /// <value>The selected data source name.</value>
        public DataSourceNameInformation SelectedDataSourceName
        {
            get { return _selectedDataSourceName; }
            set
            {
                _selectedDataSourceName = value;
                if (_selectedDataSourceName != null)
                {
                    // DriverName goes first: its setter sets SelectedDbmsType and prepares the
                    // child view model that SetDsnInfo below fills from the registry.
                    this.DriverName = _selectedDataSourceName.Driver;
                    this.DataSourceName = _selectedDataSourceName.Name;
                    // DataSourceNameType only changes for a real selection; on null the previous
                    // type is kept and passed to SetDsnInfo together with an empty name.
                    this.DataSourceNameType = _selectedDataSourceName.InformationType;
                }
                else
                {
                    // Clearing the selection empties the driver and name; the empty driver name is
                    // mapped again through GetDbmsType.
                    this.DriverName = string.Empty;
                    this.DataSourceName = string.Empty;
                }

                // Runs in both branches; SetDsnInfo returns early when SelectedDbmsType is
                // UnKnown.
                this.SetDsnInfo(this.DataSourceName, this.DataSourceNameType);
                this.OnPropertyChanged("SelectedDataSourceName");
            }
        }

        /// <summary>
        /// Gets or sets the name of the data source.
        /// </summary>
        /// <value>The name of the data source.</value>
        public string DataSourceName
        {
            get { return _dataSourceName; }
            set
            {
                _dataSourceName = value;
                this.OnPropertyChanged("DataSourceName");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is DNS connection.
        /// </summary>
        /// <value><c>true</c> if this instance is DNS connection; otherwise, <c>false</c>.</value>
        public bool IsDnsConnection
        {
            get { return _isDnsConnection; }
            set
            {
                // Only a real change clears the selection and driver; assigning the same value
                // just raises the notification again.
                if (!_isDnsConnection.Equals(value))
                {
                    _isDnsConnection = value;
                    // Switching modes drops the chosen DSN and driver, so a choice made in one
                    // mode is not kept in the other.
                    this.SelectedDataSourceName = null;
                    this.DriverName = string.Empty;
                }
                this.OnPropertyChanged("IsDnsConnection");
            }
        }

        /// <summary>
        /// Gets or sets the selected DBMS type.
        /// </summary>
        /// <value>The selected DBMS type.</value>
        public OdbcDbmsType SelectedDbmsType
        {
            get
            {
                return _selectedDbmsType;
            }
            set
            {
                _selectedDbmsType = value;
                this.OnPropertyChanged("SelectedDbmsType");
            }
        }

        /// <summary>
        /// Gets or sets the type of the selected DBMS type visibility.
        /// </summary>
        /// <value>The type of the selected DBMS type visibility.</value>
        public OdbcDbmsType SelectedDbmsTypeVisibility
        {
            get
            {
                return _selectedDbmsTypeVisibility;
            }
            set
            {
                _selectedDbmsTypeVisibility = value;
                this.OnPropertyChanged("SelectedDbmsTypeVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the ms SQL view model.
        /// </summary>
        /// <value>The ms SQL view model.</value>
        public OdbcMsSqlUserControlViewModel MsSqlViewModel
        {
            get { return _msSqlViewModel; }
            set
            {
                _msSqlViewModel = value;
                this.OnPropertyChanged("MsSqlViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the ms My SQL view model.
        /// </summary>
        /// <value>The ms My SQL view model.</value>
        public OdbcMySqlUserControlViewModel MySqlViewModel
        {
            get { return _mySqlViewModel; }
            set
            {
                _mySqlViewModel = value;
                this.OnPropertyChanged("MySqlViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the oracle view model.
        /// </summary>
        /// <value>The ms view model.</value>
        public DashboardApplication.DataConnection.ViewModel.Odbc.OdbcOracleUserControlViewModel OracleViewModel
        {
            get { return _oracleViewModel; }
            set
            {
                _oracleViewModel = value;
                this.OnPropertyChanged("OracleViewModel");
            }
        }
        /// <summary>
        /// Gets or sets the ms access view model.
        /// </summary>
        /// <value>The ms access view model.</value>
        public DashboardApplication.DataConnection.ViewModel.Odbc.OdbcMSAccessUserControlViewModel MsAccessViewModel
        {
            get { return _msAccessViewModel; }
            set
            {
                _msAccessViewModel = value;
                this.OnPropertyChanged("MsAccessViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the odbc hive view model.
        /// </summary>
        /// <value>The odbc hive view model.</value>
        public OdbcHiveUserControlViewModel OdbcHiveViewModel
        {
            get { return _odbcHiveViewModel; }
            set
            {
                _odbcHiveViewModel = value;
                this.OnPropertyChanged("OdbcHiveViewModel");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [odbc connection type enabled].
        /// </summary>
        /// <value><c>true</c> if [odbc connection type enabled]; otherwise, <c>false</c>.</value>
        public bool OdbcConnectionTypeEnabled
        {
            get
            {
                return _odbcConnectionTypeEnabled;
            }
            set
            {
                _odbcConnectionTypeEnabled = value;
                this.OnPropertyChanged("OdbcConnectionTypeEnabled");
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Sets all DNS list.
        /// </summary>
        void SetAllDnsList()
        {
            // Both readers append to this same list, user entries first and then system entries.
            List<DataSourceNameInformation> dsnCollection = new List<DataSourceNameInformation>();
            // Opens HKEY_CURRENT_USER\Software; GetDSNList walks on from here to
            // ODBC\ODBC.INI\ODBC Data Sources and handles a null key at each level.
            RegistryKey userReg = Registry.CurrentUser.OpenSubKey("Software");
            this.GetDSNList(userReg, dsnCollection);
            this.GetSystemDSNList(dsnCollection);
            // The view wraps the same list instance that is stored in DsnCollection, so both
            // expose the same entries.
            this.DataSourceNameList = new ListCollectionView(dsnCollection);
            this.DsnCollection = dsnCollection;
            // Grouping by InformationType splits the bound list into User and System groups.
            this.DataSourceNameList.GroupDescriptions.Add(new PropertyGroupDescription("InformationType"));
        }

        /// <summary>
        /// Sets the DSN info.
        /// </summary>
        /// <param name="dsnName">The DSN name.</param>
        /// <param name="dsnType">The DSN type.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void SetDsnInfo(string dsnName, DsnType dsnType)
        {
            // With no known DBMS type there is no child view model to fill, so the registry is not
            // read at all.
            if (this.SelectedDbmsType == OdbcDbmsType.UnKnown)
            {
                return;
            }

            // Stays null for a DsnType other than User or System.
            RegistryKey reg = null;
            switch (dsnType)
            {
                // User DSNs live under HKEY_CURRENT_USER\Software\ODBC\ODBC.INI\<name>. Each level
                // is opened in turn, and the method returns at the first missing key without
                // touching the child view model.
                case DsnType.User:
                    reg = Registry.CurrentUser.OpenSubKey("Software");
                    if (reg == null)
                    {
                        return;
                    }
                    else
                    {
                        reg = reg.OpenSubKey("ODBC");
                        if (reg == null)
                        {
                            return;
                        }
                        else
                        {
                            reg = reg.OpenSubKey("ODBC.INI");
                            if (reg == null)
                            {
                                return;
                            }
                            else
                            {
                                reg = reg.OpenSubKey(dsnName);
                                if (reg == null)
                                {
                                    return;
                                }
                            }
                        }
                    }

                    break;

                case DsnType.System:
                    // On 64-bit Windows the path goes through WOW6432Node, the subtree that holds
                    // 32-bit registrations, opened in the 64-bit view by GetRegistryKey. Example:
                    // DSN "Sales" is read from HKLM\SOFTWARE\WOW6432node\ODBC\ODBC.INI\Sales.
                    if (Environment.Is64BitOperatingSystem)
                    {
                        reg = GetRegistryKey("SOFTWARE\\WOW6432node\\" + "ODBC\\" + "ODBC.INI");
                    }
                    else
                    {
                        reg = GetRegistryKey("SOFTWARE\\" + "ODBC\\" + "ODBC.INI");
                    }

                    // A missing ODBC.INI key under HKEY_LOCAL_MACHINE ends the method with the
                    // child unchanged.
                    if (reg == null)
                    {
                        return;
                    }

                    reg = reg.OpenSubKey(dsnName);
                    break;
            }

            // The child for SelectedDbmsType was created or reset by the DriverName setter just
            // before this call, so here it can read its own settings from the DSN key.
            switch (this.SelectedDbmsType)
            {
                case OdbcDbmsType.MsSQL:
                    this.MsSqlViewModel.SetPropertiesFromDnsInfo(reg);
                    break;

                case OdbcDbmsType.MySQL:
                    this.MySqlViewModel.SetPropertiesFromDnsInfo(reg);
                    break;

                case OdbcDbmsType.Oracle:
                    this.OracleViewModel.SetPropertiesFromDnsInfo(reg);
                    break;

                case OdbcDbmsType.MSAccess:
                    this.MsAccessViewModel.SetPropertiesFromDnsInfo(reg);
                    break;

                case OdbcDbmsType.Hive:
                    this.OdbcHiveViewModel.SetPropertiesFromDnsInfo(reg);
                    break;
            }
        }

        /// <summary>
        /// Gets the registry key.
        /// </summary>
        /// <param name="keyPath">The key path.</param>
        /// <returns></returns>
        private static RegistryKey GetRegistryKey(string keyPath)
        {
            // HKEY_LOCAL_MACHINE is opened in the view that matches the OS bitness, so on 64-bit
            // Windows even a 32-bit process reads the 64-bit registry instead of being redirected.
            RegistryKey reg = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            // A null or empty path returns the hive root itself. Otherwise the sub-key is
            // returned, which is null when it does not exist.
            if (!string.IsNullOrEmpty(keyPath))
            {
                return reg.OpenSubKey(keyPath);
            }

            return reg;
        }

        /// <summary>
        /// Gets the DSN list.
        /// </summary>
        /// <param name="reg">The reg.</param>
        /// <param name="dsnCollection">The DSN collection.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void GetDSNList(RegistryKey reg, List<DataSourceNameInformation> dsnCollection)
        {
            // Each nested level is optional; a missing key at any level ends the method without
            // adding entries.
            if (reg != null)
            {
                reg = reg.OpenSubKey("ODBC");
                if (reg != null)
                {
                    reg = reg.OpenSubKey("ODBC.INI");
                    if (reg != null)
                    {
                        // Under ODBC Data Sources each value name is a DSN and its data is the
                        // driver name, for example "Sales" = "SQL Server".
                        reg = reg.OpenSubKey("ODBC Data Sources");
                        if (reg != null)
                        {
                            // Fetched once per call and used to keep only DSNs whose driver is
                            // supported for SelectedDbmsTypeVisibility.
                            List<string> odbcDrivers = _odbcModel.GetSupportedDrivers(false, this.SelectedDbmsTypeVisibility);
                            foreach (string itemName in reg.GetValueNames())
                            {
                                string driverName = reg.GetValue(itemName).ToString();
                                // Exact, case-sensitive string comparison: a registry value "sql
                                // server" would not match a supported driver "SQL Server".
                                if (odbcDrivers.Any(i => i.Equals(driverName)))
                                {
                                    var dsnInfo = new DataSourceNameInformation();
                                    dsnInfo.Name = itemName;
                                    dsnInfo.Driver = driverName;
                                    // Tagged User, so SetDsnInfo later looks this DSN up under
                                    // HKEY_CURRENT_USER and the list groups it with the user
                                    // entries.
                                    dsnInfo.InformationType = DsnType.User;
                                    dsnCollection.Add(dsnInfo);
                                }
                            }
                        }

                        // If closing the key throws, the list view and DsnCollection are rebuilt
                        // from the entries gathered so far.
                        try
                        {
                            if (reg != null)
                            {
                                reg.Close();
                            }
                        }
                        catch (Exception)
                        {
                            this.DataSourceNameList = new ListCollectionView(dsnCollection);
                            this.DsnCollection = dsnCollection;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the system DSN list.
        /// </summary>
        /// <param name="dsnCollection">The DSN collection.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        void GetSystemDSNList(List<DataSourceNameInformation> dsnCollection)
        {
            // The system DSN path mirrors the user one but sits under HKEY_LOCAL_MACHINE, with
            // WOW6432node inserted on 64-bit Windows.
            string keyname = string.Empty;
            RegistryKey reg;
            if (Environment.Is64BitOperatingSystem)
            {
                keyname = "SOFTWARE\\WOW6432node\\" + "ODBC\\" + "ODBC.INI\\" + "ODBC Data Sources";
            }
            else
            {
                keyname = "SOFTWARE\\" + "ODBC\\" + "ODBC.INI\\" + "ODBC Data Sources";
            }

            reg = GetRegistryKey(keyname);
            if (reg != null)
            {
                // Same driver filter as in GetDSNList, built from SelectedDbmsTypeVisibility.
                List<string> odbcDrivers = _odbcModel.GetSupportedDrivers(false, this.SelectedDbmsTypeVisibility);
                foreach (string itemName in reg.GetValueNames())
                {
                    string driverName = reg.GetValue(itemName).ToString();
                    if (odbcDrivers.Any(i => i.Equals(driverName)))
                    {
                        var dsnInfo = new DataSourceNameInformation();
                        dsnInfo.Name = itemName;
                        dsnInfo.Driver = driverName;
                        // Tagged System, so SetDsnInfo opens the HKEY_LOCAL_MACHINE path for this
                        // DSN.
                        dsnInfo.InformationType = DsnType.System;
                        dsnCollection.Add(dsnInfo);
                    }
                }

                // As in GetDSNList, a failed close rebuilds the list from what was collected;
                // SetAllDnsList replaces both again right after this returns.
                try
                {
                    if (reg != null)
                    {
                        reg.Close();
                    }
                }
                catch (Exception)
                {
                    this.DataSourceNameList = new ListCollectionView(dsnCollection);
                    this.DsnCollection = dsnCollection;
                }
            }
        }

        /// <summary>
        /// Sets all driver list.
        /// </summary>
        void SetAllDriverList()
        {
            // A new collection is assigned before it is filled, so OdbcDrivers is announced once
            // and each later Add notifies bound controls through the collection.
            this.OdbcDrivers = new ObservableCollection<string>();
            // The same flag and visibility type are passed as in the DSN readers, so the driver
            // list and the DSN filters agree.
            _odbcModel.GetSupportedDrivers(false, this.SelectedDbmsTypeVisibility).ForEach(this.OdbcDrivers.Add);
        }

        /// <summary>
        /// Odbc the DBMS type changed.
        /// </summary>
        void OdbcDbmsTypeChanged()
        {
            // Runs after SelectedDbmsType has been updated from the new driver name; for UnKnown
            // no child is touched.
            switch (this.SelectedDbmsType)
            {
                case OdbcDbmsType.MsSQL:
                    // An existing child is reused but always reset, so values from an earlier DSN
                    // or driver are cleared before the new driver name is stored.
                    this.MsSqlViewModel = (this.MsSqlViewModel == null) ? new OdbcMsSqlUserControlViewModel(new ConnectionDataProvider(), new AlertBoxDialogService()) : this.MsSqlViewModel;
                    this.MsSqlViewModel.ResetViewModel();
                    this.MsSqlViewModel.DriverName = this.DriverName;
                    break;

                case OdbcDbmsType.MySQL:
                    this.MySqlViewModel = (this.MySqlViewModel == null) ? new OdbcMySqlUserControlViewModel(new ConnectionDataProvider()) : this.MySqlViewModel;
                    this.MySqlViewModel.ResetViewModel();
                    this.MySqlViewModel.DriverName = this.DriverName;
                    break;

                case OdbcDbmsType.Oracle:
                    this.OracleViewModel = (this.OracleViewModel == null) ? new DashboardApplication.DataConnection.ViewModel.Odbc.OdbcOracleUserControlViewModel(new ConnectionDataProvider(), new AlertBoxDialogService()) : this.OracleViewModel;
                    this.OracleViewModel.ResetViewModel();
                    this.OracleViewModel.DriverName = this.DriverName;
                    break;

                case OdbcDbmsType.MSAccess:
                    // The MS Access child is built without a data provider or dialog service,
                    // unlike the other four.
                    this.MsAccessViewModel = (this.MsAccessViewModel == null) ? new DashboardApplication.DataConnection.ViewModel.Odbc.OdbcMSAccessUserControlViewModel() : this.MsAccessViewModel;
                    this.MsAccessViewModel.ResetViewModel();
                    this.MsAccessViewModel.DriverName = this.DriverName;
                    break;

                case OdbcDbmsType.Hive:
                    this.OdbcHiveViewModel = (this.OdbcHiveViewModel == null) ? new OdbcHiveUserControlViewModel(new ConnectionDataProvider(), new AlertBoxDialogService()) : this.OdbcHiveViewModel;
                    this.OdbcHiveViewModel.ResetViewModel();
                    this.OdbcHiveViewModel.DriverName = this.DriverName;
                    break;
            }
        }

        /// <summary>
        /// Gets the test connection string.
        /// </summary>
        /// <value>The test connection string.</value>
        public string TestConnectionString
        {
            get
            {
                // Recomputed on every read from the current child; no value is cached.
                return this.GetTestConnectionString();
            }
        }
        /// <summary>
        /// Gets the test connection string.
        /// </summary>
        /// <returns>Returns Connection string.</returns>
        private string GetTestConnectionString()
        {
            // Reads the backing field directly. The child for that type must already exist, which
            // the DriverName setter ensures whenever the type came from a driver name.
            switch (this._selectedDbmsType)
            {
                case OdbcDbmsType.UnKnown:
                    return string.Empty;
                // For MS SQL and MySQL the test string comes from the child's
                // ConnectionStringWithoutDatabase. The other three types return the same string as
                // GetConnectionString.
                case OdbcDbmsType.MsSQL:
                    return this.MsSqlViewModel.ConnectionStringWithoutDatabase;
                case OdbcDbmsType.MySQL:
                    return this.MySqlViewModel.ConnectionStringWithoutDatabase;
                case OdbcDbmsType.Oracle:
                    return this.OracleViewModel.OdbcOracleConnectionString;
                case OdbcDbmsType.MSAccess:
                    return this.MsAccessViewModel.ConnectionString;
                case OdbcDbmsType.Hive:
                    return this.OdbcHiveViewModel.OdbcHiveConnectionString;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString
        {
            get
            {
                return this.GetConnectionString();
            }
        }
        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <returns>Returns connection string.</returns>
        private string GetConnectionString()
        {
            // Same dispatch as GetTestConnectionString, but it returns the full ODBC strings for
            // MS SQL and MySQL.
            switch (this._selectedDbmsType)
            {
                case OdbcDbmsType.UnKnown:
                    return string.Empty;
                case OdbcDbmsType.MsSQL:
                    return this.MsSqlViewModel.OdbcMsSqlConnectionString;
                case OdbcDbmsType.MySQL:
                    return this.MySqlViewModel.OdbcMySqlConnectionString;
                case OdbcDbmsType.Oracle:
                    return this.OracleViewModel.OdbcOracleConnectionString;
                case OdbcDbmsType.MSAccess:
                    return this.MsAccessViewModel.ConnectionString;
                case OdbcDbmsType.Hive:
                    return this.OdbcHiveViewModel.OdbcHiveConnectionString;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Resets the view model.
        /// </summary>
        internal void ResetViewModel()
        {
            // A null selection empties the name and driver through its setter; the following lines
            // repeat that and return the form to DSN mode.
            this.SelectedDataSourceName = null;
            this.DataSourceName = string.Empty;
            this.DriverName = string.Empty;
            this.IsDnsConnection = true;
            // Dropping these children makes OdbcDbmsTypeChanged build new ones on the next driver
            // choice. MsAccessViewModel is left in place and is reset when it is reused.
            this.MsSqlViewModel = null;
            this.MySqlViewModel = null;
            this.OracleViewModel = null;
            this.OdbcHiveViewModel = null;
        }

        /// <summary>
        /// Sets the connection type.
        /// </summary>
        /// <param name="connectionParameters">The connection parameters.</param>
        /// <param name="selectedOdbcType">Type of the selected odbc.</param>
        public void SetConnectionParameters(ConnectionParameters connectionParameters, OdbcDbmsType selectedOdbcType)
        {
            // A saved connection without a driver name is ignored, and the form keeps its current
            // state.
            if (connectionParameters.OdbcDriverName != null)
            {
                // Set first, because changing the mode clears the selection and driver that the
                // next lines restore.
                this.IsDnsConnection = connectionParameters.IsDnsConnection;
                // Reselects a DSN only when its name, DSN type and driver all match an entry read
                // from the registry; otherwise the selection becomes null. A match also fills the
                // child from the DSN's registry key.
                this.SelectedDataSourceName = this.DsnCollection != null ? this.DsnCollection.FirstOrDefault(dsnInfo => dsnInfo.Name == connectionParameters.DsnName && dsnInfo.InformationType == connectionParameters.DsnType && dsnInfo.Driver == connectionParameters.OdbcDriverName) : null;
                // The name and type are taken from the saved values even when no registry entry
                // matched, so the saved DSN name still reaches ConnectionDetails.
                this.DataSourceName = connectionParameters.DsnName;
                this.DataSourceNameType = connectionParameters.DsnType;
                // Setting the driver again resets the child view model, which clears any registry
                // values loaded by the selection before the saved fields below are applied.
                this.DriverName = connectionParameters.OdbcDriverName;
                // The caller's type overrides the one derived from the driver name and also
                // becomes the filter type.
                this.SelectedDbmsType = selectedOdbcType;
                this.SelectedDbmsTypeVisibility = selectedOdbcType;
                switch (this.SelectedDbmsType)
                {
                    case OdbcDbmsType.MsSQL:
                        this.MsSqlViewModel.ServerName = connectionParameters.ServerName;
                        // AuthenticationType 0 means a trusted connection, matching
                        // ConnectionDetails, which writes 0 for trusted and 1 otherwise.
                        this.MsSqlViewModel.IsTrustedConnection = connectionParameters.AuthenticationType == 0;
                        this.MsSqlViewModel.UserName = connectionParameters.UserName;
                        this.MsSqlViewModel.Password = connectionParameters.Password;
                        this.MsSqlViewModel.Database = connectionParameters.Database;
                        break;

                    case OdbcDbmsType.MySQL:
                        this.MySqlViewModel.ServerName = connectionParameters.ServerName;
                        this.MySqlViewModel.PortNumber = connectionParameters.PortNumber;
                        this.MySqlViewModel.UserName = connectionParameters.UserName;
                        this.MySqlViewModel.Password = connectionParameters.Password;
                        this.MySqlViewModel.Database = connectionParameters.Database;
                        break;

                    case OdbcDbmsType.Oracle:
                        this.OracleViewModel.ServerName = connectionParameters.ServerName;
                        this.OracleViewModel.UserName = connectionParameters.UserName;
                        this.OracleViewModel.Password = connectionParameters.Password;
                        this.OracleViewModel.Database = connectionParameters.Database;
                        this.OracleViewModel.ServiceName = connectionParameters.ServiceName;
                        this.OracleViewModel.PortNumber = connectionParameters.PortNumber;
                        break;

                    case OdbcDbmsType.MSAccess:
                        this.MsAccessViewModel.FilePath = connectionParameters.FilePath;
                        this.MsAccessViewModel.Password = connectionParameters.Password;
                        this.MsAccessViewModel.IsLocal = connectionParameters.IsLocal;
                        this.MsAccessViewModel.IsCloud = connectionParameters.IsCloud;
                        this.MsAccessViewModel.CloudType = connectionParameters.CloudType;
                        this.MsAccessViewModel.CloudLink = connectionParameters.CloudLink;
                        this.MsAccessViewModel.CloudUserName = connectionParameters.CloudUserName;
                        this.MsAccessViewModel.CloudPassword = connectionParameters.CloudPassword;
                        this.MsAccessViewModel.ServerFileExtension = connectionParameters.ServerFileExtension;
                        this.MsAccessViewModel.ServerFileName = connectionParameters.ServerFileName;
                        break;

                    case OdbcDbmsType.Hive:
                        this.OdbcHiveViewModel.ServerName = connectionParameters.ServerName;
                        this.OdbcHiveViewModel.ServerType = connectionParameters.ServerType;
                        this.OdbcHiveViewModel.PortNumber = connectionParameters.PortNumber;
                        this.OdbcHiveViewModel.IsSecureLogin = connectionParameters.IsSecuredLogin;
                        this.OdbcHiveViewModel.UserName = connectionParameters.UserName;
                        this.OdbcHiveViewModel.Password = connectionParameters.Password;
                        this.OdbcHiveViewModel.Database = connectionParameters.Database;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the connection Details.
        /// </summary>
        /// <value>The connection Details.</value>
        public ConnectionParameters ConnectionDetails
        {
            get
            {
                // Fields common to every DBMS type; for UnKnown the result carries only these.
                var odbcDBConnection = new ConnectionParameters()
                {
                    DsnName = this.DataSourceName,
                    DsnType = this.DataSourceNameType,
                    OdbcDriverName = this.DriverName,
                    IsDnsConnection = this.IsDnsConnection
                };

                // Only the active child's fields are copied; fields that belong to other types
                // keep their defaults.
                switch (this.SelectedDbmsType)
                {
                    case OdbcDbmsType.MsSQL:
                        odbcDBConnection.Database = this.MsSqlViewModel.Database;
                        odbcDBConnection.ServerName = this.MsSqlViewModel.ServerName;
                        odbcDBConnection.UserName = this.MsSqlViewModel.UserName;
                        odbcDBConnection.Password = this.MsSqlViewModel.Password;
                        // Example: trusted is stored as 0 and a login with user name and password
                        // as 1, and SetConnectionParameters turns 0 back into IsTrustedConnection
                        // = true.
                        odbcDBConnection.AuthenticationType = this.MsSqlViewModel.IsTrustedConnection ? 0 : 1;
                        break;

                    case OdbcDbmsType.MySQL:
                        odbcDBConnection.ServerName = this.MySqlViewModel.ServerName;
                        odbcDBConnection.PortNumber = this.MySqlViewModel.PortNumber;
                        odbcDBConnection.UserName = this.MySqlViewModel.UserName;
                        odbcDBConnection.Password = this.MySqlViewModel.Password;
                        odbcDBConnection.Database = this.MySqlViewModel.Database;
                        break;

                    case OdbcDbmsType.Oracle:
                        odbcDBConnection.ServerName = this.OracleViewModel.ServerName;
                        odbcDBConnection.UserName = this.OracleViewModel.UserName;
                        odbcDBConnection.Password = this.OracleViewModel.Password;
                        odbcDBConnection.Database = this.OracleViewModel.Database;
                        odbcDBConnection.PortNumber = this.OracleViewModel.PortNumber;
                        odbcDBConnection.ServiceName = this.OracleViewModel.ServiceName;
                        break;
                    case OdbcDbmsType.MSAccess:
                        odbcDBConnection.FilePath = this.MsAccessViewModel.FilePath;
                        odbcDBConnection.Password = this.MsAccessViewModel.Password;
                        odbcDBConnection.IsLocal = this.MsAccessViewModel.IsLocal;
                        odbcDBConnection.IsCloud = this.MsAccessViewModel.IsCloud;
                        odbcDBConnection.CloudType = this.MsAccessViewModel.CloudType;
                        odbcDBConnection.CloudLink = this.MsAccessViewModel.CloudLink;
                        odbcDBConnection.CloudUserName = this.MsAccessViewModel.CloudUserName;
                        odbcDBConnection.CloudPassword = this.MsAccessViewModel.CloudPassword;
                        odbcDBConnection.ServerFileName = this.MsAccessViewModel.ServerFileName;
                        odbcDBConnection.ServerFileExtension = this.MsAccessViewModel.ServerFileExtension;
                        break;
                    case OdbcDbmsType.Hive:
                        odbcDBConnection.ServerName = this.OdbcHiveViewModel.ServerName;
                        odbcDBConnection.ServerType = this.OdbcHiveViewModel.ServerType;
                        odbcDBConnection.IsSecuredLogin = this.OdbcHiveViewModel.IsSecureLogin;
                        odbcDBConnection.UserName = this.OdbcHiveViewModel.UserName;
                        odbcDBConnection.Password = this.OdbcHiveViewModel.Password;
                        odbcDBConnection.Database = this.OdbcHiveViewModel.Database;
                        odbcDBConnection.PortNumber = this.OdbcHiveViewModel.PortNumber;
                        break;
                }

                return odbcDBConnection;
            }
        }


        /// <summary>
        /// Validates the connection string.
        /// </summary>
        /// <param name="isTestConnection">if set to <c>true</c> [is test connection].</param>
        /// <returns>True if connection is  valid,False if connection is not valid</returns>
        public bool ValidateConnectionString(bool isTestConnection)
        {
            // The result follows the children's IsInvalidConnectionString: true means the form is
            // not ready. In DSN mode a data source must be picked, and in driver mode a driver
            // name must be set.
            if (this.IsDnsConnection)
            {
                if (this.SelectedDataSourceName == null)
                {
                    // The alert is shown here, and returning true stops the caller before any
                    // child check runs.
                    DashboardApplication.CustomControls.AlertBox.Show(ResourceWrapper.OdbcUserControlAlertMessageDataSourceNameOption, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.None);
                    return true;
                }
            }
            else
            {
                // In driver mode the DSN selection is not checked; only a non-empty driver name is
                // required.
                if (string.IsNullOrEmpty(this.DriverName))
                {
                    DashboardApplication.CustomControls.AlertBox.Show(ResourceWrapper.OdbcUserControlAlertMessageDriverOption, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.None);
                    return true;
                }
            }


            switch (this.SelectedDbmsType)
            {
                // An unrecognised driver type counts as not ready, without an alert.
                case OdbcDbmsType.UnKnown:
                    return true;
                case OdbcDbmsType.MsSQL:
                    // Each child applies its own field checks; isTestConnection is passed through
                    // unchanged.
                    return this.MsSqlViewModel.IsInvalidConnectionString(isTestConnection);
                case OdbcDbmsType.MySQL:
                    return this.MySqlViewModel.IsInvalidConnectionString(isTestConnection);
                case OdbcDbmsType.Oracle:
                    return this.OracleViewModel.IsInvalidConnectionString(isTestConnection);
                case OdbcDbmsType.MSAccess:
                    return this.MsAccessViewModel.IsInvalidConnectionString(isTestConnection);
                case OdbcDbmsType.Hive:
                    return this.OdbcHiveViewModel.IsInvalidConnectionString(isTestConnection);
                default:
                    return false;
            }
        }
        #endregion
    }



    /// <summary>
    /// Class used for Retrieving Information about dsn 
    /// </summary>
    public class DataSourceNameInformation
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the driver.
        /// </summary>
        /// <value>The driver.</value>
        public string Driver { get; set; }
        /// <summary>
        /// Gets or sets the type of the information.
        /// </summary>
        /// <value>The type of the information.</value>
        public DsnType InformationType { get; set; }
    }
}
