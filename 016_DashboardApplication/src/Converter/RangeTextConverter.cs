/*
 * Picks the label for one of two gauge ranges from an int flag and a "first" or "second"
 * parameter. Flag 1 labels the first range danger and the second safe, and flag 0 swaps them. Any
 * other flag or parameter gives an empty string.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using DashboardApplication.Localization;


namespace DashboardApplication.Converter
{
    public class RangeTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter must not be null, because ToString is called before the value is
            // checked.
            string rangeProp = parameter.ToString();

            if (value != null)
            {
                // The value is unboxed as int, so a boxed long, double or string throws
                // InvalidCastException rather than falling through.
                if ((int)value == 1 && rangeProp.Equals("first"))
                {
                    return ResourceWrapper.PropertiesWindowHeaderTextDangerStroke;
                }
                else if ((int)value == 1 && rangeProp.Equals("second"))
                {
                    return ResourceWrapper.PropertiesWindowHeaderTextSafeStroke;
                }
                else if ((int)value == 0 && rangeProp.Equals("first"))
                {
                   return ResourceWrapper.PropertiesWindowHeaderTextSafeStroke;
    
                }
                else if ((int)value == 0 && rangeProp.Equals("second"))
                {
                   return ResourceWrapper.PropertiesWindowHeaderTextDangerStroke;
                    
                }

                {
                    // Reached for a flag other than 0 or 1, such as 2, or for a parameter other
                    // than "first" or "second".
                    return string.Empty;
                }
            }

            return string.Empty;
        }

        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Nothing is written back to the source; an empty string is returned whatever the
            // input.
            return string.Empty;
        }
    }
}
