using System.Collections.ObjectModel;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Editable state of a top-N filter: how many records, top or bottom, by which measure and summary.
    /// </summary>
    public class TopFilterInfo : ViewModelBase
    {
        private int _numberOfRecords;
        private string _topMode;
        private SchemaInfo _selectedTopNSchema;
        private SummaryType _selectedTopSummary;
        private int _selectedTopModeIndex;
        private int _selectedTopSummaryIndex;
        private bool _isTopNDateFormat;
        private string _selectedTopNDateFormat;

        public TopFilterInfo()
        {
            MeasureSummaries = new ObservableCollection<SummaryType>
            {
                SummaryType.Sum,
                SummaryType.Count,
                SummaryType.DistinctCount,
                SummaryType.Average,
                SummaryType.Min,
                SummaryType.Max,
                SummaryType.StandardDeviation,
                SummaryType.Variance,
                SummaryType.CustomAggregate
            };
        }

        /// <summary>
        /// Summaries that the measure of a top-N filter can take.
        /// </summary>
        public ObservableCollection<SummaryType> MeasureSummaries { get; private set; }

        public int NumberOfRecords
        {
            get { return _numberOfRecords; }
            set { _numberOfRecords = value; OnPropertyChanged("NumberOfRecords"); }
        }

        /// <summary>
        /// Name of a FilterRange member.
        /// </summary>
        public string TopMode
        {
            get { return _topMode; }
            set { _topMode = value; OnPropertyChanged("TopMode"); }
        }

        /// <summary>
        /// The column the top-N ranks by. Another column unticks the date box (IsTopNDateFormat), which a column that is not a date hides.
        /// </summary>
        public SchemaInfo SelectedTopNSchema
        {
            get { return _selectedTopNSchema; }
            set { if (value != _selectedTopNSchema) { IsTopNDateFormat = false; } _selectedTopNSchema = value; OnPropertyChanged("SelectedTopNSchema"); }
        }

        public SummaryType SelectedTopSummary
        {
            get { return _selectedTopSummary; }
            set { _selectedTopSummary = value; OnPropertyChanged("SelectedTopSummary"); }
        }

        public int SelectedTopModeIndex
        {
            get { return _selectedTopModeIndex; }
            set { _selectedTopModeIndex = value; OnPropertyChanged("SelectedTopModeIndex"); }
        }

        public int SelectedTopSummaryIndex
        {
            get { return _selectedTopSummaryIndex; }
            set { _selectedTopSummaryIndex = value; OnPropertyChanged("SelectedTopSummaryIndex"); }
        }

        public bool IsTopNDateFormat
        {
            get { return _isTopNDateFormat; }
            set { _isTopNDateFormat = value; OnPropertyChanged("IsTopNDateFormat"); }
        }

        /// <summary>
        /// The localized text of the date format the top-N runs on.
        /// </summary>
        public string SelectedTopNDateFormat
        {
            get { return _selectedTopNDateFormat; }
            set { _selectedTopNDateFormat = value; OnPropertyChanged("SelectedTopNDateFormat"); }
        }
    }
}
