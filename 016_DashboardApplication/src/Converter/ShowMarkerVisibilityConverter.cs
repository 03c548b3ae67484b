namespace DashboardApplication.Converter
{
    #region Namespaces

    using System;
    using System.Windows;
    using System.Windows.Data;

    using Syncfusion.Dashboard.JavaScript.DataVisualization;

    #endregion

    /// <summary>
    /// Converter to show marker visibility.
    /// </summary>
    public class ShowMarkerVisibilityConverter : IValueConverter
    {
        #region Implementation

        #region IValueConverter Members

        /// <summary>
        /// To show the marker by converting series type enum into visibility enum.
        /// </summary>
        /// <param name="value">The Value</param>
        /// <param name="targetType">The Target Type</param>
        /// <param name="parameter">The Parameter</param>
        /// <param name="culture">The Culture</param>
        /// <returns>The converted Value</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != DependencyProperty.UnsetValue && value != null)
            {
                // Unlike the comparison chart converter, this one also includes SplineArea.
                var chartType = (SeriesType)value;

                if (chartType == SeriesType.Line || chartType == SeriesType.SteppedLine
                    || chartType == SeriesType.Area || chartType == SeriesType.Spline
                    || chartType == SeriesType.RangeArea || chartType == SeriesType.SplineArea)
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        /// <summary>
        /// Ultimately not supported as previously developed. 
        /// </summary>
        /// <param name="value">The Value</param>
        /// <param name="targetType">The Target Type</param>
        /// <param name="parameter">The Parameter</param>
        /// <param name="culture">The Culture</param>
        /// <returns>Not Supported</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        #endregion
    }
}
