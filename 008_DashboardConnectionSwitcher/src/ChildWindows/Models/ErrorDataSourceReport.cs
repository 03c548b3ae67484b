/*
 * Carries one data source's entry in the error report: its name, the columns reported as
 * mismatched, and the user's ignore and overwrite choices. Each setter stores the new value first
 * and then raises a change notification through the inherited OnPropertyChanged, so bindings read
 * the updated value.
 */
namespace DashboardConnectionSwitcher.ChildWindows.Models
{
    #region Using Namespaces
    using System.Collections.Generic;
    using DashboardConnectionSwitcher.ViewModel;
    using System.Windows;
    #endregion

    public class ErrorDataSourceReport : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// The ignore and overwrite flags are set independently of each other; nothing in this
        /// class keeps them mutually exclusive.
        /// </summary>
        private bool isIgnore;

        private bool isOverWrite;

        private string datasourceName;

        /// <summary>
        /// A plain List raises no notification when items are added or removed in place; only
        /// assigning a new list through the property notifies bindings.
        /// </summary>
        private List<string> misMatchedColumns;
        #endregion

        #region Properties

        public bool IsIgnore
        {
            get
            {
                return this.isIgnore;
            }
            set
            {
                this.isIgnore = value;
                this.OnPropertyChanged("IsIgnore");
            }
        }

        public bool IsOverWrite
        {
            get
            {
                return this.isOverWrite;
            }
            set
            {
                this.isOverWrite = value;
                this.OnPropertyChanged("IsOverWrite");
            }
        }

        public string DataSourceName
        {
            get
            {
                return this.datasourceName;
            }
            set
            {
                this.datasourceName = value;
                this.OnPropertyChanged("DataSourceName");
            }
        }

        public List<string> MisMatchedColumns
        {
            get
            {
                return this.misMatchedColumns;
            }
            set
            {
                this.misMatchedColumns = value;
                this.OnPropertyChanged("MisMatchedColumns");
            }
        }
        #endregion
    }
}
