/*
 * A dialog that uses a new InsertHyperlinkViewModel as its data context and closes itself once
 * that view model sets IsClose to true.
 */
using System.ComponentModel;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel.FieldCustomization;

namespace DashboardApplication.DashboardControls.PropertyWindow.Views
{
    /// <summary>
    /// The hyperlink dialog of the rich text label: the address and where it opens.
    /// </summary>
    public partial class InsertHyperlinkWindow : DDModalWindow
    {
        public InsertHyperlinkWindow()
        {
            this.InitializeComponent();
            // The same instance serves as DataContext and as ViewModel, so callers read the values
            // the dialog's bindings edited.
            this.DataContext = this.ViewModel = new InsertHyperlinkViewModel();
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        public InsertHyperlinkViewModel ViewModel { get; private set; }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change that leaves IsClose true closes the window. Setting it to false, or
            // changing other properties, does nothing.
            if (e.PropertyName == "IsClose" && this.ViewModel.IsClose)
            {
                this.Close();
            }
        }
    }
}
