/*
 * Maps tick position text to the bullet gauge's TickPosition and maps a chosen ComboBoxItem back
 * to localized text.
 */
using DashboardApplication.Localization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class BulletTickPositionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Matching is exact and case-sensitive, so any text other than "Above" or "Below"
            // yields Cross.
            if (value.ToString().Equals("Above"))
            {
                return TickPosition.Above;
            }
            else if (value.ToString().Equals("Below"))
            {
                return TickPosition.Below;
            }

            return TickPosition.Cross;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The item content is compared with fixed English names. Above and Below map to the
            // label placement texts, and anything else maps to the localized Cross text.
            var data = (ComboBoxItem)value;
            if (data.Content.ToString().Equals("Above"))
            {
                return ResourceWrapper.PropertiesWindowHeaderTextLabelPlacementAbove;
            }
            else if (data.Content.ToString().Equals("Below"))
            {
                return ResourceWrapper.PropertiesWindowHeaderTextLabelPlacementBelow;
            }
            return ResourceWrapper.PropertiesWindowHeaderTextTickPositionCross;
        }
    }
}
