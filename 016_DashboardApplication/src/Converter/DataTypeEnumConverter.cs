/*
 * Maps a data type name to a ParameterDataType member. ConvertBack turns the selected value back
 * into text.
 */
using DashboardApplication.DataConnection.Views;
using System;
using System.Globalization;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class DataTypeEnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // A value that is not a string becomes null through the as cast, and the switch
                // then gives the String default.
                return GetDataTypeFromEnum(value as string);
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // For an enum value, this gives the member name, for example
                // ParameterDataType.Int32 becomes "Int32".
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return string.Empty;
        }

        private static ParameterDataType GetDataTypeFromEnum(string dataType)
        {
            // The match is case-sensitive and the names mix cases: "string" and "float" are
            // lowercase, while the others are capitalised.
            switch (dataType)
            {
                case "string":
                    return ParameterDataType.String;
                case "Int16":
                    return ParameterDataType.Int16;
                case "Int32":
                    return ParameterDataType.Int32;
                case "Int64":
                    return ParameterDataType.Int64;
                case "float":
                    return ParameterDataType.Float;
                case "Double":
                    return ParameterDataType.Double;
                case "Date":
                    return ParameterDataType.Date;
                // The name "Boolean" maps to the Bit member.
                case "Boolean":
                    return ParameterDataType.Bit;
                case "Guid":
                    return ParameterDataType.Guid;
                // Any unknown name, and null, falls back to String.
                default: return ParameterDataType.String;
            }
        }
    }
}
