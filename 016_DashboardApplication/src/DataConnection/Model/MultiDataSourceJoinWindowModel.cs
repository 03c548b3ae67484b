/*
 * Holds the selections for joining two data sources: a left and a right data source name, the
 * column chosen on each side, a flag that enables each column choice, and the lists offered for
 * each pick. Every property stores its value and then raises a change notification through the
 * base class so bound controls refresh. The sides are independent, and no setter updates another
 * property, so loading a source's columns is left to code outside this model.
 */
using System.Collections.ObjectModel;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.ViewModel;

namespace DashboardApplication.DataConnection.Model
{
    public class MultiDataSourceJoinWindowModel : ViewModelBase
    {
        private string _leftDataSource;
        private string _rightDataSource;
        private SchemaInfo _leftDataSourceColumn;
        private SchemaInfo _rightDataSourceColumn;
        /// <summary>
        /// Both enable flags start false and change only by direct assignment; choosing a data
        /// source does not switch them on.
        /// </summary>
        private bool _leftDataSourceColumnEnable;
        private bool _rightDataSourceColumnEnable;
        /// <summary>
        /// The four collections start empty rather than null, so bindings have a list from the
        /// start. Replacing one raises this class's notification, while item changes are announced
        /// by the ObservableCollection itself.
        /// </summary>
        private ObservableCollection<string> _leftDataSources = new ObservableCollection<string>();
        private ObservableCollection<string> _rightDataSources = new ObservableCollection<string>();
        private ObservableCollection<SchemaInfo> _leftDataSourceColumns = new ObservableCollection<SchemaInfo>();
        private ObservableCollection<SchemaInfo> _rightDataSourceColumns = new ObservableCollection<SchemaInfo>();


        public string LeftDataSource
        {
            get
            {
                return _leftDataSource;
            }
            set
            {
                _leftDataSource = value;
                OnPropertyChanged("LeftDataSource");
            }
        }
        public string RightDataSource
        {
            get
            {
                return _rightDataSource;
            }
            set
            {
                _rightDataSource = value;
                OnPropertyChanged("RightDataSource");
            }
        }
        public SchemaInfo LeftDataSourceColumn
        {
            get
            {
                return _leftDataSourceColumn;
            }
            set
            {
                // Stored as given, without a check that the column belongs to
                // LeftDataSourceColumns or to the current LeftDataSource.
                _leftDataSourceColumn = value;
                OnPropertyChanged("LeftDataSourceColumn");
            }
        }
        public SchemaInfo RightDataSourceColumn
        {
            get
            {
                return _rightDataSourceColumn;
            }
            set
            {
                _rightDataSourceColumn = value;
                OnPropertyChanged("RightDataSourceColumn");
            }
        }
        public bool LeftDataSourceColumnEnable
        {
            get
            {
                return _leftDataSourceColumnEnable;
            }
            set
            {
                _leftDataSourceColumnEnable = value;
                OnPropertyChanged("LeftDataSourceColumnEnable");
            }
        }
        public bool RightDataSourceColumnEnable
        {
            get
            {
                return _rightDataSourceColumnEnable;
            }
            set
            {
                _rightDataSourceColumnEnable = value;
                OnPropertyChanged("RightDataSourceColumnEnable");
            }
        }
        public ObservableCollection<string> LeftDataSources
        {
            get
            {
                return _leftDataSources;
            }
            set
            {
                _leftDataSources = value;
                OnPropertyChanged("LeftDataSources");
            }
        }
        public ObservableCollection<string> RightDataSources
        {
            get
            {
                return _rightDataSources;
            }
            set
            {
                _rightDataSources = value;
                OnPropertyChanged("RightDataSources");
            }
        }
        public ObservableCollection<SchemaInfo> LeftDataSourceColumns
        {
            get
            {
                return _leftDataSourceColumns;
            }
            set
            {
                _leftDataSourceColumns = value;
                OnPropertyChanged("LeftDataSourceColumns");
            }
        }
        public ObservableCollection<SchemaInfo> RightDataSourceColumns
        {
            get
            {
                return _rightDataSourceColumns;
            }
            set
            {
                _rightDataSourceColumns = value;
                OnPropertyChanged("RightDataSourceColumns");
            }
        }
    }
}
