namespace DashboardApplication
{
    /// <summary>
    /// A column of a chart that the plot axis dialog puts on the primary or secondary axis.
    /// </summary>
    public class AxisColumn
    {
        /// <summary>
        /// Gets or sets the column's unique name, the key of the chart's PlotAxisColumns.
        /// </summary>
        public string UniqueName { get; set; }

        /// <summary>
        /// Gets or sets the caption shown in the dialog.
        /// </summary>
        public string DisplayName { get; set; }
    }
}
