/*
 * Connects the data-source wizard to Spark, Analysis Services, Azure Table storage, web data and
 * Salesforce sources. The methods share one pattern: check the input on the UI thread, create a
 * fresh cancellable worker, show a waiting box whose abort button cancels it, load schema
 * information on the worker thread, then on completion store SchemaInfoCollection, publish a
 * PubSubDataConnectionEvent and set IsClose. _backGroundWorker, WaitingBox and
 * SchemaInfoCollection are shared by all of them, and each method attaches every handler before it
 * calls RunWorkerAsync. Defining CODE_ANALYSIS keeps the conditional SuppressMessage attributes
 * below in the compiled output.
 */
#define CODE_ANALYSIS

namespace DashboardApplication.DataConnection.ViewModel
{
    using DashboardApplication;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.Helpers;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.Localization;
    using DashboardApplication.Modules;
    using DashboardApplication.ViewModel;
    using log4net;
    using Microsoft.AnalysisServices;
    using Microsoft.WindowsAzure.Storage;
    using Microsoft.WindowsAzure.Storage.Blob;
    using Npgsql;
    using Prism.Events;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.RestApi;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Odbc;
    using System.Data.SqlClient;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Xml.XPath;

    /// <summary>
    /// View model for DataSource Wizard
    /// </summary>
    public partial class DataSourceWizardViewModel : DependencyObject, System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Connects the spark server.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ConnectSparkServer(object sender)
        {
            // The outer try covers only setup on the UI thread. Exceptions thrown inside DoWork
            // happen on the worker thread, so the worker handles them in its own catch.
            try
            {
                // A new worker replaces the field on every call, so the abort, DoWork and
                // completion handlers attached below belong only to this attempt.
                this._backGroundWorker = new CancelSupportedBackgroundWorker();
                this._backGroundWorker.WorkerSupportsCancellation = true;
                // This guard stops a second attempt from starting while the waiting box of an
                // earlier one is still busy.
                if (this.WaitingBox != null && this.WaitingBox.IsBusy)
                {
                    return;
                }

                // A new waiting box is made for each attempt so that its abort button is wired to
                // the worker created just above.
                this.WaitingBox = new AlertBox();
                this.WaitingBox.WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataSourceConnect;
                this.WaitingBox.WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect;
                // Abort only requests cancellation. DoWork checks CancellationPending after
                // PopulateSchemaInformation returns, so a schema load that is already running
                // finishes and its result is then dropped.
                this.WaitingBox.AbortButton.Click += new RoutedEventHandler((obj, args) =>
                {
                    this._backGroundWorker.CancelAsync();
                });

                // This shows the waiting indicator. The cancelled path, the completed path and
                // both catch blocks each set it back to false.
                this.WaitingBox.IsBusy = true;
                this._backGroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((obj, args) =>
                {
                    try
                    {
                        // The argument is the ConnectionString passed to RunWorkerAsync below, so
                        // the worker uses the value captured when it started.
                        var connectionString = (string)args.Argument;
                        // The Spark provider type is used with the Custom ODBC DBMS type. The
                        // Salesforce path passes the same true flag, and the Azure path passes
                        // false.
                        args.Result = this.PopulateSchemaInformation(connectionString, ConnectionProviderType.Spark, OdbcDbmsType.Custom, true, this.User);

                        // Setting Cancel makes RunWorkerCompleted see Cancelled, so a result that
                        // arrives after an abort is discarded and not published.
                        if (this._backGroundWorker.CancellationPending)
                        {
                            args.Cancel = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // DoWork runs off the UI thread, so the waiting box is changed through the
                        // Dispatcher. Invoke blocks until the UI thread has run the action.
                        this.Dispatcher.Invoke(
                        new System.Action(() =>
                        {
                            this.WaitingBox.IsBusy = false;
                        }), System.Windows.Threading.DispatcherPriority.Background);
                        ExceptionLog.WriteExceptionLog(ex, null, "ConnectSparkServer");
                        // The user sees the friendly Spark message resource and not the exception
                        // text. The exception itself goes to the log on the line above.
                        AlertBox.Show(ResourceWrapper.SparkExceptionFriendlyAlertMessage, ResourceWrapper.AlertBoxError, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        // Marking the run as cancelled sends the completion handler down its
                        // cancelled branch, so it never casts the unset Result.
                        args.Cancel = true;
                        this.Dispatcher.Invoke(
                         new System.Action(() =>
                         {
                             // The cast uses as, so focus goes back to the wizard only when the
                             // sender is a DataSourceWizard.
                             Keyboard.Focus(sender as DataSourceWizard);
                         }), System.Windows.Threading.DispatcherPriority.Background);
                    }
                });
                // The completion handler runs on the thread that called RunWorkerAsync, which is
                // the UI thread here, so it can change view-model and window state directly.
                this._backGroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler((obj, args) =>
                {
                    // Cancelled is true after an abort, after a late cancellation check, or after
                    // the DoWork catch block.
                    if (args.Cancelled)
                    {
                        this.WaitingBox.IsBusy = false;
                    }
                    else
                    {
                        // Result holds the List<SchemaInfo> that PopulateSchemaInformation
                        // returned in DoWork.
                        this.SchemaInfoCollection = (List<SchemaInfo>)args.Result;
                        this.WaitingBox.IsBusy = false;
                        // When no tables are found, an alert is shown and IsClose is left unset,
                        // so the wizard stays open and the user can change the connection.
                        if (this.SchemaInfoCollection.Count == 0)
                        {
                            AlertBox.Show(ResourceWrapper.DataSourceAlertZeroTable, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                            Keyboard.Focus(sender as DataSourceWizard);
                        }
                        else
                        {
                            // The published arguments carry the new connection string, type and
                            // schema. ForceRefresh follows IsReconnect, so reconnecting an
                            // existing source requests a refresh.
                            iEventAggregator.GetEvent<PubSubDataConnectionEvent>().Publish(
                                  new DataConnectionEventArgs()
                                  {
                                      ForceRefresh = this.IsReconnect,
                                      NewConnectionString = this.ConnectionString,
                                      NewConnectionType = this.ConnectionType,
                                      NewOdbcDbmsType = OdbcDbmsType.Custom,
                                      SchemaInfoCollection = this.SchemaInfoCollection
                                  });
                            ((MainWindow)Application.Current.MainWindow).ViewModel.IsEdited = this.IsReconnect;

                            // IsEdited was just copied from IsReconnect, so this block runs only
                            // when an existing source is being reconnected.
                            if (((MainWindow)Application.Current.MainWindow).ViewModel.IsEdited)
                            {
                                ((MainWindow)Application.Current.MainWindow).ViewModel.EditedDataSourceNames = ((MainWindow)Application.Current.MainWindow).ViewModel.EditedDataSourceNames == null ? new ObservableCollection<string>() : ((MainWindow)Application.Current.MainWindow).ViewModel.EditedDataSourceNames;

                                // The name of the reconnected source's data engine is added at
                                // most once. The Contains check keeps duplicates out of
                                // EditedDataSourceNames, which is created on first use.
                                if (!((MainWindow)Application.Current.MainWindow).ViewModel.EditedDataSourceNames.Contains(RdbDictionary[this.DataSourceName].DataEngine.DataSourceName))
                                {
                                    ((MainWindow)Application.Current.MainWindow).ViewModel.EditedDataSourceNames.Add(RdbDictionary[this.DataSourceName].DataEngine.DataSourceName);
                                }
                            }

                            // IsClose is set only after a non-empty schema has been published.
                            this.IsClose = true;
                        }
                    }
                });
                // The worker starts only after all its handlers are attached, and control returns
                // to the UI thread at once.
                this._backGroundWorker.RunWorkerAsync(this.ConnectionString);
                ((MainWindow)Application.Current.MainWindow).IsHitTestVisible = true;
                // The main window is brought forward when it is not the active window.
                if (!((MainWindow)Application.Current.MainWindow).IsActive)
                {
                    ((MainWindow)Application.Current.MainWindow).Activate();
                }
            }
            catch (Exception ex)
            {
                // This catch runs only for failures during setup on the UI thread. It resets the
                // waiting box, logs the error, alerts the user and gives focus back to the wizard.
                this.WaitingBox.IsBusy = false;
                ExceptionLog.WriteExceptionLog(ex, null, "ConnectSparkServer");
                AlertBox.Show(ResourceWrapper.SparkExceptionFriendlyAlertMessage, ResourceWrapper.AlertBoxError, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                this.Dispatcher.Invoke(
                    new System.Action(() =>
                        {
                            Keyboard.Focus(sender as DataSourceWizard);
                        }), System.Windows.Threading.DispatcherPriority.Background);
                return;
            }
        }

        /// <summary>
        /// Connects the SSAS server.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ConnectSsasServer()
        {
            // An empty connection string skips all connection work and falls through to the
            // warning alert at the end of the method.
            if (!string.IsNullOrEmpty(this.ConnectionString))
            {
                try
                {
                    // Connecting synchronously here checks the connection string before any
                    // waiting box appears. If it fails, the error alert below returns before a
                    // worker is created.
                    var server = new Microsoft.AnalysisServices.Server();
                    server.Connect(this.ConnectionString);
                }

                catch (Exception ex)
                {
                    // The exception is passed to the alert, so its details go with the generic
                    // connection error message.
                    AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
                    return;
                }

                try
                {
                    // Unlike the Spark and Azure paths, this method has no busy check, so every
                    // call creates a new worker and a new waiting box.
                    this._backGroundWorker = new CancelSupportedBackgroundWorker();
                    this._backGroundWorker.WorkerSupportsCancellation = true;
                    this.WaitingBox = new AlertBox();
                    this.WaitingBox.WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataSourceConnect;
                    this.WaitingBox.WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect;
                    // Abort cancels the worker, then calls its Abort and Dispose. When Abort
                    // interrupts DoWork, the ThreadAbortException handler below hides the waiting
                    // box and marks the run as cancelled.
                    this.WaitingBox.AbortButton.Click += new RoutedEventHandler((obj, args) =>
                    {
                        this._backGroundWorker.CancelAsync();
                        this._backGroundWorker.Abort();
                        this._backGroundWorker.Dispose();
                    });

                    this.WaitingBox.IsBusy = true;
                    this._backGroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((obj, args) =>
                    {
                        try
                        {
                            // The server is not queried for the schema. GenerateCubeSchema returns
                            // one fixed root node.
                            List<SchemaInfo> schemaCollection = DataSourceWizardViewModel.GenerateCubeSchema();
                            args.Result = schemaCollection;
                            if (this._backGroundWorker.CancellationPending)
                            {
                                args.Cancel = true;
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            // The waiting box is reset through the Dispatcher because this handler
                            // runs on the worker thread.
                            this.Dispatcher.Invoke(
                            new System.Action(() =>
                            {
                                this.WaitingBox.IsBusy = false;
                            }), System.Windows.Threading.DispatcherPriority.Background);
                            args.Cancel = true;
                        }
                        catch (Exception ex)
                        {
                            // For any other failure, the waiting box is hidden, the error is
                            // logged, the exception is shown, and the run is cancelled so the
                            // completion handler skips the result.
                            this.Dispatcher.Invoke(
                            new System.Action(() =>
                            {
                                this.WaitingBox.IsBusy = false;
                            }), System.Windows.Threading.DispatcherPriority.Background);
                            ExceptionLog.WriteExceptionLog(ex, null, "ConnectSsasServer");
                            AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
                            args.Cancel = true;
                        }
                    });
                    this._backGroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler((obj, args) =>
                    {
                        if (args.Cancelled)
                        {
                            this.WaitingBox.IsBusy = false;
                        }
                        else
                        {
                            // Result is the single-node list built by GenerateCubeSchema.
                            this.SchemaInfoCollection = (List<SchemaInfo>)args.Result;
                            this.WaitingBox.IsBusy = false;
                            if (this.SchemaInfoCollection.Count == 0)
                            {
                                AlertBox.Show(string.Empty, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                            }
                            else
                            {
                                // The publish, the reconnect bookkeeping and IsClose match the
                                // Spark completion path. The SchemaInfoCollection here holds only
                                // the cube folder node.
                                iEventAggregator.GetEvent<PubSubDataConnectionEvent>().Publish(
                                    new DataConnectionEventArgs()
                                    {
                                        ForceRefresh = this.IsReconnect,
                                        NewConnectionString = this.ConnectionString,
                                        NewConnectionType = this.ConnectionType,
                                        NewOdbcDbmsType = OdbcDbmsType.Custom,
                                        SchemaInfoCollection = this.SchemaInfoCollection
                                    });

                                ((MainWindow)Application.Current.MainWindow).ViewModel.IsEdited = this.IsReconnect;

                                if (((MainWindow)Application.Current.MainWindow).ViewModel.IsEdited)
                                {
                                    ((MainWindow)Application.Current.MainWindow).ViewModel.EditedDataSourceNames = ((MainWindow)Application.Current.MainWindow).ViewModel.EditedDataSourceNames == null ? new ObservableCollection<string>() : ((MainWindow)Application.Current.MainWindow).ViewModel.EditedDataSourceNames;

                                    if (!((MainWindow)Application.Current.MainWindow).ViewModel.EditedDataSourceNames.Contains(RdbDictionary[this.DataSourceName].DataEngine.DataSourceName))
                                    {
                                        ((MainWindow)Application.Current.MainWindow).ViewModel.EditedDataSourceNames.Add(RdbDictionary[this.DataSourceName].DataEngine.DataSourceName);
                                    }
                                }

                                this.IsClose = true;
                            }
                        }
                    });
                    // The connection string is passed as the argument, but DoWork builds the
                    // schema without reading it.
                    this._backGroundWorker.RunWorkerAsync(this.ConnectionString);
                }
                catch (Exception ex)
                {
                    this.WaitingBox.IsBusy = false;
                    ExceptionLog.WriteExceptionLog(ex, null, "ConnectSsasServer");
                    AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
                }
            }
            else
            {
                // This warning is reached only when ConnectionString is null or empty.
                AlertBox.Show(string.Empty, string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }

        /// <summary>
        /// Generates SSAS cube schema.
        /// </summary>
        /// <returns>List of SchemaInfo</returns>
        private static List<SchemaInfo> GenerateCubeSchema()
        {
            // A list with one DimensionFolder node named "Cubes" is built. The method is static
            // because it uses no instance state.
            List<SchemaInfo> schemaCollection = new List<SchemaInfo>();
            var schemaInfo = new SchemaInfo
                                 {
                                     ColumnName = "Cubes",
                                     TreeNodeType = NodeType.DimensionFolder
                                 };
            schemaCollection.Add(schemaInfo);
            return schemaCollection;
        }

        /// <summary>
        /// Connects the Azure Table Storage.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ConnectAzureTableStorage(object sender)
        {
            // Parse checks only the format of the connection string and its result is not kept. An
            // empty string skips the check and the method goes on to start the worker.
            if (!string.IsNullOrEmpty(this.ConnectionString))
            {
                try
                {
                    var storageAccount = CloudStorageAccount.Parse(this.ConnectionString);
                }
                catch (Exception ex)
                {
                    // The parse failure is reported with the string and the exception, and the
                    // method returns before any worker or waiting box is created.
                    ShowAzureConnectionStringError(this.ConnectionString, ex);

                    return;
                }
            }

            try
            {
                this._backGroundWorker = new CancelSupportedBackgroundWorker();
                this._backGroundWorker.WorkerSupportsCancellation = true;
                // As in the Spark path, no second attempt starts while the previous waiting box is
                // busy.
                if (this.WaitingBox != null && this.WaitingBox.IsBusy)
                {
                    return;
                }

                this.WaitingBox = new AlertBox();
                this.WaitingBox.WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataSourceConnect;
                this.WaitingBox.WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect;
                // Abort cancels, aborts and disposes the worker. If Abort interrupts the worker,
                // the ThreadAbortException handler below resets the waiting box.
                this.WaitingBox.AbortButton.Click += new RoutedEventHandler((obj, args) =>
                    {
                        this._backGroundWorker.CancelAsync();
                        this._backGroundWorker.Abort();
                        this._backGroundWorker.Dispose();
                    });

                this.WaitingBox.IsBusy = true;
                this._backGroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((obj, args) =>
                    {
                        try
                        {
                            var connectionString = (string)args.Argument;
                            // The AzureTs provider type is used with the false flag, unlike the
                            // true flag in the Spark and Salesforce paths.
                            args.Result = this.PopulateSchemaInformation(connectionString, ConnectionProviderType.AzureTs, OdbcDbmsType.Custom, false, this.User);
                            if (this._backGroundWorker.CancellationPending)
                            {
                                args.Cancel = true;
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            this.Dispatcher.Invoke(
                            new System.Action(() =>
                            {
                                this.WaitingBox.IsBusy = false;
                            }), System.Windows.Threading.DispatcherPriority.Background);
                            args.Cancel = true;
                        }
                        catch (Exception ex)
                        {
                            this.Dispatcher.Invoke(
                            new System.Action(() =>
                            {
                                this.WaitingBox.IsBusy = false;
                            }), System.Windows.Threading.DispatcherPriority.Background);
                            ExceptionLog.WriteExceptionLog(ex, null, "ConnectAzureTableStorage");
                            // This path shows the raw exception message and not a resource string.
                            AlertBox.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                            args.Cancel = true;
                            this.Dispatcher.Invoke(
                                new System.Action(() =>
                                {
                                    Keyboard.Focus(sender as DataSourceWizard);
                                }), System.Windows.Threading.DispatcherPriority.Background);
                        }
                    });
                this._backGroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler((obj, args) =>
                    {
                        if (args.Cancelled)
                        {
                            this.WaitingBox.IsBusy = false;
                        }
                        else
                        {
                            this.SchemaInfoCollection = (List<SchemaInfo>)args.Result;
                            this.WaitingBox.IsBusy = false;
                            // As in the other paths, a zero-table result shows an alert and leaves
                            // the wizard open.
                            if (this.SchemaInfoCollection.Count == 0)
                            {
                                AlertBox.Show(ResourceWrapper.DataSourceAlertZeroTable, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                            }
                            else
                            {
                                // ForceRefresh comes from IsIdentical here, not IsReconnect. This
                                // path also leaves IsEdited and EditedDataSourceNames untouched.
                                this.iEventAggregator.GetEvent<PubSubDataConnectionEvent>().Publish(
                                    new DataConnectionEventArgs()
                                    {
                                        ForceRefresh = this.IsIdentical,
                                        NewConnectionString = this.ConnectionString,
                                        NewConnectionType = this.ConnectionType,
                                        NewOdbcDbmsType = OdbcDbmsType.Custom,
                                        SchemaInfoCollection = this.SchemaInfoCollection
                                    });
                                this.IsClose = true;
                            }
                        }
                    });
                this._backGroundWorker.RunWorkerAsync(this.ConnectionString);
                ((MainWindow)Application.Current.MainWindow).IsHitTestVisible = true;
                // The main window is brought forward when it is not the active window.
                if (!((MainWindow)Application.Current.MainWindow).IsActive)
                {
                    ((MainWindow)Application.Current.MainWindow).Activate();
                }
            }
            catch (Exception ex)
            {
                // This catch handles only setup failures on the UI thread. It resets the waiting
                // box, logs, alerts and returns focus to the wizard.
                this.WaitingBox.IsBusy = false;
                ExceptionLog.WriteExceptionLog(ex, null, "ConnectAzureTableStorage");
                AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
                this.Dispatcher.Invoke(
                   new System.Action(() =>
                   {
                       Keyboard.Focus(sender as DataSourceWizard);
                   }), System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Connects the WebDataStorage.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ConnectWebDataStorage(object sender)
        {
            // A web address with no REST API connector is read as it answers (JSON or CSV).
            if (string.IsNullOrEmpty(this.WebDataConnectorViewModel.UrlContentText))
            {
                // The work is handed to ConnectInBackground with the ConnectWebDataStorage and
                // ConnectWebDataStorageCompleted delegates, and the REST API path below is
                // skipped.
                this.ConnectInBackground(sender, this.ConnectWebDataStorage, this.ConnectWebDataStorageCompleted);
                return;
            }

            // apiServer is created on the UI thread and captured by the DoWork closure. Its
            // headers are added on the worker thread.
            RestApiServer apiServer = new RestApiServer();
            try
            {
                // The conditional reads RdbDictionary only when reconnecting. For example, if the
                // stored engine has one connection type and another is now selected, the flag is
                // true and the user is asked whether to continue.
                bool reConnectTypeChanged = this.ReConnect ? RdbDictionary[this.DataSourceName].DataEngine.ConnectionType != this.ConnectionType : false;
                if (this.ReConnect && reConnectTypeChanged && AlertBox.Show(ResourceWrapper.ReconnectSuggestion + ResourceWrapper.DataSourceRemoveColumnDoYouWantToContinue, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.No)
                {
                    // Answering No closes the wizard without connecting.
                    this.CloseDataSourceWizardWindow();
                    return;
                }
            }
            catch (Exception ex)
            {
                // A failure during the reconnect check, such as the lookup throwing, is shown as
                // an alert and stops the connection.
                AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                return;
            }

            try
            {
                string originalParam = string.Empty;
                // param is filled by reference in RetrieveSchemaInfo and then gets its data
                // location and credentials on the worker thread.
                ConnectionParameters param = new ConnectionParameters();
                this._backGroundWorker = new CancelSupportedBackgroundWorker();
                this._backGroundWorker.WorkerSupportsCancellation = true;
                // No second fetch starts while an earlier waiting box is busy.
                if (this.WaitingBox != null && this.WaitingBox.IsBusy)
                {
                    return;
                }

                this.WaitingBox = new AlertBox();
                // The subtitle uses the web-data fetch text, and the header is the same as in the
                // other connect paths.
                this.WaitingBox.WaitingText = ResourceWrapper.WaitingIndicatorSubtitleWebDataFetch;
                this.WaitingBox.WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect;
                ((MainWindow)Application.Current.MainWindow).IsHitTestVisible = false;

                // Besides aborting and disposing the worker, the abort handler makes the main
                // window hit-testable again.
                this.WaitingBox.AbortButton.Click += new RoutedEventHandler((obj, args) =>
                    {
                        ((MainWindow)Application.Current.MainWindow).IsHitTestVisible = true;
                        this._backGroundWorker.CancelAsync();
                        this._backGroundWorker.Abort();
                        this._backGroundWorker.Dispose();
                    });

                this.WaitingBox.IsBusy = true;

                this._backGroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((obj, args) =>
                    {
                        // The connector's API key and email are sent as request headers on every
                        // call apiServer makes.
                        apiServer.AddHeader("x-api-key", this.WebDataConnectorViewModel.ApiKey);
                        apiServer.AddHeader("x-api-email", this.WebDataConnectorViewModel.Email);
                        // The connector's REST API parameters are saved before the metadata is
                        // fetched.
                        this.WebDataConnectorViewModel.SaveRestApiConnectionParameters();
                        // The metadata path is the URL text plus the connector's
                        // MetadataFileExtensions, or plus ".fdx" when that value is null. For
                        // example, the base text "feed" gives "feed.fdx".
                        string metaDataFilesLocation = WebDataConnectorViewModel.SelectedRestApiConnectorType.MetadataFileExtensions == null ? this.WebDataConnectorViewModel.UrlContentText + ".fdx" : this.WebDataConnectorViewModel.UrlContentText + this.WebDataConnectorViewModel.SelectedRestApiConnectorType.MetadataFileExtensions; 
                        // The argument is the WebDataConnectorViewModel passed to RunWorkerAsync.
                        // A null argument leads straight to cancellation.
                        if (args.Argument != null)
                        {
                            // Only a data source name that passes validation, with the result OK,
                            // continues. Any other result returns focus to the wizard and cancels
                            // the worker.
                            var result = ((App)Application.Current).MetaDataXmlManager.ValidateDataSourceName(this.WebDataConnectorViewModel.ServiceDisplayName);
                            if (result == System.Windows.Forms.DialogResult.OK)
                            {
                                // The same string that passes IsValidUrl is then read with
                                // File.ReadAllBytes, so it must name a readable file.
                                if (apiServer.HttpRequestHelper.IsValidUrl(metaDataFilesLocation))
                                {
                                    try
                                    {
                                        // RetrieveSchemaInfo fills schemaCollection and updates
                                        // param, connectionType and DataSourceConnectionProperty
                                        // by reference. The fileName, authorizationUrl and
                                        // fileType members are read here as they stand.
                                        schemaCollection = DataSourceWizardHelper.RetrieveSchemaInfo(
                                            File.ReadAllBytes(metaDataFilesLocation),
                                            this.User,
                                            fileName,
                                            ref param,
                                            ref connectionType,
                                            ref DataSourceConnectionProperty,
                                            false);
                                        // After parsing, the data location is set to the base URL
                                        // text and new web credentials are built from the API key,
                                        // email and connection type.
                                        param.DataFilesLocation = this.WebDataConnectorViewModel.UrlContentText;
                                        param.CredentialParams = new WebDataParams();
                                        param.CredentialParams = DataSourceWizardHelper.GetWebDataConnectionParameter(param.CredentialParams, this.WebDataConnectorViewModel.ApiKey, authorizationUrl, this.WebDataConnectorViewModel.Email, this.WebDataConnectorViewModel.UrlContentText, fileType, connectionType);
                                    }
                                    catch (Exception ex)
                                    {
                                        // An exception here is only logged and the worker is not
                                        // cancelled, so the completion handler still runs and
                                        // assigns whatever schemaCollection holds.
                                        DataSourceWizardHelper.WriteExceptionInLog(ex);
                                    }
                                }
                                else
                                {
                                    // When the metadata location fails the check, an alert is
                                    // shown, focus returns to the wizard, the worker is cancelled
                                    // and hit testing is restored.
                                    AlertBox.Show(ResourceWrapper.UrlNotExists, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                                    this.Dispatcher.Invoke(
                                       new System.Action(() =>
                                       {
                                           Keyboard.Focus(sender as DataSourceWizard);
                                       }), System.Windows.Threading.DispatcherPriority.Background);
                                    // CancelAsync sets CancellationPending, and the check at the
                                    // end of DoWork turns that into args.Cancel.
                                    this._backGroundWorker.CancelAsync();
                                    ((MainWindow)Application.Current.MainWindow).IsHitTestVisible = true;
                                };
                            }
                            else
                            {
                                this.Dispatcher.Invoke(
                                   new System.Action(() =>
                                   {
                                       Keyboard.Focus(sender as DataSourceWizard);
                                   }), System.Windows.Threading.DispatcherPriority.Background);
                                    this._backGroundWorker.CancelAsync();
                            }
                        }
                        else
                        {
                            // A null argument gives no metadata to read, so the worker is
                            // cancelled.
                            this._backGroundWorker.CancelAsync();
                        }

                        // All failure branches meet here. Any of them that called CancelAsync ends
                        // the run as cancelled.
                        if (this._backGroundWorker.CancellationPending)
                        {
                            args.Cancel = true;
                        }
                    });

                this._backGroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler((obj, args) =>
                    {
                        // This handler does not check Cancelled. It always assigns
                        // schemaCollection and leaves the next step to IsReconnectWaitingBoxShow.
                        this.SchemaInfoCollection = schemaCollection;
                        this.IsReconnectWaitingBoxShow(sender);
                    });
                // The connector view model is passed as the DoWork argument. The main window is
                // made hit-testable again as soon as the worker has started.
                this._backGroundWorker.RunWorkerAsync(this.WebDataConnectorViewModel);
                ((MainWindow)Application.Current.MainWindow).IsHitTestVisible = true;
                if (!((MainWindow)Application.Current.MainWindow).IsActive)
                {
                    ((MainWindow)Application.Current.MainWindow).Activate();
                }
            }
            catch (Exception ex)
            {
                // This catch handles only setup failures on the UI thread. It resets the waiting
                // box, logs, alerts and gives focus back to the wizard.
                this.WaitingBox.IsBusy = false;
                ExceptionLog.WriteExceptionLog(ex, null, "ConnectWebDataStorage");
                AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
                this.Dispatcher.Invoke(
                   new System.Action(() =>
                       {
                           Keyboard.Focus(sender as DataSourceWizard);
                       }), System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Connects the Salesforce.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ConnectSalesforce()
        {
            // An empty connection string is stopped here with a warning, before any worker or
            // waiting box is created.
            if (string.IsNullOrEmpty(this.ConnectionString))
            {
                AlertBox.Show(ResourceWrapper.DatabaseNameShouldNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboardDesigner, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            try
            {
                this._backGroundWorker = new CancelSupportedBackgroundWorker();
                this._backGroundWorker.WorkerSupportsCancellation = true;
                // No second attempt starts while an earlier waiting box is busy.
                if (this.WaitingBox != null && this.WaitingBox.IsBusy)
                {
                    return;
                }

                this.WaitingBox = new AlertBox();
                this.WaitingBox.WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataSourceConnect;
                this.WaitingBox.WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect;
                // Abort only requests cancellation. A schema load that is already running
                // completes and its result is dropped by the check in DoWork.
                this.WaitingBox.AbortButton.Click += new RoutedEventHandler((obj, args) =>
                    {
                        this._backGroundWorker.CancelAsync();
                    });
                this.WaitingBox.IsBusy = true;

                this._backGroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((obj, args) =>
                    {
                        try
                        {
                            var connectionString = (string)args.Argument;
                            // The Salesforce provider type is used with the same true flag as the
                            // Spark path.
                            args.Result = this.PopulateSchemaInformation(connectionString, ConnectionProviderType.Salesforce, OdbcDbmsType.Custom, true, this.User);

                            // A result that arrives after an abort is marked cancelled so the
                            // completion handler does not publish it.
                            if (this._backGroundWorker.CancellationPending)
                            {
                                args.Cancel = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            this.Dispatcher.Invoke(
                                new System.Action(() =>
                                        {
                                            this.WaitingBox.IsBusy = false;
                                        }), System.Windows.Threading.DispatcherPriority.Background);
                            ExceptionLog.WriteExceptionLog(ex, null, "ConnectSalesforce");

                            // An error message containing "INVALID_LOGIN" gets the invalid user
                            // name or password alert. Every other failure shows the generic
                            // connection error with the exception.
                            if (ex.Message.Contains("INVALID_LOGIN"))
                            {
                                AlertBox.Show(ResourceWrapper.LogOnErrorInvalidUserNamePassword, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                            }
                            else
                            {
                                AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Error);
                            }

                            // Cancelling here makes the completion handler only hide the waiting
                            // box.
                            args.Cancel = true;
                        }
                    });
                this._backGroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler((obj, args) =>
                    {
                        if (args.Cancelled)
                        {
                            this.WaitingBox.IsBusy = false;
                        }
                        else
                        {
                            // Result is the List<SchemaInfo> returned by
                            // PopulateSchemaInformation.
                            this.SchemaInfoCollection = (List<SchemaInfo>)args.Result;
                            this.WaitingBox.IsBusy = false;
                            // An empty schema shows the zero-table alert and keeps the wizard
                            // open.
                            if (this.SchemaInfoCollection.Count == 0)
                            {
                                AlertBox.Show(ResourceWrapper.DataSourceAlertZeroTable, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                            }
                            else
                            {
                                // The published arguments carry the same values as in the Spark
                                // path, with ForceRefresh following IsReconnect. This path does
                                // not update EditedDataSourceNames.
                                iEventAggregator.GetEvent<PubSubDataConnectionEvent>().Publish(
                                    new DataConnectionEventArgs()
                                    {
                                        ForceRefresh = this.IsReconnect,
                                        NewOdbcDbmsType = OdbcDbmsType.Custom,
                                        NewConnectionType = this.ConnectionType,
                                        NewConnectionString = this.ConnectionString,
                                        SchemaInfoCollection = this.SchemaInfoCollection
                                    });
                                this.IsClose = true;
                            }
                        }
                    });
                // The connection string becomes the DoWork argument, and the main window is
                // brought forward after the worker starts.
                this._backGroundWorker.RunWorkerAsync(this.ConnectionString);
                ((MainWindow)Application.Current.MainWindow).IsHitTestVisible = true;
                if (!((MainWindow)Application.Current.MainWindow).IsActive)
                {
                    ((MainWindow)Application.Current.MainWindow).Activate();
                }
            }
            catch (Exception ex)
            {
                // This catch handles only setup failures on the UI thread. It resets the waiting
                // box, logs the error and alerts the user.
                this.WaitingBox.IsBusy = false;
                ExceptionLog.WriteExceptionLog(ex, null, "ConnectSalesforce");
                AlertBox.Show(ResourceWrapper.SparkExceptionFriendlyAlertMessage, ResourceWrapper.AlertBoxError, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }
    }
}
