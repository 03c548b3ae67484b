using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Views.UserControls
{
    /// <summary>
    /// Shows an element while a count is above zero (for example the tables of the data design
    /// view), and collapses it otherwise.
    /// </summary>
    public class NumberToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Visible for a number above zero, Collapsed for zero, a negative number or no value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && System.Convert.ToDouble(value, CultureInfo.InvariantCulture) > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// A visibility does not give its count back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
