/*
 * A filter panel date picker whose constructor sets its widget type to the custom date kind; four
 * boolean flags hold its settings.
 */
namespace Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker
{
    /// <summary>A date picker in a dashboard's filter panel.</summary>
    public class FilterPanelDatePicker : FilterItem
    {
        public FilterPanelDatePicker()
        {
            // Set here, so every new picker carries this widget type without the caller setting
            // it.
            this.WidgetType = ItemType.DateCustom;
        }

        public bool HighlightAvailableDates { get; set; }

        public bool LimitDates { get; set; }

        public bool ShowCustomDatePicker { get; set; }

        public bool ShowRangeView { get; set; }

    }
}
