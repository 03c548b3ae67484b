/*
 * Refreshes a data source's connection and reloads its table schemas on background workers,
 * choosing the path by connection type. RefreshTableConnectionAndLoadDataGridForValidation flags
 * the data grid for loading and hands off to the refresh method for Excel, ODBC, Rdb or Azure
 * connections. The nested SchemaRefresh class supplies the worker handlers for each path. A DoWork
 * handler builds the schema list off the UI thread and puts it in e.Result. It then synchronously
 * invokes a retain callback on the UI dispatcher and checks for cancellation. The matching
 * completed handler stores the result, regenerates queries, sorts and raises the change
 * notification. All handlers share the viewModel, alertBox, backGroundWorker and tabelSchenmaInfo
 * fields, and DoWork must write tabelSchenmaInfo before its retain callback reads it.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    #region Using Namespace Directives
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Helpers;
    using Syncfusion.Dashboard.Base.Data.Json;
    using System.ComponentModel;
    using DashboardApplication.CustomControls;
    using DashboardApplication.Helpers;
    using DashboardApplication.ViewModel;
    using DashboardApplication.Localization;
    using System.Net.NetworkInformation;
    using System.IO;
    using Kent.Boogaart.KBCsv;
    using System.Security;
    #endregion
    /// <summary>
    /// define the view model for data design
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region refresh connection and load data grid

        /// <summary>
        /// Refreshes connection and Generate Query and SchemaCollection
        /// </summary>
        public void RefreshTableConnectionAndLoadDataGridForValidation()
        {
            // With an empty or null DataSourceName nothing happens at all, and LoadDataGridOption
            // keeps its previous value.
            if (!string.IsNullOrEmpty(DataSourceName))
            {
                //to load data grid
                this.LoadDataGridOption = true;
                // The grid flag is already set before this switch, so a connection type that
                // reaches the default branch leaves LoadDataGridOption true without starting any
                // refresh.
                switch (ConnectionType)
                {
                    case Syncfusion.Dashboard.Base.Data.Constants.ConnectionType.Excel:
                        this.RefreshExcelConnection();
                        break;
                    case Syncfusion.Dashboard.Base.Data.Constants.ConnectionType.Odbc:
                        this.RefreshOdbcConnection();
                        break;
                    case Constants.ConnectionType.Rdb:
                        this.RefreshRdbConnection();
                        break;
                    case Constants.ConnectionType.Azure:
                        this.RefreshAzureConnection();
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Holds the state shared by the background schema loading of a connection refresh
        /// </summary>
        private sealed partial class SchemaRefresh
        {
            #region file schema

            /// <summary>
            /// Loads the schema of a file based data source in the background
            /// </summary>
            internal void LoadFileSchemaDoWork(object sender, DoWorkEventArgs e)
            {
                try
                {
                    // The marker gets a back-reference to this refresh object so that
                    // MarkNewColumns, called per table below, can reach the shared state.
                    var columnState = new NewColumnMarker();
                    columnState.refresh = this;
                    string filePath = string.Empty;
                    // For cloud sources, the cloud settings are copied into a fresh
                    // ConnectionParameters object. The file type comes from the wizard's file data
                    // provider. The resolved local path overwrites FilePath, so the existence
                    // check below sees the downloaded file.
                    if (viewModel.ConnectionParameters != null && viewModel.ConnectionParameters.IsCloud)
                    {
                        var cloudParameters = new ConnectionParameters
                        {
                            CloudLink = viewModel.ConnectionParameters.CloudLink,
                            CloudType = viewModel.ConnectionParameters.CloudType,
                            CloudUserName = viewModel.ConnectionParameters.CloudUserName,
                            CloudPassword = viewModel.ConnectionParameters.CloudPassword,
                            ServerFileName = viewModel.ConnectionParameters.ServerFileName,
                            ServerFileExtension = viewModel.ConnectionParameters.ServerFileExtension,
                            ItemId = viewModel.ConnectionParameters.ItemId
                        };
                        cloudParameters.FileType = viewModel.DataSourceWizardViewModel.FileViewModel.DataProvider.FileType;
                        viewModel.ConnectionParameters.FilePath = Syncfusion.Dashboard.Base.Data.Connection.ConnectionModel.GetFilePathForCloudData(cloudParameters);
                    }

                    // The stored FilePath is used only when it names a file that exists on disk.
                    // Otherwise the worker argument is used, and if that argument is not a string
                    // the cast throws and the catch below handles it.
                    if (viewModel.ConnectionParameters != null && viewModel.ConnectionParameters.FilePath != null && File.Exists(viewModel.ConnectionParameters.FilePath))
                    {
                        filePath = viewModel.ConnectionParameters.FilePath;
                    }
                    else
                    {
                        filePath = (string)e.Argument;
                    }

                    // The path may carry extra ';'-separated parts, so only the text before the
                    // first ';' decides the extension. For example, "C:\data\sales.csv;x" gives
                    // ".csv", which becomes ".CSV" and takes the CSV branch.
                    string extension = Path.GetExtension(filePath.Split(';')[0]);
                    // Upper-casing makes the comparison case-insensitive. A path with no extension
                    // yields an empty string, matches none of the named types and falls through to
                    // the Excel branch.
                    string upperExtension = string.IsNullOrEmpty(extension) ? string.Empty : extension.ToUpperInvariant();
                    if (upperExtension == ".CSV" || upperExtension == ".TSV" || upperExtension == ".TXT")
                    {
                        var csvHelper = new CsvSchemaInfoHelper(filePath);
                        // CSV, TSV and TXT files are all parsed with the separator held in the
                        // connection parameters, not one inferred from the extension.
                        csvHelper.SeparatorSymbol = viewModel.ConnectionParameters.Separator;
                        tabelSchenmaInfo = csvHelper.GetTableColumnInfo();
                    }
                    else if (upperExtension == ".JSON")
                    {
                        // The view model's own JSON refresh fills JsonDataInfo first, so its
                        // ResultantJsonTables are current when they are converted to schema
                        // entries on the next line.
                        viewModel.RefreshJsonSchemaInformation(true, filePath, string.Empty);
                        tabelSchenmaInfo = Syncfusion.Dashboard.Base.Data.Json.JsonDataInfo.GetTableSchemaInfoCollection(viewModel.JsonDataInfo.ResultantJsonTables);
                    }
                    else if (upperExtension == ".XER")
                    {
                        var xerHelper = new XERSchemaInfoHelper(filePath);
                        tabelSchenmaInfo = xerHelper.GetXERTableColumnInfo();
                    }
                    else
                    {
                        // The password is appended after a ';' for the workbook helper, for
                        // example "book.xlsx" with password "p" becomes "book.xlsx;p". The
                        // extension was already taken, so this suffix cannot change the branch.
                        if (!string.IsNullOrEmpty(viewModel.ConnectionParameters.Password))
                        {
                            filePath = string.Concat(filePath, ";", viewModel.ConnectionParameters.Password);
                        }

                        // The workbook is read and handed to the view model open, as the refresh
                        // copies its sheets into the extract.
                        var excelHelper = new ExcelSchemaInfoHelper(filePath, false);
                        // ListOfSchema is read only after PopulateSchemas has run on the helper.
                        excelHelper.PopulateSchemas();
                        tabelSchenmaInfo = excelHelper.ListOfSchema;
                        viewModel.Workbook = excelHelper.Workbook;
                    }

                    // e.Result holds the same list object as the shared field, so the IsSelected
                    // flags and column marks set below are visible through the result as well.
                    e.Result = tabelSchenmaInfo;
                    // Tables the user had selected before the refresh are marked selected again in
                    // the freshly loaded schema. A previously selected table with no match in the
                    // new schema is simply skipped.
                    foreach (SchemaInfo table in viewModel.SelectedTables)
                    {
                        var tableMatch = new SelectedTableMatch();
                        tableMatch.table = table;
                        SchemaInfo schema = tabelSchenmaInfo.Find(tableMatch.IsSameTable);
                        if (schema != null)
                        {
                            schema.IsSelected = true;
                        }
                    }

                    // The flag is set before the ForEach so that MarkNewColumns runs with it on
                    // for every table in the list.
                    columnState.isnewcolumn = true;
                    tabelSchenmaInfo.ForEach(columnState.MarkNewColumns);
                    // Dispatcher.Invoke is synchronous, so the worker waits here until
                    // RetainTableSchema has finished on the UI thread with the list built above.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(RetainFileSchema));
                    // Cancellation is checked only once, after loading and retaining are done. A
                    // cancel request therefore does not interrupt the load, but it makes the
                    // completed handler take its cancelled branch and skip storing the result.
                    if (backGroundWorker.CancellationPending)
                    {
                        e.Cancel = true;
                    }
                }
                catch (Exception exception)
                {
                    // On failure, events are re-wired, the busy indicator is hidden on the UI
                    // thread and the error is logged and shown. Setting Cancel then routes the
                    // completed handler into its cancelled branch, so a failure is finished the
                    // same way as a user cancel.
                    viewModel.WireEventsEnabled();
                    viewModel.Dispatcher.Invoke(new Action(HideFileBusyIndicator), DispatcherPriority.Background);
                    ExceptionLog.WriteExceptionLog(exception, null, "RefreshConnection");
                    ShowExcelError(exception);
                    e.Cancel = true;
                }
            }

            /// <summary>
            /// Keeps the loaded file schema in the view model
            /// </summary>
            internal void RetainFileSchema()
            {
                // Runs on the UI thread through the dispatcher and reads the shared field that
                // LoadFileSchemaDoWork has just filled.
                viewModel.RetainTableSchema(tabelSchenmaInfo);
            }

            /// <summary>
            /// Hides the busy indicator of the file schema loading
            /// </summary>
            internal void HideFileBusyIndicator()
            {
                alertBox.IsBusy = false;
            }

            /// <summary>
            /// Applies the loaded file schema once the background work is completed
            /// </summary>
            internal void FileSchemaWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                // Cancelled is true both after a user cancel and after a caught exception.
                // Returning early is needed because reading e.Result on a cancelled run throws
                // InvalidOperationException.
                if (e.Cancelled)
                {
                    alertBox.IsBusy = false;
                    viewModel.LoadDataGridOption = false;
                    viewModel.WireEventsEnabled();
                    return;
                }

                // Storing must come first so that the repeated-entry cleanup, the query generation
                // and the sort all work on the new schema. The change notification is raised last,
                // once everything else is in place.
                StoreLoadedSchema(e);
                RemoveRepeatedLastSchema();
                viewModel.GenerateCreateTableQuery();
                viewModel.GeneratedFullQuery();
                viewModel.SortSourceSchemaInfoCollectionTable();
                viewModel.OnSchemaInfoCollectionChanged();
            }

            /// <summary>
            /// Cancels the file schema loading
            /// </summary>
            internal void CancelFileSchemaLoad(object sender, RoutedEventArgs e)
            {
                // CancelAsync only sets CancellationPending, which the DoWork handler checks after
                // its load. It throws InvalidOperationException if the worker does not support
                // cancellation.
                backGroundWorker.CancelAsync();
            }

            #endregion

            #region database schema

            /// <summary>
            /// Loads the schema of a database connection in the background
            /// </summary>
            internal void LoadDatabaseSchemaDoWork(object sender, DoWorkEventArgs e)
            {
                try
                {
                    // The database and ODBC paths share LoadServerSchema and differ only in the
                    // UI-thread retain callback passed in and in how their completed handlers
                    // continue.
                    LoadServerSchema(e, RetainDatabaseSchema);
                }
                catch (Exception exception)
                {
                    viewModel.WireEventsEnabled();
                    viewModel.Dispatcher.Invoke(new Action(HideDatabaseBusyIndicator), DispatcherPriority.Background);
                    ExceptionLog.WriteExceptionLog(exception, null, "RefreshConnection");
                    ShowError(exception.Message);
                    e.Cancel = true;
                }
            }

            /// <summary>
            /// Keeps the loaded database schema in the view model
            /// </summary>
            internal void RetainDatabaseSchema()
            {
                viewModel.RetainTableSchema(tabelSchenmaInfo);
            }

            /// <summary>
            /// Hides the busy indicator of the database schema loading
            /// </summary>
            internal void HideDatabaseBusyIndicator()
            {
                alertBox.IsBusy = false;
            }

            /// <summary>
            /// Applies the loaded database schema once the background work is completed
            /// </summary>
            internal void DatabaseSchemaWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                // Unlike the file and Rdb paths, the database, ODBC and Azure paths also re-mark
                // the previously selected tables when they are cancelled.
                if (e.Cancelled)
                {
                    RestoreAfterCancel();
                    return;
                }

                StoreLoadedSchema(e);
                // In query mode no create-table query is generated. The database path also never
                // removes a repeated last schema and never calls GeneratedFullQuery.
                if (!viewModel.IsQueryMode)
                {
                    viewModel.GenerateCreateTableQuery();
                }

                viewModel.SortSourceSchemaInfoCollectionTable();
                viewModel.OnSchemaInfoCollectionChanged();
            }

            /// <summary>
            /// Cancels the database schema loading
            /// </summary>
            internal void CancelDatabaseSchemaLoad(object sender, RoutedEventArgs e)
            {
                backGroundWorker.CancelAsync();
            }

            #endregion

            #region odbc schema

            /// <summary>
            /// Loads the schema of an odbc connection in the background
            /// </summary>
            internal void LoadOdbcSchemaDoWork(object sender, DoWorkEventArgs e)
            {
                try
                {
                    LoadServerSchema(e, RetainOdbcSchema);
                }
                catch (Exception exception)
                {
                    viewModel.WireEventsEnabled();
                    viewModel.Dispatcher.Invoke(new Action(HideOdbcBusyIndicator), DispatcherPriority.Background);
                    ExceptionLog.WriteExceptionLog(exception, null, "RefreshConnection");
                    ShowError(exception.Message);
                    e.Cancel = true;
                }
            }

            /// <summary>
            /// Keeps the loaded odbc schema in the view model
            /// </summary>
            internal void RetainOdbcSchema()
            {
                viewModel.RetainTableSchema(tabelSchenmaInfo);
            }

            /// <summary>
            /// Hides the busy indicator of the odbc schema loading
            /// </summary>
            internal void HideOdbcBusyIndicator()
            {
                alertBox.IsBusy = false;
            }

            /// <summary>
            /// Applies the loaded odbc schema once the background work is completed
            /// </summary>
            internal void OdbcSchemaWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                if (e.Cancelled)
                {
                    RestoreAfterCancel();
                    return;
                }

                StoreLoadedSchema(e);
                RemoveRepeatedLastSchema();
                // In query mode the ODBC path skips both the create-table query and the full
                // query, and it only sorts and notifies.
                if (!viewModel.IsQueryMode)
                {
                    viewModel.GenerateCreateTableQuery();
                    viewModel.GeneratedFullQuery();
                }

                viewModel.SortSourceSchemaInfoCollectionTable();
                viewModel.OnSchemaInfoCollectionChanged();
            }

            /// <summary>
            /// Cancels the odbc schema loading
            /// </summary>
            internal void CancelOdbcSchemaLoad(object sender, RoutedEventArgs e)
            {
                backGroundWorker.CancelAsync();
            }

            #endregion

            #region rdb schema

            /// <summary>
            /// Loads the schema of an rdb connection in the background
            /// </summary>
            internal void LoadRdbSchemaDoWork(object sender, DoWorkEventArgs e)
            {
                try
                {
                    var schemaState = new RdbSchemaState();
                    schemaState.refresh = this;
                    // Here the worker argument is a connection string, which is passed to the
                    // SQLite schema helper along with the main window's user.
                    string connectionString = (string)e.Argument;
                    schemaState.SchemaInfoCollection = new List<SchemaInfo>();
                    var sqliteHelper = new SqliteSchemaInfoHelper(connectionString, true, viewModel.mainWindowViewModel.User);
                    sqliteHelper.PopulateSchema();
                    schemaState.SchemaInfoCollection = sqliteHelper.ListOfSchema;
                    // The stored schema is the first SchemaDetails entry of the RdbDictionary item
                    // keyed by DataSourceName. A missing key or an empty details collection
                    // throws, and the catch below handles it.
                    viewModel.SelectedSchemaInfo = DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[viewModel.DataSourceName].SchemaDetails.First();
                    // The loaded entry that IsSelectedSchema matches is replaced by the stored
                    // schema. For example, a match at index 2 swaps element 2. If nothing matches,
                    // FindIndex returns -1, the indexer throws and the load ends in the catch.
                    schemaState.SchemaInfoCollection[schemaState.SchemaInfoCollection.FindIndex(viewModel.IsSelectedSchema)] = viewModel.SelectedSchemaInfo;
                    e.Result = schemaState.SchemaInfoCollection;
                    // As in the file path, tables selected before the refresh are flagged again in
                    // the new list. Entries with no match are skipped.
                    foreach (SchemaInfo table in viewModel.SelectedTables)
                    {
                        var tableMatch = new SelectedTableMatch();
                        tableMatch.table = table;
                        SchemaInfo schema = schemaState.SchemaInfoCollection.Find(tableMatch.IsSameTable);
                        if (schema != null)
                        {
                            schema.IsSelected = true;
                        }
                    }

                    // The Rdb path never writes the shared tabelSchenmaInfo field and retains its
                    // own list through the state object instead.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(schemaState.RetainSchema));
                    if (backGroundWorker.CancellationPending)
                    {
                        e.Cancel = true;
                    }
                }
                catch (Exception exception)
                {
                    viewModel.WireEventsEnabled();
                    viewModel.Dispatcher.Invoke(new Action(HideRdbBusyIndicator), DispatcherPriority.Background);
                    ShowError(exception.Message);
                    ExceptionLog.WriteExceptionLog(exception, null, "RefreshConnection");
                    e.Cancel = true;
                }
            }

            /// <summary>
            /// Hides the busy indicator of the rdb schema loading
            /// </summary>
            internal void HideRdbBusyIndicator()
            {
                alertBox.IsBusy = false;
            }

            /// <summary>
            /// Applies the loaded rdb schema once the background work is completed
            /// </summary>
            internal void RdbSchemaWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                // Like the file path, a cancelled Rdb load does not re-mark the selected tables.
                // It only hides the busy indicator, clears the grid flag and re-wires events.
                if (e.Cancelled)
                {
                    alertBox.IsBusy = false;
                    viewModel.LoadDataGridOption = false;
                    viewModel.WireEventsEnabled();
                    return;
                }

                StoreLoadedSchema(e);
                RemoveRepeatedLastSchema();
                viewModel.GenerateCreateTableQuery();
                viewModel.GeneratedFullQuery();
                viewModel.SortSourceSchemaInfoCollectionTable();
                viewModel.OnSchemaInfoCollectionChanged();
            }

            /// <summary>
            /// Cancels the rdb schema loading
            /// </summary>
            internal void CancelRdbSchemaLoad(object sender, RoutedEventArgs e)
            {
                backGroundWorker.CancelAsync();
            }

            #endregion

            #region azure schema

            /// <summary>
            /// Loads the schema of an azure table storage connection in the background
            /// </summary>
            internal void LoadAzureSchemaDoWork(object sender, DoWorkEventArgs e)
            {
                try
                {
                    // ListOfSchema is read inside the using block, before the helper is disposed.
                    // No separate populate call is made on this helper.
                    using (var azureHelper = new AzureTableStorageHelper((string)e.Argument))
                    {
                        tabelSchenmaInfo = azureHelper.ListOfSchema;
                    }

                    e.Result = tabelSchenmaInfo;
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(RetainAzureSchema));
                    if (backGroundWorker.CancellationPending)
                    {
                        e.Cancel = true;
                    }
                }
                catch (Exception exception)
                {
                    viewModel.WireEventsEnabled();
                    viewModel.Dispatcher.Invoke(new Action(HideAzureBusyIndicator), DispatcherPriority.Background);
                    ExceptionLog.WriteExceptionLog(exception, null, "RefreshConnection");
                    // Azure failures go through the workbook error mapping, not the plain message
                    // used by the database, ODBC and Rdb paths.
                    ShowExcelError(exception);
                    e.Cancel = true;
                }
            }

            /// <summary>
            /// Keeps the loaded azure schema in the view model
            /// </summary>
            internal void RetainAzureSchema()
            {
                viewModel.RetainTableSchema(tabelSchenmaInfo);
            }

            /// <summary>
            /// Hides the busy indicator of the azure schema loading
            /// </summary>
            internal void HideAzureBusyIndicator()
            {
                alertBox.IsBusy = false;
            }

            /// <summary>
            /// Applies the loaded azure schema once the background work is completed
            /// </summary>
            internal void AzureSchemaWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                if (e.Cancelled)
                {
                    RestoreAfterCancel();
                    return;
                }

                StoreLoadedSchema(e);
                RemoveRepeatedLastSchema();
                viewModel.GenerateCreateTableQuery();
                viewModel.GeneratedFullQuery();
                viewModel.SortSourceSchemaInfoCollectionTable();
                viewModel.OnSchemaInfoCollectionChanged();
            }

            /// <summary>
            /// Cancels the azure schema loading
            /// </summary>
            internal void CancelAzureSchemaLoad(object sender, RoutedEventArgs e)
            {
                backGroundWorker.CancelAsync();
            }

            #endregion

            #region helpers

            /// <summary>
            /// Loads the schema of a server connection and keeps it in the view model
            /// </summary>
            private void LoadServerSchema(DoWorkEventArgs e, Action retainSchema)
            {
                // The connection string, connection type, ODBC DBMS server type, a false flag and
                // the main window's user configure the helper shared by the database and ODBC
                // paths.
                using (var schemaHelper = new SchemaInfoHelper((string)e.Argument, viewModel.ConnectionType, viewModel.OdbcDbmsServerType, false, viewModel.mainWindowViewModel.User))
                {
                    schemaHelper.PopulateSchemas();
                    tabelSchenmaInfo = schemaHelper.ListOfSchema;
                }

                // The result is set before the UI-thread callback, so a cancel request arriving
                // during the load still leaves a result that the completed handler ignores.
                e.Result = tabelSchenmaInfo;
                // The invoke blocks the worker until the given retain callback has finished on the
                // UI thread.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, retainSchema);
                if (backGroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                }
            }

            /// <summary>
            /// Stores the loaded schema as the source schema and hides the busy indicator
            /// </summary>
            private void StoreLoadedSchema(RunWorkerCompletedEventArgs e)
            {
                // Both the source schema and the original copy are assigned from the same result
                // list, taken from the worker's result.
                viewModel.SourceSchemaInformation = (List<SchemaInfo>)e.Result;
                viewModel._originalSourceSchema = (List<SchemaInfo>)e.Result;
                alertBox.IsBusy = false;
            }

            /// <summary>
            /// Removes the last schema of the original collection when it repeats the first one
            /// </summary>
            private void RemoveRepeatedLastSchema()
            {
                // The check compares references, not values, and needs more than one entry so that
                // a single-item list is never emptied. For example, [A, B, A], where both A
                // entries are one object, becomes [A, B]. Only one trailing repeat is removed per
                // call.
                if (viewModel.OriginalSchemaCollection.Count > 1 && ReferenceEquals(viewModel.OriginalSchemaCollection.FirstOrDefault(), viewModel.OriginalSchemaCollection.LastOrDefault()))
                {
                    viewModel.OriginalSchemaCollection.RemoveAt(viewModel.OriginalSchemaCollection.Count - 1);
                }
            }

            /// <summary>
            /// Restores the selection and the view state after a cancelled loading
            /// </summary>
            private void RestoreAfterCancel()
            {
                alertBox.IsBusy = false;
                // All is used for its side effect. The lambda assigns true and returns true, so
                // every selected table is visited and flagged. An empty collection does nothing.
                viewModel.SelectedTables.All(table => table.IsSelected = true);
                viewModel.LoadDataGridOption = false;
                viewModel.WireEventsEnabled();
            }

            /// <summary>
            /// Shows the given error message
            /// </summary>
            private void ShowError(string message)
            {
                // Every plain error is shown with the shared error caption, an OK button and the
                // error icon.
                viewModel.iAlertBoxService.Show(message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
            }

            /// <summary>
            /// Shows the error of a failed workbook loading
            /// </summary>
            private void ShowExcelError(Exception exception)
            {
                // The exception is first turned into a message. Only the no-work-stream case gets
                // the detailed alert with code "DD010" and the exception attached, and any other
                // message falls back to the plain error box.
                string message = ExcelExceptions.GetExceptionMessage(exception);
                if (message == ResourceWrapper.ExcelExceptionsNoWorkStreamMessage)
                {
                    viewModel.iAlertBoxService.Show("DD010", ResourceWrapper.ExcelExceptionsNoWorkStreamMessage, ResourceWrapper.ExcelExceptionsNoWorkStreamDetail, exception, MessageBoxImage.Error);
                }
                else
                {
                    ShowError(message);
                }
            }

            #endregion
        }
    }
}
