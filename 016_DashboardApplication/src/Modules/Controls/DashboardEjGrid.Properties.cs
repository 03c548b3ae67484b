using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets.Grid;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// The grid's data and column settings that its code reads and writes.
    /// </summary>
    public partial class DashboardEjGrid
    {
        /// <summary>
        /// Data of the grid's report.
        /// </summary>
        public DataTable ItemsSource { get; set; }

        /// <summary>
        /// The data as the page shows it.
        /// </summary>
        public DataTable GridDataSource { get; set; }

        /// <summary>
        /// The summary row values.
        /// </summary>
        public DataTable SummaryDataSource { get; set; }

        /// <summary>
        /// A copy of the grid's data, for the data preview.
        /// </summary>
        public DataTable EjGridBindData
        {
            get { return this.ItemsSource != null ? this.ItemsSource.Copy() : null; }
        }

        /// <summary>
        /// Template (conditional format) settings of each column, by column name.
        /// </summary>
        public Dictionary<string, ConditionalFormatSettings> TemplateColumns { get; set; }

        public ObservableCollection<ColumnAlignment> ColumnAlignments { get; set; }

        public ObservableCollection<KpiColumn> KpiColumnList { get; set; }

        public ObservableCollection<ColumnDisplayName> DisplayNames { get; set; }

        /// <summary>
        /// Set once the grid's designer tab is loaded.
        /// </summary>
        public bool IsControlDesignerLoaded { get; set; }

        /// <summary>
        /// Set while the grid is rebuilt from a dashboard file.
        /// </summary>
        public bool IsDeserializationCall { get; set; }

        /// <summary>
        /// Space the grid has in its frame, less the title.
        /// </summary>
        public double ControlHeight { get; set; }

        public double ControlWidth { get; set; }
    }
}
