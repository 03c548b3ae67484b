/*
 * Maps the interval names "Quarters" and "Years" to NavigatorIntervalType in both directions.
 * Convert reads the bound text, ConvertBack reads a ComboBoxItem's content, and any other text
 * becomes Months.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Syncfusion.Dashboard.JavaScript.DataVisualization;

namespace DashboardApplication.Converter
{
    public class RangeNavigatorIntervalTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value.ToString().Equals("Quarters"))
                return NavigatorIntervalType.Quarters;
            // The plural "Years" maps to the singular enum member Year, so the shown text and the
            // enum name differ.
            if (value.ToString().Equals("Years"))
                return NavigatorIntervalType.Year;
            return NavigatorIntervalType.Months;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a ComboBoxItem, or this cast throws.
            var comboBoxItem = (ComboBoxItem)value;
            if (comboBoxItem.Content.ToString().Equals("Quarters"))
                return NavigatorIntervalType.Quarters;
            if (comboBoxItem.Content.ToString().Equals("Years"))
                return NavigatorIntervalType.Year;
            return NavigatorIntervalType.Months;
        }
    }
}
