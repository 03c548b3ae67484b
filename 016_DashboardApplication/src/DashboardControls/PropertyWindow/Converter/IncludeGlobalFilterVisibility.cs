/*
 * Hides a property-window element whose bound header equals the localised global filter panel
 * header text, and shows it for any other header.
 */
using DashboardApplication.Localization;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
namespace DashboardApplication.DashboardControls.PropertyWindow.Converter
{
    public class IncludeGlobalFilterVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws if the bound value is a non-string; a null or empty header yields
            // Visible.
            string header = (string)value;
            if (!string.IsNullOrEmpty(header) && header.Equals(ResourceWrapper.GlobalFilterPanelHeaderText))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }
        public object ConvertBack(object values, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
