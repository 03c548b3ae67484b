/*
 * Holds the ODBC connection choices made in the UI, either an existing DSN or a driver picked
 * directly, and routes them to a per-database view model. Setting DriverName maps the name to a
 * DBMS type through Odbcdriver. OdbcDbmsTypeChanged then creates the matching view model on first
 * use, resets it and hands it the driver name. Selecting a DSN sets the driver first, and
 * SetDsnInfo then reads that DSN's registry key into the same view model. ValidateConnectionString
 * checks that something is selected and then defers to the active view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web;
using Syncfusion.Dashboard.Base.Data;
using APIConstants = DashboardConnectionSwitcher.DataProvider.Constants;
using DashboardConnectionSwitcher.ViewModel.ODBCUserControls;
using Microsoft.Win32;
using DashboardConnectionSwitcher.ViewModel;
using System.Windows.Data;
using System.Security.AccessControl;
using DashboardConnectionSwitcher.Alertbox;
using System.Windows;

namespace DashboardConnectionSwitcher.Model
{
    public class ODBCUserControlModel : ViewModelBase
    {
        
        /// <summary>
        /// Used by the DriverName setter to map a driver name to an OdbcDbmsType.
        /// </summary>
        public readonly OdbcDriver Odbcdriver = new OdbcDriver();        
        private List<DataSourceNameInformation> dsnCollection;
       
        private ObservableCollection<string> odbcDrivers;

        private string dataSourceName;
        private string driverName;
        private OdbcDbmsType selectedDbmsType;
        private OdbcDbmsType selectedDbmsTypeVisibility;
        private DataSourceNameInformation selectedDataSourceName;
        private OdbcMSAccessUserControlViewModel msAccessViewModel;
        private OdbcMsSqlUserControlViewModel msSqlViewModel;
        private OdbcMySqlUserControlViewModel mySqlViewModel;
        private OdbcOracleUserControlViewModel oracleViewModel;
        private OdbcHiveUserControlViewModel odbcHiveViewModel;

        private ListCollectionView dataSourceNameList;
        
        #region Properties
        /// <summary>
        /// Replacing the collection raises a notification; adding or removing items is reported by
        /// the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<string> OdbcDrivers
        {
            get
            {                
                return odbcDrivers;
            }
            set
            {
                odbcDrivers = value;
                OnPropertyChanged("OdbcDrivers");
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter raises no PropertyChanged, so bindings do not
        /// pick up a replaced view on their own.
        /// </summary>
        public ListCollectionView DataSourceNameList
        {
            get { return dataSourceNameList; }
            set { dataSourceNameList = value; }
        }
        

        public List<DataSourceNameInformation> DsnCollection
        {
            get
            {
                return dsnCollection;
            }

            set
            {
                dsnCollection = value;
                OnPropertyChanged("DsnCollection");
            }
        }

        /// <summary>
        /// Starts true, so the model opens in DSN mode.
        /// </summary>
        private bool isDnsConnection = true;

        private bool odbcConnectionTypeEnabled;

        public bool OdbcConnectionTypeEnabled
        {
            get
            {
                return odbcConnectionTypeEnabled;
            }
            set
            {
                odbcConnectionTypeEnabled = value;
                OnPropertyChanged("OdbcConnectionTypeEnabled");
            }
        }

        public string DriverName
        {
            get
            {
                return driverName;
            }
            // Every assignment, even of the same name, recomputes SelectedDbmsType and resets the
            // matching view model before the change notification is raised.
            set
            {
                driverName = value;
                SelectedDbmsType = Odbcdriver.GetDbmsType(driverName);
                OdbcDbmsTypeChanged();
                OnPropertyChanged("DriverName");            
            }
        }

        public DsnType DataSourceNameType { get; set;}

        public DataSourceNameInformation SelectedDataSourceName
        {
            get
            {
                return selectedDataSourceName;
            }
            // DriverName must be assigned first, because its setter resets the matching view model
            // and SetDsnInfo has to fill it afterwards, or the DSN values would be wiped. On null,
            // the driver and name are cleared but DataSourceNameType keeps its previous value, and
            // SetDsnInfo still runs with the empty name.
            set
            {
                selectedDataSourceName = value;
                if (selectedDataSourceName != null)
                {
                    DriverName = selectedDataSourceName.Driver;
                    DataSourceName = selectedDataSourceName.Name;
                    DataSourceNameType = selectedDataSourceName.InformationType;
                }
                else
                {
                    DriverName = string.Empty;
                    DataSourceName = string.Empty;
                }

                SetDsnInfo(DataSourceName, DataSourceNameType);
                OnPropertyChanged("SelectedDataSourceName");
            }
        }

        public string DataSourceName
        {
            get
            {
                return dataSourceName;
            }
            set
            {
                dataSourceName = value;
                OnPropertyChanged("DataSourceName");
            }
        }

        public bool IsDnsConnection
        {
            get
            {
                return isDnsConnection;
            }
            set
            {                
                // Only a real mode change clears the selected DSN and the driver, which re-derives
                // SelectedDbmsType through the DriverName setter; the notification is raised
                // either way.
                if(isDnsConnection != value)
                {
                    isDnsConnection = value;                    
                    SelectedDataSourceName = null;
                    DriverName = string.Empty;
                }                
                OnPropertyChanged("IsDnsConnection");
            }
        }

        public OdbcDbmsType SelectedDbmsType
        {
            get
            {
                return selectedDbmsType;
            }
            set
            {
                selectedDbmsType = value;
                OnPropertyChanged("SelectedDbmsType");
            }
        }

        public OdbcDbmsType SelectedDbmsTypeVisibility
        {
            get
            {
                return selectedDbmsTypeVisibility;
            }
            set
            {
                selectedDbmsTypeVisibility = value;
                OnPropertyChanged("SelectedDbmsTypeVisibility");
            }
        }

        public OdbcMsSqlUserControlViewModel MsSqlViewModel
        {
            get
            {
                return msSqlViewModel;
            }
           set
            {
                msSqlViewModel = value;
                OnPropertyChanged("MsSqlViewModel");
            }
        }
        public OdbcMySqlUserControlViewModel MySqlViewModel
        {
            get
            {
                return mySqlViewModel;
            }
            set
            {
                mySqlViewModel = value;
                OnPropertyChanged("MySqlViewModel");
            }            
        }
        public OdbcOracleUserControlViewModel OracleViewModel 
        {
            get
            {
                return oracleViewModel;
            }
            set
            {
                oracleViewModel = value;
                OnPropertyChanged("OracleViewModel");
            }
        }
        public OdbcMSAccessUserControlViewModel MsAccessViewModel
        {
            get
            {
                return msAccessViewModel;
            }
            set
            {
                msAccessViewModel = value;
                OnPropertyChanged("MsAccessViewModel");
            }
        }
        public OdbcHiveUserControlViewModel OdbcHiveViewModel
        {
            get
            {
                return odbcHiveViewModel;
            }
            set
            {
                odbcHiveViewModel = value;
                OnPropertyChanged("OdbcHiveViewModel");
            }
        }
        #endregion
        #region Validation
        /// <summary>
        /// Returns true after showing an alert when DSN mode has no DSN selected or driver mode has
        /// no driver. Otherwise the result is the one from the view model for SelectedDbmsType.
        /// AdoNet always gives true and any type without a case gives false, and isTestConnection
        /// is passed through unchanged.
        /// </summary>
        public bool ValidateConnectionString(bool isTestConnection)
        {
            if (IsDnsConnection)
            {
                if(SelectedDataSourceName == null) 
                {
                    AlertBox.Show("Select any one DSN", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.None);
                    return true;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(DriverName))
                {
                    AlertBox.Show("Select any one driver", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.None);
                    return true;
                }
            }
            // Each view model used below is created by OdbcDbmsTypeChanged when DriverName maps to
            // its type.
            switch (SelectedDbmsType)
            {
                case OdbcDbmsType.AdoNet:
                    return true;
                case OdbcDbmsType.MsSql:                    
                    return MsSqlViewModel.IsInvalidConnectionString(isTestConnection);
                case OdbcDbmsType.MySql:
                    return MySqlViewModel.IsInvalidConnectionString(isTestConnection);
                case OdbcDbmsType.Oracle:
                    return OracleViewModel.IsInvalidConnectionString(isTestConnection);
                case OdbcDbmsType.MsAccess:
                    return MsAccessViewModel.IsInvalidConnectionString(isTestConnection);
                case OdbcDbmsType.ODBCHive:
                    return OdbcHiveViewModel.IsInvalidConnectionString(isTestConnection);
                default:
                    return false;
            }
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Returns at once for AdoNet, leaving every sub view model untouched.
        /// </summary>
        private void SetDsnInfo(string dsnName, DsnType dsnType)
        {
            if(SelectedDbmsType == OdbcDbmsType.AdoNet)
            {
                return;
            }
            RegistryKey rSource = null;
            switch (dsnType)
            {
                // User DSNs sit under HKCU\Software\ODBC\ODBC.INI\<name>. Each level is opened
                // separately, and a missing level ends the method without touching any view model.
                case DsnType.User:
                    rSource = Registry.CurrentUser.OpenSubKey("Software");
                    if (rSource == null)
                        return;
                    rSource = rSource.OpenSubKey("ODBC");
                    if (rSource == null)
                        return;
                    rSource = rSource.OpenSubKey("ODBC.INI");
                    if (rSource == null)
                        return;
                    rSource = rSource.OpenSubKey(dsnName);
                    if (rSource == null)
                        return;
                    break;

                case DsnType.System:
                    // Decide where the SYSTEM Registry Key should start
                    string parentKeyString = string.Empty;
                    // On a 64-bit OS the WOW6432Node path holds the 32-bit view of system DSNs,
                    // the same 32-bit view that GetLocal32BitDrivers reads drivers from.
                    if (Environment.Is64BitOperatingSystem)
                    {
                        parentKeyString = "SOFTWARE\\WOW6432node\\ODBC\\ODBC.INI";
                    }
                    else
                    {
                        parentKeyString = "SOFTWARE\\ODBC\\ODBC.INI";
                    }
                    rSource = OdbcUserControlViewModel.GetRegistryKey(parentKeyString);
                    if (rSource == null)
                        return;
                    rSource = rSource.OpenSubKey(dsnName);
                    break;
            }
            // Hands the opened DSN key to the view model for the current DBMS type; types without
            // a case load nothing.
            switch (SelectedDbmsType)
            {
                case OdbcDbmsType.MsSql:
                    MsSqlViewModel.SetPropertiesFromDnsInfo(rSource);
                    break;
                case OdbcDbmsType.MySql:
                    MySqlViewModel.SetPropertiesFromDnsInfo(rSource);
                    break;
                case OdbcDbmsType.Oracle:
                    OracleViewModel.SetPropertiesFromDnsInfo(rSource);
                    break;
                case OdbcDbmsType.MsAccess:
                        MsAccessViewModel.SetPropertiesFromDnsInfo(rSource);
                    break;
                case OdbcDbmsType.ODBCHive:
                    OdbcHiveViewModel.SetPropertiesFromDnsInfo(rSource);
                    break;
            }
        }
        /// <summary>
        /// Each view model is created once and then reused on later driver changes, and the driver
        /// name is copied in after ResetViewModel runs. MsAccess is built without a
        /// ConnectionDataProvider, unlike the others, and types with no case leave every view model
        /// as it was.
        /// </summary>
        private void OdbcDbmsTypeChanged()
        {
            switch (SelectedDbmsType)
            {                
                case OdbcDbmsType.MsSql:
                    MsSqlViewModel = MsSqlViewModel ?? new OdbcMsSqlUserControlViewModel(new DataProvider.ConnectionDataProvider());
                    MsSqlViewModel.ResetViewModel();
                    MsSqlViewModel.DriverName = DriverName;                    
                    break;
                case OdbcDbmsType.MySql:
                    MySqlViewModel = MySqlViewModel ?? new OdbcMySqlUserControlViewModel(new DataProvider.ConnectionDataProvider());
                    MySqlViewModel.ResetViewModel();
                    MySqlViewModel.DriverName = DriverName;                    
                    break;
                case OdbcDbmsType.Oracle:
                    OracleViewModel = OracleViewModel ?? new OdbcOracleUserControlViewModel(new DataProvider.ConnectionDataProvider());
                    OracleViewModel.ResetViewModel();
                    OracleViewModel.DriverName = DriverName;                    
                    break;
                case OdbcDbmsType.MsAccess:
                    MsAccessViewModel = MsAccessViewModel ?? new OdbcMSAccessUserControlViewModel();
                    MsAccessViewModel.ResetViewModel();
                    MsAccessViewModel.DriverName = DriverName;                    
                    break;
                case OdbcDbmsType.ODBCHive:
                    OdbcHiveViewModel= OdbcHiveViewModel ?? new OdbcHiveUserControlViewModel(new DataProvider.ConnectionDataProvider());
                    OdbcHiveViewModel.ResetViewModel();
                    OdbcHiveViewModel.DriverName = DriverName;                    
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// Plain data holder with one settable string and no behaviour.
    /// </summary>
    public class SeparatorComboItem
    {
        public string SeparatorText
        {
            get;
            set;
        }

    }
}
