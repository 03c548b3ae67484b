using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Property panel state for the selected date picker; both setters raise change notification so
    /// panel bindings follow the current selection.
    /// </summary>
    public class EjDatePickerPropertiesViewModel : ViewModelBase
    {
        #region Variables
        DashboardControlsContainer _controlsContainer;
        /// <summary>
        /// Holds the date picker being edited; assigned from outside whenever the selection
        /// changes.
        /// </summary>
        DashboardEjDatePicker _ejDatePicker;
        #endregion

        #region Properties
        ///<summary>
        /// Gets or sets the control container.Value encapsulating all the properties of the control inside it.
        /// </summary>
        public DashboardControlsContainer ControlsContainer
        {
            get
            {
                return _controlsContainer;
            }
            set
            {
                _controlsContainer = value;
                OnPropertyChanged("ControlsContainer");
            }
        }
        /// <summary>
        /// Gets or sets the DashboardEjDatePicker that is currently selected.
        /// </summary>
        public DashboardEjDatePicker EjDatePicker
        {
            get
            {
                return _ejDatePicker;
            }
            set
            {
                _ejDatePicker = value;
                OnPropertyChanged("EjDatePicker");
            }
        }
        #endregion
    }
}
