/*
 * Applies one of five predefined minimum/maximum color pairs to a choropleth map, based on the
 * selected index in the target's color list. It marks the map dirty and in palette-color mode. It
 * then converts the chosen pair's two hex strings into SolidColorBrush values for MinColorValue
 * and MaxColorValue, and refreshes the map.
 */
using System.Windows.Interactivity;
using System.Windows.Media;

using DashboardApplication.Views.Customization;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// Action to choose the predefined range message color for the map
    /// </summary>
    public class PaletteColorsSelectionChangedAction : TargetedTriggerAction<EjChoroplethMapProperties>
    {
        protected override void Invoke(object parameter)
        {
            // The dirty and palette flags are set before the switch, so they change even when the
            // index matches no case.
            Target.ViewModel.EjChoroplethMap.IsDirty = true;
            Target.ViewModel.EjChoroplethMap.IsPaletteColor = true;
            // BrushConverter turns the "#RRGGBB" strings into brushes, and the cast to
            // SolidColorBrush holds for plain hex color strings.
            BrushConverter converter = new BrushConverter();
            // Indices 0 to 4 map to the five pairs in list order. An index of -1 (no selection) or
            // any higher index leaves the current colors, but the map is still refreshed.
            switch (Target.colorList.SelectedIndex)
            {
                case 0:
                    Target.ViewModel.EjChoroplethMap.MinColorValue =
                        (SolidColorBrush)converter.ConvertFromString("#A8E1F4");
                    Target.ViewModel.EjChoroplethMap.MaxColorValue =
                        (SolidColorBrush)converter.ConvertFromString("#77A7FB");
                    break;
                case 1:
                    Target.ViewModel.EjChoroplethMap.MinColorValue =
                        (SolidColorBrush)converter.ConvertFromString("#F7D5D1");
                    Target.ViewModel.EjChoroplethMap.MaxColorValue =
                        (SolidColorBrush)converter.ConvertFromString("#E57368");
                    break;

                case 2:
                    Target.ViewModel.EjChoroplethMap.MinColorValue =
                        (SolidColorBrush)converter.ConvertFromString("#FDEAB3");
                    Target.ViewModel.EjChoroplethMap.MaxColorValue =
                       (SolidColorBrush)converter.ConvertFromString("#FBCB43");
                    break;
                case 3:
                    Target.ViewModel.EjChoroplethMap.MinColorValue =
                        (SolidColorBrush)converter.ConvertFromString("#C2E9D7");
                    Target.ViewModel.EjChoroplethMap.MaxColorValue =
                        (SolidColorBrush)converter.ConvertFromString("#34B67A");
                    break;
                case 4:
                    Target.ViewModel.EjChoroplethMap.MinColorValue =
                        (SolidColorBrush)converter.ConvertFromString("#FAE5D1");
                    Target.ViewModel.EjChoroplethMap.MaxColorValue =
                        (SolidColorBrush)converter.ConvertFromString("#F1AB68");
                    break;
            }
            Target.ViewModel.EjChoroplethMap.Refresh();
        }


    }
}
