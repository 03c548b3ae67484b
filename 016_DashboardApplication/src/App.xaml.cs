/*
 * Starts and shuts down the WPF designer application. The constructor initializes the embedded
 * Chromium browser and attaches the global exception handlers. The Startup handler then picks a
 * numbered folder for this instance under the user's application data, applies a culture, and
 * creates and shows the main window. It also routes the first command-line argument to a report
 * path, a decrypted designer link or a data-source payload. A background worker starts the local
 * dashboard service when its port has no listener. Unhandled errors are logged and shown in alert
 * boxes, and on exit the last running copy deletes folders not accessed for more than seven days.
 */
#region Namespaces

using CefSharp;
using log4net;
using Microsoft.Win32;
using Newtonsoft.Json;
using DashboardApplication.Localization;
using DashboardApplication.DesignerLogManager;
using Syncfusion.Server.Base.Encryption;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
#endregion

namespace DashboardApplication
{
    /// <summary>
    /// Application class
    /// </summary>
    /// <seealso cref="System.Windows.Application" />
    /// <seealso cref="System.Windows.Markup.IStyleConnector" />
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public partial class App : Application
    {
        /// <summary>
        /// The dashboard service process
        /// </summary>
        internal static Process dashboardServiceProcess = new Process();

        /// <summary>
        /// The dashboard viewer process
        /// </summary>
        internal static Process dashboardViewerProcess = new Process();
        /// <summary>
        /// The _error timer
        /// </summary>
        public System.Timers.Timer _errorTimer = null;

        /// <summary>
        /// The instance identifier
        /// </summary>
        public int InstanceId = 0;

        /// <summary>
        /// Checks the names under which the web data connectors' metadata adds data sources.
        /// </summary>
        internal DataConnection.MetaDataXmlManager MetaDataXmlManager { get; } = new DataConnection.MetaDataXmlManager();

        /// <summary>
        /// Initializes a new instance of the <see cref="App" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public App()
        {
            // The browser settings are filled in before Cef.Initialize because they take effect
            // only when it is called. The two exception handlers are attached first, so failures
            // during initialization are also reported.
            CefSettings settings = new CefSettings();
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(this.CurrentDomain_UnhandledException);
            Application.Current.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(Current_DispatcherUnhandledException);
            settings.PackLoadingDisabled = true;
            settings.LogSeverity = LogSeverity.Disable;
            bool isInitialized = Cef.Initialize(settings);
            // When initialization fails, a process started as a browser renderer subprocess (its
            // arguments carry --type=renderer) exits at once with code 0. Any other process
            // returns early, so neither the TLS setting nor the Exit handler is applied.
            if (!isInitialized)
            {
                if (Environment.GetCommandLineArgs().Contains("--type=renderer"))
                {
                    Environment.Exit(0);
                }
                return;
            }
           
            // Allows TLS 1.0, 1.1 and 1.2 for every ServicePointManager-based HTTP call made later
            // in this process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Current_Exit runs the old-folder cleanup, so it is attached only after the browser
            // initialized successfully.
            Current.Exit += Current_Exit;
        }

        /// <summary>
        /// Handles the Click event of the ViewLog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ViewLog_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the EventLogs folder of this instance's App_ folder in the shell. The path
                // depends on InstanceId, which App_Startup sets.
                Process.Start(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + this.InstanceId + "\\Logs\\EventLogs");
            }
            catch (Exception ex)
            {
                // If the folder is missing or cannot be opened, the message is shown as
                // information and the exception is logged instead of rethrown.
                DashboardApplication.CustomControls.AlertBox.Show(ex.Message, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                ExceptionLog.WriteExceptionLog(ex, string.Empty);
            }
        }

        /// <summary>
        /// Handles the Startup event of the App control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="StartupEventArgs" /> instance containing the event data.</param>
        /// <exception cref="System.ArgumentException">This exception raised while invalid expression given</exception>
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        private void App_Startup(object sender, StartupEventArgs e)
        {
            // The count of processes with the entry executable's file name includes this one, so a
            // count above 1 means another copy is running. In that case, or when no App_ folder
            // exists yet, a new instance number is taken; otherwise the newest folder's number is
            // reused. Example: with newest folder App_3, a second copy gets 4 and a lone copy gets
            // 3.
            if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)).Count() > 1 || (!IsDirectoryExists()))
            {
                this.InstanceId = this.GetNextMultipleInstanceID();
            }
            else
            {
                this.InstanceId = this.GetLatestInstanceID();
            }

            // The culture is chosen in three steps. A culture saved in the log-on settings file
            // comes first, a culture carried in a designer link on the command line overrides it,
            // and en-US is used when both are empty.
            string cultureName = string.Empty;
            string application_settings = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting + "Dashboard_Culture_Info.dat";
            if (File.Exists(application_settings))
            {
                CultureSerializer cultureSerializer = new CultureSerializer();
                CultureSettings data = cultureSerializer.Deserialize(application_settings);
                cultureName = data.CultureName;
            }

            string urlCultureName = DecryptUserPreferredCulture(e);
            if (!string.IsNullOrEmpty(urlCultureName))
            {
                cultureName = urlCultureName;
            }

            if (string.IsNullOrEmpty(cultureName))
            {
                cultureName = "en-US";
            }

            // Changing the culture 
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(cultureName);
            // Both thread cultures get the same name. A name unknown to .NET makes the CultureInfo
            // constructor throw here, before any window exists.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(cultureName);
            // WPF elements format bound dates and numbers from LanguageProperty rather than from
            // the thread culture. Overriding its default for FrameworkElement makes all elements
            // use the chosen culture.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(
                    XmlLanguage.GetLanguage(
                        System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));

            MainWindow mainWindow = null;
            try
            {
               // The main window receives the instance number. If its constructor throws, the
               // catch still sets the log4net path properties, so the failure is written to this
               // instance's log before shutdown.
               mainWindow = new MainWindow(this.InstanceId);

                // Points the trace log file and the recent-dashboard log folder at this instance's
                // EventLogs folder. Both are set before the first LogEvent call so the entries
                // land there.
                log4net.GlobalContext.Properties["EventLogFilePath"] = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + this.InstanceId + @"\Logs\EventLogs\" + "TraceLog";
                log4net.GlobalContext.Properties["RecentDashboardLogFilePath"] = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + this.InstanceId + @"\Logs\EventLogs\";
                EventLogger.LogMachineDetails();
                EventLogger.LogEvent("MainWindow Constructor is created successsfully.", EventLogger.Module.Application, EventLogger.LogLevel.Debug);
            }
            catch (Exception ex)
            {
                log4net.GlobalContext.Properties["EventLogFilePath"] = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + this.InstanceId + @"\Logs\EventLogs\" + "TraceLog";
                log4net.GlobalContext.Properties["RecentDashboardLogFilePath"] = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + this.InstanceId + @"\Logs\EventLogs\";
                EventLogger.LogMachineDetails();
                EventLogger.LogEvent("An Exception occurred while creating the MainWindow Constructor.", EventLogger.Module.Application, EventLogger.LogLevel.Debug);
                EventLogger.LogExceptions(ex);
                // Shutdown followed by return ends Startup here: no window is shown and the
                // service worker is not started.
                this.Shutdown();
                return;
            }

            // Runs only after the window was constructed. It clears the recent-dashboard log,
            // records the start and applies the logging state read from the XML file.
            EventLogger.ClearRecentDashboardLogFileContents();
            EventLogger.LogEvent("Dashboard Designer Application Started", EventLogger.Module.Application);
            EventLogger.SetLoggingStateBasedOnXmlFile();
            // WPF sets Application.MainWindow to the first window created, which is the window
            // built above. Its ResourceHandler supplies the organization name used to recognise
            // link prefixes below.
            ResourceHandler resource = (Application.Current.MainWindow as MainWindow).ResourceHandler;
            mainWindow.ViewModel.EventAggregator = Model.Common.PrismEvent.EventInstance.EventAggregator;
            if (e.Args.Length != 0)
            {
                // The first argument is URL-unescaped before matching. A designer link is
                // decrypted by the main window, and any argument without the data-source prefix is
                // taken as a report path as it stands. Either result is stored in
                // Properties["ArgumentFileName"]; data-source links are handled at the end of this
                // method.
                string argumentFileName = System.Uri.UnescapeDataString(e.Args[0]);
                ExceptionLog.WriteInformationToExceptionLog("Dashboard Report Opened:" + argumentFileName.ToString());
                EventLogger.LogEvent(argumentFileName + "is opened by double clicking", EventLogger.Module.Application);
                string dashboardReportPath = string.Empty;
                // This match is case-sensitive and may occur anywhere in the argument, while the
                // data-source check below ignores case.
                if (argumentFileName.Contains(resource.OrganizationName.ToLowerInvariant() + "dashboarddesigner:"))
                {
                    dashboardReportPath = mainWindow.DecryptDesignerArgument(argumentFileName);
                    this.Properties["ArgumentFileName"] = dashboardReportPath;
                }
                else if (argumentFileName.IndexOf(resource.OrganizationName.ToLowerInvariant() + "Datasource:", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    dashboardReportPath = argumentFileName;
                    this.Properties["ArgumentFileName"] = dashboardReportPath;
                }
            }

            try
            {
                // A failure while showing the window is logged but does not stop startup; user
                // details, the server list and the service worker still run.
                mainWindow.Show();
                EventLogger.LogEvent("MainWindow of the Dashboard Designer is successsfully displayed.", EventLogger.Module.Application, EventLogger.LogLevel.Debug);
            }
            catch (Exception ex)
            {
                EventLogger.LogEvent("An Exception occurred while Displaying the MainWindow of the Dashboard Designer.", EventLogger.Module.Application, EventLogger.LogLevel.Debug);
                EventLogger.LogExceptions(ex);
            }

            // Loads the logged-in user's details, which the server-list check below depends on.
            mainWindow.GetLoggedUserDetails();

            // Adds the current user's server with its credentials only when its name is not
            // already in DashboardServerInformation. This avoids a duplicate entry, and the server
            // explorer is then refreshed from the updated list.
            if (mainWindow.UserInfoViewModel.CurrentUser != null && mainWindow.UserInfoViewModel.CurrentUser.Server != null &&
                mainWindow.UserInfoViewModel.CurrentUser != null && mainWindow.UserInfoViewModel.CurrentUser.Server != null &&
                mainWindow.DashboardServerInformation.All(i => i.ServerName != mainWindow.UserInfoViewModel.CurrentUser.Server))
            {
                mainWindow.DashboardServerInformation.Add(new DashboardApplication.DesignLayout.ViewModel.ServerExplorerCollection()
                {
                    ServerName = mainWindow.UserInfoViewModel.CurrentUser.Server,
                    UserName = mainWindow.UserInfoViewModel.CurrentUser.UserName,
                    Password = mainWindow.UserInfoViewModel.CurrentUser.Password
                });
                mainWindow.ServerExplorerViewModel.UpdateServerExplorerList(mainWindow.DashboardServerInformation);
            }

            // The service check runs on a BackgroundWorker so that reading settings and querying
            // TCP listeners does not block the UI thread during startup.
            BackgroundWorker batchWorker = new BackgroundWorker();
            batchWorker.DoWork += delegate (object obj, DoWorkEventArgs args)
            {

                // The listener check happens only while the tracked dashboardServiceProcess is not
                // running. The saved settings file is looked up in the App_ folder named from the
                // main window's InstanceGuid.
                if (!DashboardApplication.ViewModel.MainWindowViewModel.IsRunning(dashboardServiceProcess))
                {
                    try
                    {
                        string dashboardServicePath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + @"App_" + mainWindow.InstanceGuid + @"\DashboardServiceSetting.xml";
                        Serialization.DashboardServicePreviewSettings dashboardServicePreviewSettings = new Serialization.DashboardServicePreviewSettings();
                        if (File.Exists(dashboardServicePath))
                        {
                            dashboardServicePreviewSettings = Serialization.DashboardServiceSerialization.Deserialize(dashboardServicePath);  // From App Data deserialise the saved Dashboard Service settings

                            // The service is started when the saved settings list no instances or
                            // when nothing listens on the port of the saved ServiceUrl. Any
                            // process already listening on that port counts as running.
                            if (dashboardServicePreviewSettings.DashboardServiceInstances.Count == 0 || !GetAvailablePorts(dashboardServicePreviewSettings.ServiceUrl))
                            {
                                mainWindow.DashboardDesigner.StartDashboardService();
                            }
                        }
                        else
                        {
                            // Without a saved settings file, the built-in local default URL is
                            // checked the same way.
                            if (!GetAvailablePorts("http://localhost:3002"))
                            {
                                mainWindow.DashboardDesigner.StartDashboardService();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged and not rethrown, so a failed start does not surface
                        // as a worker error.
                        ExceptionLog.WriteExceptionLog(ex);
                    }
                }
            };


            batchWorker.RunWorkerCompleted += delegate (object obj, RunWorkerCompletedEventArgs args)
            {
            };

            // RunWorkerAsync returns at once, so the data-source handling below can run before the
            // service check finishes.
            batchWorker.RunWorkerAsync();

            if (e.Args.Length != 0)
            {
                // Data-source links are found in the raw, not unescaped, first argument with an
                // ordinal case-insensitive search. They are decoded by DeserializeParameters and
                // handed to the main window.
                if (e.Args[0].IndexOf(resource.OrganizationName.ToLowerInvariant() + "Datasource:", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    mainWindow.LoadDashboardDatasources(App.DeserializeParameters(e.Args[0]));
                }
            }
        }

        /// <summary>
        /// Gets the next multiple instance identifier.
        /// </summary>
        /// <returns>The next instance identifier</returns>
        private int GetNextMultipleInstanceID()
        {
            // Returns one more than the number after App_ in the most recently created App_
            // folder, or 1 when there is none. Example: App_5 created after App_7 gives 6, because
            // the order is by creation time, not by number. An unparsable suffix leaves instanceId
            // at 0, giving 1.
            bool isDirectoryExists = this.IsDirectoryExists();
            if (isDirectoryExists)
            {
                string commonFolderPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard;
                DirectoryInfo dirInfo = new DirectoryInfo(commonFolderPath);
                if (Directory.Exists(commonFolderPath))
                {
                    DirectoryInfo[] diArray = dirInfo.GetDirectories().Where(i => i.Name.Contains("App_")).OrderByDescending(p => p.CreationTime).ToArray();
                    // Splitting on App_ puts the text after the first App_ at index 1; "App_5"
                    // splits into an empty string and "5".
                    var instaneName = diArray[0].Name.Split(new string[] { "App_" }, StringSplitOptions.None);
                    int instanceId = 0;
                    int.TryParse(instaneName[1], out instanceId);
                    return instanceId + 1;
                }
            }

            return 1;
        }

        /// <summary>
        /// Gets the available ports.
        /// </summary>
        /// <param name="viewerUrl">The viewer URL.</param>
        /// <returns>The bool value</returns>
        internal static bool GetAvailablePorts(string viewerUrl)
        {
            // Returns true when an active TCP listener on this machine already uses the URL's
            // port, and false when the port is free. Example: a URL ending in :3002 checks port
            // 3002, and a URL without a port checks the scheme default, such as 80 for http. A
            // malformed URL makes the Uri constructor throw.
            Uri uriAddress = new Uri(viewerUrl);
            int port = uriAddress.Port;

            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] tcpConnInfoArray = ipGlobalProperties.GetActiveTcpListeners();
            List<int> portArray = tcpConnInfoArray.Select(p => p.Port).ToList();

            if (portArray.Contains(port))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the latest instance identifier.
        /// </summary>
        /// <returns>The latest instance</returns>
        private int GetLatestInstanceID()
        {
            // Same folder lookup as GetNextMultipleInstanceID, but it returns the newest App_
            // folder's number itself. An unparsable suffix yields 0, and 1 is returned when no
            // App_ folder exists.
            bool isDirectoryExists = this.IsDirectoryExists();
            if (isDirectoryExists)
            {
                string commonFolderPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard;
                DirectoryInfo dirInfo = new DirectoryInfo(commonFolderPath);
                if (Directory.Exists(commonFolderPath))
                {
                    DirectoryInfo[] diArray = dirInfo.GetDirectories().Where(i => i.Name.Contains("App_")).OrderByDescending(p => p.CreationTime).ToArray();
                    var instaneName = diArray[0].Name.Split(new string[] { "App_" }, StringSplitOptions.None);
                    int instanceId = 0;
                    int.TryParse(instaneName[1], out instanceId);
                    return instanceId;
                }
            }

            return 1;
        }

        /// <summary>
        /// Unhandled Exception
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="UnhandledExceptionEventArgs" /> instance containing the event data.</param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Handles exceptions that no other handler caught, on any thread. After logging and
            // alerting, the open dashboard is serialized through Dispatcher.Invoke, because window
            // objects may only be used on the UI thread; the exception log is written last.
            EventLogger.ParameterDictionary.Clear();
            EventLogger.LogExceptions(e.ExceptionObject as Exception);
            DashboardApplication.CustomControls.AlertBox.Show(e.ExceptionObject as Exception, MessageBoxImage.Error);
            this.Dispatcher.Invoke(() =>
            {
                MainWindow window = this.MainWindow as MainWindow;
                if (window != null && window.DashboardDesigner.CurrentDashboardReport != null)
                {
                    window.DashboardDesigner.SerializeDashboard(true);
                }
            });

            ExceptionLog.WriteExceptionLog(e.ExceptionObject as Exception);
        }

        /// <summary>
        /// Determines whether [is directory exists].
        /// </summary>
        /// <returns>The bool value based on checking</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private bool IsDirectoryExists()
        {
            // Returns true only when the common folder exists and contains at least one subfolder
            // whose name includes App_.
            string commonFolderPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard;
            DirectoryInfo dirInfo = new DirectoryInfo(commonFolderPath);
            if (Directory.Exists(commonFolderPath))
            {
                DirectoryInfo[] diArray = dirInfo.GetDirectories().OrderByDescending(p => p.CreationTime).ToArray();
                if (diArray.Any(i => i.Name.Contains("App_")) != true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Dispatcher exceptions.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DispatcherUnhandledExceptionEventArgs" /> instance containing the event data.</param>
        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // When an error timer exists, reporting is deferred. With no main window, a fresh
            // one-shot timer replaces it and logs and shows the error one second later. With a
            // main window, a running timer is stopped and started again, which restarts its delay.
            if (_errorTimer != null)
            {
                if (Application.Current.MainWindow == null)
                {
                    // AutoReset false makes Elapsed fire once per Start.
                    _errorTimer = new System.Timers.Timer(1000); //delay of 1 second
                    _errorTimer.AutoReset = false; //make it fire only once
                    _errorTimer.Elapsed += new ElapsedEventHandler((s, eventArgs) =>
                    {
                        EventLogger.ParameterDictionary.Clear();
                        EventLogger.LogExceptions(e.Exception);
                        DashboardApplication.CustomControls.AlertBox.Show(e.Exception, MessageBoxImage.Error);
                    });
                }
                else if (_errorTimer.Enabled)
                {
                    _errorTimer.Stop();
                }

                _errorTimer.Start();
            }
            else
            {
                // Without a timer, the error is logged first and then shown according to its
                // HResult. One listed HResult whose message mentions an invalid column gets the
                // invalid-column alert DD017, and the other gets the one-or-more-errors alert
                // DD004. Any other error is shown only when a main window exists, with text from
                // GetExceptionMessage.
                EventLogger.ParameterDictionary.Clear();
                EventLogger.LogExceptions(e.Exception);

                if (e.Exception.HResult == -2146232060 && e.Exception.Message.Contains("Invalid column"))
                {
                    DashboardApplication.CustomControls.AlertBox.Show("DD017", ResourceWrapper.InValidColumnName, e.Exception.Message + "\n" + ResourceWrapper.InvalidColumnDetail, e.Exception, MessageBoxImage.Error);
                }
                else if (e.Exception.HResult == -2146233088)
                {
                    DashboardApplication.CustomControls.AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, e.Exception, MessageBoxImage.Error);
                }
                else if (Application.Current != null && Application.Current.MainWindow != null)
                {
                    DashboardApplication.CustomControls.AlertBox.Show(e.Exception, App.GetExceptionMessage(e.Exception), MessageBoxImage.Error);
                }

                ExceptionLog.WriteExceptionLog(e.Exception);
                // Marking the exception handled keeps WPF from ending the application after it is
                // reported.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gets the exception message.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <returns>The appropriate exception message</returns>
        public static string GetExceptionMessage(Exception ex)
        {
            string message = string.Empty;
            // Matches on the exact runtime type name, so subclasses fall to the default message.
            // Example: a FileNotFoundException gives the unsupported-file text. An
            // AggregateException gives the one-or-more-errors text with the listed HResult and the
            // generic text otherwise.
            switch (ex.GetType().ToString())
            {
                case "System.IO.FileNotFoundException":
                    message = ResourceWrapper.DashboardUnsupportedFileOpenMessage;
                    break;
                case "System.AggregateException":
                    if (ex.HResult == -2146233088)
                    {
                        message = ResourceWrapper.OneOrMoreErrorOccurredMessage;
                        break;
                    }

                    message = ResourceWrapper.ExceptionMessage;
                    break;
                default:
                    message = ResourceWrapper.ExceptionMessage;
                    break;
            }

            return message;
        }

        /// <summary>
        /// Handles the Exit event of the Current control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ExitEventArgs" /> instance containing the event data.</param>
        private void Current_Exit(object sender, ExitEventArgs e)
        {
            // Only the last running copy, where the count of 1 is this process, cleans old
            // folders, so folders of copies still running are left in place.
            if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)).Count() == 1)
            {
                CleanUpOlderInstances();
            }

            EventLogger.LogEvent("Dashboard Designer Application is  exited", EventLogger.Module.Application);
        }

        /// <summary>
        /// Cleanups the older instances.
        /// </summary>
        private static void CleanUpOlderInstances()
        {
            // Deletes, with all contents, each subfolder of the common folder whose last access is
            // more than seven days before the current UTC time, whether named App_ or not. The
            // first failure ends the loop and is logged. The finally block always logs the count
            // deleted so far, for example 2 when the third deletion throws.
            string commonFolderPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard;
            int deletedItem = 0;
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(commonFolderPath);

                foreach (DirectoryInfo di in dirInfo.GetDirectories())
                {
                    // TimeSpan(7, 0, 0, 0) is seven days; because the comparison is strict, a
                    // folder accessed exactly seven days ago is kept.
                    if ((DateTime.UtcNow - di.LastAccessTimeUtc) > (new TimeSpan(7, 0, 0, 0)))
                    {
                        Directory.Delete(di.FullName, true);
                        deletedItem++;
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionLog.WriteExceptionLog(e, string.Empty);
            }
            finally
            {
                EventLogger.ParameterDictionary.Clear();

                EventLogger.LogEvent("7 or more days old application instances were cleaned before exiting the application and the deleted folders count is: " + deletedItem, EventLogger.Module.Application);
            }
        }

        /// <summary>
        /// Deserializes the data source parameters passed as an argument.
        /// </summary>
        /// <param name="encryptedString">The encryptedstring.</param>
        /// <returns>Dataconnection information</returns>
        private static DashboardReportDetails DeserializeParameters(string encryptedString)
        {
            // Strings of 21 or more characters lose their first 21 characters before Base64
            // decoding, and shorter strings are decoded whole. The bytes are read as UTF-8 JSON
            // into DashboardReportDetails, and text that is not valid Base64 makes Convert throw a
            // FormatException.
            string desEncryptedString = string.Empty;
            if (encryptedString.Length >= 21)
            {
                desEncryptedString = encryptedString.Substring(21);
                return JsonConvert.DeserializeObject<DashboardReportDetails>(Encoding.UTF8.GetString(Convert.FromBase64String(desEncryptedString)));
            }

            return JsonConvert.DeserializeObject<DashboardReportDetails>(Encoding.UTF8.GetString(Convert.FromBase64String(encryptedString)));
        }

        /// <summary>
        /// Decrypts the user preferred culture.
        /// </summary>
        /// <param name="e">The <see cref="StartupEventArgs" /> instance containing the event data</param>
        /// <returns>User Preferred culture.</returns>
        public static string DecryptUserPreferredCulture(StartupEventArgs e)
        {
            // Reads only a first argument that contains the fixed designer link prefix. It drops
            // the first 28 characters, the length of that prefix, decrypts the rest with
            // TokenCryptography and parses it as a JSON string dictionary. A missing
            // userPreferredCulture key throws KeyNotFoundException; any other argument yields an
            // empty string, so App_Startup keeps the saved or default culture.
            if (e.Args.Length != 0 && e.Args[0].Contains("syncfusiondashboarddesigner:"))
            {
                string encryptedString = e.Args[0];
                string desEncryptedString = string.Empty;
                if (encryptedString.Length >= 28)
                {
                    desEncryptedString = encryptedString.Substring(28);
                }

                string decryptedString = new TokenCryptography().Decrypt(desEncryptedString);
                Dictionary<string, string> parameterData = JsonConvert.DeserializeObject<Dictionary<string, string>>(decryptedString);
                return parameterData["userPreferredCulture"];
            }

            return string.Empty;
        }
    }
}
