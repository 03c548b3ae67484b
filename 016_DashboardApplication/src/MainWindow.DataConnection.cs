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

        /// <summary>
        /// Gets or sets the address of the Hadoop cluster's name node, whose Hive server the data
        /// design view checks for Spark.
        /// </summary>
        internal string NameNodeIP { get; set; }
    }
}
