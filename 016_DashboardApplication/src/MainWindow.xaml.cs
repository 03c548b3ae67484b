/*
 * Turns saved dashboard data back into live settings for the main window.
 * LoadCustomWidgetFromCollection copies the folders of a layout's extracted custom widgets from a
 * temporary folder into the program's widget and Html folders. LoadSlider applies the saved
 * grid-line setting to the design panel. The two refresh-setting methods build a
 * RefreshSettingsInformation from an older AutoRefreshSetting. They treat live data,
 * dashboard-wide timers and per-widget timers as separate cases, and both label each widget
 * through GetSubControlType. getMonthString maps a month number to its localized name.
 */
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace DashboardApplication
{
    /// <summary>
    /// Represent the main window of the application.
    /// </summary>
    public partial class MainWindow : ChromelessWindow, IDisposable
    {
        /// <summary>
        /// Copies the extracted folders of the custom widgets in the given layout to the program's custom widget and html folders.
        /// </summary>
        /// <param name="xmlElementObj">Layout that holds the widgets of the dashboard.</param>

        internal void LoadCustomWidgetFromCollection(DashboardLayout xmlElementObj)
        {
            // The whole method does nothing unless the layout holds at least one Custom widget.
            // Once it does, every widget with a non-empty GUID is checked, whatever its type, so
            // any widget that has an extracted folder gets copied.
            if (xmlElementObj.Layout.Any(i => i.WidgetType == ItemType.Custom))
            {
                // Extracted widget folders are expected under the temporary folder, each named
                // "<WidgetName>_<WidgetGuid>"; a widget with no such folder is skipped without
                // error.
                string tempDir = EnvironmentFolder + @"TempDir\Custom Widgets\";
                foreach (DashboardItem widget in xmlElementObj.Layout)
                {
                    if (widget.WidgetGuid != Guid.Empty)
                    {
                        // This check is repeated for each widget; if the temporary folder is
                        // missing, no widget is copied.
                        if (Directory.Exists(tempDir) == true)
                        {
                            string path = tempDir + widget.WidgetName + "_" + widget.WidgetGuid;
                            if (Directory.Exists(path))
                            {
                                // The target folders are created before DirectoryCopy runs, so the
                                // copy always has an existing destination.
                                string roamingPath = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\";
                                string roamingWidgetFolder = roamingPath + widget.WidgetName + "_" + widget.WidgetGuid;
                                if (!Directory.Exists(roamingPath))
                                {
                                    Directory.CreateDirectory(roamingPath);
                                }
                                if (!Directory.Exists(roamingWidgetFolder))
                                {
                                    Directory.CreateDirectory(roamingWidgetFolder);
                                }
                                FileAndDirectoryConstants.DirectoryCopy(path, roamingWidgetFolder, true);

                                // A second copy goes under the application's Html\Custom Widgets
                                // folder, with the same "<WidgetName>_<WidgetGuid>" folder name.
                                string htmlDir = String.Concat(EnvironmentFolder + "Html\\", "Custom Widgets\\");
                                string widgetHtmlFolder = htmlDir + widget.WidgetName + "_" + widget.WidgetGuid;

                                if (!Directory.Exists(htmlDir))
                                {
                                    Directory.CreateDirectory(htmlDir);
                                }
                                if (!Directory.Exists(widgetHtmlFolder))
                                {
                                    Directory.CreateDirectory(widgetHtmlFolder);
                                }
                                FileAndDirectoryConstants.DirectoryCopy(path, widgetHtmlFolder, true);

                                // The folder here is built from the same ProgramDataCustomWidgets
                                // base and "Custom Widgets\\" suffix as the first target.
                                string programDataPath = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\";
                                string widgetFolder = programDataPath + widget.WidgetName + "_" + widget.WidgetGuid;
                                if (!Directory.Exists(programDataPath))
                                {
                                    Directory.CreateDirectory(programDataPath);
                                }
                                if (!Directory.Exists(widgetFolder))
                                {
                                    Directory.CreateDirectory(widgetFolder);
                                }
                                FileAndDirectoryConstants.DirectoryCopy(path, widgetFolder, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the grid line setting of the given canvas settings to the design panel.
        /// </summary>
        /// <param name="slider">Collection of the dashboard canvas settings</param>

        private void LoadSlider(IEnumerable<CanvasSettings> slider)
        {
            // Each item overwrites ShowGridLines, so the last settings item decides the result; an
            // empty sequence leaves the panel as it is.
            foreach (var item in slider)
            {
                DashboardDesigner.DesignPanel.ShowGridLines = item.ShowGridLines;
            }
        }

        /// <summary>
        /// Updates the given RefreshSettingsInformation in place from an old refresh setting. A
        /// null setting changes nothing, and a live-data setting only sets IsLiveData. An
        /// auto-refresh setting fills either per-widget timers or a single dashboard timer. When
        /// AutoRefresh is false and the data is not live, nothing is changed.
        /// </summary>
        internal static void DeserializeOldMutiTabbedRefreshSettings(AutoRefreshSetting refreshItem, DashboardReport report, RefreshSettingsInformation Dashboard)
        {
            if (refreshItem != null)
            {
                if (refreshItem.IsLiveData)
                {
                    Dashboard.IsLiveData = refreshItem.IsLiveData;
                }
                else
                {
                    if (refreshItem.AutoRefresh)
                    {
                        Dashboard.IsAutoRefresh = refreshItem.AutoRefresh;
                        // These hold a fraction in hundredths, worked out with integer division;
                        // for example 30 seconds gives (30 * 100) / 60 = 50, read as 0.50.
                        var decimalHour = 0;
                        var decimalSecond = 0;
                        if (refreshItem.IsWidgetSpecific)
                        {
                            // Per-widget mode: one TimeSettings is built from the interval and
                            // then copied into each selected widget's timer.
                            Dashboard.IsWidgetBasis = true;

                            var _timeSettings = new TimeSettings();
                            _timeSettings.SelectedMode = ResourceWrapper.SchedularHourMode;
                            _timeSettings.HourValue = TimeSpan.FromHours(refreshItem.Interval);
                            // Here Interval is split as a count of seconds, while HourValue on the
                            // line above is built with TimeSpan.FromHours from the same number.
                            _timeSettings.Minutes = refreshItem.Interval / 60;
                            _timeSettings.Seconds = refreshItem.Interval % 60;
                            // The value starts in seconds and is promoted to minutes, then hours,
                            // as the interval grows. Example: Interval 90 gives Minutes 1 and
                            // Seconds 30, so decimalSecond is 50 and SelectedValue is 1.5 in
                            // minutes mode.
                            _timeSettings.SelectedValue = _timeSettings.Seconds;
                            _timeSettings.SelectedHourMode = ResourceWrapper.SchedulerSecondText;
                            if (_timeSettings.Minutes > 0)
                            {
                                decimalSecond = (_timeSettings.Seconds * 100) / 60;
                                _timeSettings.SelectedHourMode = ResourceWrapper.SchedulerMinutesText;
                                _timeSettings.SelectedValue = _timeSettings.Minutes + decimalSecond / 100.0;
                            }

                            // Example: Interval 3930 gives Minutes 65, Seconds 30 and a minutes
                            // value of 65.5. This step then makes Hours 1 and Minutes 5, and
                            // decimalHour = 500 / 60 = 8, so SelectedValue is 1.08 in hours mode.
                            // Because Minutes is nonzero, Seconds is reset to 0.
                            if (_timeSettings.Minutes > 59)
                            {
                                _timeSettings.Hours = _timeSettings.Minutes / 60;
                                _timeSettings.Minutes = _timeSettings.Minutes % 60;
                                decimalHour = (_timeSettings.Minutes * 100) / 60;
                                _timeSettings.SelectedHourMode = ResourceWrapper.SchedulerHoursText;
                                _timeSettings.SelectedValue = _timeSettings.Hours + decimalHour / 100.0;
                                if (_timeSettings.Minutes > 0)
                                {
                                    _timeSettings.Seconds = 0;
                                }

                            }


                            Dashboard.IsRowCount = refreshItem.CheckForRowCount;

                            // The collection is replaced, so widgets from earlier settings are
                            // discarded in this mode.
                            Dashboard.Widgets = new ObservableCollection<WidgetDetails>();


                            foreach (var control in report.AddedControls)
                            {
                                var item = control.Value as DashboardDataControl;
                                // Controls in the filter area, and elements that are not
                                // DashboardDataControl, get no entry in per-widget mode.
                                if (item != null && !item.IsInFilterArea)
                                {
                                    // Widgets is compared by control key, not by control Id. A
                                    // listed widget is created with the shared time settings and
                                    // the fourth constructor argument true; an unlisted one gets a
                                    // fresh TimeSettings and false.
                                    if (
                                        refreshItem.Widgets.Any(
                                            i => i == control.Key))
                                    {
                                        var widgetDetails = new WidgetDetails(item.ControlType, GetSubControlType(control.Value), item.DisplayName, true, item.Name, item.Id, _timeSettings);
                                        widgetDetails.IsTimerVisible = true;
                                        widgetDetails.IsTimerButtonVisible = true;
                                        widgetDetails.SelectedHourMode = ResourceWrapper.SchedularHourMode;
                                        widgetDetails.TimerSettings.Hours = _timeSettings.Hours;
                                        widgetDetails.TimerSettings.Minutes = _timeSettings.Minutes;
                                        widgetDetails.TimerSettings.Seconds = _timeSettings.Seconds;
                                        widgetDetails.TimerSettings.SelectedValue = _timeSettings.SelectedValue;
                                        widgetDetails.IsSelected = true;
                                        widgetDetails.TimerSettings.SelectedMode = ResourceWrapper.SchedularHourMode;
                                        // TimerString is built twice; the value kept is the second
                                        // one, computed after SelectedHourMode has been copied
                                        // across.
                                        widgetDetails.TimerString = MainWindow.LoadDashboardTimerString(widgetDetails.TimerSettings);
                                        widgetDetails.TimerSettings.SelectedHourMode = _timeSettings.SelectedHourMode;
                                        widgetDetails.TimerString = MainWindow.LoadDashboardTimerString(widgetDetails.TimerSettings);
                                        Dashboard.Widgets.Add(widgetDetails);
                                    }
                                    else
                                    {
                                        var widgetDetails = new WidgetDetails(item.ControlType, GetSubControlType(control.Value), item.DisplayName, false, item.Name, item.Id, new TimeSettings());
                                        widgetDetails.IsTimerButtonVisible = true;
                                        widgetDetails.IsTimerVisible = true;
                                        widgetDetails.SelectedHourMode = ResourceWrapper.SchedularHourMode;
                                        widgetDetails.TimerSettings.Hours = _timeSettings.Hours;
                                        widgetDetails.TimerSettings.Minutes = _timeSettings.Minutes;
                                        widgetDetails.TimerSettings.Seconds = _timeSettings.Seconds;
                                        widgetDetails.IsSelected = true;
                                        widgetDetails.TimerSettings.SelectedMode = ResourceWrapper.SchedularHourMode;
                                        // In this branch TimerString is computed before the hour
                                        // mode and selected value are copied in, so it is based on
                                        // the timer values as they stand at that point.
                                        widgetDetails.TimerString = MainWindow.LoadDashboardTimerString(widgetDetails.TimerSettings);
                                        widgetDetails.TimerSettings.SelectedHourMode = _timeSettings.SelectedHourMode;
                                        widgetDetails.TimerSettings.SelectedValue = _timeSettings.SelectedValue;
                                        Dashboard.Widgets.Add(widgetDetails);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Dashboard-wide mode reads Dashboard.Widgets before assigning it, so
                            // the caller must pass an object whose Widgets collection is already
                            // non-null. Filter-area controls are included here.
                            foreach (var control in report.AddedControls)
                            {
                                var controlItem = control.Value as DashboardDataControl;
                                if (controlItem != null)
                                {
                                    // An existing entry with the same Id is removed before the new
                                    // one is added, so each control appears once however many
                                    // times this runs.
                                    if (
                                        Dashboard.Widgets.Any(
                                            i => i.ID == controlItem.Id))
                                    {
                                        Dashboard.Widgets.Remove(
                                            Dashboard.Widgets.FirstOrDefault(i => i.ID == controlItem.Id));
                                    }
                                    Dashboard.Widgets.Add(new WidgetDetails(controlItem.ControlType, GetSubControlType(control.Value), controlItem.DisplayName, true, controlItem.Name, controlItem.Id));
                                }
                            }
                            Dashboard.IsDashboardBasis = true;
                            Dashboard.TimeSettings = new TimeSettings();
                            Dashboard.TimeSettings.SelectedMode = ResourceWrapper.SchedularHourMode;
                            Dashboard.TimeSettings.HourValue = TimeSpan.FromHours(refreshItem.Interval);
                            // The dashboard timer uses the same seconds, minutes and hours
                            // conversion as the per-widget branch above, with the same worked
                            // numbers.
                            Dashboard.TimeSettings.Minutes = refreshItem.Interval / 60;
                            Dashboard.TimeSettings.Seconds = refreshItem.Interval % 60;
                            Dashboard.TimeSettings.SelectedValue = Dashboard.TimeSettings.Seconds;
                            Dashboard.TimeSettings.SelectedHourMode =
                                ResourceWrapper.SchedulerSecondText;
                            if (Dashboard.TimeSettings.Minutes > 0)
                            {

                                decimalSecond = (Dashboard.TimeSettings.Seconds * 100) / 60;
                                Dashboard.TimeSettings.SelectedHourMode =
                                    ResourceWrapper.SchedulerMinutesText;
                                Dashboard.TimeSettings.SelectedValue =
                                    Dashboard.TimeSettings.Minutes + decimalSecond / 100.0;
                            }
                            if (Dashboard.TimeSettings.Minutes > 59)
                            {
                                Dashboard.TimeSettings.Hours = Dashboard.TimeSettings.Minutes / 60;
                                Dashboard.TimeSettings.Minutes = Dashboard.TimeSettings.Minutes % 60;
                                decimalHour = (Dashboard.TimeSettings.Minutes * 100) / 60;
                                Dashboard.TimeSettings.SelectedHourMode = ResourceWrapper.SchedulerHoursText;
                                Dashboard.TimeSettings.SelectedValue =
                                    Dashboard.TimeSettings.Hours + decimalHour / 100.0;
                                if (Dashboard.TimeSettings.Minutes > 0)
                                {
                                    Dashboard.TimeSettings.Seconds = 0;
                                }

                            }

                            Dashboard.IsRowCount = refreshItem.CheckForRowCount;
                            // The display string is built only after Hours, Minutes, Seconds and
                            // the hour mode have all been settled.
                            Dashboard.TimerString = MainWindow.LoadDashboardTimerString(Dashboard.TimeSettings);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new RefreshSettingsInformation for the designer's current report from an old
        /// setting. Unlike the static method above, it converts Interval with TimeSpan.FromSeconds
        /// and does not split it into minutes, seconds or hours. The time settings are filled
        /// whenever the data is not live, even if AutoRefresh is false.
        /// </summary>
        internal RefreshSettingsInformation DeserializeOldRefreshSettings(AutoRefreshSetting _setting)
        {
            var Dashboard = new RefreshSettingsInformation();
            Dashboard.ID = this.DashboardDesigner.CurrentDashboardReport.Id;
            Dashboard.Name = this.DashboardDesigner.CurrentDashboardReport.DashboardName;
            Dashboard.DashboardName = this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
            // IsLiveData is always copied; for live data the method returns with no widgets
            // collection created.
            Dashboard.IsLiveData = _setting.IsLiveData;
            if (!_setting.IsLiveData)
            {
                Dashboard.IsAutoRefresh = _setting.AutoRefresh;
                Dashboard.Widgets = new ObservableCollection<WidgetDetails>();
                if (!_setting.IsWidgetSpecific)
                {
                    // Dashboard-wide mode lists every DashboardDataControl, including those in the
                    // filter area, and passes true for each.
                    Dashboard.IsDashboardBasis = true;
                    Dashboard.TimeSettings = new TimeSettings();
                    Dashboard.TimeSettings.SelectedMode = ResourceWrapper.SchedularHourMode;
                    Dashboard.TimeSettings.HourValue = TimeSpan.FromSeconds(_setting.Interval);
                    Dashboard.IsRowCount = _setting.CheckForRowCount;


                    foreach (var control in this.DashboardDesigner.CurrentDashboardReport.AddedControls)
                    {
                        var item = control.Value as DashboardDataControl;
                        if (item != null)
                        {
                            Dashboard.Widgets.Add(new WidgetDetails(item.ControlType, GetSubControlType(control.Value), item.DisplayName, true, item.Name, item.Id));
                        }
                    }

                }
                else
                {
                    Dashboard.IsWidgetBasis = true;

                    // The same TimeSettings instance is passed to every widget named in the
                    // setting; each widget that is not named gets its own new TimeSettings.
                    var _timeSettings = new TimeSettings();
                    _timeSettings.SelectedMode = ResourceWrapper.SchedularHourMode;
                    _timeSettings.HourValue = TimeSpan.FromSeconds(_setting.Interval);

                    foreach (var widget in this.DashboardDesigner.CurrentDashboardReport.AddedControls)
                    {
                        var item = widget.Value as DashboardDataControl;
                        // A filter-area control fails this test but still reaches the else-if, so
                        // it is listed with false rather than left out.
                        if (item != null && !item.IsInFilterArea &&
                            _setting.Widgets.Any(
                                i => i == widget.Key))
                        {
                            Dashboard.Widgets.Add(new WidgetDetails(item.ControlType, GetSubControlType(widget.Value), item.DisplayName, true, item.Name, item.Id, _timeSettings));
                        }
                        else if (item != null)
                        {
                            Dashboard.Widgets.Add(new WidgetDetails(item.ControlType, GetSubControlType(widget.Value), item.DisplayName, false, item.Name, item.Id, new TimeSettings()));
                        }
                    }
                }
            }
            return Dashboard;
        }

        /// <summary>
        /// Returns the chart type name for the three chart kinds and the widget name for a custom
        /// widget. A check box gives "RadioButton" when shown as radio buttons and null otherwise.
        /// Any other element, including null, gives an empty string.
        /// </summary>
        internal static string GetSubControlType(FrameworkElement element)
        {
            var subControlType = string.Empty;

            var ejChart = element as DashboardEjChart;
            var compChart = element as DashboardEjComparisonChart;
            var portChart = element as DashboardEjProportionChart;
            var ejRadio = element as DashboardEjCheckBox;
            var customWidget = element as DashboardCustomWidget;

            // The casts are tested in this order and the first match wins. A type that matched
            // more than one cast would be labelled by the earlier test.
            if (ejChart != null)
            {
                subControlType = ejChart.ChartType.ToString();
            }
            else if (compChart != null)
            {
                subControlType = compChart.ChartType.ToString();
            }
            else if (portChart != null)
            {
                subControlType = portChart.ChartType.ToString();
            }
            else if (ejRadio != null)
            {
                // Unlike the empty-string default, a check box not shown as radio buttons yields
                // null, so callers may get either value for "no subtype".
                subControlType = ejRadio.ShowAsRadioButton ? "RadioButton" : null;
            }
            else if (customWidget != null)
            {
                subControlType = customWidget.CustomWidgetProperties.WidgetName;
            }
            return subControlType;
        }

        /// <summary>
        /// Maps 1 to 12 to the localized month name, for example 3 to the March text; 0, negatives
        /// and values above 12 return an empty string.
        /// </summary>
        public static string getMonthString(int value)
        {
            string MonthString = string.Empty;

            switch (value)
            {
                case 1: MonthString = ResourceWrapper.AgentSchedulerJanuaryText;
                    break;
                case 2: MonthString = ResourceWrapper.AgentSchedulerFebruaryText;
                    break;
                case 3: MonthString = ResourceWrapper.AgentSchedulerMarchText;
                    break;
                case 4: MonthString = ResourceWrapper.AgentSchedulerAprilText;
                    break;
                case 5: MonthString = ResourceWrapper.AgentSchedulerMayText;
                    break;
                case 6: MonthString = ResourceWrapper.AgentSchedulerJuneText;
                    break;
                case 7: MonthString = ResourceWrapper.AgentSchedulerJulyText;
                    break;
                case 8: MonthString = ResourceWrapper.AgentSchedulerAugustText;
                    break;
                case 9: MonthString = ResourceWrapper.AgentSchedulerSeptemberText;
                    break;
                case 10: MonthString = ResourceWrapper.AgentSchedulerOctoberText;
                    break;
                case 11: MonthString = ResourceWrapper.AgentSchedulerNovemberText;
                    break;
                case 12: MonthString = ResourceWrapper.AgentSchedulerDecemberText;
                    break;


            }
            return MonthString;

        }
    }
}
