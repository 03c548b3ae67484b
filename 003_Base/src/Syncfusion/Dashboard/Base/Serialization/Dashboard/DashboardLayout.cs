using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Report;

namespace Syncfusion.Dashboard.Base.Serialization.Dashboard
{
    /// <summary>
    /// The grid of a dashboard: its title, size and identity.
    /// </summary>
    public class DashboardLayout
    {
        public DashboardLayout()
        {
            this.DashboardId = Guid.NewGuid().ToString();
            this.Widgets = new List<string>();
        }

        /// <summary>Gets or sets the report names of the dashboard's widgets.</summary>
        public List<string> Widgets { get; set; }

        public string DashboardId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public int RowCount { get; set; }

        public int ColumnCount { get; set; }

        /// <summary>Gets or sets the id of the dashboard's filter panel (its FilterLayoutSerializer).</summary>
        public Guid FilterId { get; set; }

        public string FilterName { get; set; }

        public string CanvasLayout { get; set; }

        public bool IsWidget { get; set; }

        public List<Serialization.DashboardItem> Layout { get; set; } = new List<Serialization.DashboardItem>();

        /// <summary>Gets or sets the appearance settings of the dashboard's canvas.</summary>
        public List<CanvasSettings> SliderValues { get; set; } = new List<CanvasSettings>();
    }

    /// <summary>
    /// The widgets of a dashboard's filter panel.
    /// </summary>
    public class FilterLayoutSerializer
    {
        public FilterLayoutSerializer()
        {
            this.FilterItems = new List<FilterItem>();
        }

        public string Name { get; set; }

        public List<FilterItem> FilterItems { get; set; }

        public System.Guid FilterId { get; set; }

        public string Description { get; set; }

        public string FilterName { get; set; }
    }

    /// <summary>
    /// The parameters of a dashboard package.
    /// </summary>
    public class DashboardParameterSettings
    {
        public DashboardParameterSettings()
        {
            this.DashboardParameters = new List<DashboardParameter>();
        }

        public List<DashboardParameter> DashboardParameters { get; set; }

        public string Culture { get; set; }

        public string Version { get; set; }

        public List<DashboardParameterUserFilter> DashboardParameterUserFilters { get; set; } = new List<DashboardParameterUserFilter>();
    }

    /// <summary>
    /// The settings file of a package: the package version and the settings of each dashboard.
    /// </summary>
    public class SettingsWithTitle
    {
        public SettingsWithTitle()
        {
            this.SettingCollection = new SettingsCollection();
            this.TitleDescriptionCollection = new TitleAndDescriptionCollection();
        }

        public string Version { get; set; }

        public SettingsCollection SettingCollection { get; set; }

        public TitleAndDescriptionCollection TitleDescriptionCollection { get; set; }

        public string Culture { get; set; }

        public List<Serialization.DataSources.Dashboards> RefreshSettings { get; set; } = new List<Serialization.DataSources.Dashboards>();
    }

    /// <summary>The title and description of a dashboard of a package.</summary>
    public class TitleAndDescription
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public string DashboardName { get; set; }
    }

    /// <summary>The kind of a widget a dashboard's layout places.</summary>
    public enum DashboardItemType
    {
        ComparisonChart,
        FilterComboBox,
        CustomWidget
    }

    /// <summary>The settings of the dashboards of a package, one a dashboard.</summary>
    public class SettingsCollection : List<Settings>
    {
    }

    /// <summary>The titles and descriptions of the dashboards of a package.</summary>
    public class TitleAndDescriptionCollection : List<TitleAndDescription>
    {
    }
}
