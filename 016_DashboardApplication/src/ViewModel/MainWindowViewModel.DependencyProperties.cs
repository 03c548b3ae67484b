/*
 * Switches a relational data connection into extract mode and declares the view model's
 * dependency-property registrations. The switch runs through a BackgroundWorker, but DoWork hands
 * the whole body to the UI dispatcher at Background priority, so engine, widget and tab changes
 * all happen on the UI thread. It points the temp and internal connection strings at a new SQLite
 * extract file, updates key information, and copies every non-expression table into that file. It
 * then converts expression tables and flags each dashboard widget bound to the same engine for
 * reload. Finally it refreshes the matching data design tab. The alert box stays busy from start
 * until the work finishes or fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Linq;
using DashboardApplication.CustomControls;
using DashboardApplication.Modules.Controls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.Views;
using ConnectionProviderType=Syncfusion.Dashboard.Base.Data.ConnectionProviderType;
using Syncfusion.Dashboard.Base.DataExtracter;
using RelationalConnectionProperties = DashboardApplication.Modules.RelationalConnectionProperties;
using Syncfusion.Dashboard.Base.Data;


namespace DashboardApplication.ViewModel
{

    public partial class MainWindowViewModel : ViewModelBase
    {
        #region dependencyProperties

        /// <summary>
        /// Registered without default metadata, so the dependency property's default value is null.
        /// </summary>
        public static readonly DependencyProperty SelectedDataSourceProperty =
            DependencyProperty.Register("SelectedDataSource", typeof(string), typeof(MainWindowViewModel));
        public string SelectedDataSource
        {
            get;
            set;
        }

        #region Auto Refresh Settings

        public static readonly DependencyProperty AutoRefreshSettingProperty = DependencyProperty.Register(
         "AutoRefreshSetting", typeof(AutoRefreshSetting), typeof(MainWindowViewModel));

        public AutoRefreshSetting AutoRefreshSetting
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// The names of the connected data sources, which the designer's data source lists show.
        /// </summary>
        public static readonly DependencyProperty RelationDataSourcesProperty =
            DependencyProperty.Register("RelationDataSources", typeof(ObservableCollection<String>), typeof(MainWindowViewModel));

        /// <summary>Gets or sets the RelationDataSources dependency property.</summary>
        public ObservableCollection<String> RelationDataSources
        {
            // Returns null until a collection is assigned, because the registration gives no
            // default value.
            get { return (ObservableCollection<String>)this.GetValue(RelationDataSourcesProperty); }
            set { this.SetValue(RelationDataSourcesProperty, value); }
        }

        #region Publish Properties

        public static readonly DependencyProperty PublishPropertiesProperty =
            DependencyProperty.Register("PublishProperties", typeof(PublishProperties), typeof(MainWindowViewModel));

        public PublishProperties PublishProperties
        {
            get;
            set;
        }
        #endregion
        #endregion

        #region Data Source

        #region Switch Exatract Mode

        /// <summary>
        /// Method to switch the relational connection properties to extract mode
        /// </summary>
        /// <param name="relationalConnectionProperties">RelationalConnectionProperties</param>
        private void SwitchToExtractMode(RelationalConnectionProperties relationalConnectionProperties, AlertBox alertBox)
        {
            // This try covers only setting up and starting the worker; failures inside the
            // dispatched delegate are caught by the inner catch.
            try
            {
                // Busy is raised before the worker starts, so the alert covers the whole switch,
                // including the queued dispatcher work.
                alertBox.IsBusy = true;

                var backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += delegate
                {

                    // Invoke blocks the worker thread until this delegate finishes on the UI
                    // thread, so RunWorkerCompleted fires only after the extraction ends.
                    System.Windows.Application.Current.Dispatcher.Invoke(delegate
                    {
                        try
                        {
                            // The same extract file, a new one beneath the environment folder's
                            // TempDB directory, is used as the temp connection string, the engine's
                            // internal connection string and the extract destination. All three
                            // must stay identical for the copied tables to be found again.
                            string internalConnectionString = SQLiteExtracter.GetInternalSqliteConnectionString(null, this.EnvironmentFolder + "TempDB\\");

                            relationalConnectionProperties.TempConnectionString =
                                internalConnectionString;

                            // The temp connection is described as OleDb with an unknown ODBC
                            // server type, matching the SQLite extract string assigned above.
                            relationalConnectionProperties.TempConnectionType =
                                ConnectionProviderType.OleDb;
                            relationalConnectionProperties.TempOdbcDbmsServerType =
                                OdbcDbmsType.UnKnown;

                            // Clearing the server-mode provider and setting IsExtractMode move the
                            // engine off the live source and onto the extract.
                            relationalConnectionProperties.DataEngine.ServerModeDataProvider = null;

                            relationalConnectionProperties.DataEngine.IsExtractMode = true;

                            relationalConnectionProperties.DataEngine.InternalConnectionString =
                                internalConnectionString;

                            // Key information is updated on both schema lists, skipping expression
                            // tables, before any data is copied.
                            relationalConnectionProperties.SchemaDetails.Where(table => !table.IsExpression)
                                    .ForEach(UpdateSchemaKeyInformationForOdbcAnsiSql);

                            relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection.Where(
                                table =>
                                    !table.IsExpression).ForEach(UpdateSchemaKeyInformationForOdbcAnsiSql);

                            // Each non-expression table is copied from the engine's original
                            // connection string into the extract file; expression tables are not
                            // copied here and are handled below.
                            relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection.Where(
                                table =>
                                    !table.IsExpression).ForEach(
                                table =>
                                    DataExtractEngine.MoveDataFromOdbcAnsiSqlToSqlite(table,
                                        relationalConnectionProperties.DataEngine.ConnectionString,
                                        internalConnectionString));

                            // Gathers the child schema entries of every non-expression table; for
                            // example, tables with 3 and 2 children give 5 entries for the
                            // expression conversion.
                            ObservableCollection<SchemaInfo> selectedSchemaInfoCollection = new ObservableCollection<SchemaInfo>();

                            foreach (SchemaInfo schemaInfo in
                                relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection)
                            {
                                if (!schemaInfo.IsExpression)
                                {
                                    foreach (SchemaInfo expressionSchemaInfo in
                                        schemaInfo.SchemaInfoCollection)
                                    {
                                        selectedSchemaInfoCollection.Add(expressionSchemaInfo);
                                    }
                                }
                            }

                            ConvertExpressionToExtractMode(relationalConnectionProperties, selectedSchemaInfoCollection);

                            // Collects data widgets from every designer whose DataEngine is this
                            // same engine instance; the Id check adds a widget only once, even if
                            // several designers hold it.
                            var widgets = new List<DashboardDataControl>();
                            ((App.Current.MainWindow as MainWindow).DashboardDesignerCollection).ForEach(designer =>
                                                    designer.CurrentDashboardReport.WidgetCollection.Values.Where(
                                                        widget =>
                                                            (widget is DashboardDataControl) &&
                                                            ((widget as DashboardDataControl).DataEngine) ==
                                                            relationalConnectionProperties.DataEngine &&
                                                            widgets.All(tempWidget =>
                                                                tempWidget.Id != (widget as DashboardDataControl).Id)).ForEach(
                                                                widget => widgets.Add(widget as DashboardDataControl)));

                            widgets.ForEach(
                                    dataControl =>
                                {
                                    // Each widget is made the active report and marked to reload,
                                    // so it reads from the extract the next time the dashboard
                                    // loads.
                                    DataDesignViewModel.SetActiveReport(dataControl);
                                    dataControl.IsReloadWhileDashboardLoad = true;
                                });


                            // The tab is matched by header text against SelectedDataSource; if no
                            // tab matches, or its content is not a DataDesignView, the refresh is
                            // skipped.
                            var tabItem =
                                (App.Current.MainWindow as MainWindow).DesignerTab.Items.Cast<DesignerTabItem>()
                                    .FirstOrDefault(i => i.Header.ToString() == SelectedDataSource);
                            if (tabItem != null)
                            {
                                var dataDesignView = tabItem.Content as DataDesignView;
                                if (dataDesignView != null)
                                {
                                    dataDesignView.ViewModel.RefreshExtractModeInformation();
                                }
                            }
                            // The engine's table name is reset to the first original table's key;
                            // an empty collection leaves TableName unchanged.
                            if (relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection.Count > 0)
                            {
                                relationalConnectionProperties.DataEngine.TableName =
                                    relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection[0].Key;
                            }
                        }
                        catch (Exception exception)
                        {
                            // Errors are logged and swallowed, and any changes already made to the
                            // connection properties stay in place.
                            ExceptionLog.WriteExceptionLog(exception);
                        }
                        finally
                        {
                            // Clears busy even when the switch fails partway.
                            alertBox.IsBusy = false;
                        }
                    }, DispatcherPriority.Background);
                };
                backgroundWorker.RunWorkerCompleted += delegate
                {
                    // Clears busy again once the worker finishes, which also covers a DoWork that
                    // ends without reaching the inner finally.
                    alertBox.IsBusy = false;
                };
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception exception)
            {
                // Logs failures raised while setting up or starting the worker.
                ExceptionLog.WriteExceptionLog(exception);
            }
        }
        #endregion
        #endregion
    }
}
