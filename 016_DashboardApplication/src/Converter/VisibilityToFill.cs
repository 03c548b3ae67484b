using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class used to represents the VisibilityToFill
    /// </summary>
    public class VisibilityToFill : IValueConverter
    {
        /// <summary>
        /// Method used to Convert the value on VisibilityToFill
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null throws here; a value with empty text gets the grey fill and any other value the
            // red fill.
            if (String.IsNullOrEmpty(value.ToString()))
                return "#ffcccccc";
            return "#ffd0404d";
        }

        /// <summary>
        /// Method used to ConvertBack the value on VisibilityToFill
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
