/*
 * Paging state for one widget's auto refresh, which Json.NET writes as currentPage, reportName and
 * controlPerPage.
 */
using Newtonsoft.Json;

namespace Syncfusion.DashboardService.Model
{
    public class WidgetAutoRefreshSetting
    {
        [JsonProperty(PropertyName = "currentPage")]
        public int CurrentPage { get; set; }

        [JsonProperty(PropertyName = "reportName")]
        public string ReportName { get; set; }

        [JsonProperty(PropertyName = "controlPerPage")]
        public int ControlPerPage { get; set; }
    }
}
