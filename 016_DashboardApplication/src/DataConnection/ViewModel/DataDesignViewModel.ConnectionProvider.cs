/*
 * Prepares connection and schema state for the data design view, working from the data source
 * entry that DataSourceName selects in DataSourceWizardViewModel.RdbDictionary. Dashboard
 * parameters flow from the main window's DynamicQueryParameters into a local list, get user-based
 * defaults, and are then copied into a SchemaProvider whose list is handed to DataEngine. For
 * export, the schema entries become Table and FieldInfo objects, and the data engine's initial
 * filters become FilterColumnSettings added to a DataSource. The connection methods pick a
 * SchemaProvider, a DbConnection and a query builder from ConnectionType and OdbcDbmsServerType.
 * InitializeConnectionProvider stores the incoming DbConnection before
 * InitializeMsSqlConnectionProvider reads it, so those two steps must run in that order.
 */
#region Namespaces
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Threading;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Xml.Xsl;
using Syncfusion.Dashboard.Base.Data;
using System.Xml.Linq;
using System.Data.Odbc;
using Syncfusion.UI.Xaml.Grid;
using System.Data;
using DashboardApplication.Modules;
using DashboardApplication.ViewModel;
using System.Windows.Controls;
using System.Collections.Concurrent;
using Syncfusion.Dashboard.Base.Filter;
using System.Security.Cryptography;
using DashboardApplication.DataConnection.ViewModel;
using CefSharp;
using Newtonsoft.Json;
using Prism.Events;
using CefSharp.Wpf;
using System.Data.OleDb;
#endregion

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Represents the view model for data design view
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Functions

        #region Private Functions

        /// <summary>
        /// Add the Dashboard Parameters to the schemaProvider
        /// </summary>
        /// <param name="schemaProvider">Schema Provider</param>
        private void AddDashboardParametersToSchemaProvider(SchemaProvider schemaProvider)
        {
            // Except the removal context with empty query, removal context need to be handled for remaining contexts.
            if (mainWindowViewModel.DynamicQueryParameters.Count > 0)
            {
                // The local list is rebuilt from the main window's parameters on every call, so
                // entries left from an earlier call are removed before the new ones are copied in.
                if (DashboardParameters.Count > 0)
                {
                    DashboardParameters.Clear();
                }
                // A ParameterID that appears more than once in DynamicQueryParameters is taken
                // only the first time. For example, IDs A, B, A give two local entries, A and B.
                mainWindowViewModel.DynamicQueryParameters.ForEach(i =>
                {
                    if (!DashboardParameters.Any(k => k.ParameterID == i.ParameterID))
                    {
                        // The local list holds clones rather than the main window's objects, so
                        // the DefaultValue assignments below act on these clones.
                        DashboardParameters.Add(i.Clone() as DashboardParameter);
                    }
                });
            }
            else if (mainWindowViewModel.DynamicQueryParameters.Count == 0 && DashboardParameters.Count > 0)
            {
                // With no dynamic parameters left, both the local list and the schema provider's
                // list are emptied. The schema provider's list is cleared only in this branch, so
                // in the other branches the copies added below go after whatever it already holds.
                DashboardParameters.Clear();
                schemaProvider.DashboardParameters.Clear();
            }
            // Defaults that depend on the signed-in user are set only when CurrentUser is not
            // null. Parameters with any other CurrentUserDetail value keep the default they
            // already had.
            foreach (DashboardParameter param in DashboardParameters)
            {
                if (mainWindow.UserManager.CurrentUser != null && param.CurrentUserDetail == CurrentUserType.UserName)
                {
                    // A parameter marked UserName takes the current user's login name as its
                    // default value.
                    param.DefaultValue = mainWindow.UserManager.CurrentUser.UserName;
                }
                else if (mainWindow.UserManager.CurrentUser != null && param.CurrentUserDetail == CurrentUserType.FullName)
                {
                    // A parameter marked FullName takes the current user's full name as its
                    // default value.
                    param.DefaultValue = mainWindow.UserManager.CurrentUser.FullName;
                }
                else if (mainWindow.UserManager.CurrentUser != null && param.CurrentUserDetail == CurrentUserType.Email)
                {
                    // A parameter marked Email takes the current user's email address as its
                    // default value.
                    param.DefaultValue = mainWindow.UserManager.CurrentUser.Email;
                }
            }
            // Each local parameter is added to the schema provider as a new object carrying the
            // listed properties. Any property not listed here keeps the DashboardParameter default
            // on the copy.
            foreach (DashboardParameter parameter in DashboardParameters)
            {
                schemaProvider.DashboardParameters.Add(new DashboardParameter()
                {
                    ParameterID = parameter.ParameterID,
                    ParameterName = parameter.ParameterName,
                    DataType = parameter.DataType,
                    Mode = parameter.Mode,
                    CurrentUserDetail = parameter.CurrentUserDetail,
                    DefaultValue = parameter.DefaultValue,
                    IsCustomDateRange = parameter.IsCustomDateRange,
                    DefaultValueCollection = parameter.DefaultValueCollection,
                    IsEnableDateRange = parameter.IsEnableDateRange,
                    RangeStartDate = parameter.RangeStartDate,
                    RangeEndDate = parameter.RangeEndDate,
                    RelativeDateItems = parameter.RelativeDateItems,
                    SelectedRelativeDate = parameter.SelectedRelativeDate,
                    IsSelectedItemSerialized = parameter.IsSelectedItemSerialized
                });
            }
            // The data engine receives the schema provider's parameter collection only after every
            // copy has been added.
            DataEngine.DashboardParameters = schemaProvider.DashboardParameters;
        }

        /// <summary>
        /// Table Schema Views collection changed.
        /// <param name="sender">Represents the message passed by the TableSchemaViews object</param>
        /// <param name="e">Represents the event data</param>
        /// </summary>
        private void TableSchemaViews_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // In Extract mode, removing a table also empties QueryParameters. Adding tables, or
            // any change in Live mode, leaves them as they are.
            if (ConnectionOption == ConnectionOption.Extract && e.Action == NotifyCollectionChangedAction.Remove)
            {
                QueryParameters.Clear();
            }

            // Every change to the table collection resets the preview to a partial load of 100
            // rows, whatever was shown before.
            IsLoadAllRows = false;
            PreviewRowsCount = 100;
            // The grid reloads when tables remain, the source is not Power BI and editing mode is
            // off. Query mode always reloads, even when those conditions fail.
            if (((TableSchemaViews.Count > 0 && ConnectionType != ConnectionProviderType.PowerBIConnection) && !IsInEditingMode) || IsQueryMode)
            {
                UpdateDataGridData();
            }
            else
            {
                // Grid columns are cleared only when no table remains. Otherwise the existing
                // columns stay, and only the preview and the loading overlay are hidden.
                if (!HasAnyTable)
                {
                    DataPreviewViewModel.GridColumns.Clear();
                }
                ShowDataPreview = Visibility.Collapsed;
                ShowLoadingOverlay = Visibility.Collapsed;
            }
            if (ConnectionType == ConnectionProviderType.PowerBIConnection)
            {
                // For Power BI sources the application's main window is cast to MainWindow. Its
                // alert box busy state is turned off, and the shared view model is marked as a
                // Power BI connection.
                MainWindow main = Application.Current.MainWindow as MainWindow;
                if (main.AlertBox != null && main.AlertBox.IsBusy == true)
                {
                    main.AlertBox.IsBusy = false;
                }
                mainWindowViewModel.ConnectionProviderType = ConnectionProviderType.PowerBIConnection;
            }
            // IsLoadAllData is reset unless a table was deserialized or JSON data info is present;
            // in either of those cases the previous value is kept.
            if (!IsTableDeserialized && JsonDataInfo == null)
            {
                IsLoadAllData = false;
            }
        }

        /// <summary>
        /// Get Table Information
        /// </summary>
        /// <returns>Returns the Table objects</returns>
        private List<Table> GetTableInformation()
        {
            // Get the table information, that needs to be serialized from the table schema information and table informations.
            List<Table> TableInformation = new List<Table>();
            // Walks every schema entry of the current data source, and each entry becomes one
            // Table. The entry whose string form is "Expression Fields" is skipped, so it never
            // appears in the exported table list.
            for (int i = 0; i < DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails.Count; i++)
            {
                // The check is an exact, case-sensitive string comparison on ToString() of the
                // schema entry.
                if (!DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].ToString().Equals("Expression Fields"))
                {
                    // Collects one FieldInfo for each child schema info of this table, in the
                    // order the children appear.
                    List<FieldInfo> fieldInfos = new List<FieldInfo>();
                    for (int fields = 0; fields < DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection.Count; fields++)
                    {
                        // Copies the child's properties one to one; SummaryType is stored as its
                        // string form. Parent goes through FieldInfoSerialization, so a column
                        // without a parent gets a null Parent.
                        FieldInfo fieldInfo = new FieldInfo()
                        {
                            Key = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].Key,
                            ColumnName = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].ColumnName,
                            UniqueColumnName = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].UniqueColumnName,
                            ActualDataType = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].ActualDataType,
                            ColumnType = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].ColumnType,
                            CustomColumnType = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].CustomColumnType,
                            DataType = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].DataType,
                            DefaultDataType = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].DefaultDataType,
                            IsDataTypeChanged = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].IsDataTypeChanged,
                            IsFiscalYearStartChanged = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].IsFiscalYearStartChanged,
                            FiscalYearFormat = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].FiscalYearFormat,
                            FiscalYearStart = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].FiscalYearStart,
                            SummaryType = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].SummaryType.ToString(),
                            Caption = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].Caption,
                            SortDirection = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].SortDirection,
                            Expression = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].Expression,
                            TableName = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].TableName,
                            IsInclude = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].IsInclude,
                            IsPrimaryKey = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].IsPrimaryKey,
                            IsForeignKey = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].IsForeignKey,
                            PrimaryKeyColumn = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].PrimaryKeyColumn,
                            IsSelected = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].IsSelected,
                            Parent = FieldInfoSerialization(DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].Parent),
                            IsBin = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].IsBin,
                            BinProperties = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].BinProperties
                        };

                        // Only Power BI sources serialize the nested schema info under each field
                        // into FieldInfoCollection. For every other connection type filefields is
                        // null and the collection is left unchanged.
                        var filefields = DataSourceWizardViewModel.RdbDictionary[DataSourceName].DataEngine.ConnectionType == ConnectionProviderType.PowerBIConnection ? mainWindow.ViewModel.FieldInfoCollectionSerialization(DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].SchemaInfoCollection[fields].SchemaInfoCollection)
                            as List<FieldInfo> : null;
                        if (filefields != null)
                        {
                            fieldInfo.FieldInfoCollection.AddRange(filefields);
                        }
                        // Bin fields are added here as well; they are removed in one pass after
                        // the loop, so the exported table never contains them.
                        fieldInfos.Add(fieldInfo);
                    }

                    // Remove the BIN field added for this column, if any.
                    fieldInfos.RemoveAll(column => column.IsBin);

                    //For "Extract connection" in standard layout mode - table "LocationX" and "LocationY" properties set wrong values.
                    //Its taken default value as incorrect xmlelement Count is 3  is greater than other connection and results wrong tableposition while table delete action performed by another table 
                    //For this it need to updated for each table.
                    //As par metadata discussion this update done in export place.
                    TablePosition tablePositionOfTable = DataSourceWizardViewModel.RdbDictionary[DataSourceName].DataEngine.ConnectionOption != ConnectionOption.Extract ?
                        DataSourceWizardViewModel.RdbDictionary[DataSourceName].TablePositions.FirstOrDefault(t => t.Name == DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].UniqueColumnName) :
                        DataSourceWizardViewModel.RdbDictionary[DataSourceName].TablePositions.FirstOrDefault();

                    // The table takes its header, caption, keys and node type from the schema
                    // entry. Its position comes from the TablePosition found above and falls back
                    // to 0, 0 when none matches.
                    Table table = new Table()
                    {
                        Header = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].ColumnName,
                        Caption = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].Caption,
                        UniqueColumnName = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].UniqueColumnName,
                        LocationX = tablePositionOfTable != null ? tablePositionOfTable.Left : 0,
                        LocationY = tablePositionOfTable != null ? tablePositionOfTable.Top : 0,
                        ExtractKey = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].ExtractKey,
                        TableKey = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].Key,
                        NodeType = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].TreeNodeType,
                        PrimaryKeyColumn = DataSourceWizardViewModel.RdbDictionary[DataSourceName].SchemaDetails[i].PrimaryKeyColumn
                    };
                    // Fields are attached after the bin fields have been removed, keeping the
                    // order of the schema children.
                    table.Fields.AddRange(fieldInfos);
                    TableInformation.Add(table);
                }
            }
            // The list is empty when the data source has no schema entries or only the "Expression
            // Fields" entry.
            return TableInformation;
        }

        /// <summary>
        /// Field info serialization.
        /// </summary>
        /// <param name="schemaInfo">Represents the schema informations.</param>
        /// <returns>Returns the fieldInfo object</returns>
        public static FieldInfo FieldInfoSerialization(SchemaInfo schemaInfo)
        {
            // A null input returns null, which lets callers pass a missing Parent straight
            // through. The copy carries neither Parent, IsBin nor BinProperties, so only one level
            // of the parent chain is serialized.
            if (schemaInfo != null)
            {
                // Unlike the inline copy in GetTableInformation, this one also carries
                // DataSourceName, DisplaySeries, expression and aggregation flags, format
                // properties and hierarchy details.
                return new FieldInfo()
                {
                    Key = schemaInfo.Key,
                    ColumnName = schemaInfo.ColumnName,
                    UniqueColumnName = schemaInfo.UniqueColumnName,
                    ActualDataType = schemaInfo.ActualDataType,
                    DataType = schemaInfo.DataType,
                    DefaultDataType = schemaInfo.DefaultDataType,
                    IsDataTypeChanged = schemaInfo.IsDataTypeChanged,
                    IsFiscalYearStartChanged = schemaInfo.IsFiscalYearStartChanged,
                    FiscalYearStart = schemaInfo.FiscalYearStart,
                    FiscalYearFormat = schemaInfo.FiscalYearFormat,
                    SummaryType = schemaInfo.SummaryType.ToString(),
                    Caption = schemaInfo.Caption,
                    SortDirection = schemaInfo.SortDirection,
                    Expression = schemaInfo.Expression,
                    DataSourceName = schemaInfo.DataSourceName,
                    DisplaySeries = schemaInfo.DisplaySeries,
                    IsExpression = schemaInfo.IsExpression,
                    IsAggregation = schemaInfo.IsAggregation,
                    IsAllowDbNull = schemaInfo.IsAllowDbNull,
                    IsInclude = schemaInfo.IsInclude,
                    TableName = schemaInfo.TableName,
                    IsPrimaryKey = schemaInfo.IsPrimaryKey,
                    IsForeignKey = schemaInfo.IsForeignKey,
                    PrimaryKeyColumn = schemaInfo.PrimaryKeyColumn,
                    FormatProperties = schemaInfo.FormatProperties,
                    IsSelected = schemaInfo.IsSelected,
                    SortMeasureName = schemaInfo.SortMeasureName,
                    TreeNodeType = schemaInfo.TreeNodeType,
                    DefaultHierarchyName = schemaInfo.DefaultHierarchyName,
                    DefaultLevelName = schemaInfo.DefaultLevelName,
                    LevelDepth = schemaInfo.LevelDepth,
                    DefaultMeasure = schemaInfo.DefaultMeasure
                };
            }
            return null;
        }

        /// <summary>
        /// Returns the Initial filters list for export
        /// </summary>
        /// <param name="xmlElementObj">Represents the data source object</param>
        /// <param name="relationalProperties">Represents the relational connections properties</param>
        private static void GetInitialFiltersList(DataSource xmlElementObj, RelationalConnectionProperties relationalProperties)
        {
            // Each filter in DataEngine.InitialFilterList becomes one FilterColumnSettings, added
            // to xmlElementObj.InitialFilters in list order. Nothing is cleared first, so entries
            // already in InitialFilters stay ahead of the new ones.
            foreach (FilterColumn intialFilterColumn in relationalProperties.DataEngine.InitialFilterList)
            {
                // In ColumnInfo below, ParentKey comes from the Parent object's Key when Parent is
                // set. Otherwise it falls back to the stored ParentKey, so a column without its
                // parent object still records the link.
                FilterColumnSettings filterSettings = new FilterColumnSettings();

                // Column and operator is selected or not
                filterSettings.SelectedIndex = intialFilterColumn.SelectedIndex;

                // CR:89981:For "Expression" : Passing schemaInfo object to filter ColumnInfo Serialization
                filterSettings.ColumnInfo = new FieldInfo()
                {
                    IsDataTypeChanged = intialFilterColumn.ColumnInfo.IsDataTypeChanged,
                    DataType = intialFilterColumn.ColumnInfo.DataType,
                    ColumnName = intialFilterColumn.ColumnInfo.ColumnName,
                    UniqueColumnName = intialFilterColumn.ColumnInfo.UniqueColumnName,
                    Key = intialFilterColumn.ColumnInfo.Key,
                    Caption = intialFilterColumn.ColumnInfo.Caption,
                    SummaryType = intialFilterColumn.ColumnInfo.SummaryType.ToString(),
                    SortDirection = intialFilterColumn.ColumnInfo.SortDirection,
                    CustomText = intialFilterColumn.ColumnInfo.CustomText,
                    IsTop = intialFilterColumn.ColumnInfo.IsTop,
                    ActualDataType = intialFilterColumn.ColumnInfo.ActualDataType,
                    IsFilter = intialFilterColumn.ColumnInfo.IsFilter,
                    TopMeasureName = intialFilterColumn.ColumnInfo.TopMeasureName,
                    TopNSummaryType = intialFilterColumn.ColumnInfo.TopNSummaryType,
                    SortingOrder = intialFilterColumn.ColumnInfo.SortingOrder,
                    TopCount = intialFilterColumn.ColumnInfo.TopCount,
                    ShowOtherGroup = intialFilterColumn.ColumnInfo.ShowOtherGroup,
                    DateTimeFormat = intialFilterColumn.ColumnInfo.DateTimeFormat,
                    CustomColumnType = intialFilterColumn.ColumnInfo.CustomColumnType,
                    IsSelectAllForAllowFilter = intialFilterColumn.ColumnInfo.IsSelectAllForAllowFilter,
                    IsInclude = intialFilterColumn.ColumnInfo.IsInclude,
                    DefaultDataType = intialFilterColumn.ColumnInfo.DefaultDataType,
                    ParentKey = intialFilterColumn.ColumnInfo.Parent != null ? intialFilterColumn.ColumnInfo.Parent.Key : intialFilterColumn.ColumnInfo.ParentKey
                };

                // Data has NULL value
                filterSettings.HasNull = intialFilterColumn.HasNull;

                // Data has EMPTY value
                filterSettings.HasEmpty = intialFilterColumn.HasEmpty;

                // Record filter needs to enable
                filterSettings.IsTop = intialFilterColumn.IsTop;

                // Basic filter start sequence
                filterSettings.StartSequence = intialFilterColumn.StartSequence;

                // Basic filter end sequence
                filterSettings.EndSequence = intialFilterColumn.EndSequence;

                // Basic filter needs to enable
                filterSettings.IsSequence = intialFilterColumn.IsSequence;

                //Is Except checked or not 
                filterSettings.IsExcept = intialFilterColumn.IsExcept;

                // The advanced filter flag is always copied, but its list is copied only in the
                // block below when the flag is true.
                filterSettings.IsMultipleSequence = intialFilterColumn.IsMultipleSequence;

                // The relative date filter is assigned directly from the source filter column,
                // with no conversion.
                filterSettings.RelativeDateFilter = intialFilterColumn.RelativeDateFilter;

                // Export advanced filter, if any.
                if (intialFilterColumn.IsMultipleSequence)
                {
                    // When the advanced filter is on, MultipleSequence is emptied and then
                    // refilled from the source list. A null source list leaves it empty.
                    filterSettings.MultipleSequence.Clear();
                    if (intialFilterColumn.MultipleSequenceList != null)
                    {
                        filterSettings.MultipleSequence.AddRange(intialFilterColumn.MultipleSequenceList);
                    }
                }

                // Export basic filter excepted sequences
                if (intialFilterColumn.ExceptedValues != null && intialFilterColumn.ExceptedValues.Count > 0)
                {
                    // Excepted values are replaced only when the source has at least one. A null
                    // or empty source leaves ExceptedValues as the new settings object created it.
                    filterSettings.ExceptedValues.Clear();
                    filterSettings.ExceptedValues.AddRange(intialFilterColumn.ExceptedValues);
                }

                // Export selected column members, if any.
                filterSettings.SelectedIndexes.Clear();
                // SelectedIndexes is always emptied first and then refilled only from a non-null
                // source, so a null source exports no selection.
                if (intialFilterColumn.SelectedIndexes != null)
                {
                    filterSettings.SelectedIndexes.AddRange(intialFilterColumn.SelectedIndexes);
                }

                //Measure FilterInformation Exporting
                filterSettings.MeasureFilterInfo = intialFilterColumn.MeasureFilterInfo;

                //Dimension Filter Information Exporting
                filterSettings.DimensionFilterInfo = intialFilterColumn.DimensionFilterInfo;

                //Date FilterInformation Exporting
                filterSettings.DateFilterInfo = intialFilterColumn.DateFilterInfo;

                //TopN Information Exporting
                filterSettings.TopProperties = intialFilterColumn.TopProperties;

                //Save into export object
                xmlElementObj.InitialFilters.Add(filterSettings);
            }
        }

        /// <summary>
        /// Set parent schema information.
        /// </summary>
        /// <returns>Returns the SchemaInfo object</returns>
        private static SchemaInfo SetParentSchemaInfo()
        {
            // Builds a root "Tables" node whose caption, column name, unique name and key all read
            // "Tables". Its Parent is a new, empty SchemaInfo rather than null.
            return new SchemaInfo()
            {
                Caption = "Tables",
                ColumnName = "Tables",
                UniqueColumnName = "Tables",
                Key = "Tables",
                Parent = new SchemaInfo()
            };
        }
        #region DbConnection
        /// <summary>
        /// Stores the given connection, clears SchemaProvider, and then builds a provider for the
        /// current ConnectionType. Connection types or ODBC server types not listed in the switch
        /// leave SchemaProvider null.
        /// </summary>
        private void InitializeConnectionProvider(DbConnection dbConnection)
        {
            // DbConnection must be set here first, because InitializeMsSqlConnectionProvider
            // reuses it whenever it already has a connection string.
            DbConnection = dbConnection;
            SchemaProvider = null;
            switch (ConnectionType)
            {
                case ConnectionProviderType.OleDbConnection:
                case ConnectionProviderType.OracleConnection:
                case ConnectionProviderType.SapConnection:
                case ConnectionProviderType.DB2:
                case ConnectionProviderType.ASEConnection:
                case ConnectionProviderType.PostgreSql:
                case ConnectionProviderType.AzureBlob:
                case ConnectionProviderType.Hive:
                    // These connection types get a provider built from the connection string and
                    // server type alone, with no DbConnection attached to it.
                    SchemaProvider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);

                    // Fetching Odbc Server Supported Keywords
                    SchemaProvider.OdbcServerSupportedKeywords = OdbcServerSupportedKeywords;
                    break;
                case ConnectionProviderType.SqlConnection:
                    // SQL Server goes through the shared path with isOdbcConnection false, so a
                    // new connection is created as a SqlConnection.
                    InitializeMsSqlConnectionProvider(false);
                    break;
                case ConnectionProviderType.OdbcDSNConnection:
                case ConnectionProviderType.Odbc:
                    // ODBC and ODBC DSN sources choose a provider by the server type behind the
                    // driver.
                    switch (OdbcDbmsServerType)
                    {
                        case OdbcDbmsType.MsSql:
                            // An MS SQL server behind ODBC is reached through an OdbcConnection
                            // with a DbConnection-based provider.
                            InitializeMsSqlConnectionProvider(true);
                            break;
                        case OdbcDbmsType.MySql:
                        case OdbcDbmsType.Oracle:
                        case OdbcDbmsType.SQLite:
                            // For MySQL, Oracle and SQLite the string-based provider is assigned
                            // first. InitializeMsSqlConnectionProvider then replaces it, so these
                            // cases end with the OdbcConnection-based provider.
                            SchemaProvider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);
                            InitializeMsSqlConnectionProvider(true);
                            break;
                        case OdbcDbmsType.Hive:
                            // Hive over ODBC keeps only the string-based provider, and no
                            // DbConnection is created for it.
                            SchemaProvider = new SchemaProvider(ConnectionString, ConnectionType, OdbcDbmsServerType);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Initializes the Odbc/Sql Server Connection Provider.
        /// </summary>
        /// <param name="isOdbcConnection">isOdbcConnection.</param>
        private void InitializeMsSqlConnectionProvider(bool isOdbcConnection)
        {

            // A new connection is created only when none is stored or its connection string is
            // empty. A false argument gives a SqlConnection and true gives an OdbcConnection.
            if (DbConnection == null || string.IsNullOrEmpty(DbConnection.ConnectionString))
            {
                DbConnection = isOdbcConnection == false ? (DbConnection)new SqlConnection(ConnectionString) : new OdbcConnection(ConnectionString);
                // A newly created connection is opened right away only in Extract mode; in Live
                // mode it is left closed.
                if (ConnectionOption == ConnectionOption.Extract)
                {
                    DbConnection.Open();
                }
            }
            else if (ConnectionOption == ConnectionOption.Extract && DbConnection.State != ConnectionState.Open)
            {
                // An existing connection that is not open is reopened when in Extract mode.
                // Failures from Open are not caught here and reach the caller.
                DbConnection.Open();
            }

            // The provider wraps the stored DbConnection, and the connection string is also copied
            // onto it as a property.
            SchemaProvider = new SchemaProvider(DbConnection, ConnectionType, OdbcDbmsServerType)
            {
                ConnectionString = ConnectionString //Fix for #3741: Unable to load clean dataset the dataset which is dirtied and cleaned.
            };
        }
        #endregion

        /// <summary>
        /// Set Database connection
        /// </summary>
        /// <param name="connectionOption">Data Source connection mode</param>
        private void SetDbConnectionStatus(ConnectionOption connectionOption)
        {
            // Only LiveConnection and Extract change anything here; any other option leaves
            // DbConnection as it is.
            switch (connectionOption)
            {
                case ConnectionOption.LiveConnection:

                    // Release the connection on change to LiveConnection mode
                    if (DbConnection != null && DbConnection.State == ConnectionState.Open)
                    {
                        // Switching to Live drops the reference only when the connection is open,
                        // so a closed connection stays stored.
                        DbConnection = null;
                    }
                    break;

                case ConnectionOption.Extract:

                    // Open the connection on change to ExtractData mode
                    if (DbConnection != null && DbConnection.State != ConnectionState.Open)
                    {
                        // Switching to Extract opens a stored connection that is not already open;
                        // with no stored connection nothing happens.
                        DbConnection.Open();
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets the new connection details to query-helper obj.
        /// </summary>
        private void SetConnectionDetails()
        {
            // Points the query builder that matches ConnectionType, and for ODBC the server type,
            // at the current connection string, connection type and server type. The helper fields
            // must already exist, and unlisted types leave every builder unchanged.
            switch (ConnectionType)
            {
                // A live ODBC (ANSI SQL) source reads its tables' columns and its preview through its helper.
                case ConnectionProviderType.OdbcAnsiSql:
                    // ODBC (ANSI SQL) gets a fresh helper on every call, built from the connection
                    // string and the server's supported keywords, rather than an update to an
                    // existing one.
                    odbcAnsiSqlHelper = new Syncfusion.Dashboard.Base.Data.OdbcAnsiSql.OdbcAnsiSqlHelper(this.ConnectionString, this.OdbcServerSupportedKeywords);
                    break;
                case ConnectionProviderType.OracleConnection:
                    // A non-ODBC Oracle connection updates the Hive query builder, not the Oracle
                    // one.
                    this._hiveQueryHelper.HiveQueryBuilder.ConnectionString = this.ConnectionString;
                    this._hiveQueryHelper.HiveQueryBuilder.ConnectionType = this.ConnectionType;
                    this._hiveQueryHelper.HiveQueryBuilder.OdbcDbmsServerType = this.OdbcDbmsServerType;
                    break;
                case ConnectionProviderType.SqlConnection:
                    // A direct SQL Server connection updates the SQL query builder.
                    this._sqlQueryHelper.SqlQueryBuilder.ConnectionString = this.ConnectionString;
                    this._sqlQueryHelper.SqlQueryBuilder.ConnectionType = this.ConnectionType;
                    this._sqlQueryHelper.SqlQueryBuilder.OdbcDbmsServerType = this.OdbcDbmsServerType;
                    break;
                case ConnectionProviderType.OdbcDSNConnection:
                case ConnectionProviderType.Odbc:
                    // For ODBC sources the builder is chosen by the server type behind the driver;
                    // server types not listed leave every builder unchanged.
                    switch (OdbcDbmsServerType)
                    {
                        case OdbcDbmsType.MsSql:
                            // An MS SQL server behind ODBC shares the SQL query builder with
                            // direct SQL Server connections.
                            this._sqlQueryHelper.SqlQueryBuilder.ConnectionString = this.ConnectionString;
                            this._sqlQueryHelper.SqlQueryBuilder.ConnectionType = this.ConnectionType;
                            this._sqlQueryHelper.SqlQueryBuilder.OdbcDbmsServerType = this.OdbcDbmsServerType;
                            break;
                        case OdbcDbmsType.MySql:
                            // A MySQL server behind ODBC updates the MySQL query builder.
                            this._mySqlQueryHelper.MySqlQueryBuilder.ConnectionString = this.ConnectionString;
                            this._mySqlQueryHelper.MySqlQueryBuilder.ConnectionType = this.ConnectionType;
                            this._mySqlQueryHelper.MySqlQueryBuilder.OdbcDbmsServerType = this.OdbcDbmsServerType;
                            break;
                        case OdbcDbmsType.Oracle:
                            // An Oracle server behind ODBC uses the Oracle query builder, unlike a
                            // direct Oracle connection.
                            this._oracleQueryHelper.OracleQueryBuilder.ConnectionString = this.ConnectionString;
                            this._oracleQueryHelper.OracleQueryBuilder.ConnectionType = this.ConnectionType;
                            this._oracleQueryHelper.OracleQueryBuilder.OdbcDbmsServerType = this.OdbcDbmsServerType;
                            break;
                        //Fix for #3740 - db2,SAP sqlite connections in odbc mode showing getdailect error
                        case OdbcDbmsType.SQLite:
                            // SQLite over ODBC sets type and server type on the SQLite builder but
                            // clears its connection string, unlike every other branch.
                            this._SqliteQueryHelper.SqliteQueryBuilder.ConnectionString = string.Empty;
                            this._SqliteQueryHelper.SqliteQueryBuilder.ConnectionType = this.ConnectionType;
                            this._SqliteQueryHelper.SqliteQueryBuilder.OdbcDbmsServerType = this.OdbcDbmsServerType;
                            break;
                        case OdbcDbmsType.Hive:
                            // Hive behind ODBC updates the Hive query builder.
                            this._hiveQueryHelper.HiveQueryBuilder.ConnectionString = this.ConnectionString;
                            this._hiveQueryHelper.HiveQueryBuilder.ConnectionType = this.ConnectionType;
                            this._hiveQueryHelper.HiveQueryBuilder.OdbcDbmsServerType = this.OdbcDbmsServerType;
                            break;
                    }
                    break;
                case ConnectionProviderType.OleDbConnection:
                case ConnectionProviderType.SapConnection:
                case ConnectionProviderType.DB2:
                case ConnectionProviderType.ODbcUserConnection:
                case ConnectionProviderType.OdbcFilesConnection:
                case ConnectionProviderType.ASEConnection:
                    // OleDb, SAP, DB2, ODBC user, ODBC files and ASE sources all share the SQLite
                    // query builder with the current connection string.
                    this._SqliteQueryHelper.SqliteQueryBuilder.ConnectionString = this.ConnectionString;
                    this._SqliteQueryHelper.SqliteQueryBuilder.ConnectionType = this.ConnectionType;
                    this._SqliteQueryHelper.SqliteQueryBuilder.OdbcDbmsServerType = this.OdbcDbmsServerType;
                    break;
                case ConnectionProviderType.PostgreSql:
                    // PostgreSQL updates its own query builder.
                    this._postgreSqlQueryHelper.PostgreSqlQueryBuilder.ConnectionString = this.ConnectionString;
                    this._postgreSqlQueryHelper.PostgreSqlQueryBuilder.ConnectionType = this.ConnectionType;
                    this._postgreSqlQueryHelper.PostgreSqlQueryBuilder.OdbcDbmsServerType = this.OdbcDbmsServerType;
                    break;
                case ConnectionProviderType.AzureBlob:
                    // In Extract mode, an Azure Blob source uses the SQLite builder with the
                    // current connection string. In Live mode it gets a new ODBC (ANSI SQL)
                    // helper.
                    if (this.IsExtractMode)
                    {
                        this._SqliteQueryHelper.SqliteQueryBuilder.ConnectionString = this.ConnectionString;                  
                        this._SqliteQueryHelper.SqliteQueryBuilder.ConnectionType = this.ConnectionType;
                        this._SqliteQueryHelper.SqliteQueryBuilder.OdbcDbmsServerType = this.OdbcDbmsServerType;
                    }
                    else
                    {
                        //Blob files - Local extracted file information set object to odbc
                        odbcAnsiSqlHelper = new Syncfusion.Dashboard.Base.Data.OdbcAnsiSql.OdbcAnsiSqlHelper(this.ConnectionString, this.OdbcServerSupportedKeywords);
                    }
                    break;
            }
        }
        #endregion
        #endregion
    }
}
