using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using DashboardApplication.Helpers;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// View model of the set parameters window: the widgets of the linked dashboard (read from the
    /// package the linking panel downloaded), the fields of the chosen one, and for each field the
    /// widget and column of this dashboard that passes its value.
    /// </summary>
    public class LinkingParameterSettingViewModel : ViewModelBase
    {
        private bool isClose;
        private Collection<MasterControlParameterClass> fieldCollection;

        public LinkingParameterSettingViewModel()
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            SelectedItem = mainWindow.DashboardDesigner.SelectedControl as DashboardDataControl;
            MasterControlSource = new Collection<ControlDissemination>();
            MasterWidgetDetail = new List<MasterWidgetDetail>();
            BindingCollection = new List<BindingDetail>();
            Widgets = new List<Report>();
            Filters = new List<FilterItem>();
            DataSources = new List<DataSource>();
            OkCommand = new RelayCommand(OkCommandExecuted);
            CancelCommand = new RelayCommand(CancelCommandExecuted);
            string linkedReportFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + mainWindow.InstanceGuid + "\\TempLink\\";
            // The linked dashboard is gone when its downloaded package is missing: the window
            // reports IsClose and the linking panel resets the link instead of showing it.
            if (SelectedItem == null || SelectedItem.DashboardLinks == null || !LoadLinkedDashboard(linkedReportFolder))
                IsClose = true;
        }

        public ICommand OkCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        public bool IsClose
        {
            get { return isClose; }
            set { isClose = value; OnPropertyChanged("IsClose"); }
        }

        /// <summary>The widget whose link is being set.</summary>
        public DashboardDataControl SelectedItem { get; set; }

        /// <summary>True for a linked package in the older single Dashboard.xml form, whose reports are kept on the data sources.</summary>
        public bool IsOldReport { get; set; }

        public List<DataSource> DataSources { get; set; }

        public List<Report> Widgets { get; set; }

        public List<FilterItem> Filters { get; set; }

        /// <summary>The widgets of the linked dashboard that receive the parameters.</summary>
        public Collection<ControlDissemination> MasterControlSource { get; set; }

        public List<FieldInfo> MasterFields { get; set; }

        public FieldInfo SelectedMasterField { get; set; }

        public string SelectedControlType { get; set; }

        public string SelectedControlSubtype { get; set; }

        public string SelectedControlName { get; set; }

        public Collection<MasterControlParameterClass> FieldCollection
        {
            get { return fieldCollection; }
            set { fieldCollection = value; OnPropertyChanged("FieldCollection"); }
        }

        public List<BindingDetail> BindingCollection { get; set; }

        public List<MasterWidgetDetail> MasterWidgetDetail { get; set; }

        /// <summary>The links kept by the last reset, put back when the window is cancelled.</summary>
        public List<MasterWidgetDetail> BackupMasterWidgetDetail { get; set; }

        /// <summary>
        /// The report of a widget of this dashboard, or of the global filter dashboard.
        /// </summary>
        public RelationalReport GetReport(string reportName)
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            RelationalReport report = mainWindow.DashboardDesigner.CurrentDashboardReport.Reports.FindReportByName(reportName);
            if (report == null && mainWindow.GlobalFilterDashboardReport != null && mainWindow.GlobalFilterDashboardReport.Reports != null)
                report = mainWindow.GlobalFilterDashboardReport.Reports.FindReportByName(reportName);
            return report;
        }

        /// <summary>
        /// Reads the widgets, filters and data sources of the linked dashboard from the downloaded
        /// package; false when there is no package.
        /// </summary>
        private bool LoadLinkedDashboard(string linkedReportFolder)
        {
            string packagePath = linkedReportFolder + "TempLinkedReport.sydx";
            if (!File.Exists(packagePath))
                return false;
            string extractPath = linkedReportFolder + "Parameters\\";
            if (Directory.Exists(extractPath))
                Directory.Delete(extractPath, true);
            ZipFile.ExtractToDirectory(packagePath, extractPath);
            try
            {
                if (File.Exists(extractPath + "Dashboard.xml"))
                {
                    IsOldReport = true;
                    DashboardSettings settings;
                    using (FileStream stream = new FileStream(extractPath + "Dashboard.xml", FileMode.Open))
                        settings = new XmlSerializer(typeof(DashboardSettings)).Deserialize(stream) as DashboardSettings;
                    Widgets = settings.Reports ?? new List<Report>();
                    DataSources = settings.DataSources ?? new List<DataSource>();
                    if (settings.FilterLayouts != null)
                        Filters = settings.FilterLayouts.SelectMany(i => i.FilterItems).ToList();
                }
                else
                {
                    // The tab the widget links to, else the first one of the package.
                    DashboardLayout layout = null;
                    foreach (string fileName in Directory.GetFiles(extractPath + "Dashboards\\"))
                    {
                        using (FileStream stream = new FileStream(fileName, FileMode.Open))
                        {
                            var current = new XmlSerializer(typeof(DashboardLayout)).Deserialize(stream) as DashboardLayout;
                            if (layout == null || current.DashboardId == SelectedItem.DashboardLinks.ReportUniqueName)
                                layout = current;
                        }
                    }
                    if (layout == null)
                        return false;
                    if (Directory.Exists(extractPath + "Widgets\\"))
                    {
                        foreach (string widgetFile in Directory.GetFiles(extractPath + "Widgets\\"))
                        {
                            string name = Path.GetFileName(widgetFile).Split('.')[0];
                            if (!layout.Layout.Any(i => i.UniqueReportName != null && i.UniqueReportName.Contains(name)))
                                continue;
                            using (FileStream stream = new FileStream(widgetFile, FileMode.Open))
                                Widgets.Add(MainWindow.xmlWidgetSerializer.Deserialize(stream) as Report);
                        }
                    }
                    string filterFile = extractPath + "Filters\\" + layout.FilterName + "_" + layout.FilterId + ".xml";
                    if (layout.FilterName != null && File.Exists(filterFile))
                    {
                        using (FileStream stream = new FileStream(filterFile, FileMode.Open))
                            Filters = (new XmlSerializer(typeof(FilterLayoutSerializer)).Deserialize(stream) as FilterLayoutSerializer).FilterItems;
                    }
                }
            }
            finally
            {
                Directory.Delete(extractPath, true);
            }
            foreach (Report widget in Widgets.Where(i => i.DashboardItem != null && i.RelationalReport != null))
                MasterControlSource.Add(new ControlDissemination { ReportName = widget.RelationalReport.ReportName, DisplayName = widget.DashboardItem.DisplayName, ControlType = widget.DashboardItem.WidgetType.ToString() });
            foreach (FilterItem filter in Filters.Where(i => i.RelationalReport != null))
                MasterControlSource.Add(new ControlDissemination { ReportName = filter.RelationalReport.ReportName, DisplayName = filter.DisplayName, ControlType = filter.WidgetType.ToString() });
            return true;
        }

        /// <summary>Stores the bound links on the widget and closes the window.</summary>
        private void OkCommandExecuted(object obj)
        {
            SelectedItem.DashboardLinks.MasterWidgetCollection = MasterWidgetDetail.Where(i => i.BindingDetails.Any(j => j.SourceDetail.UniqueColumnName != null)).ToList();
            IsClose = true;
        }

        /// <summary>Puts back the links a reset cleared and closes the window.</summary>
        private void CancelCommandExecuted(object obj)
        {
            if (BackupMasterWidgetDetail != null)
                SelectedItem.DashboardLinks.MasterWidgetCollection = BackupMasterWidgetDetail;
            IsClose = true;
        }
    }
}
