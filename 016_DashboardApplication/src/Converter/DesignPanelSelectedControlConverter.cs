using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DashboardApplication.DesignLayout;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Passes the design panel's selected widget to its canvas as the canvas element that is or
    /// frames it; the canvas given as parameter. An element outside the canvas selects nothing.
    /// </summary>
    public class DesignPanelSelectedControlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var element = value as FrameworkElement;
            var canvas = parameter as GridCanvas;
            if (element == null || canvas == null)
            {
                return null;
            }

            return canvas.Children.OfType<FrameworkElement>().FirstOrDefault(i => i == element
                || (i is DashboardControlsContainer && ((DashboardControlsContainer)i).SelectedControl == element));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
