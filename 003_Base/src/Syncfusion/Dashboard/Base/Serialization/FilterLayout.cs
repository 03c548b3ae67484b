using System;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// The filter panel of a dashboard as the designer holds it: the panel's id, name and
    /// description, and the filter widgets it holds (written to the package as a FilterLayoutSerializer).
    /// </summary>
    public class FilterLayout
    {
        public FilterLayout()
        {
            this.FilterItems = new List<FilterItemSerializer>();
        }

        public List<FilterItemSerializer> FilterItems { get; set; }

        public string FilterName { get; set; }

        public Guid FilterId { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// The automatic refresh of a dashboard as older packages stored it: live data, or a refresh
    /// every <see cref="Interval"/> seconds of the whole dashboard or of the listed widgets only.
    /// </summary>
    public class AutoRefreshSetting
    {
        public AutoRefreshSetting()
        {
            this.Widgets = new List<string>();
        }

        public bool IsLiveData { get; set; }

        public bool AutoRefresh { get; set; }

        /// <summary>Gets or sets the seconds between two refreshes.</summary>
        public int Interval { get; set; }

        /// <summary>Gets or sets whether a refresh runs only when the row count of the data changed.</summary>
        public bool CheckForRowCount { get; set; }

        /// <summary>Gets or sets whether only the widgets named in <see cref="Widgets"/> refresh.</summary>
        public bool IsWidgetSpecific { get; set; }

        /// <summary>Gets or sets the names of the widgets that refresh.</summary>
        public List<string> Widgets { get; set; }
    }

    /// <summary>
    /// What the dashboards, data sources and widgets of a package were last published with, so
    /// that publishing them again offers the same title, description and category.
    /// </summary>
    public class PublishProperties
    {
        public PublishProperties()
        {
            this.DashboardProperty = new List<PublishItemProperties>();
            this.DataSources = new List<PublishItemProperties>();
            this.WidgetProperty = new List<PublishItemProperties>();
        }

        public List<PublishItemProperties> DashboardProperty { get; set; }

        public List<PublishItemProperties> DataSources { get; set; }

        public List<PublishItemProperties> WidgetProperty { get; set; }
    }

    /// <summary>A published item: its name in the package and the title, description and category (id) it has on the server.</summary>
    public class PublishItemProperties
    {
        public string Name { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string CategoryName { get; set; }
    }
}
