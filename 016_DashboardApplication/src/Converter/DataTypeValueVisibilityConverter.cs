/*
 * Decides which value editor is shown for a parameter type name. The value is the type name and
 * the parameter names the editor: "Boolean", "Date" or "String". Each type name group shows
 * exactly one editor and hides the others.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class DataTypeValueVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // When either input is null, the method skips the checks and returns Visible, so every
            // editor shows.
            if (value != null && parameter != null)
            {
                // "Bit" shows only the Boolean editor.
                if (System.Convert.ToString(value, CultureInfo.InvariantCulture) == "Bit")
                {
                    if (System.Convert.ToString(parameter, CultureInfo.InvariantCulture) == "Boolean")
                        return Visibility.Visible;
                }
                else if (System.Convert.ToString(value, CultureInfo.InvariantCulture) == "Date")
                {
                    if (System.Convert.ToString(parameter, CultureInfo.InvariantCulture) == "Date")
                        return Visibility.Visible;
                }
                else if (System.Convert.ToString(value, CultureInfo.InvariantCulture) == "String" || System.Convert.ToString(value, CultureInfo.InvariantCulture) == "int" || System.Convert.ToString(value, CultureInfo.InvariantCulture) == "Int32" || System.Convert.ToString(value, CultureInfo.InvariantCulture) == "Int64" || System.Convert.ToString(value, CultureInfo.InvariantCulture) == "Int16" || System.Convert.ToString(value, CultureInfo.InvariantCulture) == "Double" || System.Convert.ToString(value, CultureInfo.InvariantCulture) =="float" || System.Convert.ToString(value, CultureInfo.InvariantCulture) =="Guid")
                {
                    if (System.Convert.ToString(parameter, CultureInfo.InvariantCulture) == "String")
                        return Visibility.Visible;
                }
                // An unknown type name, or a group whose editor is not the one named, hides the
                // element.
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // Binding back is not supported and throws.
            throw new NotSupportedException();
        }
    }
}
