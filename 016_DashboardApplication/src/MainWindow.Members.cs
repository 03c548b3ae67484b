using System.Collections.Generic;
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
    }
}
