/*
 * Builds the per-data-source credential retrieval choices for a publish dialog and writes them
 * back to the shared data connection dictionary when the user confirms. On construction, the code
 * first gathers the data source names that belong to the publish type. It then seeds a
 * name-to-credential-type map from publish settings already stored on each data engine, and
 * selects the first name, which looks up that name's type in the map. Clicking an authentication
 * option changes the current type and records it for the selected source. The OK button copies
 * every mapped entry into a new PublishSettings on the matching data engine, and both buttons
 * finish by setting IsClose.
 */
namespace DashboardApplication.ChildWindows.ViewModel
{
    #region Namespace

    #region using Namespace

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.Helpers;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.DashboardDesigner.Security.Model;
    using System;

    #endregion

    #endregion

    /// <summary>
    /// View model behind the authentication settings window, raising property change notifications
    /// through ViewModelBase for every bindable value it exposes.
    /// </summary>
    public class AuthenticationSettingsViewModel : ViewModelBase
    {
        /// <summary>
        ///  Holds the value of the authentication type.
        /// </summary>
        private CredentialRetrievalType _authenticationType;

        /// <summary>
        /// Holds the value of the Data Source.
        /// </summary>
        private ObservableCollection<string> _dataSources;

        /// <summary>
        /// Decides which branch of GetDataSourceName collects the names: the selected data source,
        /// the selected widget, or the whole dashboard.
        /// </summary>
        private PublishType publishType;
        /// <summary>
        /// Working list filled by GetDataSourceName and then copied into DataSources; it starts
        /// empty, so names can be appended even when no branch replaces it.
        /// </summary>
        private ObservableCollection<string> collection = new ObservableCollection<string>();

        /// <summary>
        /// Holds the value of the impersonate visibility.
        /// </summary>
        private Visibility _impersonateVisibility;

        /// <summary>
        /// Holds the value of the is close.
        /// </summary>
        private bool _isClose;

        /// <summary>
        /// Holds the value of the Selected Data Source.
        /// </summary>
        private string _selectedDataSource;

        /// <summary>
        /// Read once per instance; the designer, the user manager and the shared window flag are
        /// all reached through it.
        /// </summary>
        private MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationSettingsViewModel"/> class.
        /// </summary>
        /// <param name="_publishType">The publish type.</param>
        public AuthenticationSettingsViewModel(PublishType _publishType)
        {
            this.publishType = _publishType;
            // The view passes "OkBtn" to this command to save; any other parameter closes the
            // window without saving.
            this.ButtonCommand = new RelayCommand(this.ButtonClickHandler);
            this.AuthenticationTypeClickCommand = new RelayCommand(this.AuthTypeClickCommandExecuted);
            // Gathering names does not touch the credential map, so it can run before the map is
            // created.
            this.GetDataSourceName();
            // The map must exist before LoadSavedSettings fills it and before SelectedDataSource
            // is assigned, because that setter reads it.
            this.DataSourceCredentialTypeMapping = new Dictionary<string, CredentialRetrievalType>();
            this.LoadSavedSettings();
            if (this.DataSources != null)
            {
                // Selecting the first name runs the setter, which sets AuthenticationType from the
                // map; an empty list gives null, so the lookup is skipped and the type keeps its
                // default value.
                this.SelectedDataSource = this.DataSources.FirstOrDefault();
            }

            // Copies the current user's Windows authentication flag onto the main window; the
            // impersonate option is shown only for such users.
            _mainWindow.IsWindowsAuthentication = _mainWindow.UserManager.CurrentUser.IsWindowsAuthentication;
            this.ImpersonateVisibility = _mainWindow.IsWindowsAuthentication ? Visibility.Visible : Visibility.Collapsed;
        }

        private void GetDataSourceName()
        {
            if (this.publishType == PublishType.Datasource)
            {
                // Name of the data source currently selected in the designer's data source
                // container.
                string selectedDataSource = this._mainWindow.DashboardDesigner.DataSourceContainer.SelectedDataSource;
                if (!string.IsNullOrEmpty(selectedDataSource))
                {
                    this.collection = new ObservableCollection<string>();
                }

                // Dictionary keys are unique, so this filter yields at most one entry: the
                // selected name, if it is a key in RdbDictionary.
                foreach (var dataConnection in DataSourceWizardViewModel.RdbDictionary.Where(i => i.Key == selectedDataSource))
                {
                    string dataSourceName = dataConnection.Key;
                    this.collection.Add(dataSourceName);
                }
            }
            else if (this.publishType == PublishType.Widget)
            {
                // Null when no widget container is selected, in which case no report name matches
                // below.
                string selectedWidget = _mainWindow.DashboardDesigner.WidgetContainerProperty.SelectedContainer != null ? _mainWindow.DashboardDesigner.WidgetContainerProperty.SelectedContainer.Name : null;
                if (!string.IsNullOrEmpty(selectedWidget))
                {
                    this.collection = new ObservableCollection<string>();
                }

                // Scans the reports of every open designer and keeps the data source of each
                // report whose name equals the selected widget's name.
                foreach (DashboardDesigner designer in this._mainWindow.DashboardDesignerCollection)
                {
                    foreach (RelationalReport reports in designer.CurrentDashboardReport.Reports)
                    {
                        if (reports.ReportName == selectedWidget)
                        {
                            string dataSourceName = reports.DataSourceName;
                            // Several reports can share one data source, so this check keeps each
                            // name only once.
                            if (!this.collection.Contains(reports.DataSourceName))
                            {
                                this.collection.Add(dataSourceName);
                            }
                        }
                    }
                }
            }
            else if (this.publishType == PublishType.Dashboard)
            {
                // First collects the names of all controls across every designer, then matches
                // reports against them. For example, controls A and B with reports A on ds1, B on
                // ds1 and C on ds2 give just ds1.
                Collection<string> containerNames = new Collection<string>();
                foreach (DashboardDesigner _designer in this._mainWindow.DashboardDesignerCollection)
                {
                    foreach (ContainerItem controls in _designer.CurrentDashboardReport.Controls)
                    {
                        containerNames.Add(controls.Name);
                    }
                }

                this.collection = new ObservableCollection<string>();
                foreach (DashboardDesigner selectedDesigners in this._mainWindow.DashboardDesignerCollection)
                {
                    foreach (RelationalReport reports in selectedDesigners.CurrentDashboardReport.Reports)
                    {
                        foreach (string selectedDashboard in containerNames)
                        {
                            if (reports.ReportName == selectedDashboard)
                            {
                                string dataSourceName = reports.DataSourceName;
                                if (!this.collection.Contains(reports.DataSourceName))
                                {
                                    this.collection.Add(dataSourceName);
                                }
                            }
                        }
                    }
                }
            }

            // Copying into a new collection through the private setter raises the DataSources
            // change notification.
            this.DataSources = new ObservableCollection<string>(this.collection);
        }

        /// <summary>
        /// Gets or sets the Authentication Type.
        /// </summary>
        /// <value>The Authentication Type.</value>
        public CredentialRetrievalType AuthenticationType
        {
            get
            {
                return this._authenticationType;
            }

            set
            {
                this._authenticationType = value;
                OnPropertyChanged("AuthenticationType");
            }
        }

        /// <summary>
        /// Gets or sets the Authentication Type Click command.
        /// </summary>
        /// <value>
        /// The Authentication Type Click command.
        /// </value>
        public ICommand AuthenticationTypeClickCommand { get; set; }

        /// <summary>
        /// Gets or sets the Button command.
        /// </summary>
        /// <value>
        /// The Button command.
        /// </value>
        public ICommand ButtonCommand { get; set; }

        /// <summary>
        /// Gets or sets the Data source credential type mapping.
        /// </summary>
        /// <value>
        /// The Data source credential type mapping.
        /// </value>
        public Dictionary<string, CredentialRetrievalType> DataSourceCredentialTypeMapping { get; private set; }

        /// <summary>
        /// Gets or sets the Data Sources.
        /// </summary>
        /// <value>The Data Sources.</value>
        public ObservableCollection<string> DataSources
        {
            get
            {
                return this._dataSources;
            }

            private set
            {
                this._dataSources = value;
                OnPropertyChanged("DataSources");
            }
        }

        /// <summary>
        /// Gets or sets the Impersonate Visibility.
        /// </summary>
        /// <value>The Impersonate Visibility.</value>
        public Visibility ImpersonateVisibility
        {
            get
            {
                return this._impersonateVisibility;
            }

            set
            {
                this._impersonateVisibility = value;
                OnPropertyChanged("ImpersonateVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the Is Close.
        /// </summary>
        /// <value>The Is Close.</value>
        public bool IsClose
        {
            get
            {
                return this._isClose;
            }

            set
            {
                this._isClose = value;
                OnPropertyChanged("IsClose");
            }
        }

        /// <summary>
        /// Gets or sets the Selected Data Source.
        /// </summary>
        /// <value>The Selected Data Source.</value>
        public string SelectedDataSource
        {
            get
            {
                return this._selectedDataSource;
            }

            set
            {
                this._selectedDataSource = value;
                if (value != null)
                {
                    // Sources with no mapped entry fall back to Credential; for example, a source
                    // whose engine had no saved settings shows Credential.
                    this.AuthenticationType = this.DataSourceCredentialTypeMapping.ContainsKey(this._selectedDataSource) ? this.DataSourceCredentialTypeMapping[this._selectedDataSource] : CredentialRetrievalType.Credential;
                }

                OnPropertyChanged("SelectedDataSource");
            }
        }

        /// <summary>
        /// Authentications the type click command executed.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void AuthTypeClickCommandExecuted(object obj)
        {
            if (obj != null)
            {
                // The parameter's text must match a CredentialRetrievalType member name;
                // Enum.Parse throws for any other text.
                this.AuthenticationType = (CredentialRetrievalType)Enum.Parse(typeof(CredentialRetrievalType), obj.ToString());
            }

            if (this.SelectedDataSource != null)
            {
                // An existing entry is overwritten, even back to Credential, but a new source is
                // added only when its type differs from Credential. The map therefore holds only
                // sources that had saved settings or were given a non-default type.
                if (this.DataSourceCredentialTypeMapping.ContainsKey(this.SelectedDataSource))
                {
                    this.DataSourceCredentialTypeMapping[this.SelectedDataSource] = this.AuthenticationType;
                }
                else if (this.AuthenticationType != CredentialRetrievalType.Credential)
                {
                    this.DataSourceCredentialTypeMapping.Add(this.SelectedDataSource, this.AuthenticationType);
                }
            }
        }

        /// <summary>
        /// Buttons the click handler.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void ButtonClickHandler(object obj)
        {
            var parameter = obj as string;
            // Only the OK parameter saves; closing happens for every parameter.
            if (parameter == "OkBtn")
            {
                foreach (var selectedDataSource in this.DataSourceCredentialTypeMapping.Keys)
                {
                    // Mapped names that are no longer in the shared dictionary are skipped.
                    if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(selectedDataSource))
                    {
                        // Replaces the engine's publish settings with a new object that carries
                        // only the chosen credential type.
                        DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataEngine.PublishSettings = new PublishSettings
                        {
                            CredentialRetrievalType = this.DataSourceCredentialTypeMapping[selectedDataSource]
                        };
                    }
                }
            }

            // Setting IsClose is the only effect this view model has on closing; a view bound to
            // it can react to the change.
            this.IsClose = true;
        }

        private void LoadSavedSettings()
        {
            // Keeps every engine's saved credential type so the dialog opens with earlier choices;
            // engines with null settings are left out and show Credential when selected.
            foreach (var selectedDataSource in DataSourceWizardViewModel.RdbDictionary.Keys)
            {
                var dataEngine = DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataEngine;
                // The ContainsKey check keeps Add from throwing if a name is already in the map.
                if (dataEngine.PublishSettings != null && !this.DataSourceCredentialTypeMapping.ContainsKey(selectedDataSource))
                {
                    this.DataSourceCredentialTypeMapping.Add(selectedDataSource, dataEngine.PublishSettings.CredentialRetrievalType);
                }
            }
        }
    }
}
