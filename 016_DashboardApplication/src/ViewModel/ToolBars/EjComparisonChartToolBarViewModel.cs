using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel.ToolBars
{
    /// <summary>
    /// View model of the comparison chart tool bar: the comparison chart it edits.
    /// </summary>
    public class EjComparisonChartToolBarViewModel : ViewModelBase
    {
        private DashboardEjComparisonChart ejComparisonChart;

        public DashboardEjComparisonChart EjComparisonChart
        {
            get
            {
                return this.ejComparisonChart;
            }

            set
            {
                this.ejComparisonChart = value;
                this.OnPropertyChanged("EjComparisonChart");
            }
        }
    }
}
