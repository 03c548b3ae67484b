/*
 * Decides whether a widget's data element is shown. It yields Visible only when the canvas is
 * draggable, the widget is not a label, and the widget's data is visible; otherwise it yields
 * Collapsed. For image widgets, data visibility comes from the matching image widget in the main
 * window's current dashboard report.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows;
using DashboardApplication.Properties;
using Syncfusion.Windows.Shared;
using Syncfusion.Dashboard.Base.Data;
using System.Windows.Input;
using System.Windows.Controls;
using System.Globalization;
using System.Timers;
using Syncfusion.Dashboard.Serialization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules;
namespace DashboardApplication.Converter
{
    public class DataVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An unset first binding value means the draggable flag is not available yet, so the
            // result falls through to Collapsed.
            if (values[0] != DependencyProperty.UnsetValue)
            {
                bool isDataVisible = false;
                // Widgets other than images always count as having visible data.
                bool isCanvasDraggable = (bool)values[0];
                string widgetType = values[1].ToString();
                if (widgetType == ControlTypeConstants.Image)
                {
                    // If the container item is unset, isDataVisible stays false and the image
                    // widget collapses.
                    if (values[2] != DependencyProperty.UnsetValue)
                    {
                        ContainerItem ImageContainerItem = values[2] as ContainerItem;
                        // Single throws unless exactly one widget in the collection has a key
                        // equal to the container's Name.
                        isDataVisible = (((Application.Current.MainWindow as MainWindow)
                            .DashboardDesigner.CurrentDashboardReport.WidgetCollection.Single(i => i.Key == ImageContainerItem.Name).Value)
                                as DashboardImage).BindDataIsChecked;
                    }
                }
                else
                {
                    isDataVisible = true;
                }

                if (isCanvasDraggable && widgetType != ControlTypeConstants.Label && isDataVisible)
                    return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

}
