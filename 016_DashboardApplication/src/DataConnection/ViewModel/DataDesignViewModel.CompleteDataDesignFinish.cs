/*
 * Finishes the data-design wizard for one data source and then pushes the result into the
 * dashboard's widgets. CompleteDataDesignFinish first drops initial filters whose column no longer
 * appears in SchemaInfoCollectionDetails. During a refresh it also drops expression fields that
 * reference removed schemas. It then copies the connection settings onto DataEngine and onto a
 * RelationalConnectionProperties entry, and stores that entry in
 * DataSourceWizardViewModel.RdbDictionary under DataSourceName. RefreshDashboardReports walks
 * every DashboardDataControl and calls RefreshReltionalReport, which takes the engine stored in
 * that dictionary entry, prunes reports and marks the widget's report active according to the view
 * model's change flags. The blending variant does the same for widgets that draw on several
 * sources.
 */
#region Using Directives
using Syncfusion.Dashboard.Base.Engine;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.CustomControls;
using DashboardApplication.DashboardControls;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using System.Drawing.Imaging;
#endregion

namespace DashboardApplication.DataConnection.ViewModel
{
    #region Classes
    /// <summary>
    /// DataDesignViewModel
    /// </summary>
    public partial class DataDesignViewModel : DashboardApplication.ViewModel.ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Clears the dashboard.
        /// </summary>
        private void ClearDashboard()
        {
            // Empties the report behind every data widget that has an engine. The widget's Tag is
            // the name used to find its RelationalReport. Its column, row, calculation and custom
            // widget elements are cleared, and the report is then made active so the designer
            // reflects the now-empty binding.
            foreach (FrameworkElement addedControl in Window.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Values)
            {
                var dataControl = addedControl as DashboardDataControl;
                if (dataControl != null)
                {
                    if (dataControl.DataEngine != null)
                    {
                        // The same control is read a second time through IDashboardDataItem, so
                        // the engine and dashboard report checks here go through that interface.
                        var dashControl = addedControl as IDashboardDataItem;
                        if (dashControl.DataEngine != null && dashControl.CurrentDashboardReport != null)
                        {
                            RelationalReport relReport = dashControl.CurrentDashboardReport.Reports.FindReportByName(dataControl.Tag.ToString());
                            relReport.ColumnElements.Clear();
                            relReport.RowElements.Clear();
                            relReport.Calculations.Clear();
                            relReport.CustomWidgetElements.Clear();
                            // Activation comes after the clearing, so the notification below
                            // reports an empty column set for this engine and report.
                            dashControl.CurrentDashboardReport.SetActiveReport(dataControl.Tag.ToString());
                            if (Window.DashboardDesigner != null)
                                Window.DashboardDesigner.NotifyActiveColumnChanged(dashControl.DataEngine, dashControl.CurrentDashboardReport, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Completes the data design: removes obsolete initial filters and expressions,
        /// and stores the connection details, schemas and table positions of the data source.
        /// </summary>
        /// <param name="isClose">whether the wizard window is being closed</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void CompleteDataDesignFinish(bool isClose = false)
        {
            // Held in a local so hit testing can be switched off and on around the notifications
            // near the end.
            MainWindow mainWindow = Window;
            // When the initial filters were edited, ToList gives the engine its own new list.
            // Later removals from the engine's list therefore leave InitialFilterList untouched. A
            // null InitialFilterList empties the engine's list instead.
            if (IsEditedInitialFilter && DataEngine != null)
            {
                if (InitialFilterList != null)
                    DataEngine.InitialFilterList = InitialFilterList != null ? InitialFilterList.ToList() : null;
                else
                    DataEngine.InitialFilterList.Clear();
            }
            // Snapshot of the engine's filters. The loop below removes entries from
            // DataEngine.InitialFilterList, so it iterates this copy rather than the list being
            // changed. When DataEngine is null the snapshot stays empty and no filter is checked.
            List<FilterColumn> initialFilterList = new List<FilterColumn>();
            List<SchemaInfo> tempSchemaInfo = new List<SchemaInfo>();
            SchemaInfo expression = new SchemaInfo();
            List<SchemaInfo> listOfInvalidExpression = new List<SchemaInfo>();

            if (DataEngine != null)
            {
                foreach (FilterColumn filter in DataEngine.InitialFilterList)
                {
                    initialFilterList.Add(filter);
                }
            }
            foreach (FilterColumn filter in initialFilterList)
            {
                // Set to 1 as soon as any schema node matches the filter's column. A filter that
                // ends the search still at 0 is dropped.
                int checkTable = 0;
                // Relational sources are searched two levels deep (group, then column). A match is
                // either the column name or, for a top-N filter, its TopMeasureName equal to the
                // column's UniqueColumnName.
                if (ConnectionType != ConnectionProviderType.MsOLAP)
                    SchemaInfoCollectionDetails.ForEach(i => i.SchemaInfoCollection.ForEach(j =>
                        {
                            if (j.ColumnName == filter.ColumnInfo.ColumnName)
                                checkTable = 1;
                            else if (filter.TopProperties != null && filter.TopProperties.TopMeasureName == j.UniqueColumnName)
                                checkTable = 1;
                        }));
                else
                    SchemaInfoCollectionDetails.ForEach(i => i.SchemaInfoCollection.ForEach(j =>
                        {
                            // OLAP sources only look inside folder and dimension nodes. The search
                            // goes up to two levels below them: a field node is matched itself and
                            // then through its children, and any other node only through its
                            // children.
                            if (j.ColumnType == FieldType.Folder || j.ColumnType == FieldType.Dimension)
                            {
                                if (j.ColumnName == filter.ColumnInfo.ColumnName)
                                    checkTable = 1;
                                else
                                {
                                    if (j.SchemaInfoCollection.Count >= 0)
                                        j.SchemaInfoCollection.ForEach(k =>
                                        {
                                            if (k.TreeNodeType == NodeType.Field)
                                            {
                                                if (k.ColumnName == filter.ColumnInfo.ColumnName)
                                                    checkTable = 1;
                                                else
                                                    k.SchemaInfoCollection.ForEach(l =>
                                                    {
                                                        if (l.ColumnName == filter.ColumnInfo.ColumnName)
                                                            checkTable = 1;
                                                    });
                                            }
                                            else
                                            {
                                                k.SchemaInfoCollection.ForEach(l =>
                                                    {
                                                        if (l.ColumnName == filter.ColumnInfo.ColumnName)
                                                            checkTable = 1;
                                                    });
                                            }
                                        });
                                }
                            }
                        }));
                // Only the engine's list loses the filter; the snapshot being iterated is
                // unaffected.
                if (checkTable == 0)
                    DataEngine.InitialFilterList.Remove(filter);
            }

            // Splits the "Expression Fields" group from the other schema groups. If more than one
            // group carried that name, only the last would end up in expression.
            foreach (SchemaInfo schemaInfo in SchemaInfoCollectionDetails)
            {
                if (schemaInfo.UniqueColumnName != "Expression Fields")
                    tempSchemaInfo.Add(schemaInfo);

                else
                    expression = schemaInfo;
            }
            // Only during a refresh that removed schemas are calculated expressions checked
            // against the removed columns. The test is a plain substring search of the expression
            // text. For example, a removed column with UniqueColumnName "Sales" marks an
            // expression "[Sales]*2" as invalid.
            if (expression != null && IsRefresh && RemovedSchemasWhileRefresh != null)
            {
                foreach (var exp in expression.SchemaInfoCollection)
                {
                    if(ConnectionType != ConnectionProviderType.MsOLAP)
                        RemovedSchemasWhileRefresh.ForEach(i =>
                    {
                        // Relational sources match on either the removed schema's UniqueColumnName
                        // or its Key.
                        if (exp.Expression.Expression.Contains(i.UniqueColumnName) || exp.Expression.Expression.Contains(i.Key))
                            listOfInvalidExpression.Add(exp);
                    });
                    else
                        RemovedSchemasWhileRefresh.ForEach(i => i.SchemaInfoCollection.ForEach(j =>
                        {
                            // OLAP sources only check members under measure or inherited nodes,
                            // looking for the key in brackets. A key Amount is matched as
                            // "[Amount]".
                            if (j.ColumnType == FieldType.Measure || j.ColumnType == FieldType.Inherited)
                                j.SchemaInfoCollection.ForEach(k =>
                                {
                                    if (exp.Expression.Expression.Contains("[" + k.Key + "]"))
                                        listOfInvalidExpression.Add(exp);
                                });
                        }));
                }
                // Removal happens after the scan so the collection is not changed while it is
                // being enumerated. An expression found twice is removed once; the second Remove
                // finds nothing.
                foreach (var exp in listOfInvalidExpression)
                {
                    expression.SchemaInfoCollection.Remove(exp);
                }
            }

            // Every column is stamped with the current DataSourceName before the schema is cloned
            // and stored.
            SchemaInfoCollectionDetails.ForEach(i => i.SchemaInfoCollection.ForEach(j => j.DataSourceName = DataSourceName));
            // OriginalSchemaCollection holds clones of the schema with every column marked
            // selected, so later edits to SchemaInfoCollectionDetails do not change it.
            OriginalSchemaCollection = new List<SchemaInfo>();
            SchemaInfoCollectionDetails.ForEach(item => OriginalSchemaCollection.Add((SchemaInfo)item.Clone()));
            OriginalSchemaCollection.ToList().ForEach(i =>
                                  {
                                      foreach (var schemaInfo in i.SchemaInfoCollection)
                                      {
                                          // Under a table node, an inherited column is treated as
                                          // a container: its children are marked selected instead
                                          // of itself.
                                          if (i.TreeNodeType == NodeType.Table && schemaInfo.ColumnType == FieldType.Inherited)
                                          {
                                              foreach (var dimInfo in schemaInfo.SchemaInfoCollection)
                                              {
                                                  dimInfo.IsSelected = true;
                                              }

                                              // Skips the line below so the inherited node's own
                                              // IsSelected is left as it was.
                                              continue;
                                          }

                                          schemaInfo.IsSelected = true;
                                      }
                                  });
            // In editing mode the entry already stored for this data source is reused and updated
            // in place. Otherwise a fresh entry is built.
            RelationalConnectionProperties = IsInEditingMode ? DataSourceWizardViewModel.RdbDictionary[DataSourceName] : new RelationalConnectionProperties();
            DataEngine.DataSourceName = DataSourceName;
            DataEngine.ConnectionString = ConnectionString;
            DataEngine.IsLoadAllData = IsLoadAllData;
            RelationalConnectionProperties.ConnectionString = ConnectionString;
            DataEngine.ConnectionType = ConnectionType;
            DataEngine.OdbcServerSupportedKeywords = OdbcServerSupportedKeywords;
            DataEngine.IsExtractMode = IsExtractMode;
            RelationalConnectionProperties.CanWrite = true;
            DataEngine.OdbcDbmsServerType = OdbcDbmsServerType;
            DataEngine.JsonDataInfo = JsonDataInfo;
            // A new WebResourceInformation is created on each finish and filled with the CSV or
            // JSON content held by the wizard.
            DataEngine.WebResourceInformation = new WebResourceInformation();
            DataEngine.WebResourceInformation.CsvString = DataSourceWizardViewModel.CsvString;
            DataEngine.WebResourceInformation.JsonData = DataSourceWizardViewModel.JSONString;
            DataEngine.WebResourceInformation.IsCsvContent = DataSourceWizardViewModel.IsCsvContent;
            // For ODBC over Oracle, the Oracle view model's Database value becomes the engine's
            // schema name.
            if (ConnectionType == ConnectionProviderType.ODBC && OdbcDbmsServerType == OdbcDbmsType.Oracle && DataSourceWizardViewModel.OdbcViewModel.OracleViewModel != null)
                DataEngine.OracleSchemaName = DataSourceWizardViewModel.OdbcViewModel.OracleViewModel.Database;
            // Stored-procedure details are copied only when parameter info exists; otherwise the
            // engine keeps its previous values.
            if (StoreProcParameterInfo != null)
            {
                DataEngine.StoredProcedureParameterInfo = StoreProcParameterInfo;
                DataEngine.StoredProcedureName = StoreProcParameterInfo.StoredProcedureName;
                DataEngine.StoredProcedureCaption = StoreProcParameterInfo.StoredProcedureCaption;
            }
            DataEngine.DatabaseConnection = DbConnection;
            // The temporary table name is applied only when the engine is already set to the
            // Temporary connection option.
            if(DataEngine.ConnectionOption == ConnectionOption.Temporary)
                DataEngine.TemporaryTableName = TemporaryTableName;
            // For these providers the Temp* settings are recorded as OLEDB with no ODBC server
            // type. The engine's InternalConnectionString is used when it has one, otherwise the
            // regular connection string. All other providers mirror their real connection string,
            // type and server type.
            if ((ConnectionType == ConnectionProviderType.Excel && IsExtractMode) || ConnectionType == ConnectionProviderType.SalesforceSoql || ConnectionType == ConnectionProviderType.AmazonS3 || ConnectionType == ConnectionProviderType.GoogleBigQuery || ConnectionType == ConnectionProviderType.OLEDB || ConnectionType == ConnectionProviderType.Azure || (ConnectionType == ConnectionProviderType.ODBC && OdbcDbmsServerType == OdbcDbmsType.Webopedia))
            {
                if (DataEngine.InternalConnectionString != null)
                    RelationalConnectionProperties.TempConnectionString = DataEngine.InternalConnectionString;
                else
                    RelationalConnectionProperties.TempConnectionString = RelationalConnectionProperties.ConnectionString;
                RelationalConnectionProperties.TempConnectionType = ConnectionProviderType.OLEDB;
                RelationalConnectionProperties.TempOdbcDbmsServerType = OdbcDbmsType.None;
            }
            else
            {
                RelationalConnectionProperties.TempConnectionString = RelationalConnectionProperties.ConnectionString;
                RelationalConnectionProperties.TempConnectionType = ConnectionType;
                RelationalConnectionProperties.TempOdbcDbmsServerType = OdbcDbmsServerType;
            }
            // Records the provider type as a string in the application-wide property bag.
            Application.Current.Properties["ConnectionType"] = ConnectionType.ToString();
            // The engine receives the same SchemaInfo objects, not clones. SchemaDetails and
            // OriginalSchemaCollection, by contrast, hold copies.
            DataEngine.OriginalSchemaInfoCollection.Clear();
            DataEngine.OriginalSchemaInfoCollection.AddRange(SchemaInfoCollectionDetails);
            RelationalConnectionProperties.ConnectionParameters = ConnectionParameters;
            // IsParameterized is recomputed from these parameters together with the main window's
            // dynamic query parameters.
            ConnectionParameters.IsParameterized = WebDataConnectorViewModel.IsParameterizedURL(RelationalConnectionProperties.ConnectionParameters, mainWindow.ViewModel.DynamicQueryParameters);
            RelationalConnectionProperties.DataEngine = DataEngine;
            RelationalConnectionProperties.DataSourceName = DataSourceName;
            RelationalConnectionProperties.DataSourceId = DataSourceId;
            RelationalConnectionProperties.DataSourceDescription = DataSourceDescription;
            // SchemaDetails is refreshed only when the entry already has a list. Clones keep it
            // independent of the view model's schema tree.
            if (RelationalConnectionProperties.SchemaDetails != null)
            {
                RelationalConnectionProperties.SchemaDetails.Clear();
                foreach (var item in SchemaInfoCollectionDetails)
                {
                    RelationalConnectionProperties.SchemaDetails.Add(item.Clone() as SchemaInfo);
                }
            }
            RelationalConnectionProperties.ConnectionString = ConnectionString;
            // For OLAP, a CubeEngine is attached whose cube name is the ColumnName of the first
            // schema node.
            if (RelationalConnectionProperties.DataEngine != null && ConnectionType == ConnectionProviderType.MsOLAP && SchemaInfoCollectionDetails.Count > 0)
            {
                CubeEngine cubeEngine = new CubeEngine(ConnectionString);
                cubeEngine.CubeName = SchemaInfoCollectionDetails[0].ColumnName;
                RelationalConnectionProperties.DataEngine.CubeEngine = cubeEngine;
            }
            // Saves each table view's canvas position under its table's UniqueColumnName.
            // Canvas.GetLeft and GetTop return NaN for a view with no position set.
            List<TablePosition> tablePositions = new List<TablePosition>();
            foreach (TableSchemaView item in TableSchemaViews)
            {
                tablePositions.Add(new TablePosition() { Left = Canvas.GetLeft(item), Top = Canvas.GetTop(item), Name = item.SelectedTable.UniqueColumnName });
            }
            RelationalConnectionProperties.TablePositions = tablePositions;
            // An existing entry keeps its reports from the stored entry when the connection was
            // not edited, and takes them from CurrentDashboardReport when it was. The entry is
            // then replaced; a new data source is simply added.
            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(DataSourceName))
            {
                if (!IsConnectionEdited && DataSourceWizardViewModel.RdbDictionary[DataSourceName] != null)
                {
                    // The reports are copied with ToList before Clear. In editing mode the stored
                    // entry and RelationalConnectionProperties are the same object, so clearing
                    // first would lose them.
                    List<RelationalReport> reports = DataSourceWizardViewModel.RdbDictionary[DataSourceName].Reports.ToList();
                    RelationalConnectionProperties.Reports.Clear();
                    foreach (RelationalReport item in reports)
                    {
                        RelationalConnectionProperties.Reports.Add(item);
                    }
                }
                else if (RelationalConnectionProperties != null)
                {
                    RelationalConnectionProperties.Reports.Clear();
                    foreach (RelationalReport item in CurrentDashboardReport.Reports)
                    {
                        RelationalConnectionProperties.Reports.Add(item);
                    }
                }
                // Resets the edit flag once the reports have been chosen, so the next finish keeps
                // the stored reports by default.
                IsConnectionEdited = false;
                DataSourceWizardViewModel.RdbDictionary[DataSourceName] = RelationalConnectionProperties;
            }
            else
                DataSourceWizardViewModel.RdbDictionary.Add(DataSourceName, RelationalConnectionProperties);

            if (DataSourceWizardViewModel.RdbDictionary != null && DataSourceWizardViewModel.RdbDictionary.Count > 0)
            {
                // Rebuilds the blending engines from all relational engines now registered,
                // including the one just stored.
                BlendingDataEngine.GetBlendingEngines(DataSourceWizardViewModel.GetRelationalEngines());
            }

            if (mainWindow != null)
            {
                // Blocks input to the main window while the connection notification and window
                // activation run; it is restored at the end.
                mainWindow.IsHitTestVisible = false;
            }

            // When the wizard is being closed, the connection notification and the window
            // activation are skipped. The recent-source record and the re-enabling below still
            // run.
            if (!isClose)
            {
                // IsTableResized suppresses one connection notification, then it is reset so the
                // next finish notifies again.
                if (!IsTableResized)
                {
                    OnConnectionGenerated();
                }
                IsTableResized = false;
                if (!(Application.Current.MainWindow as MainWindow).IsActive)
                    (Application.Current.MainWindow as MainWindow).Activate();
                // Focus returns to the calculated-field window only while it is still open.
                if (CalculatedFieldWindow != null && !CalculatedFieldWindow.ViewModel.CloseWindow)
                    Keyboard.Focus(CalculatedFieldWindow);
            }

            // Records this data source as recently connected in the designer.
            Window.DashboardDesigner.RecentConnectedDataSource(DataSourceName);
            if (mainWindow != null)
            {
                mainWindow.IsHitTestVisible = true;
            }
        }

        /// <summary>
        /// Refreshes the dashboard reports.
        /// </summary>
        public void RefreshDashboardReports()
        {
            // With no schema left, every report of the current dashboard is cleared before the
            // widgets are refreshed.
            if (SchemaInfoCollectionDetails.Count == 0)
            {
                foreach (var relationalReport in CurrentDashboardReport.Reports)
                {
                    ClearRelationalReport(relationalReport);
                }
            }
            // Each data widget first gets its design-time flags from SetResponsive. It is then
            // refreshed with the view model's edit, schema, data-type and fiscal-date flags, not
            // from a preview click, against the designer's dashboard report.
            foreach (FrameworkElement addedControl in Window.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Values)
            {
                var dataControl = addedControl as DashboardDataControl;
                if (dataControl != null)
                {
                    var dashboardControl = dataControl;
                    SetResponsive(dataControl);
                    RefreshReltionalReport(dashboardControl, isEditedConnection, isSchemaModified, isDataTypeChanged, false, isFiscalDateChanged, Window.DashboardDesigner.CurrentDashboardReport);
                }
            }
        }

        /// <summary>
        /// Refreshes the reltional report.
        /// </summary>
        /// <param name="dashboardControl">The dashboard control.</param>
        /// <param name="isEditedConnection">if set to <c>true</c> [is edited connection].</param>
        /// <param name="columnChanged">if set to <c>true</c> [column changed].</param>
        /// <param name="dataTypeChanged">if set to <c>true</c> [data type changed].</param>
        /// <param name="isFromPreviewClick">if set to <c>true</c> [is from preview click].</param>
        /// <param name="FiscalDateChanged">if set to <c>true</c> [fiscal date changed].</param>
        /// <param name="currentDashboardReport"></param>
        internal void RefreshReltionalReport(DashboardDataControl dashboardControl, bool isEditedConnection, bool columnChanged, bool dataTypeChanged, bool isFromPreviewClick, bool FiscalDateChanged, DashboardReport currentDashboardReport)
        {
            // An edited initial filter activates the widget's report even when the widget uses
            // another data source. The other flags only apply to widgets of this source.
            bool isActiveReport = IsEditedInitialFilter;
            // Only widgets bound to this data source are updated, plus the filter area whatever
            // its engine.
            if ((dashboardControl.DataEngine != null && dashboardControl.DataEngine.DataSourceName == DataSourceName) || dashboardControl is DashboardFilterArea)
            {
                // Any kind of change swaps the widget's engine for the one stored for this source
                // by CompleteDataDesignFinish, if the source is registered.
                if (columnChanged || dataTypeChanged || IsEditedInitialFilter || isEditedConnection || FiscalDateChanged || IsQueryChanged || IsStoredProcedureModified)
                {
                    if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(DataSourceName))
                        dashboardControl.DataEngine = DataSourceWizardViewModel.RdbDictionary[DataSourceName].DataEngine;
                }
                if (columnChanged)
                {
                    // The report is pruned both through the widget's own dashboard report and
                    // through the given one, when there is one, which may be a separate instance.
                    if (dashboardControl.CurrentDashboardReport.Reports[dashboardControl.Name] != null)
                    {
                        RemoveSchemasFromReport(dashboardControl.CurrentDashboardReport.Reports[dashboardControl.Name], dashboardControl);
                        if (currentDashboardReport != null)
                        {
                            RemoveSchemasFromReport(currentDashboardReport.Reports[dashboardControl.Name], dashboardControl);
                        }
                    }
                    // Runs after the pruning, so the widget is updated from reports that no longer
                    // hold removed columns.
                    DataColumnChanged(dashboardControl);
                    isActiveReport = true;
                }
                if (dataTypeChanged || FiscalDateChanged)
                {
                    // The widget's Tag, converted with the invariant culture, names the report
                    // whose data-type or fiscal-date items are removed.
                    RemovedDataTypeModifiedItem(Convert.ToString(dashboardControl.Tag, CultureInfo.InvariantCulture), dashboardControl);
                    isActiveReport = true;
                }
                // Uses the IsConnectionEdited property, not the isEditedConnection parameter.
                // Configured columns are removed only when the widget's report belongs to this
                // data source.
                if (IsConnectionEdited && dashboardControl.CurrentDashboardReport.Reports[dashboardControl.Name] != null && dashboardControl.CurrentDashboardReport.Reports[dashboardControl.Name].DataSourceName == DataSourceName)
                {
                    mainWindow.DesignerTab.DataSourceContainer.RemoveConfiguredColumns(dashboardControl);
                }

                // Connection, stored-procedure and query changes prune nothing here; they only
                // make the report reload below.
                if (isEditedConnection || IsStoredProcedureModified)
                {
                    isActiveReport = true;                  
                }

                if(IsQueryChanged) 
                {                                   
                    isActiveReport = true;                    
                }
            }

            // Reactivates the widget's report. IsReloadWhileDashboardLoad is set from
            // isFromPreviewClick, so it is false when called from RefreshDashboardReports.
            if (isActiveReport)
            {
                SetActiveReport(dashboardControl);
                dashboardControl.IsReloadWhileDashboardLoad = isFromPreviewClick;
            }
        }

        /// <summary>
        /// Same refresh for a blended widget. The source test here is that the widget's source list
        /// contains DataSourceName. Afterwards the designer report's DataSourceName and the main
        /// window's selected source are aligned with the report's first element.
        /// </summary>
        internal void RefreshRelationalReportForBlending(DashboardDataControl dashboardControl, bool isEditedConnection, bool columnChanged, bool dataTypeChanged, bool isFromPreviewClick, bool FiscalDateChanged, List<string> datasources)
        {
            bool isActiveReport = IsEditedInitialFilter;
            // Only widgets with an engine whose source list includes this data source qualify,
            // plus the filter area.
            if ((dashboardControl.DataEngine != null && datasources.Any(i => i == DataSourceName)) || dashboardControl is DashboardFilterArea)
            {
                if (columnChanged || dataTypeChanged || IsEditedInitialFilter || isEditedConnection || FiscalDateChanged || IsQueryChanged || IsStoredProcedureModified)
                {
                    if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(DataSourceName))
                    {
                        dashboardControl.DataEngine = DataSourceWizardViewModel.RdbDictionary[DataSourceName].DataEngine;
                    }
                }
                if (columnChanged)
                {
                    // Pruning runs on the widget's own report, again if that report is still
                    // present, and then on the designer's report of the same name.
                    if (dashboardControl.CurrentDashboardReport.Reports[dashboardControl.Name] != null)
                    {
                        RemoveSchemasFromBlendingReport(dashboardControl.CurrentDashboardReport.Reports[dashboardControl.Name], dashboardControl);
                        if (dashboardControl.CurrentDashboardReport.Reports[dashboardControl.Name] != null)
                        {
                            RemoveSchemasFromBlendingReport(dashboardControl.CurrentDashboardReport.Reports[dashboardControl.Name], dashboardControl);
                        }
                        RemoveSchemasFromBlendingReport(mainWindow.DashboardDesigner.CurrentDashboardReport.Reports[dashboardControl.Name], dashboardControl);
                    }
                    DataColumnChanged(dashboardControl);
                    isActiveReport = true;
                }
                if (dataTypeChanged || FiscalDateChanged)
                {
                    RemovedDataTypeModifiedItem(Convert.ToString(dashboardControl.Tag, CultureInfo.InvariantCulture), dashboardControl);
                    isActiveReport = true;
                }
                if (IsConnectionEdited && dashboardControl.CurrentDashboardReport.Reports[dashboardControl.Name] != null && dashboardControl.CurrentDashboardReport.Reports[dashboardControl.Name].DataSourceName == DataSourceName)
                {
                    mainWindow.DesignerTab.DataSourceContainer.RemoveConfiguredColumns(dashboardControl);
                }

                if (isEditedConnection || IsStoredProcedureModified)
                {
                    isActiveReport = true;
                }
                if (IsQueryChanged)
                {
                    isActiveReport = true;
                }
            }

            if (isActiveReport)
            {
                SetActiveReport(dashboardControl);
                dashboardControl.IsReloadWhileDashboardLoad = isFromPreviewClick;
            }
            // Gathers all column, row, calculation and custom-widget elements of the designer's
            // report for this widget, in that order.
            List<SchemaInfo> checkSchema = new List<SchemaInfo>();
            if (mainWindow.DashboardDesigner.CurrentDashboardReport.Reports[dashboardControl.Name] != null)
            {
                mainWindow.DashboardDesigner.CurrentDashboardReport.Reports[dashboardControl.Name].ColumnElements.ForEach(i => checkSchema.Add(i));
                mainWindow.DashboardDesigner.CurrentDashboardReport.Reports[dashboardControl.Name].RowElements.ForEach(i => checkSchema.Add(i));
                mainWindow.DashboardDesigner.CurrentDashboardReport.Reports[dashboardControl.Name].Calculations.ForEach(i => checkSchema.Add(i));
                foreach (var item in mainWindow.DashboardDesigner.CurrentDashboardReport.Reports[dashboardControl.Name].CustomWidgetElements)
                {
                    item.CustomElements.ForEach(i => checkSchema.Add(i));
                }
                // The report takes the data source of its first gathered element. For example, if
                // the first column element came from "Orders", the report's DataSourceName becomes
                // "Orders". An empty report keeps its current source.
                mainWindow.DashboardDesigner.CurrentDashboardReport.Reports[dashboardControl.Name].DataSourceName = checkSchema.Count > 0 ? checkSchema.FirstOrDefault().DataSourceName : mainWindow.DashboardDesigner.CurrentDashboardReport.Reports[dashboardControl.Name].DataSourceName;
            }
            // When the report is missing or empty, checkSchema stays empty and the selected data
            // source is left unchanged.
            mainWindow.ViewModel.SelectedDataSource = checkSchema.Count > 0 ? checkSchema.FirstOrDefault().DataSourceName : mainWindow.ViewModel.SelectedDataSource;
        }

        /// <summary>
        /// Sets the responsive.
        /// </summary>
        /// <param name="addedcontrol">The addedcontrol.</param>
        private static void SetResponsive(FrameworkElement addedcontrol)
        {
            // Charts, proportion charts and comparison charts get IsResponsive set to false. Cards
            // and tree maps get IsInControlDesign set to true instead. Any other widget is left as
            // it is, and only the first matching type check applies.
            if (addedcontrol is DashboardEjChart)
            {
                var chart = addedcontrol as DashboardEjChart;
                chart.IsResponsive = false;
            }
            else if (addedcontrol is DashboardEjProportionChart)
            {
                var chart = addedcontrol as DashboardEjProportionChart;
                chart.IsResponsive = false;
            }
            else if (addedcontrol is DashboardEjComparisonChart)
            {
                var chart = addedcontrol as DashboardEjComparisonChart;
                chart.IsResponsive = false;
            }
            else if (addedcontrol is DashboardEjCard)
            {
                var chart = addedcontrol as DashboardEjCard;
                chart.IsInControlDesign = true;
            }
            else if (addedcontrol is DashboardEjTreeMap)
            {
                var chart = addedcontrol as DashboardEjTreeMap;
                chart.IsInControlDesign = true;
            }
        }
    }
    #endregion
}
