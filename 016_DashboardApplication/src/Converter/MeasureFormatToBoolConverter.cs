/*
 * Turns a DataValueFormat into a bool that enables an option, with the option named by the
 * converter parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Syncfusion.Dashboard.Base.Data;


namespace DashboardApplication.Converter
{
    public class MeasureFormatToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // "Currency" or "Number" is true only when the format is Currency or Number, so
            // Classify gives false. The parameter must be non-null.
            if (parameter.Equals("Currency") || parameter.Equals("Number"))
            {
                var measureFormat = (DataValueFormat)value;

                if (measureFormat == DataValueFormat.Currency || measureFormat == DataValueFormat.Number)
                    return true;

                return false;
            }

            // "Unit" is true for every format except Classify.
            if (parameter.Equals("Unit"))
            {
                var measureFormat = (DataValueFormat)value;
                if (measureFormat == DataValueFormat.Classify)
                    return false;

                return true;
            }

            // An unknown parameter gives false.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
