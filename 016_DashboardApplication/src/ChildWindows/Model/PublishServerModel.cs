/*
 * Holds the bindable state of a publish dialog: connection details for a SQL Server, cluster
 * (Spark fields, Hive connection type) or ODBC target, details of a cloud or uploaded source file,
 * and a daily, weekly, monthly or yearly refresh schedule. Most properties store their backing
 * field and then call OnPropertyChanged with their own name, so bound controls refresh. A few
 * setters cascade into other properties: ServerModeComboBoxIndex picks ConnectionType and the
 * visible connection panel, AuthenticationType resets the SQL credentials, CloudType derives the
 * uploaded file name from the wizard's data source dictionary, and DsnName feeds DriverName, which
 * in turn derives SelectedDbmsType. ODBC data comes from the current user's registry through
 * SetAllDnsList and SetAllDriverList. The per-DBMS child view models are created by
 * OdbcDbmsTypeChanged and dropped by ResetODBC, so DSN details can only be applied while they
 * exist.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using DashboardApplication.DataConnection.DataProvider;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.ViewModel.Odbc;
using DashboardApplication.Localization;
using Microsoft.Win32;
using Syncfusion.DashboardDesigner.Security.Model;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using System.IO;
using System.Data;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.ViewModel;

#endregion

namespace DashboardApplication.ChildWindows.Model
{
    /// <summary>
    /// View model for the publish dialog; it keeps the state and the cascading rules but does no
    /// publishing or connecting itself.
    /// </summary>
    public class PublishServerModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Agent address and port are stored exactly as entered; nothing in this model parses or
        /// checks them, so a non-numeric port stays as typed until a consumer reads it.
        /// </summary>
        private string _agentIP;
        private string _agentPort;
        /// <summary>
        /// Visibility fields with no initializer start as Visibility.Visible, the enum's zero
        /// value, so panels bound to them show until a setter collapses them.
        /// </summary>
        private Visibility _agentVisibility;
        /// <summary>
        /// Starts Collapsed while _authenticateVisibility starts Visible; the BackButtonVisibility
        /// setter keeps the two opposite, but only after it first runs.
        /// </summary>
        private Visibility _backButtonVisibility = Visibility.Collapsed;
        private Visibility _authenticateVisibility;
        /// <summary>
        /// 0 selects the current-account login and any other value selects typed credentials; see
        /// the AuthenticationType setter for the reset this triggers.
        /// </summary>
        private int _authenticationType;
        private Visibility _dashboardServerVisibility;
        private ObservableCollection<ConnectionInfo> _connectioninfo;
        private ConnectionType _connectionType;
        private Visibility _dashboardGridVisibility;

        /// <summary>
        /// Database names offered for the SQL target; null until a caller assigns a collection.
        /// </summary>
        private ObservableCollection<string> _databases;
        private Visibility _dataServerVisibility;
        private Visibility _dataSourceGridVisibility;

        private Visibility _dataSourceListVisibility;

        private bool _enableSchedule;
        private Visibility _isVisibilityServerMode;
        private bool _isscheduled;
        private int _odbcDriverComboBoxIndex;
        private PublishType _publishType;
        private ConnectionInfo _selectedConnectioninfo;
        /// <summary>
        /// Defaults to 0, which matches the SQL panel starting visible: sqlViewModelVisibility has
        /// no initializer (Visible) while the Spark and ODBC visibilities start Collapsed.
        /// </summary>
        private int _serverModeComboBoxIndex;
        private string _sparkCluster;
        private string _sparkClusterPort;
        private bool _sparkSecureLogin;
        private string _sparkUsername;
        private string _sparkPassword;
        private string _sqlDatabase;
        private string _sqlPassword;
        private string _sqlServerName;
        private string _sqlUserName;
        private Visibility sparkViewModelVisibility = Visibility.Collapsed;
        private Visibility odbcViewModelVisibility = Visibility.Collapsed;
        private string _selectedAgentName;
        private Visibility _modeSelectionvisibility;
        private Visibility sqlViewModelVisibility;

        #endregion

        #region Cloud/Upload Source Fileload Fields

        private bool _isCloud;
        private bool _sqlUserNamePasswordEnable;
        private string _cloudType;
        private string _cloudLink;
        private string _uploadedServerFileName;
        private string _uploadedServerFileExtension;
        /// <summary>
        /// Initialized to an empty string, unlike the uploaded file name and extension, which start
        /// null.
        /// </summary>
        private string _uploadedServerFileDescrption = string.Empty;
        private bool _replaceFile;
        private bool _referFromServer;
        /// <summary>
        /// Collapsed until CloudType selects the dashboard server source, which also fills the file
        /// name and extension.
        /// </summary>
        private Visibility _isDashboardServerFile = Visibility.Collapsed;
        /// <summary>
        /// True by default and recomputed on every CloudType change: false only when CloudType
        /// equals ResourceWrapper.CloudDashboardServer.
        /// </summary>
        private bool _isCloudFile = true;
        /// <summary>
        /// Guid.Empty until a caller assigns an identifier; this model never generates one.
        /// </summary>
        private Guid uploadFileId = Guid.Empty;
        /// <summary>
        /// Defaults true, while ReplaceFile and ReferFromServer default false; nothing here keeps
        /// the three flags consistent with each other.
        /// </summary>
        private bool _uploadFile = true;
        //REST API Model//
        private string _cloudUserName;
        /// <summary>
        /// Held in an ordinary string for binding, like SqlPassword and SparkPassword.
        /// </summary>
        private string _cloudPassword;

        #endregion Cloud/Upload Source Fileload Fields

        #region Scheduler Fields

        /// <summary>
        /// Starts at index 0; which schedule type that means depends on the item order of the bound
        /// selector, which this model does not define.
        /// </summary>
        private int _schedulerTypeSelectedIndex = 0;
        private string _schedulerTypeSelectedItem;
        private string _schedulerName;
        private bool _isDailyEveryRecursType;
        private bool _isDailyEveryWeekdayRecursType;
        /// <summary>
        /// Integer scheduler fields start at 0 and DateTime fields at DateTime.MinValue, so until a
        /// caller seeds them, bound date pickers receive the minimum date.
        /// </summary>
        private int _dailyEveryRecurseValue;

        private bool isExtractChecked;
        private bool _isServerMode;
        private bool _isAgentMode;

        private Visibility _createSheduleVisibility;
        private Visibility _extractStandaloneVisibility;

        private DateTime dailyStartDate;
        private TimeSpan _dailyStartime;

        /// <summary>
        /// The Never, After and On end flags are independent booleans; setting one does not clear
        /// the others, and the same holds for the weekly, monthly and yearly groups.
        /// </summary>
        private bool _isDailyEndsNever;
        private bool _isDailyEndsAfter;
        private bool _isDailyEndsOn;
        private bool _isDailyEndsEnabled;
        private int _dailyEndsNthOccurrences;
        private DateTime _dailyEndsOnDate;
        private TimeSpan _dailyEndsOnTime;

        /// <summary>
        /// Weekly interval, 0 until set; no lower bound is enforced here.
        /// </summary>
        private int _weeklyRecursValue;

        private bool _isWeeklyRecursSunday;
        private bool _isWeeklyRecursMonday;
        private bool _isWeeklyRecursTuesday;
        private bool _isWeeklyRecursWednesday;
        private bool _isWeeklyRecursThursday;
        private bool _isWeeklyRecursFriday;
        private bool _isWeeklyRecursSaturday;
        private DateTime _weeklyStartDate;
        private TimeSpan _weeklyStartTime;

        private bool _isWeeklyEndsNever;
        private bool _isWeeklyEndsAfterNthOccurrences;
        private bool _isWeeklyEndsOn;
        private bool _isWeeklyEndsEnabled;
        private int _weeklyEndsNthOccurrences;
        private DateTime _weeklyEndsOnDate;
        private TimeSpan _weeklyEndsOnTime;

        private bool _isMonthlyRecursDay;
        private bool _isMonthlyRecursTheValue;
        private int _monthlyRecursDayValue;
        private int _monthlyRecursDayMonthValue;
        private int _monthlyRecursTheMonthValue;

        /// <summary>
        /// Initial selections for the monthly "the" pattern, read back as these literal strings
        /// unless the user changes them.
        /// </summary>
        private string _monthlyRecursTheFirstTypeValue = "First";
        private string _monthlyRecursTheDayTypeValue = "All days";

        private DateTime _monthlyStartDate;
        private TimeSpan _monthlyStartTime;

        private bool _isMonthlyEndsNever;
        private bool _isMonthlyEndsAfter;
        private bool _isMonthlyEndsOn;
        private bool _isMonthlyEndsEnabled;
        private int _monthlyEndsAfterNthOccurrences;
        private DateTime _monthlyEndsOnDate;
        private TimeSpan _monthlyEndsOnTime;
        /// <summary>
        /// Index counterparts of the two strings above; both start at 0 and are stored separately,
        /// so the model does not keep index and string in step.
        /// </summary>
        private int _monthlyRecursFirstIndexValue;
        private int _monthlyRecursDayIndexValue;

        private int _yearlyRecurseValue;
        private bool _isYearlyRecurseFirstThe;
        private bool _isYearlyRecurseSecondThe;
        private string _yearlyRecurseFirstTheMonthName;
        private int _yearlyRecurseFirstTheMonthValue;

        private string _yearlyRecurseSecondTheFirstValue;
        private string _yearlyRecurseSecondTheDayValue;
        private string _yearlyRecurseSecondTheMonthName;

        private DateTime _yearlyStartDate;

        private bool _isYearlyEndsNever;
        private bool _isYearlyEndsAfter;
        private bool _isYearlyEndsOn;
        private bool _isYearlyEndsEnabled;
        private int _yearlyEndsAfterNthOccurrences;
        private DateTime _yearlyEndsOnDate;


        private bool _isAdvancedSettings;

        /// <summary>
        /// Hour and minute both start at 0 and are never clamped to a clock range.
        /// </summary>
        private int _advancedSettingsHourValue = 0;
        private int _advancedSettingsMinuteValue = 0;
        /// <summary>
        /// Null until assigned; exposed through SelectedMonths without change notification.
        /// </summary>
        private List<string> _monthsSelected;

        #endregion Fields

        #region ODBC

        /// <summary>
        /// DSN name to driver name map; filled only by SetAllDnsList through the private setter of
        /// DataSourceNameCollection.
        /// </summary>
        private Dictionary<string, string> _dsnCollection;

        /// <summary>
        /// Replaced as a whole by SetAllDriverList through the private setter of OdbcDrivers.
        /// </summary>
        private ObservableCollection<string> _odbcDrivers;

        private string _dsnName;
        private string _datasourceName;
        private string _driverName;

        private bool _isDnsConnection;
        private bool _isDriverConnection;

        /// <summary>
        /// Single readonly helper shared by the DriverName setter (DBMS detection) and by
        /// SetAllDnsList and SetAllDriverList (supported driver list).
        /// </summary>
        private readonly OdbcDriver _odbcModel = new OdbcDriver();

        private OdbcDbmsType _selectedDbmsType;

        /// <summary>
        /// Child view models for each ODBC DBMS; null until OdbcDbmsTypeChanged creates them and
        /// null again after ResetODBC.
        /// </summary>
        private OdbcMsSqlUserControlViewModel _msSqlViewModel;
        private OdbcMySqlUserControlViewModel _mySqlViewModel;
        private OdbcOracleUserControlViewModel _oracleViewModel;
        private OdbcHiveUserControlViewModel _odbcHiveViewModel;
        #endregion

        /// <summary>
        /// Not touched by the ODBC create and reset methods; set only through
        /// PostgreSqlUserControlViewModel.
        /// </summary>
        private PostgreSqlUserControlViewModel _postgreSQLUCViewModel;
        #region PublishService
        /// <summary>
        /// Backing field for ModifiedConnectionParameters, which raises no notification.
        /// </summary>
        private ConnectionParameters parameters;
        #endregion



        #region Public Properties

        public string AgentIP
        {
            get { return _agentIP; }
            set
            {
                _agentIP = value;
                OnPropertyChanged("AgentIP");
            }
        }

        public string AgentPort
        {
            get { return _agentPort; }
            set
            {
                _agentPort = value;
                OnPropertyChanged("AgentPort");
            }
        }

        /// <summary>
        /// Stored as given; no other setter in this model changes it.
        /// </summary>
        public Visibility AgentVisibility
        {
            get { return _agentVisibility; }
            set
            {
                _agentVisibility = value;
                OnPropertyChanged("AgentVisibility");
            }
        }

        public Visibility AuthenticateVisibility
        {
            get { return _authenticateVisibility; }
            set
            {
                _authenticateVisibility = value;
                OnPropertyChanged("AuthenticateVisibility");
            }
        }
        /// <summary>
        /// Driven by AuthenticationType: false after a switch to type 0, true after a switch to any
        /// other type.
        /// </summary>
        public bool SQLUserNamePasswordEnable
        {
            get { return _sqlUserNamePasswordEnable; }
            set
            {
                _sqlUserNamePasswordEnable = value;
                OnPropertyChanged("SQLUserNamePasswordEnable");
            }
        }

        public int AuthenticationType
        {
            get { return _authenticationType; }
            set
                {
                // The new value is compared with the current one before anything is stored, so
                // selecting the already active type keeps whatever credentials were typed; only a
                // real switch wipes them, although the notification below fires either way.
                if (AuthenticationType != value)
                {
                    // Example: switching from 1 to 0 disables the credential boxes and fills the
                    // user name with the running session's account, while switching from 0 to 1
                    // re-enables the boxes and clears user name, password and database.
                    if (value == 0)
                    {
                            SQLUserNamePasswordEnable = false;
                            SqlUserName = System.Environment.MachineName + "\\" + System.Environment.UserName;
                            SqlPassword = string.Empty;
                            // The database is cleared in both branches so a database picked under
                            // one login does not carry over to the other.
                            SqlDatabase = string.Empty;
                        }
                    else
                    {
                            SQLUserNamePasswordEnable = true;
                            SqlUserName = string.Empty;
                            SqlPassword = string.Empty;
                            SqlDatabase = string.Empty;
                        }
                    }
                // Stored only after the reset, so the comparison above still saw the old value.
                _authenticationType = value;
                OnPropertyChanged("AuthenticationType");
            }
        }

        public Visibility DashboardServerVisibility
        {
            get { return _dashboardServerVisibility; }
            set
            {
                _dashboardServerVisibility = value;
                OnPropertyChanged("DashboardServerVisibility");
            }
        }

        public Visibility BackButtonVisibility
        {
            get { return _backButtonVisibility; }
            set
            {
                _backButtonVisibility = value;
                // AuthenticateVisibility is kept as the opposite: a Visible back button collapses
                // the authentication section, while Collapsed or Hidden shows it.
                this.AuthenticateVisibility = value == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                OnPropertyChanged("BackButtonVisibility");
            }
        }

        /// <summary>
        /// Replacing the collection raises notification; adding to or removing from the existing
        /// one relies on the collection's own change events.
        /// </summary>
        public ObservableCollection<ConnectionInfo> ConnectionInfo
        {
            get { return _connectioninfo; }
            set
            {
                _connectioninfo = value;
                OnPropertyChanged("ConnectionInfo");
            }
        }

        /// <summary>
        /// Stored as given; the agent address and port are separate properties and are not looked
        /// up from this name here.
        /// </summary>
        public string SelectedAgentname
        {
            get
            {
                return _selectedAgentName;

            }
            set
            {
                this._selectedAgentName = value;
                OnPropertyChanged("SelectedAgentname");
            }
        }

        /// <summary>
        /// Written by the ServerModeComboBoxIndex setter; setting it directly does not move the
        /// combo box or change which connection panel is visible.
        /// </summary>
        public ConnectionType ConnectionType
        {
            get { return _connectionType; }
            set
            {
                _connectionType = value;
                OnPropertyChanged("ConnectionType");
            }
        }

        public Visibility DashboardGridVisibility
        {
            get { return _dashboardGridVisibility; }
            set
            {
                _dashboardGridVisibility = value;
                OnPropertyChanged("DashboardGridVisibility");
            }
        }

        /// <summary>
        /// Replacing the collection notifies bindings; changes inside it rely on
        /// ObservableCollection's own events.
        /// </summary>
        public ObservableCollection<string> Databases
        {
            get { return _databases; }
            set
            {
                _databases = value;
                OnPropertyChanged("Databases");
            }
        }

        public Visibility DataServerVisibility
        {
            get { return _dataServerVisibility; }
            set
            {
                _dataServerVisibility = value;
                OnPropertyChanged("DataServerVisibility");
            }
        }

        public Visibility DataSourceGridVisibility
        {
            get { return _dataSourceGridVisibility; }
            set
            {
                _dataSourceGridVisibility = value;
                OnPropertyChanged("DataSourceGridVisibility");
            }
        }

        public Visibility DataSourceListVisibility
        {
            get { return _dataSourceListVisibility; }
            set
            {
                _dataSourceListVisibility = value;
                OnPropertyChanged("DataSourceListVisibility");
            }
        }
        /// <summary>
        /// Stored as given; no setter in this model derives it.
        /// </summary>
        public Visibility ModeSelectionvisibility
        {
            get { return _modeSelectionvisibility; }
            set
            {
                this._modeSelectionvisibility = value;
                OnPropertyChanged("ModeSelectionvisibility");
            }
        }
        /// <summary>
        /// Switched on only by ServerModeComboBoxIndex value 1 and collapsed by every other index.
        /// </summary>
        public Visibility SparkViewModelVisibility
        {
            get { return sparkViewModelVisibility; }
            set
            {
                sparkViewModelVisibility = value;
                OnPropertyChanged("SparkViewModelVisibility");
            }
        }

        /// <summary>
        /// Switched on by any ServerModeComboBoxIndex other than 0 or 1.
        /// </summary>
        public Visibility OdbcViewModelVisibility
        {
            get { return odbcViewModelVisibility; }
            set
            {
                odbcViewModelVisibility = value;
                OnPropertyChanged("OdbcViewModelVisibility");
            }
        }

        /// <summary>
        /// Switched on only by ServerModeComboBoxIndex value 0.
        /// </summary>
        public Visibility SqlViewModelVisibility
        {
            get { return sqlViewModelVisibility; }
            set
            {
                sqlViewModelVisibility = value;
                OnPropertyChanged("SqlViewModelVisibility");
            }
        }
        public bool EnableSchedule
        {
            get { return _enableSchedule; }
            set
            {
                _enableSchedule = value;
                OnPropertyChanged("EnableSchedule");
            }
        }

        /// <summary>
        /// Property name is used as it stands, and the notification string matches it exactly,
        /// which WPF binding needs to pick up the change.
        /// </summary>
        public Visibility IsVisibilityerverMode
        {
            get { return _isVisibilityServerMode; }
            set
            {
                _isVisibilityServerMode = value;
                OnPropertyChanged("IsVisibilityerverMode");
            }
        }

        /// <summary>
        /// Also forced to true whenever IsAgentMode is set to true.
        /// </summary>
        public bool IsScheduled
        {
            get { return _isscheduled; }
            set
            {
                _isscheduled = value;
                OnPropertyChanged("IsScheduled");
            }
        }

        /// <summary>
        /// Only stored; setting it does not change DriverName or SelectedDbmsType.
        /// </summary>
        public int OdbcDriverComboBoxIndex
        {
            get { return _odbcDriverComboBoxIndex; }
            set
            {
                _odbcDriverComboBoxIndex = value;
                OnPropertyChanged("OdbcDriverComboBoxIndex");

            }
        }

        /// <summary>
        /// Plain auto-property: changes raise no notification, so bound controls see only the value
        /// present when they read it.
        /// </summary>
        public PublishState PublishState { get; set; }

        public PublishType PublishType
        {
            get { return _publishType; }
            set
            {
                _publishType = value;
                OnPropertyChanged("PublishType");
            }
        }

        /// <summary>
        /// Stored as given; the ConnectionInfo collection is not checked to contain it.
        /// </summary>
        public ConnectionInfo SelectedConnectionInfo
        {
            get { return _selectedConnectioninfo; }
            set
            {
                _selectedConnectioninfo = value;
                OnPropertyChanged("SelectedConnectionInfo");
            }
        }

        public int ServerModeComboBoxIndex
        {
            get { return _serverModeComboBoxIndex; }
            set
            {
                _serverModeComboBoxIndex = value;
                // The branch reads the property back after storing, so it tests the new value.
                // Index 0 selects SQL Server, 1 selects the Hive connection type with the Spark
                // panel, and every other value, including -1 from a cleared selection, falls
                // through to ODBC.
                if (ServerModeComboBoxIndex == 0)
                {
                    ConnectionType = ConnectionType.SqlServer;
                    SqlViewModelVisibility = Visibility.Visible;
                    SparkViewModelVisibility = Visibility.Collapsed;
                    OdbcViewModelVisibility = Visibility.Collapsed;
                    // The ODBC DBMS type goes back to None here, and SetDataSourceNameInfo returns
                    // early while it stays None.
                    SelectedDbmsType = OdbcDbmsType.None;
                }
                else if (ServerModeComboBoxIndex == 1)
                {
                    ConnectionType = ConnectionType.Hive;
                    SqlViewModelVisibility = Visibility.Collapsed;
                    SparkViewModelVisibility = Visibility.Visible;
                    OdbcViewModelVisibility = Visibility.Collapsed;
                    SelectedDbmsType = OdbcDbmsType.None;
                }
                else
                {
                    ConnectionType = ConnectionType.Odbc;
                    SqlViewModelVisibility = Visibility.Collapsed;
                    SparkViewModelVisibility = Visibility.Collapsed;
                    OdbcViewModelVisibility = Visibility.Visible;
                    // The ODBC branch does not set SelectedDbmsType itself: it clears DriverName,
                    // whose setter drops any previously chosen driver and recomputes the DBMS type
                    // from an empty name through the ODBC helper.
                    DriverName = string.Empty;
                }
                OnPropertyChanged("ServerModeComboBoxIndex");
            }
        }

        /// <summary>
        /// Stored as given; the Spark credential fields beside it are not cleared when this flag
        /// changes.
        /// </summary>
        public bool SparkSecureLogin
        {
            get { return _sparkSecureLogin; }
            set
            {
                _sparkSecureLogin = value;
                OnPropertyChanged("SparkSecureLogin");
            }
        }

        public string SparkUsername
        {
            get { return _sparkUsername; }
            set
            {
                _sparkUsername = value;
                OnPropertyChanged("SparkUsername");
            }
        }

        public string SparkPassword
        {
            get { return _sparkPassword; }
            set
            {
                _sparkPassword = value;
                OnPropertyChanged("SparkPassword");
            }
        }

        public string SparkCluster
        {
            get { return _sparkCluster; }
            set
            {
                _sparkCluster = value;
                OnPropertyChanged("SparkCluster");
            }

        }

        /// <summary>
        /// Kept as a string, so the port is never checked for being numeric or in range here.
        /// </summary>
        public string SparkClusterPort
        {
            get { return _sparkClusterPort; }
            set
            {
                _sparkClusterPort = value;
                OnPropertyChanged("SparkClusterPort");
            }
        }

        public string SqlDatabase
        {
            get { return _sqlDatabase; }
            set
            {
                _sqlDatabase = value;
                OnPropertyChanged("SqlDatabase");
            }
        }

        /// <summary>
        /// Cleared by every real AuthenticationType switch together with the user name and
        /// database.
        /// </summary>
        public string SqlPassword
        {
            get { return _sqlPassword; }
            set
            {
                _sqlPassword = value;
                OnPropertyChanged("SqlPassword");
            }
        }

        /// <summary>
        /// Unlike user name, password and database, the server name survives an AuthenticationType
        /// switch.
        /// </summary>
        public string SqlServerName
        {
            get { return _sqlServerName; }
            set
            {
                _sqlServerName = value;
                OnPropertyChanged("SqlServerName");
            }
        }

        public string SqlUserName
        {
            get { return _sqlUserName; }
            set
            {
                _sqlUserName = value;
                OnPropertyChanged("SqlUserName");
            }
        }

        /// <summary>
        /// Independent of CloudType and IsCloudFile; setting it changes neither.
        /// </summary>
        public bool IsCloud
        {
            get
            {
                return _isCloud;
            }
            set
            {
                _isCloud = value;
                OnPropertyChanged("IsCloud");
            }
        }
        public string CloudType
        {
            get
            {
                return _cloudType;
            }
            set
            {
                _cloudType = value;
                // Computed before the branch: any CloudType other than the dashboard server,
                // including null, marks the source as a cloud file.
                IsCloudFile = _cloudType != ResourceWrapper.CloudDashboardServer;
                // This branch requires DataSourceName to already name an entry of
                // DataSourceWizardViewModel.RdbDictionary, because the file path is looked up by
                // that name. Example: a stored path C:\data\sales.xlsx gives
                // UploadedServerFileName sales and UploadedServerFileExtension .xlsx.
                if (_cloudType == ResourceWrapper.CloudDashboardServer)
                {
                    IsDashboardServerFile = Visibility.Visible;
                    UploadedServerFileName = System.IO.Path.GetFileNameWithoutExtension(DataSourceWizardViewModel.RdbDictionary[DataSourceName].ConnectionParameters.FilePath);

                    UploadedServerFileExtension = System.IO.Path.GetExtension(DataSourceWizardViewModel.RdbDictionary[DataSourceName].ConnectionParameters.FilePath);
                }
                else
                {
                    // Leaving the dashboard server source hides the server file panel and clears
                    // the derived name and extension.
                    IsDashboardServerFile = Visibility.Collapsed;
                    UploadedServerFileName = string.Empty;
                    _uploadedServerFileExtension = string.Empty;
                }
                OnPropertyChanged("CloudType");
            }
        }
        /// <summary>
        /// Stored as given; nothing here derives it from CloudType or validates its format.
        /// </summary>
        public string CloudLink
        {
            get
            {
                return _cloudLink;
            }
            set
            {
                _cloudLink = value;
                OnPropertyChanged("CloudLink");
            }
        }
        /// <summary>
        /// Filled by CloudType for the dashboard server source and cleared for the others; a value
        /// set directly is overwritten on the next CloudType change.
        /// </summary>
        public string UploadedServerFileName
        {
            get
            {
                return _uploadedServerFileName;
            }
            set
            {
                _uploadedServerFileName = value;
                OnPropertyChanged("UploadedServerFileName");
            }
        }

        /// <summary>
        /// Includes the leading dot when filled by CloudType, since Path.GetExtension returns it
        /// that way.
        /// </summary>
        public string UploadedServerFileExtension
        {
            get
            {
                return _uploadedServerFileExtension;
            }
            set
            {
                _uploadedServerFileExtension = value;
                OnPropertyChanged("UploadedServerFileExtension");
            }
        }
        /// <summary>
        /// Starts empty and is left alone by CloudType changes.
        /// </summary>
        public string UploadedServerFileDescrption
        {
            get
            {
                return _uploadedServerFileDescrption;
            }
            set
            {
                _uploadedServerFileDescrption = value;
                OnPropertyChanged("UploadedServerFileDescrption");
            }
        }
        /// <summary>
        /// Visible only while CloudType equals ResourceWrapper.CloudDashboardServer.
        /// </summary>
        public Visibility IsDashboardServerFile
        {
            get
            {
                return _isDashboardServerFile;
            }
            set
            {
                _isDashboardServerFile = value;
                OnPropertyChanged("IsDashboardServerFile");
            }
        }

        /// <summary>
        /// Recomputed from CloudType on every change, so setting it directly lasts only until the
        /// next CloudType change.
        /// </summary>
        public bool IsCloudFile
        {
            get { return _isCloudFile; }
            set
            {
                _isCloudFile = value;
                OnPropertyChanged("IsCloudFile");
            }
        }

        /// <summary>
        /// Defaults true; not changed by any other setter here.
        /// </summary>
        public bool UploadFile
        {
            get { return _uploadFile; }
            set
            {
                _uploadFile = value;
                OnPropertyChanged("UploadFile");
            }
        }
        /// <summary>
        /// Defaults false; stored independently of UploadFile and ReferFromServer.
        /// </summary>
        public bool ReplaceFile
        {
            get { return _replaceFile; }
            set
            {
                _replaceFile = value;
                OnPropertyChanged("ReplaceFile");
            }
        }

        /// <summary>
        /// Defaults false; stored independently of the other upload flags.
        /// </summary>
        public bool ReferFromServer
        {
            get { return _referFromServer; }
            set
            {
                _referFromServer = value;
                OnPropertyChanged("ReferFromServer");
            }
        }

        /// <summary>
        /// Starts as Guid.Empty; the setter accepts any Guid, including Empty.
        /// </summary>
        public Guid UploadFileId
        {
            get { return uploadFileId; }
            set
            {
                uploadFileId = value;
                OnPropertyChanged("UploadFileId");
            }
        }

        //REST API Model//
        public string CloudUserName
        {
            get { return _cloudUserName; }
            set
            {
                _cloudUserName = value;
                OnPropertyChanged("CloudUserName");
            }
        }
        /// <summary>
        /// Kept in a bindable string alongside CloudUserName; neither is cleared by CloudType
        /// changes.
        /// </summary>
        public string CloudPassword
        {
            get { return _cloudPassword; }
            set
            {
                _cloudPassword = value;
                OnPropertyChanged("CloudPassword");
            }
        }
        /// <summary>
        /// The four scheduler type objects are plain auto-properties with no notification and stay
        /// null until a caller assigns them.
        /// </summary>
        public DailySchedulerType DailySchedulerType { get; set; }

        public WeeklySchedulerType WeeklySchedulerType { get; set; }
        public MonthlySchedulerType MonthlySchedulerType { get; set; }
        public YearlySchedulerType YearlySchedulerType { get; set; }

        /// <summary>
        /// Stored separately from SchedulerTypeSelectedItem; the model does not keep index and item
        /// text in step.
        /// </summary>
        public int SchedulerTypeSelectedIndex
        {
            get
            {
                return _schedulerTypeSelectedIndex;
            }
            set
            {
                _schedulerTypeSelectedIndex = value;
                OnPropertyChanged("SchedulerTypeSelectedIndex");
            }
        }

        /// <summary>
        /// Item text of the schedule type selector, null until the binding first writes it.
        /// </summary>
        public string SchedulerTypeSelectedItem
        {
            get
            {
                return _schedulerTypeSelectedItem;
            }
            set
            {
                _schedulerTypeSelectedItem = value;
                OnPropertyChanged("SchedulerTypeSelectedItem");
            }
        }
        /// <summary>
        /// Stored as given; no uniqueness or emptiness check is made here.
        /// </summary>
        public string SchedulerName
        {
            get
            {
                return _schedulerName;
            }
            set
            {
                _schedulerName = value;
                OnPropertyChanged("SchedulerName");
            }
        }

        /// <summary>
        /// Independent of IsDailyEveryWeekdayRecurseType; both can be true at once in this model.
        /// </summary>
        public bool IsDailyEveryRecurseType
        {
            get
            {
                return _isDailyEveryRecursType;
            }
            set
            {
                _isDailyEveryRecursType = value;
                OnPropertyChanged("IsDailyEveryRecurseType");
            }
        }
        public bool IsDailyEveryWeekdayRecurseType
        {
            get
            {
                return _isDailyEveryWeekdayRecursType;
            }
            set
            {
                _isDailyEveryWeekdayRecursType = value;
                OnPropertyChanged("IsDailyEveryWeekdayRecurseType");
            }
        }

        /// <summary>
        /// Daily interval, 0 until set, with no lower bound enforced here.
        /// </summary>
        public int DailyEveryRecurseValue
        {
            get
            {
                return _dailyEveryRecurseValue;
            }
            set
            {
                _dailyEveryRecurseValue = value;
                OnPropertyChanged("DailyEveryRecurseValue");
            }
        }
        /// <summary>
        /// Backed by isExtractChecked; not linked to IsServerMode or IsAgentMode.
        /// </summary>
        public bool IsExtractMode
        {
            get { return isExtractChecked; }
            set
            {
                isExtractChecked = value;
                OnPropertyChanged("IsExtractMode");
            }
        }

        /// <summary>
        /// Independent flag; setting it does not clear IsAgentMode or change IsScheduled.
        /// </summary>
        public bool IsServerMode
        {
            get
            {
                return _isServerMode;
            }
            set
            {
                _isServerMode = value;
                OnPropertyChanged("IsServerMode");
            }
        }
        public bool IsAgentMode
        {
            get
            {
                return _isAgentMode;
            }
            set
            {
                _isAgentMode = value;
                // Turning agent mode on forces IsScheduled to true; turning it off leaves
                // IsScheduled as it was, so a caller that wants it cleared has to set it.
                if (IsAgentMode)
                {
                    IsScheduled = true;
                }
                OnPropertyChanged("IsAgentMode");
            }
        }


        /// <summary>
        /// Stored as given; no setter here derives it from IsScheduled or the modes.
        /// </summary>
        public Visibility CreateSheduleVisibility
        {
            get
            {
                return _createSheduleVisibility;
            }
            set
            {
                _createSheduleVisibility = value;
                OnPropertyChanged("CreateSheduleVisibility");
            }
        }

        /// <summary>
        /// Stored as given; not linked to IsExtractMode by this model.
        /// </summary>
        public Visibility ExtractStandaloneVisibility
        {
            get
            {
                return _extractStandaloneVisibility;
            }
            set
            {
                _extractStandaloneVisibility = value;
                OnPropertyChanged("ExtractStandaloneVisibility");
            }
        }

        /// <summary>
        /// DateTime.MinValue until seeded; the time of day is kept separately in DailyStartTime.
        /// </summary>
        public DateTime DailyStartDate
        {
            get
            {
                return dailyStartDate;

            }
            set
            {
                dailyStartDate = value;
                OnPropertyChanged("DailyStartDate");
            }
        }

        /// <summary>
        /// Time of day kept apart from DailyStartDate, so a consumer has to combine the two.
        /// </summary>
        public TimeSpan DailyStartTime
        {
            get
            {
                return _dailyStartime;

            }
            set
            {
                _dailyStartime = value;
                OnPropertyChanged("DailyStartTime");
            }
        }

        public bool IsDailyEndsNever
        {
            get
            {
                return _isDailyEndsNever;

            }
            set
            {
                _isDailyEndsNever = value;
                OnPropertyChanged("IsDailyEndsNever");
            }
        }

        public bool IsDailyEndsAfter
        {
            get
            {
                return _isDailyEndsAfter;

            }
            set
            {
                _isDailyEndsAfter = value;
                OnPropertyChanged("IsDailyEndsAfter");
            }
        }


        public bool IsDailyEndsOn
        {
            get
            {
                return _isDailyEndsOn;

            }
            set
            {
                _isDailyEndsOn = value;
                OnPropertyChanged("IsDailyEndsOn");
            }
        }


        /// <summary>
        /// Stored independently of the three daily end flags; setting it false does not clear them.
        /// </summary>
        public bool IsDailyEndsEnabled
        {
            get
            {
                return _isDailyEndsEnabled;

            }
            set
            {
                _isDailyEndsEnabled = value;
                OnPropertyChanged("IsDailyEndsEnabled");
            }
        }


        /// <summary>
        /// Occurrence count for the After option, 0 until set.
        /// </summary>
        public int DailyEndsNthOccurrences
        {
            get
            {
                return _dailyEndsNthOccurrences;

            }
            set
            {
                _dailyEndsNthOccurrences = value;
                OnPropertyChanged("DailyEndsNthOccurrences");
            }
        }

        public DateTime DailyEndsOnDate
        {
            get
            {
                return _dailyEndsOnDate;

            }
            set
            {
                _dailyEndsOnDate = value;
                OnPropertyChanged("DailyEndsOnDate");
            }
        }


        /// <summary>
        /// Time of day for the On end option, stored apart from DailyEndsOnDate.
        /// </summary>
        public TimeSpan DailyEndsOnTime
        {
            get
            {
                return _dailyEndsOnTime;

            }
            set
            {
                _dailyEndsOnTime = value;
                OnPropertyChanged("DailyEndsOnTime");
            }
        }

        /// <summary>
        /// Weekly interval, 0 until set, with no lower bound enforced here.
        /// </summary>
        public int WeeklyRecursValue
        {
            get
            {
                return _weeklyRecursValue;

            }
            set
            {
                _weeklyRecursValue = value;
                OnPropertyChanged("WeeklyRecursValue");
            }
        }

        /// <summary>
        /// Seven independent day flags; any combination, including none, is accepted by this model.
        /// </summary>
        public bool IsWeeklyRecursSunday
        {
            get
            {
                return _isWeeklyRecursSunday;

            }
            set
            {
                _isWeeklyRecursSunday = value;
                OnPropertyChanged("IsWeeklyRecursSunday");
            }
        }

        public bool IsWeeklyRecursMonday
        {
            get
            {
                return _isWeeklyRecursMonday;

            }
            set
            {
                _isWeeklyRecursMonday = value;
                OnPropertyChanged("IsWeeklyRecursMonday");
            }
        }
        public bool IsWeeklyRecursTuesday
        {
            get
            {
                return _isWeeklyRecursTuesday;

            }
            set
            {
                _isWeeklyRecursTuesday = value;
                OnPropertyChanged("IsWeeklyRecursTuesday");
            }
        }
        public bool IsWeeklyRecursWednesday
        {
            get
            {
                return _isWeeklyRecursWednesday;

            }
            set
            {
                _isWeeklyRecursWednesday = value;
                OnPropertyChanged("IsWeeklyRecursWednesday");
            }
        }
        public bool IsWeeklyRecursThursday
        {
            get
            {
                return _isWeeklyRecursThursday;

            }
            set
            {
                _isWeeklyRecursThursday = value;
                OnPropertyChanged("IsWeeklyRecursThursday");
            }
        }
        public bool IsWeeklyRecursFriday
        {
            get
            {
                return _isWeeklyRecursFriday;

            }
            set
            {
                _isWeeklyRecursFriday = value;
                OnPropertyChanged("IsWeeklyRecursFriday");
            }
        }
        public bool IsWeeklyRecursSaturday
        {
            get
            {
                return _isWeeklyRecursSaturday;

            }
            set
            {
                _isWeeklyRecursSaturday = value;
                OnPropertyChanged("IsWeeklyRecursSaturday");
            }
        }
        /// <summary>
        /// DateTime.MinValue until seeded; time of day lives in WeeklyStartTime.
        /// </summary>
        public DateTime WeeklyStartDate
        {
            get
            {
                return _weeklyStartDate;

            }
            set
            {
                _weeklyStartDate = value;
                OnPropertyChanged("WeeklyStartDate");
            }
        }

        public TimeSpan WeeklyStartTime
        {
            get
            {
                return _weeklyStartTime;

            }
            set
            {
                _weeklyStartTime = value;
                OnPropertyChanged("WeeklyStartTime");
            }
        }

        public bool IsWeeklyEndsNever
        {
            get
            {
                return _isWeeklyEndsNever;

            }
            set
            {
                _isWeeklyEndsNever = value;
                OnPropertyChanged("IsWeeklyEndsNever");
            }
        }

        /// <summary>
        /// Weekly end option that uses WeeklyEndsNthOccurrences; independent of the Never and On
        /// flags.
        /// </summary>
        public bool IsWeeklyEndsAfterNthOccurrences
        {
            get
            {
                return _isWeeklyEndsAfterNthOccurrences;

            }
            set
            {
                _isWeeklyEndsAfterNthOccurrences = value;
                OnPropertyChanged("IsWeeklyEndsAfterNthOccurrences");
            }
        }


        public bool IsWeeklyEndsOn
        {
            get
            {
                return _isWeeklyEndsOn;

            }
            set
            {
                _isWeeklyEndsOn = value;
                OnPropertyChanged("IsWeeklyEndsOn");
            }
        }


        public bool IsWeeklyEndsEnabled
        {
            get
            {
                return _isWeeklyEndsEnabled;

            }
            set
            {
                _isWeeklyEndsEnabled = value;
                OnPropertyChanged("IsWeeklyEndsEnabled");
            }
        }


        /// <summary>
        /// Occurrence count for the After option, 0 until set.
        /// </summary>
        public int WeeklyEndsNthOccurrences
        {
            get
            {
                return _weeklyEndsNthOccurrences;

            }
            set
            {
                _weeklyEndsNthOccurrences = value;
                OnPropertyChanged("WeeklyEndsNthOccurrences");
            }
        }


        public DateTime WeeklyEndsOnDate
        {
            get
            {
                return _weeklyEndsOnDate;

            }
            set
            {
                _weeklyEndsOnDate = value;
                OnPropertyChanged("WeeklyEndsOnDate");
            }
        }

        /// <summary>
        /// Paired with WeeklyEndsOnDate; a consumer combines the date and time of day.
        /// </summary>
        public TimeSpan WeeklyEndsOnTime
        {
            get
            {
                return _weeklyEndsOnTime;

            }
            set
            {
                _weeklyEndsOnTime = value;
                OnPropertyChanged("WeeklyEndsOnTime");
            }
        }

        /// <summary>
        /// Chooses the day-number pattern (MonthlyRecursDayValue with MonthlyRecursDayMonthValue)
        /// instead of the "the" pattern; IsMonthlyRecursTheValue is not cleared when this is set.
        /// </summary>
        public bool IsMonthlyRecursDay
        {
            get
            {
                return _isMonthlyRecursDay;

            }
            set
            {
                _isMonthlyRecursDay = value;
                OnPropertyChanged("IsMonthlyRecursDay");
            }
        }

        /// <summary>
        /// Selects the "the" pattern, which reads the first-type and day-type strings together with
        /// MonthlyRecursTheMonthValue.
        /// </summary>
        public bool IsMonthlyRecursTheValue
        {
            get
            {
                return _isMonthlyRecursTheValue;

            }
            set
            {
                _isMonthlyRecursTheValue = value;
                OnPropertyChanged("IsMonthlyRecursTheValue");
            }
        }

        /// <summary>
        /// Day number within the month, 0 until set; no range check against month length is made
        /// here.
        /// </summary>
        public int MonthlyRecursDayValue
        {
            get
            {
                return _monthlyRecursDayValue;

            }
            set
            {
                _monthlyRecursDayValue = value;
                OnPropertyChanged("MonthlyRecursDayValue");
            }
        }


        public int MonthlyRecursDayMonthValue
        {
            get
            {
                return _monthlyRecursDayMonthValue;

            }
            set
            {
                _monthlyRecursDayMonthValue = value;
                OnPropertyChanged("MonthlyRecursDayMonthValue");
            }
        }

        /// <summary>
        /// Starts as First; its index counterpart MonthlyRecursFirstIndexValue starts at 0 and is
        /// stored separately.
        /// </summary>
        public string MonthlyRecursTheFirstTypeValue
        {
            get
            {
                return _monthlyRecursTheFirstTypeValue;

            }
            set
            {
                _monthlyRecursTheFirstTypeValue = value;
                OnPropertyChanged("MonthlyRecursTheFirstTypeValue");
            }
        }

        /// <summary>
        /// Starts as All days; MonthlyRecursDayIndexValue is its separately stored index
        /// counterpart.
        /// </summary>
        public string MonthlyRecursTheDayTypeValue
        {
            get
            {
                return _monthlyRecursTheDayTypeValue;

            }
            set
            {
                _monthlyRecursTheDayTypeValue = value;
                OnPropertyChanged("MonthlyRecursTheDayTypeValue");
            }
        }


        /// <summary>
        /// Month interval for the "the" pattern, 0 until set.
        /// </summary>
        public int MonthlyRecursTheMonthValue
        {
            get
            {
                return _monthlyRecursTheMonthValue;

            }
            set
            {
                _monthlyRecursTheMonthValue = value;
                OnPropertyChanged("MonthlyRecursTheMonthValue");
            }
        }

        public DateTime MonthlyStartDate
        {
            get
            {
                return _monthlyStartDate;

            }
            set
            {
                _monthlyStartDate = value;
                OnPropertyChanged("MonthlyStartDate");
            }
        }

        /// <summary>
        /// Time of day for the monthly start, stored apart from MonthlyStartDate.
        /// </summary>
        public TimeSpan MonthlyStartTime
        {
            get
            {
                return _monthlyStartTime;

            }
            set
            {
                _monthlyStartTime = value;
                OnPropertyChanged("MonthlyStartTime");
            }
        }


        public bool IsMonthlyEndsNever
        {
            get
            {
                return _isMonthlyEndsNever;

            }
            set
            {
                _isMonthlyEndsNever = value;
                OnPropertyChanged("IsMonthlyEndsNever");
            }
        }

        public bool IsMonthlyEndsAfter
        {
            get
            {
                return _isMonthlyEndsAfter;

            }
            set
            {
                _isMonthlyEndsAfter = value;
                OnPropertyChanged("IsMonthlyEndsAfter");
            }
        }


        public bool IsMonthlyEndsOn
        {
            get
            {
                return _isMonthlyEndsOn;

            }
            set
            {
                _isMonthlyEndsOn = value;
                OnPropertyChanged("IsMonthlyEndsOn");
            }
        }


        public bool IsMonthlyEndsEnabled
        {
            get
            {
                return _isMonthlyEndsEnabled;

            }
            set
            {
                _isMonthlyEndsEnabled = value;
                OnPropertyChanged("IsMonthlyEndsEnabled");
            }
        }


        /// <summary>
        /// Occurrence count for the After option, 0 until set.
        /// </summary>
        public int MonthlyEndsAfterNthOccurrences
        {
            get
            {
                return _monthlyEndsAfterNthOccurrences;

            }
            set
            {
                _monthlyEndsAfterNthOccurrences = value;
                OnPropertyChanged("MonthlyEndsAfterNthOccurrences");
            }
        }

        public DateTime MonthlyEndsOnDate
        {
            get
            {
                return _monthlyEndsOnDate;

            }
            set
            {
                _monthlyEndsOnDate = value;
                OnPropertyChanged("MonthlyEndsOnDate");
            }
        }
        public TimeSpan MonthlyEndsOnTime
        {
            get
            {
                return _monthlyEndsOnTime;

            }
            set
            {
                _monthlyEndsOnTime = value;
                OnPropertyChanged("MonthlyEndsOnTime");
            }
        }


        public int MonthlyRecursFirstIndexValue
        {
            get
            {
                return _monthlyRecursFirstIndexValue;

            }
            set
            {
                _monthlyRecursFirstIndexValue = value;
                OnPropertyChanged("MonthlyRecursFirstIndexValue");
            }
        }

        /// <summary>
        /// Written independently of MonthlyRecursTheDayTypeValue, so either can change without the
        /// other.
        /// </summary>
        public int MonthlyRecursDayIndexValue
        {
            get
            {
                return _monthlyRecursDayIndexValue;

            }
            set
            {
                _monthlyRecursDayIndexValue = value;
                OnPropertyChanged("MonthlyRecursDayIndexValue");
            }
        }

        /// <summary>
        /// Year interval, 0 until set, with no lower bound enforced here.
        /// </summary>
        public int YearlyRecurseValue
        {
            get
            {
                return _yearlyRecurseValue;

            }
            set
            {
                _yearlyRecurseValue = value;
                OnPropertyChanged("YearlyRecurseValue");
            }
        }
        /// <summary>
        /// Independent of IsYearlyRecurseSecondThe; both can be true or false together in this
        /// model.
        /// </summary>
        public bool IsYearlyRecurseFirstThe
        {
            get
            {
                return _isYearlyRecurseFirstThe;

            }
            set
            {
                _isYearlyRecurseFirstThe = value;
                OnPropertyChanged("IsYearlyRecurseFirstThe");
            }
        }

        public bool IsYearlyRecurseSecondThe
        {
            get
            {
                return _isYearlyRecurseSecondThe;

            }
            set
            {
                _isYearlyRecurseSecondThe = value;
                OnPropertyChanged("IsYearlyRecurseSecondThe");
            }
        }

        /// <summary>
        /// Month name for the first yearly pattern, stored apart from its numeric counterpart
        /// YearlyRecurseFirstTheMonthValue.
        /// </summary>
        public string YearlyRecurseFirstTheMonthName
        {
            get
            {
                return _yearlyRecurseFirstTheMonthName;

            }
            set
            {
                _yearlyRecurseFirstTheMonthName = value;
                OnPropertyChanged("YearlyRecurseFirstTheMonthName");
            }
        }

        /// <summary>
        /// Numeric counterpart of YearlyRecurseFirstTheMonthName; the two are not synchronized
        /// here.
        /// </summary>
        public int YearlyRecurseFirstTheMonthValue
        {
            get
            {
                return _yearlyRecurseFirstTheMonthValue;

            }
            set
            {
                _yearlyRecurseFirstTheMonthValue = value;
                OnPropertyChanged("YearlyRecurseFirstTheMonthValue");
            }
        }

        /// <summary>
        /// Ordinal text for the second yearly pattern; unlike the monthly strings it has no initial
        /// value and starts null.
        /// </summary>
        public string YearlyRecurseSecondTheFirstValue
        {
            get
            {
                return _yearlyRecurseSecondTheFirstValue;

            }
            set
            {
                _yearlyRecurseSecondTheFirstValue = value;
                OnPropertyChanged("YearlyRecurseSecondTheFirstValue");
            }
        }

        public string YearlyRecurseSecondTheDayValue
        {
            get
            {
                return _yearlyRecurseSecondTheDayValue;

            }
            set
            {
                _yearlyRecurseSecondTheDayValue = value;
                OnPropertyChanged("YearlyRecurseSecondTheDayValue");
            }
        }

        public string YearlyRecurseSecondTheMonthName
        {
            get
            {
                return _yearlyRecurseSecondTheMonthName;

            }
            set
            {
                _yearlyRecurseSecondTheMonthName = value;
                OnPropertyChanged("YearlyRecurseSecondTheMonthName");
            }
        }

        /// <summary>
        /// Unlike the daily, weekly and monthly groups, the yearly group has a start and end date
        /// but no TimeSpan start or end time.
        /// </summary>
        public DateTime YearlyStartDate
        {
            get
            {
                return _yearlyStartDate;

            }
            set
            {
                _yearlyStartDate = value;
                OnPropertyChanged("YearlyStartDate");
            }
        }


        /// <summary>
        /// Yearly end flags follow the same independent pattern as the other schedule groups.
        /// </summary>
        public bool IsYearlyEndsNever
        {
            get
            {
                return _isYearlyEndsNever;

            }
            set
            {
                _isYearlyEndsNever = value;
                OnPropertyChanged("IsYearlyEndsNever");
            }
        }

        public bool IsYearlyEndsAfter
        {
            get
            {
                return _isYearlyEndsAfter;

            }
            set
            {
                _isYearlyEndsAfter = value;
                OnPropertyChanged("IsYearlyEndsAfter");
            }
        }


        public bool IsYearlyEndsOn
        {
            get
            {
                return _isYearlyEndsOn;

            }
            set
            {
                _isYearlyEndsOn = value;
                OnPropertyChanged("IsYearlyEndsOn");
            }
        }


        public bool IsYearlyEndsEnabled
        {
            get
            {
                return _isYearlyEndsEnabled;

            }
            set
            {
                _isYearlyEndsEnabled = value;
                OnPropertyChanged("IsYearlyEndsEnabled");
            }
        }


        /// <summary>
        /// Occurrence count for the After option, 0 until set.
        /// </summary>
        public int YearlyEndsAfterNthOccurrences
        {
            get
            {
                return _yearlyEndsAfterNthOccurrences;

            }
            set
            {
                _yearlyEndsAfterNthOccurrences = value;
                OnPropertyChanged("YearlyEndsAfterNthOccurrences");
            }
        }

        /// <summary>
        /// DateTime.MinValue until seeded; no time of day accompanies it.
        /// </summary>
        public DateTime YearlyEndsOnDate
        {
            get
            {
                return _yearlyEndsOnDate;

            }
            set
            {
                _yearlyEndsOnDate = value;
                OnPropertyChanged("YearlyEndsOnDate");
            }
        }

        /// <summary>
        /// Stored independently of the hour and minute values, which keep their numbers when this
        /// is turned off.
        /// </summary>
        public bool IsAdvancedSettings
        {
            get
            {
                return _isAdvancedSettings;

            }
            set
            {
                _isAdvancedSettings = value;
                OnPropertyChanged("IsAdvancedSettings");
            }
        }

        /// <summary>
        /// Not clamped: values such as 25 or -1 are stored as given.
        /// </summary>
        public int AdvancedSettingsHourValue
        {
            get
            {
                return _advancedSettingsHourValue;

            }
            set
            {
                _advancedSettingsHourValue = value;
                OnPropertyChanged("AdvancedSettingsHourValue");
            }
        }
        /// <summary>
        /// Not clamped to a 0 to 59 range here.
        /// </summary>
        public int AdvancedSettingsMinuteValue
        {
            get
            {
                return _advancedSettingsMinuteValue;

            }
            set
            {
                _advancedSettingsMinuteValue = value;
                OnPropertyChanged("AdvancedSettingsMinuteValue");
            }
        }
        /// <summary>
        /// The setter raises no notification, and the list is handed out by reference, so callers
        /// can change it in place without bindings being told.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> SelectedMonths
        {
            get { return _monthsSelected; }
            set
            {
                _monthsSelected = value;
            }
        }


        #region  ODBC Publis Properties

        /// <summary>
        /// Private setter: only SetAllDriverList replaces this collection, swapping in a new one on
        /// each call.
        /// </summary>
        public ObservableCollection<string> OdbcDrivers
        {
            get { return _odbcDrivers; }
            private set
            {
                _odbcDrivers = value;
                OnPropertyChanged("OdbcDrivers");
            }
        }

        /// <summary>
        /// Private setter: only SetAllDnsList assigns it; DsnName reads it to find a DSN's driver.
        /// </summary>
        public Dictionary<string, string> DataSourceNameCollection
        {
            get { return _dsnCollection; }
            private set
            {
                _dsnCollection = value;
                OnPropertyChanged("DataSourceNameCollection");
            }
        }

        public string DriverName
        {
            get { return _driverName; }
            set
            {
                _driverName = value;
                // Derived before the switch so the name is pushed to the child view model of the
                // new DBMS type, not the previous one.
                SelectedDbmsType = _odbcModel.GetDbmsType(_driverName);

                switch (SelectedDbmsType)
                {
                    case OdbcDbmsType.MsSql:
                        // Child view models are null until OdbcDbmsTypeChanged runs, so the name
                        // is forwarded only when the matching one exists; None and any other type
                        // reach default and forward nothing.
                        if (MsSqlViewModel != null)
                            MsSqlViewModel.DriverName = DriverName;
                        break;
                    case OdbcDbmsType.MySql:
                        if (MySqlViewModel != null)
                            MySqlViewModel.DriverName = DriverName;
                        break;
                    case OdbcDbmsType.Oracle:
                        if (OracleViewModel != null)
                            OracleViewModel.DriverName = DriverName;
                        break;
                    case OdbcDbmsType.Hive:
                        if (OdbcHiveViewModel != null)
                            OdbcHiveViewModel.DriverName = DriverName;
                        break;
                    default:
                        break;
                }

                OnPropertyChanged("DriverName");

            }
        }

        public string DsnName
        {
            get { return _dsnName; }
            set
            {
                _dsnName = value;
                // Looks the DSN up in the map built by SetAllDnsList. Example: with the map Sales
                // to SQL Server, DsnName Sales sets DriverName to SQL Server, while an unknown,
                // null or not yet loaded name sets it to empty.
                DriverName = (_dsnName != null && DataSourceNameCollection != null && DataSourceNameCollection.Keys.Contains(_dsnName))
                                 ? DataSourceNameCollection[_dsnName]
                                 : string.Empty;
                // Runs after DriverName so SelectedDbmsType already reflects this DSN's driver
                // when the registry details are dispatched.
                SetDataSourceNameInfo(_dsnName);
                OnPropertyChanged("DsnName");
            }
        }

        /// <summary>
        /// Also the key CloudType uses into DataSourceWizardViewModel.RdbDictionary, so it has to
        /// be set before CloudType selects the dashboard server source.
        /// </summary>
        public string DataSourceName
        {
            get { return _datasourceName; }
            set
            {
                _datasourceName = value;
                OnPropertyChanged("DataSourceName");
            }
        }

        /// <summary>
        /// ResetODBC sets this back to true; it is stored independently of IsDriverConnection.
        /// </summary>
        public bool IsDnsConnection
        {
            get { return _isDnsConnection; }
            set
            {
                _isDnsConnection = value;
                OnPropertyChanged("IsDnsConnection");
            }
        }

        public bool IsDriverConnection
        {
            get { return _isDriverConnection; }
            set
            {
                _isDriverConnection = value;
                OnPropertyChanged("IsDriverConnection");
            }
        }

        /// <summary>
        /// Written by DriverName and by ServerModeComboBoxIndex; read by SetDataSourceNameInfo to
        /// choose which child view model receives DSN details.
        /// </summary>
        public OdbcDbmsType SelectedDbmsType
        {
            get { return _selectedDbmsType; }
            set
            {
                _selectedDbmsType = value;
                OnPropertyChanged("SelectedDbmsType");
            }
        }

        /// <summary>
        /// Created lazily by OdbcDbmsTypeChanged and set to null by ResetODBC, as are the MySQL,
        /// Oracle and Hive view models below.
        /// </summary>
        public OdbcMsSqlUserControlViewModel MsSqlViewModel
        {
            get { return _msSqlViewModel; }
            set
            {
                _msSqlViewModel = value;
                OnPropertyChanged("MsSqlViewModel");
            }
        }
        public OdbcMySqlUserControlViewModel MySqlViewModel
        {
            get { return _mySqlViewModel; }
            set
            {
                _mySqlViewModel = value;
                OnPropertyChanged("MySqlViewModel");
            }
        }
        public OdbcOracleUserControlViewModel OracleViewModel
        {
            get { return _oracleViewModel; }
            set
            {
                _oracleViewModel = value;
                OnPropertyChanged("OracleViewModel");
            }
        }
        public OdbcHiveUserControlViewModel OdbcHiveViewModel
        {
            get { return _odbcHiveViewModel; }
            set
            {
                _odbcHiveViewModel = value;
                OnPropertyChanged("OdbcHiveViewModel");
            }
        }

        #endregion ODBC Publish Properties
        #endregion

        #region  ODBC

        /// <summary>
        /// Builds the DSN-to-driver map from the current user's registry key
        /// Software\ODBC\ODBC.INI\ODBC Data Sources, where each value name is a DSN and its data is
        /// the driver name.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void SetAllDnsList()
        {
            // Starts empty, so a missing key at any level leaves DataSourceNameCollection as an
            // empty map rather than null.
            var items = new Dictionary<string, string>();
            // Each level is checked for null because RegistryKey.OpenSubKey returns null when the
            // subkey does not exist; the single-argument overload opens keys read-only.
            var datasourcesValues = Registry.CurrentUser.OpenSubKey("Software");
            if (datasourcesValues != null)
            {
                datasourcesValues = datasourcesValues.OpenSubKey("ODBC");
                if (datasourcesValues != null)
                {
                    datasourcesValues = datasourcesValues.OpenSubKey("ODBC.INI");
                    if (datasourcesValues != null)
                    {
                        datasourcesValues = datasourcesValues.OpenSubKey("ODBC Data Sources");
                        if (datasourcesValues != null)
                        {
                            // The supported driver list is fetched once, before the loop, and
                            // reused for every DSN.
                            var supportedDriverNames = _odbcModel.GetSupportedDrivers(true);
                            foreach (var datasource in datasourcesValues.GetValueNames())
                            {
                                // Value data is converted with ToString, so a driver name stored
                                // as a registry string comes through unchanged.
                                string driverName = datasourcesValues.GetValue(datasource).ToString();
                                // Keeps a DSN only when its driver is in the supported list and is
                                // not the Access driver named here. Example: Sales pointing to SQL
                                // Server is kept if SQL Server is supported, while a DSN using the
                                // Access driver is skipped even if that driver is listed.
                                if (supportedDriverNames.Any(i => i.Equals(driverName) && !i.Equals("Microsoft Access Driver (*.mdb, *.accdb)")))
                                {
                                    // Registry value names are unique within one key, so Add does
                                    // not receive duplicate DSN names here.
                                    items.Add(datasource, driverName);
                                }
                            }
                        }
                        // Close runs inside try; if it throws, the catch publishes the map and
                        // execution continues to the final assignment.
                        try
                        {
                            if (datasourcesValues != null) datasourcesValues.Close();
                        }
                        catch (Exception)
                        {
                            DataSourceNameCollection = items;
                        }
                    }
                }
            }
            // Reached whenever the method completes normally, so the property receives the map,
            // empty or filled, and raises its notification.
            DataSourceNameCollection = items;
        }

        public void SetAllDriverList()
        {
            // Assigned before filling, so the bound list sees each driver arrive through the
            // collection's own change events.
            OdbcDrivers = new ObservableCollection<string>();
            // The method group OdbcDrivers.Add binds to the collection just assigned, so every
            // supported driver lands in the new list.
            _odbcModel.GetSupportedDrivers(true).ForEach(OdbcDrivers.Add);
        }

        /// <summary>
        /// Copies a DSN's stored settings from the current user's key
        /// Software\ODBC\ODBC.INI\&lt;name&gt; into the child view model for the current DBMS type.
        /// </summary>
        public void SetDataSourceNameInfo(string dataSourceName)
        {
            // None means no ODBC driver type is known, so there is nothing to fill.
            if (SelectedDbmsType == OdbcDbmsType.None)
                return;
            // Any missing level returns quietly and leaves the child view models unchanged.
            var rKey = Registry.CurrentUser.OpenSubKey("Software");
            if (rKey == null) return;
            rKey = rKey.OpenSubKey("ODBC");
            if (rKey == null) return;
            rKey = rKey.OpenSubKey("ODBC.INI");
            if (rKey == null) return;
            rKey = rKey.OpenSubKey(dataSourceName);
            if (rKey == null) return;

            // The matching child view model has to exist, created by OdbcDbmsTypeChanged, before a
            // DSN with a recognised driver is chosen; types other than the four listed do nothing.
            switch (SelectedDbmsType)
            {
                case OdbcDbmsType.MsSql:
                    MsSqlViewModel.SetPropertiesFromDnsInfo(rKey);
                    break;
                case OdbcDbmsType.MySql:
                    MySqlViewModel.SetPropertiesFromDnsInfo(rKey);
                    break;
                case OdbcDbmsType.Oracle:
                    OracleViewModel.SetPropertiesFromDnsInfo(rKey);
                    break;
                case OdbcDbmsType.Hive:
                    OdbcHiveViewModel.SetPropertiesFromDnsInfo(rKey);
                    break;
            }
        }

        /// <summary>
        /// Creates each of the four ODBC child view models on first use and reuses them afterwards,
        /// then resets all four, so a DBMS type change starts every panel from its reset state.
        /// </summary>
        public void OdbcDbmsTypeChanged()
        {
            // Each child view model gets its own new ConnectionDataProvider; the MySQL one is
            // built without an alert dialog service, unlike the other three.
            MsSqlViewModel = MsSqlViewModel ?? new OdbcMsSqlUserControlViewModel(new ConnectionDataProvider(), new AlertBoxDialogService());
            MsSqlViewModel.ResetViewModel();

            MySqlViewModel = MySqlViewModel ?? new OdbcMySqlUserControlViewModel(new ConnectionDataProvider());
            MySqlViewModel.ResetViewModel();

            OracleViewModel = OracleViewModel ?? new OdbcOracleUserControlViewModel(new ConnectionDataProvider(), new AlertBoxDialogService());
            OracleViewModel.ResetViewModel();

            OdbcHiveViewModel = OdbcHiveViewModel ?? new OdbcHiveUserControlViewModel(new ConnectionDataProvider(), new AlertBoxDialogService());
            OdbcHiveViewModel.ResetViewModel();
        }

        /// <summary>
        /// Returns ODBC state to a DSN-based start and drops the child view models, so the next
        /// OdbcDbmsTypeChanged builds fresh instances instead of resetting old ones.
        /// </summary>
        internal void ResetODBC()
        {
            // Cleared while the child view models still exist, so the DriverName setter may
            // forward the empty name to one of them before they are dropped.
            DriverName = string.Empty;
            IsDnsConnection = true;
            MsSqlViewModel = null;
            MySqlViewModel = null;
            OracleViewModel = null;
            OdbcHiveViewModel = null;
        }

        #endregion ODBC


        #region Publish Service.

        #region Growth Implementation
        /// <summary>
        /// Variable added to store the modified Connectionstring.
        /// </summary>
        public string ModifiedConnectionString { get; set; }

        /// <summary>
        /// Gets the Modified Connection Type.
        /// </summary>
        public ConnectionProviderType ModifiedConnectionType { get; set; }

        /// <summary>
        /// Gets the modified connection type of Odbc.
        /// </summary>
        public OdbcDbmsType ModifiedOdbcType { get; set; }

        /// <summary>
        /// Gets the source Connection type.
        /// </summary>
        public ConnectionProviderType SourceConnectionType { get; set; }

        /// <summary>
        /// Gets the source Odbc type.
        /// </summary>
        public OdbcDbmsType SourceOdbcType { get; set; }

        /// <summary>
        /// Gets and sets the ConnectionParameters.
        /// </summary>
        internal ConnectionParameters ModifiedConnectionParameters
        {
            // Internal pass-through to the parameters field; unlike most properties here it raises
            // no notification.
            get { return parameters; }
            set { parameters = value; }
        }
        #endregion


        #endregion

        /// <summary>
        /// Kept beside the ODBC child view models but neither created by OdbcDbmsTypeChanged nor
        /// cleared by ResetODBC; it stays null until a caller assigns one.
        /// </summary>
        public PostgreSqlUserControlViewModel PostgreSqlUserControlViewModel
        {
            get
            {
                return _postgreSQLUCViewModel;
            }
            set
            {
                _postgreSQLUCViewModel = value;
                OnPropertyChanged("PostgreSqlUserControlViewModel");
            }
        }
    }
}
