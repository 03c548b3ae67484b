/*
 * Shows the drop-hint image only for the column axis box, when its data engine has schema fields,
 * the binding culture is en-US, and the active report has no column elements, row elements or
 * calculations.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class DragAndDropImageVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cultureType = "en-US";
            // The converter expects the AxisElementBox itself as the bound value, not one of its
            // properties.
            var element = value as DashboardApplication.Modules.SchemaDesigner.AxisElementBox;
            if (value != null && element != null && element.Name.ToString().Equals("Part_ColumnAxisBox") &&
                element.DataEngine != null && element.DataEngine.OriginalSchemaInfoCollection.Count > 0)
            {
                // Requires the application's main window to be a MainWindow. Any other window type
                // makes the cast give null, and the member access then throws.
                var designerWpf = (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner;
                // Under any culture other than en-US, for example de-DE, the result is Collapsed,
                // even for an empty report.
                if (!culture.Name.Equals(cultureType))
                    return Visibility.Collapsed;
                if (designerWpf != null && designerWpf.CurrentDashboardReport != null)
                {
                    var report = designerWpf.CurrentDashboardReport.ActiveReport;
                    if (report != null &&
                        report.ColumnElements.Count == 0 && report.RowElements.Count == 0 &&
                        report.Calculations.Count == 0)
                    {
                        return Visibility.Visible;
                    }
                }
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
