/*
 * Maps a gauge frame type to the matching icon resource from a theme dictionary loaded by pack
 * URI. Seven frame types have icons. Any other value returns null, and ConvertBack returns null as
 * well, so the binding only works in one direction. The keys looked up must match the theme file's
 * entries exactly as written, since the lookup is by string.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace DashboardApplication.Converter
{
    public class GaugeFrameTypeToImageConverter:IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A new dictionary is built from the theme file on every call, so each conversion
            // reads the icons fresh rather than sharing them between calls.
            ResourceDictionary resources = new ResourceDictionary() { Source = new Uri("pack://application:,,,/DashboardControls/Themes/DashboardControls.xaml", UriKind.RelativeOrAbsolute) };

            // The value must be a boxed GaugeFrameType; anything else makes the unboxing cast
            // throw before any lookup.
            switch ((Syncfusion.Dashboard.Base.Serialization.GaugeFrameType)value)
            {
                case Syncfusion.Dashboard.Base.Serialization.GaugeFrameType.FullCircle:
                    return resources["FullCircleIcon"];
                    
                case Syncfusion.Dashboard.Base.Serialization.GaugeFrameType.HalfCircleLeft:
                    // Key strings here are matched literally against the theme dictionary, so
                    // renaming an entry there means changing the string here too.
                    return resources["HalftCircleLeftIcon"];                    
                case Syncfusion.Dashboard.Base.Serialization.GaugeFrameType.HalfCircleRight:
                    return resources["HalfCircleRightIcon"];
                case Syncfusion.Dashboard.Base.Serialization.GaugeFrameType.HalfCircleUp:
                    return resources["HalfCircleUpIcon"];
                case Syncfusion.Dashboard.Base.Serialization.GaugeFrameType.HalfCircleDown:
                    return resources["HalfCircleDownIcon"];
                case Syncfusion.Dashboard.Base.Serialization.GaugeFrameType.RightQuater:
                    return resources["RightQuaterIcon"];
                case Syncfusion.Dashboard.Base.Serialization.GaugeFrameType.LeftQuarter:
                    return resources["LeftQuarterIcon"];
                // Unlisted frame types fall out of the switch and get null, which leaves the image
                // empty.
                default:
                    break;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns null instead of throwing, so a two-way binding pushes nothing back.
            return null;
        }
        #endregion
    }
}
