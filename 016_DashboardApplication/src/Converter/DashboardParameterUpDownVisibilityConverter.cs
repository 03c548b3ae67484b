/*
 * Decides, from two integer bindings and a string parameter, whether an edit/delete, move-up or
 * move-down control applies, returning a boxed bool; values[0] is compared as an item count and
 * values[1] as a position in that list.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Server.Base.Encryption;

namespace DashboardApplication.Converter
{
    public class DashboardParameterUpDownVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = parameter as string;
            if (values[0] != System.Windows.DependencyProperty.UnsetValue)
            {
                if ((int)values[0] != 0 || (values[1] != System.Windows.DependencyProperty.UnsetValue && (int)values[1] != -1))
                {
                    if (str != null)
                    {
                        if (str == "editDelete") return true;
                        if (values[1] == System.Windows.DependencyProperty.UnsetValue) return false;
                        int index = (int)values[1];
                        // Example with three items: position 0 gives true only for "Down",
                        // position 2 only for "Up", position 1 for any non-null parameter; a
                        // single item gives false.
                        return (int)values[0] != 1 && (index == 0 ? str == "Down" : index == (int)values[0] - 1 ? str == "Up" : true);
                    }
                }
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
