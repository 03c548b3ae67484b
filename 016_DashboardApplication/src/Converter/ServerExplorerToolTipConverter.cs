/*
 * Builds the tooltip text for a server explorer node from two bound values, the node kind and a
 * second value. Root and DataIntegrationPlatformServer nodes use fixed localized texts from
 * ResourceWrapper, and every other node shows its second value as text.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using DashboardApplication.DesignLayout.ViewModel;
    using DashboardApplication.Localization;

    /// <summary>
    /// Convert tooltip text
    /// </summary>
    public class ServerExplorerToolTipConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert tooltip text
        /// </summary>
        /// <param name="value">The binding value</param>
        /// <param name="targetType">The target binding type</param>
        /// <param name="parameter">The converter parameter</param>
        /// <param name="culture">The converter culture</param>
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string toolTip = string.Empty;
            // While either binding is still unresolved, the tooltip stays an empty string, so
            // UnsetValue is never cast to ServerNode.
            if (value[0] != DependencyProperty.UnsetValue && value[1] != DependencyProperty.UnsetValue)
            {
                if ((ServerNode)value[0] == ServerNode.Root)
                {
                    // For the two fixed texts the second value is not read at all.
                    toolTip = ResourceWrapper.DashboardServerToolTip;
                }
                else if ((ServerNode)value[0] == ServerNode.DataIntegrationPlatformServer)
                {
                    toolTip = ResourceWrapper.DIPServerToolTip;
                }
                else
                {
                    // Any kind not caught above, including DsServer, Dashboard and Widget nodes,
                    // shows the ToString() of its second value.
                    toolTip = value[1].ToString();
                }
            }
            return toolTip;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
