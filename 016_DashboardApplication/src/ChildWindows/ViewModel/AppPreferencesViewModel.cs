/*
 * Backs the application-preferences dialog. The apply command pushes the deferred-update, tracing
 * and language choices from an AppPreferencesModel into the running main window, and both commands
 * then set CloseWindow to close the dialog. Settings are applied in that order, so the
 * deferred-update and tracing changes are already made when a language change asks to quit.
 * Turning deferred update off first builds the missing filter items of every report that defers
 * its data fetching. It then updates the active control designer's update button and writes the
 * setting to its file. A language change is saved to the culture file, and the app quit, only
 * after the user confirms.
 */
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.CustomControls;
using DashboardApplication.DashboardControls;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;

namespace DashboardApplication.ChildWindows.ViewModel
{
    public class AppPreferencesViewModel : ViewModelBase
    {
        private AppPreferencesModel preferences;

        public AppPreferencesModel Preferences
        {
            get { return preferences; }
            set
            {
                preferences = value;
                OnPropertyChanged("Preferences");
            }
        }

        private bool closeWindow;
        public bool CloseWindow
        {
            get
            {
                return closeWindow;
            }
            set
            {
                closeWindow = value;
                OnPropertyChanged("CloseWindow");
            }
        }

        public RelayCommand OkayCommand
        {
            get;
            set;
        }

        public RelayCommand CancelCommand
        {
            get;
            set;
        }

        public AppPreferencesViewModel()
        {
            Preferences = new AppPreferencesModel();
            OkayCommand = new RelayCommand(OkayCommandExecute);
            CancelCommand = new RelayCommand(CancelCommandExecute);
        }

        private void CancelCommandExecute(object obj)
        {
            EventLogger.LogEvent("App Preferences window close button is clicked", EventLogger.Module.AppPrefrences);
            // Cancel only closes; nothing in Preferences is applied.
            CloseWindow = true;
        }

        private void OkayCommandExecute(object obj)
        {
            EventLogger.LogEvent("App preferences window apply button is clicked", EventLogger.Module.AppPrefrences);
            MainWindow mainWindow = (Application.Current.MainWindow as MainWindow);
            SaveDesignerSettings(mainWindow);

            CloseWindow = true;
        }

        private void SaveDesignerSettings(MainWindow mainWindow)
        {
            UpdateDeferUpdateChanges(mainWindow);
            UpdateEventLoggerChanges(Preferences.IsEnableTracing);
            UpdateSelectedLocalizedLanguage(Preferences.SelectedLanguage, mainWindow);
        }

        private static void UpdateSelectedLocalizedLanguage(string selectedLanguage, MainWindow mainWindow)
        {
            // Culture names are added to the log parameters only when debug logging is on.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("CurrentCulture Name", Thread.CurrentThread.CurrentCulture.Name);
                EventLogger.ParameterDictionary.Add("SelectedCulture Name", AppPreferencesModel.GetCulturalInfo(selectedLanguage));
                EventLogger.LogEvent("Resource language change option selected", EventLogger.Module.DashboardSettings);
            }
            // Nothing happens when the chosen language maps to the current thread's culture name;
            // any other choice leads to the restart prompt.
            if (Thread.CurrentThread.CurrentCulture.Name.Equals(AppPreferencesModel.GetCulturalInfo(selectedLanguage)))
            {
                return;
            }
            else
            {
                Quit(selectedLanguage, mainWindow);
            }
        }
        private static void Quit(string selectedLanguage, MainWindow mainWindow)
        {
            // Only a Yes answer saves the new culture and quits the main window; No leaves the
            // current culture in place and writes nothing.
            if (AlertBox.Show(ResourceWrapper.MainWindowApplicationRestarts, MessageBoxButton.YesNo, MessageBoxImage.Exclamation,
                                              MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Yes)
            {
                EventLogger.LogEvent("Resource language change confirmation:yes", EventLogger.Module.Application, EventLogger.LogLevel.Debug);
                SerializeLocalizedSettings(selectedLanguage);
                mainWindow.Quit();
            }
            else
            {
                EventLogger.LogEvent("Resource language change confirmation:No", EventLogger.Module.Application, EventLogger.LogLevel.Debug);
            }
        }

        private static void SerializeLocalizedSettings(string selectedLanguage)
        {
            // The culture file is kept under the log-on settings folder in roaming application
            // data.
            string path = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionLogOnSetting + "Dashboard_Culture_Info.dat";
            if (File.Exists(path))
            {
                // An existing file is deleted, and a new empty one is created with its handle
                // closed, before the serializer writes to the path.
                File.Delete(path);
            }
            File.Create(path).Close();

            CultureSerializer serializeCulture = new CultureSerializer();
            serializeCulture.WrapCultureData(AppPreferencesModel.GetCulturalInfo(selectedLanguage));
            CultureSerializer.Serialize(serializeCulture.CultureSettings, path);
        }

        private static void UpdateEventLoggerChanges(bool isEnableTracing)
        {
            // The live logger and the log-settings file both receive the same flag.
            EventLogger.ToggleEventLogging(isEnableTracing);
            EventLogger.ChangeLogSettingsFile(isEnableTracing);
        }


        private void UpdateDeferUpdateChanges(MainWindow mainWindow)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Is Checked", (!Preferences.IsDeferUpdate).ToString());
            }
            // Deferred LINQ query over the open designers whose current report defers widget data
            // fetching; it is enumerated only when deferred update is being turned off.
            var deferredUpdate = mainWindow.DashboardDesignerCollection.Where(i=>i.CurrentDashboardReport.IsWidgetDataFetchingDeferred);
            // Turning deferral off first completes the filter items of those reports, and of the
            // global filter report, before the setting itself changes.
            if (!Preferences.IsDeferUpdate)
            {
                foreach (DashboardDesigner i in deferredUpdate)
                {
                    UpdateFilterItems(i.CurrentDashboardReport);
                }
                if (mainWindow.GlobalFilterDashboardReport.IsWidgetDataFetchingDeferred)
                    UpdateFilterItems(mainWindow.GlobalFilterDashboardReport);
            }
            mainWindow.EnableDeferUpdate = Preferences.IsDeferUpdate;
            var selectedDesignerItem = mainWindow.DesignerTab.SelectedItem as DesignerTabItem;
            // True only when the selected designer tab shows a control or filter whose control is
            // a DashboardDataControl.
            var isAnyDeferredDataControl = selectedDesignerItem != null && (selectedDesignerItem.ContentType == DesignerTabItemType.Control ||
                                           selectedDesignerItem.ContentType == DesignerTabItemType.Filter) &&
                (selectedDesignerItem.Content as DashboardApplication.Views.ControlDesigner).Control is DashboardApplication.Modules.Controls.DashboardDataControl;
            // With deferral now off, the update button is hidden and the active data control is
            // notified at once, so it refreshes without waiting for the button; with deferral on,
            // the button is shown.
            if (isAnyDeferredDataControl && !mainWindow.EnableDeferUpdate)
            {
                (selectedDesignerItem.Content as DashboardApplication.Views.ControlDesigner).SetUpdateButtonVisibility(Visibility.Collapsed);
                Modules.Controls.DashboardDataControl currentDataControl = (DashboardApplication.Modules.Controls.DashboardDataControl) 
                                            (selectedDesignerItem.Content as DashboardApplication.Views.ControlDesigner).Control;
                mainWindow.DashboardDesigner.NotifyActiveColumnChanged(currentDataControl.DataEngine, currentDataControl.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.Instant);
            }
            else if(isAnyDeferredDataControl && mainWindow.EnableDeferUpdate)
            {
                (selectedDesignerItem.Content as DashboardApplication.Views.ControlDesigner).SetUpdateButtonVisibility(Visibility.Visible);

            }
            // The final setting is written to the settings file whether or not it changed.
            DeferUpdateHelper.ChangeDeferUpdateSettingsFile(mainWindow.EnableDeferUpdate);
        }
        /// <summary>
        /// Adds a filter item for each column of the report named by the filter layout that has
        /// none yet, matching existing items by the unique name of their first column. For example,
        /// with filter columns A and B and an item only for A, one item is built for B. If no
        /// report has the filter's name, nothing changes.
        /// </summary>
        private static void UpdateFilterItems(DashboardReport currentDashboardReport)
        {
            DashboardReport dashboardReport = currentDashboardReport;
            MainWindow mainWindow = (Application.Current.MainWindow as MainWindow);
            RelationalReport relationalReport = dashboardReport.Reports.FindReportByName(dashboardReport.FilterLayout.FilterName);
            if (relationalReport != null)
            {
                foreach (var element in relationalReport.ColumnElements)
                {
                    FilterItemSerializer filterItem = dashboardReport.FilterLayout.FilterItems.FirstOrDefault(i => i.RelationalReport.ColumnElements[0].UniqueColumnName == element.UniqueColumnName);
                    if (filterItem == null)
                    {
                        filterItem = new FilterItemSerializer();
                        RelationalReport columnRelationalReport = new RelationalReport();
                        // The new item's report takes every active-report column with the same
                        // data source and unique column name.
                        foreach (SchemaInfo column in dashboardReport.ActiveReport.ColumnElements.Where(i => i.DataSourceName == element.DataSourceName && i.UniqueColumnName == element.UniqueColumnName))
                        {
                            columnRelationalReport.ColumnElements.Add(column);
                            columnRelationalReport.ReportName = dashboardReport.ActiveReport.ReportName;
                        }
                        columnRelationalReport.DataSourceName = element.DataSourceName;
                        columnRelationalReport.ReportColumnCount = dashboardReport.ActiveReport.ReportColumnCount;
                        FrameworkElement currentFilter = dashboardReport.WidgetCollection.Values.FirstOrDefault(i => i.Name == dashboardReport.FilterLayout.FilterName);
                        var dataEngine = new RelationalEngine();
                        // If no widget has the filter's name, the item stays a plain
                        // FilterItemSerializer. Otherwise the designer builds it for the column's
                        // widget type, using the filter area's data engine when the widget is a
                        // DashboardFilterArea and a new RelationalEngine otherwise.
                        if (currentFilter != null)
                        {
                            DashboardFilterArea filterArea = (currentFilter as DashboardFilterArea);
                            if(filterArea != null)
                                dataEngine = filterArea.DataEngine;
                            filterItem = mainWindow.DashboardDesigner.GetFilterItem(mainWindow.DashboardDesigner.GetFilterWidgetType(element), element, dataEngine, dashboardReport, filterArea);
                        }
                        filterItem.RelationalReport = columnRelationalReport;
                        // The report is renamed after the item, replacing the active report's name
                        // set in the loop above.
                        filterItem.RelationalReport.ReportName = (filterItem as DashboardItem).Name;
                        dashboardReport.FilterLayout.FilterItems.Add(filterItem);
                    }
                }
            }
        }
    }
}
