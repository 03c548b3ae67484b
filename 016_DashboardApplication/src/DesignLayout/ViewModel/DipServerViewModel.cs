/*
 * Backs the dialog that connects to a DIP server: its bindable text and option properties raise
 * change notifications, and two commands handle the Escape key and the log-on button. Log-on
 * validates the input on the calling thread, then a BackgroundWorker copies the values into a
 * DipServerLogin view model, a ConnectionParameters object and the main window's shared
 * UserInformation. The worker's completion handler checks UserInformation against the main
 * window's list of known servers. For a new entry it adds the entry, fetches the data source,
 * registers the server and refreshes the explorer list. Escape and a successful log-on both end by
 * setting IsClose, and a failure undoes the list addition and shows an error.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DashboardApplication.DesignLayout.ViewModel
{
    public class DipServerViewModel : ViewModelBase
    {
        private string _restURL;

        public string RestURL
        {
            get { return _restURL; }
            set
            {
                _restURL = value;
                OnPropertyChanged("RestURL");
            }
        }

        private string _userName;

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                OnPropertyChanged("UserName");
            }
        }

        private string _azureAccessKey;

        public string AzureAccessKey
        {
            get { return _azureAccessKey; }
            set
            {
                _azureAccessKey = value;
                OnPropertyChanged("AzureAccessKey");
            }
        }

        private string _password;

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        private bool _isClose;

        public bool IsClose
        {
            get { return _isClose; }
            set
            {
                _isClose = value;
                OnPropertyChanged("IsClose");
            }
        }
        /// <summary>
        /// Holds the string from the last data-source fetch. It is overwritten on each successful
        /// registration and keeps its old value when a log-on is rejected or fails.
        /// </summary>
        public string Json = string.Empty;
        public RelayCommand DipLogOnCommand { get; set; }
        public RelayCommand PreviewKeyDownCommand { get; set; }
        /// <summary>
        /// Captured once, when the view model is constructed. The cast yields null if the
        /// application's main window is not a MainWindow.
        /// </summary>
        private MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
        private DIPAuthenticationType _authenticationType;

        public DIPAuthenticationType AuthenticationType
        {
            get { return _authenticationType; }
            set
            {
                _authenticationType = value;
                OnPropertyChanged("AuthenticationType");
            }
        }


        /// <summary>
        /// Wires both commands to private handlers, so the view only binds to the command
        /// properties.
        /// </summary>
        public DipServerViewModel()
        {
            DipLogOnCommand = new RelayCommand(DipLogOnCommandExecute);
            PreviewKeyDownCommand = new RelayCommand(PreviewKeyDownExecution);
        }

        /// <summary>
        /// The command parameter is expected to be the key event itself. Any other object, and
        /// every key except Escape, is ignored.
        /// </summary>
        private void PreviewKeyDownExecution(object obj)
        {
            KeyEventArgs key = obj as KeyEventArgs;
            if (key != null)
            {
                switch (key.Key)
                {
                    case Key.Escape:
                        IsClose = true;
                        break;
                    default:
                        break;
                }
            }
        }

        private void DipLogOnCommandExecute(object obj)
        {
            // Details go into the logger's parameter dictionary before LogEvent is called. For
            // user name and password only their emptiness is recorded, never the values.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Rest URL", RestURL);
                EventLogger.ParameterDictionary.Add("Authentication Type", Convert.ToString(AuthenticationType));
                if (string.IsNullOrEmpty(UserName))
                    EventLogger.ParameterDictionary.Add("Is User Name Empty", "Yes");
                if (string.IsNullOrEmpty(Password))
                    EventLogger.ParameterDictionary.Add("Is Password Empty", "Yes");
                EventLogger.LogEvent("DIP Server Login button clicked", EventLogger.Module.ServerExplorer);
            }
            // Validation runs before any worker or waiting box is created, so a rejected input
            // only shows an alert. User name and password are required only for HttpBasic; every
            // other authentication type needs just the URL.
            if (string.IsNullOrEmpty(RestURL))
            {
                AlertBox.Show("URL must not be empty", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Yes, MessageBoxOptions.None);
                return;
            }
            if (string.IsNullOrEmpty(UserName) && AuthenticationType == DIPAuthenticationType.HttpBasic)
            {
                AlertBox.Show("Username must not be empty", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Yes, MessageBoxOptions.None);
                return;
            }
            if (string.IsNullOrEmpty(Password) && AuthenticationType == DIPAuthenticationType.HttpBasic)
            {
                AlertBox.Show("Password must not be empty", "Dashboard", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Yes, MessageBoxOptions.None);
                return;
            }
            DipServerLogin login = new DipServerLogin();
            ConnectionParameters param = new ConnectionParameters();
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            // The waiting box opens busy with its abort button hidden. Each exit path of the
            // completion handler below sets IsBusy back to false.
            WaitingBox = new AlertBox { AbortButton = { Visibility = Visibility.Collapsed }, IsBusy = true, WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLogOn, WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleLogOn };
            // DoWork only copies values. An exception here is logged and swallowed, and the
            // completion handler still runs with whatever was copied.
            backgroundWorker.DoWork += (obje, args) =>
            {
                try
                {

                    login.ViewModel.RestURL = RestURL;

                    login.ViewModel.AuthenticationType = AuthenticationType;
                    login.ViewModel.UserName = UserName;
                    login.ViewModel.Password = Password;
                    login.ViewModel.AzureAccessKey = AzureAccessKey;
                    param.Url = RestURL;
                    param.UserName = UserName;
                    param.Password = Password;
                    param.AzureAccessKey = AzureAccessKey;
                    mainWindow.UserInformation.ServerName = RestURL;
                    mainWindow.UserInformation.UserName = UserName;
                    mainWindow.UserInformation.Password = Password;
                    mainWindow.UserInformation.Type = ServerExplorerType.DipServer;
                    mainWindow.UserInformation.AuthenticationType = AuthenticationType;
                    param.AuthenticationType = (int)AuthenticationType;
                }
                catch (Exception ex)
                {
                    ExceptionLog.WriteExceptionLog(ex, null, "DipLogOnCommandExecute");
                }
            };
            // BackgroundWorker raises this on the thread that called RunWorkerAsync, normally the
            // UI thread here, so the handler can update the window and its lists.
            backgroundWorker.RunWorkerCompleted += (objec, args) =>
            {
                try
                {
                    // For each known entry, this passes if the server names differ ignoring case,
                    // or if the login is authenticated and the user name or password differs after
                    // lower-casing. Example: existing entry HostA with user a; a new HttpBasic
                    // login to hosta with user b passes and is added. The same server with
                    // NoAuthentication matches any existing entry for that server and goes to the
                    // alert branch.
                    if (mainWindow.DashboardServerInformation.All(i => (i.ServerName.ToLower(CultureInfo.InvariantCulture) != mainWindow.UserInformation.ServerName.ToLower(CultureInfo.InvariantCulture))
                        || (AuthenticationType != DIPAuthenticationType.NoAuthentication && (i.UserName ?? string.Empty).ToLower(CultureInfo.InvariantCulture) != (mainWindow.UserInformation.UserName ?? string.Empty).ToLower(CultureInfo.InvariantCulture)
                        || (AuthenticationType != DIPAuthenticationType.NoAuthentication && (i.Password ?? string.Empty).ToLower(CultureInfo.InvariantCulture) != (mainWindow.UserInformation.Password ?? string.Empty).ToLower(CultureInfo.InvariantCulture)))))
                    {
                        // The entry is added before the fetch, so the catch block below has to
                        // remove it if the fetch or registration throws.
                        mainWindow.DashboardServerInformation.Add(mainWindow.UserInformation.Clone());
                        // Any type other than NoAuthentication, not only HttpBasic, is fetched and
                        // registered with HttpBasic.
                        if (login.ViewModel.AuthenticationType != DIPAuthenticationType.NoAuthentication)
                        {
                            Json = mainWindow.ServerExplorerViewModel.GetDataSourceAsync(param.Url, param.UserName, param.Password, DIPAuthenticationType.HttpBasic);
                            mainWindow.ServerExplorerViewModel.AddNewDIPServer(Json, param.Url, param.UserName, param.Password, DIPAuthenticationType.HttpBasic);
                        }
                        else
                        {
                            Json = mainWindow.ServerExplorerViewModel.GetDataSourceAsync(param.Url, param.UserName, param.Password, DIPAuthenticationType.NoAuthentication);
                            mainWindow.ServerExplorerViewModel.AddNewDIPServer(Json, param.Url, param.UserName, param.Password, DIPAuthenticationType.NoAuthentication);
                        }
                        WaitingBox.IsBusy = false;
                        // The explorer list is rebuilt from the full server list after the new
                        // server is registered. Setting IsClose then raises the same notification
                        // the Escape handler uses.
                        mainWindow.ServerExplorerViewModel.UpdateServerExplorerList(mainWindow.DashboardServerInformation);
                        IsClose = true;
                    }
                    else if (mainWindow.DashboardServerInformation.Count <= 0)
                    {
                        mainWindow.DashboardServerInformation.Add(mainWindow.UserInformation.Clone());
                        if (login.ViewModel.AuthenticationType != DIPAuthenticationType.NoAuthentication)
                        {
                            Json = mainWindow.ServerExplorerViewModel.GetDataSourceAsync(param.Url, param.UserName, param.Password, DIPAuthenticationType.HttpBasic);
                            mainWindow.ServerExplorerViewModel.AddNewDIPServer(Json, param.Url, param.UserName, param.Password, DIPAuthenticationType.HttpBasic);
                        }
                        else
                        {
                            Json = mainWindow.ServerExplorerViewModel.GetDataSourceAsync(param.Url, param.UserName, param.Password, DIPAuthenticationType.NoAuthentication);
                            mainWindow.ServerExplorerViewModel.AddNewDIPServer(Json, param.Url, param.UserName, param.Password, DIPAuthenticationType.NoAuthentication);
                        }
                        WaitingBox.IsBusy = false;
                        mainWindow.ServerExplorerViewModel.UpdateServerExplorerList(mainWindow.DashboardServerInformation);
                        IsClose = true;
                    }
                    else
                    {
                        // Duplicate connection: only the alert is shown and the busy state
                        // cleared. IsClose is left unchanged, so the entered values stay available
                        // for correction.
                        AlertBox.Show(ResourceWrapper.ServerExplorerSameUserAlreadyExist, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                        WaitingBox.IsBusy = false;
                    }
                }
                catch (Exception ex)
                {
                    /* If the login fails, remove values that was added for the addition of next DIP connection */
                    var serverInfo = mainWindow.DashboardServerInformation.Where(i => i.ServerName == mainWindow.UserInformation.Clone().ServerName
                                                                          && ((i.AuthenticationType == DIPAuthenticationType.NoAuthentication && i.UserName == null)
                                                                          || i.UserName == mainWindow.UserInformation.Clone().UserName)
                                                                          && ((i.AuthenticationType == DIPAuthenticationType.NoAuthentication && i.ServerName == null)
                                                                          || i.ServerName == mainWindow.UserInformation.Clone().ServerName)
                                                                          && i.Password == mainWindow.UserInformation.Password).ToList();
                    // Removes every entry that matches the current server, user and password,
                    // which undoes the Add made before the failing call, so a retry with the same
                    // settings is not rejected as a duplicate.
                    foreach (var server in serverInfo) mainWindow.DashboardServerInformation.Remove(server);
                    ExceptionLog.WriteExceptionLog(ex, null, "DipLogOnCommandExecute");
                    // The error alert receives the exception itself along with the summary and
                    // detail texts.
                    AlertBox.Show("DD021", ResourceWrapper.DIPServerLoginFailed, ResourceWrapper.DIPServerLoginFailedDetail, ex, MessageBoxImage.Error);
                    WaitingBox.IsBusy = false;
                }

            };

            // Starts DoWork on a thread-pool thread and returns at once; the results arrive only
            // through the completion handler.
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Set on each log-on attempt, so it always refers to the waiting box of the latest
        /// attempt.
        /// </summary>
        internal AlertBox WaitingBox { get; set; }
        /// <summary>
        /// Clears the four text inputs, and each assignment raises its change notification.
        /// AuthenticationType, IsClose and Json are left as they are.
        /// </summary>
        public void Reset()
        {
            UserName = string.Empty;
            Password = string.Empty;
            RestURL = string.Empty;
            AzureAccessKey = string.Empty;
        }
    }
}
