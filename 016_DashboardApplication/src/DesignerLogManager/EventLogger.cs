/*
 * Writes the designer's diagnostic events through log4net, using a shared parameter dictionary to
 * carry the structured details of each event. Callers fill ParameterDictionary. SetLogModule then
 * serializes it to indented JSON in the global "Parameter" property, next to the "Module" name.
 * LogEvent or RecentDashboardLogEvent writes the message and clears the dictionary, so every event
 * starts empty. Two named loggers are used: "EventLogger" for the trace log and "RecentDashboard"
 * for snapshots of loaded widgets, layouts, settings and data sources. The on/off state lives both
 * in logger levels (Debug or Off) and in an XML settings file that is read at startup and
 * rewritten on change.
 */
namespace DashboardApplication.DesignerLogManager
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Windows;
    using log4net;
    using log4net.Appender;
    using log4net.Config;
    using log4net.Core;
    using log4net.Repository.Hierarchy;
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Dashboard;
    /// <summary>
    /// Logger class
    /// </summary>
    public static class EventLogger
    {
        /// <summary>
        /// Enum holds the Log level
        /// </summary>
        public enum LogLevel
        {
            /// <summary>
            /// Informational logging
            /// </summary>
            Info,

            /// <summary>
            /// Debugging purpose logging
            /// </summary>
            Debug,

            /// <summary>
            /// Error logging
            /// </summary>
            Error,

            /// <summary>
            /// Waring logging
            /// </summary>
            Warn,

            /// <summary>
            /// Critical logging
            /// </summary>
            Critical,

            /// <summary>
            /// Alert logging
            /// </summary>
            Alert,

            /// <summary>
            /// Fatal logging
            /// </summary>
            Fatal,

            /// <summary>
            /// Log4net default debug logging
            /// </summary>
            Log4Net_Debug,

            /// <summary>
            /// Notice logging
            /// </summary>
            Notice,

            /// <summary>
            /// Emergency logging
            /// </summary>
            Emergency,

            /// <summary>
            /// Severe logging
            /// </summary>
            Severe
        }

        /// <summary>
        /// Module enum holds the possible logging areas
        /// </summary>
        public enum Module
        {
            /// <summary>
            /// Dashboard designer logging
            /// </summary>
            Application,

            /// <summary>
            /// Dashboard designer logging
            /// </summary>
            DashboardDesign,

            /// <summary>
            /// Data Logging
            /// </summary>
            DataDesign,

            /// <summary>
            /// Control Designer logging
            /// </summary>
            ControlDesign,
            
            /// <summary>
            /// Initial filter window logging
            /// </summary>
            InitialFilterWindow,

            /// <summary>
            /// Expression editor logging
            /// </summary>
            ExpressionEditor,

            /// <summary>
            /// Join editor logging
            /// </summary>
            JoinEditor,

            /// <summary>
            /// Preview grid logging
            /// </summary>
            PreviewGrid,

            /// <summary>
            /// MainWindow logging
            /// </summary>
            MainWindow,

            /// <summary>
            /// Expandertool box logging
            /// </summary>
            ExpanderToolBox,

            /// <summary>
            /// Designer canvas logging
            /// </summary>
            DesignCanvas,

            /// <summary>
            /// Dashboard parameter logging
            /// </summary>
            DashboardParameter,

            /// <summary>
            /// Exception Log
            /// </summary>
            Exception,

            /// <summary>
            /// Widget property
            /// </summary>
            WidgetProperty,

            /// <summary>
            /// User account management in DD
            /// </summary>
            UserAccount,

            /// <summary>
            /// User filter
            /// </summary>
            UserFilter,

            /// <summary>
            /// Schedule Settings
            /// </summary>
            ScheduleSettings,

            /// <summary>
            /// Server explorer
            /// </summary>
            ServerExplorer,

            /// <summary>
            /// Custom sorting editor
            /// </summary>
            CustomSorting,

            /// <summary>
            /// Raw data 
            /// </summary>
            RawData,

            /// <summary>
            /// Filter panel
            /// </summary>
            FilterPanel,
            
            /// <summary>
            /// Grid Summary Row Editor
            /// </summary>
            GridSummaryRowEditor,

            /// <summary>
            /// Dashboard Settings
            /// </summary>
            DashboardSettings,

            /// <summary>
            /// App Preferences
            /// </summary>
            AppPrefrences,

            /// <summary>
            /// Logging details like machine details... in DataBinding file of datasource
            /// </summary>
            DataSource,

            /// <summary>
            /// Bin creation and removal
            /// </summary>
            CreateBin,

            /// <summary>
            /// Logs related to relationship manager
            /// </summary>
            RelationshipManager
        }

        /// <summary>
        /// Log instance
        /// </summary>
        public static readonly ILog EventLog;

        /// <summary>
        /// Recent dashboard log instance
        /// </summary>
        public static readonly ILog RecentDashboardLog;

        /// <summary>
        /// Location where the log file is going to  be saved
        /// </summary>
        public static string OutputLogFilePath;

        /// <summary>
        /// Location where the recent dashboard log file is going to  be saved
        /// </summary>
        public static string RecentDashboardLogFilePath;

        /// <summary>
        /// Dictionary that holds the logging parameters
        /// </summary>
        public static Dictionary<string, string> ParameterDictionary;

        /// <summary>
        /// Log settings file path
        /// </summary>
        public static string LogSettingsFilePath;

        /// <summary>
        /// Static constructor of calls the log4net and other initialization
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static EventLogger()
        {
            //// Create RecentDashboard log instance
            RecentDashboardLog = LogManager.GetLogger("RecentDashboard");

            // These defaults point straight into the dashboard folder under roaming application
            // data. Both branches below replace them, so only the branch taken decides the final
            // values.
            OutputLogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard;
            RecentDashboardLogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard;
            ParameterDictionary = new Dictionary<string, string>();
            // The settings file sits in its own folder. CreateLogSettingsFile rebuilds that folder
            // from the same ApplicationData path plus constant, so the two expressions must stay
            // in step.
            LogSettingsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting + "EventLog.xml";
            // The static constructor runs once per process, so whichever branch runs first fixes
            // these paths for the process lifetime. When the main window exists, its InstanceGuid
            // names an "App_" folder, giving each running designer its own Logs\EventLogs folder.
            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                // OutputLogFilePath ends in the "TraceLog" stem that CreateNewLogFile extends with
                // a timestamp. RecentDashboardLogFilePath ends in a separator, so a file name can
                // be appended directly.
                OutputLogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\Logs\\EventLogs\\TraceLog";
                RecentDashboardLogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\Logs\\EventLogs\\";                
            }
            else
            {
                // With no application or main window yet, Guid.Empty replaces the instance id. All
                // processes that reach this branch therefore share one folder.
                OutputLogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + Guid.Empty.ToString() + "\\Logs\\EventLogs\\TraceLog";
                RecentDashboardLogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + Guid.Empty.ToString() + "\\Logs\\EventLogs\\";                
            }

            // Create log instance
            EventLog = LogManager.GetLogger("EventLogger");
           
            // Set log file path
            SetEventLogFilePath();

            // Configure log4net
            ConfigureLog4Net();
        }

        /// <summary>
        /// Configure log4net based on default configs defined in log4net.config file
        /// </summary>
        public static void ConfigureLog4Net()
        {
            // BasicConfigurator.Configure adds a console appender with a simple layout to the root
            // logger. It runs after the XML configuration, so this output is added on top of
            // whatever the configuration file set up.
            BasicConfigurator.Configure();
        }

        /// <summary>
        /// Set the Event log file path
        /// </summary>
        public static void SetEventLogFilePath()
        {
            // No path is assigned here. XmlConfigurator.Configure loads the log4net section of the
            // application's configuration file, which is where the appenders and their file paths
            // come from.
            XmlConfigurator.Configure();
        }

        /// <summary>
        /// Get the Event log file path
        /// </summary>
        /// <returns>Event log file path</returns>
        public static string GetEventLogFilePath()
        {
            // Only appenders attached directly to the root logger are searched. The first
            // FileAppender supplies the path; RollingFileAppender counts because it derives from
            // FileAppender. An empty string means none is attached.
            var fileAppender = ((Hierarchy)LogManager.GetRepository()).Root.Appenders.OfType<FileAppender>().FirstOrDefault();
            if (fileAppender == null)
            {
                return string.Empty;
            }

            return fileAppender.File;
        }

        /// <summary>
        /// Log machine details
        /// </summary>
        internal static void LogMachineDetails()
        {
            // The dictionary is cleared first because Add throws on a key that is already present,
            // and an earlier caller may have left entries behind.
            ParameterDictionary.Clear();
            ParameterDictionary.Add("OS Version", Environment.OSVersion.ToString());
            ParameterDictionary.Add("Current Culture", System.Threading.Thread.CurrentThread.CurrentCulture.ToString());
            ParameterDictionary.Add("Current TimeZone", TimeZone.CurrentTimeZone.StandardName);
            ParameterDictionary.Add("System Datetime Format", System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
            ParameterDictionary.Add("Is 64 Bit", Environment.Is64BitOperatingSystem.ToString());
            ParameterDictionary.Add("version", Environment.Version.ToString());
            // The CPU name is read from processor 0's registry key. If the key or its
            // ProcessorNameString value is missing, the "ProcesserName" entry is left out and the
            // event is still written.
            RegistryKey key = Registry.LocalMachine.OpenSubKey("Hardware\\Description\\System\\CentralProcessor\\0", RegistryKeyPermissionCheck.ReadSubTree);

            if (key != null)
            {
                if (key.GetValue("ProcessorNameString") != null)
                {
                    ParameterDictionary.Add("ProcesserName", key.GetValue("ProcessorNameString").ToString());
                }
            }

            // SetLogModule serializes the collected entries into the Parameter property. LogEvent
            // then writes the message, repeats that serialization itself while logging is enabled,
            // and clears the dictionary.
            SetLogModule(EventLogger.Module.Application);
            LogEvent("Machine Details", EventLogger.Module.Application);
        }

        /// <summary>
        /// Clear recent dashboard log file contents
        /// </summary>
        internal static void ClearRecentDashboardLogFileContents()
        {
            // An absent file stays absent. An existing one is truncated to zero length, not
            // deleted, so its path stays valid.
            if (File.Exists(RecentDashboardLogFilePath + "RecentDashboardReport.log"))
            {
                File.WriteAllText(RecentDashboardLogFilePath + "RecentDashboardReport.log", string.Empty);
            }
        }

        /// <summary>
        /// Set the logging module
        /// </summary>
        /// <param name="module">module</param>
        /// <param name="parameter">parameter</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static void SetLogModule(Module module, string parameter)
        {
           // This overload is for callers that already hold a parameter string. The string is
           // stored unchanged rather than built from ParameterDictionary, and the dictionary is
           // not cleared.
           GlobalContext.Properties["Module"] = module.ToString();
           GlobalContext.Properties["Parameter"] = parameter;
           BasicConfigurator.Configure();
        }

        /// <summary>
        /// Set the log module
        /// </summary>
        /// <param name="module">module</param>
        private static void SetLogModule(Module module)
        {
           // Global context properties apply to every event logged afterwards by either logger.
           // Until the next call, both the trace log and the recent-dashboard log report this
           // module and this snapshot of the dictionary.
           GlobalContext.Properties["Module"] = module.ToString();
           GlobalContext.Properties["Parameter"] = GetJsonFormatParameterString();
           BasicConfigurator.Configure();
        }

        /// <summary>
        /// Get the logging json formatted parameter
        /// </summary>
        /// <returns>Json formatted parameter</returns>
        public static string GetJsonFormatParameterString()
        {            
            // Produces indented JSON of the current entries; an empty dictionary serializes as {}.
            return JsonConvert.SerializeObject(ParameterDictionary, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        /// <summary>
        /// Toggle event logging
        /// </summary>
        /// <param name="isLog">Logging state</param>
        public static void ToggleEventLogging(bool isLog)
        {
            // The two entries describe the transition from the caller's point of view. True
            // records Disabled to Enabled and false records Enabled to Disabled, without checking
            // the actual current state.
            ParameterDictionary.Clear();
            ParameterDictionary.Add("Old Logging State", isLog ? "Disabled" : "Enabled");
            ParameterDictionary.Add("New Logging State", isLog ? "Enabled" : "Disabled");
            SetLogModule(EventLogger.Module.Application);
            // Order matters here. When turning logging off, the event is written while levels are
            // still on; when turning it on, it is written only after the levels are raised.
            // Otherwise LogEvent's enabled check would drop the message in both cases. The
            // EventLogger level must be exactly Debug for GetCurrentEventLoggingState to read it
            // back as enabled.
            if (!isLog)
            {
                LogEvent("Event Logging state Changed", EventLogger.Module.Application);
            }
            // Enable / disable EventLogger logging level
            ((Hierarchy)LogManager.GetRepository()).Root.Level = isLog ? Level.Debug : Level.Off;

            // Enable / disable log logging level
            ((Logger)LogManager.GetLogger("EventLogger").Logger).Level = isLog ? Level.Debug : Level.Off;
            ((Logger)LogManager.GetLogger("RecentDashboard").Logger).Level = isLog ? Level.Debug : Level.Off;
            ((Hierarchy)LogManager.GetRepository()).RaiseConfigurationChanged(EventArgs.Empty);
            // RaiseConfigurationChanged above tells repository listeners that the levels changed.
            // On this path the dictionary still holds both state entries, because no LogEvent ran
            // since they were added.
            if (isLog)
            {
                LogEvent("Event Logging state Changed", EventLogger.Module.Application);
            }
        }

        /// <summary>
        /// Log exceptions
        /// </summary>
        /// <param name="exception">Exception to log</param>
        /// <param name="queryText">queryText</param>
        internal static void LogExceptions(Exception exception, string queryText = null)
        {
            // All exception details go into the shared dictionary as one event. queryText may be
            // null; "Generated Query" is still added and serializes as a JSON null.
            ParameterDictionary.Clear();
            ParameterDictionary.Add("Exception Message", exception.Message);
            ParameterDictionary.Add("Stacktrace", exception.StackTrace);
            ParameterDictionary.Add("Generated Query", queryText);
            // The inner exception is recorded through ToString, which includes its type, message
            // and stack trace. The whole exception is also serialized by Json.NET just below, so
            // its details appear in two forms.
            if (exception.InnerException != null)
            {
                ParameterDictionary.Add("Innerexception", exception.InnerException.ToString());
            }

            // Serialize entire exception
            ParameterDictionary.Add("Exception serialized", JsonConvert.SerializeObject(exception, Newtonsoft.Json.Formatting.Indented));
      
            // Written under the Exception module at Error level. Every other event in this class
            // uses the Info overload.
            SetLogModule(EventLogger.Module.Exception);
            LogEvent("An exception occurred in the Syncfusion Dashboard Designer application.", EventLogger.Module.Exception, EventLogger.LogLevel.Error);
            ParameterDictionary.Clear();
        }

        /// <summary>
        /// Create log settings file
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void CreateLogSettingsFile()
        {
            // A default settings file is written only on first use. An existing file is left
            // untouched, whatever it contains.
            try
            {
                if (File.Exists(LogSettingsFilePath))
                {
                    return;
                }

                XmlDocument xd = new XmlDocument();
                XmlNode node = xd.CreateElement("EventLogSettings");
                xd.AppendChild(node);
                XmlNode childNode = xd.CreateElement("State");
                // bool.ToString gives "False", the same kind of text
                // GetLoggingStateFromLogSettingsFile compares against true.ToString(). A freshly
                // created file therefore reads back as logging disabled.
                childNode.InnerText = false.ToString();
                node.AppendChild(childNode);
                // The folder is created before saving because XmlDocument.Save needs the directory
                // to exist. Directory.CreateDirectory does nothing if the folder is already there.
                if (!File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting))
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting);
                }

                xd.Save(LogSettingsFilePath);
            }
            catch (Exception exception)
            {
                // Failures are recorded through ExceptionLog and not rethrown, so the caller
                // cannot tell whether the file was written.
                ExceptionLog.WriteExceptionLog(exception, string.Empty);
            }
        }

        /// <summary>
        /// Change log settings xml file
        /// </summary>
        /// <param name="isLog">Logging state</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal static void ChangeLogSettingsFile(bool isLog)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                // A null XmlResolver stops the loader from fetching external DTDs or entities that
                // the file references.
                xd.XmlResolver = null;
                xd.Load(LogSettingsFilePath);
                // The State node is rewritten as "True" or "False". If the node is absent, nothing
                // is saved; a missing or malformed file throws into the catch and leaves the file
                // as it was.
                XmlNode node = xd.SelectSingleNode("//EventLogSettings/State");
                if (node != null)
                {
                    node.InnerText = isLog.ToString();
                    xd.Save(LogSettingsFilePath);
                }
            }
            catch (Exception exception)
            {                
                ExceptionLog.WriteExceptionLog(exception, string.Empty);
            }
        }

        /// <summary>
        /// Set the logging state based on xml file
        /// </summary>
        internal static void SetLoggingStateBasedOnXmlFile()
        {
            // Reads the persisted state and applies it to the loggers. When the state is false,
            // ToggleEventLogging ends with logging off, so the "previous state" message below is
            // not written, though LogEvent still clears the dictionary.
            bool state = GetLoggingStateFromLogSettingsFile();
            ToggleEventLogging(state);
            ParameterDictionary.Clear();
            SetLogModule(EventLogger.Module.Application);
            LogEvent("Event Logging previous state is:" + state.ToString(), EventLogger.Module.Application);
        }

        /// <summary>
        /// Save as Json File
        /// </summary>
        /// <param name="FilePath">Log file path</param>
        /// <returns>Json file path</returns>
        public static string SaveAsJsonFile(string FilePath)
        {
            // Turns a log whose entries are JSON objects into a JSON array. A first line of
            // exactly "{" becomes "[{" and a last line of exactly ", " becomes "]". For example,
            // the lines "{", "\"a\": 1", "}", ", " become "[{", "\"a\": 1", "}", "]".
            if (File.Exists(FilePath))
            {
                string[] lines = File.ReadAllLines(FilePath);
                // An empty file is returned as is, and no JSON copy is written.
                if (lines == null || lines.Count() == 0)
                {
                    return FilePath;
                }

                // Only exact matches are rewritten. A first line with leading spaces, or a last
                // line without the trailing space, is copied unchanged.
                if (lines[0].Equals("{"))
                {
                    lines[0] = "[{";
                }

                if (lines[(lines.Count() - 1)].Equals(", "))
                {
                    lines[(lines.Count() - 1)] = "]";
                }

                // Replace swaps every ".log" occurrence in the path, not only the extension. When
                // the path contains one, the JSON copy is written beside the original, which is
                // left as it is.
                string path = FilePath.Replace(".log", ".json");
                try
                {
                    File.WriteAllLines(path, lines);
                    return path;
                }
                catch (Exception exception)
                {
                    // If writing fails, the original log path is returned so the caller still gets
                    // an existing file.
                    ExceptionLog.WriteExceptionLog(exception, string.Empty);
                    return FilePath;
                }
            }
            else
            {
                return FilePath;
            }
        }

        /// <summary>
        /// Get the current log file path
        /// </summary>
        /// <returns>Log file path</returns>
        public static string GetCurrentEventLogFilePath()
        {
            // Unlike GetEventLogFilePath, this searches every appender in the repository, not just
            // the root logger's, and only RollingFileAppender instances count.
            var currentAppender = (RollingFileAppender)LogManager.GetRepository().GetAppenders().OfType<RollingFileAppender>().FirstOrDefault();
            if (currentAppender == null)
            {
                return string.Empty;
            }

            return currentAppender.File;
        }

        /// <summary>
        /// Get logging state from log settings file
        /// </summary>
        /// <returns>Log settings</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal static bool GetLoggingStateFromLogSettingsFile()
        {
            // Defaults to false: a missing file, a missing State node, any text other than exactly
            // "True", or any exception all yield disabled.
            bool returnValue = false;
            try
            {
                if (!File.Exists(LogSettingsFilePath))
                {
                    // On first run the default file is written with State False, and false is
                    // returned without reading the file back.
                    CreateLogSettingsFile();
                    return false;
                }

                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                xd.Load(LogSettingsFilePath);
                XmlNode node = xd.SelectSingleNode("//EventLogSettings/State");
                if (node != null)
                {
                    // The comparison is ordinal and case-sensitive against "True", so a
                    // hand-edited "true" reads as disabled.
                    if (node.InnerText.Equals(true.ToString()))
                    {
                        returnValue = true;
                    }
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.WriteExceptionLog(exception, string.Empty);
            }

            return returnValue;
        }

        /// <summary>
        /// Generate a new log file
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal static void CreateNewLogFile()
        {
            
            string currentFileName = "";
            string newFileName = "";

            // The first rolling file appender in the repository is the one redirected. Its current
            // file name is kept so it can be restored if switching fails.
            var appender = (RollingFileAppender)LogManager.GetRepository().GetAppenders().OfType<RollingFileAppender>().FirstOrDefault();
            // Logging is forced on so the switch is recorded even when the user has it off. The
            // original state is restored at the end.
            bool isLogEnabled = GetCurrentEventLoggingState();
            if (!isLogEnabled)
            {
                //// Enable the logging
                ToggleEventLogging(true);
            }

            try
            {
                if (appender != null)
                {
                    // Get the current file path
                    currentFileName = appender.File;
                }

                DateTime d = DateTime.Now;
                // A new name is built only when the current file name contains an underscore. It
                // is OutputLogFilePath followed by "_<month
                // name>_<dd>_<yyyy>_<HH>_<mm>_<ss>_.log", so a switch at 14:05:09 ends in
                // "_14_05_09_.log". The month name follows the current culture. Two switches in
                // the same second produce the same name.
                if (!string.IsNullOrEmpty(currentFileName) && currentFileName.Contains("_"))
                {

                    ////For Uniquelness of Log file - guid is generated at the time of Application startup and persistted loged will be created in an application instance specific folder 
                    newFileName = OutputLogFilePath + "_" + d.ToString("MMMM") + "_" + d.ToString("dd") + "_" + d.ToString("yyyy")
                        + "_" + d.ToString("HH") + "_" + d.ToString("mm") + "_" + d.ToString("ss") + "_" + ".log";
                }

                // Set the new file path
                appender.File = newFileName;
                // This event is written before ActivateOptions, so it still goes to the old file.
                // ActivateOptions then closes the current file and opens the new path.
                ParameterDictionary.Clear();
                ParameterDictionary.Add("Current File Name", currentFileName);
                ParameterDictionary.Add("New File Name", newFileName);
                SetLogModule(EventLogger.Module.Application);
                LogEvent("The EventLog output file will be changed", EventLogger.Module.Application);
                appender.ActivateOptions();
            }
            catch (Exception exception)
            {
                // On failure the appender is pointed back at the old file and reactivated. A new
                // file, if one was named, is deleted, and the failure is logged with both names.
                ExceptionLog.WriteExceptionLog(exception, string.Empty);
                if (appender != null)
                {
                    appender.File = currentFileName;
                    appender.ActivateOptions();
                }

                if (!string.IsNullOrEmpty(newFileName))
                {
                    File.Delete(newFileName);
                }
                ParameterDictionary.Clear();
                ParameterDictionary.Add("Current File Name", currentFileName);
                ParameterDictionary.Add("New File Name", newFileName);
                SetLogModule(EventLogger.Module.Application);
                LogEvent("An error occurred while trying to change the EventLog output file , so old file will be continued for for logging...", EventLogger.Module.Application);
            }
            
            // After either path, machine details and the old and new names are written into
            // whichever file is now active.
            LogMachineDetails();
            ParameterDictionary.Clear();
            ParameterDictionary.Add("Old File Name", currentFileName);
            ParameterDictionary.Add("New File Name", newFileName);
            SetLogModule(EventLogger.Module.Application);
            LogEvent("The EventLog output file is changed successfully", EventLogger.Module.Application);
            
            // Logging is switched back off only if it was off on entry. ToggleEventLogging(false)
            // writes its own state-change event before disabling.
            if (!isLogEnabled)
            {
                //// Disable the logging
                ToggleEventLogging(false);
            }
        }

        /// <summary>
        /// Get log state (Enabled / Disabled)
        /// </summary>
        /// <returns>Logging status</returns>
        internal static bool GetCurrentEventLoggingState()
        {
            // Reads the named logger's own level, not its effective level. Only an explicit Debug
            // counts as enabled, so a null level inherited from the root reads as disabled.
            return ((Logger)LogManager.GetLogger("EventLogger").Logger).Level == Level.Debug;
        }

        /// <summary>
        /// Log the event
        /// </summary>
        /// <param name="eventInformation">Event info</param>
        /// <param name="module">Module</param>
        /// <param name="level">Log level</param>
        internal static void LogEvent(string eventInformation, EventLogger.Module module, EventLogger.LogLevel level)
        {
            // Log only if the logging state is enabled
            if ((EventLog.IsDebugEnabled) || (EventLog.IsInfoEnabled))
            {
                // The gate uses the trace logger's levels. While logging is off nothing is
                // written, but the dictionary is still cleared below, so entries gathered for a
                // suppressed event never reach the next one.
                SetLogModule(module);
                // LogLevel has more values than the log4net methods used here. Critical, Alert,
                // Fatal, Log4Net_Debug, Notice, Emergency and Severe all fall to the default
                // branch and are written at Info.
                switch (level)
                {
                    case EventLogger.LogLevel.Info:
                        EventLog.Info(eventInformation);
                        break;
                    case EventLogger.LogLevel.Error:
                        EventLog.Error(eventInformation);
                        break;
                    case EventLogger.LogLevel.Debug:
                        EventLog.Debug(eventInformation);
                        break;
                    case EventLogger.LogLevel.Warn:
                        EventLog.Warn(eventInformation);
                        break;
                    default:
                        EventLog.Info(eventInformation);
                        break;
                }
            }

            ParameterDictionary.Clear();
        }

        /// <summary>
        /// Log the event at Information level
        /// </summary>
        /// <param name="eventInformation">Event description</param>
        /// <param name="module">Logging module</param>
        public static void LogEvent(string eventInformation, EventLogger.Module module)
        {            
            // Uses the same gate and cleanup as the three-argument overload, always writing at
            // Info level.
            if ((EventLog.IsDebugEnabled) || (EventLog.IsInfoEnabled))
            {
                SetLogModule(module);
                EventLog.Info(eventInformation);
            }
           
            ParameterDictionary.Clear();
        }

        /// <summary>
        /// Widget information to log
        /// </summary>
        /// <param name="widget">Widget to log</param>
        internal static void LogRecentWidgetInformation(Report widget)
        {
            // Gated on the recent-dashboard logger's own level. When it is off, nothing is added,
            // so no widget is serialized only to be discarded.
            if (RecentDashboardLog.IsDebugEnabled)
            {
                // The widget is serialized whole, with reference loops skipped. The key joins
                // "[Widget]" and the item's name. RecentDashboardLogEvent clears the dictionary
                // right after, so each call writes one widget per event.
                ParameterDictionary.Add("[Widget]" + widget.DashboardItem.Name,
                    JsonConvert.SerializeObject(widget, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                RecentDashboardLogEvent("Loading widgets", EventLogger.Module.MainWindow);
            }
        }

         /// <summary>
         /// Layout information to log
         /// </summary>
         /// <param name="dashboardLayout">Dashboard layout to log</param>        
         internal static void LogRecentDashboardLayoutInformation(DashboardLayout dashboardLayout)
         {
             // A null layout is skipped without writing any event.
             if (RecentDashboardLog.IsDebugEnabled)
             {
                 if (dashboardLayout != null)
                 {
                     ParameterDictionary.Add("Dashboard" + dashboardLayout.Title,
                         JsonConvert.SerializeObject(dashboardLayout, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                     RecentDashboardLogEvent("Loading dashboard layout", EventLogger.Module.MainWindow);
                 }
             }
         }

        /// <summary>
        /// Settings information to log
        /// </summary>
        /// <param name="settingsWithTitle">Settings to log</param>        
        internal static void LogRecentDashboardSettingsInformation(SettingsWithTitle settingsWithTitle)
        {
            if (RecentDashboardLog.IsDebugEnabled)
            {
                // Each setting gets its own numbered key: "Dashboard Settings0", "Dashboard
                // Settings1" and so on. The event is written even when there are no settings,
                // carrying an empty parameter set.
                if (settingsWithTitle != null && settingsWithTitle.SettingCollection != null && settingsWithTitle.SettingCollection.Count > 0)
                {
                    for (int itr = 0; itr < settingsWithTitle.SettingCollection.Count; itr++)
                    {
                        ParameterDictionary.Add("Dashboard Settings" + itr,
                            JsonConvert.SerializeObject(settingsWithTitle.SettingCollection[itr], new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                        
                    }
                }

                RecentDashboardLogEvent("Settings Information", EventLogger.Module.Application);
            }
        }

        /// <summary>
        /// Datasource information to Log
        /// </summary>
        /// <param name="datasource">Datasource to log</param>
        internal static void LogRecentDataSourceInformation(DataSource datasource)
        {
            // Requires both a non-null data source and an enabled recent-dashboard logger.
            // Everything about the source is collected into one event.
            if (datasource != null && RecentDashboardLog.IsDebugEnabled)
            {
                ParameterDictionary.Add("DataSource", datasource.Name);
                if (datasource.ConnectionProperties != null)
                {
                    ParameterDictionary.Add("ConnectionType", datasource.ConnectionProperties.ConnectionType.ToString());
                    ParameterDictionary.Add("ConnectionOption", Convert.ToString(datasource.ConnectionProperties.ConnectOption));
                    ParameterDictionary.Add("IsQueryMode", Convert.ToString(datasource.ConnectionProperties.IsQueryMode));
                    ParameterDictionary.Add("QueryText", Convert.ToString(datasource.ConnectionProperties.QueryText));
                    ParameterDictionary.Add("Table/View Name", datasource.ConnectionProperties.TableName.ToString());
                }

                ParameterDictionary.Add("Description", datasource.Description);
                if (datasource.InitialFilters != null && datasource.InitialFilters.Count > 0)
                {
                    ParameterDictionary.Add("Initial Filters",
                        JsonConvert.SerializeObject(datasource.InitialFilters, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                }

                if (datasource.UserFilters != null && datasource.UserFilters.Count > 0)
                {
                    ParameterDictionary.Add("User filters",
                    JsonConvert.SerializeObject(datasource.UserFilters, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                }

                if (datasource.PublishSettings != null)
                {
                    ParameterDictionary.Add("PublishSettings", JsonConvert.SerializeObject(datasource.PublishSettings, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                }

                ParameterDictionary.Add("Version", datasource.Version);
                ParameterDictionary.Add("Temp Connection Type", datasource.TempConnectionType.ToString());
                ParameterDictionary.Add("Temp Odbc Type", datasource.TempOdbcDbmsServerType.ToString());
                if (datasource.LiveConnectionProperties != null)
                {
                    ParameterDictionary.Add("Live connection properties", JsonConvert.SerializeObject(datasource.LiveConnectionProperties, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                }
                if (datasource.TableRelationshipInformation != null)
                {
                    ParameterDictionary.Add("Table relationship information", JsonConvert.SerializeObject(datasource.TableRelationshipInformation, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                }

                if (datasource.TreeViewSchemaInfo != null && datasource.TreeViewSchemaInfo.Count > 0)
                {
                    foreach (var dataSourceTable in datasource.TreeViewSchemaInfo)
                    {
                        // Each schema table becomes its own entry keyed by "[DataSource] " plus
                        // its caption. Dictionary.Add throws on a repeated key, so two tables with
                        // the same caption stop the method before the event is written.
                        ParameterDictionary.Add("[DataSource] " + dataSourceTable.Caption,
                            JsonConvert.SerializeObject(dataSourceTable, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    }
                }

                RecentDashboardLogEvent("Loading a Datasource", EventLogger.Module.MainWindow);
            }
        }

        /// <summary>
        /// Logs recent dashboard event
        /// </summary>
        /// <param name="eventInformation">Information of the event to be logged</param>
        /// <param name="module">Module related to the event</param>
        public static void RecentDashboardLogEvent(string eventInformation, EventLogger.Module module)
        {
            // The gate checks the trace logger, not RecentDashboardLog. ToggleEventLogging sets
            // both loggers to the same level, so they normally agree. Module and parameters go
            // into the global properties before the Info call so the entry carries them.
            if (EventLog.IsDebugEnabled || EventLog.IsInfoEnabled)
            {
                SetLogModule(module);                                
                RecentDashboardLog.Info(eventInformation);
            }

             // Cleared whether or not the event was written, as in LogEvent, so the next event
             // starts from an empty dictionary.
             ParameterDictionary.Clear();
        } 
    }
}
