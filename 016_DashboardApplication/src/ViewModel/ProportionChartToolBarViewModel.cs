using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// View model of the proportion chart tool bar: the proportion chart it edits.
    /// </summary>
    public class ProportionChartToolBarViewModel : ViewModelBase
    {
        private DashboardEjProportionChart ejProportionChart;

        public DashboardEjProportionChart EjProportionChart
        {
            get
            {
                return this.ejProportionChart;
            }

            set
            {
                this.ejProportionChart = value;
                this.OnPropertyChanged("EjProportionChart");
            }
        }
    }
}
