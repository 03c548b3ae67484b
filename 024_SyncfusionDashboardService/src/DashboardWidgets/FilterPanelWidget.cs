/*
 * Defines the JSON shape of a filter panel widget: an id plus a nested info object whose string
 * fields are mapped to camelCase keys through Newtonsoft.Json attributes.
 */
namespace Syncfusion.DashboardService.DashboardWidgets
{
    using Newtonsoft.Json;

    public class FilterPanelWidget
    {
        [JsonProperty(PropertyName = "filterId")]
        public string FilterId { get; set; }

        [JsonProperty(PropertyName = "filterInfo")]
        public FilterInfo FilterInfo { get; set; }

        public FilterPanelWidget()
        {
            // Starts FilterInfo as an empty object so callers can set its fields without a null
            // check.
            this.FilterInfo = new FilterInfo();
        }
    }

    /// <summary>
    /// Every field is a plain string.
    /// </summary>
    public class FilterInfo
    {
        [JsonProperty(PropertyName = "data")]
        public string Data { get; set; }

        [JsonProperty(PropertyName = "configInfo")]
        public string ConfigInfo { get; set; }

        [JsonProperty(PropertyName = "layout")]
        public string Layout { get; set; }

        [JsonProperty(PropertyName = "dynamicData")]
        public string DynamicData { get; set; }

        [JsonProperty(PropertyName = "error")]
        public string Error { get; set; }
    }
}
