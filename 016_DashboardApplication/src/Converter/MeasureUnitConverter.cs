/*
 * Converts a NumberFormat to its name and back. The names match those that
 * EnumDescriptionConverter localizes. Anything unrecognised resolves to Auto in both directions.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Converter
{
    public class MeasureUnitConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-NumberFormat value, including null, shows as "Auto".
            return value is NumberFormat ? value.ToString() : NumberFormat.Auto.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var numberFormat = NumberFormat.Auto;
            // A null or unknown string matches no case, so the Auto default set above is returned.
            // Matching is case-sensitive: "thousands" gives Auto.
            switch (value as string)
            {
                case "Auto":
                    numberFormat = NumberFormat.Auto;
                    break;
                case "Thousands":
                    numberFormat = NumberFormat.Thousands;
                    break;
                case "Ones":
                    numberFormat = NumberFormat.Ones;
                    break;
                case "Lakhs":
                    numberFormat = NumberFormat.Lakhs;
                    break;
                case "Millions":
                    numberFormat = NumberFormat.Millions;
                    break;
                case "Crores":
                    numberFormat = NumberFormat.Crores;
                    break;
                case "Billions":
                    numberFormat = NumberFormat.Billions;
                    break;
            }
            return numberFormat;
        }
    }
}
