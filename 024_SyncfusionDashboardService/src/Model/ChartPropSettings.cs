/*
 * Carries a chart widget's layout and display settings as one flat object that Newtonsoft.Json
 * writes to JSON, each property under the key named in its JsonProperty attribute. In every case
 * here that key equals the property name. A C# property can therefore be renamed without changing
 * the wire key, but only while its attribute string stays the same. Members typed object take any
 * value: their runtime shape is written as is, and when read back from JSON Newtonsoft fills them
 * with JToken types such as JObject or JArray rather than typed classes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// The settings of a chart widget sent to the client as its ConfigInfo.
    /// </summary>
    public class ChartPropSettings
    {
        [JsonProperty("Id")]
        public string Id { get; set; }

        /// <summary>
        /// An unset list stays null, and Newtonsoft writes it as JSON null rather than as an empty
        /// array.
        /// </summary>
        [JsonProperty("DateTimeColumns")]
        public List<string> DateTimeColumns { get; set; }

        /// <summary>
        /// Row, Column and Page are value types, so an unset one is written as 0 rather than left
        /// out.
        /// </summary>
        [JsonProperty("Row")]
        public int Row { get; set; }

        [JsonProperty("Column")]
        public int Column { get; set; }

        [JsonProperty("Page")]
        public int Page { get; set; }

        [JsonProperty("ArgumentColumn")]
        public string ArgumentColumn { get; set; }

        [JsonProperty("SeriesColumn")]
        public string SeriesColumn { get; set; }

        [JsonProperty("XTitle")]
        public string XTitle { get; set; }

        [JsonProperty("YTitle")]
        public string YTitle { get; set; }

        [JsonProperty("XType")]
        public string XType { get; set; }

        [JsonProperty("YType")]
        public string YType { get; set; }

        [JsonProperty("XTypeChar")]
        public string XTypeChar { get; set; }

        [JsonProperty("YTypeChar")]
        public string YTypeChar { get; set; }

        /// <summary>
        /// The four tooltip flags are separate booleans, and nothing here keeps them exclusive, so
        /// whatever combination is set is what gets serialized.
        /// </summary>
        [JsonProperty("TooltipForColumns")]
        public bool TooltipForColumns { get; set; }

        [JsonProperty("TooltipForRowColumns")]
        public bool TooltipForRowColumns { get; set; }

        [JsonProperty("TooltipForRowCalc")]
        public bool TooltipForRowCalc { get; set; }

        [JsonProperty("TooltipForRowColCalc")]
        public bool TooltipForRowColCalc { get; set; }

        [JsonProperty("Argument")]
        public string Argument { get; set; }

        /// <summary>
        /// The key is written exactly as Seriesname, with a lowercase n.
        /// </summary>
        [JsonProperty("Seriesname")]
        public string Seriesname { get; set; }

        [JsonProperty("CustomLegend")]
        public bool CustomLegend { get; set; }

        [JsonProperty("IsDrillDown")]
        public bool IsDrillDown { get; set; }

        [JsonProperty("CustomAdornmentText")]
        public string CustomAdornmentText { get; set; }

        [JsonProperty("XAxisLabelFormat")]
        public string XAxisLabelFormat { get; set; }

        [JsonProperty("YAxisLabelFormat")]
        public string YAxisLabelFormat { get; set; }

        [JsonProperty("ShowXAxis")]
        public bool ShowXAxis { get; set; }

        [JsonProperty("ShowYAxis")]
        public bool ShowYAxis { get; set; }

        [JsonProperty("ShowSecondaryYAxis")]
        public bool ShowSecondaryYAxis { get; set; }

        /// <summary>
        /// Unlike the other Show members, this one is a string, so it serializes as quoted text and
        /// a bool must be converted before it is assigned.
        /// </summary>
        [JsonProperty("ShowHeader")]
        public string ShowHeader { get; set; }

        [JsonProperty("Properties")]
        public object Properties { get; set; }

        [JsonProperty("IsMasterFilter")]
        public bool IsMasterFilter { get; set; }

        [JsonProperty("SecondaryAxisMaximumValueColumnName")]
        public string SecondaryAxisMaximumValueColumnName { get; set; }

        [JsonProperty("PrimaryAxisMaximumValueColumnName")]
        public string PrimaryAxisMaximumValueColumnName { get; set; }

        [JsonProperty("IsAllSecondary")]
        public bool IsAllSecondary { get; set; }

        [JsonProperty("IsAllPrimary")]
        public bool IsAllPrimary { get; set; }

        [JsonProperty("SecondaryAxisTitle")]
        public string SecondaryAxisTitle { get; set; }

        [JsonProperty("PrimaryAxisTitle")]
        public string PrimaryAxisTitle { get; set; }

        [JsonProperty("ShowSecondaryAxisGridLine")]
        public bool ShowSecondaryAxisGridLine { get; set; }

        [JsonProperty("MultipleSeries")]
        public bool MultipleSeries { get; set; }

        [JsonProperty("ComparisonMultipleSeries")]
        public bool ComparisonMultipleSeries { get; set; }

        [JsonProperty("ColumnProperties")]
        public object ColumnProperties { get; set; }

        [JsonProperty("PrimaryAxisFormatProp")]
        public object PrimaryAxisFormatProp { get; set; }

        [JsonProperty("SecondaryAxisFormatProp")]
        public object SecondaryAxisFormatProp { get; set; }

        [JsonProperty("IsLinked")]
        public bool IsLinked { get; set; }

        [JsonProperty("ControlLinkData")]
        public object ControlLinkData { get; set; }

        [JsonProperty("ComparisonChartProp")]
        public object ComparisonChartProp { get; set; }

        [JsonProperty("CustomLegends")]
        public object CustomLegends { get; set; }

        [JsonProperty("ChartSeriesHeaderName")]
        public string ChartSeriesHeaderName { get; set; }

        [JsonProperty("DrilledChartProperties")]
        public object DrilledChartProperties { get; set; }

        /// <summary>
        /// This is object here but List&lt;string&gt; in MapPropSettings, so a value cannot move
        /// between the two classes without a cast or conversion.
        /// </summary>
        [JsonProperty("MeasureColumns")]
        public object MeasureColumns { get; set; }

        [JsonProperty("ActionSetting")]
        public object ActionSetting { get; set; }
    }
}
