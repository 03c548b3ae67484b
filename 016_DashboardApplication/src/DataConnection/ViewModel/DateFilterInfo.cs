/*
 * Holds the state of a date column filter: the chosen start and end dates, the allowed range, the
 * selected values and their indexes, the date format choice, include or exclude mode, and a
 * relative-date view model. Most members are plain auto-properties with no change notification;
 * only IsIncludeDate raises one. Clone builds a fresh instance through the constructor and copies
 * every property across, so the copy gets its own lists but shares the reference-typed members.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DashboardApplication.Helpers;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Filter;

namespace DashboardApplication.DataConnection.ViewModel
{
    public class DateFilterInfo : ViewModelBase
    {
        #region Declaration

        /// <summary>
        /// Starts true, so the filter includes rather than excludes by default; the constructor
        /// sets it again through the property.
        /// </summary>
        private bool _isIncludeDate = true;

        #endregion Declaration

        #region Constructor

        /// <summary>
        /// All four dates start at the current time, the three lists start empty rather than null,
        /// and the index window runs from 1 to 2000. DispalyValueForCustomDateFormat,
        /// RelativeDateData and the string properties are left null.
        /// </summary>
        public DateFilterInfo()
        {
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            MinDate = DateTime.Now;
            MaxDate = DateTime.Now;
            IsCheckAllDate = true;
            SelectedDateFormatIndex = 0;
            SelectedDateFilterValues = new List<string>();
            SelectedIndexesDate = new List<int>();
            ItemsDate = new List<string>();
            IsIncludeDate = true;
            StartIndex = 1;
            EndIndex = 2000;
        }

        #endregion Constructor

        #region Public Properties

        public DateTime EndDate { get; set; }

        public string EndDateSchema { get; set; }

        public DateFilterType ExactDateFilterOperation { get; set; }

        /// <summary>
        /// Nullable, which allows a third state besides checked and unchecked; it starts true.
        /// </summary>
        public bool? IsCheckAllDate { get; set; }

        public bool IsIncludeDate
        {
            get
            {
                return _isIncludeDate;
            }

            set
            {
                _isIncludeDate = value;
                OnPropertyChanged("IsIncludeDate");
            }
        }

        public bool IsShowtime { get; set; }

        public bool IsTopEnabledDate { get; set; }

        public bool IsVisibleShowtimeCheckBox { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> ItemsDate { get;set; }

        public Dictionary<string, string> DispalyValueForCustomDateFormat { get; set; }

        public DateTime MaxDate { get; set; }

        public DateTime MinDate { get; set; }

        /// <summary>
        /// Only code in this assembly can replace it; Clone copies the reference, so the source and
        /// the copy share one instance.
        /// </summary>
        public RelativeDateFilterViewModel RelativeDateData { get; internal set; }

        public string SelectedConditionDate { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> SelectedDateFilterValues { get; set; }

        public string SelectedDateFormat { get; set; }

        public int SelectedDateFormatIndex { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<int> SelectedIndexesDate { get; set; }

        public DateTime StartDate { get; set; }

        public int StartIndex { get; set; }

        public int EndIndex { get; set; }
        #endregion Public Properties

        #region Clone
        /// <summary>
        /// The clone's lists come from its constructor and are filled with AddRange, so adding to
        /// or removing from them leaves the source's lists unchanged. The source's lists must be
        /// non-null, because AddRange rejects null. The dictionary and RelativeDateData are copied
        /// by reference. Clone returns object, so callers cast the result, as
        /// FilterDataSource.Clone does with as.
        /// </summary>
        public object Clone()
        {
            DateFilterInfo dateFilterClone = new DateFilterInfo();
            dateFilterClone.ItemsDate.AddRange(this.ItemsDate);
            // Written straight to the field and then again through IsIncludeDate below; only the
            // property assignment raises the change notification.
            dateFilterClone._isIncludeDate = this._isIncludeDate;
            dateFilterClone.SelectedDateFilterValues.AddRange(this.SelectedDateFilterValues);
            dateFilterClone.SelectedIndexesDate.AddRange(this.SelectedIndexesDate);
            dateFilterClone.SelectedConditionDate = this.SelectedConditionDate;
            dateFilterClone.DispalyValueForCustomDateFormat = this.DispalyValueForCustomDateFormat;
            dateFilterClone.EndDate = this.EndDate;
            dateFilterClone.StartDate = this.StartDate;
            dateFilterClone.EndDateSchema = this.EndDateSchema;
            dateFilterClone.ExactDateFilterOperation = this.ExactDateFilterOperation;
            dateFilterClone.MaxDate = this.MaxDate;
            dateFilterClone.MinDate = this.MinDate;
            dateFilterClone.IsCheckAllDate = this.IsCheckAllDate;
            dateFilterClone.IsIncludeDate = this.IsIncludeDate;
            dateFilterClone.IsShowtime = this.IsShowtime;
            dateFilterClone.IsTopEnabledDate = this.IsTopEnabledDate;
            dateFilterClone.IsVisibleShowtimeCheckBox = this.IsVisibleShowtimeCheckBox;
            dateFilterClone.SelectedDateFormat = this.SelectedDateFormat;
            dateFilterClone.SelectedDateFormatIndex = this.SelectedDateFormatIndex;
            dateFilterClone.RelativeDateData = this.RelativeDateData;
            dateFilterClone.EndIndex = this.EndIndex;
            dateFilterClone.StartIndex = this.StartIndex;
            return dateFilterClone;
        }
        #endregion
    }
}
