/*
 * Lets a selected dashboard widget link either to another dashboard held on the local dashboard
 * server or to URLs built from grid columns. DeserializeDashboard checks the logon and finds the
 * server item that matches FilePath. It downloads that item into a per-instance temp folder, and
 * ExtractDownloadedReport unzips it and fills TabCollection with one entry per dashboard it holds.
 * TabCommandExecuted then writes the chosen tab onto SelectedItem.DashboardLinks and brings the
 * designer's linked report container in line with the widgets that are still linked. Setting
 * SelectedItem fills IsFromGrid and UrlType, and the UrlType setter pushes the type back to the
 * widget. Grid column URL editing runs in a dialog whose result comes back through a one-shot
 * event aggregator subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Serialization;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using DashboardApplication.DashboardControls.PropertyWindow.ViewModel;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.DesignLayout.ViewModel;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Model.Common;
using DashboardApplication.Modules.Controls;
using DashboardApplication.PublishHelpers;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.GridCustomization;
using DashboardApplication.Views;
using DashboardApplication.Views.GridCustomization;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Highlighting;
using Microsoft.Win32;
using Prism.Events;
using Syncfusion.Dashboard.Base;
using System.Collections.ObjectModel;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.DashboardDesigner.Security.Model;
using DashboardLink = DashboardApplication.Modules.Controls.DashboardLink;

namespace DashboardApplication.DashboardControls.PropertyWindow.ViewModel
{
    public class DashboardLinkingViewModel : ViewModelBase
    {
        #region Private Member

        /// <summary>
        /// Token of the current GridUrlExecution subscription, kept so that opening the dialog
        /// again, or handling the event, can unsubscribe the earlier handler and leave at most one
        /// active.
        /// </summary>
        private SubscriptionToken GridUrlExecutionSubscription { get; set; }

        /// <summary>
        /// Main window.
        /// </summary>
        private MainWindow MainWindow;

        /// <summary>
        /// Captured when the instance is created; it is null when there is no application or the
        /// main window is of another type. It supplies the view model handed to the grid column URL
        /// dialog.
        /// </summary>
        private MainWindow _mainWindow = Application.Current != null && Application.Current.MainWindow is MainWindow ?
                                          Application.Current.MainWindow as MainWindow : null;

        /// <summary>
        /// Button path.
        /// </summary>
        private string _buttonPath;

        /// <summary>
        /// Application data folder of this instance.
        /// </summary>
        private string _environmentFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard;

        /// <summary>
        /// Folder for the downloaded linked report.
        /// </summary>
        private string linkedReportFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard;

        /// <summary>
        /// Variable for Enable parameter setting setting button.
        /// </summary>
        private bool _enableSettingButton;

        /// <summary>
        /// Path of the selected report.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Report link selected tab.
        /// </summary>
        private LinkedReportInformation selectedTab;

        /// <summary>
        /// Grid path.
        /// </summary>
        private string _gridPath;

        /// <summary>
        /// Alert service instance.
        /// </summary>
        private IAlertBoxService iAlertBoxService;

        /// <summary>
        /// Is From Grid.
        /// </summary>
        private bool _isFromGrid;

        /// <summary>
        /// Path of the linked dashboard.
        /// </summary>
        private string _path;

        /// <summary>
        /// Gets or sets the control.
        /// </summary>
        /// <value>
        /// The control.
        /// </value>
        private DashboardDataControl _selectedItem;

        /// <summary>
        /// Url type of the widget.
        /// </summary>
        private UrlLinkType _urltype;

        /// <summary>
        /// Event aggregator instance.
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Separator of the grid column URL.
        /// </summary>
        private string _Separator;

        /// <summary>
        /// Tab Collection
        /// </summary>
        private ObservableCollection<LinkedReportInformation> tabCollection;
        #endregion
        #region Public Members

        #region FromGridCommand
        /// <summary>
        /// Bound to the browse action; it simply runs DeserializeDashboard against the current
        /// FilePath.
        /// </summary>
        public RelayCommand BrowseCommand { get; set; }

        #endregion

        #region FromGridCommand
        /// <summary>
        /// Commits SelectedTab as the linked report of the selected widget.
        /// </summary>
        public RelayCommand TabCommand { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets the button path.
        /// </summary>
        /// <value>The button path.</value>
        public string ButtonPath
        {
            get { return _buttonPath; }
            set
            {
                _buttonPath = value;
                OnPropertyChanged("ButtonPath");
            }
        }

        /// <summary>
        /// Gets or sets Dashboard click command.
        /// </summary>
        /// <value>
        /// The Dashboard click command.
        /// </value>
        public RelayCommand DashboardClickCommand { get; set; }

        /// <summary>
        /// Gets or sets EnableSettingButton details
        /// Description :Decides whether the setting button is enabled or not.  
        /// </summary>
        public bool EnableSettingButton
        {
            get { return _enableSettingButton; }
            set
            {
                _enableSettingButton = value;
                OnPropertyChanged("EnableSettingButton");
            }
        }

        #region FromGridCommand

        /// <summary>
        /// Opens the linking parameter setting window for the selected widget.
        /// </summary>
        public RelayCommand FieldCollectionCommand { get; set; }
        #endregion

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>The file path.</value>
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                OnPropertyChanged("FilePath");
            }
        }

        /// <summary>
        /// Gets or sets the selected tab.
        /// </summary>
        /// <value>
        /// The selected tab.
        /// </value>
        public LinkedReportInformation SelectedTab
        {
            get { return selectedTab; }
            set
            {
                selectedTab = value;
                OnPropertyChanged("SelectedTab");
            }
        }

        /// <summary>
        /// Gets or sets the Separator.
        /// </summary>
        public string Separator
        {
            get { return _Separator; }
            set
            {
                _Separator = value;
                OnPropertyChanged("Separator");
            }
        }

        /// <summary>
        /// Gets or sets the column URL collection.
        /// </summary>
        public RelayCommand GridColumnUrlCommand { get; set; }
        #region Grid URl
        /// <summary>
        /// Gets or sets the Grid  path.
        /// Description: Grid url path
        /// </summary>
        /// <value>The Grid path.</value>
        /// <summary>
        /// Gets or sets GridPath details
        /// Description: GridPath details
        /// </summary>
        public string GridPath
        {
            get { return _gridPath; }
            set
            {
                _gridPath = value;
                OnPropertyChanged("GridPath");
            }
        }
        #endregion

        #region HasErrors
        /// <summary>
        /// Declaring Identifier field for HasErrors.
        /// </summary>
        public static readonly DependencyProperty HasErrorsProperty = DependencyProperty.Register("HasErrors", typeof(bool), typeof(DashboardLinkingViewModel));

        /// <summary>
        /// Property to get or set the I/P to the view model, from View.
        /// </summary>
        public bool HasErrors
        {
            // Stored in the dependency property system rather than a backing field, so a view
            // binding can write it and read it back through GetValue and SetValue.
            get { return (bool)GetValue(HasErrorsProperty); }
            set { SetValue(HasErrorsProperty, value); }
        }
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether this instance is from grid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is from grid; otherwise, <c>false</c>.
        /// </value>
        public bool IsFromGrid
        {
            get { return _isFromGrid; }
            set
            {
                _isFromGrid = value;
                OnPropertyChanged("IsFromGrid");
            }
        }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path
        {
            get { return _path; }
            set
            {
                _path = value;
                OnPropertyChanged("Path");
            }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>
        /// The selected item.
        /// </value>
        public DashboardDataControl SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // The field is assigned before the null check, so assigning null just clears the
                // widget and leaves IsFromGrid and UrlType as they were.
                _selectedItem = value;
                if (value != null)
                {
                    // A custom widget with LinkSettings decides tabular linking from its own
                    // EnableTabularUrlLinking flag. Without LinkSettings it reaches the type check
                    // below, which gives false for it.
                    if (SelectedItem is DashboardCustomWidget && SelectedItem is DashboardCustomWidget && (SelectedItem as DashboardCustomWidget).CustomWidgetProperties.LinkSettings != null)
                    {
                        IsFromGrid = (SelectedItem as DashboardCustomWidget).CustomWidgetProperties.LinkSettings.EnableTabularUrlLinking;
                    }
                    else
                    {
                        IsFromGrid = SelectedItem is DashboardEjGrid || SelectedItem is DashboardPivotGrid;
                    }
                    // Going through the UrlType setter runs UrlTypeChange, but the value read here
                    // equals the widget's stored GridUrlType, so reset is false and the widget's
                    // column URL details are kept.
                    UrlType = SelectedItem.DashboardLinks.GridUrlType;
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the URL.
        /// </summary>
        /// <value>
        /// The type of the URL.
        /// </value>
        public UrlLinkType UrlType
        {
            get
            {
                return _urltype;
            }
            set
            {
                _urltype = value;
                // UrlTypeChange runs before the change notification, so the widget already carries
                // the new type when bound views react.
                UrlTypeChange();
                OnPropertyChanged("UrlType");
            }
        }

        /// <summary>
        /// Holds the FilePath from the last time the parameter window was opened; the next opening
        /// compares it with the stored ReportUrlPath.
        /// </summary>
        private string tempPath { get; set; }

        /// <summary>
        /// Gets or sets the tab collection.
        /// </summary>
        /// <value>
        /// The tab collection.
        /// </value>
        public ObservableCollection<LinkedReportInformation> TabCollection
        {
            get { return tabCollection; }
            set
            {
                tabCollection = value;
                OnPropertyChanged("TabCollection");
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardLinkingViewModel"/> class.
        /// </summary>
        /// <param name="alertBoxService">The alert box service.</param>
        public DashboardLinkingViewModel(IAlertBoxService alertBoxService, IEventAggregator eventAggregator)
        {
            // Both folders get an instance-specific suffix, e.g. the application data path plus
            // the constant plus "App_{InstanceGuid}\", and the link folder additionally ends in
            // "TempLink\". Running instances therefore never share temp files.
            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                _environmentFolder = _environmentFolder + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\";
                linkedReportFolder = linkedReportFolder + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\TempLink\\";
            }
            iAlertBoxService = alertBoxService;
            _eventAggregator = eventAggregator;
            // Read once here; the download, designer and container steps below all go through this
            // reference.
            MainWindow = Application.Current != null ? Application.Current.MainWindow as MainWindow : null;
            BrowseCommand = new RelayCommand(BrowseCommandExecuted);
            FieldCollectionCommand = new RelayCommand(FieldCollectionCommandExecuted);
            GridColumnUrlCommand = new RelayCommand(GridColumnUrlLinkingExecuted);
            TabCommand = new RelayCommand(TabCommandExecuted);
            TabCollection = new ObservableCollection<LinkedReportInformation>();
            // Sets the default type; SelectedItem is still null at this point, so UrlTypeChange
            // changes no widget.
            UrlType = UrlLinkType.BasedOnColumn;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Executes the logic for the Browse button.
        /// </summary>
        /// <param name="obj">The object.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        private void BrowseCommandExecuted(object obj)
        {
            DeserializeDashboard();
        }

        /// <summary>
        /// Does nothing while FilePath is null. Otherwise it prepares the temp folder, makes sure a
        /// user is logged on, finds the matching server item, downloads it to a fixed file and
        /// hands that file to ExtractDownloadedReport.
        /// </summary>
        public void DeserializeDashboard()
        {
            if (FilePath != null)
            {
                #region Code added to create Temp Link folder

                // The link folder is created if missing and then emptied, so only the new download
                // is present when extraction runs.
                if (!Directory.Exists(linkedReportFolder))
                {
                    Directory.CreateDirectory(linkedReportFolder);
                }

                Array.ForEach(Directory.GetFiles(linkedReportFolder), File.Delete);

                // Fixed file name; ExtractDownloadedReport builds the same path from
                // linkedReportFolder to find the download.
                string currentFilePath = linkedReportFolder + "TempLinkedReport.sydx";

                #endregion
                try
                {
                    // The response carries a validity flag and a message. When the logon is not
                    // valid, the server logon dialog is shown modally before the checks below run.
                    Tuple<bool, string> response = UserHandler.Manager.IsLogOnValid();
                    string message = response.Item2;
                    if (!response.Item1)
                    {
                        var logOn = new LogOn(LogOnType.UserLogOn, PublishType.Server);
                        logOn.ShowDialog();
                    }
                    // Linking continues only with a current user; without one, a non-empty message
                    // from the logon check is logged and shown through ShowErrorMessage.
                    if (MainWindow.UserManager.CurrentUser != null)
                    {
                        // With no logged user name, a local logon dialog is shown first. The
                        // lookup runs only if that dialog leaves a user name set.
                        if (string.IsNullOrEmpty(MainWindow.LoggedUserName) && !string.IsNullOrEmpty(FilePath))
                        {
                            LogOn logOn = new LogOn(LogOnType.UserLogOn, PublishType.Local);
                            logOn.ShowDialog();
                            if (!string.IsNullOrEmpty(MainWindow.LoggedUserName))
                            {
                                // GetItems is waited on synchronously, and a null result is
                                // treated as an empty list. An item matches when its Id text
                                // equals the part of FilePath after the last '=', or when its Name
                                // equals the URL-decoded part after the last '/', trimmed. For
                                // example, "…/Sales%20Report" matches the name "Sales Report".
                                ApiItemDetail item =
                                    (DashboardServerUtilities.GetItems(PublishType.Local).Result ?? new List<ApiItemDetail>()).FirstOrDefault(
                                        i =>
                                        {
                                            string fileName = HttpUtility.UrlDecode(FilePath.Split('/').Last() ?? "");
                                            return fileName != null && (i.Id.ToString() ==
                                                        FilePath.Split('=').Last() ||
                                                        i.Name == fileName.Trim());
                                        });
                                // No matching item: the linking error is shown and the parameter
                                // settings button is disabled.
                                if (item == null)
                                {
                                    iAlertBoxService.Show("DD013", ResourceWrapper.ErrorMessageAtLinking, ResourceWrapper.ErrorMessageAtLinkingDetail, null, MessageBoxImage.Error);
                                    EnableSettingButton = false;
                                }
                                else
                                {
                                    // Failure is reported only when the content is null and the
                                    // status is false together; in that case the method returns
                                    // without extracting.
                                    ItemResponse itemResponse = DashboardServerUtilities.DownloadItem(Guid.Parse(item.Id.ToString()), PublishType.Local);
                                    if (itemResponse.FileContent == null && !itemResponse.Status)
                                    {
                                        AlertBox.Show(itemResponse.StatusMessage, MessageBoxButton.OK,
                                                      MessageBoxImage.Error, MessageBoxResult.None);
                                        return;
                                    }
                                    else
                                    {
                                        // The bytes are written to the fixed temp file that
                                        // ExtractDownloadedReport reads.
                                        File.WriteAllBytes(currentFilePath, itemResponse.FileContent);
                                        ExtractDownloadedReport();
                                    }
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(FilePath) && (SelectedItem != null))
                        {
                            // Same lookup and download as above, without a logon prompt, because a
                            // user name is already present and a widget is selected.
                            ApiItemDetail itemDetails =
                                (DashboardServerUtilities.GetItems(PublishType.Local).Result ?? new List<ApiItemDetail>()).FirstOrDefault(
                                    i =>
                                    {
                                        string fileName = HttpUtility.UrlDecode(FilePath.Split('/').Last() ?? "");
                                        return fileName != null && (i.Id.ToString() ==
                                                    FilePath.Split('=').Last() ||
                                                    i.Name == fileName.Trim());
                                    });
                            if (itemDetails == null)
                            {
                                AlertBox.Show("DD013", ResourceWrapper.ErrorMessageAtLinking, ResourceWrapper.ErrorMessageAtLinkingDetail, null, MessageBoxImage.Error);
                                EnableSettingButton = false;
                            }
                            else
                            {
                                ItemResponse itemResponse = DashboardServerUtilities.DownloadItem(Guid.Parse(itemDetails.Id.ToString()), PublishType.Local);
                                if (itemResponse.FileContent == null && !itemResponse.Status)
                                {
                                    AlertBox.Show(itemResponse.StatusMessage, MessageBoxButton.OK,
                                                  MessageBoxImage.Error, MessageBoxResult.None);
                                    return;
                                }
                                else
                                {
                                    File.WriteAllBytes(currentFilePath, itemResponse.FileContent);
                                    ExtractDownloadedReport();
                                }
                            }
                        }
                        else if (string.IsNullOrEmpty(FilePath))
                        {
                            // An empty FilePath cannot be linked, so only the settings button is
                            // disabled.
                            EnableSettingButton = false;
                        }
                    }
                    else if (!string.IsNullOrEmpty(message))
                    {
                        ShowErrorMessage(message);
                    }
                }
                catch (InvalidOperationException e)
                {
                    // Only InvalidOperationException and ArgumentNullException are caught here.
                    // Each is logged, shown as the linking error, and disables the settings
                    // button; other exceptions propagate to the caller.
                    ExceptionLog.WriteExceptionLog(e);
                    iAlertBoxService.Show("DD013", ResourceWrapper.ErrorMessageAtLinking, ResourceWrapper.ErrorMessageAtLinkingDetail, null, MessageBoxImage.Error);
                    EnableSettingButton = false;
                }
                catch (ArgumentNullException e)
                {
                    ExceptionLog.WriteExceptionLog(e);
                    iAlertBoxService.Show("DD013", ResourceWrapper.ErrorMessageAtLinking, ResourceWrapper.ErrorMessageAtLinkingDetail, null, MessageBoxImage.Error);
                    EnableSettingButton = false;
                }
            }
        }
        /// <summary>
        /// Executes the logic for the Tab Command action.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void TabCommandExecuted(object obj)
        {
            // Ignored when no tab is selected.
            if (SelectedTab != null)
            {
                // The display name is set here and again inside UpdateLinkedDashboardContainer,
                // together with the path and unique name.
                SelectedItem.DashboardLinks.ReportDisplayName = SelectedTab.ReportName;

                UpdateLinkedDashboardContainer(SelectedTab.ReportName);
            }
        }

        /// <summary>
        /// Method to extract the downloaded report.
        /// </summary>
        public void ExtractDownloadedReport()
        {
            // Clearing first means stale tabs disappear even when extraction below fails and the
            // method returns early.
            tabCollection.Clear();

            #region Code added to download SYD file from Sync space
            // The archive is extracted under the instance folder, apart from the download folder
            // that holds the downloaded file.
            string tempDirPath = _environmentFolder + "TempDir\\TempLink\\";
            string tempDownloadPath = linkedReportFolder + "TempLinkedReport.sydx";

            try
            {
                // Any earlier extraction is removed first, since ZipFile.ExtractToDirectory throws
                // when a file it would write already exists.
                if (Directory.Exists(tempDirPath))
                {
                    Directory.Delete(tempDirPath, true);
                }
                ZipFile.ExtractToDirectory(tempDownloadPath, tempDirPath);
            }
            catch (Exception ex)
            {
                // Assembly load failures are told apart by their message text and get their own
                // alert; every other failure is reported as an unsupported file. Both are logged.
                if (ex.Message.Contains("Could not load file or assembly"))
                {
                    AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, ex, MessageBoxImage.Hand);
                }
                else
                {
                    AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, ex, MessageBoxImage.Hand);
                }
                ExceptionLog.WriteExceptionLog(ex);
                return;
            }
            // Only the file name of the last entry listed in the extraction root is kept, taken as
            // the segment after the final directory separator.
            string[] ext = Directory.GetFiles(tempDirPath);
            string[] splitedList = null;
            if (ext.Length > 0)
            {
                splitedList = ext[ext.Length - 1].Split(System.IO.Path.DirectorySeparatorChar);
            }

            // A root file named with "Settings.xml" marks a package of several dashboards: each
            // file in the Dashboards subfolder is read as a DashboardLayout and becomes a tab with
            // its DashboardId and Title. Otherwise Dashboard.xml is read as DashboardSettings and
            // gives a single tab with an empty unique name.
            if (splitedList[splitedList.Length - 1].Contains("Settings.xml"))
            {
                string[] filenames = Directory.GetFiles(tempDirPath + "Dashboards" + "\\");

                // A fresh collection is assigned through the property, so views bound to
                // TabCollection are notified of the replacement.
                TabCollection = new ObservableCollection<LinkedReportInformation>();
                foreach (string fileName in filenames)
                {
                    using (FileStream fileStreamLink = new FileStream(fileName, FileMode.Open))
                    {
                        var deserializer = new XmlSerializer(typeof(DashboardLayout));
                        var dashboardLayout = deserializer.Deserialize(fileStreamLink) as DashboardLayout;
                        // Every tab keeps the same ReportPath, the FilePath that was downloaded;
                        // tabs differ only in name and unique name.
                        TabCollection.Add(new LinkedReportInformation { ReportUniqueName = dashboardLayout.DashboardId, ReportName = dashboardLayout.Title, ReportPath = FilePath });
                    }
                }
            }
            else
            {
                using (FileStream fileStreamLink = new FileStream(tempDirPath + "Dashboard.xml", FileMode.Open))
                {
                    var deserializer = new XmlSerializer(typeof(DashboardSettings));
                    var dashboardLayout = deserializer.Deserialize(fileStreamLink) as DashboardSettings;
                    TabCollection.Add(new LinkedReportInformation { ReportUniqueName = string.Empty, ReportName = dashboardLayout.TitleProperties.Title, ReportPath = FilePath });
                }
            }
            // Marking the link as a report path makes UpdateLinkedDashboardContainer store
            // FilePath, not the display name, as ReportUrlPath.
            SelectedItem.DashboardLinks.LinkType = LinkType.ReportPath;

            // An existing selection is kept; otherwise the first tab is chosen, or null when no
            // dashboard was read.
            SelectedTab = SelectedTab == null
                                  ? (TabCollection.Count > 0 ? TabCollection[0] : null)
                                  : SelectedTab;

            #endregion Code added to download SYD file from Sync space

            #region code added to remove tempLink folder

            // The extracted files are deleted once read. The downloaded file stays until the next
            // DeserializeDashboard call empties the link folder.
            if (Directory.Exists(tempDirPath))
            {
                Directory.Delete(tempDirPath, true);
            }

            #endregion

        }

        /// <summary>
        /// Method to display the Errorr message.
        /// </summary>
        /// <param name="errorMessage">Error message from server.</param>
        private void ShowErrorMessage(string errorMessage)
        {
            // The server message is logged as an exception, shown, and the settings button is
            // disabled, matching the other failure paths.
            ExceptionLog.WriteExceptionLog(new Exception(errorMessage));
            iAlertBoxService.Show(errorMessage, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None);
            EnableSettingButton = false;
        }

        /// <summary>
        /// Executes logic for parameters setting button.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void FieldCollectionCommandExecuted(object obj)
        {
            // Logs the current link details before the window opens; these steps are skipped when
            // there is no widget or no links.
            if (SelectedItem != null && SelectedItem.DashboardLinks != null)
            {
                EventLogger.ParameterDictionary.Add("Report URL path", SelectedItem.DashboardLinks.ReportUrlPath);
                EventLogger.ParameterDictionary.Add("Report Display Name", SelectedItem.DashboardLinks.ReportDisplayName);
                EventLogger.ParameterDictionary.Add("Linnk Type", SelectedItem.DashboardLinks.LinkType.ToString());
                EventLogger.LogEvent("Set parameters window is clicked", EventLogger.Module.WidgetProperty);
            }

            // When the path from the previous opening is set and no longer equals the stored
            // ReportUrlPath of a linked report, the master widget collection is cleared.
            // Parameters chosen for the old report are therefore not carried over. On the first
            // opening tempPath is empty and nothing is cleared.
            if (!string.IsNullOrEmpty(tempPath))
            {
                if (SelectedItem.DashboardLinks.IsReportLinked && tempPath != SelectedItem.DashboardLinks.ReportUrlPath)
                {
                    SelectedItem.DashboardLinks.MasterWidgetCollection.Clear();
                }
            }

            EventLogger.ParameterDictionary.Add("File Path", FilePath);
            EventLogger.LogEvent("Set Parameters has been clicked", EventLogger.Module.WidgetProperty);
            // Updated only after the comparison above, so it always holds the path from the
            // previous opening.
            tempPath = FilePath;
            var linkingParameterSettingWindow = new LinkingParameterSettingWindow();
            // A window whose IsClose is already set after construction is never shown. Instead,
            // the widget is unlinked, given a new empty DashboardLink, and FilePath and the
            // settings button are reset.
            if (!linkingParameterSettingWindow.IsClose)
                linkingParameterSettingWindow.ShowDialog();
            else
            {
                // Code added to reset the widget properties when linking report is deleted.
                if (SelectedItem != null)
                {
                    SelectedItem.IsLinked = false;
                    SelectedItem.DashboardLinks = new DashboardLink();
                    FilePath = "";
                    EnableSettingButton = false;
                }
            }
        }

        /// <summary>
        /// Executes logic for Grid column url settings command.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void GridColumnUrlLinkingExecuted(object obj)
        {
            // Works only on a selected widget that has links.
            if (SelectedItem != null && SelectedItem.DashboardLinks != null)
            {
                var GridUrl = new GridColumnUrlSettings(_mainWindow.ViewModel);

                // The dialog edits a clone forced to the GridUrl type, so closing it without a
                // created result leaves the widget's own links unchanged.
                GridUrl.ViewModel.DashboardLinks = SelectedItem.DashboardLinks.Clone() as DashboardLink;
                GridUrl.ViewModel.DashboardLinks.GridUrlType = UrlLinkType.GridUrl;

                // The grid report is taken from the designer's selected control rather than
                // SelectedItem.
                GridUrl.ViewModel.GridReport = (MainWindow.DashboardDesigner.SelectedControl as DashboardDataControl).CurrentDashboardReport.ActiveReport;
                // The previous subscription is removed before a new one is added, so one handler
                // serves this dialog only.
                _eventAggregator.GetEvent<GridUrlExecution>().Unsubscribe(GridUrlExecutionSubscription);
                GridUrlExecutionSubscription = _eventAggregator.GetEvent<GridUrlExecution>().Subscribe(i =>
                {
                    // The lambda captures this dialog's view model, so the handler applies the
                    // links edited in this dialog.
                    VieweModel_GridUrlExecuted(GridUrl.ViewModel, i);

                });


                // The widget name is logged only when debug logging is enabled.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("Widget Display name", GridUrl.ViewModel.GridReport.ReportName);
                    EventLogger.LogEvent("Grid column URL settings window is opened", EventLogger.Module.WidgetProperty);
                }

                // Modal; the dialog is disposed once it closes, after any GridUrlExecution event
                // has been handled.
                GridUrl.ShowDialog();
                GridUrl.Dispose();
            }
        }

        /// <summary>
        /// Stores the link on the selected widget and updates the linked report collection.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private void UpdateLinkedDashboardContainer(string linkedFileName)
        {
            // Committing a tab always enables the parameter settings button.
            SetValueForEnableSettingButton();

            SelectedItem.IsLinked = true;
            // With LinkType.ReportPath, set by ExtractDownloadedReport, the server path FilePath
            // is stored; with any other link type, the display name is stored as the URL path.
            SelectedItem.DashboardLinks.ReportUrlPath = SelectedItem.DashboardLinks.LinkType == LinkType.ReportPath
                                           ? FilePath
                                           : linkedFileName;
            SelectedItem.DashboardLinks.ReportDisplayName = linkedFileName;
            SelectedItem.DashboardLinks.ReportUniqueName = SelectedTab.ReportUniqueName;

            // When a name is given, the container's collection is rebuilt from a copy. An entry
            // with this FilePath is added if none exists; otherwise its name and unique name are
            // updated in place.
            LinkedReportContainer linkedReportContainer = MainWindow.DesignerTab.LinkedReportContainer;
            if (!String.IsNullOrEmpty(linkedFileName))
            {
                List<LinkedReportInformation> linkedReportCollection =
                    linkedReportContainer.LinkedReportViewModel.ReportCollection.ToList();
                if (!linkedReportCollection.Any(i => i.ReportPath == FilePath))
                {
                    linkedReportCollection.Add(new LinkedReportInformation()
                    {
                        ReportName = linkedFileName,
                        ReportPath = FilePath,
                        ReportUniqueName = SelectedTab.ReportUniqueName
                    });
                }
                else
                {
                    linkedReportCollection.FirstOrDefault(i => i.ReportPath == FilePath).ReportName = linkedFileName;
                    linkedReportCollection.FirstOrDefault(i => i.ReportPath == FilePath).ReportUniqueName =
                        SelectedTab.ReportUniqueName;
                }
                // The container collection is cleared and refilled in list order, so bound views
                // see the added or renamed entry.
                linkedReportContainer.LinkedReportViewModel.ReportCollection.Clear();
                foreach (
                    LinkedReportInformation linkedReportInformation in
                        linkedReportCollection.ConvertAll(a => a))
                {
                    linkedReportContainer.LinkedReportViewModel.ReportCollection.Add(linkedReportInformation);
                }
            }

            // Pruning runs only when the current report has at least one linked widget. With none
            // linked, the container keeps all its entries.
            if (MainWindow.DashboardDesigner.CurrentDashboardReport != null)
            {

                if (
                    MainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Any(
                        i =>
                        i.Value is DashboardControl && (i.Value as DashboardControl).IsLinked))
                {
                    // Iterating over a copy allows entries to be removed from the container
                    // collection during the loop.
                    List<LinkedReportInformation> linkedReportCollection = new List<LinkedReportInformation>();
                    linkedReportCollection.AddRange(linkedReportContainer.LinkedReportViewModel.ReportCollection);

                    foreach (LinkedReportInformation report in linkedReportCollection)
                    {
                        // An entry is removed when no widget is linked, report-linked, and has a
                        // ReportUrlPath equal to that entry's ReportPath.
                        if (!MainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Values.Any(
                                i =>
                                i is DashboardControl && (i as DashboardControl).IsLinked &&
                                (i as DashboardControl).DashboardLinks.IsReportLinked &&
                                (i as DashboardControl).DashboardLinks.ReportUrlPath == report.ReportPath))
                            linkedReportContainer.LinkedReportViewModel.ReportCollection.Remove(report);
                    }
                }
            }
        }

        private void SetValueForEnableSettingButton()
        {
            EnableSettingButton = true;
        }

        /// <summary>
        /// Applies the selected URL type to the selected widget.
        /// </summary>
        private void UrlTypeChange()
        {
            // URL link types apply only to grids, pivot grids and custom widgets; for other
            // widgets, or when nothing is selected, this does nothing.
            if (SelectedItem != null && ((SelectedItem is DashboardEjGrid) || (SelectedItem is DashboardPivotGrid) || (SelectedItem is DashboardCustomWidget)))
            {
                // Computed before the widget's type is overwritten, so it records whether the type
                // actually changed.
                bool reset = SelectedItem.DashboardLinks.GridUrlType != UrlType;
                EventLogger.ParameterDictionary.Add("Widget Display name", SelectedItem.DisplayName);
                EventLogger.ParameterDictionary.Add("Current url type", SelectedItem.DashboardLinks.GridUrlType.ToString());
                EventLogger.ParameterDictionary.Add("Selected url type", UrlType.ToString());
                EventLogger.LogEvent("Widget URL link type is changed", EventLogger.Module.WidgetProperty);
                SelectedItem.DashboardLinks.GridUrlType = UrlType;
                // Only a real change clears GridPath and the widget's column URL details and
                // refreshes the widget; for example, moving from BasedOnColumn to GridUrl discards
                // the per-column URLs.
                if (reset)
                {
                    ResetPath();
                    SelectedItem.DashboardLinks.ColumnUrlDetailsList.Clear();
                    SelectedItem.Refresh();
                }
            }
        }

        /// <summary>
        /// Method to reset all the Path Properties
        /// </summary>
        private void ResetPath()
        {
            GridPath = "";
        }

        /// <summary>
        /// Unsubscribes first, so each subscription handles a single event. When the dialog reports
        /// creation, the widget takes the dialog's edited links object, is marked linked, and is
        /// refreshed; otherwise the widget is untouched.
        /// </summary>
        private void VieweModel_GridUrlExecuted(object sender, GridUrlEventArgs args)
        {
            _eventAggregator.GetEvent<GridUrlExecution>().Unsubscribe(GridUrlExecutionSubscription);
            var gridColumnUrlSettingsViewModel = sender as GridColumnUrlSettingsViewModel;
            if (args.IsCreated)
            {
                SelectedItem.IsLinked = true;
                SelectedItem.DashboardLinks = gridColumnUrlSettingsViewModel.DashboardLinks;
                SelectedItem.Refresh();
            }
        }
        #endregion
    }
}
