namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// The tree map's legend settings as its page reports them in a #TreeMapPropertiesChanged# message.
    /// </summary>
    public class TreeMapPropertiesFromJS
    {
        public bool ShowLegend { get; set; }

        /// <summary>
        /// Gets or sets the legend position in lower case, such as "top".
        /// </summary>
        public string LegendPosition { get; set; }
    }
}
