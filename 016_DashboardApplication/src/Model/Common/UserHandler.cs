using Syncfusion.DashboardDesigner.Security;

namespace DashboardApplication.Model.Common
{
    /// <summary>
    /// Holds the user manager shared across the application. It stays null until something assigns
    /// it.
    /// </summary>
    internal static class UserHandler
    {
        /// <summary>
        /// Gets or sets the manager.
        /// </summary>
        internal static UserManager Manager { get; set; }
    }
}
