using Newtonsoft.Json;
namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// to hold the virtual scroll settings information for the controls
    /// </summary>
    public class ControlVirtualScrollingSettings
    {
        /// <summary>
        /// to get and set whether virtual scrolling has enabled for the control
        /// </summary>
        public bool IsVirtualScrolling { get; set; }

        /// <summary>
        /// to get and set the total count of the record available in the relational source confugured in the control
        /// </summary>
        [JsonProperty(PropertyName = "totalCount")]
        public int TotalCount { get; set; }

        /// <summary>
        /// to hold the count of records available per each set
        /// </summary>
        public int CountPerPage { get; set; }

        /// <summary>
        /// to hold the start record value
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// to hold the end record information
        /// </summary>
        public int End { get; set; }

        /// <summary>
        /// to raed the filtering enabled value from the virtual scroll track data
        /// </summary>
        public  bool IsAllowFiltering { get; set; }

        /// <summary>
        /// to hold whether the request has came from virtual scrolling
        /// </summary>
        public bool IsFromVirtualScrolling { get; set; }

        /// <summary>
        /// to hold whether the request has came from auto refresh action
        /// </summary>
        [JsonProperty(PropertyName = "isFromAutoRefresh")]
        public bool IsFromAutoRefresh { get; set; }

        /// <summary>
        /// to hold whether the data has more records to load
        /// </summary>
        public bool HasMoreData { get; set; }
    }
}
