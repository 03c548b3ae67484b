/*
 * Picks one of two fixed path geometry strings for an icon, depending on whether the bound value's
 * text is empty. ConvertBack returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class used to represent the VisibilityToPathData
    /// </summary>
    public class VisibilityToPathData : IValueConverter
    {
        /// <summary>
        /// Method used to convert the Visibility value to path data
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ToString is called directly, so value must be non-null. When its text is empty the
            // first geometry string is returned, and otherwise the second. The icon therefore
            // switches as the bound text is cleared or filled.
            if (String.IsNullOrEmpty(value.ToString()))
                return "F1 M 382.491,304.735L 379.184,301.449C 379.723,300.622 380.038,299.637 380.038,298.576C 380.038,295.661 377.676,293.299 374.761,293.299C 371.846,293.299 369.483,295.661 369.483,298.576C 369.483,301.491 371.846,303.853 374.761,303.853C 375.821,303.853 376.807,303.537 377.729,303.115L 380.919,306.306C 381.137,306.523 381.421,306.632 381.704,306.632C 381.989,306.632 382.273,306.523 382.491,306.307C 382.924,305.873 382.924,305.169 382.491,304.735 Z M 374.761,302.187C 372.77,302.187 371.15,300.567 371.15,298.576C 371.15,296.585 372.77,294.965 374.761,294.965C 376.751,294.965 378.372,296.585 378.372,298.576C 378.372,300.567 376.751,302.187 374.761,302.187 Z";
            // Any non-empty text, whatever its content, returns this second fixed geometry.
            return "F1 M 387.335,287.939L 391.941,283.334L 387.333,278.727L 388.729,277.334L 393.335,281.939L 397.941,277.333L 399.333,278.727L 394.728,283.334L 399.333,287.939L 397.941,289.332L 393.335,284.727L 388.729,289.333L 387.335,287.939 Z";
        }

        /// <summary>
        /// Method used to ConvertBack the value
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A geometry is not mapped back to a source value.
            return null;
        }
    }
}
