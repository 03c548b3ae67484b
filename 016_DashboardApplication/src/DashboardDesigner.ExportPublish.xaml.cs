/*
 * Packages a dashboard and the files it depends on into a .sydx zip, and opens the publish dialogs
 * for data sources and widgets. ExportDashboardReport hands a dashboard that is open in a designer
 * to SaveDashboardReport. Otherwise it finds the dashboard through the settings file in
 * EnvironmentFolder\TempDir, has ExportDashboardWithoutLoading build a staging copy in
 * EnvironmentFolder\TempSave, zips that folder and deletes it. While staging, file-based database
 * sources are copied into EnvironmentFolder\Data, and each one's ExtractedDataFilePath in the
 * shared DataSourceWizardViewModel.RdbDictionary is rewritten. PublishDataSource and PublishWidget
 * share one flow: they check the logon, then show the logon dialog, the publish window or an
 * alert.
 */
namespace DashboardApplication
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Security.Permissions;
    using System.Windows;
    using System.Windows.Controls;
    using ChildWindows.Model;
    using ChildWindows.ViewModel;
    using ChildWindows.Views;
    using CustomControls;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.Localization;
    using Modules;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Dashboard;
    using Syncfusion.DashboardDesigner.Security;
    using Syncfusion.DashboardDesigner.Security.Model;

    /// <summary>
    /// This is a class to represent user control.
    /// </summary>
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        /// <summary>
        /// Exports the dashboard report.
        /// </summary>
        /// <param name="saveFile">Name of the save file.</param>
        public void ExportDashboardReport(string saveFile, string selectedDashboard, bool fromPublish, List<PublishServerModel> publishModelList = null)
        {
            // A designer counts as open when its current report's display name equals
            // selectedDashboard exactly, using case-sensitive Equals; the first match wins.
            DashboardDesigner CurrentDesigner = this.MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(selectedDashboard));
            if (CurrentDesigner != null)
            {
                // The open dashboard is saved from its in-memory report, so the TempDir lookup
                // below runs only for dashboards that no designer has open.
                SaveDashboardReport(saveFile, CurrentDesigner.CurrentDashboardReport, fromPublish, false, publishModelList);
            }
            else
            {
                SettingsWithTitle settingsWithTitleDescription = new SettingsWithTitle();

                string[] environmentFile = Directory.GetFiles(EnvironmentFolder + "TempDir\\");
                string[] FilesInDir = null;
                if (environmentFile.Length != 0)
                {
                    FilesInDir = environmentFile[environmentFile.Length - 1].Split(Path.DirectorySeparatorChar);

                }

                // The last file listed in TempDir supplies the extension for the Settings file
                // name; for example, a last entry ending in "Layout.xml" leads to
                // "TempDir\Settings.xml".
                string settingFilePath = EnvironmentFolder + "TempDir\\Settings" + Path.GetExtension(FilesInDir[FilesInDir.Length - 1]);
                SettingsWithTitle selectedReport = this.MainWindow.DeserializeSettingsFile(settingFilePath);
                // The settings map the display title to the stored dashboard name, which keys
                // dashboardReports; the value found there is opened as a file path by
                // ExportDashboardWithoutLoading.
                string tempFileName = selectedReport.TitleDescriptionCollection.FirstOrDefault(i => i.Title == selectedDashboard).DashboardName;
                string reportXml = this.MainWindow.dashboardReports[tempFileName];
                // This fills EnvironmentFolder\TempSave with the dashboard, its widgets, data
                // sources, filter, images, data files and trimmed settings, which the zip step
                // below packages, so it must run first.
                ExportDashboardWithoutLoading(reportXml);
                // The file name is rebuilt from the last backslash. For example,
                // "C:\Out\Sales.zip" gives "\Sales" + ".sydx", a folder of "C:\Out" and a package
                // of "C:\Out\Sales.sydx". Only the last extension is replaced, so
                // "Q1.v2.zip" becomes "\Q1.v2.sydx".
                int index = saveFile.LastIndexOf("\\", StringComparison.Ordinal);
                string selectedDashboardSaveName = saveFile.Substring(index);
                selectedDashboardSaveName = Path.ChangeExtension(selectedDashboardSaveName, ".sydx");
                string saveFolder = saveFile.Remove(index);
                string tempZipFolder = EnvironmentFolder + "TempSave\\";
                string zipFileName = String.Empty;
                zipFileName = saveFolder + selectedDashboardSaveName;
                // ZipFile.CreateFromDirectory throws when the destination file already exists, so
                // an earlier package of the same name is deleted first.
                if (File.Exists(zipFileName))
                {
                    File.Delete(zipFileName);
                }
                // The contents of TempSave, not the folder itself, become the root entries of the
                // archive.
                ZipFile.CreateFromDirectory(tempZipFolder, zipFileName);
                // Removing TempSave leaves no staging files behind once the package is written.
                Directory.Delete(tempZipFolder, true);
            }
        }

        /// <summary>
        /// Exports the dashboard report without loading.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        private void ExportDashboardWithoutLoading(string fileName)
        {
            Dictionary<string, RelationalConnectionProperties> dictOfRelationalConnectionProperties = new Dictionary<string, RelationalConnectionProperties>();
            Dictionary<string, RelationalConnectionProperties> rdbDictionary = DataSourceWizardViewModel.RdbDictionary;
            // The Data folder is emptied first so that only data files copied in this call are
            // packaged, and so that the numbered names below start over.
            string dataSourceExtractedTemp = EnvironmentFolder + "Data\\";
            if (Directory.Exists(dataSourceExtractedTemp))
            {
                Directory.Delete(dataSourceExtractedTemp, true);
            }

            // For export data from temp data folder 
            foreach (string itemRdb in rdbDictionary.Keys)
            {
                string source = DataSourceWizardViewModel.RdbDictionary[itemRdb].DataEngine.ConnectionString;
                // The file path is the text before the first ';' once "FilePath = " is removed;
                // "FilePath = C:\db\a.mdb;Mode=1" gives "C:\db\a.mdb", while "Data
                // Source=C:\db\a.db;Version=3" keeps its key and gives "Data Source=C:\db\a.db".
                source = source.Replace("FilePath = ", string.Empty);
                source = source.Split(';')[0];

                if (!string.IsNullOrEmpty(source))
                {
                    // Only Jet OLE DB and SQLite file connections have their file copied; sources
                    // of any other type are left as they are.
                    if (DataSourceWizardViewModel.RdbDictionary[itemRdb].DataEngine.ConnectionType == ConnectionProviderType.JetOleDbFileQuery || DataSourceWizardViewModel.RdbDictionary[itemRdb].DataEngine.ConnectionType == ConnectionProviderType.SqliteDbFileQuery)
                    {
                        string fileToCopy = Path.GetFileName(source);
                        string getLocalPath = Path.Combine(Path.GetDirectoryName(source), fileToCopy);
                        if (DataSourceWizardViewModel.RdbDictionary[itemRdb].DataEngine.ConnectionType == ConnectionProviderType.SqliteDbFileQuery)
                        {
                            // For SQLite the path read is the text after the first '=', so "Data
                            // Source=C:\db\a.db" reads "C:\db\a.db", while fileToCopy, taken from
                            // the whole text, is still "a.db".
                            getLocalPath = source.Split('=')[1];
                        }

                        string destination = Path.Combine(dataSourceExtractedTemp, fileToCopy);
                        // A file of the same name from another source is packaged already, so this
                        // one takes the next free numbered name, e.g. "a_1.db" after "a.db".
                        for (int copy = 1; File.Exists(destination); copy++)
                        {
                            destination = Path.Combine(dataSourceExtractedTemp, Path.GetFileNameWithoutExtension(fileToCopy) + "_" + copy + Path.GetExtension(fileToCopy));
                        }

                        // The folder is created only when a file is about to be copied, so it
                        // exists only if at least one Jet or SQLite file was found.
                        if (!Directory.Exists(dataSourceExtractedTemp))
                        {
                            Directory.CreateDirectory(dataSourceExtractedTemp);
                        }

                        // Overwriting is allowed, though the numbered name chosen above already
                        // avoids a clash within this call.
                        File.Copy(getLocalPath, destination, true);
                        // The shared RdbDictionary entry keeps a relative path, "Data\" plus the
                        // final copied name such as "Data\a_1.db", and this change stays on the
                        // entry after the method returns.
                        DataSourceWizardViewModel.RdbDictionary[itemRdb].ExtractedDataFilePath = "Data\\" + Path.GetFileName(destination);
                    }
                }
            }

            // TempSave is deleted and recreated so that nothing from an earlier export ends up in
            // this package.
            string FolderToZipFile = EnvironmentFolder + "TempSave\\";

            if (Directory.Exists(FolderToZipFile))
            {
                Directory.Delete(FolderToZipFile, true);
            }

            Directory.CreateDirectory(FolderToZipFile);

            string DataToZip = FolderToZipFile + "Resources\\Data\\";
            if (Directory.Exists(DataToZip))
            {
                Directory.Delete(DataToZip, true);
            }

            Directory.CreateDirectory(DataToZip);
            // Data files are packaged when any source is a Jet or SQLite file, or is an ODBC
            // source whose server type is ApamaDs.
            if (rdbDictionary.Any(i => i.Value.DataEngine.ConnectionType
                                                  == ConnectionProviderType.JetOleDbFileQuery || i.Value.DataEngine.ConnectionType
                                                  == ConnectionProviderType.SqliteDbFileQuery || (i.Value.DataEngine.ConnectionType
                                                  == ConnectionProviderType.Odbc && i.Value.DataEngine.OdbcDbmsServerType
                                                  == OdbcDbmsType.ApamaDs)))
            {
                string tempData = EnvironmentFolder + "Data\\";
                // The whole Data folder is copied only if it exists, which after the loop above
                // means at least one Jet or SQLite file was copied.
                if (Directory.Exists(tempData))
                {
                    FileAndDirectoryConstants.DirectoryCopy(tempData, FolderToZipFile + "Resources\\Data\\", true);
                }
            }

            string ImageFolder = EnvironmentFolder + "TempDir\\Resources\\Image\\";

            // Images are copied only when TempDir has an Image folder; otherwise no Image folder
            // is created in the package.
            if (Directory.Exists(ImageFolder))
            {
                string localImageFolder = FolderToZipFile + "Resources\\Image\\";
                if (Directory.Exists(localImageFolder))
                {
                    Directory.Delete(localImageFolder, true);
                }

                Directory.CreateDirectory(localImageFolder);
                FileAndDirectoryConstants.DirectoryCopy(ImageFolder, localImageFolder, true);
            }

            // The DataSources, Widgets, Dashboards and Filters folders mirror the TempDir folders
            // that the copies below read from.
            string DataSourcesEnvironmentFolder = FolderToZipFile + "DataSources\\";

            if (Directory.Exists(DataSourcesEnvironmentFolder))
            {
                Directory.Delete(DataSourcesEnvironmentFolder, true);
            }

            Directory.CreateDirectory(DataSourcesEnvironmentFolder);

            string WidgetsEnvironmentFolder = FolderToZipFile + "Widgets\\";

            if (Directory.Exists(WidgetsEnvironmentFolder))
            {
                Directory.Delete(WidgetsEnvironmentFolder, true);
            }

            Directory.CreateDirectory(WidgetsEnvironmentFolder);

            string DashboardReportsEnvironmentFolder = FolderToZipFile + "Dashboards\\";

            if (Directory.Exists(DashboardReportsEnvironmentFolder))
            {
                Directory.Delete(DashboardReportsEnvironmentFolder, true);
            }

            Directory.CreateDirectory(DashboardReportsEnvironmentFolder);

            string FiltersEnvironmentFolder = FolderToZipFile + "Filters\\";

            if (Directory.Exists(FiltersEnvironmentFolder))
            {
                Directory.Delete(FiltersEnvironmentFolder, true);
            }

            Directory.CreateDirectory(FiltersEnvironmentFolder);

            DashboardLayout dashLayout = new DashboardLayout();

            // The layout is read from the dashboard file to learn which data sources, widgets and
            // filter this dashboard uses.
            using (_dashboardFileStream = new FileStream(fileName, FileMode.Open))
            {
                dashLayout = xmlDashboardSerializer.Deserialize(_dashboardFileStream) as
                              DashboardLayout;
            }

            List<string> dashboardDataSourceToAdd = new List<string>();
            List<string> dashboardWidgets = new List<string>();
            string filterName = dashLayout.FilterName;
            // Data source names are kept distinct because several widgets can share one source;
            // widget names are added as they come.
            foreach (DashboardItem item in dashLayout.Layout)
            {
                if (!dashboardDataSourceToAdd.Contains(item.UniqueDataSourceName))
                {
                    dashboardDataSourceToAdd.Add(item.UniqueDataSourceName);
                }

                dashboardWidgets.Add(item.UniqueReportName);
            }

            // The dashboard's base name is its last path segment cut at the first '.', so
            // "...\Dashboards\Sales.v2.xml" gives "Sales"; the same base name selects the settings
            // entries below.
            FileAndDirectoryConstants.FileCopy(EnvironmentFolder + "TempDir\\Dashboards\\",
                DashboardReportsEnvironmentFolder,
                fileName.Split(Path.DirectorySeparatorChar).Last().Split('.')[0]);

            string sourceDataSourcePath = EnvironmentFolder + "TempDir\\DataSources\\";

            foreach (string dashboardCreatedDataSource in dashboardDataSourceToAdd)
            {
                // A layout item with a null data source name adds null to the list, and that entry
                // is skipped here.
                if (dashboardCreatedDataSource != null)
                {
                    FileAndDirectoryConstants.FileCopy(sourceDataSourcePath, DataSourcesEnvironmentFolder, dashboardCreatedDataSource);
                }
            }

            string sourceWidgetsPath = EnvironmentFolder + "TempDir\\Widgets\\";

            foreach (string widget in dashboardWidgets)
            {
                FileAndDirectoryConstants.FileCopy(sourceWidgetsPath, WidgetsEnvironmentFolder, widget);
            }

            string sourceFiltersPath = EnvironmentFolder + "TempDir\\Filters\\";

            // A named filter is copied; without one, GlobalFilterPanel is packaged when TempDir
            // has it, and otherwise no filter file is copied.
            if (filterName != null)
            {
                FileAndDirectoryConstants.FileCopy(sourceFiltersPath, FiltersEnvironmentFolder, filterName);
            }
            else if (File.Exists(sourceFiltersPath + "GlobalFilterPanel.xml"))
            {
                FileAndDirectoryConstants.FileCopy(sourceFiltersPath, FiltersEnvironmentFolder, "GlobalFilterPanel");
            }

            string[] environmentFile = Directory.GetFiles(EnvironmentFolder + "TempDir\\");
            // As in ExportDashboardReport, the extension of the last file in TempDir sets the
            // names of the Settings and DashboardParameter files read here and written to
            // TempSave.
            string settingFilePath = EnvironmentFolder + "TempDir\\Settings" + Path.GetExtension(environmentFile[environmentFile.Length - 1]);

            //For Dashboard Parameter
            string dashboardParameterPath = EnvironmentFolder + "TempDir\\DashboardParameter" + Path.GetExtension(environmentFile[environmentFile.Length - 1]);

            // The settings are kept in a field, so they stay on the designer after this call.
            settingWithTitleDescription = this.MainWindow.DeserializeSettingsFile(settingFilePath);

            // When no parameter file exists, settingsWithDashboardParameter keeps whatever this
            // designer held before, and that value is what gets written out below.
            if (File.Exists(dashboardParameterPath))
            {
                settingsWithDashboardParameter = this.MainWindow.DeserializeParameterFile(dashboardParameterPath);
            }

            //To Save the settings in temp save
            string saveSetting = EnvironmentFolder + "TempSave\\Settings" + Path.GetExtension(environmentFile[environmentFile.Length - 1]);
            string saveDashboardParameter = EnvironmentFolder + "TempSave\\DashboardParameter" + Path.GetExtension(environmentFile[environmentFile.Length - 1]);

            SettingsWithTitle NewSettings = new SettingsWithTitle();

            //For Dashboard parameter purpose
            Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardParameterSettings dashBoardPS = new Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardParameterSettings();

            //Settings
            foreach (TitleAndDescription item in settingWithTitleDescription.TitleDescriptionCollection)
            {
                if (item.DashboardName == fileName.Split(Path.DirectorySeparatorChar).Last().Split('.')[0])
                {
                    NewSettings.TitleDescriptionCollection.Add(item);
                }
            }

            foreach (Syncfusion.Dashboard.Base.Serialization.Settings item in settingWithTitleDescription.SettingCollection)
            {
                if (item.DashboardName == fileName.Split(Path.DirectorySeparatorChar).Last().Split('.')[0])
                {
                    NewSettings.SettingCollection.Add(item);
                }
            }

            NewSettings.Culture = settingWithTitleDescription.Culture;
            NewSettings.Version = settingWithTitleDescription.Version;

            // Parameters and parameter user filters are copied whole, with no filtering by
            // dashboard.
            dashBoardPS.DashboardParameters = settingsWithDashboardParameter.DashboardParameters;
            dashBoardPS.DashboardParameterUserFilters = settingsWithDashboardParameter.DashboardParameterUserFilters;
            dashBoardPS.Version = settingsWithDashboardParameter.Version;
            dashBoardPS.Culture = settingsWithDashboardParameter.Culture;

            //Serializing settings file
            using (FileStream fs = new FileStream(saveSetting, FileMode.Create))
            {
                xmlSettingsSerializer.Serialize(fs, NewSettings);
            }

            using (FileStream fs = new FileStream(saveDashboardParameter, FileMode.Create))
            {
                xmlParameterSettingsSerializer.Serialize(fs, dashBoardPS);
            }
        }

        /// <summary>
        /// To publish dataSource
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void PublishDataSource()
        {
            try
            {
                string result = string.Empty;
                // Both branches call IsLogOnValid; Item1 tells whether the logon holds and Item2
                // carries the message used when it fails.
                if (this.MainWindow.UserManager.CurrentUser == null || string.IsNullOrEmpty(this.MainWindow.UserManager.CurrentUser.UserName))
                {
                    var logOnValidValues = this.MainWindow.UserManager.IsLogOnValid();
                    result = logOnValidValues.Item2;
                    if (!logOnValidValues.Item1)
                    {
                        // With no signed-in user and no valid logon, the logon dialog opens for
                        // data source publishing, and nothing more happens in this method.
                        LogOn logon = new LogOn(LogOnType.Publish, PublishType.PublishDataSource);
                        logon.ShowDialog();
                    }
                    else
                    {
                        PublishWindow PublishWindow = new PublishWindow(PublishType.PublishDataSource);
                        PublishWindow.Title = ResourceWrapper.ExportDataSourceServer;
                        // The model shown is the one whose DataSourceName equals
                        // SelectedDatasource, or the first in the list when none is selected; an
                        // empty list throws here, and the catch below reports it.
                        PublishWindow.PublishViewModel.PublishModel = PublishWindow.PublishViewModel.SelectedDatasource != null ? PublishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == PublishWindow.PublishViewModel.SelectedDatasource).FirstOrDefault() : PublishWindow.PublishViewModel.PublishModelList[0];
                        PublishWindow.ShowDialog();
                    }
                }
                else
                {
                    // With a user already known, a failed check shows an alert instead of the
                    // logon dialog.
                    var logOnValidValues = this.MainWindow.UserManager.IsLogOnValid();
                    result = logOnValidValues.Item2;
                    if (logOnValidValues.Item1)
                    {
                        PublishWindow PublishWindow = new PublishWindow(PublishType.PublishDataSource);
                        PublishWindow.Title = ResourceWrapper.ExportDataSourceServer;
                        PublishWindow.PublishViewModel.PublishModel = PublishWindow.PublishViewModel.SelectedDatasource != null ? PublishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == PublishWindow.PublishViewModel.SelectedDatasource).FirstOrDefault() : PublishWindow.PublishViewModel.PublishModelList[0];
                        PublishWindow.ShowDialog();
                    }
                    else
                    {
                        // That text matches the default AggregateException message; it is replaced
                        // by the localized DD004 alert, and any other message is shown as it is.
                        if (result == "One or more errors occurred.")
                        {
                            AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, null, MessageBoxImage.Hand);
                        }
                        else
                        {
                            AlertBox.Show(result, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
                        }                      
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is logged under this method's name before any alert appears.
                ex.WriteExceptionLog(null, "PublishDataSource");
                // The same message check as above picks between the localized DD004 alert and the
                // general exception message.
                if (ex.Message == "One or more errors occurred.")
                {
                    AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, ex, 
                                            MessageBoxImage.Hand);
                }
                else
                {
                    AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// To Publish widget
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void PublishWidget()
        {
            try
            {
                string result = string.Empty;
                // Same flow as PublishDataSource, with the widget publish type and the widget
                // title.
                if (this.MainWindow.UserManager.CurrentUser == null || string.IsNullOrEmpty(this.MainWindow.UserManager.CurrentUser.UserName))
                {
                    var logOnValidValues = this.MainWindow.UserManager.IsLogOnValid();
                    result = logOnValidValues.Item2;
                    if (!logOnValidValues.Item1)
                    {
                        // The logon dialog receives the widget publish type so it can carry on
                        // with widget publishing.
                        LogOn logon = new LogOn(LogOnType.Publish, PublishType.PublishWidget);
                        logon.ShowDialog();
                    }
                    else
                    {
                        PublishWindow PublishWindow = new PublishWindow(PublishType.PublishWidget);
                        PublishWindow.Title = ResourceWrapper.PublishWidgetTitle;
                        // The model is still picked by SelectedDatasource or falls back to the
                        // first entry, the same rule used for data sources; an empty list throws
                        // and is caught below.
                        PublishWindow.PublishViewModel.PublishModel = PublishWindow.PublishViewModel.SelectedDatasource != null ? PublishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == PublishWindow.PublishViewModel.SelectedDatasource).FirstOrDefault() : PublishWindow.PublishViewModel.PublishModelList[0];
                        PublishWindow.ShowDialog();
                    }
                }
                else
                {
                    var logOnValidValues = this.MainWindow.UserManager.IsLogOnValid();
                    result = logOnValidValues.Item2;

                    if (logOnValidValues.Item1)
                    {
                        PublishWindow PublishWindow = new PublishWindow(PublishType.PublishWidget);
                        PublishWindow.Title = ResourceWrapper.PublishWidgetTitle;
                        PublishWindow.PublishViewModel.PublishModel = PublishWindow.PublishViewModel.SelectedDatasource != null ? PublishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == PublishWindow.PublishViewModel.SelectedDatasource).FirstOrDefault() : PublishWindow.PublishViewModel.PublishModelList[0];
                        PublishWindow.ShowDialog();
                    }
                    else
                    {
                        // As in PublishDataSource, the AggregateException text gets the localized
                        // DD004 alert and other messages are shown as they are.
                        if (result == "One or more errors occurred.")
                        {
                            AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, null, MessageBoxImage.Hand);
                        }
                        else
                        {
                            AlertBox.Show(result, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged under this method's name before the alert is chosen.
                ex.WriteExceptionLog(null, "PublishWidget");
                if (ex.Message == "One or more errors occurred.")
                {
                    AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, ex, 
                                        MessageBoxImage.Hand);
                }
                else
                {
                    AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Hand);
                }
            }
        }
    }
}
