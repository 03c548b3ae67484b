using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// The widgets of a package (its Dashboard.xml): the widgets, their reports, the filter
    /// panels and the filters masters pass to other widgets.
    /// </summary>
    public class DashboardSettings
    {
        public DashboardSettings()
        {
            this.Reports = new List<Report>();
            this.RelationalReports = new RelationalReportCollection();
            this.FilterLayouts = new List<FilterLayoutSerializer>();
            this.MasterSlaveFilterActions = new List<MasterSlaveFilterAction>();
        }

        public List<Report> Reports { get; set; }

        public RelationalReportCollection RelationalReports { get; set; }

        public List<FilterLayoutSerializer> FilterLayouts { get; set; }

        public List<MasterSlaveFilterAction> MasterSlaveFilterActions { get; set; }

        /// <summary>Gets or sets the user filters of the dashboard's data sources.</summary>
        public List<UserFilter> UserFilters { get; set; } = new List<UserFilter>();

        /// <summary>Gets or sets the dashboard's title and description.</summary>
        public DashboardItemHeaderSettings TitleProperties { get; set; } = new DashboardItemHeaderSettings();

        public double BackgroundImageOpacity { get; set; }

        public string CanvasLayout { get; set; }

        public string Culture { get; set; }

        public List<DataSource> DataSources { get; set; } = new List<DataSource>();

        public string DesignerBackground { get; set; }

        public List<DashboardItem> Layout { get; set; } = new List<DashboardItem>();

        public int RowCount { get; set; }

        /// <summary>Gets or sets the appearance settings of the dashboard's canvas.</summary>
        public List<CanvasSettings> SliderValues { get; set; } = new List<CanvasSettings>();

        /// <summary>Gets or sets the exports and the global filter setting of the dashboard.</summary>
        public Syncfusion.Dashboard.Serialization.Serialization.Dashboard.DashboardSettingProperties DashboardProperties { get; set; } = new Syncfusion.Dashboard.Serialization.Serialization.Dashboard.DashboardSettingProperties();

        /// <summary>Gets or sets the automatic refresh of the dashboard (packages of older versions).</summary>
        public AutoRefreshSetting RefreshSetting { get; set; }

        /// <summary>Gets or sets what the package's items were last published with.</summary>
        public PublishProperties PublishProperties { get; set; } = new PublishProperties();
    }

    /// <summary>The appearance of a dashboard's canvas.</summary>
    public class CanvasSettings
    {
        public bool ShowGridLines { get; set; }
    }
}
