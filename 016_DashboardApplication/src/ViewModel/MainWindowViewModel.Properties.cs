using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DashboardApplication.DataConnection.Model;
using Microsoft.Win32;
using Prism.Events;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// The state of the main window that the designer's code keeps on its view model: the data
    /// engines and dashboards by data source, what was edited, the dynamic parameters and the
    /// server's users and groups.
    /// </summary>
    public partial class MainWindowViewModel
    {
        /// <summary>
        /// The static helpers of the designer, behind an instance the window hands in.
        /// </summary>
        private readonly WrapperClass.IStaticWrapper staticWrapper;

        /// <summary>
        /// The workbook of the Excel data source being connected again, whose sheets are moved
        /// into the data source's SQLite store.
        /// </summary>
        internal Syncfusion.XlsIO.IWorkbook Workbook { get; set; }

        /// <summary>
        /// Creates the view model of the main window, with the designer's static helpers and an
        /// empty list of data sources.
        /// </summary>
        public MainWindowViewModel(WrapperClass.IStaticWrapper staticWrapper)
        {
            this.staticWrapper = staticWrapper;
            this.RelationDataSources = new ObservableCollection<string>();
        }

        private bool isCheckedExplore;
        private ContainerItem selectedGadget;
        private ObservableCollection<ServerInformation> usersGroupsList;
        private ObservableCollection<DynamicParameterModel> dynamicParameters;
        private List<string> expressionDashboardParameters;
        private Dictionary<string, string> modifiedTableNames;
        private Dictionary<string, List<ModifiedColumns>> modifiedUniqueNames;

        /// <summary>
        /// Name of the operating system, from the registry, or as .NET reports it.
        /// </summary>
        public static string OSName
        {
            get
            {
                try
                {
                    using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                    {
                        var productName = key != null ? key.GetValue("ProductName") as string : null;
                        return string.IsNullOrEmpty(productName) ? Environment.OSVersion.VersionString : productName;
                    }
                }
                catch (System.Security.SecurityException)
                {
                    return Environment.OSVersion.VersionString;
                }
            }
        }

        /// <summary>
        /// The event aggregator that the designer's windows share.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// The data engine of each data source, by data source name.
        /// </summary>
        public Dictionary<string, RelationalEngine> RelationalDataManagerList { get; set; }

        /// <summary>
        /// The dashboard of each data source's widgets, by data source name.
        /// </summary>
        public Dictionary<string, DashboardReport> RelationalDashboardReportList { get; set; }

        /// <summary>
        /// Data sources edited since the widgets were last refreshed.
        /// </summary>
        public ObservableCollection<string> EditedDataSourceNames { get; set; }

        /// <summary>
        /// Dynamic parameters of the data sources.
        /// </summary>
        public ObservableCollection<DynamicParameterModel> DynamicParameters
        {
            get { return this.dynamicParameters ?? (this.dynamicParameters = new ObservableCollection<DynamicParameterModel>()); }
            set { this.dynamicParameters = value; this.OnPropertyChanged("DynamicParameters"); }
        }

        /// <summary>
        /// Dashboard parameters that the expression fields use.
        /// </summary>
        public List<string> ExpressionDashboardParameters
        {
            get { return this.expressionDashboardParameters ?? (this.expressionDashboardParameters = new List<string>()); }
            set { this.expressionDashboardParameters = value; }
        }

        /// <summary>
        /// Time stamp of each extracted table, by data source name and table name.
        /// </summary>
        public Dictionary<string, string> ModifiedTableNames
        {
            get { return this.modifiedTableNames ?? (this.modifiedTableNames = new Dictionary<string, string>()); }
            set { this.modifiedTableNames = value; }
        }

        /// <summary>
        /// Columns renamed in each data source, by data source name.
        /// </summary>
        public Dictionary<string, List<ModifiedColumns>> ModifiedUniqueNames
        {
            get { return this.modifiedUniqueNames ?? (this.modifiedUniqueNames = new Dictionary<string, List<ModifiedColumns>>()); }
            set { this.modifiedUniqueNames = value; }
        }

        /// <summary>
        /// Set while a data source is edited (reconnected) rather than created.
        /// </summary>
        public bool IsEdited { get; set; }

        /// <summary>
        /// Set when a table of the data source was changed.
        /// </summary>
        public bool IsTableUpdated { get; set; }

        /// <summary>
        /// Set when the data source's data is extracted rather than queried live.
        /// </summary>
        public bool IsExtractMode { get; set; }

        /// <summary>
        /// The database server of an ODBC data source.
        /// </summary>
        public OdbcDbmsType OdbcDbmsServerType { get; set; }

        /// <summary>
        /// The widget selected in the widgets container.
        /// </summary>
        public ContainerItem SelectedGadget
        {
            get { return this.selectedGadget; }
            set { this.selectedGadget = value; this.OnPropertyChanged("SelectedGadget"); }
        }

        /// <summary>
        /// Set while the server explorer is shown.
        /// </summary>
        public bool IsCheckedExplore
        {
            get { return this.isCheckedExplore; }
            set { this.isCheckedExplore = value; this.OnPropertyChanged("IsCheckedExplore"); }
        }

        /// <summary>
        /// The users and groups of the dashboard server, for the preview as a user.
        /// </summary>
        public ObservableCollection<ServerInformation> UsersGroupsList
        {
            get { return this.usersGroupsList; }
            set { this.usersGroupsList = value; this.OnPropertyChanged("UsersGroupsList"); }
        }

        /// <summary>
        /// The main window's working folder of this instance (temporary databases and files), read
        /// on the UI thread: the extracts of File > Open and of the data source wizard ask for it
        /// from their workers.
        /// </summary>
        internal string EnvironmentFolder
        {
            get { return System.Windows.Application.Current.Dispatcher.Invoke(() => ((MainWindow)System.Windows.Application.Current.MainWindow).EnvironmentFolder); }
        }
    }
}
