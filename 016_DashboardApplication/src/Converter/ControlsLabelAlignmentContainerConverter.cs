/*
 * Maps a label alignment word to a list index and back: Left is 0, Right is 1, and anything else
 * is Center at 2.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class ControlsLabelAlignmentContainerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.ToString().Equals("Left"))
                return 0;
            if (value.ToString().Equals("Right"))
                return 1;
            return 2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Equals(0) matches only a boxed int. A boxed long 0, for instance, falls through to
            // "Center".
            if (value.Equals(0))
                return "Left";
            if (value.Equals(1))
                return "Right";
            return "Center";
        }
    }
}
