namespace DashboardApplication.DataConnection.ViewModel
{
    #region USING DIRECTIVES

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;

    using DashboardApplication.CustomControls;
    using DashboardApplication.CustomControls.AlertWindows;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.DesignerLogManager;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.Views;

    using Syncfusion.Dashboard.Base.Data;

    #endregion

    /// <summary>
    /// Class to hold the query dialog box
    /// </summary>
    public class QueryParameterViewModel : DashboardApplication.ViewModel.ViewModelBase
    {
        /// <summary>
        /// Occurs when [QueryParameterAdded].
        /// </summary>
        internal event QueryParameterViewModel.ParameterAddedEventHandler QueryParameterAdded;

        #region PRIVATE FIELDS

        /// <summary>
        /// Indicates whether to close the window
        /// </summary>
        private bool _isClose;


        /// <summary>
        /// Field Parameters
        /// </summary>
        private ObservableCollection<QueryParameters> _parameters;

        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Add parameter command
        /// </summary>
        public RelayCommand AddParameterCommand
        {
            get;
            set;
        }

        /// <summary>
        ///  cancel command
        /// </summary>
        public RelayCommand CancelCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the add parameter command.
        /// </summary>
        /// <value>The add parameter command.</value>
        public System.Windows.Input.ICommand CreateParameterCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the delete command.
        /// </summary>
        /// <value>The delete command.</value>
        public System.Windows.Input.ICommand DeleteCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether to close the window
        /// </summary>
        public bool IsClose
        {
            get
            {
                return _isClose;
            }
            set
            {
                _isClose = value;
                this.OnPropertyChanged("IsClose");
            }
        }

        /// <summary>
        /// Query Parameters Collection
        /// </summary>
        public ObservableCollection<QueryParameters> Parameters
        {
            get
            {
                return _parameters;
            }
            private set
            {
                _parameters = value;
                this.OnPropertyChanged("Parameters");
            }
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryParameterViewModel"/> class.
        /// </summary>
        public QueryParameterViewModel()
        {
            this.Parameters = new ObservableCollection<QueryParameters>();
            this.CreateParameterCommand = new RelayCommand(this.CreateParameter);
            this.DeleteCommand = new RelayCommand(this.DeleteParameter);
            this.AddParameterCommand = new RelayCommand(this.AddParameter);
            this.CancelCommand = new RelayCommand(this.Cancel);
        }


        #endregion

        #region PUBLIC

        /// <summary>
        /// Method to raise QueryParameterAdded event.
        /// </summary>
        public void OnQueryParameterAdded()
        {
            // Copies the handler to a local first so a subscriber removed between the null check
            // and the call cannot cause a null reference.
            QueryParameterViewModel.ParameterAddedEventHandler handler = this.QueryParameterAdded;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }
        #endregion

        #region PRIVATE

        /// <summary>
        /// Add parameter method to add to parameters into the collection.
        /// </summary>
        /// <param name="commandParameter">The command parameter.</param>
        private void AddParameter(object commandParameter)
        {
            // Assumes the main window is a MainWindow; any other window type makes this cast null
            // and throws on access.
            var Dashboardparameters = (Application.Current.MainWindow as MainWindow).ViewModel.DynamicQueryParameters;
            // Names are compared ignoring case, so "param1" clashes with a dashboard parameter
            // named "Param1".
            if (Dashboardparameters.Count > 0 && this.Parameters.Count > 0 && this.Parameters.Any(i => Dashboardparameters.Any(j => j.ParameterName.Equals(i.Name, StringComparison.InvariantCultureIgnoreCase))))
            {
                AlertBox.Show(ResourceWrapper.DashboardParmeterAlertMessageInqueryParameter, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                // Keeps the dialog open so the user can rename the clashing parameter.
                IsClose = false;
                return;
            }
            // Duplicates within the dialog are grouped with the default case-sensitive comparison,
            // unlike the dashboard check above, so "Param1" and "param1" are both accepted here.
            List<IGrouping<string, QueryParameters>> duplicateParameters = this.Parameters.GroupBy(x => x.Name).Where(x => x.Count() > 1).ToList();
            if (duplicateParameters != null && duplicateParameters.Count > 0)
            {
                AlertBox.Show(ResourceWrapper.DashboardParmeterAlertMessageInqueryParameter, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                IsClose = false;
            }
            else
            {
                // The event is raised only when there are no clashes; closing the window is left
                // to subscribers.
                this.OnQueryParameterAdded();
            }
        }

        /// <summary>
        /// Cancel method to close parameter window.
        /// </summary>
        /// <param name="commandParameter">The command parameter.</param>
        private void Cancel(object commandParameter)
        {
            EventLogger.LogEvent("Query parameter window is closed", EventLogger.Module.DataDesign);
            this.IsClose = true;
        }

        /// <summary>
        /// Create parameter method to create new parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void CreateParameter(object parameter)
        {
            // New parameters default to the String type with the first free generated name.
            QueryParameters queryParameter = new QueryParameters { Name = this.GetParameterName(), DataType = "String" };
            this.Parameters.Add(queryParameter);
        }

        /// <summary>
        /// Delete parameter method to delete parameter in the collection.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void DeleteParameter(object parameter)
        {
            QueryParameters queryParameter = parameter as QueryParameters;
            // A parameter that is not a QueryParameters becomes null and Remove does nothing.
            this.Parameters.Remove(queryParameter);
        }

        /// <summary>
        /// Method to get default paramter name for new paramters.
        /// </summary>
        /// <returns>Indicating the paramter name.</returns>
        private string GetParameterName()
        {
            // Picks the lowest free number: with Param1 and Param3 present, the new name is
            // Param2.
            int parameterCount = 1;
            while (this.Parameters.Any(j => j.Name == "Param" + parameterCount))
            {
                parameterCount++;
            }

            return "Param" + parameterCount;
        }

        #endregion

        #region DELEGATES

        /// <summary>
        /// Delegate for parameter added
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argument</param>
        internal delegate void ParameterAddedEventHandler(object sender, EventArgs e);

        #endregion
    }
}
