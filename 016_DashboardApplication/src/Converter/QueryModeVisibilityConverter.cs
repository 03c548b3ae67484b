/*
 * Maps one bool flag to opposite Visibility values depending on the binding parameter. Two
 * elements bound to the same flag, one with parameter QueryText and one with TableCanvas, are
 * therefore shown one at a time.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class represents the QueryModeVisibilityConverter
    /// </summary>
    public class QueryModeVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Method used to Convert the value for QueryModeVisibilityConverter
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string param = parameter as string;
            if (param != null)
            {
                // QueryText is visible when the flag is true, and TableCanvas below is visible
                // when it is false. For either parameter, the value must be a boxed bool.
                if (param == "QueryText")
                {
                    if ((bool)value)
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }
                else if (param == "TableCanvas")
                {
                    if ((bool)value)
                    {
                        return Visibility.Collapsed;
                    }
                    return Visibility.Visible;
                }
            }
            // A null, non-string or unrecognised parameter always collapses the element.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Method used to ConvertBack the value for QueryModeVisibilityConverter
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The Visibility coming back is ignored.
            return false;
        }
    }
}
