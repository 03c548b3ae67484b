#region Directives
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using WindowAlert = DashboardConnectionSwitcher.Alertbox;
using DashboardConnectionSwitcher.Helper;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data.Connection;
#endregion Directives


namespace DashboardConnectionSwitcher.ViewModel.ODBCUserControls
{
    /// <summary>
    /// ODBC MSAccess user control viewmodel
    /// </summary>
    /// <seealso cref="DashboardConnectionSwitcher.DataProvider.ConnectionParameter" />
    public class OdbcMSAccessUserControlViewModel : DataProvider.ConnectionParameter
    {
        #region Fields
        private string filePath;
        private string password;
        private bool isLocal;
        private bool isCloud;
        private string cloudType;
        private string cloudLink;
        private string cloudUserName;
        private string cloudPassword;
        #endregion
        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="OdbcMSAccessUserControlViewModel" /> class.
        /// </summary>
        public OdbcMSAccessUserControlViewModel()
        {
            FileBrowseCommand = new RelayCommand(FileBrowse);
            // The IsLocal setter also clears IsCloud, so a new instance always starts in local
            // mode.
            this.IsLocal = true;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        public string ConnectionString
        {
            get
            {
                 // A cloud source is resolved to a file path only once; after that FilePath is no
                 // longer empty and is reused until a cloud field changes.
                 if (IsCloud && string.IsNullOrEmpty(FilePath))
                 {
                    ConnectionParameters conParams = new ConnectionParameters();
                    conParams.CloudType = this.CloudType;
                    conParams.CloudLink = this.CloudLink;
                    conParams.CloudUserName = this.CloudUserName;
                    conParams.CloudPassword = this.CloudPassword;
                    FilePath = ConnectionModel.GetFilePathForCloudData(conParams);
                }
                // A path with no password produces "Driver={X};Dbq=C:\a.accdb;".
                if (!string.IsNullOrEmpty(this.FilePath) && string.IsNullOrEmpty(this.Password))
                {
                    return "Driver={" + this.DriverName + "};Dbq=" + this.FilePath + ";";
                }
                if (!string.IsNullOrEmpty(this.Password))
                {
                    // If a password is set, it is used even when FilePath is empty, and the user
                    // is always Admin. The values are joined without escaping, so a ';' inside
                    // them would split the string.
                    return "Driver={" + this.DriverName + "};Dbq=" + this.FilePath + ";UId=Admin;Pwd=" + this.Password + ";";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the name of the driver.
        /// </summary>
        /// <value>
        /// The name of the driver.
        /// </value>
        public string DriverName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the file browse command.
        /// </summary>
        /// <value>
        /// The file browse command.
        /// </value>
        public RelayCommand FileBrowseCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string FilePath
        {
            get
            {
                 return filePath;
             }
            set
            {
                 filePath = value;
                 OnPropertyChanged("FilePath");
             }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is local.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is local; otherwise, <c>false</c>.
        /// </value>
        public bool IsLocal
        {
            get
            {
                return isLocal;
            }

            set
            {
                isLocal = value;
                
                // Setting IsLocal to true turns IsCloud off, and the reverse also holds; setting
                // either to false leaves the other as it is, so both can be false.
                if (IsLocal)
                {
                    IsCloud = false;
                }
                OnPropertyChanged("IsLocal");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is cloud.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is cloud; otherwise, <c>false</c>.
        /// </value>
        public bool IsCloud
        {
            get
            {
                return isCloud;
            }

            set
            {
                isCloud = value;
                if (IsCloud)
                {
                    IsLocal = false;
                }
                OnPropertyChanged("IsCloud");
            }
        }

        /// <summary>
        /// Gets or sets the cloud service type.
        /// </summary>
        /// <value>
        /// The cloud service type.
        /// </value>
        public string CloudType
        {
            get
            {
                return cloudType;
            }

            set
            {
                cloudType = value;
                if (IsCloud)
                {
                    FilePath = string.Empty;
                }
                OnPropertyChanged("CloudType");
            }
        }

        /// <summary>
        /// Gets or sets the cloud link.
        /// </summary>
        /// <value>
        /// The cloud link.
        /// </value>
        public string CloudLink
        {
            get
            {
                return cloudLink;
            }

            set
            {
                cloudLink = value;
                if (IsCloud)
                {
                    FilePath = string.Empty;
                }
                OnPropertyChanged("CloudLink");
            }
        }

        /// <summary>
        /// Gets or sets the cloud user name.
        /// </summary>
        /// <value>
        /// The cloud user name.
        /// </value>
        public string CloudUserName
        {
            get
            {
                return cloudUserName;
            }

            set
            {
                cloudUserName = value;
                if (IsCloud)
                {
                    FilePath = string.Empty;
                }
                OnPropertyChanged("CloudUserName");
            }
        }

        /// <summary>
        /// Gets or sets the cloud password.
        /// </summary>
        /// <value>
        /// The cloud password.
        /// </value>
        public string CloudPassword
        {
            get
            {
                return cloudPassword;
            }

            set
            {
                cloudPassword = value;
                if (IsCloud)
                {
                    FilePath = string.Empty;
                }
                OnPropertyChanged("CloudPassword");
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
                OnPropertyChanged("Password");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Validates the connection string.
        /// </summary>
        /// <returns></returns>
        public override bool IsInvalidConnectionString( bool isTestConnection)
        {
            if (string.IsNullOrEmpty(FilePath))
            {
                // The cloud message checks only CloudType; any other cloud failure is reported as
                // a bad link.
                if (IsCloud)
                {
                    if (string.IsNullOrEmpty(CloudType))
                    {
                        MessageBox.Show("Cloud service should not be empty.", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    }
                    else
                    {
                        MessageBox.Show("Please enter the valid sharaeable link.", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    }
                }
                else
                {
                    MessageBox.Show("FilePath should not be empty", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                }
                return true;
            }
            return false;
        }

        public void ResetViewModel()
        {
            // Only FilePath is cleared; the password and cloud fields are kept.
            FilePath = string.Empty;
        }
        public void SetPropertiesFromDnsInfo(RegistryKey reg)
        {
            ResetViewModel();

            if (reg == null)
            {
                return;
            }
            foreach (string str in reg.GetValueNames())
            {
                // Only the DBQ value is read from the DSN; the driver name and password are not
                // taken from it.
                if (str == "DBQ")
                {
                    this.FilePath = reg.GetValue(str).ToString();
                }
            }
        }

        /// <summary>
        /// Browses for the database file.
        /// </summary>
        /// <param name="command">The command.</param>
        private void FileBrowse(object command)
        {
            Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog() { AddExtension = true };
            fileDialog.Filter = "Files(*.mdb, *.accdb)|*.mdb;*.accdb";
            bool? showDialog = fileDialog.ShowDialog();
            // ShowDialog returns null or false on cancel, and then the current path and password
            // stay as they were.
            if (showDialog.HasValue && (bool)showDialog)
            {
                string selectedFile = fileDialog.FileName;
                FilePath = selectedFile;
                // Choosing a new file clears the password so that the previous file's password is
                // not sent with it.
                this.Password = string.Empty;
            }
        }
        #endregion
    }
}
