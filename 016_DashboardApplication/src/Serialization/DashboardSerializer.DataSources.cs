/*
 * Turns one relational data source held by the data source wizard into the DataSource records that
 * the dashboard saves or publishes. WrapDataSources picks the entry of the static RdbDictionary
 * stored under the given name and matches it to a publish model by data source name. It then uses
 * IsOffline to decide whether publishing retargets the source to the publish model's modified
 * connection; if so, keys, table names, data types and expressions are remapped through the
 * previously extracted schema. A source with schema details becomes a full record with tables,
 * fields and initial and user filters, and a source without them becomes a connection-only record.
 * Each record is appended to DataSources and made the current DataSource, and the key and name
 * pairs of a full record go into the view model's ModifiedUniqueNames, which the call first
 * clears.
 */
#region Namespace
using System;
using System.Collections.Generic;
using System.Linq;

using DashboardApplication.ChildWindows.Model;
using DashboardApplication.DataConnection;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Helpers;
using DashboardApplication.Modules;
using DashboardApplication.Startup.Properties;
using log4net;

using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using ConnectionType = Syncfusion.Dashboard.Base.Serialization.ConnectionType;
#endregion

namespace DashboardApplication.Serialization
{
    partial class DashboardSerializer
    {
       #region Method

       #region Call methods
       /// <summary>
       /// Whether a data source of a dashboard published with the publish model is read from the
       /// target server it is moved to (the model is not in extract mode and the engine is one of
       /// the listed providers; a JsonEmbedded engine only when it is in extract mode).
       /// </summary>
       internal static bool IsOffline(PublishServerModel publishInfoModel, RelationalEngine dataEngine)
       {
            // The model checks run first, so a null publish model, or one in extract mode, yields
            // false without reading the engine at all. The JavaDBExtract test looks only at the
            // ODBC server type, whatever the connection type. For example, an engine with
            // ConnectionType Odbc and OdbcDbmsServerType JavaDBExtract counts as offline, while
            // Odbc with any other server type does not.
            return publishInfoModel != null && !publishInfoModel.IsExtractMode && (dataEngine.ConnectionType == ConnectionProviderType.OleDb || dataEngine.ConnectionType == ConnectionProviderType.Oracle || dataEngine.ConnectionType == ConnectionProviderType.MySql || dataEngine.ConnectionType == ConnectionProviderType.PostgreSQL || dataEngine.ConnectionType == ConnectionProviderType.SqLite || dataEngine.OdbcDbmsServerType == OdbcDbmsType.JavaDBExtract || dataEngine.ConnectionType == ConnectionProviderType.SQLServer || (dataEngine.ConnectionType == ConnectionProviderType.JsonEmbedded && dataEngine.IsExtractMode));
       }

       /// <summary>
       /// To Wrap DataSources.
       /// </summary>
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
       internal void WrapDataSources(string dataSourceName, bool fromPublish, bool isBookMark, bool fromPreview, List<PublishServerModel> publishServerModel)
       {
            // Emptied at the start of every call. Each full-schema source adds its list of key and
            // name pairs here later, under its dictionary key, so after the call the map describes
            // only what this call wrote.
            mainWindow.ViewModel.ModifiedUniqueNames.Clear();
            // With an empty wizard dictionary nothing is written, and DataSources and DataSource
            // stay as they were.
            if (DataSourceWizardViewModel.RdbDictionary.Count > 0)
            {
                // Collects the wizard entries whose key matches the requested name. Dictionary
                // keys are unique and string.Equals is an ordinal, case-sensitive comparison, so
                // this holds at most one entry. A null or unmatched name leaves it empty, and the
                // method then adds nothing.
                Dictionary<string, RelationalConnectionProperties> rdbDictionary = new Dictionary<string, RelationalConnectionProperties>();
                foreach (KeyValuePair<string, RelationalConnectionProperties> rdbProp in DataSourceWizardViewModel.RdbDictionary)
                {
                    if (rdbProp.Key.Equals(dataSourceName))
                    {
                        rdbDictionary.Add(rdbProp.Key, rdbProp.Value);
                    }
                }

                // Runs once per matched entry, so in practice at most once per call.
                foreach (var rdbConnectionProp in rdbDictionary)
                {
                    // The publish model is matched on the connection's own DataSourceName, not on
                    // the dictionary key. Without a publish list, or with no model of that name,
                    // the model is null and IsOffline returns false, so no remapping happens.
                    PublishServerModel publishInfoModel = publishServerModel?.FirstOrDefault(publishModel => publishModel.DataSourceName.Equals(rdbConnectionProp.Value.DataSourceName));
                    // Remapping to the publish target happens only where isOffline and fromPublish
                    // are both true; every conditional below that switches to target values tests
                    // that pair.
                    bool isOffline = IsOffline(publishInfoModel, rdbConnectionProp.Value.DataEngine);
                    // Sources with at least one schema detail get the full record with tables,
                    // fields and filters. A source with none falls through to the connection-only
                    // record further down.
                    if (rdbConnectionProp.Value != null && rdbConnectionProp.Value.SchemaDetails.Count > 0)
                    {
                        // Filled only when remapping, with one SchemaInfo per table taken from the
                        // target's extracted schema. Otherwise it stays empty, and each later read
                        // from it is guarded by the remap test or by a count check.
                        List<SchemaInfo> oldSchemaInfoCollection = new List<SchemaInfo>();
                        // The table the engine reads (a placed table's key, which names its schema;
                        // the first table's key when the engine names none) becomes the table name
                        // whenever offline remapping does not replace it.
                        string tableName = string.IsNullOrEmpty(rdbConnectionProp.Value.DataEngine.TableName) ? rdbConnectionProp.Value.SchemaDetails[0].Key : rdbConnectionProp.Value.DataEngine.TableName;
                        // Suffix that is appended to table names when remapping. The loop below
                        // overwrites it for each table, so afterwards it holds the value of the
                        // last non-expression detail, and that single value is reused for every
                        // table, header and filter key later on. Outside remapping it stays empty,
                        // so appending it changes nothing.
                        string timeStamp = string.Empty;
                        // Builds the extracted-data schema. The list holds one entry per
                        // non-"Expression Fields" detail, in the same order. Later code indexes it
                        // with a running count of the tables emitted so far.
                        if (fromPublish && isOffline)
                        {
                            // Walks every detail but stamps only tables, looking up each table's
                            // suffix in ModifiedTableNames.
                            for (int j = 0; j < rdbConnectionProp.Value.SchemaDetails.Count; j++)
                            {
                                if (!rdbConnectionProp.Value.SchemaDetails[j].ColumnName.Equals("Expression Fields"))
                                {
                                    // The lookup key is the engine's DataSourceName joined
                                    // directly to the detail's unique column name, with no
                                    // separator. For example, a source named Sales with table
                                    // Orders is looked up as SalesOrders.
                                    timeStamp = mainWindow.ViewModel.ModifiedTableNames[rdbConnectionProp.Value.DataEngine.DataSourceName + rdbConnectionProp.Value.SchemaDetails[j].UniqueColumnName];
                                    // The stamped name, the unique name followed by its suffix,
                                    // identifies the extracted copy of this table for
                                    // GetSchemaInfoList.
                                    string key = rdbConnectionProp.Value.SchemaDetails[j].UniqueColumnName + timeStamp;
                                    oldSchemaInfoCollection.Add(GetSchemaInfoList(publishInfoModel, key, rdbConnectionProp.Value.SchemaDetails[j].UniqueColumnName));
                                }
                            }
                        }

                        // The full record is built in this order: header values, then live and
                        // main connection settings, parameters, initial and user filters, and
                        // finally the tables and their fields.
                        DataSource rdbSource = new DataSource();
                        rdbSource.DatabaseType = ConnectionType.Rdb;
                        // Name, Id and Description come from the wizard's connection properties
                        // rather than from the dataSourceName argument.
                        rdbSource.Name = rdbConnectionProp.Value.DataSourceName;
                        rdbSource.Id = rdbConnectionProp.Value.DataSourceId;
                        // Stamps the record with the version of the assembly executing this
                        // method, read at serialization time.
                        rdbSource.Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                        rdbSource.Description = rdbConnectionProp.Value.DataSourceDescription;
                        // Marks the record as holding encrypted strings. The temp connection
                        // string, the main connection string, the internal string for previews and
                        // the live string in agent mode all pass through EncryptConnectionString.
                        rdbSource.IsEncrypted = true;
                        rdbSource.TempConnectionString = EncryptConnectionString(rdbConnectionProp.Value.TempConnectionString);
                        rdbSource.TempConnectionType = rdbConnectionProp.Value.TempConnectionType;
                        // Taken from the engine's current ODBC server type, whereas the
                        // connection-only record below takes the properties'
                        // TempOdbcDbmsServerType.
                        rdbSource.TempOdbcDbmsServerType = rdbConnectionProp.Value.DataEngine.OdbcDbmsServerType;
                        rdbSource.CanWrite = rdbConnectionProp.Value.CanWrite;
                        // CanWrite and IsDipMode are carried over from the properties as they are;
                        // the connection-only record instead forces CanWrite to true.
                        rdbSource.IsDipMode = rdbConnectionProp.Value.IsDipMode;

                        // In agent mode the live settings describe the engine's current
                        // connection, encrypted. They name the first remapped table when remapping
                        // produced any, and null otherwise. In all other cases the engine's stored
                        // live settings are copied as they are, without being encrypted here.
                        if (publishInfoModel != null && publishInfoModel.IsAgentMode)
                        {
                            rdbSource.LiveConnectionProperties = new LiveConnectionSettings
                            {
                                LiveConnectionString = EncryptConnectionString(rdbConnectionProp.Value.DataEngine.ConnectionString),
                                LiveConnectionType = rdbConnectionProp.Value.DataEngine.ConnectionType,
                                IsPublish = fromPublish,
                                LiveTableName = oldSchemaInfoCollection.Count > 0 ? oldSchemaInfoCollection[0].TableName : null
                            };
                        }
                        else
                        {
                            rdbSource.LiveConnectionProperties = new LiveConnectionSettings
                            {
                                LiveConnectionString = rdbConnectionProp.Value.DataEngine.LiveConnectionString,
                                LiveConnectionType = rdbConnectionProp.Value.DataEngine.LiveConnectionType,
                                IsPublish = rdbConnectionProp.Value.DataEngine.IsPublish,
                                LiveTableName = rdbConnectionProp.Value.DataEngine.LiveTableName
                            };
                        }

                        // Main connection settings. When remapping, the string, type and ODBC type
                        // switch to the publish model's Modified values, extract and query modes
                        // are forced off and QueryText is dropped, so the record names a table
                        // instead of carrying a query. The internal connection string is written
                        // only for previews. Example: a SQL Server source published offline with a
                        // modified type of SqLite is written as SqLite with IsQueryMode false,
                        // even if it was built from a query.
                        rdbSource.ConnectionProperties = new ConnectionSettings
                        {
                            ConnectOption = ConnectOption.DictionaryBased,
                            ConnectionString = EncryptConnectionString(isOffline && fromPublish ? publishInfoModel.ModifiedConnectionString : rdbConnectionProp.Value.DataEngine.ConnectionString),
                            InternalConnectionString = fromPreview ? EncryptConnectionString(rdbConnectionProp.Value.DataEngine.InternalConnectionString) : null,
                            IsEncrypted = true,
                            ConnectionType = isOffline && fromPublish ? publishInfoModel.ModifiedConnectionType : rdbConnectionProp.Value.DataEngine.ConnectionType,
                            OdbcDbmsServerType = isOffline && fromPublish ? publishInfoModel.ModifiedOdbcType : rdbConnectionProp.Value.DataEngine.OdbcDbmsServerType,
                            TableName = isOffline && fromPublish && oldSchemaInfoCollection.Count > 0 ? oldSchemaInfoCollection[0].ColumnName : tableName,
                            ExtractedDataFilePath = string.Empty,
                            IsInternalEncrypted = true,
                            IsExtractMode = !(fromPublish && isOffline) && rdbConnectionProp.Value.DataEngine.IsExtractMode,
                            OdbcServerSupportedKeywords = rdbConnectionProp.Value.DataEngine.OdbcServerSupportedKeywords,
                            IsQueryMode = !(fromPublish && isOffline) && rdbConnectionProp.Value.DataEngine.IsQueryMode,
                            QueryText = isOffline && fromPublish ? null : rdbConnectionProp.Value.DataEngine.QueryText,
                            ConnectionOption = rdbConnectionProp.Value.DataEngine.ConnectionOption,
                            StoredProcedureName = rdbConnectionProp.Value.DataEngine.StoredProcedureName,
                            StoredProcedureCaption = rdbConnectionProp.Value.DataEngine.StoredProcedureCaption,
                            IsLoadAllData = rdbConnectionProp.Value.DataEngine.IsLoadAllData
                        };

                        // Both the query parameters and the dashboard parameters are appended in
                        // engine order to the fresh settings object. An engine with none leaves
                        // those lists as the settings object created them.
                        foreach (QueryParameters queryParameter in rdbConnectionProp.Value.DataEngine.Parameters)
                        {
                            rdbSource.ConnectionProperties.QueryParameters.Add(queryParameter);
                        }

                        foreach (DashboardParameter dashboardParameter in rdbConnectionProp.Value.DataEngine.DashboardParameters)
                        {
                            rdbSource.ConnectionProperties.DashboardParameters.Add(dashboardParameter);
                        }

                        // Credential retrieval type, user id and password are copied field by
                        // field from the engine's publish settings; the password is not passed
                        // through EncryptConnectionString here.
                        rdbSource.PublishSettings = new PublishSettings
                        {
                            CredentialRetrievalType = rdbConnectionProp.Value.DataEngine.PublishSettings.CredentialRetrievalType,
                            UserId = rdbConnectionProp.Value.DataEngine.PublishSettings.UserId,
                            Password = rdbConnectionProp.Value.DataEngine.PublishSettings.Password
                        };

                        // Assigned only after the settings object exists, because the MySQL check
                        // right below reads its IsParameterized flag.
                        rdbSource.ConnectionProperties.ConnectionParameters = EncryptConnectionParameters(fromPublish, rdbConnectionProp.Value, dataSourceName, publishInfoModel);
                        // The test reads the serialized connection type, which is the publish
                        // target's type when remapping and not necessarily the engine's. When that
                        // type is MySQL and the connection parameters are parameterized, every
                        // dynamic query parameter of the view model is copied onto the record
                        // itself.
                        if (rdbSource.ConnectionProperties.ConnectionType == ConnectionProviderType.MySql && rdbSource.ConnectionProperties.ConnectionParameters.IsParameterized)
                        {
                            foreach (DashboardParameter dashboardParameter in mainWindow.ViewModel.DynamicQueryParameters)
                            {
                                rdbSource.DashboardParameters.Add(dashboardParameter);
                            }
                        }

                        // Only OLAP records carry a cube name, and only when the engine has a cube
                        // engine to take it from.
                        if (rdbSource.ConnectionProperties.ConnectionType == ConnectionProviderType.Olap && rdbConnectionProp.Value.DataEngine != null && rdbConnectionProp.Value.DataEngine.CubeEngine != null)
                        {
                            rdbSource.ConnectionProperties.CubeName = rdbConnectionProp.Value.DataEngine.CubeEngine.CubeName;
                        }

                        // The JSON table info collection is assigned as a whole rather than
                        // rebuilt item by item.
                        if (rdbConnectionProp.Value.DataEngine.JsonDataInfo != null)
                        {
                            rdbSource.JsonTableInfoCollection = rdbConnectionProp.Value.DataEngine.JsonDataInfo.JsonTableInfoCollection;
                        }

                        // Initial filters are rebuilt only when the engine has any. Otherwise the
                        // record's InitialFilters stay as the new DataSource created them.
                        if (rdbConnectionProp.Value.DataEngine.InitialFilterList != null && rdbConnectionProp.Value.DataEngine.InitialFilterList.Count > 0)
                        {
                            // Clearing first means the record holds exactly the engine's filters,
                            // in engine order, with one settings object each.
                            rdbSource.InitialFilters.Clear();
                            foreach (FilterColumn filterColumn in rdbConnectionProp.Value.DataEngine.InitialFilterList)
                            {
                                // Each engine filter becomes one FilterColumnSettings whose
                                // ColumnInfo copies the column field by field. When remapping,
                                // three values are translated to the target. ActualDataType goes
                                // through GetUpdatedActualDataType. Key goes through
                                // GetPublishDashboardSerializedkey, using the parent's unique name
                                // plus the suffix. A non-empty TopMeasureName becomes the unique
                                // name of the same-named entry inside the remapped table whose
                                // ColumnName equals the column's grandparent's. The expression is
                                // cloned when present, and ParentKey prefers the live parent's key
                                // over the stored one.
                                FilterColumnSettings filterSettings = new FilterColumnSettings
                                {
                                    SelectedIndex = filterColumn.SelectedIndex,
                                    ColumnInfo = new FieldInfo
                                    {
                                        IsAggregation = filterColumn.ColumnInfo.IsAggregation,
                                        IsAllowDbNull = filterColumn.ColumnInfo.IsAllowDbNull,
                                        IsExpression = filterColumn.ColumnInfo.IsExpression,
                                        IsDataTypeChanged = filterColumn.ColumnInfo.IsDataTypeChanged,
                                        IsFiscalYearStartChanged = filterColumn.ColumnInfo.IsFiscalYearStartChanged,
                                        FiscalYearFormat = filterColumn.ColumnInfo.FiscalYearFormat,
                                        FiscalYearStart = filterColumn.ColumnInfo.FiscalYearStart,
                                        DataType = filterColumn.ColumnInfo.DataType,
                                        ColumnName = filterColumn.ColumnInfo.ColumnName,
                                        UniqueColumnName = filterColumn.ColumnInfo.UniqueColumnName,
                                        ObjectInfo = filterColumn.ColumnInfo.ObjectInfo,
                                        ActualDataType = (isOffline && fromPublish) ? this.GetUpdatedActualDataType(filterColumn.ColumnInfo.ActualDataType, publishInfoModel.ModifiedConnectionType, publishInfoModel.ModifiedOdbcType) : filterColumn.ColumnInfo.ActualDataType,
                                        Caption = filterColumn.ColumnInfo.Caption,
                                        SummaryType = filterColumn.ColumnInfo.SummaryType.ToString(),
                                        Expression = filterColumn.ColumnInfo.Expression?.Clone() as ExpressionColumn,
                                        SortDirection = filterColumn.ColumnInfo.SortDirection,
                                        CustomText = filterColumn.ColumnInfo.CustomText,
                                        IsTop = filterColumn.ColumnInfo.IsTop,
                                        IsTopNDateFormat = filterColumn.ColumnInfo.IsTopNDateFormat,
                                        IsFilter = filterColumn.ColumnInfo.IsFilter,
                                        Key = isOffline && fromPublish ? GetPublishDashboardSerializedkey(oldSchemaInfoCollection, filterColumn.ColumnInfo.Parent.UniqueColumnName + timeStamp, filterColumn.ColumnInfo.ColumnName) : filterColumn.ColumnInfo.Key,
                                        TopNSummaryType = filterColumn.ColumnInfo.TopNSummaryType,
                                        TopNDateFormat = filterColumn.ColumnInfo.TopNDateFormat,
                                        SortingOrder = filterColumn.ColumnInfo.SortingOrder,
                                        TopCount = filterColumn.ColumnInfo.TopCount,
                                        ShowOtherGroup = filterColumn.ColumnInfo.ShowOtherGroup,
                                        DateTimeFormat = filterColumn.ColumnInfo.DateTimeFormat,
                                        CustomColumnType = filterColumn.ColumnInfo.CustomColumnType,
                                        IsSelectAllForAllowFilter = filterColumn.ColumnInfo.IsSelectAllForAllowFilter,
                                        IsInclude = filterColumn.ColumnInfo.IsInclude,
                                        DefaultDataType = filterColumn.ColumnInfo.DefaultDataType,
                                        DefaultHierarchyName = filterColumn.ColumnInfo.DefaultHierarchyName,
                                        DefaultLevelName = filterColumn.ColumnInfo.DefaultLevelName,
                                        LevelDepth = filterColumn.ColumnInfo.LevelDepth,
                                        Parent = FieldInfoSerialization(filterColumn.ColumnInfo.Parent),
                                        ParentKey = filterColumn.ColumnInfo.Parent != null ? filterColumn.ColumnInfo.Parent.Key : filterColumn.ColumnInfo.ParentKey,
                                        TreeNodeType = filterColumn.ColumnInfo.TreeNodeType,
                                        DefaultMeasure = filterColumn.ColumnInfo.DefaultMeasure,
                                        MeasureValue = filterColumn.ColumnInfo.MeasureValue,
                                        TopMeasureName = isOffline && fromPublish ? !string.IsNullOrEmpty(filterColumn.ColumnInfo.TopMeasureName) ? oldSchemaInfoCollection.FirstOrDefault(m => m.ColumnName.Equals(filterColumn.ColumnInfo.Parent.Parent.ColumnName)).SchemaInfoCollection.FirstOrDefault(m => m.ColumnName.Equals(filterColumn.ColumnInfo.TopMeasureName)).UniqueColumnName : string.Empty : filterColumn.ColumnInfo.TopMeasureName
                                    },
                                    RelativeDateFilter = filterColumn.RelativeDateFilter,
                                    HasNull = filterColumn.HasNull,
                                    HasEmpty = filterColumn.HasEmpty,
                                    IsTop = filterColumn.IsTop,
                                    StartSequence = filterColumn.StartSequence,
                                    EndSequence = filterColumn.EndSequence,
                                    IsSequence = filterColumn.IsSequence,
                                    IsExcept = filterColumn.IsExcept,
                                    IsMultipleSequence = filterColumn.IsMultipleSequence,
                                    SelectedOperator = filterColumn.SelectedOperator,
                                    IsSelectedItemsSerialized = filterColumn.IsSelectedItemsSerialized
                                };

                                // A sequence list replaces the default one only when the filter is
                                // flagged as multiple-sequence; a null source list leaves it
                                // empty.
                                if (filterSettings.IsMultipleSequence)
                                {
                                    filterSettings.MultipleSequence.Clear();
                                    if (filterColumn.MultipleSequenceList != null)
                                    {
                                        filterSettings.MultipleSequence.AddRange(filterColumn.MultipleSequenceList);
                                    }
                                }

                                // Excepted values are copied only when there are any, so an empty
                                // source list keeps the record's default collection.
                                if (filterColumn.ExceptedValues != null && filterColumn.ExceptedValues.Count > 0)
                                {
                                    filterSettings.ExceptedValues.Clear();
                                    if (filterColumn.ExceptedValues != null)
                                    {
                                        filterSettings.ExceptedValues.AddRange(filterColumn.ExceptedValues);
                                    }
                                }

                                // Selected indexes are always cleared and never refilled here, so
                                // only the single SelectedIndex set above is carried.
                                filterSettings.SelectedIndexes.Clear();
                                // The four filter-info objects are assigned as they are, rather
                                // than rebuilt field by field like ColumnInfo.
                                filterSettings.MeasureFilterInfo = filterColumn.MeasureFilterInfo;
                                filterSettings.DimensionFilterInfo = filterColumn.DimensionFilterInfo;
                                filterSettings.DateFilterInfo = filterColumn.DateFilterInfo;
                                filterSettings.TopProperties = filterColumn.TopProperties;
                                rdbSource.InitialFilters.Add(filterSettings);
                            }
                        }

                        // User filters are reset for every record and refilled only with those
                        // whose ModuleName equals the DashboardDesigner resource string. Filters
                        // of other modules are not written, and when none match the list stays
                        // empty.
                        rdbSource.UserFilters.Clear();
                        if (mainWindow.UserFilters != null && mainWindow.UserFilters.Count > 0 && this.mainWindow.UserFilters.Any(userFilter => userFilter.ModuleName.Equals(Resources.DashboardDesigner)))
                        {
                            List<UserFilter> newConstructedUserFilter = new List<UserFilter>();
                            newConstructedUserFilter.AddRange(this.mainWindow.UserFilters.Where(userfilter => userfilter.ModuleName.Equals(Resources.DashboardDesigner)));
                            newConstructedUserFilter.ForEach(userFilter =>
                            {
                                rdbSource.UserFilters.Add(userFilter);
                            });
                        }

                        // The instance field is reset before GetSchemaInfoCollection runs on each
                        // detail in order. Whatever the field holds afterwards replaces the
                        // source's schema details below.
                        this.tempSchemaInfoCollection = new List<SchemaInfo>();
                        rdbConnectionProp.Value.SchemaDetails.ForEach(schemaDetail =>
                        {
                            this.GetSchemaInfoCollection(schemaDetail);
                        });
                        // The first detail with more than five child entries is added at the end
                        // if the field does not already contain it; Contains compares using
                        // SchemaInfo's Equals.
                        SchemaInfo exp = rdbConnectionProp.Value.SchemaDetails.Find(m => m.SchemaInfoCollection.Count > 5);
                        if (exp != null && !this.tempSchemaInfoCollection.Contains(exp))
                        {
                            this.tempSchemaInfoCollection.Add(exp);
                        }

                        // The properties object is shared with
                        // DataSourceWizardViewModel.RdbDictionary, so this replacement persists in
                        // the wizard's dictionary after the call. Everything below iterates the
                        // replaced list.
                        rdbConnectionProp.Value.SchemaDetails = this.tempSchemaInfoCollection;

                        // schemaTables gets one entry per emitted table and modifiedColumns one
                        // per written column; tempSchemaInfos stays empty outside remapping.
                        List<Table> schemaTables = new List<Table>();
                        List<ModifiedColumns> modifiedColumns = new List<ModifiedColumns>();
                        List<SchemaInfo> tempSchemaInfos = new List<SchemaInfo>();
                        // Stays an empty collection unless remapping, in which case
                        // GetSchemaListWithExpression supplies it for the expression rewriting.
                        System.Collections.ObjectModel.ObservableCollection<SchemaInfo> totalSchemaInfos = new System.Collections.ObjectModel.ObservableCollection<SchemaInfo>();
                        if (fromPublish && isOffline)
                        {
                            foreach (SchemaInfo schemaInfo in rdbConnectionProp.Value.SchemaDetails)
                            {
                                // Remapping works on clones of the replaced details, and the
                                // expression rewriting below writes into these clones.
                                tempSchemaInfos.Add(schemaInfo.Clone() as SchemaInfo);
                            }

                            // Receives the single suffix left over from the stamping loop,
                            // together with the clones, the remapped schema, and the target
                            // connection and ODBC types.
                            totalSchemaInfos = this.GetSchemaListWithExpression(tempSchemaInfos, oldSchemaInfoCollection, publishInfoModel.ModifiedConnectionType, publishInfoModel.ModifiedOdbcType, timeStamp);
                        }

                        // Counts only emitted tables, so it indexes oldSchemaInfoCollection in
                        // step with them. Example: details Orders, Expression Fields, Customers
                        // give Orders index 0 and Customers index 1, and the Expression Fields
                        // entry is not counted. The pairing holds only while the replaced detail
                        // list keeps the non-expression tables in the order
                        // oldSchemaInfoCollection was built from.
                        int tableIndex = 0;
                        for (int i = 0; i < rdbConnectionProp.Value.SchemaDetails.Count; i++)
                        {
                            // An Expression Fields detail is not emitted as a table of its own;
                            // its columns are appended to the fields of the table just before it.
                            if (rdbConnectionProp.Value.SchemaDetails[i].ToString() != null && !rdbConnectionProp.Value.SchemaDetails[i].ToString().Equals("Expression Fields"))
                            {
                                // Built fresh for each table and added whole to that table's
                                // Fields.
                                List<FieldInfo> fieldInfos = new List<FieldInfo>();
                                for (int j = 0; j < rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection.Count; j++)
                                {
                                    // One FieldInfo per column. When remapping, the key is taken
                                    // by position from the matching old table, so column j here
                                    // must be column j there. The actual data type is converted
                                    // for the target, and the column's table name gets the suffix.
                                    // All other values are copied as they are, including the
                                    // expression, which is not cloned here as it is for expression
                                    // columns.
                                    FieldInfo schemaFieldInfo = new FieldInfo()
                                    {
                                        Key = isOffline && fromPublish ? oldSchemaInfoCollection[tableIndex].SchemaInfoCollection[j].Key : rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].Key,
                                        ColumnName = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].ColumnName,
                                        UniqueColumnName = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].UniqueColumnName,
                                        ObjectInfo = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].ObjectInfo,
                                        ColumnType = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].ColumnType,
                                        CustomColumnType = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].CustomColumnType,
                                        ActualDataType = isOffline && fromPublish ? this.GetUpdatedActualDataType(rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].ActualDataType, publishInfoModel.ModifiedConnectionType, publishInfoModel.ModifiedOdbcType) : rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].ActualDataType,
                                        DataType = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].DataType,
                                        DefaultDataType = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].DefaultDataType,
                                        IsDataTypeChanged = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].IsDataTypeChanged,
                                        IsFiscalYearStartChanged = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].IsFiscalYearStartChanged,
                                        FiscalYearFormat = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].FiscalYearFormat,
                                        FiscalYearStart = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].FiscalYearStart,
                                        SummaryType = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].SummaryType.ToString(),
                                        Caption = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].Caption,
                                        SortDirection = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].SortDirection,
                                        Expression = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].Expression,
                                        DataSourceName = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].DataSourceName,
                                        DisplaySeries = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].DisplaySeries,
                                        IsExpression = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].IsExpression,
                                        IsAggregation = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].IsAggregation,
                                        IsAllowDbNull = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].IsAllowDbNull,
                                        IsInclude = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].IsInclude,
                                        TableName = isOffline && fromPublish ? (rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].TableName + timeStamp) : rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].TableName,
                                        IsPrimaryKey = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].IsPrimaryKey,
                                        IsForeignKey = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].IsForeignKey,
                                        PrimaryKeyColumn = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].PrimaryKeyColumn,
                                        FormatProperties = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].FormatProperties,
                                        IsSelected = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].IsSelected,
                                        SortMeasureName = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].SortMeasureName,
                                        TreeNodeType = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].TreeNodeType,
                                        DefaultHierarchyName = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].DefaultHierarchyName,
                                        DefaultLevelName = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].DefaultLevelName,
                                        LevelDepth = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].LevelDepth,
                                        DefaultMeasure = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].DefaultMeasure,
                                        MeasureValue = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].MeasureValue,
                                        Parent = FieldInfoSerialization(rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].Parent),
                                        IsBin = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].IsBin,
                                        BinProperties = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].BinProperties
                                    };

                                    // Only OLAP sources serialize a column's nested schema
                                    // entries, appending the result of the view model's
                                    // FieldInfoCollectionSerialization to the field.
                                    var fields = rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.Olap ? mainWindow.ViewModel.FieldInfoCollectionSerialization(rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].SchemaInfoCollection) : null;
                                    if (fields != null)
                                    {
                                        schemaFieldInfo.FieldInfoCollection.AddRange(fields);
                                    }

                                    // Records the key and unique-name pair of each written column.
                                    // The unique name is always copied unchanged, so only the key
                                    // can differ, and only when remapping. Example: a column with
                                    // key K whose old-table counterpart has key K2 is recorded as
                                    // OldKey K and NewKey K2; outside remapping both are K.
                                    modifiedColumns.Add(new ModifiedColumns
                                    {
                                        OldUniqueName = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].UniqueColumnName,
                                        NewUniqueName = schemaFieldInfo.UniqueColumnName,
                                        OldKey = rdbConnectionProp.Value.SchemaDetails[i].SchemaInfoCollection[j].Key,
                                        NewKey = schemaFieldInfo.Key
                                    });
                                    // Fields in a table follow the column order of its detail,
                                    // followed by any expression columns appended below.
                                    fieldInfos.Add(schemaFieldInfo);
                                }

                                // The bounds check keeps the last detail from reading past the
                                // list; only an Expression Fields detail directly after a table is
                                // attached to it.
                                if (i + 1 < rdbConnectionProp.Value.SchemaDetails.Count && rdbConnectionProp.Value.SchemaDetails[i + 1].ColumnName.Equals("Expression Fields"))
                                {
                                    for (int j = 0; j < rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection.Count; j++)
                                    {
                                        // Expression columns keep their own key, actual data type
                                        // and table name even when remapping, and are never marked
                                        // as primary or foreign keys. Their expression is cloned
                                        // directly, so every column under Expression Fields must
                                        // carry one.
                                        FieldInfo expressionFieldInfo = new FieldInfo()
                                        {
                                            Key = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].Key,
                                            ColumnName = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].ColumnName,
                                            UniqueColumnName = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].UniqueColumnName,
                                            ActualDataType = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].ActualDataType,
                                            DataType = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].DataType,
                                            DefaultDataType = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].DefaultDataType,
                                            IsDataTypeChanged = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].IsDataTypeChanged,
                                            IsFiscalYearStartChanged = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].IsFiscalYearStartChanged,
                                            FiscalYearFormat = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].FiscalYearFormat,
                                            FiscalYearStart = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].FiscalYearStart,
                                            SummaryType = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].SummaryType.ToString(),
                                            Caption = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].Caption,
                                            ColumnType = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].ColumnType,
                                            CustomColumnType = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].CustomColumnType,
                                            DateTimeFormat = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].DateTimeFormat,
                                            SortDirection = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].SortDirection,
                                            DisplaySeries = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].DisplaySeries,
                                            Expression = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].Expression.Clone() as ExpressionColumn,
                                            IsExpression = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].IsExpression,
                                            IsAggregation = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].IsAggregation,
                                            IsAllowDbNull = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].IsAllowDbNull,
                                            DataSourceName = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].DataSourceName,
                                            TableName = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].TableName,
                                            IsInclude = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].IsInclude,
                                            IsPrimaryKey = false,
                                            IsForeignKey = false,
                                            PrimaryKeyColumn = string.Empty,
                                            FormatProperties = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].FormatProperties,
                                            IsSelected = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].IsSelected,
                                            DefaultHierarchyName = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].DefaultHierarchyName,
                                            DefaultLevelName = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].DefaultLevelName,
                                            LevelDepth = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].LevelDepth,
                                            TreeNodeType = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].TreeNodeType,
                                            DefaultMeasure = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].DefaultMeasure,
                                            MeasureValue = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].MeasureValue,
                                            Parent = FieldInfoSerialization(rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].Parent)
                                        };

                                        // Same OLAP rule as for the table's own columns.
                                        var fields = rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.Olap ? mainWindow.ViewModel.FieldInfoCollectionSerialization(rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].SchemaInfoCollection) : null;
                                        if (fields != null)
                                        {
                                            expressionFieldInfo.FieldInfoCollection.AddRange(fields);
                                        }

                                        // The key is never remapped here, so OldKey and NewKey are
                                        // always equal for expression columns.
                                        modifiedColumns.Add(new ModifiedColumns
                                        {
                                            OldUniqueName = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].UniqueColumnName,
                                            NewUniqueName = expressionFieldInfo.UniqueColumnName,
                                            OldKey = rdbConnectionProp.Value.SchemaDetails[i + 1].SchemaInfoCollection[j].Key,
                                            NewKey = expressionFieldInfo.Key
                                        });
                                        fieldInfos.Add(expressionFieldInfo);
                                    }
                                }

                                ExpressionStringGeneration expressionGeneration;
                                expressionGeneration = new ExpressionStringGeneration(rdbSource.ConnectionProperties.ConnectionType, rdbSource.ConnectionProperties.OdbcDbmsServerType) { DataEngine = rdbConnectionProp.Value.DataEngine };
                                // Looks only at fields that have a parent. When a field's
                                // expression lists at least one non-empty dashboard parameter, all
                                // of its parameters, empty ones included, are appended to the view
                                // model's ExpressionDashboardParameters. This runs for every
                                // table, so the entries accumulate across tables.
                                foreach (FieldInfo tableExpInfo in fieldInfos.Where(tableExpinfo => tableExpinfo.Parent != null))
                                {
                                    if (tableExpInfo != null && tableExpInfo.Expression.DashboardParameter != null && tableExpInfo.Expression.DashboardParameter.Count > 0)
                                    {
                                        if (tableExpInfo.Expression.DashboardParameter.Any(dashboardParameter => !dashboardParameter.Equals(string.Empty)))
                                        {
                                            tableExpInfo.Expression.DashboardParameter.ToList().ForEach(dashboardParameter => { mainWindow.ViewModel.ExpressionDashboardParameters.Add(dashboardParameter); });
                                        }
                                    }
                                }

                                // Remapping rewrites the expressions of parented fields for the
                                // target, using the cloned details and the combined schema list.
                                if (fromPublish && isOffline)
                                {
                                    ExpressionStringGeneration publishExpressionGeneration;
                                    // Built with the publish model's Modified connection and ODBC
                                    // types rather than the serialized source's, so the
                                    // regenerated expressions are produced for the target.
                                    publishExpressionGeneration = new ExpressionStringGeneration(publishInfoModel.ModifiedConnectionType, publishInfoModel.ModifiedOdbcType) { DataEngine = rdbConnectionProp.Value.DataEngine };
                                    foreach (FieldInfo tableInfo in fieldInfos.Where(m => m.Parent != null))
                                    {
                                        SchemaInfo schema = null;
                                        foreach (SchemaInfo schemaInfo in tempSchemaInfos)
                                        {
                                            schema = schemaInfo.SchemaInfoCollection.Find(m => m.UniqueColumnName == tableInfo.Parent.Parent.UniqueColumnName);
                                        }

                                        // Expression and FormattedExpression are both regenerated
                                        // from the field's DisplayText; the boolean argument
                                        // selects the formatted variant.
                                        tableInfo.Expression.Expression = publishExpressionGeneration.MultipleTableExpressionFormat(tempSchemaInfos, tableInfo.Expression.DisplayText, false, totalSchemaInfos);
                                        tableInfo.Expression.FormattedExpression = publishExpressionGeneration.MultipleTableExpressionFormat(tempSchemaInfos, tableInfo.Expression.DisplayText, true, totalSchemaInfos);
                                        // The total-function form is cleared rather than
                                        // regenerated for the target.
                                        tableInfo.Expression.FormattedExpressionForTotalFunction = null;
                                        // The new expressions are copied to a cloned schema entry
                                        // only when one was found. After that, every column of
                                        // every clone has its expressions recomputed with
                                        // GetExpressionColumnsInExpression.
                                        if (schema != null)
                                        {
                                            schema.Expression.Expression = tableInfo.Expression.Expression;
                                            schema.Expression.FormattedExpression = tableInfo.Expression.FormattedExpression;
                                            // The recomputation covers every clone, not just the
                                            // one holding the matched entry, and runs again for
                                            // each parented field that finds a match.
                                            foreach (SchemaInfo schemaInfo in tempSchemaInfos)
                                            {
                                                schemaInfo.SchemaInfoCollection.ForEach(info =>
                                                {
                                                    info.Expression.Expression = publishExpressionGeneration.GetExpressionColumnsInExpression(tempSchemaInfos, info, false);
                                                    info.Expression.FormattedExpression = publishExpressionGeneration.GetExpressionColumnsInExpression(tempSchemaInfos, info, true);
                                                });
                                            }
                                        }
                                    }
                                }

                                // FunctionBased connections keep a single position entry. All
                                // other options look up the position by the table's unique name, and
                                // a missing match places the table at 0,0.
                                var selectedDataEngine = rdbConnectionProp.Value.DataEngine.ConnectionOption != ConnectionOption.FunctionBased ?
                                     rdbConnectionProp.Value.TablePositions.FirstOrDefault(tablePosition => tablePosition.Name == rdbConnectionProp.Value.SchemaDetails[i].UniqueColumnName) :
                                     rdbConnectionProp.Value.TablePositions.FirstOrDefault();

                                // When publishing to an ODBC MS Access or Oracle target, the
                                // header is the table's unique name plus the suffix; this tests
                                // fromPublish and the model only, not isOffline. For ODBC Oracle,
                                // SharePoint or Excel engines, SchemaName is the topmost
                                // ancestor's column name, up to two levels: the table's own name
                                // without a parent, the parent's without a grandparent, else the
                                // grandparent's. For other engines it is the engine's
                                // OracleSchemaName when publishing to ODBC Oracle, and null
                                // otherwise. When remapping, the primary key column, table key,
                                // object info and extract key come from the old table.
                                Table schemaTable = new Table
                                {
                                    LocationX = selectedDataEngine == null ? 0 : selectedDataEngine.Left,
                                    LocationY = selectedDataEngine == null ? 0 : selectedDataEngine.Top,
                                    Header = (fromPublish && publishInfoModel != null && publishInfoModel.ModifiedConnectionType == ConnectionProviderType.Odbc && (publishInfoModel.ModifiedOdbcType == OdbcDbmsType.MSAccess || publishInfoModel.ModifiedOdbcType == OdbcDbmsType.Oracle)) ? rdbConnectionProp.Value.SchemaDetails[i].UniqueColumnName + timeStamp : rdbConnectionProp.Value.SchemaDetails[i].ColumnName,
                                    SchemaName = (rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.Odbc && rdbConnectionProp.Value.DataEngine.OdbcDbmsServerType == OdbcDbmsType.Oracle) || rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.SharePoint || rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.Excel ?
                                       rdbConnectionProp.Value.SchemaDetails[i].Parent == null ? rdbConnectionProp.Value.SchemaDetails[i].ColumnName : rdbConnectionProp.Value.SchemaDetails[i].Parent.Parent == null ? rdbConnectionProp.Value.SchemaDetails[i].Parent.ColumnName : rdbConnectionProp.Value.SchemaDetails[i].Parent.Parent.ColumnName :
                                       fromPublish && publishInfoModel != null && publishInfoModel.ModifiedOdbcType == OdbcDbmsType.Oracle && publishInfoModel.ModifiedConnectionType == ConnectionProviderType.Odbc ? rdbConnectionProp.Value.DataEngine.OracleSchemaName : null,
                                    OracleSchemaName = rdbConnectionProp.Value.DataEngine.OracleSchemaName,
                                    Caption = rdbConnectionProp.Value.SchemaDetails[i].Caption,
                                    UniqueColumnName = rdbConnectionProp.Value.SchemaDetails[i].UniqueColumnName,
                                    NodeType = rdbConnectionProp.Value.SchemaDetails[i].TreeNodeType,
                                    PrimaryKeyColumn = isOffline && fromPublish ? oldSchemaInfoCollection[tableIndex].PrimaryKeyColumn : rdbConnectionProp.Value.SchemaDetails[i].PrimaryKeyColumn,
                                    TableKey = isOffline && fromPublish ? oldSchemaInfoCollection[tableIndex].Key : rdbConnectionProp.Value.SchemaDetails[i].Key,
                                    ObjectInfo = isOffline && fromPublish ? oldSchemaInfoCollection[tableIndex].ObjectInfo : rdbConnectionProp.Value.SchemaDetails[i].ObjectInfo,
                                    ExtractKey = isOffline && fromPublish ? oldSchemaInfoCollection[tableIndex].ExtractKey : rdbConnectionProp.Value.SchemaDetails[i].ExtractKey
                                };
                                if (fieldInfos != null)
                                {
                                    schemaTable.Fields.AddRange(fieldInfos);
                                }

                                schemaTables.Add(schemaTable);
                                tableIndex++;
                            }
                        }

                        // Table relations, and the multi-source join relations further down, are
                        // assigned from the engine as they are.
                        rdbSource.TableRelationshipInformation = rdbConnectionProp.Value.DataEngine.TableRelations;
                        // The key and name pairs are stored under the dictionary key, which is the
                        // requested data source name, not the record's Name.
                        mainWindow.ViewModel.ModifiedUniqueNames.Add(rdbConnectionProp.Key, modifiedColumns);
                        // The tree view schema is replaced outright by the tables built above, in
                        // detail order.
                        rdbSource.TreeViewSchemaInfo.Clear();
                        if (schemaTables != null)
                        {
                            rdbSource.TreeViewSchemaInfo.AddRange(schemaTables);
                        }

                        // Dynamic query parameters are added to the record when the connection
                        // settings carry dashboard parameters, except when IsSaveMenuItemClick is
                        // set.
                        if (rdbSource.ConnectionProperties.DashboardParameters.Count > 0 && !this.mainWindow.IsSaveMenuItemClick)
                        {
                            foreach (DashboardParameter dashboardParameter in mainWindow.ViewModel.DynamicQueryParameters)
                            {
                                rdbSource.DashboardParameters.Add(dashboardParameter);
                            }
                        }

                        // Join relations across data sources are taken from the engine unchanged.
                        rdbSource.MultiDataSourceJoinRelations = rdbConnectionProp.Value.DataEngine.MultiDataSourceJoinRelations;
                        // The record is appended to DataSources and also becomes DataSource, so
                        // after the call DataSource is the last record written.
                        DataSources.Add(rdbSource);
                        DataSource = rdbSource;
                    }
                    else if (rdbConnectionProp.Value != null)
                    {
                        // Connection-only record for a source with no schema details. No tables,
                        // filters or tree view entries are written, and ModifiedUniqueNames gets
                        // no entry for this source.
                        DataSource rdbSource = new DataSource();
                        rdbSource.DatabaseType = ConnectionType.Rdb;
                        rdbSource.Name = rdbConnectionProp.Value.DataSourceName;
                        rdbSource.Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                        rdbSource.Description = rdbConnectionProp.Value.DataSourceDescription;
                        rdbSource.IsEncrypted = true;
                        // Forced to true whatever the properties' CanWrite holds.
                        rdbSource.CanWrite = true;
                        rdbSource.TempConnectionString = EncryptConnectionString(rdbConnectionProp.Value.TempConnectionString);
                        rdbSource.TempConnectionType = rdbConnectionProp.Value.TempConnectionType;
                        // Taken from the properties' TempOdbcDbmsServerType rather than from the
                        // engine, unlike the full record.
                        rdbSource.TempOdbcDbmsServerType = rdbConnectionProp.Value.TempOdbcDbmsServerType;

                        // Oracle, PostgreSQL and MySQL engines always get live settings built from
                        // the engine's current connection, encrypted, with an empty table name,
                        // whether or not agent mode is set. Other engines copy their stored live
                        // settings.
                        if (rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.Oracle
                            || rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.PostgreSQL
                            || rdbConnectionProp.Value.DataEngine.ConnectionType == ConnectionProviderType.MySql)
                        {
                            rdbSource.LiveConnectionProperties = new LiveConnectionSettings
                            {
                                LiveConnectionString = EncryptConnectionString(rdbConnectionProp.Value.DataEngine.ConnectionString),
                                LiveConnectionType = rdbConnectionProp.Value.DataEngine.ConnectionType,
                                IsPublish = fromPublish,
                                LiveTableName = string.Empty
                            };
                        }
                        else
                        {
                            rdbSource.LiveConnectionProperties = new LiveConnectionSettings
                            {
                                LiveConnectionString = rdbConnectionProp.Value.DataEngine.LiveConnectionString,
                                LiveConnectionType = rdbConnectionProp.Value.DataEngine.LiveConnectionType,
                                IsPublish = rdbConnectionProp.Value.DataEngine.IsPublish,
                                LiveTableName = rdbConnectionProp.Value.DataEngine.LiveTableName
                            };
                        }

                        // Follows the same remapping rules as the full record, except that
                        // TableName is always empty, because no table is written for this source.
                        rdbSource.ConnectionProperties = new ConnectionSettings
                        {
                            ConnectOption = ConnectOption.DictionaryBased,
                            ConnectionString = EncryptConnectionString(isOffline && fromPublish ? publishInfoModel.ModifiedConnectionString : rdbConnectionProp.Value.DataEngine.ConnectionString),
                            InternalConnectionString = fromPreview ? EncryptConnectionString(rdbConnectionProp.Value.DataEngine.InternalConnectionString) : null,
                            IsEncrypted = true,
                            ConnectionType = isOffline && fromPublish ? publishInfoModel.ModifiedConnectionType : rdbConnectionProp.Value.DataEngine.ConnectionType,
                            OdbcDbmsServerType = isOffline && fromPublish ? publishInfoModel.ModifiedOdbcType : rdbConnectionProp.Value.DataEngine.OdbcDbmsServerType,
                            TableName = string.Empty,
                            ExtractedDataFilePath = string.Empty,
                            IsInternalEncrypted = true,
                            IsQueryMode = !(fromPublish && isOffline) && rdbConnectionProp.Value.DataEngine.IsQueryMode,
                            IsExtractMode = !(fromPublish && isOffline) && rdbConnectionProp.Value.DataEngine.IsExtractMode,
                            OdbcServerSupportedKeywords = rdbConnectionProp.Value.DataEngine.OdbcServerSupportedKeywords,
                            QueryText = isOffline && fromPublish ? null : rdbConnectionProp.Value.DataEngine.QueryText,
                            ConnectionOption = rdbConnectionProp.Value.DataEngine.ConnectionOption,
                            StoredProcedureName = rdbConnectionProp.Value.DataEngine.StoredProcedureName,
                            StoredProcedureCaption = rdbConnectionProp.Value.DataEngine.StoredProcedureCaption,
                            IsLoadAllData = rdbConnectionProp.Value.DataEngine.IsLoadAllData
                        };

                        // Unlike the full record, only the query parameters are copied here; the
                        // engine's dashboard parameters are not appended to the settings.
                        rdbSource.TableRelationshipInformation = rdbConnectionProp.Value.DataEngine.TableRelations;
                        foreach (QueryParameters queryParameter in rdbConnectionProp.Value.DataEngine.Parameters)
                        {
                            rdbSource.ConnectionProperties.QueryParameters.Add(queryParameter);
                        }
                        rdbSource.PublishSettings = new PublishSettings
                        {
                            CredentialRetrievalType = rdbConnectionProp.Value.DataEngine.PublishSettings.CredentialRetrievalType,
                            UserId = rdbConnectionProp.Value.DataEngine.PublishSettings.UserId,
                            Password = rdbConnectionProp.Value.DataEngine.PublishSettings.Password
                        };
                        // Connection parameters are encrypted from the same inputs as for the full
                        // record.
                        rdbSource.ConnectionProperties.ConnectionParameters = EncryptConnectionParameters(fromPublish, rdbConnectionProp.Value, dataSourceName, publishInfoModel);
                        // Dynamic query parameters are added under the same condition as for the
                        // full record.
                        if (rdbSource.ConnectionProperties.DashboardParameters.Count > 0 && !this.mainWindow.IsSaveMenuItemClick)
                        {
                            foreach (DashboardParameter dashboardParameter in mainWindow.ViewModel.DynamicQueryParameters)
                            {
                                rdbSource.DashboardParameters.Add(dashboardParameter);
                            }
                        }

                        rdbSource.MultiDataSourceJoinRelations = rdbConnectionProp.Value.DataEngine.MultiDataSourceJoinRelations;
                        // Here DataSource is set before the record is appended, the reverse of the
                        // full record. Either way, the call ends with this record as DataSource
                        // and as the last entry in DataSources.
                        DataSource = rdbSource;
                        DataSources.Add(rdbSource);
                    }
                }
            }
       }
       #endregion
       #endregion

    }
}
