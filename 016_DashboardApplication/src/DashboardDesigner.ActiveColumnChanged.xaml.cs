/*
 * Reacts to a column being added to or removed from a report in the dashboard designer, and pushes
 * the resulting query back into the dashboard. NotifyActiveColumnChanged first builds an
 * EngineChangedEventArgs on the UI thread. For a filter area it holds a small report made of just
 * the filter's column; for any other control it holds the whole active report. A BackgroundWorker
 * then runs the engine query, or a dispatcher call does when a custom widget was copied. The
 * completion handler then activates the report, raises the change or switches to extract mode. The
 * isColumnDropped and isCustomWidgetCopied fields carry state between these stages and are reset
 * at the end.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner : UserControl

    {
        #region Hide Table Column

        /// <summary>
        /// Method to notify the columns added or removed in report
        /// </summary>
        /// <param name="dataEngine"> RelationalEngine model </param>
        /// <param name="currentDashboardReport"> Current dashboard report </param>
        /// <param name="schemaInfo"> Schema info </param>
        /// <param name="isShowExtractAlert"> Flag to show extract alert </param>
        private void NotifyActiveColumnChanged(RelationalEngine dataEngine, DashboardReport currentDashboardReport, SchemaInfo schemaInfo, bool isShowExtractAlert)
        {
            // A non-null schemaInfo means a column was dropped. A null one means the current
            // selection is being refreshed, as in the recursive call in the completion handler.
            // The flag chooses which filter branch runs below.
            this.isColumnDropped = schemaInfo != null ? true : false;
            // Set only in the branch that refreshes the selected filter item. The worker runs the
            // engine query only while this stays null, so a refreshed filter is applied with the
            // args built here and no new query.
            SchemaInfo filterSchemaInfo = null;
            var _dashboardUpdategWorker = new BackgroundWorker();
            EngineChangedEventArgs _args = new EngineChangedEventArgs();
            // Taken on the UI thread so that the worker can later marshal the custom-widget path
            // back onto it.
            var thread = System.Windows.Application.Current.Dispatcher;

            // In a control tab, only the data control whose name matches the selected control gets
            // its loading indicator. This happens before any work starts.
            if ((MainWindow.DesignerTab.SelectedItem as CustomControls.DesignerTabItem).ContentType == CustomControls.DesignerTabItemType.Control)
            {
                foreach (var addedControl in currentDashboardReport.AddedControls.Values.Where(addedcontrol => addedcontrol is Modules.Controls.DashboardDataControl).Select(addedcontrol => addedcontrol as Modules.Controls.DashboardDataControl))
                {
                    if (MainWindow.DesignerTab.SelectedControl != null && addedControl.Name.Equals(MainWindow.DesignerTab.SelectedControl.Name))
                    {
                        addedControl.ShowLoadingIndicator = true;
                    }
                }
            }

            // Without an active report, _args keeps no report name or relational report, and only
            // AddedSchemaInfo is set further down.
            if (currentDashboardReport.ActiveReport != null)
            {
                // For Filter Control
                if ((MainWindow.DesignerTab.SelectedItem as CustomControls.DesignerTabItem).ContentType == CustomControls.DesignerTabItemType.Filter)
                {
                    // Filter areas query a fresh RelationalReport that holds only the filter's own
                    // column, not every column of the active report.
                    _args.CurrentReportName = currentDashboardReport.ActiveReport.ReportName;
                    RelationalReport report = new RelationalReport();
                    _args.RelationalReport = report;
                    // The dropped column is already in the active report's columns, so it was
                    // added rather than removed.
                    if (isColumnDropped && currentDashboardReport.ActiveReport.ColumnElements.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                    {
                        // Copies every active-report column with the same data source and unique
                        // name as the dropped one. The report name is set to the active report's
                        // name.
                        foreach (var item in currentDashboardReport.ActiveReport.ColumnElements.Where(i => i.DataSourceName == schemaInfo.DataSourceName && i.UniqueColumnName == schemaInfo.UniqueColumnName))
                        {
                            _args.RelationalReport.ColumnElements.Add(item);
                            _args.RelationalReport.ReportName = _args.CurrentReportName;
                        }

                        _args.RelationalReport.DataSourceName = schemaInfo.DataSourceName;
                        _args.RelationalReport.ReportColumnCount = currentDashboardReport.ActiveReport.ReportColumnCount;

                        // Create new filter
                        if (currentDashboardReport.FilterLayout.FilterItems == null)
                        {
                            currentDashboardReport.FilterLayout.FilterItems = new List<FilterItemSerializer>();
                            var filterItem = GetFilterItem(GetFilterWidgetType(schemaInfo), schemaInfo, dataEngine, currentDashboardReport);
                            // The filter item shares the same RelationalReport object as _args.
                            // Renaming it to the filter's name therefore also changes the source
                            // report name that the worker derives its minimal data setting from.
                            filterItem.RelationalReport = _args.RelationalReport;
                            filterItem.RelationalReport.ReportName = filterItem.Name;
                            currentDashboardReport.FilterLayout.FilterItems.Add(filterItem);
                        }

                        // Create new List of filter if old filter doesn't match with dropped column name                        
                        else if (!currentDashboardReport.FilterLayout.FilterItems.Any(i => i.RelationalReport != null && i.RelationalReport.ColumnElements[0].UniqueColumnName == schemaInfo.UniqueColumnName))
                        {
                            var filterItem = GetFilterItem(GetFilterWidgetType(schemaInfo), schemaInfo, dataEngine, currentDashboardReport);
                            filterItem.RelationalReport = _args.RelationalReport;
                            filterItem.RelationalReport.ReportName = filterItem.Name;
                            currentDashboardReport.FilterLayout.FilterItems.Add(filterItem);
                            // The lambdas capture dataEngine itself, so reassigning it here
                            // changes which engine the worker queries. The engine comes from the
                            // first registered data source whose name matches.
                            var dataSource = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Values.Where(i => i.DataSourceName == _args.RelationalReport.DataSourceName).FirstOrDefault();
                            dataEngine = dataSource.DataEngine;
                        }
                    }
                    else if (isColumnDropped)
                    {
                        // Updated new filter properties based on selected column
                        if (currentDashboardReport.ActiveReport.ColumnElements.Count > 0)
                        {
                            _args.RelationalReport.ColumnElements.Add(currentDashboardReport.ActiveReport.ColumnElements[0]);
                            _args.RelationalReport.DataSourceName = currentDashboardReport.ActiveReport.ColumnElements[0].DataSourceName;
                            var dataSource = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Values.Where(i => i.DataSourceName == _args.RelationalReport.DataSourceName).FirstOrDefault();
                            dataEngine = dataSource.DataEngine;
                        }

                        // Remove filter item
                        foreach (FilterItemSerializer filterItem in currentDashboardReport.FilterLayout.FilterItems.ToList().Where(i => i.RelationalReport.ColumnElements[0].UniqueColumnName == schemaInfo.UniqueColumnName))
                        {
                            currentDashboardReport.FilterLayout.FilterItems.Remove(filterItem);
                            currentDashboardReport.AddedControls.Remove(filterItem.Name);
                            currentDashboardReport.WidgetCollection.Remove(filterItem.Name);
                        }
                    }
                    else
                    {
                        var filterItems = ((MainWindow.DesignerTab.SelectedItem as CustomControls.DesignerTabItem).Content as Views.ControlDesigner).Control as DashboardControls.DashboardFilterArea;
                        if (filterItems.SelectedItem != null)
                        {
                            var filterItem = currentDashboardReport.FilterLayout.FilterItems.FirstOrDefault(i => i.Name == filterItems.SelectedItem.Name);
                            if (filterItem != null)
                            {
                                filterSchemaInfo = filterItem.RelationalReport.ColumnElements[0];
                                // Same column copy as the drop case, but keyed on the selected
                                // filter's column instead of a dropped one.
                                foreach (var item in currentDashboardReport.ActiveReport.ColumnElements.Where(i => i.DataSourceName == filterSchemaInfo.DataSourceName && i.UniqueColumnName == filterSchemaInfo.UniqueColumnName))
                                {
                                    _args.RelationalReport.ColumnElements.Add(item);
                                    _args.RelationalReport.ReportName = _args.CurrentReportName;
                                }

                                _args.RelationalReport.DataSourceName = filterSchemaInfo.DataSourceName;
                                var dataSource = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Values.FirstOrDefault(i => i.DataSourceName == filterSchemaInfo.DataSourceName);
                                // The engine is swapped only when a data source with that name is
                                // registered; otherwise the caller's engine stays.
                                if (dataSource != null)
                                {
                                    dataEngine = dataSource.DataEngine;
                                }

                                // Create new filter
                                if (currentDashboardReport.FilterLayout.FilterItems == null)
                                {
                                    currentDashboardReport.FilterLayout.FilterItems = new List<FilterItemSerializer>();
                                    var updatedFilterItem = GetFilterItem(GetFilterWidgetType(filterSchemaInfo), filterSchemaInfo, dataEngine, currentDashboardReport);
                                    updatedFilterItem.RelationalReport = _args.RelationalReport;
                                    updatedFilterItem.RelationalReport.ReportName = updatedFilterItem.Name;
                                    currentDashboardReport.FilterLayout.FilterItems.Add(updatedFilterItem);
                                }
                                // Create new List of filter if old filter doesn't match with dropped column name                        
                                else if (!currentDashboardReport.FilterLayout.FilterItems.Any(i => i.RelationalReport.ColumnElements[0].UniqueColumnName == filterSchemaInfo.UniqueColumnName))
                                {
                                    var updatedFilterItem = GetFilterItem(GetFilterWidgetType(filterSchemaInfo), filterSchemaInfo, dataEngine, currentDashboardReport);
                                    updatedFilterItem.RelationalReport = _args.RelationalReport;
                                    updatedFilterItem.RelationalReport.ReportName = updatedFilterItem.Name;
                                    currentDashboardReport.FilterLayout.FilterItems.Add(updatedFilterItem);
                                }
                            }
                        }
                    }
                }
                // For Report Control
                else
                {
                    _args.CurrentReportName = currentDashboardReport.ActiveReport.ReportName;
                    // Report controls hand the whole active report to the engine, so its own
                    // report name becomes the source report name.
                    _args.RelationalReport = currentDashboardReport.ActiveReport;
                }
            }

            // Set active column result to engine changed event args
            _args.AddedSchemaInfo = schemaInfo;

            _dashboardUpdategWorker.DoWork += new DoWorkEventHandler(delegate (object obj, DoWorkEventArgs arg)
            {
                // None means no extract-mode prompt has been shown. The completion handler reads
                // this value through SwitchingResult.
                MessageBoxResult response = MessageBoxResult.None;

                // A copied custom widget runs the same query synchronously on the UI thread at
                // SystemIdle priority. response is passed by value, so the prompt result comes
                // back only inside the returned args.
                if (isCustomWidgetCopied)
                {
                    thread.Invoke(DispatcherPriority.SystemIdle, new Action(() =>
                    {
                        _args = CustomWidgetNotifyActiveColumnChanged(_args, dataEngine, currentDashboardReport, filterSchemaInfo, schemaInfo, response, isShowExtractAlert);
                    }));
                }
                else
                {
                    try
                    {
                        if (filterSchemaInfo == null)
                        {

                            // The target stays the active report's name. The source may be a
                            // filter item's name when the filter branch renamed the shared report.
                            string targetReportName = _args.CurrentReportName;
                            string sourceReportName = _args.RelationalReport.ReportName != null ? _args.RelationalReport.ReportName : _args.CurrentReportName;

                            MinimalDataSetting minimalDataSetting = new MinimalDataSetting();

                            // The text before the first underscore picks the minimal data setting.
                            // For example, "Chart_3" gives "Chart". A blank name, or one such as
                            // "_3" whose first part is empty, skips the call and keeps a default
                            // MinimalDataSetting.
                            if (!string.IsNullOrWhiteSpace(targetReportName) && !string.IsNullOrWhiteSpace(targetReportName.Split('_')[0])
                                && !string.IsNullOrWhiteSpace(sourceReportName) && !string.IsNullOrWhiteSpace(sourceReportName.Split('_')[0]))
                            {
                                SetMinimalDataSettingForControl(out minimalDataSetting, sourceReportName.Split('_')[0], _args.RelationalReport, dataEngine, currentDashboardReport.ActiveReport.IsRawData);
                            }


                            // The engine returns a new args object that replaces the one built
                            // above. Its report name is then forced back to the target, so
                            // completion activates the report that was active when the call began.
                            _args = dataEngine.NotifyOnActiveColumnsChanged(_args.RelationalReport, schemaInfo, minimalDataSetting);
                            _args.CurrentReportName = targetReportName;


                            // After a successful query, the user is asked about switching to
                            // extract mode only when the caller requested it and the engine has a
                            // server-mode provider.
                            if (isShowExtractAlert && dataEngine.ServerModeDataProvider != null)
                            {
                                var unsupportedFeatures = dataEngine.ServerModeDataProvider.UnsupportedFeatures;
                                response = MainWindowViewModel.IsSwitchToExtractMode(unsupportedFeatures);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // Exceptions with this HResult and an "Invalid column" message get a
                        // dedicated alert. The method then returns without setting IsException, so
                        // completion still applies the args. The finally block still runs before
                        // the return.
                        if (exception.HResult == -2146232060 && exception.Message.Contains("Invalid column"))
                        {
                            AlertBox.Show("DD017", ResourceWrapper.InValidColumnName, $"{exception.Message}\n{ResourceWrapper.InvalidColumnDetail}", exception, MessageBoxImage.Error);
                            return;
                        }

                        // Retrial options for thrift server exception
                        if (exception.HResult == -2146233079)
                        {
                            _args = RetryOptionOfNotifyActiveColumnChanged(exception, dataEngine, currentDashboardReport, schemaInfo, _args);
                            return;
                        }


                        // The extract-mode prompt here receives the exception, so the user can
                        // choose to switch after a failure.
                        if (isShowExtractAlert && dataEngine.ServerModeDataProvider != null)
                        {
                            var unsupportedFeatures = dataEngine.ServerModeDataProvider.UnsupportedFeatures;
                            response = MainWindowViewModel.IsSwitchToExtractMode(unsupportedFeatures, exception);
                        }

                        // Unless the user chose to switch, the dropped schema is removed from the
                        // row, column, filter and calculation lists of the target report. For
                        // example, a column dropped into rows whose query failed makes only the
                        // row removal true. That is enough to set IsAddedSchemaRemovedByError.
                        if (response != MessageBoxResult.Yes)
                        {
                            if (_args != null)
                            {
                                _args.IsException = true;
                                if (_args.AddedSchemaInfo != null && currentDashboardReport.Reports[_args.CurrentReportName] != null)
                                {
                                    bool isRowItemRemoved = currentDashboardReport.Reports[_args.CurrentReportName].RowElements.Remove(_args.AddedSchemaInfo);
                                    bool isColumnItemRemoved = currentDashboardReport.Reports[_args.CurrentReportName].ColumnElements.Remove(_args.AddedSchemaInfo);
                                    bool isFilterItemRemoved = currentDashboardReport.Reports[_args.CurrentReportName].FilterElements.Remove(_args.AddedSchemaInfo);
                                    bool isCalculationItemRemoved = currentDashboardReport.Reports[_args.CurrentReportName].Calculations.Remove(_args.AddedSchemaInfo);
                                    _args.IsAddedSchemaRemovedByError = isRowItemRemoved || isColumnItemRemoved || isFilterItemRemoved || isCalculationItemRemoved;
                                }
                            }


                            // Show alert
                            if (response == MessageBoxResult.None)
                            {
                                // HiveThrift connections show a generic resource message instead
                                // of the exception text.
                                string messageResult = dataEngine.ConnectionType == ConnectionProviderType.HiveThrift ? ResourceWrapper.HiveThriftBaseErrors : exception.Message;
                                AlertBox.Show(messageResult, MessageBoxButton.OK, MessageBoxImage.Error);
                            }

                            ExceptionLog.WriteExceptionLog(exception, dataEngine.ServerModeDataProvider.GeneratedQueryText);
                        }
                    }
                    finally
                    {
                        // Runs after the early returns too, so the completion handler always sees
                        // the prompt result when args exist.
                        if (_args != null)
                        {
                            _args.SwitchingResult = response;
                        }
                    }
                }
            });

            // Update control defined properties
            _dashboardUpdategWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate (object obj, RunWorkerCompletedEventArgs arg)
            {
                // The handler runs after the worker ends. It brings the main window back to the
                // front if it is no longer active.
                if (!(System.Windows.Application.Current.MainWindow as MainWindow).IsActive)
                {
                    (System.Windows.Application.Current.MainWindow as MainWindow).Activate();
                }

                if (_args != null)
                {
                    // Yes switches the data source to extract mode instead of applying the query
                    // result.
                    if (_args.SwitchingResult == MessageBoxResult.Yes)
                    {
                        this.MainWindow.ViewModel.SwitchToExtractMode(dataEngine.DataSourceName);
                    }
                    else if (_args.SwitchingResult == MessageBoxResult.No && _args.IsAddedSchemaRemovedByError)
                    {
                        this.NotifyActiveColumnChanged(dataEngine, currentDashboardReport, null, false);
                    }
                    else
                    {
                        try
                        {
                            // The report named by the args is activated first, so that the change
                            // event is raised for that report.
                            if (_args.CurrentReportName != null)
                            {
                                currentDashboardReport.SetActiveReport(_args.CurrentReportName);
                            }

                            // The change is skipped after a failed query or when the abort flag is
                            // set. The report is still activated.
                            if (!_args.IsException && !isAbortClicked)
                            {
                                currentDashboardReport.OnActiveColumnsChanged(_args);
                            }
                        }
                        catch (Exception exception)
                        {
                            ExceptionLog.WriteExceptionLog(exception, dataEngine.ServerModeDataProvider.GeneratedQueryText);
                        }
                    }
                }

                // Both flags are cleared only after completion, since the worker and the filter
                // branch read them while the query runs.
                isColumnDropped = false;
                isCustomWidgetCopied = false;
            });
            // The control itself is passed as the worker argument; DoWork never reads it.
            _dashboardUpdategWorker.RunWorkerAsync(this);
        }

        /// <summary>
        /// Shows the error with OK and Cancel, with AlertBox.IsRetry set first. OK re-runs the same
        /// engine query, and a repeat of the same HResult recurses. The prompt therefore returns
        /// until the query succeeds or the user cancels. Any other exception during a retry is
        /// dropped, and the args come back unchanged.
        /// </summary>
        EngineChangedEventArgs RetryOptionOfNotifyActiveColumnChanged(Exception ex, RelationalEngine dataEngine, DashboardReport currentDashboardReport, SchemaInfo schemaInfo, EngineChangedEventArgs args)
        {
            AlertBox.IsRetry = true;
            if (AlertBox.Show(ex.Message, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK) == MessageBoxResult.OK)
            {
                #region Retry Catch

                try
                {
                    // Same source and target naming and minimal-setting rules as the first
                    // attempt, so a retry queries exactly the same report.
                    string targetReportName = args.CurrentReportName;
                    string sourceReportName = args.RelationalReport.ReportName != null ? args.RelationalReport.ReportName : args.CurrentReportName;

                    MinimalDataSetting minimalDataSetting = new MinimalDataSetting();

                    if (!string.IsNullOrWhiteSpace(targetReportName) && !string.IsNullOrWhiteSpace(targetReportName.Split('_')[0])
                        && !string.IsNullOrWhiteSpace(sourceReportName) && !string.IsNullOrWhiteSpace(sourceReportName.Split('_')[0]))
                    {
                        SetMinimalDataSettingForControl(out minimalDataSetting, sourceReportName.Split('_')[0], args.RelationalReport, dataEngine, currentDashboardReport.ActiveReport.IsRawData);
                    }

                    args = dataEngine.NotifyOnActiveColumnsChanged(args.RelationalReport, schemaInfo, minimalDataSetting);
                    args.CurrentReportName = targetReportName;
                }
                catch (Exception e)
                {
                    if (e.HResult == -2146233079)
                    {
                        return RetryOptionOfNotifyActiveColumnChanged(e, dataEngine, currentDashboardReport, schemaInfo, args);
                    }
                }

                #endregion  Retry Catch
            }
            else
            {
                // On Cancel, the dropped schema is removed from the four report lists. No
                // exception or rollback flag is set on the args, so completion still treats them
                // as a success.
                if (args != null && args.AddedSchemaInfo != null && currentDashboardReport.Reports[args.CurrentReportName] != null)
                {
                    currentDashboardReport.Reports[args.CurrentReportName].RowElements.Remove(args.AddedSchemaInfo);
                    currentDashboardReport.Reports[args.CurrentReportName].ColumnElements.Remove(args.AddedSchemaInfo);
                    currentDashboardReport.Reports[args.CurrentReportName].FilterElements.Remove(args.AddedSchemaInfo);
                    currentDashboardReport.Reports[args.CurrentReportName].Calculations.Remove(args.AddedSchemaInfo);
                }
            }

            return args;
        }

        /// <summary>
        /// Repeats the worker's query and error handling, but runs inside a dispatcher call. info
        /// is the refreshed filter's column: when it is set, the query is skipped and args come
        /// back unchanged. response is a copy, so a prompt answer reaches the caller only through
        /// args.SwitchingResult, which is set in finally.
        /// </summary>
        EngineChangedEventArgs CustomWidgetNotifyActiveColumnChanged(EngineChangedEventArgs args, RelationalEngine dataEngine, DashboardReport currentDashboardReport, SchemaInfo info, SchemaInfo schemaInfo, MessageBoxResult response, bool isShowExtractAlert)
        {
            #region Try Catch

            try
            {
                if (info == null)
                {
                    string targetReportName = args.CurrentReportName;
                    string sourceReportName = args.RelationalReport.ReportName != null ? args.RelationalReport.ReportName : args.CurrentReportName;

                    MinimalDataSetting minimalDataSetting = new MinimalDataSetting();

                    if (!string.IsNullOrWhiteSpace(targetReportName) && !string.IsNullOrWhiteSpace(targetReportName.Split('_')[0])
                        && !string.IsNullOrWhiteSpace(sourceReportName) && !string.IsNullOrWhiteSpace(sourceReportName.Split('_')[0]))
                    {
                        SetMinimalDataSettingForControl(out minimalDataSetting, sourceReportName.Split('_')[0], args.RelationalReport, dataEngine, currentDashboardReport.ActiveReport.IsRawData);
                    }

                    args = dataEngine.NotifyOnActiveColumnsChanged(args.RelationalReport, schemaInfo, minimalDataSetting);
                    args.CurrentReportName = targetReportName;

                    if (isShowExtractAlert && dataEngine.ServerModeDataProvider != null)
                    {
                        response = MainWindowViewModel.IsSwitchToExtractMode(dataEngine.ServerModeDataProvider.UnsupportedFeatures);
                    }
                }

                return args;
            }
            catch (Exception exception)
            {
                // Returns the args as they were. SwitchingResult is still written by the finally
                // block on the way out.
                if (exception.HResult == -2146232060 && exception.Message.Contains("Invalid column"))
                {
                    AlertBox.Show("DD017", ResourceWrapper.InValidColumnName, $"{exception.Message}\n{ResourceWrapper.InvalidColumnDetail}", exception, MessageBoxImage.Error);
                    return args;
                }

                // Retrial options for thrift server exception
                if (exception.HResult == -2146233079)
                {
                    args = RetryOptionOfNotifyActiveColumnChanged(exception, dataEngine, currentDashboardReport, schemaInfo, args);
                    return args;
                }


                if (isShowExtractAlert && dataEngine.ServerModeDataProvider != null)
                {
                    response = MainWindowViewModel.IsSwitchToExtractMode(dataEngine.ServerModeDataProvider.UnsupportedFeatures, exception);
                }

                // Rollback matches the worker's. The added schema leaves all four lists of the
                // target report, and the flag records whether any list held it.
                if (response != MessageBoxResult.Yes)
                {
                    if (args != null)
                    {
                        args.IsException = true;
                        if (args.AddedSchemaInfo != null && currentDashboardReport.Reports[args.CurrentReportName] != null)
                        {
                            bool isRowItemRemoved = currentDashboardReport.Reports[args.CurrentReportName].RowElements.Remove(args.AddedSchemaInfo);
                            bool isColumnItemRemoved = currentDashboardReport.Reports[args.CurrentReportName].ColumnElements.Remove(args.AddedSchemaInfo);
                            bool isFilterItemRemoved = currentDashboardReport.Reports[args.CurrentReportName].FilterElements.Remove(args.AddedSchemaInfo);
                            bool isCalculationItemRemoved = currentDashboardReport.Reports[args.CurrentReportName].Calculations.Remove(args.AddedSchemaInfo);
                            args.IsAddedSchemaRemovedByError = isRowItemRemoved || isColumnItemRemoved || isFilterItemRemoved || isCalculationItemRemoved;
                        }
                    }


                    // Show alert
                    if (response == MessageBoxResult.None)
                    {
                        string messageResult = dataEngine.ConnectionType == ConnectionProviderType.HiveThrift ? ResourceWrapper.HiveThriftBaseErrors : exception.Message;
                        AlertBox.Show(messageResult, MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    ExceptionLog.WriteExceptionLog(exception, dataEngine.ServerModeDataProvider.GeneratedQueryText);
                }
            }

            #endregion Try Catch

            finally
            {
                if (args != null)
                {
                    args.SwitchingResult = response;
                }
            }

            // Reached only after the catch handled an error without returning. The try block
            // returns on its own.
            return args;
        }

        /// <summary>
        /// Chooses the widget for a filter built from a column. When the filter area's
        /// FilterPanelCall flag is false, the column's data type decides. When it is true, the flag
        /// is cleared so that only this call uses the panel choice. The panel's SelectedType text
        /// then picks the widget. For example, "Range slider" gives RangeSlider, and a second call
        /// falls back to the data type.
        /// </summary>
        internal ItemType GetFilterWidgetType(SchemaInfo schemaInfo)
        {

            var itemToPlace = SelectedControl as DashboardControls.DashboardFilterArea;

            if (itemToPlace.FilterPanelCall == false)
            {
                itemToPlace.FilterPanelCall = false;
                return GetFilterWidgetTypeBasedOnDataType(schemaInfo);
            }

            itemToPlace.FilterPanelCall = false;

            switch (itemToPlace.SelectedType)
            {
                // Combo, check and list box widgets clear the column's sort direction on the
                // passed schema. Date pickers and range sliders keep it.
                case "Combo box":
                    schemaInfo.SortDirection = SortDirection.None;
                    return ItemType.ComboBoxWidget;
                case "Check box":
                    schemaInfo.SortDirection = SortDirection.None;
                    return ItemType.CheckBoxWidget;
                case "Date picker":
                    return ItemType.DatePickerWidget;
                case "List box":
                    schemaInfo.SortDirection = SortDirection.None;
                    return ItemType.ListBoxWidget;
                case "Range slider":
                    return ItemType.RangeSlider;
                // Any other panel text falls back to a combo box.
                default:
                    return ItemType.ComboBoxWidget;
            }
        }

        /// <summary>
        /// Method to get filter widget type
        /// </summary>
        /// <param name="schemaInfo"> schema info </param>
        /// <returns> Item type </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal ItemType GetFilterWidgetTypeBasedOnDataType(SchemaInfo schemaInfo)
        {
            // Matching is exact and case-sensitive. "Int32" and "DOUBLE" give RangeSlider, but
            // "INT" or "float" fall to the combo-box default. "Boolean" and "Byte[]" give check
            // boxes.
            switch (schemaInfo.DataType)
            {
                case "string":
                case "String": return ItemType.ComboBoxWidget;

                case "Double":
                case "int":
                case "Int16":
                case "Int32":
                case "Int64":
                case "Integer":
                case "numeric":
                case "smallint":
                case "UInt32":
                case "UInt64":
                case "DOUBLE":
                case "UInt16":
                case "Decimal":
                    return ItemType.RangeSlider;

                case "date":
                case "DateTime":
                case "Date":
                case "datetime2":
                case "datetime":
                case "datetimeoffset":
                case "DATETIME":
                case "DBDate":
                case "time":
                    return ItemType.DatePickerWidget;
                case "Byte[]":
                case "Boolean":
                    return ItemType.CheckBoxWidget;
                default: return ItemType.ComboBoxWidget;
            }
        }

        /// <summary>
        /// Method to get filter item
        /// </summary>
        /// <param name="type"> Item Type </param>
        /// <param name="schemaInfo"> Schema info </param>
        /// <param name="dataEngine"> Relational engine</param>
        /// <param name="currentDashboardReport"> Current dashboard report </param>
        /// <returns> Filter Item serializer </returns>
        internal FilterItemSerializer GetFilterItem(ItemType type, SchemaInfo schemaInfo, RelationalEngine dataEngine, DashboardReport currentDashboardReport)
        {
            // Resolves the filter area from the currently selected designer tab and passes it to
            // the overload that places the item.
            var itemToPlace = ((MainWindow.DesignerTab.SelectedItem as CustomControls.DesignerTabItem).Content as Views.ControlDesigner).Control as DashboardControls.DashboardFilterArea;
            return this.GetFilterItem(type, schemaInfo, dataEngine, currentDashboardReport, itemToPlace);
        }
        #endregion Hide Table Column

    }
}
