/*
 * Builds the context-menu items for a server explorer tree node from up to eight bound values, in
 * this order: node type, name, server name, user name, password, process name, authentication type
 * and file id. The commands come from the main window and its server explorer view model. For
 * connection nodes, the converter also asks the view model for data-source JSON and searches it
 * for the connection to pass to the create command. The node type alone decides which items
 * appear. An empty list is returned when the first two values are unset.
 */
using DashboardApplication.DesignLayout;
using DashboardApplication.DesignLayout.ViewModel;
using DashboardApplication.Localization;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace DashboardApplication.Converter
{
    public class ServerExplorerContextMenuConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both the menu style and the item style come from this dictionary, which is loaded
            // anew on each call.
            ResourceDictionary resourceDictionary = new ResourceDictionary();
            resourceDictionary.Source = new Uri("pack://application:,,,/Themes/Styles.xaml");
            // Every command below is read from this window, so the application's main window must
            // be a MainWindow.
            MainWindow mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;
            var contextMenu = new ContextMenu() { Style = resourceDictionary["LeftContextMenuStyle"] as Style };
            List<MenuItem> menuItemCollection = new List<MenuItem>();
            // Starts as an empty Connection rather than null, so the name comparisons in the
            // search loop work before any match is found.
            Connection sourceConnection = new Connection();
            // Stays null unless values 2 to 5 are all set, and commands given it then receive
            // null.
            Server server = null;
            // The binding must supply at least seven values, because value[6] is read whenever the
            // first two are set.
            if (value[0] != DependencyProperty.UnsetValue && value[1] != DependencyProperty.UnsetValue)
            {
                object parameters = null;
                if (value[2] != DependencyProperty.UnsetValue && value[3] != DependencyProperty.UnsetValue && value[4] != DependencyProperty.UnsetValue && value[5] != DependencyProperty.UnsetValue)
                {
                    if (value[6] != DependencyProperty.UnsetValue)
                    {
                        // value[7] is read only here and must be a boxed Guid, or the cast throws.
                        server = new Server { ServerNodeType = (ServerNode)value[0], Name = (string)value[1], Sname = (string)value[2], Uname = (string)value[3], Pwd = (string)value[4], ProcessName = (string)value[5], AuthenticationType = (DIPAuthenticationType)value[6], FileId = (Guid)value[7] };
                    }
                    else
                    {
                        server = new Server { ServerNodeType = (ServerNode)value[0], Name = (string)value[1], Sname = (string)value[2], Uname = (string)value[3], Pwd = (string)value[4], ProcessName = (string)value[5] };
                    }
                }
                // Connection nodes reach this lookup only when the credentials and the
                // authentication type are set.
                if ((ServerNode)value[0] == ServerNode.Connection && mainWindow.ServerExplorerViewModel != null && server != null && value[6] != DependencyProperty.UnsetValue)
                {
                    // Queries the view model with the server name, user name, password and
                    // authentication type. The result must be JSON for a list of DipServer.
                    var JSON = mainWindow.ServerExplorerViewModel.GetDataSource((string)value[2], (string)value[3], (string)value[4], (DIPAuthenticationType)value[6]);
                    List<DipServer> DipServers = new JavaScriptSerializer().Deserialize<List<DipServer>>(JSON);
                    // Every connection in the matching process group is visited. A file-based
                    // connection is taken, the last one winning, until the connection of the
                    // node's name is found; that one is kept.
                    foreach (var dipServer in DipServers)
                    {
                        foreach (var analytics in dipServer.ProcessDetails)
                        {
                            foreach (var connection in analytics.Connections)
                            {
                                // Example: process group G, node name B, connections A (file), B,
                                // C (file) in that order. A is taken because B is not found yet,
                                // then B is taken. At C, sourceConnection already holds B, so B is
                                // kept. Without B in the list, C would win as the last file
                                // connection.
                                if (analytics.ProcessGroupName == value[5].ToString() && connection.ConnectionName == value[1].ToString())
                                {
                                    sourceConnection = connection;
                                }
                                else if (analytics.ProcessGroupName == value[5].ToString() && connection.FilePath != null && sourceConnection.ConnectionName != value[1].ToString())
                                {
                                    sourceConnection = connection;
                                }
                            }
                        }
                    }
                    // Covers the empty starting Connection when nothing matched, and any match
                    // without a name, so the create command always carries the node's name.
                    if(sourceConnection != null && sourceConnection.ConnectionName == null)
                    {
                        sourceConnection.ConnectionName = System.Convert.ToString(value[1]);
                    }
                    // The create command gets an anonymous object, so its handler must read the
                    // properties variable1 and variable2 by those names.
                    parameters = new { variable1 = sourceConnection, variable2 = server };
                }
                // Comparing the int values gives the same result as comparing the enum values
                // directly.
                if ((int)(ServerNode)value[0] == (int)ServerNode.DashboardServer)
                {
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.DataSourceToolBarUserControlRefresh, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style, Command = mainWindow.ServerExplorerViewModel.RefreshDashboardServerCommand, CommandParameter = (ServerNode)value[0] });
                    // The fixed string tells the login command which kind of server to add.
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.ServerExplorerAddServer, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style, Command = mainWindow.ServerLoginCommand, CommandParameter = "Dashboard Server" });
                }
                if ((ServerNode)value[0] == ServerNode.DataIntegrationPlatformServer)
                {
                    // The connection search runs only for Connection nodes, so here this is always
                    // the empty Connection from the start of the method.
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.DataSourceToolBarUserControlRefresh, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style, Command = mainWindow.ServerExplorerViewModel.RefreshDipServerCommand, CommandParameter = sourceConnection });
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.ServerExplorerAddServer, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style, Command = mainWindow.ServerLoginCommand, CommandParameter = "DIP Server" });
                }
                if ((ServerNode)value[0] == ServerNode.DIPServer || (ServerNode)value[0] == ServerNode.DsServer)
                {
                     // Passes server, which is null if any of values 2 to 5 was unset.
                     menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.DataSourceToolBarUserControlRefresh, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style, Command = mainWindow.ServerExplorerViewModel.RefreshSeletecdServerCommand, CommandParameter = server });
                }
                if ((ServerNode)value[0] == ServerNode.Connection)
                {
                    // parameters is still null when the search was skipped because the server or
                    // the authentication type was unset.
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.DataSourceToolBarUserControlCreateDataSource, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style, Command = mainWindow.ServerExplorerViewModel.CreateDataSourceCommand, CommandParameter = parameters });
                }
                if ((ServerNode)value[0] == ServerNode.Dashboards)
                {
                    // Dashboards, DataSources, Widgets and Files all refresh through the same
                    // command with the same server argument.
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.DataSourceToolBarUserControlRefresh, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style, Command = mainWindow.ServerExplorerViewModel.RefreshDashboardCommand, CommandParameter = server });
                }
                if ((ServerNode)value[0] == ServerNode.DataSources)
                {
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.DataSourceToolBarUserControlRefresh, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style, Command = mainWindow.ServerExplorerViewModel.RefreshDashboardCommand, CommandParameter = server });
                }
                if ((ServerNode)value[0] == ServerNode.Widgets)
                {
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.DataSourceToolBarUserControlRefresh, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style, Command = mainWindow.ServerExplorerViewModel.RefreshDashboardCommand, CommandParameter = server });
                }
                if ((ServerNode)value[0] == ServerNode.Files)
                {
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.DataSourceToolBarUserControlRefresh, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style, Command = mainWindow.ServerExplorerViewModel.RefreshDashboardCommand, CommandParameter = server });
                }
                if ((ServerNode)value[0] == ServerNode.Dashboard || (ServerNode)value[0] == ServerNode.Datasource || (ServerNode)value[0] == ServerNode.Widget)
                {
                    // A single dashboard, data source or widget gets one import item, run with the
                    // node's server details.
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.AddedControlsContainerImport, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style, Command = mainWindow.ServerExplorerViewModel.ImportDashboardSeverCommand, CommandParameter = server });
                }
                if ((ServerNode)value[0] == ServerNode.File)
                {
                    // Files use the same import command as the single items above, under a
                    // different header.
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.FileImportAsDatasource, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style, Command = mainWindow.ServerExplorerViewModel.ImportDashboardSeverCommand, CommandParameter = server });
                }
                if ((ServerNode)value[0] == ServerNode.DataFlow)
                {
                    // No Command is set on these two items, so choosing them does nothing.
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.DataSourceToolBarUserControlRefresh, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style });
                    menuItemCollection.Add(new MenuItem { Header = ResourceWrapper.ServerExplorerAddDataSources, Style = resourceDictionary["LeftContextMenuItemStyle"] as Style});
                }
            }
            // The method returns the item list, not the menu built here. Node types not handled
            // above get an empty list.
            contextMenu.ItemsSource = menuItemCollection;

            return menuItemCollection;
        }

        #region IMultiValueConverter Members

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns null, so nothing flows back from the menu to the bound values.
            return null;
        }

        #endregion
    }
}
