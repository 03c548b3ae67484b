/*
 * Builds the server explorer tree for the signed-in user, puts that user first in the explorer's
 * server lists, and imports a chosen server dashboard on a background worker. SwitchUserDeatils
 * queries dashboards, categories, data sources, widgets and files through DashboardServerUtilities
 * and wraps each result in Server nodes under four group nodes. It then rebuilds
 * mainWindow.DashboardServerInformation and passes it to ServerExplorerViewModel.
 * ImportDashboardSeverCommandExecuted routes a selected node by its ServerNodeType.
 * ImportServerDashboard downloads, unpacks and opens the dashboard, using IsPathInsideFolder to
 * keep the target under DashboardsFolder, and records the open dashboards so that an abort can
 * close the ones it added.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Helpers;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout.ViewModel;
using DashboardApplication.Localization;
using DashboardApplication.PublishHelpers;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.DashboardDesigner.Security.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using ItemType = Syncfusion.DashboardDesigner.Security.Model.ItemType;
using DashboardLayout = Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardLayout;

namespace DashboardApplication.DesignLayout.ViewModel
{
    public partial class ServerExplorerWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Switches to next user
        /// </summary>
        /// <returns>server details with next user</returns>
        public Server SwitchUserDeatils()
        {
            // A UserManager built from the current user's server, name and password generates a
            // token before any item query. Each later query builds its own UserManager from the
            // same three values instead of reusing this one.
            UserManager userManager = new UserManager(this.mainWindow.UserManager.CurrentUser.Server, this.mainWindow.UserManager.CurrentUser.UserName, this.mainWindow.UserManager.CurrentUser.Password);
            userManager.GenerateToken();
            if (this.mainWindow.UserManager.CurrentUser != null)
            {
                // The collections are replaced rather than cleared, so each call builds the tree
                // from empty, and nodes returned by an earlier call keep their old child lists.
                this.datasources = new ObservableCollection<Server>();
                this.dashboards = new ObservableCollection<Server>();
                this.widgets = new ObservableCollection<Server>();
                this.Files = new ObservableCollection<Server>();
                this.categorries = new ObservableCollection<Server>();
                this.CategoriesList = new ObservableCollection<Server>();
                this.ServerDashboards = new ObservableCollection<ApiItemDetail>();
                // SwitchUser is the root node for this user and the method's return value. Its
                // children are categorries, which receives its four group nodes near the end of
                // the method. Sname, Uname and Pwd on every node carry the credentials that the
                // import methods later use to build their own UserManager.
                SwitchUser = new Server() { Name = this.mainWindow.UserManager.CurrentUser.Server, Servers = this.categorries, ServerNodeType = ServerNode.DsServer, Sname = this.mainWindow.UserManager.CurrentUser.Server, Uname = this.mainWindow.UserManager.CurrentUser.UserName, Pwd = this.mainWindow.UserManager.CurrentUser.Password };
                this.ServerName = this.mainWindow.UserManager.CurrentUser.Server;
                this.UserName = this.mainWindow.UserManager.CurrentUser.UserName;
                this.Password = this.mainWindow.UserManager.CurrentUser.Password;
                this.SelectedDashboards = new List<ItemDetail>();
                // Dashboards are fetched once into ServerDashboards and later matched to
                // categories by CategoryName. A null response or a null Result leaves the list
                // empty.
                var dashboardItems = DashboardServerUtilities.GetItems(PublishType.Dashboard, new UserManager(this.mainWindow.UserManager.CurrentUser.Server, this.mainWindow.UserManager.CurrentUser.UserName, this.mainWindow.UserManager.CurrentUser.Password));
                foreach (var v in (dashboardItems != null ? dashboardItems.Result : null) ?? new List<ApiItemDetail>())
                {
                    this.ServerDashboards.Add(v);
                }
                // Categories are fetched separately. When the response itself is null,
                // CategoriesList stays empty, so the Dashboards group node has no children.
                var Catagories = DashboardServerUtilities.AllCategories(new UserManager(this.mainWindow.UserManager.CurrentUser.Server, this.mainWindow.UserManager.CurrentUser.UserName, this.mainWindow.UserManager.CurrentUser.Password));
                if (Catagories != null)
                {
                    // A null Result is treated as an empty list before sorting.
                    foreach (var catagory in (Catagories.Result ?? new List<ApiItemDetail>()).OrderBy((ApiItemDetail n) => { return n.Name; }).ToList() ?? new List<ApiItemDetail>())
                    {
                        // Each category node is built on the UI dispatcher thread. For categories
                        // A and B and dashboards x in A, y in B and z in A, the nodes become A{x,
                        // z} and B{y}. A dashboard whose CategoryName matches no category gets no
                        // node.
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            var dashboards = new ObservableCollection<Server>();
                            // Dashboards are sorted by name inside every category, so each
                            // category's children appear in alphabetical order.
                            foreach (var dashboard in this.ServerDashboards.OrderBy((ApiItemDetail n) => { return n.Name; }).ToList() ?? new List<ApiItemDetail>())
                            {
                                string name = dashboard.Name.ToString();
                                if (catagory.Name == dashboard.CategoryName)
                                {
                                    dashboards.Add(new Server() { Name = name, ServerNodeType = ServerNode.Dashboard, Sname = this.ServerName, Uname = this.UserName, Pwd = this.Password });
                                }
                            }
                            // Dispatcher.Invoke runs each action to completion before the loop
                            // continues, so CategoriesList keeps the sorted order of the
                            // categories.
                            this.CategoriesList.Add(new Server() { Name = catagory.Name, Servers = dashboards, ServerNodeType = ServerNode.Categories, Sname = this.ServerName, Uname = this.UserName, Pwd = this.Password });
                        }));
                    }
                }
            }

            // Data sources, widgets and files each become a flat, name-sorted list of leaf nodes.
            // Only their names and credentials are kept.
            var dataSource = DashboardServerUtilities.GetItems(PublishType.DataSource, new UserManager(this.mainWindow.UserManager.CurrentUser.Server, this.mainWindow.UserManager.CurrentUser.UserName, this.mainWindow.UserManager.CurrentUser.Password));
            if (dataSource != null && dataSource.Result != null)
            {
                foreach (var v in dataSource.Result.OrderBy((ApiItemDetail n) => { return n.Name; }).ToList() ?? new List<ApiItemDetail>())
                {
                   this.datasources.Add(new Server() { Name = v.Name, ServerNodeType = ServerNode.Datasource, Sname = this.ServerName, Uname = this.UserName, Pwd = this.Password });
                }
            }
            var widgetResult = DashboardServerUtilities.GetWidgetDetails(new UserManager(this.mainWindow.UserManager.CurrentUser.Server, this.mainWindow.UserManager.CurrentUser.UserName, this.mainWindow.UserManager.CurrentUser.Password));
            if (widgetResult.Result != null)
            {
                foreach (ItemDetail z in widgetResult.Result.OrderBy((ItemDetail n) => { return n.Name; }).ToList() ?? new List<ItemDetail>())
                { 
                    this.widgets.Add(new Server() { Name = z.Name, ServerNodeType = ServerNode.Widget, Sname = this.ServerName, Uname = this.UserName, Pwd = this.Password }); 
                }
            }
            // The file query passes null instead of a UserManager. FileId is copied onto each file
            // node so that a later file import has the item id.
            var fileResult = DashboardServerUtilities.GetFileItems(ItemType.File, null);
            if (fileResult != null && fileResult.Result != null)
            {
                foreach (ApiItemDetail k in fileResult.Result.OrderBy((ApiItemDetail n) => { return n.Name; }).ToList() ?? new List<ApiItemDetail>())
                { 
                    this.Files.Add(new Server() { Name = k.Name, ServerNodeType = ServerNode.File, FileId = k.Id, Sname = this.ServerName, Uname = this.UserName, Pwd = this.Password });
                }
            }
            // The four group nodes are added in a fixed order: Dashboards, DataSources, Widgets,
            // Files. Their display names come from localized resources.
            this.categorries.Add(new Server() { Name = ResourceWrapper.ServerExplorerDashboards, Servers = this.CategoriesList, ServerNodeType = ServerNode.Dashboards, Sname = this.ServerName, Uname = this.UserName, Pwd = this.Password });
            this.categorries.Add(new Server() { Name = ResourceWrapper.ServerExplorerDataSources, Servers = this.datasources, ServerNodeType = ServerNode.DataSources, Sname = this.ServerName, Uname = this.UserName, Pwd = this.Password });
            this.categorries.Add(new Server() { Name = ResourceWrapper.ServerExplorerWidgets, Servers = this.widgets, ServerNodeType = ServerNode.Widgets, Sname = this.ServerName, Uname = this.UserName, Pwd = this.Password });
            this.categorries.Add(new Server() { Name = ResourceWrapper.ServerExplorerFiles, Servers = this.Files, ServerNodeType = ServerNode.Files, Sname = this.ServerName, Uname = this.UserName, Pwd = this.Password });

            try
            {
                // For each dashboard-server root, its Servers list is rebuilt so that SwitchUser
                // comes first and no other entry with the same server, user and password remains.
                // mainWindow.DashboardServerInformation is rebuilt under the same rule and then
                // passed to the explorer view model.
                foreach (var item in DashboardServers.Where((Server i) => i.ServerNodeType == ServerNode.DashboardServer))
                {
                    if (item.Servers.Count > 0 && this.mainWindow.CurrentUserDetails != null)
                    {
                        // ServerExplorer is a deferred query. Once the loop below has removed
                        // every entry matching the first child's server name, the second ToList
                        // re-evaluates it and finds nothing, so the count test is true whenever
                        // that child's Sname is not null.
                        var ServerExplorer = this.mainWindow.DashboardServerInformation.Where(i => i.ServerName == item.Servers[0].Sname);
                        foreach (var server in ServerExplorer.ToList())
                        {
                            this.mainWindow.DashboardServerInformation.Remove(server);
                        }
                        if (ServerExplorer.ToList().Count == 0 && item.Servers[0].Sname != null)
                        {
                            this.RemoveServerExplorerList(this.mainWindow.DashboardServerInformation);
                            // The first child is swapped for SwitchUser, and a matching entry is
                            // added to the server information before the explorer list is
                            // refreshed.
                            item.Servers.RemoveAt(0);
                            this.mainWindow.DashboardServerInformation.Add(new ServerExplorerCollection() { ServerName = SwitchUser.Name, UserName = SwitchUser.Uname, Password = SwitchUser.Pwd });
                            this.mainWindow.ServerExplorerViewModel.UpdateServerExplorerList(this.mainWindow.DashboardServerInformation);
                            item.Servers.Insert(0, SwitchUser);
                            // SwitchUser, now at index 0, passes this test itself, because its
                            // first child, the Dashboards group node, carries the same server,
                            // user and password.
                            if (item.Servers.Any(i => i.Servers[0].Sname == SwitchUser.Sname && i.Servers[0].Uname == SwitchUser.Uname && i.Servers[0].Pwd == SwitchUser.Pwd))
                            {
                                // The new list starts with SwitchUser. Every matching child,
                                // including the SwitchUser just inserted, is taken out of
                                // item.Servers, and the remaining children are appended in their
                                // previous order.
                                ObservableCollection<Server> DashboardServers = new ObservableCollection<Server>();
                                DashboardServers.Insert(0, SwitchUser);
                                foreach (var server in item.Servers.ToList().Where(i => i.Servers[0].Sname == SwitchUser.Sname && i.Servers[0].Uname == SwitchUser.Uname && i.Servers[0].Pwd == SwitchUser.Pwd))
                                {
                                    item.Servers.Remove(server);
                                }
                                // The new information list likewise starts with the current user's
                                // entry. Entries with the same server and credentials are removed
                                // from the main list before the rest is copied in after it.
                                ObservableCollection<ServerExplorerCollection> dashboardServerInformation = new ObservableCollection<ServerExplorerCollection>();
                                dashboardServerInformation.Add(new ServerExplorerCollection() { ServerName = SwitchUser.Name, UserName = SwitchUser.Uname, Password = SwitchUser.Pwd });
                                foreach (var serverInfo in this.mainWindow.DashboardServerInformation.ToList().Where(i => i.ServerName == SwitchUser.Sname))
                                {
                                    if (serverInfo.UserName == SwitchUser.Uname && serverInfo.Password == SwitchUser.Pwd)
                                    {
                                        this.mainWindow.DashboardServerInformation.Remove(serverInfo);
                                    }
                                }

                                this.RemoveServerExplorerList(this.mainWindow.DashboardServerInformation);
                                foreach (Server s in item.Servers)
                                {
                                    DashboardServers.Add(s);
                                }

                                foreach (var d in this.mainWindow.DashboardServerInformation)
                                {
                                    dashboardServerInformation.Add(d);
                                }
                                // Both lists are replaced with new collections rather than edited
                                // in place, and the explorer view model is then given the new
                                // information list.
                                item.Servers = DashboardServers;
                                this.mainWindow.DashboardServerInformation = dashboardServerInformation;
                                this.mainWindow.ServerExplorerViewModel.UpdateServerExplorerList(this.mainWindow.DashboardServerInformation);

                            }
                        }
                        else
                        {
                            // This branch runs when the first child has no Sname. It compares
                            // Sname, Uname and Pwd on the children themselves rather than on their
                            // first child.
                            ObservableCollection<Server> DashboardServers = new ObservableCollection<Server>();
                            DashboardServers.Insert(0, SwitchUser);
                            foreach (var server in item.Servers.ToList().Where(i => i.Sname == SwitchUser.Sname))
                            {
                                if (server.Uname == SwitchUser.Uname && server.Pwd == SwitchUser.Pwd)
                                {
                                    item.Servers.Remove(server);
                                }
                            }
                            foreach (Server s in item.Servers)
                            {
                                DashboardServers.Add(s);
                            }
                            ObservableCollection<ServerExplorerCollection> dashboardServerInformation = new ObservableCollection<ServerExplorerCollection>();
                            dashboardServerInformation.Add(new ServerExplorerCollection() { ServerName = SwitchUser.Name, UserName = SwitchUser.Uname, Password = SwitchUser.Pwd });
                            // Entries for the same server and credentials are removed from the
                            // main list, so the copy loop that follows brings in no duplicate of
                            // the current user.
                            foreach (var serverInfo in this.mainWindow.DashboardServerInformation.ToList().Where(i => i.ServerName == SwitchUser.Sname))
                            {
                                if (serverInfo.UserName == SwitchUser.Uname && serverInfo.Password == SwitchUser.Pwd)
                                {
                                    this.mainWindow.DashboardServerInformation.Remove(serverInfo);
                                }
                            }
                            foreach (var d in this.mainWindow.DashboardServerInformation)
                            {
                                dashboardServerInformation.Add(d);
                            }
                            item.Servers = DashboardServers;
                            this.mainWindow.DashboardServerInformation = dashboardServerInformation;
                            this.mainWindow.ServerExplorerViewModel.UpdateServerExplorerList(this.mainWindow.DashboardServerInformation);
                        }
                    }
                    else
                    {
                        // This branch runs when the root has no children or no user details are
                        // set. For children [P(s1,u1), Q(s1,u2), R(s2,u1)] and SwitchUser (s1,u1),
                        // the result is [SwitchUser, Q, R]. With no children, the result is just
                        // [SwitchUser].
                        ObservableCollection<Server> DashboardServers = new ObservableCollection<Server>();
                        DashboardServers.Insert(0, SwitchUser);
                        foreach (var server in item.Servers.ToList().Where(i => i.Sname == SwitchUser.Sname))
                        {
                            if (server.Uname == SwitchUser.Uname && server.Pwd == SwitchUser.Pwd)
                            {
                                item.Servers.Remove(server);
                            }
                        }
                        foreach (Server s in item.Servers)
                        {
                            DashboardServers.Add(s);
                        }
                        ObservableCollection<ServerExplorerCollection> dashboardServerInformation = new ObservableCollection<ServerExplorerCollection>();
                        dashboardServerInformation.Add(new ServerExplorerCollection() { ServerName = SwitchUser.Name, UserName = SwitchUser.Uname, Password = SwitchUser.Pwd });
                        foreach (var serverInfo in this.mainWindow.DashboardServerInformation.ToList().Where(i => i.ServerName == SwitchUser.Sname))
                        {
                            if (serverInfo.UserName == SwitchUser.Uname && serverInfo.Password == SwitchUser.Pwd)
                            {
                                this.mainWindow.DashboardServerInformation.Remove(serverInfo);
                            }
                        }
                        foreach (var d in this.mainWindow.DashboardServerInformation)
                        {
                            dashboardServerInformation.Add(d);
                        }
                        item.Servers = DashboardServers;
                        this.mainWindow.DashboardServerInformation = dashboardServerInformation;
                        this.mainWindow.ServerExplorerViewModel.UpdateServerExplorerList(this.mainWindow.DashboardServerInformation);
                    }
                }
                
            }

            catch (Exception e)
            {
                // Any exception from the list rebuilding is logged, and the tree built before the
                // try is still returned. The server lists may be left partly rebuilt at that
                // point.
                ExceptionLog.WriteExceptionLog(e, null, "SwitchUserDeatils", @"D:\Work\Release_4.1\Source\Dashboard\dashboard-designer\src\DesignLayout\ViewModel\ServerExplorerWindowViewModel.cs", 2341);
                return SwitchUser;
            }
            return SwitchUser;
        }

        #region Private Methods

        /// <summary>
        /// Import Dashboard Command Executed
        /// Called when individual items in treevie is selected and import option is selected from any option
        /// </summary>
        /// <param name="obj">Dashboard Server selected</param>
        private void ImportDashboardSeverCommandExecuted(object obj)
        {
            // obj is expected to be a Server. Node types other than these four, such as the group
            // and category nodes, fall through every check and nothing is imported.
            Server server = obj as Server;
            if (server.ServerNodeType == ServerNode.Dashboard)
            {
                this.ImportServerDashboard(server);
            }

            if (server.ServerNodeType == ServerNode.Datasource)
            {
               this.ImportServerDataSource(server);
            }

            if (server.ServerNodeType == ServerNode.Widget)
            {
                this.ImportServerWidget(server);
            }

            if (server.ServerNodeType == ServerNode.File)
            {
                this.ImportServerFile(server);
            }
        }

        /// <summary>
        /// Import Server Dashboard
        /// </summary>
        /// <param name="dashboard">server item</param>
        public void ImportServerDashboard(Server dashboard)
        {
            // The debug parameters are added to EventLogger.ParameterDictionary before LogEvent is
            // called.
            if(EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Server Name", dashboard.Sname);
                EventLogger.ParameterDictionary.Add("Server Node Type Name", Convert.ToString(dashboard.ServerNodeType));
                EventLogger.ParameterDictionary.Add("Dashboard Name", dashboard.Name);
                EventLogger.LogEvent("Import Dashboard from server option is selected in the Server Explorer", EventLogger.Module.ServerExplorer);
            }

            // These flags stay set while the worker runs. RunWorkerCompleted clears
            // isImportDashboard and sets IsReportLoaded back to true. prevDashboardCollection
            // records the display names that were open before the import.
            this.mainWindow.isImportDashboard = true;
            this.mainWindow.IsImportFromServer = true;
            mainWindow.IsReportLoaded = false;
            this.mainWindow.prevDashboardCollection = this.mainWindow.dashboardDisplayNames.Values.ToList();
            // source is cancelled by the abort handler and also passed to the worker as its third
            // argument, which hands it on to ImportDashboardFromComputer.
            var source = new CancellationTokenSource();
            _backGroundWorker = new CancelSupportedBackgroundWorker() { WorkerSupportsCancellation = true };
            this.mainWindow.AlertBox = new AlertBox
            {
                IsBusy = true,
                WaitingText = ResourceWrapper.WaitingIndicatorSubtitleImportDashboard,
                WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleImportDashboard
            };
            // The abort handler cancels the token and stops and disposes the worker. It then
            // removes every designer whose display name is not in the recorded list, that is, the
            // dashboards this import opened.
            this.mainWindow.AlertBox.AbortButton.Click += (obj, arg) =>
            {
                source.Cancel();
                _backGroundWorker.CancelAsync();
                _backGroundWorker.Abort();
                _backGroundWorker.Dispose();
                for (int index = 0; index < this.mainWindow.DashboardDesignerCollection.Count; index++)
                {
                    var item = this.mainWindow.DashboardDesignerCollection[index];
                    if (!this.mainWindow.prevDashboardCollection.Any(i => i == item.CurrentDashboardReport.DashboardDisplayName))
                    {
                        var designer = this.mainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.Header.ToString().Equals(item.CurrentDashboardReport.DashboardDisplayName));
                        this.mainWindow.DeleteDashboard(item);
                        if (designer != null)
                        {
                            this.mainWindow.DesignerTab.Items.Remove(designer);
                            designer = null;
                        }
                        // Stepping back re-checks the same position. This relies on
                        // DeleteDashboard taking the item out of DashboardDesignerCollection;
                        // otherwise the same item would be visited again.
                        index--;
                    }
                }

                // The selection is restored to the last dashboard in the recorded list, and
                // DashboardDesigner is set to the designer whose display name matches it.
                this.mainWindow.UpdateDashboardCollection();
                var selectedDashboard = this.mainWindow.DesignerTab.DashboardContainer;
                // LastOrDefault() gives null if no dashboard was open before the import, because
                // the snapshot is then empty.
                selectedDashboard.SelectedDashboard = this.mainWindow.prevDashboardCollection.LastOrDefault();
                this.mainWindow.DashboardDesigner = this.mainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(selectedDashboard.SelectedDashboard));
                this.mainWindow.isImportDashboard = false;
            };

            // DoWork runs on the worker thread. args.Argument is the list built below: mainWindow,
            // then dashboardDesigner, then the token source.
            _backGroundWorker.DoWork += (obje, args) =>
            {
                try
                {
                    List<object> resultArgs = (List<object>)args.Argument;
                    List<string> failedItems = new List<string>();
                    dashboardDesigner = (DashboardDesigner)resultArgs[1];
                    // The node's own credentials are used here, and ServerDashboards is refetched
                    // from that server, replacing the list built by SwitchUserDeatils.
                    UserManager userManager = new UserManager(dashboard.Sname, dashboard.Uname, dashboard.Pwd);
                    userManager.GenerateToken();
                    this.ServerDashboards = new ObservableCollection<ApiItemDetail>();
                    foreach (var v in DashboardServerUtilities.GetItems(PublishType.Dashboard, new UserManager(dashboard.Sname, dashboard.Uname, dashboard.Pwd)).Result ?? new List<ApiItemDetail>())
                    {
                        this.ServerDashboards.Add(v);
                    }

                    // The return at the end of the loop body stops after the first dashboard whose
                    // name matches, so when a server holds duplicate names only the first one is
                    // imported.
                    foreach (var item in this.ServerDashboards.Where(i => i.Name == dashboard.Name))
                    {
                        if (item != null)
                        {
                            ItemResponse response = DashboardServerUtilities.DownloadItem(item.Id, PublishType.Dashboard, new UserManager(dashboard.Sname, dashboard.Uname, dashboard.Pwd));
                            // A yyyyMMddHHmmssfff stamp, which is 17 digits, gives every import
                            // its own folder, for example DashboardsFolder + "Sales" + stamp +
                            // "\".
                            string randomString = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                            this.mainWindow.ImportedDashboard = this.mainWindow.DashboardsFolder + item.Name + randomString + "\\";
                            // A failed download, or an item name that would resolve outside
                            // DashboardsFolder (for example one containing "..\"), is recorded in
                            // failedItems and nothing is written.
                            if (response.Status == false || response.FileContent == null
                                || !IsPathInsideFolder(this.mainWindow.DashboardsFolder, this.mainWindow.ImportedDashboard)
                                || !IsPathInsideFolder(this.mainWindow.DashboardsFolder, this.mainWindow.ImportedDashboard + item.Name + ".sydx"))
                            {
                                failedItems.Add(item.Name);
                            }
                            else
                            {
                                if (!Directory.Exists(this.mainWindow.DashboardsFolder))
                                {
                                    Directory.CreateDirectory(this.mainWindow.DashboardsFolder);
                                }

                                if (!Directory.Exists(this.mainWindow.ImportedDashboard))
                                {
                                    Directory.CreateDirectory(this.mainWindow.ImportedDashboard);
                                }

                                // The downloaded bytes are saved as a .sydx file and opened as a
                                // zip archive. After extraction the file is deleted, so FilePath
                                // then names a file that no longer exists.
                                File.WriteAllBytes(this.mainWindow.ImportedDashboard + item.Name + ".sydx", response.FileContent);
                                this.FilePath = this.mainWindow.ImportedDashboard + item.Name + ".sydx";
                                string extension = Path.GetExtension(this.FilePath);
                                string extractPath = this.mainWindow.ImportedDashboard;
                                try
                                {
                                    ZipFile.ExtractToDirectory(this.FilePath, extractPath);
                                    File.Delete(this.FilePath);
                                }
                                catch
                                {
                                    // When the archive cannot be extracted, the unsupported-file
                                    // message is shown and the worker ends without importing
                                    // anything.
                                    AlertBox.Show(ResourceWrapper.DashboardUnsupportedFileOpenMessage, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                                    return;
                                }

                                // Import Dashboard
                                this.mainWindow.ImportDashboardFromComputer(
                                        extractPath,
                                        extension,
                                        this.FilePath,
                                        new DashboardLayout(),
                                        new DashboardSettings(),
                                        (CancellationTokenSource)resultArgs[2]);
                            }
                        }

                        return;
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // This catch handles the ThreadAbortException raised by Abort in the handler.
                    // The busy indicator is cleared on the dispatcher at background priority, and
                    // the run is marked cancelled.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.mainWindow.AlertBox.IsBusy = false;
                    }), DispatcherPriority.Background);
                    args.Cancel = true;
                }
                catch (Exception e)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.mainWindow.AlertBox.IsBusy = false;
                    }), DispatcherPriority.Background);
                    // One particular HResult gets the grouped error dialog with code DD004, while
                    // any other exception shows its own message. Both paths then mark the run
                    // cancelled and log it.
                    if (e.HResult == -2146233088)
                    {
                        AlertBox.Show("DD004", ResourceWrapper.OneOrMoreErrorOccurredMessage, ResourceWrapper.OneOrMoreErrorOccurredDetail, e, MessageBoxImage.Warning);
                    }
                    else
                    {
                        AlertBox.Show(e.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                    }

                    args.Cancel = true;
                    ExceptionLog.WriteExceptionLog(e, null, "ImportServerDashboard", @"D:\Work\Release_4.1\Source\Dashboard\dashboard-designer\src\DesignLayout\ViewModel\ServerExplorerWindowViewModel.cs", 2493);
                }
            };
            _backGroundWorker.RunWorkerCompleted += (obje, args) =>
            {
                // The completion handler runs after success, failure or cancellation, and resets
                // the waiting indicator and the import flags.
                this.WaitingBox.IsBusy = false;
                this.mainWindow.isImportDashboard = false;
                this.mainWindow.IsReportLoaded = true;
            };
            List<object> list = new List<object>();
            list.Add(this.mainWindow);
            list.Add(this.dashboardDesigner);
            list.Add(source);
            _backGroundWorker.RunWorkerAsync(list);
        }

        /// <summary>
        /// Checks whether the given path resolves to a location inside the given folder
        /// </summary>
        /// <param name="baseFolder">folder the path has to stay in</param>
        /// <param name="path">path to check</param>
        /// <returns>true if the path lies inside the folder</returns>
        private static bool IsPathInsideFolder(string baseFolder, string path)
        {
            // A null or empty base folder is treated as the current directory. The trailing
            // separator stops a sibling with a shared prefix from matching: base C:\Dash must not
            // accept C:\Dashboards\x.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }

            // GetFullPath resolves ".." segments before the prefix test, so with base C:\Dash the
            // path C:\Dash\..\Other\a becomes C:\Other\a and returns false. The comparison ignores
            // case.
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        #endregion Private Methods
    }
}
