using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// A widget frame's corner radius, kept as one number in its label settings.
    /// </summary>
    public class DoubleToCornerRadiusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new CornerRadius(value is double ? (double)value : System.Convert.ToDouble(value ?? 0d, CultureInfo.InvariantCulture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is CornerRadius ? ((CornerRadius)value).TopLeft : 0d;
        }
    }

    /// <summary>
    /// Bold titles, kept as a flag in the label settings.
    /// </summary>
    public class BooleanToFontWeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? FontWeights.Bold : FontWeights.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is FontWeight && (FontWeight)value == FontWeights.Bold;
        }
    }

    /// <summary>
    /// Italic titles, kept as a flag in the label settings.
    /// </summary>
    public class BoolenToFontStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? FontStyles.Italic : FontStyles.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is FontStyle && (FontStyle)value == FontStyles.Italic;
        }
    }

    /// <summary>
    /// A title colour, kept as "#AARRGGBB" in the label settings, as a brush.
    /// </summary>
    public class StringToSolidColorBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            return string.IsNullOrEmpty(text) ? DependencyProperty.UnsetValue : new SolidColorBrush((Color)ColorConverter.ConvertFromString(text));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var brush = value as SolidColorBrush;
            return brush != null ? brush.Color.ToString(CultureInfo.InvariantCulture) : null;
        }
    }

    /// <summary>
    /// A title background, kept as "#AARRGGBB" in the label settings, as a colour.
    /// </summary>
    public class StringToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            return string.IsNullOrEmpty(text) ? DependencyProperty.UnsetValue : ColorConverter.ConvertFromString(text);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Color ? ((Color)value).ToString(CultureInfo.InvariantCulture) : null;
        }
    }
}
