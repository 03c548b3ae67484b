/*
 * Pairs a data source name with a row count.
 */
namespace Syncfusion.DashboardService.Model
{
    public class AutoRefreshRowCountList
    {
        public string DataSourceName { get; set; }

        public int RowCount { get; set; }
    }
}
