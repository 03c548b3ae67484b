/*
 * Keeps the server explorer tree in step with signed-in dashboard servers: top-level
 * DashboardServer nodes hold one DsServer node per server and user, and each DsServer node holds
 * four group nodes for dashboards, data sources, widgets and files. AddNewUserInexplorer fetches a
 * server's items and builds that DsServer subtree. RefreshFiles later swaps in a rebuilt files
 * group for one server and user. RemoveDashboardServerDetails drops saved sign-in entries and the
 * tree nodes for a server. Every node copies the server name, user name and password, and the try
 * blocks write exceptions to the exception log without rethrowing.
 */
namespace DashboardApplication.DesignLayout.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Syncfusion.DashboardDesigner.Security.Model;
    using Syncfusion.Dashboard.Base.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using DashboardApplication.ViewModel;
    using System.Windows;
    using DashboardApplication.PublishHelpers;
    using DashboardApplication.Localization;
    using Syncfusion.DashboardDesigner.Security;
    using ItemType = Syncfusion.DashboardDesigner.Security.Model.ItemType;

    public partial class ServerExplorerWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Refreshes only the file list of one signed-in server, then puts a freshly built
        /// files node into that server's tree node.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "result")]
        public void RefreshFiles(string serverName, string userName, string password)
        {
            ObservableCollection<Server> dashboardServers = new ObservableCollection<Server>();
            Server dsserver = new Server();
            // Files gets a new collection instead of being cleared, so the collection held by the
            // earlier files node keeps its old items; only the new one is wrapped in the
            // replacement node.
            Files = new ObservableCollection<Server>();
            try
            {
                // With a null server name nothing is fetched, yet an empty files node is still
                // built and replaces the files group of any DsServer node whose Sname is null and
                // whose Uname matches.
                if (serverName != null)
                {
                    UserManager userManager = new UserManager(serverName, userName, password);
                    // A token is generated before the fetch, and GetFileItems is handed null in
                    // place of a UserManager here, whereas AddNewUserInexplorer passes one built
                    // from the credentials.
                    userManager.GenerateToken();
                    var result = DashboardServerUtilities.GetFileItems(ItemType.File, null);
                    if (result != null && result.Result != null)
                    {
                        foreach (var file in (result.Result.OrderBy(n => n.Name)).ToList() ?? new List<ApiItemDetail>())
                        {
                            // Each file node takes the credentials from the parameters passed in.
                            Files.Add(new Server { Name = file.Name, ServerNodeType = ServerNode.File, FileId = file.Id, Sname = serverName, Uname = userName, Pwd = password });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
                // A failed fetch returns before the replacement node is built, so the tree keeps
                // its previous files group.
                return;
            }
            // This node wraps the file list just fetched for this server.
            dsserver = new Server { Name = ResourceWrapper.ServerExplorerFiles, Servers = Files, ServerNodeType = ServerNode.Files, Sname = serverName, Uname = userName, Pwd = password };
            dashboardServers = DashboardServers;
            try
            {
                // Only children of DashboardServer nodes are searched, and among them only
                // DsServer nodes whose server and user names both match; the password is not
                // compared, so another user's session on the same server is left as it was.
                foreach (var server in dashboardServers.Where(j => (j.ServerNodeType == ServerNode.DashboardServer)))
                {
                    foreach (var chM in server.Servers.Where(k => (k.ServerNodeType == ServerNode.DsServer && k.Sname == serverName && k.Uname == userName)))
                    {
                        // The lookup compares node types, so it finds the files node; when
                        // nothing matches, IndexOf returns -1 and the node is left alone.
                        int index = chM.Servers.IndexOf(chM.Servers.Where(X => X.ServerNodeType == ServerNode.Files).FirstOrDefault());
                        if (index >= 0)
                        {
                            // The new node goes in at the same position, which keeps the group
                            // order that AddNewUserInexplorer set up.
                            chM.Servers[index] = dsserver;
                        }
                    }
                }
                // DashboardServers is read and assigned back as the same collection, because the
                // nodes were changed in place above.
                DashboardServers = dashboardServers;
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
            }
        }

        /// <summary>
        /// Removes saved sign-in entries matching the user on server, user name and password, then
        /// removes from the tree every DsServer node for that server whatever its user. For
        /// example, with users u1 and u2 both signed in to server S, removing u1 drops only u1's
        /// saved entry but both DsServer nodes for S. The remaining entries then go to
        /// RemoveServerExplorerList.
        /// </summary>
        public void RemoveDashboardServerDetails(UserInformation currentUser)
        {
            try
            {
                // ToList copies the matches first, so the loop does not enumerate the collection
                // it is removing from.
                foreach (var item in mainWindow.DashboardServerInformation.Where(i => ((i.ServerName == currentUser.Server) && (i.UserName == currentUser.UserName) && (i.Password == currentUser.Password))).ToList())
                {
                    mainWindow.DashboardServerInformation.Remove(item);
                }
                ObservableCollection<Server> dashboardServers = new ObservableCollection<Server>();

                dashboardServers = DashboardServers;
                foreach (Server server in dashboardServers)
                {
                    // The same snapshot is taken here for each node's children. Unlike
                    // RefreshFiles, this loop visits every top-level node, not only
                    // DashboardServer ones.
                    foreach (var chM in server.Servers.Where(m => m.ServerNodeType == ServerNode.DsServer && m.Sname == currentUser.Server).ToList())
                    {
                        server.Servers.Remove(chM);
                    }
                }
                DashboardServers = dashboardServers;
                // This call receives the entry list after the removals above.
                RemoveServerExplorerList(mainWindow.DashboardServerInformation);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
            }
        }

        /// <summary>
        /// Builds the DsServer subtree for the server and user held in mainWindow.UserInformation,
        /// adds it under every DashboardServer node, and returns it. Exceptions from the item
        /// fetches are not caught here; only the final insertion into the tree is guarded.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "result")]
        public Server AddNewUserInexplorer()
        {
            // The token is generated before ServerName is checked for null, and each later fetch
            // builds its own UserManager from the same three credentials.
            UserManager userManager = new UserManager(mainWindow.UserInformation.ServerName, mainWindow.UserInformation.UserName, mainWindow.UserInformation.Password);
            userManager.GenerateToken();
            if (mainWindow.UserInformation.ServerName != null)
            {
                // The collections are reset only when ServerName is set; otherwise the steps below
                // add to whatever these fields already hold and return the node from an earlier
                // call.
                datasources = new ObservableCollection<Server>();
                dashboards = new ObservableCollection<Server>();
                widgets = new ObservableCollection<Server>();
                Files = new ObservableCollection<Server>();
                categorries = new ObservableCollection<Server>();
                CategoriesList = new ObservableCollection<Server>();
                ServerDashboards = new ObservableCollection<ApiItemDetail>();

                // The node's children are categorries itself, so the four group nodes added near
                // the end appear under it.
                AddNewServerExplorerUser = new Server { Name = mainWindow.UserInformation.ServerName, Servers = categorries, ServerNodeType = ServerNode.DsServer, Sname = mainWindow.UserInformation.ServerName, Uname = mainWindow.UserInformation.UserName, Pwd = mainWindow.UserInformation.Password };
                // These properties supply Sname, Uname and Pwd for every child node built below,
                // including those built inside the dispatcher callbacks.
                ServerName = mainWindow.UserInformation.ServerName;
                UserName = mainWindow.UserInformation.UserName;
                Password = mainWindow.UserInformation.Password;
                SelectedDashboards = new List<ItemDetail>();
                var dashboardItems = DashboardServerUtilities.GetItems(PublishType.Dashboard, new UserManager(mainWindow.UserInformation.ServerName, mainWindow.UserInformation.UserName, mainWindow.UserInformation.Password));
                // A null response or a null Result falls back to an empty list, so no dashboards
                // are listed.
                foreach (var dashboard in (dashboardItems != null ? dashboardItems.Result : null) ?? new List<ApiItemDetail>())
                {
                    ServerDashboards.Add(dashboard);
                }
                var categories = DashboardServerUtilities.AllCategories(new UserManager(mainWindow.UserInformation.ServerName, mainWindow.UserInformation.UserName, mainWindow.UserInformation.Password));
                if (categories != null && categories.Result != null)
                {
                    foreach (var catagory in  (categories.Result.OrderBy(n => n.Name)).ToList() ?? new List<ApiItemDetail>())
                    {
                        // Dispatcher.Invoke runs the body on the UI thread and waits for it, so
                        // CategoriesList is filled in category name order before the method moves
                        // on.
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            ObservableCollection<Server> servers = new ObservableCollection<Server>();
                            // Dashboards are matched to categories by exact name equality. With
                            // categories A and B and dashboards d1 and d2 in A and d3 in C, A
                            // holds d1 and d2, B stays empty, and d3 appears under no category.
                            foreach (var categerizedDashboard in (ServerDashboards.OrderBy(n => n.Name)).ToList())
                            {
                                var name = categerizedDashboard.Name.ToString();

                                if (catagory.Name == categerizedDashboard.CategoryName)
                                {
                                    servers.Add(new Server { Name = name, ServerNodeType = ServerNode.Dashboard, Sname = ServerName, Uname = UserName, Pwd = Password });
                                }
                            }
                            CategoriesList.Add(new Server { Name = catagory.Name, Servers = servers, ServerNodeType = ServerNode.Categories, Sname = ServerName, Uname = UserName, Pwd = Password });
                        }));
                    }
                }
            }
            // The data source, widget and file fetches run outside the ServerName check, so they
            // run even when ServerName is null.
            var datasourceItems = DashboardServerUtilities.GetItems(PublishType.Datasource, new UserManager(mainWindow.UserInformation.ServerName, mainWindow.UserInformation.UserName, mainWindow.UserInformation.Password));
            if (datasourceItems != null && datasourceItems.Result != null)
            {
                foreach (var datasource in (datasourceItems.Result.OrderBy(n => n.Name)).ToList() ?? new List<ApiItemDetail>())
                {
                    this.datasources.Add(new Server { Name = datasource.Name, ServerNodeType = ServerNode.Datasource, Sname = ServerName, Uname = UserName, Pwd = Password });
                }
            }
            var widgetItems = DashboardServerUtilities.GetWidgetDetails(new UserManager(mainWindow.UserInformation.ServerName, mainWindow.UserInformation.UserName, mainWindow.UserInformation.Password));
            if (widgetItems != null && widgetItems.Result != null)
            {
                // Each widget becomes a leaf node sorted by name and carrying the same credentials
                // as its siblings.
                foreach (var widget in (widgetItems.Result.OrderBy(n => n.Name)).ToList())
                {
                    this.widgets.Add(new Server { Name = widget.Name, ServerNodeType = ServerNode.Widget, Sname = ServerName, Uname = UserName, Pwd = Password });
                }
            }
            // Files is filled here and assigned as the Files child below; RefreshFiles later puts
            // a node with a new collection in that child's place.
            var files = DashboardServerUtilities.GetFileItems(ItemType.File, new UserManager(mainWindow.UserInformation.ServerName, mainWindow.UserInformation.UserName, mainWindow.UserInformation.Password));
            if (files != null && files.Result != null)
            {
                foreach (var allFiles in (files.Result.OrderBy(n => n.Name)).ToList() ?? new List<ApiItemDetail>())
                {
                    Files.Add(new Server { Name = allFiles.Name, ServerNodeType = ServerNode.File, FileId = allFiles.Id, Sname = ServerName, Uname = UserName, Pwd = Password });

                }
            }
            // The groups are added in a fixed order: dashboards, data sources, widgets, files.
            // RefreshFiles finds the files group by node type, not by position.
            categorries.Add(new Server { Name = ResourceWrapper.ServerExplorerDashboards, Servers = CategoriesList, ServerNodeType = ServerNode.Dashboards, Sname = ServerName, Uname = UserName, Pwd = Password });
            categorries.Add(new Server { Name = ResourceWrapper.ServerExplorerDataSources, Servers = this.datasources, ServerNodeType = ServerNode.DataSources, Sname = ServerName, Uname = UserName, Pwd = Password });
            categorries.Add(new Server { Name = ResourceWrapper.ServerExplorerWidgets, Servers = this.widgets, ServerNodeType = ServerNode.Widgets, Sname = ServerName, Uname = UserName, Pwd = Password });
            categorries.Add(new Server { Name = ResourceWrapper.ServerExplorerFiles, Servers = Files, ServerNodeType = ServerNode.Files, Sname = ServerName, Uname = UserName, Pwd = Password });
            try
            {
                // The same node instance is added under each DashboardServer node; if there is
                // none, the node is returned without being placed in the tree.
                foreach (var server in DashboardServers.Where(i => i.ServerNodeType == ServerNode.DashboardServer))
                {
                    server.Servers.Add(AddNewServerExplorerUser);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
                // After a failure, any insertions made before it stay in the tree, and the node is
                // returned as on success.
                return AddNewServerExplorerUser;
            }
            return AddNewServerExplorerUser;
        }
    }
}
