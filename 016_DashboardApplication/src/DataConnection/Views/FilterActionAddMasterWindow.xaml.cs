namespace DashboardApplication.DataConnection.Views
{
    using System.ComponentModel;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.Views;

    /// <summary>
    /// The add master window of the filter actions: closes when its view model asks to.
    /// </summary>
    public partial class FilterActionAddMasterWindow : DDModalWindow
    {
        public FilterActionAddMasterWindow()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new FilterActionAddMasterViewModel();
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        /// <summary>Gets or sets the filter action window that opened this one.</summary>
        public FilterActionWindow BaseWindow { get; set; }

        /// <summary>Gets the view model.</summary>
        public FilterActionAddMasterViewModel ViewModel { get; private set; }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CloseAddMasterWindow" && this.ViewModel.CloseAddMasterWindow)
            {
                this.Close();
            }
        }
    }
}
