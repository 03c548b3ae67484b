using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class represents the BoolToCursorConverter.
    /// </summary>
    public class BoolToCursorConverter : IValueConverter
    {
        /// <summary>
        /// Method that converts the Boolean value to Wait cursor or Arrow cursor.
        /// </summary>
        /// <returns>object</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True gives the Arrow cursor; false gives Wait, so the bound flag means ready rather
            // than busy.
            if (!(bool)value)
            {
                return Cursors.Wait;
            }
            return Cursors.Arrow;
        }

        /// <summary>
        /// Method that convertBack the value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Always true, whatever the cursor value.
            return true;
        }

    }
}
