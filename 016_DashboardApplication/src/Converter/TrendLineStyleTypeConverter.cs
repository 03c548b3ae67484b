/*
 * Maps a TrendLineStyleType to a line-style resource from the dashboard controls theme dictionary.
 * Each call loads that dictionary from its pack URI and returns the entry stored under the key for
 * the style. Enum values without a case, and ConvertBack, give null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Converter
{
    public class TrendLineStyleTypeConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws on ToString. The check only skips the lookup when ToString
            // returns an empty string.
            if (!string.IsNullOrEmpty(value.ToString()))
            {
                // The dictionary is built on every call, so each conversion loads the theme file
                // from the application's resources.
                ResourceDictionary resourceDictionary = new ResourceDictionary { Source = new Uri("pack://application:,,,/DashboardControls/Themes/DashboardControls.xaml", UriKind.RelativeOrAbsolute) };
                // The value must be a boxed TrendLineStyleType, or this cast throws.
                switch (((TrendLineStyleType)value))
                {
                    case TrendLineStyleType.Solid:
                        {
                            // The indexer returns null when the theme does not define the key, so
                            // a renamed resource shows no line rather than failing.
                            return resourceDictionary["line_solid"];
                        }
                    case TrendLineStyleType.Dot:
                        {
                            return resourceDictionary["line_dot"];

                        }
                    case TrendLineStyleType.Dash:
                        {
                            return resourceDictionary["line_dash"];
                        }
                    case TrendLineStyleType.DotDash:
                        {
                            return resourceDictionary["line_dotdash"];
                        }
                    case TrendLineStyleType.LongDash:
                        {
                            return resourceDictionary["line_longdash"];
                        }
                    case TrendLineStyleType.LongDashDotDot:
                        {
                            return resourceDictionary["line_longdashdotdot"];
                        }
                    
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // No reverse mapping exists; the source receives null.
            return null;  
        }
    }
}
