/*
 * Imports a packaged dashboard file (.sydx) into the designer window, and opens a single packaged
 * widget in the designer. ImportAll extracts the archive into a TempDir folder under
 * EnvironmentFolder and picks a format from the first top-level file: a Settings.xml package has
 * per-file data sources and a Dashboards folder, and any other package is read as the older
 * DataSources.xml plus Dashboard.xml layout. Imported data sources whose names are already in
 * DataSourceWizardViewModel.RdbDictionary are renamed, and _dataSourceNamesList maps each original
 * name to its final name. OpenWidgetByDoubleClick deserializes the widget package through
 * DashboardOrganizer, loads its data sources and schema, then puts the first report's item into
 * the designer. Display names and relation lists are changed inside Dispatcher.Invoke, which
 * blocks until the UI thread has run the change.
 */
#define CODE_ANALYSIS
using System;
using System.Windows;
using System.Xml.Serialization;
using System.IO;
using System.IO.Compression;
using System.Windows.Markup;
using System.Windows.Input;
using System.Collections.Generic;
using DashboardApplication.ViewModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Windows.Shared;
using System.Windows.Controls.Primitives;
using System.Data.SqlClient;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization;
using DashboardApplication.Localization;
using Microsoft.Win32;
using DashboardApplication.Serialization;
using System.Data;
using System.Xml.Linq;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.CustomControls;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Syncfusion.Dashboard.Json.Base;
using Syncfusion.Dashboard.Serialization.Miscellaneous;
using System.Net.Http;
using DashboardApplication.Views;
using System.Web.UI;
using DashboardApplication.Model;
using DashboardCommandManager = DashboardApplication.Model.DashboardCommandManager;
using Newtonsoft.Json;
using System.Diagnostics.Eventing.Reader;
using CefSharp;
using Syncfusion.Server.Base;
using System.Windows.Interactivity;
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Timers;
using System.Security.Principal;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using System.Windows.Media.Effects;

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ChromelessWindow
    {
        #region imported dashboard Design
        /// <summary>
        /// Imports the given file (*.sydx file).
        /// </summary>
        internal void ImportAll(string fileName)
        {
            DashboardCommandManager.DashboardCommandManagerInformation.Clear();
            string filename = fileName;
            // The extension is lowercased so ".SYDX" also matches the check below; any other
            // extension leaves the method after only the resets above.
            string extension = Path.GetExtension(filename).ToLower();
            DashboardLayout dashboardLayout = new DashboardLayout();
            // Every import starts with an empty data source list and name map, so entries from an
            // earlier import are discarded here.
            dataSources = new List<DataSource>();
            _dataSourceNamesList = new Dictionary<string, string>();
            if (extension.Equals(".sydx"))
            {
                // The path ends with a backslash because later paths are built by plain string
                // concatenation, e.g. tempFolderPath + "DataSources\\".
                string tempFolderPath = EnvironmentFolder + "TempDir\\";
                try
                {
                    // The temp folders are emptied first because ZipFile.ExtractToDirectory throws
                    // IOException when a file it extracts already exists, which would land in the
                    // catch below as DD003.
                    ClearTempDirectory();
                    this.DashboardDesigner.ClearTempDirectorySQLLite();
                    // Extract all the resources of the file into the temporary directory.
                    ZipFile.ExtractToDirectory(filename, tempFolderPath);
                }
                catch (Exception exc)
                {
                    ExceptionLog.WriteExceptionLog(exc);
                    // The message text separates assembly load failures (DD008) from every other
                    // extraction error, which is reported as an unsupported file (DD003).
                    if (exc.Message.Contains("Could not load file or assembly"))
                        AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, exc, System.Windows.MessageBoxImage.Error);
                    else
                        AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, exc, System.Windows.MessageBoxImage.Error);
                    return;
                }
                // Directory.GetFiles lists only top-level files, not the DataSources or Dashboards
                // subfolders, so the format choice rests on the first top-level file returned.
                string[] fileEntries = Directory.GetFiles(tempFolderPath);
                string[] name = null;
                if (fileEntries.Length != 0)
                {
                    // The last segment after splitting on the separator is the bare file name,
                    // e.g. "...\TempDir\Settings.xml" gives "Settings.xml".
                    name = fileEntries[0].Split(Path.DirectorySeparatorChar);
                }
                if (name[name.Length - 1].Contains("Settings.xml"))
                {
                    // PackageName is the archive name without extension, e.g. "Sales.sydx" gives
                    // "Sales".
                    PackageName = Path.GetFileNameWithoutExtension(fileName);
                    SettingsWithTitle settingsTitleAndDescription = new SettingsWithTitle();
                    string settingsPath = EnvironmentFolder + @"TempDir\Settings.xml";
                    using (_settingsFileStream = new FileStream(settingsPath, FileMode.Open))
                    {
                        // The "as" cast yields null when the deserialized object is not a
                        // SettingsWithTitle.
                        settingsTitleAndDescription = xmlSettingsSerializer.Deserialize(_settingsFileStream) as SettingsWithTitle;
                    }
                    // Invoke waits for the lambda, so display names are settled on the UI thread
                    // before any data source is read.
                    System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                    {
                        foreach (TitleAndDescription titledesc in settingsTitleAndDescription.TitleDescriptionCollection)
                        {
                            // The condition does not depend on titledesc, so when it holds, only
                            // the first title is applied before the return ends the lambda; when
                            // it fails, no title is applied.
                            if (this.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName)))
                            {
                                // The current dashboard's entry is removed first so that
                                // Dictionary.Add below, under the same DashboardName key, does not
                                // throw for a duplicate key.
                                this.dashboardDisplayNames.Remove(this.DashboardDesigner.CurrentDashboardReport.DashboardName);
                                if (dashboardDisplayNames.ContainsValue(titledesc.Title))
                                {
                                    // A title that clashes with an existing display name is passed
                                    // to UpdateDuplicateDashboardName with the "_Imported" suffix
                                    // to get a distinct display name.
                                    this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName = this.UpdateDuplicateDashboardName(titledesc.Title, "_Imported");
                                    dashboardDisplayNames.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                                }
                                else
                                    dashboardDisplayNames.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, titledesc.Title);
                                // This return exits only the lambda, not ImportAll.
                                return;
                            }
                        }
                    }));
                    string dataSourceDirectoryPath = tempFolderPath + @"DataSources\";
                    string dashboardDirectoryPath = tempFolderPath + @"Dashboards\";
                    // LoadCustomWidget is called before any data source or dashboard file in the
                    // package is read.
                    LoadCustomWidget();
                    try
                    {
                        // Each file in DataSources is deserialized as one DataSource; a file that
                        // fails to parse throws into the catch, and the files after it are not
                        // read.
                        foreach (string file in System.IO.Directory.GetFiles(dataSourceDirectoryPath))
                        {
                            using (_dataSourceFileStream = new FileStream(file, FileMode.Open))
                            {
                                XmlSerializer dataSourceSerializer = new XmlSerializer(typeof(DataSource));
                                DataSource dataSource = dataSourceSerializer.Deserialize(_dataSourceFileStream) as DataSource;
                                _dataSourceFileStream.Close();
                                this.dataSources.Add(dataSource);
                            }
                        }
                        foreach (var dataSource in dataSources)
                        {
                            // The original name is captured before any rename, so the map below
                            // records original to final, e.g. "Orders" to the name returned for
                            // the clash.
                            string dataSourceName = dataSource.Name;
                            // A rename happens only when a registered data source already has the
                            // same name; a null RdbDictionary skips the clash check.
                            if (DataSourceWizardViewModel.RdbDictionary != null && (DataSourceWizardViewModel.RdbDictionary.Keys).Contains(dataSource.Name))
                            {
                                dataSource.Name = this.ViewModel.UpdateDuplicateDataSourceName(dataSource.Name, ResourceWrapper.DataSourceImportedText);
                                // Only a clashing source that also reuses a registered Id gets a
                                // fresh Guid, so it is not registered under another source's Id.
                                if (DataSourceWizardViewModel.RdbDictionary.Values.Any(i => i.DataSourceId == dataSource.Id))
                                    dataSource.Id = Guid.NewGuid();
                            }
                            // User filter names are reconciled only when both the window and the
                            // imported source have filters.
                            if (this.UserFilters != null && dataSource.UserFilters != null)
                            {
                                this.ViewModel.UpdateUserFilterName(this.UserFilters, dataSource.UserFilters);
                            }
                            // Dictionary.Add throws ArgumentException when two packaged sources
                            // share an original name; that goes to the catch below.
                            _dataSourceNamesList.Add(dataSourceName, dataSource.Name);
                        }
                        // Loading runs after every rename, so it sees the final names and Ids.
                        LoadDataSources(dataSources, true, true);
                        System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                            {
                                // Only keys not yet in RelationDataSources are added, so repeated
                                // imports do not duplicate entries.
                                foreach (var item in DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Where(item => !this.ViewModel.RelationDataSources.Contains(item.Key)))
                                {
                                    this.ViewModel.RelationDataSources.Add(item.Key);
                                }
                            }));
                        var dashboardFile = Directory.GetFiles(dashboardDirectoryPath).ToList();
                        // Paths are ordered by string length, shortest first; with the same folder
                        // prefix "A.xml" comes before "AB.xml", so the shortest file name is
                        // treated as index 0 below.
                        var dashboardFiles = dashboardFile.OrderBy(i => i.Length);
                        List<string> dashboardFiles1 = dashboardFiles.ToList();
                        // dashboardReports persists across imports and is created only when it has
                        // not been created before.
                        if (dashboardReports == null)
                        {
                            dashboardReports = new Dictionary<string, string>();
                        }
                        foreach (var path in dashboardFiles1)
                        {
                            var last = path.Split(Path.DirectorySeparatorChar).Last();
                            // The key is the file name up to its first dot, e.g. "Sales.v2.xml"
                            // gives "Sales"; a repeated key throws into the catch.
                            dashboardReports.Add(last.Split('.')[0], path);
                        }
                        // Work is done only for index 0; its entry is then removed so
                        // dashboardReports keeps the package's other dashboards.
                        for (int i = 0; i < dashboardFiles1.Count; i++)
                        {
                            if (i == 0)
                            {
                                using (_dashboardFileStream = new FileStream(dashboardFiles1[i], FileMode.Open))
                                {
                                }
                                // The layout passed here is the empty DashboardLayout created at
                                // the top of the method.
                                this.ReplaceOldPropertiesValuesToNewProperties(dashboardLayout);
                                _isDashboardReportOpened = false;
                                // The lambda uses i1 because i is the loop counter; the lookup by
                                // value finds the key added above for this path.
                                dashboardReports.Remove(dashboardReports.FirstOrDefault(i1 => i1.Value.Equals(dashboardFiles1[i])).Key);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // No return is needed here because nothing follows this try in the
                        // Settings.xml branch.
                        ExceptionLog.WriteExceptionLog(exc);
                        if (exc.Message.Contains("Could not load file or assembly"))
                            AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, exc, System.Windows.MessageBoxImage.Error);
                        else
                            AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, exc, System.Windows.MessageBoxImage.Error);
                    }
                }
                else
                {
                    // isOldSydxFile stays true while the older layout is processed and is reset
                    // after the stream block.
                    isOldSydxFile = true;
                    string dataSourcesFilePath = tempFolderPath + "DataSources.xml";
                    string dashboardFilePath = tempFolderPath + "Dashboard.xml";
                    _dataSourceNamesList = new Dictionary<string, string>();
                    // Dashboard.xml is opened before the try below, so an exception from opening
                    // it is not handled by that try's catch.
                    using (_dashboardFileStream = new FileStream(dashboardFilePath, FileMode.Open))
                    {
                        try
                        {
                            // The presence of DataSources.xml decides whether the older package is
                            // accepted; without it DD003 is shown and the method returns.
                            if (File.Exists(dataSourcesFilePath))
                            {
                                using (_dataSourceFileStream = new FileStream(dataSourcesFilePath, FileMode.Open))
                                {
                                }

                                using (_dashboardFileStream)
                                {
                                }
                                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                                                   {
                                                       // A clashing display name is replaced with one built
                                                       // from DashboardName, not the display name, plus
                                                       // "_Imported"; the entry is removed first so the Add
                                                       // does not throw.
                                                       if (dashboardDisplayNames.ContainsValue(this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName))
                                                       {
                                                           this.dashboardDisplayNames.Remove(this.DashboardDesigner.CurrentDashboardReport.DashboardName);
                                                           this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName = this.UpdateDuplicateDashboardName(this.DashboardDesigner.CurrentDashboardReport.DashboardName, "_Imported");
                                                           dashboardDisplayNames.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                                                       }
                                                       else
                                                           dashboardDisplayNames.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                                                   }));
                            }
                            else
                            {
                                // No exception object is passed because the file was missing
                                // rather than failing to load.
                                AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, null, System.Windows.MessageBoxImage.Error);
                                return;
                            }
                        }
                        catch (Exception exc)
                        {
                            ExceptionLog.WriteExceptionLog(exc);
                            if (exc.Message.Contains("Could not load file or assembly"))
                                AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, exc, System.Windows.MessageBoxImage.Error);
                            else
                                AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, exc, System.Windows.MessageBoxImage.Error);
                            return;
                        }
                        finally
                        {
                            // The finally block runs on the return paths too; FileStream.Close and
                            // Dispose do nothing on an already disposed stream, and the data
                            // source field is closed only when it holds a stream.
                            _dashboardFileStream.Close();
                            _dashboardFileStream.Dispose();
                            if (_dataSourceFileStream != null)
                            {
                                _dataSourceFileStream.Close();
                                _dataSourceFileStream.Dispose();
                            }
                        }
                    }
                    // Both flags are reset only when the block finishes without returning; the
                    // returns above skip these two lines.
                    isOldSydxFile = false;
                    isImportDashboard = false;
                }
            }
        }
        #endregion

        #region Open Widget in Designer

        /// <summary>
        /// Opens the given file in the designer.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        internal void OpenWidgetByDoubleClick(string fileName)
        {
            // The designer's dashboard collection is cleared and the current name registered on
            // the UI thread before the widget file is read.
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                DesignerTab.DashboardContainer.DashboardCollection.Clear();
                dashboardDisplayNames.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
            }));
            if ((dataSourceCollection != null))
            {
                dataSourceCollection = null;
            }

            // This instance is handed to DashboardOrganizer, and the deserialized parameters it
            // returns replace it.
            DashboardSerializableParameters organizer = new DashboardSerializableParameters();
            try
            {
                // The widget package is extracted into the same TempDir folder used by ImportAll.
                organizer = new DashboardOrganizer(organizer, fileName, EnvironmentFolder + "TempDir\\").DeserializeDashboardWidgetObjects();
                dataSourceCollection = organizer.DataSources.ToList<DataSource>();
                foreach (DataSource dataSource in dataSourceCollection)
                {
                    // Each loaded data source is logged as a recent data source before loading.
                    DesignerLogManager.EventLogger.LogRecentDataSourceInformation(dataSource);
                }
                LoadDataSources(dataSourceCollection, true);
                // OverAllDatasourceCollection refers to the same list; it is searched below for
                // the widget's data source.
                this.OverAllDatasourceCollection = dataSourceCollection;
                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    // Only keys not already in RelationDataSources are added, so reopening a
                    // widget does not duplicate them.
                    foreach (var item in DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Where(item => !this.ViewModel.RelationDataSources.Contains(item.Key)))
                    {
                        this.ViewModel.RelationDataSources.Add(item.Key);
                    }
                    UpdateDashboardCollection();

                }));
            }
            catch (Exception exc)
            {
                ExceptionLog.WriteExceptionLog(exc);
                if (exc.Message.Contains("Could not load file or assembly"))
                    AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, exc, System.Windows.MessageBoxImage.Error);
                else
                    AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, exc, System.Windows.MessageBoxImage.Error);
                // After a failed deserialization nothing is placed in the designer.
                return;
            }
            string[] dashboardFilePath = Directory.GetFiles(EnvironmentFolder + "TempDir\\Widgets\\");
            DataSource dataSource1 = null;
            // Only the first report in the package is placed in the designer.
            Report report = organizer.Reports[0];
            if (this.OverAllDatasourceCollection != null && report.DashboardItem.DataSource != null)
            {
                // The widget's data source is matched by name; FirstOrDefault gives null when no
                // loaded source has that name.
                dataSource1 = this.OverAllDatasourceCollection.FirstOrDefault(i => i.Name == report.DashboardItem.DataSource);
            }
            // The schema is taken from the relational manager registered under the widget's data
            // source name, when there is one, and is cleared otherwise.
            if (
                        this.ViewModel.RelationalDataManagerList != null &&
                        report.DashboardItem.DataSource != null &&
                        this.ViewModel.RelationalDataManagerList.ContainsKey(report.DashboardItem.DataSource))
            {
                SchemaInfoCollection = this.ViewModel.RelationalDataManagerList[report.DashboardItem.DataSource].
                                           OriginalSchemaInfoCollection;
            }
            else
            {
                SchemaInfoCollection = null;
            }
            // A relational report is loaded only when its data source was found and the report has
            // a name.
            if (dataSource1 != null && report.RelationalReport.ReportName != null)
            {
                LoadRelationalReport(dataSource1, SchemaInfoCollection, report.RelationalReport);
            }

            // The container is read here, on the calling thread, and captured by the lambda below.
            LinkedReportContainer linkedContainer = DesignerTab.LinkedReportContainer;

            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
             {
                 // The canvas is cleared before the widget's properties are loaded, so the loaded
                 // widget replaces what was shown.
                 this.DashboardDesigner.DesignCanvas.ClearChildren();
                 report.DashboardItem.IsNotInCanvas = true;
                 this.IsImportedWidget = false;
                 this.DashboardDesigner.LoadPropertiesOfWidget(linkedContainer, report.DashboardItem);
                 // PackageName is the widget file name without extension, set on the UI thread
                 // after the widget is loaded.
                 PackageName = System.IO.Path.GetFileNameWithoutExtension(fileName);
             }));
        }


        #endregion
    }
}
