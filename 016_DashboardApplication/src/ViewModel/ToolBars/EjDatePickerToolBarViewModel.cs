/*
 * Exposes the dashboard date picker to its tool bar as one bindable property.
 */
#region Namespaces

using DashboardApplication.Modules.Controls;

#endregion

namespace DashboardApplication.ViewModel.ToolBars
{
    public class EjDatePickerToolBarViewModel : ViewModelBase
    {
        #region Private members

        DashboardEjDatePicker _ejDatePicker;

        #endregion

        #region Public properties

        public DashboardEjDatePicker EjDatePicker
        {
            get
            {
                return this._ejDatePicker;
            }

            set
            {
                this._ejDatePicker = value;
                // Every assignment raises the notice, so the tool bar rebinds to the new date
                // picker.
                this.OnPropertyChanged("EjDatePicker");
            }
        }

        #endregion

        #region Constructor
       
        #endregion
    }
}
