/*
 * Rebuilds the relational engine's initial filter list from a data source's saved filter settings,
 * turning each saved setting into a FilterColumn whose column schema comes from serialized field
 * information. SetInitialFilters and SetInitialFiltersForReconnectedTable share one pattern: clear
 * the engine's InitialFilterList, then add one FilterColumn per saved setting, using
 * SchemaInfoDeserialization for the one-level parent column. The reconnected variant first drops
 * settings that point at invalid columns and remaps keys and unique names to the new schema. The
 * remaining helpers build schema lists recursively, build a column-probe query per ODBC server
 * type, build an sp_executesql command, fill current-user parameter values and add copy suffixes
 * to imported names that collide.
 */
namespace DashboardApplication.ViewModel
{
    #region Using Namespaces

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.Localization;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;

    #endregion
    /// <summary>
    /// This View Model class handles view models for all user controls from main window
    /// </summary>
    public partial class MainWindowViewModel : ViewModelBase
    {
        #region Common Methods

        /// <summary>
        /// Fills relationalDataEngine.InitialFilterList from dataSourceItem.InitialFilters,
        /// converting each saved FilterColumnSettings into a FilterColumn. For GeoLocation
        /// connections it can rewrite quarter numbers in the saved setting itself, so the data
        /// source is changed as well as the engine.
        /// </summary>
        public void SetInitialFilters(DataSource dataSourceItem, RelationalEngine relationalDataEngine)
        {
            // With a null or empty saved list the engine's existing InitialFilterList is left as
            // it is, not cleared.
            if (dataSourceItem.InitialFilters != null && dataSourceItem.InitialFilters.Count > 0)
            {
                // Clearing first means the engine ends up with exactly one entry per saved
                // setting, in saved order, rather than appending to an earlier load.
                relationalDataEngine.InitialFilterList.Clear();
                foreach (var item in dataSourceItem.InitialFilters)
                {
                    var filterColumn = new FilterColumn();
                    filterColumn.SelectedIndex = item.SelectedIndex;
                    filterColumn.RelativeDateFilter = item.RelativeDateFilter;
                    // SummaryType is stored as text and Enum.Parse throws if that text is null or
                    // not a SummaryType name, which stops the whole load. Expression is cloned
                    // when present, and Parent is rebuilt one level deep through
                    // SchemaInfoDeserialization.
                    filterColumn.ColumnInfo = new SchemaInfo()
                    {
                        IsAggregation = item.ColumnInfo.IsAggregation,
                        IsAllowDbNull = item.ColumnInfo.IsAllowDbNull,
                        IsExpression = item.ColumnInfo.IsExpression,
                        IsDataTypeChanged = item.ColumnInfo.IsDataTypeChanged,
                        DataType = item.ColumnInfo.DataType,
                        ActualDataType = item.ColumnInfo.ActualDataType,
                        ColumnName = item.ColumnInfo.ColumnName,
                        UniqueColumnName = item.ColumnInfo.UniqueColumnName,
                        Key = item.ColumnInfo.Key,
                        ObjectInfo = item.ColumnInfo.ObjectInfo,
                        Caption = item.ColumnInfo.Caption,
                        SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), item.ColumnInfo.SummaryType),
                        SortDirection = item.ColumnInfo.SortDirection,
                        CustomText = item.ColumnInfo.CustomText,
                        IsTop = item.ColumnInfo.IsTop,
                        IsTopNDateFormat = item.ColumnInfo.IsTopNDateFormat,
                        IsFilter = item.ColumnInfo.IsFilter,
                        TopMeasureName = item.ColumnInfo.TopMeasureName,
                        TopNSummaryType = item.ColumnInfo.TopNSummaryType,
                        TopNDateFormat = item.ColumnInfo.TopNDateFormat,
                        SortingOrder = item.ColumnInfo.SortingOrder,
                        TopCount = item.ColumnInfo.TopCount,
                        ShowOtherGroup = item.ColumnInfo.ShowOtherGroup,
                        DateTimeFormat = item.ColumnInfo.DateTimeFormat,
                        CustomColumnType = item.ColumnInfo.CustomColumnType,
                        ParentKey = item.ColumnInfo.ParentKey,
                        IsSelectAllForAllowFilter = item.ColumnInfo.IsSelectAllForAllowFilter,
                        IsInclude = item.ColumnInfo.IsInclude,
                        DefaultDataType = item.ColumnInfo.DefaultDataType,
                        Expression = item.ColumnInfo.Expression != null ? (item.ColumnInfo.Expression.Clone() as ExpressionColumn) : null,
                        Parent = SchemaInfoDeserialization(item.ColumnInfo.Parent)
                    };
                    filterColumn.HasNull = item.HasNull;
                    filterColumn.HasEmpty = item.HasEmpty;
                    filterColumn.StartSequence = item.StartSequence;
                    filterColumn.EndSequence = item.EndSequence;
                    filterColumn.IsSequence = item.IsSequence;
                    filterColumn.IsExcept = item.IsExcept;
                    filterColumn.SelectedOperator = item.SelectedOperator;
                    // ExceptedValues is copied only when the saved list has entries, so an empty
                    // saved list leaves the new FilterColumn's own list as it started.
                    if (item.ExceptedValues != null && item.ExceptedValues.Count > 0)
                    {
                        filterColumn.ExceptedValues.Clear();
                        filterColumn.ExceptedValues.AddRange(item.ExceptedValues);
                    }

                    // SelectedIndexes is always replaced by the saved indexes, even when the saved
                    // list is empty.
                    filterColumn.SelectedIndexes.Clear();
                    filterColumn.SelectedIndexes.AddRange(item.SelectedIndexes);
                    filterColumn.IsMultipleSequence = item.IsMultipleSequence;
                    filterColumn.IsTop = item.IsTop;
                    // The saved MultipleSequence values are added only when the multiple-sequence
                    // flag is set.
                    if (filterColumn.IsMultipleSequence)
                    {
                        filterColumn.MultipleSequenceList.AddRange(item.MultipleSequence);
                    }

                    // The data source version string is parsed into a Version, which throws if the
                    // string is null or not in a dotted numeric form. The check is repeated for
                    // every setting, but the outcome is the same for all settings of one data
                    // source.
                    string firstVersion = dataSourceItem.Version;
                    string secondVersion = "3.2.0.1";
                    Version firstVersionNumber = new Version(firstVersion);
                    Version secondVersionNumber = new Version(secondVersion);
                    var result = secondVersionNumber.CompareTo(firstVersionNumber) > 0 ? true : false;
                    if (result)
                    {
                        filterColumn.IsSelectedItemsSerialized = true;
                    }
                    else
                    {
                        filterColumn.IsSelectedItemsSerialized = item.IsSelectedItemsSerialized;
                    }

                    filterColumn.MeasureFilterInfo = item.MeasureFilterInfo;
                    filterColumn.DimensionFilterInfo = item.DimensionFilterInfo;

                    //// For geography column, convert quarter value into string value
                    if (dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.GeoLocation)
                    {
                        // Rewrites the saved DateFilterList in place when the date format is
                        // YearWithQuarterNumber, mapping the quarter numbers 1 to 4 to the string
                        // values the geography data holds.
                        if (item.DateFilterInfo != null && item.DateFilterInfo.DateFormat == DateTimeFormat.YearWithQuarterNumber)
                        {
                            var tempDateFilterList = new System.Collections.Generic.List<string>();

                            /// Note: In the Excel processing, the quarter number as 1,2,3 & 4
                            /// But Excel file for geography has string values as Quarter 1,Quarter 2,
                            /// Quarter 3 & Quarter 4
                            item.DateFilterInfo.DateFilterList.ForEach(i =>
                            {
                                // Each entry is compared through ToString. Entries other than "1"
                                // to "4" produce nothing, so for ["1", "3", "x"] the list becomes
                                // ["Quarter 1", "Quarter 3"].
                                if (i.ToString().Equals("1"))
                                {
                                    tempDateFilterList.Add("Quarter 1");
                                }
                                else if (i.ToString().Equals("2"))
                                {
                                    tempDateFilterList.Add("Quarter 2");
                                }
                                else if (i.ToString().Equals("3"))
                                {
                                    tempDateFilterList.Add("Quarter 3");
                                }
                                else if (i.ToString().Equals("4"))
                                {
                                    tempDateFilterList.Add("Quarter 4");
                                }
                            });

                            // The list is replaced only when at least one entry converted. A list
                            // that already holds "Quarter 1" and similar values matches nothing
                            // and stays unchanged, so running this again on the same settings does
                            // no harm.
                            if (tempDateFilterList.Count > 0)
                            {
                                item.DateFilterInfo.DateFilterList.Clear();
                                item.DateFilterInfo.DateFilterList.AddRange(tempDateFilterList);
                            }
                        }
                    }

                    // The same quarter conversion is applied to the saved ExceptedValues, which
                    // already hold the unconverted numbers.
                    if (item.DateFilterInfo != null)
                    {
                        /// Note: In the Excel processing, the quarter number as 1,2,3 & 4,
                        /// But Excel file for geography has string values as Quarter 1,Quarter 2,
                        /// Quarter 3 & Quarter 4
                        /// Using the below code to convert the DateTime format year with quarter number
                        /// which is in number to Quarter i.e.(string)
                        if ((dataSourceItem.ConnectionProperties.ConnectionType == ConnectionProviderType.GeoLocation) && (item.ExceptedValues != null) && (item.DateFilterInfo.DateFormat == DateTimeFormat.YearWithQuarterNumber))
                        {
                            var tempDateFilterList = new System.Collections.Generic.List<string>();
                            item.ExceptedValues.ForEach(i =>
                            {
                                if (i.ToString().Equals("1"))
                                {
                                    tempDateFilterList.Add("Quarter 1");
                                }
                                else if (i.ToString().Equals("2"))
                                {
                                    tempDateFilterList.Add("Quarter 2");
                                }
                                else if (i.ToString().Equals("3"))
                                {
                                    tempDateFilterList.Add("Quarter 3");
                                }
                                else if (i.ToString().Equals("4"))
                                {
                                    tempDateFilterList.Add("Quarter 4");
                                }
                            });

                            // The FilterColumn's ExceptedValues was filled from the unconverted
                            // saved list, so it is cleared and refilled here to carry the "Quarter
                            // n" strings. If nothing converted, both lists keep their original
                            // values.
                            if (tempDateFilterList.Count > 0)
                            {
                                item.ExceptedValues.Clear();
                                item.ExceptedValues.AddRange(tempDateFilterList);
                                filterColumn.ExceptedValues.Clear();
                                filterColumn.ExceptedValues.AddRange(item.ExceptedValues);
                            }
                        }

                        // DateFilterInfo is assigned after the geography rewrite so the
                        // FilterColumn sees the converted DateFilterList. It stays unset when the
                        // saved value is null.
                        filterColumn.DateFilterInfo = item.DateFilterInfo;
                    }

                    filterColumn.TopProperties = item.TopProperties;
                    // Each converted setting is appended in the order of
                    // dataSourceItem.InitialFilters.
                    relationalDataEngine.InitialFilterList.Add(filterColumn);
                }
            }
        }

        /// <summary>
        /// This method deserialize the field informations.
        /// </summary>
        /// <param name="fieldInfo">The field information.</param>
        /// <returns>The SchemaInfo object.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822: Mark members as static")]
        public SchemaInfo SchemaInfoDeserialization(FieldInfo fieldInfo)
        {
            // A null FieldInfo yields a null SchemaInfo, so a column without a parent gets a null
            // Parent.
            if (fieldInfo != null)
            {
                // Copies only the listed properties. It does not follow fieldInfo.Parent or
                // FieldInfoCollection, so a parent built here has no parent or children of its
                // own. SummaryType is parsed from text and Enum.Parse throws on an unknown or null
                // name.
                var schemaInfo = new SchemaInfo()
                {
                    Key = fieldInfo.Key,
                    ColumnName = fieldInfo.ColumnName,
                    UniqueColumnName = fieldInfo.UniqueColumnName,
                    ActualDataType = fieldInfo.ActualDataType,
                    DataType = fieldInfo.DataType,
                    DefaultDataType = fieldInfo.DefaultDataType,
                    IsDataTypeChanged = fieldInfo.IsDataTypeChanged,
                    IsCustomSortApplied = fieldInfo.IsCustomSortApplied,
                    SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), fieldInfo.SummaryType),
                    Caption = fieldInfo.Caption,
                    SortDirection = fieldInfo.SortDirection,
                    DataSourceName = fieldInfo.DataSourceName,
                    DisplaySeries = fieldInfo.DisplaySeries,
                    IsExpression = fieldInfo.IsExpression,
                    IsAggregation = fieldInfo.IsAggregation,
                    IsAllowDbNull = fieldInfo.IsAllowDbNull,
                    TableName = fieldInfo.TableName,
                    IsPrimaryKey = fieldInfo.IsPrimaryKey,
                    IsForeignKey = fieldInfo.IsForeignKey,
                    PrimaryKeyColumn = fieldInfo.PrimaryKeyColumn,
                    Format = fieldInfo.Format,
                    FormatProperties = fieldInfo.FormatProperties,
                    IsSelected = fieldInfo.IsSelected,
                    SortMeasureName = fieldInfo.SortMeasureName,
                    TreeNodeType = fieldInfo.TreeNodeType,
                    DefaultHierarchyName = fieldInfo.DefaultHierarchyName,
                    DefaultLevelName = fieldInfo.DefaultLevelName,
                    LevelDepth = fieldInfo.LevelDepth,
                    MeasureValue = fieldInfo.MeasureValue,
                    DefaultMeasure = fieldInfo.DefaultMeasure,
                    IsSelectFromGroupedData = fieldInfo.IsSelectFromGroupedData,
                };
                return schemaInfo;
            }

            return null;
        }

        /// <summary>
        /// Convert connection parameter
        /// </summary>
        /// <param name="parameter">Connection parameter from connection properties</param>
        /// <returns>Connection Parameter</returns>
        public static ConnectionParameters GetConnectionParameters(ConnectionParameter parameter)
        {
            // Property-for-property copy of the connection parameter into a new
            // ConnectionParameters; IsSecureLogin on the source maps to IsSecuredLogin on the
            // target. A null parameter throws NullReferenceException when the first property is
            // read.
            return new ConnectionParameters
            {
                AuthenticationType = parameter.AuthenticationType,
                AccountKey = parameter.AccountKey,
                AccountName = parameter.AccountName,
                DriverName = parameter.DriverName,
                ServerName = parameter.ServerName,
                ServiceName = parameter.ServiceName,
                ServerType = parameter.ServerType,
                UserName = parameter.UserName,
                Password = parameter.Password,
                Database = parameter.Database,
                PortNumber = parameter.PortNumber,
                FilePath = parameter.FilePath,
                SourceType = parameter.SourceType,
                IsCloud = parameter.IsCloud,
                IsLocal = parameter.IsLocal,
                CloudType = parameter.CloudType,
                CloudLink = parameter.CloudLink,
                ServerFileName = parameter.ServerFileName,
                ServerFileExtension = parameter.ServerFileExtension,
                CloudUserName = parameter.CloudUserName,
                CloudPassword = parameter.CloudPassword,
                IsTrustedConnection = parameter.IsTrustedConnection,
                IsSecuredLogin = parameter.IsSecureLogin,
                CubePath = parameter.CubePath,
                Url = parameter.Url,
                Separator = parameter.Separator,
                ItemId = parameter.ItemId
            };
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the Initial filter values for particular Table
        /// </summary>
        /// <param name="dataSourceItem">DataSource item object</param>
        /// <param name="relationalDataEngine">Relational Engine object</param>
        /// <param name="listOfFields">List of fields</param>
        /// <param name="schemaInfos">List of schema infos of the reconnected table</param>
        /// <param name="listOfInvalidColumns">List of invalid columns</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void SetInitialFiltersForReconnectedTable(DataSource dataSourceItem, RelationalEngine relationalDataEngine, List<FieldInfo> listOfFields, List<SchemaInfo> schemaInfos, List<FieldInfo> listOfInvalidColumns)
        {
            // Works on a copy of the saved list so that removing entries from
            // dataSourceItem.InitialFilters inside the loop does not invalidate the enumerator
            // being walked.
            var initialFilters = new List<FilterColumnSettings>();

            foreach (var initialFilter in dataSourceItem.InitialFilters)
            {
                initialFilters.Add(initialFilter);
            }

            // Drops a saved filter when its column name equals an invalid column's ColumnName, or
            // when its Top N measure name equals an invalid column's UniqueColumnName. If several
            // invalid columns match the same filter, the later Remove calls find nothing and
            // change nothing.
            foreach (var initialFilter in initialFilters)
            {
                foreach (var item in listOfInvalidColumns)
                {
                    if (initialFilter.ColumnInfo.ColumnName.Equals(item.ColumnName))
                    {
                        dataSourceItem.InitialFilters.Remove(initialFilter);
                    }
                    else if (initialFilter.TopProperties != null)
                    {
                        if (initialFilter.TopProperties.TopMeasureName.Equals(item.UniqueColumnName))
                        {
                            dataSourceItem.InitialFilters.Remove(initialFilter);
                        }
                    }
                }
            }

            // If every saved filter was dropped, the engine's InitialFilterList is left untouched
            // rather than cleared.
            if (dataSourceItem.InitialFilters != null && dataSourceItem.InitialFilters.Count > 0)
            {
                dataSourceItem.InitialFilters.ForEach(item =>
                {
                    schemaInfos.ForEach(info =>
                        {
                            // Takes Key and UniqueColumnName from the reconnected schema when the
                            // column name matches and either both parents exist with equal parent
                            // column names or the saved ParentKey equals the schema's ParentKey. A
                            // name match with neither condition keeps the old key.
                            if (item.ColumnInfo.ColumnName.Equals(info.ColumnName) && item.ColumnInfo.Parent != null && info.Parent != null && item.ColumnInfo.Parent.ColumnName.Equals(info.Parent.ColumnName))
                            {
                                item.ColumnInfo.Key = info.Key;
                                item.ColumnInfo.UniqueColumnName = info.UniqueColumnName;
                            }
                            else if (item.ColumnInfo.ColumnName.Equals(info.ColumnName) && item.ColumnInfo.ParentKey != null && item.ColumnInfo.ParentKey.Equals(info.ParentKey))
                            {
                                item.ColumnInfo.Key = info.Key;
                                item.ColumnInfo.UniqueColumnName = info.UniqueColumnName;
                            }

                            if (item.TopProperties != null)
                            {
                                // Remaps the Top N measure. It finds the old field whose
                                // UniqueColumnName equals the saved TopMeasureName, and if that
                                // field's ColumnName equals this schema entry's name, it takes the
                                // new UniqueColumnName. This runs for every schema entry, so later
                                // entries compare against the already rewritten name.
                                listOfFields.ForEach(field =>
                                    {
                                        if (item.TopProperties.TopMeasureName.Equals(field.UniqueColumnName))
                                        {
                                            if (field.ColumnName.Equals(info.ColumnName))
                                            {
                                                item.TopProperties.TopMeasureName = info.UniqueColumnName;
                                            }
                                        }
                                    });
                            }
                        });
                });

                // The rebuild follows SetInitialFilters, but this SchemaInfo copy does not set
                // IsAllowDbNull or ObjectInfo. There is also no version check and no geography
                // quarter conversion here.
                relationalDataEngine.InitialFilterList.Clear();
                foreach (var item in dataSourceItem.InitialFilters)
                {
                    var filterColumn = new FilterColumn();
                    filterColumn.SelectedIndex = item.SelectedIndex;
                    filterColumn.RelativeDateFilter = item.RelativeDateFilter;
                    // Key and UniqueColumnName here already hold the values remapped from the
                    // reconnected schema above. SummaryType parsing throws on an unknown or null
                    // name.
                    filterColumn.ColumnInfo = new SchemaInfo()
                    {
                        IsAggregation = item.ColumnInfo.IsAggregation,
                        IsExpression = item.ColumnInfo.IsExpression,
                        IsDataTypeChanged = item.ColumnInfo.IsDataTypeChanged,
                        DataType = item.ColumnInfo.DataType,
                        ActualDataType = item.ColumnInfo.ActualDataType,
                        ColumnName = item.ColumnInfo.ColumnName,
                        UniqueColumnName = item.ColumnInfo.UniqueColumnName,
                        Key = item.ColumnInfo.Key,
                        Caption = item.ColumnInfo.Caption,
                        SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), item.ColumnInfo.SummaryType),
                        SortDirection = item.ColumnInfo.SortDirection,
                        CustomText = item.ColumnInfo.CustomText,
                        IsTop = item.ColumnInfo.IsTop,
                        IsTopNDateFormat = item.ColumnInfo.IsTopNDateFormat,
                        IsFilter = item.ColumnInfo.IsFilter,
                        TopMeasureName = item.ColumnInfo.TopMeasureName,
                        TopNSummaryType = item.ColumnInfo.TopNSummaryType,
                        TopNDateFormat = item.ColumnInfo.TopNDateFormat,
                        SortingOrder = item.ColumnInfo.SortingOrder,
                        TopCount = item.ColumnInfo.TopCount,
                        ShowOtherGroup = item.ColumnInfo.ShowOtherGroup,
                        DateTimeFormat = item.ColumnInfo.DateTimeFormat,
                        CustomColumnType = item.ColumnInfo.CustomColumnType,
                        ParentKey = item.ColumnInfo.ParentKey,
                        IsSelectAllForAllowFilter = item.ColumnInfo.IsSelectAllForAllowFilter,
                        IsInclude = item.ColumnInfo.IsInclude,
                        DefaultDataType = item.ColumnInfo.DefaultDataType,
                        Expression = item.ColumnInfo.Expression != null ? (item.ColumnInfo.Expression.Clone() as ExpressionColumn) : null,
                        Parent = SchemaInfoDeserialization(item.ColumnInfo.Parent)
                    };
                    filterColumn.HasNull = item.HasNull;
                    filterColumn.HasEmpty = item.HasEmpty;
                    filterColumn.StartSequence = item.StartSequence;
                    filterColumn.EndSequence = item.EndSequence;
                    filterColumn.IsSequence = item.IsSequence;
                    filterColumn.IsExcept = item.IsExcept;
                    filterColumn.SelectedOperator = item.SelectedOperator;
                    // ExceptedValues is copied only when the saved list has entries.
                    if (item.ExceptedValues != null && item.ExceptedValues.Count > 0)
                    {
                        filterColumn.ExceptedValues.Clear();
                        filterColumn.ExceptedValues.AddRange(item.ExceptedValues);
                    }

                    filterColumn.SelectedIndexes.Clear();
                    filterColumn.SelectedIndexes.AddRange(item.SelectedIndexes);
                    filterColumn.IsMultipleSequence = item.IsMultipleSequence;
                    filterColumn.IsTop = item.IsTop;
                    if (filterColumn.IsMultipleSequence)
                    {
                        filterColumn.MultipleSequenceList.AddRange(item.MultipleSequence);
                    }

                    filterColumn.MeasureFilterInfo = item.MeasureFilterInfo;
                    filterColumn.DimensionFilterInfo = item.DimensionFilterInfo;
                    // DateFilterInfo is assigned only when present, leaving the new FilterColumn's
                    // own value otherwise.
                    if (item.DateFilterInfo != null)
                    {
                        filterColumn.DateFilterInfo = item.DateFilterInfo;
                    }

                    // The relative date filter is pointed at the column's remapped unique name, so
                    // it follows the column in the reconnected table.
                    if (item.RelativeDateFilter != null)
                    {
                        filterColumn.RelativeDateFilter = item.RelativeDateFilter;
                        filterColumn.RelativeDateFilter.UniqueColumnName = item.ColumnInfo.UniqueColumnName;
                    }

                    filterColumn.TopProperties = item.TopProperties;
                    relationalDataEngine.InitialFilterList.Add(filterColumn);
                }
            }
        }

        #endregion

        #region Internal Methods
        /// <summary>
        /// Recursively turns a field tree into a SchemaInfo tree. Each field's Parent is rebuilt
        /// one level deep, and its FieldInfoCollection becomes SchemaInfoCollection, or an empty
        /// list for a leaf. A null input list throws when enumerated.
        /// </summary>
        internal List<SchemaInfo> SchemaInfoCollectionDeserialization(List<FieldInfo> fieldInformationCollection)
        {
            var schemaInfoCollection = new List<SchemaInfo>();
            foreach (var fieldItem in fieldInformationCollection)
            {
                if (fieldItem.FieldInfoCollection != null && fieldItem.FieldInfoCollection.Count != 0)
                {
                    fieldItem.FieldInfoCollection = fieldItem.FieldInfoCollection;
                }

                // SummaryType is parsed from text, so one unknown name anywhere in the tree aborts
                // the whole conversion with an exception from Enum.Parse.
                var schemaInfo = new SchemaInfo()
                {
                    Key = fieldItem.Key,
                    ColumnName = fieldItem.ColumnName,
                    ColumnType = fieldItem.ColumnType,
                    UniqueColumnName = fieldItem.UniqueColumnName,
                    ActualDataType = fieldItem.ActualDataType,
                    DataType = fieldItem.DataType,
                    DefaultDataType = fieldItem.DefaultDataType,
                    IsDataTypeChanged = fieldItem.IsDataTypeChanged,
                    SummaryType = (SummaryType)Enum.Parse(typeof(SummaryType), fieldItem.SummaryType),
                    Caption = fieldItem.Caption,
                    SortDirection = fieldItem.SortDirection,
                    DataSourceName = fieldItem.DataSourceName,
                    DisplaySeries = fieldItem.DisplaySeries,
                    IsExpression = fieldItem.IsExpression,
                    IsAggregation = fieldItem.IsAggregation,
                    IsAllowDbNull = fieldItem.IsAllowDbNull,
                    TableName = fieldItem.TableName,
                    IsPrimaryKey = fieldItem.IsPrimaryKey,
                    IsForeignKey = fieldItem.IsForeignKey,
                    PrimaryKeyColumn = fieldItem.PrimaryKeyColumn,
                    FormatProperties = fieldItem.FormatProperties,
                    IsSelected = fieldItem.IsSelected,
                    SortMeasureName = fieldItem.SortMeasureName,
                    TreeNodeType = fieldItem.TreeNodeType,
                    DefaultHierarchyName = fieldItem.DefaultHierarchyName,
                    DefaultLevelName = fieldItem.DefaultLevelName,
                    LevelDepth = fieldItem.LevelDepth,
                    DefaultMeasure = fieldItem.DefaultMeasure,
                    MeasureValue = fieldItem.MeasureValue,
                    Parent = SchemaInfoDeserialization(fieldItem.Parent),
                    SchemaInfoCollection = (fieldItem.FieldInfoCollection != null && fieldItem.FieldInfoCollection.Count > 0) ? SchemaInfoCollectionDeserialization(fieldItem.FieldInfoCollection) : new List<SchemaInfo>()
                };
                // Output order matches input order at every level of the tree.
                schemaInfoCollection.Add(schemaInfo);
            }

            return schemaInfoCollection;
        }

        /// <summary>
        /// Generate query based on databse engines
        /// </summary>
        /// <param name="Query">Query for a table</param>
        /// <returns>return a select query for a specific database</returns>
        public string GenerateColumnQuery(string Query)
        {
            // Wraps the given query so the server returns no rows, or at most one row, while still
            // exposing the result columns. The wrapping syntax is chosen by OdbcDbmsServerType,
            // and for Notset by ConnectionProviderType.
            string columnQuery = string.Empty;
            string subQuery = string.Empty;
            switch (OdbcDbmsServerType)
            {
                // MsAccess uses top 0 together with an always-false where clause on an aliased
                // subquery, which returns zero rows.
                case OdbcDbmsType.MsAccess:
                    subQuery = "\"DashboardSelectSubQuery\"";
                    columnQuery = "select top 0 * from (" + Query + ")" + subQuery + "where (0 = 1)";
                    break;
                case OdbcDbmsType.MySql:
                    // MySql needs an alias on the derived table; limit 0 returns only the column
                    // metadata.
                    columnQuery = "select * from (" + Query + ")as T limit 0";
                    break;
                case OdbcDbmsType.Oracle:
                    // Oracle has no top or limit in this form, so rownum = 1 caps the result at
                    // one row.
                    columnQuery = "select * from (" + Query + ") DashboardSelectSubQuery where rownum = 1";
                    break;
                // With no ODBC type set, the System provider gets the top 0 form and GeoLocation
                // gets limit 1. Any other provider falls through and the method returns an empty
                // string.
                case OdbcDbmsType.Notset:
                    if (ConnectionProviderType == ConnectionProviderType.System)
                    {
                        subQuery = "\"DashboardSelectSubQuery\"";
                        columnQuery = "select top 0 * from (" + Query + ")" + subQuery + "where (0 = 1)";
                    }
                    else if (ConnectionProviderType == ConnectionProviderType.GeoLocation)
                    {
                        columnQuery = "select * from (" + Query + ") DashboardSelectSubQuery limit 1";
                    }

                    break;
                // Unlisted server types also return an empty string, which callers receive as the
                // result.
                default:
                    break;
            }

            return columnQuery;
        }

        /// <summary>
        /// Gets the valid User Name in the User filter window.
        /// </summary>
        /// <param name="parameter">The query Parameters.</param>
        public void CheckLogInDetails(QueryParameters parameter)
        {
            // Sets parameter.Value from the current User according to CurrentUserValue, using full
            // name, user name or email. A null User gives an empty string. Any other
            // CurrentUserValue leaves Value unchanged.
            if (parameter.CurrentUserValue == CurrentUserType.FullName)
            {
                if (User != null)
                {
                    parameter.Value = User.FullName;
                }
                else
                {
                    parameter.Value = string.Empty;
                }
            }
            else if (parameter.CurrentUserValue == CurrentUserType.UserName)
            {
                if (User != null)
                {
                    parameter.Value = User.UserName;
                }
                else
                {
                    parameter.Value = string.Empty;
                }
            }
            else if (parameter.CurrentUserValue == CurrentUserType.UserEmailId)
            {
                if (User != null)
                {
                    parameter.Value = User.Email;
                }
                else
                {
                    parameter.Value = string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the parameterized query.
        /// </summary>
        /// <param name="Query">The query.</param>
        /// <param name="QueryParameters">The query parameters.</param>
        /// <param name="DashboardParmeters">The dashboard parmeters.</param>
        /// <param name="connectionProviderType">Type of the connection provider.</param>
        /// <returns>The parameterized query.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822: Mark members as static")]
        public string GetParameterizedQuery(string Query, ObservableCollection<QueryParameters> QueryParameters, List<DashboardParameter> DashboardParmeters, ConnectionProviderType connectionProviderType)
        {
            // Builds a T-SQL command of the form exec sp_executesql N' query ',N'@A typeA, @B
            // typeB', @A = value, @B = N'text'. The type text comes from GetSqlDataType, and count
            // only decides whether a comma separator goes before each entry.
            int count = 1;
            var paramQuery = new StringBuilder();

            // Each dashboard parameter first has its names in the query replaced by parameter IDs.
            // Each ID is then replaced through ServerDataProvider, with a single-quote argument
            // for non-number types and an empty one for numbers.
            foreach (var primeter in DashboardParmeters)
            {
                var parameterIds = new List<string>();
                Query = ClientDataProvider.ReplaceParameterNameWithParameterID(Query, out parameterIds, primeter);
                foreach (var id in parameterIds)
                {
                    var parameterName = "@" + id.TrimStart('@');
                    if (primeter.DataType == DashboardParameterDataType.Number)
                    {
                        Query = ServerDataProvider.ReplaceParameterIDWithParameter(primeter, Query, parameterName, connectionProviderType, string.Empty, string.Empty);
                    }
                    else
                    {
                        Query = ServerDataProvider.ReplaceParameterIDWithParameter(primeter, Query, parameterName, connectionProviderType, string.Empty, "'");
                    }
                }
            }

            paramQuery.Append("exec sp_executesql N' ");

            // Single quotes in the query are doubled so the whole query can sit inside the N'...'
            // string literal that sp_executesql receives; for example it's becomes it''s.
            paramQuery.Append(Query.Replace("'", "''"));
            paramQuery.Append("',N'");

            // The declaration list is built from QueryParameters, not from the dashboard
            // parameters. With no query parameters the second argument is the empty literal N''.
            if (QueryParameters != null && QueryParameters.Count > 0)
            {
                foreach (var item in QueryParameters)
                {
                    if (count > 1)
                    {
                        paramQuery.Append(", ");
                    }

                    // Leading @ signs are trimmed before one is added back, so a stored name of Id
                    // or @Id both declare @Id.
                    paramQuery.Append("@" + item.Name.TrimStart('@') + " " + GetSqlDataType(item.DataType));
                    count++;
                }
            }

            paramQuery.Append("'");

            // The value list is appended only when parameters exist, and count restarts at 1 so
            // the first value gets no leading comma.
            if (QueryParameters != null && QueryParameters.Count > 0)
            {
                count = 1;
                paramQuery.Append(", ");
                foreach (var item in QueryParameters)
                {
                    if (count > 1)
                    {
                        paramQuery.Append(", ");
                    }

                    paramQuery.Append("@" + item.Name.TrimStart('@') + " = ");
                    // String and Guid values are written as N'...' literals with quotes doubled,
                    // and a null value becomes N''. DATE values use the DateTime property rather
                    // than Value, and other types are appended as their raw text.
                    if (GetSqlDataType(item.DataType) == "String" || item.DataType == "Guid")
                    {
                        paramQuery.Append("N'" + (Convert.ToString(item.Value) ?? string.Empty).Replace("'", "''") + "'");
                    }
                    else if (GetSqlDataType(item.DataType) == "DATE")
                    {
                        paramQuery.Append("N'" + item.DateTime + "'");
                    }
                    else
                    {
                        paramQuery.Append(item.Value);
                    }

                    count++;
                }
            }

            return paramQuery.ToString();
        }

        /// <summary>
        /// Updates the duplicate parameter name.
        /// </summary>
        /// <param name="dashboardParameters">The dashboard parameters.</param>
        /// <param name="name">The name.</param>
        /// <param name="copyImportedDashboardParameterName">The copy imported dashboard parameter name.</param>
        /// <returns>Returns the modified dashboard parameter name.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal string UpdateDuplicateParameterName(List<DashboardParameter> dashboardParameters, string name, string copyImportedDashboardParameterName)
        {
            // Appends the copy suffix to name. If name plus suffix is already taken, it tries
            // suffix1, suffix2 and so on until it finds a free one. For example, with "Sales" + S
            // and "Sales" + S + "1" both present, the result is "Sales" + S + "2".
            if (dashboardParameters.Any(i => i.ParameterName == name + copyImportedDashboardParameterName))
            {
                int copyCount = 1;
                // The search starts at 1 and only counts upward, so a free "2" is returned even
                // when the list also contains "3" and higher.
                while (dashboardParameters.Any(j => j.ParameterName == name + copyImportedDashboardParameterName + copyCount))
                {
                    copyCount++;
                }

                name += copyImportedDashboardParameterName + copyCount;
            }
            else
            {
                // Even without any collision the suffix is still appended, so the returned name
                // always differs from the name passed in.
                name += copyImportedDashboardParameterName;
            }

            return name;
        }

        /// <summary>
        /// Updates the duplicate user filter name.
        /// </summary>
        /// <param name="userFilters">The user filters.</param>
        /// <param name="name">The name.</param>
        /// <param name="copyImportedUserFilterName">The copy imported user filter name.</param>
        /// <returns>Returns the User Filter</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public string UpdateDuplicateUserFilterName(List<UserFilter> userFilters, string name, string copyImportedUserFilterName)
        {
            // Uses the same naming rule as UpdateDuplicateParameterName, but over user filter
            // names: it always appends the suffix and adds the lowest free counter from 1 when
            // name plus suffix is already taken.
            if (userFilters.Any(i => i.Name == name + copyImportedUserFilterName))
            {
                var copyCount = 1;
                while (userFilters.Any(j => j.Name == name + copyImportedUserFilterName + copyCount))
                {
                    copyCount++;
                }

                name += copyImportedUserFilterName + copyCount;
            }
            else
            {
                name += copyImportedUserFilterName;
            }

            return name;
        }

        /// <summary>
        /// Updates the original user filter to dashboard user filter.
        /// </summary>
        /// <param name="originalUserFilter">The original user filter.</param>
        /// <param name="datasoruceUserFilter">The datasoruce user filter.</param>
        internal void UpdateUserFilterName(List<UserFilter> originalUserFilter, List<UserFilter> datasoruceUserFilter)
        {
            // Renames, in place, each imported user filter whose name already exists in
            // originalUserFilter, giving it the copy suffix name from
            // UpdateDuplicateUserFilterName. Imported filters with unique names keep their names.
            if (originalUserFilter.Any(user => datasoruceUserFilter.Any(j => j.Name == user.Name)))
            {
                //// Update imported user filter name by appending the copy suffix
                foreach (var item in datasoruceUserFilter.Where(i => originalUserFilter.Any(j => j.Name == i.Name)))
                {
                    // New names are checked only against originalUserFilter, not against other
                    // imported filters renamed in this same loop.
                    item.Name = UpdateDuplicateUserFilterName(originalUserFilter, item.Name, ResourceWrapper.CopyImportedUserFilterName);
                }
            }
        }

        #endregion
    }
}
