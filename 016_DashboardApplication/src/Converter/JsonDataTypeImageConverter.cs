/*
 * Selects the icon Viewbox for a node in a JSON schema tree from three bound values: the node's
 * schema type, the schema type of its array items and its value type. Convert starts from the
 * miscellaneous icon and overwrites it as nested switches narrow the case. It branches first by
 * node type, then by item type for arrays, and by value type for values. Whatever was last
 * assigned is returned, so unmatched combinations keep the miscellaneous icon. ConvertBack is not
 * supported.
 */
using Syncfusion.Dashboard.Json.Base.Schema;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
namespace DashboardApplication.Converter
{
    public class JsonDataTypeImageConverter : IMultiValueConverter
    {
        #region Methods

        /// <summary>
        /// values must hold at least three items in the order schema type, array item type, value
        /// type; extra items are ignored. Fewer than three items, or a null array, returns the
        /// miscellaneous icon unchanged.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A new dictionary is loaded on every call, and all icons below come from it.
            ResourceDictionary dictionary = new ResourceDictionary() { Source = new System.Uri("pack://application:,,,/Themes/Generic.xaml") };
            // Default result for short input and for any case the switches below do not assign.
            Viewbox viewbox = dictionary["JsonMiscellaneousIcon"] as Viewbox;
            if (values != null && values.Length >= 3)
            {
             // These are unboxing casts, so each item must be a boxed value of exactly that enum
             // type. Anything else, such as an unset binding value, throws InvalidCastException.
             var type   =(JsonCustomSchemaType) values[0];
                var arrayType = (JsonCustomSchemaType)values[1];
                var valueType = (JsonCustomValueType)values[2];

                switch (type)
                {
                    case JsonCustomSchemaType.Object:
                        viewbox = dictionary["JsonObjectIcon"] as Viewbox;
                        break;
                    case JsonCustomSchemaType.Null:
                        viewbox = dictionary["JsonMiscellaneousIcon"] as Viewbox;
                        break;
                    case JsonCustomSchemaType.Value:
                        // For a scalar node only valueType matters and arrayType is ignored. Date
                        // and DateTime share one icon.
                        switch (valueType)
                        {
                            case JsonCustomValueType.Null:
                                viewbox = dictionary["JsonMiscellaneousIcon"] as Viewbox;
                                break;
                            case JsonCustomValueType.String:
                                viewbox = dictionary["JsonStringIcon"] as Viewbox;
                                break;
                            case JsonCustomValueType.Number:
                                viewbox = dictionary["JsonNumberIcon"] as Viewbox;
                                break;
                            case JsonCustomValueType.Bool:
                                viewbox = dictionary["JsonBooleanIcon"] as Viewbox;
                                break;
                            case JsonCustomValueType.Date:
                                viewbox = dictionary["JsonDateIcon"] as Viewbox;
                                break;
                            case JsonCustomValueType.DateTime:
                                viewbox = dictionary["JsonDateIcon"] as Viewbox;
                                break;
                            case JsonCustomValueType.Bytes:
                                viewbox = dictionary["JsonBytesIcon"] as Viewbox;
                                break;
                            case JsonCustomValueType.Guid:
                                viewbox = dictionary["JsonGuidIcon"] as Viewbox;
                                break;
                            case JsonCustomValueType.URI:
                                viewbox = dictionary["JsonUrlIcon"] as Viewbox;
                                break;
                        }
                        break;
                    case JsonCustomSchemaType.Array:
                        // For an array node the item type decides. Items that are objects get the
                        // object-array icon, and items that are values are split again by
                        // valueType. For example, Array, Value, Number yields JsonNumberArrayIcon.
                        // Items whose type is Array have no case and keep the miscellaneous icon.
                        switch (arrayType)
                        {
                            case JsonCustomSchemaType.Object:
                                viewbox = dictionary["JsonObjectArrayIcon"] as Viewbox;
                                break;
                            case JsonCustomSchemaType.Null:
                                viewbox = dictionary["JsonMiscellaneousArrayIcon"] as Viewbox;
                                break;
                            case JsonCustomSchemaType.Value:
                                switch (valueType)
                                {
                                    case JsonCustomValueType.Null:
                                        viewbox = dictionary["JsonMiscellaneousArrayIcon"] as Viewbox;
                                        break;
                                    case JsonCustomValueType.String:
                                        viewbox = dictionary["JsonStringArrayIcon"] as Viewbox;
                                        break;
                                    case JsonCustomValueType.Number:
                                        viewbox = dictionary["JsonNumberArrayIcon"] as Viewbox;
                                        break;
                                    case JsonCustomValueType.Bool:
                                        viewbox = dictionary["JsonBooleanArrayIcon"] as Viewbox;
                                        break;
                                    case JsonCustomValueType.Date:
                                        viewbox = dictionary["JsonDateArrayIcon"] as Viewbox;
                                        break;
                                    case JsonCustomValueType.DateTime:
                                        viewbox = dictionary["JsonDateArrayIcon"] as Viewbox;
                                        break;
                                    case JsonCustomValueType.Bytes:
                                        viewbox = dictionary["JsonBytesArrayIcon"] as Viewbox;
                                        break;
                                    case JsonCustomValueType.Guid:
                                        viewbox = dictionary["JsonGuidArrayIcon"] as Viewbox;
                                        break;
                                    case JsonCustomValueType.URI:
                                        viewbox = dictionary["JsonUrlArrayIcon"] as Viewbox;
                                        break;
                                }
                                break;
                        }
                        break;
                    // Any other schema type leaves the miscellaneous icon in place.
                    default:
                        break;
                }
            }

            // Each lookup uses an as-cast, so a key that is missing or not a Viewbox makes this
            // return null rather than the fallback icon.
            return viewbox;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Icons cannot be turned back into the three source values.
            throw new NotSupportedException();
        }

        #endregion
    }
}
