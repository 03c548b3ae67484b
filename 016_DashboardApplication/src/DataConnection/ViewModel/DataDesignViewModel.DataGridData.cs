/*
 * Loads the data preview for a data source after the user picks tables or a query, and builds the
 * matching full query text. UpdateDataGridData copies the dashboard parameters into every query
 * helper, normalises column types and takes fresh clones of the schema. It pushes connection
 * settings into DataEngine and, on a BackgroundWorker, builds the SQLite extract when needed. Back
 * on completion it calls LoadPreviewGridData, which runs the query through the provider's helper
 * and stores the result in DesignData and ExportQuery. GeneratedFullQuery reads the cloned schema,
 * the InitialFilterList and DataEngine.TableRelations to pick a dialect-specific helper.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.ViewModel;
using Kent.Boogaart.KBCsv;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Data.Json;
using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.Server.Base.Encryption;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DataDesignViewModel : DashboardApplication.ViewModel.ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Sets GenerateFullQuery from OriginalSchemaCollection, so it only reflects the schema
        /// after UpdateDataGridData has cloned it. A provider type the switch does not list leaves
        /// the previous value untouched.
        /// </summary>
        internal void GeneratedFullQuery()
        {
            // With no tables, or when the user typed the query themselves, there is no generated
            // query, so the text is cleared instead of built.
            if (this.OriginalSchemaCollection.Count == 0 || this.IsQueryMode)
            {
                this.GenerateFullQuery = string.Empty;
                return;
            }

            // Each provider maps to the helper for its SQL dialect, and all get the same schema,
            // filters and relations. For example, PostgreSql goes to the PostgreSQL helper and
            // SQLite goes to the SQLite helper.
            switch (this.ConnectionType)
            {
                case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.OleDb:
                    this.GenerateFullQuery = this._sqlQueryHelper.GetQueryFromParent(this.OriginalSchemaCollection, this.InitialFilterList, this.DataEngine.TableRelations);
                    break;

                case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.PostgreSql:
                    this.GenerateFullQuery = this._postgreSqlQueryHelper.GenerateQueryFromParent(this.OriginalSchemaCollection, this.InitialFilterList, this.DataEngine.TableRelations);
                    break;

                case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Odbc:
                    // In extract mode the data sits in the local SQLite extract, so the query is
                    // written in SQLite's dialect rather than for the ODBC server.
                    if (this.IsExtractMode)
                    {
                        this.GenerateFullQuery = this._SqliteQueryHelper.GetQueryFromParent(this.OriginalSchemaCollection, this.InitialFilterList, this.DataEngine.TableRelations);
                    }
                    else
                    {
                        // This helper takes the relations before the filter list, unlike the
                        // GetQueryFromParent calls.
                        this.GenerateFullQuery = this.odbcAnsiSqlHelper.GetSelectQueryForDatasourcePreview(this.OriginalSchemaCollection, this.DataEngine.TableRelations, this.InitialFilterList);
                    }

                    break;

                case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.OdbcDbms:
                    // A DBMS reached over ODBC is queried in its own dialect. A server type not
                    // listed here, such as SQLite, leaves GenerateFullQuery unchanged.
                    switch (this.OdbcDbmsServerType)
                    {
                        case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.MsSql:
                            this.GenerateFullQuery = this._sqlQueryHelper.GetQueryFromParent(this.OriginalSchemaCollection, this.InitialFilterList, this.DataEngine.TableRelations);
                            break;
                        case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.MySql:
                            this.GenerateFullQuery = this._mySqlQueryHelper.GetQueryFromParent(this.OriginalSchemaCollection, this.InitialFilterList, this.DataEngine.TableRelations);
                            break;
                        case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Oracle:
                            this.GenerateFullQuery = this._oracleQueryHelper.GetQueryFromParent(this.OriginalSchemaCollection, this.InitialFilterList, this.DataEngine.TableRelations);
                            break;
                        case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.HiveThrift:
                            this.GenerateFullQuery = this._hiveQueryHelper.GetQueryFromParent(this.OriginalSchemaCollection, this.InitialFilterList, this.DataEngine.TableRelations);
                            break;
                    }

                    break;
                case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.HiveThrift:
                    this.GenerateFullQuery = this._hiveQueryHelper.GetQueryFromParent(this.OriginalSchemaCollection, this.InitialFilterList, this.DataEngine.TableRelations);
                    break;
                // These sources are all read through the SQLite extract, so they share the SQLite
                // helper.
                case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.ExcelOleDb:
                case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SQLite:
                case Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Json:
                    this.GenerateFullQuery = this._SqliteQueryHelper.GetQueryFromParent(this.OriginalSchemaCollection, this.InitialFilterList, this.DataEngine.TableRelations);
                    break;
            }
        }

        /// <summary>
        /// Entry point for refreshing the preview, and it returns before its work is done. The
        /// synchronous part prepares schema and engine state; the extract build runs on a
        /// background thread; the grid load runs in RunWorkerCompleted.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal void UpdateDataGridData()
        {
            // Nothing to preview, so it only releases the main window's busy indicator and leaves
            // every other piece of state untouched.
            if (SchemaInfoCollectionDetails.Count == 0)
            {
                if (mainWindow.AlertBox != null && mainWindow.AlertBox.IsBusy)
                {
                    mainWindow.AlertBox.IsBusy = false;
                }

                return;
            }
            CSVCreating += DataDesignViewModel_CSVCreating;
            SparkTableMoving += DataDesignViewModel_SparkTableMoving;
            SparkTableUploading += DataDesignViewModel_SparkTableUploading;
            EnableExportSelectedItems = false;
            // Each parameter is cloned, so the helpers can change their copies without touching
            // the main window's DynamicQueryParameters. One list instance is shared by all six
            // helpers.
            List<DashboardParameter> dashboardParmeters = new List<DashboardParameter>();

            this.mainWindowViewModel.DynamicQueryParameters.ForEach(i =>
            {
                dashboardParmeters.Add(i.Clone() as DashboardParameter);
            });
            this._sqlQueryHelper.DashboardParameters = dashboardParmeters;
            this._SqliteQueryHelper.DashboardParameters = dashboardParmeters;
            this._postgreSqlQueryHelper.DashboardParameters = dashboardParmeters;
            this._hiveQueryHelper.DashboardParameters = dashboardParmeters;
            this._oracleQueryHelper.DashboardParameters = dashboardParmeters;
            this._mySqlQueryHelper.DashboardParameters = dashboardParmeters;
            // On a refresh in table mode, the user's column choices and type changes are copied
            // back from _addedTableSchema. The match uses the table Caption, then each column's
            // Key.
            if (ConnectionOption == Syncfusion.Dashboard.Base.Data.ConnectionOption.TableOrView)
            {
                if (this.IsRefresh)
                {
                    foreach (SchemaInfo sc in SchemaInfoCollectionDetails)
                    {
                        // The expression-fields entry is skipped, because it holds calculated
                        // fields rather than a table found in _addedTableSchema.
                        if (sc.UniqueColumnName != "Expression Fields")
                        {
                            // Column selection, type-change flag and all three data type values
                            // are taken from the stored schema. For example, a column the user had
                            // unticked stays unticked after the refresh.
                            this._addedTableSchema.FirstOrDefault(i => i.Caption == sc.Caption).SchemaInfoCollection.ForEach(schema => sc.SchemaInfoCollection.ForEach(j =>
                            {
                                if (schema.Key == j.Key)
                                {
                                    j.IsSelected = schema.IsSelected;
                                    j.IsDataTypeChanged = schema.IsDataTypeChanged;
                                    j.DataType = schema.DataType;
                                    j.DefaultDataType = schema.DefaultDataType;
                                    j.ActualDataType = schema.ActualDataType;
                                }
                            }));
                        }
                    }
                }
            }

            this.DataPreviewViewModel.ShowNoRecordMessage = Visibility.Collapsed;
            this.ShowLoadingOverlay = Visibility.Collapsed;
            // Set by reference inside LoadPreviewGridData and read in the completion handler,
            // which shares this captured local.
            bool isSwitchToExtractMode = false;
            string _tempConnectionString = string.Empty;
            // A table's number column is a measure, as a calculated field of a number is; a column
            // whose schema reader gives no actual type (the initial filter window reads it) takes its
            // data type.
            foreach (SchemaInfo column in SchemaInfoCollectionDetails.Where(table => table.SchemaInfoCollection != null).SelectMany(table => table.SchemaInfoCollection).Where(column => !column.IsExpression))
            {
                // Builds a framework type name from the stored data type. "Int32" becomes
                // System.Int32 and gives TypeCode.Int32, while an unknown name gives a null type
                // and so TypeCode.Empty.
                TypeCode typeCode = Type.GetTypeCode(Type.GetType("System." + column.DataType));
                // The SByte..Decimal range covers the integer, Single, Double and Decimal codes.
                // Int32 becomes a Measure, while String, DateTime, Boolean and Empty keep their
                // existing ColumnType.
                column.ColumnType = typeCode >= TypeCode.SByte && typeCode <= TypeCode.Decimal ? FieldType.Measure : column.ColumnType;
                column.ActualDataType = column.ActualDataType ?? column.DataType;
            }

            // Fresh clones of the user's schema become the working set.
            // SchemaInfoCollectionDetails, DataEngine.OriginalSchemaInfoCollection and
            // GeneratedFullQuery all read this same list afterwards.
            this.OriginalSchemaCollection = new List<SchemaInfo>();
            SchemaInfoCollectionDetails.ForEach(item =>
            {
                this.OriginalSchemaCollection.Add(item.Clone() as SchemaInfo);
            });
            // The engine gets the current connection settings before any query or extract is
            // built. The background work and the preview load both rely on it.
            this.DataEngine.ConnectionString = this.ConnectionString;
            this.DataEngine.OdbcServerSupportedKeywords = this.OdbcServerSupportedKeywords;
            this.DataEngine.ConnectionType = this.ConnectionType;
            this.DataEngine.IsExtractMode = this.IsExtractMode;
            this.DataEngine.OdbcDbmsServerType = this.OdbcDbmsServerType;
            this.DataEngine.JsonDataInfo = this.JsonDataInfo;
            this.SchemaInfoCollectionDetails = this.OriginalSchemaCollection;
            this.DataEngine.OriginalSchemaInfoCollection.Clear();
            this.DataEngine.OriginalSchemaInfoCollection.AddRange(this.SchemaInfoCollectionDetails);
            // The relational connection properties keep their own clones, so later edits to the
            // working schema do not reach them.
            if (this.RelationalConnectionProperties != null && this.RelationalConnectionProperties.SchemaDetails!=null)
            {
                this.RelationalConnectionProperties.SchemaDetails.Clear();
                foreach (SchemaInfo sc in this.SchemaInfoCollectionDetails)
                {
                    this.RelationalConnectionProperties.SchemaDetails.Add(sc.Clone() as SchemaInfo);
                }
            }
            // Remembers the upload flag before it is cleared here, because the background work
            // reads CanUploadFile first and only then restores it from this value.
            bool _isUploaded = CanUploadFile;
            /// If Excel or Csv file uploaded and table relation changed then generate sqlite database.
            if ((CanUploadFile || IsReconnect))
            {
                if (this.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.ExcelOleDb)
                {
                    // The extension is read before the "FilePath = " prefix is removed. It sits at
                    // the end of the string either way, so a path ending in ".csv" gives ".csv".
                    string fileExt = System.IO.Path.GetExtension(this.ConnectionString);
                    this.ConnectionString = this.ConnectionString.Replace("FilePath = ", "");
                    if (fileExt == ".csv" || fileExt == ".tsv")
                    {
                        this.OnCreatingCsv();
                    }
                }
                // After an upload or reconnect the background work sets CanUploadFile to false, so
                // the next update does not treat the file as newly uploaded.
                _isUploaded = false;
            }

            // Passed into GenerateSqliteDatabase to show extract progress, and released in the
            // completion handler.
            var waitingBox = new AlertBox()
            {
                WaitingHeaderText = ResourceWrapper.ExtractingDataFromDataSource,
                WaitingText = ResourceWrapper.MovingDataToSqliteForInternalPurpose
            };
            BackgroundWorker worker = new BackgroundWorker();
            // Runs off the UI thread and produces _tempConnectionString, the connection string the
            // preview queries when it reads an extract.
            worker.DoWork += (obj, args) =>
            {
                // Upload, reconnect and refresh all rebuild the SQLite extract. Otherwise
                // _tempConnectionString stays empty and the preview falls back to the engine's
                // existing internal connection.
                if (CanUploadFile || IsReconnect || IsRefresh)
                {
                    _tempConnectionString = this.GenerateSqliteDatabase(waitingBox);
                }
                CanUploadFile = _isUploaded;
                // A SQLite file source is queried in place, so its connection string is built
                // straight from the file path and becomes the engine's internal connection too.
                if (ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SQLite)
                {
                    _tempConnectionString = this.DataEngine.InternalConnectionString = "Data Source=" + ConnectionParameters.FilePath + ";Version=3;New=False;Compress=True;";
                }
            };

            // Runs after DoWork ends, through the synchronization context captured by
            // RunWorkerAsync, which lets it update bound WPF properties.
            worker.RunWorkerCompleted += (obj, args) =>
            {
                waitingBox.IsBusy = false;
                // The grid is loaded only when LoadDataGridOption is false and the load-more
                // button is enabled.
                if (!this.LoadDataGridOption)
                {
                    if (this.DataPreviewViewModel.LoadMoreButtonEnabled)
                    {
                        // Runs the preview query and fills DesignData; a failed query leaves
                        // DesignData as it was.
                        this.LoadPreviewGridData(_tempConnectionString, ref isSwitchToExtractMode);
                        if (this.DesignData != null)
                        {
                            SetDataGridItems(this.DesignData);
                            if (this.DataPreviewViewModel.DataSource != null)
                            {
                                SetGridVisibility();
                            }
                        }
                        
                        // Disabled after one load so the same preview is not fetched again until
                        // the button is re-enabled.
                        if (this.DataPreviewViewModel.LoadMoreButtonEnabled)
                        {
                            this.DataPreviewViewModel.LoadMoreButtonEnabled = false;
                        }
                    }
                    else if (this.DataPreviewViewModel.ShowNoRecordMessage == Visibility.Collapsed)
                    {
                        // If nothing was loaded and no empty-result message is showing, the grid
                        // is marked as needing a load.
                        this.LoadDataGridOption = true;
                    }
                }

                // isSwitchToExtractMode is set by the preview load when the user agrees to switch
                // a live Odbc source to extract mode.
                if (isSwitchToExtractMode)
                {
                    // Cleared before the switch so a later completion does not switch again. The
                    // main window's input is not restored on this path.
                    isSwitchToExtractMode = false;
                    this.mainWindow.ViewModel.SwitchToExtractMode(DataSourceName);
                }
                else
                {
                    (System.Windows.Application.Current.MainWindow as MainWindow).IsHitTestVisible = true;
                    if (!(System.Windows.Application.Current.MainWindow as MainWindow).IsActive)
                    {
                        (System.Windows.Application.Current.MainWindow as MainWindow).Activate();
                    }

                    // The preview is shown only when tables were added or a query was typed;
                    // otherwise it is hidden.
                    if (TableSchemaViews.Count > 0 || this.IsQueryMode)
                    {
                        this.ShowDataPreview = Visibility.Visible;
                    }
                    else
                    {
                        this.ShowDataPreview = Visibility.Collapsed;
                    }
                    // In query mode, a result with at least one column counts as having a table.
                    if (this.IsQueryMode && this.ShowDataPreview == Visibility.Visible)
                    {
                        if (this.DesignData != null && this.DesignData.Columns.Count > 0)
                        {
                            this.HasAnyTable = true;
                        }
                    }
                    // Reconnect and refresh are single-use flags that this run's background work
                    // has now handled.
                    this.IsReconnect = false;
                    this.IsRefresh = false;

                }
            };

            // Returns at once. The code below runs before the extract or the preview load has
            // finished.
            worker.RunWorkerAsync();

            // Only the main window's busy box is released here; waitingBox is released in the
            // completion handler.
            if (mainWindow.AlertBox != null && mainWindow.AlertBox.IsBusy)
            {
                mainWindow.AlertBox.IsBusy = false;
            }
        }

        /// <summary>
        /// Runs the preview query for the current provider, storing the rows in DesignData and the
        /// executed SQL in ExportQuery. It also points DataEngine's internal connection at the
        /// database that was read. Failures are reported to the user and offer a retry, a switch to
        /// extract mode, or a log entry.
        /// </summary>
        private void LoadPreviewGridData(string tempConnectionString, ref bool isSwitchToExtractMode)
        {
            string selectQuery = string.Empty;
            // Without at least one selected column there is no query to run, so nothing changes.
            if (SchemaInfoCollectionDetails.Any(schemaInfo => schemaInfo.SchemaInfoCollection.Any(i => i.IsSelected)))
            {
                try
                {
                    DataTable previewData = null;
                    // The query works on clones, with columns flagged IsRemovedFromSource dropped
                    // from each clone's list, so columns gone from the source are not requested.
                    List<SchemaInfo> schemaInfoCollections = new List<SchemaInfo>();
                    foreach (SchemaInfo sc in this.SchemaInfoCollectionDetails)
                    {
                        SchemaInfo schemainfo = sc.Clone() as SchemaInfo;
                        schemainfo.SchemaInfoCollection.RemoveAll(i => i.IsRemovedFromSource);
                        schemaInfoCollections.Add(schemainfo);
                    }
                    switch (ConnectionType)
                    {
                        case ConnectionProviderType.SqlServer:
                        case ConnectionProviderType.OleDb:
                            {
                                // ExecuteTableQuery returns the preview rows as Item1 and the SQL
                                // it ran as Item2. An empty connection string here means the live
                                // source is queried, not an extract.
                                Tuple<DataTable, string> previewTuple = ExecuteTableQuery(schemaInfoCollections, InitialFilterList, GenerateQueryText().ToString(), string.Empty, this._sqlQueryHelper);
                                selectQuery = previewTuple.Item2;
                                previewData = previewTuple.Item1;
                                this.ExportQuery = selectQuery;
                                // The live source itself serves as the engine's internal
                                // connection, since no extract is involved.
                                this.DataEngine.InternalConnectionString = this.ConnectionString;
                                SetInternalConnectionDetails(this.DataEngine.InternalConnectionString);
                            }
                            break;
                        case ConnectionProviderType.OdbcAnsiSql:
                        case ConnectionProviderType.Odbc:
                            {
                                // The wizard's ODBC sources (type Odbc) name their database kind and
                                // are read as that kind; an ODBC (ANSI SQL) source through its helper.
                                if (!this.IsExtractMode && this.ConnectionType == ConnectionProviderType.Odbc)
                                {
                                    // Sends a live ODBC source to the per-DBMS branch, so the ANSI
                                    // SQL code below runs only for OdbcAnsiSql sources outside
                                    // extract mode.
                                    goto case ConnectionProviderType.OdbcDbms;
                                }

                                if (!this.IsExtractMode)
                                {
                                    Tuple<DataTable, string> previewTuple = ExecuteTableQuery(schemaInfoCollections, InitialFilterList, this.GenerateOdbcAnsiSqlQueryText(), string.Empty, this.odbcAnsiSqlHelper);
                                    selectQuery = previewTuple.Item2;
                                    previewData = previewTuple.Item1;
                                    this.ExportQuery = selectQuery;

                                    this.DataEngine.InternalConnectionString = this.ConnectionString;

                                    // The ANSI SQL builder records features the server lacks, and
                                    // the user is asked about switching to extract mode. A Yes
                                    // answer sets the flag that the completion handler acts on.
                                    MessageBoxResult switchMode = MainWindowViewModel.IsSwitchToExtractMode(odbcAnsiSqlHelper.QueryBuilder.UnsupportedFeatures);
                                    if (switchMode == MessageBoxResult.Yes)
                                    {
                                        isSwitchToExtractMode = true;
                                    }
                                }
                                else
                                {
                                    // When this run did not rebuild the extract, the existing
                                    // extract connection is reused instead of an empty string.
                                    if (!CanUploadFile && string.IsNullOrEmpty(tempConnectionString) && !string.IsNullOrEmpty(this.DataEngine.InternalConnectionString))
                                    {
                                        tempConnectionString = this.DataEngine.InternalConnectionString;
                                    }
                                    // Reads the SQLite extract, and that extract's connection then
                                    // becomes the engine's internal connection.
                                    Tuple<DataTable, string> previewTuple = ExecuteTableQuery(schemaInfoCollections, InitialFilterList, GenerateQueryText().ToString(), tempConnectionString, this._SqliteQueryHelper);
                                    selectQuery = previewTuple.Item2;
                                    previewData = previewTuple.Item1;
                                    previewData.Locale = CultureInfo.InvariantCulture;
                                    this.DataEngine.InternalConnectionString = tempConnectionString;
                                    SetInternalConnectionDetails(this.DataEngine.InternalConnectionString);
                                    this.ExportQuery = selectQuery;
                                }
                                break;
                            }
                        case ConnectionProviderType.OdbcDbms:
                            switch (this.OdbcDbmsServerType)
                            {
                                case OdbcDbmsType.MsSql:
                                    {
                                        Tuple<DataTable, string> previewTuple = ExecuteTableQuery(schemaInfoCollections, InitialFilterList, GenerateQueryText().ToString(), string.Empty, this._sqlQueryHelper);
                                        selectQuery = previewTuple.Item2;
                                        previewData = previewTuple.Item1;
                                        previewData.Locale = CultureInfo.InvariantCulture;
                                        this.ExportQuery = selectQuery;
                                        this.DataEngine.InternalConnectionString = this.ConnectionString;
                                        SetInternalConnectionDetails(this.DataEngine.InternalConnectionString);
                                        break;
                                    }

                                case OdbcDbmsType.MySql:
                                    {
                                        Tuple<DataTable, string> previewTuple = ExecuteTableQuery(schemaInfoCollections, InitialFilterList, GenerateQueryText().ToString(), string.Empty, this._mySqlQueryHelper);
                                        selectQuery = previewTuple.Item2;
                                        previewData = previewTuple.Item1;
                                        this.ExportQuery = selectQuery;
                                        previewData.Locale = CultureInfo.InvariantCulture;
                                        break;
                                    }

                                case OdbcDbmsType.Oracle:
                                    {
                                        Tuple<DataTable, string> previewTuple = ExecuteTableQuery(schemaInfoCollections, InitialFilterList, GenerateQueryText().ToString(), string.Empty, this._oracleQueryHelper);
                                        selectQuery = previewTuple.Item2;
                                        previewData = previewTuple.Item1;
                                        // The Oracle result goes through SetTableColumnName with
                                        // the cloned schema before it is shown.
                                        previewData = SetTableColumnName(previewData, schemaInfoCollections);
                                        previewData.Locale = CultureInfo.InvariantCulture;
                                        this.ExportQuery = selectQuery;
                                        break;
                                    }

                                // Uses the extract connection string as it came from the
                                // background work, without the fallback used in the other SQLite
                                // branches.
                                case OdbcDbmsType.SQLite:
                                    {
                                        Tuple<DataTable, string> previewTuple = ExecuteTableQuery(schemaInfoCollections, InitialFilterList, GenerateQueryText().ToString(), tempConnectionString, this._SqliteQueryHelper);
                                        selectQuery = previewTuple.Item2;
                                        previewData = previewTuple.Item1;
                                        previewData.Locale = CultureInfo.InvariantCulture;
                                        this.ExportQuery = selectQuery;
                                        break;
                                    }

                                case OdbcDbmsType.HiveThrift:
                                    {
                                        Tuple<DataTable, string> previewTuple = ExecuteTableQuery(schemaInfoCollections, InitialFilterList, GenerateQueryText().ToString(), string.Empty, this._hiveQueryHelper);
                                        selectQuery = previewTuple.Item2;
                                        previewData = previewTuple.Item1;
                                        previewData.Locale = CultureInfo.InvariantCulture;
                                        this.DataEngine.InternalConnectionString = this.ConnectionString;
                                        SetInternalConnectionDetails(this.DataEngine.InternalConnectionString);
                                        this.ExportQuery = selectQuery;
                                        break;
                                    }
                            }
                            break;
                        case ConnectionProviderType.PostgreSql:
                            {
                                Tuple<DataTable, string> previewTuple = ExecuteTableQuery(schemaInfoCollections, InitialFilterList, GenerateQueryText().ToString(), string.Empty, this._postgreSqlQueryHelper);
                                selectQuery = previewTuple.Item2;
                                previewData = previewTuple.Item1;
                                previewData.Locale = CultureInfo.InvariantCulture;
                                this.DataEngine.InternalConnectionString = this.ConnectionString;
                                SetInternalConnectionDetails(this.DataEngine.InternalConnectionString);
                                this.ExportQuery = selectQuery;
                            }
                            break;
                        // A Hive (Spark) source is copied into the extract (GenerateSqliteDatabase),
                        // so its preview reads the extract as the file sources' does.
                        case ConnectionProviderType.HiveThrift:
                        // HiveThrift and every provider not named above, such as ExcelOleDb,
                        // SQLite and Json, read through the SQLite helper and the extract
                        // connection.
                        default:
                            {
                                // When this run built no extract and no file was uploaded, the
                                // engine's existing internal connection is reused, so a plain
                                // reload still finds the extract.
                                if (!CanUploadFile && string.IsNullOrEmpty(tempConnectionString) && !string.IsNullOrEmpty(DataEngine.InternalConnectionString))
                                {
                                    tempConnectionString = DataEngine.InternalConnectionString;
                                }
                                Tuple<DataTable, string> previewTuple = ExecuteTableQuery(schemaInfoCollections, InitialFilterList, GenerateQueryText().ToString(), tempConnectionString, this._SqliteQueryHelper);
                                selectQuery = previewTuple.Item2;
                                previewData = previewTuple.Item1;
                                previewData.Locale = CultureInfo.InvariantCulture;
                                DataEngine.InternalConnectionString = tempConnectionString;
                                SetInternalConnectionDetails(this.DataEngine.InternalConnectionString);
                                this.ExportQuery = selectQuery;
                                break;
                            }
                    }

                    if (!this.IsQueryMode && this.ConnectionType == ConnectionProviderType.OleDb ||
                        this.ConnectionType == ConnectionProviderType.PostgreSql ||
                        this.ConnectionType == ConnectionProviderType.Odbc ||
                        this.ConnectionType == ConnectionProviderType.OdbcDbms ||
                        this.ConnectionType == ConnectionProviderType.HiveThrift)
                    {
                        this.GenerateCreateTableQuery();
                    }
                    // The invariant culture fixes number and date formatting in the preview,
                    // whatever the user's regional settings.
                    previewData.Locale = CultureInfo.InvariantCulture;
                    this.DesignData = previewData;
                }
                catch (Exception dataEx)
                {
                    // A column error with this specific HResult gets its own message with column
                    // guidance, without a retry or an extract-mode offer.
                    if (dataEx.HResult == -2146232060 && dataEx.Message.Contains("Invalid column"))
                    {
                        AlertBox.Show("DD017", ResourceWrapper.InValidColumnName, dataEx.Message + "\n" + ResourceWrapper.InvalidColumnDetail, dataEx, MessageBoxImage.Error);
                    }
                    else
                    {
                        // The user's answer decides the outcome. Yes switches a live ODBC source
                        // to extract mode; None shows the retry prompt; any other answer,
                        // including Yes for a non-ODBC source, is logged.
                        MessageBoxResult switchMode = MainWindowViewModel.IsSwitchToExtractMode(odbcAnsiSqlHelper?.QueryBuilder.UnsupportedFeatures, dataEx);
                        if (ConnectionType == ConnectionProviderType.Odbc && !this.IsExtractMode && switchMode == MessageBoxResult.Yes)
                        {
                            isSwitchToExtractMode = true;
                        }
                        else if (switchMode == MessageBoxResult.None)
                        {

                            // In query mode the preview grid is emptied and the no-record message
                            // shown, so no stale rows remain behind the error.
                            if (this.IsQueryMode)
                            {
                                this.ShowDataPreview = Visibility.Visible;
                                this.ShowLoadingOverlay = Visibility.Visible;
                                this.DataPreviewViewModel.ShowNoRecordMessage = Visibility.Visible;
                                this.DataPreviewViewModel.WaitingText = string.Empty;
                                this.DataPreviewViewModel.FilteredDataSource = null;
                                this.DataPreviewViewModel.DataSource = null;
                                this.DataPreviewViewModel.GridColumns.Clear();
                            }

                            (Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = false;
                            // Sets the static retry flag on AlertBox before the error dialog
                            // opens.
                            AlertBox.IsRetry = true;

                            // A Hive source shows a fixed resource message; any other source shows
                            // the exception text.
                            MessageBoxResult result = this.iAlertBoxService.Show(ConnectionType == ConnectionProviderType.HiveThrift ? ResourceWrapper.HiveThriftBaseErrors : dataEx.Message, MessageBoxButton.OKCancel, MessageBoxImage.Error);
                            if (result == MessageBoxResult.OK)
                            {
                                // OK retries the load. Table mode recreates the temporary table
                                // and rebuilds the schema view; other modes re-enter
                                // UpdateDataGridData, which runs the whole pipeline again.
                                if (this.ConnectionOption == ConnectionOption.TableOrView)
                                {
                                    this.CreateSQLTemporaryTable(StoreProcParameterInfo.StoredProcedureName, StoreProcParameterInfo.StoredProcedureCaption, Parameters);
                                    AddTableSchemaView(0, 100, 100);
                                }
                                else
                                {
                                    UpdateDataGridData();
                                }
                            }
                            else
                            {
                                // Cancel gives up and records the exception together with the SQL
                                // that failed, which may be empty if the failure came before a
                                // query was built.
                                ExceptionLog.WriteExceptionLog(dataEx, selectQuery);
                            }
                        }
                        else
                        {
                            // Marks the grid as needing a load and hides the overlay, so the user
                            // can trigger a reload later.
                            this.LoadDataGridOption = true;
                            this.ShowLoadingOverlay = Visibility.Collapsed;
                            ExceptionLog.WriteExceptionLog(dataEx, selectQuery);
                        }
                    }
                }
            }
        }
    }
}
