namespace DashboardConnectionSwitcher.DataProvider
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;

    using Microsoft.Win32;

    using DashboardConnectionSwitcher.ViewModel;

    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Connection;
    using Syncfusion.Dashboard.Common;
    using Syncfusion.Dashboard.Shared.Wpf;
    using Syncfusion.Dashboard.Shared.Wpf.Enum;
    using DashboardConnectionSwitcher.Commands;
    using DashboardConnectionSwitcher.Constants;
    using DashboardConnectionSwitcher.Helpers;

    /// <summary>
    /// Connection parameter details
    /// </summary>
    public class ConnectionParameter : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Backing field of Separator
        /// </summary>
        private char separator;

        /// <summary>
        /// Backing field of Driver Name.
        /// </summary>
        private string driverName;

        /// <summary>
        /// Backing field of ServerName.
        /// </summary>
        private string serverName;

        /// <summary>
        /// Backing field of Service Name.
        /// </summary>
        private string serviceName;

        /// <summary>
        /// Backing field of User Name.
        /// </summary>
        private string userName;

        /// <summary>
        /// Backing field of Database.
        /// </summary>
        private string database;

        /// <summary>
        /// Backing field of Password.
        /// </summary>
        private string password;

        /// <summary>
        /// Backing field of Port Number.
        /// </summary>
        private string portNumber;

        /// <summary>
        /// Backing field of Authentication Type.
        /// </summary>
        private int authenticationType;

        /// <summary>
        /// Backing field of File Path.
        /// </summary>
        private string filePath;

        /// <summary>
        /// Backing field of Source Type.
        /// </summary>
        private int sourceType;

        /// <summary>
        /// Backing field of Cube Name.
        /// </summary>
        private string cubeName;

        /// <summary>
        /// Backing field of Url
        /// </summary>
        private string url;

        /// <summary>
        /// Backing field of Server Type.
        /// </summary>
        private int serverType;

        /// <summary>
        /// Backing field of Account Name.
        /// </summary>
        private string accountName;

        /// <summary>
        /// Backing field of Account Key.
        /// </summary>
        private string accountKey;

        /// <summary>
        /// Backing field of Cube Path.
        /// </summary>
        private string cubePath;

        /// <summary>
        /// Backing field of IsSecureLogin.
        /// </summary>
        private bool isSecureLogin;

        /// <summary>
        /// Backing field of IsTrustedConnection.
        /// </summary>
        private bool isTrustedConnection;

        /// <summary>
        /// Backing field of CloudPassword.
        /// </summary>
        private string cloudPassword;

        /// <summary>
        /// Backing field of CloudUserName.
        /// </summary>
        private string cloudUserName;

        /// <summary>
        /// Backing field of CloudType.
        /// </summary>
        private string cloudType;

        /// <summary>
        /// Backing field of CloudLink.
        /// </summary>
        private string cloudLink;

        /// <summary>
        /// Backing field for IsCloud.
        /// </summary>
        private bool isCloud;

        /// <summary>
        /// Backing field for IsLocal.
        /// </summary>
        private bool isLocal;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the file extension.
        /// </summary>
        /// <value>
        /// The file extension.
        /// </value>
        public string ServerFileExtension { get; set; }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        /// <value>
        /// The file name.
        /// </value>
        public string ServerFileName { get; set; }

        /// <summary>
        /// Gets or sets the item id.
        /// </summary>
        /// <value>
        /// The item id.
        /// </value>
        public Guid ItemId { get; set; }

        /// <summary>
        /// Gets or sets the selected type.
        /// </summary>
        /// <value>
        /// The selected type.
        /// </value>
        public string SelectedType { get; set; }

        /// <summary>
        /// Gets or sets the selected file.
        /// </summary>
        /// <value>
        /// The selected file.
        /// </value>
        public string SelectedFile { get; set; }

        /// <summary>
        /// Gets or sets the driver name.
        /// </summary>
        /// <value>
        /// The driver name.
        /// </value>
        public string DriverName
        {
            get
            {
                return this.driverName;
            }

            set
            {
                this.driverName = value;
                this.OnPropertyChanged("DriverName");
            }
        }

        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>
        /// The name of the server.
        /// </value>
        public string ServerName
        {
            get
            {
                return this.serverName;
            }

            set
            {
                // Validation runs before the new value is stored, so it sees the previous value of
                // this field.
                this.ValidateFieldValues();
                this.serverName = value;
                this.OnPropertyChanged("ServerName");
            }
        }

        /// <summary>
        /// Gets or sets the name of the service.
        /// </summary>
        /// <value>
        /// The name of the service.
        /// </value>
        public string ServiceName
        {
            get
            {
                return this.serviceName;
            }

            set
            {
                this.serviceName = value;
                this.OnPropertyChanged("ServiceName");
            }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName
        {
            get
            {
                return this.userName;
            }

            set
            {
                this.ValidateFieldValues();
                this.userName = value;
                this.OnPropertyChanged("UserName");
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
                return this.password;
            }

            set
            {
                this.ValidateFieldValues();
                this.password = value;
                this.OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        /// <value>
        /// The database.
        /// </value>
        public string Database
        {
            get
            {
                return this.database;
            }

            set
            {
                this.ValidateFieldValues();
                this.database = value;
                this.OnPropertyChanged("Database");
            }
        }

        /// <summary>
        /// Gets or sets the port number.
        /// </summary>
        /// <value>
        /// The port number.
        /// </value>
        public string PortNumber
        {
            get
            {
                return this.portNumber;
            }

            set
            {
                this.ValidateFieldValues();
                this.portNumber = value;
                this.OnPropertyChanged("PortNumber");
            }
        }

        /// <summary>
        /// Gets or sets the authentication type.
        /// </summary>
        /// <value>
        /// The authentication type.
        /// </value>
        public int AuthenticationType
        {
            get
            {
                return this.authenticationType;
            }

            set
            {
                this.authenticationType = value;
                switch (value)
                {
                    case 0:
                        // Each of these assignments goes through its property setter, so it runs
                        // validation and raises its own change notice before AuthenticationType is
                        // announced.
                        this.UserName = Environment.UserDomainName + "\\" + Environment.UserName;
                        this.Database = null;
                        this.Password = null;
                        break;
                    case 1:
                        this.UserName = string.Empty;
                        break;
                }

                this.OnPropertyChanged("AuthenticationType");
            }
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
                return this.filePath;
            }

            set
            {
                this.filePath = value;
                this.OnPropertyChanged("FilePath");
            }
        }

        /// <summary>
        /// Gets or sets the type of the source.
        /// </summary>
        /// <value>
        /// The type of the source.
        /// </value>
        public int SourceType
        {
            get
            {
                return this.sourceType;
            }

            set
            {
                this.sourceType = value;
                this.OnPropertyChanged("SourceType");
            }
        }

        /// <summary>
        /// Gets or sets the name of the cube.
        /// </summary>
        /// <value>
        /// The name of the cube.
        /// </value>
        public string CubeName
        {
            get
            {
                return this.cubeName;
            }

            set
            {
                this.cubeName = value;
                this.OnPropertyChanged("CubeName");
            }
        }

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        /// <value>
        /// The url.
        /// </value>
        public string Url
        {
            get
            {
                return this.url;
            }

            set
            {
                this.url = value;
                this.OnPropertyChanged("Url");
            }
        }

        /// <summary>
        /// Gets or sets the type of the server.
        /// </summary>
        /// <value>
        /// The type of the server.
        /// </value>
        public int ServerType
        {
            get
            {
                return this.serverType;
            }

            set
            {
                this.serverType = value;
                this.OnPropertyChanged("ServerType");
            }
        }

        /// <summary>
        /// Azure Table Storage :
        /// Gets or sets the name of the account.
        /// </summary>
        /// <remarks>
        /// A storage account name consisting only lowercase letters or numbers which uniquely identifies your storage account within Windows Azure.
        /// </remarks>
        public string AccountName
        { 
            get
            {
                return this.accountName;
            }
            
            set
            {
                this.accountName = value;
                this.OnPropertyChanged("AccountName");
            }
        }

        /// <summary>
        /// Azure Table Storage : Gets or sets the account key.
        /// </summary>
        /// <remarks> 
        /// A primary access key which grants you permission to manage your Blobs, Tables, and Queues in this storage account.
        /// </remarks>
        public string AccountKey
        {
            get
            {
                return this.accountKey;
            }

            set
            {
                this.accountKey = value;
                this.OnPropertyChanged("AccountKey");
            }
        }

        /// <summary>
        /// Gets or sets the cube path.
        /// </summary>
        /// <value>
        /// The cube path.
        /// </value>
        public string CubePath
        {
            get
            {
                return this.cubePath;
            }
            
            set
            {
                this.cubePath = value;
                this.OnPropertyChanged("CubePath");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is secure login.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is secure login; otherwise, <c>false</c>.
        /// </value>
        public bool IsSecureLogin
        {
            get
            {
                return this.isSecureLogin;
            }

            set
            {
                this.isSecureLogin = value;
                this.OnPropertyChanged("IsSecureLogin");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is trusted connection.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is trusted connection; otherwise, <c>false</c>.
        /// </value>
        public bool IsTrustedConnection
        {
            get
            {
                return this.isTrustedConnection;
            }
            
            set
            {
                this.isTrustedConnection = value;
                // A trusted connection uses only the bare Windows user name, with no domain, and
                // the password is always cleared, whichever way the flag is set.
                this.UserName = value ? Environment.UserName : string.Empty;
                this.Password = string.Empty;
                this.OnPropertyChanged("IsTrustedConnection");
            }
        }

        /// <summary>
        /// Gets or sets the separator.
        /// </summary>
        /// <value>
        /// The separator.
        /// </value>
        public char Separator
        {
            get
            {
                return this.separator;
            }

            set
            {
                this.separator = value;
                this.OnPropertyChanged("Separator");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is local.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is local; otherwise, <c>false</c>.
        /// </value>
        public bool IsLocal
        {
            get
            {
                return this.isLocal;
            }

            set
            {
                this.isLocal = value;

                // Local and cloud are kept mutually exclusive; choosing local clears every cloud
                // selection.
                if (this.IsLocal)
                {
                    // The recursion stops here because IsCloud only sets IsLocal back when IsCloud
                    // is true.
                    this.IsCloud = false;
                    this.CloudType = string.Empty;
                    this.CloudLink = string.Empty;
                    // These three are plain auto-properties, so clearing them raises no change
                    // notice.
                    this.ServerFileName = null;
                    this.SelectedFile = null;
                    this.SelectedType = null;
                }

                this.OnPropertyChanged("IsLocal");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is cloud.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is cloud; otherwise, <c>false</c>.
        /// </value>
        public bool IsCloud
        {
            get
            {
                return this.isCloud;
            }

            set
            {
                this.isCloud = value;

                // Choosing cloud turns off local mode and drops the local file path; setting it to
                // false leaves IsLocal unchanged.
                if (this.IsCloud)
                {
                    this.IsLocal = false;
                    this.FilePath = string.Empty;
                }

                this.OnPropertyChanged("IsCloud");
            }
        }
        
        /// <summary>
        /// Gets or sets the cloud providers.
        /// </summary>
        /// <value>
        /// The cloud providers.
        /// </value>
        public string CloudType
        {
            get
            {
                return this.cloudType;
            }
            
            set
            {
                this.cloudType = value;
                this.OnPropertyChanged("CloudType");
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
                return this.cloudLink;
            }

            set
            {
                this.cloudLink = value;
                this.OnPropertyChanged("CloudLink");
            }
        }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        public string CloudUserName
        {
            get
            {
                return this.cloudUserName;
            }

            set
            {
                this.cloudUserName = value;
                this.OnPropertyChanged("CloudUserName");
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
                return this.cloudPassword;
            }

            set
            {
                this.cloudPassword = value;
                this.OnPropertyChanged("CloudPassword");
            }
        }
        
        /// <summary>
        /// Gets the connection string.
        /// </summary>
        public virtual string ConnectionString
        {
            // The base returns empty; derived parameter types supply the real string.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets the connection string without the database.
        /// </summary>
        public virtual string ConnectionStringWithoutDatabase
        {
            get { return string.Empty; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Determines whether the connection string is invalid.
        /// </summary>
        /// <param name="isTestConnection">if set to <c>true</c> [is test connection].</param>
        /// <returns>Returns connection info.</returns>
        public virtual bool IsInvalidConnectionString(bool isTestConnection)
        {
            // The base never reports an invalid string; derived types override this.
            return false;
        }

        /// <summary>
        /// Sets the properties from DNS info.
        /// </summary>
        /// <param name="reg">The reg.</param>
        public virtual void SetPropertiesFromDnsInfo(RegistryKey reg)
        {
        }

        /// <summary>
        /// Validate field values based on dashboard type.
        /// </summary>
        public virtual void ValidateFieldValues()
        {
        }

        /// <summary>
        /// To reset connection dialog view model.
        /// </summary>
        internal virtual void ResetViewModel()
        { 
        }

        #endregion
    }
}
