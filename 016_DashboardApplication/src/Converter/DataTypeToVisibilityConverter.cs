/*
 * Returns true when a column's schema allows a given custom expression option. The value is a
 * SchemaInfo and the parameter is the option's localized caption. Date dimensions allow the date
 * option, measures allow three other options, and every other pairing gives false.
 */
using DashboardApplication.Localization;
using System;
using System.Globalization;
using System.Windows.Data;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Converter
{
    public class DataTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast runs before the null check, and a null value then gives false on the next
            // line.
            SchemaInfo schemaInfo = ((SchemaInfo)value);
            if (value != null && parameter != null)
            {
                // The date check compares DataType against exactly "date" and "DateTime",
                // case-sensitive.
                if ((schemaInfo.ColumnType == FieldType.Dimension) && (schemaInfo.DataType == "date" || schemaInfo.DataType == "DateTime"))
                {
                    if (parameter.ToString() == ResourceWrapper.CustomViewExpressionDate)
                    {
                        return true;
                    }
                }
                if (schemaInfo.ColumnType == FieldType.Measure)
                {
                    // A measure column accepts the aggregation, arithmetic and duplicate-column
                    // captions. A measure never matches the date caption, so it returns false for
                    // that option.
                    if (parameter.ToString() == ResourceWrapper.CustomViewExpressionAggregation || parameter.ToString() == ResourceWrapper.CustomViewExpressionArithmetic || parameter.ToString() == ResourceWrapper.CustomViewExpressionDuplicateColumn)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        { return null; }
    }
}
