/*
 * Resolves the report control named by a DashboardControlsContainer, taking the DashboardDesigner
 * as the converter parameter. It only acts when the designer tab's widgets container is tagged
 * "FromTab". As a side effect, it also selects that control in the container's list box.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using DashboardApplication.DesignLayout;

namespace DashboardApplication.Converter
{
    internal class ContainerSelectedItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var designerRef = parameter as DashboardDesigner;
            if (value is DashboardControlsContainer && designerRef != null)
            {
                var widgetContainer = designerRef.MainWindow.DesignerTab.WidgetsContainer;
                // Any other Tag value, or a missing container, yields null, so nothing is
                // selected.
                if (widgetContainer != null && widgetContainer.Tag != null &&
                    widgetContainer.Tag.Equals("FromTab"))
                {
                    var reference = widgetContainer.ControlsHolderListbox;
                    // In Multiple mode, the existing selection is cleared first so that only the
                    // matched control stays selected.
                    if (reference.SelectionMode == SelectionMode.Multiple)
                    {
                        reference.SelectedItems.Clear();
                        reference.SelectedItems.Add(
                            designerRef.CurrentDashboardReport.Controls.First(
                                i => i.Name.Equals((value as DashboardControlsContainer).ControlName)));
                    }
                    // First throws InvalidOperationException if no control in the current report
                    // has the container's ControlName.
                    return designerRef.CurrentDashboardReport.Controls.First(
                        i => i.Name.Equals((value as DashboardControlsContainer).ControlName));
                }
                else
                    return null;
            }
            else
                return null;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
