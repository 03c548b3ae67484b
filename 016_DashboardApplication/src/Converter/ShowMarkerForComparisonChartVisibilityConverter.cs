/*
 * Decides whether the marker option is shown for a comparison chart: values[0] is the series type
 * and values[1] a flag. It returns Visible for line, stepped line, area, spline and range area
 * series, or whenever the flag is true.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    using Syncfusion.Dashboard.JavaScript.DataVisualization;

    public class ShowMarkerForComparisonChartVisibilityConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // If either value is unset or null, the option stays collapsed.
            if (values[0] != DependencyProperty.UnsetValue && values[0] != null && values[1] != null && values[1] != DependencyProperty.UnsetValue)
            {
                if ((SeriesType)values[0] == SeriesType.Line || (SeriesType)values[0] == SeriesType.SteppedLine
                    || (SeriesType)values[0] == SeriesType.Area || (SeriesType)values[0] == SeriesType.Spline
                    || (SeriesType)values[0] == SeriesType.RangeArea || (bool)values[1])
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
