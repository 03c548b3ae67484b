/*
 * Turns server-list or data state into Visibility, with the converter parameter choosing the rule.
 * "Error" shows an element when the server list is empty. "DataError" shows it when the value is
 * null, and "FieldData" shows it when the value is not null. Any other parameter shows it when the
 * server list has items.
 */
using System;
using System.Windows.Data;
using DashboardApplication.ViewModel;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// User filter connection convert
    /// </summary>
    public class UserFilterConnectionErrorConverter : IValueConverter
    {
        /// <summary>
        /// Convert method
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>object</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This cast is null whenever the value is not an ObservableCollection of
            // ServerInformation, so the "Error" rule then falls through to the checks below.
            var cAcollection = value as System.Collections.ObjectModel.ObservableCollection<ServerInformation>;
            if (parameter.ToString() == "Error" && cAcollection != null)
            {
                // An empty server collection gives Visible, for example to show a no-connection
                // message. One or more servers gives Collapsed.
                return value == null || cAcollection.Count == 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }

            if (parameter.ToString() == "DataError")
                return value == null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            if (parameter.ToString() == "FieldData")
                return value == null ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            // This is the opposite of "Error": Visible only when the collection exists and has at
            // least one server.
            return value == null || cAcollection.Count == 0 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }
        /// <summary>
        /// Convert Back Method
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>object</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
