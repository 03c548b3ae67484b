/*
 * Hosts the modal filter-action dialog. The constructor registers the main window's dashboard
 * designer controls in a shared master list, builds a view model over the same designer and makes
 * it the data context. It routes the OK and Cancel commands to the view model's handlers and
 * closes the window when the view model reports it is finished.
 */
namespace DashboardApplication.Views
{
    using Microsoft.AnalysisServices.AdomdClient;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.ViewModel;
    using DashboardApplication.CustomControls;
    using DashboardApplication.ChildWindows.ViewModel;
    using DashboardApplication.Views;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Interaction logic for FilterActionWindow.xaml
    /// </summary>
    public partial class FilterActionWindow : DDModalWindow
    {
        private FilterActionViewModel _viewModel;

        public FilterActionWindow()
        {
            this.InitializeComponent();
            // This line and the next cast the main window with as, so a main window of another
            // type yields null and the member access throws.
            FilterActionViewModel.AddAllControlsToMasterList((Application.Current.MainWindow as MainWindow).DashboardDesigner);
            this.DataContext = this.ViewModel = new FilterActionViewModel((Application.Current.MainWindow as MainWindow).DashboardDesigner);
            // These bindings belong to this window only and are released together with it.
            this.CommandBindings.Add(new CommandBinding(this.ViewModel.CancelButton, this.ViewModel.Cancel_Click));
            this.CommandBindings.Add(new CommandBinding(this.ViewModel.OkButton, this.ViewModel.OK_Click));
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        public FilterActionViewModel ViewModel
        {
            get { return this._viewModel; }
            set { this._viewModel = value; }
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any IsFinished notification closes the window; the property's value is not checked.
            if (e.PropertyName.Equals("IsFinished"))
            {
                this.Close();
            }
        }
    }
}
