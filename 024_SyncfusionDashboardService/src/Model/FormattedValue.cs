namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// class for get the measure value and its format
    /// </summary>
    public class FormattedValue
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public double Value { get; set; }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>The format.</value>
        public string Format { get; set; }
    }
}
