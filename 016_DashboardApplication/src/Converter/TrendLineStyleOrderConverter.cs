/*
 * Maps a localized trend line style name to its position in a list, from 0 to 5, and back again.
 * Solid, Dot, Dash, DotDash, LongDash and LongDashDotDot take positions 0 through 5 in that order,
 * and both directions use the same order, so a change to one mapping must be matched in the other.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Windows.Data;

    using DashboardApplication.Localization;

    public class TrendLineStyleOrderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The value is compared with the localized resource strings, so it must be the
                // exact text shown in the current language.
                if (value.Equals(ResourceWrapper.PropertiesTrendLineLineStyleSolid))
                {
                    return 0;
                }

                else if (value.Equals(ResourceWrapper.PropertiesTrendLineLineStyleDot))
                {
                    return 1;
                }

                else if (value.Equals(ResourceWrapper.PropertiesTrendLineLineStyleDash))
                {
                    return 2;
                }

                else if (value.Equals(ResourceWrapper.PropertiesTrendLineLineStyleDotDash))
                {
                    return 3;
                }

                else if (value.Equals(ResourceWrapper.PropertiesTrendLineLineStyleLongDash))
                {
                    return 4;
                }

                else if (value.Equals(ResourceWrapper.PropertiesTrendLineLineStyleLongDashDotDot))
                {
                    return 5;
                }
            }

            // A null or unrecognized name falls back to position 0, the solid style.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Equals on the boxed value matches only an int, so 0 as a double or as a string
                // falls through to the solid default.
                if (value.Equals(0))
                {
                    return ResourceWrapper.PropertiesTrendLineLineStyleSolid;
                }

                else if (value.Equals(1))
                {
                    return ResourceWrapper.PropertiesTrendLineLineStyleDot;
                }

                else if (value.Equals(2))
                {
                    return ResourceWrapper.PropertiesTrendLineLineStyleDash;
                }

                else if (value.Equals(3))
                {
                    return ResourceWrapper.PropertiesTrendLineLineStyleDotDash;
                }

                else if (value.Equals(4))
                {
                    return ResourceWrapper.PropertiesTrendLineLineStyleLongDash;
                }

                else if (value.Equals(5))
                {
                    return ResourceWrapper.PropertiesTrendLineLineStyleLongDashDotDot;
                }
            }

            // Any index outside 0 to 5 maps back to the solid style.
            return ResourceWrapper.PropertiesTrendLineLineStyleSolid;
        }
    }
}
