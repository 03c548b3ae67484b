namespace DashboardApplication.Converter
{
    #region Namespaces

    using System;
    using System.Windows;
    using System.Windows.Data;

    using DashboardApplication.Modules.Controls;

    using Syncfusion.Dashboard.JavaScript.DataVisualization;

    #endregion

    /// <summary>
    /// Represents the converter to convert plot axis chart type into visibility.
    /// </summary>
    public class PlotAxisChartTypeToVisibilityConverter : IMultiValueConverter
    {
        // For certain charts plot axis type can't be changed.This implementation
        // will convert current chart type into visibility.

        #region Implementation

        #region IMultiValueConverter Members

        /// <summary>
        /// To convert the chart into visibilty.
        /// </summary>
        /// <param name="values">The values</param>
        /// <param name="targetType">The Target Type</param>
        /// <param name="parameter">The Parameter</param>
        /// <param name="culture">The Culture</param>
        /// <returns>The Visibility</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The three values are expected in this order: the series type, a flag that collapses
            // the control, and a flag that can force it visible.
            if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue)
            {
                var type = (SeriesType)values[0];
                switch (type)
                {
                    case SeriesType.Bar:
                    // Bar and HorizontalArea skip the forcing flag and are decided by the collapse
                    // flag alone.
                    case SeriesType.HorizontalArea:
                        break;
                    default:
                        // For the remaining types, the third flag shows the control regardless of
                        // the second. The full-stacked types are excluded from this and fall to
                        // the second flag.
                        if (type != SeriesType.FullReverseStacked && type != SeriesType.FullStacked
                            && (bool)values[2])
                        {
                            return Visibility.Visible;
                        }

                        break;
                }

                if ((bool)values[1])
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }

            // The control stays hidden until all three bindings have resolved.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Ultimately not supported as previously developed.
        /// </summary>
        /// <param name="value">The values</param>
        /// <param name="targetTypes">The target types</param>
        /// <param name="parameter">The parameter</param>
        /// <param name="culture">The culture</param>
        /// <returns>Not Supported</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        #endregion
    }
}
