/*
 * Loads a saved dashboard's layout, global filter panel and SQL Server data sources into the main
 * window, and renames incoming widgets that clash with controls already open. Layout loading runs
 * first, and then the matching filter items are added on the UI dispatcher at background priority.
 * Importing a global filter follows the choice made in the import window: keep the existing
 * filter, take the imported one, merge both, or clear both. A merge rebuilds one relational report
 * from the columns of every filter item. Each data source is opened, its columns are read, it is
 * registered in the shared RdbDictionary and the view model's engine dictionary, and the data
 * source list is refreshed; all failures are reported together in one alert.
 */
#region Using Directive
using DashboardApplication.CustomControls;
using DashboardApplication.DashboardControls;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Application = System.Windows.Application;
#endregion

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ChromelessWindow, IDisposable
    {
        /// <summary>
        /// Load Dashboard Layout From Stream
        /// </summary>
        public void LoadDashboardLayoutFromStream(Settings setting, DashboardSerializableParameters serializableParameter, Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardLayout dashboardLayout, CancellationToken token = default(CancellationToken))
        {
            // Nothing happens when no layout is given, so filter items are looked up only for a
            // layout that exists.
            if (dashboardLayout != null)
            {
                // The layout is loaded before the dispatcher call below is made, so the filter
                // items are added after it.
                this.LoadDashboardLayout(setting, serializableParameter, dashboardLayout, token);
                // Invoke waits until the delegate has run on the UI thread, and Background
                // priority lets pending work of higher priority, such as rendering, run first.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate
                    {
                        if (serializableParameter.FilterLayouts != null)
                        {
                            // Picks the filter layout whose FilterId matches the dashboard
                            // layout's FilterId; if none matches, LoadFilterItems receives null.
                            FilterLayoutSerializer filterLayout = serializableParameter.FilterLayouts.FirstOrDefault(f => f.FilterId == dashboardLayout.FilterId);
                            // Passes false here, whereas the global filter panel load in
                            // LoadGlobalFilterPanelItems passes true together with
                            // GlobalFilterDashboardReport.
                            this.LoadFilterItems(filterLayout, this.DashboardDesigner.CurrentDashboardReport, false);
                        }
                    }));
            }
        }

        /// <summary>
        /// Uses both the existing and the imported global filter
        /// </summary>
        /// <param name="importedGlobalFilterPath"></param>
        internal void UseBothGlobalFilter(String importedGlobalFilterPath)
        {
            // Finds the global filter panel by its localized header text; the panel's Tag serves
            // below as the name of its relational report.
            DashboardFilterArea globalFilterArea = FilterpanelCollections.FirstOrDefault(i => i.Key.Equals(ResourceWrapper.GlobalFilterPanelHeaderText)).Value;
            // If the file does not exist, this empty serializer is the one that gets loaded.
            FilterLayoutSerializer filterLayoutSerializer = new FilterLayoutSerializer();
            if (File.Exists(importedGlobalFilterPath))
            {
                // The stream is kept in the _filterStream field and is disposed when the using
                // block ends.
                using (_filterStream = new FileStream(importedGlobalFilterPath, FileMode.Open))
                {
                    filterLayoutSerializer = xmlFilterSerializer.Deserialize(_filterStream) as FilterLayoutSerializer;
                }
            }
            // Loads the imported filter elements into GlobalFilterDashboardReport before that
            // report's filter items are read below.
            this.LoadFilterElementsFromFile(filterLayoutSerializer, this.GlobalFilterDashboardReport, true);

            // The relational report is rebuilt only when one already exists under the panel's Tag
            // name; otherwise the report list stays as it is.
            if (this.GlobalFilterDashboardReport.Reports.FindReportByName(globalFilterArea.Tag.ToString()) != null)
            {
                RelationalReport relationalReport = new RelationalReport();
                // All existing reports are dropped and replaced by a single combined report, so
                // the columns of every filter item end up in one report.
                this.GlobalFilterDashboardReport.Reports.Clear();
                int totalColumnCount = 0;

                relationalReport.ReportName = Convert.ToString(globalFilterArea.Tag, CultureInfo.InvariantCulture);
                // The combined report is bound to the first data source in RdbDictionary, or to
                // none when the dictionary is empty.
                relationalReport.DataSourceName = DataSourceWizardViewModel.RdbDictionary.Values.Count > 0 ? DataSourceWizardViewModel.RdbDictionary.Values.First().DataSourceName : null;
                // itemIndex counts every filter item, including items without a relational report,
                // so the index follows each item's position in the full list.
                int itemIndex = 0;
                foreach (FilterItemSerializer item in this.GlobalFilterDashboardReport.FilterLayout.FilterItems)
                {
                    if (item.RelationalReport != null)
                    {
                        foreach (Syncfusion.Dashboard.Base.Data.SchemaInfo info in item.RelationalReport.ColumnElements)
                        {
                            // Each column of an item gets a name built from that item's index; for
                            // example, the columns of the third item are renamed with index 2.
                            info.UniqueColumnName = Modules.SchemaDesigner.AxisElementBox.GetModifiedUniqeColumnName(itemIndex, Modules.SchemaDesigner.RelationalControlType.FilterArea);
                            relationalReport.ColumnElements.Add(info);
                        }
                        // Keeps the largest column count among the items rather than a sum; two
                        // items with counts 3 and 5 give 5.
                        totalColumnCount = item.RelationalReport.ReportColumnCount > totalColumnCount ? item.RelationalReport.ReportColumnCount : totalColumnCount;
                    }
                    itemIndex++;
                }

                relationalReport.ReportColumnCount = totalColumnCount;
                this.GlobalFilterDashboardReport.Reports.Add(relationalReport);
            }

            // The panel is pointed at the updated global filter report, whether or not the
            // combined report was rebuilt.
            globalFilterArea.CurrentDashboardReport = this.GlobalFilterDashboardReport;

            // Removing the old entry first lets the same key be added again with the updated
            // panel.
            if (this.FilterpanelCollections.ContainsKey(ResourceWrapper.GlobalFilterPanelHeaderText))
            {
                this.FilterpanelCollections.Remove(ResourceWrapper.GlobalFilterPanelHeaderText);
            }
            this.FilterpanelCollections.Add(ResourceWrapper.GlobalFilterPanelHeaderText, globalFilterArea);

        }

        /// <summary>
        /// Check whether global filter is present in the given dashboard
        /// </summary>
        /// <returns></returns>
        internal bool CheckGlobalFilterPresent(string filePath)
        {
            // The directory stays empty unless the path is a .sydx package or a recent dashboard.
            string cTempDirectory = string.Empty;
            // A .sydx package is extracted as a zip archive into the TempFile folder under
            // EnvironmentFolder, and that folder's contents are then checked.
            if (Path.GetExtension(filePath).Equals(".sydx", StringComparison.InvariantCultureIgnoreCase))
            {
                ZipFile.ExtractToDirectory(filePath, this.EnvironmentFolder + "TempFile");
                cTempDirectory = this.EnvironmentFolder + "TempFile" + "\\";
            }
            else if(isRecentDashboard)
            {
                // For a recent dashboard the given path is used directly as the folder; it is
                // joined with the file name without a separator, so it must end with one.
                cTempDirectory = filePath;
            }
            // Returns true only if a global filter with at least one item is already loaded and
            // the dashboard also contains Filters\GlobalFilterPanel.xml.
            if (this.GlobalFilterDashboardReport != null && this.GlobalFilterDashboardReport.FilterLayout != null && this.GlobalFilterDashboardReport.FilterLayout.FilterItems.Count > 0 && File.Exists(cTempDirectory + "Filters\\GlobalFilterPanel.xml"))
            {
                // The extracted TempFile folder is deleted on both return paths, so the next
                // extraction starts from a missing folder.
                if (Directory.Exists(this.EnvironmentFolder + "TempFile"))
                {
                    Directory.Delete(this.EnvironmentFolder + "TempFile", true);
                }
                return true;
            }
            if (Directory.Exists(this.EnvironmentFolder + "TempFile"))
            {
                Directory.Delete(this.EnvironmentFolder + "TempFile", true);
            }
            return false;
        }

        /// <summary>
        /// Validate the imported globlal filter and the existing global filter
        /// </summary>
        /// <param name="importedGlobalFilterPath"></param>
        /// <param name="dashboardReport"></param>
        /// <returns></returns>
        internal bool ValidatedImportedGlobalFilter(string importedGlobalFilterPath, DashboardReport dashboardReport)
        {
            // The result tells LoadGlobalFilterPanelItems whether to load the imported panel's
            // items: true loads them, and false leaves the global filter as this method left it.
            // With no import window or view model, the answer is true.
            if (this.importGlobalWindow != null && this.importGlobalWindow.ViewModel != null)
            {
                // Keeping the existing filter means nothing is imported.
                if (this.importGlobalWindow.ViewModel.IsUseExisting)
                {
                    return false;
                }
                else if (importGlobalWindow.ViewModel.IsUseImported)
                {
                    // Taking the imported filter clears the current global filter report first, so
                    // the imported items replace the current ones instead of joining them.
                    if (dashboardReport != null)
                    {
                        dashboardReport.ClearGlobalFilterReport();
                    }
                    return true;
                }
                else if (importGlobalWindow.ViewModel.IsUseBoth)
                {
                    // Merging is done here directly from the file, so returning false stops the
                    // caller from loading the imported items a second time.
                    UseBothGlobalFilter(importedGlobalFilterPath);
                    return false;
                }
                else if (importGlobalWindow.ViewModel.IsRemoveBoth)
                {
                    // Removing both clears the current global filter and returns false, so the
                    // imported filter is not loaded either.
                    if (dashboardReport != null)
                    {
                        dashboardReport.ClearGlobalFilterReport();
                    }
                    return false;
                }
            }
            // Also reached when none of the four options is set in the view model.
            return true;
        }

        /// <summary>
        /// Loads the global filter panel's items from an unpacked dashboard folder on the UI
        /// dispatcher. The folder is TempDir by default, TempSave when copying, and the imported
        /// dashboard's folder when importing; only an import is checked against the choice made in
        /// the import window.
        /// </summary>
        public void LoadGlobalFilterPanelItems()
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                string tempDirectory = this.EnvironmentFolder + "TempDir\\";
                bool checkInvalidImportGlobalFilter = true;
                if (this.isCopyDashboard)
                {
                    tempDirectory = this.EnvironmentFolder + "TempSave\\";
                }
                else if (this.isImportDashboard)
                {
                    tempDirectory = this.ImportedDashboard;
                    // An import goes through ValidatedImportedGlobalFilter, which may clear or
                    // merge the current global filter and decides whether the items below are
                    // loaded.
                    checkInvalidImportGlobalFilter = this.ValidatedImportedGlobalFilter(tempDirectory + "Filters\\GlobalFilterPanel.xml", this.GlobalFilterDashboardReport);
                }

                // Nothing is loaded if the folder is missing or if the import choice was to keep,
                // merge or remove.
                if (Directory.Exists(tempDirectory) && checkInvalidImportGlobalFilter)
                {
                    DashboardSerializableParameters serializableParameters = new DashboardSerializableParameters();
                    DashboardOrganizer organizer = new DashboardOrganizer(serializableParameters, tempDirectory);
                    // The organizer reads the package objects from the folder, and its result
                    // replaces the empty parameters passed to its constructor.
                    serializableParameters = organizer.DeserializeDashboardPackageObjects();

                    if (serializableParameters.FilterLayouts != null)
                    {
                        // A layout counts as the global filter only if all of its items are marked
                        // IsInGlobalFilterPanel. An empty layout is skipped explicitly, because
                        // All returns true for an empty list.
                        FilterLayoutSerializer filterLayout = serializableParameters.FilterLayouts.FirstOrDefault(i => i.FilterItems.Count > 0 && i.FilterItems.All(x => x.IsInGlobalFilterPanel));
                        if (filterLayout != null)
                        {
                            // The true flag goes with GlobalFilterDashboardReport here, as it does
                            // in the merge path.
                            this.LoadFilterItems(filterLayout, this.GlobalFilterDashboardReport, true);
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Opens each SQL Server data source listed in the dashboard details, reads its columns,
        /// registers it for the designer and then refreshes the data source list. A failing source
        /// does not stop the others; its connection name is added to a single message that is shown
        /// at the end.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void LoadDashboardDatasources(DashboardReportDetails reportCollection)
        {
            List<Parameters> dataSources = reportCollection.Parameters;

            string errorMessage = string.Empty;
            var relationalEngine = new RelationalEngine() { User = this.ViewModel.User };
            // Both view model dictionaries are created only on first use, so sources registered by
            // earlier loads stay in them.
            if (this.ViewModel.RelationalDataManagerList == null)
                this.ViewModel.RelationalDataManagerList = new Dictionary<string, RelationalEngine>();
            if (this.ViewModel.RelationalDashboardReportList == null)
                this.ViewModel.RelationalDashboardReportList = new Dictionary<string, DashboardReport>();

            foreach (Parameters parameter in dataSources)
            {
                // SchemaInfoCollection starts empty for each source, and whatever it holds after
                // SetQueryTableView is copied into that source's engine.
                this.SchemaInfoCollection = new List<Syncfusion.Dashboard.Base.Data.SchemaInfo>();

                if (parameter != null)
                {
                    // ConnectionType is parsed ignoring case. A name that is not a
                    // ConnectionProviderType throws here, outside the try block, and ends the
                    // whole loop.
                    ConnectionProviderType connectionProviderType = (ConnectionProviderType)Enum.Parse(typeof(ConnectionProviderType), parameter.ConnectionType, true);

                    // An AuthenticationType of "0" selects Windows authentication; any other value
                    // selects SQL Server authentication.
                    AuthenticationType authenticationTypeEnum = parameter.AuthenticationType.Equals("0") ? AuthenticationType.Windows : AuthenticationType.SqlServer;

                    string connectionString = this.ViewModel.GetSqlConnectionString(authenticationTypeEnum, parameter);

                    this.ViewModel.ConnectionProviderType = (ConnectionProviderType)Enum.Parse(typeof(ConnectionProviderType), parameter.ConnectionType, true);
                    this.ViewModel.IsExtractMode = parameter.IsExtractMode;

                    // Only SQL Server sources are loaded; other provider types are passed over
                    // with no registration and no error.
                    if (connectionProviderType == ConnectionProviderType.SQLServer)
                    {
                        // The designer's shared DbConnection is replaced for each SQL Server
                        // source and is opened below.
                        this.DashboardDesigner.DbConnection = new SqlConnection(connectionString);
                        RelationalEngine dataEngine = new RelationalEngine() { User = this.ViewModel.User };
                        DashboardReport dashboardReport = new DashboardReport();
                        dataEngine.ConnectionString = connectionString;
                        dataEngine.DataSourceName = parameter.ConnectionName;
                        dataEngine.IsQueryMode = parameter.IsQueryMode;
                        dataEngine.QueryText = parameter.QueryText;
                        dataEngine.ConnectionOption = ConnectionOption.Local;

                        if (parameter.Parameter.Count > 0)
                        {
                            dataEngine.Parameters = parameter.Parameter;
                        }

                        // An engine is registered under a connection name only once, so a later
                        // source with the same name leaves the first engine in place.
                        if (!this.ViewModel.RelationalDataManagerList.Keys.Contains(parameter.ConnectionName))
                            this.ViewModel.RelationalDataManagerList.Add(parameter.ConnectionName, dataEngine);


                        Modules.RelationalConnectionProperties connectionProperties = new RelationalConnectionProperties();

                        //Extract the data from sql server
                        connectionProperties.DataEngine = dataEngine;
                        // The properties take the Reports collection of a new, empty
                        // DashboardReport.
                        connectionProperties.Reports = dashboardReport.Reports;
                        connectionProperties.DataEngine.ConnectionType = ConnectionProviderType.SQLServer;
                        connectionProperties.DataEngine.OdbcDbmsServerType = OdbcDbmsType.OdbcLocalServer;
                        if (connectionProperties.ConnectionParameters == null)
                        {
                            connectionProperties.ConnectionParameters = new ConnectionParameters();
                        }
                        connectionProperties.ConnectionParameters.UserName = parameter.UserName;
                        connectionProperties.ConnectionParameters.Password = parameter.Password;
                        connectionProperties.ConnectionParameters.ServerName = parameter.ServerName;

                        connectionProperties.DataSourceName = parameter.ConnectionName;
                        // DashboardParameters is reset to empty here, so in the query choice below
                        // only parameter.Parameter decides whether the parameterized query is
                        // built.
                        parameter.DashboardParameters = new List<DashboardParameter>();

                        try
                        {
                            if (parameter.Parameter.Count >= 0)
                            {
                                if (this.DashboardDesigner.DbConnection.State == ConnectionState.Closed)
                                {
                                    this.DashboardDesigner.DbConnection.Open();
                                }
                                DataTable loadData = new DataTable();
                                // The query comes from GenerateColumnQuery; when the source has
                                // parameters, GetParameterizedQuery builds it with them for the
                                // SQL Server connection type.
                                using (SqlCommand com = new SqlCommand(parameter.Parameter.Count > 0 || (parameter.DashboardParameters.Count > 0 && parameter.IsQueryMode) ? this.ViewModel.GetParameterizedQuery(this.ViewModel.GenerateColumnQuery(parameter.QueryText), parameter.Parameter, parameter.DashboardParameters, connectionProperties.DataEngine.ConnectionType) : this.ViewModel.GenerateColumnQuery(parameter.QueryText), this.DashboardDesigner.DbConnection as SqlConnection))
                                {
                                    using (SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(com))
                                    {
                                        // BindParameters is applied to the command before Fill
                                        // runs it.
                                        Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(com);
                                        da.Fill(loadData);
                                    }
                                }
                                // With the invariant locale, string comparison and sorting in the
                                // table do not depend on the machine's culture.
                                loadData.Locale = System.Globalization.CultureInfo.InvariantCulture;
                                this.ViewModel.SetQueryTableView(parameter.QueryText, true, parameter.ConnectionName, loadData, connectionProperties.DataEngine);

                                // Clearing before AddRange makes the engine's original schema
                                // match this load exactly, instead of adding to columns from an
                                // earlier load.
                                connectionProperties.DataEngine.OriginalSchemaInfoCollection.Clear();
                                connectionProperties.DataEngine.OriginalSchemaInfoCollection.AddRange(this.SchemaInfoCollection);
                                connectionProperties.SchemaDetails = this.SchemaInfoCollection;
                            }

                            // A server-mode provider is created only when the engine has none,
                            // using the same connection string and connection type.
                            if (connectionProperties.DataEngine.ServerModeDataProvider == null)
                            {
                                connectionProperties.DataEngine.ServerModeDataProvider = new Syncfusion.Dashboard.Base.Data.ServerDataProvider(connectionString, connectionProperties.DataEngine.ConnectionType, connectionProperties.DataEngine.OdbcDbmsServerType, true, connectionProperties.DataEngine.User);

                            }
                            // RdbDictionary is shared through DataSourceWizardViewModel. An
                            // existing entry with the same name is kept, and a source is added
                            // only after its query has succeeded.
                            if (!DataSourceWizardViewModel.RdbDictionary.ContainsKey(parameter.ConnectionName))
                                DataSourceWizardViewModel.RdbDictionary.Add(parameter.ConnectionName, connectionProperties);
                        }
                        catch (Exception)
                        {
                            // The first failure starts the message with the localized header, and
                            // each later failure appends its connection name on a new line.
                            if (string.IsNullOrEmpty(errorMessage))
                            {
                                errorMessage = ResourceWrapper.DataSourceLoadErrorMessage + "\n" + parameter.ConnectionName;
                            }
                            else
                            {
                                errorMessage = errorMessage + "\n" + parameter.ConnectionName;
                            }
                        }
                    }
                }
            }

            // Builds the list for the data source panel from every entry in RdbDictionary,
            // including entries from earlier loads.
            ObservableCollection<string> relationDataSources = new ObservableCollection<string>();
            foreach (KeyValuePair<string, RelationalConnectionProperties> item in DataSourceWizardViewModel.RdbDictionary.Where(item => !relationDataSources.Contains(item.Key)))
            {
                relationDataSources.Add(item.Key);
            }

            DataSourceContainer container = DesignerTab.ControlsContainer.DataSourceContainer;
            // ItemsSource is cleared before it is reassigned, so the list binds to the new
            // sequence sorted by name.
            container.AddedDataSourceList.ItemsSource = null;
            container.AddedDataSourceList.ItemsSource = relationDataSources.OrderBy(i => i);
            container.AddedDataSourceList.SelectedIndex = 0;
            // The delete and edit buttons are enabled only when at least one source exists.
            container.DataSourceDeleteButtonIsEnable = relationDataSources.Count > 0;
            container.DataSourceEditButtonIsEnable = relationDataSources.Count > 0;
            DataSourceContainer dataSourceContainer = DesignerTab.ControlsContainer.DataSourceContainer;

            // Hides any tooltip adorner that is open on the data source container.
            if (dataSourceContainer != null && dataSourceContainer.ToolTipAdorner != null)
                dataSourceContainer.ToolTipAdorner.Hide();

            // If a report is open, it takes the dashboard's display name and file location.
            var report = this.DashboardDesigner.CurrentDashboardReport;
            if (report != null)
            {
                report.DashboardDisplayName = reportCollection.DashboardName;
                report.FilePath = reportCollection.ReportLocation;
            }
            // One alert lists every source that failed, and it appears after the list has been
            // refreshed with the sources that loaded.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                AlertBox.Show(errorMessage, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Renames widgets in an incoming layout so their names do not clash with controls in the
        /// open designers. Relational report names, master-slave filter actions and data source
        /// names are updated to follow the new names.
        /// </summary>
        private void NamingChangeforWidgets(DataSource report, DashboardSettings dashboardSettings)
        {
            foreach (RelationalReportSettings item in report.ConnectionProperties.RelationalReports)
            {
                if (DashboardDesignerCollection.Count > 0 || DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.Controls.Any(j => j.Name.Equals(item.ReportName))))
                {
                    DashboardItem controlName = null;
                    if (dashboardSettings.Layout.Any(i => (i.Name == item.ReportName)))
                    {
                        controlName = dashboardSettings.Layout.FirstOrDefault(i => (i.Name == item.ReportName));

                        // Card and FilterComboBox items first have their names converted by
                        // VersionCompatibility.UpdateControlName, and the report takes that new
                        // name.
                        if (controlName.WidgetType.ToString() == "Card" || controlName.WidgetType.ToString() == "FilterComboBox")
                        {
                            controlName.Name = VersionCompatibility.UpdateControlName(controlName.Name);
                            controlName.ReportName = controlName.Name;
                            item.ReportName = controlName.Name;
                        }

                        bool existInReport = false;
                        // If a designer already holds a control with this name, a fresh name is
                        // generated from the control type of the existing widget.
                        if (DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.Controls.Any(j => j.Name.Equals(item.ReportName))))
                        {
                            existInReport = true;
                            var widgetList = DashboardDesignerCollection.Select(i => i.CurrentDashboardReport.WidgetCollection.SingleOrDefault(j => j.Key.Equals(item.ReportName)).Value).ToList().Where(i => i != null);
                            item.ReportName = this.DashboardDesigner.GetDashboardItemName(ControlTypeConstants.GetControlType(widgetList.First()), string.Empty);
                        }
                        if (dashboardSettings.Layout.Any(i => (i.Name == item.ReportName )) || existInReport)
                        {
                            // Keeps generating names until none matches a layout item, so
                            // GetDashboardItemName must return a different name on later calls for
                            // the loop to end.
                            while (dashboardSettings.Layout.Any(i => i.Name.Equals(item.ReportName)))
                            {
                                item.ReportName = this.DashboardDesigner.GetDashboardItemName(controlName.WidgetType.ToString(), string.Empty);
                            }
                        }

                        // Master-slave filter actions still use the old name, so any master or
                        // slave that names it is switched to the new report name; a slave keeps
                        // its position in the list.
                        if (dashboardSettings.MasterSlaveFilterActions != null)
                        {
                            dashboardSettings.MasterSlaveFilterActions.ForEach(j =>
                            {

                                if (j.MasterControlName.Equals(controlName.Name))
                                {

                                    j.MasterControlName = item.ReportName;

                                }
                                j.FilterActions.ForEach(k =>
                                {
                                    if (k.Slaves.Any(z => z.Equals(controlName.Name)))
                                    {
                                        int index = k.Slaves.FindIndex(z => z.Equals(controlName.Name));
                                        if (index >= 0)
                                        {
                                            k.Slaves.RemoveAt(index);
                                            k.Slaves.Insert(index, item.ReportName);
                                        }
                                    }
                                });
                            });
                        }

                        // The layout item takes the final name, and its data source is remapped
                        // through _dataSourceNamesList when a new name was recorded for it.
                        controlName.Name = item.ReportName;
                        controlName.ReportName = item.ReportName;
                        if (controlName.DataSource != null && _dataSourceNamesList.ContainsKey(controlName.DataSource))
                            controlName.DataSource = _dataSourceNamesList[controlName.DataSource];

                    }

                }

            }
            // Image and Label items are renamed in a separate pass over the whole layout when a
            // designer already uses their name, using the same loop that avoids names already in
            // the layout.
            foreach (DashboardItem controlName in (List<DashboardItem>)dashboardSettings.Layout)
            {

                if (controlName.WidgetType.ToString() == "Image" || controlName.WidgetType.ToString() == "Label")
                {
                    if (DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.Controls.Any(j => j.Name.Equals(controlName.Name))))
                    {
                        var widgetList = DashboardDesignerCollection.Select(i => i.CurrentDashboardReport.WidgetCollection.SingleOrDefault(j => j.Key.Equals(controlName.Name)).Value).ToList().Where(i => i != null);
                        string TempName = this.DashboardDesigner.GetDashboardItemName(ControlTypeConstants.GetControlType(widgetList.First()), string.Empty);
                        if (dashboardSettings.Layout.Any(i => (i.Name == TempName)))
                        {
                            while (dashboardSettings.Layout.Any(i => i.Name.Equals(TempName)))
                            {
                                TempName = this.DashboardDesigner.GetDashboardItemName(ControlTypeConstants.GetControlType(widgetList.First()), string.Empty);
                            }
                        }
                        // Unlike the first pass, only Name changes here; ReportName and the filter
                        // actions keep their old values.
                        controlName.Name = TempName;
                    }
                   
                }
            }
        }
    }
}
