/*
 * Decides whether the editor panel named by the converter parameter is shown for a dynamic
 * parameter, based on two bound integer codes: values[0] is a data column type and values[1] a
 * parameter type. The flag string is checked against those codes, and the first matching rule
 * returns Visible; otherwise the result is Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class DynamicParameterValidatedActions : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unset or null bindings hide every panel instead of reaching the int casts.
            if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[0] != null && values[1] != null)
            {
                int dataColumnType = (int)values[0]; string parameterSelectorFlag = (string)parameter; int parameterType = (int)values[1];

                // With parameter type 0, the panel follows the column type: 0 StringDataType, 1
                // NumericDataType, 2 DateDataType, 3 BoolDataType, 4 DateRangeDataType. For
                // example, codes (2, 0) show only the DateDataType panel.
                if (dataColumnType.Equals(0) && parameterSelectorFlag.Equals("StringDataType") && parameterType.Equals(0))
                {
                    return Visibility.Visible;
                }
                else if (dataColumnType.Equals(1) && parameterSelectorFlag.Equals("NumericDataType") && parameterType.Equals(0))
                {
                    return Visibility.Visible;
                }
                else if (dataColumnType.Equals(2) && parameterSelectorFlag.Equals("DateDataType") && parameterType.Equals(0))
                {
                    return Visibility.Visible;
                }
                else if (dataColumnType.Equals(3) && parameterSelectorFlag.Equals("BoolDataType") && parameterType.Equals(0))
                {
                    return Visibility.Visible;
                }
                else if (dataColumnType.Equals(4) && parameterSelectorFlag.Equals("DateRangeDataType") && parameterType.Equals(0))
                {
                    return Visibility.Visible;
                }

                // For column types 0 to 3, the static list panel shows for any parameter type
                // except 0 and 2. The data column panel below shows for any type except 0 and 1.
                // So parameter type 1 shows StaticListDataType and 2 shows DataColumnDataType, and
                // column type 4 never shows either.
                if (dataColumnType.Equals(0) || dataColumnType.Equals(1) || dataColumnType.Equals(2) || dataColumnType.Equals(3))
                {
                    if (parameterSelectorFlag.Equals("StaticListDataType") && !parameterType.Equals(0) && !parameterType.Equals(2))
                    {
                        return Visibility.Visible;
                    }
                }
                if (dataColumnType.Equals(0) || dataColumnType.Equals(1) || dataColumnType.Equals(2) || dataColumnType.Equals(3))
                {
                    if (parameterSelectorFlag.Equals("DataColumnDataType") && !parameterType.Equals(0) && !parameterType.Equals(1))
                    {
                        return Visibility.Visible;
                    }
                }
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Nothing is written back to the sources.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
