/*
 * Converts between stretch-mode names and WPF Stretch values for an image toolbar. Convert maps
 * "Fill" and "Uniform" directly. It maps "None" to a localized resource string rather than to a
 * Stretch, and anything else to UniformToFill. ConvertBack reads the chosen ComboBoxItem's content
 * and maps it back, recognizing the no-stretch entry by comparing it with a different localized
 * string.
 */
using System;
using System.Windows.Media;
using System.Windows.Data;
using DashboardApplication.Localization;
using System.Windows.Controls;

namespace DashboardApplication.Converter
{
    public class ImagePositionConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be non-null, since ToString is called on it.
            if (value.ToString().Equals("Fill"))
            {
                return Stretch.Fill;
            }
                
            if (value.ToString().Equals("None"))
            {
                return ResourceWrapper.ImageToolBarModeDefault;
            }
                
            if (value.ToString().Equals("Uniform"))
            {
                return Stretch.Uniform;
            }
                
           return Stretch.UniformToFill;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a ComboBoxItem, or this cast throws.
            var valueContent = (ComboBoxItem)value;
            object content = valueContent.Content;
            // The content must be non-null. A string content matches by value, so "Fill" compares
            // equal to the literal.
            if (content.Equals("Fill"))
            {
                return Stretch.Fill;
            }

            if (content.Equals(ResourceWrapper.DefaultDataType))
            {
                return Stretch.None;
            }

            if (content.Equals("Uniform"))
            {
                return Stretch.Uniform;
            }

            // Any unrecognized content falls back to UniformToFill, the same default as Convert.
            return Stretch.UniformToFill;
        }
        #endregion
    }
}
