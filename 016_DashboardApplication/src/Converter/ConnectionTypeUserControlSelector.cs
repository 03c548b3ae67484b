/*
 * Shows or hides one data source panel by matching an integer connection code against the panel
 * name given as the converter parameter. Each code maps to one panel name. The result is Visible
 * only when the parameter equals that name, with exact, case-sensitive text.
 */
using DashboardApplication;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class ConnectionTypeUserControlSelector : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Without a string parameter, the method returns null and never reads the value.
            string dataSource = parameter as string;
            if (dataSource != null)
            {
                // When the parameter is a string, value must be a non-null boxed integer or the
                // unboxing throws.
                switch ((int)value)
                {
                    // Codes 0 to 3 all show the "Files" panel. For example, code 1 with parameter
                    // "Files" gives Visible, and the same code with "Sql" gives Collapsed.
                    case 0:
                    case 1:
                    case 3:
                        return dataSource == "Files" ? Visibility.Visible : Visibility.Collapsed;
                    case 2:
                        return dataSource == "Files" ? Visibility.Visible : Visibility.Collapsed;
                    case 4:
                        return dataSource == "Sql" ? Visibility.Visible : Visibility.Collapsed;
                    case 5:
                        return dataSource == "SSAS" ? Visibility.Visible : Visibility.Collapsed;
                    case 6:
                        return dataSource == "PostgreSQL" ? Visibility.Visible : Visibility.Collapsed;
                    case 7:
                        return dataSource == "SQLLite" ? Visibility.Visible : Visibility.Collapsed;
                    // Codes 8 to 12 all belong to the "ODBC" panel.
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                        return dataSource == "ODBC" ? Visibility.Visible : Visibility.Collapsed;
                    case 13:
                        return dataSource == "OdbcAnsiSql" ? Visibility.Visible : Visibility.Collapsed;
                    case 14:
                        return dataSource == "AzureTableStorage" ? Visibility.Visible : Visibility.Collapsed;
                    case 15:
                        return dataSource == "SalesForce" ? Visibility.Visible : Visibility.Collapsed;
                    case 16:
                        return dataSource == "Hive" ? Visibility.Visible : Visibility.Collapsed;
                    case 17:
                        return dataSource == "Web" ? Visibility.Visible : Visibility.Collapsed;
                    // Code 18 shows the same "Hive" panel as code 16.
                    case 18:
                        return dataSource == "Hive" ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            // Codes outside 0 to 18 fall out of the switch and give null rather than a Visibility.
            return null;
        }

        /// <summary>
        /// Returns null, so the binding writes nothing back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        { return null; }
    }
}
