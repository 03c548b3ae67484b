using Newtonsoft.Json;
// ReSharper disable once CheckNamespace
namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Color mapping collection.
    /// </summary>
    public class EqualColorMapping
    {
        /// <summary>
        /// Gets or sets the Colors.
        /// </summary>
        /// <value>
        /// Colors of mapping
        /// </value>
        [JsonProperty(PropertyName = "color")]
        public string Color
        {
            // The JSON names are lower camel case, so payloads must use "color", "value" and
            // "legendLabel".
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// Value for mapping
        /// </value>
        [JsonProperty(PropertyName = "value")]
        public string Value
        {
            // Kept as a string so one mapping type can match text and numeric values alike.
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the legend label.
        /// </summary>
        /// <value>
        /// legnd text
        /// </value>
        [JsonProperty(PropertyName = "legendLabel")]
        public string LegendLabel
        {
            // Text shown in the legend for this mapping, separate from the matched value.
            get;
            set;
        }
    }
}
