/*
 * Builds the data behind an export, records a finished data-design edit, and checks where a schema
 * column is still used by filters and widgets. GetFullData works on clones of the schema entries
 * with removed columns dropped. It picks a connection string for the provider, then either runs
 * ExportQuery with parameters or builds a provider-specific select from the schemas, the initial
 * filters and the table relations. The result gets an invariant locale, column captions, and hex
 * strings in place of byte arrays. DataDesignFinish snapshots the schemas into
 * OriginalSchemaCollection, pushes changes to the reports, clears the edit flags and closes the
 * connection unless the Code option is active. IsSchemaUsed and RemoveInitialFilterBySchemaInfo
 * share the same filter-matching rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Helpers;
using System.Data;
using System.Windows;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Windows.Controls;
using Syncfusion.Dashboard.Base.Filter;
using System.Data.OleDb;
using System.Data.SQLite;
using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
using Syncfusion.XlsIO;
using System.ComponentModel;
using Microsoft.AnalysisServices.AdomdClient;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows.Threading;
using DashboardApplication.Helpers;
using System.Web;
using System.Management;
using System.Windows.Media.Media3D;
using System.IO.Compression;
using System.Globalization;
using ConnectionMode = System.Data.ConnectionState;
using Syncfusion.Dashboard.Base.Serialization;
using System.Windows.Input;
using DashboardApplication.ViewModel;
using Npgsql;


namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// DataDesignViewModel control is used to provide the data connection functionalities.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Gets the full data grid data.
        /// </summary>
        /// <returns>Returns the data table data.</returns>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        internal DataTable GetFullData()
        {

            // Starts empty. If no switch case below matches (a provider type not listed, or an
            // ODBC server type not listed), this empty table still passes through the caption and
            // byte conversion steps.
            var returnData = new DataTable();
            List<SchemaInfo> tempColumnSchemas = new List<SchemaInfo>();
            // Flattens the child schemas of every entry, including those flagged
            // IsRemovedFromSource; this list is used only for column captions.
            SchemaInfoCollectionDetails.ForEach(i => tempColumnSchemas.AddRange(i.SchemaInfoCollection));
            GeneratedFullQuery();
            SchemaProvider schemaProvider;
            var collection = new List<SchemaInfo>();
            var tempSchemaCollection = SchemaInfoCollectionDetails;

            // Entries whose Clone does not produce a SchemaInfo are skipped. RemoveAll runs on
            // each clone's child list, and these filtered clones, not the entries themselves, are
            // what the query helpers receive.
            foreach (SchemaInfo schemaInfo in tempSchemaCollection)
            {
                var tempSchemaInfo = schemaInfo.Clone() as SchemaInfo;
                if (tempSchemaInfo != null)
                {
                    tempSchemaInfo.SchemaInfoCollection.RemoveAll(i => i.IsRemovedFromSource);
                    collection.Add(tempSchemaInfo);
                }
            }

            var selectedQuery = InitialFilterList;
            var internalConnectionString = DataEngine.InternalConnectionString;
            // ODBC with a SQLite server is run through a SQLite provider on the internal
            // connection string rather than through ODBC.
            if (ConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.Sqlite)
            {
                // For the other providers, SqlServerCompact, Sqlite, SqlServerAzure, OleDbExcel
                // and OdbcDSN use the internal connection string; every other type uses
                // ConnectionString.
                schemaProvider = new SchemaProvider(internalConnectionString, ConnectionProviderType.Sqlite);
            }
            else
                schemaProvider = new SchemaProvider((ConnectionType == ConnectionProviderType.SqlServerCompact
                                  || ConnectionType == ConnectionProviderType.Sqlite || ConnectionType == ConnectionProviderType.SqlServerAzure || ConnectionType == ConnectionProviderType.OleDbExcel || ConnectionType == ConnectionProviderType.OdbcDSN
                                  || (ConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.Sqlite))
                                     ? internalConnectionString : ConnectionString, ConnectionType, OdbcDbmsServerType);
            schemaProvider.OdbcServerSupportedKeywords = OdbcServerSupportedKeywords;
            // The engine's internal connection string is rewritten with a similar list that also
            // includes OleDbAccess. For OleDbAccess the provider therefore received
            // ConnectionString while the engine keeps the internal string.
            DataEngine.InternalConnectionString = (ConnectionType == ConnectionProviderType.SqlServerCompact || ConnectionType == ConnectionProviderType.OdbcDSN ||
                                                   ConnectionType == ConnectionProviderType.SqlServerAzure || ConnectionType == ConnectionProviderType.OleDbExcel || ConnectionType == ConnectionProviderType.OleDbAccess || ConnectionType == ConnectionProviderType.Sqlite || (ConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.Sqlite))
                                                      ? internalConnectionString : ConnectionString;
            SetInternalConnectionDetails(DataEngine.InternalConnectionString);
            // Query mode outside the Code option runs ExportQuery as is. Dashboard parameters are
            // used only when both this model and the engine have some; for example, with two here
            // and none on the engine, QueryParameters are bound instead.
            if (IsQueryMode && DataEngine.ConnectionOption != ConnectionOption.Code)
            {
                schemaProvider.QueryParameters.Clear();
                schemaProvider.DashboardParameters.Clear();
                if (DashboardParameters.Count > 0 && DataEngine.DashboardParameters.Count > 0)
                {
                    foreach (var queryparam in DashboardParameters)
                    {
                        schemaProvider.DashboardParameters.Add(queryparam);
                    }
                }
                else
                {
                    foreach (var queryparam in QueryParameters)
                    {
                        schemaProvider.QueryParameters.Add(queryparam);
                    }
                }
                returnData = schemaProvider.ExecuteQuery(ExportQuery);
            }
            else
            {
                // Otherwise a select is generated from the filtered schema clones,
                // InitialFilterList and the engine's TableRelations, using the helper that matches
                // the provider.
                switch (ConnectionType)
                {
                    case ConnectionProviderType.Hive:
                        returnData = GetExportData(_hiveQueryHelper.GetQueryFromParent(collection, selectedQuery, DataEngine.TableRelations), schemaProvider);
                        break;
                    case ConnectionProviderType.SqlServer:
                        // Under the Code option, the query runs on the existing DbConnection with
                        // parameters bound by QueryBuilder.BindParameters. The using blocks
                        // dispose the command and adapter but not the connection, which
                        // DataDesignFinish leaves open in this mode.
                        if (DataEngine.ConnectionOption == ConnectionOption.Code)
                        {
                            using (SqlCommand cmdSelectData = new SqlCommand(_sqlQueryHelper.GetQueryFromParent(collection, selectedQuery, DataEngine.TableRelations), DbConnection as SqlConnection))
                            using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(cmdSelectData))
                            {
                                Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(cmdSelectData);
                                sqlDataAdapter.Fill(returnData);
                            }
                        }
                        else
                        {
                            returnData = GetExportData(_sqlQueryHelper.GetQueryFromParent(collection, selectedQuery, DataEngine.TableRelations), schemaProvider);
                        }
                        break;
                    // These providers all share the SQLite query helper.
                    case ConnectionProviderType.OdbcDSN:
                    case ConnectionProviderType.OleDbExcel:
                    case ConnectionProviderType.Sqlite:
                    case ConnectionProviderType.SqlServerCompact:
                    case ConnectionProviderType.SqlServerAzure:
                        returnData = GetExportData(_SqliteQueryHelper.GetQueryFromParent(collection, selectedQuery, DataEngine.TableRelations), schemaProvider);
                        break;
                    case ConnectionProviderType.PostgreSQL:
                        returnData = GetExportData(_postgreSqlQueryHelper.GenerateQueryFromParent(collection, selectedQuery, DataEngine.TableRelations), schemaProvider);
                        break;
                    case ConnectionProviderType.OdbcAnsiSql:
                        returnData = GetExportData(odbcAnsiSqlHelper.GetSelectQueryForDatasourcePreview(collection, DataEngine.TableRelations, selectedQuery), schemaProvider);
                        break;
                    // ODBC picks its helper by server type. The SqlServer branch mirrors the
                    // top-level SqlServer case using ODBC command and adapter types.
                    case ConnectionProviderType.Odbc:
                        switch (OdbcDbmsServerType)
                        {
                            case OdbcDbmsType.SqlServer:
                                if (DataEngine.ConnectionOption == ConnectionOption.Code)
                                {
                                    using (OdbcCommand cmdSelectData = new OdbcCommand(_sqlQueryHelper.GetQueryFromParent(collection, selectedQuery, DataEngine.TableRelations), DbConnection as OdbcConnection))
                                    using (OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter(cmdSelectData))
                                    {
                                        Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(cmdSelectData);
                                        odbcDataAdapter.Fill(returnData);
                                    }
                                }
                                else
                                {
                                    returnData = GetExportData(_sqlQueryHelper.GetQueryFromParent(collection, selectedQuery, DataEngine.TableRelations), schemaProvider);

                                }
                                break;
                            case OdbcDbmsType.MySQL:
                                returnData = GetExportData(_mySqlQueryHelper.GetQueryFromParent(collection, selectedQuery, DataEngine.TableRelations), schemaProvider);
                                break;
                            case OdbcDbmsType.Sqlite:
                                returnData = GetExportData(_SqliteQueryHelper.GetQueryFromParent(collection, selectedQuery, DataEngine.TableRelations), schemaProvider);
                                break;
                            case OdbcDbmsType.Oracle:
                                returnData = GetExportData(_oracleQueryHelper.GetQueryFromParent(collection, selectedQuery, DataEngine.TableRelations), schemaProvider);
                                break;
                            case OdbcDbmsType.Hive:
                                returnData = GetExportData(_hiveQueryHelper.GetQueryFromParent(collection, selectedQuery, DataEngine.TableRelations), schemaProvider);
                                break;
                        }
                        break;
                }
            }
            // An invariant locale keeps string comparison in later sorts, filters and Select
            // expressions on this table independent of the user's culture.
            returnData.Locale = System.Globalization.CultureInfo.InvariantCulture;
            DataEngine.SetColumnCaption(returnData, tempColumnSchemas);
            // Returns a new table, so the caption-labelled table is replaced by its converted
            // copy.
            returnData = UpdateTableData(returnData);
            return returnData;
        }

        /// <summary>
        /// Clone copies the column schema without rows, so byte-array columns can still be retyped
        /// to string before any row exists. Rows are then copied in order, with byte values turned
        /// into hex text. For example, bytes 0x0A, 0xFF become "0A-FF", and a DBNull cell becomes
        /// null, which SetField stores as DBNull.
        /// </summary>
        internal static DataTable UpdateTableData(DataTable table)
        {
            DataTable tempTable = table.Clone();
            for (int index = 0; index < table.Columns.Count; index++)
            {
                // Byte-array columns are recognised by the runtime type name "Byte[]", not by
                // comparing against typeof(byte[]).
                if (table.Columns[index].DataType.Name == "Byte[]")
                {
                    tempTable.Columns[index].DataType = typeof(string);
                }
            }

            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = tempTable.NewRow();
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    if (table.Columns[j].DataType.Name == "Byte[]")
                    {
                        string data = ConvertToHexaValue(table.Rows[i].ItemArray[j]);
                        row.SetField<string>(j, data);
                    }
                    else
                        row.SetField<object>(j, table.Rows[i].ItemArray[j]);

                }
                // At this point i equals the current row count, so InsertAt appends and the source
                // order is kept.
                tempTable.Rows.InsertAt(row, i);
            }
            return tempTable;
        }

        internal static string ConvertToHexaValue(object data)
        {
            // Expects a byte array or DBNull and must not be given null. BitConverter joins the
            // bytes as two-digit uppercase hex separated by dashes.
            if (data.GetType().Name != "DBNull")
                return BitConverter.ToString((byte[])data);
            return null;
        }

        /// <summary>
        /// Thin wrapper so every generated export query runs through the same provider call.
        /// </summary>
        private static DataTable GetExportData(string query, SchemaProvider schemaProvider)
        {
            return schemaProvider.ExecuteQuery(query);
        }
        
        /// <summary>
        /// Resets the data design view model class propert values.
        /// </summary>
        internal void ResetDataDesignViewModel()
        {
            // Returns the model to an empty design: schemas, table views, selections and the
            // connection string are cleared, and table-related flags are switched off.
            SchemaInfoCollectionDetails.Clear();
            TableSchemaViews.Clear();
            SourceSchemaInformation.Clear();
            SelectedTables.Clear();
            TableSchemaViews.Clear();
            ConnectionString = string.Empty;
            HasAnyTable = false;
            HasRelatedTable = false;
            SelectedColumn = null;
            EnableExportSelectedItems = false;
        }

        /// <summary>
        /// Gets or sets the original schema collection.
        /// </summary>
        internal List<SchemaInfo> OriginalSchemaCollection { get; set; }

        /// <summary>
        /// Show modified message on datasource modification in Designer.
        /// </summary>
        /// <param name="isFromPreviewClick">Returns true if datasource modification is done in Preview section.</param>
        internal void DataDesignFinish(bool isFromPreviewClick)
        {
            // Snapshots the current schemas as clones into a fresh OriginalSchemaCollection. In
            // the snapshot, every child is marked selected, except that under database nodes the
            // children of level-type fields are marked instead of the level itself.
            if (DataEngine != null)
            {
                DataEngine.SelectedExpression = null;
                OriginalSchemaCollection = new List<SchemaInfo>();
                SchemaInfoCollectionDetails.ForEach((item) =>
                {
                    OriginalSchemaCollection.Add((SchemaInfo)item.Clone());
                });
                OriginalSchemaCollection.ToList().ForEach((i) =>
                {
                    foreach (SchemaInfo schema in i.SchemaInfoCollection)
                    {
                        if (i.TreeNodeType == NodeType.DatabaseNode && schema.ColumnType == FieldType.Level)
                        {
                            foreach (SchemaInfo inner in schema.SchemaInfoCollection)
                            {
                                inner.IsSelected = true;
                            }
                        }
                        else
                            schema.IsSelected = true;
                    }
                });
            }
            // Report widgets are updated only when a dashboard report is open; isFromPreviewClick
            // is passed through so the update knows where the edit came from.
            if (CurrentDashboardReport != null)
            {
                CheckModifiedReportElements(isFromPreviewClick);
            }
            // For SqlServerCompact and Sqlite, the wizard's current workbook is copied onto the
            // relational connection properties when they exist.
            if (ConnectionType == ConnectionProviderType.SqlServerCompact || ConnectionType == ConnectionProviderType.Sqlite)
            {
                if (RelationalConnectionProperties != null)
                {
                    RelationalConnectionProperties.WorkBook = DataSourceWizardViewModel.Workbook;
                }
            }
            // Edit flags are cleared so the next change to the filter, query or stored procedure
            // is detected fresh.
            IsEditedInitialFilter = false;
            IsQueryChanged = false;
            IsStoredProcedureModified = false;
            // The connection stays open under the Code option because GetFullData queries
            // DbConnection directly in that mode.
            if (DbConnection != null && DbConnection.State == ConnectionMode.Open && DataEngine.ConnectionOption != ConnectionOption.Code)
            {
                DbConnection.Close();
            }
        }

        /// <summary>
        /// Gets whether the schema is used in Initial Filter or in Dashboard Reports.
        /// </summary>
        /// <param name="schema">Represents the selected schema.</param>
        /// <returns>Returns true if the schema is used in Initial Filter or in Dashboard Reports.</returns>
        public bool IsSchemaUsed(SchemaInfo schema)
        {
            // Checks in order: initial filters, then the current dashboard report, then the global
            // filter report, stopping at the first match. A null report counts as not used.
            return IsSchemaUsedInInitialFilter(schema) || IsSchemaUsedInReports(schema, this.CurrentDashboardReport) ||
                IsSchemaUsedInReports(schema, this.mainWindow.GlobalFilterDashboardReport);
        }

        /// <summary>
        /// Gets whether the schema is used in Initial Filter or not.
        /// </summary>
        /// <param name="schema">Represents the selected schema.</param>
        /// <returns>Returns true if the schema is used in Initial filter.</returns>
        private bool IsSchemaUsedInInitialFilter(SchemaInfo schema)
        {
            // Outside Dax, a filter matches when its column or its top measure has the schema's
            // UniqueColumnName. For Dax, the column part is instead tested with CubeHasInnerField,
            // while the top-measure test stays the same.
            if (this.ConnectionType != ConnectionProviderType.Dax)
            {
                return this.InitialFilterList != null && this.InitialFilterList.Any(
                    filter => (filter.ColumnInfo != null && filter.ColumnInfo.UniqueColumnName == schema.UniqueColumnName) || (filter.IsTop && filter.TopProperties != null && filter.TopProperties.TopMeasureName == schema.UniqueColumnName));
            }
            return this.InitialFilterList != null && this.InitialFilterList.Any(
                    filter => (filter.ColumnInfo != null && this.CubeHasInnerField(filter.ColumnInfo, schema)) || (filter.IsTop && filter.TopProperties != null && filter.TopProperties.TopMeasureName == schema.UniqueColumnName));
        }

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private bool IsSchemaUsedInReports(SchemaInfo schema, DashboardReport dashboardReport)
        {
            // Only widgets that are data items with a data engine are examined. A filter-area
            // widget maps to the report named by the filter layout, and other widgets map to the
            // report named by their Tag, but only when their data source name equals this model's.
            // Unmatched widgets yield null and are dropped.
            if (dashboardReport == null)
                return false;
            return
                dashboardReport.WidgetCollection.Values.Where(widget => widget is IDashboardDataItem && ((IDashboardDataItem)widget).DataEngine != null)
                    .Select(widget =>
                        {
                            IDashboardDataItem dashboardWidget = widget as IDashboardDataItem;
                            if ((widget as DashboardDataControl).IsInFilterArea)
                                return dashboardWidget.CurrentDashboardReport.Reports.FindReportByName(
                                    dashboardWidget.CurrentDashboardReport.FilterLayout.FilterName);
                            if (dashboardWidget != null && dashboardWidget.DataEngine.DataSourceName.Equals(this.DataSourceName))
                                return dashboardWidget.CurrentDashboardReport.Reports.FindReportByName(
                                        widget.Tag.ToString());
                            return null;
                        })
                    .Where(relationReport => relationReport != null)
                    .Any(relationReport =>
                        this.IsSchemaUsedInReport(
                                    relationReport, schema));
        }

        private bool IsSchemaUsedInReport(RelationalReport report, SchemaInfo schema)
        {
            List<SchemaInfo> currentCollection = new List<SchemaInfo>();

            // Custom widgets contribute the elements of all their custom element groups; other
            // reports contribute column, row and calculation elements together.
            if (report.IsCustomWidget)
            {
                foreach (CustomWidgetElements widgets in report.CustomWidgetElements)
                {
                    currentCollection.AddRange(widgets.CustomElements.ToList<SchemaInfo>());
                }
            }
            else
            {
                currentCollection =
                   report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).ToList();
            }


            // The inner Any does not depend on item, so an expression schema counts as used
            // whenever the report has at least one element. Example: a report with one unrelated
            // element and an expression schema returns true, while an empty report always returns
            // false.
            if (this.ConnectionType != ConnectionProviderType.Dax)
            {
                return currentCollection.Any(item => schema.Key != null && schema.Key.Equals(item.Key) || currentCollection.Any(schemaInfo => (schemaInfo.IsTop && schemaInfo.TopMeasureName == schema.UniqueColumnName) || schemaInfo.HasCondition && schemaInfo.ConditionMeasureName == schema.UniqueColumnName || schema.IsExpression));
            }
            return currentCollection.Any(item => this.CubeHasInnerField(item, schema) || currentCollection.Any(schemaInfo => (schemaInfo.IsTop && schemaInfo.TopMeasureName == schema.UniqueColumnName) || schemaInfo.HasCondition && schemaInfo.ConditionMeasureName == schema.UniqueColumnName || schema.IsExpression));
        }

        /// <summary>
        /// Uses the same matching rules as IsSchemaUsedInInitialFilter. Matches are copied with
        /// ToList before removal so the filter list is not changed while it is enumerated. After a
        /// removal, the edit is flagged, the create-table query is regenerated and a modification
        /// is raised; when nothing matches, nothing changes.
        /// </summary>
        public void RemoveInitialFilterBySchemaInfo(SchemaInfo schema)
        {
            if (this.ConnectionType != ConnectionProviderType.Dax)
            {
                if (this.IsSchemaUsedInInitialFilter(schema))
                {
                    this.InitialFilterList.Where(
                                filter =>
                                filter.ColumnInfo != null && filter.ColumnInfo.UniqueColumnName == schema.UniqueColumnName ||
                                (filter.IsTop && filter.TopProperties != null && filter.TopProperties.TopMeasureName == schema.UniqueColumnName)).ToList().ForEach(
                                    (removeFitler) => this.InitialFilterList.Remove(removeFitler));
                    this.IsEditedInitialFilter = true;
                    this.GenerateCreateTableQuery();
                    this.OnDataDesignModified(true, false);
                }
            }
            else
            {
                if (this.IsSchemaUsedInInitialFilter(schema))
                {
                    this.InitialFilterList.Where(
                                filter =>
                                (filter.ColumnInfo != null && this.CubeHasInnerField(filter.ColumnInfo, schema)) || (filter.IsTop && filter.TopProperties != null && filter.TopProperties.TopMeasureName == schema.UniqueColumnName)).ToList().ForEach(
                                    (removeFitler) => this.InitialFilterList.Remove(removeFitler));
                    this.IsEditedInitialFilter = true;
                    this.GenerateCreateTableQuery();
                    this.OnDataDesignModified(true, false);
                }
            }
        }

        /// <summary>
        /// Checks the modified report elements and updating to respective report widgets.
        /// </summary>
        /// <param name="isFromPreviewClick">Returns true if update to reports is called from Preview click.</param>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private void CheckModifiedReportElements(bool isFromPreviewClick)
        {
            // Each designer's report is processed in turn, with the data item returned by one call
            // passed into the next. The global filter report is processed last, and only when its
            // filter layout has at least one filter item.
            IDashboardDataItem dataItem = null;
            foreach (DashboardDesigner designer in this.mainWindow.DashboardDesignerCollection)
            {
                DashboardReport dashboardReport = designer.CurrentDashboardReport;
                dataItem = this.GetDashboardItemForEachReport(isFromPreviewClick, dataItem, dashboardReport);
            }

            if (this.mainWindow.GlobalFilterDashboardReport != null && this.mainWindow.GlobalFilterDashboardReport.FilterLayout != null && this.mainWindow.GlobalFilterDashboardReport.FilterLayout.FilterItems.Count > 0)
            {
                dataItem = this.GetDashboardItemForEachReport(isFromPreviewClick, dataItem, this.mainWindow.GlobalFilterDashboardReport);
            }
        }
    }
}
