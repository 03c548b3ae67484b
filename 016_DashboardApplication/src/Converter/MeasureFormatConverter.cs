/*
 * Maps a DataValueFormat to a selector index and back: Currency 0, Number 1, Classify 2.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Converter
{
    public class MeasureFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be a boxed DataValueFormat. Any other member maps to 0 and therefore
            // reads back as Currency.
            switch ((DataValueFormat)value)
            {
                case DataValueFormat.Currency:
                    return 0;
                case DataValueFormat.Number:
                    return 1;
                case DataValueFormat.Classify:
                    return 2;
                default:
                    return 0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be a boxed int. An index outside 0 to 2 falls back to Currency.
            switch ((int)value)
            {
                case 0:
                    return DataValueFormat.Currency;
                case 1:
                    return DataValueFormat.Number;
                case 2:
                    return DataValueFormat.Classify;
                default:
                    return DataValueFormat.Currency;
            }
        }
    }
}
