namespace DashboardApplication.Converter
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Data;
    using DashboardApplication.ViewModel;

    /// <summary>
    /// Select field in master filter view model count converter
    /// </summary>
    public class CountVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is tried as either collection type; whichever cast succeeds decides the
            // branch, and anything else falls through to false.
            ObservableCollection<MasterInformation> masterRowCollection = value as ObservableCollection<MasterInformation>;
            ObservableCollection<FilterNameModel> filterColumnsCollection = value as ObservableCollection<FilterNameModel>;

            if (masterRowCollection != null)
            {
                // The null test is redundant inside this branch; the result is true only for a
                // non-empty collection.
                return (masterRowCollection == null || masterRowCollection.Count == 0) ? false : true;
            }

            if (filterColumnsCollection != null)
            {
                return (filterColumnsCollection == null || filterColumnsCollection.Count == 0) ? false : true;
            }

            // Null values and other collection types, including other element types, always give
            // false.
            return false;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
