/*
 * Converts between a stored "True"/"False" string and a checked state, so a control whose
 * converter parameter is True or False shows as checked only when the stored text matches its own
 * parameter; a null value is never checked.
 */
using System;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class BooleanTypeSelectorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter.ToString().Equals(bool.TrueString))
            {
                return value != null && value.ToString().Equals(bool.TrueString);
            }
            return value != null && value.ToString().Equals(bool.FalseString);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // With parameter False, checking yields "False" and unchecking yields "True", which is
            // the reverse of the True control.
            if (!parameter.ToString().Equals(bool.TrueString))
            {
                return !(bool)value ? bool.TrueString : bool.FalseString;
            }
            return !(bool)value ? bool.FalseString : bool.TrueString;
        }
    }
}
