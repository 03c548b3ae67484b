using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ViewModel.ToolBars
{
    /// <summary>
    /// View model of the pivot grid tool bar: the pivot grid it edits.
    /// </summary>
    public class PivotGridToolBarViewModel : ViewModelBase
    {
        private DashboardPivotGrid pivotGrid;

        public DashboardPivotGrid PivotGrid
        {
            get
            {
                return this.pivotGrid;
            }

            set
            {
                this.pivotGrid = value;
                this.OnPropertyChanged("PivotGrid");
            }
        }
    }
}
