/*
 * Maps a label format name to GaugeLabelFormat in both directions. Convert reads the bound value's
 * text. ConvertBack reads the text of the selected ComboBoxItem, so both directions produce the
 * enum. Abbreviated, General and Currency are matched by exact, case-sensitive comparison, and any
 * other text becomes Percentage.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.Converter
{
    public class LinearGaugeLabelFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws here, because ToString is called before any null check.
            if (value.ToString() == "Abbreviated")
            {
                return GaugeLabelFormat.Abbreviated;
            }
            if (value.ToString() == "General")
            {
                return GaugeLabelFormat.General;
            }
            if (value.ToString() == "Currency")
            {
                return GaugeLabelFormat.Currency;
            }
            // Percentage is the fallback, so an unknown or misspelled name is treated as
            // Percentage rather than rejected.
            return GaugeLabelFormat.Percentage;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack expects the ComboBoxItem itself, not its text. A string value makes this
            // cast throw.
            ComboBoxItem currentEjGaugeType = (ComboBoxItem)value;
            if (currentEjGaugeType.Content.ToString() == "Abbreviated")
            {
                return GaugeLabelFormat.Abbreviated;
            }
            if (currentEjGaugeType.Content.ToString() == "General")
            {
                return GaugeLabelFormat.General;
            }
            if (currentEjGaugeType.Content.ToString() == "Currency")
            {
                return GaugeLabelFormat.Currency;
            }
            return GaugeLabelFormat.Percentage;
        }
    }
}
