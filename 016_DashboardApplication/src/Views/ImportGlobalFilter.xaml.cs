/*
 * Hosts the modal dialog for importing global filters. A new view model becomes the data context,
 * the title is localized, and the window closes once the view model reports IsClose.
 */
namespace DashboardApplication.Views
{
    using Microsoft.AnalysisServices.AdomdClient;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Windows.Media.Animation;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.ViewModel;
    using DashboardApplication.CustomControls;
    using DashboardApplication.ChildWindows.ViewModel;
    using DashboardApplication.Views;
    using Microsoft.AnalysisServices;
    using Localization;

    /// <summary>
    /// Interaction logic for ImportGlobalFilter.xaml
    /// </summary>
    public partial class ImportGlobalFilter : DDModalWindow
    {
        public ImportGlobalFilter()
        {
            InitializeComponent();
            this.DataContext = this.ViewModel = new ImportGlobalFilterViewModel();
            ProcessResourceFiles();
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        public ImportGlobalFilterViewModel ViewModel
        {
            get;
            set;
        }

        private void ProcessResourceFiles()
        {
            // The title is replaced only when an application and a main window of type MainWindow
            // both exist; otherwise the title set in markup stays.
            if (Application.Current != null && Application.Current.MainWindow is MainWindow)
            {
                Title = ResourceWrapper.GlobalFilterPanelContentText;
            }
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any IsClose notification closes the window, whatever the property's value. The
            // handler is attached only after the view model is constructed, so notifications
            // raised during construction are not seen.
            if (e.PropertyName.Equals("IsClose"))
            {
                Close();
            }
        }
    }
}
