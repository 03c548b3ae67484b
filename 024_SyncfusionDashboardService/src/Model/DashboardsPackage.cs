namespace Syncfusion.DashboardService.Model
{
    #region Namespace

    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Syncfusion.Dashboard.Base.Serialization;
    using Dashboard = Syncfusion.Dashboard.Base.Serialization.Dashboard;
    #endregion
    
    /// <summary>
    /// Contains the properties about Dashboards objects.
    /// </summary>
    public class DashboardsPackage
    {
        /// <summary>
        /// Gets or sets the list of dashboard informations.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<DashboardInformation> Dashboards { get; set; }

        /// <summary>
        /// Gets or sets the current dashboard information.
        /// </summary>
        public DashboardInformation CurrentDashboard { get; set; }

        /// <summary>
        /// Gets or sets the list of widgets.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<Report> Widgets { get; set; }

        /// <summary>
        /// Gets or sets the list of data sources.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<DataSource> DataSources { get; set; }

        /// <summary>
        /// Gets or sets the list of grid and chart widgets filter panels.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<Dashboard.FilterLayoutSerializer> FilterPanels { get; set; }

        /// <summary>
        /// Gets or sets the dashboard parameters.
        /// </summary>
        public Dashboard.DashboardParameterSettings DashboardParameters { get; set; }

        ///<summary>
        /// Gets or sets the dashboard settings with title.
        /// </summary>
        public Dashboard.SettingsWithTitle SettingsWithTitle { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardsPackage"/> class.
        /// </summary>
        public DashboardsPackage()
        {
            // Every collection and child object is created up front, so a new package can be
            // filled and serialized without null checks. CurrentDashboard and DashboardParameters
            // start as empty instances, not null.
            this.Dashboards = new List<DashboardInformation>();
            this.SettingsWithTitle = new Dashboard.SettingsWithTitle();
            this.Widgets = new List<Report>();
            this.DataSources = new List<DataSource>();
            this.FilterPanels = new List<Dashboard.FilterLayoutSerializer>();
            this.CurrentDashboard = new DashboardInformation();
            this.DashboardParameters = new Dashboard.DashboardParameterSettings();
        }

        /// <summary>
        ///  Retrieves the selected dashboard setting from array based on dashboard name.
        /// </summary>
        /// <param name="dashboardName">Name of dashboard.</param>
        /// <returns>Dashboard settings.</returns>
        public Settings GetCurrentDashboardSettings(string dashboardName)
        {
            // The name must match exactly, using case-sensitive string equality. If several
            // settings share the name, the first one in the collection is returned.
            foreach (Settings val in this.SettingsWithTitle.SettingCollection)
            {
                if (val.DashboardName == dashboardName)
                {
                    return val;
                }
            }

            // Null means no setting carries this dashboard name, so callers must check the result
            // before using it.
            return null;
        }
    }
}
