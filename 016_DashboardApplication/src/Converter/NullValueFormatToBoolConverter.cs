/*
 * Maps a NullValueDisplayMode to the checked state of four radio buttons, each of which passes one
 * ResourceWrapper string as its converter parameter. Convert returns true only for the button
 * whose string is paired with the current mode, and ConvertBack turns a checked button back into
 * its mode.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Syncfusion.Dashboard.Base.Data;
    using Localization;

    /// <summary>
    /// Converter for the Null value selection radio buttons.
    /// </summary>
    public class NullValueFormatToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is cast straight to NullValueDisplayMode, and a mode outside the four
            // cases falls through to false.
            switch ((NullValueDisplayMode)value)
            {
                case NullValueDisplayMode.Default:
                    // Example: with mode Default, the button whose parameter is
                    // NullValueFormatDefault gets true, while the Null, Hide and Custom buttons
                    // break out of their cases and get false.
                    if (parameter.Equals(ResourceWrapper.NullValueFormatDefault))
                    {
                        return true;
                    }

                    break;

                case NullValueDisplayMode.Null:
                    if (parameter.Equals(ResourceWrapper.NullValueFormatNull))
                    {
                        return true;
                    }

                    break;

                case NullValueDisplayMode.Hide:
                    if (parameter.Equals(ResourceWrapper.NullValueFormatHide))
                    {
                        return true;
                    }

                    break;

                case NullValueDisplayMode.Custom:
                    if (parameter.Equals(ResourceWrapper.NullValueFormatCustom))
                    {
                        return true;
                    }

                    break;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a checked button writes a mode back; an unchecked one, or a parameter that
            // matches none of the four strings, returns null.
            if ((bool)value)
            {
                if (parameter.Equals(ResourceWrapper.NullValueFormatDefault))
                {
                    return NullValueDisplayMode.Default;
                }
                else if (parameter.Equals(ResourceWrapper.NullValueFormatNull))
                {
                    return NullValueDisplayMode.Null;
                }
                else if (parameter.Equals(ResourceWrapper.NullValueFormatHide))
                {
                    return NullValueDisplayMode.Hide;
                }
                else if (parameter.Equals(ResourceWrapper.NullValueFormatCustom))
                {
                    return NullValueDisplayMode.Custom;
                }
            }

            return null;
        }
    }
}
