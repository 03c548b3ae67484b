/*
 * Maps a column data type name, given as a plain string, to a table icon Viewbox from the theme's
 * Generic.xaml so a binding can show it beside the column. Convert loads the dictionary, matches
 * the string against known type names and returns the matching resource. Any other input falls
 * back to the miscellaneous table icon, and ConvertBack is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;

namespace DashboardApplication.Converter
{
    public class DataTypeChange : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Any non-string value, including null, skips the switch and gets the miscellaneous icon.
        /// For example, "DateTime" returns table_icon_date, while "Guid" reaches the default case.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A new dictionary is loaded from the application's pack URI on every call, so the
            // returned Viewbox comes from a dictionary that no earlier call shares.
            ResourceDictionary dictionary = new ResourceDictionary() { Source = new System.Uri("pack://application:,,,/Themes/Generic.xaml") };

            if (value is string)
            {
                string stringvalue = (string)value;
                // Matching is exact and case-sensitive, so "string" or "INT32" go to the default
                // case. Floating-point and integer names both map to table_icon_numeric, and
                // Byte[] shares the binary icon with Boolean.
                switch (stringvalue)
                {
                    case "String":

                        if (dictionary["table_string"] as Viewbox is Viewbox viewbox)
                        {
                            return viewbox;
                        }
                        break;

                    case "nvarchar":
                        if (dictionary["table_icon_char"] as Viewbox is Viewbox viewbox1)
                        {
                            return viewbox1;
                        }
                        break;
                    case "date":
                    case "DateTime":
                    case "datetimeoffset":
                        if (dictionary["table_icon_date"] as Viewbox is Viewbox viewbox2)
                        {
                            return viewbox2;
                        }
                        break;
                    case "Decimal":
                    case "Double":
                    case "float":
                        if (dictionary["table_icon_numeric"] as Viewbox is Viewbox viewbox3)
                        {
                            return viewbox3;
                        }
                        break;
                    case "Byte[]":
                    case "Boolean":
                        if (dictionary["table_icon_binary"] as Viewbox is Viewbox viewbox4)
                        {
                            return viewbox4;
                        }
                        break;
                    case "Int16":
                    case "Int32":
                    case "Int64":
                    case "Integer":
                    case "numeric":
                    case "UInt32":
                    case "UInt64":
                    case "UInt16":
                    case "Short":
                        if (dictionary["table_icon_numeric"] as Viewbox is Viewbox viewbox5)
                        {
                            return viewbox5;
                        }
                        break;
                    default:
                        if (dictionary["table_icon_misc"] as Viewbox is Viewbox viewbox6)
                        {
                            return viewbox6;
                        }
                        break;

                }
            }
          
            // Reached for non-strings and when a matched key does not hold a Viewbox. Returns null
            // if table_icon_misc is itself missing or not a Viewbox.
            return dictionary["table_icon_misc"] as Viewbox;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An icon cannot be mapped back to a type name, so a two-way binding through this
            // converter throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
