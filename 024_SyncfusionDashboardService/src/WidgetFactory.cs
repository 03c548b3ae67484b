namespace Syncfusion.DashboardService
{
    /// <summary>
    /// Creates the widget that serves a dashboard item of the given type.
    /// </summary>
    internal abstract class WidgetFactory
    {
        /// <summary>
        /// Gets the widget for the item type, such as "Chart" or "Grid"; null for an unknown type.
        /// </summary>
        public abstract IFactory GetWidget(string type, DashboardService dashboardService);
    }
}
