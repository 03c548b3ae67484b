namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.ViewModel;

    /// <summary>
    /// What the data design view binds: which of its panels shows for the query, table and DIP
    /// modes, the query run buttons and the dashboard parameter list.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        private bool isQueryMode;
        private bool isDipMode;
        private string generatedQuery;
        private string selectedQuery;

        /// <summary>
        /// Whether the view designs a custom query (the query editor shows) instead of tables.
        /// </summary>
        public bool IsQueryMode
        {
            get { return this.isQueryMode; }
            set { this.isQueryMode = value; this.OnModeChanged(); }
        }

        /// <summary>
        /// Whether the view shows a data source in DIP mode (the preview alone, no design).
        /// </summary>
        public bool IsDipMode
        {
            get { return this.isDipMode; }
            set { this.isDipMode = value; this.OnModeChanged(); }
        }

        /// <summary>
        /// The query that the editor shows and ExecuteQuery runs.
        /// </summary>
        public string GeneratedQuery
        {
            get { return this.generatedQuery; }
            set { this.generatedQuery = value; this.OnPropertyChanged("GeneratedQuery"); this.OnPropertyChanged("CanExecuteQuery"); }
        }

        /// <summary>
        /// The part of the query selected in the editor; ExecuteQuery runs it in place of the whole query.
        /// </summary>
        public string SelectedQuery
        {
            get { return this.selectedQuery; }
            set { this.selectedQuery = value; this.OnPropertyChanged("CanExecuteSelectedQuery"); }
        }

        public bool CanExecuteQuery
        {
            get { return !string.IsNullOrEmpty(this.GeneratedQuery); }
        }

        public bool CanExecuteSelectedQuery
        {
            get { return !string.IsNullOrEmpty(this.SelectedQuery); }
        }

        public ICommand ExecuteQueryCommand { get; set; }

        public ICommand ExecuteSelectedQueryCommand { get; set; }

        public ICommand DynamicParameterRemoveCommand { get; set; }

        public ICommand UpdateDynamicParametersCommand { get; set; }

        /// <summary>
        /// The dashboard parameters of the main window, listed beside the query and the DIP preview.
        /// </summary>
        public ObservableCollection<DynamicParameterModel> DynamicParameterSource
        {
            get { return this.mainWindowViewModel.DynamicParameters; }
        }

        public bool IsAnyParametersAvailable
        {
            get { return this.mainWindowViewModel.DynamicParameters != null && this.mainWindowViewModel.DynamicParameters.Any(); }
        }

        public Visibility SchemaTreeViewVisiblity
        {
            get { return this.IsDipMode ? Visibility.Collapsed : this.TreeViewVisibility; }
        }

        public Visibility TableCanvasViewVisiblity
        {
            get { return !this.IsQueryMode && !this.IsDipMode ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility QueryViewVisiblity
        {
            get { return this.IsQueryMode && !this.IsDipMode ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility DipViewVisiblity
        {
            get { return this.IsDipMode ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// The "connect to your data" page stands over the view while the wizard's source selection shows.
        /// </summary>
        public Visibility BlankimageViewVisiblity
        {
            get { return this.DataSourceWizardVisibility; }
        }

        private void OnModeChanged()
        {
            this.OnPropertyChanged("SchemaTreeViewVisiblity");
            this.OnPropertyChanged("TableCanvasViewVisiblity");
            this.OnPropertyChanged("QueryViewVisiblity");
            this.OnPropertyChanged("DipViewVisiblity");
        }

        /// <summary>
        /// Runs the whole query, whatever part of it is selected in the editor.
        /// </summary>
        private void ExecuteWholeQuery(object parameter)
        {
            string selection = this.SelectedQuery;
            this.SelectedQuery = string.Empty;
            this.ExecuteQuery(parameter);
            this.SelectedQuery = selection;
        }

        /// <summary>
        /// Removes the dashboard parameter selected in the list, as the parameter window deletes it.
        /// </summary>
        private void RemoveDynamicParameter(object parameter)
        {
            DynamicParameterModel selectedParameter = parameter as DynamicParameterModel;
            if (selectedParameter != null)
            {
                new DynamicParameterViewModel(this.mainWindowViewModel).DeleteParameterAction(selectedParameter);
            }
        }
    }
}
