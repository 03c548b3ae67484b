using System.Windows.Data;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class for converting the Variationtype Index
    /// </summary>
    public class VariationTypeConverterIndex : IValueConverter
    {
        #region Convert for control display

        /// <summary>
        /// This method used for convert the Variationtype Index value and set into the combo box
        /// </summary>
        /// <param name="value">Represent the source data being passed to the target.</param>
        /// <param name="targetType">The type of data expected by the Data Bound.</param>
        /// <param name="parameter">Orientation,Thickness,etc., culture.</param>
        /// <param name="culture">Culture in use.</param>
        /// <returns>Value to be passed to the target dependency property.</returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The index order is absolute=0, percentofdifference=1, percentoftarget=2,
            // actualvalue=3, percentofchange=4, and it must match the order of the variation type
            // combo box items.
            if (value.ToString() == "absolute")
            {
                return 0;
            }

            if (value.ToString() == "percentofdifference")
            {
                return 1;
            }

            if (value.ToString() == "percentoftarget")
            {
                return 2;
            }

            if (value.ToString() == "actualvalue")
            {
                return 3;
            }

            // Any value that is not recognised selects the last item, percentofchange. A null
            // value throws NullReferenceException.
            return 4;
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
            // Only a boxed int matches. A null value throws. Index 4, -1 and any out-of-range
            // index map to "percentofchange".
            if (value.Equals(0))
            {
                return "absolute";
            }

            if (value.Equals(1))
            {
                return "percentofdifference";
            }

            if (value.Equals(2))
            {
                return "percentoftarget";
            }

            if (value.Equals(3))
            {
                return "actualvalue";
            }
                        
            return "percentofchange";
        }
        #endregion
    }
}
