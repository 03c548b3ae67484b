/*
 * Turns a bound value whose text is "Visible" or "Collapsed" into a WPF Visibility, and the
 * converter parameter names which grid is asking. Conversion runs one way only.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;

    public class IconVisbilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both value and parameter are turned into text with ToString, so a null value or null
            // parameter throws NullReferenceException before any case is matched.
            if (value.ToString() == "Visible" && parameter.ToString() == "IconGrid")
            {
                return Visibility.Visible;
            }
            if (value.ToString() == "Collapsed" && parameter.ToString() == "IconGrid")
            {
                return Visibility.Collapsed;
            }
            if (value.ToString() == "Visible" && parameter.ToString() == "TitleGrid")
            {
                return Visibility.Visible;
            }
            if (value.ToString() == "Collapsed" && parameter.ToString() == "TitleGrid")
            {
                return Visibility.Collapsed;
            }
            if (value.ToString() == "Visible" && parameter.ToString() == "TitleIconGrid")
            {
                return Visibility.Visible;
            }
            if (value.ToString() == "Collapsed" && parameter.ToString() == "TitleIconGrid")
            {
                return Visibility.Collapsed;
            }
            // ClearFilterGrid has only a Visible case. Every other pair, such as "Hidden" with
            // IconGrid or "Visible" with an unknown grid name, falls through to Collapsed.
            if (value.ToString() == "Visible" && parameter.ToString() == "ClearFilterGrid")
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
           throw new NotSupportedException();
        }
    }
}
