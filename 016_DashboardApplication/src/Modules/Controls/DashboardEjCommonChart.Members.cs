namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjCommonChart
    {
        /// <summary>
        /// Rows above which the chart asks whether to filter its data first.
        /// </summary>
        private const int ThresholdValue = 100;
    }
}
