/*
 * Manages the designer's dashboard server account state: it restores a saved login at startup,
 * logs in from saved settings, loads server users and groups in the background, and pushes the
 * current user into parameters and data engines. GetLoggedUserDetails and DeserializeLogOnDetails
 * both check for the same saved-login file under the roaming application data folder. When either
 * ends with a logged-in user, it calls FetchUserGroupDataFromServer, which fills DesignerTab and
 * ViewModel with the user and group list on the dispatcher and then refreshes parameters bound to
 * the current user. UpdateUserData copies the current user from UserInfoViewModel into the
 * window's fields, ViewModel.User and each relational engine, and clears them on log off. The
 * remaining handlers route server explorer, custom widget, account, data source and join
 * relationship commands to the designer and view models.
 */
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.DesignLayout.ViewModel;
using DashboardApplication.Localization;
using DashboardApplication.Model.Common;
using DashboardApplication.Modules;
using DashboardApplication.PublishHelpers;
using DashboardApplication.Serialization;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.DashboardDesigner.Security.Model;
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Threading;


namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>    
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_errorTimer")]
    public partial class MainWindow : ChromelessWindow
    {
        #region Private Members
        /// <summary>
        /// Represents the UI for deleting custom widget.
        /// </summary>
        private ChildWindows.Views.DeleteCustomWindow deleteCustomWidget;

        /// <summary>
        /// Holds the instance of DesignerTab
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]     
        internal DesignerTab DesignerTab;


        #endregion

        #region Public Members

        #region Properties
        /// <summary>
        /// Gets or sets the instance of   <see cref="DashboardDesigner"/> used.
        /// </summary>
        public DashboardDesigner DashboardDesigner { get; set; }


        /// <summary>
        /// Gets or sets the instance of   <see cref="AlertBox"/> which holds any alertbox to be entertained.
        /// </summary>
        internal AlertBox AlertBox { get; set; }
       
        /// <summary>
        /// Gets or sets the instance of   <see cref="LogOnMenu"/> Menuitem.
        /// </summary>
        internal MenuItem LogOnMenu { get; set; }

        /// <summary>
        /// Gets or sets the instance of <see cref="ViewModel"/> holds the logic over MainWindow.
        /// </summary>
        public MainWindowViewModel ViewModel { get; set; }

        /// <summary>
        /// Gets or sets the instance of   <see cref="UserInfoViewModel"/> holds the UserInformation.
        /// </summary>
        public UserInformationViewModel UserInfoViewModel { get; set; }
        
        /// <summary>
        /// Gets or sets the instance of <see cref="ServerExplorerViewModel"/> holds the logic over server explorer.
        /// </summary>
        public ServerExplorerWindowViewModel ServerExplorerViewModel { get; set; }

        /// <summary>
        /// Gets or sets the instance of <see cref="UserManager"/> holds the logic over user account.
        /// </summary>
        public UserManager UserManager { get; set; }        
        public ServerExplorerCollection UserInformation { get; set; }

        /// <summary>
        /// Gets or sets the instance of <see cref="LogOnViewModel"/> holds the logic over logon.
        /// </summary>
        public LogOnViewModel LogOnViewModel { get; set; }

        /// <summary>
        /// Gets or sets the User Name
        /// </summary>
        public string UName { get; set; }

        /// <summary>
        /// Gets or sets the User Email address
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets collection of <see cref="ServerExplorerCollection"/> of Dashboard Server.
        /// </summary>
        public ObservableCollection<ServerExplorerCollection> DashboardServerInformation { get; set; }

        /// <summary>
        /// Gets or sets the Logged User Name.
        /// </summary>
        public string LoggedUserName { get; set; }
        #endregion

        #region Methods

        #region User Account methods
        /// <summary>
        /// Get user details.
        /// </summary>
        public void GetLoggedUserDetails()
        {
            // The saved-login file is the only trigger: without it the method does nothing, so
            // UserInfoViewModel keeps whatever state it already had.
            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting + "loginusers.dat"))
            {
                try
                {
                    // The loaded token may be null while an ADFS token is present, so either kind
                    // of saved login lets the restore continue.
                    Token token = (Token)this.UserManager.LoadUserInformation();
                    if (token != null || this.UserManager.AdfsToken != null)
                    {
                        // The designer's own file version is read from the executing assembly and
                        // compared as a string with the server's version, so any difference, even
                        // in the last part, counts as a mismatch.
                        string serverVersion = UserManager.GetServerVersion();
                        string designerVersion = Convert.ToString(
                            FileVersionInfo.GetVersionInfo(
                                Assembly.GetExecutingAssembly().Location
                                ).FileVersion, CultureInfo.InvariantCulture);
                        if (serverVersion != designerVersion)
                        {
                            // The mismatch is raised as an exception so that it reaches the shared
                            // catch block below, where its message selects the log-in-again text
                            // instead of the generic initial-login failure text.
                            throw new Exception("Server Version Mismatch");
                        }
                        else
                        {
                            this.UserInfoViewModel.UserDetails = this.UserManager.UserDetails;
                            // A password token must report a LoginResult of the exact string
                            // "True"; an ADFS token is accepted without that check.
                            if (this.UserManager.AdfsToken != null || (token != null && token.LoginResult == "True"))
                            {
                                    this.UserInfoViewModel.CurrentUser = this.UserManager.CurrentUser;
                                    // UpdateUserData is called with false, so the window fields,
                                    // ViewModel.User and the data engines are filled from the user
                                    // just set on UserInfoViewModel.
                                    UpdateUserData(false);
                            }
                        }

                    }
                }
                catch (Exception exception)
                {
                    exception.WriteExceptionLog();
                    // The result starts as None so that the aggregate-error branch, which only
                    // shows an alert, falls through to the else branch below and removes the saved
                    // user.
                    MessageBoxResult result = MessageBoxResult.None;
                    // This is the default message of an AggregateException, which gets its own
                    // detailed error alert instead of the Yes/No prompt.
                    if (exception.Message == "One or more errors occurred.")
                    {
                        AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, exception, MessageBoxImage.Error);
                    }
                    else
                    {
                        // Only this prompt can return Yes; for example, a version mismatch shows
                        // the log-in-again text, and answering Yes opens the logon dialog.
                        result = AlertBox.Show(
                                exception.Message == "Server Version Mismatch" ? ResourceWrapper.LogOnErrorVersionErrorLogInAgain : ResourceWrapper.InitialLoginFailMessage,
                                    MessageBoxButton.YesNo, MessageBoxImage.Information);
                    }

                    if (result == MessageBoxResult.Yes)
                    {
                        var logon = new LogOn(LogOnType.UserLogOn, PublishType.EJServerCube);
                        logon.ShowDialog();
                        // Cancelling the logon dialog discards the failed saved account; a
                        // completed logon leaves CurrentUser as the dialog set it.
                        if (logon.LogOnViewModel.IsCanceled == true)
                        {
                            // The account whose saved login failed is removed before it stops
                            // being the current user.
                            this.UserManager.RemoveUser(this.UserManager.CurrentUser);
                            this.UserManager.CurrentUser = null;
                        }
                    }
                    else
                    {
                        // Answering No, or any aggregate error, drops the saved account so the
                        // next start does not retry it.
                        this.UserManager.RemoveUser(this.UserManager.CurrentUser);
                        this.UserManager.CurrentUser = null;
                    }
                }
                finally
                {
                    // The finally block runs on success and failure alike, so the menu header and
                    // user lists always reflect whoever is current after the attempts above.
                    if (this.UserManager.CurrentUser != null)
                    {
                        if (this.LogOnMenu != null)
                        {
                            this.LogOnMenu.Header = ResourceWrapper.DashboardDesignerHeaderMenuItemLogOff;
                        }
                        this.LoggedUserName = this.UserManager.CurrentUser.FullName;
                        // The error flag is true, so a failure while loading users and groups at
                        // startup is logged without an alert.
                        FetchUserGroupDataFromServer(true, false);
                    }

                    // UserDetails and CurrentUser are copied again here because the catch block
                    // may have removed the user after they were first assigned.
                    this.UserInfoViewModel.UserDetails = this.UserManager.UserDetails;
                    this.UserInfoViewModel.CurrentUser = this.UserManager.CurrentUser;
                }
            }
        }

        /// <summary>
        /// To change the default value of Dashboard parameter for current user.
        /// </summary>
        public void ChangeDefaultValueOfDashboardParam()
        {
                // Each dynamic query parameter that is bound to a current-user detail gets that
                // detail as its default; with no logged-in user the default becomes an empty
                // string.
                foreach (DashboardParameter item in ViewModel.DynamicQueryParameters)
                {
                    switch (item.CurrentUserDetail)
                    {
                        case CurrentUserType.UserName:
                            item.DefaultValue = this.UserManager.CurrentUser != null ? this.UserManager.CurrentUser.FullName : string.Empty;
                            break;
                        case CurrentUserType.EmailAddress:
                            item.DefaultValue = this.UserManager.CurrentUser != null ? this.UserManager.CurrentUser.Email : string.Empty;
                            break;
                        // The UserID option maps to the account's UserName, not to a numeric
                        // identifier.
                        case CurrentUserType.UserID:
                            item.DefaultValue = this.UserManager.CurrentUser != null ? this.UserManager.CurrentUser.UserName : string.Empty;
                            break;
                    }

                    // Parameters whose CurrentUserDetail is None keep their default and are not
                    // sent back to the view model.
                    if (item.CurrentUserDetail != CurrentUserType.None)
                    {
                        // ParameterID must be a valid GUID string, because the Guid constructor
                        // throws a FormatException otherwise.
                        var dynamicModel = new DynamicParameterModel
                        {
                            ParameterID = new Guid(item.ParameterID),
                            ParameterName = item.ParameterName,
                            SelectedDataType = item.DataType,
                            DisplayDefaultValue = item.DefaultValue
                        };
                        dynamicModel.CurrentUserDetail = item.CurrentUserDetail;
                        // The view model receives a fresh model that carries only the identity,
                        // type and new default, so it can update its stored copy of the parameter.
                        ViewModel.UpdateCurrentUserDetails(dynamicModel);
                    }
                }
        }

        /// <summary>
        /// Event Handler to fetch user group information from server.
        /// </summary>
        /// <param name="suppressError">
        /// Flag to suppress error.
        /// </param>
        /// <param name="isFromSwitchUser">
        /// Flag to select current logged user initially.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void FetchUserGroupDataFromServer(bool suppressError, bool isFromSwitchUser)
        {
            // The fetching indicator is shown before the worker starts and hidden in
            // RunWorkerCompleted, whether or not the fetch succeeded.
            this.DesignerTab.FetchingVisibility = Visibility.Visible;
            // LoggedInUser is captured on the UI thread so the dispatcher callback below can match
            // the current account in the loaded list.
            this.DesignerTab.LoggedInUser = this.UserManager.CurrentUser != null ? this.UserManager.CurrentUser.UserName : null;
            var worker = new BackgroundWorker();
            worker.DoWork += (obj, arg) =>
                                 {
                                     // The argument is the suppressError flag passed to
                                     // RunWorkerAsync; it controls both the user query and whether
                                     // failures raise an alert.
                                     var argument = (bool)arg.Argument;
                                     try
                                     {
                                         var listUsers = new ObservableCollection<ServerInformation>();
                                         // Users and groups are fetched on the worker thread so
                                         // the window stays responsive during the server calls.
                                         var users = DashboardServerUtilities.GetAllUsers(argument);
                                         var groups = DashboardServerUtilities.GetGroups(true);
                                         if (users != null)
                                         {
                                             // Each user entry uses the user id as its Name and
                                             // first plus last name, joined by a space, as both
                                             // display and full name; for example, "Ann" and "Lee"
                                             // become "Ann Lee".
                                             users.ForEach(user => listUsers.Add(
                                                 new ServerInformation
                                                     {
                                                         Name = Convert.ToString(user.UserId, CultureInfo.InvariantCulture),
                                                         DisplayName = user.FirstName + " " + user.LastName,
                                                         UserName = user.UserName,
                                                         Email = user.Email,
                                                         FullName = user.FirstName + " " + user.LastName,
                                                     }));
                                         }

                                         if (groups != null)
                                         {
                                             // Groups share the same list as users and are told
                                             // apart only by IsGroup; their Name is the group id
                                             // and their UserName is the group name.
                                             groups.ForEach(group => listUsers.Add(
                                                 new ServerInformation
                                                 {
                                                     Name = Convert.ToString(group.Id, CultureInfo.InvariantCulture),
                                                     DisplayName = group.Name,
                                                     UserName = group.Name,
                                                     IsGroup = true,
                                                 }));
                                         }

                                         // The list is assigned through the dispatcher because
                                         // DesignerTab and ViewModel are bound to the UI.
                                         Dispatcher.Invoke(() =>
                                         {
                                             // The previous selection is read before the list is
                                             // replaced so that it can be restored in the new
                                             // list.
                                             var selectedUserName = this.DesignerTab.SelectedUserGroup != null ?
                                                 DesignerTab.SelectedUserGroup.UserName : string.Empty;
                                             // DesignerTab and ViewModel end up holding the same
                                             // collection instance.
                                             DesignerTab.UserGroupList = ViewModel.UsersGroupsList = listUsers;
                                             if (ViewModel.UsersGroupsList != null && ViewModel.UsersGroupsList.Count != 0)
                                             {
                                                 // After a user switch, the entry matching the
                                                 // lower-cased logged-in user name is selected.
                                                 // Otherwise the previously selected name is kept if
                                                 // it still exists, falling back to the logged-in
                                                 // name as it was stored. With no match, the
                                                 // selection becomes null.
                                                 DesignerTab.SelectedUserGroup = isFromSwitchUser
                                                     ? ViewModel.UsersGroupsList.FirstOrDefault(
                                                         i =>
                                                         i.UserName ==
                                                         (DesignerTab.LoggedInUser != null
                                                              ? DesignerTab.LoggedInUser.ToLowerInvariant()
                                                              : DesignerTab.LoggedInUser))
                                                     : ViewModel.UsersGroupsList.FirstOrDefault(i => i.UserName == selectedUserName)
                                                     ?? ViewModel.UsersGroupsList.FirstOrDefault(i => i.UserName == this.DesignerTab.LoggedInUser);
                                             }

                                             if (this.UserManager.CurrentUser != null)
                                             {
                                                 // User-bound parameter defaults are refreshed only
                                                 // when someone is logged in.
                                                 ChangeDefaultValueOfDashboardParam();
                                             }
                                         });
                                     }
                                     catch (Exception exception)
                                     {
                                         exception.WriteExceptionLog();
                                         // When suppressError is true, failures are only written
                                         // to the log.
                                         if (!argument)
                                         {
                                             if (exception.Message == "One or more errors occurred.")
                                             {
                                                 AlertBox.Show("DD004",
                                                                 ResourceWrapper.OneOrMoreErrorOccurredMessage,
                                                                 ResourceWrapper.OneOrMoreErrorOccurredDetail,
                                                                 exception,
                                                                 MessageBoxImage.Error);
                                             }
                                             else
                                             {
                                                 AlertBox.ShowError(exception);
                                             }
                                         }
                                     }
                                 };
            // Hiding the indicator goes through the dispatcher because RunWorkerCompleted is not
            // assumed to run on the UI thread.
            worker.RunWorkerCompleted += (obj, arg) => Dispatcher.Invoke(() => { this.DesignerTab.FetchingVisibility = Visibility.Collapsed; });

            worker.RunWorkerAsync(suppressError);
        }

        /// <summary>
        /// To deserialize log on detail and perform login and fetch user data. 
        /// </summary>
        /// <returns>
        /// <c>true</c> if log in is success; otherwise  <c>false</c>. 
        /// </returns>
        public bool DeserializeLogOnDetails()
        {
            // Returns false without any login attempt when no saved-login file exists.
            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting + "loginusers.dat"))
            {
                // The saved settings are deserialized from the same file that GetLoggedUserDetails
                // checks and are used for a fresh token request.
                var isLoggedIn = LoginIntoUserAccount(LogOnSerializer.Deserialize(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting + "loginusers.dat"));
                if (isLoggedIn)
                {
                    // The user and group list is loaded with errors suppressed, and only after a
                    // successful login.
                    FetchUserGroupDataFromServer(true, false);
                }

                return isLoggedIn;
            }

            return false;
        }

        /// <summary>
        /// To  login user account.
        /// </summary>
        /// <param name="settings">
        /// The settings to be used.
        /// </param>
        /// <returns>
        /// <c>true</c> if log in is success; otherwise  <c>false</c>.
        /// </returns>
        private static bool LoginIntoUserAccount(LogOnSettings settings)
        {
            // The checks short-circuit, so the server is contacted only when server, user name and
            // password are all non-empty; any empty value returns false.
            return !string.IsNullOrEmpty(settings.Server) &&
                !string.IsNullOrEmpty(settings.UserName) &&
                !string.IsNullOrEmpty(settings.Password) &&
                ExecuteLoginDetails(settings);
        }

        /// <summary>
        /// To update user data.
        /// </summary>
        /// <param name="isLogOff">
        /// The is log off.
        /// </param>
        public void UpdateUserData(bool isLogOff = false)
        {
            // On log off the shared user and group list and the logged-in name are cleared before
            // the user fields below are nulled.
            if (isLogOff)
            {
                this.DesignerTab.UserGroupList = this.ViewModel.UsersGroupsList = null;
                this.DesignerTab.LoggedInUser = null;
            }

            // Each field is null when logging off, when UserInfoViewModel is missing, or when it
            // has no current user; otherwise it is copied from that current user.
            this.UName = !isLogOff && this.UserInfoViewModel != null && this.UserInfoViewModel.CurrentUser != null ? this.UserInfoViewModel.CurrentUser.UserName : null;
            this.LoggedUserName = !isLogOff && this.UserInfoViewModel != null && this.UserInfoViewModel.CurrentUser != null ? this.UserInfoViewModel.CurrentUser.FullName : null;
            this.Email = !isLogOff && this.UserInfoViewModel != null && this.UserInfoViewModel.CurrentUser != null ? this.UserInfoViewModel.CurrentUser.Email : null;
            // ViewModel.User is rebuilt from the three fields just set, so it is null in exactly
            // the same cases.
            this.ViewModel.User = !isLogOff && this.UserInfoViewModel != null && this.UserInfoViewModel.CurrentUser != null ? new CurrentUser { UserName = this.UName, FullName = this.LoggedUserName, Email = this.Email } : null;
            // Every relational engine registered in the data source wizard gets the same user
            // object, so user-dependent queries see the current account; entries without an engine
            // are skipped.
            foreach (string key in DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Keys)
            {
                RelationalEngine currentEngine = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[key].DataEngine;
                if (currentEngine != null)
                {
                    currentEngine.User = this.ViewModel.User;
                }
            }
        }

        /// <summary>
        /// To execute the log in details.
        /// </summary>
        /// <param name="settings">
        /// The settings to be used.
        /// </param>
        /// <returns>
        /// <c>true</c> if log in is success; otherwise  <c>false</c>. 
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static bool ExecuteLoginDetails(LogOnSettings settings)
        {
            // A separate UserManager is built from the saved credentials only to request a token;
            // the shared manager is updated afterwards.
            UserManager userAccount = new UserManager(settings.Server, settings.UserName, settings.Password); 
            try
            {
                Token token = userAccount.GenerateToken();
                // Login succeeds only when a token is returned and its LoginResult is the exact
                // string "True".
                if (token != null && token.LoginResult == "True")
                {
                    // Without a shared manager, a valid token still returns true but no account is
                    // stored or switched.
                    if (UserHandler.Manager != null)
                    {
                        UserInformation user;
                        // An account is matched by both server and user name, so the same user
                        // name on a different server is added as a separate entry.
                        if ((user = UserHandler.Manager.UserDetails.FirstOrDefault(i => i.Server == settings.Server && i.UserName == settings.UserName)) != null)
                        {
                            // Switching to the existing account and then saving makes it the
                            // persisted current user without creating a duplicate.
                            UserHandler.Manager.SwitchUser(user);
                            UserHandler.Manager.SaveUserInformation();
                        }
                        else
                        {
                            var apiUserDetail = userAccount.UserManagerDetails;
                            // FullName prefers the API display name and otherwise joins first and
                            // last name with a space.
                            user = new UserInformation
                                       {
                                           Email = apiUserDetail.Email,
                                           FullName = !string.IsNullOrEmpty(apiUserDetail.DisplayName) ? apiUserDetail.DisplayName : (apiUserDetail.FirstName + " " + apiUserDetail.LastName),
                                           Password = settings.Password,
                                           ProfilePicture = apiUserDetail.Avatar,
                                           Server = settings.Server,
                                           UserName = settings.UserName,
                                           IsAzureAdUser = apiUserDetail.IsAzureAdUser,
                                       };
                            // A new account is added, made current, and then saved, in that order,
                            // so the saved file records it as current.
                            UserHandler.Manager.AddUser(user);
                            UserHandler.Manager.SwitchUser(user);
                            UserHandler.Manager.SaveUserInformation();
                        }
                    }

                    return true;
                }
            }
            catch (Exception exception)
            {
                // Any failure during token generation or account storage is logged and reported as
                // an unsuccessful login.
                exception.WriteExceptionLog();
            }

            return false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether defer update can be initiated.
        /// </summary>
        /// <value>
        /// <c>true</c> if it is possible to initiate Defer update; otherwise, <c>false</c>.
        /// </value>
        public bool EnableDeferUpdate
        {
            get; set;
        }
        #endregion

        #region Command Events
        /// <summary>
        /// Handles the Click event of the DeferUpdateMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void DeferUpdateMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// To publish the widget.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e. 
        /// </param>
        private void PublishWidget(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Publish Widget is selected", EventLogger.Module.MainWindow);
            // Publishing is handled entirely by the designer.
            this.DashboardDesigner.PublishWidget();
        }

        /// <summary>
        /// To update user information.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e. 
        /// </param>
        private void UserFilterCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The command is forwarded with its sender and arguments unchanged to the view model.
            ViewModel.UserFilterCommandExecute(sender, e);
        }

        /// <summary>
        /// To update user information.
        /// </summary>
        private static void UserFilterCommandExecute()
        {
            // This overload takes no arguments and calls the view model's static version.
            MainWindowViewModel.UserFilterCommandExecute();
        }

        /// <summary>
        /// To login server.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e. 
        /// </param>
        private void LogOnServer(object sender, ExecutedRoutedEventArgs e)
        {
            // A toggle button asks the designer to log in or out with the flag set to true, and a
            // menu item with it set to false; any other sender is ignored.
            if (sender is ToggleButton)
            {
                // The sender kind is recorded in the logger's parameter dictionary ahead of the
                // event, which states whether this is a log on or a log out based on the current
                // user.
                EventLogger.ParameterDictionary.Add("Sender", "ToggleButton");
                if (this.UserManager.CurrentUser == null)
                {
                    EventLogger.LogEvent("Log on to the dashboard server is clicked", EventLogger.Module.UserAccount);
                }
                else
                {
                    EventLogger.LogEvent("Log out from the dashboard server is clicked", EventLogger.Module.UserAccount);
                }

                this.DashboardDesigner.LoginServer(sender, e, true);
            }
            else if (sender is MenuItem)
            {
                EventLogger.ParameterDictionary.Add("Sender", "Menu Item");
                if (this.UserManager.CurrentUser == null)
                {
                    EventLogger.LogEvent("Log on to the dashboard server is clicked", EventLogger.Module.UserAccount);
                }
                else
                {
                    EventLogger.LogEvent("Log out from the dashboard server is clicked", EventLogger.Module.UserAccount);
                }

                this.DashboardDesigner.LoginServer(sender, e, false);
            }
        }

        /// <summary>
        /// To add new user account.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AddNewAccount(object sender, ExecutedRoutedEventArgs e)
        {
            // A button always starts the default new-login flow. A menu item whose header is
            // "Dashboard Server" passes that header to the view model, and any other menu item
            // uses the default flow.
            var menu = sender as MenuItem;
            if (sender is Button)
            {
                ViewModel.NewUserLogin();
            }
            else
            {
                if (menu.Header.ToString() == "Dashboard Server")
                {
                    ViewModel.NewUserLogin(menu.Header.ToString());
                }
                else
                    ViewModel.NewUserLogin();
            }
        }

        /// <summary>
        /// To add new Dip account.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AddDipAccount(object sender, ExecutedRoutedEventArgs e)
        {
             // The DIP server login is shown modally, and its result is not read here.
             DipServerLogin dipServerLogin = new DipServerLogin();
            dipServerLogin.ShowDialog();
        }

        
        /// <summary>
        /// To remove the selected dashboard server.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void RemoveDashboardServer(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // An entry is removed when the selected server's Name contains its ServerName as a
                // substring; for example, a selected "ServerA-Prod" also removes an entry named
                // "ServerA". ToList copies the matches first, so the collection can be changed
                // inside the loop.
                foreach (var dashboardServerInformation in this.DashboardServerInformation.Where(i => ServerExplorerViewModel.SelectedDashboardServer.Name.Contains(i.ServerName)).ToList())
                {
                    this.DashboardServerInformation.Remove(dashboardServerInformation);
                    // The per-server details are added to the logger only when debug logging is
                    // on.
                    if (EventLogger.EventLog.IsDebugEnabled)
                    {
                        EventLogger.ParameterDictionary.Add("Server Type", Convert.ToString(dashboardServerInformation.Type));
                        EventLogger.ParameterDictionary.Add("Server Authentication Type", Convert.ToString(dashboardServerInformation.AuthenticationType));
                        EventLogger.ParameterDictionary.Add("Server ", Convert.ToString(dashboardServerInformation.ServerName));
                        EventLogger.ParameterDictionary.Add("User Name ", Convert.ToString(dashboardServerInformation.UserName));
                        EventLogger.LogEvent("Remove Server option is selected in the server explorer", EventLogger.Module.ServerExplorer);
                    }
                }

                // The same substring match is applied to every account's server list, so the
                // server disappears from all accounts.
                foreach (var dashboardServerUserInformation in this.ServerExplorerViewModel.DashboardServers)
                {
                    foreach (var dashboardServerInformation in dashboardServerUserInformation.Servers.Where(i => ServerExplorerViewModel.SelectedDashboardServer.Name.Contains(i.Name)).ToList())
                    {
                         dashboardServerUserInformation.Servers.Remove(dashboardServerInformation); 
                    }
                }

                // The explorer list is rebuilt from the reduced collection after both removals.
                ServerExplorerViewModel.UpdateServerExplorerList(DashboardServerInformation);

            }
            catch (Exception exception)
            {
               
                // Failures are logged without an alert, so a partial removal can remain.
                exception.WriteExceptionLog();
            }
        }

        /// <summary>
        /// To refresh the server explorer
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        public void RefreshServerExplorer(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.LogEvent("Refresh Server Explorer option is clicked", EventLogger.Module.ServerExplorer);
                }

                // Dashboard servers are refreshed before DIP servers; if the first refresh throws,
                // the second is skipped and the error is only logged.
                ServerExplorerViewModel.RefreshAllDashboardServer();
                ServerExplorerViewModel.RefreshAllDipServer();
            }
            catch (Exception exception)
            {
                exception.WriteExceptionLog();
            }
        }
        #endregion

        #region Custom Widget Region

        #region Properties

        /// <summary>
        /// List of custom widget object are accessed here
        /// </summary>
        public ObservableCollection<CustomWidgetProperties> CustomWidgetCollection
        {
            get
            {
                return this._customWidgetCollection;
            }

            set
            {
                this._customWidgetCollection = value;
                // Only this collection raises a change notification, so replacing it updates
                // bindings; the two list properties below raise none.
                OnPropertyChanged("CustomWidgetCollection");
            }
        }

        /// <summary>
        /// List of custom widget data are accessed here
        /// </summary>
        public List<CustomWidgetDataCollection> RecentCustomWidgetDataCollection
        {
            get
            {
                return this._dataCollections;
            }

            set
            {
                this._dataCollections = value;
            }
        }

        /// <summary>
        /// List of server explorer object are accessed here
        /// </summary>
        public List<ServerExplorerCollection> ServerExplorerCollection
        {
            get
            {
                return this._serverExplorerCollection;
            }

            set
            {
                this._serverExplorerCollection = value;
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// To delete the custom widget.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ManageCustomWidget(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Manage Custom Widgets window is opened", EventLogger.Module.MainWindow);
            // A new dialog is created on each call, and it starts outside edit mode.
            this.deleteCustomWidget = new DeleteCustomWindow();
            this.deleteCustomWidget.DeleteViewModel.IsInEditMode = false;
            // The dialog's view model holds this same collection instance, so the clear and refill
            // below are what the dialog shows.
            this.deleteCustomWidget.DeleteViewModel.CustomWidgetCollection = CustomWidgetCollection;
            this.CustomWidgetCollection.Clear();

            // Each widget's edit fields are reset from its stored category and display name, which
            // discards unsaved edits from an earlier session.
            foreach (var customWidget in this.CustomWidgets.Values)
            {
                customWidget.IsEditMode = false;
                customWidget.EditedCategoryName = customWidget.Category;
                customWidget.EditedDisplayName = customWidget.DisplayName;
                this.CustomWidgetCollection.Add(customWidget);
            }

            this.deleteCustomWidget.DeleteViewModel.CustomWidgetCollection = this.CustomWidgetCollection;
            // The window stays blocked until the dialog closes.
            this.deleteCustomWidget.ShowDialog();
        }
       #endregion
       #endregion
       #region ManageAccount
        /// <summary>
        /// To manage the user accounts.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        public void ManageAccount(object sender, ExecutedRoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                // The view model's account manager opens whichever control raised the command.
                ViewModel.ManageAccounts();
            }
            else
            {
                ViewModel.ManageAccounts();
            }
        }
        
        /// <summary>
        /// To create new data source.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void CreateNewDataSource(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Create New DataSource clicked", EventLogger.Module.MainWindow);
            // Data source creation is handled by the designer with the original sender and
            // arguments.
            this.DashboardDesigner.CreateNewDataSource(sender, e);
        }

        /// <summary>
        /// To close the tool tip adorner on click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // The adorner may not have been created yet, so it is hidden only when it exists.
            var datasourceContainer = this.DesignerTab.ControlsContainer.DataSourceContainer;
            if (datasourceContainer.ToolTipAdorner != null)
            {
                datasourceContainer.ToolTipAdorner.Hide();
            }
        }

        /// <summary>
        /// To close the tool tip adorner on click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Close_ScrollableWizard(object sender, RoutedEventArgs e)
        {
            // The contact adorner is hidden if present, and the description toggle is then
            // unchecked.
            if (this.DashboardDesigner.DesignPanel.contactAdorner != null)
            {
                this.DashboardDesigner.DesignPanel.contactAdorner.Hide();
            }

            this.DashboardDesigner.DesignPanel.description.IsChecked = false;
        }

        #endregion
        #region Multidatasource relationship

        /// <summary>
        /// Opens the join window.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        internal void OpenMulti_JoiningWindow(object sender, ExecutedRoutedEventArgs e)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.LogEvent("Multi join relationship manager window opened.", EventLogger.Module.RelationshipManager);
            }

            // The dialog starts with an empty relationship list when no data source has join
            // relations.
            ObservableCollection<MultiDataSourceJoinWindowModel> relationships = new ObservableCollection<MultiDataSourceJoinWindowModel>();
            if (DataSourceWizardViewModel.RdbDictionary != null)
            {
                // On OK the same relation set is written to every data source, so the first data
                // source with a non-empty set supplies the relations to edit.
                if (DataSourceWizardViewModel.RdbDictionary.Any(i => i.Value.DataEngine.MultiDataSourceJoinRelations != null && i.Value.DataEngine.MultiDataSourceJoinRelations.Count > 0))
                {
                    KeyValuePair<string, RelationalConnectionProperties> selectedDatasource = DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(
                        i => i.Value.DataEngine.MultiDataSourceJoinRelations != null && i.Value.DataEngine.MultiDataSourceJoinRelations.Count > 0);
                    relationships = GetRelationshipForMultiDatasource(selectedDatasource.Value.DataEngine.MultiDataSourceJoinRelations);
                }
            }

            // The join window is modal; its ViewModel is read after it closes.
            var multiDataSourceJoinWindow = new MultiDataSourceJoinWindow();
            multiDataSourceJoinWindow.ViewModel.MultiDataSourceJoinRelations = relationships;
            multiDataSourceJoinWindow.ShowDialog();
            // Cancelling leaves every data source's relations unchanged.
            if (multiDataSourceJoinWindow.ViewModel.OkClicked)
            {
                if (DataSourceWizardViewModel.RdbDictionary != null)
                {
                    foreach (KeyValuePair<string, RelationalConnectionProperties> datasource in DataSourceWizardViewModel.RdbDictionary)
                    {
                        // Every registered data source engine receives the same Relations
                        // collection from the dialog.
                        datasource.Value.DataEngine.MultiDataSourceJoinRelations = multiDataSourceJoinWindow.ViewModel.Relations;
                    }
                }

                // Widgets are refreshed only after the new relations are in place, so blended data
                // uses them.
                RefreshWidgetsForDataBlendingRelationshipUpdate();
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
