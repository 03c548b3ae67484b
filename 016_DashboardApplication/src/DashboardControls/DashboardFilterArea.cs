using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.DashboardControls
{
    /// <summary>
    /// The filter area of a dashboard (or of all dashboards, as the global filter): the columns
    /// dropped on it, each shown as a filter widget of the type the user picks.
    /// </summary>
    public class DashboardFilterArea : DashboardDataControl
    {
        private string selectedType;

        public DashboardFilterArea()
        {
            this.FilterItems = new ObservableCollection<FilterItemSerializer>();
            this.DroppedFieldTableInfo = new Dictionary<string, DataTable>();
        }

        /// <summary>
        /// The filter widgets of the area.
        /// </summary>
        public ObservableCollection<FilterItemSerializer> FilterItems { get; set; }

        /// <summary>
        /// The filter widget selected in the area.
        /// </summary>
        public FilterItemSerializer SelectedItem { get; set; }

        /// <summary>
        /// The values of each dropped column, by its unique column name.
        /// </summary>
        public Dictionary<string, DataTable> DroppedFieldTableInfo { get; private set; }

        /// <summary>
        /// Set when the area is the global filter of the dashboards.
        /// </summary>
        public bool IsGlobalFilter { get; set; }

        public bool EnableMultiSelection { get; set; }

        public bool EnableDateRange { get; set; }

        /// <summary>
        /// Indices of the values selected when the dashboard opens, comma separated.
        /// </summary>
        public string DefaultSelectedIndices { get; set; }

        /// <summary>
        /// Set while the designer shows the type of the selected item, rather than the user
        /// choosing one.
        /// </summary>
        public bool SelectionChangeCall { get; set; }

        /// <summary>
        /// Set when the next filter widget placed takes the type the user chose.
        /// </summary>
        public bool FilterPanelCall { get; set; }

        /// <summary>
        /// The item whose type the user changed; the new widget keeps its name and id.
        /// </summary>
        public FilterItemSerializer PreviousControlInfo { get; set; }

        /// <summary>
        /// Widget type of the selected item, as the type list names it. A choice of the user
        /// makes the next placed widget of that type, in place of the selected item.
        /// </summary>
        public string SelectedType
        {
            get
            {
                return this.selectedType;
            }

            set
            {
                this.selectedType = value;
                if (!this.SelectionChangeCall)
                {
                    this.FilterPanelCall = true;
                    this.PreviousControlInfo = this.SelectedItem;
                }
            }
        }

        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // The values of a column newly dropped on this area are kept for its filter dialogs.
            var report = sender as DashboardReport;
            var isThisArea = report != null && report.ActiveReport != null && this.Tag != null && report.ActiveReport.ReportName == this.Tag.ToString();
            var table = args != null ? args.ItemsSource as DataTable : null;
            if (isThisArea && table != null && args.AddedSchemaInfo != null && !string.IsNullOrEmpty(args.AddedSchemaInfo.UniqueColumnName))
            {
                this.DroppedFieldTableInfo[args.AddedSchemaInfo.UniqueColumnName] = table;
            }

            base.DataEngineActiveColumnsChanged(sender, args);
        }

        public override IDashboardItem Clone()
        {
            return new DashboardFilterArea
            {
                DataEngine = this.DataEngine,
                CurrentDashboardReport = this.CurrentDashboardReport,
                ControlType = this.ControlType,
                DisplayName = this.DisplayName,
                IsInFilterArea = this.IsInFilterArea,
                IsGlobalFilter = this.IsGlobalFilter,
                EnableMultiSelection = this.EnableMultiSelection,
                EnableDateRange = this.EnableDateRange,
                DefaultSelectedIndices = this.DefaultSelectedIndices,
                FilterItems = new ObservableCollection<FilterItemSerializer>(this.FilterItems)
            };
        }
    }
}
