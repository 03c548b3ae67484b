namespace Syncfusion.DashboardService.Model
{
    using System.ComponentModel;

    /// <summary>
    /// The user status.
    /// </summary>
    public enum UserStatus
    {
        /// <summary>
        ///  Active status.
        /// </summary>
        [Description("Active")]
        Active = 0,

        /// <summary>
        /// Inactive status.
        /// </summary>
        [Description("Inactive")]
        Inactive = 1
    }
}
