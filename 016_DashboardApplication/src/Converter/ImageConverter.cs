/*
 * Picks the field-list icon Viewbox from Generic.xaml for a SchemaInfo column, based on its
 * DataType name and, failing that, on whether it is a measure field. A null value gets the
 * plain_misc icon, a SchemaInfo gets a typed icon or icon_misc, and any other object gets null.
 * ConvertBack returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Markup;
using Syncfusion.Dashboard.Base.Data;
namespace DashboardApplication.Converter
{
    public class ImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Loaded afresh on each call from the application's pack URI; every icon below is
            // looked up by key in this dictionary.
            ResourceDictionary dictionary = new ResourceDictionary() { Source = new System.Uri("pack://application:,,,/Themes/Generic.xaml") };
            // If plain_misc is missing or not a Viewbox, the null value falls through the
            // SchemaInfo test and null is returned.
            if (value == null)
            {
                if (dictionary["plain_misc"] as Viewbox is Viewbox uri)
                {
                    return uri;
                }
            }
            SchemaInfo schemaInfo = value as SchemaInfo;
            if (schemaInfo != null)
            {
                // The switch has no default case. An unknown or null DataType such as "Guid", and
                // a known name whose resource is missing, both break out to the checks below.
                switch (((SchemaInfo)value).DataType)
                {
                    case "String":
                       
                        if (dictionary["icon_string"] as Viewbox is Viewbox viewbox)
                        {
                            return viewbox;
                        }
                        break;
                    case "nvarchar":
                        
                        if (dictionary["icon_char"] as Viewbox is Viewbox viewbox1)
                        {
                            return viewbox1;
                        }
                        break;
                    case "date":
                    case "DateTime":
                    case "datetimeoffset":
                       
                        if (dictionary["icon_date"] as Viewbox is Viewbox viewbox2)
                        {
                            return viewbox2;
                        }
                        break;
                    // Floating-point names here and the integer names below both resolve to
                    // icon_numeric.
                    case "Decimal":
                    case "Double":
                    case "float":
                       
                        if (dictionary["icon_numeric"] as Viewbox is Viewbox viewbox3)
                        {
                            return viewbox3;
                        }
                        break;
                    case "Byte[]":
                    case "Boolean":
                      
                        if (dictionary["icon_binary"] as Viewbox is Viewbox viewbox4)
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
                      
                        if (dictionary["icon_numeric"] as Viewbox is Viewbox viewbox5)
                        {
                            return viewbox5;
                        }
                        break;
                }
                // A measure field whose DataType was not recognised still gets the numeric icon.
                // For example, ColumnType MeasureField with DataType "Guid" returns icon_numeric.
                if (schemaInfo.ColumnType == FieldType.MeasureField)
                {
                   
                    if (dictionary["icon_numeric"] as Viewbox is Viewbox viewbox6)
                    {
                        return viewbox6;
                    }
                }
                  
                // Catch-all for every remaining SchemaInfo; returns null only if icon_misc is
                // absent or not a Viewbox.
                if (dictionary["icon_misc"] as Viewbox is Viewbox viewbox7)
                {
                    return viewbox7;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
