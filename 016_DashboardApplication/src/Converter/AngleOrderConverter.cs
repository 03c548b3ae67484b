using System.Windows.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Angle order converter class to convert axis rotation enum
    /// </summary>
    public class AngleOrderConverter : IValueConverter
    {
        #region Convert the values of AxisLabelRotation enum

        /// <summary>
        /// To convert the values of AxisLabelRotation enum
        /// </summary>
        /// <param name="value">Angle order value</param>
        /// <param name="targetType">Target type value</param>
        /// <param name="parameter">Parameter value</param>
        /// <param name="culture">Culture value</param>
        /// <returns>Returns converted value</returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The combo box order is AutoAngles=0, Angle90=1, Angle45=2, AngleNeg45=3,
            // AngleNeg90=4. ConvertBack must use the same table.
            if (value != null)
            {
                // This is an unboxing cast, so a non-null value that is not an AxisLabelRotation
                // throws InvalidCastException.
                switch ((AxisLabelRotation)value)
                {
                    case AxisLabelRotation.AutoAngles:
                        return 0;

                    case AxisLabelRotation.Angle90:
                        return 1;

                    case AxisLabelRotation.Angle45:
                        return 2;

                    case AxisLabelRotation.AngleNeg45:
                        return 3;

                    case AxisLabelRotation.AngleNeg90:
                        return 4;
                }
            }

            // Null or an unlisted enum member selects index 0 (AutoAngles).
            return 0;
        }

        /// <summary>
        /// ConvertBack the int to AxisLabelRotation enum
        /// </summary>
        /// <param name="value">Angle order value</param>
        /// <param name="targetType">Target type value</param>
        /// <param name="parameter">Parameter value</param>
        /// <param name="culture">Culture value</param>
        /// <returns>Return converted value</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // This unboxes directly to int. A non-int value, such as a long or a string,
                // throws InvalidCastException.
                switch ((int)value)
                {
                    case 0:
                        return AxisLabelRotation.AutoAngles;

                    case 1:
                        return AxisLabelRotation.Angle90;

                    case 2:
                        return AxisLabelRotation.Angle45;

                    case 3:
                        return AxisLabelRotation.AngleNeg45;

                    case 4:
                        return AxisLabelRotation.AngleNeg90;
                }
            }

            // Null, -1 (no selection) or an index above 4 falls back to AutoAngles.
            return AxisLabelRotation.AutoAngles;
        }
        #endregion
    }
}
