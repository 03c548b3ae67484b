/*
 * Shows the normal action exactly when the drill-down converters hide theirs. The result is
 * Collapsed for a selected DashboardEjChart other than Scatter or Bubble, a
 * DashboardEjProportionChart, or a DashboardEjTreeMap, and Visible in every other case. Because
 * the test is copied rather than shared, any change to which controls support drill-down must be
 * made here as well, or both actions could show or hide at once.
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
    public class NormalActionVisibilityConverter : IValueConverter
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
            // A null value or a non-container becomes null here and skips straight to Visible.
            DashboardControlsContainer dashboardUcContainer = value as DashboardControlsContainer;
            if (dashboardUcContainer != null && dashboardUcContainer.SelectedControl != null)
            {
                bool isChart = dashboardUcContainer.SelectedControl is DashboardEjChart;
                if (isChart)
                {
                    DashboardEjChart chart = dashboardUcContainer.SelectedControl as DashboardEjChart;
                    // A Scatter or Bubble chart is treated like an unsupported control, so the
                    // normal action stays visible for it.
                    if (chart.ChartType == SeriesType.Scatter || chart.ChartType == SeriesType.Bubble)
                    {
                        isChart = false;
                    }
                }
                bool isProportionchart = dashboardUcContainer.SelectedControl is DashboardEjProportionChart;
                bool isTreeMap = dashboardUcContainer.SelectedControl is DashboardEjTreeMap;
                if (isChart || isProportionchart || isTreeMap)
                {
                    // This is the inverse of the drill-down converters: a supporting control hides
                    // the normal action.
                    return Visibility.Collapsed;
                }
            }

            // Also reached when there is no container or no selected control, so the normal action
            // shows by default.
            return Visibility.Visible;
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
            // Returns null instead of throwing, because no container can be rebuilt from a
            // Visibility.
            return null;
        }
    }
}
