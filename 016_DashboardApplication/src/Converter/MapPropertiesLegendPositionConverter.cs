/*
 * Turns a legend position name, such as the content of a ComboBoxItem, into a DockPosition. The
 * names use a row-and-column form and map onto shorter enum members: "TopCenter" becomes Top,
 * "CenterLeft" becomes Left, and "BottomCenter" becomes Bottom. Convert reads the bound value's
 * text. ConvertBack reads a ComboBoxItem's Content, and both directions use the same table, so
 * each returns a DockPosition. Any name without its own case ends at None, the same result as
 * "None".
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;

namespace DashboardApplication.Converter
{
    public class MapPropertiesLegendPositionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws on ToString. Matching is exact and case-sensitive, so "topright"
            // gives None.
            switch (value.ToString())
            {
                case "None":
                    return DockPosition.None;
                case "TopCenter":
                    return DockPosition.Top;
                case "TopRight":
                    return DockPosition.TopRight;
                case "CenterLeft":
                    return DockPosition.Left;
                case "Center":
                    return DockPosition.Center;
                case "CenterRight":
                    return DockPosition.Right;
                case "BottomLeft":
                    return DockPosition.BottomLeft;
                case "BottomCenter":
                    return DockPosition.Bottom;
                case "BottomRight":
                    return DockPosition.BottomRight;
                default:
                    // Unlisted names become None rather than raising an error, so a typo in the
                    // view silently hides the legend position.
                    return DockPosition.None;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The "as" cast gives null for anything that is not a ComboBoxItem, and reading
            // Content then throws. The value must therefore be the item itself.
            switch ((value as ComboBoxItem).Content.ToString())
            {
                case "None":
                    return DockPosition.None;
                case "TopCenter":
                    return DockPosition.Top;
                case "TopRight":
                    return DockPosition.TopRight;
                case "CenterLeft":
                    return DockPosition.Left;
                case "Center":
                    return DockPosition.Center;
                case "CenterRight":
                    return DockPosition.Right;
                case "BottomLeft":
                    return DockPosition.BottomLeft;
                case "BottomCenter":
                    return DockPosition.Bottom;
                case "BottomRight":
                    return DockPosition.BottomRight;
                default:
                    return DockPosition.None;
            }
        }
    }
}
