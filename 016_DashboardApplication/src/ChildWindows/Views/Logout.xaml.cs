/*
 * Lets the user switch accounts from the LogOff menu, following the same worker flow as the
 * LogOnIcon control. The menu is enabled only when more than one user is saved. The server version
 * comes from UserHandler.Manager instead of a new UserManager. Exceptions are classified in a
 * different order. The busy state is cleared before the main window update, and the server
 * explorer is always flagged as changed.
 */
#pragma warning disable CA1031
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.Model.Common;
using Syncfusion.DashboardDesigner.Security.Model;
namespace DashboardApplication.ChildWindows.Views
{
    /// <summary>
    /// Interaction logic for LogOff.xaml
    /// </summary>
    public partial class LogOff : UserControl
    {
        public UserInformationViewModel UserInfoViewModel
        {
            get => _userInfoViewModel;
            set => _userInfoViewModel = value;
        }

        private UserInformationViewModel _userInfoViewModel;

        /// <summary>
        /// Field initializers run before the constructor, so this main window reference is ready
        /// before InitializeComponent.
        /// </summary>
        private readonly MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
        public LogOff()
        {
            // Uses the view model instance shared by the main window.
            UserInfoViewModel = (Application.Current.MainWindow as MainWindow).UserInfoViewModel;
            InitializeComponent();
            LogOffMenuitem.DataContext = UserInfoViewModel;
            // This is evaluated once, at construction. With one saved user the menu is disabled;
            // with two or more it is enabled.
            LogOffMenuitem.IsEnabled = UserInfoViewModel.UserDetails.Count > 1;
            if (UserInfoViewModel != null)
            {
                // Each generated child item gets one UserInformation as its DataContext, which is
                // how the click handler finds the chosen user.
                LogOffMenuitem.ItemsSource = UserInfoViewModel.UserDetails;
            }
            // Click bubbles up from the generated child items, so this single handler serves all
            // of them.
            LogOffMenuitem.Click += LogoutMenuitem_Click;
        }

        /// <summary>
        /// Clearing CurrentUser on the shared view model leaves no user selected.
        /// </summary>
        private void LogoutCurrentUser(object sender, RoutedEventArgs e)
        {
            UserInfoViewModel.CurrentUser = null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void LogoutMenuitem_Click(object sender, RoutedEventArgs e)
        {
            // The top item's DataContext is the view model, so clicking it gives null and the
            // handler returns at once.
            var menuItem = e.OriginalSource as MenuItem;
            var selectedUser = menuItem.DataContext as UserInformation;
            if (selectedUser == null) return;
            {
                // The alert stays busy, with no abort button, until the completed handler clears
                // it.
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
                        // The server version is read through the shared manager for the selected
                        // user's server. The designer version arrives as the worker argument.
                        var serverVersion = UserHandler.Manager.GetServerVersion(selectedUser.Server);
                        string designerVersion = (string)args.Argument;

                        // Exact string comparison. On a mismatch the DD002 alert is shown and
                        // Result stays null, so the completed handler only clears the busy state.
                        if (serverVersion != designerVersion)
                        {
                            AlertBox.Show("DD002", ResourceWrapper.LogOnErrorVersionError, ResourceWrapper.LogOnErrorVersionDetail + "\n" + ResourceWrapper.LogOnMessageServerVersion + " : " + serverVersion + "\n" + ResourceWrapper.LogOnMessageDesignerVersion + " : " + designerVersion, null, MessageBoxImage.Error);
                            return;
                        }
                        // Success needs an ADFS token or a token whose LoginResult is "True".
                        // Setting Result to true is what triggers the main window update.
                        var token = (Token)UserHandler.Manager.SwitchUser(selectedUser);
                        if (UserHandler.Manager.AdfsToken != null || token != null && token.LoginResult == "True")
                        {
                            UserHandler.Manager.SaveUserInformation();
                            args.Result = true;
                        }
                        else
                        {
                            // Known server status texts map to localized messages. Unrecognized
                            // texts keep this default.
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
                        // Every exception is logged before it is classified.
                        ExceptionLog.WriteExceptionLog(exception);

                        // WebExceptions are checked first. A 404 response thrown from inside
                        // GetServerVersion is reported as a version error.
                        if (exception is WebException webException)
                        {
                            if (webException.StackTrace.Contains("GetServerVersion") && webException.Response != null && (webException.Response as HttpWebResponse).StatusCode == HttpStatusCode.NotFound)
                            {
                                AlertBox.ShowError(ResourceWrapper.LogOnErrorVersionError, "");
                                return;
                            }
                        }
                        else if (exception.HResult == -2146233088 && exception.Message == "One or more errors occurred.")
                        {
                            // Reached only by non-web exceptions that have this HResult and this
                            // exact message.
                            AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage,
                                ResourceWrapper.OneOrMoreErrorOccurredDetail, exception, MessageBoxImage.Error);
                        }
                        else if (exception.HResult == -2146233088 && exception.Message.Equals(ResourceWrapper.LogOnErrorInvalidPassword, StringComparison.OrdinalIgnoreCase))
                        {
                            // A message that matches the localized invalid-password text, ignoring
                            // case, is shown as it is.
                            AlertBox.Show(exception.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            AlertBox.Show(exception, MessageBoxImage.Error);
                        }
                    }
                };
                // The busy state is cleared first, before any main window update is queued.
                backgroundWorker.RunWorkerCompleted += (obj, args) =>
                {
                    alertBox.IsBusy = false;
                    if (args.Result != null && (bool)args.Result)
                    {
                        Dispatcher.Invoke(() =>
                        {
                            // The outgoing user is stored before CurrentUser is replaced. The
                            // order of these two lines matters.
                            mainWindow.CurrentUserDetails = mainWindow.UserInfoViewModel.CurrentUser;
                            mainWindow.UserInfoViewModel.CurrentUser = selectedUser;
                            mainWindow.UserManager.CurrentUser = selectedUser;
                            mainWindow.UpdateUserData(false);
                            mainWindow.LogOnMenu.Header = ResourceWrapper.DashboardDesignerHeaderMenuItemLogOff;
                            mainWindow.FetchUserGroupDataFromServer(true, true);
                            // Unlike the LogOnIcon control, this sets the flag without checking
                            // for an Azure AD user.
                            mainWindow.ServerExplorerViewModel.IsCurrentUserChanged = true;
                        }, DispatcherPriority.Background);
                    }
                };
                ResourceHandler resourceHandler = (Application.Current.MainWindow as MainWindow).ResourceHandler;
                // If the organization name equals the fixed string, the executing assembly's
                // version is sent; otherwise the resource handler's Version is sent.
                backgroundWorker.RunWorkerAsync(resourceHandler.OrganizationName == "Syncfusion" ? Assembly.GetExecutingAssembly().GetName().Version.ToString()
                    : resourceHandler.Version);
            }
        }
    }
}
