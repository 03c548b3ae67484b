/*
 * Holds the state of a dimension column filter: a list of localized match conditions and the
 * chosen one, the typed filter value, the selected items and their indexes, include or exclude
 * mode, and paging indexes. Only IsIncludeDimension raises change notification. Clone gives the
 * copy its own lists, including its own condition list, and copies the scalar settings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;

namespace DashboardApplication.DataConnection.ViewModel
{
    public class DimensionFilterInfo : ViewModelBase
    {
        #region Declaration

        /// <summary>
        /// Defaults to include mode; the constructor sets it again through the property.
        /// </summary>
        private bool _isIncludeDimension = true;

        #endregion Declaration

        #region Constructor

        public DimensionFilterInfo()
        {
            // Five localized entries in a fixed order. The first entry, inclusion, becomes the
            // selected condition, so index 0 and SelectedDimensionCondition agree on a new
            // instance.
            DimensionConditions = new Collection<string>()
                                      {
                                          ResourceWrapper.UserControlMultipleSelectionComboBoxInclusion,
                                          ResourceWrapper.UserControlMultipleSelectionComboBoxStartsWith,
                                          ResourceWrapper.UserControlMultipleSelectionComboBoxEndsWith,
                                          ResourceWrapper.UserControlMultipleSelectionComboBoxContains,
                                          ResourceWrapper.UserControlMultipleSelectionComboBoxNotContains
                                      };
            IsCheckAllDimensions = true;
            IsIncludeDimension = true;
            SelectedDimensionConditionIndex = 0;
            SelectedDimensionCondition = DimensionConditions.First();
            SelectedDimensionValues = new List<string>();
            SelectedIndexes = new List<int>();
            ItemsDimension = new List<string>();
            StartIndex = 1;
            // A new instance covers items 1 through 2000; SearchStartIndex is left at 0.
            EndIndex = 2000;
        }

        #endregion Constructor

        #region Public Properties

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public Collection<string> DimensionConditions { get; set; }

        public string FilterValue { get; set; }

        /// <summary>
        /// Nullable, which allows a third state besides all and none; it starts true.
        /// </summary>
        public bool? IsCheckAllDimensions { get; set; }

        public bool IsIncludeDimension
        {
            get
            {
                return _isIncludeDimension;
            }

            set
            {
                _isIncludeDimension = value;
                OnPropertyChanged("IsIncludeDimension");
            }
        }

        public bool IsTopEnabled { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> ItemsDimension { get; set; }

        public string SelectedBoolean { get; set; }

        public string SelectedDimensionCondition { get; set; }

        public int SelectedDimensionConditionIndex { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> SelectedDimensionValues { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<int> SelectedIndexes { get; set; }
        public int StartIndex { get; set; }

        public int EndIndex { get; set; }

        public int SearchStartIndex { get; set; }

        #region Clone
        /// <summary>
        /// The clone's lists and condition collection are the ones its constructor created, so
        /// filling them gives the copy storage separate from the source's. The source's lists must
        /// be non-null, since AddRange rejects null.
        /// </summary>
        public object Clone()
        {
            DimensionFilterInfo dimensionFilterClone = new DimensionFilterInfo();
            // A source with an empty condition list leaves the clone with the five default
            // conditions. A non-empty list replaces them entirely in the source's order; for
            // example, a source holding only StartsWith and Contains yields exactly those two.
            if (this.DimensionConditions.Count > 0)
            {
                dimensionFilterClone.DimensionConditions.Clear();
                foreach (var condition in this.DimensionConditions)
                {
                    dimensionFilterClone.DimensionConditions.Add(condition);
                }
            }
            dimensionFilterClone.ItemsDimension.AddRange(this.ItemsDimension);
            dimensionFilterClone.SelectedDimensionValues.AddRange(this.SelectedDimensionValues);
            dimensionFilterClone.SelectedIndexes.AddRange(this.SelectedIndexes);
            // Set on the field and again through IsIncludeDimension below; only the property
            // assignment raises the change notification.
            dimensionFilterClone._isIncludeDimension = this._isIncludeDimension;
            dimensionFilterClone.SelectedDimensionCondition = this.SelectedDimensionCondition;
            dimensionFilterClone.SelectedDimensionConditionIndex = this.SelectedDimensionConditionIndex;
            dimensionFilterClone.IsTopEnabled = this.IsTopEnabled;
            dimensionFilterClone.IsCheckAllDimensions = this.IsCheckAllDimensions;
            dimensionFilterClone.FilterValue = this.FilterValue;
            dimensionFilterClone.IsIncludeDimension = this.IsIncludeDimension;
            dimensionFilterClone.SelectedBoolean = this.SelectedBoolean;
            dimensionFilterClone.EndIndex = this.EndIndex;
            dimensionFilterClone.StartIndex = this.StartIndex;
            dimensionFilterClone.SearchStartIndex = this.SearchStartIndex;
            return dimensionFilterClone;
        }
        #endregion

        #endregion Public Properties
    }
}
