namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// Defines the <see cref="SlaveInformation" />
    /// </summary>
    public class SlaveInformation
    {
        #region Properties
        /// <summary>
        /// Gets or sets the DisplayName
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsSelected
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets the ReportName
        /// </summary>
        public string ReportName { get; set; }
        #endregion
    }
}
