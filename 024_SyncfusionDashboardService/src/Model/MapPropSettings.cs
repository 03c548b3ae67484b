/*
 * Holds a map widget's settings in one flat object that Newtonsoft.Json writes out, each property
 * under the key in its JsonProperty attribute, which equals the property name in every case here.
 * Lists, numbers and flags serialize as JSON arrays, numbers and booleans. The object members
 * (fills, strokes, bubble and format settings, link data) pass through whatever value is assigned,
 * and when read back from JSON they arrive as Newtonsoft JToken types. Columns and their aliases
 * sit in four numbered slots rather than a collection, so each slot is set and read on its own.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// The settings of a map widget (choropleth or bubble) sent to the client as its ConfigInfo.
    /// </summary>
    public class MapPropSettings
    {
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("DateTimeColumns")]
        public List<string> DateTimeColumns { get; set; }

        /// <summary>
        /// This is List&lt;string&gt; here but object in ChartPropSettings, so shared code cannot
        /// assign one to the other directly.
        /// </summary>
        [JsonProperty("MeasureColumns")]
        public List<string> MeasureColumns { get; set; }

        [JsonProperty("FillStroke")]
        public object FillStroke { get; set; }

        [JsonProperty("Row")]
        public int Row { get; set; }

        [JsonProperty("Column")]
        public int Column { get; set; }

        [JsonProperty("ColumnName")]
        public string ColumnName { get; set; }

        [JsonProperty("Page")]
        public int Page { get; set; }

        [JsonProperty("ShowLegend")]
        public bool ShowLegend { get; set; }

        [JsonProperty("ShapePropertyPath")]
        public string ShapePropertyPath { get; set; }

        [JsonProperty("AlternatePropertyPath")]
        public object AlternatePropertyPath { get; set; }

        [JsonProperty("BubbleSettings")]
        public object BubbleSettings { get; set; }

        [JsonProperty("LegendPosition")]
        public string LegendPosition { get; set; }

        [JsonProperty("NavigatorEnabled")]
        public bool NavigatorEnabled { get; set; }

        [JsonProperty("DockOnMap")]
        public bool DockOnMap { get; set; }

        [JsonProperty("ShapeFill")]
        public object ShapeFill { get; set; }

        /// <summary>
        /// Key casing varies across the slots (Columnfirst next to ColumnFirstAlias and
        /// ColumnfourthAlias), and each key is written exactly as spelled, so any code that builds
        /// these names by pattern must follow them case by case.
        /// </summary>
        [JsonProperty("Columnfirst")]
        public string Columnfirst { get; set; }

        [JsonProperty("Columnsecond")]
        public string Columnsecond { get; set; }

        [JsonProperty("Columnthird")]
        public string Columnthird { get; set; }

        [JsonProperty("Columnfourth")]
        public string Columnfourth { get; set; }

        [JsonProperty("ColumnFirstAlias")]
        public string ColumnFirstAlias { get; set; }

        [JsonProperty("ColumnSecondAlias")]
        public string ColumnSecondAlias { get; set; }

        [JsonProperty("ColumnThirdAlias")]
        public string ColumnThirdAlias { get; set; }

        [JsonProperty("ColumnfourthAlias")]
        public string ColumnfourthAlias { get; set; }

        [JsonProperty("ShapeStroke")]
        public object ShapeStroke { get; set; }

        /// <summary>
        /// Min and Max are doubles that default to 0, so an unset range serializes as 0 to 0, and
        /// nothing here requires Min to be at or below Max.
        /// </summary>
        [JsonProperty("Min")]
        public double Min { get; set; }

        [JsonProperty("Max")]
        public double Max { get; set; }

        [JsonProperty("ColorPath")]
        public string ColorPath { get; set; }

        [JsonProperty("SetColorForValue")]
        public bool SetColorForValue { get; set; }

        [JsonProperty("DrillDownEnabled")]
        public bool DrillDownEnabled { get; set; }

        [JsonProperty("IsMasterFilter")]
        public bool IsMasterFilter { get; set; }

        [JsonProperty("IsGradient")]
        public bool IsGradient { get; set; }

        [JsonProperty("ShowItemValue")]
        public bool ShowItemValue { get; set; }

        [JsonProperty("SelectionMode")]
        public string SelectionMode { get; set; }

        [JsonProperty("LegendMode")]
        public string LegendMode { get; set; }

        [JsonProperty("CustomRange")]
        public bool CustomRange { get; set; }

        [JsonProperty("MapItemFormat")]
        public object MapItemFormat { get; set; }

        [JsonProperty("LegendTitle")]
        public string LegendTitle { get; set; }

        [JsonProperty("IsLinked")]
        public bool IsLinked { get; set; }

        [JsonProperty("ControlLinkData")]
        public object ControlLinkData { get; set; }

        [JsonProperty("ColumnFormatting")]
        public object ColumnFormatting { get; set; }

        [JsonProperty("MapInput")]
        public object MapInput { get; set; }

        [JsonProperty("ShowDataLabel")]
        public bool ShowDataLabel { get; set; }

        [JsonProperty("DataLabelPath")]
        public object DataLabelPath { get; set; }

        [JsonProperty("ActionSetting")]
        public object ActionSetting { get; set; }
    }
}
