/*
 * Converts one relational data source entry from DataSourceWizardViewModel.RdbDictionary into a
 * serializable DataSource and appends it to DataSources. When the source is being published and
 * IsExtract holds, connection details come from the PublishServerModel's modified connection,
 * while column keys, data types, table names and calculated-field expressions are rewritten for
 * that target provider. Otherwise the engine's own connection settings and schema values are
 * carried over. Along the way it copies initial filters, the main window's user filters, table
 * layout positions and dynamic query parameters. A cancellation token is checked between filters
 * and between tables, and a cancelled call returns before anything is added.
 */
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Localization;
using DashboardApplication.Serialization;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using ConnectionType = Syncfusion.Dashboard.Base.Serialization.ConnectionType;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Windows;
using System.Collections.ObjectModel;

namespace DashboardApplication.Serialization
{
    partial class DashboardSerializer
    {
        #region Public Methods

        /// <summary>
        /// Whether a data source published on its own with the publish model is read from the
        /// target server it is moved to (the model is not in extract mode and the engine is one of
        /// the listed providers).
        /// </summary>
        internal static bool IsExtract(PublishServerModel publishModel, RelationalEngine dataEngine)
        {
            // Examples of the check: a SQL engine with a model whose IsExtractMode is false gives
            // true. An ODBC engine whose OdbcDbmsServerType is anything but Drill gives false. A
            // SQLite engine gives true only when the engine itself is in extract mode. A null
            // publishModel gives false whatever the engine is.
            return publishModel != null && !publishModel.IsExtractMode &&
                           (dataEngine.ConnectionType == ConnectionProviderType.SQL ||
                            dataEngine.ConnectionType == ConnectionProviderType.MYSQL ||
                            (dataEngine.ConnectionType == ConnectionProviderType.ODBC && dataEngine.OdbcDbmsServerType == OdbcDbmsType.Drill) ||
                            dataEngine.ConnectionType == ConnectionProviderType.ORACLE ||
                            dataEngine.ConnectionType == ConnectionProviderType.OTHERS ||
                            dataEngine.ConnectionType == ConnectionProviderType.POSTGRESGREENPLUM ||
                            dataEngine.ConnectionType == ConnectionProviderType.JSON || (dataEngine.ConnectionType == ConnectionProviderType.SQLITE &&
                            dataEngine.IsExtractMode));//ExtractAndLiveModel
        }

        /// <summary>
        /// Builds one DataSource from the RdbDictionary entry named datasourceName and adds it to
        /// DataSources as the last step. The rewrite path (isExtract &amp;&amp; fromPublish)
        /// changes keys, types and expressions for the publish target, and the plain path copies
        /// stored values. A non-default token lets the call stop early, and a stop drops the partly
        /// built source. publishModel is only read on the rewrite path or where fromPublish is set.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]

        internal void WrapDataSource(string datasourceName, bool fromPublish, PublishServerModel publishModel = null, CancellationToken token = default(CancellationToken))
        {
            // connectionProperties is the wizard's entry for this source. Most values below are
            // read from it or from its DataEngine.
            var connectionProperties = DataSourceWizardViewModel.RdbDictionary[datasourceName];
            OdbcDbmsType odbcType = DataSourceWizardViewModel.RdbDictionary[datasourceName].DataEngine.OdbcDbmsServerType;
            // The rewrite path needs both this result and fromPublish, so saving without
            // publishing always keeps the stored connection settings.
            var isExtract = IsExtract(publishModel, connectionProperties.DataEngine);
            // On the rewrite path this gets one SchemaInfo per real table, in SchemaDetails order.
            // Later code indexes it by position and searches it by key, so the order matters.
            List<SchemaInfo> schemaInfos = new List<SchemaInfo>();
            // Falls back to the first schema entry's caption, or to an empty string when the
            // source has no schema entries.
            string tableName = DataSourceWizardViewModel.RdbDictionary[datasourceName].SchemaDetails.Count > 0
                                   ? DataSourceWizardViewModel.RdbDictionary[datasourceName].SchemaDetails[0].Caption
                                   : string.Empty;
            // Stays empty unless publishing on the rewrite path, so every later "+ timeStamp"
            // suffix adds nothing in the ordinary save.
            var timeStamp = string.Empty;
            if (fromPublish && isExtract)
            {
                // Each table gets a publish key built from its unique name plus its stored
                // modification suffix. GetSchemaInfoList turns that key into the target-side
                // schema.
                for (int index = 0; index < DataSourceWizardViewModel.RdbDictionary[datasourceName].SchemaDetails.Count; index++)
                {
                    // "Expression Fields" entries hold calculated fields, not a table, so they get
                    // no SchemaInfo. This keeps schemaInfos one-to-one with real tables.
                    if (!DataSourceWizardViewModel.RdbDictionary[datasourceName].SchemaDetails[index].ColumnName.Equals("Expression Fields"))
                    {
                        // The lookup key is the data source name followed by the table's unique
                        // name, e.g. "Sales" + "Orders" = "SalesOrders". After the loop, timeStamp
                        // keeps the value from the last table visited, and later lines reuse that
                        // one value.
                        timeStamp = mainWindow.ViewModel.ModifiedTableNames[DataSourceWizardViewModel.RdbDictionary[datasourceName].DataEngine.DataSourceName + DataSourceWizardViewModel.RdbDictionary[datasourceName].SchemaDetails[index].UniqueColumnName];
                        // For example, unique name "Orders" with suffix "T1" gives key "OrdersT1".
                        // The same concatenation is repeated later to find this table's entries in
                        // schemaInfos.
                        string existingPublishKey = DataSourceWizardViewModel.RdbDictionary[datasourceName].SchemaDetails[index].UniqueColumnName + timeStamp;
                        schemaInfos.Add(GetSchemaInfoList(publishModel, existingPublishKey, DataSourceWizardViewModel.RdbDictionary[datasourceName].SchemaDetails[index].UniqueColumnName));
                    }
                }
            }

            // The saved source is marked as a database source and as encrypted. Its connection
            // strings below are passed through EncryptConnectionString, except the carried-over
            // live string in the else branch.
            var rdbSource = new DataSource { DatabaseType = ConnectionType.DATABASESOURCE };
            rdbSource.IsEncrypted = true;
            rdbSource.Name = connectionProperties.DataEngine.DataSourceName;
            // The Id is copied only when the engine's DataSourceName is itself a key in
            // RdbDictionary. Otherwise the DataSource keeps whatever Id its constructor gave it.
            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(rdbSource.Name))
            {
                rdbSource.Id = DataSourceWizardViewModel.RdbDictionary[rdbSource.Name].DataSourceId;
            }
            rdbSource.Description = connectionProperties.DataSourceDescription;
            // Stamps the saved source with the running assembly's version.
            rdbSource.Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            rdbSource.CanWrite = connectionProperties.CanWrite;
            rdbSource.IsDipMode = connectionProperties.IsDipMode;
            // For Oracle, Postgres/Greenplum, JSON and extract-mode SQLite, live settings are
            // taken from the engine's current connection, with an encrypted string and IsPublish
            // set from fromPublish. Every other provider carries over the live values already
            // stored on the engine unchanged.
            if (connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.ORACLE 
                || connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.POSTGRESGREENPLUM 
                || connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.JSON 
                || (connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.SQLITE && connectionProperties.DataEngine.IsExtractMode))
            {
                rdbSource.LiveConnectionProperties = new LiveConnectionSettings
                {
                    LiveConnectionString = EncryptConnectionString(connectionProperties.DataEngine.ConnectionString),
                    LiveConnectionType = connectionProperties.DataEngine.ConnectionType,
                    IsPublish = fromPublish,
                    LiveTableName = connectionProperties.DataEngine.TableName,
                };
            }
            else
            {
                rdbSource.LiveConnectionProperties = new LiveConnectionSettings
                {
                    LiveConnectionString = connectionProperties.DataEngine.LiveConnectionString,
                    LiveConnectionType = connectionProperties.DataEngine.LiveConnectionType,
                    IsPublish = connectionProperties.DataEngine.IsPublish,
                    LiveTableName = connectionProperties.DataEngine.LiveTableName,
                };
            }

            // On the rewrite path, the string, provider and ODBC type come from publishModel's
            // modified values. The table name becomes the first publish schema's ColumnName,
            // extract and query modes are switched off, and QueryText is null. Otherwise the
            // engine's values are used, and the table name is the first caption from above.
            rdbSource.ConnectionProperties = new ConnectionSettings
            {
                ConnectOption = ConnectOption.OnLoad,
                ConnectionString = EncryptConnectionString((isExtract && fromPublish) ? publishModel.ModifiedConnectionString : connectionProperties.DataEngine.ConnectionString),
                IsEncrypted = true,
                ConnectionType = (isExtract && fromPublish) ? publishModel.ModifiedConnectionType : connectionProperties.DataEngine.ConnectionType,
                OdbcDbmsServerType = (isExtract && fromPublish) ? publishModel.ModifiedOdbcType : connectionProperties.DataEngine.OdbcDbmsServerType,
                TableName = (isExtract && fromPublish) && schemaInfos.Count > 0 ? schemaInfos[0].ColumnName : tableName,
                IsInternalEncrypted = true,
                IsExtractMode = (!(isExtract && fromPublish) && connectionProperties.DataEngine.IsExtractMode),
                OdbcServerSupportedKeywords = connectionProperties.DataEngine.OdbcServerSupportedKeywords,
                IsQueryMode = !(isExtract && fromPublish) && connectionProperties.DataEngine.IsQueryMode,
                QueryText = (isExtract && fromPublish) ? null : connectionProperties.DataEngine.QueryText,
                ConnectionOption = connectionProperties.DataEngine.ConnectionOption,
                StoredProcedureName = connectionProperties.DataEngine.StoredProcedureName,
                StoredProcedureCaption = connectionProperties.DataEngine.StoredProcedureCaption,
                IsLoadAllData = connectionProperties.DataEngine.IsLoadAllData,
            };

            // Query parameters and dashboard parameters are added item by item into the new
            // settings' lists, in engine order.
            foreach (var item in connectionProperties.DataEngine.Parameters)
            {
                rdbSource.ConnectionProperties.QueryParameters.Add(item);
            }
            foreach (var item in connectionProperties.DataEngine.DashboardParameters)
            {
                rdbSource.ConnectionProperties.DashboardParameters.Add(item);
            }

            // Credential retrieval type, user id and password are copied from the engine's publish
            // settings as they are.
            rdbSource.PublishSettings = new PublishSettings
            {
                CredentialRetrievalType = connectionProperties.DataEngine.PublishSettings.CredentialRetrievalType,
                UserId = connectionProperties.DataEngine.PublishSettings.UserId,
                Password = connectionProperties.DataEngine.PublishSettings.Password,
            };
            // This must run after ConnectionProperties is assigned above, because it sets a member
            // of that object. It gets the same publish inputs so the parameters can follow the
            // target connection.
            rdbSource.ConnectionProperties.ConnectionParameters = EncryptConnectionParameters(fromPublish, connectionProperties, datasourceName, publishModel);

            if (connectionProperties.DataEngine!=null && connectionProperties.DataEngine.CubeEngine != null)
            {
                // Only cube-backed engines have a CubeEngine. For them the cube name is saved with
                // the connection.
                rdbSource.ConnectionProperties.CubeName = connectionProperties.DataEngine.CubeEngine.CubeName;
            }

            if (connectionProperties.DataEngine.JsonDataInfo != null)
            {
                // JSON sources also carry their table layout information.
                rdbSource.JsonTableInfoCollection = connectionProperties.DataEngine.JsonDataInfo.JsonTableInfoCollection;
            }

            // Initial filters are rebuilt only when the engine has at least one. With a null or
            // empty list, rdbSource.InitialFilters is left as created.
            if (connectionProperties.DataEngine.InitialFilterList != null && connectionProperties.DataEngine.InitialFilterList.Count > 0)
            {
                rdbSource.InitialFilters.Clear();

                foreach (var filterColumn in connectionProperties.DataEngine.InitialFilterList)
                {
                    // A default token is never checked. A cancelled token returns before
                    // DataSources.Add, so nothing from this call is saved.
                    if (token != default(CancellationToken))
                        if (token.IsCancellationRequested)
                            return;

                    // Each filter's column is copied into a new FieldInfo. On the rewrite path,
                    // Key is looked up in schemaInfos with the parent table's unique name plus
                    // timeStamp and the column name. A non-empty ActualDataType is converted to
                    // the target provider's type. TopMeasureName becomes the UniqueColumnName of
                    // the publish schema column with that name, inside the table whose Key equals
                    // the filter's ParentKey, or empty when no top measure is set. ParentKey
                    // prefers the live parent's key over the stored one.
                    var filterColumnSettings = new FilterColumnSettings
                    {
                        SelectedIndex = filterColumn.SelectedIndex,
                        ColumnInfo = new FieldInfo
                        {
                            IsDataTypeChanged = filterColumn.ColumnInfo.IsDataTypeChanged,
                            DataType = filterColumn.ColumnInfo.DataType,
                            ColumnName = filterColumn.ColumnInfo.ColumnName,
                            UniqueColumnName = filterColumn.ColumnInfo.UniqueColumnName,
                            ObjectInfo = filterColumn.ColumnInfo.ObjectInfo,
                            Key = (isExtract && fromPublish) ? GetPublishDashboardSerializedkey(schemaInfos, filterColumn.ColumnInfo.Parent.UniqueColumnName + timeStamp, filterColumn.ColumnInfo.ColumnName) : filterColumn.ColumnInfo.Key,
                            Caption = filterColumn.ColumnInfo.Caption,
                            SummaryType = filterColumn.ColumnInfo.SummaryType.ToString(),
                            SortDirection = filterColumn.ColumnInfo.SortDirection,
                            CustomText = filterColumn.ColumnInfo.CustomText,
                            IsTop = filterColumn.ColumnInfo.IsTop,
                            IsTopNDateFormat = filterColumn.ColumnInfo.IsTopNDateFormat,
                            ActualDataType = (isExtract && fromPublish) && !string.IsNullOrEmpty(filterColumn.ColumnInfo.ActualDataType) ?
                            GetUpdatedActualDataType(filterColumn.ColumnInfo.ActualDataType, publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType)
                            : filterColumn.ColumnInfo.ActualDataType,
                            IsFilter = filterColumn.ColumnInfo.IsFilter,
                            TopMeasureName = (isExtract && fromPublish)
                             ? (!string.IsNullOrEmpty(filterColumn.ColumnInfo.TopMeasureName) ? schemaInfos.FirstOrDefault(schemaInfo => schemaInfo.Key == filterColumn.ColumnInfo.ParentKey).SchemaInfoCollection.FirstOrDefault(finfoChild => finfoChild.ColumnName == filterColumn.ColumnInfo.TopMeasureName).UniqueColumnName : string.Empty)
                             : filterColumn.ColumnInfo.TopMeasureName,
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
                            MeasureValue = filterColumn.ColumnInfo.MeasureValue,
                            IsFiscalYearStartChanged = filterColumn.ColumnInfo.IsFiscalYearStartChanged,
                            FiscalYearFormat = filterColumn.ColumnInfo.FiscalYearFormat,
                            FiscalYearStart = filterColumn.ColumnInfo.FiscalYearStart,
                            Parent = FieldInfoSerialization(filterColumn.ColumnInfo.Parent),
                            ParentKey = filterColumn.ColumnInfo.Parent != null ? filterColumn.ColumnInfo.Parent.Key : filterColumn.ColumnInfo.ParentKey,
                            TreeNodeType = filterColumn.ColumnInfo.TreeNodeType,
                            DefaultMeasure = filterColumn.ColumnInfo.DefaultMeasure
                        },
                        HasNull = filterColumn.HasNull,
                        HasEmpty = filterColumn.HasEmpty,
                        IsTop = filterColumn.IsTop,
                        StartSequence = filterColumn.StartSequence,
                        EndSequence = filterColumn.EndSequence,
                        IsSequence = filterColumn.IsSequence,
                        IsExcept = filterColumn.IsExcept,
                        IsMultipleSequence = filterColumn.IsMultipleSequence,
                        RelativeDateFilter = filterColumn.RelativeDateFilter,
                        SelectedOperator = filterColumn.SelectedOperator,
                        IsSelectedItemsSerialized = filterColumn.IsSelectedItemsSerialized,
                    };

                    // MultipleSequence is replaced only for multiple-sequence filters. The list is
                    // emptied first so the saved copy holds exactly the source list, or nothing
                    // when that list is null.
                    if (filterColumn.IsMultipleSequence)
                    {
                        filterColumnSettings.MultipleSequence.Clear();
                        if (filterColumn.MultipleSequenceList != null)
                        {
                            filterColumnSettings.MultipleSequence.AddRange(filterColumn.MultipleSequenceList);
                        }
                    }

                    // Excepted values are copied only when there is at least one. With none, the
                    // new collection is left as created.
                    if (filterColumn.ExceptedValues != null && filterColumn.ExceptedValues.Count > 0)
                    {
                        filterColumnSettings.ExceptedValues.Clear();
                        if (filterColumn.ExceptedValues != null)
                        {
                            filterColumnSettings.ExceptedValues.AddRange(filterColumn.ExceptedValues);
                        }
                    }

                    // SelectedIndexes is emptied and not refilled here. The selection carried over
                    // is SelectedIndex from the initializer above.
                    filterColumnSettings.SelectedIndexes.Clear();

                    // The measure, dimension, date and top-N filter details are assigned as the
                    // same objects, not rebuilt.
                    filterColumnSettings.MeasureFilterInfo = filterColumn.MeasureFilterInfo;
                    filterColumnSettings.DimensionFilterInfo = filterColumn.DimensionFilterInfo;
                    filterColumnSettings.DateFilterInfo = filterColumn.DateFilterInfo;
                    filterColumnSettings.TopProperties = filterColumn.TopProperties;

                    rdbSource.InitialFilters.Add(filterColumnSettings);
                }
            }

            // User filters are always emptied first, then refilled from the main window. Only
            // filters with at least one selected item are kept. For example, three filters where
            // one has an empty SelectedItemsList save two.
            rdbSource.UserFilters.Clear();
            if (mainWindow.UserFilters != null && mainWindow.UserFilters.Count > 0 && mainWindow.UserFilters.Any(item => item.SelectedItemsList.Any()))
            {
                List<UserFilter> userfilters = new List<UserFilter>();
                userfilters.AddRange(mainWindow.UserFilters.Where(item => item.SelectedItemsList.Any()));
                userfilters.ForEach(val => rdbSource.UserFilters.Add(val));
            }

            // tableInfos gets one Table per real schema table, in SchemaDetails order.
            // modifiedColumns records each column's unique name and key before and after this
            // conversion.
            var tableInfos = new List<Table>();
            List<ModifiedColumns> modifiedColumns = new List<ModifiedColumns>();
            var tempSchemaInfos = new List<SchemaInfo>();
            var totalSchemaInfos = new ObservableCollection<SchemaInfo>();
            // On the rewrite path, tempSchemaInfos holds clones of the schema entries. The
            // expression rewrites below update these clones when a matching column is found.
            // totalSchemaInfos is built from the clones, the publish schemas, the target provider
            // and timeStamp. Both lists feed MultipleTableExpressionFormat.
            if (fromPublish && isExtract)
            {
                foreach (var schemaInfoCollection in connectionProperties.SchemaDetails)
                {
                    tempSchemaInfos.Add(schemaInfoCollection.Clone() as SchemaInfo);
                }
                totalSchemaInfos = GetSchemaListWithExpression(tempSchemaInfos, schemaInfos, publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType, timeStamp);
            }

            // Each non-expression entry becomes one Table. An "Expression Fields" entry is skipped
            // here and instead read by the table just before it. For [Orders, Expression Fields,
            // Customers]: i=0 builds Orders and reads i=1's fields, i=1 is skipped, and i=2 builds
            // Customers with nothing after it.
            for (int i = 0; i < connectionProperties.SchemaDetails.Count; i++)
            {
                // Same cancellation rule as the filter loop: stopping here saves nothing.
                if (token != default(CancellationToken))
                    if (token.IsCancellationRequested)
                        return;
                
                if (!connectionProperties.SchemaDetails[i].ColumnName.Equals("Expression Fields"))
                {
                    List<FieldInfo> fieldInfos = new List<FieldInfo>();

                    for (int j = 0; j < connectionProperties.SchemaDetails[i].SchemaInfoCollection.Count; j++)
                    {
                        // Copies one table column. On the rewrite path, Key is found in
                        // schemaInfos through the table's unique name plus timeStamp and the
                        // column name. ActualDataType is converted for the target provider.
                        // TableName gets the suffix, e.g. "Orders" + "T1" gives "OrdersT1".
                        // Otherwise the stored values are used.
                        var tableExpInfo = new FieldInfo
                        {
                            Key = (isExtract && fromPublish && publishModel != null) ? GetPublishDashboardSerializedkey(schemaInfos, connectionProperties.SchemaDetails[i].UniqueColumnName + timeStamp, connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].ColumnName) : connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].Key,
                            ColumnName = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].ColumnName,
                            UniqueColumnName = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].UniqueColumnName,
                            ObjectInfo = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].ObjectInfo,
                            ActualDataType = (isExtract && fromPublish) ? GetUpdatedActualDataType(connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].ActualDataType, publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType) : connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].ActualDataType,
                            DataType = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].DataType,
                            DefaultDataType = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].DefaultDataType,
                            IsDataTypeChanged = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].IsDataTypeChanged,
                            FormatProperties = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].FormatProperties,
                            SummaryType = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].SummaryType.ToString(),
                            Caption = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].Caption,
                            ColumnType = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].ColumnType,
                            CustomColumnType = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].CustomColumnType,
                            SortDirection = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].SortDirection,
                            Expression = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].Expression,
                            TableName = (isExtract && fromPublish) ? connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].TableName + timeStamp : connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].TableName,
                            IsInclude = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].IsInclude,
                            IsPrimaryKey = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].IsPrimaryKey,
                            IsForeignKey = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].IsForeignKey,
                            PrimaryKeyColumn = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].PrimaryKeyColumn,
                            IsSelected = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].IsSelected,
                            TreeNodeType = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].TreeNodeType,
                            DefaultHierarchyName = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].DefaultHierarchyName,
                            DefaultLevelName = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].DefaultLevelName,
                            LevelDepth = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].LevelDepth,
                            DefaultMeasure = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].DefaultMeasure,
                            MeasureValue = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].MeasureValue,
                            Parent = FieldInfoSerialization(connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].Parent),
                            DataSourceName = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].DataSourceName,
                            IsFiscalYearStartChanged = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].IsFiscalYearStartChanged,
                            // FY Support
                            FiscalYearStart = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].FiscalYearStart,
                            FiscalYearFormat = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].FiscalYearFormat,
                            //Binning
                            IsBin = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].IsBin,
                            BinProperties = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].BinProperties
                        };
                        // Only FABRIC sources carry nested child columns. For them, the column's
                        // own SchemaInfoCollection is serialized into the field's
                        // FieldInfoCollection.
                        List<FieldInfo> fieldInfoCollection = connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.FABRIC ? mainWindow.ViewModel.FieldInfoCollectionSerialization(connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].SchemaInfoCollection) : null;
                        if (fieldInfoCollection != null)
                        {
                            tableExpInfo.FieldInfoCollection.AddRange(fieldInfoCollection);
                        }
                        
                        // Pairs the column's unique name and key before and after conversion. Only
                        // Key can differ here, and only on the rewrite path.
                        modifiedColumns.Add(new ModifiedColumns()
                        {
                            OldUniqueName = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].UniqueColumnName,
                            NewUniqueName = tableExpInfo.UniqueColumnName,
                            OldKey = connectionProperties.SchemaDetails[i].SchemaInfoCollection[j].Key,
                            NewKey = tableExpInfo.Key
                        });

                        fieldInfos.Add(tableExpInfo);
                    }

                    // Looks ahead one entry. The bound check keeps the last table from indexing
                    // past the end of SchemaDetails.
                    if (i + 1 < connectionProperties.SchemaDetails.Count)
                    {
                        // Expression fields belong to the entry right after their table. An
                        // "Expression Fields" entry any further away is not read by this table.
                        if ((connectionProperties.SchemaDetails[i + 1].ColumnName).ToString(CultureInfo.InvariantCulture).Equals("Expression Fields"))
                        {
                            for (int j = 0; j < connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection.Count; j++)
                            {
                                // Copies one calculated field. The Expression object is cloned, so
                                // the rewrites below change the clone and not the wizard's
                                // expression. Keys are copied unchanged even on the rewrite path.
                                // Key and primary-key flags are cleared because a calculated field
                                // is never a key column.
                                var expinfo = new FieldInfo
                                {
                                    Key = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].Key,
                                    ColumnName = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].ColumnName,
                                    UniqueColumnName = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].UniqueColumnName,
                                    ActualDataType = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].ActualDataType,
                                    DataType = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].DataType,
                                    ColumnType = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].ColumnType,
                                    DateTimeFormat = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].DateTimeFormat,
                                    CustomColumnType = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].CustomColumnType,
                                    DefaultDataType = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].DefaultDataType,
                                    IsDataTypeChanged = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].IsDataTypeChanged,
                                    SummaryType = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].SummaryType.ToString(),
                                    Caption = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].Caption,
                                    SortDirection = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].SortDirection,
                                    DisplaySeries = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].DisplaySeries,
                                    Expression = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].Expression.Clone() as ExpressionColumn,
                                    IsExpression = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].IsExpression,
                                    IsAggregation = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].IsAggregation,
                                    IsAllowDbNull = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].IsAllowDbNull,
                                    DataSourceName = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].DataSourceName,
                                    TableName = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].TableName,
                                    IsInclude = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].IsInclude,
                                    IsPrimaryKey = false,
                                    IsForeignKey = false,
                                    PrimaryKeyColumn = string.Empty,
                                    FormatProperties = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].FormatProperties,
                                    IsSelected = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].IsSelected,
                                    DefaultHierarchyName = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].DefaultHierarchyName,
                                    DefaultLevelName = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].DefaultLevelName,
                                    LevelDepth = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].LevelDepth,
                                    MeasureValue = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].MeasureValue,
                                    TreeNodeType = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].TreeNodeType,
                                    DefaultMeasure = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].DefaultMeasure,

                                    // FY Support
                                    FiscalYearStart = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].FiscalYearStart,
                                    FiscalYearFormat = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].FiscalYearFormat,
                                    IsFiscalYearStartChanged = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].IsFiscalYearStartChanged,
                                    Parent = FieldInfoSerialization(connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].Parent),
                                };
                                // As for table columns, only FABRIC sources copy nested child
                                // columns into the field.
                                List<FieldInfo> fieldInfoCollection = connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.FABRIC ? mainWindow.ViewModel.FieldInfoCollectionSerialization(connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].SchemaInfoCollection) : null;
                                if (fieldInfoCollection != null)
                                {
                                    expinfo.FieldInfoCollection.AddRange(fieldInfoCollection);
                                }
                                // Keys are not remapped for expression fields, so the old and new
                                // entries recorded here are equal.
                                modifiedColumns.Add(new ModifiedColumns()
                                {
                                    OldUniqueName = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].UniqueColumnName,
                                    NewUniqueName = expinfo.UniqueColumnName,
                                    OldKey = connectionProperties.SchemaDetails[i + 1].SchemaInfoCollection[j].Key,
                                    NewKey = expinfo.Key
                                });
                                // tableInfos only holds tables finished in earlier iterations. A
                                // field whose ParentKey names one of them is added to that table.
                                // Any other field stays with the table being built now.
                                var tempTable = tableInfos.Find(item => item.Key == expinfo.ParentKey);
                                if (tempTable != null)
                                {
                                    tempTable.Fields.Add(expinfo);
                                    // When an earlier table gets a new field on the rewrite path,
                                    // all of that table's calculated fields are regenerated for
                                    // the target provider. This includes the fields already stored
                                    // in it.
                                    if (isExtract && fromPublish)
                                    {
                                        ExpressionStringGeneration expressionFormat = new ExpressionStringGeneration(publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType);
                                        expressionFormat.DataEngine = connectionProperties.DataEngine;
                                        var grouped = tempTable.Fields.Where(item => item.SummaryType == SummaryType.CALCULATEDFIELD.ToString());
                                        foreach (var tableInfo in grouped)
                                        {
                                            SchemaInfo schema = null;
                                            foreach (var spre in tempSchemaInfos)
                                            {
                                                schema = spre.SchemaInfoCollection.Find(item => item.ColumnName == tableInfo.ColumnName);
                                            }
                                            // Both strings are rebuilt from DisplayText with the
                                            // same inputs. The flag is false for Expression and
                                            // true for FormattedExpression.
                                            tableInfo.Expression.Expression = expressionFormat.MultipleTableExpressionFormat(tempSchemaInfos, tableInfo.Expression.DisplayText, false, totalSchemaInfos);
                                            tableInfo.Expression.FormattedExpression = expressionFormat.MultipleTableExpressionFormat(tempSchemaInfos, tableInfo.Expression.DisplayText, true, totalSchemaInfos);
                                            // The total-function form is cleared rather than
                                            // regenerated for the target provider.
                                            tableInfo.Expression.FormattedExpressionForTotalFunction = null;
                                            // When a cloned schema entry with the same column name
                                            // was found, it takes the regenerated strings too, so
                                            // it matches the saved field.
                                            if (schema != null)
                                            {
                                                schema.Expression.Expression = tableInfo.Expression.Expression;
                                                schema.Expression.FormattedExpression = tableInfo.Expression.FormattedExpression;
                                                foreach (var spre in tempSchemaInfos)
                                                {
                                                    spre.SchemaInfoCollection.ForEach(item => item.ParentCalcFieldFormattedExpression = schema.Expression.FormattedExpression);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    fieldInfos.Add(expinfo);
                                }
                            }
                        }
                    }

                    ExpressionStringGeneration expression = new ExpressionStringGeneration(rdbSource.ConnectionProperties.ConnectionType, rdbSource.ConnectionProperties.OdbcDbmsServerType);
                    expression.DataEngine = connectionProperties.DataEngine;
                    var expInfoCalculation = fieldInfos.Where(item => item.SummaryType == SummaryType.CALCULATEDFIELD.ToString());
                    foreach (var tableExpInfo in expInfoCalculation)
                    {
                        if (tableExpInfo != null && tableExpInfo.Expression.DashboardParameter != null && tableExpInfo.Expression.DashboardParameter.Count > 0)
                        {
                            if (tableExpInfo.Expression.DashboardParameter.Any(item => item == "OData_Query"))
                            {
                                tableExpInfo.Expression.DashboardParameter.ToList().ForEach(item =>
                                {
                                });
                            }
                        }
                    }

                    // Regenerates this table's own calculated fields for the target provider, the
                    // same way as for fields placed into earlier tables above.
                    if (isExtract && fromPublish && publishModel != null)
                    {
                        ExpressionStringGeneration expressionFormat = new ExpressionStringGeneration(publishModel.ModifiedConnectionType, publishModel.ModifiedOdbcType);
                        expressionFormat.DataEngine = connectionProperties.DataEngine;
                        var measures = fieldInfos.Where(item => item.SummaryType == SummaryType.CALCULATEDFIELD.ToString());
                        foreach (var tableInfo in measures)
                        {
                            SchemaInfo schema = null;
                            foreach (var spre in tempSchemaInfos)
                            {
                                schema = spre.SchemaInfoCollection.Find(item => item.ColumnName == tableInfo.ColumnName);
                            }
                            // Expression gets the unformatted output and FormattedExpression the
                            // formatted output, both built from DisplayText and both lists.
                            tableInfo.Expression.Expression = expressionFormat.MultipleTableExpressionFormat(tempSchemaInfos, tableInfo.Expression.DisplayText, false, totalSchemaInfos);
                            tableInfo.Expression.FormattedExpression = expressionFormat.MultipleTableExpressionFormat(tempSchemaInfos, tableInfo.Expression.DisplayText, true, totalSchemaInfos);
                            // Copies the new strings into the matched cloned schema entry when one
                            // was found.
                            if (schema != null)
                            {
                                schema.Expression.Expression = tableInfo.Expression.Expression;
                                schema.Expression.FormattedExpression = tableInfo.Expression.FormattedExpression;
                                foreach (var spre in tempSchemaInfos)
                                {
                                    spre.SchemaInfoCollection.ForEach(item => item.ParentCalcFieldFormattedExpression = schema.Expression.FormattedExpression);
                                }
                            }
                        }
                    }
                    // Diagram position comes from the table layout saved under the table's unique
                    // name. A table with no stored layout is placed at 0,0. schemaInfos holds one
                    // entry per table, without the "Expression Fields" entries: the tables saved so
                    // far give this table's place in it.
                    var primaryTableInfo = connectionProperties.TablePositions.FirstOrDefault(selectedTable => selectedTable.Name == connectionProperties.SchemaDetails[i].UniqueColumnName);
                    // Header: when publishing to ODBC Hive, Impala or SparkSql, it is the unique
                    // name plus timeStamp, e.g. "OrdersT1". Otherwise it is the column name.
                    // SchemaName: for source ODBC Hive, Excel and Cube, it is the name up to two
                    // levels up. That is its own name when there is no parent, the parent's when
                    // there is no grandparent, and otherwise the grandparent's. For example, Cube
                    // table "Facts" under "Sales" under "Model" gives "Model". When publishing to
                    // ODBC Hive from another source, it is OracleSchemaName; otherwise null.
                    var table = new Table
                    {
                        Header = (fromPublish && publishModel != null && publishModel.ModifiedConnectionType == ConnectionProviderType.ODBC && (publishModel.ModifiedOdbcType == OdbcDbmsType.Hive || publishModel.ModifiedOdbcType == OdbcDbmsType.Impala || publishModel.ModifiedOdbcType == OdbcDbmsType.SparkSql)) ? connectionProperties.SchemaDetails[i].UniqueColumnName + timeStamp : connectionProperties.SchemaDetails[i].ColumnName,
                        SchemaName = ((connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.ODBC && connectionProperties.DataEngine.OdbcDbmsServerType == OdbcDbmsType.Hive) || connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.EXCEL || connectionProperties.DataEngine.ConnectionType == ConnectionProviderType.CUBE) ?
                        (connectionProperties.SchemaDetails[i].Parent == null ? connectionProperties.SchemaDetails[i].ColumnName : ((connectionProperties.SchemaDetails[i].Parent.Parent == null) ? connectionProperties.SchemaDetails[i].Parent.ColumnName : connectionProperties.SchemaDetails[i].Parent.Parent.ColumnName)) :
                        ((fromPublish && publishModel.ModifiedOdbcType == OdbcDbmsType.Hive && publishModel.ModifiedConnectionType == ConnectionProviderType.ODBC) ? connectionProperties.DataEngine.OracleSchemaName : null),
                        OracleSchemaName = connectionProperties.DataEngine.OracleSchemaName,
                        Caption = connectionProperties.SchemaDetails[i].Caption,
                        UniqueColumnName = connectionProperties.SchemaDetails[i].UniqueColumnName,
                        LocationX = primaryTableInfo != null ? primaryTableInfo.Left : 0.0,
                        LocationY = primaryTableInfo != null ? primaryTableInfo.Top : 0.0,
                        NodeType = connectionProperties.SchemaDetails[i].TreeNodeType,
                        PrimaryKeyColumn = (fromPublish && isExtract && publishModel != null) ? schemaInfos[tableInfos.Count].PrimaryKeyColumn : connectionProperties.SchemaDetails[i].PrimaryKeyColumn,
                        TableKey = (fromPublish && isExtract && publishModel != null) ? schemaInfos[tableInfos.Count].Key : connectionProperties.SchemaDetails[i].Key,
                        ObjectInfo = (fromPublish && isExtract && publishModel != null) ? schemaInfos[tableInfos.Count].ObjectInfo : connectionProperties.SchemaDetails[i].ObjectInfo,
                        ExtractKey = (fromPublish && isExtract && publishModel != null) ? schemaInfos[tableInfos.Count].ExtractKey : connectionProperties.SchemaDetails[i].ExtractKey,
                    };

                    if (fieldInfos != null)
                    {
                        table.Fields.AddRange(fieldInfos);
                    }

                    tableInfos.Add(table);
                }
            }

            // Table relations and cross-source join relations are assigned from the engine as they
            // are.
            rdbSource.TableRelationshipInformation = connectionProperties.DataEngine.TableRelations;
            rdbSource.MultiDataSourceJoinRelations = connectionProperties.DataEngine.MultiDataSourceJoinRelations;
            // The tree view schema is emptied and then holds exactly the tables built above, in
            // build order.
            rdbSource.TreeViewSchemaInfo.Clear();
            if (tableInfos != null)
            {
                rdbSource.TreeViewSchemaInfo.AddRange(tableInfos);
            }

            // The temporary connection is saved next to the main one. Its type and string come
            // from the wizard entry and its ODBC type from the engine; only the string is
            // encrypted.
            rdbSource.TempConnectionType = connectionProperties.TempConnectionType;
            rdbSource.TempOdbcDbmsServerType = connectionProperties.DataEngine.OdbcDbmsServerType;
            rdbSource.TempConnectionString = EncryptConnectionString(connectionProperties.TempConnectionString);

            // Dynamic query parameters are added when the connection has dashboard parameters and
            // the save did not come from the Save menu item. When this and the JSON condition
            // below both hold, the parameters are appended once for each.
            if (rdbSource.ConnectionProperties.DashboardParameters.Count > 0 && !mainWindow.IsSaveMenuItemClick)
            {
                foreach (var item in mainWindow.ViewModel.DynamicQueryParameters)
                {
                    rdbSource.DashboardParameters.Add(item);
                }
            }

            // A parameterized JSON connection always gets the main view model's dynamic query
            // parameters, whatever the Save menu state is.
            if (rdbSource.ConnectionProperties.ConnectionType == ConnectionProviderType.JSON && rdbSource.ConnectionProperties.ConnectionParameters.IsParameterized)
            {
                foreach (var item in mainWindow.ViewModel.DynamicQueryParameters)
                {
                    rdbSource.DashboardParameters.Add(item);
                }
            }
            // The source is added only after every section above has finished. Every early
            // cancellation return comes before this line.
            DataSources.Add(rdbSource);
            if (token != default(CancellationToken))
                if(token.IsCancellationRequested)
                    return;
        }
        #endregion
    }
}
