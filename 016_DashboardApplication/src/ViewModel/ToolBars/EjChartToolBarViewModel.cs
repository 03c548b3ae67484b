using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel.ToolBars
{
    /// <summary>
    /// View model of the chart tool bar: the chart it edits.
    /// </summary>
    public class EjChartToolBarViewModel : ViewModelBase
    {
        private DashboardEjChart ejChart;

        public DashboardEjChart EjChart
        {
            get
            {
                return this.ejChart;
            }

            set
            {
                this.ejChart = value;
                this.OnPropertyChanged("EjChart");
            }
        }
    }
}
