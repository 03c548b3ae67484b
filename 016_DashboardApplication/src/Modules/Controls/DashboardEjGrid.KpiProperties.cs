/*
 * Declares plain data holders for a grid control, and the partial grid class adds no members here.
 * One holder pairs a measure's formatting with its KPI information, another stores a column's
 * number-formatting choices, and a third names a KPI column whose editable settings raise change
 * notifications.
 */
namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjGrid : DashboardDataControl
    {
    }
    public class KpiProperties
    {
        /// <summary>
        /// FormatProperties has type MeasureFormat, while the MeasureFormat property has type
        /// DataValueFormat.
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.MeasureFormat FormatProperties { get; set; }
        public Syncfusion.Dashboard.Base.Data.DataValueFormat MeasureFormat { get; set; }
        public Syncfusion.Dashboard.Base.Data.KpiInformation KpiInfo { get; set; }
    }
    /// <summary>
    /// Only stores formatting settings for the column named by MappingName; it applies none of them
    /// itself.
    /// </summary>
    public class EjGridColumnFormat
    {
        public string MappingName { get; set; }
        public string StringFormat { get; set; }
        public string Culture { get; set; }
        public Syncfusion.Dashboard.Base.Data.NumberFormat Unit { get; set; }
        public Syncfusion.Dashboard.Base.Data.NegativeValueFormat NegativeValueFormat { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public Syncfusion.Dashboard.Base.Data.Separators GroupSeparator { get; set; }
        public Syncfusion.Dashboard.Base.Data.Separators DecimalSeparator { get; set; }
    }
    public class KpiColumn : DashboardApplication.ViewModel.ViewModelBase
    {
        public string MappingName { get; set; }
        private string _deltaKpiExpression;
        /// <summary>
        /// Setting this, or KpiDisplayName, calls OnPropertyChanged with the matching property
        /// name, while MappingName calls nothing when set.
        /// </summary>
        public string DeltaKpiExpression { get { return _deltaKpiExpression; } set { _deltaKpiExpression = value; OnPropertyChanged("DeltaKpiExpression"); } }
        private string _kpiDisplayName;
        public string KpiDisplayName { get { return _kpiDisplayName; } set { _kpiDisplayName = value; OnPropertyChanged("KpiDisplayName"); } }
    }
}
