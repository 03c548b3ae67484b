/*
 * Toggles input controls for a SQL type name that SqlDataType resolves to a managed type. The
 * parameter "Text" shows a control for every non-date type. The parameter "Bit" shows a control
 * only for boolean types. Any other parameter, or a null value, hides it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Converter
{
    public class DatePickerVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Type type;
            // A null parameter turns into an empty string, so it matches neither branch and gives
            // Collapsed.
            if (value != null && System.Convert.ToString(parameter, CultureInfo.InvariantCulture).Equals("Text"))
            {
                type = SqlDataType.GetManagedType(System.Convert.ToString(value, CultureInfo.InvariantCulture));
                // Both DateTime and DateTimeOffset count as dates and hide the text control.
                if (type != typeof(DateTime) && type != typeof(DateTimeOffset))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
            if (value != null && System.Convert.ToString(parameter, CultureInfo.InvariantCulture).Equals("Bit"))
            {
                type = SqlDataType.GetManagedType(System.Convert.ToString(value, CultureInfo.InvariantCulture));
                // Only types that resolve to bool show the bit control.
                if (type == typeof(bool))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
