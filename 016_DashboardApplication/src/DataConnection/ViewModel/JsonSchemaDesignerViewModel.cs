/*
 * Loads the complete schema of a JSON source on a background worker and turns it into one or more
 * editable table entries, each holding a checkable schema tree under a single select-all node.
 * Table entries raise a removal event that the designer handles by unsubscribing and dropping
 * them, and every collection change re-shows or hides the remove icons. On OK the designer checks
 * the names and selections, turns each entry's check state back into a JsonSchemaInfo tree through
 * ResultJsonTableInfo, and builds the tables on a second worker. A successful build is stored in
 * ResultantJsonDataInfo, HasResult is set and the window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Helpers;
using DashboardApplication.DataConnection.Json;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data.Json;
using Syncfusion.Dashboard.Json.Base;
using Syncfusion.Dashboard.Json.Base.Connection;
using Syncfusion.Dashboard.Json.Base.Schema;
using RelayCommand = DashboardApplication.Helpers.RelayCommand;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// This view model provides the functionality to hold a collection of table schemas that can be defined independently from
    /// the schema information present in the JSON source.
    /// </summary>
    public class JsonSchemaDesignerViewModel : ViewModelBase
    {
        #region Private fields

        /// <summary>
        /// Table entries shown in the designer. The constructor subscribes to CollectionChanged on
        /// this instance, so the remove icons track every add, remove and clear.
        /// </summary>
        private readonly ObservableCollection<JsonTableSchemaSource> jsonTableSchemaSourceCollection =
            new ObservableCollection<JsonTableSchemaSource>();

        private bool allowMultipleTables = true;
        private bool hasResult;
        /// <summary>
        /// Starts true so the overlay stays up while the initial schema load runs. The load's
        /// completion handler clears it whether the load succeeded or not.
        /// </summary>
        private bool showLoadingOverlay = true;
        /// <summary>
        /// Full schema of the source as returned by the initial load. It stays null if that load
        /// failed or has not finished, and ExecuteAddCommand uses it as the template for new
        /// entries.
        /// </summary>
        private JsonTableInfo sourceJsonTable;
        private readonly JsonConnectionDetails jsonConnectionDetails;
        /// <summary>
        /// Set only when an OK build completes with a JsonDataInfo. It is reset to null at the
        /// start of every OK attempt.
        /// </summary>
        private JsonDataInfo resultantJsonDataInfo;

        #endregion

        #region public Properties

        /// <summary>
        /// This flag is used for the show or hide the loading overlay of the Json Schema Designer window.
        /// </summary>
        public bool ShowLoadingOverlay
        {
            get { return showLoadingOverlay; }
            set
            {
                showLoadingOverlay = value;
                OnPropertyChanged("ShowLoadingOverlay");
            }
        }

        /// <summary>
        /// This property defines whether the current Json Schema Designer window supports multiple tables creation or not.
        /// </summary>
        public bool AllowMultipleTables
        {
            get { return allowMultipleTables; }
            set
            {
                allowMultipleTables = value;
                OnPropertyChanged("AllowMultipleTables");
            }
        }

        /// <summary>
        /// This property holds the result of the DataSet when the custom source is configured in the Json Schema Designer view.
        /// </summary>
        public JsonDataInfo ResultantJsonDataInfo
        {
            // Null until an OK build succeeds, so callers should check HasResult first.
            get { return resultantJsonDataInfo; }
        }

        /// <summary>
        /// This property returns the collection of table schemas source which were created by the user.
        /// </summary>
        public ObservableCollection<JsonTableSchemaSource> JsonTableSchemaSourceCollection
        {
            get { return jsonTableSchemaSourceCollection; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// This method accepts Json connection details and a collection of json table schema information as parameters.
        /// </summary>
        /// <param name="jsonConnectionDetails">
        /// Json connection details from which the json content can be retrieved.
        /// </param>
        /// <param name="jsonTableInfoCollection">A collection of json table schema information.</param>
        public JsonSchemaDesignerViewModel(JsonConnectionDetails jsonConnectionDetails,
            ObservableCollection<JsonTableInfo> jsonTableInfoCollection, bool allowMultipleTables)
        {
            // Subscribed before the load adds any entries, so the icon visibility is already right
            // when the first entry appears.
            JsonTableSchemaSourceCollection.CollectionChanged += JsonTableSchemaSourceCollection_CollectionChanged;
            this.jsonConnectionDetails = jsonConnectionDetails;
            // Assigned through the property rather than the field so bindings receive the change
            // notification.
            AllowMultipleTables = allowMultipleTables;
            AddCommand = new RelayCommand(ExecuteAddCommand);
            OkCommand = new RelayCommand(ExecuteOkCommand);
            CancelCommand = new RelayCommand(ExecuteCancelCommand);
            // Starts the asynchronous load and returns at once. The collection stays empty until
            // the worker completes.
            GenerateJsonTableCollection(jsonTableInfoCollection);
        }

        private void JsonTableSchemaSourceCollection_CollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // With zero or one entry every remove icon is hidden, so the last table cannot be
            // removed from the view. For example, removing one of two entries leaves one, and its
            // icon collapses.
            if (JsonTableSchemaSourceCollection.Count <= 1)
            {
                JsonTableSchemaSourceCollection.ForEach(
                    jsonTableSchema => jsonTableSchema.TableRemoveIconVisibility = Visibility.Collapsed);
            }
            else
            {
                JsonTableSchemaSourceCollection.ForEach(
                    jsonTableSchema => jsonTableSchema.TableRemoveIconVisibility = Visibility.Visible);
            }
        }

        /// <summary>
        /// Handler for an entry's JsonTableSchemaRemoved event. Any sender that is not a
        /// JsonTableSchemaSource is ignored.
        /// </summary>
        private void RemoveJsonTableSchema(object sender)
        {
            JsonTableSchemaSource tableSchemaSource = sender as JsonTableSchemaSource;
            if (tableSchemaSource != null)
            {
                // Unsubscribes before removing, so the dropped entry no longer references this
                // view model.
                tableSchemaSource.JsonTableSchemaRemoved -= RemoveJsonTableSchema;
                JsonTableSchemaSourceCollection.Remove(tableSchemaSource);
            }
        }

        private void GenerateJsonTableCollection(
            IReadOnlyCollection<JsonTableInfo> jsonTableInfoCollection)
        {
            // Clearing also raises CollectionChanged before the worker starts.
            JsonTableSchemaSourceCollection.Clear();
            var backgroundWorker = new CancelSupportedBackgroundWorker();
            backgroundWorker.DoWork +=
                delegate(object sender, DoWorkEventArgs args)
                {
                    try
                    {
                        // The argument is the connection details passed to RunWorkerAsync below,
                        // and the load runs off the calling thread.
                        args.Result = JsonDataProvider.GetJsonSourceTableWithAllSchemaInfos(
                            (JsonConnectionDetails) args.Argument);
                    }
                    catch (Exception)
                    {
                        // Any failure is turned into a null result. The completion handler then
                        // adds nothing and shows no error, which leaves the designer empty.
                        args.Result = null;
                    }
                };
            backgroundWorker.RunWorkerCompleted +=
                delegate(object sender, RunWorkerCompletedEventArgs args)
                {
                    // Cleared first so the overlay goes away even when no schema came back.
                    ShowLoadingOverlay = false;
                    sourceJsonTable = args.Result as JsonTableInfo;
                    // Entries are built only when the source yields at least one schema.
                    if (sourceJsonTable != null && sourceJsonTable.SelectedJsonSchemas != null &&
                        sourceJsonTable.SelectedJsonSchemas.Count > 0)
                    {
                        // With no saved tables, one entry named after the source table is created
                        // with a null selection, which checks the select-all node and so selects
                        // everything.
                        if (jsonTableInfoCollection == null || jsonTableInfoCollection.Count == 0)
                        {
                            var jsonTableSchemaSource = new JsonTableSchemaSource(sourceJsonTable.TableName,
                                sourceJsonTable.SelectedJsonSchemas, null);
                            jsonTableSchemaSource.JsonTableSchemaRemoved += RemoveJsonTableSchema;
                            JsonTableSchemaSourceCollection.Add(jsonTableSchemaSource);
                        }
                        else
                        {
                            // Each saved table becomes an entry that offers the full source
                            // schema. Its saved selection is restored by matching schema names.
                            foreach (JsonTableInfo jsonTableInfo in jsonTableInfoCollection)
                            {
                                var jsonTableSchemaSource = new JsonTableSchemaSource(jsonTableInfo.TableName,
                                    sourceJsonTable.SelectedJsonSchemas, jsonTableInfo.SelectedJsonSchemas);
                                jsonTableSchemaSource.JsonTableSchemaRemoved += RemoveJsonTableSchema;
                                JsonTableSchemaSourceCollection.Add(jsonTableSchemaSource);
                            }
                        }
                    }
                };
            backgroundWorker.RunWorkerAsync(jsonConnectionDetails);
        }

        #endregion

        #region Command implementations

        /// <summary>
        /// An ICommnad implementation. This command is used to cancel the changes made in the current Json Schema Designer window.
        /// </summary>
        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// This property defines whether the current Json Schema Designer window has any valid result created as a Json source or not.
        /// </summary>
        public bool HasResult
        {
            // True only after an OK build produced a JsonDataInfo. Cancel leaves the value from
            // the last OK attempt unchanged.
            get { return hasResult; }
        }

        /// <summary>
        /// An ICommand implementation. This command is used to add a new json table schema source in the current window.
        /// </summary>
        public ICommand AddCommand { get; set; }

        /// <summary>
        /// An ICommand implementation. This command is used to apply the changes made in the current Json Shcema Designer window and
        /// returns the result of the Json Dataset construction.
        /// </summary>
        public ICommand OkCommand { get; set; }

        /// <summary>
        /// The command parameter is expected to be the designer window. Any other parameter makes
        /// this a no-op.
        /// </summary>
        private void ExecuteCancelCommand(object parameter)
        {
            var jsonSchemaDesignerView = parameter as Window;
            if (jsonSchemaDesignerView != null)
            {
                jsonSchemaDesignerView.Close();
            }
        }

        private string GenerateDuplicateTableName(string tableName)
        {
            // A missing or blank source name falls back to "JSON Table" as the base name.
            string originalTableName = !string.IsNullOrWhiteSpace(tableName) ? tableName : "JSON Table";
            int asignedCount = jsonTableSchemaSourceCollection.Count;
            // The suffix starts at the current entry count. For example, with one entry the first
            // candidate for "Orders" is "Orders1", and if that name is taken the loop tries
            // "Orders2".
            string resultTableName = originalTableName + asignedCount;

            // Names are compared with ==, so the test is case-sensitive. The loop ends because the
            // collection holds finitely many names.
            while (
                jsonTableSchemaSourceCollection.Any(
                    jsonTableSchema => jsonTableSchema.TableName == resultTableName))
            {
                //// If the given table name is already exist in the collection, we need to increment the count and generate the table name again.
                asignedCount++;
                resultTableName = originalTableName + asignedCount;
            }
            return resultTableName;
        }

        private void ExecuteAddCommand(object parameter)
        {
            // Add does nothing until the initial load has produced a schema.
            if (sourceJsonTable != null && sourceJsonTable.SelectedJsonSchemas != null &&
                sourceJsonTable.SelectedJsonSchemas.Count > 0)
            {
                // A new entry gets the full source schema with a null selection, so everything
                // starts checked.
                var jsonTableSchemaSource = new JsonTableSchemaSource(
                    //// We treat the duplicate name as "TableName + Asigned Count".
                    GenerateDuplicateTableName(sourceJsonTable.TableName),
                    sourceJsonTable.SelectedJsonSchemas, null);
                jsonTableSchemaSource.JsonTableSchemaRemoved += RemoveJsonTableSchema;
                JsonTableSchemaSourceCollection.Add(jsonTableSchemaSource);
            }
        }

        private void ExecuteOkCommand(object parameter)
        {
            // An empty designer ignores OK without any alert.
            if (jsonTableSchemaSourceCollection.Count == 0)
            {
                return;
            }

            // The checks run in order, and only the first failing check shows its alert before
            // returning: blank names, then duplicate names, then empty selections.
            if (
                jsonTableSchemaSourceCollection.Any(
                    jsonTableSchema => string.IsNullOrWhiteSpace(jsonTableSchema.TableName)))
            {
                AlertBox.Show(ResourceWrapper.JsonSchemaDesignerAlertInvalidTableName, MessageBoxButton.OK,
                    MessageBoxResult.OK, MessageBoxImage.Warning);
                return;
            }

            // A pairwise scan that compares each entry with every other entry by reference and
            // then matches names case-sensitively. Two entries both named "Orders" trigger the
            // alert.
            if (
                jsonTableSchemaSourceCollection.Any(
                    jsonTableSchema =>
                        jsonTableSchemaSourceCollection.Any(
                            innerJsonTableSchema =>
                                jsonTableSchema != innerJsonTableSchema &&
                                jsonTableSchema.TableName == innerJsonTableSchema.TableName)))
            {
                AlertBox.Show(ResourceWrapper.JsonSchemaDesignerAlertSameTableName, MessageBoxButton.OK,
                    MessageBoxResult.OK, MessageBoxImage.Warning);
                return;
            }

            // HasValidSelection is false when an entry's select-all node is unchecked.
            if (jsonTableSchemaSourceCollection.Any(jsonTableSchema => !jsonTableSchema.HasValidSelection))
            {
                AlertBox.Show(ResourceWrapper.JsonSchemaDesignerAlertSchemaSelection, MessageBoxButton.OK,
                    MessageBoxResult.OK, MessageBoxImage.Warning);
                return;
            }

            // Cleared before building, so an aborted or failed build leaves HasResult false.
            resultantJsonDataInfo = null;
            hasResult = false;
            // Busy alert shown during the build. Its abort button is wired below, and the
            // completion handler clears IsBusy in every outcome.
            var asyncInProgressAlert = new AlertBox
            {
                WaitingHeaderText = ResourceWrapper.JsonSchemaDesignerCreatingTablesWaitingHeaderText,
                WaitingText = ResourceWrapper.JsonSchemaDesignerCreatingTablesWaitingText,
                IsBusy = true
            };
            var backgroundWorker = new CancelSupportedBackgroundWorker {WorkerSupportsCancellation = true};
            backgroundWorker.DoWork +=
                delegate(object sender, DoWorkEventArgs args)
                {
                    try
                    {
                        // Expects the two-element array built at the end of this method:
                        // connection details first, then the entry collection. Any other shape
                        // leaves Result null, and the completion handler then does nothing and the
                        // window stays open.
                        var jsonTableBuilderParameters = args.Argument as object[];

                        if (jsonTableBuilderParameters != null && jsonTableBuilderParameters.Length == 2)
                        {
                            // Reads each entry's ResultJsonTableInfo, which rebuilds the selected
                            // schema tree from the current check states. A fully checked entry
                            // yields a null selection there.
                            var jsonTableCollection =
                                new ObservableCollection<JsonTableInfo>(
                                    ((ObservableCollection<JsonTableSchemaSource>)
                                        jsonTableBuilderParameters[1]).Select(item => item.ResultJsonTableInfo));

                            var jsonDataInfo = new JsonDataInfo
                            {
                                JsonTableInfoCollection = jsonTableCollection,
                                ResultantJsonTables =
                                    JsonDataProvider.GetJsonTables((JsonConnectionDetails) jsonTableBuilderParameters[0],
                                        jsonTableCollection)
                            };
                            args.Result = jsonDataInfo;
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // The abort button aborts the worker thread, and this handler marks the
                        // run as cancelled so the completion handler skips all result handling.
                        args.Result = null;
                        args.Cancel = true;
                    }
                    catch (Exception exception)
                    {
                        // Other failures are handed back as the result instead of being rethrown,
                        // so the completion handler can report them.
                        args.Result = exception;
                    }
                };
            backgroundWorker.RunWorkerCompleted +=
                delegate(object sender, RunWorkerCompletedEventArgs args)
                {
                    asyncInProgressAlert.IsBusy = false;
                    // A cancelled run leaves the window open and the result empty.
                    if (!args.Cancelled)
                    {
                        var exception = args.Result as Exception;

                        if (exception != null)
                        {
                            // Reports the creation error with the exception's message. The window
                            // stays open so the user can change the tables and try again.
                            AlertBox.Show("DD019",
                                ResourceWrapper.JsonTableCreationErrorMessage, exception.Message, exception,
                                MessageBoxImage.Error);
                        }
                        else
                        {
                            var jsonDataInfo = args.Result as JsonDataInfo;
                            if (jsonDataInfo != null)
                            {
                                // Stores the result and closes the window. The caller then reads
                                // ResultantJsonDataInfo and HasResult.
                                resultantJsonDataInfo = jsonDataInfo;
                                hasResult = true;

                                var jsonSchemaDesignerView = parameter as Window;
                                if (jsonSchemaDesignerView != null)
                                {
                                    jsonSchemaDesignerView.Close();
                                }
                            }
                        }
                    }
                };

            // Abort requests cancellation, aborts the worker, disposes it and forces a garbage
            // collection, in that order.
            asyncInProgressAlert.AbortButton.Click += delegate
            {
                backgroundWorker.CancelAsync();
                backgroundWorker.Abort();
                backgroundWorker.Dispose();
                GC.Collect();
            };
            // Passes the live collection instance, so the worker reads the entries and their check
            // states as they stand while it runs.
            var arguments = new object[] {jsonConnectionDetails, jsonTableSchemaSourceCollection};
            backgroundWorker.RunWorkerAsync(arguments);
        }

        #endregion
    }

    /// <summary>
    /// This view model provides the functionality to hold the source of a single json table schema.
    /// </summary>
    public class JsonTableSchemaSource : ViewModelBase
    {
        #region Private fields

        /// <summary>
        /// Holds the select-all root once SetJsonSchemaSources has built the tree. It stays empty
        /// when the source has no schemas.
        /// </summary>
        private readonly ObservableCollection<JsonCustomSchemaSource> jsonCustomSchemaSources =
            new ObservableCollection<JsonCustomSchemaSource>();

        private string tableName;
        /// <summary>
        /// Written only by the root's selection-changed handler, and false until that handler runs.
        /// </summary>
        private bool hasValidSelection;
        /// <summary>
        /// Starts collapsed, and the designer's collection-change handler switches it.
        /// </summary>
        private Visibility tableRemoveIconVisibility = Visibility.Collapsed;

        #endregion

        #region Public properties

        /// <summary>
        /// Raised by RemoveTableSchemaCommand with this entry as the sender. The designer
        /// subscribes to it to remove the entry.
        /// </summary>
        internal event NotifyJsonTableSchemaRemoved JsonTableSchemaRemoved;

        public Visibility TableRemoveIconVisibility
        {
            get { return tableRemoveIconVisibility; }
            set
            {
                tableRemoveIconVisibility = value;
                OnPropertyChanged("TableRemoveIconVisibility");
            }
        }

        /// <summary>
        /// An ICommand property through which the given table schema can be removed from the collection.
        /// </summary>
        public ICommand RemoveTableSchemaCommand { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// This method accepts complete Json schema infos and corresponding selected schema infos.
        /// Using this information, schema information is populated and the selection states are updated appropriately.
        /// </summary>
        /// <param name="itemsSource">Complete schema info, which is available in the connection source.</param>
        /// <param name="selectedJsonSchemas">Selected schema info.</param>
        public JsonTableSchemaSource(string tableName, ObservableCollection<JsonSchemaInfo> itemsSource,
            ObservableCollection<JsonSchemaInfo> selectedJsonSchemas)
        {
            RemoveTableSchemaCommand = new RelayCommand(ExecuteRemoveTableSchemaCommand);
            TableName = tableName;
            // Builds the check tree and then applies the saved selection. A null or empty
            // selection checks everything.
            SetJsonSchemaSources(itemsSource, selectedJsonSchemas);
        }

        #endregion

        #region Private methods

        private void ExecuteRemoveTableSchemaCommand(object parameter)
        {
            // With no subscriber the remove command does nothing.
            if (JsonTableSchemaRemoved != null)
                JsonTableSchemaRemoved(this);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// This property holds the table name.
        /// </summary>
        public string TableName
        {
            get { return tableName; }
            set
            {
                tableName = value;
                OnPropertyChanged("TableName");
            }
        }

        /// <summary>
        /// This property holds the collection of Json schema structure which will be represented in the Json Schema Designer View.
        /// </summary>
        public ObservableCollection<JsonCustomSchemaSource> JsonCustomSchemaSources
        {
            get { return jsonCustomSchemaSources; }
        }

        /// <summary>
        /// This property returns the ResultantJsonTableInfo after constructing the Json schema names based on the user selection.
        /// </summary>
        public JsonTableInfo ResultJsonTableInfo
        {
            // A new JsonTableInfo is built on each read from the current check states, so later
            // changes in the view are reflected.
            get { return new JsonTableInfo {TableName = TableName, SelectedJsonSchemas = GetSelectedJsonSchema()}; }
        }

        /// <summary>
        /// This property holds a true value when there is at least one valid selection from the Json Schema selection view.
        /// </summary>
        public bool HasValidSelection
        {
            get { return hasValidSelection; }
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Copies one schema node and, recursively, its whole subtree into the check tree, to the
        /// same depth as the source schema.
        /// </summary>
        private static JsonCustomSchemaSource GetJsonSchemaSource(JsonSchemaInfo jsonSchemaInfo)
        {
            var jsonCustomSchemaSource = new JsonCustomSchemaSource
            {
                SchemaName = jsonSchemaInfo.SchemaName,
                SchemaType = jsonSchemaInfo.SchemaType,
                FiniteArraySchemaType = jsonSchemaInfo.FiniteArraySchemaType,
                InnerArrayCount = jsonSchemaInfo.InnerArrayCount,
                ValueType = jsonSchemaInfo.ValueType,
                IsAnonymousSchema = jsonSchemaInfo.IsAnonymousSchema
            };

            foreach (JsonSchemaInfo childSchema in jsonSchemaInfo.ChildSchemas)
            {
                jsonCustomSchemaSource.ChildSchemas.Add(GetJsonSchemaSource(childSchema));
            }
            return jsonCustomSchemaSource;
        }

        /// <summary>
        /// Keeps every node whose check state is not false, along with its filtered children. An
        /// unchecked node drops its whole subtree. For example, a parent that is not false, with
        /// child A checked and child B unchecked, yields the parent holding only A.
        /// </summary>
        private static ObservableCollection<JsonSchemaInfo> GetSelectedJsonSchemas(
            ObservableCollection<JsonCustomSchemaSource> selectedJsonSchemaSources)
        {
            var resultantJsonSchemaInfo = new ObservableCollection<JsonSchemaInfo>();
            foreach (JsonCustomSchemaSource selectedJsonSchema in selectedJsonSchemaSources)
            {
                if (selectedJsonSchema.IsSchemaChecked != false)
                {
                    var filteredJsonSchemaInfo = new JsonSchemaInfo
                    {
                        SchemaName = selectedJsonSchema.SchemaName,
                        SchemaType = selectedJsonSchema.SchemaType,
                        FiniteArraySchemaType = selectedJsonSchema.FiniteArraySchemaType,
                        InnerArrayCount = selectedJsonSchema.InnerArrayCount,
                        ValueType = selectedJsonSchema.ValueType,
                        IsAnonymousSchema = selectedJsonSchema.IsAnonymousSchema
                    };

                    ObservableCollection<JsonSchemaInfo> filteredChildSchemas =
                        GetSelectedJsonSchemas(selectedJsonSchema.ChildSchemas);
                    foreach (JsonSchemaInfo filteredChildSchema in filteredChildSchemas)
                    {
                        filteredJsonSchemaInfo.ChildSchemas.Add(filteredChildSchema);
                    }
                    resultantJsonSchemaInfo.Add(filteredJsonSchemaInfo);
                }
            }
            return resultantJsonSchemaInfo;
        }

        /// <summary>
        /// Matches nodes by SchemaName at each level, and FirstOrDefault takes the first selected
        /// node with that name. Two leaves are checked, two parents are matched recursively, and a
        /// leaf paired with a parent or an unmatched name stays unchecked.
        /// </summary>
        private static void SetJsonSchemasSelectionStates(ObservableCollection<JsonCustomSchemaSource> sourceJsonSchemas,
            ObservableCollection<JsonSchemaInfo> selectedJsonSchemas)
        {
            foreach (JsonCustomSchemaSource sourceJsonSchema in sourceJsonSchemas)
            {
                JsonSchemaInfo selectedJsonSchema =
                    selectedJsonSchemas.FirstOrDefault(
                        tempSelectedJsonSchema => tempSelectedJsonSchema.SchemaName == sourceJsonSchema.SchemaName);

                if (selectedJsonSchema != null)
                {
                    if (!sourceJsonSchema.HasChild && !selectedJsonSchema.HasChild)
                    {
                        sourceJsonSchema.IsSchemaChecked = true;
                    }
                    else if (sourceJsonSchema.HasChild && selectedJsonSchema.HasChild)
                    {
                        SetJsonSchemasSelectionStates(sourceJsonSchema.ChildSchemas, selectedJsonSchema.ChildSchemas);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null both for an empty tree and for a fully checked root, so null means all
        /// schemas. Otherwise it returns the filtered children of the root. SetJsonSchemaSources
        /// adds the select-all node as the item here, so First finds it.
        /// </summary>
        private ObservableCollection<JsonSchemaInfo> GetSelectedJsonSchema()
        {
            return JsonCustomSchemaSources.Count > 0
                ? JsonCustomSchemaSources.First(item => item.IsInternalAllSchema).IsSchemaChecked != true
                    ? GetSelectedJsonSchemas(
                        JsonCustomSchemaSources.First(item => item.IsInternalAllSchema).ChildSchemas)
                    : null
                : null;
        }

        /// <summary>
        /// Only the select-all node's state counts. Any state other than false, such as a partly
        /// checked tree, is a valid selection.
        /// </summary>
        private void RootSchema_JsonSchemaSelectionChanged(object sender)
        {
            var jsonSchemaSelection = sender as JsonCustomSchemaSource;
            if (jsonSchemaSelection != null && jsonSchemaSelection.IsInternalAllSchema)
            {
                hasValidSelection = !(jsonSchemaSelection.IsSchemaChecked == false);
            }
        }

        /// <summary>
        /// A null or empty saved selection checks the root and so selects every schema. Otherwise
        /// only the names that match are checked, below the root.
        /// </summary>
        private void SetJsonSchemasSelectionStates(ObservableCollection<JsonSchemaInfo> selectedJsonSchemas)
        {
            if (JsonCustomSchemaSources.Count > 0)
            {
                JsonCustomSchemaSource sourceSelectAllSchema =
                    JsonCustomSchemaSources.First(item => item.IsInternalAllSchema);

                if (selectedJsonSchemas != null && selectedJsonSchemas.Count > 0)
                {
                    SetJsonSchemasSelectionStates(sourceSelectAllSchema.ChildSchemas, selectedJsonSchemas);
                }
                else
                {
                    sourceSelectAllSchema.IsSchemaChecked = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch. With a null or empty source the collection stays empty,
        /// ResultJsonTableInfo carries a null selection, and HasValidSelection stays false.
        /// </summary>
        private void SetJsonSchemaSources(ObservableCollection<JsonSchemaInfo> itemsSource,
            ObservableCollection<JsonSchemaInfo> selectedJsonSchemas)
        {
            JsonCustomSchemaSources.Clear();
            if (itemsSource != null && itemsSource.Count > 0)
            {
                var sourceSelectAllSchema = new JsonCustomSchemaSource
                {
                    SchemaName = ResourceWrapper.JsonSchemaDesignerSelectAllText,
                    IsInternalAllSchema = true
                };
                // Subscribed before the selection is applied, so the check state set during
                // construction can update hasValidSelection.
                sourceSelectAllSchema.JsonSchemaSelectionChanged += RootSchema_JsonSchemaSelectionChanged;

                foreach (var jsonSchemaInfo in itemsSource)
                {
                    sourceSelectAllSchema.ChildSchemas.Add(GetJsonSchemaSource(jsonSchemaInfo));
                }

                JsonCustomSchemaSources.Add(sourceSelectAllSchema);
                // Runs after the root is in the collection, because the restore looks the root up
                // there.
                SetJsonSchemasSelectionStates(selectedJsonSchemas);
            }
        }

        #endregion
    }
}
