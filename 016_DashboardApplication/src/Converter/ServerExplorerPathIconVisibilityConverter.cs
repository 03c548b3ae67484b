/*
 * Decides whether the icon of a server explorer path link is shown for a ServerNode kind. Root,
 * the server and container kinds, DataFlow, Connection and Files are visible, while Dashboard,
 * Datasource, Widget and File are collapsed.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using DashboardApplication.DesignLayout.ViewModel;

    /// <summary>
    /// Convert path link visibility
    /// </summary>
    public class ServerExplorerPathIconVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert path link visibility from viewmodel
        /// </summary>
        /// <param name="value">The binding value</param>
        /// <param name="targetType">The target binding type</param>
        /// <param name="parameter">The converter parameter</param>
        /// <param name="culture">The converter culture</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value returns null rather than a Visibility, and so does any kind that is not
            // listed in these branches.
            if (value != null)
            {
                // Each branch casts the value to ServerNode, so the bound value must be that enum.
                if ((ServerNode)value == ServerNode.Root)
                {
                    return Visibility.Visible;
                }
                else if ((ServerNode)value == ServerNode.DsServer || (ServerNode)value == ServerNode.DIPServer)
                {
                    return Visibility.Visible;
                }
                else if ((ServerNode)value == ServerNode.Dashboards || (ServerNode)value == ServerNode.Categories)
                {
                    return Visibility.Visible;
                }
                else if ((ServerNode)value == ServerNode.Dashboard)
                {
                    return Visibility.Collapsed;
                }
                else if ((ServerNode)value == ServerNode.DataSources)
                {
                    return Visibility.Visible;
                }
                else if ((ServerNode)value == ServerNode.Datasource)
                {
                    return Visibility.Collapsed;
                }
                else if ((ServerNode)value == ServerNode.Widgets)
                {
                    return Visibility.Visible;
                }
                else if ((ServerNode)value == ServerNode.Widget)
                {
                    return Visibility.Collapsed;
                }
                else if ((ServerNode)value == ServerNode.DataIntegrationPlatformServer)
                {
                    return Visibility.Visible;
                }
                else if ((ServerNode)value == ServerNode.DataFlow)
                {
                    return Visibility.Visible;
                }
                else if ((ServerNode)value == ServerNode.Connection)
                {
                    return Visibility.Visible;
                }
                else if ((ServerNode)value == ServerNode.Files)
                {
                    return Visibility.Visible;
                }
                else if ((ServerNode)value == ServerNode.File)
                {
                    return Visibility.Collapsed;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
