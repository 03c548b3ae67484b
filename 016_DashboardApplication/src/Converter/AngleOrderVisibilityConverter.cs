using System.Collections;
using System.Collections.Generic;
using System.Windows.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Converter class to convert the axis lavel rotation order
    /// </summary>
    public class AngleOrderVisibilityConverter : IValueConverter
    {
        #region Converts the axis rotation order to list

        /// <summary>
        /// Converts the axis rotation order to list
        /// </summary>
        /// <param name="value">Rotaion Order value</param>
        /// <param name="targetType">target type value</param>
        /// <param name="parameter">Paramter value</param>
        /// <param name="culture">Culture value</param>
        /// <returns>Returns collection</returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A new list is returned on every call. A null value gives an empty list, not null, so
            // the items source is never null.
            List<object> rotationValueList = new List<object>();
            if (value != null)
            {
                // Each element is unboxed to AxisLabelRotation, so a collection containing any
                // other type throws InvalidCastException.
                foreach (AxisLabelRotation rotationValue in (IEnumerable)value)
                {
                    switch (rotationValue)
                    {
                        case AxisLabelRotation.AutoAngles:
                            rotationValueList.Add("0°");
                            break;

                        // The labels are sign-flipped against the enum names: Angle45 shows "-45°"
                        // and AngleNeg45 shows "+45°". The list keeps the input order, so
                        // positions line up with AngleOrderConverter's indexes only when the input
                        // follows that same order.
                        case AxisLabelRotation.Angle45:
                            rotationValueList.Add("-45°");
                            break;

                        case AxisLabelRotation.Angle90:
                            rotationValueList.Add("-90°");
                            break;

                        case AxisLabelRotation.AngleNeg45:
                            rotationValueList.Add("+45°");
                            break;

                        case AxisLabelRotation.AngleNeg90:
                            rotationValueList.Add("+90°");
                            break;
                    }
                }
            }

            // A member with no case adds no entry, so the list can be shorter than the input and
            // later indexes shift.
            return rotationValueList;
        }

        /// <summary>
        /// Convert BackAngle
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="targetType">Target type value</param>
        /// <param name="parameter">Parameter value</param>
        /// <param name="culture">Culture value</param>
        /// <returns>Returns convert back value</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
