using System.Windows.Data;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class for converting retrieved index value and sets value to combobox while rendering the properties window for card
    /// </summary>
    public class ActualValueAlignmentIndex : IValueConverter
    {
        #region Convert for control display

        /// <summary>
        /// Converts retrieved alignment value into index and sets alignment combobox index.
        /// </summary>
        /// <param name="value">Represent the source data being passed to the target.</param>
        /// <param name="targetType">The type of data expected by the Data Bound.</param>
        /// <param name="parameter">Orientation,Thickness,etc., culture.</param>
        /// <param name="culture">Culture in use.</param>
        /// <returns>Value to be passed to the target dependency property.</returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The index order is right=0, center=1, left=2, and it must match the order of the
            // items in the alignment combo box.
            if (System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) == "right")
            {
                return 0;
            }

            if (System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) == "center")
            {
                return 1;
            }

            // Any value other than "right" or "center", including null, selects index 2 (left).
            return 2;
        }

        /// <summary>
        /// Converts combobox index value into alignment value
        /// </summary>
        /// <param name="value">Represent the source data being passed to the target.</param>
        /// <param name="targetType">The type of data expected by the Data Bound.</param>
        /// <param name="parameter">Orientation,Thickness,etc., culture.</param>
        /// <param name="culture">Culture in use.</param>
        /// <returns>Value to be passed to the target dependency property.</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Equals(0) is true only for a boxed int, so a boxed long or a string "0" falls
            // through. A null value throws NullReferenceException.
            if (value.Equals(0))
            {
                return "right";
            }

            if (value.Equals(1))
            {
                return "center";
            }
                                
            // Index 2, -1 (no selection) and any other value all map back to "left".
            return "left";
        }
        #endregion
    }
}
