using System.Windows.Controls;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class for convert actual value alignment value
    /// </summary>
    public class ActualValueAlignmentConverter : IValueConverter
    {
        #region Convert for control display

        /// <summary>
        /// This method used for convert the actual value alignment value and set into the combo box
        /// </summary>
        /// <param name="value">Represent the source data being passed to the target.</param>
        /// <param name="targetType">The type of data expected by the Data Bound.</param>
        /// <param name="parameter">Orientation,Thickness,etc., culture.</param>
        /// <param name="culture">Culture in use.</param>
        /// <returns>Value to be passed to the target dependency property.</returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only the exact lowercase strings "right" and "center" are passed through; any other
            // value, including null, which Convert.ToString turns into an empty string, falls back
            // to "left".
            if (System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) == "right")
            {
                return "right";
            }

            if (System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) == "center")
            {
                return "center";
            }

            // Anything unrecognised becomes "left", so the binding target never receives a value
            // outside the three alignments.
            return "left";
        }

        /// <summary>
        /// Method to convert the combo box support to xml types
        /// </summary>
        /// <param name="value">Represent the source data being passed to the target.</param>
        /// <param name="targetType">The type of data expected by the Data Bound.</param>
        /// <param name="parameter">Orientation,Thickness,etc., culture.</param>
        /// <param name="culture">Culture in use.</param>
        /// <returns>Value to be passed to the target dependency property.</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A direct cast, so this binding must deliver the selected ComboBoxItem; any other
            // value throws InvalidCastException, and a null Content throws NullReferenceException.
            ComboBoxItem valueCast = (ComboBoxItem)value;
            // The item captions are compared case-sensitively in title case and stored in
            // lowercase, so "Right" maps to "right".
            if (valueCast.Content.ToString() == "Right")
            {
                return "right";
            }

            if (valueCast.Content.ToString() == "Center")
            {
                return "center";
            }

            return "left";
        }
        #endregion
    }
}
