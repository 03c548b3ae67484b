/*
 * Keeps a set of user account values (name, credentials, server, domain, contact details, picture,
 * login provider, single sign-on settings and several flags) behind properties that notify
 * listeners on every change. Every property setter writes its backing field and then calls
 * OnPropertyChanged with the property's own name, so any bound view or subscriber sees each
 * assignment. Clone builds a separate instance that copies all sixteen properties, giving callers
 * a copy they can edit without touching the original's field values.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
namespace Syncfusion.DashboardDesigner.Security.Model
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound views refresh when a value is set, and ICloneable
    /// so callers can get an editable copy.
    /// </summary>
    public class UserInformation : INotifyPropertyChanged, System.ICloneable
    {
        /// <summary>
        /// Backing fields for the public properties; writing them through the properties, not
        /// directly, is what raises the change notification.
        /// </summary>
        private string _userName;
        private string _password;
        private string _server;
        public string _domain;
        private string _fullName;
        private byte[] _profilePicture;
        private string _email;
bool _isAzureAdUser;
     LoginProvider _provider;
 SSOSettingsResponse _ssoSettings;
     string _adfsFileName;
        bool _isWindowsAuthentication;
    string _isolationCode;
    int _userId;
        bool _isAdmin;
        bool _isIsolationEnabled;
        /// <summary>
        /// Setters here do not compare old and new values, so assigning the same value again still
        /// raises PropertyChanged for that name.
        /// </summary>
        public string AdfsFileName
        {
            get
            {
                return _adfsFileName;
            }
            set
            {
                 _adfsFileName = value;
                OnPropertyChanged("AdfsFileName");
            }
        }
    

        public SSOSettingsResponse SsoSettings
        {
            get
            {
                return _ssoSettings;
            }
            set
            {
                 _ssoSettings = value;
                OnPropertyChanged("SsoSettings");
            }
        }
        /// <summary>
        /// The value is stored and returned as given; this class does not check it against the
        /// other login fields such as IsWindowsAuthentication or IsAzureAdUser.
        /// </summary>
        public LoginProvider Provider
        {
            get
            {
                return _provider;
            }
            set
            {
                 _provider = value;
                OnPropertyChanged("Provider");
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }

            set
            {
                _userName = value;
                OnPropertyChanged("UserName");
            }
        }
        /// <summary>
        /// Kept as a plain string like the other fields, and Clone copies it to the new instance
        /// along with everything else.
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }
        public string Server
        {
            get
            {
                return _server;
            }
            set
            {
                _server = value;
                OnPropertyChanged("Server");
            }
        }
        public string Domain
        {
            get
            {
                return _domain;
            }
            set
            {
                  _domain = value;
                OnPropertyChanged("Domain");
            }
        }
        public string FullName
        {
            get
            {
                return _fullName;
            }
            set
            {
                 _fullName = value;
                OnPropertyChanged("FullName");
            }
        }
        /// <summary>
        /// The getter returns the stored array itself, so changing its bytes in place alters this
        /// object's picture without raising PropertyChanged; only assigning a new array notifies.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance","CA1819:PropertiesShouldNotReturnArrays")]
        public byte[] ProfilePicture
        {
            get
            {
                return _profilePicture;
            }
            set
            {
                 _profilePicture = value;
                OnPropertyChanged("ProfilePicture");
            }
        }
        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
                OnPropertyChanged("Email");
            }
        }
        public bool IsWindowsAuthentication 
        {
            get
            {
                return _isWindowsAuthentication;
            }
            set
            {
                 _isWindowsAuthentication = value;
                OnPropertyChanged("IsWindowsAuthentication");
            }
        }
        public bool IsAzureAdUser
        {
            get
            {
                return _isAzureAdUser;
            }
            set
            {
                 _isAzureAdUser = value;
                OnPropertyChanged("IsAzureAdUser");
            }
        }

       public string IsolationCode
        {
            get
            {
                return _isolationCode;
            }
            set
            {
                _isolationCode = value;
                OnPropertyChanged("IsolationCode");
            }
        }

        public bool IsAdmin
        {
            get
            {
               return _isAdmin;
            }
            set
            {
               _isAdmin = value;
               OnPropertyChanged("IsAdmin");
            }
        }

       public bool IsIsolationEnabled
        {
            get
            {
                return _isIsolationEnabled;
            }
            set
            {
                _isIsolationEnabled = value;
                OnPropertyChanged("IsIsolationEnabled");
            }
        }

        /// <summary>
        /// Defaults to 0 until set, since int fields start at zero.
        /// </summary>
        public int UserID
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
                OnPropertyChanged("UserID");
            }
        }

        /// <summary>
        /// Handlers subscribed here stay with this instance; Clone does not copy them to the new
        /// object.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
              /// <summary>
              /// Raises PropertyChanged with the given name, or does nothing when no handler is
              /// attached. The name must match the property's name exactly, so renaming a property
              /// means updating the string passed from its setter too.
              /// </summary>
              public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
       /// <summary>
       /// Returns a new UserInformation with each property copied across. The new object has no
       /// subscribers while the initializer runs, so the setter calls raise no events.
       /// ProfilePicture is copied as a reference, so both objects share one byte array.
       /// </summary>
       public object Clone()
        {
            UserInformation info = new UserInformation()
            {
                UserName = UserName,
                Password = Password,
                Server = Server,
                Domain = Domain,
                FullName = FullName,
                ProfilePicture = ProfilePicture,
                Email = Email,
                Provider = Provider,
                SsoSettings = SsoSettings,
                AdfsFileName = AdfsFileName,
                IsAzureAdUser = IsAzureAdUser,
                IsWindowsAuthentication = IsWindowsAuthentication,
                IsolationCode = IsolationCode,
                UserID = UserID,
                IsAdmin = IsAdmin,
                IsIsolationEnabled = IsIsolationEnabled
            };

            // Typed as object to satisfy ICloneable, so callers must cast the result back to
            // UserInformation.
            return info;
        }
    }
}
