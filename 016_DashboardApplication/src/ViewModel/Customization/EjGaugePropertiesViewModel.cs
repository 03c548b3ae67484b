using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Property panel state for the selected gauge; both setters raise change notification so panel
    /// bindings follow the current selection and its container.
    /// </summary>
    public class EjGaugePropertiesViewModel : ViewModelBase
    {
        #region Variables
        DashboardControlsContainer _controlsContainer;
        /// <summary>
        /// Holds the gauge being edited; assigned from outside when the selection changes.
        /// </summary>
        DashboardEjGauge _ejGauge;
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
        /// Gets or sets the DashboardEjGauge that is currently selected.
        /// </summary>
        public DashboardEjGauge EjGauge
        {
            get
            {
                return _ejGauge;
            }
            set
            {
                _ejGauge = value;
                OnPropertyChanged("EjGauge");
            }
        }
        #endregion
    }
}
