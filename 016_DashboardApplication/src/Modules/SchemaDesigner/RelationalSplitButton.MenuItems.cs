/*
 * Handles the actions in a field's drop-down menu on an axis element panel: clearing a measure
 * filter, removing the field, changing a measure's summary type, and opening the relative-date and
 * custom-date dialogs. Each handler works on SchemaInfoNode, the field settings shared by all
 * handlers, and then usually calls _designer.NotifyActiveColumnChanged so the widget is rebuilt,
 * mostly with the Defer notification type. The dialog flows run in two steps. The click handler
 * fills the dialog's view model from SchemaInfoNode, subscribes a Closed handler and shows the
 * dialog modally. The Closed handler reads IsApplyClick or Saved and writes the result back to the
 * node. Debug logging adds entries to EventLogger.ParameterDictionary and then calls LogEvent,
 * which consumes them.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DashboardApplication.CustomControls;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Localization;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.ViewModel;
using DashboardApplication.Views;
using DashboardApplication.Views.UserControls;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Common;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Serialization;
using DashboardApplication.DashboardControls;
using DashboardApplication.DesignLayout;

#endregion

namespace DashboardApplication.Modules.SchemaDesigner
{
    /// <summary>
    ///     Class represents a split button with drop down menu, which appears
    ///     like a menu item when it is appeared on AxisElement definition panel
    ///     in data view panel.
    /// </summary>
    public partial class RelationalSplitButton : System.Windows.Controls.Button
    {
        #region Event's

        /// <summary>
        ///     Event to handle clear measure filter menu item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearMeasureFilterMenu_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Does nothing unless there is a node and it currently has a measure filter.
            if (SchemaInfoNode != null && SchemaInfoNode.IsMeasureFilter)
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    // The filter info is serialized with reference loops ignored, so an object
                    // graph that points back to itself is logged rather than throwing during
                    // serialization.
                    EventLogger.ParameterDictionary.Add("SchemaInfo", SchemaInfoNode.ColumnName);
                    EventLogger.ParameterDictionary.Add("MesaureFilterInfo", JsonConvert.SerializeObject(SchemaInfoNode.FilterInfo.MeasureFilterInfo, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    EventLogger.LogEvent("Measure Filter Cleared", EventLogger.Module.ControlDesign);
                }
                // The flag and the filter info are cleared together, so the node never claims a
                // measure filter it no longer holds. The notification passes null as the active
                // column.
                SchemaInfoNode.IsMeasureFilter = false;
                SchemaInfoNode.FilterInfo.MeasureFilterInfo = null;
                this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, null, DashboardDesigner.WidgetNotificationType.Defer);
            }
        }

        /// <summary>
        /// Delegates to the public RemoveSchemaFromAxisElementBox so the same removal can also be
        /// started without a menu click.
        /// </summary>
        private void removeMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            RemoveSchemaFromAxisElementBox();
        }

        /// <summary>
        /// Removes the field shown by this button from its widget. The enclosing ControlDesigner
        /// and AxisElementBox are found by walking up from SplitButton, and the button's Tag
        /// supplies the SchemaInfo to remove.
        /// </summary>
        public void RemoveSchemaFromAxisElementBox()
        {
            // Set before any checks, so the designer sees the flag even when no removal happens
            // below.
            _designer.isRemoveSchema = true;
            // FindParent searches the ancestors of SplitButton; host is null when the button is
            // not inside a ControlDesigner, and then nothing is removed.
            ControlDesigner host = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<ControlDesigner>(this.SplitButton);
            // parent may be null and is passed to RemoveSchemaInfo unchanged.
            AxisElementBox parent = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<AxisElementBox>(this.SplitButton);
            if (host != null && this.SplitButton.Tag is SchemaInfo)
            {
                var schemaInfo = this.SplitButton.Tag as SchemaInfo;
                host.RemoveSchemaInfo(schemaInfo, parent);
                MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
                // The extra cleanup applies only to a filter-area widget while the main window has
                // deferred updates enabled.
                if (host.Control is DashboardFilterArea && mainWindow.EnableDeferUpdate)
                {
                    // ToList copies FilterItems before filtering, so removing items from
                    // FilterItems inside the loop does not alter the sequence being enumerated.
                    // Items match when their first column element has this field's unique column
                    // name.
                    var filterItems = mainWindow.DashboardDesigner.CurrentDashboardReport.FilterLayout.FilterItems.ToList().Where(i => i.RelationalReport.ColumnElements[0].UniqueColumnName == schemaInfo.UniqueColumnName);
                    foreach (var item in filterItems)
                    {
                        // Each matching item is dropped from the filter layout, and by its Name
                        // from AddedControls and WidgetCollection as well.
                        mainWindow.DashboardDesigner.CurrentDashboardReport.FilterLayout.FilterItems.Remove(item);
                        mainWindow.DashboardDesigner.CurrentDashboardReport.AddedControls.Remove(item.Name);
                        mainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Remove(item.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a disabled menu item, 1 pixel high, that hosts a Separator and draws a grey
        /// dividing line. Because it is disabled it cannot be clicked or highlighted like a real
        /// entry.
        /// </summary>
        private MenuItem GetSeparatorMenuItem()
        {
            var seperator = new System.Windows.Controls.Separator();
            return new MenuItem
            {
                IsEnabled = false,
                Height = 1,
                Margin = new Thickness(2, 0, 2, 0),
                Background =
                    (Brush)new BrushConverter().ConvertFromString("#FFB9B9B9"),
                Header = seperator
            };
        }

        #region Menu IteM Click Events

        #region Measure Format
        /// <summary>
        /// Event to raise the measure format context menu item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MeasureFormat_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // All measure-format work is done in ChangeMeasureFormat.
            ChangeMeasureFormat();
        }

        /// <summary>
        ///     Event to raise the measure summary selection from the drop menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void measureMenuItem_Click(System.Object sender,
            System.Windows.RoutedEventArgs e)
        {
            // Any exception from the summary change is written to the exception log and shown in
            // an alert box instead of leaving the click handler.
            try
            {
                var control = sender as MenuItem;

                // The clicked MenuItem's Tag carries the new summary type; a sender of any other
                // type ends the handler with no change.
                if (control == null)
                {
                    return;
                }

                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    // Logged before the command runs, while SummaryType still holds the old value;
                    // the code below reads SchemaInfoNode.SummaryType as the new value after
                    // Execute.
                    EventLogger.ParameterDictionary.Add("Old Summary Type", SchemaInfoNode.SummaryType.ToString());
                    EventLogger.ParameterDictionary.Add("New Summary Type", control.Tag.ToString());
                    EventLogger.LogEvent("Summary type changed ", EventLogger.Module.ControlDesign);
                }

                // The change is wrapped in a MeasureSummaryChangedCommand and registered with
                // DashboardCommandManagerInformation before this.command is executed.
                DashboardCommandManagerInformation.SetCommand(new MeasureSummaryChangedCommand(control, this.SchemaInfoNode, this));
                this.command.Execute();
                // Only grid widgets that already have summary elements go on to resync those
                // summaries with the new type.
                if (this.Host.ControlType == RelationalControlType.Grid &&
                    this.Host.CurrentDashboardReprt.ActiveReport.SummaryElements != null &&
                    this.Host.CurrentDashboardReprt.ActiveReport.SummaryElements.Count > 0)
                {
                    // Summary elements selected from grouped data are skipped. The rest match when
                    // their unique column name starts with this field's unique name, so "Sales"
                    // matches "Sales" and also any longer name that begins with "Sales".
                    foreach (
                        var item in
                            this.Host.CurrentDashboardReprt.ActiveReport.SummaryElements.Where(
                                    i =>
                                        !i.IsSelectFromGroupedData &&
                                        i.UniqueColumnName.StartsWith(SchemaInfoNode.UniqueColumnName)))
                    {
                        // Decided before SummaryType changes. A caption equal to the old type's
                        // name counts as a default caption. Example: Caption "Sum" with type Sum
                        // becomes "Average" after a switch to Average, while a caption of "Total
                        // Sales" is kept.
                        bool customCaption = (item.Caption != item.SummaryType.ToString());
                        item.SummaryType = SchemaInfoNode.SummaryType;
                        if (!customCaption)
                            item.Caption = SchemaInfoNode.SummaryType.ToString();
                    }

                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
                AlertBox.Show(ex, MessageBoxImage.Error);
            }
        }

        #endregion

        #region Relative Date

        /// <summary>
        ///     Event to raise the Relative date menu item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void relativeDateMenuItem_Click(object sender,
            System.Windows.RoutedEventArgs e)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                // The control type is the only parameter logged for this click.
                EventLogger.ParameterDictionary.Add("Control type", this.Host.ControlType.ToString());
                EventLogger.LogEvent("Relative datemenu item is clicked", EventLogger.Module.WidgetProperty);
            }
            // Starts as an empty DataFields. For a custom widget it is replaced by the data field
            // whose DisplayName equals CustomAxisType; FirstOrDefault yields null when none
            // matches, and the branches below test for null.
            var field = new DataFields();

            if (this.Host.CustomWidgetKey != Guid.Empty)
                field = ((MainWindow)Application.Current.MainWindow).CustomWidgets[this.Host.CustomWidgetKey].DataFields.FirstOrDefault(i => i.DisplayName == this.Host.CustomAxisType);

            // A relative date on the Columns axis of a combo box or list box that already has row
            // elements is refused. The first row element is removed, a warning is shown and the
            // widget is refreshed without Defer.
            if ((this.Host.ControlType == RelationalControlType.FilterComboBox || this.Host.ControlType == RelationalControlType.ListBox)
                && this.Host.AxisType == AxisElementType.Columns && this.Host.CurrentDashboardReprt.ActiveReport.RowElements.Count > 0)
            {
                // Only the element at index 0 is removed, even if several row elements exist.
                this.Host.CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                AlertBox.Show(ResourceWrapper.WidgetsRelativeDateRestrictForDisplayColumnAndValueColumn, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None);
                this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, null);
            }
            else
            {
                // Filter-style controls and custom widgets choose between the RelativeDateFilterUC
                // and RelativeDateFilterWindow editors; every other control type uses the window.
                switch (this.Host.ControlType)
                {
                    case RelationalControlType.FilterComboBox:
                    case RelationalControlType.DatePicker:
                    case RelationalControlType.CheckBox:
                    case RelationalControlType.ListBox:
                    case RelationalControlType.FilterArea:
                    case RelationalControlType.CustomWidget:
                        // A custom widget with a single element whose data field allows at most
                        // one value (Max == 1) gets the RelativeDateFilterUC editor.
                        if (this.Host.CurrentDashboardReprt.ActiveReport.IsCustomWidget &&
                            this.Host.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Count == 1 && field != null && field.Max == 1)
                        {
                            var relativeDate = new RelativeDateFilterUC();
                            // The expression is cleared only when the field switches into
                            // RelativeDate from another format, not when it is edited again.
                            if (this.SchemaInfoNode.DateTimeFormat != DateTimeFormat.RelativeDate)
                            {
                                ClearExpression();
                            }
                            // previousDateType lets relativeDateFilterWindow_Closed restore the
                            // old format if the dialog is cancelled, because the format is
                            // switched to RelativeDate before the dialog opens.
                            previousDateType = this.SchemaInfoNode.DateTimeFormat;
                            this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.RelativeDate;
                            relativeDate.ViewModel.SelectedSchema = this.SchemaInfoNode;
                            relativeDate.Closed += relativeDateFilterWindow_Closed;
                            relativeDate.ShowDialog();
                        }
                        else if (this.Host.CurrentDashboardReprt.ActiveReport.IsCustomWidget &&
                        ((this.Host.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Count == 1 && field != null && field.Max > 1) || this.Host.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Count > 1))
                        {

                            var relativeDate = new RelativeDateFilterWindow();
                            // The window is pre-filled from the first stored relative-date item,
                            // and only when a filter is applied and at least one item exists;
                            // otherwise it opens with its own defaults.
                            if (this.SchemaInfoNode.IsRelativeDateFilterApplied &&
                                (this.SchemaInfoNode.RelativeDateItems != null && this.SchemaInfoNode.RelativeDateItems.Count !=
                                 0))
                            {
                                var schemaInfo = this.SchemaInfoNode.RelativeDateItems.First();
                                relativeDate.ViewModel.SetSelectedDateType(schemaInfo.Filter.RelativeDateFormatType);
                                relativeDate.ViewModel.SetSelectedDateScheme(schemaInfo.Filter.Instance);
                                // The stored anchor date is the "o" round-trip string written in
                                // rdWindow_Closed and is parsed with the invariant culture;
                                // without an anchor the current time is shown.
                                relativeDate.ViewModel.AnchorDate = schemaInfo.Filter.UseAnchorDate ? DateTime.Parse(schemaInfo.Filter.AnchorDate, CultureInfo.InvariantCulture) : DateTime.Now;
                                relativeDate.ViewModel.UseAnchorDate = schemaInfo.Filter.UseAnchorDate;
                                // The count is restored only for the count-based instances, since
                                // those are the only ones that store a meaningful Range.
                                if (schemaInfo.Filter.Instance ==
                                         DateInstance.LastCount ||
                                         schemaInfo.Filter.Instance ==
                                         DateInstance.NextCount ||
                                         schemaInfo.Filter.Instance ==
                                         DateInstance.ThisLastCount ||
                                         schemaInfo.Filter.Instance ==
                                         DateInstance.ThisNextCount)
                                {
                                    relativeDate.ViewModel.LastCount = schemaInfo.Filter.Range;
                                }


                            }
                            // Subscribed before ShowDialog, so rdWindow_Closed runs when the modal
                            // window closes and applies the result.
                            relativeDate.Closed += rdWindow_Closed;
                            relativeDate.ShowDialog();
                        }

                        else
                        {
                            // The remaining filter-control cases, including non-custom widgets,
                            // use the RelativeDateFilterUC editor with the same
                            // save-format-then-open sequence as above.
                            var relativeDate = new RelativeDateFilterUC();
                            if (this.SchemaInfoNode.DateTimeFormat != DateTimeFormat.RelativeDate)
                            {
                                ClearExpression();
                            }
                            previousDateType = this.SchemaInfoNode.DateTimeFormat;
                            this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.RelativeDate;
                            relativeDate.ViewModel.SelectedSchema = this.SchemaInfoNode;
                            relativeDate.Closed += relativeDateFilterWindow_Closed;
                            relativeDate.ShowDialog();
                        }
                        break;
                    default:
                        // Other control types, such as charts, always use the window and pre-fill
                        // it the same way as the custom-widget window branch.
                        var relativeDateWindow = new RelativeDateFilterWindow();
                        if (this.SchemaInfoNode.IsRelativeDateFilterApplied && (this.SchemaInfoNode.RelativeDateItems != null && this.SchemaInfoNode.RelativeDateItems.Count != 0))
                        {
                            var schemaInfo = this.SchemaInfoNode.RelativeDateItems.First();
                            relativeDateWindow.ViewModel.SetSelectedDateType(schemaInfo.Filter.RelativeDateFormatType);
                            relativeDateWindow.ViewModel.SetSelectedDateScheme(schemaInfo.Filter.Instance);
                            relativeDateWindow.ViewModel.AnchorDate = schemaInfo.Filter.UseAnchorDate ? DateTime.Parse(schemaInfo.Filter.AnchorDate, CultureInfo.InvariantCulture) : DateTime.Now;
                            relativeDateWindow.ViewModel.UseAnchorDate = schemaInfo.Filter.UseAnchorDate;
                            if (schemaInfo.Filter.Instance ==
                                     DateInstance.LastCount ||
                                     schemaInfo.Filter.Instance ==
                                     DateInstance.NextCount ||
                                     schemaInfo.Filter.Instance ==
                                     DateInstance.ThisLastCount ||
                                     schemaInfo.Filter.Instance ==
                                     DateInstance.ThisNextCount)
                            {
                                relativeDateWindow.ViewModel.LastCount = schemaInfo.Filter.Range;
                            }


                        }
                        relativeDateWindow.Closed += rdWindow_Closed;
                        relativeDateWindow.ShowDialog();
                        break;
                }

            }
        }

        /// <summary>
        /// Applies the relative-date window's result when the user chose Apply; closing without
        /// Apply leaves the node unchanged.
        /// </summary>
        private void rdWindow_Closed(object sender, EventArgs e)
        {
            var relativeWindow = sender as RelativeDateFilterWindow;
            var viewModel = relativeWindow.ViewModel;
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                // Leftover parameters are cleared first so this close event logs only its own
                // entries.
                EventLogger.ParameterDictionary.Clear();
                EventLogger.ParameterDictionary.Add("Relative date filter isApplied", viewModel.IsApplyClick ? "Yes" : "No");
            }
            if (viewModel.IsApplyClick)
            {
                // Any existing expression is cleared before the relative-date filter replaces it.
                ClearExpression();

                SchemaInfoNode.IsRelativeDateFilterApplied = true;
                // Clearing and then adding keeps exactly one relative-date item on the node, which
                // is the one relativeDateMenuItem_Click later reads back with First().
                this.SchemaInfoNode.RelativeDateItems.Clear();
                var schemaInfo = new RelativeDateInfo
                {
                    Filter = new RelativeDateFilter()
                    {
                        AnchorDate = viewModel.AnchorDate.ToString("o", CultureInfo.InvariantCulture),
                        UniqueColumnName = SchemaInfoNode.UniqueColumnName,
                        Instance = viewModel.Instance,
                        RelativeDateFormatType = viewModel.RelativeDateFormat,
                        UseAnchorDate = viewModel.UseAnchorDate,
                        Range = (viewModel.Instance == DateInstance.LastCount ||
                                        viewModel.Instance == DateInstance.NextCount ||
                                        viewModel.Instance == DateInstance.ThisNextCount ||
                                        viewModel.Instance == DateInstance.ThisLastCount) ? viewModel.LastCount : 1

                    }
                };
                this.SchemaInfoNode.RelativeDateItems.Add(schemaInfo);
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("RelativeDateInfo", JsonConvert.SerializeObject(schemaInfo, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    EventLogger.LogEvent("Relative date filter is applied or closed", EventLogger.Module.ControlDesign);
                }
                // The designer is told about the change only after the new item is stored.
                this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, null, DashboardDesigner.WidgetNotificationType.Defer);
            }
        }

        /// <summary>
        /// Handles the close of RelativeDateFilterUC. If the dialog was not saved, the format saved
        /// before opening is restored, so a field that was Year returns to Year. If it was saved,
        /// the widget is refreshed.
        /// </summary>
        private void relativeDateFilterWindow_Closed(object sender, EventArgs e)
        {
            var params1 = sender as RelativeDateFilterUC;
            if (!params1.ViewModel.Saved)
            {
                // When the field was already RelativeDate before opening, cancelling leaves it as
                // RelativeDate.
                if (this.previousDateType != DateTimeFormat.RelativeDate)
                {
                    this.SchemaInfoNode.DateTimeFormat = this.previousDateType;
                }
            }
            else
                this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, null, DashboardDesigner.WidgetNotificationType.Defer);
        }

        #endregion

        #region Custom Date Format

        /// <summary>
        /// Event to raise the CustomDate context menu item.
        /// </summary>
        private void CustomSubMenuItem_Click()
        {
            // Opens the custom date window with its options and current values taken from the node
            // and the host control.
            var cdWindow = new CustomDateWindow();

            // Custom date formatting is disabled for the Month, MonthName, Quarter, Year and
            // RelativeDate formats. It is also disabled for chart, proportion chart, comparison
            // chart and range navigator widgets, and for combo or list boxes on the Rows axis.
            if ((this.SchemaInfoNode.DateTimeFormat == DateTimeFormat.Month || this.SchemaInfoNode.DateTimeFormat == DateTimeFormat.MonthName ||
                this.SchemaInfoNode.DateTimeFormat == DateTimeFormat.Quarter || this.SchemaInfoNode.DateTimeFormat == DateTimeFormat.Year ||
                this.SchemaInfoNode.DateTimeFormat == DateTimeFormat.RelativeDate || (this.Host.ControlType == RelationalControlType.Chart ||
                this.Host.ControlType == RelationalControlType.ProportionChart || this.Host.ControlType == RelationalControlType.ComparisonChart)
                || this.Host.ControlType == RelationalControlType.RangeNavigator || ((this.Host.ControlType == RelationalControlType.FilterComboBox || this.Host.ControlType == RelationalControlType.ListBox) && this.Host.AxisType == AxisElementType.Rows)))
            {
                cdWindow.ViewModel.IsCustomDateEnabled = false;
            }
            else
            {
                cdWindow.ViewModel.IsCustomDateEnabled = true;
            }

            // Fiscal dates are enabled for every connection type except Pivotview. The checks that
            // follow can only turn them off, so their order after this line matters.
            if (this.Host.DataEngine.ConnectionType != ConnectionProviderType.Pivotview)
            {
                cdWindow.ViewModel.FiscalDateEnabled = true;
            }
            else
            {
                cdWindow.ViewModel.FiscalDateEnabled = false;
            }

            if (this.Host.ControlType == RelationalControlType.DatePicker)
            {
                cdWindow.ViewModel.FiscalDateEnabled = false;
            }

            // In a filter area, fiscal dates are turned off when nothing is selected or when the
            // selected item is a date picker filter.
            if (this.Host.ControlType == RelationalControlType.FilterArea)
            {
                var filterArea = this.Host.ControlName as DashboardFilterArea;
                if (filterArea.SelectedItem != null && filterArea.SelectedItem.WidgetType == ItemType.FilterDatePicker)
                {
                    cdWindow.ViewModel.FiscalDateEnabled = false;
                }
                else if (filterArea.SelectedItem == null)
                    cdWindow.ViewModel.FiscalDateEnabled = false;
            }

            #region Set view model properties of Custom date.

            // Maps the node's format to the matching display mode. Formats with no case here, such
            // as Quarter and RelativeDate, leave SelectedModeType at the view model's default.
            switch (this.SchemaInfoNode.DateTimeFormat)
            {
                case DateTimeFormat.Day:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.CustomDateDayDisplayMode;
                    break;
                case DateTimeFormat.DayName:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.CustomDateDayNameDisplayMode;
                    break;
                case DateTimeFormat.Hour:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateHourDisplayMode;
                    break;
                case DateTimeFormat.Minute:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateMinuteDisplayMode;
                    break;
                case DateTimeFormat.Month:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateMonthDisplayMode;
                    break;
                case DateTimeFormat.MonthName:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateMonthNameDisplayMode;
                    break;
                case DateTimeFormat.Second:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateSecondsDisplayMode;
                    break;
                case DateTimeFormat.Year:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateYearDisplayMode;
                    break;
                case DateTimeFormat.FiscalYear:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.CustomDateFiscalYearDisplayMode;
                    break;
                case DateTimeFormat.Week:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateWeekDisplayMode;
                    break;
                case DateTimeFormat.WeekWithMonth:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateWeekWithMonthDisplayMode;
                    break;
                case DateTimeFormat.FiscalMonthWithMonthName:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateFiscalMonthWithMonthNameDisplayMode;
                    break;
                case DateTimeFormat.NoDateFormat:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateNoDateFormat;
                    break;
                case DateTimeFormat.FiscalQuarter:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateFiscalQuarterFormat;
                    break;
                case DateTimeFormat.YearMonth:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateYearMonthDisplayMode;
                    break;
                case DateTimeFormat.YearMonthName:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.CustomDateYearNameMonthNameDisplayMode;
                    break;
                case DateTimeFormat.FiscalMonth:
                    cdWindow.ViewModel.SelectedModeType =
                            CustomDateTimeDisplayMode.
                                CustomDateFiscalMonthDisplayMode;
                    break;
                case DateTimeFormat.YearQuarter:
                    cdWindow.ViewModel.SelectedModeType =
                           CustomDateTimeDisplayMode.
                               CustomDateYearQuarterDisplayMode;
                    break;
            }

            // A previously applied custom date is restored into the window only when both the flag
            // is set and the CustomDate object exists.
            if (this.SchemaInfoNode.IsCustomDateApplied && this.SchemaInfoNode.CustomDate != null)
            {
                var customDate = this.SchemaInfoNode.CustomDate;
                cdWindow.ViewModel.SelectedCustomTypeDisplayTextInfo = customDate.SelectedCustomTypeDisplayTextInfo;
                cdWindow.ViewModel.CustomDateFormat = customDate.CustomDateFormat;
            }
            // The fiscal year start is copied regardless of whether a custom date is applied.
            cdWindow.ViewModel.SelectedFiscalYear = this.SchemaInfoNode.FiscalYearFormat;

            #endregion

            // Subscribed before the modal ShowDialog, so cdwindow_Closed handles the result when
            // the window closes.
            cdWindow.Closed += cdwindow_Closed;
            cdWindow.ShowDialog();
        }

        /// <summary>
        /// Applies the custom date window's result when the user chose Apply; otherwise only the
        /// log parameters change.
        /// </summary>
        private void cdwindow_Closed(object sender, EventArgs e)
        {
            var cdWindow = sender as CustomDateWindow;
            var viewModel = cdWindow.ViewModel;
            // The parameters are cleared and refilled even when debug logging is off. LogEvent is
            // called only on the custom-format path with debug logging enabled.
            EventLogger.ParameterDictionary.Clear();
            EventLogger.ParameterDictionary.Add("CustomDateTimeFormatIsApplied", viewModel.IsApplyClick.ToString());
            if (viewModel.IsApplyClick)
            {
                // The fiscal year format is applied even when the user kept the default date
                // format.
                this.SetFiscalDateFormat(viewModel.SelectedFiscalYear);
                // The custom date settings are stored only when a non-default format was chosen.
                // The expression is cleared first, and the flag and CustomDate are then set
                // together.
                if (!viewModel.isDefaultDateFormat)
                {
                    this.ClearExpression();
                    this.SchemaInfoNode.IsCustomDateApplied = true;

                    var customDate = new CustomDate
                    {
                        SelectedCustomTypeDisplayTextInfo = viewModel.SelectedCustomTypeDisplayTextInfo,
                        CustomDateFormat = viewModel.CustomDateFormat
                    };
                    this.SchemaInfoNode.CustomDate = customDate;
                    AdvancedCustomDateTimeFormat advancedFormat;
                    CustomDateTimeDisplayFormat displayFormat;
                    // The helper fills both out values from the view model, and the display format
                    // is attached to the advanced format before it is stored on the node.
                    SetValuesToAdvancedCustomDateFormat(viewModel, out advancedFormat, out displayFormat);
                    advancedFormat.DisplayFormat = displayFormat;
                    this.SchemaInfoNode.AdvancedDateTimeFormatSettings = advancedFormat;
                    if (EventLogger.EventLog.IsDebugEnabled)
                    {
                        EventLogger.ParameterDictionary.Add("Selected Mode Type", viewModel.SelectedModeType.ToString());
                        EventLogger.ParameterDictionary.Add("Selected Custom Type", viewModel.SelectedCustomType.ToString());
                        EventLogger.ParameterDictionary.Add("Selected Custom Date Time", viewModel.SelectedCustomTypeDisplayTextInfo);
                        EventLogger.ParameterDictionary.Add("Selected Fiscal Year Start", viewModel.SelectedFiscalYear.ToString());
                        if (!string.IsNullOrEmpty(viewModel.CustomDateFormat))
                            EventLogger.ParameterDictionary.Add("Provided Custom Date Format", viewModel.CustomDateFormat);
                        if (!string.IsNullOrEmpty(viewModel.selectedStandardDateFormats))
                            EventLogger.ParameterDictionary.Add("Selected Standard Date Time Format", viewModel.selectedStandardDateFormats);
                        EventLogger.LogEvent("Custom Datetime applied", EventLogger.Module.WidgetProperty);
                    }
                }
                // Runs on both the default and the custom path. The notification passes
                // SchemaInfoNode as the active column, unlike the other handlers here, which pass
                // null.
                this.SetDateTimeFormat();
                this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, this.SchemaInfoNode, DashboardDesigner.WidgetNotificationType.Defer);
                // Date field expressions are rebuilt from this button after the designer has been
                // notified.
                this.SetSchemaExpressionForDateFields(this);
            }
        }


        #endregion

        #endregion

        #endregion
    }
}
