/*
 * Decides whether a drill-down chart property editor is shown, from the chart's SeriesType and an
 * optional string tag passed as the converter parameter. Funnel and Pyramid charts show only the
 * "DataLabel" editor. Every other series type hides "DataLabel", and hides "Bar" only for Network.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Syncfusion.Dashboard.JavaScript.DataVisualization;

namespace DashboardApplication.Converter
{
    public class DrillChartTypeToVisibilityConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed SeriesType; any other type makes this cast throw.
            var seriesType = (SeriesType)value;
            if (seriesType == SeriesType.Funnel || seriesType == SeriesType.Pyramid)
            {
                // Only the "DataLabel" editor is visible for these two types, and a null parameter
                // is collapsed.
                if (parameter != null && parameter.ToString().Equals("DataLabel"))
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
            // For every other series type the "DataLabel" editor is hidden, the reverse of the
            // Funnel and Pyramid branch.
            if (parameter != null && parameter.ToString().Equals("DataLabel"))
                return Visibility.Collapsed;
            // A binding with no parameter always shows the element, so the Network check below is
            // never reached with a null parameter.
            if (parameter == null)
                return Visibility.Visible;
            // For example, Network with "Bar" gives Collapsed, while Network with "Legend" or Line
            // with "Bar" gives Visible.
            if (seriesType == SeriesType.Network && parameter.ToString().Equals("Bar"))
                return Visibility.Collapsed;
            return Visibility.Visible;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way, so converting back is refused.
            throw new NotSupportedException();
        }

    }
}
