using System;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.ComponentModel;
using Syncfusion.Windows.Shared;

namespace Syncfusion.Windows.Tools
{
    /// <summary>
    /// This converter provides placement for popup control.
    /// </summary>
    [DesignTimeVisible(false)]
    public class PopupControlRelatedPlacementConverter : IValueConverter
    {
        /// <summary>
        /// Converts <see cref="PopupPlacement"/> value to <see cref="PlacementMode"/>.
        /// </summary>
        /// <param name="value">Value to convert. Should be non-null instance of <see cref="PopupPlacement"/>.</param>
        /// <param name="targetType">Argument ignored.</param>
        /// <param name="parameter">Argument ignored.</param>
        /// <param name="culture">Argument ignored.</param>
        /// <returns>
        /// Corresponding value of <see cref="PlacementMode"/>.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value or a boxed value of another type leaves source empty.
            PopupPlacement? source = value as PopupPlacement?;
            if (!source.HasValue)
            {
                // Bad input throws instead of falling back to Bottom.
                throw new ArgumentException("Incorrect value type is used.");
            }

            // Bottom is the fallback, so PopupPlacement.Bottom and any other value not matched
            // below, including an undefined enum number, all map to PlacementMode.Bottom.
            PlacementMode result = PlacementMode.Bottom;
            if (source == PopupPlacement.Top)
            {
                result = PlacementMode.Top;
            }
            else if (source == PopupPlacement.Right)
            {
                result = PlacementMode.Right;
            }
            else if (source == PopupPlacement.Left)
            {
                result = PlacementMode.Left;
            }

            return result;
        }

        /// <summary>
        /// This method isn't supported.
        /// </summary>
        /// <param name="value">Ignored. </param>
        /// <param name="targetType">Ignored. </param>
        /// <param name="parameter">Ignored. </param>
        /// <param name="culture">Ignored. </param>
        /// <returns>Nothing.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This always throws, so a binding using this converter must not push values back to
            // the source.
            throw new Exception("It's only one way converter.");
        }
    }
}
