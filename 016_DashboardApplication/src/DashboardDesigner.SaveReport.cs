/*
 * Saves the current dashboard to a file through DashboardOrganizer, or saves only the selected
 * widget when a bookmark is being saved. SaveDashboardReport first fully loads any partially
 * loaded dashboards, unless a dashboard is being copied. It then chooses which relational data
 * sources to include and copies the file-based ones into Resources\Data under EnvironmentFolder,
 * recording each copy's relative path. Next it fills a DashboardSerializableParameters with data
 * sources, widgets, layout, settings and filters, and hands it to DashboardOrganizer. The
 * Resources folder is shared scratch space: it is wiped before the copy step and deleted again
 * once the output is written.
 */
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using DashboardApplication.DataConnection.Views;
#region Directives
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using Syncfusion.Dashboard.Base.Report;
using DashboardApplication.DataConnection;
using DashboardApplication.DataConnection.ViewModel;
using System.Threading;
using Point = System.Windows.Point;
using System.Data;
using System.Data.Odbc;
using DashboardApplication.ChildWindows.Model;

using System.Windows.Controls;
using DashboardApplication.CustomControls;
using DashboardApplication.DashboardControls;

using System.Windows.Threading;
using System.Windows.Media.Media3D;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization.Miscellaneous;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;

using System.Windows.Input;



#endregion
namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDisigner.xaml.
    /// </summary>
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        /// <summary>
        /// Save the Dashboard Item to Dashboard
        /// </summary>
        /// <param name="fileName">Dashboard file path.</param>
        /// <param name="dashboardReport">Dashboard report.</param>
        /// <param name="fromPublish">Whether published from Owp or not</param>
        /// <param name="isBookmark">Status whether saving bookmark or not.</param>
        /// <param name="publishServerModel">File path in the server in which file should be saved</param>
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        public void SaveDashboardReport(string fileName, DashboardReport dashboardReport, bool fromPublish = false, bool isBookmark = false, List<PublishServerModel> publishServerModel = null)
        {
            // Partially loaded dashboards are loaded in full before serialization, so that their
            // items are present when saved; this step is skipped while a dashboard is being
            // copied.
            if (!MainWindow.isCopyDashboard)
            {
                if (!IsExport)
                {
                    // Each dashboard name in the container is matched to a designer by display
                    // name, and only designers with isPartiallyLoaded set go through the full
                    // load.
                    foreach (string dashboard in DashboardContainer.DashboardCollection)
                    {
                        DashboardDesigner dashboardDesigner =
                            this.MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName == dashboard);
                        if (dashboardDesigner != null && dashboardDesigner.isPartiallyLoaded)
                        {
                            // The tab is found by a header equal to the dashboard name and by
                            // designer content type; it can be null, and then the refresh flag
                            // below is left untouched.
                            DesignerTabItem selectedDashboardTabItem = this.MainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(
                                i => i.Header.ToString().Equals(dashboard) && i.ContentType == DesignerTabItemType.DashboardDesigner);

                            this.MainWindow.DesignerTab.SelectedItem = selectedDashboardTabItem;
                            // The row counts shift by one step: the old temp count becomes the
                            // previous count and the live canvas count becomes the temp count. For
                            // example, temp 10 and canvas 14 give prev 10 and temp 14.
                            dashboardDesigner.prevCanvasRowCount = dashboardDesigner.TempCanvasRowCount;
                            dashboardDesigner.TempCanvasRowCount = dashboardDesigner.DesignCanvas.RowCount;

                            // The layout is built from that designer's items and then loaded
                            // through LoadSameReport.
                            DashboardLayout dbLayout = LoadDashboardItemsCollection(dashboardDesigner);

                            LoadSameReport(dbLayout);

                            // The partial-load and import flags are cleared so that this dashboard
                            // is not reloaded on the next save.
                            dashboardDesigner.isPartiallyLoaded = false;
                            this.MainWindow.isImportDashboardUsingOpen = false;
                            this.MainWindow.isImportDashboard = false;

                            if (selectedDashboardTabItem != null)
                            {
                                selectedDashboardTabItem.isNeedRefresh = false;
                            }
                        }
                    }
                }

                // Any designer tab still marked isNeedRefresh after the loop triggers
                // LoadUnloadedDashboard for the remaining dashboards.
                List<DesignerTabItem> designNeedRefreshedTabs = this.MainWindow.DesignerTab.Items.Cast<DesignerTabItem>().Where(i => i.ContentType == DesignerTabItemType.DashboardDesigner && i.isNeedRefresh).ToList();
                if (designNeedRefreshedTabs != null && designNeedRefreshedTabs.Count > 0)
                {
                    this.MainWindow.LoadUnloadedDashboard();
                }

            }

            // tempRdbDictionary decides which data sources get copied and serialized. A bookmark
            // gets a subset, while a normal save uses the shared RdbDictionary itself, the same
            // reference.
            Dictionary<string, RelationalConnectionProperties> tempRdbDictionary = new Dictionary<string, RelationalConnectionProperties>();
            DataDesignView ddview = new DataDesignView(MainWindow.ViewModel);
            List<string> blendingDataSources = null;
            // Blending sources are looked up only when the report has relational reports and a
            // gadget is selected; Item1 of the returned tuple holds the data source names.
            if (dashboardReport.Reports != null && dashboardReport.Reports.Count > 0 && MainWindow.ViewModel.SelectedGadget != null)
            {
                blendingDataSources = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(dashboardReport.Reports[this.MainWindow.ViewModel.SelectedGadget.Name]).Item1;
            }
            if (isBookmark)
            {
                // With more than one blending source, every one of them is taken from
                // RdbDictionary. Dictionary.Add throws if a name repeats, and the indexer throws
                // if a name is not registered.
                if (blendingDataSources != null && blendingDataSources.Count > 1)
                {
                    blendingDataSources.ForEach(item =>
                    {
                        tempRdbDictionary.Add(item, DataSourceWizardViewModel.RdbDictionary[item]);
                    });
                }
                else
                {
                    // Otherwise every registered source is scanned for a report named like the
                    // selected gadget. The ContainsKey check keeps a source from being added twice
                    // when several of its reports match. Nothing is added when no blending source
                    // was found.
                    foreach (KeyValuePair<string, RelationalConnectionProperties> keyValue in DataSourceWizardViewModel.RdbDictionary)
                    {
                        if (keyValue.Value != null)
                        {
                            foreach (RelationalReport ele in keyValue.Value.Reports)
                            {
                                if (ele.ReportName == this.MainWindow.ViewModel.SelectedGadget.Name && !tempRdbDictionary.ContainsKey(keyValue.Key) && blendingDataSources != null&& blendingDataSources.Count>0)
                                {
                                    tempRdbDictionary.Add(keyValue.Key, keyValue.Value);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A normal save includes every registered data source.
                tempRdbDictionary = DataSourceWizardViewModel.RdbDictionary;
            }

            DashboardSerializableParameters dashboardSerializableParameters = new DashboardSerializableParameters();
            // Resources\Data is wiped first so that files copied by an earlier save do not end up
            // in this output.
            string folderLocation = EnvironmentFolder + "Resources\\Data\\";
            if (Directory.Exists(folderLocation))
            {
                Directory.Delete(folderLocation, true);
            }

            foreach (var item in tempRdbDictionary.Keys)
            {
                // The publish model is matched by data source name; it is null when no publish
                // list is given or no entry matches.
                PublishServerModel model = publishServerModel != null ? publishServerModel.FirstOrDefault(k => k.DataSourceName == item) : null;

                // Removing "FilePath = " and splitting on ';' leaves the file path as a segment.
                // For example, "FilePath = C:\d\sales.xlsx;x" yields "C:\d\sales.xlsx" at index 0.
                // ODBC file sources take index 1 instead.
                string temp = DataSourceWizardViewModel.RdbDictionary[item].DataEngine.ConnectionString;
                temp = temp.Replace("FilePath = ", "");
                string[] connectionStringFile = temp.Split(';');
                temp = (DataSourceWizardViewModel.RdbDictionary[item].DataEngine.ConnectionType == ConnectionProviderType.Odbc
                        && DataSourceWizardViewModel.RdbDictionary[item].DataEngine.OdbcDbmsServerType == OdbcDbmsType.File)
                        ? connectionStringFile[1] : connectionStringFile[0];
                // An empty path segment means there is nothing to copy for this source.
                if (!string.IsNullOrEmpty(temp))
                {
                    // Check DataEngine connectiontype is file or not
                    if (DataSourceWizardViewModel.RdbDictionary[item].DataEngine.ConnectionType == ConnectionProviderType.File
                      || DataSourceWizardViewModel.RdbDictionary[item].DataEngine.ConnectionType == ConnectionProviderType.SQLite
                      || (DataSourceWizardViewModel.RdbDictionary[item].DataEngine.ConnectionType == ConnectionProviderType.Odbc
                        && DataSourceWizardViewModel.RdbDictionary[item].DataEngine.OdbcDbmsServerType == OdbcDbmsType.File))
                    {
                        // Check during save dashboard or bookmark
                        // Checking during "Bookmark save" bcz of dashboard extract mode seperate we will copy the datasource.
                        // Also while publishing dashboard as ServerFile then we won't copy the DataSource.
                        // A published widget (a bookmark) copies its file sources in every mode, also a blended
                        // source that has no publish model of its own.
                        if (!fromPublish || isBookmark || model.IsExtractMode)
                        {
                            // The source path is rebuilt from the directory and file name of the
                            // extracted segment.
                            string sourceFileName = Path.GetFileName(temp);
                            string sourceString = Path.Combine(Path.GetDirectoryName(temp), sourceFileName);
                            if (DataSourceWizardViewModel.RdbDictionary[item].DataEngine.ConnectionType == ConnectionProviderType.SQLite
                                || (DataSourceWizardViewModel.RdbDictionary[item].DataEngine.ConnectionType == ConnectionProviderType.Odbc
                                && DataSourceWizardViewModel.RdbDictionary[item].DataEngine.OdbcDbmsServerType == OdbcDbmsType.File))
                            {
                                // SQLite and ODBC file segments have the form key=path, so the
                                // text between the first and second '=' is used as the path. For
                                // example, "Data Source=C:\d\a.db" gives "C:\d\a.db".
                                sourceString = temp.Split('=')[1];
                            }

                            // The destination keeps only the file name, and the copy overwrites,
                            // so a file name already copied during this save is replaced.
                            string destString = Path.Combine(folderLocation, sourceFileName);

                            if (!Directory.Exists(folderLocation))
                            {
                                Directory.CreateDirectory(folderLocation);
                            }

                            File.Copy(sourceString, destString, true);
                            // The stored path is relative ("Data\" plus the file name) and is
                            // written onto the shared RdbDictionary entry, so later serialization
                            // of this source sees it.
                            DataSourceWizardViewModel.RdbDictionary[item].ExtractedDataFilePath = @"Data\" + sourceFileName;
                        }
                    }
                }
            }

            // The resource location is attached only when extracting, saving a bookmark or not
            // publishing, when at least one file-based source exists, and when the Resources folder
            // is present on disk.
            if (!fromPublish || isBookmark || publishServerModel.Any(k => k.IsExtractMode))
            {
                // A single extract-mode publish model is enough to reach this check, unlike the
                // per-source test in the copy loop above.
                if (tempRdbDictionary.Any(i => i.Value.DataEngine.ConnectionType == ConnectionProviderType.File
                    || i.Value.DataEngine.ConnectionType == ConnectionProviderType.SQLite
                    || (i.Value.DataEngine.ConnectionType == ConnectionProviderType.Odbc
                    && i.Value.DataEngine.OdbcDbmsServerType == OdbcDbmsType.File))
                    && Directory.Exists(EnvironmentFolder + "Resources\\"))
                {
                    dashboardSerializableParameters.ResourceDataLocation = EnvironmentFolder + "Resources\\";
                }
            }

            // The TempSave folder sits beside the executing assembly. Substring(6) removes the
            // "file:\" prefix that Path.GetDirectoryName leaves on the CodeBase URI, so
            // "file:\C:\App" becomes "C:\App".
            string tempFolderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(6), "TempSave" + "\\");
            string publishLocation = string.Empty;
            if (isBookmark)
            {
                // A bookmark serializes only one widget, the first control in the report marked
                // IsSelected.
                string selectedWidget = dashboardReport.Controls.FirstOrDefault(i => i.IsSelected).Name;
                if (dashboardReport.Reports.Any(i => i.ReportName.Equals(selectedWidget)))
                {
                    RelationalReport relationalReport = dashboardReport.Reports.FirstOrDefault(i => i.ReportName.Equals(selectedWidget));
                    // Data sources are serialized only when the widget's own source is registered
                    // and a blending list exists. All blending sources are written when there are
                    // several; otherwise only the widget's own source is written, and none when
                    // the list is empty.
                    if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(relationalReport.DataSourceName) && blendingDataSources != null)
                    {
                        if (blendingDataSources.Count > 1)
                        {
                            foreach (var ds in blendingDataSources)
                            {
                                SerializeDataSource(ds, fromPublish, isBookmark, publishServerModel, dashboardSerializableParameters);
                            }
                        }
                        else if (blendingDataSources.Count > 0)
                        {
                            SerializeDataSource(relationalReport.DataSourceName, fromPublish, isBookmark, publishServerModel, dashboardSerializableParameters);
                        }
                    }
                }

                if (dashboardReport.WidgetCollection.ContainsKey(selectedWidget))
                {
                    FrameworkElement widget = dashboardReport.WidgetCollection[selectedWidget];
                    DashboardEjCard dashboardEjCard = widget as DashboardEjCard;
                    // A custom-range card with at least one checked range that has an icon
                    // attaches the Resources folder as the resource location.
                    if (dashboardEjCard != null && dashboardEjCard.IsCustomRange && dashboardEjCard.CustomRangeSettings != null)
                    {
                        if (dashboardEjCard.CustomRangeSettings.CardRangeSettings.Any(i => i.IsChecked && i.RangeIcon != null))
                        {
                            dashboardSerializableParameters.ResourceDataLocation = EnvironmentFolder + "Resources\\";
                        }
                    }

                    // Get the resource location if anyone Image(Choropleth,Bubble or Image) type is avaiable in the dashboard.
                    if (widget is DashboardImage || widget is DashboardEjBubbleMap || widget is DashboardEjChoroplethMap)
                    {
                        dashboardSerializableParameters.ResourceDataLocation = EnvironmentFolder + "Resources\\";
                    }
                    else if (widget is DashboardCustomWidget)
                    {
                        // Custom widgets add their own files through SerailizeCustomWidgetsFile
                        // instead of attaching the Resources folder.
                        SerailizeCustomWidgetsFile(dashboardSerializableParameters, widget);
                    }

                    SerializeWidgets(dashboardReport, widget, fromPublish, false, isBookmark, false, publishServerModel, dashboardSerializableParameters);
                }
                // The bookmark is written straight to fileName, and the Resources folder,
                // including any copied data files, is removed afterwards.
                new DashboardOrganizer(dashboardSerializableParameters, fileName).SerializeAllWidgetObjects();
                ClearResourceDirectory();
            }
            else
            {
                // The widget folder path is TempSave\Widgets under the assembly directory.
                string widgetFolder = Path.Combine(tempFolderPath, "Widgets" + "\\");
                // The title/description and settings collections start empty on each save; the
                // serializer calls below fill them, and the export path later attaches them to the
                // settings object.
                TitleDescriptionCollection = new TitleAndDescriptionCollection();
                settingCollection = new SettingsCollection();
                // The else-if branch is reached only when IsExport is true; a copy without export
                // goes through SerializeAllDashboards.
                if (!IsExport)
                {
                    SerializeAllDashboards(fromPublish, isBookmark, publishServerModel, dashboardSerializableParameters, widgetFolder);
                }
                else if (IsExport || MainWindow.isCopyDashboard)
                {
                    // Export works on the designer whose display name matches this report. Its
                    // CurrentDashboardReport replaces dashboardReport and it becomes
                    // MainWindow.DashboardDesigner for the calls that follow.
                    DashboardDesigner dashboardDesignerTemp = this.MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(dashboardReport.DashboardDisplayName));
                    List<string> newBlendedDataSources = new List<string>();
                    // Data source names are collected by matching widget keys to report names,
                    // each name only once, so that every source used by a widget is serialized a
                    // single time.
                    foreach (var item in dashboardDesignerTemp.CurrentDashboardReport.WidgetCollection)
                    {
                        foreach (var relationalReport in dashboardDesignerTemp.CurrentDashboardReport.Reports)
                        {
                            if (item.Key.Equals(relationalReport.ReportName) && !newBlendedDataSources.Contains(relationalReport.DataSourceName))
                            {
                                newBlendedDataSources.Add(relationalReport.DataSourceName);
                            }
                        }
                    }

                    foreach (var ds in newBlendedDataSources)
                    {
                        SerializeDataSource(ds, fromPublish, isBookmark, publishServerModel, dashboardSerializableParameters);
                    }

                    dashboardReport = dashboardDesignerTemp.CurrentDashboardReport;
                    this.MainWindow.DashboardDesigner = dashboardDesignerTemp;

                    // Serialize the dashboard container obj                           
                    SerializeDashboardLayout(dashboardReport, fromPublish, isBookmark, dashboardSerializableParameters);

                    SerializeSettings(dashboardDesignerTemp, dashboardReport, fromPublish, false, false);
                    SerializeDashboardSettings(dashboardDesignerTemp, dashboardReport, fromPublish, false, false);
                    // Serialize the dashboard controls for Multiple Dashboard and report layer objects 
                    foreach (var widget in dashboardReport.WidgetCollection.Values.ToList().Where(i => !(i as DashboardControl).IsInFilterArea && !(i is DashboardFilterArea)))
                    {
                        DashboardEjCard dashboardEjCard = widget as DashboardEjCard;
                        if (dashboardEjCard != null && dashboardEjCard.IsCustomRange)
                        {
                            if (dashboardEjCard.CustomRangeSettings.CardRangeSettings.Any(i => i.IsChecked && i.RangeIcon != null))
                            {
                                dashboardSerializableParameters.ResourceDataLocation = EnvironmentFolder + "Resources\\";
                            }
                        }

                        // Get the resource location if anyone Image(Choropleth,Bubble or Image) type is avaiable in the dashboard.
                        if (widget is DashboardImage || widget is DashboardEjBubbleMap || widget is DashboardEjChoroplethMap)
                        {
                            dashboardSerializableParameters.ResourceDataLocation = EnvironmentFolder + "Resources\\";
                        }
                        else if (widget is DashboardCustomWidget)
                        {
                            SerailizeCustomWidgetsFile(dashboardSerializableParameters, widget);
                        }

                        SerializeWidgets(dashboardReport, widget, fromPublish, false, isBookmark, false, publishServerModel, dashboardSerializableParameters);
                    }
                    // The report's filters are serialized only when its filter layout has a name.
                    if (!string.IsNullOrEmpty(dashboardReport.FilterLayout.FilterName))
                    {
                        SerializeFilters(dashboardReport, fromPublish, isBookmark, publishServerModel, dashboardSerializableParameters);
                    }

                    ((SettingsWithTitle)settingWithTitleDescription).Culture = Thread.CurrentThread.CurrentCulture.Name;
                    settingWithTitleDescription.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    ((SettingsWithTitle)settingWithTitleDescription).SettingCollection = settingCollection;
                    ((SettingsWithTitle)settingWithTitleDescription).TitleDescriptionCollection = TitleDescriptionCollection;

                    ((SettingsWithTitle)settingWithTitleDescription).RefreshSettings = serializeRefreshSettings(this.MainWindow.DashboardRefreshSettings);
                    // The settings object carries the current thread culture name, the assembly
                    // version, the two collections filled by the serializers above, and the
                    // refresh settings of the main window.
                    dashboardSerializableParameters.Settings = settingWithTitleDescription;

                    ((DashboardParameterSettings)settingsWithDashboardParameter).Culture = Thread.CurrentThread.CurrentCulture.Name;
                    ((DashboardParameterSettings)settingsWithDashboardParameter).Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    ((DashboardParameterSettings)settingsWithDashboardParameter).DashboardParameters = DashboardParameter;
                    ((DashboardParameterSettings)settingsWithDashboardParameter).DashboardParameterUserFilters = DashboardParameterUserFilters;
                    // The parameter settings are stamped the same way and carry this designer's
                    // dashboard parameters and their user filters.
                    dashboardSerializableParameters.DashboardParameters = settingsWithDashboardParameter;

                    // The global filter is serialized only when it has a name and at least one
                    // filter item.
                    if (!string.IsNullOrEmpty(this.MainWindow.GlobalFilterDashboardReport.FilterLayout.FilterName) &&
                        this.MainWindow.GlobalFilterDashboardReport.FilterLayout.FilterItems != null &&
                        this.MainWindow.GlobalFilterDashboardReport.FilterLayout.FilterItems.Count > 0)
                    {
                        SerializeFilters(this.MainWindow.GlobalFilterDashboardReport, fromPublish, isBookmark, publishServerModel, dashboardSerializableParameters);
                    }

                    // IsExport is reset so that the next save takes the normal path.
                    this.IsExport = false;
                }

                // A copy is written without a package into EnvironmentFolder\TempSave. The method
                // then removes Resources and returns before the packaging step.
                if (this.MainWindow.isCopyDashboard)
                {
                    publishLocation = EnvironmentFolder + "TempSave\\";
                    DashboardOrganizer dashboardOrganizer = new DashboardOrganizer(dashboardSerializableParameters, publishLocation);
                    dashboardOrganizer.SerializeDashboardObjectWithoutPackage(publishLocation);

                    if (Directory.Exists(EnvironmentFolder + "Resources\\"))
                    {
                        Directory.Delete(EnvironmentFolder + "Resources\\", true);
                    }

                    return;
                }

                // A normal save writes the package to fileName, and the Resources folder is
                // deleted only after that write.
                publishLocation = fileName;
                DashboardOrganizer dashboardOrganizerTemp = new DashboardOrganizer(dashboardSerializableParameters, publishLocation);
                dashboardOrganizerTemp.SerializeDashboardPackageObject();
                if (Directory.Exists(EnvironmentFolder + "Resources\\"))
                {
                    Directory.Delete(EnvironmentFolder + "Resources\\", true);
                }
            }
        }

        /// <summary>
        /// Clear the resource folder
        /// </summary>
        private void ClearResourceDirectory()
        {
            // The recursive delete removes the copied data files along with the folder; nothing
            // happens when the folder is missing.
            if (Directory.Exists(EnvironmentFolder + "Resources\\"))
            {
                Directory.Delete(EnvironmentFolder + "Resources\\", true);
            }
        }
    }
}
