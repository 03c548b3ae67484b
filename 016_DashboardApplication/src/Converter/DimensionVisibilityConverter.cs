/*
 * Shows or collapses a dimension field depending on whether its schema data type matches the kind
 * passed as the converter parameter. The data type is compared case-insensitively after invariant
 * upper-casing, while the parameter must match exactly.
 */
using System;
using System.Windows.Data;
using System.Windows;
using DashboardApplication.Properties;
using Syncfusion.Windows.Shared;
using Syncfusion.Dashboard.Base.Data;
using System.Windows.Controls;
using System.Globalization;
using System.Timers;
using Syncfusion.Dashboard.Serialization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules;
namespace DashboardApplication.Converter
{
    public class DimensionVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SchemaInfo schemaInfo = value as SchemaInfo;

            // A value that is not a SchemaInfo gives null rather than a Visibility.
            if (value != null &&schemaInfo!=null)
            {
                // Example: DataType "DateTime" with parameter "Date" gives Visible, and the same
                // type with parameter "String" gives Collapsed; "string" with "String" gives
                // Visible because of the upper-casing.
                if (schemaInfo.DataType.ToUpper(CultureInfo.InvariantCulture) =="DATETIME" && parameter.ToString()=="String")
                {
                    return Visibility.Collapsed;
                }
                else if (schemaInfo.DataType.ToUpper(CultureInfo.InvariantCulture) =="STRING"&&parameter.ToString()=="String")
                {
                    return Visibility.Visible;
                }
                else if (schemaInfo.DataType.ToUpper(CultureInfo.InvariantCulture) =="DATETIME" && parameter.ToString()=="Date")
                {
                    return Visibility.Visible;
                }
                else if (schemaInfo.DataType.ToUpper(CultureInfo.InvariantCulture) =="STRING" && parameter.ToString()=="Date")
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    // Any other data type, such as a numeric one, and any parameter other than
                    // "String" or "Date", collapses the field.
                    return Visibility.Collapsed;
                }
            }
            return null;
        }


        /// <summary>
        /// Only one-way bindings are supported, since converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
