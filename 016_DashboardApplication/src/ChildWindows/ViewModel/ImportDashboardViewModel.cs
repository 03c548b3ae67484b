/*
 * Builds, in its constructor, the lists of the import dashboard window: recent dashboards whose
 * folders still exist, the signed-in server's dashboards grouped by category, and one entry for a
 * file browsed on this computer. The server is queried only when the main window has a current
 * user; otherwise the categories stay empty. Browse replaces the local entry with the chosen .sydx
 * file. Close only sets IsClose and raises its change.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.PublishHelpers;
using DashboardApplication.ViewModel;
using Microsoft.Win32;
using Syncfusion.DashboardDesigner.Security.Model;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// View model of the import dashboard window: a dashboard file of this computer, the
    /// dashboards of the signed-in server by category, and the recent dashboards.
    /// </summary>
    public class ImportDashboardViewModel : ViewModelBase
    {
        private string filePath;
        private bool isClose;

        public ImportDashboardViewModel()
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            BrowseCommand = new RelayCommand(BrowseCommandExecuted);
            CloseCommand = new RelayCommand(i => IsClose = true);
            DashboardCollection = new ObservableCollection<RecentDashboard>();
            // Only recent entries whose DashboardPath is an existing directory are kept, and a
            // null list gives an empty collection. Each kept entry is a new object carrying just
            // the name and path, so checking one in this window does not touch the main window's
            // list.
            RecentDashboards = new ObservableCollection<RecentDashboard>((mainWindow.RecentDashboardList ?? new List<RecentDashboard>()).Where(i => Directory.Exists(i.DashboardPath)).Select(i => new RecentDashboard { DashboardName = i.DashboardName, DashboardPath = i.DashboardPath }));
            ServerDashboards = new List<ApiItemDetail>();
            CategoriesList = new ObservableCollection<DashboardCategory>();
            if (mainWindow.UserManager != null && mainWindow.UserManager.CurrentUser != null)
            {
                var items = DashboardServerUtilities.GetItems(PublishType.Dashboard, null);
                // A null response or a null Result gives an empty list rather than an exception.
                ServerDashboards = items != null && items.Result != null ? items.Result.ToList() : new List<ApiItemDetail>();
                // Categories are sorted by name, and so are the dashboards within each; only the
                // names are kept. For example, Sales with Q2 and Q1 and HR with Staff gives HR:
                // Staff, then Sales: Q1, Q2.
                foreach (var category in ServerDashboards.GroupBy(i => i.CategoryName).OrderBy(i => i.Key))
                {
                    CategoriesList.Add(new DashboardCategory
                    {
                        Name = category.Key,
                        DashboardDetails = new ObservableCollection<RecentDashboard>(category.OrderBy(i => i.Name).Select(i => new RecentDashboard { DashboardName = i.Name }))
                    });
                }
            }
        }

        public ICommand BrowseCommand { get; set; }

        public ICommand CloseCommand { get; set; }

        /// <summary>The dashboard file of this computer to import.</summary>
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; OnPropertyChanged("FilePath"); }
        }

        public bool IsClose
        {
            get { return isClose; }
            set { isClose = value; OnPropertyChanged("IsClose"); }
        }

        /// <summary>The dashboard file chosen on this computer, as one checked entry.</summary>
        public ObservableCollection<RecentDashboard> DashboardCollection { get; set; }

        public ObservableCollection<RecentDashboard> RecentDashboards { get; set; }

        /// <summary>The dashboards of the server, which the import downloads by name.</summary>
        public List<ApiItemDetail> ServerDashboards { get; set; }

        public ObservableCollection<DashboardCategory> CategoriesList { get; set; }

        /// <summary>Dashboards to check when the window opens.</summary>
        public List<RecentDashboard> SelectedDashboards { get; set; }

        public RecentDashboard SelectedDashboard { get; set; }

        private void BrowseCommandExecuted(object parameter)
        {
            // The dialog shows only .sydx files; its label is the organization name followed by a
            // localized text.
            var dialog = new OpenFileDialog { Filter = (Application.Current.MainWindow as MainWindow).ResourceHandler.OrganizationName + " " + ResourceWrapper.OpenFileDialogReportFilterDashboard + ".sydx)|*.sydx" };
            // ShowDialog returns a nullable bool, and only true goes on, so cancelling leaves the
            // path and the list as they were.
            if (dialog.ShowDialog() == true)
            {
                FilePath = dialog.FileName;
                // Clearing first keeps the collection at one entry, the last chosen file, already
                // checked.
                DashboardCollection.Clear();
                DashboardCollection.Add(new RecentDashboard { DashboardName = Path.GetFileNameWithoutExtension(dialog.FileName), DashboardPath = dialog.FileName, IsChecked = true });
            }
        }
    }

    /// <summary>
    /// A category of the server with its dashboards.
    /// </summary>
    public class DashboardCategory
    {
        public string Name { get; set; }

        public ObservableCollection<RecentDashboard> DashboardDetails { get; set; }
    }
}
