#region using directives


using DashboardApplication.DesignLayout;

using System;

using System.Diagnostics.CodeAnalysis;

using System.Linq;

#endregion // using directives


#pragma warning disable 1591

namespace DashboardApplication.ChildWindows.UserControls.ViewModel
{
   /// <summary>
   /// Holds one data source entry listed in the import dialog. It is a plain object with no
   /// property change notification, so the UI reads the values only when a binding first evaluates.
   /// </summary>
   [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
   public class DataCollection
   {
       #region Properties
       #region DataSourceName

        /// <summary>
        /// Null until assigned; nothing here checks for empty names or duplicates.
        /// </summary>
        private string _dataSourceName;

        /// <summary>
        /// Gets or sets the DataSourceName.
        /// </summary>
        /// <value>
        /// DataSourceName is assigned with the name of the datasource.
        /// </value>
        public string DataSourceName
        {
            get { return this._dataSourceName; }
            set { this._dataSourceName = value; }
        }
        #endregion // DataSourceName
        #region DataSourcePath

        private string _dataSourcePath;
        /// <summary>
        /// Gets or sets the DataSourcePath.
        /// </summary>
        /// <value>
        /// DataSourcePath is assigned with the file path of the datasource.
        /// </value>
        public string DataSourcePath
        {
            get { return this._dataSourcePath; }
            set { this._dataSourcePath = value; }
        }

        #endregion //DataSourcePath

        #region Id

        /// <summary>
        /// Left unset, Id is Guid.Empty, so entries without an assigned Id cannot be told apart by
        /// it.
        /// </summary>
        private Guid _id;
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>
        /// Id is assigned with the datasource ID.
        /// </value>
        public Guid Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        #endregion //Id

        #region IsChecked

        private bool _isChecked;
        /// <summary>
        /// Gets or sets the IsChecked.
        /// </summary>
        /// <value>
        /// IsChecked is assigned with whether the checkbox is selected or not.
        /// </value>
        public bool IsChecked
        {
            get { return this._isChecked; }
            // No change notification is raised, so setting IsChecked from code does not refresh a
            // bound checkbox; the import dialog's click handlers read this flag to decide whether
            // the import button is enabled.
            set { this._isChecked = value; }
        }

        #endregion //IsChecked

        #region IsFromServer

        /// <summary>
        /// Defaults to false.
        /// </summary>
        private bool _isFromServer;
        /// <summary>
        /// Gets or sets the IsFromServer.
        /// </summary>
        /// <value>
        /// IsFromServer is assigned with whether the datasource is from server or client.
        /// </value>
        public bool IsFromServer
        {
            get { return this._isFromServer; }
            set { this._isFromServer = value; }
        }

        #endregion //IsFromServer

        #endregion //Properties     
   }
}
