/*
 * Maps NegativeValueFormat to a selection index and back, with Plain at 0, Brackets at 1 and Sign
 * at 2.
 */
using System;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class NegativeValueToIndexConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-enum values and any enum member other than these three give index 0.
            if (value is Syncfusion.Dashboard.Base.Data.NegativeValueFormat)
            {

                switch ((Syncfusion.Dashboard.Base.Data.NegativeValueFormat)value)
                {
                    case Syncfusion.Dashboard.Base.Data.NegativeValueFormat.Plain: return 0;
                    case Syncfusion.Dashboard.Base.Data.NegativeValueFormat.Brackets: return 1;
                    case Syncfusion.Dashboard.Base.Data.NegativeValueFormat.Sign: return 2;
                }
            }
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any non-int or out-of-range index, such as -1, falls back to Plain, so only the
            // three listed formats survive a round trip unchanged.
            if (value is int)
            {
                switch ((int)value)
                {
                    case 0: return Syncfusion.Dashboard.Base.Data.NegativeValueFormat.Plain;
                    case 1: return Syncfusion.Dashboard.Base.Data.NegativeValueFormat.Brackets;
                    case 2: return Syncfusion.Dashboard.Base.Data.NegativeValueFormat.Sign;
                }
            }
            return Syncfusion.Dashboard.Base.Data.NegativeValueFormat.Plain;
        }
    }
}
