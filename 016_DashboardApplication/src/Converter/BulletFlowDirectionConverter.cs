/*
 * Maps the bullet gauge scale direction between stored text and FlowDirection in both directions,
 * with localized text kept on the stored side.
 */
using DashboardApplication.Localization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace DashboardApplication.Converter
{


    /// <summary>
    /// Converts the stored direction text to the gauge's FlowDirection. Any value other than
    /// "Forward" or its localized header text becomes Backward.
    /// </summary>
    public class BulletFlowDirectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both the fixed English "Forward" and the localized header text are accepted, because
            // ConvertBack stores the localized text.
            if (value.ToString().Equals("Forward") || value.ToString().Equals(ResourceWrapper.PropertiesWindowHeaderTextScaleDirectionForward))
            {
                return FlowDirection.Forward;
            }
            return FlowDirection.Backward;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The ComboBoxItem content is compared with the fixed English "Forward". The localized
            // text is what gets stored, and Convert recognises it again.
            if ((value as ComboBoxItem).Content.ToString().Equals("Forward"))
            {
                return ResourceWrapper.PropertiesWindowHeaderTextScaleDirectionForward;
            }
            return ResourceWrapper.PropertiesWindowHeaderTextScaleDirectionBackward;
        }
    }
}
