/*
 * Opens a linked dashboard when the user double-clicks an entry in ReportCollection. The
 * double-click command works out which server dashboard the entry's ReportPath refers to, asking
 * the user to log on first if needed. It then downloads that dashboard as a .sydx file into a
 * per-instance temp folder and starts whatever program the Windows registry associates with .sydx
 * on it. GetAssociatedProgram performs that registry lookup, and an empty result stops the launch
 * with an error alert.
 */
using DashboardApplication.Helpers;
using Syncfusion.DashboardDesigner.Security.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows;
using DashboardApplication.Localization;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.PublishHelpers;
using Microsoft.Win32;

namespace DashboardApplication.DesignLayout.ViewModel
{
    public class LinkedReportViewModel
    {
        /// <summary>
        /// used to access current instance of main window at any point.
        /// </summary>
        private MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
        /// <summary>
        /// Temporary folder for downloaded linked reports.
        /// </summary>
        string linkedReportFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                     FileAndDirectoryConstants.SyncfusionDashboard + "App_" +
                                     (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\TempLink\\";

        public RelayCommand MouseDoubleClickCommand { get; set; }

        private ObservableCollection<LinkedReportInformation> _reportCollection;
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public ObservableCollection<LinkedReportInformation> ReportCollection
        {
            get { return _reportCollection; }
            set { _reportCollection = value; }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="LinkedReportViewModel"/> class.
        /// </summary>
        public LinkedReportViewModel()
        {
            ReportCollection = new ObservableCollection<LinkedReportInformation>();

            // The view binds to this command, and RelayCommand passes it the bound
            // LinkedReportInformation.
            MouseDoubleClickCommand = new RelayCommand(DoubleClickExecuted);
        }

        /// <summary>
        /// Execute double click  action
        /// </summary>
        /// <param name="obj">selected class</param>
        private void DoubleClickExecuted(object obj)
        {
            // A double-click that arrives without a bound item is ignored.
            if (obj == null)

                return;
            string selectedPath = (obj as LinkedReportInformation).ReportPath;

            if (!Directory.Exists(linkedReportFolder))
            {

                Directory.CreateDirectory(linkedReportFolder);
            }
            // Every file already in the temp folder is deleted before each download, so the folder
            // holds only the dashboard being opened now.
            Array.ForEach(Directory.GetFiles(linkedReportFolder), File.Delete);

            ApiItemDetail itemDetail = null;
            // With no current user or server, the logon dialog is shown only when IsLogOnValid
            // reports true in its first value; if that still leaves no logged user name, nothing
            // is opened.
            if (mainWindow.UserManager.CurrentUser == null || string.IsNullOrEmpty(mainWindow.UserManager.CurrentUser.Server))
            {
                if (mainWindow.UserManager.IsLogOnValid().Item1)
                {
                    LogOn logOnWindow = new LogOn(LogOnType.UserLogOn, (PublishType)4);
                    logOnWindow.ShowDialog();
                }
                if (string.IsNullOrEmpty(mainWindow.LoggedUserName))
                    return;
            }
            // When the user is not logged on, the logon dialog is shown, and the server is
            // searched only if the logon succeeds.
            if (string.IsNullOrEmpty(mainWindow.LoggedUserName))
            {
                LogOn logOnWindow = new LogOn(LogOnType.UserLogOn, (PublishType)4);
                logOnWindow.ShowDialog();
                if (!string.IsNullOrEmpty(mainWindow.LoggedUserName))
                {
                    itemDetail = (DashboardServerUtilities.GetItems(PublishType.Dashboard).Result ?? new List<ApiItemDetail>()).FirstOrDefault(i =>
                            {
                                // The item's name is taken from the last '/' segment of the path,
                                // URL-decoded, and its id is the text after the last '='. For
                                // example, "reports/Sales%20Q1" gives the name "Sales Q1"; with no
                                // '=', the whole path is compared as the id.
                                string name = HttpUtility.UrlDecode(selectedPath.Split('/').Last() ?? "");
                        return name != null && (i.Id.ToString() == selectedPath.Split('=').Last() || i.Name == name.Trim());
                            });
                }
                else
                    return;
            }
            else
            {
                itemDetail = (DashboardServerUtilities.GetItems(PublishType.Dashboard).Result ?? new List<ApiItemDetail>()).FirstOrDefault(i =>
                        {
                            string name = HttpUtility.UrlDecode(selectedPath.Split('/').Last() ?? "");
                    return name != null && (i.Id.ToString() == selectedPath.Split('=').Last() || i.Name == name.Trim());
                        });
            }
            // A path that matches no server dashboard ends with an error alert instead of a
            // download.
            if (itemDetail == null)
            {
                AlertBox.ShowDescription = true;
                AlertBox.Show("DD009", ResourceWrapper.ErrorWhileLaunchingLinkedDashboard, ResourceWrapper.ErrorWhileLaunchingLinkedDashboardDetail, null, MessageBoxImage.Error);
                return;
            }
            // The file is named after the server item, and the full path is resolved before the
            // check below.
            string filename = Path.GetFullPath(linkedReportFolder + itemDetail.Name + ".sydx");
            // The file is written only if the resolved path is still inside the temp folder. A
            // name containing "..\" could resolve elsewhere, and that case is rejected with the
            // same alert.
            if (!filename.StartsWith(Path.GetFullPath(linkedReportFolder), StringComparison.OrdinalIgnoreCase))
            {
                AlertBox.ShowDescription = true;
                AlertBox.Show("DD009", ResourceWrapper.ErrorWhileLaunchingLinkedDashboard, ResourceWrapper.ErrorWhileLaunchingLinkedDashboardDetail, null, MessageBoxImage.Error);
                return;
            }
            // The item list is fetched and matched again here with the same rule, and its Id is
            // parsed as a Guid for the download request.
            ItemResponse bytecontent = DashboardServerUtilities.DownloadItem(Guid.Parse((DashboardServerUtilities.GetItems(PublishType.Dashboard).Result ?? new List<ApiItemDetail>()).FirstOrDefault(i =>
            {
                string name = HttpUtility.UrlDecode(selectedPath.Split('/').Last() ?? "");
                return name != null && (i.Id.ToString() == selectedPath.Split('=').Last() || i.Name == name.Trim());
            }).Id.ToString()), PublishType.Dashboard);
            File.WriteAllBytes(filename, bytecontent.FileContent);
            // The registry is searched for the launcher only after the file is written, so an
            // unregistered extension leaves the downloaded file in the temp folder.
            string associatedProgram = GetAssociatedProgram(".sydx");
            if (string.IsNullOrEmpty(associatedProgram))
            {
                AlertBox.ShowDescription = true;
                AlertBox.Show("DD009", ResourceWrapper.ErrorWhileLaunchingLinkedDashboard, ResourceWrapper.ErrorWhileLaunchingLinkedDashboardDetail, null, MessageBoxImage.Error);
                return;
            }
            // The file path is wrapped in quotes so that a temp path containing spaces reaches the
            // program as a single argument.
            new Process
            {
                StartInfo =
                {
                    FileName =  associatedProgram,
                    Arguments = "\"" + filename + "\""
                }
            }.Start();
        }
       
       
       
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static string GetAssociatedProgram(string fileExtension) 
        {
            RegistryKey registry = Registry.ClassesRoot;
            RegistryKey registry2 = Registry.ClassesRoot;


            try
            {
                // A missing leading dot is added, so "sydx" and ".sydx" look up the same key.
                if (fileExtension.Substring(0, 1) != ".")
                {
                    fileExtension = "." + fileExtension;
                }
                registry = registry.OpenSubKey(fileExtension.Trim());
                string programID = registry.GetValue("").ToString();
                registry2 = registry2.OpenSubKey(programID + "\\shell\\open\\command");
                // The command is split on double quotes. The quoted command "\"C:\App\d.exe\"
                // \"%1\"" splits into "", "C:\App\d.exe", " ", "%1", "". Its first part is blank,
                // so the second part is returned. An unquoted "d.exe %1" stays whole as the first
                // part and becomes "d.exe " once %1 is removed.
                string[] tmp = registry2.GetValue(null).ToString().Split(new string[] { "\"" }, StringSplitOptions.None);
                if (tmp[0].Trim().Length > 0)
                {
                    return tmp[0].Replace("%1", "");
                }
                else
                {
                    return tmp[1].Replace("%1", "");
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex, null);
                return "";
            }
        }
    }
    /// <summary>
    /// Holds the details of a linked report.
    /// </summary>
    public class LinkedReportInformation
    {
        /// <summary>
        /// Stores ReportName.
        /// </summary>
        private string _reportName;
        /// <summary>
        /// Stores ReportPath.
        /// </summary>
        private string _reportPath;
        /// <summary>
        /// Stores Report Unique Name
        /// </summary>
        private string _reportUniqueName;
        /// <summary>
        /// Gets or sets the Report Name.
        /// </summary>
        public string ReportName
        {
            get { return _reportName; }
            set { _reportName = value; }
        }
        /// <summary>
        /// Gets or sets the Report Path.
        /// </summary>
        public string ReportPath
        {
            get { return _reportPath; }
            set { _reportPath = value; }
        }
        /// <summary>
        /// Gets or sets the Report Unique Name.
        /// </summary>
        public string ReportUniqueName
        {
            get { return _reportUniqueName; }
            set { _reportUniqueName = value; }
        }
    }
}
