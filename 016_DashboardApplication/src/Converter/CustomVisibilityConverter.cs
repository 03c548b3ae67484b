/*
 * Shows a text input when the chosen null-value format is the localized custom option and the
 * column's SQL type does not map to a date or boolean type. values[0] carries the format text and
 * values[1] the SQL type name. The parameter must be "Text".
 */
using DashboardApplication.Localization;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Converter
{
    public class CustomVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            Type type;
            string dataValue = values[1] as string;
            // The format must be a string equal to the localized custom-format text. A null
            // parameter turns into an empty string here and so gives Collapsed.
            if (values[0] is string && ((string)values[0]) == ResourceWrapper.NullValueFormatCustom
                && System.Convert.ToString(parameter, CultureInfo.InvariantCulture).Equals("Text"))
            {

                type = SqlDataType.GetManagedType(System.Convert.ToString(dataValue, CultureInfo.InvariantCulture));
                // Date, date-offset and boolean columns are hidden here, and any other managed
                // type is shown.
                if (type != typeof(DateTime) && type != typeof(DateTimeOffset) && type != typeof(bool))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
            return Visibility.Collapsed;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
                throw new NotSupportedException();
        }
    }
}
