/*
 * Backs a log-on dialog. It checks a server URL, signs a user in by server, user name and password
 * or through an ADFS/Azure AD prompt, and pushes the signed-in user into the application's main
 * window. Assigning Server starts a background check that compares the server version with the
 * designer version and reads the server's SSO settings; that check turns EnableLogin and
 * HasAdfsSupport on or off and keeps the settings for the ADFS command. The constructor binds
 * LogOnCommand to one of two paths. The dashboard-server path records a connection in the main
 * window's server list; the general path adds or edits a user in the main window's UserManager.
 * Both paths run their network calls on a BackgroundWorker and finish in a completion handler that
 * sets IsClose. The alertBox busy indicator is shared: ValidateServerUrl creates it, each login
 * attempt replaces it, and a finished attempt sets it back to null; both login commands do nothing
 * while it is null.
 */
namespace DashboardApplication.ChildWindows.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using DashboardApplication.ChildWindows.Model;
    using DashboardApplication.ChildWindows.Views;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DesignLayout.ViewModel;
    using DashboardApplication.Helpers;
    using DashboardApplication.Serialization;
    using DashboardApplication.ViewModel;
    using Localization;
    using Syncfusion.DashboardDesigner.Security;
    using Syncfusion.DashboardDesigner.Security.Model;
    using Microsoft.IdentityModel.Clients.ActiveDirectory;

    /// <summary>
    /// Login View Model initializes automatically thru DataContext property.
    /// With help of binding on the login window, DataContext property setting up the login view model and relay command,
    /// when user is logged in the <see cref="LogOnViewModel" /> class updates the logged in details.
    /// </summary>
    public class LogOnViewModel : ViewModelBase
    {
        /// <summary>
        /// Checks user authentication
        /// </summary>
        private int _authenticationType;

        /// <summary>
        /// Gets or sets Current user of type <see cref="UserInformation" />.
        /// </summary>
        private UserInformation _currentUser;

        /// <summary>
        /// Gets or sets field for login Cancelled.
        /// </summary>
        private bool _isCancelled;

        /// <summary>
        /// Gets or sets field for login close.
        /// </summary>
        private bool _isClose;

        /// <summary>
        /// Field for log on name.
        /// </summary>
        private string _logOnName;

        /// <summary>
        /// Gets or sets NewUser of type<see cref="UserInformation" />.
        /// </summary>
        private UserInformation _newUser;

        /// <summary>
        ///  Gets or sets Password of type<see cref="System.String" />.
        /// </summary>
        private string _password;

        /// <summary>
        /// Gets or sets Server of type<see cref="System.String" />.
        /// </summary>
        private string _server;

        /// <summary>
        /// Gets or sets UserInformationDetails of ObservableCollection<UserInformation>.
        /// </summary>
        private ObservableCollection<UserInformation> _userInformationsDetails;

        /// <summary>
        /// Gets or set UserName of type<see cref="System.String" />.
        /// </summary>
        private string _userName;

        /// <summary>
        /// Checks if the UI has ADFS Support,
        /// </summary>
        private bool _hasAdfsSupport;

        /// <summary>
        /// Enables the Login Button
        /// </summary>
        private bool _enableLogin;

        /// <summary>
        /// Gets or sets a value indicating whether Is Url Present
        /// </summary>
        private bool _isUrlPresent;

        /// <summary>
        /// Gets or sets a value indicating whether to remember user details
        /// </summary>
        private bool isRememberUserDetails;

        /// <summary>
        /// Gets or sets alertBox
        /// </summary>
        private DashboardApplication.CustomControls.AlertBox alertBox;
        
        /// <summary>
        /// The JSON string of the Saved server values
        /// </summary>
        public string Json = string.Empty;

        /// <summary>
        ///  ADFS Backend Server Settings
        /// </summary>
        private SSOSettingsResponse _serverAdfsSetttings;

        /// <summary>
        /// MainWindow responsible for updating login state in the MainWindow.
        /// </summary>
        private readonly MainWindow mainWindow = Application.Current.MainWindow as MainWindow;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogOnViewModel" /> class.
        /// <see cref="LogOnViewModel"/> class constructor receives the logging state, depending upon the state
        /// <see cref="LogOnViewModel"/> class determines whether to log on to the dashboard server or to the user's server.
        /// </summary>
        /// <param name="logOn">LogOn state.</param>
        /// <param name="publishType">Determines the type of publish.</param>
        public LogOnViewModel(LogOnType logOn, PublishType publishType)
        {
            // LogOnType must be stored before the next statement, because that statement reads it
            // to choose which login handler the command runs.
            LogOnType = logOn;
            // Kept for after a successful general or ADFS login. If LogOnType is Publish, this
            // value decides the publish window's mode and title.
            this.PublishTypeProperty = publishType;
            // Only DashboardServer gets ServerLogOnCommandExecuted, which stores a server-explorer
            // connection. Every other LogOnType uses LogOnCommandExecuted, which adds or edits a
            // user through the main window's UserManager and may then open the publish or import
            // dialog.
            this.LogOnCommand = LogOnType ==LogOnType.DashboardServer
                                         ?new RelayCommand(this.ServerLogOnCommandExecuted)
                                 : new RelayCommand(this.LogOnCommandExecuted);
            // Close and ADFS commands are bound the same way whatever the log-on type.
            this.CloseCommand = new RelayCommand(this.CloseCommandExecuted);
            this.AzureAdfsCommand = new RelayCommand(this.AzureAdfsCommandExecuted);
            // Both user objects exist up front so the login handlers can write their fields in
            // place. In non-edit mode CurrentUser itself is filled and later handed to the main
            // window.
            this.CurrentUser = new UserInformation();
            this.NewUser = new UserInformation();
            this.UserInformationDetails = new ObservableCollection<UserInformation>();
            // Remembering details defaults to on, so RememberUserDetails writes the login file
            // unless the binding turns the flag off first.
            this.isRememberUserDetails = true;
        }

        /// <summary>
        /// handle Azure AD Command 
        /// </summary>
        /// <param name="obj">Material object</param>
        private void AzureAdfsCommandExecuted(object obj)
        {
            // The outer try covers building the UserManager, parsing Server and the external ADFS
            // sign-in. Its catch at the bottom of the method picks the alert for those failures.
            // Failures while updating the main window are handled by the inner try further down.
            try
            {
                // Unlike the other login paths, this UserManager gets a file path made from the
                // ApplicationData folder plus the constant log-on settings name. AdfsFileName and
                // ClearAdfsCacheFile are read from this manager later.
                UserManager userAdfsManager = new UserManager(Server, this.UserName, Password, System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting);
                // UriBuilder throws if Server cannot be parsed. The outer catch has a branch that
                // shows the URI format message as it stands.
                this.Domain = new UriBuilder(Server).Host;
                // isResult stays false unless the edit step succeeds or the add step finds a
                // LogOnMenu. Every main-window update below is gated on it.
                bool isResult = false;

                // Get Token && Authentication result from WCF
                userAdfsManager.ExternalLoginAdfs(_serverAdfsSetttings);

                // If no token comes back without an exception, this block is skipped and isResult
                // stays false. The code below then only sets IsClose, so the dialog closes without
                // anyone being signed in.
                if (userAdfsManager.AdfsToken != null)
                {
                    // Set is Windows AUthentication
                    mainWindow.IsWindowsAuthentication = true;

                    // Mapped Values
                    ApiUserDetail userMappedValues = userAdfsManager.UserManagerDetails;

                    // A null mapping means the server has no user for the identity that just
                    // signed in. The method logs it, shows the not-found alert, tries to clear the
                    // ADFS cache file and returns.
                    if (userMappedValues == null)
                    {
                        ExceptionLog.WriteExceptionLog(new Exception("User is not present in Server. User may not be imported or may be deleted from server"));

                        // Show Description
                        AlertBox.ShowDescription = true;

                        // ShowDescription is set just before this call so that the alert shows the
                        // description text as well as the header.
                        AlertBox.Show(ResourceWrapper.AdfsLogonErrorUserNotFoundHeader, ResourceWrapper.AdfsLogonErrorUserNotFoundDescription, MessageBoxButton.OK, MessageBoxImage.Hand);

                        // Clearing
                        try
                        {
                            // A failure to clear the cache is only logged, so the not-found alert
                            // is still the only message the user sees.
                            userAdfsManager.ClearAdfsCacheFile();
                        }
                        catch (Exception ex)
                        {
                            // The third argument tags the log entry with this method's name.
                            ExceptionLog.WriteExceptionLog(ex, null, "AzureAdfsCommandExecuted");
                        }

                        // Returning here skips the IsClose assignment, so the dialog stays open
                        // for another attempt.
                        return;
                    }

                    // When no edit is in progress, CurrentUser is filled in place from the
                    // server's mapped values and later handed to the main window.
                    if (!mainWindow.UserInfoViewModel.IsInEditUserInfo)
                    {
                        // Server and Password come from the dialog, and Domain from the host
                        // parsed above. The user name, email, picture and names come from the
                        // server mapping, not from what was typed.
                        this.CurrentUser.Server = Server;
                        this.CurrentUser.UserName = userMappedValues.UserName;
                        this.CurrentUser.Password = this.Password;
                        this.CurrentUser.Email = userMappedValues.Email;
                        this.CurrentUser.Domain = this.Domain;

                        this.CurrentUser.ProfilePicture = userMappedValues.Avatar;
                        // FullName prefers DisplayName. Otherwise it joins FirstName and LastName
                        // with a space: DisplayName empty, FirstName "Ann", LastName "Lee" gives
                        // "Ann Lee", and two null names give a single space.
                        this.CurrentUser.FullName = !string.IsNullOrEmpty(userMappedValues.DisplayName) ? userMappedValues.DisplayName : userMappedValues.FirstName + " " + userMappedValues.LastName;
                        // The provider is marked as Ad, and the ADFS file name and SSO settings
                        // from this manager are stored with the user.
                        this.CurrentUser.Provider = LoginProvider.Ad;
                        this.CurrentUser.AdfsFileName = userAdfsManager.AdfsFileName;
                        this.CurrentUser.SsoSettings = userAdfsManager.SsoSettings;
                        // The Azure AD flag is copied from the server mapping rather than worked
                        // out locally.
                        this.CurrentUser.IsAzureAdUser = userMappedValues.IsAzureAdUser;
                    }

                    // created Mapped value
                    if (mainWindow.UserInfoViewModel.IsInEditUserInfo && mainWindow.UserInfoViewModel.PreviousUser != null)
                    {
                        // In edit mode with a previous user present, the same values go into
                        // NewUser instead, so the stored previous entry can be replaced.
                        this.NewUser.Server = Server;
                        this.NewUser.UserName = userMappedValues.UserName;
                        this.NewUser.Password = this.Password;
                        this.NewUser.Email = userMappedValues.Email;
                        this.NewUser.Domain = this.Domain;
                        this.NewUser.ProfilePicture = userMappedValues.Avatar;
                        // Same FullName fallback as for CurrentUser: DisplayName if present,
                        // otherwise first and last name joined by a space.
                        this.NewUser.FullName = !string.IsNullOrEmpty(userMappedValues.DisplayName) ? userMappedValues.DisplayName : userMappedValues.FirstName + " " + userMappedValues.LastName;
                        this.NewUser.Provider = LoginProvider.Ad;
                        this.NewUser.AdfsFileName = userAdfsManager.AdfsFileName;
                        this.NewUser.SsoSettings = userAdfsManager.SsoSettings;

                        // The Azure AD flag is copied onto NewUser just as it is onto CurrentUser.
                        this.NewUser.IsAzureAdUser = userMappedValues.IsAzureAdUser;

                        // isResult becomes true only if EditUser returns without throwing. On
                        // failure the exception message is shown and isResult stays false.
                        try
                        {
                            // Replaces PreviousUser with NewUser in the main window's UserManager.
                            mainWindow.UserManager.EditUser(mainWindow.UserInfoViewModel.PreviousUser, this.NewUser);
                            isResult = true;
                        }
                        catch (Exception ex)
                        {
                            ExceptionLog.WriteExceptionLog(ex, null, "AzureAdfsCommandExecuted");
                            // The raw exception message is shown to the user after it has been
                            // logged.
                            AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                        }

                        // This runs whether or not EditUser succeeded. CurrentUser becomes NewUser
                        // when the edited entry was the current user, and PreviousUser otherwise.
                        this.CurrentUser = (this.mainWindow.UserInfoViewModel.IsCurrentUserEdit
                                            ? this.NewUser
                                            : this.mainWindow.UserInfoViewModel.PreviousUser);
                    }
                    else
                    {
                        // Add path. If AddUser throws, the same-user YesNo question is shown but
                        // its answer is not read. The finally block then sets isResult as long as
                        // LogOnMenu exists, so login continues in that case too.
                        try
                        {
                            try
                            {
                                // CurrentUser is the object filled above. It is added to the main
                                // window's UserManager, not copied.
                                mainWindow.UserManager.AddUser(CurrentUser);
                            }
                            catch (Exception ex)
                            {
                                ExceptionLog.WriteExceptionLog(ex, null, "AzureAdfsCommandExecuted");
                                // The question uses the same-user-information text; the button the
                                // user picks does not change what happens next.
                                AlertBox.Show(ResourceWrapper.LogOnErrorSameUserInformation, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                            }
                        }
                        finally
                        {
                            // Here success depends on the menu existing, not on AddUser. Without a
                            // LogOnMenu, isResult stays false and only IsClose is set below.
                            if (mainWindow.LogOnMenu != null)
                            {
                                // The main menu item switches to its log-off text to show that a
                                // user is signed in.
                                mainWindow.LogOnMenu.Header = ResourceWrapper.DashboardDesignerHeaderMenuItemLogOff;
                                isResult = true;
                            }
                        }
                    }
                }

                // Second stage: push the user into the main window and open any follow-on dialog.
                // Any exception here clears the main window's current user fields and shows a
                // timeout or generic alert.
                try
                {
                    // CurrentUser can be PreviousUser from the edit branch, so it is checked for
                    // null as well as isResult.
                    if (isResult && this.CurrentUser != null)
                    {
                        // binding username for updating logged users
                        this.LogOnName = mainWindow.LoggedUserName = this.CurrentUser.FullName;
                       
                        // Both the log-on and log-off menus are bound to the same UserDetails
                        // collection, so they list the same users.
                        mainWindow.LogOnIcon.LoginMenuitem.ItemsSource = mainWindow.UserManager.UserDetails;
                        mainWindow.LogOff.LogOffMenuitem.ItemsSource = mainWindow.UserManager.UserDetails;
                        // The view model's CurrentUser is now shared by UserInfoViewModel and
                        // UserManager; later changes to it are seen through all three references.
                        mainWindow.UserInfoViewModel.CurrentUser = this.CurrentUser;
                        mainWindow.UserManager.CurrentUser = this.CurrentUser;

                        // The main window refreshes its user display. The flag passed here is
                        // false, while the failure path of the general login passes true.
                        mainWindow.UpdateUserData(false);

                        // Set Adfs Token to login writes the file and Fetch Data
                        mainWindow.UserManager.SetAdfsToken(userAdfsManager.AdfsActionResult);

                        // Fetch User group from Server by passing Role Level User.
                        mainWindow.FetchUserGroupDataFromServer(LogOnType: true);

                        // If publish/import window is already opened it staying top of all other window.
                        if (LogOnType == LogOnType.Publish)
                        {
                            // Reached only when LogOnType is Publish. The window is built with the
                            // stored PublishType.
                            var publishWindow = new PublishWindow(this.PublishTypeProperty);
                            // Picks the model whose DataSourceName equals SelectedDatasource,
                            // which is null if none matches. With no selection it takes the first
                            // list entry; an empty list throws here, and the catch below handles
                            // it.
                            publishWindow.PublishViewModel.PublishModel = publishWindow.PublishViewModel.SelectedDatasource != null ? 
                                publishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == publishWindow.PublishViewModel.SelectedDatasource).FirstOrDefault() 
                                : publishWindow.PublishViewModel.PublishModelList[0];
                            // Title by publish type: Publish uses PublishWindowTitle, Export uses
                            // ExportDataSourceServer, and any other value uses PublishWidgetTitle.
                            publishWindow.Title = this.PublishTypeProperty == PublishType.Publish ? ResourceWrapper.PublishWindowTitle : 
                                                  this.PublishTypeProperty == PublishType.Export ? ResourceWrapper.ExportDataSourceServer : ResourceWrapper.PublishWidgetTitle;
                            // ShowDialog blocks until the publish window closes, so this dialog's
                            // IsClose is set only after that.
                            publishWindow.ShowDialog();
                        }
                        else if (LogOnType == LogOnType.Import)
                        {
                            // Import log-ons open the import dialog modally in the same way.
                            var importDashboard = new ImportDashboard();
                            importDashboard.ShowDialog();
                        }

                        // Edit mode is cleared only after a successful login, so the next login is
                        // treated as an add.
                        mainWindow.UserInfoViewModel.IsInEditUserInfo = false;
                        mainWindow.UserInfoViewModel.PreviousUser = null;
                    }

                    // This also runs when isResult is false (no token, a failed edit, no menu), so
                    // in those cases the dialog closes without a signed-in user.
                    IsClose = true;
                }
                catch (Exception exception)
                {
                    // Clears the main window's current user fields. If the assignment above
                    // already ran, that object is this view model's CurrentUser.
                    this.mainWindow.UserInfoViewModel.CurrentUser.Server = null;
                    this.mainWindow.UserInfoViewModel.CurrentUser.UserName = null;
                    this.mainWindow.UserInfoViewModel.CurrentUser.Password = null;
                   this.mainWindow.UserInfoViewModel.CurrentUser.Email = null;
                    this.mainWindow.UserInfoViewModel.CurrentUser.ProfilePicture = null;
                    this.mainWindow.UserInfoViewModel.CurrentUser.FullName = null;

                    // This particular HResult selects the timeout message; any other value gets
                    // the generic log-on error.
                    if (exception.HResult == -2146233079)
                    {
                        AlertBox.Show(ResourceWrapper.LogOnErrorTimeout, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                    else
                    {
                        AlertBox.Show(ResourceWrapper.LogOnErrorMessage1, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                    // The exception is logged after the alert has been dismissed.
                    ExceptionLog.WriteExceptionLog(exception);
                }
            }
            catch (Exception ex)
            {
                // ADAL failures arrive wrapped as the inner exception of the caught one, so they
                // are unwrapped first.
                var innerException = ex.InnerException as AdalException;
                if (innerException != null)
                {
                    ExceptionLog.WriteExceptionLog(innerException);
                    // A sign-in the user cancelled is logged but shows no alert. Every other ADAL
                    // error code is shown with its message.
                    if (innerException.ErrorCode != "authentication_canceled")
                    {
                        AlertBox.ShowError(innerException, innerException.Message);
                    }
                }
                else
                {
                    ExceptionLog.WriteExceptionLog(ex);
                    // An exact text match on the URI format message shows that message as it
                    // stands.
                    if (ex.Message == "Invalid URI: The format of the URI could not be determined.")
                    {
                        AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                    else if (ex.HResult == -2146233088 || ex.HResult == -2146233033)
                    {
                        // Either of these two HResults gets the DD004 alert with the exception
                        // attached. All other errors show their plain message.
                        AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, ex, MessageBoxImage.Hand);
                    }
                    else
                    {
                        AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogOnViewModel" /> class.
        /// </summary>
        public LogOnViewModel()
        {
            // Unlike the other constructor, this one creates no commands and leaves LogOnType at
            // its default, so the command properties stay null.
            this.CurrentUser = new UserInformation();
            this.NewUser = new UserInformation();
            this.UserInformationDetails = new ObservableCollection<UserInformation>();
            // Same remember-details default as the main constructor.
            this.isRememberUserDetails = true;
        }

        /// <summary>
        /// Gets or sets check Authentication Type.
        /// </summary>
        public int AuthenticationType
        {
            get
            {
                return this._authenticationType;
            }

            set
            {
                this._authenticationType = value;
                // The change notification lets a bound view refresh the value.
                this.OnPropertyChanged("AuthenticationType");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether can login
        /// </summary>
        public bool EnableLogin
        {
            get
            {
                // Set to false while a URL is being checked and true only after the versions
                // match. The completion handler also clears it for an empty server.
                return _enableLogin;
            }
            set
            {
                _enableLogin = value;
                OnPropertyChanged("EnableLogin");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Is Url Present
        /// </summary>
        public bool IsUrlPresent
        {
            get
            {
                return _isUrlPresent;
            }
            set
            {
                // ValidateServerUrl sets this flag twice: once on the worker, and again in the
                // completion handler using an empty-string test.
                _isUrlPresent = value;
                OnPropertyChanged("IsUrlPresent");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ADFS Avaiable
        /// </summary>
        public bool HasAdfsSupport
        {
            get
            {
                return _hasAdfsSupport;
            }
            set
            {
                // True only when the server returned SSO settings with IsEnabled set; any
                // validation failure sets it to false.
                _hasAdfsSupport = value;
                OnPropertyChanged("HasAdfsSupport");
            }
        }

        /// <summary>
        /// Gets or sets CloseCommand of type <see cref="RelayCommand" />.
        /// </summary>
        public RelayCommand CloseCommand { get; set; }

        /// <summary>
        /// Gets or sets Current user of type <see cref="UserInformation" />.
        /// </summary>
        public UserInformation CurrentUser
        {
            // The login handlers replace this object in edit mode, so bindings are notified each
            // time it changes.
            get
            {
                return this._currentUser;
            }
            set
            {
                this._currentUser = value;
                this.OnPropertyChanged("CurrentUser");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is login canceled.
        /// </summary>
        public bool IsCanceled
        {
            get
            {
                return this._isCancelled;
            }

            set
            {
                this._isCancelled = value;
                this.OnPropertyChanged("IsCancelled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is login close.
        /// </summary>
        public bool IsClose
        {
            // Set to true by CloseCommand and by the login completion paths. The login paths set
            // it to false when the attempt did not succeed.
            get
            {
                return this._isClose;
            }

            set
            {
                this._isClose = value;
                this.OnPropertyChanged("IsClose");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether To remember User Details
        /// </summary>
        public bool IsRememberUserDetails
        {
            // The field behind this property starts true in both constructors.
            get { return this.isRememberUserDetails; }
            set { this.isRememberUserDetails = value; this.OnPropertyChanged("IsRememberUserDetails"); }
        }

        /// <summary>
        /// Gets or sets AzureAdCommand
        /// </summary>        
        public RelayCommand AzureAdfsCommand { get; set; }

        /// <summary>
        /// Gets or sets LogOnCommand of type <see cref="RelayCommand" />.
        /// </summary>
        public RelayCommand LogOnCommand { get; set; }

        /// <summary>
        /// Gets or sets Log on name.
        /// </summary>
        public string LogOnName
        {
            get
            {
                // Set to the signed-in user's FullName after a successful general or ADFS login.
                return _logOnName;
            }

            set
            {
                _logOnName = value;
                OnPropertyChanged("LogOnName");
            }
        }

        /// <summary>
        /// Gets or sets the log on type.
        /// </summary>
        public LogOnType LogOnType { get; set; }

        /// <summary>
        /// Gets or sets NewUser of type <see cref="UserInformation" />.
        /// </summary>
        public UserInformation NewUser
        {
            get
            {
                return this._newUser;
            }
            set
            {
                this._newUser = value;
                this.OnPropertyChanged("NewUser");
            }
        }

        /// <summary>
        /// Gets or sets Password of type <see cref="System.String" />.
        /// </summary>
        public string Password
        {
            get
            {
                return this._password;
            }
            set
            {
                this._password = value;
                this.OnPropertyChanged("PassWord");
            }
        }

        /// <summary>
        /// Gets or Sets the value which LogonViewModel belongs to Import or Publish.
        /// </summary>
        public PublishType PublishTypeProperty { get; set; }

        /// <summary>
        /// Gets or sets Server of type <see cref="System.String" />.
        /// </summary>
        public string Server
        {
            get
            {
                return this._server;
            }
            set
            {
                // The change notification for Server is raised before validation starts.
                this._server = value;
                OnPropertyChanged("Server");
                // Every assignment, even of the same value, starts a new background validation
                // with a new busy AlertBox.
                this.ValidateServerUrl();
            }
        }

        /// <summary>
        /// Gets or sets Domain of type <see cref="System.String" />. 
        /// </summary>
        public string Domain
        {
            // Filled by the ADFS command from the host part of Server; the general path writes the
            // host straight into the user objects.
            get
            {
                return this._domain;
            }
            set
            {
                this._domain = value;
                this.OnPropertyChanged("Domain");
            }
        }

        /// <summary>
        /// Gets or sets UserInformationDetails of ObservableCollection <UserInformation>.
        /// </summary>
        public ObservableCollection<UserInformation> UserInformationDetails
        {
            get
            {
                return this._userInformationsDetails;
            }

            // The setter is private, so only this class replaces the collection; callers can still
            // change its contents.
            private set
            {
                this._userInformationsDetails = value;
                this.OnPropertyChanged("UserInformationDetails");
            }
        }

        /// <summary>
        /// Gets or sets UserName of type <see cref="System.String" />.
        /// </summary>
        public string UserName
        {
            get
            {
                return this._userName;
            }
            set
            {
                this._userName = value;
                this.OnPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Domain Name
        /// </summary>
        private string _domain;

        /// <summary>
        /// Validate Server Url
        /// </summary>
        private void ValidateServerUrl()
        {
            // Checks the server on a background thread. It compares the server version string with
            // this designer's version, then reads the SSO settings that decide HasAdfsSupport and
            // the settings the ADFS command uses.
            BackgroundWorker bw = new BackgroundWorker();
            // Each call replaces the shared busy indicator. This also makes alertBox non-null,
            // which both login commands require before they do anything.
            this.alertBox = new DashboardApplication.CustomControls.AlertBox()
            {
                IsBusy = true,
                WaitingText = ResourceWrapper.WaitingIndicatorSubtitleValidateURL,
                WaitingHeaderText = ResourceWrapper.WaitingIndicatorSubtitleValidateUrlHeader
            };

            // The abort button is hidden, so a running validation cannot be cancelled from the
            // indicator.
            alertBox.AbortButton.Visibility = Visibility.Hidden;
            bw.DoWork += (obj, args) =>
            {
                // Settings are cleared first, so a mismatched or failed check leaves the ADFS
                // command with null settings.
                _serverAdfsSetttings = null;
                // Whitespace counts as empty here, but the completion handler uses an empty-only
                // test. For Server "   " this sets IsUrlPresent false on the worker, and the
                // completion handler then sets it true.
                if (!string.IsNullOrWhiteSpace(this.Server))
                {
                    this.IsUrlPresent = true;
                    try
                    {
                        // Login stays disabled until the versions are found to match.
                        EnableLogin = false;
                        // UserName and Password may still be unset at this point; the constructor
                        // receives whatever the properties hold.
                        UserManager user = new UserManager(Server, UserName, Password);

                        // This network call can throw; the catch below turns the failure into an
                        // alert.
                        var version = user.GetServerVersion();
                        // The client version is whatever ValidateServerUrl passed to
                        // RunWorkerAsync.
                        var clientVersion = (string)args.Argument;

                        // The comparison is an exact string match, so any difference in format or
                        // segments counts as a mismatch.
                        if (version != clientVersion)
                        {
                            // The detail text lists the server version and the designer version on
                            // separate lines.
                            AlertBox.Show("DD002",
                                    ResourceWrapper.LogOnErrorVersionError,
                                    ResourceWrapper.LogOnErrorVersionDetail + "\n" + ResourceWrapper.LogOnMessageServerVersion + " : " + version + "\n" + ResourceWrapper.LogOnMessageDesignerVersion + " : " + clientVersion,
                                    null,
                                    MessageBoxImage.Hand);
                            // Returning leaves EnableLogin false and HasAdfsSupport at whatever
                            // value it had before.
                            return;
                        }
                        else
                        {
                            EnableLogin = true;
                            // SSO settings are fetched only after the versions match.
                            var serverSettings = user.GetSsoSettings();
                            // Support needs both a non-null settings object and its IsEnabled
                            // flag.
                            this.HasAdfsSupport = (serverSettings != null) && serverSettings.IsEnabled;
                            
                            if (this.HasAdfsSupport)
                            {
                                // Settings are stored only when support is on, so the ADFS command
                                // sees null otherwise.
                                _serverAdfsSetttings = serverSettings;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // On any failure ADFS is turned off. EnableLogin stays false if the
                        // failure happened after it was cleared above.
                        HasAdfsSupport = false;
                        ExceptionLog.WriteExceptionLog(ex, null, "ValidateServerUrl");
                        // This HResult gets the DD004 detailed alert; others show the exception
                        // message.
                        if (ex.HResult == -2146233088)
                        {
                            AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, ex, MessageBoxImage.Hand);
                        }
                        else
                        {
                            AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                        }
                    }
                }
                else
                {
                    // With no usable server text nothing is contacted and the flag is cleared.
                    this.IsUrlPresent = false;
                }
            };
            // BackgroundWorker raises completion on the context that started it. Here it
            // recomputes the URL flag with an empty-only test and also disables login when Server
            // is empty.
            bw.RunWorkerCompleted += (obj, args) =>
            {
                if (!string.IsNullOrEmpty(Server))
                {
                    IsUrlPresent = true;
                }
                else
                {
                    IsUrlPresent = false;
                    EnableLogin = false;
                }
                // Only the busy state is cleared; the indicator object stays referenced in
                // alertBox for the login commands.
                alertBox.IsBusy = false;
            };
            var controlversion = Application.Current.MainWindow as MainWindow;
            ResourceHandler resourceHandler = controlversion.ResourceHandler;
            // If the resource handler's organization name equals the literal here, the executing
            // assembly's version string is used; otherwise the handler's own Version is used.
            string result = resourceHandler.OrganizationName == "Syncfusion" ? Assembly.GetExecutingAssembly().GetName().Version.ToString() : resourceHandler.Version;
            // The chosen version is passed as the worker argument and read back as args.Argument.
            bw.RunWorkerAsync(result);
        }

        /// <summary>
        /// if user check remember user details then only we store the password and username
        /// </summary>
        public void RememberUserDetails()
        {
            // Nothing is written when the flag is off; an existing file is left as it is.
            if (this.IsRememberUserDetails)
            {
                // The path joins ApplicationData, a constant folder part, "App_" plus the main
                // window's InstanceGuid, and loginusers.dat. Each instance GUID therefore gets its
                // own file.
                string filename = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + mainWindow.InstanceGuid + "\\loginusers.dat";
                LogOnSerializer loginSerializer = new LogOnSerializer();
                // The serializer takes its data from this view model before writing it to the
                // file.
                loginSerializer.WrapLoginData(this);
                LogOnSerializer.Serialize(loginSerializer.loginSettings, filename);
            }
        }

        /// <summary>
        /// Defines the action performed on CloseCommand.
        /// </summary>
        /// <param name="obj">Login object.</param>
        private void CloseCommandExecuted(object obj)
        {
            // Stops the busy indicator if a validation or login is still showing. The background
            // worker itself is not stopped.
            if (this.alertBox != null)
            {
                this.alertBox.IsBusy = false;
            }

            // IsCanceled is set before IsClose, so anything reacting to the close can already see
            // that the user cancelled.
            this.IsCanceled = true;
            this.IsClose = true;
        }

        /// <summary>
        /// Defines the action performed on server logging in.
        /// </summary>
        /// <param name="obj">Login object.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "result")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ServerLogOnCommandExecuted(object obj)
        {
            // This local is captured by the worker lambdas. It becomes false if filling the main
            // window's details throws.
            bool isLoginResult = true;
            // Nothing happens while alertBox is null. It is null until Server has been set once,
            // and again after each finished attempt until Server is set again.
            if (this.alertBox != null)
            {
                // All three fields must be non-empty; otherwise an information alert is shown and
                // no request is made.
                if (!string.IsNullOrEmpty(this.Server) &&
                    !string.IsNullOrEmpty(this.UserName) &&
                    !string.IsNullOrEmpty(this.Password))
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    // A fresh busy indicator replaces the one from validation, and the completion
                    // handler releases it.
                    this.alertBox = new AlertBox
                    {
                        IsBusy = true,
                        WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLogOn,
                        WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleLogOn
                    };
                    // The abort button is hidden, so the login attempt cannot be cancelled from
                    // the indicator.
                    alertBox.AbortButton.Visibility = Visibility.Hidden;
                    worker.DoWork += (obje, args) =>
                    {
                        try
                        {
                            // The token request comes before the version check, so bad credentials
                            // and a version mismatch are both found on the worker thread.
                            UserManager user = new UserManager(this.Server, this.UserName, this.Password);
                            var accessToken = user.GenerateToken();
                            var serverVersion = user.GetServerVersion();
                            // The client version is whatever this method passed to RunWorkerAsync.
                            var clientVersion = (string)args.Argument;

                            // On a mismatch the handler returns without setting Result. Completion
                            // then sees null and sets IsClose to false.
                            if (serverVersion != clientVersion)
                            {
                                AlertBox.Show("DD002",
                                    ResourceWrapper.LogOnErrorVersionError,
                                    ResourceWrapper.LogOnErrorVersionDetail + "\n" + ResourceWrapper.LogOnMessageServerVersion + " : " + serverVersion + "\n" + ResourceWrapper.LogOnMessageDesignerVersion + " : " + clientVersion,
                                    null,
                                    MessageBoxImage.Hand);
                                // The version alert has already been shown, so nothing else is
                                // reported for this attempt.
                                return;
                            }
                            else if (accessToken != null && accessToken.LoginResult == "True")
                            {
                                // The server reports success as the string "True"; any other value
                                // or a null token counts as failure.
                                isLoginResult = true;

                                // Dispatcher.Invoke runs synchronously, so any change to
                                // isLoginResult made inside it is in place before Result is set
                                // below.
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    try
                                    {
                                        // These main-window fields are what completion later
                                        // clones into DashboardServerInformation.
                                        this.mainWindow.IsWindowsAuthentication = user.GetUserDetail().IsActiveDirectoryUser;
                                        this.mainWindow.UserInformation.ServerName = this.Server;
                                        this.mainWindow.UserInformation.UserName = this.UserName;
                                        this.mainWindow.UserInformation.Password = this.Password;
                                        // This connection is recorded as a dashboard-server entry.
                                        this.mainWindow.UserInformation.Type = ServerExplorerType.DashboardServer;
                                        this.mainWindow.UserInformation.IsWindowsAuthentication = user.GetUserDetail().IsActiveDirectoryUser;
                                    }
                                    catch (Exception ex)
                                    {
                                        ExceptionLog.WriteExceptionLog(ex);
                                        AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                                        // A failure while reading user details turns the attempt
                                        // into a failed login without stopping the worker.
                                        isLoginResult = false;
                                    }
                                }), DispatcherPriority.Background);

                                // Result carries the final login outcome to the completion
                                // handler.
                                args.Result = isLoginResult;
                            }
                            else
                            {
                                // On a failed login the busy indicator is cleared and focus goes
                                // to the command parameter, if it is a LogOn window.
                                this.Dispatcher.Invoke(() =>
                                {
                                    this.alertBox.IsBusy = false;
                                    Keyboard.Focus(obj as LogOn);
                                }, DispatcherPriority.Background);
                                if (accessToken != null)
                                {
                                    // The server's status text is mapped to a localized message:
                                    // "User not found", "Invalid password", the two
                                    // invalid-credential texts, "Deleted user" and "Deactivated
                                    // user" each get their own message, and any other text gets
                                    // LogOnErrorMessage1.
                                    string result = accessToken.LoginStatusInfo == "User not found"
                                                        ? ResourceWrapper.LogOnErrorUserNotFound
                                                        : accessToken.LoginStatusInfo == "Invalid password"
                                                              ? ResourceWrapper.LogOnErrorInvalidPassword
                                                              : accessToken.LoginStatusInfo == "Invalid email address or password" || accessToken.LoginStatusInfo == "Invalid username or password"
                                                                    ? ResourceWrapper.LogOnErrorInvalidUserNamePassword
                                                                    : accessToken.LoginStatusInfo == "Deleted user"
                                                                          ? ResourceWrapper.LogOnErrorDeletedUser
                                                                          : accessToken.LoginStatusInfo == "Deactivated user"
                                                                                ? ResourceWrapper.LogOnErrorDeactivated
                                                                                : ResourceWrapper.LogOnErrorMessage1;

                                    // With a null token no alert is shown and the attempt simply
                                    // fails.
                                    AlertBox.Show(result, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                                }

                                // A failed attempt is reported to completion as false.
                                args.Result = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLog.WriteExceptionLog(ex);
                            // On any exception the indicator is cleared and focus returns to the
                            // window before the error is classified.
                            this.Dispatcher.Invoke(() =>
                                {
                                    this.alertBox.IsBusy = false;
                                    Keyboard.Focus(obj as LogOn);
                                }, DispatcherPriority.Background);
                            // A WebException is reported only when its stack trace mentions
                            // GetServerVersion and the response is 404; then the version error is
                            // shown. Any other WebException is logged without an alert.
                            var webEx = ex as WebException;

                            // Server Version Check Failed. Could be server that doesnt supports versioning.
                            if (webEx != null)
                            {
                                if (webEx.StackTrace.Contains("GetServerVersion"))
                                {
                                    if (webEx.Response != null && (((HttpWebResponse)webEx.Response).StatusCode == HttpStatusCode.NotFound))
                                    {
                                        AlertBox.ShowError(ResourceWrapper.LogOnErrorVersionError, string.Empty, false, MessageBoxOptions.None);

                                        // Returning leaves Result unset, so completion treats the
                                        // attempt as not closed.
                                        return;
                                    }
                                }
                            }
                            else if (ex.HResult == -2146233088)
                            {
                                // Under this HResult, messages naming an invalid password or
                                // missing user details get the credentials message; all others get
                                // DD004.
                                if (ex.Message.Contains("Invalid Password") || ex.Message.Contains("User detail not found"))
                                {
                                    AlertBox.Show(ResourceWrapper.LogOnErrorInvalidUserNamePassword, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                                }
                                else
                                {
                                    AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, ex, MessageBoxImage.Hand);
                                }
                            }
                            else if (ex.HResult == -2146233079)
                            {
                                // This HResult selects the timeout message.
                                AlertBox.Show(ResourceWrapper.LogOnErrorTimeout, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                            }
                            else
                            {
                                // Any other exception is shown through the exception overload of
                                // AlertBox.
                                AlertBox.Show(ex, MessageBoxImage.Hand);
                            }
                        }
                    };
                    // Runs after DoWork and decides whether the connection is added, replaced or
                    // dropped, and whether the dialog closes.
                    worker.RunWorkerCompleted += (obje, args) =>
                    {
                        try
                        {
                            // Result is null after an early return, and the null check keeps the
                            // cast from failing.
                            if (args.Result != null && (bool)args.Result && this.CurrentUser != null)
                            {
                                // All is true when no stored entry matches on server name, user
                                // name and password, compared case-insensitively; an entry with a
                                // null user name or password counts as no match, and an empty list
                                // also passes. Example: a stored "Srv"/"Bob"/"pw" against new
                                // "srv"/"bob"/"PW" matches, so the duplicate prompt is shown
                                // instead.
                                if (this.mainWindow.DashboardServerInformation.All(i => i.ServerName.ToLower(CultureInfo.InvariantCulture)
                                != this.mainWindow.UserInformation.ServerName.ToLower(CultureInfo.InvariantCulture)
                                || i.UserName == null
                                || i.UserName.ToLower(CultureInfo.InvariantCulture)
                                != this.mainWindow.UserInformation.UserName.ToLower(CultureInfo.InvariantCulture)
                                || i.Password == null
                                || i.Password.ToLower(CultureInfo.InvariantCulture)
                                != this.mainWindow.UserInformation.Password.ToLower(CultureInfo.InvariantCulture)))
                                {
                                    // A clone of the main window's UserInformation is added, then
                                    // the explorer gets a new user and its list is rebuilt from
                                    // the updated collection.
                                    this.mainWindow.DashboardServerInformation.Add(this.mainWindow.UserInformation.Clone());
                                    mainWindow.ServerExplorerViewModel.AddNewUserInexplorer();
                                    alertBox.IsBusy = false;
                                    this.mainWindow.ServerExplorerViewModel.UpdateServerExplorerList(this.mainWindow.DashboardServerInformation);
                                    // Closing is confirmed again by the assignment after this
                                    // block.
                                    this.IsClose = true;
                                }
                                else
                                {
                                    // When an entry matches, an empty list leads to an add just
                                    // like the new-connection branch above.
                                    if (this.mainWindow.DashboardServerInformation.Count <= 0)
                                    {
                                        this.mainWindow.DashboardServerInformation.Add(this.mainWindow.UserInformation.Clone());
                                        mainWindow.ServerExplorerViewModel.AddNewUserInexplorer();
                                        alertBox.IsBusy = false;
                                        this.mainWindow.ServerExplorerViewModel.UpdateServerExplorerList(this.mainWindow.DashboardServerInformation);
                                        this.IsClose = true;
                                    }
                                    else
                                    {
                                        // For a duplicate the user chooses Yes to replace the
                                        // existing entry; No just clears the busy indicator.
                                        if (AlertBox.Show(DashboardApplication.Localization.ResourceWrapper.LogOnErrorSameUserInformation, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Yes)
                                        {
                                            // This lookup compares server name and Type exactly,
                                            // while user name and password are compared in lower
                                            // case. It can miss an entry that the case-insensitive
                                            // check above matched.
                                            var info = this.mainWindow.DashboardServerInformation.FirstOrDefault
                                                (i => i.ServerName == this.mainWindow.UserInformation.ServerName && i.UserName.ToLower() == this.mainWindow.UserInformation.UserName.ToLower() && i.Password.ToLower() == this.mainWindow.UserInformation.Password.ToLower() && i.Type == this.mainWindow.UserInformation.Type);
                                            // Replacing means removing the found entry and adding
                                            // a fresh clone, followed by the same explorer refresh
                                            // as an add.
                                            if (info != null)
                                            {
                                                this.mainWindow.DashboardServerInformation.Remove(info);
                                                this.mainWindow.DashboardServerInformation.Add(this.mainWindow.UserInformation.Clone());
                                                mainWindow.ServerExplorerViewModel.AddNewUserInexplorer();
                                                alertBox.IsBusy = false;
                                                this.mainWindow.ServerExplorerViewModel.UpdateServerExplorerList(this.mainWindow.DashboardServerInformation);
                                                this.IsClose = true;
                                            }
                                            else
                                            {
                                                // If the exact lookup finds nothing, no list change
                                                // is made.
                                                alertBox.IsBusy = false;
                                            }
                                        }
                                        else
                                        {
                                            alertBox.IsBusy = false;
                                        }
                                    }
                                }
                            }

                            // This runs after every branch above, so a successful login closes the
                            // dialog even when the user answered No to the duplicate prompt.
                            this.IsClose = (args.Result != null && (bool)args.Result);
                        }
                        catch (Exception ex)
                        {
                            // On a completion failure, entries for the current server and user are
                            // removed. ToList takes a snapshot first, so the collection is not
                            // changed while the query is being enumerated.
                            foreach (ServerExplorerCollection info in this.mainWindow.DashboardServerInformation.Where(i => i.ServerName == this.mainWindow.UserInformation.Clone().ServerName
                && ((i.AuthenticationType == DIPAuthenticationType.NoAuthentication && i.UserName == null)
                    || (i.UserName == this.mainWindow.UserInformation.Clone().UserName)) && ((i.AuthenticationType == DIPAuthenticationType.NoAuthentication && i.ServerName == null)
                    || (i.ServerName == this.mainWindow.UserInformation.Clone().ServerName))).ToList())
                            {
                                this.mainWindow.DashboardServerInformation.Remove(info);
                            }

                            // This HResult selects the timeout message; others get the generic
                            // log-on error.
                            if (ex.HResult == -2146233079)
                            {
                                AlertBox.Show(ResourceWrapper.LogOnErrorTimeout, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                            }
                            else
                            {
                                AlertBox.Show(ResourceWrapper.LogOnErrorMessage1, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                            }

                            // The exception is logged after the alert has been dismissed.
                            ExceptionLog.WriteExceptionLog(ex);
                        }
                        finally
                        {
                            // Setting alertBox to null means the next click of this command does
                            // nothing until Server is assigned again and validation creates a new
                            // indicator.
                            alertBox.IsBusy = false;
                            alertBox = null;
                        }
                    };
                    var currentWindow = Application.Current.MainWindow as MainWindow;
                    ResourceHandler resourceHandler = currentWindow.ResourceHandler;
                    // Same version choice as in ValidateServerUrl: the assembly version when the
                    // organization name equals the literal, otherwise the handler's Version.
                    string designerVersion = resourceHandler.OrganizationName == "Syncfusion" ? Assembly.GetExecutingAssembly().GetName().Version.ToString() : resourceHandler.Version;
                    // The worker starts here; everything from the token request onward happens in
                    // the handlers above.
                    worker.RunWorkerAsync(designerVersion);
                }
                else
                {

                    // Shown when server, user name or password is empty; no request is made.
                    AlertBox.Show(ResourceWrapper.LogOnErrorMessage2, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                }
            }
        }

        /// <summary>
        /// Defines the action performed on logging in.
        /// </summary>
        /// <param name="obj">Login object.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void LogOnCommandExecuted(object obj)
        {
            // The command parameter must be the LogOn window. Its hit testing is switched off
            // during the attempt and its focus is restored on failure.
            var login = obj as LogOn;
            // Starts as whether someone is already logged in, judged by the menu showing the
            // log-off text. If DoWork returns early, this initial value is what the finally block
            // uses to set the menu header.
            bool isLoginResult = this.mainWindow.LogOnMenu != null && object.Equals(this.mainWindow.LogOnMenu.Header, ResourceWrapper.DashboardDesignerHeaderMenuItemLogOff);
            // Like the server path, this needs a non-null alertBox; it also needs a LogOn window
            // as the parameter.
            if (this.alertBox != null && login != null)
            {
                // All three fields must be non-empty; otherwise an information alert is shown and
                // no request is made.
                if (!string.IsNullOrEmpty(this.Server) &&
                    !string.IsNullOrEmpty(this.UserName) &&
                    !string.IsNullOrEmpty(this.Password))
                {
                    // The window ignores input until the attempt ends; the completion handler's
                    // finally block turns it back on.
                    login.IsHitTestVisible = false;
                    BackgroundWorker worker = new BackgroundWorker();
                    // A fresh busy indicator replaces the one from validation, and the completion
                    // handler releases it.
                    this.alertBox = new AlertBox
                    {
                        IsBusy = true,
                        WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLogOn,
                        WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleLogOn
                    };

                    // The abort button is hidden, so the login attempt cannot be cancelled from
                    // the indicator.
                    alertBox.AbortButton.Visibility = Visibility.Hidden;
                    worker.DoWork += (obje, args) =>
                    {
                        try
                        {
                           // Before the token request, the static UserManager._token is saved in a
                           // local. A failed login puts it back, so the session that was already
                           // active is kept.
                           UserManager user = new UserManager(this.Server, this.UserName, this.Password);

                            // Set the token details before login to SSO Server.
                            var ssoAuthenticatedToken = UserManager._token;

                            // (Server side) login to SSO Server.
                            var accessToken = user.GenerateToken();

                            // Version Checking
                            var serverVersion = user.GetServerVersion();
                            // The client version is whatever this method passed to RunWorkerAsync.
                            var clientVersion = (string)args.Argument;

                            // On a version mismatch the handler returns with Result unset. The
                            // dialog stays open and the menu header follows the initial login
                            // state.
                            if (serverVersion != clientVersion)
                            {
                                AlertBox.Show("DD002",
                                     ResourceWrapper.LogOnErrorVersionError,
                                     ResourceWrapper.LogOnErrorVersionDetail + "\n" + ResourceWrapper.LogOnMessageServerVersion + " : " + serverVersion + "\n" + ResourceWrapper.LogOnMessageDesignerVersion + " : " + clientVersion,
                                     null,
                                     MessageBoxImage.Hand);
                                // The version alert has already been shown, so nothing else is
                                // reported for this attempt.
                                return;
                            }
                            else if (accessToken != null && accessToken.LoginResult == "True")
                            {
                                // The server reports success as the string "True"; any other value
                                // or a null token counts as failure.
                                isLoginResult = true;

                                // The user details are fetched once on the worker thread and used
                                // for both the CurrentUser and NewUser fields.
                                var currseUserAPIDetails = user.GetUserDetail();

                                // Set If Window Authentication
                                this.mainWindow.IsWindowsAuthentication = currseUserAPIDetails.IsActiveDirectoryUser;

                                // Outside edit mode CurrentUser is filled here on the worker
                                // thread. The edit branch fills NewUser on the UI thread inside
                                // the Invoke below.
                                if (!this.mainWindow.UserInfoViewModel.IsInEditUserInfo)
                                {
                                    this.CurrentUser.Server = this.Server;
                                    // The user name comes from the server's details, not from what
                                    // was typed.
                                    this.CurrentUser.UserName = currseUserAPIDetails.UserName;
                                    // Domain is the host part of Server, with any scheme, port and
                                    // path dropped.
                                    this.CurrentUser.Domain = new UriBuilder(this.Server).Host;
                                    this.CurrentUser.Password = this.Password;
                                    this.CurrentUser.IsWindowsAuthentication = currseUserAPIDetails.IsActiveDirectoryUser;
                                    this.CurrentUser.Email = currseUserAPIDetails.Email;
                                    // FullName prefers DisplayName; otherwise it joins FirstName
                                    // and LastName with a space, so empty names give a single
                                    // space.
                                    this.CurrentUser.FullName = !string.IsNullOrEmpty(currseUserAPIDetails.DisplayName) ?
                                        currseUserAPIDetails.DisplayName : currseUserAPIDetails.FirstName + " " + currseUserAPIDetails.LastName;

                                    this.CurrentUser.ProfilePicture = currseUserAPIDetails.Avatar;
                                }

                                // Dispatcher.Invoke runs synchronously, so changes to
                                // isLoginResult and accessToken made inside it are in place before
                                // Result is set below.
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    // In edit mode with a previous user present, the stored
                                    // previous entry is replaced by NewUser.
                                    if (this.mainWindow.UserInfoViewModel.IsInEditUserInfo && this.mainWindow.UserInfoViewModel.PreviousUser != null)
                                    {
                                        this.NewUser.Server = this.Server;
                                        // Unlike CurrentUser, NewUser keeps the user name as typed
                                        // rather than the server's value.
                                        this.NewUser.UserName = this.UserName;
                                        this.NewUser.Domain = new UriBuilder(this.Server).Host;
                                        this.NewUser.Password = this.Password;
                                        this.NewUser.Email = currseUserAPIDetails.Email;
                                        // Same FullName fallback as for CurrentUser: DisplayName
                                        // if present, otherwise first and last name joined by a
                                        // space.
                                        this.NewUser.FullName = !string.IsNullOrEmpty(currseUserAPIDetails.DisplayName) ?
                                            currseUserAPIDetails.DisplayName : currseUserAPIDetails.FirstName + " " + currseUserAPIDetails.LastName;

                                        this.NewUser.ProfilePicture = currseUserAPIDetails.Avatar;
                                        try
                                        {
                                           // After a successful edit, PreviousUser points at
                                           // NewUser, so the next lookup sees the edited entry.
                                           this.mainWindow.UserManager.EditUser(this.mainWindow.UserInfoViewModel.PreviousUser, this.NewUser);
                                            this.mainWindow.UserInfoViewModel.PreviousUser = this.NewUser;
                                        }
                                        catch (Exception ex)
                                        {
                                            ExceptionLog.WriteExceptionLog(ex);
                                            // A duplicate is recognised by this exact message
                                            // text. Yes keeps the login going; No fails it and
                                            // marks the token's LoginResult as "False".
                                            if (ex.Message == "An entry with the same user details already present.")
                                            {
                                                var messageResult = AlertBox.Show(ResourceWrapper.LogOnErrorSameUserInformation, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                                               // Result later follows this value, not the token's
                                               // LoginResult.
                                               isLoginResult = messageResult == MessageBoxResult.Yes;
        
                                                // if user dont want to edit the already existed same user details, then discard login process.
                                                if (messageResult == MessageBoxResult.No)
                                                {
                                                    accessToken.LoginResult = "False";
                                                }
                                            }
                                            else
                                            {
                                                // Any other edit failure shows its message and fails
                                                // the login.
                                                AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                                                isLoginResult = false;
                                            }
                                        }
                                       // This runs after success or failure. CurrentUser becomes
                                       // NewUser when the edited entry was the current user, and
                                       // PreviousUser otherwise.
                                       this.CurrentUser = (this.mainWindow.UserInfoViewModel.IsCurrentUserEdit
                                                           ? this.NewUser
                                                           : this.mainWindow.UserInfoViewModel.PreviousUser);
                                    }
                                    else
                                    {
                                        // Add path: a DesignerSecurityException is treated as a
                                        // duplicate and gets the YesNo prompt. Any other exception
                                        // fails the login.
                                        try
                                        {
                                           // CurrentUser is the object filled on the worker thread
                                           // above.
                                           this.mainWindow.UserManager.AddUser(this.CurrentUser);
                                        }
                                        catch (DesignerSecurityException ex)
                                        {
                                            ExceptionLog.WriteExceptionLog(ex);
                                            var messageResult = AlertBox.Show(ResourceWrapper.LogOnErrorSameUserInformation, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                                           // Answering Yes keeps the login going even though the
                                           // add did not succeed.
                                           isLoginResult = messageResult == MessageBoxResult.Yes;

                                            // if user dont want to edit the already existed same user details, then discard login process.
                                            if (messageResult == MessageBoxResult.No)
                                            {
                                                accessToken.LoginResult = "False";
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            ExceptionLog.WriteExceptionLog(ex);
                                            // The exception overload of AlertBox shows the error,
                                            // and the login is then marked as failed.
                                            AlertBox.Show(ex, MessageBoxImage.Hand);
                                            isLoginResult = false;
                                            accessToken.LoginResult = "False";
                                        }
                                        finally
                                        {
                                            // The menu header follows the outcome right away:
                                            // log-off text on success, log-on text on failure.
                                            if (this.mainWindow.LogOnMenu != null)
                                            {
                                                this.mainWindow.LogOnMenu.Header = isLoginResult ? ResourceWrapper.DashboardDesignerHeaderMenuItemLogOff : ResourceWrapper.DashboardDesignerHeaderMenuItemLogOn;
                                            }
                                        }
                                    }
                                }), DispatcherPriority.Background);
                                // Result carries the final login outcome to the completion
                                // handler.
                                args.Result = isLoginResult;
                            }
                            else
                            {
                                // On a failed login the indicator is cleared, the window takes
                                // input again and gets focus back.
                                this.Dispatcher.Invoke(() =>
                                {
                                    this.alertBox.IsBusy = false;
                                    login.IsHitTestVisible = true;
                                    Keyboard.Focus(obj as LogOn);
                                }, DispatcherPriority.Background);
                                if (accessToken != null)
                                {
                                    // Same mapping of server status text to localized messages as
                                    // in the server path; any other text gets LogOnErrorMessage1.
                                    string result = accessToken.LoginStatusInfo == "User not found"
                                                        ? ResourceWrapper.LogOnErrorUserNotFound
                                                        : accessToken.LoginStatusInfo == "Invalid password"
                                                              ? ResourceWrapper.LogOnErrorInvalidPassword
                                                              : accessToken.LoginStatusInfo == "Invalid email address or password" || accessToken.LoginStatusInfo == "Invalid username or password"
                                                                    ? ResourceWrapper.LogOnErrorInvalidUserNamePassword
                                                                    : accessToken.LoginStatusInfo == "Deleted user"
                                                                          ? ResourceWrapper.LogOnErrorDeletedUser
                                                                          : accessToken.LoginStatusInfo == "Deactivated user"
                                                                                ? ResourceWrapper.LogOnErrorDeactivated
                                                                                : ResourceWrapper.LogOnErrorMessage1;

                                    // With a null token no alert is shown and the attempt simply
                                    // fails.
                                    AlertBox.Show(result, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                                }

                                // The static token saved before GenerateToken is put back, so a
                                // failed attempt does not replace the token of the session already
                                // in use.
                                UserManager._token = ssoAuthenticatedToken;
                                // A failed attempt is reported to completion as false.
                                args.Result = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLog.WriteExceptionLog(ex);
                            // On any exception the indicator is cleared and the window re-enabled
                            // before the error is classified.
                            this.Dispatcher.Invoke(() =>
                                {
                                    this.alertBox.IsBusy = false;
                                    login.IsHitTestVisible = true;
                                    Keyboard.Focus(obj as LogOn);
                                }, DispatcherPriority.Background);
                            // A WebException is reported only when its stack trace mentions
                            // GetServerVersion and the response is 404; then the version error is
                            // shown. Any other WebException is logged without an alert.
                            var webEx = ex as WebException;

                            // Server Version Check Failed. Could be server that doesnt supports versioning.
                            if (webEx != null)
                            {
                                if (webEx.StackTrace.Contains("GetServerVersion"))
                                {
                                    if (webEx.Response != null && (((HttpWebResponse)webEx.Response).StatusCode == HttpStatusCode.NotFound))
                                    {
                                        AlertBox.ShowError(ResourceWrapper.LogOnErrorVersionError, string.Empty, false, MessageBoxOptions.None);

                                        // Returning leaves Result unset, so completion treats the
                                        // attempt as not closed.
                                        return;
                                    }
                                }
                            }
                            else if (ex.HResult == -2146233088)
                            {
                                // Under this HResult, invalid-password or missing-detail texts get
                                // the credentials message, and a message equal to
                                // LogOnErrorMessage1 is shown as it is.
                                if (ex.Message.Contains("Invalid Password") || ex.Message.Contains("User detail not found"))
                                {
                                    AlertBox.Show(ResourceWrapper.LogOnErrorInvalidUserNamePassword, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                                }
                                else if (ex.Message == ResourceWrapper.LogOnErrorMessage1)
                                {
                                    AlertBox.Show(ResourceWrapper.LogOnErrorMessage1, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                                }
                                else
                                {
                                    // Any other message under this HResult gets the DD004 detailed
                                    // alert with the exception attached.
                                    AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, ex, MessageBoxImage.Hand);
                                }
                            }
                            else if (ex.HResult == -2146233079)
                            {
                                // This HResult selects the timeout message.
                                AlertBox.Show(ResourceWrapper.LogOnErrorTimeout, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                            }
                            else
                            {
                                // Any other exception is shown through the exception overload of
                                // AlertBox.
                                AlertBox.Show(ex, MessageBoxImage.Hand);
                            }
                        }
                    };
                    // Runs after DoWork. On success it pushes the user into the main window and
                    // may open the publish or import dialog.
                    worker.RunWorkerCompleted += (obje, args) =>
                    {
                        try
                        {
                            // Result is null after an early return, and the null check keeps the
                            // cast from failing.
                            if (args.Result != null && (bool)args.Result && this.CurrentUser != null)
                            {
                                // The same FullName becomes both this view model's LogOnName and
                                // the main window's logged-in name.
                                this.LogOnName = this.mainWindow.LoggedUserName = this.CurrentUser.FullName;
                                // Both menus are bound to the same UserDetails collection, so they
                                // list the same users.
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    this.mainWindow.LogOnIcon.LoginMenuitem.ItemsSource = this.mainWindow.UserManager.UserDetails;
                                    this.mainWindow.LogOff.LogOffMenuitem.ItemsSource = this.mainWindow.UserManager.UserDetails;
                                }), DispatcherPriority.Background);
                                
                                // The main window's previous current user is saved into
                                // CurrentUserDetails before the next line replaces it, so this
                                // order must be kept.
                                this.mainWindow.CurrentUserDetails = this.mainWindow.UserInfoViewModel.CurrentUser;
                                // The view model's CurrentUser is now shared by UserInfoViewModel
                                // and UserManager; later changes to it are seen through all three
                                // references.
                                this.mainWindow.UserInfoViewModel.CurrentUser = this.CurrentUser;
                                this.mainWindow.UserManager.CurrentUser = this.CurrentUser;
                                // Here the main window refreshes with the no-argument overload,
                                // while the failure path below passes true.
                                this.mainWindow.UpdateUserData();
                                
                                // In user info , logout menu is availble only for server explorer and other controls.
                                this.mainWindow.ServerExplorerViewModel.IsCurrentUserChanged = true;

                                // Fetch User group from Server by passing Role Level User.
                                this.mainWindow.FetchUserGroupDataFromServer(LogOnType: true);

                                // The indicator and window are restored here as well as in
                                // finally, so the window takes input again before any follow-on
                                // dialog opens.
                                this.alertBox.IsBusy = false;
                                login.IsHitTestVisible = true;
                                IsClose = (args.Result != null && (bool)args.Result);
                                // Edit mode is cleared only after a successful login, so the next
                                // login is treated as an add.
                                this.mainWindow.UserInfoViewModel.IsInEditUserInfo = false;
                                this.mainWindow.UserInfoViewModel.PreviousUser = null;
                                if (LogOnType == DashboardApplication.ChildWindows.ViewModel.LogOnType.Publish)
                                {
                                    // Reached only when LogOnType is Publish. The window is built
                                    // with the stored PublishType.
                                    var publishWindow = new PublishWindow(this.PublishTypeProperty);
                                    // Picks the model whose DataSourceName equals
                                    // SelectedDatasource, which is null if none matches. With no
                                    // selection it takes the first list entry; an empty list
                                    // throws here, and the catch below handles it.
                                    publishWindow.PublishViewModel.PublishModel = publishWindow.PublishViewModel.SelectedDatasource != null ?
                                        publishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == publishWindow.PublishViewModel.SelectedDatasource).FirstOrDefault()
                                        : publishWindow.PublishViewModel.PublishModelList[0];
                                    // Title by publish type: Publish uses PublishWindowTitle,
                                    // Export uses ExportDataSourceServer, and any other value uses
                                    // PublishWidgetTitle.
                                    publishWindow.Title = this.PublishTypeProperty == PublishType.Publish ? ResourceWrapper.PublishWindowTitle : this.PublishTypeProperty == PublishType.Export ? ResourceWrapper.ExportDataSourceServer : ResourceWrapper.PublishWidgetTitle;
                                    // ShowDialog blocks until the follow-on window closes, and the
                                    // completion handler waits with it.
                                    publishWindow.ShowDialog();
                                }
                                else if (LogOnType == DashboardApplication.ChildWindows.ViewModel.LogOnType.Import)
                                {
                                    var importDashboard = new ImportDashboard();
                                    // Import log-ons open the import dialog modally in the same
                                    // way.
                                    importDashboard.ShowDialog();
                                }
                            }

                            // Runs on every path that does not throw: a failed or early-returned
                            // attempt sets IsClose to false.
                            IsClose = (args.Result != null && (bool)args.Result);
                        }
                        catch (Exception exception)
                        {
                            // On failure the main window's current user fields are cleared and the
                            // user display refreshed with true. If the assignment above already
                            // ran, that object is this view model's CurrentUser.
                            this.Dispatcher.Invoke(() =>
                            {
                                this.alertBox.IsBusy = false;
                                login.IsHitTestVisible = true;

                                this.mainWindow.UserInfoViewModel.CurrentUser.Server = null;
                                this.mainWindow.UserInfoViewModel.CurrentUser.UserName = null;
                                this.mainWindow.UserInfoViewModel.CurrentUser.Password = null;
                                this.mainWindow.UserInfoViewModel.CurrentUser.Email = null;
                                this.mainWindow.UserInfoViewModel.CurrentUser.ProfilePicture = null;
                                this.mainWindow.UserInfoViewModel.CurrentUser.FullName = null;
                                this.mainWindow.UpdateUserData(true);
                            }, DispatcherPriority.Background);
                            // This HResult selects the timeout message; others get the generic
                            // log-on error.
                            if (exception.HResult == -2146233079)
                            {
                                AlertBox.Show(ResourceWrapper.LogOnErrorTimeout, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                            }
                            else
                            {
                                AlertBox.Show(ResourceWrapper.LogOnErrorMessage1, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                            }

                            // The exception is logged after the alert has been dismissed.
                            ExceptionLog.WriteExceptionLog(exception);
                        }
                        finally
                        {
                            // alertBox is set to null here, so the next click of this command does
                            // nothing until Server is assigned again.
                            this.alertBox.IsBusy = false;
                            login.IsHitTestVisible = true;
                            this.alertBox = null;
                            if (this.mainWindow.LogOnMenu != null)
                            {
                                // The header follows isLoginResult. After an early return that is
                                // still the initial value, so an existing login keeps its log-off
                                // text.
                                this.mainWindow.LogOnMenu.Header = (isLoginResult ? ResourceWrapper.DashboardDesignerHeaderMenuItemLogOff : ResourceWrapper.DashboardDesignerHeaderMenuItemLogOn);
                            }
                        }
                    };
                    // This local has the same name as the field and is read from the same
                    // Application.Current.MainWindow; it is used only to read the resource
                    // handler.
                    var mainWindow = Application.Current.MainWindow as MainWindow;
                    ResourceHandler resourceHandler = mainWindow.ResourceHandler;
                    // Same version choice as in ValidateServerUrl: the assembly version when the
                    // organization name equals the literal, otherwise the handler's Version.
                    string designerVersion = resourceHandler.OrganizationName == "Syncfusion" ? Assembly.GetExecutingAssembly().GetName().Version.ToString() : resourceHandler.Version;
                    // The worker starts here; everything from the token request onward happens in
                    // the handlers above.
                    worker.RunWorkerAsync(designerVersion);
                }
                else
                {
                    // Shown when server, user name or password is empty; no request is made and
                    // the window stays enabled.
                    AlertBox.Show(ResourceWrapper.LogOnErrorMessage2, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                }
            }
        }
    }
}
