namespace Syncfusion.DashboardService
{
    /// <summary>
    /// Specifies the parameter status.
    /// </summary>
    public enum ParameterStatus
    {
        /// <summary>
        ///  None.
        /// </summary>
        None = 0,       
 
        /// <summary>
        /// All.
        /// </summary>
        All,
        
        /// <summary>
        /// Filtered.
        /// </summary>
        Filtered,
    }
}
