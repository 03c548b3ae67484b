/*
 * Maps a bool to visibility: true shows the element whose parameter is "ComboBox", false shows the
 * one whose parameter is "DatePicker", and every other case is collapsed. ConvertBack returns
 * null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.DashboardControls.PropertyWindow.Converter
{
    public class ActAsComboBooltoVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a bool and the parameter non-null, or the cast or the ToString
            // call throws.
            if ((bool)value && parameter.ToString() == "ComboBox")
            {
                return Visibility.Visible;
            }
            else if (!(bool)value && parameter.ToString() == "DatePicker")
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object values, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
