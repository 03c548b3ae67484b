/*
 * Shows an element only for the eleven listed control type names, and collapses it for every other
 * value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
  public class ControlNameToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting with the invariant culture keeps the match independent of UI culture. A
            // null value becomes an empty string, which falls through to Collapsed.
            var name = System.Convert.ToString(value, CultureInfo.InvariantCulture);
            switch (name)
            {
                case "RangeNavigator":
                case "BulletGraph":
                case "TagCloud":
                case "ChoroplethMap":
                case "BubbleMap":
                case "Gauge":
                case "DrillChart":
                case "Chart":
                case "Grid":
                case "TreeMap":
                case "LinearGauge":
                    // Matching is exact and case-sensitive, so "chart" gives Collapsed.
                    return Visibility.Visible;
                default:
                    return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
