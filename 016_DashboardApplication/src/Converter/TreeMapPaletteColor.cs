/*
 * Converts a brush color to a palette index from 0 to 4, and an index back to a brush. Five fixed
 * colors are recognized, and an unknown color or index falls back to index 0 and its color.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace DashboardApplication.Converter
{
    public class TreeMapPaletteColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // WPF's SolidColorBrush text has the form "#AARRGGBB". Removing two characters at
            // position 1 drops the alpha, so "#FF77A7FB" becomes "#77A7FB" and matches case 0. A
            // value that is not a valid color string makes ConvertFromString throw.
            var color = new BrushConverter().ConvertFromString(value.ToString()).ToString().Remove(1, 2);

            switch (color)
            {
                case "#77A7FB": return 0;
                case "#E57368": return 1;
                case "#FBCB43": return 2;
                case "#34B67A": return 3;
                case "#F1AB68": return 4;
                // Colors outside the palette, or the same color with a different alpha, map to
                // index 0.
                default: return 0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The index is compared as text, so a boxed int 3 or the string "3" both match case 3.
            switch (value.ToString())
            {
                case "0": return new BrushConverter().ConvertFromString("#77A7FB");
                case "1": return new BrushConverter().ConvertFromString("#E57368");
                case "2": return new BrushConverter().ConvertFromString("#FBCB43");
                case "3": return new BrushConverter().ConvertFromString("#34B67A");
                case "4": return new BrushConverter().ConvertFromString("#F1AB68");
                default: return new BrushConverter().ConvertFromString("#77A7FB");
            }
        }
    }
}
