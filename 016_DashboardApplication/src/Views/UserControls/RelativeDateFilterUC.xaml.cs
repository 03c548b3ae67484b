using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel.FieldCustomization;

namespace DashboardApplication.Views.UserControls
{
    /// <summary>
    /// The relative date ranges of a date field or a date parameter: each range is added, edited,
    /// ordered or deleted in the list, and OK keeps the list on the field.
    /// </summary>
    public partial class RelativeDateFilterUC : DDModalWindow
    {
        public RelativeDateFilterUC()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new RelativeDateFilterUCViewModel();
            this.CommandBindings.Add(new CommandBinding(this.ViewModel.CancelButton, this.ViewModel.Cancel_Click));
            this.CommandBindings.Add(new CommandBinding(this.ViewModel.OkButton, this.ViewModel.OK_Click));
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        public RelativeDateFilterUCViewModel ViewModel { get; private set; }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsFinished")
            {
                this.Close();
            }
        }
    }
}
