namespace DashboardApplication.DataConnection.ViewModel
{
    #region USING DIRECTIVES

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using DashboardApplication.CustomControls;
    using DashboardApplication.CustomControls.AlertWindows;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;

    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.DashboardDesigner.Security;
    using Syncfusion.DashboardDesigner.Security.Model;

    #endregion

    /// <summary>
    /// ServerExplorer control view model class.
    /// </summary>
    public class ServerExplorerViewModel : ViewModelBase
    {
        /// <summary>
        /// Represents the method that will handle a connection interface of server explorer
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argument</param>
        internal delegate void ConnectionEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Occurs when [connection established].
        /// </summary>
        internal event ConnectionEventHandler ConnectionEstablished;

        #region PRIVATE FIELDS

        /// <summary>
        /// Contains available categories from the server.
        /// </summary>
        private Collection<string> _categories;

        /// <summary>
        /// Contains available dashboard details from the server.
        /// </summary>
        private ObservableCollection<ItemDetails> _dashboardDetails;

        /// <summary>
        /// Contains available dashboards from the server.
        /// </summary>
        private List<ApiItemDetail> _dashboards;

        /// <summary>
        /// Contains available data sources from the server.
        /// </summary>
        private List<ApiItemDetail> _dataSources;

        /// <summary>
        /// Indicates to close the window
        /// </summary>
        private bool _isClose;

        /// <summary>
        /// Represents the selected dashboard.
        /// </summary>
        private ItemDetail _selectedDashboard;

        /// <summary>
        /// Represents the selected dashboards.
        /// </summary>
        private List<ApiItemDetail> _selectedDashboards;

        /// <summary>
        /// Represents the selected dataSources.
        /// </summary>
        private Collection<DataSource> _selectedDataSources;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerExplorerViewModel"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public ServerExplorerViewModel()
        {
            // Every collection starts empty rather than null, so bindings and callers can
            // enumerate them before the server returns any data.
            this.SelectedDashboards = new List<ApiItemDetail>();
            this.SelectedDataSources = new Collection<DataSource>();
            this.DataSources = new List<ApiItemDetail>();
            this.Dashboards = new List<ApiItemDetail>();
            // Observable so the view updates as category counts are added or removed without
            // replacing the collection.
            this.DashboardDetails = new ObservableCollection<ItemDetails>();
            this.Categories = new Collection<string>();
        }

        #endregion

        #region PUBLIC PROPERTIES


        /// <summary>
        /// Gets or sets the categories that are available on the server.
        /// </summary>
        /// <value>The categories.</value>
        public Collection<string> Categories
        {
            get
            {
                return this._categories;
            }

            // Only code in this assembly can replace these collections, so views can bind to them
            // but cannot swap them out.
            internal set
            {
                this._categories = value;
                this.OnPropertyChanged("Categories");
            }
        }
        /// <summary>
        /// Gets or sets the dashboard details.
        /// </summary>
        /// <value>The dashboard details.</value>
        public ObservableCollection<ItemDetails> DashboardDetails
        {
            get
            {
                return this._dashboardDetails;
            }
            internal set
            {
                this._dashboardDetails = value;
                this.OnPropertyChanged("DashboardDetails");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the is close.
        /// </summary>
        /// <value><c>true</c> if is close; otherwise, <c>false</c>.</value>
        public bool IsClose
        {
            get
            {
                return this._isClose;
            }

            set
            {
                this._isClose = value;
                this.OnPropertyChanged("IsClose");
            }
        }

        /// <summary>
        /// Gets or sets the name of the selected dashboard.
        /// </summary>
        /// <value>The name of the selected dashboard.</value>
        public ItemDetail SelectedDashboard
        {
            get
            {
                return this._selectedDashboard;
            }

            set
            {
                // Plain assignment; the selected dashboard is not checked against the Dashboards
                // list.
                this._selectedDashboard = value;
                this.OnPropertyChanged("SelectedDashboard");
            }
        }
        /// <summary>
        /// Gets or sets the selected SelectedDataSources.
        /// </summary>
        /// <value>The selected dataSources.</value>
        public Collection<DataSource> SelectedDataSources
        {
            get
            {
                return this._selectedDataSources;
            }
            internal set
            {
                this._selectedDataSources = value;
                this.OnPropertyChanged("SelectedDataSources");
            }
        }
        #endregion

        #region PRIVATE PROPERTIES

        /// <summary>
        /// Gets or sets the dashboards that are available on the server.
        /// </summary>
        /// <value>The dashboards.</value>
        internal List<ApiItemDetail> Dashboards
        {
            get
            {
                return this._dashboards;
            }
            set
            {
                this._dashboards = value;
                this.OnPropertyChanged("Dashboards");
            }
        }

        /// <summary>
        /// Gets or sets the name of the selected SelectedDashboards.
        /// </summary>
        /// <value>The name of the selected SelectedDashboards.</value>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<ApiItemDetail> SelectedDashboards
        {
            get
            {
                return this._selectedDashboards;
            }
            // Replacing the list raises a change notification, but adding items to the existing
            // List does not, so bound views only refresh when the whole list is assigned.
            set
            {
                this._selectedDashboards = value;
                this.OnPropertyChanged("SelectedDashboards");
            }
        }
        /// <summary>
        /// Gets or sets the SelectedDataSources.
        /// </summary>
        /// <value>selected dataSources.</value>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private List<ApiItemDetail> DataSources
        {
            get
            {
                return this._dataSources;
            }
            set
            {
                this._dataSources = value;
                this.OnPropertyChanged("DataSources");
            }
        }
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Method to raise the ConnectionEstablished event
        /// </summary>
        public void OnConnectionEstablished()
        {
            // Copies the handler to a local so an unsubscribe between the null check and the call
            // cannot cause a null reference.
            ServerExplorerViewModel.ConnectionEventHandler handler = this.ConnectionEstablished;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }
        #endregion
    }
}
