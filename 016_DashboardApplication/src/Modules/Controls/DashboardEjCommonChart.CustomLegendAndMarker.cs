/*
 * Keeps the chart's custom legend list in step with a saved backup list, so that each column is
 * keyed once and any user-edited legend name is carried over. The class also picks a black or
 * white label color that contrasts with a series color. It applies the ShowMarker setting to line-
 * and area-style series. Legend entries are matched on the pair of Name (the column) and
 * DisplayName (the series text).
 */
using System.Drawing;
using System.Linq;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;

namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjCommonChart : DashboardDataControl
    {
        /// <summary>
        /// To get the marker visibility in series data collection.
        /// </summary> 
        public bool ShowMarker { get; set; }

        /// <summary>
        /// Check the custom legend backup count.
        /// </summary>
        /// <param name="seriesName">series name.</param>
        /// <param name="columnName">Column name.</param>
        private void CheckCustomLegendBackupCount(string seriesName, string columnName)
        {
            // With a backup present, the new legend entry is built from backup data; with an empty
            // backup, only a plain unedited entry is added.
            if (this.CustomLegendBackup.Count > 0)
            {
                // A backup entry stored under the series name with no DisplayName is rekeyed in
                // place to the column name, so the loop below can match it on the Name and
                // DisplayName pair.
                var item = this.CustomLegendBackup.FirstOrDefault(a => a.Name == seriesName && a.DisplayName == null);

                if (item != null)
                {
                    item.Name = columnName;
                    item.DisplayName = seriesName;
                }
                // The loop stops at the first branch that adds an entry, so the order of the
                // backup list decides which backup entry is used.
                foreach (var legend in this.CustomLegendBackup)
                {
                    if (columnName == legend.Name && legend.DisplayName == seriesName)
                    {
                        if (!this.CustomLegends.Any(key => key.Name == columnName && key.DisplayName == seriesName))
                        {
                            // When IsEdited was never recorded, the entry counts as edited if its
                            // custom name differs from its display name.
                            this.CustomLegends.Add(new CustomLegend { Name = legend.Name, DisplayName = legend.DisplayName, CustomName = legend.CustomName, IsEdited = legend.IsEdited ?? (legend.DisplayName != legend.CustomName) });
                            return;
                        }
                    }
                    else if (!this.CustomLegends.Any(k => k.Name == columnName))
                    {
                        // Reached for the first backup entry that is not an exact match, whenever
                        // the column has no legend entry yet.
                        var customlegend = this.CustomLegendBackup.FirstOrDefault(j => j.Name == columnName);

                        // Example: with a backup of {Name "Sales", DisplayName "Sales", CustomName
                        // "Revenue", IsEdited null}, the entry gets CustomName "Revenue" and
                        // IsEdited true, because no entry says false and "Sales" differs from
                        // "Revenue".
                        this.CustomLegends.Add(new CustomLegend { Name = columnName, DisplayName = seriesName.Replace('"', '\''), CustomName = this.CustomLegendBackup.Any(j => (j.Name == columnName) && ((j.IsEdited == true) || (j.IsEdited == null))) ? this.CustomLegendBackup.First(j => j.Name == columnName).CustomName : seriesName.Replace('"', '\''), IsEdited = (customlegend != null) && ((this.CustomLegendBackup.Any(j => (j.Name == columnName) && (j.IsEdited == true)) || (!this.CustomLegendBackup.Any(j => (j.Name == columnName) && (j.IsEdited == false)) && this.CustomLegendBackup.First(j => j.Name == columnName).DisplayName != this.CustomLegendBackup.First(j => j.Name == columnName).CustomName))) });
                        return;
                    }
                    else if (columnName == legend.Name && seriesName != legend.DisplayName)
                    {
                        if (!this.CustomLegends.Any(key => key.Name == columnName && key.DisplayName == seriesName))
                        {
                            // The series text for an existing column has changed, so both
                            // DisplayName and CustomName are reset to it, which drops any earlier
                            // custom name.
                            this.CustomLegends.First(l => l.Name == columnName).DisplayName = seriesName.Replace('"', '\'');
                            this.CustomLegends.First(l => l.Name == columnName).CustomName = seriesName.Replace('"', '\'');
                        }
                    }
                }
            }
            else if (this.CustomLegends.All(i => i.Name != columnName))
            {
                // Double quotes in the series name become single quotes in both DisplayName and
                // CustomName.
                this.CustomLegends.Add(new CustomLegend { Name = columnName, DisplayName = seriesName.Replace('"', '\''), CustomName = seriesName.Replace('"', '\''), IsEdited = false });
            }
        }
        
        /// <summary>
        /// Get the contrast label color.
        /// </summary>
        /// <param name="seriesColor">Series color.</param>
        /// <returns>Label color.</returns>
        internal static string GetConstrastLabelColor(string seriesColor)
        {
            // GetBrightness gives HSL lightness from 0 to 1. For example, "#FFFF00" gives 0.5 and
            // gets white text, while "#F0F0F0" gives about 0.94 and gets black text.
            if (!(ColorTranslator.FromHtml(seriesColor).GetBrightness() < 0.8))
            {
                return "#000000";
            }

            return "#FFFFFF";
        }

        /// <summary>
        /// The process that is used to get the chart series collection.
        /// </summary> 
        /// <param name="chartSeries">The series variable.</param>
        protected void GetShowMarkerInChartSeriesCollection(Series chartSeries)
        {
            // Only the six line- and area-style types listed here take ShowMarker; the marker
            // setting of any other type is left unchanged.
            switch (chartSeries.Type)
            {
                case SeriesType.Area:
                case SeriesType.Line:
                case SeriesType.Spline:
                case SeriesType.SplineArea:
                case SeriesType.StepLine:
                case SeriesType.StepArea:
                    chartSeries.Marker.Visible = ShowMarker;
                    break;
                default:
                    break;
            }
        }
    }
}
