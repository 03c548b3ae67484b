/*
 * Holds the state of the connection page as bindable properties: the chosen type's index and enum
 * values, the grouped list of types, and one slot per connection kind's settings view model. The
 * constructor fills the type list from the given data provider and creates the file-format and
 * web-connector view models. Every other slot stays null until code outside this class assigns it,
 * so readers must check for null. Each setter stores its value and then raises a change
 * notification under the property's own name, whether or not the value differed.
 */
namespace DashboardConnectionSwitcher.Model
{
    using System.Windows.Data;
    using DashboardConnectionSwitcher.DataProvider;
    using DashboardConnectionSwitcher.ViewModel;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// The connection page's data: the chosen connection type (its index in the grouped list, -1 for
    /// none) and the settings view model of each type, created when the type is first chosen. The
    /// file settings and the web connector exist from the start: the SQLite and Access parameters
    /// read the file settings' IsLocal, and every change of type flags the web connector.
    /// </summary>
    public class ConnectionSwitcherModel : ViewModelBase
    {
        /// <summary>
        /// Starts at -1, below any list index, so a bound selector shows nothing chosen until a
        /// pick sets an index of 0 or more.
        /// </summary>
        private int selectedConnectionType = -1;
        /// <summary>
        /// Not set by the constructor, so it holds the enum's zero value until a setter call; the
        /// same holds for odbcDbmsType.
        /// </summary>
        private ConnectionProviderType connectionType;
        private OdbcDbmsType odbcDbmsType;
        /// <summary>
        /// Replaced whole by the setter rather than edited, so bindings see a new view only through
        /// the DataSourceComboItems notification.
        /// </summary>
        private ListCollectionView dataSourceComboItems;
        private FileFormatsViewModel fileViewModel;
        /// <summary>
        /// This and the following slots up to hiveViewModel start null; nothing in this class
        /// creates them.
        /// </summary>
        private SqlUserControlViewModel sqlViewModel;
        private SsasUserControlViewModel ssasViewModel;
        private PostgreSqlUserControlViewModel postgreSqlViewModel;
        private SqLiteViewModel sqLiteViewModel;
        private OdbcUserControlViewModel odbcViewModel;
        private OdbcAnsiSqlUserControlViewModel odbcAnsiSqlViewModel;
        private AzureTableStorageViewModel azureTableStorageViewModel;
        private SalesForceUserControlViewModel salesForceViewModel;
        private HiveUserControlViewModel hiveViewModel;
        private WebDataConnectorViewModel webDataConnectorViewModel;

        /// <summary>
        /// Needs a non-null data provider, since its list-building method is called at once.
        /// </summary>
        public ConnectionSwitcherModel(ConnectionSwitcherDataProvider dataProvider)
        {
            // Set through the properties rather than the fields, so each assignment also raises
            // its change notification.
            this.DataSourceComboItems = dataProvider.GenerateDataSourceComboBoxItems();
            // The file-format view model gets its own new data provider and dialog service, not
            // the one passed in.
            this.FileViewModel = new FileFormatsViewModel(new ConnectionDataProvider(), new DialogService());
            // Created at construction like the file settings, so unlike the other connection slots
            // it is not null afterwards unless a caller sets it to null.
            this.WebDataConnectorViewModel = new WebDataConnectorViewModel();
        }

        public int SelectedConnectionType
        {
            get
            {
                return this.selectedConnectionType;
            }

            // No equality check: assigning the current index again still raises
            // SelectedConnectionType, so handlers that react to it run again.
            set
            {
                this.selectedConnectionType = value;
                // The string must match the property name exactly; a rename that misses it leaves
                // bindings stale with no compile error. The same holds for every setter here.
                this.OnPropertyChanged("SelectedConnectionType");
            }
        }

        public ConnectionProviderType ConnectionType
        {
            get
            {
                return this.connectionType;
            }

            set
            {
                this.connectionType = value;
                this.OnPropertyChanged("ConnectionType");
            }
        }

        public OdbcDbmsType OdbcDbmsType
        {
            get
            {
                return this.odbcDbmsType;
            }

            set
            {
                this.odbcDbmsType = value;
                this.OnPropertyChanged("OdbcDbmsType");
            }
        }

        public ListCollectionView DataSourceComboItems
        {
            get
            {
                return this.dataSourceComboItems;
            }

            set
            {
                this.dataSourceComboItems = value;
                this.OnPropertyChanged("DataSourceComboItems");
            }
        }

        public FileFormatsViewModel FileViewModel
        {
            get
            {
                return this.fileViewModel;
            }

            set
            {
                this.fileViewModel = value;
                this.OnPropertyChanged("FileViewModel");
            }
        }

        public SqlUserControlViewModel SqlViewModel
        {
            get
            {
                return this.sqlViewModel;
            }

            set
            {
                this.sqlViewModel = value;
                this.OnPropertyChanged("SqlViewModel");
            }
        }

        public SsasUserControlViewModel SsasViewModel
        {
            get
            {
                return this.ssasViewModel;
            }

            set
            {
                this.ssasViewModel = value;
                this.OnPropertyChanged("SsasViewModel");
            }
        }

        public PostgreSqlUserControlViewModel PostgreSqlViewModel
        {
            get
            {
                return this.postgreSqlViewModel;
            }

            set
            {
                this.postgreSqlViewModel = value;
                this.OnPropertyChanged("PostgreSqlViewModel");
            }
        }

        public SqLiteViewModel SqLiteViewModel
        {
            get
            {
                return this.sqLiteViewModel;
            }

            set
            {
                this.sqLiteViewModel = value;
                this.OnPropertyChanged("SqLiteViewModel");
            }
        }

        public OdbcUserControlViewModel OdbcViewModel
        {
            get
            {
                return this.odbcViewModel;
            }

            set
            {
                this.odbcViewModel = value;
                this.OnPropertyChanged("OdbcViewModel");
            }
        }

        public OdbcAnsiSqlUserControlViewModel OdbcAnsiSqlViewModel
        {
            get
            {
                return this.odbcAnsiSqlViewModel;
            }

            set
            {
                this.odbcAnsiSqlViewModel = value;
                this.OnPropertyChanged("OdbcAnsiSqlViewModel");
            }
        }

        public AzureTableStorageViewModel AzureTableStorageViewModel
        {
            get
            {
                return this.azureTableStorageViewModel;
            }

            set
            {
                this.azureTableStorageViewModel = value;
                this.OnPropertyChanged("AzureTableStorageViewModel");
            }
        }

        public SalesForceUserControlViewModel SalesForceViewModel
        {
            get
            {
                return this.salesForceViewModel;
            }

            set
            {
                this.salesForceViewModel = value;
                this.OnPropertyChanged("SalesForceViewModel");
            }
        }

        public HiveUserControlViewModel HiveViewModel
        {
            get
            {
                return this.hiveViewModel;
            }

            set
            {
                this.hiveViewModel = value;
                this.OnPropertyChanged("HiveViewModel");
            }
        }

        public WebDataConnectorViewModel WebDataConnectorViewModel
        {
            get
            {
                return this.webDataConnectorViewModel;
            }

            set
            {
                this.webDataConnectorViewModel = value;
                this.OnPropertyChanged("WebDataConnectorViewModel");
            }
        }
    }
}
