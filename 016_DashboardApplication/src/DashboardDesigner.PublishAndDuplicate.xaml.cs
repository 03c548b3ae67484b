/*
 * Publishes the open dashboard and duplicates data sources, and holds helpers for the designer's
 * data-source panel. Publishing may first offer to save, then checks the user's log-on and opens
 * either a log-on dialog or the publish dialog. Duplicating runs on a background worker behind a
 * busy alert that can be aborted. The worker either wraps the selected source or reloads it from a
 * recent data-source file, renames the copy, and imports it on the UI thread. The other helpers
 * map summary types to aggregation keywords, rename schema entries, and rebuild the sorted
 * data-source list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Threading;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules;

using System.Data;
using Syncfusion.Dashboard.Serialization;
using System.IO;
using Syncfusion.Dashboard.Base;
using System.ServiceProcess;
using DashboardApplication.CustomControls;
using System.Dynamic;

using System.Windows.Markup;
using DashboardApplication.DataConnection;
using DashboardApplication.Serialization;
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.ChildWindows.Views;
using Syncfusion.Dashboard.Base.Data;
using System.Net.NetworkInformation;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.ChildWindows.UserControls.ViewModel;
using Syncfusion.Dashboard.Base.Engine;
using System.Runtime;
using System.Windows.Threading;
using System.Threading;
using Syncfusion.DashboardDesigner.Security.Model;
using Syncfusion.DashboardDesigner.Security;
 
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.Helpers;
using DashboardApplication.Model.DashboardCommandManager;
using System.Globalization;
 
using System.Management;
using DashboardApplication.Localization;
using DashboardApplication.Views;
using System.Windows.Controls.Primitives;
using ICSharpCode.AvalonEdit;
using System.Timers;
using System.Xml;
using System.Net.Http;
using System.Net.Http.Headers;

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        #region Constructor
        // is blank category panel empty 
        #endregion

        #region Properties





        #endregion

        #region Method
        /// <summary>
        /// Publishes the current dashboard.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void PublishApplication()
        {

            // A dashboard with no unsaved edits is marked as saved, so the save prompt below is
            // skipped and the method goes straight to the log-on checks.
            if (!CurrentDashboardReport.IsDirty) { CurrentDashboardReport.IsReportSaved = true; }
            try
            {
                // Three branches follow: unsaved and the user agrees to save, unsaved and the user
                // declines, or already saved. Each one then runs the same log-on and publish
                // logic.
                if (!CurrentDashboardReport.IsReportSaved)
                {
                    // The question is built from the localized save-changes text, the dashboard's
                    // display name and the ".sydx?" suffix. Only a Yes answer saves before
                    // publishing.
                    if (DashboardApplication.CustomControls.AlertBox.Show(DashboardApplication.Localization.ResourceWrapper.DashboardDesignerAlertBoxMessageSaveChanges + " " + CurrentDashboardReport.DashboardDisplayName + ".sydx?", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // After this call the saved flag is checked again. If it is still false,
                        // the method ends without showing any log-on or publish dialog.
                        SerializeDashboard(true);

                        if (CurrentDashboardReport.IsReportSaved)
                        {
                            #region New Login window

                            string message = string.Empty;
                            // There is no signed-in user, or the user has an empty name. The tuple
                            // from IsLogOnValid carries a success flag and a message, and its
                            // message is not shown in this branch.
                            if (this.MainWindow.UserManager.CurrentUser == null || string.IsNullOrEmpty(this.MainWindow.UserManager.CurrentUser.UserName))
                            {
                                var tuple = this.MainWindow.UserManager.IsLogOnValid();
                                message = tuple.Item2;
                                if (!tuple.Item1)
                                {
                                    // A failed log-on check with no user opens the log-on dialog
                                    // in publish mode rather than showing an error.
                                    var ds = new LogOn(LogOnType.Publish, PublishType.SaveLocal);
                                    ds.ShowDialog();
                                }
                                else
                                {
                                    var PublishWindow = new PublishWindow(PublishType.SaveLocal);
                                    // The publish model is the entry whose DataSourceName equals
                                    // the selected data source, or the first entry when nothing is
                                    // selected. A selected name with no match gives null. An empty
                                    // PublishModelList throws here, and the outer catch reports
                                    // it.
                                    PublishWindow.PublishViewModel.PublishModel = PublishWindow.PublishViewModel.SelectedDatasource != null ? PublishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == (PublishWindow.PublishViewModel.SelectedDatasource)).FirstOrDefault() : PublishWindow.PublishViewModel.PublishModelList[0];
                                    PublishWindow.ShowDialog();
                                }
                            }
                            else
                            {
                                // With a user already present, a failed log-on check does not
                                // reopen the log-on dialog. Its message is shown in an alert
                                // instead.
                                var tuple = this.MainWindow.UserManager.IsLogOnValid();
                                message = tuple.Item2;
                                if (tuple.Item1)
                                {
                                    var PublishWindow = new PublishWindow(PublishType.SaveLocal);
                                    PublishWindow.PublishViewModel.PublishModel = PublishWindow.PublishViewModel.SelectedDatasource != null ? PublishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == (PublishWindow.PublishViewModel.SelectedDatasource)).FirstOrDefault() : PublishWindow.PublishViewModel.PublishModelList[0];
                                    PublishWindow.ShowDialog();
                                }
                                else if (message == "One or more errors occurred.")
                                {
                                    AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, null, MessageBoxImage.Error);
                                }
                                else
                                {
                                    AlertBox.Show(message);
                                }
                            }
                            #endregion

                        }

                    }
                    else
                    {
                        #region New Login window
                        // The user declined to save, so the same log-on flow runs and the
                        // dashboard is published without being saved first.
                        string message = string.Empty;
                        if (this.MainWindow.UserManager.CurrentUser == null || string.IsNullOrEmpty(this.MainWindow.UserManager.CurrentUser.UserName))
                        {
                            var tuple = this.MainWindow.UserManager.IsLogOnValid();
                            message = tuple.Item2;
                            if (!tuple.Item1)
                            {
                                var ds = new LogOn(LogOnType.Publish, PublishType.SaveLocal);
                                ds.ShowDialog();
                            }
                            else
                            {
                                var PublishWindow = new PublishWindow(PublishType.SaveLocal);
                                PublishWindow.PublishViewModel.PublishModel = PublishWindow.PublishViewModel.SelectedDatasource != null ? PublishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == (PublishWindow.PublishViewModel.SelectedDatasource)).FirstOrDefault() : PublishWindow.PublishViewModel.PublishModelList[0];
                                PublishWindow.ShowDialog();
                            }
                        }
                        else
                        {
                            var tuple = this.MainWindow.UserManager.IsLogOnValid();
                            message = tuple.Item2;
                            if (tuple.Item1)
                            {
                                var PublishWindow = new PublishWindow(PublishType.SaveLocal);
                                PublishWindow.PublishViewModel.PublishModel = PublishWindow.PublishViewModel.SelectedDatasource != null ? PublishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == (PublishWindow.PublishViewModel.SelectedDatasource)).FirstOrDefault() : PublishWindow.PublishViewModel.PublishModelList[0];
                                // When the empty-categories flag is set, it is cleared and the
                                // method returns before the publish dialog opens. The flag is
                                // therefore used up by one publish attempt. This check exists only
                                // in the signed-in branches here and in the already-saved path.
                                if (_isCategoriesEmpty)
                                {
                                    _isCategoriesEmpty = false;
                                    return;
                                }
                                PublishWindow.ShowDialog();
                            }
                            else if (message == "One or more errors occurred.")
                            {
                                AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, null, MessageBoxImage.Error);
                            }
                            else
                            {
                                AlertBox.Show(message);
                            }
                        }
                        #endregion

                    }
                }
                else
                {
                    #region New Login window
                    // The dashboard is already saved or was never changed, so the log-on and
                    // publish flow runs with no prompt.
                    string message = string.Empty;
                    if (this.MainWindow.UserManager.CurrentUser == null || string.IsNullOrEmpty(this.MainWindow.UserManager.CurrentUser.UserName))
                    {
                        var tuple = this.MainWindow.UserManager.IsLogOnValid();
                        message = tuple.Item2;
                        if (!tuple.Item1)
                        {
                            var ds = new LogOn(LogOnType.Publish, PublishType.SaveLocal);
                            ds.ShowDialog();
                        }
                        else
                        {
                            var PublishWindow = new PublishWindow(PublishType.SaveLocal);
                            PublishWindow.PublishViewModel.PublishModel = PublishWindow.PublishViewModel.SelectedDatasource != null ? PublishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == (PublishWindow.PublishViewModel.SelectedDatasource)).FirstOrDefault() : PublishWindow.PublishViewModel.PublishModelList[0];
                            PublishWindow.ShowDialog();
                        }
                    }
                    else
                    {
                        var tuple = this.MainWindow.UserManager.IsLogOnValid();
                        message = tuple.Item2;
                        if (tuple.Item1)
                        {
                            var PublishWindow = new PublishWindow(PublishType.SaveLocal);
                            PublishWindow.PublishViewModel.PublishModel = PublishWindow.PublishViewModel.SelectedDatasource != null ? PublishWindow.PublishViewModel.PublishModelList.Where(i => i.DataSourceName == (PublishWindow.PublishViewModel.SelectedDatasource)).FirstOrDefault() : PublishWindow.PublishViewModel.PublishModelList[0];
                            if (_isCategoriesEmpty)
                            {
                                _isCategoriesEmpty = false;
                                return;
                            }
                            PublishWindow.ShowDialog();
                        }
                        else if (message == "One or more errors occurred.")
                        {
                            AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, null, MessageBoxImage.Error);
                        }
                        else
                        {
                            AlertBox.Show(message);
                        }
                    }
                    #endregion

                }
            }

            catch (Exception ex)
            {
                // Every failure in the flow is logged first. The alert then uses DD004 for the
                // aggregate-error text and the general exception message for anything else.
                ExceptionLog.WriteExceptionLog(ex, null);
                if (ex.Message == "One or more errors occurred.")
                {
                    AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, ex, MessageBoxImage.Error);
                }
                else
                {
                    AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        ///    To get the aggregation tpye for the selected datasource
        /// </summary>
        /// <returns> returns aggregation type</returns>
        public static string GetModifiedAggregationType(SummaryType value)
        {
            // Maps a summary type to its aggregation keyword. For example, Sum gives "SUM",
            // DistinctCount gives "COUNTD" and PopulationVariance gives "VAR". Any other member
            // gives an empty string.
            switch (value)
            {
                case SummaryType.Sum:
                    return "SUM";
                case SummaryType.Count:
                    return "COUNT";
                case SummaryType.DistinctCount:
                    return "COUNTD";
                case SummaryType.Max:
                    return "MAX";
                case SummaryType.Min:
                    return "MIN";
                case SummaryType.PopulationStandardDeviation:
                    return "STDEV";
                case SummaryType.PopulationVariance:
                    return "VAR";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Opens the preview settings dialog modally. Only ArgumentNullException and
        /// InvalidOperationException are logged and shown here, and any other exception reaches the
        /// caller.
        /// </summary>
        public static void PreviewConfiguration()
        {
            try
            {
                 PreviewSettingsWindow dc = new PreviewSettingsWindow();
                dc.ShowDialog();
            }
            catch (ArgumentNullException ex)
            {
                ExceptionLog.WriteExceptionLog(ex, null);
                AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
            }
            catch (InvalidOperationException ex)
            {
                ExceptionLog.WriteExceptionLog(ex, null);
                AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
            }
        }
        #endregion
        /// <summary>
        /// Handles the Execute event of the duplicate data source command.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void DuplicateDataSource(object sender, ExecutedRoutedEventArgs args)
        {
            // The worker, the token source and the alert are locals captured by the abort handler,
            // DoWork and RunWorkerCompleted, so each call to this method has its own set.
            CancelSupportedBackgroundWorker backgroundWorker = new CancelSupportedBackgroundWorker { WorkerSupportsCancellation = true };
            CancellationTokenSource cts = new CancellationTokenSource();
            // The alert starts busy and shows the duplicate-database waiting texts until the
            // worker completes, fails or is aborted.
            var alertBox = new AlertBox { IsBusy = true, WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDuplicateDB, WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDuplicateDB };
            //command to add the datasource
            DashboardCommandManagerInformation command = new DashboardCommandManagerInformation();

            DataSourceContainer dsContainer = this.MainWindow.DesignerTab.DataSourceContainer;
            // Convert.ToString turns a null selection into an empty string, so the code that
            // follows gets an empty name rather than null.
            string SelectedDataSource = Convert.ToString(dsContainer.AddedDataSourceList.SelectedItem, System.Globalization.CultureInfo.InvariantCulture);
            // The selected name is recorded as a parameter only when debug logging is enabled,
            // before the click event is logged.
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled == true)
            {
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Selected Data source", SelectedDataSource);
                DesignerLogManager.EventLogger.LogEvent("Duplicate datasource is clicked", DesignerLogManager.EventLogger.Module.MainWindow);
            }
            DashboardSerializer serializer = new DashboardSerializer();
            // The copy's name is worked out once on the UI thread, before the worker starts. The
            // abort handler and DoWork both use this same value.
            string DuplicateName = this.MainWindow.ViewModel.UpdateDuplicateDataSourceName(SelectedDataSource, "_Copy");
            // On abort, this cancels the token, stops the worker, and then removes every registry
            // entry keyed by the copy's name, so a half-built duplicate leaves nothing behind. The
            // button is disabled first so the abort cannot run twice. The name is the one worked
            // out above, so the handler does not depend on serializer.DataSources.
            alertBox.AbortButton.Click += (object obj, RoutedEventArgs argu) =>
                {
                    alertBox.AbortButton.IsEnabled = false;
                    cts.Cancel();
                    backgroundWorker.CancelAsync();
                    backgroundWorker.Abort();
                    backgroundWorker.Dispose();
                    GC.Collect();
                    if (this.MainWindow.ViewModel.RelationalDataManagerList.ContainsKey(DuplicateName))
                    {
                        this.MainWindow.ViewModel.RelationalDataManagerList.Remove(DuplicateName);
                    }
                    if (this.MainWindow.ViewModel.RelationalDashboardReportList.ContainsKey(DuplicateName))
                    {
                        this.MainWindow.ViewModel.RelationalDashboardReportList.Remove(DuplicateName);
                    }
                    if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(DuplicateName))
                    {
                        DataSourceWizardViewModel.RdbDictionary.Remove(DuplicateName);
                    }
                    if (this.MainWindow.ViewModel.RelationDataSources.Contains(DuplicateName))
                    {
                        this.MainWindow.ViewModel.RelationDataSources.Remove(DuplicateName);
                    }
                };
            // The blending engines are refreshed from the current relational engines only when the
            // relational dictionary holds at least one entry.
            if (DataSourceWizardViewModel.RdbDictionary != null && DataSourceWizardViewModel.RdbDictionary.Count > 0)
            {
                Syncfusion.Dashboard.Base.Engine.BlendingDataEngine.GetBlendingEngines(DataSourceWizardViewModel.GetRelationalEngines());
            }
            // This runs on a worker thread. Changes to the alert and the import command go through
            // the dispatcher.
            backgroundWorker.DoWork += delegate (object obje, DoWorkEventArgs arg)
            {
                try
                {
                    string FilePath = string.Empty;
                    // A file path is looked for only when the dictionary already has an entry
                    // under the copy's name. The path is then taken from the first recent data
                    // source whose Id equals the selected source's DataSourceId.
                    if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(DuplicateName))
                    {
                        if (this.MainWindow.RecentDataSourceList != null
                            && this.MainWindow.RecentDataSourceList.Any(i => i.Id == DataSourceWizardViewModel.RdbDictionary[SelectedDataSource].DataSourceId))
                        {
                            FilePath = this.MainWindow.RecentDataSourceList.Where(i => i.Id == DataSourceWizardViewModel.RdbDictionary[SelectedDataSource].DataSourceId).ToList()[0].DataSourcePath;
                        }
                    }
                    {
                        // Without a file path, the selected live source is wrapped into
                        // serializer.DataSources and honours the cancellation token. With a path,
                        // the collection is read back from that file.
                        if (string.IsNullOrEmpty(FilePath))
                        {
                            serializer.WrapDataSource(SelectedDataSource, false, null, cts.Token);
                        }
                        else
                        {
                            serializer.DataSources = GetDataSourceFromRecentList(FilePath);
                        }
                        // Only the first data source is renamed and given a fresh Guid, so the
                        // copy gets its own name and identity.
                        if (serializer.DataSources != null && serializer.DataSources.Count > 0)
                        {
                            serializer.DataSources[0].Name = DuplicateName;
                            serializer.DataSources[0].Id = Guid.NewGuid();
                        }

                        // User filters on the copy are passed with the main window's filters to
                        // UpdateUserFilterName, and only when there is at least one filter.
                        if (serializer.DataSources.Count > 0 && serializer.DataSources[0].UserFilters != null && serializer.DataSources[0].UserFilters.Count > 0)
                        {
                            this.MainWindow.ViewModel.UpdateUserFilterName(this.MainWindow.UserFilters, serializer.DataSources[0].UserFilters);
                        }
                        // The import command is registered with the copied sources and the token.
                        // Dispatcher.Invoke then blocks this worker until the command runs on the
                        // UI thread at Background priority.
                        DashboardCommandManagerInformation.SetCommand(new ImportDataSourceCommand(this, serializer.DataSources.ToList(), null, cts.Token));
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                        {
                            command.Execute();
                        }));
                    }
                }

                catch (ThreadAbortException)
                {
                    // Reached when the abort handler aborts the worker thread. The busy state is
                    // cleared on the UI thread and the work is marked as cancelled.
                    this.Dispatcher.Invoke(new Action(() => { alertBox.IsBusy = false; }), DispatcherPriority.Background);
                    arg.Cancel = true;
                }
                catch (Exception ex)
                {
                    // For any other failure the busy state is cleared first, then the error is
                    // shown and logged.
                    this.Dispatcher.Invoke(new Action(() => { alertBox.IsBusy = false; }), DispatcherPriority.Background);
                    AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
                    ExceptionLog.WriteExceptionLog(ex, null);
                }
            };
            backgroundWorker.RunWorkerCompleted += delegate (object obje, RunWorkerCompletedEventArgs arg)
            {
                // Runs when the worker finishes, whether it succeeded, failed or was cancelled, so
                // the busy indicator is always removed.
                alertBox.IsBusy = false;
                alertBox.IsBusy = false;
            };
            // The token is also passed as the worker argument. DoWork uses the captured token
            // source, though, not arg.Argument.
            backgroundWorker.RunWorkerAsync(cts.Token);
        }
        /// <summary>
        /// Reads the data sources from a saved data source file.
        /// </summary>
        /// <param name="dataSourceFilePath">data source file path</param>
        /// <returns>the data sources read from the file</returns>
        private static Syncfusion.Dashboard.Base.Serialization.DataSourceCollection GetDataSourceFromRecentList(string dataSourceFilePath)
        {
            // A missing file gives an empty collection, not null. XML that cannot be read makes
            // Deserialize throw, and the catch in the duplicate worker handles it.
            Syncfusion.Dashboard.Base.Serialization.DataSourceCollection dsCollection = new Syncfusion.Dashboard.Base.Serialization.DataSourceCollection();
            if (File.Exists(dataSourceFilePath))
            {
                using (FileStream fs = new FileStream(dataSourceFilePath, FileMode.Open))
                {
                    System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(Syncfusion.Dashboard.Base.Serialization.DataSourceCollection));
                    dsCollection = ser.Deserialize(fs) as Syncfusion.Dashboard.Base.Serialization.DataSourceCollection;
                }
            }
            return dsCollection;
        }
        internal static RelationalConnectionProperties UpdateSchemaDataSourceName(RelationalConnectionProperties properties, string newName)
        {
            // The properties object is changed in place and the same instance is returned.
            foreach (Syncfusion.Dashboard.Base.Data.SchemaInfo SchInfo in properties.SchemaDetails)
            {
                // In query mode, every schema entry except the "[Expression].[Fields]" entry has
                // its caption, column names and key replaced by the new name.
                if (properties.DataEngine.IsQueryMode == true)
                {
                    if (!SchInfo.Key.Equals("[Expression].[Fields]"))
                    {
                        SchInfo.Caption = newName;
                        SchInfo.ColumnName = newName;
                        SchInfo.UniqueColumnName = newName;
                        SchInfo.Key = newName;
                    }
                }
                // Every entry and its child entries are moved to the new data source name,
                // whatever the mode.
                SchInfo.DataSourceName = newName;
                if (SchInfo.SchemaInfoCollection.Count > 0)
                {
                    SchInfo.SchemaInfoCollection.ForEach(i => i.DataSourceName = newName);
                }
                // The original schema collection is renamed inside the loop. It is renamed only
                // when SchemaDetails has at least one entry, and again for each entry.
                if (properties.DataEngine.OriginalSchemaInfoCollection.Count > 0)
                {
                    properties.DataEngine.OriginalSchemaInfoCollection.ForEach(i => i.DataSourceName = newName);
                }
            }
            return properties;
        }
        /// <summary>
        /// Updates the relational datasource.
        /// </summary>
        internal void UpdateRelationalDatasource()
        {
            // Holds the list's selected position, which is restored after the list is rebound.
            int index;
            if (this.MainWindow.ViewModel.RelationDataSources != null)
            {
                // Each relational dictionary key not yet in RelationDataSources is added, so
                // existing names are never duplicated.
                foreach (string DataSource in DataSourceWizardViewModel.RdbDictionary.Keys)
                {
                    if (!this.MainWindow.ViewModel.RelationDataSources.Contains(DataSource))
                    {
                        this.MainWindow.ViewModel.RelationDataSources.Add(DataSource);
                    }
                }
            }
            DataSourceContainer dsContainer = this.MainWindow.DesignerTab.DataSourceContainer;
            // The delete and edit buttons are enabled only while at least one relational data
            // source exists.
            dsContainer.DataSourceDeleteButtonIsEnable = this.MainWindow.ViewModel.RelationDataSources.Count > 0 ? true : false;
            dsContainer.DataSourceEditButtonIsEnable = this.MainWindow.ViewModel.RelationDataSources.Count > 0 ? true : false;
            index = dsContainer.AddedDataSourceList.SelectedIndex;
            // Clearing ItemsSource first makes the list rebind to the new sorted sequence, which
            // includes any names just added.
            dsContainer.AddedDataSourceList.ItemsSource = null;
             
            // Names are sorted with the default string comparer. OrderBy is lazy, so the sort runs
            // when the list enumerates it.
            dsContainer.AddedDataSourceList.ItemsSource = this.MainWindow.ViewModel.RelationDataSources.OrderBy(i => i);
            // The previous position is restored, not the previous name. If there was no selection
            // (-1) and three sources exist, the first is selected. If position 2 was selected,
            // position 2 is selected again even when sorting moved a different name there.
            dsContainer.AddedDataSourceList.SelectedIndex = index == -1 && this.MainWindow.ViewModel.RelationDataSources.Count > 0 ? 0 : index;
        }
        /// <summary>
        /// saves the data source
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">routed event args</param>
        internal void SaveDataSource(object sender, ExecutedRoutedEventArgs args)
        {
            // Saving the data source is passed on to SaveAtLocation, and the command's sender and
            // arguments are not used.
            SaveAtLocation();
        }
    }
}
