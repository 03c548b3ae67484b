/*
 * Deletes relational data sources, rebinds stored-procedure data sources after a dashboard
 * parameter changes, and validates and saves dynamic parameters from the parameter dialog. Every
 * path reads or edits the shared DataSourceWizardViewModel.RdbDictionary, which is keyed by data
 * source name. DeleteDatasource unbinds the widgets that use a source, then removes its key from
 * the dictionary, the main window's lists and the designer tabs. LoadStoredProcedureTable rewrites
 * the stored-procedure parameters bound to a dashboard parameter and hands them to
 * SetStoredProcedure with a timestamped temporary table name. It then repoints the schema through
 * OnSchemaInfoCollectionsChanged and refreshes widgets on the UI dispatcher through
 * WidgetsRefresh. SaveParameter validates a clone of the dialog's model and passes it to
 * SaveParameterAction, which registers the parameter in this view model and in the main window's
 * lists.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    #region Using Namespace
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Common;
    using System.Data.Odbc;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.DesignerLogManager;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Localization;
    using DashboardApplication.Modules;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.ViewModel;
    using DashboardApplication.Views;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using System.Text.RegularExpressions;
    #endregion

    public partial class DynamicParameterViewModel : ViewModelBase
    {
        #region Public methods

        /// <summary>
        /// Method to Delete the Datasource from  Relational DB dictionary the Datasource reports are Removed.
        /// </summary>
        public void DeleteDatasource(string selectedDataSource)
        {
            // The container taken here is the one on the designer tab. The list is rebuilt later
            // from the container under ControlsContainer, which is a separate reference.
            DataSourceContainer dataSourceContainer = this.mainwindow.DesignerTab.DataSourceContainer;
            // The main window's data source name is cleared and the source is selected in the list
            // before any unbinding, so that the UI shows the source being removed.
            this.mainwindow.SetDatasourceName(string.Empty, selectedDataSource);
            dataSourceContainer.AddedDataSourceList.SelectedItem = selectedDataSource;
            if (dataSourceContainer != null && selectedDataSource != null)
            {
                // Widgets are unbound only when the source has at least one report. The
                // filter-panel cleanup and the dictionary removal further down run whether or not
                // this branch is taken.
                if (DataSourceWizardViewModel.RdbDictionary[Convert.ToString(selectedDataSource, CultureInfo.InvariantCulture)].Reports.Count > 0 && DataSourceWizardViewModel.RdbDictionary.Keys.Any(wid => wid.Equals(selectedDataSource)))
                {
                    foreach (DashboardDesigner currentDashboardDesigner in this.mainwindow.DashboardDesignerCollection)
                    {
                        // Only DashboardDataControl widgets can hold a DataEngine, so all other
                        // widget types are skipped here.
                        foreach (FrameworkElement addedcontrol in currentDashboardDesigner.CurrentDashboardReport.WidgetCollection.Values.Where(dataitem => dataitem is DashboardDataControl))
                        {
                            if (addedcontrol is DashboardDataControl && (addedcontrol as DashboardDataControl).DataEngine != null && (addedcontrol as DashboardDataControl).DataEngine.DataSourceName.Equals(Convert.ToString(selectedDataSource, CultureInfo.InvariantCulture)))
                            {
                                // Each widget's designer tab has the header "<widget
                                // name>_designer". When no such tab is open, selectedDesigner
                                // stays null and the dataset designer reset below is skipped.
                                ControlDesigner selectedDesigner = this.mainwindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(s => s.HeaderText == addedcontrol.Name + "_designer") is DesignerTabItem ? this.mainwindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(dataItem => dataItem.HeaderText == addedcontrol.Name + "_designer").Content as ControlDesigner : null;
                                // An image widget only has configured columns when data binding is
                                // checked, so unbound images skip the column removal. Every other
                                // data control always has its columns removed.
                                if (!(addedcontrol is DashboardImage) || (addedcontrol as DashboardImage).BindDataIsChecked)
                                {
                                    dataSourceContainer.RemoveConfiguredColumns(addedcontrol as DashboardDataControl);
                                }
                                (addedcontrol as DashboardDataControl).DataEngine = null;
                                // When this is the last listed source, no source will remain to
                                // select. The selected source and the open designer's relational
                                // source are cleared so they do not point at the deleted source.
                                if (dataSourceContainer.AddedDataSourceList.Items.Count == 1)
                                {
                                    this.mainwindow.ViewModel.SelectedDataSource = null;
                                    if (selectedDesigner != null)
                                    {
                                        selectedDesigner.DatasetDesigner.RelationalDataSource = null;
                                    }
                                }
                            }
                        }
                    }
                }

                // Filter panel columns are removed from every open dashboard. This runs even when
                // the source had no reports.
                foreach (DashboardDesigner currentDashboardDesigner in this.mainwindow.DashboardDesignerCollection)
                {
                    dataSourceContainer.RemoveConfiguredFilterPanelColumns(currentDashboardDesigner.CurrentDashboardReport);
                }
            }

            // The loop below iterates over a copy of the dictionary because it removes keys from
            // the live dictionary, and the live dictionary cannot be changed while it is being
            // enumerated.
            var rdbTobeDeletedCollection = DataSourceWizardViewModel.RdbDictionary.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            if (rdbTobeDeletedCollection != null && rdbTobeDeletedCollection.Count > 0)
            {
                var relationDataSources = new ObservableCollection<string>();

                // Keys are unique, so at most one entry matches the selected name. Every
                // per-source removal happens inside this loop.
                foreach (var dataSourceitem in rdbTobeDeletedCollection.Keys.Where(wid => wid.Equals(selectedDataSource)))
                {
                    DataSourceWizardViewModel.RdbDictionary.Remove(dataSourceitem);

                    // The relational data manager list is only touched when it exists and is
                    // non-empty.
                    if (this.mainwindowViewmodel.RelationalDataManagerList != null && this.mainwindowViewmodel.RelationalDataManagerList.Count > 0)
                    {
                        this.mainwindowViewmodel.RelationalDataManagerList.Remove(dataSourceitem);
                    }

                    this.mainwindow.DesignerTab.ControlsContainer.DataSourceCollection.Remove(dataSourceitem);
                    this.mainwindow.ViewModel.RelationDataSources.Remove(dataSourceitem);

                    // The source's own edit tab has the header "<source name>.rdb". It is found
                    // now and closed after the selection change below.
                    DesignerTabItem designerTabItem = (this.mainwindow.DesignerTab.Items.Cast<DesignerTabItem>()).FirstOrDefault(s => s.HeaderText == dataSourceitem + ".rdb");
                    // When the active tab is not a dashboard designer, for example the source's
                    // own .rdb tab, the first dashboard designer tab is selected first. This keeps
                    // the closed tab from being the selection.
                    if (this.mainwindow.DesignerTab.SelectedItem != null && (this.mainwindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DashboardDesigner)
                    {
                        DesignerTabItem item = this.mainwindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(dataItem => dataItem.ContentType == DesignerTabItemType.DashboardDesigner);
                        int i = this.mainwindow.DesignerTab.GetTabIndex(item);
                        this.mainwindow.DesignerTab.SelectedIndex = i;
                    }

                    if (designerTabItem != null)
                    {
                        this.mainwindow.DesignerTab.Items.Remove(designerTabItem);
                    }
                }

                // Sources whose value is null are left out of the rebuilt list.
                foreach (var datasourceitem in DataSourceWizardViewModel.RdbDictionary.Where(wid => wid.Value != null))
                {
                    relationDataSources.Add(datasourceitem.Key);
                }

                DataSourceContainer dataSourceContainer1 = this.mainwindow.DesignerTab.ControlsContainer.DataSourceContainer;
                // The delete and edit buttons stay enabled only while at least one source remains.
                dataSourceContainer1.DataSourceDeleteButtonIsEnable = relationDataSources.Count > 0;
                dataSourceContainer1.DataSourceEditButtonIsEnable = relationDataSources.Count > 0;
                // ItemsSource is set to null first so that assigning the new sorted sequence makes
                // the list rebind. The names are sorted alphabetically and the first one is
                // selected.
                dataSourceContainer1.AddedDataSourceList.ItemsSource = null;
                dataSourceContainer1.AddedDataSourceList.ItemsSource = relationDataSources.OrderBy(dataCollection => dataCollection);
                dataSourceContainer1.AddedDataSourceList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Runs for every stored-procedure source that has parameters and a procedure name.
        /// IsDelete clears the bindings to the selected dashboard parameter, and otherwise
        /// UpdateParameterValue is written into them. Each affected source is then re-run into a
        /// new temporary table, and its widgets are refreshed.
        /// </summary>
        public void LoadStoredProcedureTable(DynamicParameterModel selectedqueryparameter, bool IsDelete, object UpdateParameterValue)
        {
            var rdbTobeDeletedCollection = DataSourceWizardViewModel.RdbDictionary;
            // Entries are read by position with ElementAt, so the dictionary must not gain or lose
            // keys during this loop.
            for (int dataSourceitem = 0; dataSourceitem < rdbTobeDeletedCollection.Count; dataSourceitem++)
            {
                var datasourceList = rdbTobeDeletedCollection.ElementAt(dataSourceitem);
                RelationalEngine settings = DataSourceWizardViewModel.RdbDictionary[datasourceList.Key].DataEngine;
                if (settings.ConnectionOption == ConnectionOption.StoredProcedure && settings.Parameters.Count > 0 && !string.IsNullOrEmpty(settings.StoredProcedureName))
                {
                    ConnectionProviderType type = settings.ConnectionType;
                    string connectionString = settings.ConnectionString;
                    // The source's stored connection is used by default. It is replaced with a
                    // freshly opened connection only for MSSql sources, and for ODBC sources whose
                    // server type is MSSql.
                    this.Dbconnection = settings.DatabaseConnection;
                    var OriginalSchemainfocollections = settings.OriginalSchemaInfoCollection;
                    if (type == ConnectionProviderType.MSSql)
                    {
                        this.Dbconnection = new SqlConnection(connectionString);
                        this.Dbconnection.Open();
                    }
                    else if (type == ConnectionProviderType.Odbc)
                    {
                        if (settings.OdbcDbmsServerType == OdbcDbmsType.MSSql)
                        {
                            this.Dbconnection = new OdbcConnection(connectionString);
                            this.Dbconnection.Open();
                        }
                    }

                    // The temporary table name is the UTC time down to milliseconds, for example
                    // "20240101093015123". The bracketed '#' form is built from it, and '#' marks
                    // a SQL Server local temporary table. The raw timestamp is what gets passed to
                    // SetStoredProcedure.
                    string temporaryTablename = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
                    this.TemporaryTableName = "[#SyncfusionDashboardStoredProcTempTable" + temporaryTablename + "]";

                    ObservableCollection<QueryParameters> existingQueryParam = settings.Parameters;

                    foreach (QueryParameters parameter in existingQueryParam)
                    {
                        if (parameter.IsDashboardParameter)
                        {

                            // A procedure parameter belongs to the selected dashboard parameter
                            // when its DashboardParameter equals the ID, or the ID followed by "-"
                            // and the StartDate or EndDate mode. For ID 7 these are "7", "7-" plus
                            // StartDate, and "7-" plus EndDate. Any other parameter is skipped.
                            if (!((parameter.DashboardParameter) == (selectedqueryparameter.ParameterID.ToString())))
                            {
                                if (!(selectedqueryparameter.ParameterID.ToString() + "-" + CustomDateMode.StartDate.ToString()).Equals(parameter.DashboardParameter))
                                {
                                    if (!(selectedqueryparameter.ParameterID.ToString() + "-" + CustomDateMode.EndDate.ToString()).Equals(parameter.DashboardParameter))
                                    {
                                        continue;
                                    }
                                }
                            }


                            if (IsDelete)
                            {
                                // On delete the value is emptied. When it reads back empty, the
                                // parameter is unbound from the dashboard parameter so the
                                // procedure no longer takes it from the dashboard.
                                parameter.ParameterValue = parameter.Value = string.Empty;
                                if (string.IsNullOrEmpty(parameter.ParameterValue))
                                {
                                    parameter.SelectedParameter = null;
                                    parameter.IsDashboardParameter = false;
                                }
                            }
                            else
                            {
                                if (!((parameter.DashboardParameter) == (selectedqueryparameter.ParameterID.ToString())))
                                {
                                    if (!(selectedqueryparameter.ParameterID.ToString() + "-" + CustomDateMode.StartDate.ToString()).Equals(parameter.DashboardParameter))
                                    {
                                        if (!(selectedqueryparameter.ParameterID.ToString() + "-" + CustomDateMode.EndDate.ToString()).Equals(parameter.DashboardParameter))
                                        {
                                            continue;
                                        }
                                    }
                                }

                                // These four branches compare the old parameter's date-range flag
                                // with the new one. When range is newly enabled, every matched
                                // parameter is bound to the start date, as "<value>.StartDate" and
                                // "<ID>-StartDate".
                                if (!this.oldSelectedParameter.IsEnableDateRange && selectedqueryparameter.IsEnableRange)
                                {
                                    parameter.ParameterValue = UpdateParameterValue + "." + CustomDateMode.StartDate.ToString();
                                    parameter.DashboardParameter = selectedqueryparameter.ParameterID + "-" + CustomDateMode.StartDate.ToString();
                                }
                                else if (selectedqueryparameter.IsEnableRange && this.oldSelectedParameter.IsEnableDateRange)
                                {
                                    // When range stays enabled, the old name plus ".StartDate" or
                                    // ".EndDate" in the current value decides which end is rebound
                                    // under the new value and ID. A value matching neither is left
                                    // unchanged.
                                    if (parameter.ParameterValue.Contains(oldSelectedParameter.ParameterName + "." + CustomDateMode.StartDate.ToString()))
                                    {
                                        parameter.ParameterValue = UpdateParameterValue + "." + CustomDateMode.StartDate.ToString();
                                        parameter.DashboardParameter = selectedqueryparameter.ParameterID + "-" + CustomDateMode.StartDate.ToString();
                                    }
                                    else if (parameter.ParameterValue.Contains(oldSelectedParameter.ParameterName + "." + CustomDateMode.EndDate.ToString()))
                                    {
                                        parameter.ParameterValue = UpdateParameterValue + "." + CustomDateMode.EndDate.ToString();
                                        parameter.DashboardParameter = selectedqueryparameter.ParameterID + "-" + CustomDateMode.EndDate.ToString();
                                    }
                                }
                                else if (!selectedqueryparameter.IsEnableRange && this.oldSelectedParameter.IsEnableDateRange)
                                {
                                    // When range is switched off, a parameter bound to either end
                                    // goes back to the plain value and the plain ID.
                                    if (parameter.ParameterValue.Contains(oldSelectedParameter.ParameterName + "." + CustomDateMode.StartDate.ToString()))
                                    {
                                        parameter.ParameterValue = string.Concat(UpdateParameterValue);
                                        parameter.DashboardParameter = selectedqueryparameter.ParameterID.ToString();
                                    }
                                    else if (parameter.ParameterValue.Contains(oldSelectedParameter.ParameterName + "." + CustomDateMode.EndDate.ToString()))
                                    {
                                        parameter.ParameterValue = string.Concat(UpdateParameterValue);
                                        parameter.DashboardParameter = selectedqueryparameter.ParameterID.ToString();
                                    }
                                }
                                else
                                {
                                    // Without any range on either side, the value and the plain ID
                                    // are written directly. This assumes UpdateParameterValue is
                                    // not null.
                                    parameter.ParameterValue = UpdateParameterValue.ToString();
                                    parameter.DashboardParameter = selectedqueryparameter.ParameterID.ToString();
                                }


                                // Each of the data engine's dashboard parameter entries whose ID
                                // is the plain ID or either range form is updated from the
                                // selected parameter through ModifyDataEngineDashboardParameters.
                                settings.DashboardParameters.ForEach(Dp =>
                                {
                                    if (Dp.ParameterID ==
                                         (selectedqueryparameter.ParameterID.ToString()) || ((selectedqueryparameter.ParameterID.ToString() + "-" + CustomDateMode.StartDate.ToString())
                                        .Equals(Dp.ParameterID)) || (selectedqueryparameter.ParameterID.ToString() + "-" + CustomDateMode.EndDate.ToString()).Equals(Dp.ParameterID))
                                    {
                                        /*Updating the existing dashboard query parameter details*/
                                        ModifyDataEngineDashboardParameters(selectedqueryparameter, Dp);
                                    }
                                }
                                );
                            }
                        }
                    }

                    // The first table position is renamed to the new temporary table, so the
                    // source must have at least one table position.
                    var tablePositions = DataSourceWizardViewModel.RdbDictionary[datasourceList.Key].TablePositions;
                    tablePositions[0].Name = this.TemporaryTableName;
                    var Parameterscollection = new ObservableCollection<QueryParameters>();
                    // The procedure parameters, an empty collection, the raw timestamp, the
                    // connection details, the possibly new connection and the dashboard parameters
                    // are passed to SetStoredProcedure on the engine.
                    settings.SetStoredProcedure(existingQueryParam, Parameterscollection, settings.StoredProcedureName, temporaryTablename, connectionString, settings.ConnectionType, settings.OdbcDbmsServerType, this.Dbconnection, settings.DashboardParameters);
                    // The schema entries are pointed at the new temporary table and the engine
                    // settings are stored back into the dictionary before the widgets refresh.
                    datasourceList = this.OnSchemaInfoCollectionsChanged(this.Dbconnection, this.TemporaryTableName, datasourceList, OriginalSchemainfocollections, tablePositions, existingQueryParam);
                    // Widgets are UI elements, so the refresh is run through the application
                    // dispatcher. Invoke waits for it to finish before the next source is
                    // processed.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                    {
                        this.WidgetsRefresh(datasourceList);
                    }));
                }
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Renames every schema entry except the "Expression Fields" entry to the temporary table
        /// name. This is done in both the given original collection and the dictionary's
        /// SchemaDetails. The connection, temporary table name, table positions and parameters are
        /// then written onto the dictionary entry. The same pair that was passed in is returned.
        /// </summary>
        private KeyValuePair<string, RelationalConnectionProperties> OnSchemaInfoCollectionsChanged(DbConnection DbConnection, string TemporaryTableName, KeyValuePair<string, RelationalConnectionProperties> dataSourceitem, List<SchemaInfo> OriginalSchemainfocollections, List<TablePosition> TablePositions, ObservableCollection<QueryParameters> Parameters)
        {

            foreach (SchemaInfo schemaInfo in OriginalSchemainfocollections)
            {
                // Prevent Update the Schema Info for Expression Fields COlumn
                if (schemaInfo.ColumnName != "Expression Fields")
                {
                    schemaInfo.ColumnName = TemporaryTableName;
                    schemaInfo.Key = TemporaryTableName;
                    schemaInfo.UniqueColumnName = TemporaryTableName;
                }
            }

            DataSourceWizardViewModel.RdbDictionary[dataSourceitem.Key].SchemaDetails.ForEach(i =>
                    {
                        if (i.ColumnName != "Expression Fields")
                        {
                            i.ColumnName = TemporaryTableName;
                            i.Key = TemporaryTableName;
                            i.UniqueColumnName = TemporaryTableName;
                        }
                    }
                );

            // When the data design view is open, the engine settings are written before its table
            // information is reset, so the reset reads the new temporary table. The same writes
            // below cover the case where the view is closed.
            if (this.mainwindow.DashboardDesigner.DataDesignView != null && this.mainwindow.DashboardDesigner.DataDesignView.ViewModel != null)
            {
                DataSourceWizardViewModel.RdbDictionary[dataSourceitem.Key].DataEngine.OriginalSchemaInfoCollection = OriginalSchemainfocollections;
                DataSourceWizardViewModel.RdbDictionary[dataSourceitem.Key].DataEngine.DatabaseConnection = DbConnection;
                DataSourceWizardViewModel.RdbDictionary[dataSourceitem.Key].DataEngine.TemporaryTableName = TemporaryTableName;
                DataSourceWizardViewModel.RdbDictionary[dataSourceitem.Key].TablePositions = TablePositions;
                DataSourceWizardViewModel.RdbDictionary[dataSourceitem.Key].DataEngine.Parameters = Parameters;
                this.mainwindow.DashboardDesigner.DataDesignView.ViewModel.ResetTableInformationWhileEditDataSource();
            }

            DataSourceWizardViewModel.RdbDictionary[dataSourceitem.Key].DataEngine.OriginalSchemaInfoCollection = OriginalSchemainfocollections;
            DataSourceWizardViewModel.RdbDictionary[dataSourceitem.Key].DataEngine.DatabaseConnection = DbConnection;
            DataSourceWizardViewModel.RdbDictionary[dataSourceitem.Key].DataEngine.TemporaryTableName = TemporaryTableName;
            DataSourceWizardViewModel.RdbDictionary[dataSourceitem.Key].TablePositions = TablePositions;
            DataSourceWizardViewModel.RdbDictionary[dataSourceitem.Key].DataEngine.Parameters = Parameters;

            return dataSourceitem;

        }

        /// <summary>
        /// Refreshes every open dashboard, and also the global filter dashboard when it has filter
        /// items. Finally the source is marked as recently connected on the current designer.
        /// </summary>
        private void WidgetsRefresh(KeyValuePair<string, RelationalConnectionProperties> dataSourceitem)
        {
            foreach (DashboardDesigner currentDashboardDesigner in this.mainwindow.DashboardDesignerCollection)
            {
                WidgetRefreshForEachReport(dataSourceitem, currentDashboardDesigner.CurrentDashboardReport);
            }

            if (this.mainwindow.GlobalFilterDashboardReport != null && this.mainwindow.GlobalFilterDashboardReport.FilterLayout != null && this.mainwindow.GlobalFilterDashboardReport.FilterLayout.FilterItems.Count > 0)
            {
                WidgetRefreshForEachReport(dataSourceitem, this.mainwindow.GlobalFilterDashboardReport);
            }
            this.mainwindow.DashboardDesigner.RecentConnectedDataSource(dataSourceitem.Key);
        }

        private static void WidgetRefreshForEachReport(KeyValuePair<string, RelationalConnectionProperties> dataSourceitem, DashboardReport dashboardReport)
        {
            // Only widgets outside the filter area, plus the filter area control itself, are
            // refreshed. The cast to DashboardControl expects every widget in the collection to be
            // one.
            foreach (FrameworkElement addedwidget in dashboardReport.WidgetCollection.Values.Where(j => ((j as DashboardControl).IsInFilterArea == false) || j is DashboardApplication.DashboardControls.DashboardFilterArea))
            {
                DashboardDataControl addedcontrol = addedwidget as DashboardDataControl;
                if (addedcontrol != null && addedcontrol.DataEngine != null && addedcontrol.DataEngine.DataSourceName == dataSourceitem.Key)
                {
                    // Each widget bound to this source is given the engine now stored in the
                    // dictionary. This replaces its reference to the engine it held before.
                    addedcontrol.DataEngine = DataSourceWizardViewModel.RdbDictionary[dataSourceitem.Key].DataEngine;
                    DashboardReport dashboard = addedcontrol.CurrentDashboardReport;
                    // The widget is made the active report, and an active-columns change is raised
                    // for it so it reloads from the new engine. If no active report results, the
                    // widget is skipped.
                    dashboard.SetActiveReport(addedcontrol.Name);
                    var param = addedwidget as IDashboardDataItem;
                    if (dashboard.ActiveReport != null)
                    {
                        EngineChangedEventArgs chagedargs = param.DataEngine.NotifyOnActiveColumnsChanged(dashboard.ActiveReport, null);
                        dashboard.OnActiveColumnsChanged(chagedargs);
                    }
                }
            }
        }

        #region Save the Dynamic Parameter

        /// <summary>
        /// To Check it where it is Exsits in Non query datasource
        /// </summary>
        /// <returns></returns>
        private static bool CheckParameterPresent(DynamicParameterModel Selectedparameter, DynamicParameterModel ExistingParam)
        {
            // Returns true as soon as any parameter of any stored-procedure source is bound to the
            // selected ID, either plain or in one of its two range forms. Sources without an
            // engine and non-procedure sources are skipped.
            foreach (KeyValuePair<string, RelationalConnectionProperties> item in DataSourceWizardViewModel.RdbDictionary)
            {
                RelationalEngine settings = item.Value.DataEngine;
                if (settings != null && settings.ConnectionOption == ConnectionOption.StoredProcedure)
                {
                    foreach (QueryParameters existingQueryParam in settings.Parameters)
                    {

                        if (!((Selectedparameter.ParameterID.ToString()) == (existingQueryParam.DashboardParameter)))
                        {
                            if (!(Selectedparameter.ParameterID.ToString() + "-" + CustomDateMode.StartDate.ToString()).Equals(existingQueryParam.DashboardParameter))
                            {
                                if (!(Selectedparameter.ParameterID.ToString() + "-" + CustomDateMode.EndDate.ToString()).Equals(existingQueryParam.DashboardParameter))
                                {
                                    continue;
                                }
                            }

                        }
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// To Check it where it is Exsits in Query editview datasource
        /// </summary>
        /// <returns></returns>
        public bool CheckParameterPresentInQueryView(DynamicParameterModel Selectedparameter)
        {
            // Only query-mode sources are checked. For each one, the query text is searched
            // case-insensitively for the parameter's placeholder in the StartDate, EndDate or
            // plain form. The name comes from the main window's query parameter entry with the
            // same ID. The first query that contains any form makes the method return true.
            foreach (KeyValuePair<string, RelationalConnectionProperties> item in DataSourceWizardViewModel.RdbDictionary)
            {
                RelationalEngine settings = item.Value.DataEngine;
                if (settings != null && settings.IsQueryMode)
                {
                    var existingqueryText = this.mainwindowViewmodel.DynamicQueryParameters.Find(wid => wid.ParameterID == Selectedparameter.ParameterID.ToString());
                    string query = settings.QueryText;
                    if (!Regex.IsMatch(query, "@" + "{{:" + existingqueryText.ParameterName + "." + CustomDateMode.StartDate.ToString() + "}}", RegexOptions.IgnoreCase))
                    {
                        if (!Regex.IsMatch(query, "@" + "{{:" + existingqueryText.ParameterName + "." + CustomDateMode.EndDate.ToString() + "}}", RegexOptions.IgnoreCase))
                        {
                            if (!Regex.IsMatch(query, "@" + "{{:" + existingqueryText.ParameterName + "" + "}}", RegexOptions.IgnoreCase))
                            {
                                continue;
                            }
                        }
                    }
                    return true;
                }
            }

            return false;
        }

        private static bool ValidateMultiSelection(DynamicParameterModel model)
        {
            // Only the two multi-value modes are checked. They fail, with an alert, when both the
            // default values and the selectable items are present but empty. Null collections
            // pass.
            if (model.SelectedModeType == ParameterMode.MultiValueWithDefaultSelection || model.SelectedModeType == ParameterMode.MultiValueWithoutDefaultSelection)
            {
                if (model.DisplayDefaultValueCollection != null && model.MultipleSelectionItemsSource != null && model.DisplayDefaultValueCollection.Count == 0 && model.MultipleSelectionItemsSource.Count == 0)
                {
                    AlertBox.Show(ResourceWrapper.DashboardParameterNotFilledMessageInfo, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.No);
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// The search box is cleared first. The dialog's model is then cloned, so validation and
        /// saving work on a copy rather than the instance bound to the dialog.
        /// </summary>
        private void SaveParameter(object saveParameter)
        {
            var dynamicParameterWindow = saveParameter as DynamicParameterWindow;
            dynamicParameterWindow.txtSearchBox.Text = string.Empty;
            var model = dynamicParameterWindow.ViewModel.Model.Clone() as DynamicParameterModel;

            // Both validators are always called, so both of their alerts can be shown before the
            // save stops.
            var isDateRangesValid = ValidateDateRanges(model);
            var isMultiValueValid = ValidateMultiSelection(model);
            if (isDateRangesValid == false || isMultiValueValid == false)
            {
                return;
            }

            /*If Add Save parameter throws error - We move the flag accordingly*/
            isSaveClick = true;
            // The save button is disabled before saving. The duplicate-name path in
            // SaveParameterAction enables it again.
            Model.EnableSaveButton = false;
            this.SaveParameterAction(model);
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                if (model != null)
                {
                    EventLogger.ParameterDictionary.Clear();
                    EventLogger.ParameterDictionary.Add("Selected parameter", model.ParameterName);
                    // Reference loops are ignored so that a model which refers back to itself can
                    // still be serialized for the debug log.
                    var serializedModel = JsonConvert.SerializeObject(model, Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                    EventLogger.ParameterDictionary.Add("Serialized parameter Info", serializedModel);
                }

                EventLogger.LogEvent("Save Dashboard parameter option is clicked", EventLogger.Module.DashboardParameter);
            }
        }


        /// <summary>
        /// paramModel is built by ParametersModified before the duplicate check. The check compares
        /// parameter names with the ones already listed. Only an OK result from the alert stops the
        /// save and re-enables the save button.
        /// </summary>
        public void SaveParameterAction(DynamicParameterModel Selectedparameter)
        {
            isAddClick = false;
            var msgResult = MessageBoxResult.None;
            var paramModel = this.ParametersModified(Selectedparameter);
            if (this.DynamicParameterProperties.Count > 0 && this.DynamicParameterProperties.Any(paramName => paramName.ParameterName == Selectedparameter.ParameterName))
            {
                msgResult = AlertBox.Show(ResourceWrapper.DashboardParameterAlreadyExistInfo, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None);
            }

            if (msgResult == MessageBoxResult.OK)
            {
                Model.EnableSaveButton = true;
                return;
            }

            Selectedparameter.EnableSaveButton = paramModel.EnableSaveButton = false;
            // The parameter is appended to the list, and ParameterFields is rebuilt as a new
            // collection of every name in list order. For example, list names "Region" and "Year"
            // produce ["Region", "Year"].
            this.DynamicParameterProperties.Add(paramModel);

            var fieldCollection = new Collection<string>();

            foreach (var rdbModel in this.DynamicParameterProperties)
            {
                fieldCollection.Add(rdbModel.ParameterName);
            }

            this.ParameterFields = fieldCollection;

            // The main window gets a clone of the selected dashboard parameter model, not the same
            // instance.
            object tempModel = paramModel.SelectedDashboardParameterModel.Clone();
            this.mainwindowViewmodel.DynamicParameters.Add(tempModel as DynamicParameterModel);
            this.EnableDeleteButton = true;
            this.SelectedDynamicParameter = paramModel.ParameterName;

            /*Serializing the existing parameters for the modification of query contained in query parameter */
            var existingQueryParam = SerializedSettings(paramModel);
            this.mainwindowViewmodel.DynamicQueryParameters.Add(existingQueryParam);
        }
        #endregion
        #endregion
    }
}
