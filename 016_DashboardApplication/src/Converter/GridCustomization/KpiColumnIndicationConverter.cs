namespace DashboardApplication.Converter.GridCustomization
{
    using Localization;
    using Syncfusion.Dashboard.Base.Serialization;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// This class is to convert the delta result to indicator for kpi column
    /// </summary>
    public class KpiColumnIndicationConverter : IValueConverter
    {
        /// <summary>
        /// Converts the range indicator to its display text.
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">passed parameter</param>
        /// <param name="culture">culture type</param>
        /// <returns>object type</returns>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Any RangeIndicator value other than the two below keeps this default and displays as
            // greater is good.
            string returnValue = ResourceWrapper.GridCustomizationGridDeltaResultValuesGreaterIsGood;
            // The value is cast directly, so a null or a boxed value of another type throws
            // instead of falling back.
            switch ((RangeIndicator)value)
            {
                case RangeIndicator.GreaterIsGood:
                    returnValue = ResourceWrapper.GridCustomizationGridDeltaResultValuesGreaterIsGood;
                    break;
                case RangeIndicator.LessIsGood:
                    returnValue = ResourceWrapper.GridCustomizationGridDeltaResultValuesLessIsGood;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Converts the display text back to the range indicator.
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">passed parameter</param>
        /// <param name="culture">culture type</param>
        /// <returns>object type</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Text matching neither localized string, including text from another UI language,
            // maps to GreaterIsGood.
            RangeIndicator returnValue = RangeIndicator.GreaterIsGood;
            if (value.ToString() == ResourceWrapper.GridCustomizationGridDeltaResultValuesGreaterIsGood)
            {
                returnValue = RangeIndicator.GreaterIsGood;
            }
            else if (value.ToString() == ResourceWrapper.GridCustomizationGridDeltaResultValuesLessIsGood)
            {
                returnValue = RangeIndicator.LessIsGood;
            }

            return returnValue;
        }
    }
}
