/*
 * Holds the state of a numeric measure column filter: two optional operand values, a list of
 * localized comparison conditions with the chosen condition and its index, and flags for null
 * handling. The condition list is rebuilt whenever IsNullPresent is assigned. While nulls are
 * present only equals and not-equals are offered; otherwise SetMeasureConditions restores the full
 * eight-entry list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;


namespace DashboardApplication.DataConnection.ViewModel
{
    public class MeasureFilterInfo : ViewModelBase
    {
        #region Declaration

        /// <summary>
        /// Both operands start at 0 rather than null, and their setters raise no change
        /// notification.
        /// </summary>
        private double? _filterValue = 0;

        private double? _filterValue2 = 0;

        private bool _hasNull;

        private bool _isNullPresent;

        private List<string> _itemsmeasure;

        private Collection<string> _measureconditions;

        private string _selectedmeasurecondition;

        private int _selectedmeasureconditionindex;

        #endregion Declaration

        #region Constructor

        /// <summary>
        /// Sets index 0 and the full condition list, but leaves SelectedMeasureCondition null until
        /// a caller sets it.
        /// </summary>
        public MeasureFilterInfo()
        {
            SelectedMeasureConditionIndex = 0;
            SetMeasureConditions();
            ItemsMeasure = new List<string>();
        }

        #endregion Constructor

        #region Public Properties

        public double? FilterValue
        {
            get
            {
                return _filterValue;
            }

            set
            {
                _filterValue = value;
            }
        }

        public double? FilterValue2
        {
            get
            {
                return _filterValue2;
            }

            set
            {
                _filterValue2 = value;
            }
        }

        public bool HasNull
        {
            get
            {
                return _hasNull;
            }

            set
            {
                _hasNull = value;
                OnPropertyChanged("HasNull");
            }
        }

        public bool IsNullPresent
        {
            get
            {
                return _isNullPresent;
            }

            // Order matters here: the replacement condition is read from the list before that list
            // is swapped for the two-entry one. Both lists begin with equals, so the result is
            // equals either way; for example, a selected less-than condition becomes equals once
            // nulls are present.
            set
            {
                _isNullPresent = value;
                OnPropertyChanged("IsNullPresent");
                if (IsNullPresent)
                {
                    HasNull = true;
                    // A null selection, or one that is already equals or not-equals, is kept as it
                    // is.
                    if (SelectedMeasureCondition != null && !SelectedMeasureCondition.Equals(ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals) && !SelectedMeasureCondition.Equals(ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals))
                    {
                        SelectedMeasureCondition = MeasureConditions.First();
                    }
                    MeasureConditions = new Collection<string>()
                                            {ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals,ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals};
                }
                else
                {
                    // Clearing the flag restores all eight conditions but leaves the selected
                    // condition and SelectedMeasureConditionIndex untouched.
                    HasNull = false;
                    SetMeasureConditions();
                }
            }
        }

        public List<string> ItemsMeasure
        {
            get
            {
                return _itemsmeasure;
            }

            // Only this assembly can replace the list; outside code can still change its contents.
            internal set
            {
                _itemsmeasure = value;
            }
        }

        public Collection<string> MeasureConditions
        {
            get
            {
                return _measureconditions;
            }

            set
            {
                _measureconditions = value;
                OnPropertyChanged("MeasureConditions");
            }
        }

        public string SelectedMeasureCondition
        {
            get
            {
                return _selectedmeasurecondition;
            }

            set
            {
                _selectedmeasurecondition = value;
                OnPropertyChanged("SelectedMeasureCondition");
            }
        }

        public int SelectedMeasureConditionIndex
        {
            get
            {
                return _selectedmeasureconditionindex;
            }

            set
            {
                _selectedmeasureconditionindex = value;
                OnPropertyChanged("SelectedMeasureConditionIndex");
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Builds a new eight-entry list (equals, not equals, the four less-than and greater-than
        /// comparisons, is between, is not between). It stores the list in MeasureConditions, which
        /// raises that property's notification, and returns the same instance, so later changes to
        /// the returned collection show in MeasureConditions too.
        /// </summary>
        public Collection<string> SetMeasureConditions()
        {
            Collection<string> measureCond = new Collection<string>()
                                                 {
                                                     ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals,
                                                     ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals,
                                                     ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThan,
                                                     ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThan,
                                                     ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThanOrEqual,
                                                     ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThanOrEqual,
                                                     ResourceWrapper.UserControlMultipleSelectionComboBoxIsBetween,
                                                     ResourceWrapper.UserControlMultipleSelectionComboBoxIsNotBetween
                                                 };
            Collection<string> measCond = measureCond;
            MeasureConditions = measureCond;
            return measCond;
        }

        #endregion Public Methods
    }
}
