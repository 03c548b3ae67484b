/*
 * Turns a value into the integer 1 or 0, depending on whether it reads as a boolean and the
 * binding asks for the "bool" check. ConvertBack hands the value back as a bool.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class BitToValueConverter : IValueConverter
    {
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isBool;
            // All three tests must pass: the value's invariant text is non-empty, the parameter
            // text is exactly "bool", and the lowered text parses as a boolean. Because only parse
            // success is tested, "True" and "False" both give 1. A null parameter turns into an
            // empty string here and gives 0.
            if (!string.IsNullOrEmpty(System.Convert.ToString(value, CultureInfo.InvariantCulture)) && System.Convert.ToString(parameter, CultureInfo.InvariantCulture).Equals("bool") && bool.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture).ToLower(CultureInfo.InvariantCulture), out isBool))
            {
                return 1;
            }
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool, otherwise the cast throws.
            return (bool)value;
        }
    }
}
