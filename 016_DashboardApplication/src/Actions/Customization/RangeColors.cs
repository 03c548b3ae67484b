/*
 * Collects the nine custom range colors from the choropleth map properties panel into a list of
 * strings, in picker order from CustomColor1 to CustomColor9. The list is then assigned to the
 * map's CustomColors.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.Views.Customization;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// Action to customize the legend range colors for the map
    /// </summary>
    public class RangeColors : TargetedTriggerAction<EjChoroplethMapProperties>
    {
        protected override void Invoke(object parameter)
        {
            // Remove(1,2) drops the two characters after '#', so "#FF123456" becomes "#123456".
            // This turns an alpha-prefixed code into a six-digit one.
            List<string> rangeColorsCollection = new List<string>()
            {
                Target.CustomColor1.SelectedColor.ToString().Remove(1,2),
                Target.CustomColor2.SelectedColor.ToString().Remove(1,2),
                Target.CustomColor3.SelectedColor.ToString().Remove(1,2),
                Target.CustomColor4.SelectedColor.ToString().Remove(1,2),
                Target.CustomColor5.SelectedColor.ToString().Remove(1,2),
                Target.CustomColor6.SelectedColor.ToString().Remove(1,2),
                Target.CustomColor7.SelectedColor.ToString().Remove(1,2),
                Target.CustomColor8.SelectedColor.ToString().Remove(1,2),
                Target.CustomColor9.SelectedColor.ToString().Remove(1,2)
            };
            Target.ViewModel.EjChoroplethMap.CustomColors = rangeColorsCollection;
        }
    }
}
