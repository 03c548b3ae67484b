/*
 * Turns a gauge widget's report into one gauge value per processed row. The report must have a
 * column element on the actual-value axis. The first row element, if any, is the target, and the
 * first calculation, if any, titles each gauge. Each row's actual and target numbers go through
 * the processor's comparison step. The results are sent with a ConfigInfo naming the gauge type
 * and the widget's grid position and page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
using Syncfusion.DashboardService.Model;

namespace Syncfusion.DashboardService.DashboardWidgets
{
    /// <summary>
    /// The gauge widget: one circular or linear gauge per series value, comparing the actual
    /// value column with the target value (row) column.
    /// </summary>
    public class GaugeWidget : IFactory
    {
        public DashboardItem DashboardItem { get; set; }

        public FilterPanelComboBox FilterPanelComboBox { get; set; }

        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }

        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }

        public FilterPanelSlider FilterPanelSlider { get; set; }

        public FilterPanelListbox FilterPanelListBox { get; set; }

        public bool IsLoad { get; set; }

        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        public AllowFilterSettings AllowFilterSettings { get; set; }

        public Dictionary<string, object> GetData()
        {
            var report = this.DashboardItem.DataSource == null || this.DashboardDataProcessor.DataEngine == null ? null : this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(this.DashboardItem.ReportName);
            // The null-conditional covers a missing report, so both a missing report and a report
            // without an actual-value column end in the not-configured result.
            SchemaInfo actual = report?.ColumnElements.Find(i => i.AxisType == AxisType.ActualValue);
            if (actual == null)
            {
                return this.DashboardDataProcessor.SetWidgetNotConfigured(this.DashboardItem);
            }

            SchemaInfo target = report.RowElements.FirstOrDefault();
            SchemaInfo title = report.Calculations.FirstOrDefault();
            // The type is read from the item name by a case-sensitive ordinal search. A name
            // containing "LinearGauge" gives a linear gauge, while a null name or "linearGauge1"
            // gives a circular one. ValueDirection is null when the item is not a GaugeItem.
            var properties = new CommonGaugeProperties
            {
                ReportName = this.DashboardItem.ReportName,
                ValueDirection = (this.DashboardItem as GaugeItem)?.Properties.ValueDirection,
                GaugeType = this.DashboardItem.Name != null && this.DashboardItem.Name.IndexOf("LinearGauge", StringComparison.Ordinal) != -1 ? "LinearGauge" : "CircularGauge"
            };
            DataTable table = this.DashboardDataProcessor.GetProcessedControlData(this.DashboardDataProcessor.DataEngine, this.DashboardItem);
            var gauges = new List<object>();
            foreach (DataRow row in table.Rows)
            {
                // Without a title column, every gauge is titled with the actual column's caption.
                // Otherwise DBNull gives the null constant, an empty value gives "(Blank)", and
                // any other value gives its invariant text. A DBNull actual value counts as 0.
                var value = new CommonGaugeValue
                {
                    Title = title == null ? actual.Caption : row[title.UniqueColumnName] is DBNull ? DashboardConstants.Null : string.IsNullOrEmpty(row[title.UniqueColumnName].ToString()) ? "(Blank)" : Convert.ToString(row[title.UniqueColumnName], CultureInfo.InvariantCulture),
                    ActualValue = row[actual.UniqueColumnName] is DBNull ? 0 : Convert.ToDouble(row[actual.UniqueColumnName], CultureInfo.InvariantCulture),
                    HasTarget = target != null
                };
                // A missing target column and a DBNull target both give 0, so HasTarget is what
                // tells the two cases apart.
                value.TargetValue = target == null || row[target.UniqueColumnName] is DBNull ? 0 : Convert.ToDouble(row[target.UniqueColumnName], CultureInfo.InvariantCulture);
                // Value starts out as the actual number before the comparison step reads the
                // filled-in value.
                value.Value = value.ActualValue;
                gauges.Add(new { value.Title, Value = this.DashboardDataProcessor.SetComparisonValue(value, string.Empty, properties, this.DashboardItem) });
            }

            // Row 5 gives page 5 / 6 + 1 = 1, while Row 6 starts page 2.
            return new Dictionary<string, object>
            {
                { "Data", this.DashboardDataProcessor.Serializer.Serialize(gauges) },
                { "ConfigInfo", this.DashboardDataProcessor.Serializer.Serialize(new { Id = this.DashboardItem.ReportName, this.DashboardItem.Row, this.DashboardItem.Column, Page = DashboardDataProcessor.GetPageNumber(this.DashboardItem.Row), properties.GaugeType }) }
            };
        }

        /// <summary>
        /// A widget of this kind has no filter panel part.
        /// </summary>
        public Dictionary<string, object> GetFilterPanelData()
        {
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Reports of this kind keep their saved format.
        /// </summary>
        public void UpdateOldReports(RelationalReport report, object dashboardItem)
        {
        }
    }
}
