/*
 * Looks up the resource for a ServerNode kind in the DashboardControls theme dictionary and
 * returns it for the binding. A null value, or a kind without a branch here, returns null.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using DashboardApplication.DesignLayout.ViewModel;
    using Syncfusion.Dashboard.Base;

    /// <summary>
    /// Convert path link data
    /// </summary>
    public class ServerExplorerPathDataConverter : IValueConverter
    {
        /// <summary>
        /// Convert path link data from viewmodel
        /// </summary>
        /// <param name="value">The binding value</param>
        /// <param name="targetType">The target binding type</param>
        /// <param name="parameter">The converter parameter</param>
        /// <param name="culture">The converter culture</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A new ResourceDictionary is built and its Source is set on every conversion, so the
            // theme file is loaded again for each bound node instead of being shared across nodes.
            ResourceDictionary resource = new ResourceDictionary();
            // The pack URI points at DashboardControls.xaml in the DashboardControls assembly, and
            // every key looked up below must exist in it, because the dictionary indexer returns
            // null for a missing key.
            resource.Source = new System.Uri("pack://application:,,,/DashboardControls/Themes/DashboardControls.xaml", UriKind.RelativeOrAbsolute);

            if (value != null)
            {
                // Each branch casts the value to ServerNode again, so a non-null value of any
                // other type fails at the first cast.
                if ((ServerNode)value == ServerNode.Root)
                {
                    return resource["Dashboard_Servers"];
                }
                else if ((ServerNode)value == ServerNode.DsServer || (ServerNode)value == ServerNode.DIPServer)
                {
                    return resource["DS_Server"];
                }
                else if ((ServerNode)value == ServerNode.Dashboards)
                {
                    return resource["Dashboards"];
                }
                else if ((ServerNode)value == ServerNode.Dashboard)
                {
                    return resource["Dashboard"];
                }
                else if ((ServerNode)value == ServerNode.DataSources)
                {
                    return resource["DataSources"];
                }
                else if ((ServerNode)value == ServerNode.Datasource)
                {
                    return resource["DataSource"];
                }
                else if ((ServerNode)value == ServerNode.Widgets)
                {
                    return resource["Widgets"];
                }
                else if ((ServerNode)value == ServerNode.Widget)
                {
                    return resource["Widget"];
                }
                else if ((ServerNode)value == ServerNode.DataIntegrationPlatformServer)
                {
                    return resource["DIP_Servers"];
                }
                else if ((ServerNode)value == ServerNode.DataFlow)
                {
                    return resource["Work_Flow"];
                }
                else if ((ServerNode)value == ServerNode.Categories)
                {
                    return resource["Categories"];
                }
                else if ((ServerNode)value == ServerNode.Connection)
                {
                    return resource["DataSource"];
                }
                else if ((ServerNode)value == ServerNode.Files)
                {
                    return resource["Files"];
                }
            }
            // Kinds without a branch, such as File, reach this point and get null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
