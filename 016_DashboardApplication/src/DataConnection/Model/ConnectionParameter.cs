using System;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace DashboardApplication.DataConnection.Model
{
    /// <summary>
    /// Represents the connection string parameters
    /// </summary>
    public class ConnectionParameter : DashboardApplication.ViewModel.ViewModelBase
    {
        #region private field variables
        private string _driverName;    
        private string _serverName;    
        private string _serviceName;    
        private string _userName;    
        private string _password;    
        private string _database;    
        private string _portNumber;    
        private int _authenticationType;    
        private string _filePath;    
        private int _sourceType;    
        private string _cubeName;    
        private string _url;    
        private int _serverType;    
        private string _accountName;    
        private string _accountKey;    
        private string _cubePath;    
        private bool _isSecureLogin;    
        private bool _isTrustedConnection;
        private char separator;
        private bool _isLocal;
        private bool _isCloud;
        private string _cloudType;
        private string _cloudLink;
        private string _cloudUserName;
        private string _cloudPassword;


        #endregion

        public String ServerFileExtension { get; set; }

        public String ServerFileName { get; set; }

        public Guid ItemId { get; set; }

        public string SelectedType { get; set; }

        public string SelectedFile { get; set; }

        /// <summary>
        /// Gets or sets the driver ey name.
        /// </summary>
        /// <value>
        /// The driver name.
        /// </value>
        public string DriverName
        {
            get { return _driverName; }
            set
            {
                _driverName = value;
                OnPropertyChanged("DriverName");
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
            get { return _serverName; }
            set
            {
                // ValidateFieldValues runs before the field is stored, so an override sees the old
                // value of the property being set.
                ValidateFieldValues();
                _serverName = value;
                OnPropertyChanged("ServerName");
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
            get { return _serviceName; }
            set
            {
                _serviceName = value;
                OnPropertyChanged("ServiceName");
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
            get { return _userName; }
            set
            {
                ValidateFieldValues();
                _userName = value;
                OnPropertyChanged("UserName");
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
            get { return _password; }
            set
            {
                ValidateFieldValues();
                _password = value;
                OnPropertyChanged("Password");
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
            get { return _database; }
            set
            {
                ValidateFieldValues();
                _database = value;
                OnPropertyChanged("Database");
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
            get { return _portNumber; }
            set
            {
                // Port is kept as text; this class does no numeric range check.
                ValidateFieldValues();
                _portNumber = value;
                OnPropertyChanged("PortNumber");
            }
        }

        /// <summary>
        /// Gets or sets the type of the authentication.
        /// </summary>
        /// <value>
        /// The type of the authentication.
        /// </value>
        public int AuthenticationType
        {
            get { return _authenticationType; }
            set
            {
                _authenticationType = value;
                // The cases rely on fixed meanings of 0 and 1; every other value only stores the
                // number and leaves the credential fields unchanged.
                switch (value)
                {
                    case 0:
                        UserName = Environment.UserDomainName + "\\" + Environment.UserName;
                        Database = null; 
                        Password = null; 
                        break;
                    case 1:
                        // Case 1 clears the user name and leaves password and database as they
                        // were.
                        UserName = string.Empty; 
                        break;
                }
                OnPropertyChanged("AuthenticationType");
            }
        }

        /// <summary>
        /// Gets or sets the device storage source path.
        /// </summary>
        /// <value>
        /// The FilePath.
        /// </value>
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                OnPropertyChanged("FilePath");
            }
        }

        /// <summary>
        /// Gets or sets Source Type.
        /// </summary>
        /// <value>
        /// The Source Type.
        /// </value>
        public int SourceType
        {
            get { return _sourceType; }
            set
            {
                _sourceType = value;
                OnPropertyChanged("SourceType");
            }
        }

        /// <summary>
        /// Gets or sets the Cube name.
        /// </summary>
        /// <value>
        /// The Cube name.
        /// </value>
        public string CubeName
        {
            get { return _cubeName; }
            set
            {
                _cubeName = value;
                OnPropertyChanged("CubeName");
            }
        }

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        /// <value>
        /// The url.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
                OnPropertyChanged("Url");
            }
        }

        /// <summary>
        /// Gets or sets Server Type.
        /// </summary>
        /// <value>
        /// The Server Type.
        /// </value>

        public int ServerType
        {
            get { return _serverType; }
            set
            {
                _serverType = value;
                OnPropertyChanged("ServerType");
            }
        }

        /// <summary>
        /// Gets or sets Account Name.
        /// </summary>
        /// <value>
        /// The Account Name.
        /// </value>
        public string AccountName
        {
            get { return _accountName; }
            set
            {
                _accountName = value;
                OnPropertyChanged("AccountName");
            }
        }

        /// <summary>
        /// Gets or sets Account Key.
        /// </summary>
        /// <value>
        /// The Account Key.
        /// </value>
        public string AccountKey
        {
            get { return _accountKey; }
            set
            {
                _accountKey = value;
                OnPropertyChanged("AccountKey");
            }
        }

        /// <summary>
        /// Gets or sets Cube Path.
        /// </summary>
        /// <value>
        /// The Cube Path.
        /// </value>
        public string CubePath
        {
            get { return _cubePath; }
            set
            {
                _cubePath = value;
                OnPropertyChanged("CubePath");
            }
        }

        /// <summary>
        /// Gets or sets Secure Login.
        /// </summary>
        /// <value>
        /// The Secure Login.
        /// </value>
        public bool IsSecureLogin
        {
            get { return _isSecureLogin; }
            set
            {
                _isSecureLogin = value;
                OnPropertyChanged("IsSecureLogin");
            }
        }

        /// <summary>
        /// Gets or sets Trusted Connection.
        /// </summary>
        /// <value>
        /// The Trusted Connection.
        /// </value>
        public bool IsTrustedConnection
        {
            get { return _isTrustedConnection; }
            set
            {
                _isTrustedConnection = value;
                // Turning trust on fills only the bare Windows user name, with no domain, unlike
                // AuthenticationType 0; turning it off clears the name. The password is cleared
                // either way.
                UserName = value ? Environment.UserName : string.Empty;
                Password = string.Empty;
                OnPropertyChanged("IsTrustedConnection");
            }
        }
        public char Separator
        {
            get { return separator; }
            set
            {
                separator = value;
                OnPropertyChanged("Separator");
            }
        }

        public bool IsLocal
        {
            get { return _isLocal; }
            set
            {
                _isLocal = value;
                // Choosing a local source clears the cloud flag and the cloud and server-file
                // selections. Only a true value clears anything; setting false leaves the other
                // fields alone.
                if (IsLocal)
                {
                    // IsCloud set to false does nothing else, so this call cannot set IsLocal
                    // again and cause a loop.
                    IsCloud = false;
                    CloudType = string.Empty;
                    CloudLink = string.Empty;
                    ServerFileName = null;
                    SelectedFile = null;
                    SelectedType = null;
                }
                OnPropertyChanged("IsLocal");
            }
        }

        public bool IsCloud
        {
            get { return _isCloud; }
            set
            {
                _isCloud = value;
                // Choosing a cloud source clears IsLocal and the local file path. IsLocal set to
                // false does no clearing, so the two setters do not call each other forever.
                if (IsCloud)
                {
                    IsLocal = false;
                    FilePath = string.Empty;
                }
                OnPropertyChanged("IsCloud");
            }
        }

        public string CloudType
        {
            get { return _cloudType; }
            set
            {
                _cloudType = value;
                OnPropertyChanged("CloudType");
            }
        }

        public string CloudLink
        {
            get { return _cloudLink; }
            set
            {
                _cloudLink = value;
                OnPropertyChanged("CloudLink");
            }
        }

        public string CloudUserName
        {
            get { return _cloudUserName; }
            set
            {
                _cloudUserName = value;
                OnPropertyChanged("CloudUserName");
            }
        }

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
        /// Resets the view model.
        /// </summary>
        internal virtual void ResetViewModel()
        {

        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        public virtual string ConnectionString
        {
            // The base class builds no connection string; each source type's subclass supplies its
            // own.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets the connection string without database.
        /// </summary>
        /// <value>
        /// The connection string without database.
        /// </value>
        public virtual string ConnectionStringWithoutDatabase
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Determines whether [is invalid connection string] [the specified is test connection].
        /// </summary>
        /// <param name="isTestConnection">if set to <c>true</c> [is test connection].</param>
        /// <returns>
        /// 	<c>true</c> if [is invalid connection string] [the specified is test connection]; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsInvalidConnectionString(bool isTestConnection)
        {
            // The base treats every connection string as valid; subclasses override this to do
            // real checks.
            return false;
        }

        /// <summary>
        /// Sets the properties from dns info.
        /// </summary>
        /// <param name="reg">The reg.</param>
        public virtual void SetPropertiesFromDnsInfo(Microsoft.Win32.RegistryKey reg)
        {
        }

        /// <summary>
        /// Validates the field values.
        /// </summary>
        public virtual void ValidateFieldValues() { }
    }
}
