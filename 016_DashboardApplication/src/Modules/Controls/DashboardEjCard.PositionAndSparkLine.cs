using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using System.Windows.Controls;
using Prism.Events;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// EJ Card Widget
    /// </summary>
    public partial class DashboardEjCard : DashboardDataControl
    {
        /// <summary>
        /// To apply cards alignment.
        /// </summary>
        private void ApplyPosition()
        {
            Syncfusion.Dashboard.Base.Report.RelationalReport report = null;
            bool isComparerSeriesValue = false;
            if (this.Tag != null)
            {
                report = CurrentDashboardReport.Reports[this.Tag.ToString()];
            }
            if (report != null)
                isComparerSeriesValue = report.ColumnElements.Any(i => i.AxisType == AxisType.ComparerSeries);
            // A label is centred only when it would be the only one on the card. When both the
            // actual and secondary values are shown, no alignment is changed.
            if (!ActualValueVisibility && !SecondaryValueVisibility)
            {
                // The primary value is centred only when it stands alone, with no comparer series
                // and no indicator beside it.
                if (PrimaryValueVisibility && !isComparerSeriesValue && !IndicatorVisibility)
                    PrimaryValueAlignment = "center";
                else
                    AdditionalValueAlignment = (IndicatorVisibility) ? AdditionalValueAlignment : "center";
            }
            else if (ActualValueVisibility && !SecondaryValueVisibility)
            {
                ActualValueAlignment = (PrimaryValueVisibility || isComparerSeriesValue || IndicatorVisibility) ?
                                            ActualValueAlignment : "center";
            }
            else if (!ActualValueVisibility && SecondaryValueVisibility)
            {
                SecondaryValueAlignment = (PrimaryValueVisibility || isComparerSeriesValue || IndicatorVisibility) ?
                                             SecondaryValueAlignment : "center";
            }
        }

        /// <summary>
        /// To get the data from Data table based on the user selected summary type.
        /// </summary>
        /// <param name="dataTable">Returns the selected data table.</param>
        /// <param name="summaryType"> Returns summary type.</param>
        /// <param name="columnName">Returns column names.</param>
        /// <returns>Returns values.</returns>
        private static string GetDefaultValues(DataTable dataTable, SummaryType summaryType, string columnName)
        {
            string values = string.Empty;
            switch (summaryType)
            {
                case SummaryType.Sum:
                    values = dataTable.AsEnumerable().Sum(x => x.IsNull(columnName) ? 0 : Convert.ToDecimal(x[columnName])).ToString();
                    break;
                case SummaryType.Count:
                    // This counts every row, including rows whose cell in the column is null.
                    values = dataTable.Rows.Count.ToString();
                    break;
                case SummaryType.DistinctCount:
                    DataView view = new DataView(dataTable);
                    // Distinct rows are taken over this one column only, so all null cells
                    // together count as one value.
                    values = view.ToTable(true, columnName).Rows.Count.ToString();
                    break;
                case SummaryType.Average:
                    // Null cells count as 0 here, so they lower the average. For example, 10, null
                    // and 20 average to 10, not 15. Average, Max and Min throw
                    // InvalidOperationException on a table with no rows, while Sum returns 0.
                    values = dataTable.AsEnumerable().Average(x => x.IsNull(columnName) ? 0 : Convert.ToDecimal(x[columnName])).ToString();
                    break;
                case SummaryType.Max:
                    // Because nulls become 0, an all-negative column with a null in it reports a
                    // maximum of 0.
                    values = dataTable.AsEnumerable().Max(x => x.IsNull(columnName) ? 0 : Convert.ToDecimal(x[columnName])).ToString();
                    break;
                case SummaryType.Min:
                    values = dataTable.AsEnumerable().Min(x => x.IsNull(columnName) ? 0 : Convert.ToDecimal(x[columnName])).ToString();
                    break;
                case SummaryType.StdDev:
                    // The DataTable.Compute aggregate name is used, giving an
                    // expression like "StDev(col)". The filter leaves null cells out of the
                    // calculation.
                    values = dataTable.Compute("StDev(" + columnName + ")", columnName + " Is Not Null").ToString();
                    break;
                case SummaryType.Variance:
                    values = dataTable.Compute("Var(" + columnName + ")", columnName + " Is Not Null").ToString();
                    break;
                default:
                    // Any other summary kind falls back to a sum.
                    values = dataTable.AsEnumerable().Sum(x => x.IsNull(columnName) ? 0 : Convert.ToDecimal(x[columnName])).ToString();
                    break;
            }
            return values;
        }

        /// <summary>
        /// To get the SparkLine data based on series column.
        /// </summary>
        /// <param name="seriesValue">Returns the Series values</param>
        /// <param name="report">Return Selected reports</param>
        /// <param name="dataEngine">Return Data Engine</param>
        /// <param name="sparklineTable">Returns SparkLine table</param>
        /// <returns>Returns SparkLine</returns>
        private static List<dynamic> GetSparkLineValue(string seriesValue, RelationalReport report, RelationalEngine dataEngine, DataTable sparklineTable)
        {
           
            // Only the first calculation is used as the series column. With no calculations, the
            // table is not filtered and every row is plotted.
            string seriesColumnName = report.Calculations.Count > 0 ? report.Calculations[0].UniqueColumnName : string.Empty;
            string measurebookmark = report.ColumnElements.Count > 0 ? report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault().UniqueColumnName : string.Empty;
            string dimensionbookmark = report.ColumnElements.Count > 0 ? report.ColumnElements.Where(i => i.AxisType == AxisType.SparklineTooltip).FirstOrDefault().UniqueColumnName : string.Empty;


            if (!string.IsNullOrEmpty(seriesColumnName))
            {
                // Null and empty cells convert to an empty string through ToString, so the "(Null)"
                // and "(Blank)" display labels have to be mapped back to match them.
                seriesValue = seriesValue == "(Null)" || seriesValue == "(Blank)" ? "" : seriesValue;
                // A series member with no sparkline rows (its points all outside the value's
                // measure filter) gets no points.
                var seriesRows = sparklineTable.AsEnumerable().Where(row => row[seriesColumnName].ToString() == seriesValue);
                sparklineTable = seriesRows.Any() ? seriesRows.CopyToDataTable() : sparklineTable.Clone();
            }
            List<dynamic> graphvalue =new List<dynamic>();
            foreach (DataRow item in  sparklineTable.Rows)
            {
                // Convert.ToInt32 rounds half to even, so 2.5 plots as 2 and 3.5 as 4. A null
                // measure plots as 0, and a null dimension gives an empty label.
                graphvalue.Add(new DataPoint<dynamic, int>((item == null ? sparklineTable.Rows[0][dimensionbookmark] : item[dimensionbookmark] != DBNull.Value ? item[dimensionbookmark] : ""), (Convert.ToInt32(item == null ? sparklineTable.Rows[0][measurebookmark] : item[measurebookmark] != DBNull.Value ? item[measurebookmark] : (object)0d))));

            }

            return graphvalue;
        }

    }
}
