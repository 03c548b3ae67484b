namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// Defines the <see cref="MasterInformation" />
    /// </summary>
    public class MasterInformation
    {
        #region Properties
        /// <summary>
        /// Gets or sets the ControlSubtype
        /// </summary>
        public string ControlSubtype { get; set; }

        /// <summary>
        /// Gets or sets the ControlType
        /// </summary>
        public string ControlType { get; set; }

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
