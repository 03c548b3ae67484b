/*
 * Shows a date picker as an HTML page in an embedded Chromium browser, bound to the first column
 * of the report named by the control's Tag. When the data engine reports a column change,
 * DataEngineActiveColumnsChanged works out the minimum and maximum dates and, when needed, the
 * list of available dates, fits any saved selection to the new bounds, and calls Refresh.
 * GenerateControlString then builds the page, passing the widget settings as JSON, and writes it
 * to disk. Selections made in the page come back as browser console messages that carry a marker;
 * these become SelectedValues and then SelectedFilterInfo. Dependency-property callbacks add undo
 * entries and re-render the page when a display option changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Input;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Html;
using DashboardApplication.Html.ModelClasses;
using DashboardApplication.Modules.Controls.Themes;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Date-picker dashboard item. MinDate, MaxDate, ItemsSource, _sysFormat and _displayFormat are
    /// shared by the data-engine callbacks and the HTML builder, so they must hold current values
    /// before Refresh builds the page.
    /// </summary>
    public class DashboardEjDatePicker : DashboardDataControl
    {
        #region DependencyProperties

        /// <summary>
        /// Holds the last selection parsed from a browser console message. It is the raw input from
        /// which SelectedFilterInfo is built in OnConsoleMessageChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedValuesProperty = DependencyProperty.Register("SelectedValues", typeof(ItemSelection), typeof(DashboardEjDatePicker), new PropertyMetadata(null));

        /// <summary>
        /// The applied selection, or null for none. Entry 0's DateFilterInfo.DateFilterList holds
        /// one string in single mode, or a start and end (or a range name) in range mode, written
        /// in _sysFormat.
        /// </summary>
        public static readonly DependencyProperty SelectedFilterInfoProperty = DependencyProperty.Register("SelectedFilterInfo", typeof(List<SelectedFilterValue>), typeof(DashboardEjDatePicker), new PropertyMetadata(null));

        public static readonly DependencyProperty ActAsComboBoxProperty =
            DependencyProperty.Register("ActAsComboBox", typeof(bool), typeof(DashboardEjDatePicker), new PropertyMetadata(false));

        public static readonly DependencyProperty IsInFilterZoneProperty =
            DependencyProperty.Register("IsInFilterZone", typeof(bool), typeof(DashboardEjDatePicker), new PropertyMetadata(true));

        public static readonly DependencyProperty IsNewDashboardEjDatePickerProperty =
            DependencyProperty.Register("IsNewDashboardEjDatePicker", typeof(bool), typeof(DashboardEjDatePicker), new PropertyMetadata(true));

        /// <summary>
        /// When this turns on with a Tag set and a non-SsasTabular engine, ItemsSource is reloaded
        /// from the filter-layout report (filter area) or from the report named by Tag. For
        /// SsasTabular, ItemsSource is filled in DataEngineActiveColumnsChanged instead. Every
        /// change with a Tag set ends in Refresh.
        /// </summary>
        public static readonly DependencyProperty HighlightAvailableDatesProperty =
            DependencyProperty.Register("HighlightAvailableDates", typeof(bool), typeof(DashboardEjDatePicker), new PropertyMetadata(false, (obj, args) =>
            {
                var item = obj as DashboardEjDatePicker;

                if (item != null && item.Tag != null)
                {
                    if ((bool)args.NewValue && item.DataEngine != null && item.DataEngine.ConnectionType != ConnectionProviderType.SsasTabular)
                    {
                        RelationalReport report = item.CurrentDashboardReport.ActiveReport;
                        // The ActiveReport picked above is replaced in both branches, so
                        // GetItemSource always reads the filter-layout report or the Tag report.
                        if (item.IsInFilterArea)
                        {
                            report = item.CurrentDashboardReport.Reports[item.CurrentDashboardReport.FilterLayout.FilterName];
                        }
                        else
                        {
                            report =
                                item.CurrentDashboardReport.Reports[Convert.ToString(item.Tag, CultureInfo.InvariantCulture)];
                        }
                        item.GetItemSource(report);
                    }

                    if (args.NewValue != null && args.OldValue != null)
                    {
                        item.AddToUndoStack(item, "HighlightAvailableDates", args.OldValue, args.NewValue);
                    }
                    item.Refresh();
                }
            }));

        /// <summary>
        /// Any change to LimitDates turns HighlightAvailableDates off. If it was on, its own
        /// callback runs first (adding its undo entry and refreshing when a Tag is set), and then
        /// this callback refreshes again.
        /// </summary>
        public static readonly DependencyProperty LimitDatesProperty =
            DependencyProperty.Register("LimitDates", typeof(bool), typeof(DashboardEjDatePicker), new PropertyMetadata(true, (obj, args) =>
            {
                var item = obj as DashboardEjDatePicker;

                if (item != null)
                {
                    if (args.NewValue != null && args.OldValue != null)
                    {
                        item.AddToUndoStack(item, "LimitDates", args.OldValue, args.NewValue);
                    }

                    item.HighlightAvailableDates = false;
                    item.Refresh();
                }
            }));

        /// <summary>
        /// Only re-renders; the flag reaches the page through the properties serialized in
        /// GetDateBodyString.
        /// </summary>
        public static readonly DependencyProperty ShowCustomDatePickerProperty =
            DependencyProperty.Register("ShowCustomDatePicker", typeof(bool), typeof(DashboardEjDatePicker), new PropertyMetadata(true, (obj, args) =>
            {
                var item = obj as DashboardEjDatePicker;

                if (item != null)
                {
                    item.Refresh();
                }
            }));

        /// <summary>
        /// Turning relative dates off clears the saved selection, but only when entry 0's action is
        /// Custom. Other selections are kept.
        /// </summary>
        public static readonly DependencyProperty IsRelativeDateSetProperty =
            DependencyProperty.Register("IsRelativeDateSet", typeof(bool), typeof(DashboardEjDatePicker), new PropertyMetadata(false, (obj, args) =>
            {
                var item = obj as DashboardEjDatePicker;
                if (item != null && item.SelectedFilterInfo != null && item.SelectedFilterInfo.Count > 0)
                {
                    if (item.SelectedFilterInfo[0].DateFilterInfo.Action == FilterColumnAction.Custom)
                    {
                        if (!(bool)args.NewValue)
                            item.SelectedFilterInfo = null;
                    }
                }
            }));

        /// <summary>
        /// Switching between single and range mode always adds an undo entry. Outside
        /// deserialisation it also empties the first column's RelativeDateItems, resets
        /// IsRelativeDateSet and notifies the engine. The filter is then cleared, so a selection
        /// made in the old mode is not carried into the new one.
        /// </summary>
        public static readonly DependencyProperty EnableDateRangeProperty =
            DependencyProperty.Register("EnableDateRange", typeof(bool), typeof(DashboardEjDatePicker), new PropertyMetadata(false, (obj, args) =>
            {
                var item = obj as DashboardEjDatePicker;
                if (item != null)
                {
                    item.AddToUndoStack(item, "EnableDateRange", args.OldValue, args.NewValue);

                    if (item.DataEngine != null && !item.IsDeserialising)
                    {
                        RelationalReport report = item.CurrentDashboardReport.Reports[Convert.ToString(item.Tag, CultureInfo.InvariantCulture)];

                        if (report != null && report.ColumnElements.Count != 0)
                        {
                            item.IsRelativeDateSet = false;
                            report.ColumnElements[0].RelativeDateItems.Clear();
                            item.DataEngine.NotifyOnActiveColumnsChanged(report);
                        }
                    }
                    item.IsDirty = true;
                    item.ClearFilter();
                }
            }));

        #endregion

        /// <summary>
        /// Pattern used to write and parse every date string shared with the page: MinDate,
        /// MaxDate, the ItemsSource entries and the DateFilterList entries. It starts as the
        /// culture's short date pattern and is recomputed from the first column's DateTimeFormat.
        /// </summary>
        string _sysFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        /// <summary>
        /// Display pattern for the page. It becomes the column's custom pattern when a Custom
        /// format is applied, and null otherwise once it is recomputed.
        /// </summary>
        string _displayFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        #region Properties

        /// <summary>
        /// Date strings the page can highlight. Null means no list; an empty list is passed to the
        /// page as no dates.
        /// </summary>
        internal List<string> ItemsSource { get; set; }

        /// <summary>
        /// Lower bound sent to the page as StartDate. An empty string means the bound is unknown,
        /// and ResetInitialSelectionFilter then drops any selection.
        /// </summary>
        public string MinDate { get; set; }

        public string MaxDate { get; set; }

        public ItemSelection SelectedValues
        {
            get { return (ItemSelection)GetValue(SelectedValuesProperty); }
            set { SetValue(SelectedValuesProperty, value); }
        }

        /// <summary>
        /// UniqueColumnName of the column the current selection was made on.
        /// ResetInitialSelectionFilter drops the selection when the first column no longer matches
        /// it.
        /// </summary>
        internal string BindedColumnName { get; set; }

        public List<SelectedFilterValue> SelectedFilterInfo
        {
            get { return (List<SelectedFilterValue>)GetValue(SelectedFilterInfoProperty); }
            set { SetValue(SelectedFilterInfoProperty, value); }
        }

        private bool _isRendered;

        /// <summary>
        /// Raises a property-change notification on every set, even when the value does not change.
        /// </summary>
        public bool IsRendered
        {
            get { return _isRendered; }
            set
            {
                _isRendered = value;
                OnPropertyChanged("IsRendered");
            }
        }

        /// <summary>
        /// Clears the filter.
        /// </summary>
        public override void ClearFilter()
        {
            // With the selection cleared, the page is rebuilt with a null Value, so nothing shows
            // as selected.
            SelectedFilterInfo = null;
            Refresh();
        }

        /// <summary>
        /// Turning master filtering off clears the selection before the base class handles the
        /// change; turning it on leaves the selection in place.
        /// </summary>
        public override void OnIsMasterChanged(bool changedValue)
        {
            //Filter will be cleared when the value is changed to false
            if (!changedValue)
                ClearFilter();
            base.OnIsMasterChanged(changedValue);
        }

        /// <summary>
        /// Create a clone for the current date picker.
        /// </summary>
        /// <returns>Clone of the current date picker.</returns>
        public override IDashboardItem Clone()
        {
            // Property setters run in the order listed, so the EnableDateRange callback, with its
            // ClearFilter, runs before SelectedFilterInfo is assigned. The clone therefore keeps
            // the selection, and shares the same list instance with the original. MinDate, MaxDate
            // and ItemsSource keep their defaults.
            var cloned = new DashboardEjDatePicker()
            {
                DataEngine = DataEngine,
                CurrentDashboardReport = CurrentDashboardReport,
                EnableDateRange = EnableDateRange,
                IgnoreMasterFilter = IgnoreMasterFilter,
                IsInFilterZone = IsInFilterZone,
                BindedColumnName = BindedColumnName,
                HighlightAvailableDates = HighlightAvailableDates,
                LimitDates = LimitDates,
                ShowCustomDatePicker = ShowCustomDatePicker,
                IsMasterFilter = IsMasterFilter,
                SelectedFilterInfo = SelectedFilterInfo,
                ActionCollection = ActionCollection
            };

            return cloned;
        }

        /// <summary>
        /// Reset poperties of the DashboardEjDatePicker
        /// </summary>
        public override void ResetProperties()
        {
            // Each assignment below goes through its property callback when the value changes
            // (undo entries, Refresh, and ClearFilter from EnableDateRange). IsReset stays raised
            // for all of them.
            IsReset = true;
            IgnoreMasterFilter = false;
            IsMasterFilter = true;
            EnableDateRange = false;
            HighlightAvailableDates = false;
            // LimitDates comes after HighlightAvailableDates; when LimitDates changes, its
            // callback forces highlighting off again.
            LimitDates = true;
            Reset();
            IsReset = false;
        }

        #endregion

        #region ApplyTemplateCompletedEvent

        //ApplyTemplateCompleted event added for DashboardEjDatePicker control to initialize the values when control templates are available simultaneously.
        internal delegate void ApplyTemplateCompleteEventHandler(object sender, EventArgs args);
        internal event ApplyTemplateCompleteEventHandler ApplyTemplateCompleted;

        /// <summary>
        /// Raises the event only when it has subscribers. IsNewDashboardEjDatePicker is cleared
        /// only in that case, so with no subscriber the control stays flagged as new.
        /// </summary>
        private void OnApplyTemplateCompleted()
        {
            if (ApplyTemplateCompleted != null)
            {
                ApplyTemplateCompleted(this, new EventArgs());
                IsNewDashboardEjDatePicker = false;
            }
        }         

        #endregion

        #region Constructor

        /// <summary>
        /// While true, the EnableDateRange callback skips resetting the report's relative date
        /// items and notifying the engine.
        /// </summary>
        internal bool IsDeserialising { get; set; }

        public bool ActAsComboBox
        {
            get { return (bool)GetValue(ActAsComboBoxProperty); }
            set { SetValue(ActAsComboBoxProperty, value); }
        }

        /// <summary>
        /// Whether the current EjDatePicker is displayed inside the filter zone.
        /// </summary>
        public bool IsInFilterZone
        {
            get { return (bool)GetValue(IsInFilterZoneProperty); }
            set { SetValue(IsInFilterZoneProperty, value); }
        }

        public bool IsNewDashboardEjDatePicker
        {
            get { return (bool)GetValue(IsNewDashboardEjDatePickerProperty); }
            set { SetValue(IsNewDashboardEjDatePickerProperty, value); }
        }

        public bool HighlightAvailableDates
        {
            get { return (bool)GetValue(HighlightAvailableDatesProperty); }
            set { SetValue(HighlightAvailableDatesProperty, value); }
        }

        public bool LimitDates
        {
            get { return (bool)GetValue(LimitDatesProperty); }
            set { SetValue(LimitDatesProperty, value); }
        }

        public bool ShowCustomDatePicker
        {
            get { return (bool)GetValue(ShowCustomDatePickerProperty); }
            set { SetValue(ShowCustomDatePickerProperty, value); }
        }

        public bool IsRelativeDateSet
        {
            get { return (bool)GetValue(IsRelativeDateSetProperty); }
            set { SetValue(IsRelativeDateSetProperty, value); }
        }

        public bool EnableDateRange
        {
            get { return (bool)GetValue(EnableDateRangeProperty); }
            set { SetValue(EnableDateRangeProperty, value); }
        }

        /// <summary>
        /// Each handler is detached before it is attached, which keeps exactly one subscription per
        /// handler.
        /// </summary>
        public DashboardEjDatePicker()
        {
            SizeChanged -= DashboardEjDatePicker_SizeChanged;
            SizeChanged += DashboardEjDatePicker_SizeChanged;
            Loaded -= DashboardEjDatePicker_Loaded;
            Loaded += DashboardEjDatePicker_Loaded;
            IsMasterFilter = true;
            MinDate = string.Empty;
            MaxDate = string.Empty;
            ControlType = ControlTypeConstants.EjDatePicker;
        }

        /// <summary>
        /// The browser takes input only in control design. The page is rendered on load only if the
        /// browser has not been initialized yet.
        /// </summary>
        private void DashboardEjDatePicker_Loaded(object sender, RoutedEventArgs e)
        {
            if (WebBrowser != null)
            {
                WebBrowser.IsEnabled = IsInControlDesign;
            }

            if (WebBrowser != null && !WebBrowser.IsBrowserInitialized)
                Refresh();
        }

        /// <summary>
        /// Pushes the lower-case design flag, "true" or "false", into the page through its
        /// PropertyInjector script function.
        /// </summary>
        private void DashboardEjDatePicker_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (WebBrowser != null)
            {
                WebBrowser.ExecuteScriptAsync("PropertyInjector('isInControlDesign','" + IsInControlDesign.ToString().ToLowerInvariant() + "')");
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            OnApplyTemplateCompleted();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// A console message starting with the 18-character marker "#DatePickerValues#" carries a
        /// selection. Substring(19) skips the marker and one separator character, so
        /// "#DatePickerValues#:{...}" yields "{...}". A message of exactly 19 characters gives an
        /// empty string and is ignored.
        /// </summary>
        protected override void OnConsoleMessageChanged(CefSharp.ConsoleMessageEventArgs e)
        {
            base.OnConsoleMessageChanged(e);
            if (e.Message.Length > 18 && e.Message.Substring(0, 18).Contains("#DatePickerValues#"))
            {
                // The work is queued on the application dispatcher because it sets dependency
                // properties.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var message = e.Message.Substring(19);

                    if (!string.IsNullOrEmpty(message))
                    {
                        SelectedValues = new JavaScriptSerializer().Deserialize<ItemSelection>(message);
                        if (DataEngine != null && SelectedValues != null)
                        {
                            RelationalReport report =
                                    CurrentDashboardReport.Reports[this.Tag.ToString()];

                            if (report != null && report.ColumnElements.Count > 0)
                            {
                                // The selection is tied to the first column of the Tag report and
                                // turned into filter info; its type is then set to DateRange
                                // whatever the picker mode.
                                SelectedValues.ColumnName = report.ColumnElements[0].UniqueColumnName;
                                List<ItemSelection> selectedFilterValue = new List<ItemSelection> { SelectedValues };
                                SelectedFilterInfo = GetFilterInfo(selectedFilterValue, report);
                                SelectedFilterInfo[0].DateFilterInfo.DateFilterType = InitialDateType.DateRange;
                            }
                        }
                    }
                }));
            }
        }

        #endregion

        #region Data Engine Methods

        /// <summary>
        /// Whenever there is a change in the DashboardHtmlView column collection, this method is recalled to generate the control again.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.DateTime.ToString(System.String)")]
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // Handles column changes for this control's report only. It returns early when Tag is
            // null, when the report name differs from Tag, or when blending sources exist and the
            // active report's data source is not among them. The check runs only when args and
            // ActiveReport are both non-null.
            DashboardReport report = sender as DashboardReport;
            List<string> primaryControls = new List<string>();
            if (DataEngine != null)
            {
                primaryControls = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(report.ActiveReport).Item1;
            }

            if (args != null && report.ActiveReport != null)
            {
                if (Tag == null || (primaryControls.Count > 0 && !primaryControls.Contains(report.ActiveReport.DataSourceName))
                    || (Tag != null && report.ActiveReport.ReportName != Tag.ToString()))
                    return;
            }
            base.DataEngineActiveColumnsChanged(sender, args);

            if (args != null && report.ActiveReport != null && DataEngine != null)
            {
                ShowWidgetInfo = false;
                RelationalReport activeReport =
                           CurrentDashboardReport.Reports[this.Tag.ToString()];

                // The control counts as configured when the report has any column, row or
                // calculation. Only a column, though, leads to a date list below.
                if (activeReport != null)
                    IsControlConfigured = ((activeReport.ColumnElements.Count > 0)
                        || (activeReport.RowElements.Count > 0) || (activeReport.Calculations.Count > 0));

                if (activeReport != null && activeReport.ColumnElements.Count >= 1)
                {
                    ItemsSource = new List<string>();

                    var dataTable = args.ItemsSource as DataTable;

                    // Display pattern: the column's custom pattern when a Custom format is
                    // applied, and null otherwise.
                    _displayFormat = activeReport.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Custom && activeReport.ColumnElements[0].IsCustomDateApplied ? activeReport.ColumnElements[0].CustomDate.CustomDateFormat : null;

                    // Exchange pattern: "yyyyMMdd" for an applied Custom format, "dd/MM/yyyy" for
                    // UkDate, "MM/dd/yyyy" for UsDate, and the culture's short date pattern
                    // otherwise. GetDateBodyString repeats this choice.
                    _sysFormat = activeReport.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Custom && activeReport.ColumnElements[0].IsCustomDateApplied ? "yyyyMMdd" : activeReport.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.UkDate ? "dd/MM/yyyy"
                        : activeReport.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.UsDate ? "MM/dd/yyyy"
                        : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

                    activeReport.ColumnElements[0].NullValue = NullValueDisplayMode.BlankCells;

                    // Relative columns have their min and max values reformatted into _sysFormat
                    // below. Other columns pass the engine's text through unchanged.
                    IsRelativeDateSet = activeReport.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Relative;

                    activeReport.ActiveControlTable = dataTable;

                    var isCubeConnection = DataEngine.ConnectionType == ConnectionProviderType.SsasTabular;

                    // When the column has a filter, a clone of it, with ColumnInfo pointing back
                    // at the column, is handed to GetMaxMinValues.
                    List<FilterColumn> filterColumns = new List<FilterColumn>();
                    if (activeReport.ColumnElements[0].FilterInfo != null)
                    {
                        FilterColumn filterColumn = activeReport.ColumnElements[0].FilterInfo.Clone() as FilterColumn;
                        filterColumn.ColumnInfo = activeReport.ColumnElements[0];
                        filterColumns.Add(filterColumn);
                    }

                    // Relative dates turn off IsCustomDateApplied. A non-relative column keeps its
                    // flag.
                    activeReport.ColumnElements[0].IsCustomDateApplied = !IsRelativeDateSet && activeReport.ColumnElements[0].IsCustomDateApplied;

                    if (!isCubeConnection)
                    {
                        // Non-cube path: row 0 of the result holds the minimum in cell 0 and the
                        // maximum in cell 1. If either cell is blank, the bounds are emptied and
                        // the widget info is shown. If there are no rows, the bounds keep their
                        // earlier values.
                        var maxMinValues = DataEngine.GetMaxMinValues(activeReport.ColumnElements[0], filterColumns, true, activeReport);

                        maxMinValues.Locale = CultureInfo.InvariantCulture;
                        if (maxMinValues.Rows.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(maxMinValues.Rows[0].ItemArray[0].ToString()) && !string.IsNullOrEmpty(maxMinValues.Rows[0].ItemArray[1].ToString()))
                            {
                                MinDate = IsRelativeDateSet ? (maxMinValues.Rows[0].ItemArray[0] is DateTime ? (DateTime)maxMinValues.Rows[0].ItemArray[0] : DateTime.Parse(maxMinValues.Rows[0].ItemArray[0].ToString(), CultureInfo.InvariantCulture)).ToString(_sysFormat) : maxMinValues.Rows[0].ItemArray[0].ToString();
                                MaxDate = IsRelativeDateSet ? (maxMinValues.Rows[0].ItemArray[1] is DateTime ? (DateTime)maxMinValues.Rows[0].ItemArray[1] : DateTime.Parse(maxMinValues.Rows[0].ItemArray[1].ToString(), CultureInfo.InvariantCulture)).ToString(_sysFormat) : maxMinValues.Rows[0].ItemArray[1].ToString();
                            }
                            else
                            {
                                ShowWidgetInfo = true;
                                MinDate = string.Empty;
                                MaxDate = string.Empty;
                            }                            
                        }

                        // The list of available dates is queried only when highlighting is on;
                        // otherwise ItemsSource stays as the empty list created above.
                        if (HighlightAvailableDates)
                            GetItemSource(activeReport);
                    }
                    else
                    {
                        // An empty cube result clears the list and the selection, shows the custom
                        // picker and re-renders, skipping everything below.
                        if (dataTable.Rows.Count == 0)
                        {
                            ShowWidgetInfo = false;
                            ItemsSource = null;
                            IsRelativeDateSet = false;
                            ShowCustomDatePicker = true;
                            ResetInitialSelectionFilter(activeReport);
                            Refresh();
                            return;
                        }
                        var table = args.ItemsSource as DataTable;
                        table.Locale = CultureInfo.InvariantCulture;
                        // The bounds are the smallest and largest values of the first column
                        // across all rows, each read with Convert.ToDateTime using the invariant
                        // culture.
                        var min = table.AsEnumerable().Min(r => Convert.ToDateTime(r.Field<object>(table.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                        var max = table.AsEnumerable().Max(r => Convert.ToDateTime(r.Field<object>(table.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                        // Rendered in _sysFormat, the pattern ResetInitialSelectionFilter parses.
                        MinDate = min.ToString(_sysFormat);
                        MaxDate = max.ToString(_sysFormat);

                        // Each cube cell must match one of these patterns exactly, using the
                        // invariant culture; a cell that matches none makes ParseExact throw
                        // FormatException.
                        var dateFormats = new[]
                                {
                                    "M/d/yyyy h:mm:ss tt",
                                    "M/d/yyyy h:mm tt",
                                    "MM/dd/yyyy hh:mm:ss",
                                    "M/d/yyyy h:mm:ss",
                                    "M/d/yyyy hh:mm tt",
                                    "M/d/yyyy hh tt",
                                    "M/d/yyyy h:mm",
                                    "M/d/yyyy h:mm",
                                    "MM/dd/yyyy hh:mm",
                                    "M/dd/yyyy hh:mm",
                                    "d/M/yyyy h:mm:ss",
                                    "d/M/yyyy h:mm tt",
                                    "d/MM/yyyy h:mm:ss",
                                    "d/MM/yyyy h:mm tt",
                                    "dd/MM/yyyy h:mm:ss",
                                    "dd/MM/yyyy h:mm tt",
                                    "dd/MM/yyyy hh:mm:ss tt",
                                    "dd-MM-yyyy hh:mm:ss tt",
                                    "d-MM-yyyy hh:mm:ss",
                                    "MM-d-yyyy h:mm:ss tt",
                                    "MM-d-yyyy h:mm:ss",
                                    "dd-M-yyyy",
                                    "yyyy",
                                    "MMM yyyy",
                                    "yy/MM/dd",
                                    "M/d/yyyy",
                                    "M/d/yy",
                                    "MM/dd/yy",
                                    "dd-MMM-yy",
                                    "yyyy-MM-dd",
                                    "dd-MM-yyyy",
                                    "MM-d-yyyy",
                                    "MM-dd-yyyy",
                                    "dd-M-yyyy",
                                    "dd MMM yyyy",
                                    "yyyy",
                                    "yyyy-MM-dd h:mm:ss tt",
                                    "yyyy-MM-dd h:mm tt",
                                    "dd-MM-yyyy",
                                    "MM-d-yyyy",
                                    "dd/MM/yyyy",
                                    "MM-dd-yyyy",
                                    "dd MMM yyyy",
                                    "MM/dd/yyyy",
                                    "M/dd/yyyy",
                                    "M/d/yyyy",
                                    "d/M/yyyy",
                                    "MM/dd/yy",
                                    "yyyy/MM/dd"
                                };

                        foreach (var row in dataTable.Rows)
                        {
                            DataRow r = row as DataRow;

                            // Null and empty cells are skipped. Each parsed date is stored in
                            // _sysFormat, the same pattern the bounds use.
                            if (r.ItemArray[0] != DBNull.Value && !string.IsNullOrEmpty(System.Convert.ToString(r.ItemArray[0], CultureInfo.InvariantCulture)))
                            {
                                var date = DateTime.ParseExact(r.ItemArray[0].ToString(),
                                dateFormats, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);

                                ItemsSource.Add(date.ToString(_sysFormat));
                            }
                        }

                        // After this path the column's DataType is set to "DateTime".
                        activeReport.ColumnElements[0].DataType = "DateTime";
                    }

                    // The custom picker is forced on for non-relative columns; for relative
                    // columns it keeps its current value.
                    if (!IsRelativeDateSet)
                    {
                        ShowCustomDatePicker = true;
                    }



                    // The saved selection is fitted to the new bounds before the page is rebuilt.
                    ResetInitialSelectionFilter(activeReport);

                    Refresh();
                }
                else
                {
                    // With no column bound, the bounds, the date list and the selection are
                    // cleared, but only when an active report and an engine exist.
                    IsControlConfigured = false;

                    if (report.ActiveReport != null && DataEngine != null)
                    {
                        MinDate = string.Empty;
                        MaxDate = string.Empty;
                        ItemsSource = null;
                        ResetInitialSelectionFilter(null);

                        Refresh();
                    }
                }
            }
            else
            {
                // If args or ActiveReport is null, the list and the selection are cleared but
                // MinDate and MaxDate keep their values.
                IsControlConfigured = false;
                if (report.ActiveReport != null && DataEngine != null)
                {
                    ItemsSource = null;
                    ResetInitialSelectionFilter(null);
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Fills ItemsSource from a fresh data query on the report, calling GetDataFromMainSource
        /// with the arguments 1 and 1000. An empty result sets the list to null and clears the
        /// relative flag. Note that rows are appended to any existing list.
        /// </summary>
        private void GetItemSource(RelationalReport report)
        {
            if (report.ColumnElements.Count > 0)
            {
                report.ColumnElements[0].NullValue = NullValueDisplayMode.BlankCells;
            }

            IsRelativeDateSet = report.ColumnElements.Count > 0 ? report.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Relative : false;

            var dataTable = DataEngine.GetDataFromMainSource(report, report.ColumnElements, null, 1, 1000);

            if (dataTable.Rows.Count > 0)
            {
                DataTableIntoItemSource(dataTable);
            }
            else
            {
                ItemsSource = null;
                IsRelativeDateSet = false;
            }
        }

        /// <summary>
        /// Appends dates and never clears the list first. In rows with more than one cell, only
        /// cells whose trimmed text parses exactly as dd/MM/yyyy are added. In single-cell rows,
        /// every non-null, non-empty cell is added. Relative columns are reformatted into
        /// _sysFormat; other values keep their raw text.
        /// </summary>
        private void DataTableIntoItemSource(DataTable table)
        {
            if (ItemsSource == null)
                ItemsSource = new List<string>();

            foreach (var row in table.Rows)
            {
                DataRow r = row as DataRow;
                if (r.ItemArray.Count() > 1)
                {
                    for (int i = 0; i < r.ItemArray.Count(); i++)
                    {
                        DateTime date;

                        if (r.ItemArray[i] != DBNull.Value && !string.IsNullOrEmpty(System.Convert.ToString(r.ItemArray[i], CultureInfo.InvariantCulture)) && DateTime.TryParseExact(r.ItemArray[i].ToString().Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                        {
                            ItemsSource.Add(IsRelativeDateSet ? (r.ItemArray[i] is DateTime ? (DateTime)r.ItemArray[i] : DateTime.Parse(r.ItemArray[i].ToString(), CultureInfo.InvariantCulture)).ToString(_sysFormat) : r.ItemArray[i].ToString());
                        }
                    }
                }
                else
                {
                    if (r.ItemArray[0] != DBNull.Value && !string.IsNullOrEmpty(System.Convert.ToString(r.ItemArray[0], CultureInfo.InvariantCulture)))
                        ItemsSource.Add(IsRelativeDateSet ? (r.ItemArray[0] is DateTime ? (DateTime)r.ItemArray[0] : DateTime.Parse(r.ItemArray[0].ToString(), CultureInfo.InvariantCulture)).ToString(_sysFormat) : r.ItemArray[0].ToString());
                }
            }
        }

        /// <summary>
        /// Keeps, trims or drops the saved selection against MinDate and MaxDate, then records the
        /// bound column. A null report, no columns or a null ItemsSource clears both the binding
        /// and the selection.
        /// </summary>
        private void ResetInitialSelectionFilter(RelationalReport report)
        {
            if (report != null && report.ColumnElements.Count > 0 && ItemsSource != null)
            {
                SchemaInfo schemaInfo = report.ColumnElements[0];

                if (SelectedFilterInfo != null && SelectedFilterInfo.Count > 0)
                {
                    // A selection survives only if it was made on the same column and both bounds
                    // are known. Otherwise it is dropped.
                    if (BindedColumnName == schemaInfo.UniqueColumnName && !string.IsNullOrEmpty(MinDate) && !string.IsNullOrEmpty(MaxDate))
                    {
                        bool isDeselect = true;
                        var min = DateTime.ParseExact(MinDate, _sysFormat, CultureInfo.CurrentCulture);
                        var max = DateTime.ParseExact(MaxDate, _sysFormat, CultureInfo.CurrentCulture);
                        // Dates are parsed with _sysFormat, so the bounds and the saved strings
                        // must have been written with the same pattern. For a Relative filter the
                        // start is taken as MinDate.
                        var start = SelectedFilterInfo[0].DateFilterInfo.DateFormat != Syncfusion.Dashboard.Base.Data.DateTimeFormat.Relative ? DateTime.ParseExact(SelectedFilterInfo[0].DateFilterInfo.DateFilterList[0], _sysFormat, CultureInfo.CurrentCulture) : DateTime.ParseExact(MinDate, _sysFormat, CultureInfo.CurrentCulture);
                        // A single date is kept only if it falls within the bounds, inclusive.
                        if (SelectedFilterInfo[0].DateFilterInfo.DateFilterList.Count == 1)
                        {
                            if (start >= min && start <= max)
                            {
                                isDeselect = false;
                            }
                        }
                        else
                        {
                            // Treating dates as day numbers with bounds 10 to 20: a range of 12 to
                            // 18 is kept as is; 15 to 25 has its end set to MaxDate; 5 to 15 has
                            // its start set to MinDate; 1 to 5 is dropped.
                            var end = DateTime.ParseExact(SelectedFilterInfo[0].DateFilterInfo.DateFilterList[1], _sysFormat, CultureInfo.CurrentCulture);
                            if (start >= min && start <= max
                                && end >= min && end <= max)
                            {
                                isDeselect = false;
                            }
                            else if (start >= min && start <= max)
                            {
                                isDeselect = false;
                                SelectedFilterInfo[0].DateFilterInfo.DateFilterList[1] = MaxDate;
                            }
                            else if (end >= min && end <= max)
                            {
                                isDeselect = false;
                                SelectedFilterInfo[0].DateFilterInfo.DateFilterList[0] = MinDate;
                            }
                        }
                        if (isDeselect)
                        {
                            SelectedFilterInfo = null;
                        }
                    }
                    else
                    {
                        SelectedFilterInfo = null;
                    }
                }

                // Recorded even when the selection was dropped, so the next comparison uses this
                // column.
                BindedColumnName = schemaInfo.UniqueColumnName;
            }
            else
            {
                BindedColumnName = string.Empty;
                SelectedFilterInfo = null;
            }
        }

        #endregion Data Engine Methods

        #region HTML Control Build

        /// <summary>
        /// Generate ChromiumBody of the DashboardDatePicker
        /// </summary>
        /// <returns></returns>
        public override string GenerateControlString()
        {
            // Script files, emitted as script tags in this order from the page's scripts folder.
            List<string> jsFiles = new List<string>()
            {
"jquery-1.11.3.min.js",
"jquery.globalize.min.js",
"jquery.easing.1.3.min.js",
"ej.dashboardViewer.web.all.min.js",
"common.js",
"datepickerhelper.js",
"scrollevents.js",
"ej.cultures.all.min.js",
            };

            // The key is the file name and the value is the folder prefix placed before it in the
            // link.
            Dictionary<string, string> cssFiles =
                new Dictionary<string, string>()
            {
                {"ej.dashboardViewer.all.min.css", "themes/default-theme/"},
                {"chromium.css", "themes/"}
            };

            // Builds the complete page, then writes it to a per-instance file named after the
            // control. The file is overwritten on each call, and its path is returned.
            string datepickerBody = GetHtmlString(GetDateBodyString(), jsFiles, cssFiles).ToString();

            string fileLocation = FileAndDirectoryConstants.RoamingHtmlFolder + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\Html\\" +
                              Name + ".html";

            System.IO.File.WriteAllText(fileLocation, datepickerBody);

            return fileLocation;
        }

        /// <summary>
        /// Method which has implementation of the body string of the DashboardDatePicker
        /// Note: Data binding of the column to be made before this method
        /// </summary>
        /// <returns>
        /// Body String of the DatePicker 
        /// </returns>
        private string GetDateBodyString()
        {
            // Builds the page body: the date list, the bounds, the relative ranges and the current
            // selection are gathered into EjDashboardDatePickerProperties and passed to
            // renderDatePicker.
            List<string> dataSource = new List<string>();
            string startRange = string.Empty;
            string endRange = string.Empty;
            RelativeDateRange<string, List<string>> customRange = new RelativeDateRange<string, List<string>>();
            if (ItemsSource != null)
            {
                // Empty strings are removed before the list is sent to the page.
                dataSource = ItemsSource.Where(i => !string.IsNullOrEmpty(i)).ToList();
            }
            if (IsControlConfigured && DataEngine != null)
            {
                RelationalReport report =
                                CurrentDashboardReport.Reports[this.Tag.ToString()];

                if (report == null && CurrentDashboardReport.ActiveReport != null)
                {
                    report = CurrentDashboardReport.ActiveReport;
                }
                if (report != null && report.ColumnElements.Count != 0)
                {
                    // Recomputes both patterns from the current column, using the same rules as
                    // DataEngineActiveColumnsChanged, so the body matches the column even without
                    // a fresh engine event.
                    _displayFormat = report.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Custom && report.ColumnElements[0].IsCustomDateApplied ? report.ColumnElements[0].CustomDate.CustomDateFormat : null;

                    _sysFormat = report.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Custom && report.ColumnElements[0].IsCustomDateApplied ? "yyyyMMdd" : report.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.UkDate ? "dd/MM/yyyy"
                        : report.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.UsDate ? "MM/dd/yyyy"
                        : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                }

                // Each relative date item becomes a named range, keyed by DisplayText, whose value
                // is [start, end] in _sysFormat.
                if (report != null && report.ColumnElements.Count != 0 && report.ColumnElements[0].RelativeDateItems != null
                        && report.ColumnElements[0].RelativeDateItems.Count != 0)
                {
                   
                    List<RelativeDateInfo> relativeDateInfoList = report.ColumnElements[0].RelativeDateItems;

                    //Based on DB connection, we need to pass the start date and end date to EJ control

                    RelativeDateFiltration relativeFilterHandler = new RelativeDateFiltration();

                    foreach (RelativeDateInfo relativeDate in relativeDateInfoList)
                    {
                        DateRange filterValue = new DateRange();

                        // For a custom range, the start and end are parsed with the current
                        // culture and written with milliseconds, except for SsasTabular
                        // connections.
                        if (relativeDate.IsCustomRange)
                        {
                            DateTime start = Convert.ToDateTime(relativeDate.Filter.StartDate);
                            DateTime end = Convert.ToDateTime(relativeDate.Filter.EndDate);

                            filterValue = new DateRange
                            {
                                Start = DataEngine.ConnectionType != ConnectionProviderType.SsasTabular ? start.ToString("yyyy-MM-dd HH:mm:ss.fff") : start.ToString("yyyy-MM-dd HH:mm:ss"),
                                End = DataEngine.ConnectionType != ConnectionProviderType.SsasTabular ? end.ToString("yyyy-MM-dd HH:mm:ss.fff") : end.ToString("yyyy-MM-dd HH:mm:ss")
                            };
                        }
                        else
                        {
                            filterValue = relativeFilterHandler.GetRelativeFilterRange(relativeDate.Filter, DataEngine.ConnectionType);
                        }
                        if (filterValue != null)
                        {
                            // SsasTabular values are reformatted with milliseconds so that the
                            // ParseExact below, which expects ".fff", succeeds for every
                            // connection type.
                            if (DataEngine.ConnectionType == ConnectionProviderType.SsasTabular)
                            {
                                DateTime start = Convert.ToDateTime(filterValue.Start, CultureInfo.InvariantCulture);
                                filterValue.Start = start.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

                                DateTime end = Convert.ToDateTime(filterValue.End, CultureInfo.InvariantCulture);
                                filterValue.End = end.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                            }

                            // When two items share a DisplayText, only the first is kept.
                            if (!customRange.ContainsKey(relativeDate.DisplayText))
                            {
                                customRange.Add(relativeDate.DisplayText, new List<string>() {
                                        DateTime.ParseExact(filterValue.Start, "yyyy-MM-dd HH:mm:ss.fff",CultureInfo.InvariantCulture,DateTimeStyles.None).ToString(_sysFormat,CultureInfo.InvariantCulture),
                                        DateTime.ParseExact(filterValue.End, "yyyy-MM-dd HH:mm:ss.fff",CultureInfo.InvariantCulture,DateTimeStyles.None).ToString(_sysFormat,CultureInfo.InvariantCulture)
                                });
                            }
                        }
                    }
                }
            }

            if (SelectedFilterInfo != null && SelectedFilterInfo.Count != 0)
            {
                // In range mode, a first entry that names a known range takes that range's start
                // and end. Otherwise, a two-entry list supplies the start and end directly.
                if (EnableDateRange && SelectedFilterInfo != null && SelectedFilterInfo.Count != 0)
                {
                    if (customRange != null && customRange.ContainsKey(SelectedFilterInfo[0].DateFilterInfo.DateFilterList[0]))
                    {
                        var customDates = customRange[SelectedFilterInfo[0].DateFilterInfo.DateFilterList[0]];

                        startRange = customDates.First();
                        endRange = customDates.Last();
                    }
                    else if (SelectedFilterInfo[0].DateFilterInfo.DateFilterList.Count == 2)
                    {
                        startRange = SelectedFilterInfo[0].DateFilterInfo.DateFilterList[0];
                        endRange = SelectedFilterInfo[0].DateFilterInfo.DateFilterList[1];
                    }
                }
            }

            // Selected and Create name page script functions. Selected is left empty when the
            // control is not a master filter.
            EjDashboardDatePickerProperties properties = new EjDashboardDatePickerProperties
            {
                StartDate = MinDate,
                EndDate = MaxDate,
                Selected = IsMasterFilter ? "onDateSelected" : string.Empty,
                DatePickerType = EnableDateRange ? "range" : "single",
                DataSource = dataSource,
                HighlightAvailableDates = HighlightAvailableDates,
                LimitDates = LimitDates,
                ShowCustomDatePicker = ShowCustomDatePicker,
                Ranges = customRange,
                Locale = new LocalizationInformation
                {
                    DateFormat = _sysFormat,
                    DisplayFormat = _displayFormat
                },
                Value = SelectedFilterInfo == null || SelectedFilterInfo.Count == 0 ? null : EnableDateRange ? new Selection() { Range = customRange != null ? SelectedFilterInfo[0].DateFilterInfo.DateFilterList[0] : null, Start = startRange, End = endRange } : new Selection() { Start = SelectedFilterInfo[0].DateFilterInfo.DateFilterList[0] },
                Create = "widgetRenderComplete",

            };

            // Runs on document ready. The design flag is passed as bool.ToString text, "True" or
            // "False", unlike the lower-case form sent from SizeChanged.
            string widgetInit = " $(function () {EnableResize();renderDatePicker("
                                + Newtonsoft.Json.JsonConvert.SerializeObject(properties) + ",'" + IsInControlDesign.ToString() + "');})";

            StringBuilder watermarkString = new StringBuilder();
            // Background colour follows the control theme: white for Light and dark grey
            // otherwise.
            watermarkString.Append("<body class='e-dashboardviewer' style='overflow:hidden;background-color:" + (Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + ";width: 100%;height: 100%;'>");
            watermarkString.Append("<script type=\"text/javascript\" language=\"javascript\">");
            watermarkString.Append(widgetInit);
            watermarkString.Append("</script>");
            watermarkString.Append("</body>");
            return watermarkString.ToString();
        }

        /// <summary>
        /// Generates Entire HTMLString for an EJ Widget
        /// </summary>
        /// <param name="bodyString">
        /// Body String of the EJ widget
        /// </param>
        /// <param name="jsFiles">
        /// JS Files Names need to be rendered
        /// </param>
        /// <param name="cssFiles">
        /// List of CSS files need to be rendered
        /// </param>
        /// <returns>
        /// HTML content of the EJ widget
        /// </returns>
        private StringBuilder GetHtmlString(string bodyString, IEnumerable<string> jsFiles, Dictionary<string, string> cssFiles)
        {
            // Builds the head content: charset, stylesheet links, a destroyAll script, then script
            // tags. BeforeHeadHtml, which opens the html and head elements, is placed in front of
            // it, and the head is then closed and the body appended.
            StringBuilder html = new StringBuilder();
            html.Append("<meta charset=\"utf-8\"/>");
            foreach (KeyValuePair<string, string> css in cssFiles)
            {
                if (!css.Equals("ej.widgets.all.min.css"))
                {
                    // Each link's href joins the folder prefix and the file name, for example
                    // "themes/chromium.css".
                    html.Append("<link href=\"" + css.Value + css.Key + "\" rel=\"stylesheet\"></link>");
                }
                else
                {
                    if (IsInFilterZone)
                    {
                        html.Append("<link href=\"themes/flat-azure-dark/" + css + "\" rel=\"stylesheet\"></link>");
                    }
                    else
                        html.Append("<link href=\"themes/default-theme/" + css + "\" rel=\"stylesheet\"></link>");
                }
            }
            // This destroyAll, which also calls CollectGarbage, is declared after the one in
            // BeforeHeadHtml and so replaces it once the page loads.
            html.Append("<script>window.destroyAll = function(){try{ej.widget.destroyAll($('.e-js').off());}catch(e){} $(document.body).html('-'); CollectGarbage(); }; </script>");
            foreach (string js in jsFiles)
            {
                html.Append("<script src=\"scripts/" + js + "\" type=\"text/javascript\"></script>");
            }
            StringBuilder htmlBuilder = new StringBuilder();
            htmlBuilder.Append(BeforeHeadHtml);
            htmlBuilder.Append(html);
            htmlBuilder.Append("</head>\n");
            htmlBuilder.Append(bodyString);
            htmlBuilder.Append("</html>");
            return htmlBuilder;
        }

        /// <summary>
        /// Mark-of-the-web comment: the count 0014 is the length of "about:internet". The string
        /// opens the document, html and head, and declares an earlier version of destroyAll.
        /// </summary>
        private const string BeforeHeadHtml =
"<!-- saved from url=(0014)about:internet -->\n<!DOCTYPE html>\n<html xmlns=\"http://www.w3.org/1999/xhtml\" style='height:100%;width:100%;'>\n<head>\n<script>window.destroyAll = function(){try{ej.widget.destroyAll($('.e-js').off());}catch(e){} $(document.body).html('-'); }; </script>";

        #endregion

        #region Dispose

        /// <summary>
        /// Sealed so that disposal always goes through Dispose(true), followed by suppressing
        /// finalization.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the base control and drops all ApplyTemplateCompleted subscribers. Nothing is
        /// released when disposing is false.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose();
                ApplyTemplateCompleted = null;
            }
        }

        #endregion
    }
}
