/*
 * Rebuilds the designer's widgets from a deserialized layout, then loads data into them. The first
 * pass goes through the dashboard items and loads each widget's relational report in one of three
 * ways, chosen by the format flags: from the matching report in the serialization parameters, from
 * every file in the imported widgets folder, or from the item's own properties. The second pass
 * runs through the application dispatcher. For each relational engine it fetches data in parallel
 * for matching data controls, stores the results in a concurrent dictionary and queues failures
 * for a single retry prompt. Finally, each stored result is applied to its control and the control
 * is marked as loaded.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DashboardApplication.CustomControls;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;


namespace DashboardApplication
{
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        /// <summary>
        /// When both isOldSydxFile and isNewSydw are false, the packaged report branch runs. When
        /// isNewSydw is true, the widget file branch wins, even if isOldSydxFile is also true. The
        /// default token equals CancellationToken.None, and the checks below compare against None,
        /// so with the default token this method never returns early.
        /// </summary>
        public void DeserializeLayout(IEnumerable<DashboardItem> dashboardItems,
            DashboardSerializableParameters serializableParameter, bool isOldSydxFile, bool isNewSydw,
            bool fromImport, bool isSameReport, CancellationToken token = default)
        {
            //if we are not doing double click(Ctrl+C and Ctrl+V) action and not importing the widget then only clear the widgets
            //if we are not in the same report then wee need to clear the widgets(While clicking refresh)
            if (!fromImport && !isSameReport)
            {
                // Existing children stay on the canvas when widgets are imported or the same
                // report is reloaded, so incoming widgets are added next to them.
                DesignCanvas.ClearChildren();
            }

            // The list is emptied before UpdateRelationalDatasource is called, so this method
            // starts it from nothing on each layout load.
            MainWindow.ViewModel.RelationDataSources.Clear();
            UpdateRelationalDatasource();
            // The same container is passed to every report loader in the loop below.
            var container = MainWindow.DesignerTab.LinkedReportContainer;
            foreach (var dashboardItem in dashboardItems)
            {
                // This flag is read again in the data pass, where only items with IsNotInCanvas
                // set get data while an imported widget is being loaded.
                if (MainWindow.IsImportedWidget)
                {
                    dashboardItem.IsNotInCanvas = true;
                }

                if (!isOldSydxFile && !isNewSydw)
                {
                    string filepath = null;
                    // The folder is chosen by priority. Opening or server import comes first, then
                    // copy mode once a layout is loaded, then fromImport, then TempDir. For
                    // example, fromImport true together with isImportDashboardUsingOpen true still
                    // reads ImportedDashboard\Widgets\.
                    if (MainWindow.isImportDashboardUsingOpen || MainWindow.IsImportFromServer) filepath = MainWindow.ImportedDashboard + @"\Widgets\";
                    else if (MainWindow.isCopyDashboard && isLayoutLoaded)
                        filepath = EnvironmentFolder + @"TempSave\Widgets\";
                    else if (fromImport)
                        filepath = EnvironmentFolder + @"ImportedWidgets\Widgets\";
                    else filepath = EnvironmentFolder + "TempDir\\Widgets\\";
                    // Every package holds its widgets' reports in this folder (Widgets\<UniqueReportName>.xml);
                    // a folder missing throws DirectoryNotFoundException, aborting the whole load.
                    Directory.GetFiles(filepath);

                    // The layout and the widget's report spell the unique report name alike
                    // (DashboardSerializer.DashboardLayout and .DashboardItem); null when no report matches, passed on unchanged.
                    var report = serializableParameter.Reports.FirstOrDefault(i => i.DashboardItem.UniqueReportName == dashboardItem.UniqueReportName);
                    // Its own map shapes and pictures are read from the package the report was read from.
                    packageResourceFolder = serializableParameter.ResourceDataLocation;
                    // When no report in the parameters has this item's unique report name, report
                    // is null here.
                    MainWindow.LoadRelationalReportFromStream(report, dashboardItem, container, token);
                    // Cancellation is checked after each item's report has loaded, so a cancelled
                    // load skips the remaining items and the whole data pass.
                    if (token != CancellationToken.None && token.IsCancellationRequested)
                        return;

                    // Packaged items skip both of the format branches below.
                    continue;
                }

                // Every dashboard item is loaded against every widget file in the folder. With 3
                // items and 2 files, LoadRelationalReportForWidget runs 6 times.
                if (isNewSydw)
                {
                    // Get all the file paths of widget
                    string[] widgetFiles = Directory.GetFiles(EnvironmentFolder + @"ImportedWidgets\Widgets\");
                    // Resources for this format always come from the fixed imported widgets
                    // folder, not from the serialization parameters.
                    packageResourceFolder = EnvironmentFolder + @"ImportedWidgets\Resources";
                    foreach (string filePath in widgetFiles)
                    {
                        // Each file is opened for the duration of one load and closed at the end
                        // of the using block, before the next file is opened.
                        using (_relationalReportFileStream = new FileStream(filePath, FileMode.Open))
                        {
                            // Load report from widget file.
                            MainWindow.LoadRelationalReportForWidget(_relationalReportFileStream, dashboardItem,
                                container, token);
                            // Returning from inside the using block still disposes the open
                            // stream.
                            if (token != CancellationToken.None && token.IsCancellationRequested)
                                return;
                        }

                    }
                }
                else
                {
                    // Old-format items are loaded from their own properties with a null third
                    // argument, and the IsOldCanvas flag is set on the main window first.
                    MainWindow.IsOldCanvas = true;
                    LoadPropertiesOfWidget(container, dashboardItem, null, token);
                }
            }

            // When no engines are registered, no data is fetched and the widgets remain unloaded.
            if (MainWindow.ViewModel.RelationalDataManagerList != null)
            {
                // Keyed by widget key. TryAdd keeps the first result for a key, so a later fetch
                // for the same key is discarded.
                ConcurrentDictionary<string, EngineChangedEventArgs> controlsToConfigure =
                    new ConcurrentDictionary<string, EngineChangedEventArgs>();
                // One queue collects failures across all engines. Parallel workers enqueue into it
                // concurrently.
                ConcurrentQueue<ParallelException> exceptions = new ConcurrentQueue<ParallelException>();
                // The report is read once here and captured by the dispatcher lambda and the
                // parallel workers.
                DashboardReport activeReport = CurrentDashboardReport;
                // Invoke is synchronous. The calling thread waits at Background priority until
                // every engine has been processed, so controlsToConfigure is complete when the
                // loop below starts.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    var engines = MainWindow.ViewModel.RelationalDataManagerList;
                    if (MainWindow.ViewModel.RelationalDataManagerList != null)
                    {
                        // Engines are processed one after another. Parallelism happens only within
                        // the widgets of a single engine.
                        foreach (RelationalEngine engine in engines.Values)
                        {
                            // The filter is turned into a dictionary before iteration starts. It
                            // keeps data controls that are outside the filter area, have an
                            // engine, are not yet loaded, and use this engine's data source name.
                            // Parallel.ForEach returns only after every worker has finished.
                            Parallel.ForEach(
                                CurrentDashboardReport.WidgetCollection.Where(i =>
                                        i.Value is DashboardDataControl &&
                                        !(i.Value as DashboardDataControl).IsInFilterArea &&
                                        (i.Value as DashboardDataControl).DataEngine != null && !(i.Value as DashboardDataControl).IsWidgetLoaded &&
                                        (i.Value as DashboardDataControl).DataEngine.DataSourceName.Equals(engine.DataSourceName))
                                    .ToDictionary(i => i.Key, i => i.Value), item =>
                                    {
                                    //check that item is not empty item or widget was not in canvas when import
                                        DashboardItem dashboardItem =
                                        MainWindow.IsImportedWidget && dashboardItems != null
                                            ? dashboardItems.ToList().Find(i => i.ReportName.Equals(item.Key) &&
                                                                               i.IsNotInCanvas)
                                            : null;
                                        // This condition is equivalent to: not in imported-widget
                                        // mode, or in that mode with a matching item whose
                                        // ReportName equals the key and whose IsNotInCanvas is
                                        // set.
                                        if (dashboardItem != null || (dashboardItem == null && !MainWindow.IsImportedWidget))
                                        {
                                            try
                                            {
                                                // The inner catch logs the error and wraps it with
                                                // the widget key. The outer catch queues it, so one
                                                // failing widget neither stops the other workers nor
                                                // escapes Parallel.ForEach.
                                                try
                                                {
                                                    //Minimal data setting is not required when creating widget
                                                    MinimalDataSetting minimalDataSetting = new MinimalDataSetting();
                                                    //If any deserialization issue list item might not exist based on the index.
                                                    if (!string.IsNullOrWhiteSpace(item.Key) &&
                                                        !string.IsNullOrWhiteSpace(item.Key.Split('_')[0]))
                                                    {
                                                        // Only the text before the first underscore of the
                                                        // key is passed on. For example, the key "Chart_3"
                                                        // gives "Chart". If that part is blank, the default
                                                        // MinimalDataSetting is used.
                                                        SetMinimalDataSettingForControl(out minimalDataSetting,
                                                            item.Key.Split('_')[0],
                                                            activeReport.Reports[item.Key], engine,
                                                            activeReport.ActiveReport.IsRawData);
                                                    }

                                                    // Nothing is fetched when this engine's report list
                                                    // is empty, and the widget stays unloaded.
                                                    if (MainWindow.ViewModel.RelationalDashboardReportList[engine.DataSourceName].Reports.Count > 0)
                                                    {
                                                        // Images fetch data only when data binding is
                                                        // checked. Every other data control always fetches.
                                                        if (item.Value is DashboardImage)
                                                        {
                                                            DashboardImage dashboardImage = item.Value as DashboardImage;
                                                            if (dashboardImage != null && dashboardImage.BindDataIsChecked)
                                                            {
                                                                controlsToConfigure.TryAdd(item.Key,
                                                                    engine.FetchDataInParallel(
                                                                        MainWindow.ViewModel
                                                                            .RelationalDashboardReportList[
                                                                                engine.DataSourceName]
                                                                            .Reports,
                                                                        activeReport.ActiveReport, item.Key,
                                                                        minimalDataSetting));
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (item.Value is DashboardCustomWidget)
                                                            {
                                                                // For custom widgets, the active report's
                                                                // IsCustomWidget flag is copied onto this widget's
                                                                // report in the engine's list before the fetch.
                                                                MainWindow.ViewModel
                                                                    .RelationalDashboardReportList[engine.DataSourceName]
                                                                    .Reports[item.Key].IsCustomWidget =
                                                                    activeReport.ActiveReport.IsCustomWidget;
                                                            }
                                                            controlsToConfigure.TryAdd(item.Key,
                                                                engine.FetchDataInParallel(
                                                                    MainWindow.ViewModel.RelationalDashboardReportList[
                                                                        engine.DataSourceName].Reports,
                                                                    activeReport.ActiveReport, item.Key,
                                                                    minimalDataSetting));
                                                        }

                                                    }
                                                }
                                                catch (Exception e)
                                                {
                                                    // Errors are logged here and logged again in the
                                                    // outer catch, this time together with the engine's
                                                    // generated query text.
                                                    ExceptionLog.WriteExceptionLog(e);
                                                    throw new ParallelException(e, item.Key);
                                                }
                                            }
                                            catch (ParallelException parallelException)
                                            {
                                                exceptions.Enqueue(parallelException);
                                                ExceptionLog.WriteExceptionLog(parallelException,
                                                    engine.ServerModeDataProvider.GeneratedQueryText);
                                            }
                                        }
                                    }
                                );
                            //Again fetch the data for deserialization Exception widgets
                            if (exceptions.Count > 0)
                            {
                                // The display names of the failed widgets are joined, one per
                                // line, to build the alert text.
                                string controls = string.Empty;
                                exceptions.ToList().ForEach(i =>
                                {
                                    controls += ((DashboardDataControl)CurrentDashboardReport.WidgetCollection[i.ReportName]).DisplayName + "\n";
                                    ExceptionLog.WriteExceptionLog(i.ExceptionMessage);
                                });
                                // IsRetry is set before Show so that the alert is shown as a retry
                                // prompt.
                                AlertBox.IsRetry = true;
                                MessageBoxResult result = AlertBox.Show(
                                    ResourceWrapper.ParallelQueryExecutionProblemPart1 + "\n" + controls,
                                    string.Empty, MessageBoxButton.OKCancel, MessageBoxImage.Hand);
                                // With OK, each failed widget is fetched again one at a time on
                                // the dispatcher thread. The fetch uses the widget's own engine
                                // and the designer's reports, without a minimal data setting.
                                // Cancel leaves those widgets out of the apply loop.
                                if (result == MessageBoxResult.OK)
                                {
                                    foreach (ParallelException exception in exceptions)
                                    {
                                        controlsToConfigure.TryAdd(exception.ReportName,
                                            ((DashboardDataControl)
                                                CurrentDashboardReport.WidgetCollection[exception.ReportName]).DataEngine
                                            .FetchDataInParallel(CurrentDashboardReport.Reports,
                                                activeReport.ActiveReport, exception.ReportName));
                                    }
                                }
                            }

                        }
                    }

                }));
                // Results are applied after Invoke has returned, in the dictionary's enumeration
                // order.
                foreach (var key in controlsToConfigure)
                {
                    // The report is captured outside the try block so the catch can remove the
                    // failed entry from it.
                    DashboardReport report = ((DashboardDataControl)CurrentDashboardReport.WidgetCollection[key.Key])
                                                 .CurrentDashboardReport;
                    // The control's Tag, converted to a string with invariant culture, selects the
                    // active report before the new columns are applied.
                    try
                    {
                        ((DashboardDataControl)CurrentDashboardReport.WidgetCollection[key.Key])
                            .CurrentDashboardReport.
                            SetActiveReport(
                                Convert.ToString(
                                    ((DashboardDataControl)CurrentDashboardReport.WidgetCollection[key.Key]).Tag,
                                    CultureInfo.InvariantCulture));
                        // The binding check is repeated here, so an image whose binding is now
                        // unchecked gets no column update but is still marked as loaded.
                        if (CurrentDashboardReport.WidgetCollection[key.Key] is DashboardImage)
                        {
                            if (
                                (CurrentDashboardReport.WidgetCollection[key.Key] as DashboardImage)
                                .BindDataIsChecked)
                            {
                                ((DashboardDataControl)CurrentDashboardReport.WidgetCollection[key.Key])
                                    .CurrentDashboardReport.OnActiveColumnsChanged(key.Value);
                            }
                        }
                        else
                        {
                            ((DashboardDataControl)CurrentDashboardReport.WidgetCollection[key.Key])
                                .CurrentDashboardReport.OnActiveColumnsChanged(key.Value);
                        }

                        ((DashboardDataControl)CurrentDashboardReport.WidgetCollection[key.Key]).IsWidgetLoaded = true;
                    }
                    catch (Exception exception)
                    {
                        // On failure, the report with this key is removed from the control's
                        // report collection. IsWidgetLoaded stays false, and the user is shown the
                        // key of the failed widget.
                        if (report.Reports.Count > 0)
                        {
                            var reportFind = report.Reports.FindReportByName(key.Key);
                            if (reportFind != null)
                            {
                                report.Reports.Remove(reportFind);
                            }
                        }

                        ExceptionLog.WriteExceptionLog(exception);
                        AlertBox.Show(ResourceWrapper.DeserializationError + " " + key.Key,
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                }

                controlsToConfigure = null;
            }


        }
    }
}
