namespace DashboardApplication
{
    /// <summary>
    /// The state of the main window that the data connection views share.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Gets or sets whether the stored procedure parameter window is applying its parameters;
        /// while it does, the parameter views leave the stored procedure tables to it.
        /// </summary>
        internal bool IsSpWindowCommandPresent { get; set; }
    }
}
