using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox
{
    /// <summary>A combo box in a dashboard's filter panel.</summary>
    public class FilterPanelComboBox : FilterItem
    {
        public FilterPanelComboBox()
        {
            this.WidgetType = ItemType.ComboBox;
            this.SelectedValues = new List<ItemSelection>();
        }

        public bool EnableMultipleSelection { get; set; }

        public bool ShowHeader { get; set; }

        /// <summary>Gets or sets the items selected in the combo box.</summary>
        public List<ItemSelection> SelectedValues { get; set; }

    }

    /// <summary>A check box list in a dashboard's filter panel.</summary>
    public class FilterPanelCheckBox : FilterItem
    {
        public FilterPanelCheckBox()
        {
            this.WidgetType = ItemType.CheckBoxDDL;
            this.Properties = new CheckBoxSettings();
        }

        public CheckBoxSettings Properties { get; set; }

    }
}
