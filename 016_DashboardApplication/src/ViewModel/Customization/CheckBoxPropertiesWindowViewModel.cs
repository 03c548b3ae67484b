using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Property panel state for the selected checkbox; both properties raise change notification so
    /// bindings on the panel follow whichever checkbox and container are assigned.
    /// </summary>
    public class CheckBoxPropertiesWindowViewModel : ViewModelBase
    {
        #region Variables
        /// <summary>
        /// Holds the checkbox being edited; replaced whenever the selection changes, never created
        /// here.
        /// </summary>
        DashboardEjCheckBox ejCheckBox;        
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

        ///<summary>
        /// Gets or sets the DashboardEjCheckBox that is currently selected. 
        /// </summary>
        public DashboardEjCheckBox EjCheckBox
        {
            get
            {
                return ejCheckBox;
            }
            set
            {
                ejCheckBox = value;
                OnPropertyChanged("EjCheckBox");
            }
        }
        #endregion
    }
}
