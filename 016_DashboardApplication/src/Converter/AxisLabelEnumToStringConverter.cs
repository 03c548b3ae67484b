namespace DashboardApplication.Converter
{
    #region Namespaces

    using System;
    using System.Windows.Data;

    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.JavaScript.DataVisualization;

    using DashboardApplication.Localization;

    #endregion

    /// <summary>
    /// The Converter class to provide the type of axislabel values.
    /// </summary>
    public class AxisLabelEnumToStringConverter : IValueConverter
    {
        #region Implemetation

        #region IValueConverter Members

        /// <summary>
        /// Converts the Axis Label Enum to String.
        /// </summary>
        /// <param name="value">The Value</param>
        /// <param name="targetType">The Target Type</param>
        /// <param name="parameter">The Parameter</param>
        /// <param name="culture">The Culture</param>
        /// <returns>The string Values</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Boxed values of any other type, and null, give null rather than a default text.
            if (value is PrimaryXAxisLabelIntersectAction)
            {
                return GetLabelTypeAsStringFromEnum((PrimaryXAxisLabelIntersectAction)value);
            }

            return null;
        }

        /// <summary>
        /// Converts the String back to the Axis Label Enum.
        /// </summary>
        /// <param name="value">The Value</param>
        /// <param name="targetType">The Target Type</param>
        /// <param name="parameter">The Parameter</param>
        /// <param name="culture">The Culture</param>
        /// <returns>The Enum Value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string)
            {
                // The method name says DataLabel, but it returns the axis label intersect action.
                return GetDataLabelTypeAsEnumFromString(value.ToString());
            }

            return null;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Gets the Axis Label Type as enum from the string values.
        /// </summary>
        /// <param name="labelType">The label Type</param>
        /// <returns>The Enum values</returns>
        private static PrimaryXAxisLabelIntersectAction GetDataLabelTypeAsEnumFromString(string labelType)
        {
            // Matching is against the current localized resource text, so a text saved under
            // another culture falls through to Trim.
            if (labelType == ResourceWrapper.PropertiesWindowChartLabelIntersectHide)
            {
                return PrimaryXAxisLabelIntersectAction.Hide;
            }

            else if (labelType == ResourceWrapper.PropertiesWindowChartLabelIntersectTrim)
            {
                return PrimaryXAxisLabelIntersectAction.Trim;
            }

            else if (labelType == ResourceWrapper.PropertiesWindowChartLabelIntersectWrap)
            {
                return PrimaryXAxisLabelIntersectAction.Wrap;
            }

            else
            {
                // Unknown text maps to Trim, which mirrors the default branch of the reverse
                // mapping.
                return PrimaryXAxisLabelIntersectAction.Trim;
            }
        }

        /// <summary>
        /// Gets the Axis Label Type as String from enum values.
        /// </summary>
        /// <param name="labelType">The Label Type</param>
        /// <returns>The String Values</returns>
        private static string GetLabelTypeAsStringFromEnum(PrimaryXAxisLabelIntersectAction labelType)
        {
            switch (labelType)
            {
                case PrimaryXAxisLabelIntersectAction.Hide:
                    return ResourceWrapper.PropertiesWindowChartLabelIntersectHide;
                case PrimaryXAxisLabelIntersectAction.Trim:
                    return ResourceWrapper.PropertiesWindowChartLabelIntersectTrim;
                case PrimaryXAxisLabelIntersectAction.Wrap:
                    return ResourceWrapper.PropertiesWindowChartLabelIntersectWrap;
                default:
                    // Enum values other than Hide, Trim and Wrap show as Trim, so a round trip
                    // turns them into Trim.
                    return ResourceWrapper.PropertiesWindowChartLabelIntersectTrim;
            }
        }

        #endregion

        #endregion
    }
}
