/*
 * Bundles the data for one Excel export entry: its guid, the dashboard id, the data string, grid
 * settings, range data and the dashboard title. Each property only wraps a private field, and
 * Json.NET maps it by the name in its JsonProperty attribute.
 */
using Newtonsoft.Json;

namespace Syncfusion.DashboardService.Model
{
    public class MultipleExcelData
    {
        private string _id;
        /// <summary>
        /// The JSON key is "guid", not "id".
        /// </summary>
        [JsonProperty("guid")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _dashboardId;
        /// <summary>
        /// Uses the same "dashbrdId" key as the dashboard image model.
        /// </summary>
        [JsonProperty("dashbrdId")]
        public string DashboardId
        {
            get { return _dashboardId; }
            set { _dashboardId = value; }
        }

        private string _data;
        [JsonProperty("data")]
        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }

        private string _gridSettings;
        [JsonProperty("gridSettings")]
        public string GridSettings
        {
            get
            {
                return _gridSettings;
            }
            set
            {
                _gridSettings = value;
            }
        }

        private string _rangeData;
        [JsonProperty("rangeData")]
        public string RangeData
        {
            get
            {
                return _rangeData;
            }
            set
            {
                _rangeData = value;
            }
        }

        private string _dashboardTitle;
        [JsonProperty("dashboardTitle")]
        public string DashboardTitle
        {
            get
            {
                return _dashboardTitle;
            }
            set
            {
                _dashboardTitle = value;
            }
        }
    }
}
