/*
 * Maps each SeriesType to its localized chart-type name for display, and maps a selected name back
 * to a SeriesType, so the two private lookups must stay in step. Convert and ConvertBack only
 * check the value's type and then delegate to the matching lookup. Both lookups cover the same
 * eighteen types and both fall back to Column. As a result, an unknown enum value or an unmatched
 * string always ends as Column after a round trip.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Globalization;
    using Syncfusion.Dashboard.JavaScript.DataVisualization;
    using System.Windows.Data;
    using DashboardApplication.Localization;

    /// <summary>
    /// Convert ChartType to String value and vice versa
    /// </summary>
    public class ChartTypeEnumToStringConverter : IValueConverter
    {
        /// <summary>
        /// Convert SeriesType to ChartType string to display in PropertyGrid
        /// </summary>
        /// <param name="value">Selected SeriesType</param>
        /// <param name="targetType">Target Type</param>
        /// <param name="parameter">Converter parameter</param>
        /// <param name="culture">Culture</param>
        /// <returns>Chart will be returned</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The is test also rejects null, which then yields null instead of a name.
            if (value is SeriesType)
            {
                return GetChartTypeAsStringFromEnum((SeriesType)value);
            }
            return null;
        }

        /// <summary>
        /// Convert PropertyGrid string to SeriesType ChartType
        /// </summary>
        /// <param name="value">Selected string</param>
        /// <param name="targetType">TargetType</param>
        /// <param name="parameter">Converter parameter</param>
        /// <param name="culture">Culture</param>
        /// <returns>Selected ChartType will be returned</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only strings are converted. A null or any other type of value yields null rather
            // than a SeriesType.
            if (value is string)
            {
                return GetChartTypeAsEnumFromString(value.ToString());
            }
            return null;
        }

        /// <summary>
        /// Get ChartType from string
        /// </summary>
        /// <param name="seriesType">series type</param>
        /// <returns>SeriesType will be returned</returns>
        private static SeriesType GetChartTypeAsEnumFromString(string seriesType)
        {
            // Each test uses string ==, an exact, case-sensitive ordinal comparison against the
            // current localized resource text. The tests run in this order and the first match
            // returns, so if two resources held the same text, the earlier type would win.
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeColumn)
            {
                return SeriesType.Column;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeBar)
            {
                return SeriesType.Bar;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeLine)
            {
                return SeriesType.Line;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeArea)
            {
                return SeriesType.Area;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeSpline)
            {
                return SeriesType.Spline;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeSplineArea)
            {
                return SeriesType.SplineArea;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeScatter)
            {
                return SeriesType.Scatter;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeBubble)
            {
                return SeriesType.Bubble;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeStackingColumn)
            {
                return SeriesType.StackingColumn;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeStackingBar)
            {
                return SeriesType.StackingBar;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeStackingArea)
            {
                return SeriesType.StackingArea;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeStackedColoumn100)
            {
                return SeriesType.StackedColumn100;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeStackedBar100)
            {
                return SeriesType.StackedBar100;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeStackedArea100)
            {
                return SeriesType.StackedArea100;
            }
            // The circular types Pie, Doughnut, Pyramid and Funnel are matched too, so their names
            // also convert back to the right SeriesType.
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypePie)
            {
                return SeriesType.Pie;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeDoughnut)
            {
                return SeriesType.Doughnut;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypePyramid)
            {
                return SeriesType.Pyramid;
            }
            if (seriesType == ResourceWrapper.PropertiesWindowChartTypeFunnel)
            {
                return SeriesType.Funnel;
            }
            // A string that matches none of the names, for example text that differs from the
            // current resources, falls back to Column instead of failing.
            return SeriesType.Column;
        }

        /// <summary>
        /// Get string from ChartType
        /// </summary>
        /// <param name="seriesType">SeriesType</param>
        /// <returns>ChartType string will be returned</returns>
        private static string GetChartTypeAsStringFromEnum(SeriesType seriesType)
        {
            // Example: SeriesType.StackedBar100 returns the PropertiesWindowChartTypeStackedBar100
            // text, which GetChartTypeAsEnumFromString maps back to StackedBar100, so every listed
            // type survives a round trip.
            switch (seriesType)
            {
                case SeriesType.Column:
                    return ResourceWrapper.PropertiesWindowChartTypeColumn;
                case SeriesType.Bar:
                    return ResourceWrapper.PropertiesWindowChartTypeBar;
                case SeriesType.Line:
                    return ResourceWrapper.PropertiesWindowChartTypeLine;
                case SeriesType.Area:
                    return ResourceWrapper.PropertiesWindowChartTypeArea;
                case SeriesType.Spline:
                    return ResourceWrapper.PropertiesWindowChartTypeSpline;
                case SeriesType.SplineArea:
                    return ResourceWrapper.PropertiesWindowChartTypeSplineArea;
                case SeriesType.Scatter:
                    return ResourceWrapper.PropertiesWindowChartTypeScatter;
                case SeriesType.Bubble:
                    return ResourceWrapper.PropertiesWindowChartTypeBubble;
                case SeriesType.StackingColumn:
                    return ResourceWrapper.PropertiesWindowChartTypeStackingColumn;
                case SeriesType.StackingBar:
                    return ResourceWrapper.PropertiesWindowChartTypeStackingBar;
                case SeriesType.StackingArea:
                    return ResourceWrapper.PropertiesWindowChartTypeStackingArea;
                case SeriesType.StackedColumn100:
                    return ResourceWrapper.PropertiesWindowChartTypeStackedColoumn100;
                case SeriesType.StackedBar100:
                    return ResourceWrapper.PropertiesWindowChartTypeStackedBar100;
                case SeriesType.StackedArea100:
                    return ResourceWrapper.PropertiesWindowChartTypeStackedArea100;
                case SeriesType.Pie:
                    return ResourceWrapper.PropertiesWindowChartTypePie;
                case SeriesType.Doughnut:
                    return ResourceWrapper.PropertiesWindowChartTypeDoughnut;
                case SeriesType.Pyramid:
                    return ResourceWrapper.PropertiesWindowChartTypePyramid;
                case SeriesType.Funnel:
                    return ResourceWrapper.PropertiesWindowChartTypeFunnel;
                // A SeriesType value not listed above is shown as the Column name. Converting that
                // name back yields Column, so such a type is not preserved if the name is written
                // back.
                default:
                    return ResourceWrapper.PropertiesWindowChartTypeColumn;
            }
        }
    }
}
