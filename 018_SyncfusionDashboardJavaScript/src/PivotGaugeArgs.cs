namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Return value for Provider Action.
    /// </summary>
    public class PivotGaugeArgs
    {
        ///<summary>
        /// Provider result Records
        ///</summary>
        public object PivotRecords { get; set; }

        ///<summary>
        /// Provider result OlapReport
        ///</summary>
        public object OlapReport { get; set; }

        /// <summary>
        /// Exception value for Provider Action.
        /// </summary>
        public object Exception { get; set; }
    }
}
