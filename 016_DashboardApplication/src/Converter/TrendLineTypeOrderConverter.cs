/*
 * Converts a trend line type name to a fixed position from 0 to 4 and back, in the order Linear,
 * Exponential, Logarithmic, Power, Polynomial. This position is not alphabetical, so a list bound
 * through it must keep that same order. Unknown names, out-of-range positions and null all map to
 * Linear at 0.
 */
using System;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class TrendLineTypeOrderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Matching is exact and case-sensitive; "Power" gives 3, while "power" gives 0.
                if (value.ToString() == "Linear")
                {
                    return 0;
                }
                if (value.ToString() == "Exponential")
                {
                    return 1;
                }
                if (value.ToString() == "Logarithmic")
                {
                    return 2;
                }
                if (value.ToString() == "Power")
                {
                    return 3;
                }
                if (value.ToString() == "Polynomial")
                {
                    return 4;
                }
            }
            // Null or an unknown name gives 0, the same as Linear.
            return 0;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Equals(0) compares against a boxed int. A boxed long 0 or the string "0" does
                // not match and falls through to "Linear", as does any int outside 0 to 4.
                if (value.Equals(0))
                {
                    return "Linear";
                }
                if (value.Equals(1))
                {
                    return "Exponential";
                }
                if (value.Equals(2))
                {
                    return "Logarithmic";
                }
                if (value.Equals(3))
                {
                    return "Power";
                }
                if (value.Equals(4))
                {
                    return "Polynomial";
                }
            }
            return "Linear";
        }

    }
}
