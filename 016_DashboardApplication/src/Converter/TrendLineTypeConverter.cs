/*
 * Checks a trend line type name against five known names and returns it as a plain string. Convert
 * reads the bound value's text, and ConvertBack reads a ComboBoxItem's content. Any name outside
 * the list, a null value, or a non-ComboBoxItem becomes "Linear". Every result is therefore one of
 * the five names.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Syncfusion.Dashboard.JavaScript.DataVisualization;

namespace DashboardApplication.Converter
{
    public class TrendLineTypeConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value skips the checks and gives "Linear".
            if (value != null)
            {
                // Comparison is exact and case-sensitive, so "linear" also reaches the "Linear"
                // fallback, by a different path.
                if (value.ToString() == "Linear")
                {
                    return "Linear";
                }
                else if (value.ToString() == "Logarithmic")
                {
                    return "Logarithmic";
                }
                else if (value.ToString()== "Polynomial")
                {
                    return "Polynomial";
                }
                else if (value.ToString()== "Power")
                {
                    return "Power";
                }
                else if (value.ToString()== "Exponential")
                {
                    return "Exponential";
                }
            }
                    // Unknown names become "Linear", which keeps the bound property within the
                    // five supported names.
                    return "Linear";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The "as" cast gives null for a string or other non-ComboBoxItem value, which then
            // returns "Linear" without throwing.
            ComboBoxItem comboBoxItem = value as ComboBoxItem;

            if (comboBoxItem!=null)
            {
                // Content is assumed non-null here; an item with null content throws on ToString.
                if (comboBoxItem.Content.ToString() == "Linear")
                {
                    return "Linear";
                }
                else if (comboBoxItem.Content.ToString()== "Logarithmic")
                {
                    return "Logarithmic";
                }
                else if (comboBoxItem.Content.ToString()== "Polynomial")
                {
                    return "Polynomial";
                }
                else if (comboBoxItem.Content.ToString()== "Power")
                {
                    return "Power";
                }
                else if (comboBoxItem.Content.ToString()== "Exponential")
                {
                    return "Exponential";
                }
            }
            return "Linear";
        }
    }
}
