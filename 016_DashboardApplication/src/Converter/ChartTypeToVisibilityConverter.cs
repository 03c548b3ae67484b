/*
 * Shows or hides an element by chart family. Parameter "BasicType" hides it for the circular types
 * Pie, Doughnut, Pyramid and Funnel, while "CircularType" hides it for every other SeriesType.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
namespace DashboardApplication.Converter
{
    public class ChartTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing throws if value is null or not a SeriesType. With any other parameter, or
            // none, both branches return Visible.
            SeriesType selectedType = (SeriesType)value;
            switch (selectedType)
            {
                case SeriesType.Pie:
                case SeriesType.Doughnut:
                case SeriesType.Pyramid:
                case SeriesType.Funnel:
                    if (parameter != null && parameter.ToString().Equals("BasicType")) { return Visibility.Collapsed; }
                    return Visibility.Visible;
            }
            if (parameter != null && parameter.ToString().Equals("CircularType")) { return Visibility.Collapsed; }
            return Visibility.Visible;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }  
}
