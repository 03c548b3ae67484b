using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// View model of the gauge tool bar: the gauge it edits.
    /// </summary>
    public class GaugeToolBarViewModel : ViewModelBase
    {
        private DashboardEjGauge ejGauge;

        public DashboardEjGauge EjGauge
        {
            get
            {
                return this.ejGauge;
            }

            set
            {
                this.ejGauge = value;
                this.OnPropertyChanged("EjGauge");
            }
        }
    }
}
