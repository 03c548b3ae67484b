/*
 * Exposes one ObservableCollection of ColumnDisplayName entries, created empty and never replaced;
 * callers edit it in place, and its own change events update bound views.
 */
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Serialization;
using System.Collections.ObjectModel;

namespace DashboardApplication.DashboardControls.PropertyWindow.ViewModel
{
    public class EditDisplayNameViewModel : ViewModelBase
    {
        private ObservableCollection<ColumnDisplayName> _displayNames = new ObservableCollection<ColumnDisplayName>();

        public ObservableCollection<ColumnDisplayName> DisplayNames
        {
            get { return this._displayNames; }
        }
    }
}
