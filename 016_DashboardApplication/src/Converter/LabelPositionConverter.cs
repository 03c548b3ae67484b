/*
 * Maps label position text to LabelPosition and maps a chosen ComboBoxItem back to localized label
 * placement text.
 */
using DashboardApplication.Localization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class LabelPositionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the exact text "Above" gives Above; every other value gives Below.
            if (value.ToString().Equals("Above"))
            {
                return LabelPosition.Above;
            }
            return LabelPosition.Below;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The item content is compared with the fixed English name, not the localized text.
            var data = (ComboBoxItem)value;
            if (data.Content.ToString().Equals("Above"))
            {
                return ResourceWrapper.PropertiesWindowHeaderTextLabelPlacementAbove;
            }
            return ResourceWrapper.PropertiesWindowHeaderTextLabelPlacementBelow;
        }
    }
}
