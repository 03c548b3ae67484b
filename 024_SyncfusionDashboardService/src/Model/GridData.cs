namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// One page of a grid's rows (as JSON) with the count of all its rows.
    /// </summary>
    public class GridData
    {
        public string Result { get; set; }

        public int Count { get; set; }
    }
}
