/*
 * Opens a saved dashboard package from disk and formats schedule descriptions for refresh timers.
 * The open path first extracts the package into TempDir. If the last extracted file name contains
 * Settings.xml, it loads the data sources and every dashboard layout from the deserialized
 * parameters. Otherwise, for .sydx or .sydw, it reads Dashboard.xml and DataSources.xml as streams
 * into the stream fields. All UI work is marshalled through Dispatcher.Invoke, and a closing
 * dispatcher block that both branches reach restores the data source selection, selected dashboard
 * and window title. The two static helpers build readable recurrence text from TimeSettings, with
 * GetWeekTimerString feeding the weekly case.
 */
using DashboardApplication.ChildWindows;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace DashboardApplication
{
#pragma warning disable 1591

    public partial class MainWindow : ChromelessWindow, IDisposable
    {
        #region OpenDashboardFunctionality
        /// <summary>
        /// This method will open a saved dashboard package from the computer.
        /// </summary>
        /// <param name="zipFilePath">zip file path</param>
        /// <param name="extension">extension</param>
        /// <param name="dashboardLayout">selected dashboard layout</param>
        /// <param name="dashboardSettings">dashboard settings</param>
        /// <param name="token">cancellation token</param>
        internal void OpenDashboardFromComputer(string zipFilePath, string extension, Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardLayout dashboardLayout, DashboardSettings dashboardSettings, CancellationToken token)
        {
            // The path goes into the logger's parameter dictionary before LogEvent, so that event
            // is recorded with the file path attached.
            EventLogger.ParameterDictionary.Add("Filepath", zipFilePath);
            EventLogger.LogEvent("Opening a dashboard from computer", EventLogger.Module.MainWindow);
            // The recent log is emptied first, so the dashboard and data source details logged
            // later in this method describe only this package.
            ClearRecentLogFileContents();
            var fileName = zipFilePath;
            Syncfusion.Dashboard.Base.Serialization.Dashboard.SettingsWithTitle settingsWithTitle = null;
            // The package is extracted into this folder; the file listing below and the Dashboards
            // subfolder are both read from it.
            String finalSaveLocation = EnvironmentFolder + @"TempDir\";
            string UniqueImagePath = EnvironmentFolder + @"Images\";
            // The whole Images folder, and everything in it, is removed before the new package is
            // extracted.
            if (Directory.Exists(UniqueImagePath))
                Directory.Delete(UniqueImagePath, true);
            DashboardSerializableParameters serializableParameter =
                new DashboardSerializableParameters();
            try
            {
                // Both temp locations are emptied before extraction, so the directory listing that
                // follows sees only files from this package.
                ClearTempDirectory();
                DashboardDesigner.ClearTempDirectorySQLLite();
                // The organizer takes the empty parameter object, the zip path and the extraction
                // folder; DeserializeDashboardPackageObjects returns the filled parameters, which
                // replace the empty instance.
                DashboardOrganizer dashboardOrganizer = new DashboardOrganizer(serializableParameter, zipFilePath, finalSaveLocation);
                serializableParameter = dashboardOrganizer.DeserializeDashboardPackageObjects();

            }
            catch (ThreadAbortException)
            {
                // A thread abort ends the open quietly, with no alert shown.
                return;
            }
            catch (Exception exception)
            {
                // Each failure is logged first. A message containing the assembly-load text shows
                // alert DD008, and any other failure shows the unsupported-file alert DD003.
                // Either way the method returns before any dashboard state is touched.
                ExceptionLog.WriteExceptionLog(exception, null);
                if (exception.Message.Contains("Could not load file or assembly"))
                {
                    CustomControls.AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, exception, MessageBoxImage.Error);
                }
                else
                {
                    CustomControls.AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, exception, MessageBoxImage.Error);
                }
                return;
            }
            // Only the last path returned is used: it is split on the directory separator so that
            // its bare file name can be tested. An empty folder leaves fileNames null.
            string[] files = Directory.GetFiles(finalSaveLocation);
            string[] fileNames = null;
            if (files.Length != 0)
            {
                fileNames = files[files.Length - 1].Split(Path.DirectorySeparatorChar);
            }

            // A last file name containing Settings.xml selects the package path. Without it, only
            // a .sydx or .sydw extension selects the legacy path. Any other extension goes
            // straight to the closing dispatcher block.
            if (fileNames != null && fileNames[fileNames.Length - 1].Contains("Settings.xml"))
            {
                settingsWithTitle = new Syncfusion.Dashboard.Base.Serialization.Dashboard.SettingsWithTitle();
                settingsWithTitle = serializableParameter.Settings;
                // An incompatible version or a web-version package returns before any collection
                // is cleared or data source is loaded.
                if (!IsCompatibleVersion(settingsWithTitle))
                {
                    return;
                }
                if (IsWebVersion(settingsWithTitle))
                {
                    return;
                }
                EventLogger.LogRecentDashboardSettingsInformation(settingsWithTitle);
                // Dispatcher.Invoke runs the action synchronously on the UI thread, so the
                // dashboard collection is cleared before data sources are loaded below.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    if (this.DesignerTab.DashboardContainer.DashboardCollection != null)
                    {
                        this.DesignerTab.DashboardContainer.DashboardCollection.Clear();
                    }
                    if (this.DashboardDesigner != null)
                    {
                        // The open's empty dashboard (AddDashboard) is already listed under this name: it takes the first title.
                        dashboardDisplayNames[this.DashboardDesigner.CurrentDashboardReport.DashboardName] = settingsWithTitle.TitleDescriptionCollection[0].Title;
                    }
                }));
                // Each dashboard report in the package is extracted as its own file under this
                // subfolder.
                var dashboardPath = Path.Combine(finalSaveLocation, "Dashboards\\");
                if (this.dataSourceCollection != null)
                {
                    this.dataSourceCollection = null;
                }
                try
                {
                    dataSourceCollection = serializableParameter.DataSources.ToList();
                    foreach (var dataSource in dataSourceCollection)
                    {
                        EventLogger.LogRecentDataSourceInformation(dataSource);
                    }
                    // The user-filter login check runs only when the package has at least one data
                    // source. A false result returns, and the finally block still disposes the
                    // streams.
                    if (dataSourceCollection != null && dataSourceCollection.Count > 0)
                    {
                        if (!CheckUserFilterWithLogin(dataSourceCollection)) return;
                    }
                    LoadDataSources(dataSourceCollection, true, false, null, token);
                    // The overall collection refers to the same list that was just loaded.
                    OverAllDatasourceCollection = dataSourceCollection;
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                        {
                            // Only relational data source names not already in the view model are
                            // added, so reopening a package adds no duplicate entries.
                            foreach (var relationalDs in DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Where(item => !this.ViewModel.RelationDataSources.Contains(item.Key)))
                            {
                                ViewModel.RelationDataSources.Add(relationalDs.Key);
                            }

                            UpdateDashboardCollection();
                            // This return leaves only the lambda. The outer method still runs its
                            // finally block and the closing dispatcher block.
                            if (token!=null && token.IsCancellationRequested) return;

                            // The report files are sorted by full path, so the dictionary below is
                            // filled in path order.
                            var files1 =
                           Directory.GetFiles(dashboardPath).ToList().OrderBy(i => i).ToList();


                            // Each key is the file name up to its first dot, mapped to the full
                            // path; for example "Sales.xml" gives the key "Sales". Two files with
                            // the same part before the dot make Dictionary.Add throw.
                            dashboardReports = new Dictionary<string, string>();

                            foreach (string x in files1)
                            {
                                string query = x.Split(Path.DirectorySeparatorChar).Last();
                                dashboardReports.Add(query.Split('.')[0], x);
                            }

                            // SettingCollection and TitleDescriptionCollection are read at the
                            // same index as DashboardLayouts, so each must have at least as many
                            // entries as there are layouts.
                            for (int i = 0; i < serializableParameter.DashboardLayouts.Count; i++)
                            {
                                // The first layout is loaded into the current designer. Each later
                                // index is added as a new tab, using that index's title and Id.
                                if (i == 0)
                                {
                                    // Layout ids store the GUID with dashes replaced by
                                    // underscores, so the setting's Id is converted the same way
                                    // before matching; "aa-bb" becomes "aa_bb". If nothing
                                    // matches, FirstOrDefault yields a null layout.
                                    Guid temp = serializableParameter.Settings.SettingCollection[i].Id;
                                    dashboardLayout =
                                        serializableParameter.DashboardLayouts.FirstOrDefault(
                                            i1 =>
                                                i1.DashboardId.Equals(temp.ToString().Replace("-", "_")));
                                    // The package name is the zip file name without folder or
                                    // extension; "C:\x\Sales.sydx" gives "Sales". It later becomes
                                    // the window title prefix.
                                    PackageName = Path.GetFileNameWithoutExtension(fileName);
                                    LoadDashboardLayoutFromStream(serializableParameter.Settings.SettingCollection[0],
                                        serializableParameter, dashboardLayout, token);
                                    // Cancellation is checked again after the first, possibly
                                    // long, layout load, before any properties are migrated.
                                    if (token != null && token.IsCancellationRequested) return;
                                    ReplaceOldPropertiesValuesToNewProperties(dashboardLayout);
                                    _isDashboardReportOpened = false;
                                    // The first dashboard's report entry is removed by its
                                    // DashboardName only when the designer is not marked partially
                                    // loaded; a partially loaded designer keeps the entry.
                                    if (!this.DashboardDesigner.isPartiallyLoaded)
                                    {
                                        dashboardReports.Remove(
                                            serializableParameter.Settings.TitleDescriptionCollection[0].DashboardName);
                                    }
                                    // After loading, the current report takes its Id and
                                    // DashboardName from the first setting.
                                    this.DashboardDesigner.CurrentDashboardReport.Id = temp;
                                    this.DashboardDesigner.CurrentDashboardReport.DashboardName =
                                        serializableParameter.Settings.SettingCollection[i].DashboardName;
                                }
                                else
                                {
                                    // GetDashboardName is called with an empty string before each
                                    // further dashboard is added as a tab.
                                    GetDashboardName(string.Empty);
                                    AddTabbedDashboard(
                                        settingsWithTitle.TitleDescriptionCollection[i].Title,
                                        settingsWithTitle.SettingCollection[i].Id);
                                }
                            }
                            // The global filter panel is filled once, after every layout has been
                            // loaded or added.
                            LoadGlobalFilterPanelItems();
                        }));
                }
                catch (ThreadAbortException)
                {
                    // A thread abort returns silently; the finally block below still disposes the
                    // streams.
                    return;
                }
                catch (Exception exception)
                {
                    // A message containing the assembly-load text shows DD008. An exception with
                    // this HResult shows its own message when it has no inner exception, and the
                    // connection error text when it has one. Every other exception is wrapped as
                    // "Dashboard file corrupted", with the original as its inner exception, for
                    // the unsupported-file alert.
                    ExceptionLog.WriteExceptionLog(exception, null);

                    if (exception.Message.Contains("Could not load file or assembly"))
                    {
                        CustomControls.AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, exception, MessageBoxImage.Error);
                    }
                    else
                    {
                        if (exception.HResult == -2146232060)
                        {
                            if (exception.InnerException == null)
                            {
                                CustomControls.AlertBox.Show(exception.Message, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                            }
                            else
                            {
                                CustomControls.AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, exception, MessageBoxImage.Error);
                            }
                        }
                        else
                        {
                            var exceptionhandle = new Exception("Dashboard file corrupted", exception);
                            CustomControls.AlertBox.Show((Window)null, ResourceWrapper.DashboardUnsupportedFileOpenMessage, exceptionhandle, MessageBoxImage.Error);
                        }
                    }
                    return;
                }
                finally
                {
                    // The finally block runs on every exit from the try, including the early
                    // return after the login check and a successful load.
                    DisposeAllFileStreams();
                }
            }
            else if (extension.Equals(".sydx") || extension.Equals(".sydw"))
            {
                // A .sydw opened from disk, where the temp listing found no files, is handed to
                // the widget opener instead of being read as a legacy dashboard.
                if (isOpenedFromDisk && extension.Equals(".sydw") && (fileNames == null))
                {
                    OpenWidgetByDoubleClick(fileName);
                }
                else
                {
                    // This flag makes the closing dispatcher block convert the legacy refresh
                    // settings; that block then resets it.
                    isOldSydxFile = true;
                    // The legacy layout expects DataSources.xml and Dashboard.xml directly in the
                    // extraction folder, not in subfolders.
                    string dataSourceFilePath = Path.Combine(finalSaveLocation, "DataSources.xml");
                    string dashboadrFilePath = Path.Combine(finalSaveLocation, "Dashboard.xml");
                    using (_dashboardFileStream = new FileStream(dashboadrFilePath, FileMode.Open))
                    {
                        try
                        {
                            // The stream is deserialized as DashboardSettings; the as-cast yields
                            // null when the XML produces a different type.
                            dashboardSettings = xmlDashboardSettingsSerializer.Deserialize(_dashboardFileStream) as DashboardSettings;
                            ReplaceOldPropertiesValuesToNewPropertiesForOldSydx(dashboardSettings);
                            // A missing DataSources.xml shows DD003 and returns; the finally block
                            // disposes the dashboard stream.
                            if (!File.Exists(dataSourceFilePath))
                            {
                                CustomControls.AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, null, MessageBoxImage.Error);
                                return;
                            }
                            using (_dataSourceFileStream = new FileStream(dataSourceFilePath, FileMode.Open))
                            {
                                // DisposeDictionary is called on the wizard view model before the
                                // legacy data sources are loaded from the stream.
                                DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.DisposeDictionary();
                                LoadDataSourceFromSydx(_dataSourceFileStream, dashboardSettings, token);
                            }
                            using (_dashboardFileStream)
                            {
                                // The same dashboard stream that the settings were read from is
                                // passed on, together with the file name, to load the report.
                                LoadReportFromStream(_dashboardFileStream, fileName, dashboardSettings, token);
                            }
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                            {
                                // If cancellation was requested, the collection is left untouched
                                // and no display name is recorded.
                                if (token != null && token.IsCancellationRequested) return;
                                DesignerTab.DashboardContainer.DashboardCollection.Clear();
                                dashboardDisplayNames.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                                UpdateDashboardCollection();
                            }));
                        }
                        catch (ThreadAbortException)
                        {
                            // On a thread abort both streams are closed explicitly. The data
                            // source stream is checked for null because the abort can arrive
                            // before it has been opened.
                            _dashboardFileStream.Close();
                            _dashboardFileStream.Dispose();
                            if (_dataSourceFileStream != null)
                            {
                                _dataSourceFileStream.Close();
                                _dataSourceFileStream.Dispose();
                            }
                            return;
                        }
                        catch (Exception exception)
                        {
                            ExceptionLog.WriteExceptionLog(exception, null);
                            if (exception.Message.Contains("Could not load file or assembly"))
                            {
                                CustomControls.AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, exception, MessageBoxImage.Error);
                            }
                            else
                            {
                                CustomControls.AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, exception, MessageBoxImage.Error);
                            }

                            return;
                        }
                        finally
                        {
                            // Both legacy stream fields are disposed whichever way the try block
                            // exits.
                            DisposeFileStream(_dashboardFileStream);
                            DisposeFileStream(_dataSourceFileStream);
                        }
                    }
                    // The package name is set only on the legacy dashboard path, after its streams
                    // are closed; the widget path leaves it unchanged.
                    this.PackageName = Path.GetFileNameWithoutExtension(fileName);
                }
            }
            // This block runs for every path that reached the end without returning: package,
            // legacy, widget, or an unrecognised extension.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                // The flag is cleared, so a later open takes the widget route only when the flag
                // has been set again.
                isOpenedFromDisk = false;
                var ds = this.DesignerTab.ControlsContainer.DataSourceContainer;
                // The current selection is saved before ItemsSource is cleared and rebound to the
                // sorted names, and it is restored afterwards.
                String oldDsValue = ds.SelectedDataSource;
                ds.AddedDataSourceList.ItemsSource = null;
                ds.AddedDataSourceList.ItemsSource = this.ViewModel.RelationDataSources.OrderBy(i => i);
                // With no previous selection, the selected canvas control's data source name is
                // used, but only if that name is in the relational list; otherwise it stays null.
                if (null == oldDsValue)
                {
                    var sc = DashboardDesigner.DesignCanvas.SelectedControl as
                        DashboardControlsContainer;
                    if (sc != null && sc.DataEngine != null)
                    {
                        oldDsValue =
                            this.ViewModel.RelationDataSources.FirstOrDefault(i => i == sc.DataEngine.DataSourceName);
                    }

                }

                ds.SelectedDataSource = oldDsValue;
                UpdateDashboardCollection();

                // The selected dashboard and the title come from the first designer in the
                // collection, so at least one designer must exist here.
                DesignerTab.DashboardContainer.SelectedDashboard = DashboardDesignerCollection[0].CurrentDashboardReport.DashboardDisplayName;
                // A named package gives "Package-Dashboard-AppTitle", for example
                // "Sales-Overview-" followed by the application title. An untitled package drops
                // the first part.
                if (PackageName != ResourceWrapper.DashboardDesignerUntitledDashboard)
                {
                    this.Title = PackageName + "-" + DashboardDesignerCollection[0].CurrentDashboardReport.DashboardDisplayName + "-" + ResourceHandler.Title;
                }
                else
                {
                    this.Title = DashboardDesignerCollection[0].CurrentDashboardReport.DashboardDisplayName + "-" + ResourceHandler.Title;
                }
                // Only an old canvas opened from a legacy file has its refresh setting converted
                // from the deserialized DashboardSettings. The report is then flagged so these
                // settings are known to be deserialized.
                if (IsOldCanvas && isOldSydxFile)
                {

                    DashboardRefreshSettings.Add(DeserializeOldRefreshSettings(dashboardSettings.RefreshSetting));

                    DashboardDesigner.CurrentDashboardReport.IsRefreshSettingsDeserialized = true;
                }
                // The flag is reset here, so the next open starts from a non-legacy state.
                isOldSydxFile = false;
            }));
        }

        /// <summary>
        /// Disposes all file streams.
        /// </summary>
        private void DisposeAllFileStreams()
        {
            // Every stream field used while opening is passed to DisposeFileStream; the package
            // path calls this from its finally block.
            DisposeFileStream(_dashboardFileStream);
            DisposeFileStream(_dataSourceFileStream);
            DisposeFileStream(_settingsFileStream);
            DisposeFileStream(_relationalReportFileStream);
        }
        private static void ClearRecentLogFileContents()
        {
            // The log is truncated rather than deleted, and only if it already exists, so the file
            // itself stays in place.
            if (File.Exists(EventLogger.RecentDashboardLogFilePath))
            {
                File.WriteAllText(EventLogger.RecentDashboardLogFilePath, string.Empty);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Each digit 1 to 7 in the input maps to Sunday through Saturday; any other character is
        /// ignored. The list counts matched characters, so a repeated digit adds its day again.
        /// </summary>
        public static string GetWeekTimerString(string selectedweekDay, List<string> exceptweeks)
        {
            string timerString = string.Empty;
            List<string> weeklist = new List<string>();
            string selectedWeek = selectedweekDay;
            foreach (char ch in selectedWeek)
            {
                switch (ch)
                {
                    case '1':
                        weeklist.Add(ResourceWrapper.SchedulerWindowRecursSunday);
                        break;

                    case '2':
                        weeklist.Add(ResourceWrapper.SchedulerWindowRecursMonday);
                        break;

                    case '3':
                        weeklist.Add(ResourceWrapper.SchedulerWindowRecursTuesday);
                        break;

                    case '4':
                        weeklist.Add(ResourceWrapper.SchedulerWindowRecursWednesday);
                        break;

                    case '5':
                        weeklist.Add(ResourceWrapper.SchedulerWindowRecursThursday);
                        break;

                    case '6':
                        weeklist.Add(ResourceWrapper.SchedulerWindowRecursFriday);
                        break;

                    case '7':
                        weeklist.Add(ResourceWrapper.SchedulerWindowRecursSaturday);
                        break;
                }
            }
            // Seven matches give the all-days text. Four to six matches list the days instead, as
            // an "except" phrase. Zero to three matches list the selected days in input order.
            if (weeklist.Count == 7)
            {
                timerString = ResourceWrapper.SchedulerDuringText + " " + ResourceWrapper.SchedulerAllDaysText;
            }
            else if (weeklist.Count > 3)
            {
                // The days named in exceptweeks that were not selected are joined with ", " in
                // exceptweeks order. For example, "23456" with all seven names in exceptweeks
                // gives "Sunday, Saturday". A null exceptweeks makes Except throw.
                var exceptweek = exceptweeks.Except(weeklist);
                timerString = string.Empty;
                foreach (var week in exceptweek)
                {
                    if (string.IsNullOrEmpty(timerString))
                    {
                        timerString = week.ToString();
                    }
                    else
                    {
                        timerString = timerString + ',' + ' ' + week.ToString();
                    }
                }
                timerString = ResourceWrapper.SchedulerExceptText + " " + timerString;
            }
            else
            {
                // An empty input leaves the list empty, and the result is just the during text
                // followed by a space.
                foreach (var week in weeklist)
                {
                    if (string.IsNullOrEmpty(timerString))
                    {
                        timerString = week;
                    }
                    else
                    {
                        timerString = timerString + ',' + ' ' + week;
                    }
                }
                timerString = ResourceWrapper.SchedulerDuringText + " " + timerString;
            }
            return timerString;
        }

        /// <summary>
        /// The text is chosen by SelectedMode; a mode that matches no case returns an empty string.
        /// </summary>
        public static String LoadDashboardTimerString(TimeSettings _timerSettings)
        {
            var mode = _timerSettings.SelectedMode;
            String localString;
            var localString2 = string.Empty;
            var Weeks = _timerSettings.Weeks;
            switch (mode)
            {
                case "Hourly":
                    // The branches are tested in order and the first match wins. For example,
                    // Hours 0, Minutes 5, Seconds 30 fails the first test and matches the second,
                    // giving "every 5 minutes 30 seconds" in the resource texts.
                    if (_timerSettings.Hours > 0 && _timerSettings.Minutes > 0 && _timerSettings.Seconds > 0)
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + _timerSettings.Hours + " " + ResourceWrapper.SchedulerHoursText + " " + _timerSettings.Minutes + " " + ResourceWrapper.SchedulerMinutesText + " " + _timerSettings.Seconds + " " +
                                ResourceWrapper.SchedulerSecondText;
                    }
                    else if (_timerSettings.Minutes > 0 && _timerSettings.Seconds > 0)
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + _timerSettings.Minutes + " " + ResourceWrapper.SchedulerMinutesText + " " + _timerSettings.Seconds + " " + ResourceWrapper.SchedulerSecondText;
                    }
                    else if (_timerSettings.Hours > 0 && _timerSettings.Minutes > 0)
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + _timerSettings.Hours + " " + ResourceWrapper.SchedulerHoursText + " " + _timerSettings.Minutes + " " + ResourceWrapper.SchedulerMinutesText;
                    }
                    else if (_timerSettings.Hours > 0 && _timerSettings.Seconds > 0)
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + _timerSettings.Hours + " " + ResourceWrapper.SchedulerHoursText + " " + _timerSettings.Seconds + " " + ResourceWrapper.SchedulerSecondText;
                    }
                    else if (_timerSettings.Hours > 0)
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + _timerSettings.Hours + " " + ResourceWrapper.SchedulerHoursText;
                    }
                    else if (_timerSettings.Minutes > 0)
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + _timerSettings.Minutes + " " + ResourceWrapper.SchedulerMinutesText;
                    }
                    else if (_timerSettings.Seconds > 0)
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + _timerSettings.Seconds + " " + ResourceWrapper.SchedulerSecondText;
                    }
                    else
                    {
                        // When hours, minutes and seconds are all zero, the text is built from the
                        // components of HourValue instead and has no recurrence prefix.
                        localString2 = ResourceWrapper.EveryTextForRefresh + " " + _timerSettings.HourValue.Hours + " " + ResourceWrapper.SchedulerHourText + " " + _timerSettings.HourValue.Minutes + " " + ResourceWrapper.SchedulerMinuteText + " " + _timerSettings.HourValue.Seconds + " " + ResourceWrapper.SchedulerSecondsText;
                    }
                    break;
                case "Daily":
                    localString2 = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + _timerSettings.DayValue + " " + ResourceWrapper.SchedulerDaysText;
                    break;

                case "Weekly":
                    // The weekly text is the week interval followed by the day phrase from
                    // GetWeekTimerString.
                    localString = GetWeekTimerString(_timerSettings.SelectedWeekDay, Weeks);
                    localString2 = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.EveryTextForRefresh + " " + _timerSettings.WeekValue + " " + ResourceWrapper.SchedulerWeekText + " " + localString;
                    break;

                case "Monthly":
                    // DailyScheduling selects "day N of every M months"; otherwise the text names
                    // the last day, repeated every LastDayMonthValue months.
                    if (_timerSettings.DailyScheduling)
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.SchedulerDayText + " " + _timerSettings.DayMonthValue + " of every " + _timerSettings.MonthValue + " " + ResourceWrapper.SchedulerMonthText;
                    }
                    else
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + ResourceWrapper.SchedulerLastDayText + " " + ResourceWrapper.EveryTextForRefresh + " " + _timerSettings.LastDayMonthValue + " " + ResourceWrapper.SchedulerMonthText;
                    }
                    break;

                case "Yearly":
                    // Days 1, 2 and 3 each get their own suffix resource, attached directly to the
                    // number; every other day, including 21 or 22, uses the general suffix.
                    if (_timerSettings.DayYearValue == 1)
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + _timerSettings.MonthText + " " + _timerSettings.DayYearValue + ResourceWrapper.SchedulerTextForOne + " " + ResourceWrapper.OfEveryTextForRefresh + " " + _timerSettings.YearValue + " " + ResourceWrapper.SchedulerYearText;
                    }
                    else if (_timerSettings.DayYearValue == 2)
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + _timerSettings.MonthText + " " + _timerSettings.DayYearValue + ResourceWrapper.SchedulerTextForTwo + " " + ResourceWrapper.OfEveryTextForRefresh + " " + _timerSettings.YearValue + " " + ResourceWrapper.SchedulerYearText;
                    }
                    else if (_timerSettings.DayYearValue == 3)
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + _timerSettings.MonthText + " " + _timerSettings.DayYearValue + ResourceWrapper.SchedulerTextForThree + " " + ResourceWrapper.OfEveryTextForRefresh + " " + _timerSettings.YearValue + " " + ResourceWrapper.SchedulerYearText;
                    }
                    else
                    {
                        localString2 = ResourceWrapper.RecursiveScheduling + " " + _timerSettings.MonthText + " " + _timerSettings.DayYearValue + ResourceWrapper.SchedulerText + " " + ResourceWrapper.OfEveryTextForRefresh + " " + _timerSettings.YearValue + " " + ResourceWrapper.SchedulerYearText;
                    }
                    break;
            }
            return localString2;
        }
        #endregion


#pragma warning restore 1591
    }
}
