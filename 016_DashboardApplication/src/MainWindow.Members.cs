using System.Collections.Generic;
using System.Linq;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules;

namespace DashboardApplication
{
    /// <summary>
    /// State of the main window that its callers set and read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Set while the title editor's adorner is open, so that Delete edits its text instead of
        /// deleting the selected widget.
        /// </summary>
        internal bool IsAdornerOpened { get; set; }

        /// <summary>
        /// Whether the signed-in server user is a Windows (Active Directory) user.
        /// </summary>
        internal bool IsWindowsAuthentication { get; set; }

        /// <summary>
        /// The server explorer panel that the window creates on start.
        /// </summary>
        internal AddedServerExplorer DashboardContainer { get; set; }

        /// <summary>
        /// The data connections of the designer, by data source name.
        /// </summary>
        internal Dictionary<string, RelationalConnectionProperties> ConnectionProperties
        {
            get { return DataSourceWizardViewModel.RdbDictionary; }
        }
    
        /// <summary>
        /// Marks for refresh the tabs of the partly loaded dashboards before a data source is
        /// opened for editing: widgets of theirs not on the canvas yet may take data from it, and
        /// are rendered (LoadUnloadedDashboard) before the dashboards are saved.
        /// </summary>
        internal void SetTabIsRefreshed(string dataSourceName)
        {
            if (string.IsNullOrEmpty(dataSourceName))
            {
                return;
            }

            foreach (DesignerTabItem tabItem in this.DesignerTab.Items.OfType<DesignerTabItem>().Where(i => i.ContentType == DesignerTabItemType.DashboardDesigner))
            {
                DashboardDesigner designer = tabItem.Content as DashboardDesigner;
                if (designer != null && designer != this.DashboardDesigner && designer.isPartiallyLoaded)
                {
                    tabItem.isNeedRefresh = true;
                }
            }
        }

        /// <summary>
        /// Keeps the main window's selected data source (the key its panels read the connection
        /// under) in step when that data source is renamed, before the designer renames it; an
        /// empty name, as the data source is deleted, clears it. A name that another data source
        /// holds already is refused by the designer and changes nothing here.
        /// </summary>
        internal void SetDatasourceName(string newName, string oldName)
        {
            if (this.ViewModel == null || this.ViewModel.SelectedDataSource != oldName || newName == oldName)
            {
                return;
            }

            if (string.IsNullOrEmpty(newName) || !DataSourceWizardViewModel.RdbDictionary.ContainsKey(newName))
            {
                this.ViewModel.SelectedDataSource = newName;
            }
        }
    
        /// <summary>
        /// Fetches the users and groups of the server as a log-on completes: errors are only
        /// logged, and the user who has just logged on is selected, as after a switch of user.
        /// </summary>
        /// <param name="LogOnType">Whether the fetch follows a log-on.</param>
        internal void FetchUserGroupDataFromServer(bool LogOnType)
        {
            this.FetchUserGroupDataFromServer(true, LogOnType);
        }
    }
}
