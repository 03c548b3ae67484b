/*
 * Collapses the target for eight category names whenever a converter parameter is given, and
 * leaves it visible in every other case.
 */
using System;
using System.Windows.Data;
using System.Windows;
using DashboardApplication.Properties;
using Syncfusion.Windows.Shared;
using Syncfusion.Dashboard.Base.Data;
using System.Windows.Controls;
using System.Globalization;
using System.Timers;
using Syncfusion.Dashboard.Serialization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules;
namespace DashboardApplication.Converter
{
    public class ToolTipToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the parameter's presence matters, not its value, so a null parameter or a null
            // value always gives Visible.
            if (parameter != null && value != null)
            {
                // Matching is exact and case-sensitive, so "deviation" or any other unlisted text
                // stays visible.
                switch (value.ToString())
                {
                    case "Deviation":
                    case "Relationship":
                    case "Comparison":
                    case "Proportion":
                    case "Distribution":
                    case "Filters":
                    case "Composition":
                    case "Miscellaneous":
                        return Visibility.Collapsed;
                }
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back yields an empty string regardless of the input.
            return string.Empty;
        }
    }
}
