/*
 * Loads table and column schema information for the data source wizard's connect step, and decides
 * whether a reconnect can keep an existing dashboard data source. CheckSchemainfoExists fetches
 * schema synchronously, choosing a loader by connection type. It then either matches the result
 * against the data source's existing tree-view tables or revalidates its saved query, asking the
 * user through a Yes/No alert when something would change. ConnectSqlServer,
 * ConnectPostgresqlServer and ConnectOdbcServer share one pattern on a cancellable background
 * worker: show a waiting box, read schema off the UI thread, then store SchemaInfoCollection,
 * publish a PubSubDataConnectionEvent and close the wizard. All three reuse the _backGroundWorker
 * and WaitingBox members, so a new connect is refused while the waiting box is still busy.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    #region Namespace

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.Helpers;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.Modules;
    using DashboardApplication.ViewModel;
    using DashboardApplication.Views.UserControls;
    using Newtonsoft.Json;
    using Prism.Events;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Helpers;
    using Syncfusion.Dashboard.Base.Data.RestApi;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;
    #endregion

    #region DataSourceWizardViewModel

    /// <summary>
    /// Represents the ViewModel for DataSource Wizard.
    /// </summary>
    public partial class DataSourceWizardViewModel : DependencyObject, INotifyPropertyChanged, IDisposable
    {
        #region Methods

        /// <summary>
        /// Back command execution for webconnector back click navigate to Datasource page
        /// </summary>
        /// <param name="sender">Back click sender object</param>
        private void BackCommandExecuted(object sender)
        {
            //showing next button
            WebDataConnectorViewModel.IsConnect = true;
            // Together with IsConnect set above, shows the Basic/OAuth Next button again and
            // resets ConnectionMode to the Next button text, putting the web connector back in its
            // pre-connect state after Back is clicked.
            WebDataConnectorViewModel.BasicAndOAuthNextVisibility = Visibility.Visible;
            ConnectionMode = ResourceWrapper.DataSourceWizardWindowNextButtonContent;
        }

        /// <summary>
        /// Method to check schema info already exists or not
        /// </summary>
        /// <param name="datasource">DataSource object</param>
        /// <param name="dataDesignViewModel">DataDesignViewModel object</param>
        /// <returns>Boolean</returns>
        public bool CheckSchemainfoExists(DataSource datasource, DataDesignViewModel dataDesignViewModel)
        {
            // Starts as an empty list, so a connection type matched by none of the cases below
            // reaches the comparison with no schema entries.
            List<SchemaInfo> schemaInfo = new List<SchemaInfo>();
            // Picks the schema loader from the stored data source's connection type. The six
            // relational providers share one PopulateSchemaInformation call.
            switch (dataSource.ConnectionProperties.ConnectionType)
            {
                case ConnectionProviderType.OleDbConneciton:
                case ConnectionProviderType.SQLConnection:
                case ConnectionProviderType.ODBCConnection:
                case ConnectionProviderType.MySQL:
                case ConnectionProviderType.SQLPostgreSQL:
                case ConnectionProviderType.Oracle:
                    // Relational providers pass OdbcDbmsType.None. The DSN case below passes the
                    // DBMS type chosen in the ODBC view model instead.
                    schemaInfo = PopulateSchemaInformation(ConnectionString, dataSource.ConnectionProperties.ConnectionType, OdbcDbmsType.None, true, (Application.Current.MainWindow as MainWindow).ViewModel.User);
                    break;
                case ConnectionProviderType.OdbcDsnConnection:
                    schemaInfo = PopulateSchemaInformation(ConnectionString, ConnectionProviderType.OdbcDsnConnection, OdbcViewModel.SelectedDbmsType, true, (Application.Current.MainWindow as MainWindow).ViewModel.User);
                    break;
                case ConnectionProviderType.CSVConnection:
                    // The file path is taken as the part of the connection string before the first
                    // ';', so "sales.csv;x" gives ".csv". This branch reads its result from
                    // _tableSchemaInfos after PopulateFiles has run.
                    var extension = Path.GetExtension(this.ConnectionString.Split(';')[0]);
                    PopulateFiles(extension, null, ConnectionString);
                    schemaInfo = _tableSchemaInfos;
                    break;
                case ConnectionProviderType.SQLite:
                    // PopulateSchema must run before ListOfSchema is read, or the list holds
                    // nothing from this connection.
                    SqliteSchemaInfoHelper sqLiteSchemaInfoHelper = new SqliteSchemaInfoHelper(ConnectionString, true, (Application.Current.MainWindow as MainWindow).ViewModel.User);
                    sqLiteSchemaInfoHelper.PopulateSchema();
                    schemaInfo = sqLiteSchemaInfoHelper.ListOfSchema;
                    break;
                case ConnectionProviderType.BiDirectional:
                case ConnectionProviderType.Cube:
                    // Bidirectional and cube sources share the generated cube schema. Note that
                    // the table comparison below skips only the Cube type, not BiDirectional.
                    schemaInfo = GenerateCubeSchema();
                    break;
                case ConnectionProviderType.Rest:
                    // Builds a new set of REST parameters from the web connector's current fields.
                    // Resource type, screen name and the two parameter flags come instead from the
                    // data source's saved connection parameters.
                    ConnectionParameters parameter = new ConnectionParameters();
                    parameter.Url = this.WebDataConnectorViewModel.Rest;
                    parameter.UserName = this.WebDataConnectorViewModel.UserName;
                    parameter.Password = this.WebDataConnectorViewModel.Password;
                    parameter.AzureAccessKey = this.WebDataConnectorViewModel.AzureAccessKey;
                    parameter.AuthenticationType = this.WebDataConnectorViewModel.AuthenticationType;
                    parameter.AccessToken = WebDataConnectorViewModel.AccessToken;
                    parameter.RefreshToken = WebDataConnectorViewModel.RefreshToken;
                    parameter.WebResourcesTypes = datasource.ConnectionProperties.ConnectionParameters.WebResourcesTypes;
                    parameter.ScreenName = datasource.ConnectionProperties.ConnectionParameters.ScreenName;
                    parameter.ClientID = this.WebDataConnectorViewModel.ClientID;
                    parameter.ClientSecret = this.WebDataConnectorViewModel.ClientSecret;
                    parameter.OAuthRedirectURL = this.WebDataConnectorViewModel.OAuthRedirectURL;
                    parameter.TokenName = this.WebDataConnectorViewModel.TokenName;
                    parameter.IsParameterized = datasource.ConnectionProperties.ConnectionParameters.IsParameterized;
                    parameter.RequestType = this.WebDataConnectorViewModel.RequestType;
                    parameter.AcceptType = this.WebDataConnectorViewModel.AcceptType;
                    parameter.IsParameterQuery = datasource.ConnectionProperties.ConnectionParameters.IsParameterQuery;
                    parameter.RawValue = this.WebDataConnectorViewModel.RawValue;
                    // Both lists are emptied before copying, so only the web connector's current
                    // headers and query parameters are sent.
                    parameter.Headers.Clear();
                    parameter.ParametersQueryList.Clear();
                    if (this.WebDataConnectorViewModel.Headers != null && this.WebDataConnectorViewModel.Headers.Count > 0)
                    {
                        // Adds a Clone() of each header pair. This is skipped when the web
                        // connector's list is null or empty.
                        foreach (NameValuePair pair in this.WebDataConnectorViewModel.Headers)
                        {
                            parameter.Headers.Add(pair.Clone());
                        }
                    }

                    if (this.WebDataConnectorViewModel.ParameterQueryList != null && this.WebDataConnectorViewModel.ParameterQueryList.Count > 0)
                    {
                        // Same copy for query parameters, with the same null and empty guard.
                        foreach (NameValuePair pair in this.WebDataConnectorViewModel.ParameterQueryList)
                        {
                            parameter.ParametersQueryList.Add(pair.Clone());
                        }
                    }

                    RestApiServer restApiServer = new RestApiServer();
                    // The fetch runs on a thread-pool task. OAuth 2.0 bearer requests go through
                    // the web connector view model and all others through this RestApiServer, and
                    // the matching HasError flag is checked after the fetch.
                    Task<string> task = Task.Run(() =>
                    {
                        if (parameter.AuthenticationType == (int)Syncfusion.Dashboard.Base.Data.RestApi.AuthenticationType.OAuth20Bearer)
                        {
                            return WebDataConnectorViewModel.GetResultForOAuth(parameter);
                        }
                        else
                        {
                            return restApiServer.GetResult(parameter);
                        }
                    });
                    string data = string.Empty;
                    try
                    {
                        // Reading Result blocks this thread until the fetch ends. A fault inside
                        // the task is raised here as an AggregateException and lands in the catch
                        // below.
                        data = task.Result;
                        // A response that is not valid JSON is treated as a JSON-encoded string
                        // and unwrapped to its text. A failure here is also caught below.
                        if (!WebDataConnectorViewModel.IsValidJson(data))
                        {
                            data = JsonConvert.DeserializeObject<string>(data);
                        }

                        // Checks the error flag on whichever object did the fetch. On error, data
                        // holds the message text, which is shown before returning false.
                        if ((parameter.AuthenticationType != (int)Syncfusion.Dashboard.Base.Data.RestApi.AuthenticationType.OAuth20Bearer && restApiServer.HasError) || (parameter.AuthenticationType == (int)Syncfusion.Dashboard.Base.Data.RestApi.AuthenticationType.OAuth20Bearer && WebDataConnectorViewModel.HasError))
                        {
                            AlertBox.Show(data, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in fetching or decoding is logged, reported with a generic
                        // fetch alert, and rejects the reconnect.
                        ExceptionLog.WriteExceptionLog(ex);
                        AlertBox.Show(
                        ResourceWrapper.WebConnectionDataFetchingErrorAlert,
                        MessageBoxButton.OK,
                        MessageBoxImage.Information,
                        MessageBoxResult.None,
                        MessageBoxOptions.None);
                        return false;
                    }

                    // Falls back to an empty URL when no web connector view model is present.
                    var url = this.WebDataConnectorViewModel != null ? this.WebDataConnectorViewModel.Rest : string.Empty;
                    // When schema generation fails and only the JSON schema is being edited,
                    // publishes EditJsonSchemaEvent with this view model. Either way, the schema
                    // is then read from SchemaInfoCollection.
                    if (!this.TryToGenerateJsonTableSchemaInformation(false, data, url) && IsEditingJsonSchemaOnly)
                    {
                        iEventAggregator.GetEvent<EditJsonSchemaEvent>().Publish(this);
                    }
                    schemaInfo = SchemaInfoCollection;
                    break;
            }

            // Table-mode check for every non-cube type. It compares the new connection, taken from
            // the wizard's ConnectionType and ConnectionString, against the tables already stored
            // in the data source.
            if (dataDesignViewModel.DataSourceWizardViewModel.ConnectionType != ConnectionProviderType.Cube && !dataSource.ConnectionProperties.IsQueryMode)
            {               
                // Cleared first so SelectedTables does not keep tables from an earlier check when
                // the table test below fails.
                dataDesignViewModel.SelectedTables = new List<SchemaInfo>();
                List<SchemaInfo> newListofschema = dataDesignViewModel.GetNewTableSchemaInformation(dataSource, dataDesignViewModel.DataSourceWizardViewModel.ConnectionType, false, dataDesignViewModel.DataSourceWizardViewModel.ConnectionString, datasource.ConnectionProperties.OdbcDbmsServerType, schemaInfo);

                // Every existing tree-view header must match some new table's ColumnName. With
                // existing Orders and Customers but only Orders in the new list, this is false and
                // the warning below is shown. An empty TreeViewSchemaInfo passes.
                if (dataSource.TreeViewSchemaInfo.All(item => newListofschema.Any(newTable=> newTable.ColumnName == item.Header)))
                {
                    // All tables are still present, so field-level differences are collected. The
                    // removed fields are then checked for broken table relations.
                    List<FieldInfo> removedFieldNameList = DataDesignViewModel.CompareReconnectedTableInformation(dataSource, newListofschema, dataDesignViewModel.DataSourceWizardViewModel.ConnectionType, dataDesignViewModel.OdbcDbmsServerType);
                    bool isTableRelationDeleted = DataDesignViewModel.CheckTableRelation(dataSource, removedFieldNameList);
                    dataDesignViewModel.SelectedTables = newListofschema;
                    // The user is prompted only when a field was removed or a relation was lost;
                    // otherwise the reconnect is accepted without a prompt.
                    if (removedFieldNameList.Count > 0 || isTableRelationDeleted)
                    {
                        // No rejects the reconnect and Yes accepts it, even though fields will be
                        // dropped.
                        if (dataDesignViewModel.iAlertBoxService.Show(ResourceWrapper.ReconnectTableToDifferentType, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.No)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // At least one existing table is missing from the new source, so the warning
                    // is always shown and the user's answer decides the result.
                    if (dataDesignViewModel.iAlertBoxService.Show(ResourceWrapper.ReconnectTableToDifferentType, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else if (dataSource.ConnectionProperties.IsQueryMode)
            {
                // The saved query is revalidated only when the connection type is unchanged. A
                // query-mode source whose type changed falls through to return true with no check.
                if (dataSource.ConnectionProperties.ConnectionType == dataDesignViewModel.DataSourceWizardViewModel.ConnectionType)
                {
                    string queryText = dataSource.ConnectionProperties.QueryText;
                    ObservableCollection<QueryParameters> queryParameters = (datasource.ConnectionProperties).QueryParameters;
                    List<DashboardParameter> dataSourceParameters = datasource.DashboardParameters;
                    dataDesignViewModel.ConnectionType = dataDesignViewModel.DataSourceWizardViewModel.ConnectionType;
                    // A new RelationalEngine gets the saved ConnectionOption before validation,
                    // replacing whatever engine the design view model held.
                    dataDesignViewModel.DataEngine = new RelationalEngine();
                    dataDesignViewModel.DataEngine.ConnectionOption = datasource.ConnectionProperties.ConnectionOption;
                    // Runs the saved query text, parameters and dashboard parameters against the
                    // new connection. A non-empty return is treated as a change that needs the
                    // user's confirmation.
                    string schemaVal = dataDesignViewModel.CheckValidQueryForReconnect(queryText, queryParameters, dataSourceParameters, dataDesignViewModel.DataSourceWizardViewModel.ConnectionString, dataDesignViewModel.DataSourceWizardViewModel.ConnectionType, dataDesignViewModel.OdbcDbmsServerType);
                    if (!string.IsNullOrEmpty(schemaVal))
                    {
                        // Yes accepts the reconnect despite the change; No rejects it.
                        if (dataDesignViewModel.iAlertBoxService.Show(ResourceWrapper.ReconnectTableToDifferentType, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Yes)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            // Reached for cube sources in table mode, for query mode with a changed type, and for
            // queries that validated with an empty result.
            return true;
        }

        /// <summary>
        /// Connects to SQL Server without blocking the UI. Schema is read on a background worker
        /// while a waiting box with an abort button is shown. On success the schema is published to
        /// subscribers, a reconnect is recorded as an edit, and the wizard is closed.
        /// </summary>
        [SuppressMessage(
           "Microsoft.Design", 
           "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ConnectSqlServer(object sender)
        {
            try
            {
                // A fresh worker supporting cancellation is stored in the shared field, which the
                // abort handler and DoWork read.
                _backGroundWorker = new CancelSupportedBackgroundWorker() { WorkerSupportsCancellation = true };
                // Ignores the request while an earlier connect's waiting box is still busy.
                if (WaitingBox != null && WaitingBox.IsBusy)
                {
                    return;
                }
                WaitingBox = new AlertBox()
                {
                    WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataSourceConnect,
                    WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect
                };

                // Abort requests cancellation, then aborts and disposes the worker. DoWork has a
                // ThreadAbortException catch for this path.
                WaitingBox.AbortButton.Click += (obj, args) =>
                    {
                        _backGroundWorker.CancelAsync();
                        _backGroundWorker.Abort();
                        _backGroundWorker.Dispose();
                    };

                // Marked busy before the worker starts, so a second click is rejected by the guard
                // above.
                WaitingBox.IsBusy = true;
                _backGroundWorker.DoWork += (obj, args) =>
                {
                    try
                    {
                        // The connection string arrives as the worker argument captured when the
                        // worker was started, so later edits to ConnectionString do not affect
                        // this fetch.
                        string connectionString = (string)args.Argument;
                        args.Result = PopulateSchemaInformation(connectionString, ConnectionProviderType.SQLConnection, OdbcDbmsType.None, true, User);
                        // Cancellation is only checked after the schema read returns. A cancel
                        // request does not stop the read, but it marks the result as cancelled so
                        // it is discarded.
                        if (_backGroundWorker.CancellationPending)
                        {
                            args.Cancel = true;
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // DoWork runs off the UI thread, so the waiting box is hidden through the
                        // Dispatcher.
                        this.Dispatcher.Invoke(
                         new Action(() =>
                         {
                             WaitingBox.IsBusy = false;
                         }),
                         System.Windows.Threading.DispatcherPriority.Background);
                        args.Cancel = true;
                    }
                    catch (Exception ex)
                    {
                        this.Dispatcher.Invoke(
                        new Action(() =>
                        {
                            WaitingBox.IsBusy = false;
                        }),
                        System.Windows.Threading.DispatcherPriority.Background);
                        // Logs and reports the failure, then marks the run cancelled so the
                        // completion handler does not read a missing result.
                        ExceptionLog.WriteExceptionLog(ex);
                        AlertBox.Show(ex, MessageBoxImage.Error);
                        args.Cancel = true;
                        this.Dispatcher.Invoke(
                        new Action(() =>
                        {
                            // Returns keyboard focus to the wizard window passed as sender. If
                            // sender is not a DataSourceWizard, the cast yields null.
                            Keyboard.Focus(sender as DataConnection.Views.DataSourceWizard);
                        }),
                        System.Windows.Threading.DispatcherPriority.Background);
                    }
                };

                // For a cancelled run, only the waiting box is hidden. Reading args.Result in that
                // case would throw, which is why it is read only after this check.
                _backGroundWorker.RunWorkerCompleted += (obj, args) =>
                    {
                        if (args.Cancelled)
                        {
                            WaitingBox.IsBusy = false;
                            return;
                        }
                        // The worker result is the schema list from PopulateSchemaInformation,
                        // stored for the data connection event.
                        SchemaInfoCollection = (List<SchemaInfo>)args.Result;
                        WaitingBox.IsBusy = false;
                        // An empty schema leaves the wizard open with an error alert and publishes
                        // nothing.
                        if (SchemaInfoCollection.Count == 0)
                        {
                            AlertBox.Show(ResourceWrapper.DataSourceAlertZeroTable,
                           ResourceWrapper.AlertBoxError,
                           MessageBoxButton.OK, MessageBoxImage.Error,
                           MessageBoxResult.OK,
                           MessageBoxOptions.None);
                            return;
                        }
                        // Tells subscribers about the new connection. ForceRefresh is set from
                        // IsReconnect, so a reconnect forces a refresh.
                        iEventAggregator.GetEvent<PubSubDataConnectionEvent>().Publish(
                  new DataConnectionEventArgs()
                  {
                      ForceRefresh = IsReconnect,
                      NewConnectionString = ConnectionString,
                      NewConnectionType = ConnectionType,
                      NewOdbcDbmsType = OdbcDbmsType.None,
                      SchemaInfoCollection = SchemaInfoCollection
                  });
                        (Application.Current.MainWindow as MainWindow).ViewModel.IsEdited = IsReconnect;
                        // IsEdited mirrors IsReconnect. On a reconnect, the data source's engine
                        // name is added to EditedDataSourceNames, and the collection is created
                        // first if it is null.
                        if ((Application.Current.MainWindow as MainWindow).ViewModel.IsEdited)
                        {
                            (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames = (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames == null ? new ObservableCollection<string>() : (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames;
                            // The Contains check keeps each data source name in the list only
                            // once.
                            if (!(Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames.Contains(RdbDictionary[DataSourceName].DataEngine.DataSourceName))
                                (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames.Add(RdbDictionary[DataSourceName].DataEngine.DataSourceName);
                        }
                        // Setting IsClose is the last step and is reached only after a non-empty
                        // schema was published.
                        this.IsClose = true;
                    };
                // Starts the worker with the current ConnectionString as its argument.
                _backGroundWorker.RunWorkerAsync(ConnectionString);
            }
            catch (Exception ex)
            {
                // Handles failures while setting up or starting the worker: hides the waiting box,
                // logs, shows the message with OK/Cancel, and restores focus to the wizard.
                WaitingBox.IsBusy = false;
                ExceptionLog.WriteExceptionLog(ex);
                AlertBox.Show(ex.Message, ResourceWrapper.AlertBoxError,
                  MessageBoxButton.OKCancel,
                  MessageBoxImage.Error,
                  MessageBoxResult.OK,
                  MessageBoxOptions.None);
                this.Dispatcher.Invoke(
                       new Action(() =>
                       {
                           Keyboard.Focus(sender as DataConnection.Views.DataSourceWizard);
                       }),
                       System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Same background connect flow as the SQL Server one, but for PostgreSQL. It also treats
        /// an abort that arrives wrapped in another exception as a cancel.
        /// </summary>
        [SuppressMessage(
           "Microsoft.Design",
           "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ConnectPostgresqlServer(object sender)
        {
            try
            {
                // Each call creates a cancellable worker in the shared field, read by the abort
                // handler and DoWork.
                _backGroundWorker = new CancelSupportedBackgroundWorker() { WorkerSupportsCancellation = true };
                // Ignores the request while a previous connect is still showing its waiting box.
                if (WaitingBox != null && WaitingBox.IsBusy)
                {
                    return;
                }
                WaitingBox = new AlertBox()
                {
                    WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataSourceConnect,
                    WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect
                };

                // Abort cancels, aborts and disposes the worker; the abort surfaces as an
                // exception handled in DoWork.
                WaitingBox.AbortButton.Click += (obj, args) =>
                {
                    _backGroundWorker.CancelAsync();
                    _backGroundWorker.Abort();
                    _backGroundWorker.Dispose();
                };

                WaitingBox.IsBusy = true;
                _backGroundWorker.DoWork += (obj, args) =>
                {
                    try
                    {
                        string connectionString = (string)args.Argument;
                        // Reads PostgreSQL schema with the connection string passed as the worker
                        // argument.
                        args.Result = PopulateSchemaInformation(connectionString, ConnectionProviderType.SQLPostgreSQL, OdbcDbmsType.None, true, User);
                        // Cancellation is only noticed after the read finishes, and causes the
                        // result to be discarded.
                        if (_backGroundWorker.CancellationPending)
                        {
                            args.Cancel = true;
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // Hidden through the Dispatcher because this handler runs on the worker
                        // thread.
                        this.Dispatcher.Invoke(
                        new Action(() =>
                        {
                            WaitingBox.IsBusy = false;
                        }),
                        System.Windows.Threading.DispatcherPriority.Background);
                        args.Cancel = true;
                    }
                    catch (Exception ex)
                    {
                        // This will handle the Thread abort exception at 
                        // subsequent npgsql execution
                        if (ex.InnerException is System.Threading.ThreadAbortException)
                        {
                            this.Dispatcher.Invoke(
                            new Action(() =>
                            {
                                WaitingBox.IsBusy = false;
                            }),
                            System.Windows.Threading.DispatcherPriority.Background);
                            // Returning here skips the logging and alert in the else branch, so an
                            // abort stays silent.
                            args.Cancel = true;
                            return;
                        }
                        else
                        {
                            this.Dispatcher.Invoke(
                            new Action(() =>
                            {
                                WaitingBox.IsBusy = false;
                            }),
                            System.Windows.Threading.DispatcherPriority.Background);
                            ExceptionLog.WriteExceptionLog(ex);
                            // Other failures are logged and shown as the exception message with
                            // OK/Cancel, then marked cancelled so completion does nothing more.
                            AlertBox.Show(ex.Message, ResourceWrapper.AlertBoxError,
                              MessageBoxButton.OKCancel,
                              MessageBoxImage.Error,
                              MessageBoxResult.OK,
                              MessageBoxOptions.None);
                            args.Cancel = true;
                            this.Dispatcher.Invoke(
                            new Action(() =>
                            {
                                // Gives keyboard focus back to the wizard window, when sender is a
                                // DataSourceWizard.
                                Keyboard.Focus(sender as DataConnection.Views.DataSourceWizard);
                            }),
                            System.Windows.Threading.DispatcherPriority.Background);
                        }
                    }
                };

                _backGroundWorker.RunWorkerCompleted += (obj, args) =>
                {
                    // A cancelled run only hides the waiting box; Result is not read.
                    if (args.Cancelled)
                    {
                        WaitingBox.IsBusy = false;
                        return;
                    }
                    SchemaInfoCollection = (List<SchemaInfo>)args.Result;
                    WaitingBox.IsBusy = false;
                    // No tables found: show an error and keep the wizard open.
                    if (SchemaInfoCollection.Count == 0)
                    {
                        AlertBox.Show(ResourceWrapper.DataSourceAlertZeroTable,
                       ResourceWrapper.AlertBoxError,
                       MessageBoxButton.OK, MessageBoxImage.Error,
                       MessageBoxResult.OK,
                       MessageBoxOptions.None);
                        return;
                    }
                    // Publishes the new PostgreSQL connection with OdbcDbmsType.None. ForceRefresh
                    // is set from IsReconnect.
                    iEventAggregator.GetEvent<PubSubDataConnectionEvent>().Publish(
              new DataConnectionEventArgs()
              {
                  ForceRefresh = IsReconnect,
                  NewConnectionString = ConnectionString,
                  NewConnectionType = ConnectionType,
                  NewOdbcDbmsType = OdbcDbmsType.None,
                  SchemaInfoCollection = SchemaInfoCollection
              });
                    (Application.Current.MainWindow as MainWindow).ViewModel.IsEdited = IsReconnect;
                    // A reconnect is recorded by adding the data source name to
                    // EditedDataSourceNames at most once.
                    if ((Application.Current.MainWindow as MainWindow).ViewModel.IsEdited)
                    {
                        (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames = (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames == null ? new ObservableCollection<string>() : (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames;
                        if (!(Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames.Contains(RdbDictionary[DataSourceName].DataEngine.DataSourceName))
                            (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames.Add(RdbDictionary[DataSourceName].DataEngine.DataSourceName);
                    }
                    // Closes the wizard only after a successful publish.
                    this.IsClose = true;
                };
                _backGroundWorker.RunWorkerAsync(ConnectionString);
            }
            catch (Exception ex)
            {
                // Setup or start failures: hide the waiting box, log, alert, and restore focus.
                WaitingBox.IsBusy = false;
                ExceptionLog.WriteExceptionLog(ex);
                AlertBox.Show(ex.Message, ResourceWrapper.AlertBoxError,
                    MessageBoxButton.OKCancel,
                    MessageBoxImage.Error,
                    MessageBoxResult.OK,
                    MessageBoxOptions.None);
                this.Dispatcher.Invoke(
                       new Action(() =>
                       {
                           Keyboard.Focus(sender as DataConnection.Views.DataSourceWizard);
                       }),
                       System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Same background connect flow for ODBC. It first checks the connection string, passes the
        /// selected DBMS type through to schema loading and the published event, and hands an
        /// ExcelPasswordBox to the loader.
        /// </summary>
        [SuppressMessage(
           "Microsoft.Design",
           "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ConnectOdbcServer(object sender)
        {
            // Returns without connecting when ValidateConnectionString(false) returns true.
            if (OdbcViewModel.ValidateConnectionString(false))
            {
                return;
            }
            try
            {
                _backGroundWorker = new CancelSupportedBackgroundWorker() { WorkerSupportsCancellation = true };
                if (WaitingBox != null && WaitingBox.IsBusy)
                {
                    return;
                }
                // Created here, before the worker starts, and passed into
                // PopulateSchemaInformation on the worker thread.
                ExcelPasswordBox excelPasswordBox = new ExcelPasswordBox();
                // For the Oracle DBMS type, sets the static OracleQueryHelper.DatabaseName from
                // the Oracle view model before the schema read.
                if (OdbcViewModel.SelectedDbmsType == OdbcDbmsType.Oracle)
                {
                    OracleQueryHelper.DatabaseName = OdbcViewModel.OracleViewModel.Database;
                }
                WaitingBox = new AlertBox()
                {
                    WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataSourceConnect,
                    WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect
                };

                // Abort cancels, aborts and disposes the current worker.
                WaitingBox.AbortButton.Click += (obj, args) =>
                {
                    _backGroundWorker.CancelAsync();
                    _backGroundWorker.Abort();
                    _backGroundWorker.Dispose();
                };

                WaitingBox.IsBusy = true;
                _backGroundWorker.DoWork += (obj, args) =>
                {
                    try
                    {
                        string connectionString = (string)args.Argument;
                        // Passes the DBMS type selected in the ODBC view model and the password
                        // box along with the connection string.
                        args.Result = PopulateSchemaInformation(connectionString, ConnectionProviderType.ODBCConnection, OdbcViewModel.SelectedDbmsType, true, User, excelPasswordBox);
                        // Checked only after the read returns; a pending cancel discards the
                        // result.
                        if (_backGroundWorker.CancellationPending)
                        {
                            args.Cancel = true;
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // An aborted read hides the waiting box through the Dispatcher and is
                        // marked cancelled, with no alert.
                        this.Dispatcher.Invoke(
                        new Action(() =>
                        {
                            WaitingBox.IsBusy = false;
                        }),
                        System.Windows.Threading.DispatcherPriority.Background);
                        args.Cancel = true;
                    }
                    catch (Exception ex)
                    {
                        this.Dispatcher.Invoke(
                        new Action(() =>
                        {
                            WaitingBox.IsBusy = false;
                        }),
                        System.Windows.Threading.DispatcherPriority.Background);
                        ExceptionLog.WriteExceptionLog(ex);
                        // Other failures show the connection error message together with the
                        // exception, then mark the run cancelled so completion does nothing more.
                        AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
                        args.Cancel = true;
                        this.Dispatcher.Invoke(
                        new Action(() =>
                        {
                            Keyboard.Focus(sender as DataConnection.Views.DataSourceWizard);
                        }),
                        System.Windows.Threading.DispatcherPriority.Background);
                    }
                };

                _backGroundWorker.RunWorkerCompleted += (obj, args) =>
                {
                    // A cancelled run only hides the waiting box.
                    if (args.Cancelled)
                    {
                        WaitingBox.IsBusy = false;
                        return;
                    }
                    SchemaInfoCollection = (List<SchemaInfo>)args.Result;
                    WaitingBox.IsBusy = false;
                    // Zero tables: error alert and the wizard stays open.
                    if (SchemaInfoCollection.Count == 0)
                    {
                        AlertBox.Show(ResourceWrapper.DataSourceAlertZeroTable,
                       ResourceWrapper.AlertBoxError,
                       MessageBoxButton.OK, MessageBoxImage.Error,
                       MessageBoxResult.OK,
                       MessageBoxOptions.None);
                        return;
                    }

                    // Unlike the SQL Server and PostgreSQL paths, the event carries the selected
                    // ODBC DBMS type instead of None.
                    iEventAggregator.GetEvent<PubSubDataConnectionEvent>().Publish(
                  new DataConnectionEventArgs()
                  {
                      ForceRefresh = IsReconnect,
                      NewConnectionString = ConnectionString,
                      NewConnectionType = ConnectionType,
                      NewOdbcDbmsType = OdbcViewModel.SelectedDbmsType,
                      SchemaInfoCollection = SchemaInfoCollection
                  });
                    (Application.Current.MainWindow as MainWindow).ViewModel.IsEdited = IsReconnect;
                    // On a reconnect, marks the data source as edited by adding its name once to
                    // EditedDataSourceNames.
                    if ((Application.Current.MainWindow as MainWindow).ViewModel.IsEdited)
                    {
                        (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames = (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames == null ? new ObservableCollection<string>() : (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames;
                        if (!(Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames.Contains(RdbDictionary[DataSourceName].DataEngine.DataSourceName))
                            (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames.Add(RdbDictionary[DataSourceName].DataEngine.DataSourceName);
                    }
                    // Closes the wizard after a successful publish.
                    this.IsClose = true;
                };
                // Starts the worker with the current ConnectionString.
                _backGroundWorker.RunWorkerAsync(ConnectionString);
            }
            catch (Exception ex)
            {
                // Setup or start failures: hide the waiting box, log, show the connection error
                // with the exception, and refocus the wizard.
                WaitingBox.IsBusy = false;
                ExceptionLog.WriteExceptionLog(ex);
                AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
                this.Dispatcher.Invoke(
                       new Action(() =>
                       {
                           Keyboard.Focus(sender as DataConnection.Views.DataSourceWizard);
                       }),
                       System.Windows.Threading.DispatcherPriority.Background);
            }
        }
        #endregion

    }

    #endregion
}
