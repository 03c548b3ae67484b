/*
 * Translates a HorizontalAlignment into a combo box index and back, using Left 0, Right 1 and
 * Center 2. The order differs from the enum's own order.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class EJFilterComboBoxConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((HorizontalAlignment)value)
            {
                case HorizontalAlignment.Left:
                    return 0;
                case HorizontalAlignment.Right:
                    return 1;
                case HorizontalAlignment.Center:
                    return 2;
                // Stretch and any other value map to index 0, so a Stretch value comes back from
                // ConvertBack as Left.
                default:
                    return 0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be a boxed int. An index outside 0 to 2 gives Left.
            switch ((int)value)
            {
                case 0:
                    return HorizontalAlignment.Left;
                case 1:
                    return HorizontalAlignment.Right;
                case 2:
                    return HorizontalAlignment.Center;
                default:
                    return HorizontalAlignment.Left;
            }
        }
    }
}
