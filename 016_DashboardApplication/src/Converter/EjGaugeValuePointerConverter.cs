/*
 * Converts between a gauge needle shape name and the NeedleType enum. Convert turns the bound text
 * into a NeedleType, and any text other than the three names checked becomes Trapezoid.
 * ConvertBack reads the chosen ComboBoxItem's text and returns localized header text, not a
 * NeedleType, so the two directions do not give back the same kind of value.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Syncfusion.Dashboard.JavaScript;

namespace DashboardApplication.Converter
{
    public class EjGaugeValuePointerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The match is exact and case-sensitive, so "arrow" or "Triangle " fall through to
            // Trapezoid. A null value throws on ToString.
            if (value.ToString().Equals("Triangle"))
                return NeedleType.Triangle;
            if (value.ToString().Equals("Arrow"))
                return NeedleType.Arrow;
            if (value.ToString().Equals("Rectangle"))
                return NeedleType.Rectangle;
            return NeedleType.Trapezoid;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a ComboBoxItem; anything else makes this cast throw.
            var comboBoxItem = (ComboBoxItem)value;
            if (comboBoxItem.Content.ToString().Equals("Arrow"))
                return Localization.ResourceWrapper.PropertiesWindowHeaderTextGoalPointerTypeArrow;
            if (comboBoxItem.Content.ToString().Equals("Rectangle"))
                return Localization.ResourceWrapper.PropertiesWindowHeaderTextGoalPointerTypeRectangle;
            if (comboBoxItem.Content.ToString().Equals("Trapezoid"))
                return Localization.ResourceWrapper.PropertiesWindowHeaderTextGoalPointerTypeTrapezoid;
            // Any other content, "Triangle" included, gives the triangle text.
            return Localization.ResourceWrapper.PropertiesWindowHeaderTextGoalPointerTypeTriangle;
        }
    }
}
