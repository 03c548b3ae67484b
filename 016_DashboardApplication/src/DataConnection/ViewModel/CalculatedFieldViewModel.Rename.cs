namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DashboardControls;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.Modules.SchemaDesigner;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Report;

    /// <summary>
    /// An edited calculated field put in place of the former one in every widget that shows it.
    /// </summary>
    public partial class CalculatedFieldViewModel : ViewModelBase
    {
        /// <summary>
        /// The widgets that list the values of their fields; a field that aggregates has no
        /// values to list, so these widgets drop it.
        /// </summary>
        private static readonly RelationalControlType[] ValueListControlTypes =
        {
            RelationalControlType.FilterComboBox, RelationalControlType.ListBox, RelationalControlType.CheckBox,
            RelationalControlType.DatePicker, RelationalControlType.RangeSlider, RelationalControlType.RangeNavigator
        };

        /// <summary>
        /// Puts the edited calculated field in place of the former one (found by its former key) in
        /// the widgets of every open dashboard and of the global filter bound to its data source,
        /// and shows each such widget again.
        /// </summary>
        /// <param name="schema">The edited calculated field.</param>
        /// <param name="isAggregation">Whether its expression aggregates.</param>
        /// <param name="newColumnName">Its new name.</param>
        /// <param name="oldName">Its former name.</param>
        /// <param name="columnKey">Its former key.</param>
        private async Task UpdateExpressionColumn(SchemaInfo schema, bool isAggregation, string newColumnName, string oldName, string columnKey)
        {
            MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;
            List<DashboardReport> dashboardReports = mainWindow.DashboardDesignerCollection.Select(designer => designer.CurrentDashboardReport).ToList();
            if (mainWindow.GlobalFilterDashboardReport != null)
            {
                dashboardReports.Add(mainWindow.GlobalFilterDashboardReport);
            }

            foreach (DashboardReport dashboardReport in dashboardReports)
            {
                foreach (var widget in dashboardReport.WidgetCollection.Values.Where(i => !(i as DashboardControl).IsInFilterArea || i is DashboardFilterArea).ToList())
                {
                    DashboardDataControl dataControl = widget as DashboardDataControl;
                    if (dataControl == null || dataControl.DataEngine == null || dataControl.DataEngine.DataSourceName != schema.DataSourceName)
                    {
                        continue;
                    }

                    string tag = widget.Tag.ToString();
                    RelationalReport report = dataControl.CurrentDashboardReport.Reports.FindReportByName(tag);
                    if (report == null || !UsesColumn(report, columnKey))
                    {
                        continue;
                    }

                    RelationalControlType controlType = SetControlType(widget as FrameworkElement);
                    this.UpdateRdbDictionary(schema, tag, isAggregation, newColumnName, oldName, controlType, columnKey);
                    ChangeModifiedDataSource(report, isAggregation, newColumnName, oldName, controlType, columnKey, schema);
                    try
                    {
                        dataControl.CurrentDashboardReport.SetActiveReport(tag);
                        EngineChangedEventArgs args = new EngineChangedEventArgs();
                        MinimalDataSetting minimalDataSetting = GetMinimalDataSettingForWidgets(dataControl, args);
                        RelationalReport activeReport = dataControl.CurrentDashboardReport.ActiveReport;
                        args = await Task.Run(() => dataControl.DataEngine.NotifyOnActiveColumnsChanged(activeReport, schema, minimalDataSetting, new CancellationToken()));
                        dataControl.CurrentDashboardReport.OnActiveColumnsChanged(args);
                        dataControl.CurrentDashboardReport.NotifyOnReportChanged();
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex, null, "UpdateExpressionColumn");
                        AlertBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Puts the edited calculated field in place of the former one (found by its former key)
        /// among the report's columns, rows, calculations and summaries, and its key in the KPI
        /// columns. A widget
        /// that lists values drops the field instead when its expression now aggregates.
        /// </summary>
        /// <param name="report">The report of a widget.</param>
        /// <param name="isAggregation">Whether the field's expression aggregates.</param>
        /// <param name="columnName">The field's new name.</param>
        /// <param name="oldName">The field's former name.</param>
        /// <param name="controlType">The kind of the widget.</param>
        /// <param name="oldKey">The field's former key.</param>
        /// <param name="schema">The edited field.</param>
        private static void ChangeModifiedDataSource(RelationalReport report, bool isAggregation, string columnName, string oldName, RelationalControlType controlType, string oldKey, SchemaInfo schema)
        {
            bool isDropped = isAggregation && ValueListControlTypes.Contains(controlType);
            foreach (List<SchemaInfo> elements in ElementLists(report))
            {
                if (isDropped)
                {
                    elements.RemoveAll(element => element.Key == oldKey);
                    continue;
                }

                elements.Where(element => element.Key == oldKey).ToList().ForEach(element => UpdateModifiedElement(element, isAggregation, columnName, oldName, schema));
            }

            foreach (KpiColumnInfo column in KpiColumns(report).Where(i => i.Key == oldKey))
            {
                column.Key = schema.Key;
            }
        }

        /// <summary>
        /// Gives a report element the name, key, expression and type of the edited field; a
        /// caption the user gave the element is kept.
        /// </summary>
        private static void UpdateModifiedElement(SchemaInfo element, bool isAggregation, string columnName, string oldName, SchemaInfo schema)
        {
            element.Key = schema.Key;
            element.ColumnName = columnName;
            if (element.Caption == oldName)
            {
                element.Caption = columnName;
            }

            element.Expression = schema.Expression;
            element.IsAggregation = isAggregation;
            element.DataType = schema.DataType;
            element.ColumnType = schema.ColumnType;
        }

        /// <summary>
        /// Whether any part of the report holds the field of the key.
        /// </summary>
        private static bool UsesColumn(RelationalReport report, string key)
        {
            return ElementLists(report).Any(elements => elements.Any(element => element.Key == key)) || KpiColumns(report).Any(column => column.Key == key);
        }

        /// <summary>
        /// The report's columns, rows, calculations and summaries (those it has).
        /// </summary>
        private static IEnumerable<List<SchemaInfo>> ElementLists(RelationalReport report)
        {
            return new[] { report.ColumnElements, report.RowElements, report.Calculations, report.SummaryElements }.Where(elements => elements != null);
        }

        /// <summary>
        /// The actual and target columns of the report's KPIs (those they have).
        /// </summary>
        private static IEnumerable<KpiColumnInfo> KpiColumns(RelationalReport report)
        {
            return (report.KpiElements ?? Enumerable.Empty<SchemaInfo>()).Where(kpi => kpi.KpiInfo != null)
                .SelectMany(kpi => new[] { kpi.KpiInfo.ActualColumn, kpi.KpiInfo.TargetColumn }).Where(column => column != null);
        }
    }
}
