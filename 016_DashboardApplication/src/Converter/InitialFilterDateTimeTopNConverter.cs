/*
 * Shows an element only when the bound value is a SchemaInfo whose DataType names a date or time
 * type. Anything else, including null or a non-SchemaInfo value, collapses it.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Syncfusion.Dashboard.Base.Data;

    public class InitialFilterDateTimeTopNConverter : IValueConverter
    {
        public object Convert(object value, Type target, object parameter, CultureInfo culture)
        {
            var filter = value as SchemaInfo;
            if (filter != null)
            {
                var condition = filter.DataType;
                // The match is exact and case-sensitive, so "date" passes but "Date" or
                // "datetime2" gives Collapsed.
                if (condition == "date" || condition == "DateTime" || condition == "datetime" || condition == "datetimeoffset")
                {
                    return Visibility.Visible;
                }
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
