/*
 * Refreshes the data design view model's connection to its source and keeps its schema lists,
 * selection and query helpers consistent around that refresh. RefreshConnection is the entry
 * point. It passes the current user to the query helpers, re-subscribes the connection event and
 * unwires the schema views. It then snapshots the selection and schema, starts a provider-specific
 * BackgroundWorker behind a waiting alert box, and finally reorders the selection and schema lists
 * by the names selected beforehand. The other methods support refreshes of particular kinds: JSON
 * sources, dialect-specific column-only queries, schema sorting, the JSON schema mismatch check,
 * the ODBC initial-filter alert and the extract-mode reset.
 */
#region Using NameSpace
using Prism.Events;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Data.Json;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Json.Base;
using Syncfusion.Dashboard.Json.Base.Connection;
using Syncfusion.ThriftHive.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using IEventAggregator = Prism.Events.IEventAggregator;
using DashboardApplication.CustomControls.AlertWindows;
using System.ComponentModel;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.ViewModel;
using DashboardApplication.Modules;
#endregion
namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// DataDesignViewModel
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Private Methods

        /// <summary>
        /// Sort Source Schema InfoCollection Table
        /// </summary>
        internal void SortSourceSchemaInfoCollectionTable()
        {
            // Orders the top-level nodes by Caption and replaces the list with a new one; OrderBy
            // is stable, so nodes with equal captions keep their previous relative order.
            SourceSchemaInformation = SourceSchemaInformation.OrderBy(item => item.Caption).ToList();
            SourceSchemaInformation.ForEach(i =>
            {
                // Only database nodes are descended into, and only one level: their Tables and
                // Views groups get sorted, while other child groups and deeper levels keep their
                // order.
                if (i.TreeNodeType == NodeType.DataBase)
                {
                    i.SchemaInfoCollection.ForEach(j =>
                    {
                        // The group is picked by its ColumnName, not its Caption, using an exact
                        // comparison.
                        if (j.ColumnName == "Tables" || j.ColumnName == "Views")
                        {
                            j.SchemaInfoCollection = j.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                        }
                    });
                }
            });
        }
        /// <summary>
        /// Generates the column query.
        /// </summary>
        /// <param name="Query">Type of the query.</param>
        /// <returns>Query</returns>
        private string GenerateColumnQuery(string Query)
        {
            // Builds a query that exposes the column layout of Query while returning few or no
            // rows. The result stays empty when no case below assigns it, e.g. an ODBC type
            // outside MsSql, MySql and Oracle, or type None with a provider other than
            // SqlConnection or PostgreSQL.
            var columnQuery = string.Empty;
            var uniqueName = string.Empty;
            switch (OdbcDbmsServerType)
            {
                case OdbcDbmsType.MsSql:
                    // In catalog mode the query is passed through unchanged; otherwise it is
                    // wrapped as a derived table named DashboardSelectSubQuery and limited by top
                    // 0 and a false predicate, so no row comes back.
                    if (DataEngine.ConnectionOption == ConnectionOption.Catalog)
                    {
                        columnQuery = Query;
                    }
                    else
                    {
                        uniqueName = "\"DashboardSelectSubQuery\"";
                        // With Query "select Id from Orders" this yields: select top 0 * from
                        // (select Id from Orders)"DashboardSelectSubQuery"where (0 = 1).
                        columnQuery = "select top 0 * from (" + Query + ")" + uniqueName + "where (0 = 1)";
                    }

                    break;
                case OdbcDbmsType.MySql:
                    // The derived table gets the alias T and limit 0 returns the columns with no
                    // rows, e.g. select * from (select Id from Orders)as T limit 0.
                    columnQuery = "select * from (" + Query + ")as T limit 0";
                    break;
                case OdbcDbmsType.Oracle:
                    // Unlike the other forms, rownum = 1 lets up to one row come back rather than
                    // none.
                    columnQuery = "select * from (" + Query + ") DashboardSelectSubQuery where rownum = 1";
                    break;
                // With type None the provider type picks the form: SqlConnection reuses the SQL
                // Server wrapping, and PostgreSQL uses limit 1, which like Oracle can return one
                // row.
                case OdbcDbmsType.None:
                    if (ConnectionType == ConnectionProviderType.SqlConnection)
                    {
                        if (DataEngine.ConnectionOption == ConnectionOption.Catalog)
                        {
                            columnQuery = Query;
                        }
                        else
                        {
                            uniqueName = "\"DashboardSelectSubQuery\"";
                            columnQuery = "select top 0 * from (" + Query + ")" + uniqueName + "where (0 = 1)";
                        }
                    }
                    else if (ConnectionType == ConnectionProviderType.PostgreSQL)
                    {
                        columnQuery = "select * from (" + Query + ") DashboardSelectSubQuery limit 1";
                    }

                    break;
            }

            return columnQuery;
        }

        /// <summary>
        /// Update user information such as user name, host and process ID to helpers.
        /// </summary>
        private void UpdateUserInformation()
        {
            // Gives each of the six query helpers the main window's current user;
            // RefreshConnection calls this before starting any worker.
            this._sqlQueryHelper.User = mainWindowViewModel.User;
            this._mySqlQueryHelper.User = mainWindowViewModel.User;
            this._oracleQueryHelper.User = mainWindowViewModel.User;
            this._SqliteQueryHelper.User = mainWindowViewModel.User;
            this._hiveQueryHelper.User = mainWindowViewModel.User;
            this._postgreSqlQueryHelper.User = mainWindowViewModel.User;
        }

        /// <summary>
        /// Refresh the Json schema information using connection path.
        /// </summary>
        /// <param name="isJsonFile">Is Json file or not</param>
        /// <param name="connectionPath">The connection path</param>
        /// <param name="jsonstring">After AddLogin method</param>
        private void RefreshJsonSchemaInformation(bool isJsonFile, string connectionPath, string jsonstring)
        {
            // A local file source carries only its path, while a web source carries the URL plus
            // the JSON text passed in as jsonstring.
            JsonConnectionDetails connectiondetails = new JsonConnectionDetails();
            if (isJsonFile)
            {
                connectiondetails.SourceConnectionType = JsonConnectionType.LocalFile;
                JsonFileConnectionDetails jsonFileConnection = new JsonFileConnectionDetails()
                {
                    Path = connectionPath,
                };
                connectiondetails.SourceFileConnectionInfo = jsonFileConnection;
            }
            else
            {
                connectiondetails.SourceConnectionType = JsonConnectionType.WebFile;
                JsonWebConnectionDetails jsonWebConnection = new JsonWebConnectionDetails()
                {
                    Url = connectionPath,
                    JsonString = jsonstring,
                };
                connectiondetails.SourceWebConnectionInfo = jsonWebConnection;
            }

            // The table info collection is refreshed against the source first, and the same
            // collection is then passed to GetJsonTables to produce the resulting tables.
            JsonDataProvider.RefreshJsonSchemaInformation(connectiondetails, JsonDataInfo.JsonTableInfoCollection);
            JsonDataInfo.ResultantJsonTables = JsonDataProvider.GetJsonTables(connectiondetails, JsonDataInfo.JsonTableInfoCollection);
        }

        /// <summary>
        /// RefreshConnection
        /// </summary>
        /// <param name="sender">Object sender</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void RefreshConnection(object sender)
        {
            // Resets transient state, starts a provider-specific background refresh with a waiting
            // alert box, then reorders the selection and schema lists by the table names selected
            // before the refresh.
            EventLogger.LogEvent("Refresh connection", EventLogger.Module.DataDesign);
            this.UpdateUserInformation();

            // Unsubscribe.
            if (DataConnectionToken != null)
            {
                // Dropping the previous subscription before the Subscribe call below keeps
                // EstablishDataConnection registered only once, however many refreshes run.
                IEventAggregator.GetEvent<PubSubDataConnectionEvent>().Unsubscribe(DataConnectionToken);
            }

            // Disable RIGHT CLICK on Source columns 
            if (TableSchemaViews != null && TableSchemaViews.Count > 0)
            {
                // Views are unwired only when their isWired flag is set; WireEventsEnabled later
                // rewires those whose flag is clear.
                foreach (var item in TableSchemaViews)
                {
                    if (item.isWired)
                    {
                        item.UnwireEvents();
                    }
                }
            }

            // The new token is kept so the next refresh can unsubscribe it.
            DataConnectionToken = IEventAggregator.GetEvent<PubSubDataConnectionEvent>().Subscribe(EstablishDataConnection);
            // Clears the error timer reference and the search text, and marks the model as
            // refreshing.
            this._errorTimer = null;
            this.SearchText = string.Empty;
            this.IsRefresh = true;
            // The names and a list copy of SelectedTables are taken before the provider switch,
            // because the reordering after the switch rebuilds the selection from this snapshot.
            List<string> selectedTableNames = SelectedTables.Select(tables => tables.UniqueColumnName).ToList();
            List<SchemaInfo> tabelSchenmaInfo = new List<SchemaInfo>(SelectedTables);

            // added the dummy datasource for the newly doing refresh operation.
            _addedTableSchema = new List<SchemaInfo>();
            // Stores what Clone returns for each schema entry, cast with as, so a Clone result of
            // another type would be stored as null; the list is recreated on every refresh.
            foreach (var item in SchemaInfoCollectionDetails)
            {
                _addedTableSchema.Add(item.Clone() as SchemaInfo);
            }

            // A new worker and alert box are created on every refresh, so the handlers attached
            // below belong only to this run.
            this.backGroundWorker = new System.ComponentModel.BackgroundWorker();
            this.alertBox = new AlertBox()
            {
                WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataSourceConnect,
                WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect,
            };

            //To Clear QueryParameters For New Custon Query
            if (ConnectionOption == ConnectionOption.Catalog)
            {
                // In catalog mode the stored query parameters are cleared before the refresh
                // starts.
                QueryParameters.Clear();
            }

            // Each database case follows the same steps: allow cancellation, hook the alert box's
            // abort button, show the busy indicator, attach that provider's DoWork and completion
            // handlers, then start the worker. The try covers only this setup, because
            // BackgroundWorker passes an exception thrown inside DoWork to the completion handler
            // instead of this catch.
            switch (ConnectionType)
            {
                case ConnectionProviderType.SqlConnection:
                    try
                    {
                        backGroundWorker.WorkerSupportsCancellation = true;
                        alertBox.AbortButton.Click += RefreshAbortButton_Click;
                        alertBox.IsBusy = true;

                        //// Start a new thread here.
                        backGroundWorker.DoWork += OnSqlRefreshDoWork;
                        backGroundWorker.RunWorkerCompleted += OnSqlRefreshCompleted;
                        // RunWorkerAsync returns at once, so the code after the switch runs while
                        // the refresh may still be in progress.
                        backGroundWorker.RunWorkerAsync(this.ConnectionString);
                    }
                    catch (Exception exception)
                    {
                        // On a setup failure the busy indicator is hidden, the exception is logged
                        // and its message is shown in an error alert.
                        alertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(exception);
                        iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }

                    break;
                case ConnectionProviderType.PostgreSQL:
                    try
                    {
                        backGroundWorker.WorkerSupportsCancellation = true;
                        alertBox.AbortButton.Click += RefreshAbortButton_Click;
                        alertBox.IsBusy = true;

                        //// Start a new thread here.
                        backGroundWorker.DoWork += OnPostgreSqlRefreshDoWork;
                        backGroundWorker.RunWorkerCompleted += OnPostgreSqlRefreshCompleted;
                        backGroundWorker.RunWorkerAsync(this.ConnectionString);
                    }
                    catch (Exception exception)
                    {
                        alertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(exception);
                        iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }

                    break;
                case ConnectionProviderType.ODBC:
                    try
                    {
                        backGroundWorker.WorkerSupportsCancellation = true;
                        alertBox.AbortButton.Click += RefreshAbortButton_Click;
                        alertBox.IsBusy = true;

                        //// Start a new thread here.
                        backGroundWorker.DoWork += OnOdbcRefreshDoWork;
                        backGroundWorker.RunWorkerCompleted += OnOdbcRefreshCompleted;
                        backGroundWorker.RunWorkerAsync(this.ConnectionString);
                    }
                    catch (Exception exception)
                    {
                        alertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(exception);
                        iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }

                    break;
                case ConnectionProviderType.Hive:
                    try
                    {
                        backGroundWorker.WorkerSupportsCancellation = true;
                        alertBox.AbortButton.Click += RefreshAbortButton_Click;
                        alertBox.IsBusy = true;

                        //// Start a new thread here.
                        backGroundWorker.DoWork += OnHiveRefreshDoWork;
                        backGroundWorker.RunWorkerCompleted += OnHiveRefreshCompleted;
                        backGroundWorker.RunWorkerAsync(this.ConnectionString);
                    }
                    catch (Exception exception)
                    {
                        alertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(exception);
                        iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }

                    break;
                case ConnectionProviderType.MySql:
                    try
                    {
                        backGroundWorker.WorkerSupportsCancellation = true;
                        alertBox.AbortButton.Click += RefreshAbortButton_Click;
                        alertBox.IsBusy = true;

                        //// Start a new thread here.
                        backGroundWorker.DoWork += OnMySqlRefreshDoWork;
                        backGroundWorker.RunWorkerCompleted += OnMySqlRefreshCompleted;
                        backGroundWorker.RunWorkerAsync(this.ConnectionString);
                    }
                    catch (Exception exception)
                    {
                        alertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(exception);
                        iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }

                    break;
                case ConnectionProviderType.Entity:
                    try
                    {
                        backGroundWorker.WorkerSupportsCancellation = true;
                        alertBox.AbortButton.Click += RefreshAbortButton_Click;
                        alertBox.IsBusy = true;

                        //// Start a new thread here.
                        backGroundWorker.DoWork += OnEfsqlRefreshDoWork;
                        backGroundWorker.RunWorkerCompleted += OnEfsqlRefreshCompleted;
                        backGroundWorker.RunWorkerAsync(this.ConnectionString);
                    }
                    catch (Exception exception)
                    {
                        alertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(exception);
                        iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }

                    break;
                case ConnectionProviderType.OLEDB:
                    try
                    {
                        backGroundWorker.WorkerSupportsCancellation = true;
                        alertBox.AbortButton.Click += RefreshAbortButton_Click;
                        alertBox.IsBusy = true;

                        //// Start a new thread here.
                        backGroundWorker.DoWork += OnRefreshOdbcDoWork;
                        // OLEDB is routed to the OnRefreshOdbc handlers, which are distinct from
                        // the OnOdbcRefresh handlers used by the ODBC case.
                        backGroundWorker.RunWorkerCompleted += OnRefreshOdbcCompleted;
                        backGroundWorker.RunWorkerAsync(this.ConnectionString);
                    }
                    catch (Exception exception)
                    {
                        alertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(exception);
                        iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }

                    break;
                case ConnectionProviderType.Sqlite:
                    try
                    {
                        backGroundWorker.WorkerSupportsCancellation = true;
                        alertBox.AbortButton.Click += RefreshAbortButton_Click;
                        alertBox.IsBusy = true;
                        //// Start a new thread here.
                        backGroundWorker.DoWork += OnSqliteRefreshDoWork;
                        backGroundWorker.RunWorkerCompleted += OnSqliteRefreshCompleted;
                        backGroundWorker.RunWorkerAsync(this.ConnectionString);
                    }
                    catch (Exception exception)
                    {
                        alertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(exception);
                        iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }

                    break;
                case ConnectionProviderType.Oracle:
                    try
                    {
                        backGroundWorker.WorkerSupportsCancellation = true;
                        alertBox.AbortButton.Click += RefreshAbortButton_Click;
                        alertBox.IsBusy = true;

                        //// Start a new thread here.
                        backGroundWorker.DoWork += OnOracleRefreshDoWork;
                        backGroundWorker.RunWorkerCompleted += OnOracleRefreshCompleted;
                        backGroundWorker.RunWorkerAsync(this.ConnectionString);
                    }
                    catch (Exception exception)
                    {
                        alertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(exception);
                        iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }

                    break;
                case ConnectionProviderType.OLAPConnection:
                    try
                    {
                        backGroundWorker.WorkerSupportsCancellation = true;
                        alertBox.AbortButton.Click += RefreshAbortButton_Click;
                        alertBox.IsBusy = true;

                        //// Start a new thread here.
                        backGroundWorker.DoWork += OnTabularTabularRefreshDoWork;
                        backGroundWorker.RunWorkerCompleted += OnTabularRefreshCompleted;
                        // This case hands the worker ConnectionParameters instead of the
                        // connection string.
                        backGroundWorker.RunWorkerAsync(this.ConnectionParameters);
                    }
                    catch (Exception exception)
                    {
                        alertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(exception);
                        iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }

                    break;
                case ConnectionProviderType.OLAP:
                    try
                    {
                        backGroundWorker.WorkerSupportsCancellation = true;
                        alertBox.AbortButton.Click += RefreshAbortButton_Click;
                        alertBox.IsBusy = true;

                        //// Start a new thread here.
                        backGroundWorker.DoWork += OnOlapRefreshDoWork;
                    }
                    catch (Exception exception)
                    {
                        alertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(exception);
                        iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    }

                    backGroundWorker.RunWorkerCompleted += OnOlapRefreshCompleted;
                    backGroundWorker.RunWorkerAsync(this.ConnectionString);
                    break;
                case ConnectionProviderType.WebDataConnector:
                    // The web address is asked again with the source's connection parameters.
                    backGroundWorker.WorkerSupportsCancellation = true;
                    alertBox.AbortButton.Click += RefreshAbortButton_Click;
                    alertBox.IsBusy = true;
                    backGroundWorker.DoWork += backGroundWorker_DoWorkRefreshConnection;
                    backGroundWorker.RunWorkerCompleted += backGroundWorker_RunWorkerCompletedRefreshConnection;
                    // Like the OLAPConnection case, the worker receives ConnectionParameters
                    // rather than the connection string.
                    backGroundWorker.RunWorkerAsync(this.ConnectionParameters);
                    break;
                default:
                    // Files, integrated databases and Azure table storage are read again by the
                    // refreshes of their kind.
                    this.RefreshTableConnectionAndLoadDataGridForValidation();
                    break;
            }

            // With zero or one selected table nothing is reordered. For the worker cases this
            // block can run before their completion handlers do.
            if (SelectedTables.Count > 1)
            {
                List<SchemaInfo> tempoSelectedTables = new List<SchemaInfo>();
                // Names are visited in their pre-refresh order and every copy with a matching
                // UniqueColumnName is moved, so duplicates end up grouped: names [B, A, B] give
                // [B, B, A], and the second B finds nothing left.
                selectedTableNames.ForEach(t =>
                {
                    // tabelSchenmaInfo holds a copy of the selected tables taken before the
                    // refresh, so each name is looked up there to rebuild the selection in order.
                    SchemaInfo findAgraindTable = tabelSchenmaInfo.Find(i => i.UniqueColumnName == t);
                    while (findAgraindTable != null)
                    {
                        tempoSelectedTables.Add(findAgraindTable);
                        tabelSchenmaInfo.Remove(findAgraindTable);
                        findAgraindTable = tabelSchenmaInfo.Find(i => i.UniqueColumnName == t);
                    }
                });
                SelectedTables = tempoSelectedTables;
                List<SchemaInfo> tempSchemaInfoCollection = new List<SchemaInfo>();
                selectedTableNames.ForEach(t =>
                {
                    // Schema entries are matched by ColumnName against the selected
                    // UniqueColumnName values and removed from SchemaInfoCollectionDetails as they
                    // move, so each entry is taken only once.
                    SchemaInfo findAgraindTable = SchemaInfoCollectionDetails.Find(i => i.ColumnName == t);
                    while (findAgraindTable != null)
                    {
                        tempSchemaInfoCollection.Add(findAgraindTable);
                        SchemaInfoCollectionDetails.Remove(findAgraindTable);
                        findAgraindTable = SchemaInfoCollectionDetails.Find(i => i.ColumnName == t);
                    }
                });
                // Add the Expression fields
                SchemaInfo expressionFields = SchemaInfoCollectionDetails.Find(i => i.ColumnName == "Expression Fields");
                // Expression Fields is searched only among entries not already moved, and it is
                // appended last.
                if (expressionFields != null)
                {
                    tempSchemaInfoCollection.Add(expressionFields);
                }
                // Entries that match no selected name, apart from Expression Fields, are not
                // carried into the new list and so drop out of SchemaInfoCollectionDetails.
                SchemaInfoCollectionDetails = tempSchemaInfoCollection;
            }
        }

        /// <summary>
        /// Wire table source schema events. 
        /// </summary>
        private void WireEventsEnabled()
        {
            //// Enable RIGHT CLICK on Source columns 
            if (TableSchemaViews != null && TableSchemaViews.Count > 0)
            {
                foreach (var item in TableSchemaViews)
                {
                    // The isWired check stops a view from being wired twice and is the counterpart
                    // of the unwiring done when a refresh starts.
                    if (!item.isWired)
                    {
                        item.WireEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Show Mismatch schema Alert
        /// </summary>
        /// <param name="oldSchemaInfo">The old schema</param>
        /// <param name="newSchemaInfo">The new Schema</param>
        /// <returns>Is Matched or not</returns>
        private static bool IsMismatchJsonSchema(List<SchemaInfo> oldSchemaInfo, List<SchemaInfo> newSchemaInfo)
        {
            // True means a mismatch was found. Tables are paired by ColumnName, and a table
            // present in only one list never counts as a mismatch, so empty lists or lists with no
            // common table give false.
            var ismismatchSchema = false;
            foreach (var oldinfo in oldSchemaInfo)
            {
                foreach (var newinfo in newSchemaInfo)
                {
                    if (newinfo.ColumnName != oldinfo.ColumnName)
                    {
                        continue;
                    }

                    // A count difference against the new table of the same name marks a
                    // mismatch. Equal counts then
                    // require every old column name to appear among the new ones, compared
                    // case-sensitively.
                    if (oldinfo.SchemaInfoCollection.Count == newinfo.SchemaInfoCollection.Count)
                    {
                        // Old Orders [Id, Name] against new Orders [Id, name] has equal counts,
                        // but Name is not found case-sensitively, so the result is true.
                        foreach (var oldinfo1 in oldinfo.SchemaInfoCollection)
                        {
                            if (!newinfo.SchemaInfoCollection.Any(column => column.ColumnName.Equals(oldinfo1.ColumnName)))
                            {
                                ismismatchSchema = true;
                                // This break leaves only the column loop; the outer loops keep
                                // going, but the flag is never cleared once set.
                                break;
                            }
                        }
                    }
                    else
                    {
                        // This break leaves the loop over new tables for the current old table,
                        // and the scan moves on to the next old table.
                        ismismatchSchema = true;
                        break;
                    }
                }
            }

            return ismismatchSchema;
        }

        /// <summary>
        /// Show And getting ODBC ANSI Exception alert value for initial filter.
        /// </summary>
        /// <returns>Bool value for datasource connection</returns>
        internal bool ShowOdbcAnsiSqlExceptionAlertForInitialFilter(UnsupportedFeatures unsupportedFeatures)
        {
            // Returns true whenever an ODBC source outside extract mode reports an unsupported
            // feature, whether or not the alert is shown; every other case, including a null
            // unsupportedFeatures, returns false.
            if (ConnectionType == ConnectionProviderType.ODBC && !IsExtractMode && unsupportedFeatures != null && unsupportedFeatures.HasUnsupportedFeature)
            {
                // The flag is raised only for the duration of the Show call, so a call arriving
                // while it is raised returns true without opening a second alert.
                if (!isShowOdbcAnsiSqlExceptionAlertForInitialFilter)
                {
                    isShowOdbcAnsiSqlExceptionAlertForInitialFilter = true;
                    AlertBox.Show(ResourceWrapper.OdbcAnsiSqlInitialFilter, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                    isShowOdbcAnsiSqlExceptionAlertForInitialFilter = false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Refresh Extract Mode Information
        /// </summary>
        internal void RefreshExtractModeInformation()
        {
            // Refresh datasource
            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(DataSourceName))
            {
                // Nothing happens unless the data source name is in RdbDictionary and its engine
                // is ODBC.
                var rdbProperty = DataSourceWizardViewModel.RdbDictionary[DataSourceName];
                if (rdbProperty.DataEngine != null && rdbProperty.DataEngine.ConnectionType == ConnectionProviderType.ODBC)
                {
                    if (rdbProperty.TempConnectionType == ConnectionProviderType.Sqlite)
                    {
                        string sourceFile = rdbProperty.TempConnectionString;
                        // The file path is recovered by removing the Data Source= prefix and this
                        // exact option suffix, e.g. Data
                        // Source=sales.db;Version=3;New=False;Compress=True; becomes sales.db, and
                        // SqliteDBName becomes sales.
                        sourceFile = sourceFile.Replace("Data Source=", "")
                                               .Replace(";Version=3;New=False;Compress=True;", "");
                        if (System.IO.File.Exists(sourceFile))
                        {
                            this.SqliteDBName = Path.GetFileNameWithoutExtension(sourceFile);
                        }
                    }

                    // The schema entries and the selection are cleared before
                    // ResetTableInformationWhileEditDataSource runs, so the reset starts from
                    // empty lists.
                    SchemaInfoCollectionDetails.Clear();
                    SelectedTables.Clear();
                    this.ResetTableInformationWhileEditDataSource();

                    // Query mode is only ever switched on here, following the stored engine; a
                    // model already in query mode is left as it is.
                    if (!this.IsQueryMode && rdbProperty.DataEngine.IsQueryMode)
                    {
                        this.IsQueryMode = true;
                    }
                }
            }
        }
        #endregion Private Methods
    }
}
