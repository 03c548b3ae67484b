namespace DashboardApplication.Converter
{
    using System;
    using System.ServiceProcess;
    using System.Windows;
    using System.Windows.Data;
    using DashboardApplication.ViewModel;

    /// <summary>
    /// Visibility convertor for service
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert method for the binding
        /// </summary>
        /// <param name="value">The binding value</param>
        /// <param name="targetType">The target binding type</param>
        /// <param name="parameter">The converter parameter</param>
        /// <param name="culture">The converter culture</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Service state takes priority: with the service found, "Running" and "Stopped" ignore
            // the bound value entirely.
            string param = parameter as string;
            // The service is looked up on every conversion, so visibility reflects its state at
            // binding time only.
            ServiceController controller = PreviewSettingsWindowViewModel.GetService("Syncfusion Dashboard Service");

            if (controller != null && param != null)
            {
                if (param == "Running")
                {
                    return controller.Status == ServiceControllerStatus.Running ? Visibility.Visible : Visibility.Collapsed;
                }
                else if (param == "Stopped")
                {
                    return controller.Status == ServiceControllerStatus.Stopped ? Visibility.Visible : Visibility.Collapsed;
                }
            }

            // Also reached when the service is missing or the parameter is not a string; "Install"
            // inverts the bound boolean, any other parameter passes it through. The value is
            // unboxed, so a non-bool throws.
            if (param == "Install")
            {
                return (bool)value ? Visibility.Collapsed : Visibility.Visible;
            }
            else
            {
                return (bool)value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Convert back method for the binding
        /// </summary>
        /// <param name="value">The binding value</param>
        /// <param name="targetType">The target binding type</param>
        /// <param name="parameter">The converter parameter</param>
        /// <param name="culture">The converter culture</param>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Mirrors the forward bool mapping but returns a Visibility, not a bool.
            return (string)parameter == "Install" ? ((bool)value ? Visibility.Collapsed : Visibility.Visible) : ((bool)value ? Visibility.Visible : Visibility.Collapsed);
        }
    }
}
