/*
 * Reads the saved refresh configuration for one dashboard report and copies it into a
 * RefreshSettingsInformation view model, together with the list of widgets that the refresh
 * settings cover. DeserializeNewRefreshSettings looks up the matching Dashboards entry by name.
 * For an imported designer it falls back to a name built from the pre-import GUID. It then fills
 * either one dashboard-wide schedule or one schedule per widget, depending on RefreshType.
 * GetDashboardControls supplies the widgets that method walks: the designer's own added controls,
 * merged with the global filter report's controls unless the dashboard ignores the global filter.
 * Both methods belong to the MainWindow partial class and read its DashboardDesignerCollection and
 * GlobalFilterDashboardReport.
 */
using CefSharp;
using CefSharp.Wpf;
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media.Animation;

namespace DashboardApplication
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Controls;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Web.Configuration;
    using ViewModel;
    using ChildWindows.ViewModel;
    using Localization;
    using Modules;
    using Modules.Controls;
    using System.Windows.Controls.Primitives;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.DataSources;
    using System.Runtime.CompilerServices;
    using Timer = Syncfusion.Dashboard.Base.Serialization.DataSources.Timer;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed",
        MessageId = "_errorTimer")]
    public partial class MainWindow : IDisposable, IComponentConnector, IStyleConnector
    {




        /// <summary>
        /// Loads the saved refresh settings of a dashboard.
        /// </summary>
        /// <param name="settings">Refresh settings collection.</param>
        /// <param name="report">Dashboard report settings.</param>
        /// <param name="Dashboard">Refresh settings information to fill.</param>
        internal void DeserializeNewRefreshSettings(List<Dashboards> settings, DashboardReport report, ChildWindows.ViewModel.RefreshSettingsInformation Dashboard)
        {
            // The report's DashboardName is the first key used to match a saved entry against
            // Dashboards.Name.
            var dashboardId = report.DashboardName;
            // b becomes true only when the entry was found through the imported-dashboard
            // fallback; later it switches widget matching to old names and GUIDs and keeps the
            // saved ID and Name from being copied.
            bool b = false;
            // With an empty settings list nothing is assigned, so Dashboard keeps whatever values
            // it already had.
            if (settings.Count > 0)
            {
                Dashboards refreshItem = settings.FirstOrDefault(i => i.Name == dashboardId);
                // The fallback is tried only when no entry matches the current name and a designer
                // collection exists.
                if (refreshItem == null && this.DashboardDesignerCollection != null)
                {
                    // The designer is found by report Id rather than by name, because an imported
                    // dashboard's saved entry still carries its pre-import name.
                    DashboardDesigner dd = DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.Id == report.Id);
                    if (dd != null && dd.isImported)
                    {
                        b = true;
                        // Rebuilds the name the entry was saved under before import: for an old
                        // GUID written aaaa-bbbb the name becomes Dashboard_aaaa_bbbb, with each
                        // hyphen turned into an underscore.
                        string dashboardName = "Dashboard_" + report.ImportedDashboardOldGuid.ToString().Replace("-", "_");
                        var item = settings.FirstOrDefault(i => i.Name == dashboardName);
                        if (item != null)
                        {
                            refreshItem = item;
                        }
                        else
                        {
                            // No saved entry exists under the old name either, so the method ends
                            // with Dashboard untouched.
                            return;
                        }
                    }
                    else
                    {
                        // No name match and no imported designer means there is nothing to load,
                        // and Dashboard is left as it was.
                        return;
                    }
                }
                Dashboard.IsAutoRefresh = refreshItem.AutoRefresh;
                // The saved ClientCatching flag is what drives IsLiveData.
                Dashboard.IsLiveData = refreshItem.ClientCatching;
                // For an imported match the saved ID and Name belong to the pre-import dashboard,
                // so Dashboard keeps its own.
                if (!b)
                {
                    Dashboard.ID = refreshItem.ID;
                    Dashboard.Name = refreshItem.Name;
                }
                // When auto refresh is off, the widget list, timer settings and IsRowCount are all
                // left unchanged.
                if (Dashboard.IsAutoRefresh)
                {
                    // The default RefreshType value means one schedule for the whole dashboard,
                    // and any other value means per-widget schedules; only the chosen flag is set
                    // here.
                    if (refreshItem.RefreshType == default(RefreshType))
                    {
                        Dashboard.IsDashboardBasis = true;
                    }
                    else
                    {
                        Dashboard.IsWidgetBasis = true;
                    }
                    if (Dashboard.IsDashboardBasis)
                    {
                        // Without timer settings the dashboard-basis branch builds neither a
                        // widget list nor a schedule.
                        if (refreshItem.TimerSettings != null)
                        {
                            Dashboard.Widgets = new ObservableCollection<WidgetDetails>();
                            // Imported dashboards are located by report Id; others by matching the
                            // designer's DashboardName to the saved entry's Name.
                            DashboardDesigner item = b ? DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.Id == report.Id) : DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardName == refreshItem.Name);
                            // Each data control and each label gets exactly one WidgetDetails
                            // entry, marked selected when its name appears in the saved Widgets
                            // list and unselected otherwise.
                            foreach (var widget in GetDashboardControls(item))
                            {
                                DashboardDataControl dataControl = widget.Value as DashboardDataControl;
                                if (dataControl != null)
                                {
                                    // For imported dashboards the saved list holds the widget
                                    // names from before the import, so ImportedWidgetOldName is
                                    // compared instead of Name.
                                    if ((b ? refreshItem.Widgets.Any(i => i == dataControl.ImportedWidgetOldName) : refreshItem.Widgets.Any(i => i == dataControl.Name)))
                                    {
                                        Dashboard.Widgets.Add(new WidgetDetails(dataControl.ControlType, GetSubControlType(widget.Value), dataControl.DisplayName, true, dataControl.Name, dataControl.Id));
                                    }
                                    else
                                    {
                                        Dashboard.Widgets.Add(new WidgetDetails(dataControl.ControlType, GetSubControlType(widget.Value), dataControl.DisplayName, false, dataControl.Name, dataControl.Id));
                                    }
                                }
                                // Labels are not data controls, so they are listed separately
                                // under the fixed control type "Label".
                                if (widget.Value is DashboardLabel)
                                {
                                    DashboardLabel LabelWidget = widget.Value as DashboardLabel;
                                    if (LabelWidget != null)
                                    {
                                        if ((b ? refreshItem.Widgets.Any(i => i == LabelWidget.ImportedWidgetOldName) : refreshItem.Widgets.Any(i => i == LabelWidget.Name)))
                                        {
                                            Dashboard.Widgets.Add(new WidgetDetails("Label", GetSubControlType(widget.Value), LabelWidget.DisplayName, true, LabelWidget.Name, LabelWidget.Id));
                                        }
                                        else
                                        {
                                            Dashboard.Widgets.Add(new WidgetDetails("Label", GetSubControlType(widget.Value), LabelWidget.DisplayName, false, LabelWidget.Name, LabelWidget.Id));
                                        }
                                    }
                                }
                            }
                            // A fresh TimeSettings replaces any previous object, so fields from an
                            // earlier mode do not carry over.
                            Dashboard.TimeSettings = new TimeSettings();
                            // In dashboard basis only the first timer in the list is used.
                            Timer dashboardTimer = refreshItem.TimerSettings.FirstOrDefault();
                            // Schedules are tested in the order hourly, daily, weekly, monthly,
                            // yearly, and the first non-null one decides SelectedMode; if none is
                            // set, SelectedMode keeps its TimeSettings default.
                            if (dashboardTimer.HourlySchedule != null)
                            {
                                Dashboard.TimeSettings.SelectedMode = ResourceWrapper.SchedularHourMode;
                                Dashboard.TimeSettings.Hours = dashboardTimer.HourlySchedule.Hours;
                                Dashboard.TimeSettings.Minutes = dashboardTimer.HourlySchedule.Minutes;
                                Dashboard.TimeSettings.Seconds = dashboardTimer.HourlySchedule.Seconds;
                                Dashboard.TimeSettings.SelectedHourMode = dashboardTimer.HourlySchedule.SelectedHourMode;
                                Dashboard.TimeSettings.SelectedValue = dashboardTimer.HourlySchedule.SelectedHourValue;
                            }
                            else if (dashboardTimer.DailySchedule != null)
                            {
                                Dashboard.TimeSettings.SelectedMode = ResourceWrapper.SchedularDailyMode;
                                Dashboard.TimeSettings.DayValue = dashboardTimer.DailySchedule.Days;
                            }
                            else if (dashboardTimer.WeeklySchedule != null)
                            {
                                Dashboard.TimeSettings.SelectedMode = ResourceWrapper.SchedularWeekMode;
                                Dashboard.TimeSettings.WeekValue = dashboardTimer.WeeklySchedule.Week;
                                // WeekDays is kept both as the raw string and as the individual
                                // day flags below.
                                Dashboard.TimeSettings.SelectedWeekDay = dashboardTimer.WeeklySchedule.WeekDays;
                                // Each character is one chosen day, '1' for Sunday through '7' for
                                // Saturday; for example "246" sets Monday, Wednesday and Friday,
                                // and any other character is ignored.
                                string weekDay = dashboardTimer.WeeklySchedule.WeekDays;
                                for (int wd = 0; wd < weekDay.Length; wd++)
                                {
                                    char val = weekDay[wd];
                                    switch (val)
                                    {
                                        case '1':
                                            Dashboard.TimeSettings.IsSunday = true;
                                            break;
                                        case '2':
                                            Dashboard.TimeSettings.IsMonday = true;
                                            break;
                                        case '3':
                                            Dashboard.TimeSettings.IsTuesday = true;
                                            break;
                                        case '4':
                                            Dashboard.TimeSettings.IsWednesday = true;
                                            break;
                                        case '5':
                                            Dashboard.TimeSettings.IsThursday = true;
                                            break;
                                        case '6':
                                            Dashboard.TimeSettings.IsFriday = true;
                                            break;
                                        case '7':
                                            Dashboard.TimeSettings.IsSaturday = true;
                                            break;
                                    }
                                }

                            }
                            else if (dashboardTimer.MonthlySchedule != null)
                            {
                                Dashboard.TimeSettings.SelectedMode = ResourceWrapper.SchedularMonthMode;
                                // Day 32 stands for the last-day-of-month option: the Month value
                                // goes into LastDayMonthValue and DayScheduling is chosen. Any
                                // other day selects DailyScheduling, with DayMonthValue and
                                // MonthValue taken from the schedule.
                                if (dashboardTimer.MonthlySchedule.Day == 32)
                                {
                                    Dashboard.TimeSettings.LastDayMonthValue = dashboardTimer.MonthlySchedule.Month;
                                    Dashboard.TimeSettings.DayMonthValue = 32;
                                    Dashboard.TimeSettings.DayScheduling = true;
                                    Dashboard.TimeSettings.DailyScheduling = false;
                                }
                                else
                                {
                                    Dashboard.TimeSettings.DailyScheduling = true;
                                    Dashboard.TimeSettings.DayScheduling = false;
                                    Dashboard.TimeSettings.DayMonthValue = dashboardTimer.MonthlySchedule.Day;
                                    Dashboard.TimeSettings.MonthValue = dashboardTimer.MonthlySchedule.Month;
                                }
                            }
                            else if (dashboardTimer.YearlySchedule != null)
                            {
                                Dashboard.TimeSettings.SelectedMode = ResourceWrapper.SchedularYearMode;
                                Dashboard.TimeSettings.YearValue = dashboardTimer.YearlySchedule.Year;
                                // The yearly month is stored as a number and shown as text, so it
                                // is converted through getMonthString.
                                Dashboard.TimeSettings.MonthText = getMonthString(dashboardTimer.YearlySchedule.Month);
                                Dashboard.TimeSettings.DayYearValue = dashboardTimer.YearlySchedule.Day;
                            }
                            // The summary text is derived from the filled TimeSettings, so it has
                            // to come after every mode branch.
                            Dashboard.TimerString = LoadDashboardTimerString(Dashboard.TimeSettings);
                        }
                    }
                    else if (refreshItem.TimerSettings != null)
                    {
                        // Widget basis: each data control gets its own entry and, where one is
                        // found, its own timer. Labels are not listed in this branch.
                        Dashboard.Widgets = new ObservableCollection<WidgetDetails>();
                        Dashboard.TimeSettings = new TimeSettings();
                        // The designer lookup here follows the same Id-or-name rule as the
                        // dashboard-basis branch.
                        DashboardDesigner item = b ? DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.Id == report.Id) : DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardName == refreshItem.Name);
                        foreach (var widget in GetDashboardControls(item))
                        {
                            var dataWidget = widget.Value as DashboardDataControl;
                            if (dataWidget != null)
                            {
                                // A data widget counts as scheduled when some timer's Id equals
                                // the widget's Id, or its ImPortedWidgetOldGuid for imported
                                // dashboards.
                                if ((b ? refreshItem.TimerSettings.Any(i => i.Id == dataWidget.ImPortedWidgetOldGuid) : refreshItem.TimerSettings.Any(i => i.Id == dataWidget.Id)))
                                {
                                    // The timer must also have a non-null Mode, and for an
                                    // imported widget with an empty old GUID no lookup is made at
                                    // all; either case falls through to the unselected entry
                                    // below.
                                    Timer widgetTimer = b ? ((dataWidget.ImPortedWidgetOldGuid != System.Guid.Empty) ? refreshItem.TimerSettings.FirstOrDefault(i => i.Id == dataWidget.ImPortedWidgetOldGuid && i.Mode != null) : null) : refreshItem.TimerSettings.FirstOrDefault(i => i.Id == dataWidget.Id && i.Mode != null);
                                    // Widget timerSettings null check.
                                    if (widgetTimer != null)
                                    {
                                        TimeSettings TimeSettings = new TimeSettings();
                                        // Unlike the dashboard branch, the schedule is picked by
                                        // comparing the stored Mode with the resource mode names,
                                        // not by which schedule object is non-null.
                                        TimeSettings.SelectedMode = widgetTimer.Mode.ToString();
                                        if (widgetTimer.Mode == ResourceWrapper.SchedularHourMode)
                                        {
                                            TimeSettings.Hours = widgetTimer.HourlySchedule.Hours;
                                            TimeSettings.Minutes = widgetTimer.HourlySchedule.Minutes;
                                            TimeSettings.Seconds = widgetTimer.HourlySchedule.Seconds;
                                            TimeSettings.SelectedHourMode = widgetTimer.HourlySchedule.SelectedHourMode;
                                            TimeSettings.SelectedValue = widgetTimer.HourlySchedule.SelectedHourValue;
                                        }
                                        else if (widgetTimer.Mode == ResourceWrapper.SchedularDailyMode)
                                        {
                                            TimeSettings.DayValue = widgetTimer.DailySchedule.Days;
                                        }
                                        else if (widgetTimer.Mode == ResourceWrapper.SchedularWeekMode)
                                        {
                                            TimeSettings.WeekValue = widgetTimer.WeeklySchedule.Week;
                                            TimeSettings.SelectedWeekDay = widgetTimer.WeeklySchedule.WeekDays;
                                            // Uses the same '1' to '7' day encoding as the
                                            // dashboard-wide weekly schedule.
                                            string weekDay = widgetTimer.WeeklySchedule.WeekDays;
                                            int dayIndex = 0;
                                            for (; dayIndex < weekDay.Length; dayIndex++)
                                            {
                                                switch (weekDay[dayIndex])
                                                {
                                                    case '1':
                                                        TimeSettings.IsSunday = true;
                                                        break;
                                                    case '2':
                                                        TimeSettings.IsMonday = true;
                                                        break;
                                                    case '3':
                                                        TimeSettings.IsTuesday = true;
                                                        break;
                                                    case '4':
                                                        TimeSettings.IsWednesday = true;
                                                        break;
                                                    case '5':
                                                        TimeSettings.IsThursday = true;
                                                        break;
                                                    case '6':
                                                        TimeSettings.IsFriday = true;
                                                        break;
                                                    case '7':
                                                        TimeSettings.IsSaturday = true;
                                                        break;
                                                }
                                            }
                                        }
                                        else if (widgetTimer.Mode == ResourceWrapper.SchedularMonthMode)
                                        {
                                            // Same day-32 convention as the dashboard branch,
                                            // except that DayMonthValue keeps the stored 32 and
                                            // the opposite scheduling flag keeps its default.
                                            if (widgetTimer.MonthlySchedule.Day == 32)
                                            {
                                                TimeSettings.LastDayMonthValue = widgetTimer.MonthlySchedule.Month;
                                                TimeSettings.DayMonthValue = widgetTimer.MonthlySchedule.Day;
                                                TimeSettings.DayScheduling = true;
                                            }
                                            else
                                            {
                                                TimeSettings.DayMonthValue = widgetTimer.MonthlySchedule.Day;
                                                TimeSettings.MonthValue = widgetTimer.MonthlySchedule.Month;
                                                TimeSettings.DailyScheduling = true;
                                            }
                                        }
                                        else if (widgetTimer.Mode == ResourceWrapper.SchedularYearMode)
                                        {
                                            // In this branch only the yearly schedule is checked
                                            // for null before it is read; without one, only
                                            // SelectedMode is set.
                                            if (widgetTimer.YearlySchedule != null)
                                            {
                                                TimeSettings.YearValue = widgetTimer.YearlySchedule.Year;
                                                TimeSettings.MonthText = getMonthString(widgetTimer.YearlySchedule.Month);
                                                TimeSettings.DayYearValue = widgetTimer.YearlySchedule.Day;
                                            }
                                        }
                                        // A widget with a usable timer is listed as selected,
                                        // carrying its own TimeSettings, with both timer parts
                                        // visible and a summary built from those settings.
                                        WidgetDetails wd = ((new WidgetDetails(dataWidget.ControlType, GetSubControlType(widget.Value), dataWidget.DisplayName, true, dataWidget.Name, dataWidget.Id, TimeSettings)));
                                        wd.IsTimerVisible = true;
                                        wd.IsTimerButtonVisible = true;
                                        // The summary is built from wd.TimerSettings, the settings
                                        // object handed to the WidgetDetails constructor.
                                        wd.TimerString = LoadDashboardTimerString(wd.TimerSettings);
                                        Dashboard.Widgets.Add(wd);
                                    }
                                    else
                                    {
                                        // A widget whose Id matches but whose timer has no Mode,
                                        // or has an empty old GUID, is listed unselected with
                                        // empty settings and only its timer button shown.
                                        WidgetDetails wd = ((new WidgetDetails(dataWidget.ControlType, GetSubControlType(widget.Value), dataWidget.DisplayName, false, dataWidget.Name, dataWidget.Id, new TimeSettings())));
                                        Dashboard.Widgets.Add(wd);
                                        wd.IsTimerButtonVisible = true;

                                    }
                                }
                                else
                                {
                                    // A widget with no matching timer gets the same unselected
                                    // entry, so every data control still appears in the list.
                                    WidgetDetails wd = ((new WidgetDetails(dataWidget.ControlType, GetSubControlType(widget.Value), dataWidget.DisplayName, false, dataWidget.Name, dataWidget.Id, new TimeSettings())));
                                    Dashboard.Widgets.Add(wd);
                                    wd.IsTimerButtonVisible = true;

                                }
                            }
                        }
                    }
                    // TraceData maps onto IsRowCount, and this happens only when auto refresh is
                    // on.
                    Dashboard.IsRowCount = refreshItem.TraceData;
                }
            }
        }

        /// <summary>
        /// Returns a new dictionary keyed like AddedControls, so callers can iterate or change it
        /// without affecting the report's own collection.
        /// </summary>
        public Dictionary<string, FrameworkElement> GetDashboardControls(DashboardDesigner dashboardDesigner)
        {
            // The designer's own controls are copied first, so they take priority over global
            // filter controls that share a key.
            var currentDashboardReport = new Dictionary<string, FrameworkElement>();
            foreach (var control in dashboardDesigner.CurrentDashboardReport.AddedControls)
            {
                currentDashboardReport.Add(control.Key, control.Value);
            }

            // Global filter controls are merged only when DashboardSettings exists and its
            // IgnoreGlobalFilter is false; a null DashboardSettings means only the dashboard's own
            // controls are returned.
            if(dashboardDesigner.CurrentDashboardReport.DashboardSettings != null && (!dashboardDesigner.CurrentDashboardReport.DashboardSettings.IgnoreGlobalFilter))
            {
                foreach (var control in GlobalFilterDashboardReport.AddedControls)
                {
                    // The key check keeps the dashboard's own control on a clash and avoids the
                    // ArgumentException that Dictionary.Add throws for a duplicate key.
                    if (!currentDashboardReport.ContainsKey(control.Key))
                    {
                        currentDashboardReport.Add(control.Key, control.Value);
                    }
                }
            }
            return currentDashboardReport;
        }
    }
}
