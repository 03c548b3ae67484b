namespace DashboardApplication.Converter
{
    using System;
    using System.Windows.Data;

    using DashboardApplication.Localization;

    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.JavaScript.DataVisualization;

    /// <summary>
    /// The Converter class to provide the type of datalabel values.
    /// </summary>
    public class DataLabelTypeEnumToStringConverter : IValueConverter
    {
        /// <summary>
        /// Converts the Data Label Enum to String.
        /// </summary>
        /// <param name="value">The Value</param>
        /// <param name="targetType">The Target Type</param>
        /// <param name="parameter">The Parameter</param>
        /// <param name="culture">The Culture</param>
        /// <returns>The string Values</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only DataLabelFormat values are converted. Anything else, including null, gives
            // null.
            if (value is DataLabelFormat)
            {
                return GetDataLabelTypeAsStringFromEnum((DataLabelFormat)value);
            }

            return null;
        }

        /// <summary>
        /// Converts the String back to the Data Label Enum.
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
                return GetDataLabelTypeAsEnumFromString(value.ToString());
            }

            return null;
        }

        /// <summary>
        /// Converts the Data Label String into Enum
        /// </summary>
        /// <param name="dataLabelType">The Data Label Type</param>
        /// <returns>The Enum Values of Data Label</returns>
        private static DataLabelFormat GetDataLabelTypeAsEnumFromString(string dataLabelType)
        {
            // Comparison is exact against the localized resource strings. Any unmatched text,
            // including the percentage text, maps to Path.
            if (dataLabelType == ResourceWrapper.PropertiesWindowDataLabelValue)
            {
                return DataLabelFormat.Value;
            }

            if (dataLabelType == ResourceWrapper.PropertiesWindowDataLabelValueAndPercentage)
            {
                // ValuePath is labelled "value and percentage" in the panel, so Path is the
                // percentage-only format.
                return DataLabelFormat.ValuePath;
            }

            return DataLabelFormat.Path;
        }

        /// <summary>
        /// Converts the Data Label Enum into String
        /// </summary>
        /// <param name="dataLabelType">The Data Label Type</param>
        /// <returns>The Converted String</returns>
        private static string GetDataLabelTypeAsStringFromEnum(DataLabelFormat dataLabelType)
        {
            switch (dataLabelType)
            {
                case DataLabelFormat.Value:
                    return ResourceWrapper.PropertiesWindowDataLabelValue;
                case DataLabelFormat.ValuePath:
                    return ResourceWrapper.PropertiesWindowDataLabelValueAndPercentage;
                default:
                    // Path and any other value show the percentage text, which is the text that
                    // ConvertBack maps to Path.
                    return ResourceWrapper.PropertiesWindowDataLabelPercentage;
            }
        }
    }
}
