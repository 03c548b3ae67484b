using System.Collections.ObjectModel;
using System.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// A widget that a custom widget package (.sycw) defines: its definition, the values of the
    /// properties it declares, and the data of its report.
    /// </summary>
    public class DashboardCustomWidget : DashboardDataControl
    {
        public DashboardCustomWidget()
        {
            this.CustomProperties = new ObservableCollection<CustomProperty>();
        }

        /// <summary>
        /// The definition of the widget, from its package.
        /// </summary>
        public CustomWidgetProperties CustomWidgetProperties { get; set; }

        /// <summary>
        /// Values of the properties that the definition declares.
        /// </summary>
        public ObservableCollection<CustomProperty> CustomProperties { get; set; }

        /// <summary>
        /// Set once the property values were read from the dashboard file.
        /// </summary>
        public bool IsPropertyLoaded { get; set; }

        /// <summary>
        /// Set when the definition shows the master filter option.
        /// </summary>
        public bool ShowMasterVisible { get; set; }

        /// <summary>
        /// Set when the definition shows the ignore master filter option.
        /// </summary>
        public bool IgnoreVisible { get; set; }

        public bool IsCrossDatasourceFilter { get; set; }

        /// <summary>
        /// Data of the widget's report.
        /// </summary>
        public DataTable ItemSource { get; set; }

        /// <summary>
        /// A copy of the widget's data, for the data preview.
        /// </summary>
        public DataTable GetBindData(RelationalEngine dataEngine)
        {
            return dataEngine != null && this.ItemSource != null ? this.ItemSource.Copy() : null;
        }

        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // Only changes of this widget's own report concern it.
            var report = sender as DashboardReport;
            if (args == null || report == null || report.ActiveReport == null || this.Tag == null || report.ActiveReport.ReportName != this.Tag.ToString())
            {
                return;
            }

            base.DataEngineActiveColumnsChanged(sender, args);
            this.ItemSource = args.ItemsSource as DataTable;
            var relationalReport = report.Reports.FindReportByName(this.Tag.ToString());
            this.IsControlConfigured = relationalReport != null && (relationalReport.ColumnElements.Count > 0 || relationalReport.RowElements.Count > 0);
            this.Refresh();
        }

        public override IDashboardItem Clone()
        {
            var clone = new DashboardCustomWidget
            {
                DataEngine = this.DataEngine,
                CurrentDashboardReport = this.CurrentDashboardReport,
                IsMasterFilter = this.IsMasterFilter,
                IgnoreMasterFilter = this.IgnoreMasterFilter,
                ControlType = this.ControlType,
                DisplayName = this.DisplayName,
                CustomWidgetKey = this.CustomWidgetKey,
                CustomWidgetProperties = this.CustomWidgetProperties,
                IsPropertyLoaded = this.IsPropertyLoaded,
                ShowMasterVisible = this.ShowMasterVisible,
                IgnoreVisible = this.IgnoreVisible,
                IsCrossDatasourceFilter = this.IsCrossDatasourceFilter
            };
            foreach (var property in this.CustomProperties)
            {
                clone.CustomProperties.Add(property.Clone() as CustomProperty);
            }

            return clone;
        }
    }
}
