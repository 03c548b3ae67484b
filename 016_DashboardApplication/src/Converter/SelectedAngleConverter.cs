namespace DashboardApplication.Converter
{
    using System;
    using System.Windows.Data;

    using DashboardApplication.Localization;

    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// Represents a class to convert enumerated values into its corresponding value.
    /// </summary>
    public class SelectedAngleConverter : IValueConverter
    {
        /// <summary>
        /// To convert Axis Label Rotation into its corresponding angle.
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="targetType">The target type</param>
        /// <param name="parameter">The parameter</param>
        /// <param name="culture">The culture</param>
        /// <returns>The converted value</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The enum is passed through unchanged, so the ComboBox selects by enum value. Null or
            // an undefined numeric value gives Zero.
            if (value != null)
            {
                // A non-null value that is not an AxisLabelRotation throws InvalidCastException
                // here.
                var type = (AxisLabelRotation)value;
                switch (type)
                {
                    case AxisLabelRotation.Zero:
                        return AxisLabelRotation.Zero;
                    case AxisLabelRotation.MinusFortyFive:
                        return AxisLabelRotation.MinusFortyFive;
                    case AxisLabelRotation.MinusNinety:
                        return AxisLabelRotation.MinusNinety;
                    case AxisLabelRotation.PlusFortyFive:
                        return AxisLabelRotation.PlusFortyFive;
                    case AxisLabelRotation.PlusNinety:
                        return AxisLabelRotation.PlusNinety;
                }
            }

            return AxisLabelRotation.Zero;
        }

        /// <summary>
        /// To convert back angle into axis label rotation.
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="targetType">The target type</param>
        /// <param name="parameter">The parameter</param>
        /// <param name="culture">The culture</param>
        /// <returns>The converted axist label rotation</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Matching uses the literal degree text, including the sign and the "°" character.
                // For example, "+45°" matches but "45°" falls back to Zero.
                switch (value.ToString())
                {
                    case "0°":
                        return AxisLabelRotation.Zero;
                    case "-45°":
                        return AxisLabelRotation.MinusFortyFive;
                    case "-90°":
                        return AxisLabelRotation.MinusNinety;
                    case "+45°":
                        return AxisLabelRotation.PlusFortyFive;
                    case "+90°":
                        return AxisLabelRotation.PlusNinety;
                }
            }

            return AxisLabelRotation.Zero;
        }
    }
}
