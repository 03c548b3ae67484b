namespace Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl
{
    /// <summary>A range slider in a dashboard's filter panel.</summary>
    public class FilterPanelSlider : FilterItem
    {
        public FilterPanelSlider()
        {
            this.WidgetType = ItemType.RangeSlider;
            this.Properties = new RangeSliderItemSettings();
        }

        public RangeSliderItemSettings Properties { get; set; }

    }
}
