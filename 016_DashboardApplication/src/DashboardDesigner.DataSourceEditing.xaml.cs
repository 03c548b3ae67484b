/*
 * Handles the data source lifecycle in the dashboard designer: creating a data source through a
 * modal wizard, removing one and detaching the widgets bound to it, opening one for editing, and
 * probing a stored connection before it is edited. CreateNewDataSource builds a tab and a view for
 * the new source and keeps them in the shared tabItemAdv and _tempDatadesignView fields.
 * datasourcWizard_Closed then uses the wizard view model's IsCanceled and IsClose flags to decide
 * whether that tab joins the designer or the view's event subscription is dropped.
 * RemoveDataSource and CheckServerConnectionAvailabilty both look up the selected source by name
 * in the static DataSourceWizardViewModel.RdbDictionary, whose indexer throws KeyNotFoundException
 * when the name is absent.
 */
namespace DashboardApplication
{
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Localization;
    using DashboardApplication.Model.DashboardCommandManager;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    using DashboardApplication.DataConnection.ViewModel;
    using System.Net.Http;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;
    using Syncfusion.DashboardDesigner.Security;
    using System.Windows.Controls.Primitives;
    using DashboardApplication.DesignerLogManager;
    using System.Windows.Markup;
    using Npgsql;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.RestApi;
    using Syncfusion.Dashboard.Base.Salesforce;

    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        /// <summary>
        /// Creates new data source to add into data sources list and creates new tab for the respective data source.
        /// </summary>
        /// <param name="sender">Source object of command</param>
        /// <param name="args">Argument of event</param>
        internal void CreateNewDataSource(object sender, ExecutedRoutedEventArgs args)
        {
            // Any tooltip adorner shown over the data source container is hidden before the modal
            // wizard opens; a null adorner is skipped.
            var datasourcceContainer = this.MainWindow.DesignerTab.DataSourceContainer;
            if (datasourcceContainer.ToolTipAdorner != null)
            {
                datasourcceContainer.ToolTipAdorner.Hide();
            }

            (System.Windows.Application.Current.MainWindow as MainWindow).IsHitTestVisible = true;
            (System.Windows.Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = false;
            // Each call builds a new view, and its view model, from the main window's view model.
            var datadesignView = new DataDesignView(this.MainWindow.ViewModel);
            // tabItemAdv is a field rather than a local because datasourcWizard_Closed, which runs
            // after the modal wizard ends, is what adds the tab to the designer.
            tabItemAdv = new DesignerTabItem();
            tabItemAdv.ContentType = DesignerTabItemType.DataSource;
            tabItemAdv.Content = datadesignView;
            tabItemAdv.TabItemClosed += tabItem_TabItemClosed;
            tabItemAdv.DataDesignTabChanged += tabItemAdv_DataDesignTabChanged;
            // Header and Name both get the result of GetNewDataSourceName for the wizard view
            // model's current DataSourceName, computed by two separate calls.
            tabItemAdv.Header = this.GetNewDataSourceName((tabItemAdv.Content as DataDesignView).ViewModel.DataSourceWizardViewModel.DataSourceName);
            tabItemAdv.Name = this.GetNewDataSourceName((tabItemAdv.Content as DataDesignView).ViewModel.DataSourceWizardViewModel.DataSourceName);

            datadesignView.ViewModel.ConnectionGenerated += new DataConnection.ViewModel.DataDesignViewModel.ConnectionGeneratedEventHandler(ViewModel_ConnectionGenerated);
            // The header is copied back into the view model before the binding is set, so both
            // sides start equal. The TwoWay binding below then keeps the tab header and the
            // wizard's DataSourceName in step when either changes.
            datadesignView.ViewModel.DataSourceWizardViewModel.DataSourceName = Convert.ToString(tabItemAdv.Header, CultureInfo.InvariantCulture);
            tabItemAdv.SetBinding(DesignerTabItem.HeaderProperty, new Binding()
            {
                Source = datadesignView.ViewModel.DataSourceWizardViewModel,
                Path = new PropertyPath("DataSourceName"),
                Mode = BindingMode.TwoWay
            });

            // The view is kept in a field so the Closed handler can drop its
            // PubSubDataConnectionEvent subscription if the wizard is cancelled.
            _tempDatadesignView = datadesignView;
            // The tab's dirty flag follows the view model's EnableFinish value.
            tabItemAdv.SetBinding(DesignerTabItem.IsDataSourceDirtyProperty, new Binding()
            {
                Source = datadesignView.ViewModel,
                Path = new PropertyPath("EnableFinish")
            });
            DataSourceWizard datasourcWizard = new DataSourceWizard();
            datasourcWizard.Closed += new EventHandler(datasourcWizard_Closed);
            // The wizard shares the new view's wizard view model, and its IsClose property is
            // bound TwoWay to the view model's IsClose flag, which the Closed handler reads.
            datasourcWizard.DataContext = datadesignView.ViewModel.DataSourceWizardViewModel as DataConnection.ViewModel.DataSourceWizardViewModel;
            datasourcWizard.SetBinding(DataSourceWizard.IsCloseProperty, new Binding()
            {
                Source = datadesignView.ViewModel.DataSourceWizardViewModel as DataConnection.ViewModel.DataSourceWizardViewModel,
                Path = new PropertyPath("IsClose"),
                Mode = BindingMode.TwoWay
            });
            // Before the new wizard opens, the currently held DataDesignView's subscription to
            // PubSubDataConnectionEvent is removed using its token; this is skipped when there is
            // no view or view model.
            if (this.DataDesignView != null && this.DataDesignView.ViewModel != null)
            {
                this.DataDesignView.ViewModel.IEventAggregator.GetEvent<PubSubDataConnectionEvent>().Unsubscribe(this.DataDesignView.ViewModel.DataConnectionToken);
            }

            EventLogger.LogEvent("DataSource Wizard loaded", EventLogger.Module.DataDesign);

            // ShowDialog blocks until the wizard closes, so datasourcWizard_Closed has already run
            // when this method returns.
            datasourcWizard.ShowDialog();
        }

        private void datasourcWizard_Closed(object sender, System.EventArgs e)
        {
            var datawizard = sender as DataSourceWizard;

            // Only a wizard that was not cancelled adds the prepared tab to the designer.
            if (!(datawizard.DataContext as DataConnection.ViewModel.DataSourceWizardViewModel).IsCanceled)
            {
                this.MainWindow.DesignerTab.Items.Add(tabItemAdv);
                // PreviousTabItem must be recorded before the selection moves. If the new tab were
                // selected first, this would store the DataSource type of the new tab rather than
                // the tab the user came from.
                this.MainWindow.DesignerTab.PreviousTabItem = (this.MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType.ToString();
                this.MainWindow.DesignerTab.SelectedItem = tabItemAdv;
            }

            if (_tempDatadesignView != null)
            {
                // The new view's subscription is removed only when the wizard reports both
                // IsCanceled and IsClose; a cancelled wizard without IsClose keeps it.
                if ((datawizard.DataContext as DataConnection.ViewModel.DataSourceWizardViewModel).IsCanceled && (datawizard.DataContext as DataConnection.ViewModel.DataSourceWizardViewModel).IsClose)
                {
                    _tempDatadesignView.ViewModel.IEventAggregator.GetEvent<PubSubDataConnectionEvent>().Unsubscribe(_tempDatadesignView.ViewModel.DataConnectionToken);
                }
            }

            EventLogger.LogEvent("Datasource wizard is closed", EventLogger.Module.DataDesign);
        }

        /// <summary>
        /// Re-enables tab switching on the tab that raised DataDesignTabChanged; a sender that is
        /// not a DesignerTabItem is ignored.
        /// </summary>
        public void tabItemAdv_DataDesignTabChanged(object sender, System.EventArgs args)
        {
            var tabitem = sender as DesignerTabItem;
            if (tabitem is DesignerTabItem)
            {
                tabitem.EnableTabChange = true;
            }
        }

        /// <summary>
        /// Removes the selected data source from data sources list and removes the configured controls which is associated with deleted data source.
        /// </summary>
        /// <param name="tabItem">TabItem to select datasource from data sources container</param>
        internal void RemoveDataSource(DesignerTabItem tabItem)
        {
            // The tab header is captured here and used only for the serializer below. The
            // dictionary lookups and widget matching use the container's selected list item
            // instead.
            var selectedDatasource = Convert.ToString(tabItem.Header, CultureInfo.InvariantCulture);
            var datasourcceContainer = this.MainWindow.DesignerTab.DataSourceContainer;
            if (datasourcceContainer != null)
            {
                // Nothing is removed unless an item is selected in the container's data source
                // list.
                if (datasourcceContainer.AddedDataSourceList.SelectedItem != null)
                {
                    // Widget cleanup runs only when the selected source has at least one report. A
                    // source with no reports goes straight to the delete command.
                    if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[Convert.ToString(datasourcceContainer.AddedDataSourceList.SelectedItem, CultureInfo.InvariantCulture)].Reports.Count > 0)
                    {
                        tabItem.EnableTabChange = true;
                        if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Keys.Any(x => (x == Convert.ToString(datasourcceContainer.AddedDataSourceList.SelectedItem, CultureInfo.InvariantCulture))))
                        {
                            // Walks every widget in the current dashboard. Only
                            // DashboardDataControl widgets with a non-null DataEngine whose
                            // DataSourceName equals the selected name are changed.
                            foreach (FrameworkElement addedcontrol in this.MainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Values)
                            {
                                if (addedcontrol is DashboardDataControl)
                                {
                                    if ((addedcontrol as DashboardDataControl).DataEngine != null)
                                    {
                                        if ((addedcontrol as DashboardDataControl).DataEngine.DataSourceName.Equals(Convert.ToString(datasourcceContainer.AddedDataSourceList.SelectedItem, CultureInfo.InvariantCulture)))
                                        {
                                            // Finds the designer tab whose Name matches the
                                            // widget's Name and takes its content as a
                                            // ControlDesigner. The result is null when no such tab
                                            // exists or when its content is of another type.
                                            var controldesignertab = (DesignerTabItem)this.MainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.Name == addedcontrol.Name) != null ? this.MainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.Name == addedcontrol.Name).Content as DashboardApplication.Views.ControlDesigner : null;
                                            // IndexOf returns -1 when the selected name is not in
                                            // RelationDataSources.
                                            var index = this.MainWindow.ViewModel.RelationDataSources.IndexOf(datasourcceContainer.AddedDataSourceList.SelectedItem.ToString());
                                            // The widget's configured columns are removed first,
                                            // in both the last-source and the other-sources case.
                                            datasourcceContainer.RemoveConfiguredColumns(addedcontrol as DashboardDataControl);
                                            // When the list holds only the source being removed,
                                            // the widget loses its data engine. The main view
                                            // model's selected source and the open designer's
                                            // relational source are also cleared.
                                            if (datasourcceContainer.AddedDataSourceList.Items.Count == 1)
                                            {
                                                (addedcontrol as DashboardDataControl).DataEngine = null;
                                                this.MainWindow.ViewModel.SelectedDataSource = null;
                                                if (controldesignertab != null)
                                                {
                                                    controldesignertab.DatasetDesigner.RelationalDataSource = null;
                                                }
                                            }
                                            else
                                            {
                                                if (controldesignertab != null)
                                                {
                                                    // Otherwise the widget's open designer switches to
                                                    // another source. An index other than 0 picks
                                                    // element 0, and index 0 picks element 1. For
                                                    // example, with [A, B, C], removing B (index 1)
                                                    // selects A, and removing A (index 0) selects B. An
                                                    // index of -1 also selects element 0.
                                                    controldesignertab.DataSourceList.SelectedItem = this.MainWindow.ViewModel.RelationDataSources[index != 0 ? 0 : 1];
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The data source named by the tab header is wrapped by a new serializer.
                    // ToList gives DeleteDataSourceCommand its own list of the serializer's data
                    // sources, together with the container and this designer.
                    var serializer = new DashboardSerializer();
                    serializer.WrapDataSource(selectedDatasource, false);
                    DashboardCommandManagerInformation.SetCommand(new DeleteDataSourceCommand(datasourcceContainer, this, serializer.DataSources.ToList()));
                    // After the delete command is registered with
                    // DashboardCommandManagerInformation, Execute is invoked on command.
                    command.Execute();
                }
            }
        }

        /// <summary>
        /// Opens dialog box for editing the data source.
        /// </summary>
        /// <param name="sender">Source object of command</param>
        /// <param name="args">Argument for event</param>
        internal void EditDataSource(object sender, ExecutedRoutedEventArgs args)
        {
            EditDataSourceConnection();
        }
        /// <summary>
        /// Public method for invoking the edit data source connection from MainWindow
        /// </summary>
        public void EditDataSourceConnection()
        {
            // The name comes from the container's selected list item. Converting a null selection
            // with the invariant culture yields an empty string.
            var selectedDataSource = Convert.ToString(this.MainWindow.DesignerTab.ControlsContainer.DataSourceContainer.AddedDataSourceList.SelectedItem, CultureInfo.InvariantCulture);
            // The logged parameter is read from DataSourceContainer.SelectedDataSource, separately
            // from the local value computed above.
            EventLogger.ParameterDictionary.Add("Selected data source", DataSourceContainer.SelectedDataSource);
            EventLogger.LogEvent("Edit data source option is clicked from the data sources container", EventLogger.Module.MainWindow);
            // The tab is marked refreshed before opening. Hit testing on the main window is
            // switched off while OpenDataSourceTab runs and switched back on afterwards.
            this.MainWindow.SetTabIsRefreshed(selectedDataSource);
            (System.Windows.Application.Current.MainWindow as MainWindow).IsHitTestVisible = false;
            this.OpenDataSourceTab(selectedDataSource);
            (System.Windows.Application.Current.MainWindow as MainWindow).IsHitTestVisible = true;
        }


        /// <summary>
        /// Check Server Connectivity while Open the datasource to edit
        /// </summary>
        /// <param name="selectedDataSource">SelectedDataSource</param>
        /// <returns>Return boolean true or false</returns>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "token")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "tablesCount")]
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        private bool CheckServerConnectionAvailabilty(string selectedDataSource)
        {
            // A new busy alert replaces the main window's AlertBox, with its abort button hidden.
            // Every failure path sets IsBusy to false before it shows its own message box, and the
            // end of the method clears it as well.
            this.MainWindow.AlertBox = new CustomControls.AlertBox
            {
                WaitingText = ResourceWrapper.CheckInternetConnectionWaitingText,
                WaitingHeaderText = ResourceWrapper.CheckInternetConnectionWaitingHeader,
                AbortButton = { Visibility = System.Windows.Visibility.Hidden }
            };
            this.MainWindow.AlertBox.IsBusy = true;
            // result starts true, and each caught failure sets it to false. A connection type with
            // no case here, or an ODBC type with no inner case, leaves it true without any probe.
            bool result = true;
            DbConnection tempdbConnection;
            // Both the connection type and the connection string come from the DataEngine of the
            // named source's dictionary entry.
            var connectionType = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataEngine.ConnectionType;
            var connectionString = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataEngine.ConnectionString;
            switch (connectionType)
            {
                case ConnectionProviderType.Sql:
                    // SQL Server is probed by opening and closing a connection. The using block
                    // disposes it even when Open throws.
                    using (tempdbConnection = new SqlConnection(connectionString))
                    {
                        try
                        {
                            tempdbConnection.Open();
                            tempdbConnection.Close();
                        }
                        catch (Exception ex)
                        {
                            this.MainWindow.AlertBox.IsBusy = false;
                            ExceptionLog.WriteExceptionLog(ex, string.Empty, "CheckServerConnectionAvailabilty");
                            result = false;
                            // One specific HResult shows the connectivity resource message with an
                            // OK button. Any other exception is shown with the text from
                            // MainWindow.GetExceptionMessage.
                            if (ex.HResult == -2146232060)
                                CustomControls.AlertBox.Show(ResourceWrapper.CheckInternetConnection, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            else
                                CustomControls.AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
                        }
                    }
                    break;
                case ConnectionProviderType.PostgreSQL:
                case ConnectionProviderType.AWSRedshift:
                    // PostgreSQL and Amazon Redshift sources share the same Npgsql probe.
                    using (tempdbConnection = new NpgsqlConnection(connectionString))
                    {
                        try
                        {
                            tempdbConnection.Close();
                            tempdbConnection.Open();
                            tempdbConnection.Close();
                        }
                        catch (Exception ex)
                        {
                            this.MainWindow.AlertBox.IsBusy = false;
                            ExceptionLog.WriteExceptionLog(ex, string.Empty, "CheckServerConnectionAvailabilty");
                            result = false;
                            // This branch tests its own HResult value to choose the connectivity
                            // message over the generic exception box.
                            if (ex.HResult == -2147467259)
                                CustomControls.AlertBox.Show(ResourceWrapper.CheckInternetConnection, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            else
                                CustomControls.AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
                        }
                    }
                    break;
                case ConnectionProviderType.Hive:
                    try
                    {
                        //// To check connection for hive connection.

                        string[] parameters = connectionString.Split(new char[] { ',' });
                        // The Hive connection string is comma separated as host, port and server
                        // flag. A flag of 0 selects HiveServer1 and any other number selects
                        // HiveServer2, so "h,10000,1" connects to host h on port 10000 as
                        // HiveServer2. Too few parts, or non-numeric values, throw and are caught
                        // below.
                        var client = new Syncfusion.ThriftHive.Base.HqlConnection(parameters[0], Convert.ToInt32(parameters[1]), Convert.ToInt32(parameters[2]) == 0 ? Syncfusion.ThriftHive.Base.HiveServer.HiveServer1 : Syncfusion.ThriftHive.Base.HiveServer.HiveServer2);
                        client.Open();
                        // Running SHOW DATABASES confirms that the server answers a query, not
                        // only that the socket opens.
                        var command = new Syncfusion.ThriftHive.Base.HqlCommand("SHOW DATABASES", client);
                        command.ExecuteNonQuery();
                        client.Close();
                    }
                    catch (Exception ex)
                    {
                        this.MainWindow.AlertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(ex, string.Empty, "CheckServerConnectionAvailabilty");
                        result = false;
                        // Unlike the SQL branches, the Hive connectivity message offers OK and
                        // Cancel.
                        if (ex.HResult == -2146233088)
                            CustomControls.AlertBox.Show(ResourceWrapper.CheckInternetConnection, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
                        else
                            CustomControls.AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
                    }
                    break;
                case ConnectionProviderType.Odbc:
                    // The ODBC branch chooses its probe from OdbcDbmsServerType, not from the
                    // connection string.
                    switch (OdbcDbmsServerType)
                    {
                        case OdbcDbmsType.MySQL:
                        case OdbcDbmsType.Oracle:
                        case OdbcDbmsType.Postgre:
                        case OdbcDbmsType.SQLite:
                            using (tempdbConnection = new System.Data.Odbc.OdbcConnection(connectionString))
                            {
                                try
                                {
                                    tempdbConnection.Open();
                                    tempdbConnection.Close();
                                }
                                catch (System.Data.Odbc.OdbcException odbcException)
                                {
                                    this.MainWindow.AlertBox.IsBusy = false;
                                    result = false;
                                    ExceptionLog.WriteExceptionLog(odbcException, string.Empty, "CheckServerConnectionAvailabilty");
                                    string errorMessage = string.Empty;
                                    List<string> errors = new List<string>();
                                    // The Where clause is evaluated lazily as the loop advances,
                                    // so it sees each SQLState added inside the loop. Only the
                                    // first error of each distinct state contributes a line:
                                    // errors with states X, X, Y give two lines.
                                    foreach (var item in odbcException.Errors.Cast<System.Data.Odbc.OdbcError>().Where(item => !errors.Contains(item.SQLState)))
                                    {
                                        errors.Add(item.SQLState);
                                        errorMessage += item.Message + "\r\n";
                                    }

                                    CustomControls.AlertBox.Show(errorMessage, ResourceWrapper.AlertBoxError, MessageBoxButton.OKCancel, MessageBoxImage.Error);
                                }
                                catch (Exception ex)
                                {
                                    this.MainWindow.AlertBox.IsBusy = false;
                                    result = false;
                                    ExceptionLog.WriteExceptionLog(ex, string.Empty, "CheckServerConnectionAvailabilty");
                                    if (ex.HResult == -2146232060)
                                        CustomControls.AlertBox.Show(ResourceWrapper.CheckInternetConnection, ResourceWrapper.CheckInternetConnection, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
                                    else
                                        CustomControls.AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
                                }
                            }
                            break;
                        // Spark over ODBC uses the same comma-separated host, port and server-flag
                        // format and the same Hive client probe as the Hive branch.
                        case OdbcDbmsType.Spark:
                            try
                            {
                                string[] parameters = connectionString.Split(new char[] { ',' });
                                var client = new Syncfusion.ThriftHive.Base.HqlConnection(parameters[0], Convert.ToInt32(parameters[1]), Convert.ToInt32(parameters[2]) == 0 ? Syncfusion.ThriftHive.Base.HiveServer.HiveServer1 : Syncfusion.ThriftHive.Base.HiveServer.HiveServer2);
                                client.Open();
                                var command = new Syncfusion.ThriftHive.Base.HqlCommand("SHOW DATABASES", client);
                                command.ExecuteNonQuery();
                                client.Close();
                            }
                            catch (Exception ex)
                            {
                                this.MainWindow.AlertBox.IsBusy = false;
                                ExceptionLog.WriteExceptionLog(ex, string.Empty, "CheckServerConnectionAvailabilty");
                                result = false;
                                if (ex.HResult == -2146233088)
                                    CustomControls.AlertBox.Show(ResourceWrapper.CheckInternetConnection, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
                                else
                                    CustomControls.AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
                            }
                            break;
                    }
                    break;
                case ConnectionProviderType.Salesforce:
                case ConnectionProviderType.MetaData:
                    try
                    {
                        // Salesforce and MetaData sources split the connection string on commas
                        // and pass the parts to the SOAP logon; success means the call returned
                        // without throwing.
                        SalesForceCommonFunctions.GetSoapSalesForceLogOn(connectionString.Split(new char[] { ',' }));
                    }
                    catch (Exception ex)
                    {
                        this.MainWindow.AlertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(ex, string.Empty, "CheckServerConnectionAvailabilty");
                        result = false;
                        if (ex.HResult == -2146233079)
                            CustomControls.AlertBox.Show(ResourceWrapper.CheckInternetConnection, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        else
                            CustomControls.AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
                    }
                    break;
                case ConnectionProviderType.AzureTableStorage:
                    try
                    {
                        // Azure Table Storage is probed by parsing the account string and listing
                        // its tables. Enumerating the listing with Count() happens inside the try,
                        // so its failures are caught here.
                        var account = Microsoft.WindowsAzure.Storage.CloudStorageAccount.Parse(connectionString);
                        var client = account.CreateCloudTableClient();
                        var resultSegment = client.ListTables(null, null, null);
                        var tablesCount = resultSegment.Count();
                    }
                    catch (Exception ex)
                    {
                        this.MainWindow.AlertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(ex, string.Empty, "CheckServerConnectionAvailabilty");
                        result = false;
                        if (ex.HResult == -2146233088)
                            CustomControls.AlertBox.Show(ResourceWrapper.CheckInternetConnection, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        else
                            CustomControls.AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
                    }

                    break;
                case ConnectionProviderType.MSAS:
                case ConnectionProviderType.SapBw:
                    try
                    {
                        // Analysis Services and SAP BW sources are probed by connecting an
                        // Analysis Services Server object and then disconnecting it.
                        var conn = new Microsoft.AnalysisServices.Server();
                        conn.Connect(connectionString);
                        conn.Disconnect();
                    }
                    catch (Exception ex)
                    {
                        this.MainWindow.AlertBox.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(ex, string.Empty, "CheckServerConnectionAvailabilty");
                        result = false;
                        if (ex.HResult == -2146233088)
                            CustomControls.AlertBox.Show(ResourceWrapper.CheckInternetConnection, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        else
                            CustomControls.AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
                    }

                    break;
                case ConnectionProviderType.RestApi:
                    try
                    {
                        ConnectionParameters connectionparameter = new ConnectionParameters();
                        // The new ConnectionParameters instance is replaced at once by the stored
                        // parameters of the named source.
                        connectionparameter = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[selectedDataSource].ConnectionParameters;
                        // The URL is saved so that it can be put back after the dynamic query
                        // parameter values have been substituted into it for this check.
                        var oldURL = connectionparameter.Url; //Dummy variable need to update original url after execution, because of edit connection of dialog box u need to get parameterized values
                        connectionparameter.IsParameterized = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[selectedDataSource].ConnectionParameters.IsParameterized;
                        RestApiServer restApiServer = new RestApiServer();
                        // Values from the main view model's DynamicQueryParameters are substituted
                        // into the URL before the request is made.
                        connectionparameter = ViewModel.WebDataConnectorViewModel.ReplaceURLwithParameterValues(connectionparameter, this.MainWindow.ViewModel.DynamicQueryParameters);//Replace dynamic query parameter values to dynamic URL of Dialogue box
                        var data = Task.Run<string>(() =>
                        {
                            // An AuthenticationType equal to 3 goes through GetResultForOAuth, and
                            // any other value calls GetResult with 3000. The request runs on a
                            // pool thread.
                            return connectionparameter.AuthenticationType != 3 ? restApiServer.GetResult(connectionparameter, 3000) : ViewModel.WebDataConnectorViewModel.GetResultForOAuth(connectionparameter);

                        });

                        string result1 = string.Empty;
                        // Reading Result blocks until the task finishes. A failure inside the task
                        // surfaces as an AggregateException, which the catch below handles.
                        result1 = data.Result;
                        // A response that is not valid JSON is treated as a JSON-encoded string
                        // and unwrapped into plain text. If that deserialization fails, it throws
                        // into the catch.
                        if (!DashboardApplication.ViewModel.WebDataConnectorViewModel.IsValidJson(result1))
                        {
                            result1 = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(result1);
                        }

                        // Because && binds tighter than ||, each error flag is checked only for
                        // the path that was used: restApiServer.HasError for non-OAuth requests,
                        // WebDataConnectorViewModel.HasError for OAuth ones.
                        if (connectionparameter.AuthenticationType != 3 && restApiServer.HasError || connectionparameter.AuthenticationType == 3 && DashboardApplication.ViewModel.WebDataConnectorViewModel.HasError)
                        {
                            this.MainWindow.AlertBox.IsBusy = false;
                            CustomControls.AlertBox.Show(result1, MessageBoxButton.OK, MessageBoxImage.Error);
                            // This path clears the busy state and returns false directly, so the
                            // saved URL is not restored.
                            return false;
                        }
                        else
                        {
                            // After a successful check, Url is reset so the parameter object keeps
                            // the URL it had before substitution.
                            connectionparameter.Url = oldURL;
                        }
                    }
                    catch (Exception ex)
                    {
                        this.MainWindow.AlertBox.IsBusy = false;
                        result = false;
                        ExceptionLog.WriteExceptionLog(ex, string.Empty, "CheckServerConnectionAvailabilty");
                        if (ex.HResult == -2146233088)
                            CustomControls.AlertBox.Show(ResourceWrapper.CheckInternetConnection, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        else
                            CustomControls.AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
                    }
                    break;
            }

            // Clears the busy indicator for the success paths and for connection types that had no
            // probe, then returns the result.
            this.MainWindow.AlertBox.IsBusy = false;
            return result;
        }
    }
}
