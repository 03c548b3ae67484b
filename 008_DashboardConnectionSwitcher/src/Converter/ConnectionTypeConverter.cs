/*
 * Turns a numeric connection type code into a Visibility for one panel, so the panel for the
 * selected kind of connection is shown and the rest are collapsed. Each panel binds with a tag
 * string as ConverterParameter, and the converter answers Visible only when the code falls in that
 * tag's group. Codes 0 to 3 belong to "Files", 8 to 12 to "ODBC", 16 and 18 to "Hive", and every
 * other code from 4 to 17 has a tag of its own. The binding is one-way, since ConvertBack returns
 * null.
 */
#region Using Namespace

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

#endregion

namespace DashboardConnectionSwitcher.Converter
{
    public class ConnectionTypeConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Compares tags with string equality, which is case-sensitive, so "sql" does not match the
        /// "Sql" group. For example, a value of 10 with parameter "ODBC" returns Visible, while the
        /// same value with "Files" returns Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-string parameter skips the switch entirely, and the method returns
            // null.
            if (parameter is string)
            {
                string parameterString = parameter as string;
                // The value must be a boxed int; unboxing null or another boxed numeric type such
                // as long throws instead of falling through to the end.
                switch ((int)value)
                {
                    // Codes 0, 1 and 3 share one block through stacked case labels.
                    case 0:
                    case 1:
                    case 3:
                        {
                            if (parameterString == "Files")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    // Code 2 gives the same answer as codes 0, 1 and 3 above.
                    case 2:
                        {
                            if (parameterString == "Files")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case 4:
                        {
                            if (parameterString == "Sql")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case 5:
                        {
                            if (parameterString == "SSAS")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case 6:
                        {
                            if (parameterString == "PostgreSQL")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case 7:
                        {
                            if (parameterString == "SQLLite")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    // Codes 8 through 12 all map to the "ODBC" tag, so a control bound with "ODBC"
                    // is visible for any of the five.
                    case 8:
                        {
                            if (parameterString == "ODBC")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case 9:  
                        {
                            if (parameterString == "ODBC")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case 10:
                        {
                            if (parameterString == "ODBC")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case 11:
                        {
                            if (parameterString == "ODBC")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case 12:
                        {
                            if (parameterString == "ODBC")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    // Code 13 has its own "OdbcAnsiSql" tag and is not shown by the "ODBC" tag.
                    case 13:
                        {
                            if (parameterString == "OdbcAnsiSql")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case 14:
                        {
                            if (parameterString == "AzureTableStorage")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case 15:
                        {
                            if (parameterString == "SalesForce")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case 16:
                        {
                            if (parameterString == "Hive")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                        case 17:
                        {
                            if (parameterString == "Web")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case 18:
                        {
                            // Code 18 repeats the "Hive" check of code 16.
                            if (parameterString == "Hive")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                }
            }
            // Codes outside 0 to 18, such as 19, also reach this line and get null, not Collapsed.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
