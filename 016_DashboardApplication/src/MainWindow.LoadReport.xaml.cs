/*
 * Loads saved dashboard files on a background worker while a busy AlertBox covers the window, and
 * undoes a partial import or resets to an empty dashboard when the user aborts. When an exported
 * data source is imported, its dashboard parameters are merged into the view model's
 * DynamicQueryParameters. A clashing name gets an "_Imported" suffix, and
 * ChangeNameOfParameterInAllModules carries the new name into the data source's query text,
 * expression fields and query parameters before DynamicParameters models are built from the merged
 * list. IsReportLoaded links load state to hiding the busy indicator. LoadEmptyDashboard clears
 * the window's collections and import flags before adding one fresh dashboard.
 */
namespace DashboardApplication
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Json;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Dashboard;
    using Syncfusion.Dashboard.Json.Base;
    using Syncfusion.Dashboard.Json.Base.Connection;
    using Syncfusion.Dashboard.Json.Base.Schema;
    using Syncfusion.Dashboard.Linq;
    using Syncfusion.Windows.Shared;
    using DashboardApplication.DataConnection.ViewModel;

#pragma warning disable CS1591, S3001, S3903, S3881, S125, S1186
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    #region MainWindow
    public partial class MainWindow : ChromelessWindow, IDisposable
    {
        #region Methods

        #region Dynamic Module- Related to Application Level

        /// <summary>
        /// The following method will be used to get the output for parameterised query.
        /// </summary>
        private static void GetParamterisedOutputForWebDatasource(List<Table> tables, JsonDataInfo previousJsonDataInfo, out List<SchemaInfo> actualSchemaInfoCollection, out JsonDataInfo acutalJsonDataInfo, JsonConnectionDetails jsonConnectionDetails)
        {
            actualSchemaInfoCollection = new List<SchemaInfo>();
            // The new JsonDataInfo works on clones of the previous table infos, not the previous
            // objects, and its ResultantJsonTables starts empty so only tables built below end up
            // in it.
            acutalJsonDataInfo = new JsonDataInfo() { JsonTableInfoCollection = new ObservableCollection<JsonTableInfo>(previousJsonDataInfo.JsonTableInfoCollection.Select(i => i.Clone() as JsonTableInfo)), ResultantJsonTables = new ObservableCollection<DataTable>() };
            JsonDataProvider.GetJsonSourceTableWithAllSchemaInfos(jsonConnectionDetails);
            var tempDataTableCollection = new ObservableCollection<DataTable>();
            // Each cloned table info is matched to the first Table whose Header equals its
            // TableName; a table info with no matching Table produces no DataTable.
            acutalJsonDataInfo.JsonTableInfoCollection.ForEach(jsonTableInfo =>
            {
                var table = tables.FirstOrDefault(item => jsonTableInfo.TableName == item.Header);
                if (table != null)
                {
                    var dataTable = new DataTable() { TableName = table.Header };
                    // Columns are added by name only, so each gets the default string column type,
                    // and the DataTable has a schema but no rows.
                    foreach (FieldInfo column in table.Fields)
                    {
                        // Expression fields are skipped; for fields A, B (expression) and C the
                        // table gets columns A and C.
                        if (!column.IsExpression)
                        {
                            dataTable.Columns.Add(column.ColumnName);
                        }
                    }

                    tempDataTableCollection.Add(dataTable);
                }
            });
            foreach (DataTable acutalJsonDataTable in tempDataTableCollection)
            {
                acutalJsonDataInfo.ResultantJsonTables.Add(acutalJsonDataTable);
            }

            // The schema infos come from the column-only tables built above, so they describe
            // exactly the non-expression fields of the matched tables.
            actualSchemaInfoCollection = JsonDataInfo.GetTableSchemaInfoCollection(acutalJsonDataInfo.ResultantJsonTables);
        }

        /// <summary>
        /// The following method will used to import the dashboard with parameter.
        /// </summary>
#pragma warning disable S3776
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "files")]
        private void ImportTheExportedDatasourcewithDashboardParameters(DataSource dataSourceItem, string filePath)
        {
            // Parameters are imported when the connection carries dashboard parameters, or when
            // its connection type equals recentDashboardMaximum cast to ConnectionProviderType and
            // its connection parameters are marked parameterized.
            var isConditionForImoprt = dataSourceItem.ConnectionProperties.DashboardParameters.Count > 0 || ((dataSourceItem.ConnectionProperties.ConnectionType == (ConnectionProviderType)recentDashboardMaximum && dataSourceItem.ConnectionProperties.ConnectionParameters.IsParameterized));
            // First pass, for a data source that carries parameters: each one whose ParameterID
            // already exists in DynamicQueryParameters is overwritten field by field from the
            // first existing match, so the application's current definition wins over the imported
            // copy.
            if (dataSourceItem.DashboardParameters.Count > 0 && isConditionForImoprt)
            {
                foreach (DashboardParameter dashboardparam in dataSourceItem.DashboardParameters)
                {
                    var existingpara = this.ViewModel.DynamicQueryParameters.Find(j => j.ParameterID == dashboardparam.ParameterID);
                    if (existingpara != null)
                    {
                        dashboardparam.ParameterID = existingpara.ParameterID;
                        dashboardparam.ParameterName = existingpara.ParameterName;
                        dashboardparam.IsFilterApplied = existingpara.IsFilterApplied;
                        dashboardparam.IsShowPrompt = existingpara.IsShowPrompt;
                        dashboardparam.Mode = existingpara.Mode;
                        dashboardparam.DataType = existingpara.DataType;
                        dashboardparam.DataSource = existingpara.DataSource;
                        dashboardparam.DisplayMember = existingpara.DisplayMember;
                        dashboardparam.ValueMember = existingpara.ValueMember;
                        dashboardparam.Values = existingpara.Values;
                        dashboardparam.DisplayAndValueMembers = existingpara.DisplayAndValueMembers;
                        dashboardparam.DefaultValue = existingpara.DefaultValue;
                        dashboardparam.CurrentUserDetail = existingpara.CurrentUserDetail;
                        dashboardparam.ParameterListProvided = existingpara.ParameterListProvided;
                        dashboardparam.DefaultValueCollection = existingpara.DefaultValueCollection;
                        dashboardparam.IsCustomDateRange = existingpara.IsCustomDateRange;
                        dashboardparam.IsEnableDateRange = existingpara.IsEnableDateRange;
                        dashboardparam.RangeEndDate = existingpara.RangeEndDate;
                        dashboardparam.RangeStartDate = existingpara.RangeStartDate;
                        dashboardparam.SelectedRelativeDate = existingpara.SelectedRelativeDate;
                    }
                }
            }

            // Second pass, for a data source with no parameters of its own: the parameter settings
            // are read from DashboardParameter.xml inside the archive at filePath.
            if (dataSourceItem.DashboardParameters.Count <= 0 && isConditionForImoprt && !string.IsNullOrEmpty(filePath))
            {
                string tempFolder = EnvironmentFolder + "tempFolder\\";
                // An existing temp folder is removed first because ZipFile.ExtractToDirectory
                // throws when a file it would write already exists.
                if (Directory.Exists(tempFolder))
                    Directory.Delete(tempFolder, true);

                Directory.CreateDirectory(tempFolder);

                // Starts as an empty settings instance, which is what the merge below sees when
                // the archive holds no DashboardParameter.xml.
                var settingsWithParameter = new DashboardParameterSettings();
                ZipFile.ExtractToDirectory(filePath, tempFolder);
                Directory.GetFiles(tempFolder);
                string streamFilepath = EnvironmentFolder + "tempFolder\\DashboardParameter.xml";
                if (File.Exists(streamFilepath))
                {
                    settingsWithParameter = DeserializeParameterFile(streamFilepath);
                    if (Directory.Exists(tempFolder))
                        Directory.Delete(tempFolder, true);
                }

                if (settingsWithParameter != null)
                {
                    settingsWithParameter.DashboardParameters.ForEach(dashboardparam =>
                    {
                        // With an empty list the parameter is added as is; otherwise only
                        // parameters with an unseen ParameterID are added, and an ID that is
                        // already present is skipped.
                        if (this.ViewModel.DynamicQueryParameters.Count == 0)
                        {
                            this.ViewModel.DynamicQueryParameters.Add(dashboardparam);
                        }
                        else if (!this.ViewModel.DynamicQueryParameters.Any(i => i.ParameterID == dashboardparam.ParameterID))
                        {
                            // Same name but a different ID: the name is made unique with the
                            // "_Imported" suffix and pushed into the data source. User filters
                            // matched by the old name, kept in oldName before renaming, are
                            // pointed at the new name.
                            if (this.ViewModel.DynamicQueryParameters.Any(i => i.ParameterName == dashboardparam.ParameterName))
                            {
                                string oldName = dashboardparam.ParameterName;
                                dashboardparam.ParameterName = this.ViewModel.UpdateDuplicateParameterName(this.ViewModel.DynamicQueryParameters, dashboardparam.ParameterName, "_Imported");
                                ChangeNameOfParameterInAllModules(dataSourceItem, dashboardparam);
                                foreach (var prevparam in settingsWithParameter.DashboardParameterUserFilters.Where(i => i.ParameterName == oldName))
                                {
                                    prevparam.ParameterName = dashboardparam.ParameterName;
                                }
                            }

                            this.ViewModel.DynamicQueryParameters.Add(dashboardparam);
                        }
                    });
                }
            }

            // Third pass: the data source's own parameters are merged as clones, so any rename
            // below changes the clones that go into the view model, not the entries in
            // dataSourceItem.DashboardParameters.
            if (dataSourceItem.DashboardParameters?.Count > 0 && isConditionForImoprt)
            {
                List<DashboardParameter> dashboardParameters = new List<DashboardParameter>();
                if (dataSourceItem.DashboardParameters?.Count > 0)
                {
                    dataSourceItem.DashboardParameters.ForEach(i => { dashboardParameters.Add(i.Clone() as DashboardParameter); });
                }
                else
                {
                    dataSourceItem.ConnectionProperties.DashboardParameters.ForEach(j => { dashboardParameters.Add(j.Clone() as DashboardParameter); });
                }

                // Parameters whose IDs matched in the first pass are skipped here by the ID check;
                // only new IDs are added, and they are renamed when the name clashes.
                foreach (DashboardParameter dashboardparam in dashboardParameters)
                {
                    if (this.ViewModel.DynamicQueryParameters.Count == 0)
                    {
                        this.ViewModel.DynamicQueryParameters.Add(dashboardparam);
                    }
                    else if (!this.ViewModel.DynamicQueryParameters.Any(i => i.ParameterID == dashboardparam.ParameterID))
                    {
                        if (this.ViewModel.DynamicQueryParameters.Any(i => i.ParameterName == dashboardparam.ParameterName))
                        {
                            dashboardparam.ParameterName = this.ViewModel.UpdateDuplicateParameterName(this.ViewModel.DynamicQueryParameters, dashboardparam.ParameterName, "_Imported");
                            ChangeNameOfParameterInAllModules(dataSourceItem, dashboardparam);
                        }

                        this.ViewModel.DynamicQueryParameters.Add(dashboardparam);
                    }
                }
            }

            // Every merged query parameter is turned into a parameter model. The ID check stops a
            // model from being added twice when this method runs for several data sources.
            if (this.ViewModel.DynamicQueryParameters.Count > 0)
            {
                foreach (DashboardParameter dashboardparam in this.ViewModel.DynamicQueryParameters)
                {
                    var parameterModel = this.ViewModel.DeserializeDynamicQueryParmetersFromSettings(dashboardparam);
                    if (!this.ViewModel.DynamicParameters.Any(i => i.ParameterID == parameterModel.ParameterID))
                        this.ViewModel.DynamicParameters.Add(parameterModel);
                }
            }
        }
#pragma warning restore S3776

        /// <summary>
        /// The following method will used to change the name ofparameter based on the imported dashboard.
        /// </summary>
        private static void ChangeNameOfParameterInAllModules(DataSource dataSourceItem, DashboardParameter dashboardparam)
        {
            // Connection parameters are matched by ParameterID, not by name, because the name is
            // the value being changed; the matches are listed before the loop begins.
            foreach (var originalparam in dataSourceItem.ConnectionProperties.DashboardParameters.Where(i => i.ParameterID == dashboardparam.ParameterID).ToList())
            {
                if (dataSourceItem.ConnectionProperties.QueryText != null)
                {
                    // Only exact placeholders are rewritten; with old name Region and new name
                    // Region_Imported, "@{{:Region}}" becomes "@{{:Region_Imported}}" while a bare
                    // "Region" in the text stays unchanged.
                    dataSourceItem.ConnectionProperties.QueryText = dataSourceItem.ConnectionProperties.QueryText.Replace("@{{:" + originalparam.ParameterName + "}}", "@{{:" + dashboardparam.ParameterName + "}}");
                }

                foreach (var treeviewschema in dataSourceItem.TreeViewSchemaInfo)
                {
                    // Holds the table's expression fields, or null when it has none, so tables
                    // without expressions are passed over.
                    var expressionFields = treeviewschema.Fields.Any(i => i.IsExpression) ? treeviewschema.Fields.Where(i => i.IsExpression).ToList() : null;
                    if (expressionFields != null && expressionFields.Count > 0)
                    {
                        foreach (var schemaField in expressionFields)
                        {
                            if (schemaField.Expression.IsDashboardParameter)
                            {
                                // Regex.Replace takes the old name as a pattern and replaces every
                                // match of it in DisplayText, not just whole parameter tokens.
                                schemaField.Expression.DisplayText = System.Text.RegularExpressions.Regex.Replace(schemaField.Expression.DisplayText, originalparam.ParameterName, dashboardparam.ParameterName);
                            }
                        }
                    }
                }

                if (dataSourceItem.ConnectionProperties.QueryParameters?.Count > 0)
                {
                    foreach (var queryparams in dataSourceItem.ConnectionProperties.QueryParameters)
                    {
                        // A query parameter bound to this dashboard parameter's ID stores the
                        // parameter's name as its value, so that value is set to the new name.
                        if (queryparams.IsDashboardParameter && queryparams.DashboardParameter == dashboardparam.ParameterID)
                        {
                            queryparams.ParameterValue = dashboardparam.ParameterName;
                        }
                    }
                }

                // The connection's own copy is renamed last, after the replacements above that
                // still need its old name.
                originalparam.ParameterName = dashboardparam.ParameterName;
            }
        }
        #endregion

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Identified the multipleDashboardReports Dependency Property.
        /// </summary>
        public static readonly DependencyProperty IsMultipleDashboardReportProperty =
            DependencyProperty.Register("IsMultipleDashboardReport", typeof(bool), typeof(MainWindow), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the IsControlSelected Dependency Property.
        /// </summary>
        public static readonly DependencyProperty IsControlSelectedProperty =
            DependencyProperty.Register("IsControlSelected", typeof(bool), typeof(MainWindow),
            new PropertyMetadata(false));

        #endregion

        /// <summary>
        /// Gets or Sets a value indicating whether dashboard contain more than one report.
        /// </summary>
        public bool IsMultipleDashboardReport
        {
            get
            {
                return (bool)this.GetValue(IsMultipleDashboardReportProperty);
            }

            set
            {
                this.SetValue(IsMultipleDashboardReportProperty, value);
            }
        }

        /// <summary>
        /// Gets or Sets a value indicating whether the control is selected.
        /// </summary>
        public bool IsControlSelected
        {
            get
            {
                return (bool)this.GetValue(IsControlSelectedProperty);
            }

            set
            {
                this.SetValue(IsControlSelectedProperty, value);
            }
        }

        /// <summary>
        /// Gets or Sets a value, indicating whether the report is loaded.
        /// </summary>
        public bool IsReportLoaded
        {
            get
            {
                return this._isReportLoaded;
            }

            set
            {
                // The flag is stored first; the busy indicator is then cleared only when loading
                // is done and no widget is still rendering.
                this._isReportLoaded = value;
                try
                {
                    bool isNeedToHideWaitIndicator = false;
                    // Stops at the first data control outside the filter area that has a loading
                    // indicator and is still rendering; that one widget keeps the indicator up.
                    foreach (FrameworkElement addedControl in this.DashboardDesigner.CurrentDashboardReport.AddedControls.Values)
                    {
                        var dashboardDataControl = addedControl as Modules.Controls.DashboardDataControl;
                        if (dashboardDataControl != null && !dashboardDataControl.IsInFilterArea && dashboardDataControl.LoadingIndicator != null && dashboardDataControl.isWidgetRendering)
                        {
                            isNeedToHideWaitIndicator = true;
                            break;
                        }
                    }

                    if (this._isReportLoaded && !isNeedToHideWaitIndicator)
                    {
                        AlertBox.IsBusy = false;
                    }
                }
                catch (Exception ex)
                {
                    // On any failure while checking the controls, the busy indicator is cleared
                    // anyway so the window does not stay blocked, and the exception is logged.
                    AlertBox.IsBusy = false;
                    ExceptionLog.WriteExceptionLog(ex);
                }
            }
        }

        /// <summary>
        /// Gets or Sets a value indicating whether save menu item clicked.
        /// </summary>
        public bool IsSaveMenuItemClick { get; set; }

        /// <summary>
        /// Gets the parameter window and return the DynamicParameterWindow.
        /// </summary>
        public DataConnection.Views.DynamicParameterWindow ParameterWindow { get; private set; }

        /// <summary>
        /// Loads the report.
        /// </summary>
        /// <param name="fileName">full path of the file.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void LoadReport(string fileName)
        {
            try
            {
                // Setup runs through the dispatcher because it creates and changes UI objects such
                // as the AlertBox and window properties.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
                    var DashboardParameterPanel = mainWindow.DesignerTab.DataSourceContainer;
                    if (mainWindow != null)
                    {
                        mainWindow.EnableLightBoxEffect = true;
                    }

                    // Snapshot of the import flag, read later in the completion handler to decide
                    // whether designers are marked clean.
                    bool isImportDashboardPresent = isImportDashboard;
                    // Setting false only stores the flag; the setter clears the busy indicator
                    // only for true, so the new AlertBox below stays busy.
                    this.IsReportLoaded = false;
                    DataConnection.Helpers.CancelSupportedBackgroundWorker backGroundWorker = new DataConnection.Helpers.CancelSupportedBackgroundWorker();
                    backGroundWorker.WorkerSupportsCancellation = true;

                    CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
                    // A new AlertBox replaces the field for each load; the completion, abort and
                    // IsReportLoaded paths all clear IsBusy on this instance.
                    AlertBox = new CustomControls.AlertBox();
                    AlertBox.IsBusy = true;
                    AlertBox.WaitingText = Localization.ResourceWrapper.WaitingIndicatorSubtitleLoadingDashboard;
                    AlertBox.WaitingHeaderText = Localization.ResourceWrapper.WaitingIndicatorTitleReportLoading;
                    // Abort cancels the token handed to LoadDashboardReport, then cancels, aborts
                    // and disposes the worker before rolling back state.
                    AlertBox.AbortButton.Click += (obj, arg) =>
                    {
                        GC.Collect();

                        // Cancel the background worker.
                        cancelTokenSource.Cancel();
                        backGroundWorker.CancelAsync();
                        backGroundWorker.Abort();
                        backGroundWorker.Dispose();
                        if (isImportDashboard)
                        {
                            // For an import, every designer whose display name was not in
                            // prevDashboardCollection before the import is deleted together with
                            // its tab.
                            for (int i = 0; i < DashboardDesignerCollection.Count; i++)
                            {
                                var designer = DashboardDesignerCollection[i];
                                if (!prevDashboardCollection.Any(name => name == designer.CurrentDashboardReport.DashboardDisplayName))
                                {
                                    var dashboardTabItem = DesignerTab.Items.Cast<CustomControls.DesignerTabItem>().FirstOrDefault(tabItem => tabItem.Header.ToString().Equals(designer.CurrentDashboardReport.DashboardDisplayName));
                                    this.DeleteDashboard(designer);
                                    if (dashboardTabItem != null)
                                    {
                                        this.DesignerTab.Items.Remove(dashboardTabItem);
                                        dashboardTabItem = null;
                                    }

                                    // The index steps back so the item that moves into position i
                                    // after the removal is not skipped.
                                    i--;
                                }
                            }

                            this.UpdateDashboardCollection();
                            var currentContainer = mainWindow.DesignerTab.DashboardContainer;
                            // Selection goes back to the last dashboard that was open before the
                            // import, or to none when no dashboard was open then.
                            currentContainer.SelectedDashboard = prevDashboardCollection.LastOrDefault();
                            // When no designer matches the restored selection, for example when
                            // nothing was open before, the current designer is kept.
                            mainWindow.DashboardDesigner = this.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(currentContainer.SelectedDashboard)) ?? mainWindow.DashboardDesigner;

                            isImportDashboard = false;
                            isImportDashboardUsingOpen = false;
                        }
                        else
                        {
                            // For a plain open, the dashboard and data source file streams are
                            // closed before the window is reset to an empty dashboard.
                            if (_dashboardFileStream != null)
                            {
                                _dashboardFileStream.Close();
                            }

                            if (_dataSourceFileStream != null)
                            {
                                _dataSourceFileStream.Close();
                            }

                            this.LoadEmptyDashboard();

                            // When resultWhileSaving is Yes, the first entry of RecentReportList
                            // is reopened through a new LoadReport call if its file still exists;
                            // resultWhileSaving is then reset to No.
                            if (resultWhileSaving == MessageBoxResult.Yes)
                            {
                                RecentReport recentFile = null;
                                if (this.RecentReportList != null && this.RecentReportList.Count > 0)
                                {
                                    recentFile = this.RecentReportList.First();
                                    if (File.Exists(recentFile.ReportPath))
                                    {
                                        this.LoadReport(recentFile.ReportPath);
                                    }
                                }
                            }

                            resultWhileSaving = MessageBoxResult.No;
                        }
                    };

                    // Runs on the worker thread; the argument is the CancellationTokenSource
                    // passed to RunWorkerAsync.
                    backGroundWorker.DoWork += (obj, arg) =>
                    {
                        try
                        {
                            LoadDashboardReport(fileName, (CancellationTokenSource)arg.Argument);
                            // Setting Cancel makes RunWorkerCompleted see Cancelled and return
                            // early.
                            if (backGroundWorker.CancellationPending)
                            {
                                arg.Cancel = true;
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            // The thread abort from the abort button lands here; IsBusy is reset
                            // through the dispatcher at Background priority because this code runs
                            // off the UI thread.
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                AlertBox.IsBusy = false;
                            }), System.Windows.Threading.DispatcherPriority.Background);
                            arg.Cancel = true;
                        }
                    };

                    backGroundWorker.RunWorkerCompleted += (obj, arg) =>
                    {
                        if (arg.Cancelled)
                        {
                            AlertBox.IsBusy = false;
                            return;
                        }

                        // An empty RdbDictionary ends completion early: busy and lightbox are
                        // cleared, and LoadReport runs again for the same file when FailedFilePath
                        // is set.
                        if (DataSourceWizardViewModel.RdbDictionary.Count == 0)
                        {
                            AlertBox.IsBusy = false;
                            MainWindow Wind = Application.Current.MainWindow as MainWindow;
                            if (Wind != null)
                            {
                                Wind.EnableLightBoxEffect = false;
                            }

                            if (!String.IsNullOrEmpty(this.FailedFilePath))
                            {
                                this.LoadReport(fileName);
                            }

                            return;
                        }

                        // Setting true lets the setter hide the busy indicator when no widget is
                        // still rendering.
                        this.IsReportLoaded = true;
                        if (DashboardParameterPanel.ToolTipAdorner != null)
                            DashboardParameterPanel.ToolTipAdorner.Hide();
                        MainWindow Wnd = Application.Current.MainWindow as MainWindow;
                        // Only a plain open marks every designer clean; after an import the dirty
                        // flags are left as they are.
                        if (!isImportDashboardPresent)
                            this.DashboardDesignerCollection.ToList().ForEach(i => i.CurrentDashboardReport.IsDirty = false);

                        if (Wnd != null)
                        {
                            Wnd.EnableLightBoxEffect = false;
                        }

                        mainWindow.IsImportedWidget = false;
                        tempCurrentDashboardDesinger = null;
                        mainWindow.isImportDashboardUsingOpen = false;
                        // When the loaded report's culture differs from the current thread
                        // culture, it is written to Dashboard_Culture_Info.dat in this instance's
                        // AppData folder, and the user is offered a restart; Quit runs on Yes.
                        if (!string.IsNullOrEmpty(this.DashboardDesigner.CurrentDashboardReport.Culture) && this.DashboardDesigner.CurrentDashboardReport.Culture != Thread.CurrentThread.CurrentCulture.Name)
                        {
                            // Deleting and recreating the file leaves an empty, closed file for
                            // CultureSerializer.Serialize to write into.
                            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + InstanceGuid + "\\Dashboard_Culture_Info.dat"))
                            {
                                File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + InstanceGuid + "\\Dashboard_Culture_Info.dat");
                            }

                            File.Create(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + InstanceGuid + "\\Dashboard_Culture_Info.dat").Close();
                            CultureSerializer serializedCultureData = new CultureSerializer();
                            serializedCultureData.WrapCultureData(this.DashboardDesigner.CurrentDashboardReport.Culture);
                            CultureSerializer.Serialize(serializedCultureData.CultureSettings, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + InstanceGuid + "\\Dashboard_Culture_Info.dat");
                            if (CustomControls.AlertBox.Show(Localization.ResourceWrapper.MainWindowApplicationRestarts, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                            {
                                this.Quit();
                            }
                        }
                    };
                    // The token source passed here is what DoWork casts from arg.Argument.
                    backGroundWorker.RunWorkerAsync(cancelTokenSource);
                    (Application.Current.MainWindow as MainWindow).IsHitTestVisible = true;
                    if (!(Application.Current.MainWindow as MainWindow).IsActive)
                    {
                        (Application.Current.MainWindow as MainWindow).Activate();
                    }
                }));
            }
            catch (Exception ex)
            {
                // Exceptions thrown during setup come back through Dispatcher.Invoke and are
                // logged and shown; failures on the worker are handled in DoWork.
                ExceptionLog.WriteExceptionLog(ex);
                CustomControls.AlertBox.Show(ex, GetExceptionMessage(ex), MessageBoxImage.Error);
            }
            finally
            {
                // Runs once setup returns, which is before the background load has finished,
                // because RunWorkerAsync does not wait.
                DashboardApplication.Model.DashboardCommandManager.DashboardCommandManagerInformation.Clear();
            }
        }

        /// <summary>        
        /// Loads a empty instance of MainWindow.
        /// </summary>
        private void LoadEmptyDashboard()
        {
            // RemoveDashboard is called repeatedly until DashboardDesignerCollection is empty.
            while (DashboardDesignerCollection.Count > 0)
            {
                RemoveDashboard();
            }

            DesignerTab.Items.Clear();
            UserFilters.Clear();
            if (dashboardDisplayNames != null)
            {
                dashboardDisplayNames.Clear();
            }
            _dataSourceNamesList.Clear();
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

            _addedDashboardNames.Clear();
            DashboardDesigner._addedControlNames.Clear();
            // Collections are cleared above and then their references are set to null, so later
            // code must handle null dashboardReports and relational lists.
            OverAllFilePath = null;
            dashboardReports = null;
            this.ViewModel.RelationalDashboardReportList = null;
            this.ViewModel.RelationalDataManagerList = null;
            // All four import and open flags are reset together so the next load starts as a plain
            // open.
            IsImportFromServer = isImportDashboardUsingOpen = isImportDashboard = isAlreadyOpened = false;
            // The Images folder under EnvironmentFolder is deleted recursively when present.
            string tempFolder = EnvironmentFolder + "Images\\";
            if (Directory.Exists(tempFolder))
                Directory.Delete(tempFolder, true);
            // Adds a single new dashboard so the window is left with exactly one empty dashboard
            // after the reset.
            AddDashboard(false);
            PackageName = null;
            TotalControls.Clear();
        }
    }
    #endregion
}
#pragma warning restore CS1591, S3001, S3903, S3881, S125, S1186
