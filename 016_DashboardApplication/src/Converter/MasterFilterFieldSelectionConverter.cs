/*
 * Maps a FilterActionScheme value to the checked state of two radio buttons: the converter
 * parameter "All" stands for FilterActionScheme.All, and any other parameter stands for Selected.
 * Convert parses the bound value's text into the enum and checks it against that scheme, and
 * ConvertBack turns a checked state back into a scheme.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Syncfusion.Dashboard.Base.Filter;

    public class MasterFilterFieldSelectionConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter.ToString().Equals("All"))
            {
                // The value's ToString() must name a FilterActionScheme member for Enum.Parse to
                // succeed.
                return (FilterActionScheme)Enum.Parse(typeof(FilterActionScheme), value.ToString()) == FilterActionScheme.All;
            }
            else
            {
                return (FilterActionScheme)Enum.Parse(typeof(FilterActionScheme), value.ToString()) == FilterActionScheme.Selected;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An unchecked button yields the opposite scheme, so a false from either button still
            // writes a value back.
            if (parameter.ToString().Equals("All"))
            {
                return (bool)value ? FilterActionScheme.All : FilterActionScheme.Selected;
            }
            else
            {
                return (bool)value ? FilterActionScheme.Selected : FilterActionScheme.All;
            }
        }
    }
}
