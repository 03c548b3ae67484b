/*
 * Shows the drill-down action only when the container's selected control supports it: a
 * DashboardEjChart whose type is neither Scatter nor Bubble, a DashboardEjProportionChart, or a
 * DashboardEjTreeMap. Every other case collapses it, including a null value, a value that is not a
 * DashboardControlsContainer, and a container with nothing selected.
 * NormalActionVisibilityConverter runs the same test with the results swapped, so for the same
 * container the two return opposite visibilities.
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
    public class DrillDownActionVisibilityConverter : IValueConverter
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
            // as gives null for a value of any other type, and the next check then leads to
            // Collapsed.
            DashboardControlsContainer dashboardUcContainer = value as DashboardControlsContainer;
            if (dashboardUcContainer != null && dashboardUcContainer.SelectedControl != null) 
            {
                bool isChart = dashboardUcContainer.SelectedControl is DashboardEjChart;
                if (isChart)
                {
                    DashboardEjChart chart = dashboardUcContainer.SelectedControl as DashboardEjChart;
                    // Scatter and Bubble charts are excluded by clearing isChart. The
                    // proportion-chart and tree-map checks still run afterwards.
                    if (chart.ChartType == SeriesType.Scatter || chart.ChartType == SeriesType.Bubble)
                    {
                        isChart = false;
                    }
                }
                bool isProportionchart = dashboardUcContainer.SelectedControl is DashboardEjProportionChart;
                bool isTreeMap = dashboardUcContainer.SelectedControl is DashboardEjTreeMap;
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
            // Returns null instead of throwing, because a Visibility is never turned back into a
            // container.
            return null;
        }
    }
}
