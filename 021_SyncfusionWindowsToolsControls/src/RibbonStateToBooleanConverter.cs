using System;
using System.Globalization;
using System.Windows.Data;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the ribbon state to boolean converter.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]		
    public class RibbonStateToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Convert values and passes to bindings.
        /// </summary>
        /// <param name="value">value.</param>
        /// <param name="targetType">Target Type</param>
        /// <param name="parameter">Parameters</param>
        /// <param name="culture">Culture</param>
        /// <returns>true or false values.</returns>
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Only Adorner maps to false, and every other state maps to true. A value that is not
            // a boxed RibbonState throws on the cast.
            if ((RibbonState)value == RibbonState.Adorner)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Convert back.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Targettype.</param>
        /// <param name="parameter">Parameters.</param>
        /// <param name="culture">cultureinfo</param>
        /// <returns>Convert boolean value to RibbonState.</returns>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Converting back works only into RibbonState targets. Any other target type throws.
            if (targetType != typeof(RibbonState))
            {
                throw new InvalidOperationException("The target must be a RibbonState!");
            }
            // A value that is not a bool throws on the cast.
            if ((bool)value == true)
            {
                // True always comes back as Normal. Any non-Adorner state other than Normal turns
                // into Normal after a round trip.
                return RibbonState.Normal;
            }
            return RibbonState.Adorner;
        }
    }
}
