/*
 * Backs a dialog for editing each dashboard's settings: comments, Excel, image and PDF export, and
 * ignoring the global filter. The constructor lists the dashboard display names from the main
 * window and selects the current dashboard. LoadCommand fills DashboardSettingsDetails with cloned
 * settings for every open designer. Selecting another dashboard adds its entry on demand, reading
 * it from Settings.xml. Okay writes each entry back to its open designer or to Settings.xml, while
 * Cancel only closes. LoadCommand must run before Okay, because saving indexes the dictionary for
 * open dashboards without checking that the key exists.
 */
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.Helpers;
using DashboardApplication.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace DashboardApplication.ChildWindows.ViewModel
{
    public class DashboardSettingsViewModel: ViewModelBase
    {
        string selectedDashboard;
        List<string> dashboardCollections;
        DashboardSettingModel model;
        /// <summary>
        /// Working copies keyed by display name, so edits stay here and reach reports or the file
        /// only when Okay is executed.
        /// </summary>
        Dictionary<string, DashboardSettingModel> dashboardSettingsDetails;
        bool closeWindow;
        /// <summary>
        /// Both Okay and Cancel set this to true, and the change notification is what the view
        /// reacts to in order to close.
        /// </summary>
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
        public RelayCommand OkayCommand { get; set; }
        public RelayCommand CancelCommand { get; set; }
        public RelayCommand DashboardSelectionChange { get; set; }
        public RelayCommand LoadCommand { get; set; }

        public DashboardSettingModel Model
        {
            get
            {
                return model;
            }
            set
            {
                this.model = value;
                OnPropertyChanged("Model");
            }
        }

        public Dictionary<string, DashboardSettingModel> DashboardSettingsDetails
        {
            get
            {
                return dashboardSettingsDetails;
            }
            set
            {
                dashboardSettingsDetails = value;
                OnPropertyChanged("DashboardSettingsDetails");
            }
        }

        public List<string> DashboardCollection
        {
            get
            {
                return dashboardCollections;
            }
            set
            {
                this.dashboardCollections = value;
                OnPropertyChanged("DashboardCollection");
            }
        }
        public string SelectedDashboard
        {
            get
            {
                return selectedDashboard;
            }
            set
            {
                selectedDashboard = value;
                OnPropertyChanged("SelectedDashboard");
            }
        }

        public DashboardSettingsViewModel()
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            DashboardCollection = new List<string>();
            this.Model = new DashboardSettingModel();
            // Only the values (display names) are listed; the keys are the names stored in
            // Settings.xml, which the lookups below map through this dictionary.
            if (mainWindow.dashboardDisplayNames != null && mainWindow.dashboardDisplayNames.Count > 0)
                foreach (var dashboard in mainWindow.dashboardDisplayNames)
                {
                    DashboardCollection.Add(dashboard.Value);
                }
            DashboardSettingsDetails = new Dictionary<string, DashboardSettingModel>();
            // This initial selection is also the key LoadCommandExecute reads at its end, so it
            // must belong to an open designer.
            SelectedDashboard = mainWindow.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
            DashboardSelectionChange = new RelayCommand(this.DashboardSelectionChangeCommandExecute);
            LoadCommand = new RelayCommand(this.LoadCommandExecute);
            OkayCommand = new RelayCommand(this.OkayCommandExecute);
            CancelCommand = new RelayCommand(this.CancelCommandExecute);
        }

        /// <summary>
        /// Nothing is written back, so every edit held in the cloned models is dropped.
        /// </summary>
        private void CancelCommandExecute(object obj)
        {
            DesignerLogManager.EventLogger.LogEvent("Dashboard settings window close button is clicked", DesignerLogManager.EventLogger.Module.DashboardSettings);
            CloseWindow = true;
        }

        private void OkayCommandExecute(object obj)
        {
            DesignerLogManager.EventLogger.LogEvent("Dashboard settings window Apply button is clicked", DesignerLogManager.EventLogger.Module.DashboardSettings);
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            SaveDashboardSettings(mainWindow);
            CloseWindow = true;
        }

        public static bool IsNewVersionExists(string existingVersion)
        {
            Version version = new Version(existingVersion);
            Version comparedVersion = new Version("3.2.0.1");
            return version.CompareTo(comparedVersion) >= 0;
        }

        private void DashboardSelectionChangeCommandExecute(object obj)
        {
            // Parameters are recorded only at debug level, and the dictionary is cleared first so
            // it holds just this one entry.
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Dashboard settings selection change", SelectedDashboard);
            }
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            // This does nothing until LoadCommand has filled the dictionary or when nothing is
            // selected.
            if (DashboardSettingsDetails != null && DashboardSettingsDetails.Count > 0 && !String.IsNullOrEmpty(SelectedDashboard))
            {
                // Reusing the cached entry keeps earlier edits when the user switches back and
                // forth between dashboards.
                if (DashboardSettingsDetails.ContainsKey(SelectedDashboard))
                { Model = DashboardSettingsDetails[SelectedDashboard]; return; }
                else if (DashboardCollection.Contains(SelectedDashboard))
                {
                    DashboardSettingModel setting = new DashboardSettingModel();
                    // A copy operation reads TempSave, otherwise TempDir; the file name is
                    // appended to EnvironmentFolder without adding a separator.
                    string filePath = mainWindow.isCopyDashboard ? mainWindow.EnvironmentFolder + @"TempSave\Settings.xml" : mainWindow.EnvironmentFolder + @"TempDir\Settings.xml";
                    if (File.Exists(filePath))
                    {
                        var settingsCollection = mainWindow.DeserializeSettingsFile(filePath);
                        if (settingsCollection != null && settingsCollection.SettingCollection != null && settingsCollection.SettingCollection.Count > 0)
                        {
                            // Finds the first entry whose stored name maps, through
                            // dashboardDisplayNames, to the selected display name.
                            var settingsDashboard = settingsCollection.SettingCollection.Find(i => mainWindow.dashboardDisplayNames.ContainsKey(i.DashboardName) && mainWindow.dashboardDisplayNames[i.DashboardName] != null && mainWindow.dashboardDisplayNames[i.DashboardName].Equals(SelectedDashboard));
                            if (settingsDashboard != null)
                            {
                                setting.EnableExcelExport = settingsDashboard.DashboardProperties.ExportFormats.ExcelExport;
                                setting.EnableImageExport = settingsDashboard.DashboardProperties.ExportFormats.ImageExport;
                                setting.EnablePdfExport = settingsDashboard.DashboardProperties.ExportFormats.PdfExport;
                                setting.IgnoreGlobalFilter = settingsDashboard.DashboardProperties.IgnoreGlobalFilter;
                            }
                            // Comments default to enabled when no entry matches; when the file is
                            // missing or empty, the model's own defaults remain.
                            setting.EnableComment = settingsDashboard != null ? settingsDashboard.TitleProperties.EnableComment : true;
                        }
                    }
                    // The entry is cached even when built from defaults, so the file is read at
                    // most once per dashboard while the dialog is open.
                    DashboardSettingsDetails.Add(SelectedDashboard, setting);
                    Model = setting;
                }
            }
        }

        /// <summary>
        /// Rebuilds the dictionary from the open designers only. A designer with saved settings
        /// first takes EnableComment from its design panel and is then cloned. A designer without
        /// saved settings gets a clone of the current Model, the blank model from the constructor
        /// on first load. A display name shared by two designers would make Add throw.
        /// </summary>
        private void LoadCommandExecute(object sender)
        {
            var DashboardDesignerCollection = (Application.Current.MainWindow as MainWindow).DashboardDesignerCollection;
            DashboardSettingsDetails = new Dictionary<string, DashboardSettingModel>();
            foreach (var designer in DashboardDesignerCollection)
            {
                if (designer.CurrentDashboardReport.DashboardSettings != null)
                {
                    designer.CurrentDashboardReport.DashboardSettings.EnableComment = designer.DesignPanel.EnableComment;
                    DashboardSettingsDetails.Add(designer.CurrentDashboardReport.DashboardDisplayName, designer.CurrentDashboardReport.DashboardSettings.Clone() as DashboardSettingModel);
                }
                else
                {
                    var setting = this.Model.Clone() as DashboardSettingModel;
                    setting.EnableComment = designer.DesignPanel.EnableComment;
                    DashboardSettingsDetails.Add(designer.CurrentDashboardReport.DashboardDisplayName, setting);
                }
            }
            // This throws KeyNotFoundException if the selected display name has no open designer.
            this.Model = DashboardSettingsDetails[SelectedDashboard];
        }

        /// <summary>
        /// Dashboards with an open designer receive a fresh clone and push EnableComment to the
        /// design panel. Closed dashboards are saved only if they are listed in
        /// dashboardDisplayNames and have an entry, so closed dashboards that were never selected
        /// are skipped.
        /// </summary>
        private void SaveDashboardSettings(MainWindow mainWindow)
        {
            foreach (var dashboard in this.DashboardCollection)
            {
                if (mainWindow.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(dashboard)))
                {
                    mainWindow.DashboardDesignerCollection.ToList().ForEach((designer) =>
                    {
                        if (designer.CurrentDashboardReport.DashboardDisplayName.Equals(dashboard))
                        {
                            // A further clone keeps the report from sharing an instance with the
                            // dialog's dictionary.
                            designer.CurrentDashboardReport.DashboardSettings = DashboardSettingsDetails[dashboard].Clone() as DashboardSettingModel;
                            designer.DesignPanel.EnableComment = designer.CurrentDashboardReport.DashboardSettings.EnableComment;
                        }
                    });
                }
                else if (mainWindow.dashboardDisplayNames.Any(i => i.Value.Equals(dashboard)) && this.DashboardSettingsDetails.ContainsKey(dashboard))
                {
                    // This is the same path rule as selection change, so saving writes back to the
                    // file that was read.
                    var filePath = mainWindow.isCopyDashboard ? mainWindow.EnvironmentFolder + @"TempSave\Settings.xml" : mainWindow.EnvironmentFolder + @"TempDir\Settings.xml";
                    if (File.Exists(filePath))
                    {
                        // The file is deserialized and rewritten once for each closed dashboard
                        // being saved, and each pass changes only the entries that map to that
                        // dashboard.
                        var settings = new System.Xml.Serialization.XmlSerializer(typeof(Syncfusion.Dashboard.Base.Serialization.Dashboard.SettingsWithTitle));
                        Syncfusion.Dashboard.Base.Serialization.Dashboard.SettingsWithTitle settingsCollection;
                        using (var reader = new FileStream(filePath, FileMode.Open))
                        {
                            settingsCollection = settings.Deserialize(reader) as Syncfusion.Dashboard.Base.Serialization.Dashboard.SettingsWithTitle;
                            if (settingsCollection != null)
                            {
                                settingsCollection.SettingCollection.ForEach((i) =>
                                {
                                    // Every entry that maps to this display name is updated, not
                                    // only the first one as in selection change.
                                    if (mainWindow.dashboardDisplayNames.ContainsKey(i.DashboardName) && mainWindow.dashboardDisplayNames[i.DashboardName] != null && mainWindow.dashboardDisplayNames[i.DashboardName].Equals(dashboard))
                                    { 
                                    var setting = this.DashboardSettingsDetails[dashboard].Clone() as DashboardSettingModel;
                                    i.TitleProperties.EnableComment = setting.EnableComment;
                                    i.DashboardProperties.ExportFormats.ExcelExport = setting.EnableExcelExport;
                                    i.DashboardProperties.ExportFormats.ImageExport = setting.EnableImageExport;
                                    i.DashboardProperties.ExportFormats.PdfExport = setting.EnablePdfExport;
                                    i.DashboardProperties.IgnoreGlobalFilter = setting.IgnoreGlobalFilter;
                                }
                                });
                            }
                        }
                        // FileMode.Open does not truncate the file, so emptying it first stops a
                        // shorter XML from leaving old trailing bytes behind.
                        File.WriteAllText(filePath, "");
                        using (var writer = new FileStream(filePath, FileMode.Open))
                        {
                            settings.Serialize(writer, settingsCollection);
                        }
                    }
                }
            }

        }

    }
}
