/*
 * Lets the user switch the signed-in account by picking one of the saved users from a menu. The
 * constructor takes the user view model shared by the main window, binds it to the menu and hooks
 * the menu's Click event. A click reads the chosen UserInformation from the clicked item, shows a
 * busy alert and runs the work on a BackgroundWorker. The worker compares the designer version it
 * is given with the server's version, calls SwitchUser, and saves user information on success or
 * shows an error alert. On success the completed handler moves the main window to the new user.
 */
#pragma warning disable CA1031
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.Model.Common;
using Syncfusion.DashboardDesigner.Security.Model;
using System;
using System.ComponentModel;
using System.Net;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DashboardApplication.ChildWindows.Views
{
    ///<summary>
    /// Interaction logic for LoginIcon.xaml
    /// </summary>
    public partial class LogOnIcon
    {
        #region Properties

        /// <summary>
        /// Holds the same view model instance as the main window, so changes made through this
        /// control are seen by the main window.
        /// </summary>
        public UserInformationViewModel UserInfoViewModel
        {
            get => _userInfoViewModel;
            set => _userInfoViewModel = value;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this reference is ready before
        /// InitializeComponent. It is null if the application's main window is not a MainWindow.
        /// </summary>
        private readonly MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
        #endregion

        #region DataMember
        UserInformationViewModel _userInfoViewModel;
        #endregion

        #region Constructor
        public LogOnIcon()
        {
            UserInfoViewModel = (Application.Current.MainWindow as MainWindow).UserInfoViewModel;
            InitializeComponent();
            // The menu binds to the user view model, while the control itself binds to the main
            // window (next lines). Bindings inside the menu therefore resolve against user data.
            LoginMenuitem.DataContext = UserInfoViewModel;
            DataContext = mainWindow;
            UserInfoViewModel.IsRememberUserDetails = true;
            // Each generated child item gets one UserInformation as its DataContext, which is how
            // the click handler finds the chosen user.
            LoginMenuitem.ItemsSource = UserInfoViewModel.UserDetails;
            // Click is a routed event, so clicks on the generated child items bubble up to this
            // single handler.
            LoginMenuitem.Click += LoginMenuitem_Click;
        }
        #endregion

        #region EventHandlers

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void LoginMenuitem_Click(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the item actually clicked. The top menu item's DataContext is the
            // view model, so clicking it gives a null selectedUser and nothing happens.
            var menuItem = e.OriginalSource as MenuItem;
            var selectedUser = menuItem.DataContext as UserInformation;
            if (selectedUser != null)
            {
                // The alert stays busy, with no abort button, until the completed handler clears
                // IsBusy, whatever the outcome.
                var alertBox = new AlertBox
                {
                    AbortButton = { Visibility = Visibility.Collapsed },
                    IsBusy = true,
                    WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLogOn,
                    WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleLogOn
                };
                var backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += (obj, args) =>
                {
                    try
                    {
                        // The argument is the designer version string chosen where RunWorkerAsync
                        // is called.
                        string designerVersion = (string)args.Argument;
                        // A separate UserManager is built from the selected user's server and
                        // credentials only to read the server version.
                        string serverVersion = new Syncfusion.DashboardDesigner.Security.UserManager(selectedUser.Server, selectedUser.UserName, selectedUser.Password).GetServerVersion();
                        if (designerVersion != serverVersion)
                        {
                            AlertBox.Show("DD002", ResourceWrapper.LogOnErrorVersionError, ResourceWrapper.LogOnErrorVersionDetail + "\n" + ResourceWrapper.LogOnMessageServerVersion + " : " + serverVersion + "\n" + ResourceWrapper.LogOnMessageDesignerVersion + " : " + designerVersion, null, MessageBoxImage.Error);
                            return;
                        }
                        var token = (Token)UserHandler.Manager.SwitchUser(selectedUser);
                        // Login counts as successful if an ADFS token exists or the token reports
                        // LoginResult "True". Setting Result to true is the only signal the
                        // completed handler acts on.
                        if ((UserHandler.Manager.AdfsToken != null) || (token != null && token.LoginResult == "True"))
                        {
                            UserHandler.Manager.SaveUserInformation();
                            args.Result = true;
                        }
                        else
                        {
                            // Known server status texts map to localized messages. Any other text
                            // keeps this default message.
                            var errorMessage = ResourceWrapper.LogOnErrorMessage1;
                            switch (token.LoginStatusInfo)
                            {
                                case "User not found":
                                    errorMessage = ResourceWrapper.LogOnErrorUserNotFound;
                                    break;
                                case "Invalid password":
                                    errorMessage = ResourceWrapper.LogOnErrorInvalidPassword;
                                    break;
                                case "Invalid email address or password":
                                case "Invalid username or password":
                                    errorMessage = ResourceWrapper.LogOnErrorInvalidUserNamePassword;
                                    break;
                                case "Deleted user":
                                    errorMessage = ResourceWrapper.LogOnErrorDeletedUser;
                                    break;
                                case "Deactivated user":
                                    errorMessage = ResourceWrapper.LogOnErrorDeactivated;
                                    break;
                            }
                            AlertBox.Show(errorMessage, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    catch (Exception exception)
                    {
                        // Every exception is logged before it is sorted into an alert.
                        ExceptionLog.WriteExceptionLog(exception);
                        // && binds tighter than ||, so both alternatives need this HResult. The
                        // message must equal either the fixed text or the localized
                        // InternalServerError text to get the DD004 alert.
                        if (exception.HResult == -2146233088 && exception.Message == "One or more errors occurred." || exception.HResult == -2146233088 && exception.Message == ResourceWrapper.InternalServerError)
                        {
                            AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage,
                                ResourceWrapper.OneOrMoreErrorOccurredDetail, exception, MessageBoxImage.Error);
                        }
                        else
                        {
                            if (exception is WebException webException)
                            {
                                // Only a WebException thrown from inside GetServerVersion with an
                                // HTTP 404 response counts as a version error. Any other exception
                                // falls through to the generic alert below.
                                if (webException.StackTrace.Contains("GetServerVersion") && webException.Response != null && (webException.Response as HttpWebResponse).StatusCode == HttpStatusCode.NotFound)
                                {
                                    AlertBox.ShowError(ResourceWrapper.LogOnErrorVersionError, "");
                                    return;
                                }
                            }
                            AlertBox.Show(exception, MessageBoxImage.Error);
                        }
                    }
                };
                backgroundWorker.RunWorkerCompleted += (obj, args) =>
                {
                    // Result is null when the worker returned early or threw, so the cast only
                    // runs after a successful switch.
                    if (args.Result != null && (bool)args.Result == true)
                    {
                        Dispatcher.Invoke(() =>
                        {
                            // The outgoing user is stored before CurrentUser is overwritten on the
                            // next line. Reversing these two lines would store the new user
                            // instead.
                            mainWindow.CurrentUserDetails = mainWindow.UserInfoViewModel.CurrentUser;
                            mainWindow.UserInfoViewModel.CurrentUser = selectedUser;
                            mainWindow.UserManager.CurrentUser = selectedUser;
                            mainWindow.UpdateUserData(false);
                            mainWindow.LogOnMenu.Header = ResourceWrapper.DashboardDesignerHeaderMenuItemLogOff;
                            mainWindow.FetchUserGroupDataFromServer(true, true);
                            // The server explorer is flagged as changed only for users who are not
                            // Azure AD users.
                            if (mainWindow.UserInfoViewModel != null && mainWindow.UserInfoViewModel.CurrentUser != null && !mainWindow.UserInfoViewModel.CurrentUser.IsAzureAdUser)
                            {
                                mainWindow.ServerExplorerViewModel.IsCurrentUserChanged = true;
                            }
                        }, DispatcherPriority.Background);
                    }
                    // IsBusy is cleared after the dispatcher call is made, on success and on
                    // failure alike.
                    alertBox.IsBusy = false;
                };
                ResourceHandler resourceHandler = (Application.Current.MainWindow as MainWindow).ResourceHandler;
                backgroundWorker.RunWorkerAsync(resourceHandler.OrganizationName == "Syncfusion" ? Assembly.GetExecutingAssembly().GetName().Version.ToString()
                    : resourceHandler.Version);
            }
        }
        #endregion
    }
}
