using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Property panel state for the selected list box; both setters raise change notification so
    /// panel bindings follow the current selection and its container.
    /// </summary>
    public class ListPropertiesViewModel : ViewModelBase
    {
        #region Variables
        /// <summary>
        /// Holds the list box being edited; assigned from outside when the selection changes.
        /// </summary>
        DashboardEjListBox ejListBox;
        DashboardControlsContainer _controlsContainer;     
        #endregion

        #region Properties
        ///<summary>
        /// Gets or sets the controls container. Value encapsulating all the properties of the control inside it.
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
        /// Gets or sets the DashboardEjListBox that is currently selected. 
        /// </summary>
        public DashboardEjListBox EjListBox
        {
            get
            {
                return ejListBox;
            }
            set
            {
                ejListBox = value;
                OnPropertyChanged("EjListBox");
            }
        }
        #endregion
    }
}
