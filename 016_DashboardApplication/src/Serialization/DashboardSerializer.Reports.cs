/*
 * Prepares a relational report and the connection it reads from for serialization, and for a
 * publish to a target connection it first rebuilds the schema against that target. WrapReports
 * picks the connection whose data source name matches the report and tidies its schema list. For a
 * publish to a target not in extract mode, it then fetches each table's target schema through
 * GetSchemaInfoList, which opens a provider-specific connection and reads the table and column
 * metadata. GetSchemaListWithExpression flattens the cloned columns, converts their data types and
 * swaps their keys for target keys found by GetPublishDashboardSerializedkey, and the expressions
 * are rewritten before everything passes to RelationalReportSerialization. FieldInfoSerialization
 * copies one schema node into the serialized field model.
 */
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Helpers;
using DashboardApplication.Modules;
using Microsoft.AnalysisServices.AdomdClient;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.ThriftHive.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace DashboardApplication.Serialization
{
    /// <summary>
    /// DashboardSerializer class is used to prepare the serialization model for the serializing the
    /// complete dashboard gadgets and its corresponding properties.
    /// </summary>
    ///
    internal partial class DashboardSerializer
    {
        #region Internal Methods

        /// <summary>
        /// Used to wrap all the reports to serialize
        /// </summary>
        /// <param name="relationalReport">Relational Report</param>

        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]

        internal void WrapReports(RelationalReport relationalReport, bool fromPublish, bool isBookMark, List<PublishServerModel> publishServerModel)
        {
            // Modified unique names are emptied on every call, even when no connections exist and
            // nothing else happens.
            this.mainWindow.ViewModel.ModifiedUniqueNames.Clear();
            
            if (DataSourceWizardViewModel.RdbDictionary.Count > 0)
            {
                Dictionary<string, RelationalConnectionProperties> tempRdbDictionary = new Dictionary<string, RelationalConnectionProperties>();
                // For a bookmark, only connections that serve a report named like the selected
                // gadget are kept; the ContainsKey check adds a connection with several such
                // reports just once.
                if (isBookMark)
                {
                    foreach (var item in DataSourceWizardViewModel.RdbDictionary)
                    {
                        foreach (var relationalReports in item.Value.Reports)
                        {
                            if (relationalReports.ReportName == this.mainWindow.ViewModel.SelectedGadget.Name && !tempRdbDictionary.ContainsKey(item.Key))
                            {
                                tempRdbDictionary.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                else
                {
                    // Outside bookmarks the shared static dictionary itself is used, not a copy,
                    // and no connections are filtered out.
                    tempRdbDictionary = DataSourceWizardViewModel.RdbDictionary;
                }

                KeyValuePair<string, RelationalConnectionProperties> rdbConnectionProp = tempRdbDictionary.FirstOrDefault(i => i.Value.DataSourceName.Equals(relationalReport.DataSourceName));
                // With no matching connection the pair is default, so Key is null and no model
                // matches; the null check on Value below then skips the rest.
                var publishModel = publishServerModel != null ? publishServerModel.FirstOrDefault(k => k.DataSourceName == rdbConnectionProp.Key) : null;

                if (rdbConnectionProp.Value != null)
                {
                    // True only when publishing to a model that is not in extract mode and the
                    // source connection is one of the listed kinds. Excel qualifies only when its
                    // own engine is in extract mode, and a PostgreSQL ODBC server type qualifies
                    // whatever the connection type. When publishModel is null this is false, and
                    // all target-schema work below is skipped.
                    var isToSchemaExtract = publishModel != null && 
                                            !publishModel.IsExtractMode && 
                                            (rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.SqlCe ||
                                            rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.Csv ||
                                            rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.Rdbms ||
                                            rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.SQLite ||
                                            rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.Html ||
                                            rdbConnectionProp.Value.DataEngine.OdbcDbmsServerType == OdbcDbmsType.PostgreSQL ||
                                            rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.Azure ||
                                            (rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.Excel && rdbConnectionProp.Value.DataEngine.IsExtractMode));

                    // Nothing is serialized when the connection has no schema details.
                    if (rdbConnectionProp.Value.SchemaDetails.Count > 0)
                    {
                        List<SchemaInfo> selectedSchemaInfo = new List<SchemaInfo>();
                        var timeStamp = string.Empty;
                        // Builds selectedSchemaInfo, the table schemas as read from the publish
                        // target; the Expression Fields node is skipped.
                        if (fromPublish && isToSchemaExtract)
                        {
                            for (int i = 0; i < rdbConnectionProp.Value.SchemaDetails.Count; i++)
                            {
                                if (!rdbConnectionProp.Value.SchemaDetails[i].ColumnName.Equals("Expression Fields"))
                                {   
                                    // The timestamp is looked up by data source name joined to the
                                    // table's unique name, so source "Sales" and table "Orders"
                                    // read the entry keyed "SalesOrders". After the loop,
                                    // timeStamp holds the value of the last table visited, and
                                    // only that value travels on.
                                    timeStamp = this.mainWindow.ViewModel.ModifiedTableNames[rdbConnectionProp.Value.DataEngine.DataSourceName + rdbConnectionProp.Value.SchemaDetails[i].UniqueColumnName];
                                    var modifyTableName = rdbConnectionProp.Value.SchemaDetails[i].UniqueColumnName + timeStamp;
                                    // The target table is queried under its name with the
                                    // timestamp appended; GetSchemaInfoList can return null, so
                                    // this list may hold null entries.
                                    selectedSchemaInfo.Add(GetSchemaInfoList(publishModel, modifyTableName, rdbConnectionProp.Value.SchemaDetails[i].UniqueColumnName));
                                }
                            }                             
                        }

                        // Rebuilds SchemaDetails without duplicate entries, as judged by
                        // List.Contains, and moves the Expression Fields node to the end. Only the
                        // first Expression Fields node that Find returns is kept.
                        List<SchemaInfo> tempSchemaInfoCollection = new List<SchemaInfo>();
                        
                        rdbConnectionProp.Value.SchemaDetails.ForEach(y =>
                        {
                            if (!tempSchemaInfoCollection.Contains(y) && !y.ColumnName.Equals("Expression Fields"))
                            {
                                tempSchemaInfoCollection.Add(y);
                            }
                        });

                        //// invalid schema column
                        var expressionSchemaInfo = rdbConnectionProp.Value.SchemaDetails.Find(i => i.ColumnName == "Expression Fields");
                        if (expressionSchemaInfo != null && !tempSchemaInfoCollection.Contains(expressionSchemaInfo))
                        {
                            tempSchemaInfoCollection.Add(expressionSchemaInfo);
                        }

                        // This replaces the list on the connection properties themselves, so any
                        // later reader of this connection sees the deduplicated order.
                        rdbConnectionProp.Value.SchemaDetails = tempSchemaInfoCollection;
                        List<SchemaInfo> tempSchemaInfos = new List<SchemaInfo>();
						ObservableCollection<SchemaInfo> totalSchemaInfos = new ObservableCollection<SchemaInfo>();

                        if (fromPublish && isToSchemaExtract)
                        {
                            foreach (SchemaInfo schemaInfo in rdbConnectionProp.Value.SchemaDetails)
                            {
                                // The entries are cloned, and all the key, data type and
                                // expression rewriting below goes through tempSchemaInfos instead
                                // of the entries in SchemaDetails.
                                tempSchemaInfos.Add(schemaInfo.Clone() as SchemaInfo);
                            }

                            // totalSchemaInfos is the flat list of every column of every cloned
                            // table, with data types and keys already converted for the target
                            // connection type.
                            totalSchemaInfos = this.GetSchemaListWithExpression(tempSchemaInfos, selectedSchemaInfo, publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType, timeStamp); 
                            ExpressionStringGeneration expressionGeneartion = new ExpressionStringGeneration(publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType);
                            expressionGeneartion.DataEngine = rdbConnectionProp.Value.DataEngine;

                            var exprSchemaInfo = tempSchemaInfos.Find(i => i.IsExpression);
                            if (exprSchemaInfo != null)
                            {                               
                                exprSchemaInfo.SchemaInfoCollection.ForEach(i =>
                                {
                                	// Each expression is regenerated from its display text against
                                	// the converted columns, once with false for Expression and
                                	// once with true for FormattedExpression.
                                	i.Expression.Expression = expressionGeneartion.MultipleTableExpressionFormat(tempSchemaInfos, i.Expression.DisplayText, false, totalSchemaInfos);
                                    i.Expression.FormattedExpression = expressionGeneartion.MultipleTableExpressionFormat(tempSchemaInfos, i.Expression.DisplayText, true, totalSchemaInfos);
                                });
                            }                            
                        }

                        // When not publishing to a target schema, tempSchemaInfos,
                        // totalSchemaInfos and selectedSchemaInfo reach this call empty, and
                        // timeStamp is an empty string.
                        RelationalReportSerialization(fromPublish, isBookMark, relationalReport, isToSchemaExtract, timeStamp, rdbConnectionProp, tempSchemaInfos, totalSchemaInfos, publishModel, selectedSchemaInfo);
                    }
                }
            }
        }
 
         /// <summary>
        /// Get Schema List With Expression.
        /// </summary>
        /// <param name="schemaDetails">schema details as list</param>
        /// <param name="tempSchemaInfo">temp schema information collection as list</param>
        /// <param name="connectionType">connection type</param>
        /// <param name="odbcType">odbc type</param>
        /// <param name="timeStamp">time stamp as string</param>
        /// <returns>total Schema Infas as OC</returns>
        public ObservableCollection<SchemaInfo> GetSchemaListWithExpression(List<SchemaInfo> schemaDetails, List<SchemaInfo> tempSchemaInfo, ConnectionProviderType connectionType, OdbcDbmsType odbcType, string timeStamp)
        {
            // Children are changed in place, so the returned collection holds the same objects
            // that are still held under schemaDetails.
            ObservableCollection<SchemaInfo> totalSchemaInfos = new ObservableCollection<SchemaInfo>();
            foreach (var schemaDetail in schemaDetails)
            {
                foreach (var childrenSchemaInfos in schemaDetail.SchemaInfoCollection)
                {
                    // ActualDataType is translated for the target connection and ODBC type before
                    // the key is set.
                    childrenSchemaInfos.ActualDataType = this.GetUpdatedActualDataType(childrenSchemaInfos.ActualDataType, connectionType, odbcType);
                    // Expression columns keep their key; other columns take the target key of the
                    // same column in the same table. For example, table "Orders" with timestamp
                    // "T1" is looked up as "OrdersT1". A column with no match gets an empty string
                    // as its key.
                    var key = childrenSchemaInfos.IsExpression ? childrenSchemaInfos.Key : GetPublishDashboardSerializedkey(tempSchemaInfo, schemaDetail.UniqueColumnName + timeStamp, childrenSchemaInfos.ColumnName);
                    childrenSchemaInfos.Key = key;
                    totalSchemaInfos.Add(childrenSchemaInfos);
                }
            }
            return totalSchemaInfos;
        }

        #endregion Internal Methods

        /// <summary>
        /// Get SchemaInfo List from the given connection string
        /// </summary>
        /// <param name="publishModel">Publish Model</param>
        /// <param name="targetTableName">Target Table Name</param>
        /// <param name="tableName">Table Name</param>
        private static SchemaInfo GetSchemaInfoList(PublishServerModel publishModel, string targetTableName, string tableName)
        {
            // Maps publishModel.ConnectionType to ConnectionProviderType by member name;
            // Enum.Parse throws ArgumentException if that name is not a member.
            var connectionType = (ConnectionProviderType)Enum.Parse(typeof(ConnectionProviderType), publishModel.ConnectionType.ToString());
            SchemaProvider SchemaProvider = new SchemaProvider(publishModel.ModifiedConnectionString, connectionType, publishModel.SelectedDbmsType);
            DataTable dataTableTableColumns = new DataTable();
            string tableCaption = "Tables";
            // The "Tables" node is the root that GenerateTableInfos fills with the tables found.
            SchemaInfo schemaInfo = new SchemaInfo() { Caption = tableCaption, ColumnName = tableCaption, UniqueColumnName = tableCaption, Key = tableCaption };
            DataTable dataTable = null;
            List<SchemaInfo> selectedList = new List<SchemaInfo>();
            // Only SQL Server, Hive, and ODBC with Athena, Access, MySQL or Oracle are handled;
            // any other type leaves dataTable null, so no table metadata is read.
            if (connectionType == ConnectionProviderType.Sql)
            {
                DbConnection connection = new SqlConnection(publishModel.ModifiedConnectionString);
                dataTable = ClientDataProvider.GetSchemaTable(SqlQueryHelper.GetTable(targetTableName), connection);
            }
            else if (connectionType == ConnectionProviderType.Hive || (connectionType == ConnectionProviderType.Odbc && publishModel.SelectedDbmsType == OdbcDbmsType.AmazonAthena))
            {
                // The connection string is split on commas. Part 0 is passed as is, and parts 1
                // and 2 are parsed as integers with the invariant culture; a part 2 of 0 selects
                // HiveServer.Hive and any other value selects NexusOne. Fewer than three parts
                // throw IndexOutOfRangeException, and non-numeric parts throw FormatException.
                string[] stingArray = publishModel.ModifiedConnectionString.Split(',');
                HqlConnection hqlConnection;
                // With six or more parts, parts 4 and 5 are passed as well; part 3 is never read.
                if (stingArray.Length >= 6)
                    hqlConnection = new HqlConnection(stingArray[0], Convert.ToInt32(stingArray[1], System.Globalization.CultureInfo.InvariantCulture), Convert.ToInt32(stingArray[2], System.Globalization.CultureInfo.InvariantCulture) == 0 ? HiveServer.Hive : HiveServer.NexusOne, stingArray[4], stingArray[5]);
                else
                    hqlConnection = new HqlConnection(stingArray[0], Convert.ToInt32(stingArray[1], System.Globalization.CultureInfo.InvariantCulture), Convert.ToInt32(stingArray[2], System.Globalization.CultureInfo.InvariantCulture) == 0 ? HiveServer.Hive : HiveServer.NexusOne);
                // The Hive table query is built from the whole modified connection string, not
                // from targetTableName.
                dataTable = ClientDataProvider.GetHiveSchemasAsync(HiveQueryHelper.TableQuery(publishModel.ModifiedConnectionString), hqlConnection);
            }
            else if (connectionType == ConnectionProviderType.Odbc && publishModel.SelectedDbmsType == OdbcDbmsType.Access)
            {
                System.Data.Common.DbConnection connection = new OdbcConnection(publishModel.ModifiedConnectionString);
                dataTable = ClientDataProvider.GetSchemaTable(SqlQueryHelper.GetTable(targetTableName), connection);
            }
            else if (connectionType == ConnectionProviderType.Odbc && publishModel.SelectedDbmsType == OdbcDbmsType.MySQL)
            {
                System.Data.Common.DbConnection connection = new OdbcConnection(publishModel.ModifiedConnectionString);
                dataTable = ClientDataProvider.GetSchemaTable(MySqlQueryHelper.GetSelectedTable(targetTableName), connection);
            }
            else if (connectionType == ConnectionProviderType.Odbc && publishModel.SelectedDbmsType == OdbcDbmsType.Oracle)
            {
                DbConnection connection = new OdbcConnection(publishModel.ModifiedConnectionString);
                dataTable = ClientDataProvider.GetSchemaTable(OracleQueryHelper.GetSelectedTable(targetTableName), connection);
            }

            if (dataTable != null)
            {
                dataTable.TableName = "Tables";
                schemaInfo.SchemaInfoCollection.Clear();

                //// tableName unqiue.
                string columnPath = dataTable.Rows[0].ItemArray[0] as string;
                // The query result must have at least one row, because its first cell names the
                // parent node placed above the "Tables" root.
                schemaInfo.Parent = new SchemaInfo() { Caption = columnPath, ColumnName = columnPath, UniqueColumnName = columnPath, Key = columnPath, Parent = null };

                // The collection was cleared just above, so it holds only the tables generated
                // here; tableName is the untimestamped name.
                SchemaInfo.GenerateTableInfos(dataTable, schemaInfo, NodeType.Tables, connectionType, publishModel.SelectedDbmsType, selectedList, true, tableName);
                // Sorting by caption means that if several tables match the target name
                // case-insensitively, the first in caption order is the one returned below.
                schemaInfo.SchemaInfoCollection = schemaInfo.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                schemaInfo.SchemaInfoCollection.ForEach(tableInfo =>
                {
                    // Names are compared lower-cased, so "OrdersT1" and "orderst1" match; columns
                    // are fetched only for matching tables.
                    if (tableInfo.Caption.ToLower() == targetTableName.ToLower())
                    {
                        // The schema name for the column query comes from the node two levels
                        // above the table node.
                        dataTableTableColumns = SchemaProvider.GetTableColumns(tableInfo.Parent.Parent.UniqueColumnName, targetTableName);
                        dataTableTableColumns.TableName = "Table Columns";
                        SchemaInfo.GenerateTableColumnInfo(dataTableTableColumns, tableInfo, NodeType.Columns, connectionType, publishModel.SelectedDbmsType, selectedList);
                    }
                });
            }
            // Returns the matching table node with its columns, or null when no table was
            // generated or none matches the target name.
            if (schemaInfo.SchemaInfoCollection.Count > 0)
            {
                return schemaInfo.SchemaInfoCollection.FirstOrDefault(i => i.Caption.ToLower() == targetTableName.ToLower());
            }

            return null;
        }

        /// <summary>
        /// Get PublishDashboard Serialized key
        /// </summary>
        /// <param name="tempSchema">Temp Schema</param>
        /// <param name="tablename">tableName</param>
        /// <param name="columnName">column Name</param>
        private static string GetPublishDashboardSerializedkey(List<SchemaInfo> tempSchema, string tablename, string columnName)
        {
            // Null entries are skipped, and table captions are compared case-insensitively. Column
            // names must match exactly, and the key of the first matching column is returned.
            if (tempSchema.Count > 0)
            {
                foreach (var tableInfo in tempSchema.Where(i => i != null && i.Caption.ToLower() == tablename.ToLower()))
                {
                    if (tableInfo.SchemaInfoCollection.Count > 0)
                    {
                        foreach (var columnInfo in tableInfo.SchemaInfoCollection.Where(i => i.ColumnName == columnName))
                        {
                            return columnInfo.Key;
                        }
                    }
                }
            }

            // An empty string means no table or column matched, which includes the case of an
            // empty list.
            return string.Empty;
        }

        /// <summary>
        /// Convert to the serialized model from the schemainfo collection
        /// </summary>
        /// <returns>FieldInfo</returns>
        public static FieldInfo FieldInfoSerialization(SchemaInfo schemaInfo)
        {
            // A null schema node gives a null FieldInfo.
            if (schemaInfo != null)
            {
                // Copies the node's values one by one; SummaryType is stored as its string form,
                // and the child nodes in SchemaInfoCollection are not carried over.
                return new FieldInfo()
                {
                    Key = schemaInfo.Key,
                    ColumnName = schemaInfo.ColumnName,
                    UniqueColumnName = schemaInfo.UniqueColumnName,
                    ActualDataType = schemaInfo.ActualDataType,
                    DataType = schemaInfo.DataType,
                    DefaultDataType = schemaInfo.DefaultDataType,
                    IsDataTypeChanged = schemaInfo.IsDataTypeChanged,
                    IsCustomSortApplied = schemaInfo.IsCustomSortApplied,
                    SummaryType = schemaInfo.SummaryType.ToString(),
                    Caption = schemaInfo.Caption,
                    SortDirection = schemaInfo.SortDirection,
                    Expression = schemaInfo.Expression,
                    DataSourceName = schemaInfo.DataSourceName,
                    DisplaySeries = schemaInfo.DisplaySeries,
                    IsExpression = schemaInfo.IsExpression,
                    IsAllowDbNull = schemaInfo.IsAllowDbNull,
                    IsAggregation = schemaInfo.IsAggregation,
                    IsInclude = schemaInfo.IsInclude,
                    TableName = schemaInfo.TableName,
                    IsPrimaryKey = schemaInfo.IsPrimaryKey,
                    IsForeignKey = schemaInfo.IsForeignKey,
                    PrimaryKeyColumn = schemaInfo.PrimaryKeyColumn,
                    Format = schemaInfo.Format,
                    FormatProperties = schemaInfo.FormatProperties,
                    IsSelected = schemaInfo.IsSelected,
                    SortMeasureName = schemaInfo.SortMeasureName,
                    TreeNodeType = schemaInfo.TreeNodeType,
                    DefaultHierarchyName = schemaInfo.DefaultHierarchyName,
                    DefaultLevelName = schemaInfo.DefaultLevelName,
                    LevelDepth = schemaInfo.LevelDepth,
                    DefaultMeasure = schemaInfo.DefaultMeasure,
                    IsFiscalYearStartChanged = schemaInfo.IsFiscalYearStartChanged,
                    FiscalYearFormat = schemaInfo.FiscalYearFormat,
                    FiscalYearStart = schemaInfo.FiscalYearStart
                };
            }

            return null;
        }
    }
}
