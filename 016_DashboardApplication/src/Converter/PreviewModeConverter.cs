/*
 * Maps a PreviewMode value to whether a radio button is checked, where the button's converter
 * parameter names one PreviewMode member.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Windows.Data;
    using DashboardApplication.Serialization;

    public class PreviewModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both the parameter and the bound value are parsed from their text into PreviewMode,
            // so the button is checked only when the parameter names the bound mode.
            if (Enum.Parse(typeof(PreviewMode), parameter.ToString()).Equals(Enum.Parse(typeof(PreviewMode), value.ToString())))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The checked state is not read; the parameter alone picks the mode, and any member
            // other than Window falls back to Browser.
            if (Enum.Parse(typeof(PreviewMode), parameter.ToString()).Equals(PreviewMode.Browser))
            {
                return PreviewMode.Browser;
            }
            else if (Enum.Parse(typeof(PreviewMode), parameter.ToString()).Equals(PreviewMode.Window))
            {
                return PreviewMode.Window;
            }
            return PreviewMode.Browser;
        }
    }
}
