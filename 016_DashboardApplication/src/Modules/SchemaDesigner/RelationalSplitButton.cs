/*
 * Builds the right-click menu for a measure field button in the relational schema designer. Count
 * and DistinctCount aggregation items are always added. Unless the host is a range navigator, a
 * Format item follows, preceded by a measure filtering submenu with Edit and Clear items when the
 * host axis is not an indicator status. The menu is built in full and then assigned to the button.
 */
#region << Using Directives >>

using System.Windows;
using System.Windows.Controls;

#endregion

namespace DashboardApplication.Modules.SchemaDesigner
{
    public partial class RelationalSplitButton : Button
    {
        /// <summary>
        /// The schemaInfo argument only drives the Clear item's enabled state, while the Format
        /// check reads the SchemaInfo stored in button.Tag.
        /// </summary>
        private void GetMesureSetting(Syncfusion.Dashboard.Base.Data.SchemaInfo schemaInfo, Button button)
        {
            ContextMenu contextMenu = new ContextMenu();
            // Both aggregation items share measureMenuItem_Click, and their Tag strings carry the
            // aggregation name.
            MenuItem countMenuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextCount, Tag = "Count" };
            countMenuItem.Click += this.measureMenuItem_Click;
            contextMenu.Items.Add(countMenuItem);
            countMenuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextDistinctCount, Tag = "DistinctCount" };
            countMenuItem.Click += this.measureMenuItem_Click;
            contextMenu.Items.Add(countMenuItem);

            // A range navigator host gets only the two aggregation items, with no separator,
            // filtering or format entries.
            if (Host.ControlType != RelationalControlType.RangeNavigator)
            {
                if (Host.AxisType != Syncfusion.Dashboard.Base.Serialization.AxisElementType.IndicatorStatus)
                {
                    contextMenu.Items.Add(GetSeparatorMenuItem());
                    MenuItem formatCtxMenuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMeasureFiltering, Tag = FilterMenuTag };
                    MenuItem editMenuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextEditMenu, Tag = EditMenuTag };
                    editMenuItem.Click += this.menuItem_Click;
                    formatCtxMenuItem.Items.Add(editMenuItem);

                    MenuItem clearFormatCtxMenuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextClearMenu, Tag = ClearMenuTag };
                    clearFormatCtxMenuItem.Click += this.ClearMeasureFilterMenu_Click;
                    // Clear is enabled only while schemaInfo.IsMeasureFilter is true, and it
                    // follows that property through the binding rather than a one-time check.
                    clearFormatCtxMenuItem.SetBinding(UIElement.IsEnabledProperty, new System.Windows.Data.Binding("IsMeasureFilter") { Source = schemaInfo, NotifyOnSourceUpdated = true });
                    formatCtxMenuItem.Items.Add(clearFormatCtxMenuItem);

                    contextMenu.Items.Add(formatCtxMenuItem);
                }

                contextMenu.Items.Add(GetSeparatorMenuItem());
                // The countMenuItem variable is reused here for the Format item.
                countMenuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextFormat, Tag = FormatMenuTag };
                Syncfusion.Dashboard.Base.Data.SchemaInfo info = button.Tag as Syncfusion.Dashboard.Base.Data.SchemaInfo;
                // If Tag is not a SchemaInfo, the `as` cast gives null and Format stays enabled.
                if (info != null)
                {
                    if (Host.ControlType == RelationalControlType.Card || Host.ControlType == RelationalControlType.Gauge)
                    {
                        // For example, a measure button on a Card whose active report has one
                        // column element gets a disabled Format item.
                        if (info.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.Measure && Host.CurrentDashboardReprt.ActiveReport.ColumnElements.Count > 0)
                        {
                            countMenuItem.IsEnabled = false;
                        }
                    }
                }
                countMenuItem.Click += this.MeasureFormat_Click;

                contextMenu.Items.Add(countMenuItem);
            }

            button.ContextMenu = contextMenu;
        }
    }
}
