using System;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// Defines the <see cref="ModifiedData" />
    /// </summary>
    public class ModifiedData
    {
        #region Properties
        /// <summary>
        /// Gets or sets the Action
        /// </summary>
        public MasterAction Action { get; set; }

        /// <summary>
        /// Gets or sets the ReportName
        /// </summary>
        public string ReportName { get; set; }
        #endregion
    }
}
