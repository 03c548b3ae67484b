namespace DashboardApplication.ChildWindows.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// Converter for converting visibility of cloud connection.
    /// </summary>
    public class CloudConnectionVisibility : IMultiValueConverter
    {
        /// <summary>
        /// Convert the object array into object.
        /// </summary>
        /// <param name="values">The object array to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The cultune language details.</param>
        /// <returns>Returns the converted object.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The bindings are read by index: 0 and 1 are booleans, 2 the provider type, 3 the
            // ODBC DBMS type, 4 a visibility. Any unset binding hides the option.
            if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue && values[4] != DependencyProperty.UnsetValue && values[3] != DependencyProperty.UnsetValue)
            {
                // The first flag must be true, the second false, and the related element visible
                // before the provider type is checked at all.
                if ((bool)values[0] && !(bool)values[1] && (Visibility)values[4] == Visibility.Visible)
                {
                    // Only CSV and file sources, or ODBC with the ExcelWithPSUOW DBMS type, show
                    // cloud options; the DBMS type is read only for ODBC.
                    if ((ConnectionProviderType)values[2] == ConnectionProviderType.SyncfusionCSV || (ConnectionProviderType)values[2] == ConnectionProviderType.FileDataSource || (((ConnectionProviderType)values[2] == ConnectionProviderType.Odbc) && (OdbcDbmsType)values[3] == OdbcDbmsType.ExcelWithPSUOW))
                    {
                        return Visibility.Visible;
                    }
                }
            }

            // Every other combination, including unset bindings, collapses the option.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Convert the object into object array.
        /// </summary>
        /// <param name="value">The value to convert back.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture details.</param>
        /// <returns>Returns the converted object array.</returns>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
