using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Serialization.Serialization.DataSources;

namespace Syncfusion.Dashboard.Base.Report
{
    /// <summary>
    /// The query of one widget: its dimension rows, its measure columns, the fields of its series
    /// or pivot columns (calculations) and its KPI columns.
    /// </summary>
    public class RelationalReport
    {
        public RelationalReport()
        {
            this.ColumnElements = new List<SchemaInfo>();
            this.RowElements = new List<SchemaInfo>();
            this.Calculations = new List<SchemaInfo>();
            this.KpiElements = new System.Collections.ObjectModel.ObservableCollection<SchemaInfo>();
            this.CustomWidgetElements = new List<SchemaInfo>();
        }

        /// <summary>Gets or sets the name of the widget the report belongs to.</summary>
        public string ReportName { get; set; }

        /// <summary>Gets or sets the name of the data source the report queries.</summary>
        public string DataSourceName { get; set; }

        /// <summary>Gets or sets the measure (value) columns.</summary>
        public List<SchemaInfo> ColumnElements { get; set; }

        /// <summary>Gets or sets the dimension (row) columns.</summary>
        public List<SchemaInfo> RowElements { get; set; }

        /// <summary>Gets or sets the series or pivot column fields.</summary>
        public List<SchemaInfo> Calculations { get; set; }

        /// <summary>Gets or sets the KPI columns of a grid (the designer's grid properties list them as they change).</summary>
        public System.Collections.ObjectModel.ObservableCollection<SchemaInfo> KpiElements { get; set; }

        /// <summary>Gets or sets the data fields of a custom widget, each with the columns placed in it (read and written as CustomWidgetElements).</summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(SchemaInfo))]
        [System.Xml.Serialization.XmlArrayItem(typeof(Serialization.CustomWidgetElements))]
        public List<SchemaInfo> CustomWidgetElements { get; set; }

        public RelationalReport Clone()
        {
            return new RelationalReport
            {
                ReportName = this.ReportName,
                DataSourceName = this.DataSourceName,
                ColumnElements = this.ColumnElements.Select(i => i.Clone()).ToList(),
                RowElements = this.RowElements.Select(i => i.Clone()).ToList(),
                Calculations = this.Calculations.Select(i => i.Clone()).ToList(),
                KpiElements = new System.Collections.ObjectModel.ObservableCollection<SchemaInfo>(this.KpiElements.Select(i => i.Clone())),
                CustomWidgetElements = this.CustomWidgetElements.Select(i => i.Clone()).ToList()
            };
        }

        /// <summary>Gets the columns the report's grid shows: its rows, columns, calculations, KPI and filter columns (not saved).</summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<SchemaInfo> GridSchemaInfo
        {
            get { return this.RowElements.Concat(this.ColumnElements).Concat(this.Calculations).Concat(this.KpiElements).Concat(this.FilterElements).ToList(); }
        }

        public bool EnableTreeViewFilter { get; set; }

        public List<Data.SchemaInfo> FilterElements { get; set; } = new List<Data.SchemaInfo>();

        public bool IsCustomWidget { get; set; }

        public bool IsExpressionRemoved { get; set; }

        public bool IsRawData { get; set; }

        public List<string> Listeners { get; set; } = new List<string>();

        /// <summary>Gets or sets the measure filters of the widget, one per measure caption.</summary>
        public List<Filter.RangeSettings> MeasureFilterForControl { get; set; } = new List<Filter.RangeSettings>();

        public int ReportColumnCount { get; set; }

        public List<Data.SchemaInfo> SummaryElements { get; set; } = new List<Data.SchemaInfo>();

        public List<Data.SchemaInfo> TopNFilterElements { get; set; } = new List<Data.SchemaInfo>();

        public bool IsBlendingWidget { get; set; }

        /// <summary>Gets or sets the joins between the data sources the widget blends.</summary>
        public List<MultiDataSourceJoinRelation> MultiDataSourceJoinRelations { get; set; } = new List<MultiDataSourceJoinRelation>();

        /// <summary>Gets or sets the rows the widget shows now (not stored in the package).</summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Data.DataTable ActiveControlTable { get; set; }

        /// <summary>Gets or sets the rows of the widget's top N filter (not stored in the package).</summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Data.DataTable TopNRecordsTable { get; set; }
    }

    /// <summary>
    /// The reports of a dashboard, found by widget name.
    /// </summary>
    public class RelationalReportCollection : List<RelationalReport>
    {
        /// <summary>Gets the report of the named widget, or null.</summary>
        public RelationalReport this[string reportName]
        {
            get { return this.FindReportByName(reportName); }
        }

        /// <summary>Returns the report of the named widget, or null.</summary>
        public RelationalReport FindReportByName(string reportName)
        {
            return this.FirstOrDefault(i => i.ReportName == reportName);
        }
    }
}
