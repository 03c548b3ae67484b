/*
 * Backs a dialog for picking a column to add as a user filter. The constructor lists the
 * relational data sources known to DataSourceWizardViewModel, adds a query-parameters entry when
 * the main window has query or linked parameters, and selects the first source. Selecting a source
 * fills ColumnsList, picks a default SelectedColumn and sets HasColumns. The Done command records
 * whether the user chose or cancelled and closes the dialog.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.ViewModel;

namespace DashboardApplication.DataConnection.ViewModel
{
    public class UserFilterAddColumnViewModel : ViewModelBase
    {
        #region Declaration

        private List<SchemaInfo> _columnsList;
        private List<string> _dataSources;
        private bool _hasColumns;
        private bool _isClose;
        private bool _isSsas;
        private SchemaInfo _selectedColumnInfo;
        private string _selectedDataSource;
        /// <summary>
        /// Read when the instance is created, before the constructor body runs. The constructor and
        /// the query-parameter branch dereference it, so the application's main window must be a
        /// MainWindow by then.
        /// </summary>
        private MainWindow mainwindow = Application.Current.MainWindow as MainWindow;

        #endregion Declaration

        #region Constructor

        public UserFilterAddColumnViewModel()
        {
            // ToList gives a new list, so appending the query-parameters entry below does not
            // alter RdbDictionary.
            DataSources = DataSourceWizardViewModel.RdbDictionary.Keys.ToList();
            if (mainwindow.ViewModel.DynamicQueryParameters.Count > 0)
            {
                // Only QueryParameter and LinkedParameter modes qualify; if no parameter has
                // either mode, no entry is added.
                if (mainwindow.ViewModel.DynamicQueryParameters.Any(delegate(DashboardParameter parameter) { return parameter.Mode == ParameterMode.QueryParameter || parameter.Mode == ParameterMode.LinkedParameter; }))
                {
                    DataSources.Add(ResourceWrapper.DataConnectionAddQueryParameters);
                }
            }
            // With no data sources this is null. The setter then sees no change and skips the
            // column lookup, leaving ColumnsList null and HasColumns false.
            SelectedDataSource = DataSources.FirstOrDefault();
            DoneCommand = new RelayCommand(DoneCommandHandler);
        }

        #endregion Constructor

        #region Public Properties

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<SchemaInfo> ColumnsList
        {
            get
            {
                return _columnsList;
            }

            private set
            {
                _columnsList = value;
                OnPropertyChanged("ColumnsList");
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> DataSources
        {
            get
            {
                return _dataSources;
            }

            private set
            {
                _dataSources = value;
                OnPropertyChanged("DataSources");
            }
        }

        public ICommand DoneCommand { get; set; }

        public bool HasColumns
        {
            get
            {
                return _hasColumns;
            }

            set
            {
                _hasColumns = value;
                OnPropertyChanged("HasColumns");
            }
        }

        public bool IsClose
        {
            get
            {
                return _isClose;
            }

            set
            {
                _isClose = value;
                OnPropertyChanged("IsClose");
            }
        }

        public bool IsEdit { get; set; }

        public bool IsSelected { get; set; }

        public bool IsSsas
        {
            get
            {
                return _isSsas;
            }

            set
            {
                _isSsas = value;
                OnPropertyChanged("IsSSAS");
            }
        }

        public SchemaInfo SelectedColumn
        {
            get
            {
                return _selectedColumnInfo;
            }

            set
            {
                _selectedColumnInfo = value;
                OnPropertyChanged("SelectedColumn");
            }
        }

        public string SelectedDataSource
        {
            get
            {
                return _selectedDataSource;
            }

            set
            {
                // Columns are rebuilt only when the value differs. Reassigning the current source
                // still stores it and raises the notification but keeps the current columns.
                if (value != SelectedDataSource)
                {
                    if (value.Equals(ResourceWrapper.DataConnectionAddQueryParameters))
                    {
                        List<DashboardParameter> parameters = mainwindow.ViewModel.DynamicQueryParameters;
                        List<SchemaInfo> Columnslist = new List<SchemaInfo>();
                        parameters.ForEach(delegate(DashboardParameter dashboardparameter)
                        {
                            // Every parameter that is not a report parameter becomes a column
                            // tagged with the query-parameters source name, and the column carries
                            // the parameter itself.
                            if (dashboardparameter.Mode != ParameterMode.ReportParameter)
                            {
                                SchemaInfo colInfo = new SchemaInfo();
                                colInfo.Caption = dashboardparameter.ParameterName;
                                // Mapping by data type: String becomes Dimension with data type
                                // string, Integer becomes Measure with Integer, DateTime becomes
                                // Date with DateTime, Boolean becomes Dimension with Boolean, and
                                // any other type becomes UnAssigned with a null data type.
                                colInfo.ColumnType = dashboardparameter.DataType == DashboardParameterDataType.String ? FieldType.Dimension : dashboardparameter.DataType == DashboardParameterDataType.Integer ? FieldType.Measure : dashboardparameter.DataType == DashboardParameterDataType.DateTime ? FieldType.Date : dashboardparameter.DataType == DashboardParameterDataType.Boolean ? FieldType.Dimension : FieldType.UnAssigned;
                                colInfo.DataType = dashboardparameter.DataType == DashboardParameterDataType.String ? "string" : dashboardparameter.DataType == DashboardParameterDataType.Integer ? "Integer" : dashboardparameter.DataType == DashboardParameterDataType.DateTime ? "DateTime" : dashboardparameter.DataType == DashboardParameterDataType.Boolean ? "Boolean" : null;
                                colInfo.DashboardParameters = dashboardparameter;
                                colInfo.DataSourceName = ResourceWrapper.DataConnectionAddQueryParameters;
                                Columnslist.Add(colInfo);
                            }
                        });
                        ColumnsList = new List<SchemaInfo>(Columnslist).ToList();
                        SelectedColumn = ColumnsList.FirstOrDefault();
                        // IsSsas is not touched in this branch, so it keeps the value from the
                        // last relational source chosen.
                        HasColumns = ColumnsList.Count == 0 ? false : true;
                    }
                    else if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(value))
                    {
                        RelationalConnectionProperties rdb = DataSourceWizardViewModel.RdbDictionary[value];
                        // A connection without a data engine counts as non-SSAS.
                        IsSsas = (rdb.DataEngine == null)
                                     ? false
                                     : rdb.DataEngine.ConnectionType == ConnectionProviderType.SSAS;
                        // Flattens the columns of every schema entry. It keeps selected dimension
                        // columns whose data type is not Byte[], and every date column whether
                        // selected or not, because the date test sits outside the other
                        // conditions.
                        ColumnsList =
                            new List<SchemaInfo>(
                                rdb.SchemaDetails.SelectMany(
                                    i =>
                                    i.SchemaInfoCollection.Where(
                                        j =>
                                        (j.ColumnType == FieldType.Dimension &&
                                         j.IsSelected&&j.DataType!="Byte[]") ||
                                        j.ColumnType == FieldType.Date)).ToList());
                        if (IsSsas)
                        {
                            // For SSAS the default is the first child of the first listed entry,
                            // not the entry itself. An empty list leaves SelectedColumn at its
                            // previous value, and an entry with no child collection gives null.
                            SchemaInfo schmaInfo = ColumnsList.FirstOrDefault();
                            if (schmaInfo != null)
                            {
                                SelectedColumn = (schmaInfo.SchemaInfoCollection != null)
                                                     ? schmaInfo.SchemaInfoCollection.FirstOrDefault()
                                                     : null;
                            }
                        }
                        else
                        {
                            SelectedColumn = ColumnsList.FirstOrDefault();
                        }
                        HasColumns = ColumnsList.Count == 0 ? false : true;
                    }
                    else
                    {
                        // A source that is neither the query-parameters entry nor a known key
                        // leaves ColumnsList and SelectedColumn as they were.
                        HasColumns = false;
                    }
                }

                // Stored only after the branch above, so code inside the branch that reads
                // SelectedDataSource still sees the previous source.
                _selectedDataSource = value;
                OnPropertyChanged("SelectedDataSource");
            }
        }

        #endregion Public Properties

        #region Command Handlers

        /// <summary>
        /// The command parameter is cast to string: exactly "Add" means choose, and any other
        /// string or null means cancel. IsSelected is set before IsClose, so a handler that reacts
        /// to IsClose already sees the final choice. The choice is then added to the logger's
        /// parameters before the event is logged.
        /// </summary>
        private void DoneCommandHandler(object obj)
        {
            IsSelected = ((string)obj == "Add") ? true : false;
            IsClose = true;
            EventLogger.ParameterDictionary.Add("ChooseOrCancel", IsSelected ? "Choose" : "Cancel");
            EventLogger.LogEvent("User filter choose or cancel option is clicked", EventLogger.Module.UserFilter);
        }

        #endregion Command Handlers
    }
}
