/*
 * Builds the client payload for a custom widget. GetData looks up the widget's report and falls
 * back to the processor's not-configured result when there is none. Otherwise it pairs every
 * processed row, written as column-name/value pairs with DBNull as null, with a ConfigInfo giving
 * the widget's id, grid position, viewer page and bound columns. The filter panel and old-report
 * hooks do nothing for this kind. DashboardItem and DashboardDataProcessor must be assigned before
 * GetData runs.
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
    /// A custom widget: the rows of its bound columns; the widget's own script draws them.
    /// </summary>
    public class CustomWidget : IFactory
    {
        /// <summary>
        /// The service argument is not stored; the widget reads everything through the properties
        /// that are set after construction.
        /// </summary>
        public CustomWidget(DashboardService dashboardService)
        {
        }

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
            // Short-circuits to a null report when the item has no data source or the processor
            // has no data engine, so the package is only searched when data can be fetched. Each
            // of these three gaps ends in the not-configured result.
            var report = this.DashboardItem.DataSource == null || this.DashboardDataProcessor.DataEngine == null ? null : this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(this.DashboardItem.ReportName);
            if (report == null)
            {
                return this.DashboardDataProcessor.SetWidgetNotConfigured(this.DashboardItem);
            }

            DataTable table = this.DashboardDataProcessor.GetProcessedControlData(this.DashboardDataProcessor.DataEngine, this.DashboardItem);
            // Columns flattens the custom elements of every custom-widget element, in their order.
            // Page follows the six-row viewer pages, so Row 14 gives 14 / 6 + 1 = 3.
            return new Dictionary<string, object>
            {
                { "Data", this.DashboardDataProcessor.Serializer.Serialize(DashboardDataProcessor.SerializeTable(table)) },
                { "ConfigInfo", this.DashboardDataProcessor.Serializer.Serialize(new { Id = this.DashboardItem.ReportName, this.DashboardItem.Row, this.DashboardItem.Column, Page = DashboardDataProcessor.GetPageNumber(this.DashboardItem.Row), Columns = report.CustomWidgetElements.SelectMany(i => i.CustomElements).Select(i => new { i.UniqueColumnName, i.Caption }).ToList() }) }
            };
        }

        /// <summary>
        /// A widget of this kind has no filter panel part.
        /// </summary>
        public Dictionary<string, object> GetFilterPanelData()
        {
            // Returns an empty dictionary rather than null.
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
