/*
 * Backs the account-management dialog by exposing the stored accounts and commands to close it,
 * edit an account or remove one. The list comes from the main window's shared
 * UserInformationViewModel, so both views use one collection until a removal replaces it. Editing
 * marks that shared view model as mid-edit and records whether the chosen account is the signed-in
 * one. It then opens a prefilled modal log-on window and closes this dialog unless that window was
 * canceled. Removing the current account asks for confirmation, clears its server details and logs
 * off; other accounts are simply removed, and the list is then re-read from the main window's
 * UserManager.
 */
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.DashboardDesigner.Security.Model;
using Syncfusion.Server.Base.Encryption;
using System.Windows;
using System.Collections.ObjectModel;
using DashboardApplication.ViewModel;

namespace DashboardApplication.ChildWindows.ViewModel
{
    public class ManageAccountsViewModel : ViewModelBase
    {
        #region Variables

        private bool isRememberUserDetails;
        private UserInformation _currentUser;
        /// <summary>
        /// Read once when the instance is created, so the application's main window must already be
        /// a MainWindow by then; otherwise this is null and the constructor fails at its first use.
        /// </summary>
        private readonly MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
        private bool _isClose;
        private ObservableCollection<UserInformation> _userInformation;
        private UserInformationViewModel _userInformationViewModel;

        #endregion

        #region  Constructor

        public ManageAccountsViewModel()
        {
            CloseCommand = new RelayCommand(CloseCommandExecuted);
            RemoveCommand = new RelayCommand(RemoveCommandExecuted);
            EditCommand = new RelayCommand(EditCommandExecuted);
            // Takes the very collection held by the shared view model rather than a copy, so both
            // show the same list.
            UserInformation = mainWindow.UserInfoViewModel.UserDetails;
        }

        #endregion

        #region Properties

        public RelayCommand CloseCommand { get; set; }

        public UserInformation CurrentUser
        {
            get
            {
                return _currentUser;
            }
            set
            {
                _currentUser = value;
                OnPropertyChanged("CurrentUser");
            }
        }

        public RelayCommand EditCommand { get; set; }

        /// <summary>
        /// Set to true by the close command and by a completed edit; flipping it is how this view
        /// model asks its window to close.
        /// </summary>
        public bool IsClose
        {
            get
            {
                return _isClose;
            }

            set
            {
                _isClose = value;
                OnPropertyChanged("IsClose");
            }
        }

        public bool IsRememberUserDetails
        {
            get
            {
                return isRememberUserDetails;
            }
            set
            {
                isRememberUserDetails = value;
                OnPropertyChanged("IsRememberUserDetails");
            }
        }

        public RelayCommand LogOnCommand { get; set; }

        public ManageAccounts ManageAccounts { get; set; }

        public PublishType PublishTypeProperty { get; set; }

        public RelayCommand RemoveCommand { get; set; }

        public ObservableCollection<UserInformation> UserInformation
        {
            get
            {
                return _userInformation;
            }
            private set
            {
                _userInformation = value;
                OnPropertyChanged("UserInformation");
            }
        }

        public UserInformationViewModel UserInformationViewModel
        {
            get
            {
                return _userInformationViewModel;
            }
            set
            {
                _userInformationViewModel = value;
                OnPropertyChanged("UserInformationViewModel");
            }
        }

        #endregion

        #region Command Handling

        private void CloseCommandExecuted(object obj)
        {
            IsClose = true;
        }

        private void EditCommandExecuted(object obj)
        {
            UserInformation user = obj as UserInformation;
            if (user != null)
            {
                // Keys are added without clearing the dictionary first, unlike the remove command.
                EventLogger.ParameterDictionary.Add("Selected User Name", user.UserName);
                EventLogger.ParameterDictionary.Add("Selected Server", user.Server);
                EventLogger.LogEvent("A user is selected for editing the account details", EventLogger.Module.UserAccount);
                LogOn logOnWindow = new LogOn(LogOnType.UserLogOn, PublishType.ManageAccounts);
                // Stays true only while the modal log-on window is open; it is reset once
                // ShowDialog returns.
                mainWindow.UserInfoViewModel.IsInEditUserInfo = true; 
                // Decides IsCurrentUserEdit by FullName: a match with the signed-in user gives
                // true. With nobody signed in, a match with any stored account also gives true.
                // Otherwise the result is false. For example, with "A" signed in and "B" chosen,
                // the first test fails and the second is skipped because a user is signed in, so
                // the result is false.
                if (mainWindow.UserManager.CurrentUser != null &&
                    user.FullName == mainWindow.UserManager.CurrentUser.FullName)
                {
                    mainWindow.UserInfoViewModel.IsCurrentUserEdit = true;
                }
                else if (mainWindow.UserManager.CurrentUser == null && mainWindow.UserManager.UserDetails != null)
                {
                    foreach (UserInformation userLocal in mainWindow.UserManager.UserDetails)
                    {
                        if (user.FullName == userLocal.FullName)
                        {
                            mainWindow.UserInfoViewModel.IsCurrentUserEdit = true;
                        }
                    }
                }
                else
                {
                    mainWindow.UserInfoViewModel.IsCurrentUserEdit = false;
                }
                // Hands the chosen account to the log-on window through the shared view model.
                mainWindow.UserInfoViewModel.PreviousUser = user;
                logOnWindow.LogOnViewModel.Server = user.Server;
                // Only Azure accounts get their user name and password prefilled; other providers
                // get just the server.
                if (user.Provider == LoginProvider.Azure)
                {
                    logOnWindow.LogOnViewModel.UserName = user.UserName;
                    logOnWindow.LogOnViewModel.Password = user.Password;
                }


                // Blocks until the log-on window closes, so the flag reset and close decision
                // below see its final state.
                logOnWindow.ShowDialog();
                mainWindow.UserInfoViewModel.IsInEditUserInfo = false;
                // A finished edit closes this dialog; a canceled one leaves it open.
                IsClose = !logOnWindow.LogOnViewModel.IsCanceled;
            }
        }

        private void RemoveCommandExecuted(object obj)
        {
            UserInformation user = obj as UserInformation;
            if (user != null)
            {
                // Cleared first so parameters left from an earlier event cannot clash with these
                // keys.
                EventLogger.ParameterDictionary.Clear();
                EventLogger.ParameterDictionary.Add("Full Name", user.FullName);
                EventLogger.ParameterDictionary.Add("User Name", user.UserName);
                EventLogger.ParameterDictionary.Add("Server", user.Server);
            }
            if (user != null)
            {
                // The current user is taken from the shared view model. Removing that account
                // needs a Yes; answering No returns before anything is changed.
                if (mainWindow.UserInfoViewModel.CurrentUser != null && user.FullName == mainWindow.UserInfoViewModel.CurrentUser.FullName)
                {
                    if (AlertBox.Show("(" + user.FullName + ") " + ResourceWrapper.LogOnSettingRemoveCurrentUserWarningMessage + " (" + user.FullName + ") " + ResourceWrapper.LogOnSettingRemoveCurrentUserWarningMessageWithName, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.No)
                    {
                        return;
                    }
                    // The server details are removed while UserManager still holds the current
                    // user, and only then is it cleared to null. After that come the removal, the
                    // main window refresh, clearing the shown name and the log-off.
                    mainWindow.ServerExplorerViewModel.RemoveDashboardServerDetails(mainWindow.UserManager.CurrentUser);
                    mainWindow.UserManager.CurrentUser = null;
                    EventLogger.LogEvent("A user account is removed", EventLogger.Module.UserAccount);
                    mainWindow.UserManager.RemoveUser(user);
                    mainWindow.UpdateUserData(true);
                    mainWindow.LoggedUserName = string.Empty;
                    mainWindow.UserManager.LogOff();
                }
                else
                {
                    EventLogger.LogEvent("A user account is removed", EventLogger.Module.UserAccount);
                    mainWindow.UserManager.RemoveUser(user);
                }
                // Re-reads the list from UserManager and pushes it, with the current user, back
                // into the shared view model. After removing the signed-in account, that current
                // user is null.
                UserInformation = mainWindow.UserManager.UserDetails;
                mainWindow.UserInfoViewModel.UserDetails = UserInformation;
                mainWindow.UserInfoViewModel.CurrentUser = mainWindow.UserManager.CurrentUser;
            }
        }

        #endregion
    }
}
