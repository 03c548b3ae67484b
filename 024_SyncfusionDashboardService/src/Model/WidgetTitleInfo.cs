namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Represents the class for save title for widget
    /// </summary>
    public class WidgetTitleInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetTitleInfo"/> class.
        /// </summary>
        /// <param name="widgetName">The widget name.</param>
        /// <param name="widgetId">widget id</param>
        public WidgetTitleInfo(string widgetName, string widgetId)
        {
            // Fields, not properties, so serializers that only read properties will skip these two
            // values.
            WidgetsName = widgetName;
            WidgetsId = widgetId;
        }
        /// <summary>
        /// Parameterless constructor so the type can be built by deserializers; both fields stay
        /// null.
        /// </summary>
        public WidgetTitleInfo()
        {
            
        }

        /// <summary>
        /// widget name
        /// </summary>
        public string WidgetsName;

        /// <summary>
        /// widget id
        /// </summary>
        public string WidgetsId;
    }
}
