/*
 * Keeps dashboard widget reports consistent with the fields chosen in the data design. When a
 * control's data columns change and the control uses this view model's data source, its report is
 * found by the control's Tag; captions are refreshed from the schema, and fields that are no
 * longer selected are removed from the report, along with filter settings that pointed at them.
 * SetActiveReport makes a control's report the active one and pushes its columns through a
 * relational engine to raise OnActiveColumnsChanged. The Check methods compare report elements
 * with SchemaInfoCollectionDetails to detect a changed data type or fiscal year start.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    using Modules.Controls;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Report;
    using DashboardApplication.ViewModel;
    using System.Collections.ObjectModel;
    using CustomControls;
    using DashboardControls;
    using System.Globalization;

    /// <summary>
    /// Defines the data design view class model.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Private Methods

        #region Events
        /// <summary>
        /// Acts only when the control has an engine whose DataSourceName equals this view model's
        /// DataEngine.DataSourceName; for any other control nothing changes.
        /// </summary>
        private void DataColumnChanged(DashboardDataControl dashboardDataControl)
        {
            var relationalEngine = dashboardDataControl.DataEngine;
            var dashboardreport = dashboardDataControl.CurrentDashboardReport;
            if (relationalEngine != null && relationalEngine.DataSourceName == DataEngine.DataSourceName)
            {
                // For a filter combo box, its current items are cleared before the report is
                // pruned.
                var chart = dashboardDataControl as DashboardEjFilterComboBox;

                if (chart != null && chart.ItemsSource != null)
                {
                    chart.ItemsSource.Clear();
                }
                // The report is looked up by the control's Tag text, so Tag must be non-null; when
                // no report has that name, nothing is pruned.
                var relationalreport = dashboardreport.Reports.FindReportByName(dashboardDataControl.Tag.ToString());
                if (relationalreport != null)
                    this.RemoveElementFromReport(relationalreport);

                // For gauges and cards, after pruning, every remaining column and row element gets
                // CustomColumnType reset to FieldType.NotAvailable.
                var dashboardEJSGauge = dashboardDataControl as DashboardEjGauge;
                var dashboardCard = dashboardDataControl as DashboardEjCard;
                if (dashboardEJSGauge != null || dashboardCard != null)
                {
                    if (relationalreport != null)
                    {
                        foreach (var schema in relationalreport.ColumnElements)
                        {
                            schema.CustomColumnType = FieldType.NotAvailable;
                        }
                        foreach (var schema in relationalreport.RowElements)
                        {
                            schema.CustomColumnType = FieldType.NotAvailable;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// To set the report as  Active report
        /// </summary>
        /// <param name="addedcontrol"> addeddashboardDataControl.</param>
        internal static void SetActiveReport(DashboardDataControl addedcontrol)
        {
            // Starts with the control's own engine; the filter branch below may replace it with
            // the engine of the first column's data source.
            RelationalEngine relationalEngine = addedcontrol.DataEngine;
            var dashboardreport = addedcontrol.CurrentDashboardReport;
            dashboardreport.SetActiveReport(addedcontrol.Tag.ToString());
            // Apart from the SetActiveReport call above, nothing happens unless the application
            // has a MainWindow with a DashboardDesigner.
            var mainWindow = (Application.Current != null) ? Application.Current.MainWindow as MainWindow : null;
            if (mainWindow != null && mainWindow.DashboardDesigner != null)
            {
                var engineChangedEventArgs = new EngineChangedEventArgs();
                if (dashboardreport.ActiveReport != null)
                {
                    // Filter branch: taken when the selected designer tab is a Filter tab or the
                    // control is a DashboardFilterArea, but never for the listed widget types,
                    // which use the else branch.
                    if (((mainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.Filter || addedcontrol is DashboardFilterArea)
                        && !(addedcontrol is DashboardEjChart) && !(addedcontrol is DashboardEjBubbleMap) && !(addedcontrol is DashboardEjCard)
                        && !(addedcontrol is DashboardEjCheckBox) && !(addedcontrol is DashboardEjChoroplethMap) && !(addedcontrol is DashboardEjCommonChart) && !(addedcontrol is DashboardEjComparisonChart)
                        && !(addedcontrol is DashboardEjDatePicker) && !(addedcontrol is DashboardEjFilterComboBox) && !(addedcontrol is DashboardEjGauge)
                        && !(addedcontrol is DashboardEjGrid) && !(addedcontrol is DashboardEjListBox) && !(addedcontrol is DashboardEjProportionChart)
                        && !(addedcontrol is DashboardEjRangeNavigator) && !(addedcontrol is DashboardEjRangeSlider) && !(addedcontrol is DashboardEjTreeMap)
                        && !(addedcontrol is DashboardCustomWidget))
                    {
                        engineChangedEventArgs.CurrentReportName = dashboardreport.ActiveReport.ReportName;
                        // The event gets a clone of the active report whose column list is emptied
                        // and then given only the active report's first column, if there is one.
                        engineChangedEventArgs.RelationalReport = dashboardreport.ActiveReport.Clone() as RelationalReport;
                        engineChangedEventArgs.RelationalReport.ColumnElements.Clear();
                        if (dashboardreport.ActiveReport.ColumnElements.Count > 0)
                        {
                            engineChangedEventArgs.RelationalReport.ColumnElements.Add(dashboardreport.ActiveReport.ColumnElements[0]);
                            engineChangedEventArgs.RelationalReport.DataSourceName = dashboardreport.ActiveReport.ColumnElements[0].DataSourceName;
                            // The engine is taken from DataSourceWizardViewModel.RdbDictionary
                            // under the first column's data source name, so that name must be
                            // registered there.
                            relationalEngine = DataSourceWizardViewModel.RdbDictionary[
                                Convert.ToString(dashboardreport.ActiveReport.ColumnElements[0].DataSourceName, CultureInfo.InvariantCulture)].DataEngine;
                            // Iterates a snapshot so items can be removed during the loop. A
                            // filter item is dropped from the layout, AddedControls and
                            // WidgetCollection when its first column is not among the active
                            // report's columns; e.g. columns {A, B} with filter items on A and C
                            // remove only C's item.
                            foreach (var element in dashboardreport.FilterLayout.FilterItems.ToList())
                            {
                                if (!dashboardreport.ActiveReport.ColumnElements.Any(i => i.UniqueColumnName == element.RelationalReport.ColumnElements[0].UniqueColumnName))
                                {
                                    dashboardreport.FilterLayout.FilterItems.Remove(element);
                                    dashboardreport.AddedControls.Remove(element.Name);
                                    dashboardreport.WidgetCollection.Remove(element.Name);
                                }
                            }
                        }
                        else
                        {
                            // With no columns in the active report, every filter item is removed
                            // from AddedControls and WidgetCollection, then the layout list is
                            // cleared.
                            foreach (var element in dashboardreport.FilterLayout.FilterItems.ToList())
                            {
                                dashboardreport.AddedControls.Remove(element.Name);
                                dashboardreport.WidgetCollection.Remove(element.Name);
                            }
                            dashboardreport.FilterLayout.FilterItems.Clear();
                        }
                    }
                    else
                    {
                        // Non-filter controls pass the active report itself, with all of its
                        // columns.
                        engineChangedEventArgs.CurrentReportName = dashboardreport.ActiveReport.ReportName;
                        engineChangedEventArgs.RelationalReport = dashboardreport.ActiveReport;
                    }
                }
                // RelationalReport stays null when the dashboard has no active report, so
                // processing stops here.
                if (engineChangedEventArgs.RelationalReport == null)
                {
                    return;
                }
                var currentreportName = engineChangedEventArgs.CurrentReportName;
                var minimaldatasetting = new MinimalDataSetting();
                // Falls back to the current report name when the report carries no name of its
                // own.
                var newreportName = engineChangedEventArgs.RelationalReport.ReportName != null
                                        ? engineChangedEventArgs.RelationalReport.ReportName
                                        : engineChangedEventArgs.CurrentReportName;
                // Minimal data settings are computed only when both names have a non-blank part
                // before the first underscore; "Grid_3" gives "Grid", a name with no underscore is
                // used whole, and "_3" gives a blank prefix, leaving the default
                // MinimalDataSetting.
                if (!String.IsNullOrWhiteSpace(currentreportName) &&
                    !String.IsNullOrWhiteSpace(currentreportName.Split('_')[0]) &&
                    !String.IsNullOrWhiteSpace(newreportName) &&
                    !String.IsNullOrWhiteSpace(newreportName.Split('_')[0]))
                {
                    // The prefix of the new report name, the report, the chosen engine and the
                    // active report's IsRawData flag determine the settings returned through the
                    // out parameter.
                    DashboardDesigner.SetMinimalDataSettingForControl(out minimaldatasetting, newreportName.Split('_')[0],
                                                                 engineChangedEventArgs.RelationalReport, relationalEngine,
                                                                 dashboardreport.ActiveReport.IsRawData);
                }
                // The engine's result replaces the event args, which is why the report name saved
                // beforehand is put back on the next line.
                engineChangedEventArgs = relationalEngine.NotifyOnActiveColumnsChanged(engineChangedEventArgs.RelationalReport, null, minimaldatasetting);
                engineChangedEventArgs.CurrentReportName = currentreportName;
                if (engineChangedEventArgs.CurrentReportName != null)
                {
                    // The report is selected again by the saved name before the change is raised
                    // on the dashboard report.
                    dashboardreport.SetActiveReport(engineChangedEventArgs.CurrentReportName);
                }
                dashboardreport.OnActiveColumnsChanged(engineChangedEventArgs);
            }
        }

        /// <summary>
        /// If Datasource changed then Select uncheck a report if report has deleted use remove from report..
        /// </summary>
        /// <param name="relationalReport">Represent the selected relationalReport.</param>
        private void RemoveElementFromReport(RelationalReport relationalReport)
        {
            // Item1 holds the data source names used by the report and Item2 the matching schema
            // tables; with exactly one data source, this view model's own
            // SchemaInfoCollectionDetails is used instead.
            var blendingTablesInfo = GetBlendingDataSourcesAndSchemas(relationalReport);
            var blendingDataSourceNames = blendingTablesInfo.Item1;
            var blendingSchemaInfos = blendingTablesInfo.Item2;
            if (blendingDataSourceNames.Count == 1) { blendingSchemaInfos = this.SchemaInfoCollectionDetails; }
            // Flattens the tables to individual fields so each field can be compared with the
            // report elements.
            var allBlendingSchemaInfos = blendingSchemaInfos.SelectMany(table => table.SchemaInfoCollection);
            foreach (var tempColumnSchema in allBlendingSchemaInfos)
            {
                // The report's element list is rebuilt for every field, so it reflects removals
                // made for earlier fields; custom widgets contribute their widget elements, and
                // other reports contribute columns, rows and calculations.
                List<SchemaInfo> listOfReportSchemaInfos = new List<SchemaInfo>();
                if (relationalReport.IsCustomWidget)
                {
                    foreach (var widget in relationalReport.CustomWidgetElements)
                    {
                        listOfReportSchemaInfos.AddRange(widget.CustomElements.ToList());
                    }
                }
                else
                {
                    listOfReportSchemaInfos = relationalReport.ColumnElements.Concat(relationalReport.RowElements).Concat(relationalReport.Calculations).ToList();
                }
                // Report elements take the schema caption when the Key matches but the caption
                // differs, so renamed fields show their new caption.
                foreach (var schemaInfo in listOfReportSchemaInfos.Where(schemaInfo => tempColumnSchema.Key == schemaInfo.Key && tempColumnSchema.Caption != schemaInfo.Caption))
                {
                    schemaInfo.Caption = tempColumnSchema.Caption;
                }
                // Fields the user has unchecked are removed from the report, along with filters
                // tied to them.
                if (!tempColumnSchema.IsSelected)
                    this.RemoveFiltersOrColumnInReport(relationalReport, tempColumnSchema);
            }
        }

        /// <summary>
        /// Two matching rules: for non-Analysis Services connections, report elements match the
        /// field by Key; for Analysis Services, CubeHasInnerField decides. Nothing changes unless
        /// IsSchemaUsedInReport reports the field as used.
        /// </summary>
        public void RemoveFiltersOrColumnInReport(RelationalReport report, SchemaInfo schema)
        {
            if (ConnectionType != ConnectionProviderType.AnalysisServices)
            {
                if (this.IsSchemaUsedInReport(report, schema))
                {
                    var listOfReportSchemaInfos = new List<SchemaInfo>();
                    if (report.IsCustomWidget)
                    {
                        foreach (var widget in report.CustomWidgetElements)
                        {
                            listOfReportSchemaInfos.AddRange(widget.CustomElements.ToList());
                        }
                    }
                    else
                    {
                        listOfReportSchemaInfos = report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).ToList();
                    }
                    // Lazily holds the elements with a different Key; the removals below change
                    // only the report's collections, not this list, so it still yields them when
                    // enumerated later.
                    var schemas = listOfReportSchemaInfos.Where(schemaInfo => schemaInfo.Key != schema.Key);
                    listOfReportSchemaInfos.Where(schemaInfo => schemaInfo.Key == schema.Key).ToList().ForEach(schemaInfo =>
                    {
                        // Removal is tried on columns, then rows, then custom widget elements,
                        // then calculations, stopping at the first collection that held the
                        // element.
                        if (report.ColumnElements.Remove(schemaInfo))
                        {
                            // For a removed column, summary elements whose UniqueColumnName starts
                            // with the column's UniqueColumnName are collected first and removed
                            // in a second pass, so SummaryElements is not modified while it is
                            // enumerated; e.g. column "Sales" also drops "Sales_Sum".
                            var summaryInfoToRemove = new ObservableCollection<SchemaInfo>();
                            foreach (var info in report.SummaryElements)
                            {
                                if (info.UniqueColumnName.StartsWith(schemaInfo.UniqueColumnName))
                                {
                                    summaryInfoToRemove.Add(info);
                                }
                            }
                            foreach (var info in summaryInfoToRemove)
                            {
                                report.SummaryElements.Remove(info);
                            }
                        }
                        else if (report.RowElements.Remove(schemaInfo)) { }
                        else if (report.CustomWidgetElements.Any(widget => widget.CustomElements.Remove(schemaInfo))) { }
                        else
                            report.Calculations.Remove(schemaInfo);
                    });
                    // The remaining elements are checked only if they are filters: a Top N ranking
                    // on the removed measure is cleared with TopCount set to 0, and a condition on
                    // it is cleared with its values.
                    schemas.ToList().ForEach(schemaInfo =>
                    {
                        if (!schemaInfo.IsFilter) return;
                        if (schemaInfo.IsTop && schemaInfo.TopMeasureName == schema.UniqueColumnName)
                        {
                            schemaInfo.IsTop = false;
                            schemaInfo.TopMeasureName = null;
                            schemaInfo.TopCount = 0;
                        }
                        if (schemaInfo.HasCondition && schemaInfo.ConditionMeasureName == schema.UniqueColumnName)
                        {
                            schemaInfo.HasCondition = false;
                            schemaInfo.ConditionMeasureName = null;
                            schemaInfo.Values.Clear();
                        }
                        // When no Top N or condition remains and the filter has
                        // IsSelectAllForAllowFilter set, the element stops being a filter.
                        if (!schemaInfo.IsTop && !schemaInfo.HasCondition && schemaInfo.IsSelectAllForAllowFilter)
                        {
                            schemaInfo.IsFilter = false;
                        }

                    });
                }
            }
            else
            {
                // Analysis Services branch: the same work as above, with CubeHasInnerField in
                // place of Key equality.
                if (!this.IsSchemaUsedInReport(report, schema)) return;

                var listOfReportSchemaInfos = new List<SchemaInfo>();
                    if (report.IsCustomWidget)
                    {
                        foreach (var widget in report.CustomWidgetElements)
                        {
                            listOfReportSchemaInfos.AddRange(widget.CustomElements.ToList());
                        }
                    }
                    else
                    {
                        listOfReportSchemaInfos = report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).ToList();
                    }
                // Matching elements are removed from the first report collection that holds them;
                // unlike the other branch, summary elements are left unchanged here.
                listOfReportSchemaInfos.Where(schemaInfo => this.CubeHasInnerField(schemaInfo, schema)).ToList()
                    .ForEach(schemaInfo =>
                    {
                        if (report.ColumnElements.Remove(schemaInfo)) { }
                        else if (report.RowElements.Remove(schemaInfo)) { }
                        else if (report.CustomWidgetElements.Any(widget => widget.CustomElements.Remove(schemaInfo))) { }
                        else
                            report.Calculations.Remove(schemaInfo);
                    });

                // Non-matching filters get the same Top N, condition and select-all reset as in
                // the other branch.
                listOfReportSchemaInfos.Where(schemaInfo => !this.CubeHasInnerField(schemaInfo, schema)).ToList()
                    .ForEach(schemaInfo =>
                    {
                        if (!schemaInfo.IsFilter) return;
                        if (schemaInfo.IsTop && schemaInfo.TopMeasureName == schema.UniqueColumnName)
                        {
                            schemaInfo.IsTop = false;
                            schemaInfo.TopMeasureName = null;
                            schemaInfo.TopCount = 0;
                        }
                        if (schemaInfo.HasCondition && schemaInfo.ConditionMeasureName == schema.UniqueColumnName)
                        {
                            schemaInfo.HasCondition = false;
                            schemaInfo.ConditionMeasureName = null;
                            schemaInfo.Values.Clear();
                        }
                        if (!schemaInfo.IsTop && !schemaInfo.HasCondition && schemaInfo.IsSelectAllForAllowFilter)
                        {
                            schemaInfo.IsFilter = false;
                        }

                    });
            }
        }

        /// <summary>
        /// Check DataType Modified in control.
        /// </summary>
        /// <param name="report">Represent the report</param>
        /// <returns>Datatype is modified </returns>
        internal bool CheckDataTypeModified(RelationalReport report)
        {
            // Returns true when any report element shares its Key with a schema field whose
            // DataType differs; a report with no elements yields false. Custom widgets are checked
            // through their widget elements only.
            var reportSchemaInfoCollection = new List<SchemaInfo>();
            if (report.IsCustomWidget)
            {
                foreach (var widget in report.CustomWidgetElements)
                {
                    reportSchemaInfoCollection.AddRange(widget.CustomElements);
                }
            }
            else
            {
                reportSchemaInfoCollection = report.ColumnElements
                        .Concat(report.RowElements)
                        .Concat(report.Calculations).ToList();
            }
            return SchemaInfoCollectionDetails
                .SelectMany(tablename => tablename.SchemaInfoCollection)
                .Any(schema => reportSchemaInfoCollection.Any(
                    item => schema.Key == item.Key && schema.DataType != item.DataType));
        }

        /// <summary>
        /// Check DataType Modified in control.
        /// </summary>
        /// <param name="report">Represent the report</param>
        /// <returns>Datatype is modified </returns>
        internal bool CheckSsasDataTypeModified(RelationalReport report)
        {
            // Same check for Analysis Services schemas, which go one level deeper (table, field,
            // inner field) and are matched by UniqueColumnName instead of Key.
            var reportSchemaInfoCollection = new List<SchemaInfo>();
            if (report.IsCustomWidget)
            {
                foreach (var widget in report.CustomWidgetElements)
                {
                    reportSchemaInfoCollection.AddRange(widget.CustomElements);
                }
            }
            else
            {
                reportSchemaInfoCollection = report.ColumnElements
                        .Concat(report.RowElements)
                        .Concat(report.Calculations).ToList();
            }
            return SchemaInfoCollectionDetails
                .SelectMany(tablename => tablename.SchemaInfoCollection).SelectMany(schema => schema.SchemaInfoCollection)
                .Any(schemas => reportSchemaInfoCollection.Any(
                    item => schemas.UniqueColumnName == item.UniqueColumnName && schemas.DataType != item.DataType));
        }

        /// <summary>
        /// Check FiscalDate Modified in control.
        /// </summary>
        /// <param name="report">Represent the report</param>
        /// <returns>Fiscal year start is modified </returns>
        internal bool CheckFiscalDateModified(RelationalReport report)
        {
            // Same comparison as CheckDataTypeModified, but it returns true when FiscalYearStart
            // differs for a matching Key.
            var reportSchemaInfoCollection = new List<SchemaInfo>();
            if (report.IsCustomWidget)
            {
                foreach (var widget in report.CustomWidgetElements)
                {
                    reportSchemaInfoCollection.AddRange(widget.CustomElements);
                }
            }
            else
            {
                reportSchemaInfoCollection = report.ColumnElements
                        .Concat(report.RowElements)
                        .Concat(report.Calculations).ToList();
            }
            return SchemaInfoCollectionDetails
                .SelectMany(tablename => tablename.SchemaInfoCollection)
                .Any(schema => reportSchemaInfoCollection.Any(
                    item => schema.Key == item.Key && schema.FiscalYearStart != item.FiscalYearStart));
        }

        #endregion
    }
}
