using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using DashboardApplication.Modules.SchemaDesigner;
using DashboardApplication.Helpers;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// Represents a ViewModel for TopLevelRecord
    /// </summary>
    public class TopLevelRecordViewModel: ViewModelBase
    {

        #region Fields

        private ObservableCollection<SchemaInfo> _columnElements = new ObservableCollection<SchemaInfo>();
        private RelationalControlType _controlType;
        /// <summary>
        /// Shared lists offered as Summary: this one holds the choices for non-numeric fields, and
        /// _measureSummary below holds the choices for numeric fields. Because Summary points at
        /// these same instances, editing Summary edits them.
        /// </summary>
        private ObservableCollection<SummaryType> _dimensionSummary = new ObservableCollection<SummaryType>() { SummaryType.TopCount, SummaryType.PreviousCount };
        private int _maxCount;
        private ObservableCollection<string> _measures;
        private ObservableCollection<SummaryType> _measureSummary = new ObservableCollection<SummaryType>() { SummaryType.Avg, SummaryType.TopCount, SummaryType.PreviousCount, SummaryType.First, SummaryType.Last, SummaryType.Min, SummaryType.Max, SummaryType.Min };
        /// <summary>
        /// Ranking starts in "Top" mode.
        /// </summary>
        private string _mode = "Top";
        private string _selectedMeasure;
        private bool _showOthersGroup;
        private SummaryType _summary;
        private Dictionary<string, FieldType> _summaryDictionary = new Dictionary<string, FieldType>();
        /// <summary>
        /// Five items are kept by default until the user sets a different count.
        /// </summary>
        private int _topCount = 5;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TopLevelRecordViewModel" /> class
        /// </summary>
        public TopLevelRecordViewModel()
        {
            this.Measures = new ObservableCollection<string>();
            // Summary starts as an empty list of its own and is replaced by MeasureSummary or
            // DimensionSummary once a known field is selected.
            this.Summary = new ObservableCollection<SummaryType>();
            this.Measures.CollectionChanged += Measures_CollectionChanged;
            this.TopLevelCommand = new RelayCommand(TopLevelCommandExecuted);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets column Elements
        /// </summary>
        public ObservableCollection<SchemaInfo> ColumnElements
        {
            get
            {
                return _columnElements;
            }
        }

        /// <summary>
        /// Gets and Sets Control Type
        /// </summary>
        public RelationalControlType ControlType
        {
            get
            {
                return this._controlType;
            }
            set
            {
                this._controlType = value;
                OnPropertyChanged("ControlType");
            }
        }

        /// <summary>
        /// Gets Dimensions Summary
        /// </summary>
        public ObservableCollection<SummaryType> DimensionSummary
        {
            get
            {
                return this._dimensionSummary;
            }
        }

        /// <summary>
        /// Gets and Sets Max Count
        /// </summary>
        public int MaxCount
        {
            get
            {
                return this._maxCount;
            }
            set
            {
                this._maxCount = value;
                OnPropertyChanged("MaxCount");
            }
        }

        /// <summary>
        /// Gets and Set Measures
        /// </summary>
        public ObservableCollection<string> Measures
        {
            get
            {
                return this._measures;
            }
            internal set
            {
                // The CollectionChanged handler attached in the constructor stays on the first
                // collection; a collection assigned here gets no handler, so adding to it later
                // does not pick a default field.
                this._measures = value;
                // The setter keeps an existing selection and only fills in the first entry of the
                // new list when none is set. It writes the backing field, so Summary is not
                // refreshed from SummaryDictionary here.
                if (string.IsNullOrEmpty(this._selectedMeasure) && _measures.Count > 0)
                {
                    this._selectedMeasure = this._measures[0];
                }
                OnPropertyChanged("Measures");
            }
        }

        /// <summary>
        /// Gets Measure Summary
        /// </summary>
        public ObservableCollection<SummaryType> MeasureSummary
        {
            get
            {
                return this._measureSummary;
            }
        }

        /// <summary>
        /// Gets and Sets Mode
        /// </summary>
        public string Mode
        {
            get
            {
                return this._mode;
            }
            set
            {
                this._mode = value;
                OnPropertyChanged("Mode");
            }
        }

        /// <summary>
        /// Gets and Sets Selected Measure
        /// </summary>
        public string SelectedMeasure
        {
            get
            {
                return this._selectedMeasure;
            }
            set
            {
                this._selectedMeasure = value;
                OnPropertyChanged("SelectedMeasure");
                // Summary and SelectedSummary change only when the chosen field has an entry in
                // SummaryDictionary; for an unknown or null field the previous list and selection
                // stay as they were.
                if(this.SummaryDictionary != null && this._selectedMeasure != null && this.SummaryDictionary.ContainsKey(this._selectedMeasure))
                {
                    var fieldType = this.SummaryDictionary[this._selectedMeasure];
                    // Measure and number fields get the numeric summaries such as Avg, Min and
                    // Max; every other field type is limited to TopCount and PreviousCount.
                    if (fieldType == FieldType.MeasureField || fieldType == FieldType.NumberField)
                        this.Summary = MeasureSummary;
                    else
                        this.Summary = DimensionSummary;
                    // The first entry of the new list becomes the selection, so changing the field
                    // always resets the ranking summary and drops the earlier choice.
                    if(Summary != null && Summary.Count > 0)
                    {
                        this.SelectedSummary = Summary[0];
                    }
                }
                // Summary is an auto-property with no notification of its own, so the change is
                // announced here, and this runs even when the list was left unchanged.
                OnPropertyChanged("Summary");
            }
        }

        /// <summary>
        /// Gets or sets the Selected Summary
        /// </summary>
        public SummaryType SelectedSummary
        {
            get
            {
                return this._summary;
            }
            set
            {
                this._summary = value;
                OnPropertyChanged("SelectedSummary");
            }
        }

        /// <summary>
        /// Gets and Sets ShowOthersGroup
        /// </summary>
        public bool ShowOthersGroup
        {
            get
            {
                return this._showOthersGroup;
            }
            set
            {
                this._showOthersGroup = value;
                OnPropertyChanged("ShowOthersGroup");
            }
        }

        /// <summary>
        /// Gets and Sets Summary
        /// </summary>
        public ObservableCollection<SummaryType> Summary
        {
            get; internal set;
        }

        /// <summary>
        /// Gets Summary Dictionary
        /// </summary>
        public Dictionary<string, FieldType> SummaryDictionary
        {
            get
            {
                return _summaryDictionary;
            }
        }
        

        /// <summary>
        /// Gets and Sets TopCount
        /// </summary>
        public int TopCount
        {
            get
            {
                return this._topCount;
            }
            set
            {
                this._topCount = value;
                OnPropertyChanged("TopCount");
            }
        }

        /// <summary>
        /// Gets and Sets TopLevelCommand
        /// </summary>
        public ICommand TopLevelCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Occurs when top Level Completed
        /// </summary>
        public event EventHandler<FieldCustomizationEventArgs> TopLevelCompleted;

        #endregion

        #region Methods

        /// <summary>
        /// Invokes for measures collection changes
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">NotifyCollectionChangedEventArgs e</param>
        void Measures_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A default field is chosen only while none is selected and at least one measure
            // exists; once a field is set, later additions never replace it.
            if (string.IsNullOrEmpty(this._selectedMeasure) && _measures.Count > 0)
            {
                // The caption of the first column element takes priority over the first measure,
                // so the default can be a name that does not appear in Measures.
                if (this.ColumnElements.Count > 0)
                {
                    // The backing field is written directly, so no SelectedSummary default is
                    // applied and no change notification is raised for this default.
                    this._selectedMeasure = this.ColumnElements[0].Caption;
                }
                else
                {
                    this._selectedMeasure = this._measures[0];
                }
            }
        }

        /// <summary>
        /// Occurs when TopLevelCommand Executed
        /// </summary>
        /// <param name="parameter">parameter</param>
        void TopLevelCommandExecuted(object parameter)
        {
            // IsCreated is true only when the command parameter equals the string "True"; a null
            // parameter or any other value is reported as a cancel.
            if (TopLevelCompleted != null)
                TopLevelCompleted(this, new FieldCustomizationEventArgs() { IsCreated = parameter != null && parameter.Equals("True") });
        }

        #endregion
    }

    /// <summary>
    /// Represents a class for measure
    /// </summary>
    public class Measures
    {
        /// <summary>
        /// Gets and Sets alias name
        /// </summary>
        public string AliasName { get; set; }

        /// <summary>
        /// Gets and sets true if contains aggregation expression
        /// </summary>
        public bool IsAggregationExpression { get; set; }

        /// <summary>
        /// Gets and sets Unique column name
        /// </summary>
        public string UniqueColumnName { get; set; }

        /// <summary>
        /// Gets and sets DataType
        /// </summary>
        public string DataType { get; set; }

        /// <summary>
        /// Gets and sets ActualDataType
        /// </summary>
        public string ActualDataType { get; set; }

        /// <summary>
        /// Override ToString
        /// </summary>
        /// <returns>alias name</returns>
        public override string ToString()
        {
            return AliasName;
        }
    }

}
