/*
 * Reconnects the data design to a new connection and carries over as much of the saved design as
 * the new source allows. EstablishDataConnection either resets the design or, on a forced refresh,
 * reads the saved .syds data source file and handles each saved source by its connection option:
 * table sources, query sources and stored procedures are each checked against the new connection
 * in their own way. For table sources, CompareReconnectedTableInformation copies the old column
 * settings onto the new schema and lists the columns that disappeared. CheckTableRelation then
 * asks the user whether relations on those columns may be dropped, and
 * UpdateReconnctedConnectionDetails reloads the source only if the user agrees. Unless the saved
 * file is missing, the header text and subtitle of each dashboard container are refreshed at the
 * end.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Windows;
using System.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Syncfusion.Dashboard.Base.Engine;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls.Primitives;
using System.Xml.Serialization;
using System.IO.Compression;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
using System.Collections.ObjectModel;
using Syncfusion.DashboardDesigner.Security;
using System.Data.SQLite;
using System.Data.Common;
using Npgsql;
using DashboardApplication.DesignLayout;
using Syncfusion.Dashboard.Serialization;
using DashboardApplication.CustomControls;
using System.Windows.Media.Effects;
using System.Globalization;
using Syncfusion.Dashboard.Base;
using DashboardApplication.Localization;
using Prism.Events;
using Syncfusion.Dashboard.Base.Data.Json;
using Newtonsoft.Json;
using Microsoft.AnalysisServices.AdomdClient;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
using System.ComponentModel.DataAnnotations.Schema;
using DashboardApplication.DataConnection.Model;
using System.ServiceProcess;
using System.Windows.Threading;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Class DataDesignViewModel to handle all the tasks of DataDesignView.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Functions
        /// <summary>
        /// Points the SQLite query builder at the internal connection string when the source's data
        /// is read from an internal SQLite store. That happens for the file and feed types, for
        /// Odbc only when the server type is AnsiSql, and for OdbcAnsiSql only in extract mode. Any
        /// other combination leaves the builder's settings unchanged.
        /// </summary>
        void SetInternalConnectionDetails(string internalConnectionString)
        {
            switch (ConnectionType)
            {
                case ConnectionProviderType.Excel:
                case ConnectionProviderType.Csv:
                case ConnectionProviderType.Json:
                case ConnectionProviderType.OData:
                case ConnectionProviderType.ODataFeed:
                    this._SqliteQueryHelper.SqliteQueryBuilder.ConnectionString = internalConnectionString;
                    this._SqliteQueryHelper.SqliteQueryBuilder.ConnectionType = ConnectionProviderType.SQLite;
                    // Cleared to none here, unlike the Odbc AnsiSql branch below, which keeps
                    // AnsiSql as the builder's server type.
                    this._SqliteQueryHelper.SqliteQueryBuilder.OdbcDbmsServerType = OdbcDbmsType.none;
                    break;
                case ConnectionProviderType.Odbc:
                    if (this.OdbcDbmsServerType == OdbcDbmsType.AnsiSql)
                    {
                        this._SqliteQueryHelper.SqliteQueryBuilder.ConnectionString = internalConnectionString;
                        this._SqliteQueryHelper.SqliteQueryBuilder.ConnectionType = ConnectionProviderType.SQLite;
                        this._SqliteQueryHelper.SqliteQueryBuilder.OdbcDbmsServerType = OdbcDbmsType.AnsiSql;
                    }
                    break;
                case ConnectionProviderType.OdbcAnsiSql:
                    // A live (non-extract) OdbcAnsiSql connection keeps the builder's current
                    // settings.
                    if (IsExtractMode)
                    {
                        this._SqliteQueryHelper.SqliteQueryBuilder.ConnectionString = internalConnectionString;
                        this._SqliteQueryHelper.SqliteQueryBuilder.ConnectionType = ConnectionProviderType.SQLite;
                        this._SqliteQueryHelper.SqliteQueryBuilder.OdbcDbmsServerType = OdbcDbmsType.none;
                    }
                    break;
            }
        }

        /// <summary>
        /// Used to check whether the column on which the Table relation has been applied are removed on reconnect
        /// </summary>
        /// <param name="oldDatasource">The old data source</param>
        /// <param name="listOfInvalidColumns">List of columns that are to be removed</param>
        /// <returns>True or False as per the validation</returns>
        internal static bool CheckTableRelation(DataSource oldDatasource, List<FieldInfo> listOfInvalidColumns)
        {
            bool isInvalidTableRelation = false;
            // invalidRelation is cleared only once per call. Its count therefore covers the
            // current relationship and all earlier ones. A condition is collected when its left or
            // right UniqueColumnName equals the UniqueColumnName of any invalid column. A No
            // answer to any prompt makes the result true. A later Yes answer does not set it back.
            invalidRelation.Clear();
            oldDatasource.TableRelationshipInformation.ForEach(i =>
            {

                i.RelationshipConditions.ForEach(condition =>
                {
                    if (listOfInvalidColumns.Any(columns => condition.LeftUniqueColumnName == columns.UniqueColumnName || condition.RightUniqueColumnName == columns.UniqueColumnName))
                        invalidRelation.Add(condition);
                });
                if (invalidRelation != null && invalidRelation.Count > 0)
                {
                    if (AlertBox.Show(DashboardApplication.Localization.ResourceWrapper.TableRelationAlert, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                        isInvalidTableRelation = true;
                }
            });
            return isInvalidTableRelation;
        }

        /// <summary>
        /// Handles a completed connection dialog. The design is marked dirty and the event is
        /// logged. Then one of three paths runs: a full reset when the OdbcAnsiSql TopN support
        /// changed, a remap of every saved data source when ForceRefresh is set, or a plain reset
        /// otherwise.
        /// </summary>
        public void EstablishDataConnection(DataConnectionEventArgs e)
        {
            // Unsubscribes with DataConnectionToken, so this view model gets no further
            // PubSubDataConnectionEvent publications through that subscription.
            IEventAggregator.GetEvent<PubSubDataConnectionEvent>().Unsubscribe(DataConnectionToken);
            (Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.IsDirty = true;
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ConnectionType", e.NewConnectionType.ToString());
            DesignerLogManager.EventLogger.ParameterDictionary.Add("ODBC type", e.NewOdbcDbmsType.ToString());
            DesignerLogManager.EventLogger.LogEvent("Connection Established", DesignerLogManager.EventLogger.Module.DataDesign);
            // This must be computed before the next line overwrites OdbcServerSupportedKeywords,
            // because the check compares the current keywords with the ones in e.
            bool resetOdbcAnsiSqlDatasource = CheckToResetOdbcAnsiSqlDatasource(e);
            this.OdbcServerSupportedKeywords = e.OdbcServerSupportedKeywords;

            if (resetOdbcAnsiSqlDatasource)
            {
                ResetDataDesignWithoutRetainingSchemaInformation();
            }
            else if (e.ForceRefresh)
            {
                UpdateDataSourceFile = true;

                DashboardDesigner designer = (Application.Current.MainWindow as MainWindow).DashboardDesigner;
                RelationalEngine relationalDataEngine = new RelationalEngine();
                List<DataSource> SelectedDataSources = new List<DataSource>();
                // The file path is the folder, the source name and ".syds" joined together. If the
                // file is missing, the method returns at once and the container header refresh at
                // the end is skipped.
                if (File.Exists(dataSourceFolder + DataSourceName + ".syds"))
                {
                    DashboardSerializableParameters dashboardSerializableObjects = new DashboardSerializableParameters();
                    DashboardOrganizer dashboardOrganizer = new DashboardOrganizer(dashboardSerializableObjects, dataSourceFolder + DataSourceName + ".syds");
                    dashboardSerializableObjects = dashboardOrganizer.DeserializeAllDataSourceObjects();
                    SelectedDataSources = dashboardSerializableObjects.DataSources.ToList();
                    // Each saved source is handled on its own. Several sources can therefore raise
                    // several alerts or reloads in one call.
                    SelectedDataSources.ForEach(datasourceitem =>
                    {
                        switch (datasourceitem.ConnectionProperties.ConnectionOption)
                        {
                            // A source of tables is saved with the engine's Default option.
                            case ConnectionOption.Default:
                            case ConnectionOption.TableConnection:
                                // Only table sources in non-query mode are remapped by schema
                                // here, and only when the new type is not WebAnalytics. Query-mode
                                // sources go to the else branch.
                                if (e.NewConnectionType != ConnectionProviderType.WebAnalytics && !datasourceitem.ConnectionProperties.IsQueryMode)
                                {
                                    List<SchemaInfo> newListofschema = GetNewTableSchemaInformation(datasourceitem, e.NewConnectionType, e.IsReconnectedWithExtractMode, e.NewConnectionString, e.NewOdbcDbmsType, e.SchemaInfoCollection);
                                    // Every old tree table must match a new schema entry whose
                                    // ColumnName equals the table Header and which has at least
                                    // one column. For example, with old tables Orders and
                                    // Customers and a new schema holding only Orders, the
                                    // invalid-connection alert is shown.
                                    if (datasourceitem.TreeViewSchemaInfo.All(item => newListofschema.Any(newTable => newTable.ColumnName == item.Header && newTable.SchemaInfoCollection.Count > 0)))
                                    {
                                        // The source reconnects directly unless a non-OdbcAnsiSql
                                        // source is being moved onto an OdbcAnsiSql connection.
                                        // That case needs the user's choice below.
                                        if (e.NewConnectionType != ConnectionProviderType.OdbcAnsiSql || datasourceitem.ConnectionProperties.ConnectionType == ConnectionProviderType.OdbcAnsiSql)
                                        {
                                            UpdateReconnctedConnectionDetails(datasourceitem, newListofschema, e.NewConnectionString, e.NewConnectionType, e.NewOdbcDbmsType, e.IsReconnectedWithExtractMode, relationalDataEngine, e.OdbcServerSupportedKeywords, e.JsonDataInfo);
                                            ResetDataDesignWithRetainingSchemaInformation(designer);
                                            this.LoadDataGridOption = true;
                                            // HasRelatedTable is cleared when no relationship of
                                            // the source has any condition left.
                                            if (datasourceitem.TableRelationshipInformation.All(tableRelation => tableRelation.RelationshipConditions.Count == 0))
                                                this.HasRelatedTable = false;
                                        }
                                        else
                                        {
                                            // No resets the design without keeping the schema.
                                            // Cancel leaves the design untouched, and the break
                                            // only leaves the switch for this source. Yes converts
                                            // the key information of the new tables and then
                                            // reconnects.
                                            MessageBoxResult result = iAlertBoxService.Show(DashboardApplication.Localization.ResourceWrapper.ReconnectTableToOdbcAnsiSqlConnectionType, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None);
                                            if (result == MessageBoxResult.No)
                                            {
                                                ResetDataDesignWithoutRetainingSchemaInformation();
                                            }
                                            else if (result == MessageBoxResult.Cancel)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                // Each new table's key information is adjusted for
                                                // OdbcAnsiSql before the comparison and reload that
                                                // follow.
                                                newListofschema.ForEach(table => { MainWindowViewModel.UpdateSchemaKeyInformationForOdbcAnsiSql(table); });

                                                UpdateReconnctedConnectionDetails(datasourceitem, newListofschema, e.NewConnectionString, e.NewConnectionType, e.NewOdbcDbmsType, e.IsReconnectedWithExtractMode, relationalDataEngine, e.OdbcServerSupportedKeywords, e.JsonDataInfo);
                                                ResetDataDesignWithRetainingSchemaInformation(designer);

                                                if (datasourceitem.TableRelationshipInformation.All(tableRelation => tableRelation.RelationshipConditions.Count == 0))
                                                    this.HasRelatedTable = false;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        ShowInvalidConnectionAlertBox();
                                        break;
                                    }
                                }
                                else
                                {
                                    // A query source reconnects only when the new connection type
                                    // equals the saved one. Every other mix of query and non-query
                                    // sources is rejected with the alert.
                                    if (datasourceitem.ConnectionProperties.IsQueryMode && datasourceitem.ConnectionProperties.ConnectionType == e.NewConnectionType)
                                    {

                                        string query = datasourceitem.ConnectionProperties.QueryText;
                                        ObservableCollection<QueryParameters> queryParameters = datasourceitem.ConnectionProperties.QueryParameters;
                                        List<DashboardParameter> dashboardParameters = datasourceitem.DashboardParameters;
                                        // An empty return means the saved query, with its
                                        // parameters, ran successfully against the new connection.
                                        string exception = CheckValidQueryForReconnect(query, queryParameters, dashboardParameters, e.NewConnectionString, e.NewConnectionType, e.NewOdbcDbmsType);
                                        if (string.IsNullOrEmpty(exception))
                                        {
                                            // All deserialized sources are loaded again with the
                                            // new connection string, not only the current one.
                                            this.mainWindow.LoadDataSources(SelectedDataSources, false, false, e.NewConnectionString);
                                            ResetDataDesignWithRetainingSchemaInformation(designer);
                                        }
                                        else
                                        {
                                            ShowInvalidConnectionAlertBox();
                                        }
                                    }
                                    else
                                    {
                                        //Reconnect a non-query to query or query to non-query and reconnect the same query to different DBMS/data engines
                                        ShowInvalidConnectionAlertBox();
                                    }
                                }
                                break;
                            case ConnectionOption.StoredProcedure:
                                // The stored procedure is first checked against the new
                                // connection. If the schema built from it is empty, nothing is
                                // reloaded and no alert is shown.
                                if (IsReconnectedStoredProcExists(datasourceitem, e.SchemaInfoCollection, e.NewConnectionString, e.NewConnectionType, e.NewOdbcDbmsType))
                                {
                                    List<SchemaInfo> newListofschema = GetSchemaInfoCollectionForReconnectedStoredProcedure(datasourceitem, e.NewConnectionString, e.NewConnectionType, e.NewOdbcDbmsType, relationalDataEngine);
                                    if (newListofschema.Count > 0)
                                    {
                                        UpdateReconnctedConnectionDetails(datasourceitem, newListofschema, e.NewConnectionString, e.NewConnectionType, e.NewOdbcDbmsType, e.IsReconnectedWithExtractMode, relationalDataEngine, e.OdbcServerSupportedKeywords, e.JsonDataInfo);
                                        ResetDataDesignWithRetainingSchemaInformation(designer);
                                    }
                                }
                                else
                                {
                                    ShowInvalidConnectionAlertBox();
                                }
                                break;
                        }
                    });
                }
                else
                {
                    return;
                }
            }
            else
            {
                ResetDataDesignWithoutRetainingSchemaInformation();
            }
            // Runs after every path except the early return for a missing file. The header text
            // and subtitle of each DashboardControlsContainer are refreshed with the third
            // argument set to false.
            this.mainWindow.DashboardDesigner.DesignCanvas.Children.Cast<FrameworkElement>().Where(i => i is DashboardControlsContainer).ForEach(i =>
            {
                DashboardControlsContainer dashboardControlsContainer = i as DashboardControlsContainer;
                DashboardControlsContainer.UpdateHeaderText(dashboardControlsContainer.HeaderText, dashboardControlsContainer, false);
                DashboardControlsContainer.UpdateSubTitle(dashboardControlsContainer.SubTitle, dashboardControlsContainer, false);
            });
        }

        /// <summary>
        /// Finds the columns that the new schema dropped and asks about relations built on them. It
        /// reloads the source through the main window view model only when CheckTableRelation
        /// returns false, meaning the user did not answer No. The isInvalidTableRelation field
        /// keeps the outcome.
        /// </summary>
        public void UpdateReconnctedConnectionDetails(DataSource datasourceitem, List<SchemaInfo> newListofschema, string newConnectionString, ConnectionProviderType newConnectionType, OdbcDbmsType newOdbcDbmsType, bool isReconnectedWithExtractMode, RelationalEngine relationalDataEngine, OdbcServerSupportedKeywords odbcServerSupportedKeywords, JsonDataInfo jsonDataInfo)
        {
            List<FieldInfo> listOfInValidColumns = new List<FieldInfo>();
            listOfInValidColumns = CompareReconnectedTableInformation(datasourceitem, newListofschema, newConnectionType, newOdbcDbmsType);
            isInvalidTableRelation = CheckTableRelation(datasourceitem, listOfInValidColumns);
            if (!isInvalidTableRelation)
            {
                mainWindowViewModel.LoadReconnectedDatasource(datasourceitem, newConnectionString, newConnectionType, true, newListofschema, newOdbcDbmsType, listOfInValidColumns, odbcServerSupportedKeywords, jsonDataInfo, relationalDataEngine);
                LoadDataGridOption = true;
                // Clears the preview's row selection after the reload.
                DataPreviewViewModel.SelectedRows = string.Empty;
            }
        }

        /// <summary>
        /// Yes resets the design without keeping any schema information. No leaves the current
        /// design as it is.
        /// </summary>
        public void ShowInvalidConnectionAlertBox()
        {
            MessageBoxResult result = iAlertBoxService.Show(DashboardApplication.Localization.ResourceWrapper.ReconnectTableToDifferentType, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None);
            if (result == MessageBoxResult.Yes)
            {
                ResetDataDesignWithoutRetainingSchemaInformation();
            }

        }

        /// <summary>
        /// Validates a saved query by running it against the new connection. Any exception makes
        /// the result non-empty, and success returns an empty string. For OdbcAnsiSql, fetching the
        /// query's table schema is the test, and the result is discarded.
        /// </summary>
        public string CheckValidQueryForReconnect(string query, ObservableCollection<QueryParameters> queryParameters, List<DashboardParameter> dashboardParameters, string newConnectionString, ConnectionProviderType newConnectionType, OdbcDbmsType newOdbcDbmsType)
        {
            string exception = string.Empty;
            try
            {
                if (newConnectionType == ConnectionProviderType.OdbcAnsiSql)
                {
                    OdbcAnsiSqlHelper helper = new OdbcAnsiSqlHelper(newConnectionString);
                    helper.GetTableSchema(query);
                }
                else
                {
                    SchemaProvider schemaProvider = new SchemaProvider(newConnectionString, newConnectionType, newOdbcDbmsType);
                    schemaProvider.QueryParameters = queryParameters;
                    schemaProvider.DashboardParameters = dashboardParameters;
                    // The query is rewritten by GenerateColumnQuery before it runs. Only whether
                    // execution throws matters, and the table is not returned.
                    String queryForColumns = GenerateColumnQuery(query);
                    DataTable dataSet = schemaProvider.ExecuteQuery(queryForColumns);
                    dataSet.Locale = CultureInfo.InvariantCulture;
                }
            }
            catch
            {
                // The text comes from a new Exception, not the caught one. Callers learn only that
                // the query failed, not why.
                exception = new Exception().ToString();
            }
            return exception;
        }
        /// <summary>
        /// True only when both the old and the new type are OdbcAnsiSql, neither uses extract mode,
        /// both keyword sets are non-null and IsSupportForNormalTopN differs. For example, old true
        /// and new false gives true. A null keyword set on either side gives false.
        /// </summary>
        private bool CheckToResetOdbcAnsiSqlDatasource(DataConnectionEventArgs e)
        {
            return e.NewConnectionType == ConnectionProviderType.OdbcAnsiSql && ConnectionType == ConnectionProviderType.OdbcAnsiSql && !IsExtractMode && !e.IsReconnectedWithExtractMode
                && OdbcServerSupportedKeywords != null && e.OdbcServerSupportedKeywords != null && OdbcServerSupportedKeywords.IsSupportForNormalTopN != e.OdbcServerSupportedKeywords.IsSupportForNormalTopN;
        }

        /// <summary>
        /// Used to compare reconnected old schema information with new schema information, retaining the column settings of the old schema
        /// </summary>
        /// <param name="oldDatasource">Old datasource</param>
        /// <param name="newListofSchemaInformation">List of new schema</param>
        /// <param name="newConnectionType">New connectionType</param>
        /// <param name="newOdbcDbmsType">New odbcType</param>
        /// <returns>List of Unsupportive Columns</returns>
        public static List<FieldInfo> CompareReconnectedTableInformation(DataSource oldDatasource, List<SchemaInfo> newListofSchemaInformation, ConnectionProviderType newConnectionType, OdbcDbmsType newOdbcDbmsType)
        {
            List<SchemaInfo> listOfNewSchemaInfo = new List<SchemaInfo>();
            List<FieldInfo> listOfFields = new List<FieldInfo>();
            List<FieldInfo> listOfInInvalidColumn = new List<FieldInfo>();
            // Reset for each old field before the new columns are scanned.
            bool isInvalidColumn = true;

            // Tables are matched by Caption. For each match, the settings of every non-expression
            // old field are copied onto the new column with the same ColumnName.
            oldDatasource.TreeViewSchemaInfo.ForEach(item =>
            {
                newListofSchemaInformation.ForEach(schema =>
                {
                    if (item.Caption == schema.Caption)
                    {
                        schema.Caption = item.Caption;
                        item.Fields.ForEach(i =>
                        {
                            schema.SchemaInfoCollection.ForEach(j =>
                            {
                                if (i.ColumnName == j.ColumnName && !i.IsExpression)
                                {
                                    j.Caption = i.Caption;
                                    j.IsSelected = i.IsSelected;
                                    j.IsDataTypeChanged = i.IsDataTypeChanged;
                                    // Data type, default data type and fiscal year start take the
                                    // old value only when their changed flag is set. Caption,
                                    // selection, the flags themselves and the fiscal year format
                                    // are always copied.
                                    j.DefaultDataType = i.IsDataTypeChanged ? i.DefaultDataType : j.DefaultDataType;
                                    j.DataType = i.IsDataTypeChanged ? i.DataType : j.DataType; ;
                                    j.IsFiscalYearStartChanged = i.IsFiscalYearStartChanged;
                                    j.FiscalYearFormat = i.FiscalYearFormat;
                                    j.FiscalYearStart = i.IsFiscalYearStartChanged ? i.FiscalYearStart : j.FiscalYearStart;
                                    // These returns only end the current lambda call. ForEach
                                    // still visits every remaining column, field and table.
                                    return;
                                }
                            });
                        });
                        return;
                    }
                });
                return;
            });
            // The new columns of all tables are flattened into one list. The old non-expression
            // fields are flattened below.
            foreach (SchemaInfo table in newListofSchemaInformation)
            {
                table.SchemaInfoCollection.ForEach(columns => { listOfNewSchemaInfo.Add(columns); });
            }
            foreach (Table schema in oldDatasource.TreeViewSchemaInfo)
            {
                schema.Fields.ForEach(i => { if (!i.IsExpression) { listOfFields.Add(i); } });
            }
            // An old field stays valid when some new column has the same ColumnName and its parent
            // matches the old parent by ColumnName or by Caption. For example, old Orders.Amount
            // with a new Amount under a table captioned Orders is valid. If Amount appears only
            // under Invoices, it is returned as invalid. A field with a null Parent is always
            // invalid.
            listOfFields.ForEach(i =>
            {
                isInvalidColumn = true;
                listOfNewSchemaInfo.ForEach(j =>
                {
                    if (i.ColumnName == j.ColumnName && i.Parent != null)
                    {
                        if (i.Parent.ColumnName == j.Parent.ColumnName || i.Parent.Caption == j.Parent.Caption)
                            isInvalidColumn = false;
                    }
                });
                if (isInvalidColumn)
                {
                    listOfInInvalidColumn.Add(i);
                }
            });

            return listOfInInvalidColumn;
        }

        #region Stored Procedure
        /// <summary>
        /// Checks whether the saved stored procedure still runs on the new connection and returns
        /// columns the old design used. Any exception, or a null schema table, gives false.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        static bool IsReconnectedStoredProcExists(DataSource oldDatasource, List<SchemaInfo> schemaCollections, string newConnectionString, ConnectionProviderType newConnectionType, OdbcDbmsType newSelectedDbmsType)
        {
            List<SchemaInfo> newSchemaCollections = new List<SchemaInfo>();
            
            List<string> columnNames = new List<string>();
            schemaCollections.ForEach(item => { newSchemaCollections.Add((SchemaInfo)item.Clone()); });
            if (newConnectionType != ConnectionProviderType.OdbcAnsiSql)
            {
                UpdateSchemaDefaultChildforReconnect(newSchemaCollections, newConnectionType, newSelectedDbmsType);
            }

            // Builds "EXEC", the saved procedure name and the parameter text that
            // ExecuteStoredProcedureEngine produces from the saved query parameters.
            string storedProcedure = "EXEC " + oldDatasource.ConnectionProperties.StoredProcedureName + " " + ExecuteStoredProcedureEngine.GetStoredProcedureSchemaQuery(oldDatasource.ConnectionProperties.QueryParameters);
            try
            {
                DataTable tableSchema = ClientDataProvider.GetSchemaTableFromSchemaQuery(storedProcedure, newConnectionString, newConnectionType);
                if (tableSchema != null)
                {
                    for (int i = 0; i < tableSchema.Rows.Count; i++)
                    {
                        columnNames.Add(tableSchema.Rows[i].Field<string>("ColumnName"));
                    }
                    // Each old table needs at least one field whose ColumnName appears in the
                    // result, not every field. For example, old fields Id and Name with a result
                    // containing only Id still pass.
                    if (oldDatasource.TreeViewSchemaInfo.All(schema => schema.Fields.Any(i => columnNames.Any(j => j.Equals(i.ColumnName)))))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
            return false;
        }
        #endregion
        #endregion


    }
}
