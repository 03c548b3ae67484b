namespace DashboardApplication.Model.DashboardCommandManager
{
    using System.Windows;
   
    /// <summary>
    /// Base Class with common properties for Dashboard commands
    /// </summary>
    public class DashboardCommandBase
    {
        /// <summary>
        /// Gets or sets Signals whether the particular command is done
        /// </summary>
        public bool IsDone { get; set; }

        /// <summary>
        /// Gets or sets tab name
        /// </summary>
        public string TabName { get; set; }
    }
}
