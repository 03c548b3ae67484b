using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Class for RangeNavigator properties customization window view model
    /// </summary>
    public class RangeNavigatorPropertiesViewModel : ViewModelBase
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
        /// Backing object for EjRangeNavigator
        /// </summary>
        private DashboardEjRangeNavigator _ejRangeNavigator;
        /// <summary>
        /// Gets or sets EjRangeNavigator
        /// </summary>
        public DashboardEjRangeNavigator EjRangeNavigator
        {
            // The range navigator being edited; the properties window binds to it through this
            // property.
            get
            {
                return _ejRangeNavigator;
            }
            set
            {
                _ejRangeNavigator = value;
                OnPropertyChanged("EjRangeNavigator");
            }
        }
    }
}
