//The dashboard design schema view model for data source design.

namespace DashboardApplication.DataConnection.ViewModel
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;

    using Newtonsoft.Json;

    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.RestApi;
    using Syncfusion.Dashboard.Base.Serialization;

    #endregion

    /// <summary>
    /// Represents view model for data source design
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Backgrond Worker Implementation

        #region Refresh connection implementation

        /// <summary>
        /// Refreshes the schema of the web API data source passed as the worker argument.
        /// </summary>
        /// <param name="obj">The Sender.</param>
        /// <param name="args">The argument event arguments.</param>
        private void backGroundWorker_DoWorkRefreshConnection(object obj, DoWorkEventArgs args)
        {
            // Set when a parameterized request returns one of the two fixed error texts; it later
            // makes the old schema be kept instead of one built from that text.
            bool isInvalidParameterizedResponse = false;
            // Kept outside the try so every exit path can put the unsubstituted URL back onto
            // param.
            string originalUrl = string.Empty;
            try
            {
                ConnectionParameters param = args.Argument as ConnectionParameters;
                originalUrl = param.Url;
                // Substitutes the main window's dynamic query parameter values into the URL; from
                // here on param refers to the object this call returns.
                param = WebDataConnectorViewModel.ReplaceURLwithParameterValues(param, this.mainWindow.ViewModel.DynamicQueryParameters);
                RestApiServer apiServer = new RestApiServer();
                // When AuthenticationType is 3 the result comes from GetResultForOAuth; any other
                // value goes through the RestApiServer instance, whose HasError is checked later.
                Task<string> resultTask = Task.Run(() => param.AuthenticationType == 3
                    ? WebDataConnectorViewModel.GetResultForOAuth(param)
                    : apiServer.GetResult(param, 3000, null, null, string.Empty));
                string response = string.Empty;
                try
                {
                    // Result blocks the worker thread until the fetch finishes; a fault surfaces
                    // as an AggregateException and is handled by the inner catch below.
                    response = resultTask.Result;
                    bool isErrorResponse = response.Equals("Sorry, the page you are trying to reach is unavailable!")
                        || response.Equals("There was an error in fetching data from the server.");
                    // A parameterized request that hits an error text skips JSON handling and the
                    // error alert, so the refresh goes on and the old schema is restored at the
                    // mismatch check.
                    if (isErrorResponse && param.IsParameterized)
                    {
                        isInvalidParameterizedResponse = true;
                    }
                    else
                    {
                        if (!WebDataConnectorViewModel.IsValidJson(response))
                        {
                            // A response that is not valid JSON is treated as a JSON-encoded
                            // string and unwrapped, e.g. "\"{...}\"" becomes "{...}".
                            response = JsonConvert.DeserializeObject<string>(response);
                        }

                        // The error flag is read from the same source that produced the response:
                        // the RestApiServer instance, or the static flag on
                        // WebDataConnectorViewModel when AuthenticationType is 3.
                        if ((param.AuthenticationType != 3 && apiServer.HasError) || (param.AuthenticationType == 3 && WebDataConnectorViewModel.HasError))
                        {
                            this.iAlertBoxService.Show(response, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                            param.Url = originalUrl;
                            // Returning leaves args.Result null, so the completion handler only
                            // clears the busy state and re-enables events.
                            return;
                        }
                    }
                }
                catch (Exception exception)
                {
                    param.Url = originalUrl;
                    ExceptionLog.WriteExceptionLog(exception);
                    this.iAlertBoxService.Show(ResourceWrapper.WebConnectionDataFetchingErrorAlert, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None);
                    return;
                }

                // The current JSON info is cloned before RefreshJsonSchemaInformation replaces it,
                // so the previous tables and their schema remain available for comparison and
                // restore.
                Syncfusion.Dashboard.Base.Data.Json.JsonDataInfo newTablesInfo = this.JsonDataInfo.Clone() as Syncfusion.Dashboard.Base.Data.Json.JsonDataInfo;
                var newJsonTables = Syncfusion.Dashboard.Base.Data.Json.JsonDataInfo.GetTableSchemaInfoCollection(newTablesInfo.ResultantJsonTables);
                this.RefreshJsonSchemaInformation(false, param.Url, response);
                List<SchemaInfo> tabelSchenmaInfos = Syncfusion.Dashboard.Base.Data.Json.JsonDataInfo.GetTableSchemaInfoCollection(this.JsonDataInfo.ResultantJsonTables);

                // For parameterized sources, a changed schema or an error response puts back a
                // copy of the previous info with every table's rows cleared, and reports the
                // previous schema instead of the new one.
                if (param.IsParameterized && (IsMismatchJsonSchema(newJsonTables, tabelSchenmaInfos) || isInvalidParameterizedResponse))
                {
                    this.JsonDataInfo = newTablesInfo.Clone() as Syncfusion.Dashboard.Base.Data.Json.JsonDataInfo;
                    (this.JsonDataInfo.ResultantJsonTables).ForEach(dataTable => dataTable.Clear());
                    tabelSchenmaInfos = newJsonTables;
                }

                args.Result = tabelSchenmaInfos;

                // Tables the user had selected are marked selected again in the result by matching
                // Key; tables missing from the new schema are dropped silently.
                foreach (SchemaInfo selectedTable in this.SelectedTables)
                {
                    SchemaInfo matchedTable = tabelSchenmaInfos.Find(table => table.Key == selectedTable.Key);
                    if (matchedTable != null)
                    {
                        matchedTable.IsSelected = true;
                    }
                }

                // RetainTableSchema runs on the application dispatcher, and Invoke waits for it
                // before the worker checks for cancellation.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    this.RetainTableSchema(tabelSchenmaInfos);
                }));

                // Cancellation is only checked after all work is done, so a cancel request stops
                // the result from being applied but does not interrupt the fetch.
                if (this.backGroundWorker.CancellationPending)
                {
                    args.Cancel = true;
                }

                param.Url = originalUrl;
            }
            catch (Exception exception)
            {
                // Because args.Cancel is set at the end, the completion handler takes its early
                // path; the busy flag is still cleared here through the dispatcher as well.
                this.WireEventsEnabled();

                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.alertBox.IsBusy = false;
                }),DispatcherPriority.Background);

                ExceptionLog.WriteExceptionLog(exception);
                string errorMessage = ExcelExceptions.GetExceptionMessage(exception);

                // The no-work-stream message gets the detailed alert with its code and the
                // exception; every other message gets a plain error box.
                if (errorMessage == ResourceWrapper.ExcelExceptionsNoWorkStreamMessage)
                {
                    this.iAlertBoxService.Show("DD010",ResourceWrapper.ExcelExceptionsNoWorkStreamMessage, ResourceWrapper.ExcelExceptionsNoWorkStreamDetail, exception, MessageBoxImage.Error);
                }
                else
                {
                    this.iAlertBoxService.Show(
                        errorMessage,
                        ResourceWrapper.AlertBoxError,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        MessageBoxResult.OK,
                        MessageBoxOptions.None);
                }

                args.Cancel = true;
            }
        }

        /// <summary>
        /// Applies the refreshed schema once the refresh worker has completed.
        /// </summary>
        /// <param name="obj">The Sender.</param>
        /// <param name="args">The completed event arguments.</param>
        private void backGroundWorker_RunWorkerCompletedRefreshConnection(object obj, RunWorkerCompletedEventArgs args)
        {
            // Cancelled must be checked before Result, because reading Result on a cancelled
            // BackgroundWorker throws; a null result comes from the early returns in the refresh
            // worker.
            if (args.Cancelled || args.Result == null)
            {
                this.alertBox.IsBusy = false;
                this.WireEventsEnabled();
                return;
            }

            // Both the displayed schema and the original-schema field are set from the same result
            // list.
            this.SourceSchemaInformation = (List<SchemaInfo>)args.Result;
            this._originalSourceSchema = (List<SchemaInfo>)args.Result;
            this.alertBox.IsBusy = false;
            // The full query is regenerated from the new schema before sorting and before
            // listeners are notified of the changed collection.
            this.GeneratedFullQuery();
            this.SortSourceSchemaInfoCollectionTable();
            this.OnSchemaInfoCollectionChanged();
        }

        /// <summary>
        /// Cancels the running background worker.
        /// </summary>
        /// <param name="obj">The Sender.</param>
        /// <param name="args">The routed event arguments.</param>
        private void alertBox_CancelClick(object obj, RoutedEventArgs args)
        {
            // CancelAsync only raises CancellationPending; the workers look at it once, after
            // their work has finished.
            this.backGroundWorker.CancelAsync();
        }

        /// <summary>
        /// Refreshes the cube schema of an analysis services connection.
        /// </summary>
        /// <param name="obj">The Sender.</param>
        /// <param name="args">The argument event arguments.</param>
        private void backGroundWorker_DoWorkRefreshCubes(object obj, DoWorkEventArgs args)
        {
            // No server call is made here; the result is a single placeholder node rather than the
            // real cube list.
            try
            {
                List<SchemaInfo> schemaInfoCollection = new List<SchemaInfo>();
                // One "Cubes" node of type AllColumn is the only entry in the collection passed to
                // RetainTableSchema and the completion handler.
                SchemaInfo schema = new SchemaInfo()
                {
                    ColumnName = "Cubes",
                    TreeNodeType = NodeType.AllColumn
                };

                schemaInfoCollection.Add(schema);
                args.Result = schemaInfoCollection;
                // Runs on the application dispatcher and waits for it, as in the connection
                // refresh.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(
                    () =>
                    {
                        this.RetainTableSchema(args.Result as List<SchemaInfo>);
                    }));

                if (this.backGroundWorker.CancellationPending)
                {
                    args.Cancel = true;
                }
            }
            catch (Exception exception)
            {
                // Same error path as the connection refresh, except the raw exception message is
                // shown and nothing is logged until after the alert.
                this.WireEventsEnabled();

                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.alertBox.IsBusy = false;
                }), DispatcherPriority.Background);

                this.iAlertBoxService.Show(
                        exception.Message,
                        ResourceWrapper.AlertBoxError,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        MessageBoxResult.OK,
                        MessageBoxOptions.None);
                ExceptionLog.WriteExceptionLog(exception);
                args.Cancel = true;
            }
        }

        #endregion

        #region Load Data Source Implementation

        /// <summary>
        /// Applies the loaded schema once the load worker has completed.
        /// </summary>
        /// <param name="obj">The Sender.</param>
        /// <param name="args">The completed event arguments.</param>
        private void backGroundWorker_RunWorkerCompletedLoadDataSource(object obj, RunWorkerCompletedEventArgs args)
        {
            // On cancel, every previously selected table is marked selected again and the data
            // grid option is turned off.
            if (args.Cancelled)
            {
                this.alertBox.IsBusy = false;
                // The assignment evaluates to true, so All never stops early and visits every
                // table.
                this.SelectedTables.All(table => table.IsSelected = true);
                this.LoadDataGridOption = false;
                this.WireEventsEnabled();
                return;
            }

            this.SourceSchemaInformation = (List<SchemaInfo>)args.Result;
            this._originalSourceSchema = (List<SchemaInfo>)args.Result;
            this.alertBox.IsBusy = false;

            // If the collection holds more than one entry and its first and last entries are the
            // same object, the last is removed, e.g. [A, B, A] becomes [A, B].
            if (this.OriginalSchemaCollection != null && this.OriginalSchemaCollection.Count > 1
                && object.ReferenceEquals(this.OriginalSchemaCollection.FirstOrDefault(), this.OriginalSchemaCollection.LastOrDefault()))
            {
                this.OriginalSchemaCollection.RemoveAt(this.OriginalSchemaCollection.Count - 1);
            }

            this.OnSchemaInfoCollectionChanged();
            // Queued at ContextIdle so IsRefresh is cleared only after pending higher-priority
            // dispatcher work, including reactions to the notification above, has run.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.IsRefresh = false;
            }), DispatcherPriority.ContextIdle);
        }

        #endregion

        #endregion
    }
}
