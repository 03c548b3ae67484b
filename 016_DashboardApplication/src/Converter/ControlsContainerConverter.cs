/*
 * Converts between a stored alignment word ("Center", "Left", "Right") and a HorizontalAlignment.
 * ConvertBack maps a combo box item's localized text back to the stored word.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;

namespace DashboardApplication.Converter
{
    public class ControlsContainerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be non-null. Any text other than "Center" or "Left" gives Right.
            if (value.ToString().Equals("Center"))
                return HorizontalAlignment.Center;
            if (value.ToString().Equals("Left"))
                return HorizontalAlignment.Left;
            return HorizontalAlignment.Right;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var comboboxitem = value as ComboBoxItem;
            if (comboboxitem != null)
            {
                // The item's content is compared with localized resource strings, while the value
                // returned is the culture-independent word.
                if (comboboxitem.Content.ToString().Equals(ResourceWrapper.ContainerPropertiesHeaderTextAlignmentCenter))
                {
                    return "Center";
                }
                if (comboboxitem.Content.ToString().Equals(ResourceWrapper.ContainerPropertiesHeaderTextAlignmentLeft))
                {
                    return "Left";
                }
                return "Right";
            }
            else
                return ResourceWrapper.ContainerPropertiesHeaderTextAlignmentRight;
        }
    }
}
