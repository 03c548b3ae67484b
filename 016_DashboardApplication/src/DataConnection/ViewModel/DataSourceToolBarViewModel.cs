using DashboardApplication.DataConnection.DataProvider;
using DashboardApplication.ViewModel;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Threading;
using CefSharp.Wpf;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Class used for View model of dataSourceToolBar
    /// </summary>
    public class DataSourceToolBarViewModel : ViewModelBase
    {
        #region Fields
        private DataDesignViewModel _datadesignViewModel;
        /// <summary>
        /// The grid instance is shared with the view, so commands on the toolbar act on the grid
        /// that is actually shown.
        /// </summary>
        private SfDataGrid _dataGridControl;
        
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets the data design view model.
        /// </summary>
        /// <value>The data design view model.</value>
        public DataDesignViewModel DataDesignViewModel
        {
            get { return _datadesignViewModel; }
            set
            {
                _datadesignViewModel = value;
                this.OnPropertyChanged("DataDesignViewModel");
            }
        }

        /// <summary>
        /// Starts false, so the toolbar opens outside extract mode until a caller sets it.
        /// </summary>
        private bool _isExtractMode;
        #endregion

        #region
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceToolBarViewModel" /> class.
        /// </summary>
        public DataSourceToolBarViewModel()
        {
        }

        /// <summary>
        /// A flag despite its name. Bindings treat it as a boolean switch for the tooltip, not as
        /// text.
        /// </summary>
        private bool _toolTipText;
        /// <summary>
        /// Gets or sets a value indicating whether [tool tip text].
        /// </summary>
        /// <value><c>true</c> if [tool tip text]; otherwise, <c>false</c>.</value>
        public bool ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                _toolTipText = value;
                this.OnPropertyChanged("ToolTipText");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DataSourceToolBarViewModel" /> is extract mode.
        /// </summary>
        /// <value><c>true</c> if extract mode; otherwise, <c>false</c>.</value>
        public bool IsExtractMode
        {
            get { return _isExtractMode; }
            set
            {
                _isExtractMode = value;
                this.OnPropertyChanged("IsExtractMode");
            }
        }

        /// <summary>
        /// Gets or sets the data grid control.
        /// </summary>
        /// <value>The data grid control.</value>
        public SfDataGrid DataGridControl
        {
            get { return _dataGridControl; }
            set
            {
                _dataGridControl = value;
                this.OnPropertyChanged("DataGridControl");
            }
        }
        #endregion
    }
}
