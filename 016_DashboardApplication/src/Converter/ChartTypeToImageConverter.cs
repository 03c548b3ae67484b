/*
 * Maps a ChartType value to an icon resource for a one-way WPF binding. Each Convert call loads
 * the DashboardControls theme dictionary from its pack URI and looks up a key built from the chart
 * type's name, so ChartType.Column gives the ColumnIcon entry. ConvertBack yields null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Converter
{
    public class ChartTypeToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The dictionary is created inside Convert, so the theme XAML is loaded again on every
            // conversion instead of being kept between calls.
            var dict = new ResourceDictionary
                           {
                               Source =
                                   new Uri("pack://application:,,,/DashboardControls/Themes/DashboardControls.xaml",
                                           UriKind.RelativeOrAbsolute)
                           };
            // The unboxing cast needs a boxed ChartType: a null or differently typed value throws
            // here rather than reaching the default branch.
            switch ((ChartType)value)
            {
                case ChartType.Column:
                    return dict["ColumnIcon"];
                case ChartType.Area:
                    return dict["AreaIcon"];
                case ChartType.Bar:
                    return dict["BarIcon"];
                case ChartType.Line:
                    return dict["LineIcon"];
                case ChartType.Pie:
                    return dict["PieIcon"];
                case ChartType.SplineArea:
                    return dict["SplineAreaIcon"];
                case ChartType.Scatter:
                    return dict["ScatterIcon"];
                case ChartType.Funnel:
                    return dict["FunnelIcon"];
                case ChartType.Pyramid:
                    return dict["PyramidIcon"];
                case ChartType.Doughnut:
                    return dict["DoughnutIcon"];
                // Any chart type without a listed icon key yields null.
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
