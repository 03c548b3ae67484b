/*
 * Dims an element to half opacity while a bound Visibility is Visible and makes it fully opaque
 * when it is Hidden or Collapsed. ConvertBack always returns false.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class EditConnectionOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((Visibility)value == Visibility.Visible)
            {
                return 0.5;
            }
            return 1.0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
