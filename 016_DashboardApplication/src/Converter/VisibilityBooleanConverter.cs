using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class represents the VisibilityBooleanConverter
    /// </summary>
    public class VisibilityBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Method used to Convert the value for VisibilityBooleanConverter
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Inverted mapping: Visible gives false, while Collapsed and Hidden give true.
            if ((Visibility)value == Visibility.Visible)
            {
                return false;
            } 
            return true;
        }

        /// <summary>
        /// Method used to ConvertBack the value for VisibilityBooleanConverter
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Always false, whatever the value, so a two-way binding only ever writes false.
            return false;
        }
    }
}
