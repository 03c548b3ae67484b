using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardService.Model;

namespace Syncfusion.DashboardService
{
    /// <summary>
    /// The members of the data processor that the widgets and the other pieces call.
    /// </summary>
    public partial class DashboardDataProcessor
    {
        /// <summary>
        /// The rows of the dashboard's grid that one page of the viewer shows.
        /// </summary>
        private const int RowsPerPage = 6;

        /// <summary>
        /// The viewer page (from 1) that a widget starting at the given row is on.
        /// </summary>
        public static int GetPageNumber(int row)
        {
            return (row / RowsPerPage) + 1;
        }

        /// <summary>
        /// The rows of a table as name/value pairs, DBNull as null.
        /// </summary>
        public static List<Dictionary<string, object>> SerializeTable(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(row => table.Columns.Cast<DataColumn>().ToDictionary(column => column.ColumnName, column => row[column] is DBNull ? null : row[column])).ToList();
        }

        /// <summary>
        /// The rows of a range navigator's table with only the formatted columns, dates written
        /// invariantly (MM/dd/yyyy HH:mm:ss) for the client.
        /// </summary>
        internal static List<Dictionary<string, object>> SerializeRangeNavigatorTable(DataTable table, List<FormatSettings> format)
        {
            return table.Rows.Cast<DataRow>().Select(row => format.Where(column => table.Columns.Contains(column.ColumnName)).ToDictionary(
                column => column.ColumnName,
                column => row[column.ColumnName] is DBNull ? null : row[column.ColumnName] is DateTime ? ((DateTime)row[column.ColumnName]).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) : row[column.ColumnName])).ToList();
        }

        /// <summary>
        /// The data of a map widget (choropleth or bubble) with the filters applied.
        /// </summary>
        internal DataTable GetMapTable(DataTable resultTable, RelationalEngine dataEngine, RelationalReport report, DashboardItem mapControl, bool isBubbleMap)
        {
            return this.ApplyFilter(dataEngine, mapControl.ReportName, false, true).Table;
        }

        /// <summary>
        /// The shape fields a map can bind to: its field, then the alternate fields.
        /// </summary>
        internal static List<string> GetMapColumns(string field, List<string> alternateFields)
        {
            return new[] { field }.Concat(alternateFields ?? new List<string>()).Where(name => !string.IsNullOrEmpty(name)).Distinct().ToList();
        }

        /// <summary>
        /// Compares a dashboard's saved version with another part by part ("2.3.0.4" is below
        /// "2.3.0.32"), or as text when either does not parse.
        /// </summary>
        internal static int CompareVersions(string version, string other)
        {
            Version first;
            Version second;
            return Version.TryParse(version, out first) && Version.TryParse(other, out second) ? first.CompareTo(second) : version.CompareTo(other);
        }

        /// <summary>
        /// The distinct values of a list-style filter widget's column, in the order the data
        /// source returns them.
        /// </summary>
        internal Dictionary<string, object> GetListBoxDataOnDemand(bool multipleSelect, DashboardItem controlObj, Dictionary<string, object> dictionary, SchemaInfo schema, RelationalReport currentReport)
        {
            if (controlObj.DataSource == null || schema == null || this.DataEngine == null || currentReport.ColumnElements.Count == 0)
            {
                return this.SetWidgetNotConfigured(controlObj);
            }

            DataTable table = this.ApplyFilter(this.DataEngine, controlObj.ReportName, false, true).Table;
            List<string> values = table.Rows.Cast<DataRow>().Select(row => row[schema.UniqueColumnName] is DBNull ? null : Convert.ToString(row[schema.UniqueColumnName], CultureInfo.InvariantCulture)).Distinct().ToList();
            dictionary.Add("Data", this.Serializer.Serialize(new { MultipleSelect = multipleSelect, Values = values }));
            return dictionary;
        }

        /// <summary>
        /// The placeholders ({{:...}}) in a label's text.
        /// </summary>
        internal static List<LabelParameterInfo> GetLabelControlParamColumns(string text)
        {
            return Regex.Matches(text ?? string.Empty, "{{:(.*?)}}").Cast<Match>().Select(match => new LabelParameterInfo { ParameterText = match.Value }).ToList();
        }

        /// <summary>
        /// The data source whose name prefixes a placeholder's column ("Source.Column"), or null.
        /// </summary>
        private string CheckIfKeyPresent(string columnText)
        {
            return this.XmlDashboardsPackageObject.DataSources.Select(dataSource => dataSource.Name).FirstOrDefault(name => !string.IsNullOrEmpty(name) && columnText.StartsWith(name + ".", StringComparison.Ordinal));
        }

        /// <summary>
        /// The label parameters of the dashboard that read the given data source.
        /// </summary>
        private static List<LabelParameterInfo> GetParameterColumns(string dataSource, List<LabelParameterInfo> parameterColumns)
        {
            return parameterColumns == null ? null : parameterColumns.Where(column => column.DataSource == dataSource).ToList();
        }

        /// <summary>
        /// Reads the operator of a placeholder ("Sum(", "Avg(", "Year(" ...): a summary sets the
        /// summary type; a date part sets the date format and returns true.
        /// </summary>
        private static bool SetDateOrSummaryType(out SummaryType measureType, out DateTimeFormat dateFormat, string operatorText)
        {
            measureType = SummaryType.Sum;
            dateFormat = DateTimeFormat.None;
            string name = operatorText.Trim().TrimEnd('(', '[').ToUpperInvariant();
            var summaryAliases = new Dictionary<string, SummaryType>
            {
                { "DCOUNT", SummaryType.DistinctCount },
                { "MINIMUM", SummaryType.Min },
                { "MAXIMUM", SummaryType.Max },
                { "AVG", SummaryType.Average },
                { "STDEV", SummaryType.StandardDeviation },
                { "WEIGHTEDAVG", SummaryType.WeightedAverage }
            };
            SummaryType summary;
            if (summaryAliases.TryGetValue(name, out summary) || (name != "DEFAULT" && Enum.TryParse(name, true, out summary)))
            {
                measureType = summary;
                return false;
            }

            DateTimeFormat format;
            if (Enum.TryParse(name, true, out format))
            {
                dateFormat = format;
                return true;
            }

            return false;
        }

        /// <summary>
        /// A chart sorted by a measure has its argument columns ordered by that measure when the
        /// data is fetched.
        /// </summary>
        internal void SetFilterColumnsForChart(RelationalReport report, DashboardItem dashboardItem)
        {
            var chartItem = dashboardItem as ChartItem;
            SortDirection direction;
            if (chartItem == null || chartItem.Properties.SortedMeasure == null || !Enum.TryParse(chartItem.Properties.SortType, true, out direction))
            {
                return;
            }

            foreach (SchemaInfo argument in report.RowElements)
            {
                argument.TopMeasureName = chartItem.Properties.SortedMeasure.UniqueColumnName;
                argument.SortDirection = direction;
            }
        }
    }
}
