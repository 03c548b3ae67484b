/*
 * Builds and runs the drop menu of a field's button inside an axis element box. A click takes the
 * field (a SchemaInfo kept in Tag) and the box found through Host. It then fills the button's
 * ContextMenu with measure or dimension entries, adds a separator and a remove entry, and opens
 * the menu below the button. menuItem_Click matches a clicked entry by tag or localized header and
 * changes sort, date format or filter state on the SchemaInfo. It then asks the designer for a
 * deferred refresh of the widget. The weighted average, filter and measure filter dialogs report
 * back either after ShowDialog returns or through event aggregator events, and the button keeps
 * their subscription tokens.
 */
#region Namespaces

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DashboardApplication.DashboardControls;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.FieldCustomization;
using DashboardApplication.Views.UserControls;
using Prism.Events;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;

#endregion

namespace DashboardApplication.Modules.SchemaDesigner
{
    /// <summary>
    /// The state of the split button of a field in an axis element box: the box that hosts it,
    /// the field it stands for, and the drop menu it opens on a click.
    /// </summary>
    public partial class RelationalSplitButton : Button
    {
        private const string FilterMenuTag = "Filter";
        private const string EditMenuTag = "Edit";
        private const string ClearMenuTag = "Clear";
        private const string FormatMenuTag = "Format";

        /// <summary>The caption the button shows, with the summary of a calculated field.</summary>
        public static readonly DependencyProperty ExpressionProperty = DependencyProperty.Register("Expression", typeof(string), typeof(RelationalSplitButton),
            new PropertyMetadata(null, (obj, args) =>
            {
                // A null new value leaves the current Content in place, so setting Expression to
                // null does not blank the caption.
                if (args.NewValue != null)
                {
                    ((RelationalSplitButton)obj).Content = args.NewValue;
                }
            }));

        private readonly DashboardDesigner _designer;
        private readonly IEventAggregator _iEventAggregator;
        private readonly MainWindowViewModel _mainWindowViewModel;
        /// <summary>
        /// DashboardCommandManagerInformation.SetCommand is static, and this instance's Execute
        /// runs the command it was given, so in OpenMeasureFilter the two calls must stay in that
        /// order.
        /// </summary>
        private readonly DashboardCommandManagerInformation command = new DashboardCommandManagerInformation();
        private DateTimeFormat previousDateType;
        /// <summary>
        /// Cache for Host; filled on the first read that finds a box.
        /// </summary>
        private AxisElementBox host;
        /// <summary>
        /// Token of this button's current MeasureFilterExecutedEvents handler, replaced each time
        /// OpenMeasureFilter subscribes anew.
        /// </summary>
        private SubscriptionToken measureFilterSubscription;

        public RelationalSplitButton()
        {
            // All three dependencies come from the application's main window; when that window is
            // not a MainWindow, the fields stay null.
            var mainWindow = Application.Current.MainWindow as MainWindow;
            if (mainWindow != null)
            {
                this._designer = mainWindow.DashboardDesigner;
                this._mainWindowViewModel = mainWindow.ViewModel;
                this._iEventAggregator = mainWindow.ViewModel.EventAggregator;
            }
        }

        /// <summary>The axis element box that holds the button.</summary>
        internal AxisElementBox Host
        {
            // The ?? re-runs the lookup while host is null, so a failed search is not cached and
            // is tried again on the next read.
            get { return this.host ?? (this.host = ResizingAdorner.FindParent<AxisElementBox>(this)); }
        }

        /// <summary>The field the button stands for, held in its Tag.</summary>
        public SchemaInfo SchemaInfoNode
        {
            // Null when Tag holds anything other than a SchemaInfo; OnClick and menuItem_Click
            // return early in that case.
            get { return this.Tag as SchemaInfo; }
        }

        /// <summary>The button whose menu is shown.</summary>
        internal Button SplitButton
        {
            get { return this; }
        }

        public string Expression
        {
            get { return (string)this.GetValue(ExpressionProperty); }
            set { this.SetValue(ExpressionProperty, value); }
        }

        /// <summary>The summary in effect before a weighted average was chosen.</summary>
        internal SummaryType PreviousType { get; set; }

        internal SubscriptionToken MeasureFormatExecutionSubscription { get; set; }

        internal SubscriptionToken FieldCustomizationSubscription { get; set; }

        private MainWindowViewModel mainWindowViewModel
        {
            get { return this._mainWindowViewModel; }
        }

        /// <summary>The widget type of the filter area item the field belongs to.</summary>
        private ItemType FilterPanelType
        {
            get
            {
                // For a host whose ControlName is not a filter area, or a filter area with no
                // selected item, the result is default(ItemType).
                var filterArea = this.Host.ControlName as DashboardFilterArea;
                return filterArea != null && filterArea.SelectedItem != null ? filterArea.SelectedItem.WidgetType : default(ItemType);
            }
        }

        /// <summary>
        /// A click builds the field's menu and opens it under the button: the value menu for a field
        /// the widget summarises (SchemaInfo.IsMeasure, as the engine reads it), the dimension menu
        /// for a field it groups by.
        /// </summary>
        protected override void OnClick()
        {
            // base.OnClick raises the Click event before the menu is built.
            base.OnClick();
            var schemaInfo = this.SchemaInfoNode;
            // Without a field or a box, no menu is built or opened.
            if (schemaInfo == null || this.Host == null)
            {
                return;
            }

            if (schemaInfo.IsMeasure)
            {
                this.GetMesureSetting(schemaInfo, this);
                // Summary entries are added only for Measure columns outside a range navigator;
                // they go in ahead of whatever GetMesureSetting left in the menu.
                if (schemaInfo.ColumnType == FieldType.Measure && this.Host.ControlType != RelationalControlType.RangeNavigator)
                {
                    this.AddSummaryMenuItems(this.ContextMenu);
                }
            }
            else
            {
                this.GetDimensionSetting(schemaInfo, this);
            }

            // Every field's menu ends with the item that takes the field out of its box.
            var removeMenuItem = new MenuItem { Header = ResourceWrapper.RelationalSchemaDesignerRemoveIconText };
            removeMenuItem.Click += this.removeMenuItem_Click;
            // Appended after the measure or dimension entries, so the separator and remove entry
            // stay at the bottom.
            this.ContextMenu.Items.Add(this.GetSeparatorMenuItem());
            this.ContextMenu.Items.Add(removeMenuItem);

            // PlacementTarget anchors the menu to this button so Bottom opens it just below;
            // IsOpen is set last, once every item is in place.
            this.ContextMenu.PlacementTarget = this;
            this.ContextMenu.Placement = PlacementMode.Bottom;
            this.ContextMenu.IsOpen = true;
        }

        /// <summary>The summaries of a numeric measure, ahead of its count items.</summary>
        private void AddSummaryMenuItems(ContextMenu contextMenu)
        {
            // Each Tag gives the entry a fixed name next to its localized header.
            var summaries = new[]
            {
                new { Header = ResourceWrapper.RelationalSplitButtonHeaderTextSum, Tag = "Sum" },
                new { Header = ResourceWrapper.RelationalSplitButtonHeaderTextAverage, Tag = "Average" },
                new { Header = ResourceWrapper.RelationalSplitButtonHeaderTextMin, Tag = "Min" },
                new { Header = ResourceWrapper.RelationalSplitButtonHeaderTextMax, Tag = "Max" },
                new { Header = ResourceWrapper.RelationalSplitButtonHeaderTextStandardDeviation, Tag = "StdDev" },
                new { Header = ResourceWrapper.RelationalSplitButtonHeaderTextVar, Tag = "Var" },
                new { Header = ResourceWrapper.RelationalSplitButtonHeaderTextWeightedAverage, Tag = "WeightedAverage" },
            };
            for (int i = 0; i < summaries.Length; i++)
            {
                var item = new MenuItem { Header = summaries[i].Header, Tag = summaries[i].Tag };
                item.Click += this.measureMenuItem_Click;
                // Inserting at index i keeps the seven entries in listed order at the top: Sum at
                // 0, Average at 1, through WeightedAverage at 6, all before items already present.
                contextMenu.Items.Insert(i, item);
            }
        }

        /// <summary>
        /// Runs the entry of the field's menu that was clicked, known by its tag or its header.
        /// </summary>
        private void menuItem_Click(object sender, RoutedEventArgs e)
        {
            var item = sender as MenuItem;
            // Non-menu senders and a button with no field are ignored.
            if (item == null || this.SchemaInfoNode == null)
            {
                return;
            }

            // Only the edit entry is matched by Tag; Equals is false when Tag is null or another
            // value.
            if (EditMenuTag.Equals(item.Tag))
            {
                this.OpenMeasureFilter();
                return;
            }

            // Every other entry is matched against localized header text, so a header that is not
            // a string matches no branch and changes nothing.
            string header = item.Header as string;
            if (header == ResourceWrapper.RelationalSplitButtonHeaderTextSortAscending || header == ResourceWrapper.RelationalSplitButtonHeaderTextSortDescending)
            {
                // A chosen sort direction turns custom sort off; the refresh passes null as the
                // changed field.
                this.SchemaInfoNode.IsCustomSortApplied = false;
                this.SchemaInfoNode.SortDirection = header == ResourceWrapper.RelationalSplitButtonHeaderTextSortAscending ? SortDirection.Ascending : SortDirection.Descending;
                this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, null, DashboardDesigner.WidgetNotificationType.Defer);
            }
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextCustomSort || header == ResourceWrapper.RelationalSplitButtonHeaderTextAllowFiltering)
            {
                // The argument tells AllowFilltering whether the host is a range navigator.
                this.AllowFilltering(this.Host.ControlType == RelationalControlType.RangeNavigator);
            }
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextShowAllRecords)
            {
                this.ClearFilter();
            }
            else if (header == ResourceWrapper.RelationalSplitButtonDefaultMeasure)
            {
                this.OpenDefaultMeasureSelector();
            }
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextAdvancedDisplayOptions)
            {
                this.CustomSubMenuItem_Click();
            }
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextClearRelativeDate)
            {
                // Filter values go first, then relative date state; only a field whose format was
                // RelativeDate falls back to ExactDate, and other formats are kept.
                this.ClearExpression();
                this.SchemaInfoNode.IsRelativeDateFilterApplied = false;
                this.SchemaInfoNode.RelativeDateItems.Clear();
                if (this.SchemaInfoNode.DateTimeFormat == DateTimeFormat.RelativeDate)
                {
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.ExactDate;
                }

                this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, this.SchemaInfoNode, DashboardDesigner.WidgetNotificationType.Defer);
            }
            else
            {
                DateTimeFormat format;
                // Headers not matched above are tried as date formats; an unknown header falls
                // through with no change.
                if (TryGetDateTimeFormat(header, out format))
                {
                    // Filters are dropped only when the format really changes: Month to Month
                    // keeps them, Month to Year clears them.
                    if (this.SchemaInfoNode.DateTimeFormat != format)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsCustomDateApplied = false;
                    this.SchemaInfoNode.DateTimeFormat = format;
                    this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, this.SchemaInfoNode, DashboardDesigner.WidgetNotificationType.Defer);
                    // The caption is refreshed after the widget notification, from the format just
                    // set.
                    this.SetSchemaExpressionForDateFields(this);
                }
            }
        }

        /// <summary>The date format each date entry of the menu stands for.</summary>
        private static bool TryGetDateTimeFormat(string header, out DateTimeFormat format)
        {
            format = DateTimeFormat.None;
            // Matching compares against the localized resource strings, so it follows the current
            // UI language; exact time and 24-hour time both give Time, and exact date time gives
            // Exact.
            if (header == ResourceWrapper.RelationalSplitButtonHeaderTextYear) format = DateTimeFormat.Year;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextQuarter) format = DateTimeFormat.Quarter;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextMonth) format = DateTimeFormat.Month;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextDay) format = DateTimeFormat.Day;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextHourMore) format = DateTimeFormat.Hour;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextMinutes) format = DateTimeFormat.Minute;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextSeconds) format = DateTimeFormat.Second;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextQuarterYear) format = DateTimeFormat.QuarterYear;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextMonthYear) format = DateTimeFormat.MonthYear;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextWeekYear) format = DateTimeFormat.WeekYear;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextDateHour) format = DateTimeFormat.DateHour;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextDayOfWeek) format = DateTimeFormat.DayOfWeek;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextWeekOfYear) format = DateTimeFormat.WeekOfYear;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextDayMonthYear) format = DateTimeFormat.DayMonthYear;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextMonthDayYear) format = DateTimeFormat.MonthDayYear;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextExactDate) format = DateTimeFormat.ExactDate;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextExactDateTime) format = DateTimeFormat.Exact;
            else if (header == ResourceWrapper.RelationalSplitButtonHeaderTextExactTime || header == ResourceWrapper.RelationalSplitButtonHeaderTextTime24Hours) format = DateTimeFormat.Time;
            else return false;
            return true;
        }

        /// <summary>
        /// Drops the values filtered on the field, which no longer match once its date format,
        /// fiscal format or filter changes.
        /// </summary>
        private void ClearExpression()
        {
            // All three are reset together, so afterwards the field has no values, no FilterInfo
            // and IsFilter false.
            this.SchemaInfoNode.FilterValues.Clear();
            this.SchemaInfoNode.FilterInfo = null;
            this.SchemaInfoNode.IsFilter = false;
        }

        /// <summary>The caption of a date field shows the date part it is grouped by.</summary>
        private void SetSchemaExpressionForDateFields(RelationalSplitButton button)
        {
            var schemaInfo = button.SchemaInfoNode;
            // A caption OrderDate grouped by Month shows MONTH(OrderDate), and DayMonthYear shows
            // DAYMONTHYEAR(OrderDate). With a custom date applied or format None, only the caption
            // is shown.
            button.Expression = schemaInfo.IsCustomDateApplied || schemaInfo.DateTimeFormat == DateTimeFormat.None
                ? schemaInfo.Caption
                : string.Format(CultureInfo.InvariantCulture, "{0}({1})", schemaInfo.DateTimeFormat.ToString().ToUpperInvariant(), schemaInfo.Caption);
        }

        /// <summary>
        /// A weighted average asks for its weight column in the weighted average dialog; it refreshes
        /// the widget when the field has its weight column, and goes back to the summary it had otherwise.
        /// </summary>
        internal void GetWeightedAverage()
        {
            var weightedAverage = new WeightedAverage(this._iEventAggregator);
            weightedAverage.ViewModel.SchemaNode = this.SchemaInfoNode;
            weightedAverage.ViewModel.DataEngine = this.Host.DataEngine;
            // ShowDialog blocks until the dialog closes; the result is then read from the field's
            // WeightColumn, not from a return value.
            weightedAverage.ShowDialog();
            if (this.SchemaInfoNode.WeightColumn == null)
            {
                // With no weight column, the summary goes back to PreviousType, and the caption
                // and widget are left as they were.
                this.SchemaInfoNode.SummaryType = this.PreviousType;
                return;
            }

            // The caption becomes, for example, WGT.AVG(Freight), the same label GetSummaryString
            // gives WeightedAverage.
            this.Expression = string.Format(CultureInfo.InvariantCulture, "WGT.AVG({0})", this.SchemaInfoNode.Caption);
            this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, this.SchemaInfoNode, DashboardDesigner.WidgetNotificationType.Defer);
        }

        /// <summary>
        /// The short name of a summary as a field caption shows it; raw data is not summarized.
        /// </summary>
        internal static string GetSummaryString(string summaryType, bool isRawData)
        {
            if (isRawData)
            {
                // Raw data gets no prefix at all.
                return string.Empty;
            }

            // Read by value: SummaryType.ToString() gives any one of a summary's names (Min or Minimum alike).
            SummaryType summary;
            // Enum.TryParse here is case-sensitive: Sum gives SUM, but sum, null or an unknown
            // name parse to nothing and reach default, giving an empty string.
            switch (Enum.TryParse(summaryType, out summary) ? summary : SummaryType.None)
            {
                case SummaryType.Sum: return "SUM";
                case SummaryType.Count: return "COUNT";
                case SummaryType.DistinctCount: return "DISTINCTCOUNT";
                case SummaryType.Average: return "AVG";
                case SummaryType.Minimum: return "MIN";
                case SummaryType.Maximum: return "MAX";
                case SummaryType.StDev: return "STDEV";
                case SummaryType.Var: return "VAR";
                case SummaryType.WeightedAverage: return "WGT.AVG";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Copies the choices of the custom date window into the advanced date format of the
        /// field.
        /// </summary>
        private static void SetValuesToAdvancedCustomDateFormat(CustomDateViewModel viewModel, out AdvancedCustomDateTimeFormat advancedFormat, out CustomDateTimeDisplayFormat displayFormat)
        {
            // Only the selected mode type and the custom format text are carried over.
            advancedFormat = new AdvancedCustomDateTimeFormat { ModeType = viewModel.SelectedModeType };
            displayFormat = new CustomDateTimeDisplayFormat { CustomizeDisplayFormat = viewModel.CustomDateFormat };
        }

        /// <summary>
        /// The filter box applied or dismissed: an applied filter is kept on the field and the
        /// widget refreshed.
        /// </summary>
        private void ViewModel_FilterExecuted(object sender, FieldCustomizationEventArgs e)
        {
            var filterViewModel = sender as FilterBoxViewModel;
            // A dismissed box or a sender that is not a FilterBoxViewModel leaves the field
            // unchanged.
            if (!e.IsCreated || filterViewModel == null)
            {
                return;
            }

            var schemaInfo = this.SchemaInfoNode;
            var report = this.Host.CurrentDashboardReprt.ActiveReport;
            schemaInfo.NullValue = filterViewModel.NullValueFormat;
            schemaInfo.CustomText = filterViewModel.CustomText;
            // Select-all stores no FilterInfo and no values, yet IsFilter is still set and
            // IsSelectAllForAllowFilter records the choice.
            schemaInfo.FilterInfo = filterViewModel.IsCheckAll == true ? null : filterViewModel.FilterInfo;
            schemaInfo.FilterValues.Clear();
            // Exact-date fields keep their filter in FilterInfo only; listed null selections are
            // stored as empty strings.
            if (!filterViewModel.IsExactDateSchema && filterViewModel.IsCheckAll != true)
            {
                foreach (var value in filterViewModel.SelectedItemsToFilter)
                {
                    schemaInfo.FilterValues.Add(value ?? string.Empty);
                }
            }

            schemaInfo.IsFilter = true;
            schemaInfo.IsSelectAllForAllowFilter = filterViewModel.IsCheckAll == true;
            schemaInfo.IsInclude = filterViewModel.IsInclude;
            schemaInfo.IsTop = filterViewModel.IsTopFilter;
            schemaInfo.IsCustomSortApplied = filterViewModel.IsCustomSort;
            schemaInfo.IsTopNDateFormat = filterViewModel.IsTopNDateFormat;
            schemaInfo.SortingOrder = filterViewModel.Mode;
            schemaInfo.TopCount = filterViewModel.TopCount;
            // With no top measure selected, the earlier TopMeasureName is kept.
            if (filterViewModel.SelectedMeasureForTop != null)
            {
                schemaInfo.TopMeasureName = filterViewModel.SelectedMeasureForTop.UniqueColumnName;
            }

            schemaInfo.TopNSummaryType = filterViewModel.SelectedSummaryForTop;
            schemaInfo.DisplaySeries = DisplayFormat.Custom;
            schemaInfo.HasCondition = filterViewModel.HasCondition;
            if (filterViewModel.HasCondition && filterViewModel.SelectedMeasureForCondition != null)
            {
                schemaInfo.ConditionMeasureName = filterViewModel.SelectedMeasureForCondition.UniqueColumnName;
                schemaInfo.ConditionSummaryType = filterViewModel.SelectedSummaryForCondition;
                schemaInfo.MeasureConditions = this._mainWindowViewModel.GetMeasureCondition(filterViewModel.SelectedCondition);
                schemaInfo.Values.Clear();
                schemaInfo.Values.Add(Convert.ToDouble(filterViewModel.SelectedValue, CultureInfo.InvariantCulture));
                if (!string.IsNullOrEmpty(filterViewModel.SecondValue))
                {
                    schemaInfo.Values.Add(Convert.ToDouble(filterViewModel.SecondValue, CultureInfo.InvariantCulture));
                }
            }

            // Removing first and adding back only for a top filter means repeated applies do not
            // list the field twice, and switching top off drops it.
            report.TopNFilterElements.Remove(schemaInfo);
            if (schemaInfo.IsTop)
            {
                report.TopNFilterElements.Add(schemaInfo);
            }

            this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, null, DashboardDesigner.WidgetNotificationType.Defer);
        }

        /// <summary>The range filter of a range navigator was applied: the widget is refreshed.</summary>
        private void ViewModel_RangeFilterExecuted(RangeNavigatorFilterViewModel viewModel, FieldCustomizationEventArgs e)
        {
            // The subscription is dropped on the first call, whether the range filter was applied
            // or dismissed.
            this._iEventAggregator.GetEvent<FieldCustomizationExecution>().Unsubscribe(this.FieldCustomizationSubscription);
            if (e.IsCreated)
            {
                this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, null, DashboardDesigner.WidgetNotificationType.Defer);
            }
        }

        /// <summary>
        /// Opens the measure filter of the field; an applied filter goes through the undoable
        /// command.
        /// </summary>
        private void OpenMeasureFilter()
        {
            var schemaInfo = this.SchemaInfoNode;
            var measureFilter = new MeasureFilter(this._mainWindowViewModel);
            // Defaults of equals and no value, replaced below when the field already has a measure
            // filter.
            measureFilter.ViewModel.SelectedConditionMeasure = "=";
            measureFilter.ViewModel.SelectedValue = null;
            measureFilter.fieldName.Text = schemaInfo.Caption;
            // An existing filter is loaded only with its details present; Values[0] is read
            // directly, so such a filter is expected to hold at least one value.
            if (schemaInfo.IsMeasureFilter && schemaInfo.FilterInfo != null && schemaInfo.FilterInfo.MeasureFilterInfo != null)
            {
                var filter = schemaInfo.FilterInfo.MeasureFilterInfo;
                measureFilter.ViewModel.SelectedConditionMeasure = this._mainWindowViewModel.GetMeasureConditionString(filter.Conditions);
                measureFilter.ViewModel.SelectedValue = filter.Values[0].ToString(CultureInfo.InvariantCulture);
                if (filter.Values.Count > 1)
                {
                    measureFilter.ViewModel.SelectedValue2 = filter.Values[1].ToString(CultureInfo.InvariantCulture);
                }
            }

            // Any earlier handler of this button is removed before subscribing, so reopening the
            // dialog does not stack handlers.
            this._iEventAggregator.GetEvent<MeasureFilterExecutedEvents>().Unsubscribe(this.measureFilterSubscription);
            this.measureFilterSubscription = this._iEventAggregator.GetEvent<MeasureFilterExecutedEvents>().Subscribe(args =>
            {
                // The handler removes itself on its first event.
                this._iEventAggregator.GetEvent<MeasureFilterExecutedEvents>().Unsubscribe(this.measureFilterSubscription);
                var viewModel = measureFilter.ViewModel;
                if (args.IsCreated)
                {
                    var filterColumn = new Syncfusion.Dashboard.Base.Filter.FilterColumn { MeasureFilterInfo = new Syncfusion.Dashboard.Base.Filter.MeasureFilters() };
                    filterColumn.MeasureFilterInfo.Conditions = this._mainWindowViewModel.GetMeasureCondition(viewModel.SelectedConditionMeasure);
                    filterColumn.MeasureFilterInfo.Values.Add(Convert.ToDouble(viewModel.SelectedValue, CultureInfo.InvariantCulture));
                    // Between and NotBetween take a second value (10 and 20 give Values [10, 20]);
                    // every other condition keeps only the first.
                    if (filterColumn.MeasureFilterInfo.Conditions == Syncfusion.Dashboard.Base.Filter.NumberFilterOption.Between || filterColumn.MeasureFilterInfo.Conditions == Syncfusion.Dashboard.Base.Filter.NumberFilterOption.NotBetween)
                    {
                        filterColumn.MeasureFilterInfo.Values.Add(Convert.ToDouble(viewModel.SelectedValue2, CultureInfo.InvariantCulture));
                    }

                    // The flag is set on the field before the command is set and executed.
                    schemaInfo.IsMeasureFilter = true;
                    DashboardCommandManagerInformation.SetCommand(new AddMeasureFilterCommand(schemaInfo, filterColumn, this.Host.DataEngine, this.Host.CurrentDashboardReprt));
                    this.command.Execute();
                    this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, null, DashboardDesigner.WidgetNotificationType.Defer);
                }

                // Set whether the filter was applied or not, so the dialog closes either way.
                viewModel.CloseWindow = true;
            });
            // ShowDialog blocks while the handler above runs on the event; the window is disposed
            // once it closes.
            measureFilter.ShowDialog();
            measureFilter.Dispose();
        }
    }
}
