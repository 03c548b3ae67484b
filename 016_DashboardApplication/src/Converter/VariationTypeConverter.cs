using System.Windows.Controls;
using System.Windows.Data;
using DashboardApplication.Localization;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class for converting the variationtype value
    /// </summary>
    public class VariationTypeConverter : IValueConverter
    {
        #region Convert for control display

        /// <summary>
        /// This method used for convert the variationtype value
        /// </summary>
        /// <param name="value">Represent the source data being passed to the target.</param>
        /// <param name="targetType">The type of data expected by the Data Bound.</param>
        /// <param name="parameter">Orientation,Thickness,etc., culture.</param>
        /// <param name="culture">Culture in use.</param>
        /// <returns>Value to be passed to the target dependency property.</returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This throws NullReferenceException on a null value, unlike the alignment converter,
            // which uses Convert.ToString.
            if (value.ToString() == "absolute")
            {
                return "absolute";
            }

            if (value.ToString() == "percentofdifference")
            {
                return "percentofdifference";
            }

            if (value.ToString() == "percentoftarget")
            {
                return "percentoftarget";
            }

            if (value.ToString() == "actualvalue")
            {
                return "actualvalue";
            }

            // Any value that is not one of the four listed ones becomes "percentofchange", which
            // makes it the default variation type.
            return "percentofchange";
        }

        /// <summary>
        /// This method used for convert variationtype back value.
        /// </summary>
        /// <param name="value">Represent the source data being passed to the target.</param>
        /// <param name="targetType">The type of data expected by the Data Bound.</param>
        /// <param name="parameter">Orientation,Thickness,etc., culture.</param>
        /// <param name="culture">Culture in use.</param>
        /// <returns>Value to be passed to the target dependency property.</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A direct cast, so the binding must deliver the selected ComboBoxItem. A null value
            // or a non-ComboBoxItem throws.
            ComboBoxItem valueCast = (ComboBoxItem)value;
            // This compares the item captions with the localized resource strings, so the combo
            // box items must use these same ResourceWrapper strings. A caption that does not match
            // saves as "percentofchange".
            if (valueCast.Content.ToString() == ResourceWrapper.PropertiesWindowHeaderTextVariationTypeAbsolute)
            {
                return "absolute";
            }

            if (valueCast.Content.ToString() == ResourceWrapper.PropertiesWindowHeaderTextPercentOfDifference)
            {
                return "percentofdifference";
            }

            if (valueCast.Content.ToString() == ResourceWrapper.PropertiesWindowHeaderTextPercentOfTarget)
            {
                return "percentoftarget";
            }

            if (valueCast.Content.ToString() == ResourceWrapper.PropertiesWindowHeaderTextActualValue)
            {
                return "actualvalue";
            }
                        
            return "percentofchange";
        }
        #endregion
    }
}
