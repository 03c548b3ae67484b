using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.DataConnection.Converter
{
    /// <summary>
    /// This class is used to decide whether the export all button is shown.
    /// </summary>
    public class ExportAllButtonVisibilityConverter : IMultiValueConverter
    {
        /// <summary>
        /// This method combines the editing mode, renaming state and visibility into a flag
        /// </summary>
        /// <param name="value">Editing mode, renaming state and visibility</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <returns>True when in editing mode, not renaming and the visibility is collapsed</returns>
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {

            // Bindings can deliver null or UnsetValue before all sources resolve; returning false
            // then avoids an invalid cast.
            if (value[0] != null && value[0] != DependencyProperty.UnsetValue && value[1] != null && value[1] != DependencyProperty.UnsetValue && value[2] != null && value[2] != DependencyProperty.UnsetValue)
            {
                bool isEditingMode = (bool)value[0];
                bool isRenaming = (bool)value[1];
                Visibility visibility = (Visibility)value[2];
                // Example: editing true, renaming false, Collapsed gives true; Visible or renaming
                // gives false.
                return isEditingMode && !isRenaming && visibility == Visibility.Collapsed;
            }
            return false;
        }
        /// <summary>
        /// One-way binding only.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
