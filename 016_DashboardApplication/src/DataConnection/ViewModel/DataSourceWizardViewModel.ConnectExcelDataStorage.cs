/*
 * Runs the connect step of the data source wizard on a BackgroundWorker for two kinds of source,
 * each as a DoWork handler paired with a RunWorkerCompleted handler. The file handler reads table
 * schemas from a path. The web handler fills the shared param object from
 * WebDataConnectorViewModel, substitutes dynamic query parameters and fetches either CSV, which
 * becomes schemas on the worker, or a JSON string, which becomes tables on the UI thread. Each
 * pair passes data through args.Result and through fields such as _tableSchemaInfos, JSONString,
 * param and originalParam, and both web halves read apiServer.IsCsvContent to agree on the
 * result's type. A successful completion publishes PubSubDataConnectionEvent, records reconnected
 * sources on the main window and sets IsClose. Defining CODE_ANALYSIS keeps the SuppressMessage
 * attributes below in the build, since that attribute is conditional on the symbol.
 */
#define CODE_ANALYSIS
namespace DashboardApplication.DataConnection.ViewModel
{
    #region NameSpaces
        #region Using Directives
            #region System
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Odbc;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Net.Http;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Controls;
    using System.Windows.Input;
            #endregion System
            #region System.Collections.ObjectModel
    using System.Collections.ObjectModel;
            #endregion System.Collections.ObjectModel
            #region System.ComponentModel
    using System.ComponentModel;
            #endregion System.ComponentModel
            #region System.Diagnostics
    using System.Diagnostics.CodeAnalysis;
            #endregion System.Diagnostics
            #region System.Windows
    using System.Windows;
            #endregion System.Windows
            #region System.Windows Media
            #endregion System.Windows Media
            #region System.Windows.Threading
    using System.Windows.Threading;
            #endregion System.Windows.Threading
            #region System.Xml
    using System.Xml;
            #endregion System.Xml
            #region System.Xml.Serialization
    using System.Xml.Serialization;
            #endregion System.Xml.Serialization
            #region Newtonsoft
    using Newtonsoft.Json;
            #endregion Newtonsoft
            #region Prism
    using Prism.Events;
            #endregion Prism
            #region Customized
            #endregion Customized
            #region DashboardApplication
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel.DataConnection;
    using DashboardApplication.Views.UserControls;
            #endregion DashboardApplication
            #region Syncfusion
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Helpers;
    using Syncfusion.Dashboard.Base.Data.Json;
    using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
    using Syncfusion.Dashboard.Base.Data.RestApi;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Serialization;
            #endregion Syncfusion
        #endregion Using Directives
        #region Third Party Directives
            #region log4net
                #region log4net.Repository.Hierarchy
    using log4net.Repository.Hierarchy;
                #endregion log4net.Repository.Hierarchy
            #endregion log4net
            #region Microsoft
                #region Microsoft.Data.ConnectionUI
                #endregion Microsoft.Data.ConnectionUI
                #region Microsoft.Win32
    using Microsoft.Win32;
                #endregion Microsoft.Win32
            #endregion Microsoft
            #region Syncfusion.Server.Encryption
            #endregion Syncfusion.Server.Encryption
        #endregion Third Party Directives
    #endregion NameSpaces 
    public partial class DataSourceWizardViewModel : DependencyObject, INotifyPropertyChanged, IDisposable
    {    

        /// <summary>
        /// args.Argument must be a string path. On success the schema list is left in args.Result.
        /// The catch blocks either set args.Cancel or, in the password case, leave Result null, so
        /// the completed handler stops early either way.
        /// </summary>
        private void ConnectExcelDataStorage(object obj, DoWorkEventArgs args)
        {
            try
            {
                // The extension comes only from the first ';'-separated part, while the whole
                // string is passed on as the path. For "a.xlsx;b.xlsx" the extension is ".xlsx";
                // with no ';' the path is used as it is.
                var path = (string)args.Argument;
                // The file's tables are read by the core's file helpers ("FilePath = path").
                this.PopulateFiles(System.IO.Path.GetExtension(path.Split(';')[0]), this.FileViewModel.Model.Password, path);
                // Result is the shared _tableSchemaInfos field as it stands after PopulateFiles.
                // The completed handler casts it to List<SchemaInfo>.
                args.Result = this._tableSchemaInfos;
                // Cancellation is only checked once the work is done, so a cancel request doesn't
                // stop PopulateFiles. It only makes the run report as cancelled, and the result is
                // then dropped.
                if (this._backGroundWorker.CancellationPending)
                {
                    args.Cancel = true;
                }
            }
            catch (ThreadAbortException)
            {
                //Log Not Required If connection get aborted 
                this.Dispatcher.Invoke(
                    new Action(
                        () =>
                            {
                                // DoWork runs on a pool thread, so the busy indicator is reset
                                // through the dispatcher.
                                this.WaitingBox.IsBusy = false;
                            }), DispatcherPriority.Background);
                args.Cancel = true;
            }
            catch (OdbcException odex)
            {
                // Only this SQLState on Errors[0], together with the MS Access DBMS type, leads to
                // the password prompt. Every other ODBC error goes to the message branch below.
                if (odex.Errors[0].SQLState == "42000" && (this.OdbcViewModel.SelectedDbmsType == OdbcDbmsType.MsAccess))
                {
                    // The exception comes before args.Result is set, so the worker ends with a
                    // null Result and no Cancel, and the completed handler just returns. From here
                    // the Ok handler does the loading and publishing itself on the UI thread,
                    // using args.Result only as a holder.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                    {
                        this.WaitingBox.IsBusy =false;
                        // A new prompt is created for each such failure. Its Ok and Cancel
                        // handlers are wired after Show, so they only take effect if Show returns
                        // without waiting for the box to close.
                        this.ExcelPasswordBox1 = new ExcelPasswordBox();
                        this.ExcelPasswordBox1.Show();
                        this.ExcelPasswordBox1.btnOk.Click += (senders, e) =>
                            {
                                // The typed password is stored on the Access view model before the
                                // empty check, so an empty entry still overwrites it.
                                this.OdbcViewModel.MsAccessViewModel.Password = this.ExcelPasswordBox1.ExcelPassword.Password;
                                if (!string.IsNullOrEmpty(
                                    this.ExcelPasswordBox1.ExcelPassword.Password))
                                {
                                    this.ExcelPasswordBox1.Close();
                                    // The retry reads the schema through OleDb with the Access
                                    // view model's connection string. It runs synchronously inside
                                    // the click handler.
                                    args.Result =
                                        this.PopulateSchemaInformation(
                                            this.OdbcViewModel.MsAccessViewModel.ConnectionString,
                                            ConnectionProviderType.OleDb, this.OdbcViewModel.SelectedDbmsType, true,
                                            this.User);
                                }
                                else
                                {
                                    return;
                                }
                                // If the password box is empty, the prompt stays open and no
                                // schema is loaded.
                                this.SchemaInfoCollection =
                                    (List<SchemaInfo>)args.Result;
                                this.WaitingBox.IsBusy = false;
                                // Zero tables counts as a failed connect: the alert shows, nothing
                                // is published and IsClose is not set.
                                if (this.SchemaInfoCollection.Count == 0)
                                {
                                    AlertBox.Show(ResourceWrapper.DataSourceAlertZeroTable,
                                        ResourceWrapper.AlertBoxError,
                                        MessageBoxButton.OK, MessageBoxImage.Error,
                                        MessageBoxResult.OK,
                                        MessageBoxOptions.None);
                                    Keyboard.Focus(this.sender as DataSourceWizard);
                                    return;
                                }
                                // This publish fills in the connection string, type and schema, as
                                // the completed handler does.
                                this.iEventAggregator.GetEvent<PubSubDataConnectionEvent>().
                                    Publish(new DataConnectionEventArgs
                                    {
                                        ForceRefresh = this.IsReconnect,
                                        NewConnectionString = this.ConnectionString,
                                        NewConnectionType = this.ConnectionType,
                                        NewOdbcDbmsType = this.OdbcViewModel.SelectedDbmsType,
                                        SchemaInfoCollection = this.SchemaInfoCollection
                                    });
                                this.IsClose = true;
                            };
                        this.ExcelPasswordBox1.btnCancel.Click += (argu, e) =>
                            {
                                // Cancel clears the wizard's own Password and closes the prompt.
                                // No schema is read and nothing is published.
                                this.Password = string.Empty;
                                this.ExcelPasswordBox1.Close();
                            };
                    }));
                }
                else
                {
                    // Messages are de-duplicated by SQLState, keeping the first message for each
                    // state in arrival order. Errors with states A, A, B give two lines, the first
                    // A message and the B message, each ending with "\r\n".
                    var errorMessage = string.Empty;
                    var distinctCodes = new List<string>();
                    foreach (OdbcError odbcError in odex.Errors)
                    {
                        if (!distinctCodes.Contains(odbcError.SQLState))
                        {
                            distinctCodes.Add(odbcError.SQLState);
                            errorMessage = errorMessage + odbcError.Message + "\r\n";
                        }
                    }
                    this.Dispatcher.Invoke(
                        new Action(
                            () =>
                                {
                                    this.WaitingBox.IsBusy = false;
                                }), DispatcherPriority.Background);
                    ExceptionLog.WriteExceptionLog(odex);
                    AlertBox.Show(errorMessage, ResourceWrapper.AlertBoxError, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                    // Cancel makes the completed handler return without touching Result.
                    args.Cancel = true;
                    this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                    {
                        Keyboard.Focus(this.sender as DataSourceWizard);
                    }));
                }
            }
            catch (Exception exception)
            {
                // Any other failure ends like the ODBC message branch, except that the alert shows
                // the localized connection error together with the exception object.
                this.Dispatcher.Invoke(
                    new Action(
                        () =>
                            {
                                this.WaitingBox.IsBusy = false;
                            }), DispatcherPriority.Background);
                ExceptionLog.WriteExceptionLog(exception);
                AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, exception, MessageBoxImage.Error);
                args.Cancel = true;
                this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    Keyboard.Focus(this.sender as DataSourceWizard);
                }));
            }
        }
    /// <summary>
    /// Raised through the synchronization context captured when the worker started, normally the UI
    /// thread. For a cancelled run or a null Result it only clears the busy indicator; otherwise it
    /// publishes the schemas.
    /// </summary>
    private void ConnectExcelDataStorageCompleted(object obj, RunWorkerCompletedEventArgs args)
        {
            // The order of the || matters: reading Result on a cancelled
            // RunWorkerCompletedEventArgs throws InvalidOperationException, so Cancelled must be
            // tested first. A null Result covers the Access password prompt, which finishes on its
            // own.
            if (args.Cancelled || args.Result == null)
            {
                this.WaitingBox.IsBusy = false;
                return;
            }
            this.SchemaInfoCollection = (List<SchemaInfo>)args.Result;
            this.WaitingBox.IsBusy = false;
            // With zero tables the alert shows and focus returns to the wizard; nothing is
            // published.
            if (this.SchemaInfoCollection.Count == 0)
            {
                AlertBox.Show(ResourceWrapper.DataSourceAlertZeroTable, ResourceWrapper.AlertBoxError,
                    MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                Keyboard.Focus(this.sender as DataSourceWizard);
                return;
            }

            // Subscribers get the wizard's current connection string and type, the DBMS type
            // selected on the ODBC view model (even for a file source), the schemas, and whatever
            // JsonDataInfo holds from earlier use of this view model.
            this.iEventAggregator.GetEvent<PubSubDataConnectionEvent>().
                Publish(new DataConnectionEventArgs
                {
                    ForceRefresh = this.IsReconnect,
                    NewConnectionString = this.ConnectionString,
                    NewConnectionType = this.ConnectionType,
                    NewOdbcDbmsType = this.OdbcViewModel.SelectedDbmsType,
                    SchemaInfoCollection = this.SchemaInfoCollection,
                    JsonDataInfo = this.JsonDataInfo
                });
            ((Application.Current.MainWindow as MainWindow).ViewModel.IsEdited) = this.IsReconnect;
            // IsEdited mirrors IsReconnect, so a fresh connect clears it. On reconnect the list is
            // created if it is null and gets the engine's data source name only once. The lookup
            // needs RdbDictionary to hold an entry keyed by this.DataSourceName.
            if ((Application.Current.MainWindow as MainWindow).ViewModel.IsEdited)
            {
                (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames = (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames == null ? new ObservableCollection<string>() : (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames;
                if (!(Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames.Contains(RdbDictionary[this.DataSourceName].DataEngine.DataSourceName))
                {
                    (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames.Add(RdbDictionary[this.DataSourceName].DataEngine.DataSourceName);
                }
            }

            this.IsClose = true;

        }
         /// <summary>
         /// Builds the request in the shared param field, runs the fetch as a task and waits for
         /// it. It returns either a schema list (CSV) or the raw JSON string. Early returns leave
         /// Result null and Cancel unset, which the completed handler treats the same as a cancel.
         /// </summary>
         private void ConnectWebDataStorage(object obj, DoWorkEventArgs args)
        {
            try
            {
                var model = this.WebDataConnectorViewModel;
                param.Url = model.Rest;
                param.UserName = model.UserName;
                param.Password = model.Password;
                param.AzureAccessKey = model.AzureAccessKey;
                param.AuthenticationType = model.AuthenticationType;
                // With IsAccessToken set, the tokens come from the model's own entries; otherwise
                // they come from the static AccessToken and RefreshToken on
                // WebDataConnectorViewModel. ScreenName is always taken from the static property.
                param.AccessToken = model.IsAccessToken ? model.HaveAccessToken : DashboardApplication.ViewModel.WebDataConnectorViewModel.AccessToken;
                param.RefreshToken = model.IsAccessToken ? model.HaveRefreshToken : DashboardApplication.ViewModel.WebDataConnectorViewModel.RefreshToken;
                param.WebResourcesTypes = model.WebResourceType;
                param.ScreenName = DashboardApplication.ViewModel.WebDataConnectorViewModel.ScreenName;
                param.ClientID = model.ClientID;
                param.ClientSecret = model.ClientSecret;
                param.OAuthRedirectURL = model.OAuthRedirectURL;
                param.IsRegisteredApp = model.IsExistingApp;
                param.IsChecked = model.IsChecked;
                param.TokenName = model.TokenName;
                
                
                // The URL is saved before the dynamic query parameter values are put into it. The
                // outer and inner catch blocks and the end of the completed handler copy it back,
                // so the next connect substitutes from the saved text again.
                originalParam = param.Url;
                // Validity is judged on the request before substitution, against the main window's
                // DynamicQueryParameters. The result is stored on the model, and the inner catch
                // reads it later.
                model.IsInvalidUrl = DashboardApplication.ViewModel.WebDataConnectorViewModel.IsinvalidParameter(model,param,mainWindow.ViewModel.DynamicQueryParameters);
                // param is reassigned to the object the call returns, so the fields set below are
                // set on that returned object.
                param = DashboardApplication.ViewModel.WebDataConnectorViewModel.ReplaceURLwithParameterValues(param,mainWindow.ViewModel.DynamicQueryParameters);
                param.IsAccessToken = model.IsAccessToken;
                param.GrantType = model.GrantType;
                param.AuthorizationUrl = model.AuthorizationUrl;
                param.AccessTokenUrl = model.AccessTokenUrl;
                param.OAuthUserName = model.OAuthUserName;
                param.OAuthPassword = model.OAuthPassword;
                param.RequestType = model.RequestType;
                param.AcceptType = model.AcceptType;
                param.IsParameterQuery = model.IsParameterQuery;
                param.RawValue = model.RawValue;
                // Clearing first stops headers and query entries from an earlier connect piling up
                // on the shared param. The entries are added as Clone() results, not as the
                // model's own instances.
                param.Headers.Clear();
                param.ParametersQueryList.Clear();
                if (model.Headers != null && model.Headers.Count > 0)
                {
                    foreach (var item in model.Headers)
                    {
                        param.Headers.Add(item.Clone());
                    }
                }
                if (model.ParameterQueryList != null && model.ParameterQueryList.Count > 0)
                {
                    foreach (var item in model.ParameterQueryList)
                    {
                        param.ParametersQueryList.Add(item.Clone());
                    }
                }
                // Returns with no Result, so the completed handler only resets the busy state. By
                // this point the headers and query list have already been copied.
                if (model.IsInvalidUrl)
                {
                    return;
                }
                // The worker blocks on result.Result below. A failure inside the task therefore
                // surfaces there as an AggregateException and is handled by the inner catch, not
                // the outer one.
                var result = Task.Run(() =>
                 {
                     // Non-OAuth requests go through the apiServer instance, and OAuth requests
                     // through static members of WebDataConnectorViewModel. When IsExistingApp is
                     // false, user data is added to param before the OAuth fetch.
                     if (param.AuthenticationType != (int)AuthenticationTypes.OAuth)
                     {
                         return apiServer.GetResult(param);
                     }
                     else
                     {
                         //Add UserData for non editable Apps
                         if (!model.IsExistingApp)
                         {
                             WebDataConnectorViewModel.AddUserDataCollection(param);
                         }
                         return DashboardApplication.ViewModel.WebDataConnectorViewModel.GetResultForOAuth(param);
                     }
                 });
                
                try
                {
                    this.JSONString = result.Result;
                    // When IsValidJson rejects the text, it is read as a JSON string literal and
                    // replaced by that string's value. Text that is neither throws into the catch
                    // below.
                    if (!DashboardApplication.ViewModel.WebDataConnectorViewModel.IsValidJson(this.JSONString))
                    {
                        this.JSONString = JsonConvert.DeserializeObject<string>(JSONString);
                    }
                    // The error flag is read from the same side that did the fetch. On error the
                    // returned text is shown as the alert, and the method returns with no Result.
                    if ((param.AuthenticationType != (int)AuthenticationTypes.OAuth && apiServer.HasError) || (param.AuthenticationType == (int)AuthenticationTypes.OAuth && DashboardApplication.ViewModel.WebDataConnectorViewModel.HasError))
                    {
                        AlertBox.Show(this.JSONString, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                }
                catch (Exception webException)
                {
                    // Only the URL is restored here. A parameterized request with IsInvalidUrl set
                    // marks the model IsConnect without an alert. A valid URL is logged and
                    // alerted. An invalid, non-parameterized one returns silently.
                    param.Url = originalParam;
                    if (model.IsInvalidUrl && param.IsParameterized)
                    {
                        model.IsConnect = true;
                    }
                    else if (!model.IsInvalidUrl)
                    {
                        ExceptionLog.WriteExceptionLog(webException);
                        AlertBox.Show(ResourceWrapper.WebConnectionDataFetchingErrorAlert, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                    return;
                }
                // The CSV-or-JSON choice reads apiServer.IsCsvContent even after an OAuth fetch.
                // The completed handler reads the same flag, so both halves agree on whether
                // Result is a list or a string.
                if (apiServer.IsCsvContent)
                {
                    StringBuilder builderString = new StringBuilder();
                    // For Azure access-key requests whose URL contains "type=detail", a fixed
                    // 27-character prefix is cut from the response. A shorter response makes
                    // Remove throw into the outer catch.
                    if (param.AuthenticationType == (int)AuthenticationTypes.AzureAccessKey && param.Url.Contains("type=detail"))
                    {
                        //Remove start string from csv response
                        builderString.Append(this.JSONString.Remove(0, 27));
                    }
                    else
                    {
                        builderString.Append(this.JSONString);
                    }
                    this.CsvString = builderString.ToString();
                    // The table name is the URL's last path segment with dots removed: segments
                    // "/", "data/", "sales.csv" give "salescsv". new Uri needs an absolute URL;
                    // otherwise it throws into the outer catch.
                    this._tableSchemaInfos = CsvSchemaInfoHelper.GetTableColumnInfoForWebInterface(builderString.ToString(), (new Uri(param?.Url).Segments.LastOrDefault() ?? "CSVTABLE").Replace(".", ""));
                    args.Result = this._tableSchemaInfos;

                }
                else
                {
                    // Non-CSV content is returned as the raw string, and the JSON schema is built
                    // later in the completed handler on the UI thread.
                    args.Result = this.JSONString;
                }
                // As in the file handler, cancellation is checked only after the fetch has
                // finished.
                if (this._backGroundWorker.CancellationPending)
                {
                    args.Cancel = true;
                }
            }
            catch (ThreadAbortException)
            {
                //Log Not Required If connection get aborted 
                param.Url = originalParam;
                this.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            this.WaitingBox.IsBusy = false;
                        }), DispatcherPriority.Background);
                args.Cancel = true;
            }
            catch (Exception exception)
            {
                // Both outer catches restore the URL first and then clear the busy indicator. Only
                // this one also logs, alerts and returns focus to the wizard.
                param.Url = originalParam;
                this.Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            this.WaitingBox.IsBusy = false;
                        }), DispatcherPriority.Background);
                ExceptionLog.WriteExceptionLog(exception);
                AlertBox.Show(ResourceWrapper.ExcelExceptionFriendlyAlertMessage, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                args.Cancel = true;
                this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    Keyboard.Focus(this.sender as DataSourceWizard);
                }));
            }
        }
    /// <summary>
    /// Turns the result into schemas, opens the JSON schema designer when
    /// TryToGenerateJsonTableSchemaInformation returns false, and publishes the connection only
    /// once the tables are settled.
    /// </summary>
    private void ConnectWebDataStorageCompleted(object obj, RunWorkerCompletedEventArgs args)
        {
            // As in the file completion, Cancelled is tested before Result. This path also sets
            // the main window's IsHitTestVisible to true and notifies an edit-schema-only session,
            // even though nothing was loaded.
            if (args.Cancelled || args.Result == null)
            {
                ((Application.Current.MainWindow as MainWindow).IsHitTestVisible) = true;
                this.WaitingBox.IsBusy = false;
                if (this.IsEditingJsonSchemaOnly)
                {
                    this.iEventAggregator.GetEvent<EditJsonSchemaEvent>().Publish(this);
                }
                return;
            }
            this.WaitingBox.IsBusy = false;
            if (apiServer.IsCsvContent)
            {
                this.SchemaInfoCollection = (List<SchemaInfo>)args.Result;
                this.IsCsvContent = true;
                // JsonDataInfo is cleared so that the published event carries no JSON tables for a
                // CSV source.
                this.JsonDataInfo = null;
            }
            else
            {
                var storageLink = this.WebDataConnectorViewModel != null ? this.WebDataConnectorViewModel.Rest : string.Empty;
                // TryToGenerateJsonTableSchemaInformation is given the JSON text and the REST
                // link, or an empty string when there is no web view model.
                bool isColumnsSame = TryToGenerateJsonTableSchemaInformation(false, (string)args.Result, storageLink);
                if (!isColumnsSame && this.JsonDataInfo != null)
                {
                    // The JSON schema designer takes over: the tables it builds are the source's.
                    var jsonSchemaDesigner = new DashboardApplication.DataConnection.Views.JsonSchemaDesigner(Syncfusion.Dashboard.Json.Base.JsonDataProvider.GetJsonConnectionDetails(false, (string)args.Result, storageLink), this.JsonDataInfo.JsonTableInfoCollection, true);
                    // ShowDialog blocks until the designer closes. Only a designer with HasResult
                    // replaces JsonDataInfo and SchemaInfoCollection; otherwise the earlier values
                    // stay.
                    jsonSchemaDesigner.ShowDialog();
                    if (jsonSchemaDesigner.ViewModel.HasResult)
                    {
                        this.JsonDataInfo = jsonSchemaDesigner.ViewModel.ResultantJsonDataInfo;
                        this.SchemaInfoCollection = JsonDataInfo.GetTableSchemaInfoCollection(this.JsonDataInfo.ResultantJsonTables);
                        isColumnsSame = true;
                    }
                }

                // Without usable tables the method returns before publishing and before param.Url
                // is restored, after first notifying an edit-schema-only session.
                if (!isColumnsSame)
                {
                    if (this.IsEditingJsonSchemaOnly)
                    {
                        this.iEventAggregator.GetEvent<EditJsonSchemaEvent>().Publish(this);
                    }
                    return;
                }
            }

            // The zero-table check applies only to CSV; a JSON source with an empty schema list
            // still publishes.
            if (apiServer.IsCsvContent && this.SchemaInfoCollection.Count == 0)
            {
                AlertBox.Show(ResourceWrapper.DataSourceAlertZeroTable, ResourceWrapper.AlertBoxError,
                    MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            // The DBMS type is fixed to None for web sources. JsonDataInfo is null for CSV and,
            // for JSON, whatever the JSON step left in it.
            this.iEventAggregator.GetEvent<PubSubDataConnectionEvent>().
                Publish(new DataConnectionEventArgs
                {
                    ForceRefresh = this.IsReconnect,
                    NewConnectionString = this.ConnectionString,
                    NewOdbcDbmsType = OdbcDbmsType.None,
                    NewConnectionType = this.ConnectionType,
                    SchemaInfoCollection = this.SchemaInfoCollection,
                    JsonDataInfo = this.JsonDataInfo
                });
            ((Application.Current.MainWindow as MainWindow).ViewModel.IsEdited) = this.IsReconnect;
            // Same edited-source bookkeeping as the file completion, with the same need for an
            // RdbDictionary entry under DataSourceName.
            if ((Application.Current.MainWindow as MainWindow).ViewModel.IsEdited)
            {
                (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames = (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames == null ? new ObservableCollection<string>() : (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames;
                if (!(Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames.Contains(RdbDictionary[this.DataSourceName].DataEngine.DataSourceName))
                {
                    (Application.Current.MainWindow as MainWindow).ViewModel.EditedDataSourceNames.Add(RdbDictionary[this.DataSourceName].DataEngine.DataSourceName);
                }
            }
            this.IsClose = true;
            if (this.IsEditingJsonSchemaOnly)
            {
                this.iEventAggregator.GetEvent<EditJsonSchemaEvent>().Publish(this);
            }
            // The URL is restored last, after the event, IsClose and the edit-schema notice.
            param.Url = originalParam;
        }
    }

    #region Dashboard Datasource Wizard Event Arguments

    /// <summary>
    /// Payload of PubSubDataConnectionEvent. The publishes here set ForceRefresh, the connection
    /// string and type, the DBMS type, the schemas and JsonDataInfo. They leave FileType,
    /// IsReconnectedWithExtractMode and OdbcServerSupportedKeywords at their defaults.
    /// </summary>
    public class DataConnectionEventArgs : EventArgs
    {
        public bool ForceRefresh { get; set; }
        public string NewConnectionString { get; set; }
        public ConnectionProviderType NewConnectionType { get; set; }
        public OdbcDbmsType NewOdbcDbmsType { get; set; }
        public FileTypeInfo FileType { get; set; }
        public bool IsReconnectedWithExtractMode { get; set; }
        public OdbcServerSupportedKeywords OdbcServerSupportedKeywords { get; set; }

        public List<SchemaInfo> SchemaInfoCollection { get; set; }
        public JsonDataInfo JsonDataInfo { get; set; }
    }

    /// <summary>
    /// A Prism event type with no members. GetEvent&lt;PubSubDataConnectionEvent&gt;() on the
    /// aggregator returns the one instance on which publishers and subscribers meet.
    /// </summary>
    public class PubSubDataConnectionEvent : PubSubEvent<DataConnectionEventArgs>
    {
    }

    /// <summary>
    /// The payload is typed as object; the web handlers publish the wizard view model itself.
    /// </summary>
    public class EditJsonSchemaEvent : PubSubEvent<object>
    {
    }

    public class SerializedDataConnectionEventArgs : EventArgs
    {
        public List<SchemaInfo> SchemaCollection { get; set; }
        public string ConnectionString { get; set; }
        public ConnectionProviderType ConnectionType { get; set; }
        public bool IsExtractMode { get; set; }
        public OdbcServerSupportedKeywords OdbcServerSupportedKeywords { get; set; }
        public OdbcDbmsType OdbcDbmsServerType { get; set; }
        public List<string> UniqueColumnNames { get; set; }
        public List<Table> TreeViewCollection { get; set; }
        public string DataSourceName { get; set; }
        public string DataSourceDescription  { get; set; }
        public DataTable TableRelation  { get; set; }
        /// <summary>
        /// The attribute is kept in the build because CODE_ANALYSIS is defined at the top of the
        /// file.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Dictionary<string, List<TableRelation>> TableRelationsDictionary
        {
            get;
            // Only this class can set the property, and its body never does, so apart from
            // reflection it reads null.
            private set;
        }
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal List<FilterColumn> InitialFilterList { get; set; }
        public RelationalEngine DataEngine
        {
            get;
            set;

        }
    }
    #endregion

    #region ComboBox Supporting Classes

    public class DataSourceComboItem
    {
        public string Name { get; set; }
        public string Category { get; set; }
    }

    #endregion

}
