using System;
using System.Collections.ObjectModel;
using System.Data;
using DashboardApplication.Helpers;
using Prism.Events;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.ViewModel.GridCustomization
{
    /// <summary>
    /// The conditional format window of a grid column: the measure it tests, the condition, the
    /// colours and font it applies. OK builds the format and announces it; the grid's format
    /// list takes it from <see cref="CurrentConditionalFormatProp"/>.
    /// </summary>
    public class EjConditionalFormattingViewModel : ViewModelBase
    {
        private readonly IEventAggregator eventAggregator;
        private ColumnConditionalFormat currentConditionalFormatProp;
        private HeaderAliasPair selectedMeasure;

        public EjConditionalFormattingViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            this.FormattingType = ConditionalFormatType.Default.ToString();
            this.SelectedColorType = ColorType.SolidColor;
            this.ForegroundColor = "#FF000000";
            this.BackgroundColor = "#FFFFFFFF";
            this.OkCommand = new RelayCommand(parameter => this.Close(true));
            this.CancelCommand = new RelayCommand(parameter => this.Close(false));
        }

        public RelayCommand OkCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }

        /// <summary>
        /// Name of the conditional format.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Column of the grid that the format colours.
        /// </summary>
        public string ColumnTitle { get; set; }

        /// <summary>
        /// The measures of the grid that a condition can test.
        /// </summary>
        public Collection<HeaderAliasPair> MeasureColumnCollection { get; set; }

        public DataTable GridItemSource { get; set; }

        public RelationalReport GridReport { get; set; }

        public HeaderAliasPair SelectedMeasure
        {
            get { return this.selectedMeasure; }
            set { this.selectedMeasure = value; this.OnPropertyChanged("SelectedMeasure"); }
        }

        /// <summary>
        /// Name of the format type (default, colour saturation, colour bar, image).
        /// </summary>
        public string FormattingType { get; set; }

        /// <summary>
        /// Name of the gradient of a colour saturation format.
        /// </summary>
        public string GradFormattingType { get; set; }

        public ConditionalSummaryType SummaryType { get; set; }

        public ColorType SelectedColorType { get; set; }

        public double Value { get; set; }

        public double EndValue { get; set; }

        public string Text { get; set; }

        public string ForegroundColor { get; set; }

        public string BackgroundColor { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalic { get; set; }

        public bool IsUnderline { get; set; }

        public bool IsStrikethrough { get; set; }

        public bool IsCaseSensitive { get; set; }

        /// <summary>
        /// The format edited, or built on OK; setting it loads the window from it.
        /// </summary>
        public ColumnConditionalFormat CurrentConditionalFormatProp
        {
            get
            {
                return this.currentConditionalFormatProp;
            }

            set
            {
                this.currentConditionalFormatProp = value;
                if (value != null)
                {
                    this.Name = value.Name ?? this.Name;
                    this.FormattingType = value.FormatType.ToString();
                    this.SummaryType = value.SummaryType;
                    this.SelectedColorType = value.ColorStyle;
                    this.Value = value.Value;
                    this.EndValue = value.EndValue;
                    this.Text = value.Text;
                    this.ForegroundColor = value.TextColor;
                    this.BackgroundColor = value.BackgroundColor;
                    this.IsBold = value.IsBold;
                    this.IsItalic = value.IsItalic;
                    this.IsUnderline = value.IsUnderline;
                    this.IsStrikethrough = value.IsStrikethrough;
                    this.IsCaseSensitive = value.IsCaseSensitive;
                }

                this.OnPropertyChanged("CurrentConditionalFormatProp");
            }
        }

        private void Close(bool isCreated)
        {
            if (isCreated)
            {
                ConditionalFormatType formatType;
                Enum.TryParse(this.FormattingType, true, out formatType);
                var format = this.currentConditionalFormatProp ?? new ColumnConditionalFormat();
                format.Name = this.Name;
                format.ColumnName = this.ColumnTitle;
                format.FormatType = formatType;
                format.SummaryType = this.SummaryType;
                format.ColorStyle = this.SelectedColorType;
                format.Value = this.Value;
                format.EndValue = this.EndValue;
                format.Text = this.Text;
                format.TextColor = this.ForegroundColor;
                format.BackgroundColor = this.BackgroundColor;
                format.IsBold = this.IsBold;
                format.IsItalic = this.IsItalic;
                format.IsUnderline = this.IsUnderline;
                format.IsStrikethrough = this.IsStrikethrough;
                format.IsCaseSensitive = this.IsCaseSensitive;
                if (this.SelectedMeasure != null)
                {
                    format.TargetMeasureColumnDetails = new ColumnDetails { UniqueColumnName = this.SelectedMeasure.UniqueColumnName, Caption = this.SelectedMeasure.Alias };
                }

                this.currentConditionalFormatProp = format;
            }

            if (this.eventAggregator != null)
            {
                this.eventAggregator.GetEvent<ConditionalFormattingExecution>().Publish(new ConditionFormattingEventArgs { IsCreated = isCreated });
            }
        }
    }

    /// <summary>
    /// Raised when the conditional format window closes, with whether a format was made.
    /// </summary>
    public class ConditionalFormattingExecution : PubSubEvent<ConditionFormattingEventArgs>
    {
    }
}
