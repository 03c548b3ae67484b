/*
 * Handles the designer's menu commands for a partial main window: new, open, import, save, save as
 * and publish of dashboards, plus copy, paste, undo, redo, delete and master-filter toggling. It
 * also downloads widgets, data sources and reports from a dashboard server to local files. New and
 * Open follow one reset pattern: they remove every open designer through RemoveDashboard and clear
 * the filter, parameter, schema and name collections. New then calls CreateNewDashboard, and Open
 * calls LoadReport. Undo, redo and the master-filter toggle go through the static
 * DashboardCommandManagerInformation, whose StartTransaction and EndTransaction calls group a
 * batch of commands into one step.
 */
#region Namespaces

using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Timers;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Serialization;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.DashboardControls;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.PublishHelpers;
using DashboardApplication.Views;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.DashboardDesigner.Security.Model;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Json.Base;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.ThriftHive.Base;

#endregion

namespace DashboardApplication
{
    public partial class MainWindow
    {
        #region Download report from server

        /// <summary>
        /// Fetches a published widget by its id string and writes it as a .sydw file under a
        /// widgets folder in roaming app data, returning the path written. new Guid throws
        /// FormatException on a malformed id. The server listing supplies the display name used as
        /// the file name, and a null listing is treated as an empty one.
        /// </summary>
        private static string DownloadWidgetFromServer(string itemId)
        {
            Guid itemGuid = new Guid(itemId);
            // The folder sits under "App_" plus the InstanceGuid of the application's main window,
            // which is cast to this window type.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + (Application.Current.MainWindow as DashboardApplication.MainWindow).InstanceGuid + "\\" + FileAndDirectoryConstants.SyncfusionWidgets;
            // Reading .Result blocks the calling thread until the item listing task completes.
            ApiItemDetail apiItemDetail = (DashboardServerUtilities.GetItems(PublishType.Widget).Result ?? new List<ApiItemDetail>()).FirstOrDefault(i => i.Id == itemGuid);
            Syncfusion.DashboardDesigner.Security.Model.ItemResponse itemResponse = DashboardServerUtilities.DownloadItem(itemGuid, PublishType.Widget);

            // CreateDirectory also creates any missing parent folders of the path.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            string filePath = GetDownloadFilePath(path, apiItemDetail.Name, ".sydw");
            // WriteAllBytes replaces an existing file of the same name, so downloading the same
            // item twice overwrites the earlier copy.
            File.WriteAllBytes(filePath, itemResponse.FileContent);
            return filePath;
        }

        /// <summary>
        /// Same steps as the widget download, but the .syds file goes to a data-source folder
        /// directly under app data, with no per-instance subfolder.
        /// </summary>
        private static string DownloadDatasourceFromServer(string itemId)
        {
            Guid itemGuid = new Guid(itemId);
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDataSources;
            ApiItemDetail apiItemDetail = (DashboardServerUtilities.GetItems(PublishType.DataSource).Result ?? new List<ApiItemDetail>()).FirstOrDefault(i => i.Id == itemGuid);
            var itemResponse = DashboardServerUtilities.DownloadItem(itemGuid, PublishType.DataSource);

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            string filePath = GetDownloadFilePath(path, apiItemDetail.Name, ".syds");
            File.WriteAllBytes(filePath, itemResponse.FileContent);
            return filePath;
        }

        /// <summary>
        /// An instance method because the target folder is built from EnvironmentFolder; the file
        /// is written with the .sydx extension.
        /// </summary>
        private string DownloadReportFromServer(string itemId)
        {
            Guid itemGuid = new Guid(itemId);
            ApiItemDetail apiItemDetail = (DashboardServerUtilities.GetItems(PublishType.Report).Result ?? new List<ApiItemDetail>()).FirstOrDefault(i => i.Id == itemGuid);
            Syncfusion.DashboardDesigner.Security.Model.ItemResponse itemResponse = DashboardServerUtilities.DownloadItem(itemGuid, PublishType.Report);

            if (!Directory.Exists(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports))
            {
                Directory.CreateDirectory(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports);
            }

            string filePath = GetDownloadFilePath(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports, apiItemDetail.Name, ".sydx");
            File.WriteAllBytes(filePath, itemResponse.FileContent);
            return filePath;
        }

        /// <summary>
        /// Joins the parts by plain concatenation, so folder must already end with a separator; for
        /// example "C:\R\" with name "Sales" and ".sydx" gives "C:\R\Sales.sydx". A name holding
        /// any character invalid in a file name, path separators included, throws
        /// ArgumentException. A null name passes the check and yields folder plus extension.
        /// </summary>
        private static string GetDownloadFilePath(string folder, string itemName, string extension)
        {
            if (itemName != null && itemName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("The item name is not a valid file name: " + itemName);
            }

            return folder + itemName + extension;
        }

        #endregion

        #region Event Handlers and Methods

        /// <summary>
        /// Create new dashboard by clearing the controllers.
        /// </summary>
        public void CreateDashboard()
        {
            // The reset runs only when a designer exists and its CanClose returns true; otherwise
            // the method leaves every piece of state as it was.
            if (this.DashboardDesigner != null && this.DashboardDesigner.CanClose())
            {
                ////CLear all variables except localization path
                this.PackageName = ResourceWrapper.DashboardDesignerUntitledDashboard;
                // RemoveDashboard must shrink DashboardDesignerCollection on each call, or this
                // loop never ends.
                while (this.DashboardDesignerCollection.Count > 0)
                {
                    this.RemoveDashboard();
                }

                // Only tabs of type DashboardDesigner are removed; the loop breaks once none is
                // left, so tabs of other types stay open.
                while (this.DesignerTab.Items.Count > 0)
                {
                    DesignerTabItem dashboardTab = this.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.ContentType == DesignerTabItemType.DashboardDesigner);

                    if (dashboardTab == null)
                    {
                        break;
                    }

                    this.DesignerTab.Items.Remove(dashboardTab);
                    dashboardTab = null;
                }
                if (dashboardDisplayNames != null)
                {
                    dashboardDisplayNames.Clear();
                }
                // Shows the dashboard icon and the dashboard list again in the controls container.
                this.DesignerTab.ControlsContainer.DashboardIcon.Visibility = Visibility.Visible;
                this.DesignerTab.ControlsContainer.DashboardContainerList.Visibility = Visibility.Visible;

                ////----------- Private Variables-------//

                this._dataSourceNamesList.Clear();
                // Filters, dynamic parameters and filter panels belong to the old dashboard and
                // are emptied before the new one is built.
                this.UserFilters.Clear();
                this.ViewModel.DynamicParameters.Clear();
                this.ViewModel.DynamicQueryParameters.Clear();
                this.FilterpanelCollections.Clear();
                ////--------------------------------//
                /// Clearing old schemalist variable for relational datamanagers in report
                this.ListOfOldSchemaCollections.Clear();
                this.ListOfOldSchemaCollectionsForQueryView.Clear();

                //// ----------- Dashboard Designer Variables--------------------//


                if (dashboardReports != null)
                {
                    dashboardReports.Clear();
                }

                if (this.ViewModel.RelationalDashboardReportList != null)
                {
                    this.ViewModel.RelationalDashboardReportList.Clear();
                }

                if (this.ViewModel.RelationalDataManagerList != null)
                {
                    this.ViewModel.RelationalDataManagerList.Clear();
                }

                if (this.ViewModel.ModifiedTableNames != null)
                {
                    this.ViewModel.ModifiedTableNames.Clear();
                }

                if (this.ViewModel.ModifiedUniqueNames != null)
                {
                    this.ViewModel.ModifiedUniqueNames.Clear();
                }

                if (this.ViewModel.EditedDataSourceNames != null)
                {
                    this.ViewModel.EditedDataSourceNames.Clear();
                }

                if (this.ViewModel.SchemaInfoCollection != null)
                {
                    this.ViewModel.SchemaInfoCollection.Clear();
                }

                // Forgets the path of the previously opened file, so the new dashboard has no file
                // behind it.
                this.OverAllFilePath = null;
                this._addedDashboardNames.Clear();
                this.dashboardReports = null;
                this.ViewModel.RelationalDashboardReportList = null;
                //// these objects are initialized once, when we reinitialize a new dashboard, this has to be set to null
                /// For relational database manger, query view


                this.ViewModel.RelationalDataManagerList = null;
                // One chained assignment resets the import, already-opened and imported-widget
                // flags to false.
                this.isImportDashboard = this.isAlreadyOpened = this.IsImportedWidget = false;

                // Images copied for the old dashboard live here and are removed recursively;
                // Directory.Delete throws IOException if a file in it is in use.
                string imagesFolder = this.EnvironmentFolder + "Images\\";

                if (Directory.Exists(imagesFolder))
                {

                    Directory.Delete(imagesFolder, true);
                }

                // The blank dashboard is created only after all of the old state above has been
                // cleared.
                this.CreateNewDashboard();
            }
        }
        /// <summary>
        /// The New menu handler clears logger parameters, logs the click, starts a new log file and
        /// empties the recent-dashboard log before resetting the designer.
        /// </summary>
        private void NewDashboard_Click(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.ParameterDictionary.Clear();
            EventLogger.LogEvent("New dashboard is clicked from the menu item", EventLogger.Module.DashboardDesign, EventLogger.LogLevel.Debug);
            // The Application-module entry is written only when debug logging is on, while the
            // DashboardDesign entry above is always logged at Debug level.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.LogEvent("New dashboard is clicked from the menu item", EventLogger.Module.Application);
            }

            EventLogger.CreateNewLogFile();
            EventLogger.ClearRecentDashboardLogFileContents();
            CreateDashboard();

            ////To avoid the missing widget in save as option
            LoadCustomWidget();
        }

        /// <summary>
        /// Delegates the import to the current designer, then disables the Save menu; Save As
        /// enables it again.
        /// </summary>
        internal void Import_Dashboard(object sender, ExecutedRoutedEventArgs e)
        {
            this.DashboardDesigner.ImportDashboard();
            this.SaveMenu.IsEnabled = false;
        }

        private void Cut_Click(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Makes the selected widgets master filters (no longer master filters when the first of
        /// them is one), as one undoable change.
        /// </summary>
        private void EnableMasterFilter_Click(object sender, ExecutedRoutedEventArgs e)
        {
            var report = this.DashboardDesigner == null ? null : this.DashboardDesigner.CurrentDashboardReport;
            if (report == null)
            {
                return;
            }

            // Uses every control selected on the canvas when there are any, otherwise the tab's
            // single SelectedControl, which may be null and is filtered out next.
            var selected = this.DashboardDesigner.DesignCanvas.TotalSelectedControl.Count > 0 ? this.DashboardDesigner.DesignCanvas.TotalSelectedControl.OfType<FrameworkElement>() : new[] { this.DesignerTab.SelectedControl };
            // Each control's Tag holds its name, used as a key into report.AddedControls; only
            // names that map to a DashboardDataControl are kept. For example, tags "Chart1" and
            // "Label1", where Label1 is not a data control, give names ["Chart1"].
            var names = selected.Where(i => i != null && i.Tag != null).Select(i => i.Tag.ToString()).Where(i => report.AddedControls.ContainsKey(i) && report.AddedControls[i] is DashboardDataControl).ToList();
            if (names.Count == 0)
            {
                return;
            }

            // The target value is the opposite of the first widget's state. With Chart1 on and
            // Grid1 off, value is false, so only Chart1 gets a command and the selection ends all
            // off.
            bool value = !((DashboardDataControl)report.AddedControls[names[0]]).IsMasterFilter;
            DashboardCommandManagerInformation.StartTransaction();
            // Only the widgets that change get a command: its Undo sets the opposite value back.
            names.Where(name => ((DashboardDataControl)report.AddedControls[name]).IsMasterFilter != value).ToList().ForEach(name => DashboardCommandManagerInformation.SetCommand(new ToggleMasterFilterPropertyCommand(null, report, name, value)));
            // Execute runs the queued commands while the transaction is still open, before
            // EndTransaction closes it.
            new DashboardCommandManagerInformation().Execute();
            DashboardCommandManagerInformation.EndTransaction();
        }

        private void Copy_Click(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Copy option is clicked from the menu item", EventLogger.Module.Application);
            // Copying is skipped only when the selected tab is a DataSource tab; if the selected
            // item is not a DesignerTabItem at all, the designer still copies.
            if (!(this.DesignerTab.SelectedItem is DesignerTabItem) || (this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DataSource)
            {
                this.DashboardDesigner.CopyControl();
            }
        }

        private void Paste_Click(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Paste option is clicked from the menu item", EventLogger.Module.Application);
            // Same tab test as Copy: pasting into a DataSource tab is ignored.
            if (!(this.DesignerTab.SelectedItem is DesignerTabItem) || (this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DataSource)
            {
                this.DashboardDesigner.PasteControl();
            }
        }

        private void Undo_Click(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Undo option is clicked from the menu item", EventLogger.Module.Application);
            // Stays empty when the selected item is not a DesignerTabItem, and an empty name lets
            // the undo run.
            string tabName = "";
            if (this.DesignerTab.SelectedItem is DesignerTabItem)
            {
                tabName = (this.DesignerTab.SelectedItem as DesignerTabItem).Name;
            }

            // Undo needs a recorded step, and a click that arrives while an undo or redo is still
            // being applied is ignored.
            if (DashboardCommandManagerInformation.HasUndoOperation() && !DashboardCommandManagerInformation.IsInUndo() && !DashboardCommandManagerInformation.IsInRedo())
            {
                // The last step is undone only if it was recorded for the current tab, or the tab
                // has no name, or it is the DashboardDesigner tab. On a tab named "Query1" whose
                // last step belongs to "Query2", nothing happens.
                if (DashboardCommandManagerInformation.GetLastUndoTabName() == tabName || string.IsNullOrEmpty(tabName) || tabName == "DashboardDesigner")
                {
                    this.command.Undo();
                }
            }
        }

        private void Redo_Click(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Redo dashboard is clicked from the menu item", EventLogger.Module.Application);
            string tabName = "";
            if (this.DesignerTab.SelectedItem is DesignerTabItem)
            {
                tabName = (this.DesignerTab.SelectedItem as DesignerTabItem).Name;
            }

            // Mirrors Undo, using the redo stack and the tab name recorded with the last redo
            // step.
            if (DashboardCommandManagerInformation.HasRedoOperation() && !DashboardCommandManagerInformation.IsInUndo() && !DashboardCommandManagerInformation.IsInRedo())
            {
                if (DashboardCommandManagerInformation.GetLastRedoTabName() == tabName || string.IsNullOrEmpty(tabName) || tabName == "DashboardDesigner")
                {
                    this.command.Redo();
                }
            }
        }

        private void Delete_Click(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Delete is clicked", EventLogger.Module.Application);
            // A selected DashboardLabel is deleted whatever tab is shown. Other controls need a
            // canvas selection and a DesignerTabItem as the selected tab.
            if (this.DashboardDesigner.SelectedControl != null && this.DashboardDesigner.SelectedControl is DashboardLabel)
            {
                // The "DeleteFromWidgetsContainer" command parameter makes DeleteControl receive
                // true; any other or null parameter uses the default call.
                if (e.Parameter != null && e.Parameter.ToString() == "DeleteFromWidgetsContainer")
                {
                    this.DashboardDesigner.DeleteControl(true);
                }
                else
                {
                    this.DashboardDesigner.DeleteControl();
                }
            }
            //// if widget control is present or control present in designer
            else if (this.DashboardDesigner.DesignCanvas.TotalSelectedControl.Count > 0 && (this.DesignerTab.SelectedItem is DesignerTabItem))
            {
                if (e.Parameter != null && e.Parameter.ToString() == "DeleteFromWidgetsContainer")
                {
                    this.DashboardDesigner.DeleteControl(true);
                }
                else
                {
                    this.DashboardDesigner.DeleteControl();
                }
            }
        }

        /// <summary>
        /// Publish the current dashboard.
        /// </summary>
        /// <param name="sender"> sender.</param>
        /// <param name="e"> e.</param>
        private void Publish_Click(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Publish dashboard is selected", EventLogger.Module.MainWindow);
            this.DashboardDesigner.PublishApplication();
        }

        /// <summary>
        /// Open a dashboard from the menu.
        /// </summary>
        /// <param name="sender"> sender.</param>
        /// <param name="e"> e.</param>
        private void OpenMenuItem_Click(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Open dashboard is clicked from the menu item", EventLogger.Module.Application);
            EventLogger.CreateNewLogFile();
            // Starts a new log file before the open dialog, so the new file is created even if the
            // user then cancels.
            this.OpenDashboardReport();
        }

        /// <summary>
        /// Holds the global-filter import dialog during an import; it is set to null on cancel and
        /// when no global filter is involved.
        /// </summary>
        public DashboardApplication.Views.ImportGlobalFilter importGlobalWindow { get; set; }
        #region Save dashboard as syd file
        /// <summary>
        /// Imports a dashboard package (the Import window's Computer tab) or a recent dashboard's
        /// folder (its Recent tab) beside the open dashboards, as its Server tab does.
        /// </summary>
        /// <param name="filePath">The Filepath is passed.</param>
        public void CreateImportedDashboardDesinger(String filePath)
        {
            // Flags an import through Open and keeps the designer that was current before the
            // import in tempCurrentDashboardDesinger.
            this.isImportDashboardUsingOpen = true;
            tempCurrentDashboardDesinger = this.DashboardDesigner;

            // The global-filter dialog appears only when isImportDashboard is set and
            // CheckGlobalFilterPresent finds a filter in the file. Cancelling returns before
            // anything is extracted or loaded.
            if (isImportDashboard && CheckGlobalFilterPresent(filePath))
            {
                importGlobalWindow = new ImportGlobalFilter();

                importGlobalWindow.ShowDialog();

                if (importGlobalWindow.ViewModel.IsCancel)
                {
                    importGlobalWindow = null;
                    return;
                }
            }
            else
            {
                if (importGlobalWindow != null)
                    importGlobalWindow = null;
            }

            // The package is unpacked into a folder of its own under DashboardsFolder, which a recent
            // dashboard is already; LoadDashboardReport adds a folder's dashboards to the open ones.
            if (!this.isRecentDashboard)
            {
                // The folder name is the package name followed by a 17-digit yyyyMMddHHmmssfff
                // stamp, so repeated imports of one package land in separate folders;
                // ExtractToDirectory creates that folder.
                this.ImportedDashboard = this.DashboardsFolder + Path.GetFileNameWithoutExtension(filePath) + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "\\";
                System.IO.Compression.ZipFile.ExtractToDirectory(filePath, this.ImportedDashboard);
            }

            // For a recent dashboard, nothing is extracted, so ImportedDashboard must already hold
            // that dashboard's folder path when this runs.
            this.LoadReport(this.ImportedDashboard);
        }

        /// <summary>
        /// This method is used to open a Dashboard.
        /// </summary>
        internal void OpenDashboardReport()
        {
            // Removes the controls container's adorners and forces a synchronous layout pass on
            // the data source container before any dialog is shown.
            this.DesignerTab.ControlsContainer.RemoveAdorners();
            DataSourceContainer dsContainer = this.DesignerTab.ControlsContainer.DataSourceContainer;

            dsContainer.UpdateLayout();

            if (this.DashboardDesigner != null)
            {
                bool? result;

                if (this.DashboardDesigner.CanClose())
                {
                    // The temp directory is cleared before the dialog, so it is emptied even if
                    // the user then cancels.
                    this.DashboardDesigner.ClearTempDirectory();

                    var openDialog = new Microsoft.Win32.OpenFileDialog()
                    {
                        Filter = this.ResourceHandler.OrganizationName + " " + ResourceWrapper.OpenFileDialogReportFilterDashboard + ".sydx)|*.sydx"
                    };

                    result = openDialog.ShowDialog();

                    // ShowDialog returns true only when a file was chosen; on cancel nothing else
                    // is torn down.
                    if (result.Value)
                    {
                        // The service URL and designer GUID are saved here because the designer is
                        // replaced below. They are written onto whichever designer is current
                        // after AddDashboard.
                        string url = this.DashboardDesigner.DashboardServiceUrl;

                        Guid guid = this.DashboardDesigner.designerGuid;

                        this.DashboardDesigner.isReportOpened = true;

                        ////CLear all variables except localization path
                        while (this.DashboardDesignerCollection.Count > 0)
                        {
                            this.RemoveDashboard();
                        }

                        this._addedDashboardNames.Clear();
                        DashboardDesigner._addedControlNames.Clear();
                        if (dashboardDisplayNames != null)
                        {
                            dashboardDisplayNames.Clear();
                        }

                        // Unlike New, which removes only designer tabs, Open clears every tab.
                        this.DesignerTab.Items.Clear();

                        ////----------- Private Variables-------//
                        this.UnloadedLayoutCollection.Clear();
                        this.UserFilters.Clear();
                        this.ViewModel.DynamicParameters.Clear();
                        this.ViewModel.DynamicQueryParameters.Clear();
                        this.FilterpanelCollections.Clear();


                        ////--------------------------------//
                        /// Clearing old schemalist variable for relational datamanagers in report

                        this.ListOfOldSchemaCollections.Clear();
                        this.ListOfOldSchemaCollectionsForQueryView.Clear();

                        // A fresh designer is added before the flags are reset and the saved URL
                        // and GUID are applied to it.
                        this.AddDashboard(false);
                        this.TotalControls.Clear();

                        this.isImportDashboard = this.IsImportFromServer = this.IsImportedWidget = false;
                        this.isImportDashboardUsingOpen = this.isAlreadyOpened = this.isCopyDashboard = false;
                        this.PackageName = null;
                        this.DashboardDesigner.DashboardServiceUrl = url;
                        this.DashboardDesigner.designerGuid = guid;
                        // OverAllFilePath is set to the chosen file before LoadReport runs.
                        this.OverAllFilePath = openDialog.FileName;


                        this.LoadReport(openDialog.FileName);
                        // Loading marks nothing as unsaved: IsDirty is reset after LoadReport, so
                        // the freshly opened dashboard starts clean.
                        this.DashboardDesigner.CurrentDashboardReport.IsDirty = false;
                        if (dashboardReports != null)
                        {
                            dashboardReports.Clear();
                        }

                        if (dsContainer.ToolTipAdorner != null)
                        {
                            dsContainer.ToolTipAdorner.Hide();
                        }
                        if (DashboardRefreshSettings != null)
                        {
                            DashboardRefreshSettings.Clear();
                        }

                    }
                }
            }
            else
            {
                if (this.DashboardDesigner != null)
                {
                    this.DashboardDesigner.ClearTempDirectory();
                }

                // With no designer there is nothing to tear down, so the chosen file is loaded
                // directly.
                var openDialog = new Microsoft.Win32.OpenFileDialog()
                {
                    Filter = this.ResourceHandler.OrganizationName + " " + ResourceWrapper.OpenFileDialogReportFilterDashboard + ".sydx)|*.sydx"
                };

                bool? result = openDialog.ShowDialog();

                if (result.Value)
                {
                    this.LoadReport(openDialog.FileName);
                    if (dsContainer.ToolTipAdorner != null)
                    {
                        dsContainer.ToolTipAdorner.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Save all the dashboards.
        /// </summary>
        /// <param name="sender"> sender.</param>
        /// <param name="e"> e.</param>
        private void SaveMenuItem_Click(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Save dashboard is clicked from the menu item", EventLogger.Module.Application);
            this.SaveDashboardReport();
        }

        private void SaveDashboardReport()
        {
            if (this.DashboardDesigner != null)
            {
                // IsSaveMenuItemClick is true only for the duration of SerializeDashboard(true),
                // so code reached from there can tell a Save menu click from other saves.
                this.IsSaveMenuItemClick = true;
                this.DashboardDesigner.SerializeDashboard(true);
                this.IsSaveMenuItemClick = false;
            }
        }

        /// <summary>
        /// Returns a new empty DashboardParameterSettings when the file is absent. The as cast
        /// yields null if the XML deserializes to another type, and Deserialize throws
        /// InvalidOperationException on malformed XML. The stream is kept in the
        /// _settingsFileStream field and disposed when the using block ends.
        /// </summary>
        internal DashboardParameterSettings DeserializeParameterFile(string parameterFile)
        {
            var parameterCollection = new DashboardParameterSettings();

            if (File.Exists(parameterFile))
            {
                using (_settingsFileStream = new FileStream(parameterFile, FileMode.Open))
                {
                    parameterCollection = xmlDashboardParameterSerializer.Deserialize(_settingsFileStream) as DashboardParameterSettings;
                }
            }

            return parameterCollection;
        }

        /// <summary>
        /// Same steps as DeserializeParameterFile, but for SettingsWithTitle, using
        /// xmlSettingsSerializer and the same shared _settingsFileStream field.
        /// </summary>
        internal SettingsWithTitle DeserializeSettingsFile(string settingFile)
        {
            var settingCollection = new SettingsWithTitle();

            if (File.Exists(settingFile))
            {
                using (_settingsFileStream = new FileStream(settingFile, FileMode.Open))
                {
                    settingCollection = xmlSettingsSerializer.Deserialize(_settingsFileStream) as SettingsWithTitle;
                }
            }

            return settingCollection;
        }
        #endregion
        /// <summary>
        /// Save the current dashboard under a new name.
        /// </summary>
        /// <param name="sender"> Event sender.</param>
        /// <param name="e"> Event arguments.</param>
        private void SaveAsItem_Click(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Save As dashboard is clicked from the menu item", EventLogger.Module.Application);

            if (this.DashboardDesigner != null)
            {
                // Save As passes false where Save passes true to SerializeDashboard.
                this.DashboardDesigner.SerializeDashboard(false);
            }

            string dashboardName = this.DesignerTab.DashboardContainer.SelectedDashboard;

            // An untitled or unnamed package gives the title "Sales - AppTitle" for a dashboard
            // named Sales; a named package gives "Pkg - Sales - AppTitle".
            if (string.IsNullOrEmpty(this.PackageName) || this.PackageName.Equals(ResourceWrapper.DashboardDesignerUntitledDashboard))
            {
                base.Title = dashboardName + " - " + this.ResourceHandler.Title;
            }
            else
            {
                base.Title = this.PackageName + " - " + dashboardName + " - " + this.ResourceHandler.Title;
            }

            // Save is enabled again after Save As, undoing the disable done by Import_Dashboard.
            this.SaveMenu.IsEnabled = true;
        }
        #endregion
    }
}
