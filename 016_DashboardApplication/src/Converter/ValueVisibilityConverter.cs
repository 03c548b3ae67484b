using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class represents the ValueVisibilityConverter
    /// </summary>
    public class ValueVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Method used to Convert the value for ValueVisibilityConverter
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both directions throw, so a binding that uses this converter fails as soon as it
            // evaluates.
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Method used to ConvertBack the value for ValueVisibilityConverter
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
