using System.ComponentModel;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel.FieldCustomization;

namespace DashboardApplication.Views.UserControls
{
    /// <summary>
    /// Picks the default measure of an OLAP field from the measures of its data source; the view
    /// model closes the window once a choice is made or cancelled.
    /// </summary>
    public partial class DefaultMeasureSelector : DDModalWindow
    {
        public DefaultMeasureSelector()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new DefaultMeasureSelectorViewModel();
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        public DefaultMeasureSelectorViewModel ViewModel { get; private set; }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsClose" && this.ViewModel.IsClose)
            {
                this.Close();
            }
        }
    }
}
