using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Class for RangeSlider properties winodw view model
    /// </summary>
    public class RangeSliderPropertiesViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing object for ControlsContainer
        /// </summary>
        private DashboardControlsContainer _controlsContainer;
        /// <summary>
        /// Gets or sets ControlsContainer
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
        /// Backing object for EjRangeSlider
        /// </summary>
        private DashboardEjRangeSlider _ejRangeSlider;
        /// <summary>
        /// Gets or sets EjRangeSlider
        /// </summary>
        public DashboardEjRangeSlider EjRangeSlider
        {
            // The range slider being edited; the properties window binds to it through this
            // property.
            get
            {
                return _ejRangeSlider;
            }
            set
            {
                _ejRangeSlider = value;
                OnPropertyChanged("EjRangeSlider");
            }
        }
    }
}
