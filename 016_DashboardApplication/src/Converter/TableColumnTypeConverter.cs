/*
 * Maps a SchemaInfo column to its table icon Viewbox from Generic.xaml by matching the column's
 * DataType name. Unknown types, and any value that is not a SchemaInfo, get the miscellaneous
 * table icon. It uses the same keys and type groups as DataTypeChange, which takes the type name
 * as a bare string instead. ConvertBack is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Converter
{
    public class TableColumnTypeConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A fresh dictionary is built on each call, so lookups never share a dictionary with
            // an earlier conversion.
            ResourceDictionary dictionary = new ResourceDictionary() { Source = new System.Uri("pack://application:,,,/Themes/Generic.xaml") };

            if (value is SchemaInfo)
            {

                // Matching is exact and case-sensitive, so a null DataType, or a name such as
                // "Guid", takes the default case. For example, "datetimeoffset" returns
                // table_icon_date.
                switch (((SchemaInfo)value).DataType)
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
                    // Floating-point names and the integer names below both resolve to
                    // table_icon_numeric.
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

            // Reached for null and non-SchemaInfo values, and when a matched key does not hold a
            // Viewbox. Yields null if table_icon_misc itself is absent.
            return dictionary["table_icon_misc"] as Viewbox;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A two-way binding cannot recover a SchemaInfo from an icon, so this throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
