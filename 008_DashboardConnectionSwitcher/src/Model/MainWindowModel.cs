/*
 * Stores the main window's wizard state as bindable properties. It keeps the input and output
 * paths and their earlier values, the dashboards found with their data sources, the data source
 * collections and resource paths keyed by string, the new schemas, and one Visibility per page. It
 * only stores and notifies: every setter raises a change under its property's name without
 * comparing values, and none touches another property. Switching pages therefore means setting
 * several Visibility properties in turn.
 */
namespace DashboardConnectionSwitcher.Model
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using DashboardConnectionSwitcher.ViewModel;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// The main window's data: the chosen folders, the dashboards found and their data sources, and
    /// which wizard page is shown.
    /// </summary>
    public class MainWindowModel : ViewModelBase
    {
        private string filePath;
        /// <summary>
        /// OutputFilepath's lowercase p must be used in bindings and lookups; the string passed to
        /// OnPropertyChanged matches it.
        /// </summary>
        private string outputFilepath;
        /// <summary>
        /// Set only through its property; nothing in this class copies FilePath into it, so callers
        /// keep the two in step.
        /// </summary>
        private string oldInputFilePath;
        private string oldOutputFilePath;
        /// <summary>
        /// Starts as an empty list, not null, so callers can add to it at once;
        /// dataSourceCollection and resourcesFilePathForFiles likewise start empty.
        /// </summary>
        private List<string> collectionOfSydxPresent = new List<string>();
        /// <summary>
        /// Null until a caller assigns a collection, unlike the lists around it;
        /// newSchemaCollections is the same.
        /// </summary>
        private ObservableCollection<DashboardInfo> dashboardInformation;
        /// <summary>
        /// Keys use the default case-sensitive ordinal string comparison, so two keys that differ
        /// only in case are separate entries.
        /// </summary>
        private Dictionary<string, DataSourceCollection> dataSourceCollection = new Dictionary<string, DataSourceCollection>();
        private Dictionary<string, List<string>> resourcesFilePathForFiles = new Dictionary<string, List<string>>();
        private List<SchemaInfo> newSchemaCollections;
        /// <summary>
        /// Not linked to any DashboardInfo's IsChecked here; changing it does not check or uncheck
        /// a dashboard by itself.
        /// </summary>
        private bool isCheckAllDashboards;
        /// <summary>
        /// Initial layout: only the main page grid is visible, and every other page, including the
        /// main page's processing panel, starts collapsed.
        /// </summary>
        private Visibility mainPageGridVisibility = Visibility.Visible;
        private Visibility mainPageProcessingVisibility = Visibility.Collapsed;
        private Visibility connectionDetailsPageVisibility = Visibility.Collapsed;
        private Visibility outputPageVisibility = Visibility.Collapsed;
        private Visibility processingPageVisibility = Visibility.Collapsed;
        private Visibility successPageVisibility = Visibility.Collapsed;

        public string FilePath
        {
            get
            {
                return this.filePath;
            }

            set
            {
                this.filePath = value;
                this.OnPropertyChanged("FilePath");
            }
        }

        public string OutputFilepath
        {
            get
            {
                return this.outputFilepath;
            }

            set
            {
                this.outputFilepath = value;
                this.OnPropertyChanged("OutputFilepath");
            }
        }

        public string OldInputFilePath
        {
            get
            {
                return this.oldInputFilePath;
            }

            set
            {
                this.oldInputFilePath = value;
                this.OnPropertyChanged("OldInputFilePath");
            }
        }

        public string OldOutputFilePath
        {
            get
            {
                return this.oldOutputFilePath;
            }

            set
            {
                this.oldOutputFilePath = value;
                this.OnPropertyChanged("OldOutputFilePath");
            }
        }

        public List<string> CollectionOfSydxPresent
        {
            get
            {
                return this.collectionOfSydxPresent;
            }

            set
            {
                // Replacing a list or dictionary raises a notification, but adding to the existing
                // instance does not, since these are plain collections without change events.
                this.collectionOfSydxPresent = value;
                this.OnPropertyChanged("CollectionOfSydxPresent");
            }
        }

        public ObservableCollection<DashboardInfo> DashboardInformation
        {
            get
            {
                return this.dashboardInformation;
            }

            set
            {
                // Being an ObservableCollection, its added or removed items update bound views
                // without a new assignment; only replacing the whole collection goes through this
                // setter.
                this.dashboardInformation = value;
                this.OnPropertyChanged("DashboardInformation");
            }
        }

        public Dictionary<string, DataSourceCollection> DataSourceCollection
        {
            get
            {
                return this.dataSourceCollection;
            }

            set
            {
                this.dataSourceCollection = value;
                this.OnPropertyChanged("DataSourceCollection");
            }
        }

        public Dictionary<string, List<string>> ResourcesFilePathForFiles
        {
            get
            {
                return this.resourcesFilePathForFiles;
            }

            set
            {
                this.resourcesFilePathForFiles = value;
                this.OnPropertyChanged("ResourcesFilePathForFiles");
            }
        }

        public List<SchemaInfo> NewSchemaCollections
        {
            get
            {
                return this.newSchemaCollections;
            }

            set
            {
                this.newSchemaCollections = value;
                this.OnPropertyChanged("NewSchemaCollections");
            }
        }

        public bool IsCheckAllDashboards
        {
            get
            {
                return this.isCheckAllDashboards;
            }

            set
            {
                this.isCheckAllDashboards = value;
                this.OnPropertyChanged("IsCheckAllDashboards");
            }
        }

        public Visibility MainPageGridVisibility
        {
            get
            {
                return this.mainPageGridVisibility;
            }

            set
            {
                // The Visibility properties are independent: making one page visible does not
                // collapse the others, so two pages show at once if a caller skips one.
                this.mainPageGridVisibility = value;
                this.OnPropertyChanged("MainPageGridVisibility");
            }
        }

        public Visibility MainPageProcessingVisibility
        {
            get
            {
                return this.mainPageProcessingVisibility;
            }

            set
            {
                this.mainPageProcessingVisibility = value;
                this.OnPropertyChanged("MainPageProcessingVisibility");
            }
        }

        public Visibility ConnectionDetailsPageVisibility
        {
            get
            {
                return this.connectionDetailsPageVisibility;
            }

            set
            {
                this.connectionDetailsPageVisibility = value;
                this.OnPropertyChanged("ConnectionDetailsPageVisibility");
            }
        }

        public Visibility OutputPageVisibility
        {
            get
            {
                return this.outputPageVisibility;
            }

            set
            {
                this.outputPageVisibility = value;
                this.OnPropertyChanged("OutputPageVisibility");
            }
        }

        public Visibility ProcessingPageVisibility
        {
            get
            {
                return this.processingPageVisibility;
            }

            set
            {
                this.processingPageVisibility = value;
                this.OnPropertyChanged("ProcessingPageVisibility");
            }
        }

        public Visibility SuccessPageVisibility
        {
            get
            {
                return this.successPageVisibility;
            }

            set
            {
                this.successPageVisibility = value;
                this.OnPropertyChanged("SuccessPageVisibility");
            }
        }
    }
}
