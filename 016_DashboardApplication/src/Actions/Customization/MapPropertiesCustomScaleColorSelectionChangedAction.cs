/*
 * Switches a choropleth map between 3, 5, 7 and 9 color-scale modes from a combo box. When the map
 * already has color ranges, the selected item's text picks the mode. The handler then enables the
 * matching number of extra scale grids, clears the existing ranges, sets ScaleColor and refreshes
 * the map.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views.Customization;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    ///     This Action is used to handle changes in CustomScale settings.
    /// </summary>
    public class MapPropertiesCustomScaleColorSelectionChangedAction : TargetedTriggerAction<EjChoroplethMapProperties>
    {
        protected override void Invoke(object parameter)
        {
            // With no color ranges, a selection change does nothing, not even a refresh.
            if (Target.ViewModel.EjChoroplethMap.ColorRanges.Count > 0)
            {
                ComboBoxItem selectedlistitem = Target.colorScaleCombo.SelectedItem as ComboBoxItem;
                if (selectedlistitem != null)
                {
                    // Matching is on the item's displayed content, so the combo's items must read
                    // exactly "3-ScaleColor" through "9-ScaleColor". Any other text skips the
                    // switch but still refreshes the map.
                    switch (selectedlistitem.Content.ToString())
                    {
                        case "3-ScaleColor":
                            // Each step up enables one more grid: 3 enables none of grids 2 to 4,
                            // 5 enables grid 2, 7 enables grids 2 and 3, and 9 enables all three.
                            Target.scaleGrid2.IsEnabled = false;
                            Target.scaleGrid3.IsEnabled = false;
                            Target.scaleGrid4.IsEnabled = false;
                            // Ranges are cleared before ScaleColor changes, so the old ranges are
                            // not kept under the new scale count.
                            Target.ViewModel.EjChoroplethMap.ColorRanges.Clear();
                            Target.ViewModel.EjChoroplethMap.ScaleColor =
                                DashboardEjChoroplethMap.ScaleBarColor.ThreeScaleColor;
                            break;
                        case "5-ScaleColor":
                            Target.scaleGrid2.IsEnabled = true;
                            Target.scaleGrid3.IsEnabled = false;
                            Target.scaleGrid4.IsEnabled = false;
                            Target.ViewModel.EjChoroplethMap.ColorRanges.Clear();
                            Target.ViewModel.EjChoroplethMap.ScaleColor =
                                DashboardEjChoroplethMap.ScaleBarColor.FiveScaleColor;
                            break;
                        case "7-ScaleColor":
                            Target.scaleGrid2.IsEnabled = true;
                            Target.scaleGrid3.IsEnabled = true;
                            Target.scaleGrid4.IsEnabled = false;
                            Target.ViewModel.EjChoroplethMap.ColorRanges.Clear();
                            Target.ViewModel.EjChoroplethMap.ScaleColor =
                                DashboardEjChoroplethMap.ScaleBarColor.SevenScaleColor;
                            break;
                        case "9-ScaleColor":
                            Target.scaleGrid2.IsEnabled = true;
                            Target.scaleGrid3.IsEnabled = true;
                            Target.scaleGrid4.IsEnabled = true;
                            Target.ViewModel.EjChoroplethMap.ColorRanges.Clear();
                            Target.ViewModel.EjChoroplethMap.ScaleColor =
                                DashboardEjChoroplethMap.ScaleBarColor.NineScaleColor;
                            break;
                    }
                    Target.ViewModel.EjChoroplethMap.Refresh();
                }
            }
            
        }


    }
}
