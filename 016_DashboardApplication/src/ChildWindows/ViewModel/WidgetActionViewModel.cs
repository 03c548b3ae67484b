using DashboardApplication.DesignLayout;
using DashboardApplication.ViewModel;
namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// Represents the viewmodel for widget action
    /// </summary>
    /// <seealso cref="DashboardApplication.ViewModel.ViewModelBase" />
    public class WidgetActionViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the container whose widgets a toggle action applies to; it is null until assigned.
        /// </summary>
        DashboardControlsContainer _controlsContainer;
        /// <summary>
        /// Gets or sets the container to which widget needs to be applied for toggle
        /// </summary>
        /// <value>The controls container.</value>
        public DashboardControlsContainer ControlsContainer
        {
            get
            {
                return _controlsContainer;
            }
            set
            {
                // Every assignment raises a change notification, even when the same container is
                // set again, so bindings always refresh after a set.
                _controlsContainer = value;
                OnPropertyChanged("ControlsContainer");
            }
        }
    }
}
