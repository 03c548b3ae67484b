using System;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// A custom widget in the recent custom widgets list, kept in CustomWidgets.xml.
    /// </summary>
    public class CustomWidgetDataCollection
    {
        public Guid Guid { get; set; }

        public string WidgetName { get; set; }

        public string Category { get; set; }

        public string DisplayName { get; set; }
    }
}
