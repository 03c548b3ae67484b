#region Namespaces

using DashboardApplication.Modules.Controls;

#endregion

namespace DashboardApplication.ViewModel.ToolBars
{
    /// <summary>
    /// EJ Range Slider View Model.
    /// </summary>
    public class RangeSliderToolBarViewModel : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// The ej range slider
        /// </summary>
        DashboardEjRangeSlider ejRangeSlider;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the ej range slider.
        /// </summary>
        /// <value>
        /// The ej range slider.
        /// </value>
        public DashboardEjRangeSlider EjRangeSlider
        {
            // The getter returns the stored range slider as it is, and the setter raises a change
            // notice so that bound toolbar controls refresh.
            get
            {
                return this.ejRangeSlider;
            }

            set
            {
                this.ejRangeSlider = value;
                this.OnPropertyChanged("EjRangeSlider");
            }
        }

        #endregion

        #region Constructors

        #endregion
    }
}
