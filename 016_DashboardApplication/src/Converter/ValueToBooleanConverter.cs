using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class represents the ValueToBooleanConverter
    /// </summary>
    public class ValueToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Method used to Convert the value on ValueToBooleanConverter
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or an empty string maps to 1; a non-empty value must be a boxed bool or the
            // cast throws.
            if (!string.IsNullOrEmpty(System.Convert.ToString(value, CultureInfo.InvariantCulture)))
            {
                if ((bool)value)
                {
                    // True becomes 0 and false becomes 1, an inverted numeric form of the flag.
                    return 0;
                }
            }
            return 1;
        }

        /// <summary>
        /// Method used to ConvertBack the value on ValueToBooleanConverter
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
           // Expects a boxed double; 0 maps back to true and any other number to false.
           if ((double)value == 0)
            {
                return true;
            }
            return false;
        }
    }
}
