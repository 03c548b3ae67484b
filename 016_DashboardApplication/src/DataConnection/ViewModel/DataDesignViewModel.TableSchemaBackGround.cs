/*
 * Loads table or query schema on a BackgroundWorker while a busy AlertBox with a Cancel button is
 * shown, then publishes the result on the UI thread. In query mode, DoWork runs the DataEngine
 * query through a SchemaProvider and wraps the returned columns in one Query-type SchemaInfo node.
 * Otherwise it builds the schema list with SchemaInfoHelper or OdbcAnsiSqlHelper from the string
 * passed to RunWorkerAsync. RunWorkerCompleted then restores selections and events if the work was
 * cancelled. If not, it stores the list in SourceSchemaInformation and _originalSourceSchema,
 * regenerates the queries, sorts, and raises the change notification. All four methods share
 * view-model state such as DbConnection, QueryParameters, SelectedTables and
 * OriginalSchemaCollection.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    #region References
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    using DashboardApplication.CustomControls;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using Prism.Commands;
    using Prism.Events;
    using Syncfusion.Dashboard.Base;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Data.Odbc;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Security;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using DataTable = System.Data.DataTable;
    using Application = System.Windows.Application;
    using MessageBox = System.Windows.MessageBox;
    using System.ServiceModel;
    #endregion

    public partial class DataDesignViewModel : DashboardApplication.ViewModel.ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Fetches schema for localValue in the background, and in query mode runs
        /// DataEngine.QueryText as written. It is the only method here that copies dashboard
        /// parameters into the provider and keeps a successful query result instead of the helper's
        /// list.
        /// </summary>
        private void UpdatesTableSchemaBackGround(string localValue)
        {
            // Declared outside the try so the outer catch can call CancelAsync on it when setup
            // fails after the worker was created.
            BackgroundWorker backGroundWorker = null;
            // Created before the try so both the catch blocks and the worker callbacks can clear
            // IsBusy on the same dialog instance.
            var alertBox = new DashboardApplication.CustomControls.AlertBox("", DashboardApplication.Localization.ResourceWrapper.FetchingSchema, localValue);
            try
            {
                // Captured by the DoWork closure, filled on the worker thread, and then read
                // inside the dispatcher callback that DoWork itself waits on.
                List<SchemaInfo> tabelSchenmaInfo = new List<SchemaInfo>();
                backGroundWorker = new BackgroundWorker();
                // Must be true before CancelAsync is called, because BackgroundWorker throws
                // InvalidOperationException from CancelAsync when cancellation support is off.
                backGroundWorker.WorkerSupportsCancellation = true;
                backGroundWorker.WorkerReportsProgress = true;
                // Clicking Cancel only sets CancellationPending; it does not interrupt a running
                // query or helper. DoWork checks the flag once at the end, so a cancel still waits
                // for the fetch and then discards its result.
                alertBox.btnCancel.Click += (obj, args) =>
                {
                    backGroundWorker.CancelAsync();
                };
                // Runs on a thread-pool thread, so any UI work below is marshalled through a
                // Dispatcher. Setting args.Cancel makes RunWorkerCompleted report Cancelled.
                backGroundWorker.DoWork += (obj, args) =>
                {
                    try
                    {
                        // The string given to RunWorkerAsync, which is localValue; it is later
                        // handed to SchemaInfoHelper.
                        string schema = (string)args.Argument;
                        DataTable tableColumnInfo = new DataTable();
                        List<SchemaInfo> querySchemaInfo = new List<SchemaInfo>();
                        if (this.DataEngine.IsQueryMode)
                        {

                            // Opens the shared connection only when it is Closed; any other state
                            // is left as is.
                            if (DbConnection.State == System.Data.ConnectionState.Closed)
                            {
                                this.DbConnection.Open();
                            }
                            try
                            {
                                // A fresh provider is built for each run from the current
                                // connection string, connection type and ODBC server type.
                                var schemaProvider = new SchemaProvider(this.ConnectionString, this.ConnectionType, this.OdbcDbmsServerType);
                                // Both lists are emptied first so the provider holds only the
                                // parameters added in the next steps.
                                schemaProvider.QueryParameters.Clear();
                                schemaProvider.DashboardParameters.Clear();
                                this.AddDashboardParametersToSchemaProvider(schemaProvider);
                                // Each view-model parameter is copied into a new QueryParameters
                                // object, so the provider's list is separate from QueryParameters.
                                // Reference-typed properties such as DashboardParameter still
                                // point at the same objects.
                                foreach (Syncfusion.Dashboard.Base.Data.QueryParameters parameters in QueryParameters)
                                {
                                    schemaProvider.QueryParameters.Add(new Syncfusion.Dashboard.Base.Data.QueryParameters()
                                    {
                                        Name = parameters.Name,
                                        DataType = parameters.DataType,
                                        MaxLength = parameters.MaxLength,
                                        Value = parameters.Value,
                                        ParameterValue = parameters.ParameterValue,
                                        IsDashboardParameter = parameters.IsDashboardParameter,
                                        DashboardParameter = parameters.DashboardParameter,
                                        DynamicQueryParameters = parameters.DynamicQueryParameters, 
                                        SelectedParameter = parameters.SelectedParameter,
                                        CurrentUserValue=parameters.CurrentUserValue,
                                        HasDefaultValue=parameters.HasDefaultValue,
                                        DefaultValue=parameters.DefaultValue,
                                        PassNullValue=parameters.PassNullValue,
                                        IsDefaultValue=parameters.IsDefaultValue,
                                        ParameterType=parameters.ParameterType,
                                        SelectedParameterIndex=parameters.SelectedParameterIndex,
                                        SelectedValueType=parameters.SelectedValueType,
                                        DateTime=parameters.DateTime
                                    });
                                }
                                // Runs the query text unchanged and returns its result as a
                                // DataTable.
                                tableColumnInfo = schemaProvider.ExecuteQuery(this.DataEngine.QueryText);
                                // Invariant culture makes the table's string comparisons, sorting
                                // and filter expressions independent of the user's regional
                                // settings.
                                tableColumnInfo.Locale = System.Globalization.CultureInfo.InvariantCulture;
                                querySchemaInfo = new List<SchemaInfo>();
                                // The query result is shown as a single node of type Query, with
                                // Caption, ColumnName, UniqueColumnName and Key all set to the
                                // data source name.
                                querySchemaInfo.Add(new SchemaInfo()
                                {
                                    Caption = this.DataEngine.DataSourceName,
                                    ColumnName = this.DataEngine.DataSourceName,
                                    UniqueColumnName = this.DataEngine.DataSourceName,
                                    Key = this.DataEngine.DataSourceName,
                                    Parent = SetParentSchemaInfo(),
                                    TreeNodeType = Syncfusion.Dashboard.Base.Serialization.NodeType.Query
                                });
                                // The list has exactly one element here; SetColumns fills that
                                // node from the query's columns before HandleCalculationSchema
                                // processes it.
                                querySchemaInfo.ForEach((e) =>
                                {
                                    e.SetColumns(tableColumnInfo);
                                    HandleCalculationSchema(e);
                                });
                                // This result survives the null-coalescing assignment below, so in
                                // query mode the helper's list is used only if this line is not
                                // reached.
                                args.Result = querySchemaInfo;
                            }
                            catch (Exception ex)
                            {
                                // On a query error the method shows the message, marks the work
                                // cancelled and returns before building the helper.
                                // RunWorkerCompleted then takes its Cancelled branch.
                                this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
                                args.Cancel = true;
                                return;
                            }
                        }
                        // A SchemaInfoHelper is built from the argument after the query branch,
                        // and its ListOfSchema is used only when the query branch set no Result.
                        var helper = new Syncfusion.Dashboard.Base.Data.Helpers.SchemaInfoHelper(schema, this.ConnectionType, this.OdbcDbmsServerType, false, mainWindowViewModel.User);
                        args.Result = args.Result ?? helper.ListOfSchema;
                        // This check reads the view model's own IsQueryMode, not
                        // DataEngine.IsQueryMode as the branch above does.
                        if (this.IsQueryMode)
                        {
                            // Dispatcher.Invoke is synchronous, so the worker thread waits until
                            // the UI thread has run UpdateAggregatedCalcTable. The argument is the
                            // tableColumnInfo field, not the local DataTable declared in DoWork.
                            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                            {
                                UpdateAggregatedCalcTable(this.tableColumnInfo);
                            }));
                        }
                        else
                        {
                            // The helper's entries are copied so the UI callback can take the
                            // Parent of the first one.
                            tabelSchenmaInfo.AddRange(helper.ListOfSchema);
                            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                            {
                                // Guards the empty case: with no schema entries, FirstOrDefault
                                // would return null and reading Parent would throw.
                                if (tabelSchenmaInfo.Count > 0)
                                {
                                    UpdateAggregatedCalcTableSchema(tabelSchenmaInfo.FirstOrDefault().Parent);
                                }
                            }));
                        }
                        // This is the only point where cancellation is checked, after all fetching
                        // and UI updates have already run.
                        if (backGroundWorker.CancellationPending)
                        {
                            args.Cancel = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any error from the helper or from the UI callbacks ends up here. Events
                        // are re-enabled, the busy flag is cleared on the UI thread, the error is
                        // shown and logged, and the run is marked cancelled.
                        WireEventsEnabled();
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            alertBox.IsBusy = false;
                        }), System.Windows.Threading.DispatcherPriority.Background);
                        this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
                        ExceptionLog.WriteExceptionLog(ex);
                        args.Cancel = true;
                    }
                };
                // Raised on the thread that called RunWorkerAsync. Result is read only in the
                // non-cancelled branch, because reading it after a cancel throws
                // InvalidOperationException.
                backGroundWorker.RunWorkerCompleted += (obj, args) =>
                {
                    if (args.Cancelled)
                    {
                        alertBox.IsBusy = false;
                        // The lambda sets IsSelected and returns true, so All never stops early
                        // and every selected table is marked selected again.
                        this.SelectedTables.All(i => i.IsSelected = true);
                        LoadDataGridOption = false;
                        WireEventsEnabled();
                    }
                    else
                    {
                        // Both fields refer to the same list instance, so a change made through
                        // one is visible through the other.
                        this.SourceSchemaInformation = (List<SchemaInfo>)args.Result;
                        this._originalSourceSchema = (List<SchemaInfo>)args.Result;
                        alertBox.IsBusy = false;
                        // Drops a trailing entry that equals the first one under ==. For example,
                        // [A, B, A] becomes [A, B]; a single-entry collection is left untouched.
                        if (this.OriginalSchemaCollection.Count > 1 && this.OriginalSchemaCollection.FirstOrDefault() == this.OriginalSchemaCollection.LastOrDefault())
                        {
                            this.OriginalSchemaCollection.RemoveAt(this.OriginalSchemaCollection.Count - 1);
                        }
                        // A CREATE TABLE query is generated only outside query mode;
                        // GeneratedFullQuery below runs in both modes.
                        if (this.IsQueryMode != true)
                        {
                            this.GenerateCreateTableQuery();
                        }
                        this.GeneratedFullQuery();
                        // Sorting happens before OnSchemaInfoCollectionChanged, so listeners see
                        // the sorted collection.
                        this.SortSourceSchemaInfoCollectionTable();
                        this.OnSchemaInfoCollectionChanged();
                    }
                };
                // The dialog is marked busy and shown only after all handlers are attached, just
                // before the worker starts with localValue as its argument.
                alertBox.IsBusy = true;
                this.iAlertBoxService.Show(alertBox, null, null, MessageBoxButton.OK, MessageBoxImage.None);
                backGroundWorker.RunWorkerAsync(localValue);
            }
            catch (Exception ex)
            {
                // Covers failures during setup or while starting the worker. Cancelling only sets
                // the flag, and the dialog's busy state is cleared directly here because this runs
                // on the calling thread.
                if (backGroundWorker != null)
                {
                    backGroundWorker.CancelAsync();
                }
                alertBox.IsBusy = false;
                this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same flow as UpdatesTableSchemaBackGround, with three differences. The dialog is shown
        /// before setup, query mode opens a new Npgsql connection and runs the generated column
        /// query, and the helper's list always ends up as the result.
        /// </summary>
        private void GetListOfTablesBackGround(SchemaInfo info, String localValue)
        {
            BackgroundWorker backGroundWorker = null;
            var alertBox = new DashboardApplication.CustomControls.AlertBox("", DashboardApplication.Localization.ResourceWrapper.FetchingSchema, localValue);
            // The dialog is shown before the try, so an exception raised while showing it is not
            // caught by this method.
            alertBox.IsBusy = true;
            this.iAlertBoxService.Show(alertBox, null, null, MessageBoxButton.OK, MessageBoxImage.None);
            try
            {
                // Filled on the worker thread and read by the dispatcher callback that picks the
                // first entry's Parent.
                List<SchemaInfo> tabelSchenmaInfo = new List<SchemaInfo>();
                backGroundWorker = new BackgroundWorker();
                // Required for the CancelAsync calls in the Cancel handler and the outer catch.
                backGroundWorker.WorkerSupportsCancellation = true;
                backGroundWorker.WorkerReportsProgress = true;
                // Only requests cancellation; DoWork notices it after all work has finished.
                alertBox.btnCancel.Click += (obj, args) =>
                {
                    backGroundWorker.CancelAsync();
                };
                backGroundWorker.DoWork += (obj, args) =>
                {
                    try
                    {
                        string schema = (string)args.Argument;
                        DataTable tableColumnInfo;
                        List<SchemaInfo> querySchemaInfo;
                        if (this.DataEngine.IsQueryMode)
                        {
                            // Replaces DbConnection with a new Npgsql connection built from
                            // ConnectionString and opens it, whatever its previous state.
                            this.DbConnection = new Npgsql.NpgsqlConnection(this.ConnectionString);
                            this.DbConnection.Open();
                            try
                            {
                                var schemaProvider = new SchemaProvider(this.ConnectionString, this.ConnectionType, this.OdbcDbmsServerType);
                                schemaProvider.QueryParameters.Clear();
                                // Copies a smaller set of properties than the other methods:
                                // MaxLength and the default-value and selection-index settings are
                                // not copied.
                                foreach (Syncfusion.Dashboard.Base.Data.QueryParameters parameters in QueryParameters)
                                {
                                    schemaProvider.QueryParameters.Add(new Syncfusion.Dashboard.Base.Data.QueryParameters()
                                    {
                                        DataType = parameters.DataType,
                                        Name = parameters.Name,
                                        Value = parameters.Value,
                                        ParameterValue = parameters.ParameterValue,
                                        IsDashboardParameter = parameters.IsDashboardParameter,
                                        DashboardParameter = parameters.DashboardParameter,
                                        DynamicQueryParameters = parameters.DynamicQueryParameters,
                                        SelectedParameter = parameters.SelectedParameter,
                                        CurrentUserValue=parameters.CurrentUserValue,
                                        DateTime=parameters.DateTime
                                    });
                                }
                                // The query text first goes through GenerateColumnQuery before it
                                // is executed.
                                tableColumnInfo = schemaProvider.ExecuteQuery(this.GenerateColumnQuery(this.DataEngine.QueryText));
                                tableColumnInfo.Locale = System.Globalization.CultureInfo.InvariantCulture;
                                querySchemaInfo = new List<SchemaInfo>();
                                // Builds the same single Query node named after the data source,
                                // and SetColumns fills it from the result.
                                querySchemaInfo.Add(new SchemaInfo()
                                {
                                    Caption = this.DataEngine.DataSourceName,
                                    ColumnName = this.DataEngine.DataSourceName,
                                    UniqueColumnName = this.DataEngine.DataSourceName,
                                    Key = this.DataEngine.DataSourceName,
                                    Parent = SetParentSchemaInfo(),
                                    TreeNodeType = Syncfusion.Dashboard.Base.Serialization.NodeType.Query
                                });
                                querySchemaInfo.ForEach((e) =>
                                {
                                    e.SetColumns(tableColumnInfo);
                                    HandleCalculationSchema(e);
                                });
                                args.Result = querySchemaInfo;
                            }
                            catch (Exception ex)
                            {
                                // Shows the error, marks the run cancelled and returns before the
                                // helper is built.
                                this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
                                args.Cancel = true;
                                return;
                            }
                        }
                        var helper = new Syncfusion.Dashboard.Base.Data.Helpers.SchemaInfoHelper(schema, this.ConnectionType, this.OdbcDbmsServerType, false, mainWindowViewModel.User);
                        // This assignment is unconditional, so any query-mode result set above is
                        // replaced by the helper's schema list.
                        args.Result = helper.ListOfSchema;
                        if (this.IsQueryMode)
                        {
                            // Synchronous marshal to the UI thread; the worker blocks until
                            // UpdateAggregatedCalcTable finishes.
                            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                            {
                                UpdateAggregatedCalcTable(this.tableColumnInfo);
                            }));
                        }
                        else
                        {
                            tabelSchenmaInfo.AddRange(helper.ListOfSchema);
                            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                            {
                                // Skips the update when the helper returned no entries, avoiding a
                                // null Parent lookup.
                                if (tabelSchenmaInfo.Count > 0)
                                {
                                    UpdateAggregatedCalcTableSchema(tabelSchenmaInfo.FirstOrDefault().Parent);
                                }
                            }));
                        }
                        // Cancellation is checked only here, after the helper and UI updates have
                        // run.
                        if (backGroundWorker.CancellationPending)
                        {
                            args.Cancel = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Re-enables events, clears the busy flag through the dispatcher, reports
                        // and logs the error, and marks the run cancelled.
                        WireEventsEnabled();
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            alertBox.IsBusy = false;
                        }), System.Windows.Threading.DispatcherPriority.Background);
                        this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
                        ExceptionLog.WriteExceptionLog(ex);
                        args.Cancel = true;
                    }
                };
                backGroundWorker.RunWorkerCompleted += (obj, args) =>
                {
                    // A cancelled run, whether by the user or by an error, restores every table's
                    // selection and turns off the data grid load option.
                    if (args.Cancelled)
                    {
                        alertBox.IsBusy = false;
                        this.SelectedTables.All(i => i.IsSelected = true);
                        LoadDataGridOption = false;
                        WireEventsEnabled();
                    }
                    else
                    {
                        // Both fields receive the same list reference.
                        this.SourceSchemaInformation = (List<SchemaInfo>)args.Result;
                        this._originalSourceSchema = (List<SchemaInfo>)args.Result;
                        alertBox.IsBusy = false;
                        // Removes the last entry when it equals the first and there is more than
                        // one entry, for example [A, B, A] becomes [A, B].
                        if (this.OriginalSchemaCollection.Count > 1 && this.OriginalSchemaCollection.FirstOrDefault() == this.OriginalSchemaCollection.LastOrDefault())
                        {
                            this.OriginalSchemaCollection.RemoveAt(this.OriginalSchemaCollection.Count - 1);
                        }
                        if (this.IsQueryMode != true)
                        {
                            this.GenerateCreateTableQuery();
                        }
                        this.GeneratedFullQuery();
                        this.SortSourceSchemaInfoCollectionTable();
                        this.OnSchemaInfoCollectionChanged();
                    }
                };
                // Starts the worker with localValue as the DoWork argument.
                backGroundWorker.RunWorkerAsync(localValue);
            }
            catch (Exception ex)
            {
                // Only requests cancellation of a worker that was created; the error is then shown
                // to the user.
                if (backGroundWorker != null)
                {
                    backGroundWorker.CancelAsync();
                }
                alertBox.IsBusy = false;
                this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Fetches schema through OdbcAnsiSqlHelper instead of SchemaInfoHelper. It has no
        /// query-mode branch, so it never touches DbConnection or QueryParameters.
        /// </summary>
        private void GetListOfOdbcBackGround(String localValue)
        {
            BackgroundWorker backGroundWorker = null;
            var alertBox = new DashboardApplication.CustomControls.AlertBox("", DashboardApplication.Localization.ResourceWrapper.FetchingSchema, localValue);
            // The busy dialog is shown before the worker is set up.
            alertBox.IsBusy = true;
            this.iAlertBoxService.Show(alertBox, null, null, MessageBoxButton.OK, MessageBoxImage.None);
            try
            {
                List<SchemaInfo> tabelSchenmaInfo = new List<SchemaInfo>();
                backGroundWorker = new BackgroundWorker();
                backGroundWorker.WorkerSupportsCancellation = true;
                backGroundWorker.WorkerReportsProgress = true;
                // Sets CancellationPending only; the populate call is not interrupted.
                alertBox.btnCancel.Click += (obj, args) =>
                {
                    backGroundWorker.CancelAsync();
                };
                backGroundWorker.DoWork += (obj, args) =>
                {
                    try
                    {
                        // The helper is built from the worker argument and the current user.
                        // PopulateSchema must run before ListOfSchema is read, so this order
                        // matters.
                        var helper = new Syncfusion.Dashboard.Base.Data.OdbcAnsiSql.OdbcAnsiSqlHelper((string)args.Argument, true, mainWindowViewModel.User);
                        helper.PopulateSchema();
                        args.Result = helper.ListOfSchema;
                        Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                        {
                        }));

                        // Checked only after the schema has been fully populated.
                        if (backGroundWorker.CancellationPending)
                        {
                            args.Cancel = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Same error handling as the other methods: re-enable events, clear busy
                        // on the UI thread, show and log the error, and cancel the run.
                        WireEventsEnabled();
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            alertBox.IsBusy = false;
                        }), System.Windows.Threading.DispatcherPriority.Background);
                        this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
                        ExceptionLog.WriteExceptionLog(ex);
                        args.Cancel = true;
                    }
                };
                // Publishes the ODBC schema through the same completion steps used by the other
                // methods.
                backGroundWorker.RunWorkerCompleted += (obj, args) =>
                {
                    if (args.Cancelled)
                    {
                        alertBox.IsBusy = false;
                        this.SelectedTables.All(i => i.IsSelected = true);
                        LoadDataGridOption = false;
                        WireEventsEnabled();
                    }
                    else
                    {
                        // Both fields share one list instance.
                        this.SourceSchemaInformation = (List<SchemaInfo>)args.Result;
                        this._originalSourceSchema = (List<SchemaInfo>)args.Result;
                        alertBox.IsBusy = false;
                        // Drops a trailing duplicate of the first entry, for example [A, B, A]
                        // becomes [A, B].
                        if (this.OriginalSchemaCollection.Count > 1 && this.OriginalSchemaCollection.FirstOrDefault() == this.OriginalSchemaCollection.LastOrDefault())
                        {
                            this.OriginalSchemaCollection.RemoveAt(this.OriginalSchemaCollection.Count - 1);
                        }
                        if (this.IsQueryMode != true)
                        {
                            this.GenerateCreateTableQuery();
                        }
                        this.GeneratedFullQuery();
                        this.SortSourceSchemaInfoCollectionTable();
                        this.OnSchemaInfoCollectionChanged();
                    }

                };
                // Starts the worker with localValue as its argument.
                backGroundWorker.RunWorkerAsync(localValue);
            }
            catch (Exception ex)
            {
                // Handles setup failures by requesting cancellation and clearing the dialog's busy
                // state.
                if (backGroundWorker != null)
                {
                    backGroundWorker.CancelAsync();
                }
                alertBox.IsBusy = false;
                this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Overload that follows the UpdatesTableSchemaBackGround flow, but query mode runs the
        /// generated column query. The helper's list always becomes the result.
        /// </summary>
        private void GetListOfOdbcBackGround(SchemaInfo schemaInfo, String localValue)
        {
            BackgroundWorker backGroundWorker = null;
            var alertBox = new DashboardApplication.CustomControls.AlertBox("", DashboardApplication.Localization.ResourceWrapper.FetchingSchema, localValue);
            alertBox.IsBusy = true;
            // Shown before the try, so a failure here is not caught by this method.
            this.iAlertBoxService.Show(alertBox, null, null, MessageBoxButton.OK, MessageBoxImage.None);
            try
            {
                List<SchemaInfo> tabelSchenmaInfo = new List<SchemaInfo>();
                backGroundWorker = new BackgroundWorker();
                backGroundWorker.WorkerSupportsCancellation = true;
                backGroundWorker.WorkerReportsProgress = true;
                // Only sets CancellationPending; the flag is checked at the end of DoWork.
                alertBox.btnCancel.Click += (obj, args) =>
                {
                    backGroundWorker.CancelAsync();
                };
                backGroundWorker.DoWork += (obj, args) =>
                {
                    try
                    {
                        string schema = (string)args.Argument;
                        DataTable tableColumnInfo = new DataTable();
                        List<SchemaInfo> querySchemaInfo = new List<SchemaInfo>();
                        if (this.DataEngine.IsQueryMode)
                        {

                            // Reuses the existing connection and opens it only when it is Closed.
                            if (DbConnection.State == System.Data.ConnectionState.Closed)
                            {
                                this.DbConnection.Open();
                            }
                            try
                            {
                                var schemaProvider = new SchemaProvider(this.ConnectionString, this.ConnectionType, this.OdbcDbmsServerType);
                                schemaProvider.QueryParameters.Clear();
                                // Unlike UpdatesTableSchemaBackGround, DashboardParameter and
                                // MaxLength are not copied, and dashboard parameters are not added
                                // to the provider.
                                foreach (Syncfusion.Dashboard.Base.Data.QueryParameters parameters in QueryParameters)
                                {
                                    schemaProvider.QueryParameters.Add(new Syncfusion.Dashboard.Base.Data.QueryParameters()
                                    {
                                        DataType = parameters.DataType,
                                        Name = parameters.Name,
                                        Value = parameters.Value,
                                        ParameterValue = parameters.ParameterValue,
                                        IsDashboardParameter = parameters.IsDashboardParameter,
                                        DynamicQueryParameters = parameters.DynamicQueryParameters,
                                        SelectedParameter = parameters.SelectedParameter,
                                        CurrentUserValue=parameters.CurrentUserValue,
                                        HasDefaultValue=parameters.HasDefaultValue,
                                        DefaultValue=parameters.DefaultValue,
                                        PassNullValue=parameters.PassNullValue,
                                        IsDefaultValue=parameters.IsDefaultValue,
                                        ParameterType=parameters.ParameterType,
                                        SelectedParameterIndex=parameters.SelectedParameterIndex,
                                        SelectedValueType=parameters.SelectedValueType,
                                        DateTime=parameters.DateTime
                                    });
                                }
                                // Executes GenerateColumnQuery applied to the query text and
                                // forces the invariant locale on the result.
                                tableColumnInfo = schemaProvider.ExecuteQuery(this.GenerateColumnQuery(this.DataEngine.QueryText));
                                tableColumnInfo.Locale = System.Globalization.CultureInfo.InvariantCulture;
                                querySchemaInfo = new List<SchemaInfo>();
                                querySchemaInfo.Add(new SchemaInfo()
                                {
                                    Caption = this.DataEngine.DataSourceName,
                                    ColumnName = this.DataEngine.DataSourceName,
                                    UniqueColumnName = this.DataEngine.DataSourceName,
                                    Key = this.DataEngine.DataSourceName,
                                    Parent = SetParentSchemaInfo(),
                                    TreeNodeType = Syncfusion.Dashboard.Base.Serialization.NodeType.Query
                                });
                                // Fills the single Query node's columns and then runs
                                // HandleCalculationSchema on it.
                                querySchemaInfo.ForEach((e) =>
                                {
                                    e.SetColumns(tableColumnInfo);
                                    HandleCalculationSchema(e);
                                });
                                args.Result = querySchemaInfo;
                            }
                            catch (Exception ex)
                            {
                                // A query failure cancels the run and skips the helper and UI
                                // steps.
                                this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
                                args.Cancel = true;
                                return;
                            }
                        }
                        var helper = new Syncfusion.Dashboard.Base.Data.Helpers.SchemaInfoHelper(schema, this.ConnectionType, this.OdbcDbmsServerType, false, mainWindowViewModel.User);
                        // Unconditionally replaces any query result with the SchemaInfoHelper list
                        // built from the worker argument.
                        args.Result = helper.ListOfSchema;
                        if (this.IsQueryMode)
                        {
                            // Blocks the worker until the UI thread has run
                            // UpdateAggregatedCalcTable with the tableColumnInfo field.
                            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                            {
                                UpdateAggregatedCalcTable(this.tableColumnInfo);
                            }));
                        }
                        else
                        {
                            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                            {
                            }));
                        }
                        // The single cancellation check, reached only after all work is done.
                        if (backGroundWorker.CancellationPending)
                        {
                            args.Cancel = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Re-enables events, clears busy through the dispatcher, then shows and
                        // logs the error before marking the run cancelled.
                        WireEventsEnabled();
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            alertBox.IsBusy = false;
                        }), System.Windows.Threading.DispatcherPriority.Background);
                        this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
                        ExceptionLog.WriteExceptionLog(ex);
                        args.Cancel = true;
                    }
                };
                // Runs on the thread that started the worker; Result is read only when the run was
                // not cancelled.
                backGroundWorker.RunWorkerCompleted += (obj, args) =>
                {
                    if (args.Cancelled)
                    {
                        alertBox.IsBusy = false;
                        // The assignment inside All always yields true, so every item's IsSelected
                        // is set.
                        this.SelectedTables.All(i => i.IsSelected = true);
                        LoadDataGridOption = false;
                        WireEventsEnabled();
                    }
                    else
                    {
                        // SourceSchemaInformation and _originalSourceSchema end up referring to
                        // the same list.
                        this.SourceSchemaInformation = (List<SchemaInfo>)args.Result;
                        this._originalSourceSchema = (List<SchemaInfo>)args.Result;
                        alertBox.IsBusy = false;
                        // For example, [A, B, A] becomes [A, B], while [A] stays unchanged because
                        // the count must be above one.
                        if (this.OriginalSchemaCollection.Count > 1 && this.OriginalSchemaCollection.FirstOrDefault() == this.OriginalSchemaCollection.LastOrDefault())
                        {
                            this.OriginalSchemaCollection.RemoveAt(this.OriginalSchemaCollection.Count - 1);
                        }
                        if (this.IsQueryMode != true)
                        {
                            this.GenerateCreateTableQuery();
                        }
                        this.GeneratedFullQuery();
                        this.SortSourceSchemaInfoCollectionTable();
                        this.OnSchemaInfoCollectionChanged();
                    }
                };
                // Starts the worker, passing localValue through as args.Argument.
                backGroundWorker.RunWorkerAsync(localValue);
            }
            catch (Exception ex)
            {
                // Setup failure path: request cancellation if the worker exists, then clear busy
                // and show the error.
                if (backGroundWorker != null)
                {
                    backGroundWorker.CancelAsync();
                }
                alertBox.IsBusy = false;
                this.iAlertBoxService.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
