namespace Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox
{
    /// <summary>A list box in a dashboard's filter panel.</summary>
    public class FilterPanelListbox : FilterItem
    {
        public FilterPanelListbox()
        {
            this.WidgetType = ItemType.ListBox;
            this.Properties = new ListBoxItemProperties();
        }

        public ListBoxItemProperties Properties { get; set; }

    }
}
