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

    /// <summary>
    /// Interaction logic for RelativeDateFilterWindow.xaml
    /// </summary>
    public partial class RelativeDateFilterWindow : DDModalWindow
    {
        private RelativeDateFilterViewModel _viewModel;

        public RelativeDateFilterWindow()
        {
            this.InitializeComponent();
            // ViewModel is assigned before DataContext so the command bindings below read commands
            // from the same instance the buttons bind to.
            this.ViewModel = new RelativeDateFilterViewModel();

            this.DataContext = this.ViewModel;
            // These bindings belong to this window only and are released together with it.
            this.CommandBindings.Add(new CommandBinding(this.ViewModel.CancelButton, this.ViewModel.Cancel_Click));
            this.CommandBindings.Add(new CommandBinding(this.ViewModel.OkButton, this.ViewModel.OK_Click));
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // The unit and period lists hand each choice to the view model, which sets the unit's
            // texts and the period's instance (Last, Past... with the count) and shows the range.
            this.dateType.SelectionChanged += (sender, e) => this.ViewModel.DateTypeSelectionChange.Execute(null);
            this.periodType.SelectionChanged += (sender, e) => this.ViewModel.PeriodTypeChange.Execute(null);
        }

        public RelativeDateFilterViewModel ViewModel
        {
            get { return this._viewModel; }
            set { this._viewModel = value; }
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The window closes on any "IsFinished" notification; the flag's value is not checked.
            if (e.PropertyName.Equals("IsFinished"))
            {
                this.Close();
            }
        }
    }
}
