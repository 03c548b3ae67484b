/*
 * Links a report's ContainerItem to the element of the same name on the report's design canvas,
 * and back. The DashboardReport comes in as the converter parameter, and control names are the
 * only key joining the two sides.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DashboardApplication.DesignLayout;

namespace DashboardApplication.Converter
{
    internal class ContainerItemToControlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var resourceId = value as ContainerItem;
            var reportRef = parameter as DashboardReport;

            // A missing report, item or design panel yields null rather than throwing.
            if (reportRef != null && value != null && resourceId != null && reportRef.DesignPanel != null)
            {
                var area = reportRef.DesignPanel.DesignCanvas;
                // Cast requires every canvas child to be a FrameworkElement, since it throws on
                // any other type. When two children share a name, the first one wins.
                if (area != null && area.Children.Cast<FrameworkElement>().Any(i => i.Name == resourceId.Name))
                {
                    var obj = area.Children.Cast<FrameworkElement>().FirstOrDefault(i => i.Name == resourceId.Name);
                    if (obj != null)
                        return obj;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Reverses Convert by looking up the element's Name in the report's Controls.
            var frameworkElement = value as FrameworkElement;

            if (value != null && frameworkElement != null)
            {
                string controlName = frameworkElement.Name;
                // The parameter must be a DashboardReport, because designerRef is used without a
                // null check.
                var designerRef = parameter as DashboardReport;
                var designCanvas = designerRef.Controls;

                if (designCanvas != null)
                {
                    return designCanvas.FirstOrDefault(i => i.Name == controlName);
                }
            }

            return null;
        }
    }
}
