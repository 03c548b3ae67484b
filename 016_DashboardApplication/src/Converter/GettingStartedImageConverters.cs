/*
 * Picks content for the getting-started screen from a slash-separated converter parameter. When
 * the first part is "image", the second part, "normal" or "over", selects a thumbnail bitmap.
 * Otherwise the bound value's text picks one of four fixed captions. Unmatched input returns null.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows;

namespace DashboardApplication.Converter
{
    public class GettingStartedImageConverters : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter must not be null. For "image/over", the split gives ["image", "over"].
            // A bare "image" has no second part, so strings[1] throws.
            String[] strings = parameter.ToString().Split('/');
            if (strings[0].Equals("image"))
            {
                if (strings[1].Equals("normal"))
                {
                    // A relative URI, resolved against the application when the bitmap loads.
                    return new BitmapImage(new Uri(@"\Image\FirstThumbnail_Normal.png", UriKind.RelativeOrAbsolute));
                }
                else if (strings[1].Equals("over"))
                {
                    return new BitmapImage(new Uri(@"\Image\FirstThumbnail_Over.png", UriKind.RelativeOrAbsolute));
                }
            }
            else
            {
                // The value must be non-null here. Its text must equal a case exactly, including
                // capitals, or the method falls through to null.
                switch (value.ToString())
                {
                    case "Create":
                        return "Create a Stunning Dashboard in 5 minutes";
                    case "Collaborate":
                        return "Collaborate & Share with people inside your organisation";
                    case "Publish":
                        return "Publish right from your desktop";
                    case "Export":
                        return "Export Datasource & Widgets and reuse them as needed";
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only.
            throw new NotImplementedException();
        }

        #endregion
    }
}
