namespace DashboardApplication.ChildWindows.ViewModel
{
    #region Using NameSpaces

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using DashboardApplication.ChildWindows.Model;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.PublishHelpers;
    using DashboardApplication.Serialization;
    using DashboardApplication.ViewModel;
    using Syncfusion.DashboardDesigner.Security.Model;

    #endregion

    /// <summary>
    /// The view model of the publish window: what is published (a dashboard, a data source or a
    /// widget), the server's categories, the item's title, description and visibility, and one publish
    /// model per data source that the item carries. Its publish command writes the item to a file and
    /// adds it to the dashboard server, or updates the item of that name there.
    /// </summary>
    public class PublishViewModel : ViewModelBase
    {
        #region Fields

        private PublishServerModel publishModel;
        private string selectedDatasource;
        private PublishCategory selectedCategory;
        private string title;
        private string description;
        private string buttonContent;
        private bool isFavorite;
        private bool isPublicDashboard;
        private bool isPrivateDashboard = true;
        private bool isUnlisted;
        private bool isClose;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PublishViewModel class. The publish types of the menus and
        /// the sign-in window (save local, publish, publish data source, export, publish widget) stand
        /// for the three kinds of item that the window publishes.
        /// </summary>
        /// <param name="publishType">Type of the publish.</param>
        public PublishViewModel(PublishType publishType)
        {
            var mainWindow = Application.Current.MainWindow as MainWindow;
            this.PublishType = publishType == PublishType.PublishDataSource || publishType == PublishType.Export || publishType == PublishType.DataSource ? PublishType.DataSource :
                publishType == PublishType.PublishWidget || publishType == PublishType.Widget ? PublishType.Widget : PublishType.Dashboard;
            this.ButtonContent = ResourceWrapper.PublishWindowButtonTextPublish;
            this.PublishCommand = new RelayCommand(this.PublishExecuted);

            this.Categories = new ObservableCollection<PublishCategory>();
            var categories = DashboardServerUtilities.AllCategories();
            if (categories != null && categories.Result != null)
            {
                foreach (var category in categories.Result.OrderBy(i => i.Name))
                {
                    this.Categories.Add(new PublishCategory { CategoryId = category.Id, CategoryName = category.Name });
                }
            }

            // A dashboard is published into a category: with none on the server the window is not shown.
            if (this.PublishType == PublishType.Dashboard && this.Categories.Count == 0 && mainWindow.DashboardDesigner != null)
            {
                mainWindow.DashboardDesigner._isCategoriesEmpty = true;
                AlertBox.Show(ResourceWrapper.CategoryNameIsEmpty);
            }

            var designer = mainWindow.DashboardDesigner;
            IEnumerable<string> dataSources = this.PublishType == PublishType.Dashboard ? DataSourceWizardViewModel.RdbDictionary.Keys :
                this.PublishType == PublishType.DataSource && designer != null && !string.IsNullOrEmpty(designer.DataSourceContainer.SelectedDataSource) ? new[] { designer.DataSourceContainer.SelectedDataSource } :
                this.PublishType == PublishType.Widget && designer != null && designer.WidgetContainerProperty.SelectedContainer != null ? DataSourceWizardViewModel.RdbDictionary.Where(i => i.Value.Reports.Any(j => j.ReportName == designer.WidgetContainerProperty.SelectedContainer.Name)).Select(i => i.Key) :
                Enumerable.Empty<string>();
            this.DataSourceList = new ObservableCollection<string>(dataSources);
            // Each model starts in target server mode, the mode a model in no other mode publishes in
            // (the serializer reads a model not in extract mode from the target server); the window's
            // Loaded action fills in the target server's defaults.
            this.PublishModelList = new ObservableCollection<PublishServerModel>(this.DataSourceList.Select(name => new PublishServerModel { DataSourceName = name, PublishType = this.PublishType, IsServerMode = true }));
            if (this.PublishModelList.Count == 0)
            {
                this.PublishModelList.Add(new PublishServerModel { DataSourceName = string.Empty, PublishType = this.PublishType, IsServerMode = true });
            }

            // The selected data source names the shown model, which the mode and combo actions look up by it: the
            // first source's, or the model "" of an item with no data source (a text or image widget only).
            this.PublishModel = this.PublishModelList[0];
            this.selectedDatasource = this.PublishModel.DataSourceName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the kind of item published: Dashboard, DataSource or Widget.
        /// </summary>
        public PublishType PublishType { get; private set; }

        /// <summary>
        /// Gets the names of the data sources that the item carries.
        /// </summary>
        public ObservableCollection<string> DataSourceList { get; private set; }

        /// <summary>
        /// Gets the publish model of each data source, in the order of DataSourceList.
        /// </summary>
        public ObservableCollection<PublishServerModel> PublishModelList { get; private set; }

        /// <summary>
        /// Gets the categories of the dashboard server.
        /// </summary>
        public ObservableCollection<PublishCategory> Categories { get; private set; }

        /// <summary>
        /// Gets the command of the publish button.
        /// </summary>
        public ICommand PublishCommand { get; private set; }

        /// <summary>
        /// Gets or sets the publish model of the selected data source.
        /// </summary>
        public PublishServerModel PublishModel
        {
            get { return this.publishModel; }
            set { this.publishModel = value; this.OnPropertyChanged("PublishModel"); }
        }

        /// <summary>
        /// Gets or sets the data source chosen in the list; its publish model becomes the shown one.
        /// </summary>
        public string SelectedDatasource
        {
            get
            {
                return this.selectedDatasource;
            }

            set
            {
                this.selectedDatasource = value;
                this.PublishModel = this.PublishModelList.FirstOrDefault(i => i.DataSourceName == value) ?? this.PublishModel;
                this.OnPropertyChanged("SelectedDatasource");
            }
        }

        public PublishCategory SelectedCategory
        {
            get { return this.selectedCategory; }
            set { this.selectedCategory = value; this.OnPropertyChanged("SelectedCategory"); }
        }

        public string Title
        {
            get { return this.title; }
            set { this.title = value; this.OnPropertyChanged("Title"); }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; this.OnPropertyChanged("Description"); }
        }

        public string ButtonContent
        {
            get { return this.buttonContent; }
            set { this.buttonContent = value; this.OnPropertyChanged("ButtonContent"); }
        }

        public bool IsFavorite
        {
            get { return this.isFavorite; }
            set { this.isFavorite = value; this.OnPropertyChanged("IsFavorite"); }
        }

        public bool IsPublicDashboard
        {
            get { return this.isPublicDashboard; }
            set { this.isPublicDashboard = value; this.OnPropertyChanged("IsPublicDashboard"); }
        }

        public bool IsPrivateDashboard
        {
            get { return this.isPrivateDashboard; }
            set { this.isPrivateDashboard = value; this.OnPropertyChanged("IsPrivateDashboard"); }
        }

        public bool IsUnlisted
        {
            get { return this.isUnlisted; }
            set { this.isUnlisted = value; this.OnPropertyChanged("IsUnlisted"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the window closes (bound by the publish window).
        /// </summary>
        public bool IsClose
        {
            get { return this.isClose; }
            set { this.isClose = value; this.OnPropertyChanged("IsClose"); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the item to the publish folder and adds it to the server, or, once the user agrees to
        /// overwrite, updates the server's item of the same name; then sets it as a favorite or not.
        /// </summary>
        private void PublishExecuted(object parameter)
        {
            if (string.IsNullOrWhiteSpace(this.Title) || (this.PublishType != PublishType.Widget && this.SelectedCategory == null))
            {
                AlertBox.Show(ResourceWrapper.PublishDashboardValidation);
                return;
            }

            var mainWindow = Application.Current.MainWindow as MainWindow;
            var designer = mainWindow.DashboardDesigner;

            // A data source published in target server or agent mode is moved to the target server
            // first, where the package written below reads its tables.
            foreach (var model in this.PublishModelList.Where(i => DataSourceWizardViewModel.RdbDictionary.ContainsKey(i.DataSourceName)
                && (this.PublishType == PublishType.DataSource ? DashboardSerializer.IsExtract(i, DataSourceWizardViewModel.RdbDictionary[i.DataSourceName].DataEngine) : DashboardSerializer.IsOffline(i, DataSourceWizardViewModel.RdbDictionary[i.DataSourceName].DataEngine))))
            {
                mainWindow.ViewModel.MoveDataToServer(model);
            }

            string folder = mainWindow.EnvironmentFolder + FileAndDirectoryConstants.TempPublishFolder;
            Directory.CreateDirectory(folder);
            string filePath;
            if (this.PublishType == PublishType.DataSource)
            {
                filePath = folder + "temp.syds";
                DashboardDesigner.SaveDataSource(filePath, designer.DataSourceContainer.SelectedDataSource, true, this.PublishModel);
            }
            else if (this.PublishType == PublishType.Widget)
            {
                filePath = folder + "temp.sydw";
                var widget = designer.WidgetContainerProperty.SelectedContainer;
                mainWindow.ViewModel.SelectedGadget = widget;
                var widgetDesigner = mainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.Controls.Any(j => j.Name.Equals(widget.Name))) ?? designer;
                widgetDesigner.SaveDashboardReport(filePath, widgetDesigner.CurrentDashboardReport, true, true, this.PublishModelList.ToList());
            }
            else
            {
                // ExportDashboard writes a published dashboard to TempPublish\temp.sydx.
                filePath = folder + "temp.sydx";
                designer.ExportDashboard(true, this.PublishModelList.ToList());
            }

            ApiResponse response;
            if (DashboardServerUtilities.CheckItemName(this.Title, this.SelectedCategory, this.PublishType.ToString()))
            {
                string overwrite = this.PublishType == PublishType.DataSource ? ResourceWrapper.PublishDataSourceOverwrite :
                    this.PublishType == PublishType.Widget ? ResourceWrapper.PublishWidgetOverwrite : ResourceWrapper.PublishDashboardOverwrite;
                if (AlertBox.Show(overwrite, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    return;
                }

                response = this.PublishType == PublishType.DataSource ?
                    DashboardServerUtilities.UpdateDataSourceItem(filePath, this.Title, this.Description, string.Empty, this.SelectedCategory, this.PublishType, this.IsPublicDashboard) :
                    DashboardServerUtilities.UpdateItem(filePath, this.Title, this.Description, string.Empty, this.SelectedCategory, this.PublishType, this.IsPublicDashboard, this.IsUnlisted);
            }
            else
            {
                response = DashboardServerUtilities.PublishItem(filePath, this.Title, this.Description, this.SelectedCategory, this.PublishType, this.IsPublicDashboard, Path.GetExtension(filePath), this.IsUnlisted);
            }

            if (response == null)
            {
                return;
            }

            IEnumerable<ItemDetail> items = this.PublishType == PublishType.Widget ? (IEnumerable<ItemDetail>)DashboardServerUtilities.GetWidgets()?.Result : DashboardServerUtilities.GetItems(this.PublishType)?.Result;
            var item = items?.FirstOrDefault(i => i.Name == this.Title);
            if (item != null && item.IsFavorite != this.IsFavorite)
            {
                DashboardServerUtilities.SetFavoriteSettings(item.Id, this.IsFavorite);
            }

            AlertBox.Show(this.PublishType == PublishType.DataSource ? ResourceWrapper.PublishWindowDataSourcePublishSuccessMessage : ResourceWrapper.PublishWindowSuccessfulMessage);
            this.IsClose = true;
        }

        #endregion
    }
}
