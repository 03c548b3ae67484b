/*
 * Applies, with code identical to DrillDownActionVisibilityConverter, the rule that decides
 * whether the drill-down option appears. The result is Visible for a selected DashboardEjChart
 * other than Scatter or Bubble, a DashboardEjProportionChart, or a DashboardEjTreeMap. It is
 * Collapsed for anything else, including a missing container or a missing selection. Keeping both
 * classes in step matters, since a change to one does not carry over to the other.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Modules.Controls;
    using Syncfusion.Dashboard.JavaScript.DataVisualization;

    /// <summary>
    /// Get IsDrillThrough Action Visibility.
    /// </summary>
    public class DrillDownActionVisibilityConverterForCheckbox : IValueConverter
    {
        /// <summary>
        /// Convert to visibility and collpased.
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="targetType">Target Type</param>
        /// <param name="parameter">Parameter</param>
        /// <param name="culture">Culture</param>
        /// <returns>Returns Visibility</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a DashboardControlsContainer, including null, becomes null
            // here and ends as Collapsed.
            DashboardControlsContainer dashboardUcContainer = value as DashboardControlsContainer;
            if (dashboardUcContainer != null && dashboardUcContainer.SelectedControl != null) 
            {
                bool isChart = dashboardUcContainer.SelectedControl is DashboardEjChart;
                if (isChart)
                {
                    DashboardEjChart chart = dashboardUcContainer.SelectedControl as DashboardEjChart;
                    // The is test above guarantees that chart is non-null. Its ChartType alone
                    // decides whether a chart counts, and Scatter or Bubble removes it.
                    if (chart.ChartType == SeriesType.Scatter || chart.ChartType == SeriesType.Bubble)
                    {
                        isChart = false;
                    }
                }
                bool isProportionchart = dashboardUcContainer.SelectedControl is DashboardEjProportionChart;
                bool isTreeMap = dashboardUcContainer.SelectedControl is DashboardEjTreeMap;
                // Any one of the three flags is enough to show the option.
                if (isChart || isProportionchart || isTreeMap)
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        /// <summary>
        /// Convert Back.
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="targetType">Target Type</param>
        /// <param name="parameter">Parameter</param>
        /// <param name="culture">Culture</param>
        /// <returns>Returns null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns null rather than throwing NotSupportedException, so a reverse conversion
            // quietly produces no container.
            return null;
        }
    }
}
