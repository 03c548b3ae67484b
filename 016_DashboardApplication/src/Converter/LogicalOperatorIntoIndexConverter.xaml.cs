/*
 * Maps a filter's logical operator to a fixed zero-based index and back, for index-based bindings.
 * The two methods are mirror tables: LogicalAnd is 0, LogicalEquals is 1, LogicalGreater is 2 and
 * LogicalGreaterOrEqual is 3. Anything outside these falls back to LogicalAnd in both directions.
 */
using System;
using Syncfusion.Dashboard.Base.Serialization;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Convert  LogicalOperatorIntoIndexConverter value
    /// </summary>
    public class LogicalOperatorIntoIndexConverter : IValueConverter
    {
        /// <summary>
        /// Convert value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>Object</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value is unboxed straight to OperatorType with no type check.
            switch ((OperatorType)value)
            {
                case OperatorType.LogicalAnd:
                    {
                        return 0;
                    }
                case OperatorType.LogicalEquals:
                    {
                        return 1;
                    }
                case OperatorType.LogicalGreater:
                    {
                        return 2;
                    }
                case OperatorType.LogicalGreaterOrEqual:
                    {
                        return 3;
                    }
                // Any other operator shows as index 0, so writing the index back through
                // ConvertBack stores LogicalAnd instead of the original operator.
                default:
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// ConvertBack value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>object</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The reverse of Convert. For example, index 2 gives back LogicalGreater, and Convert
            // turns that into 2 again.
            switch((int)value)
            {
                case 0:
                    {
                        return OperatorType.LogicalAnd;
                    }
                case 1:
                    {
                        return OperatorType.LogicalEquals;
                    }
                case 2:
                    {
                        return OperatorType.LogicalGreater;
                    }
                case 3:
                    {
                        return OperatorType.LogicalGreaterOrEqual;
                    }
                // Unknown indexes, such as -1 when nothing is selected, become LogicalAnd.
                default:
                    {
                        return OperatorType.LogicalAnd;
                    }
            }
        }
    }
}
