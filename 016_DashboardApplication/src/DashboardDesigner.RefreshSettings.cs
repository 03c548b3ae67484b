/*
 * Rewrites filter selections that carry dates in fixed machine formats into display text, rebuilds
 * WPF rich text from serialized label data, and turns the refresh-settings models edited in the
 * designer into the serializable dashboard nodes saved with the file. When
 * serializeRefreshSettings is called with no settings and the current report has not loaded its
 * refresh settings yet, it first tries to load them from a Settings file in the environment's
 * TempDir. It then marks the report as deserialized so that load happens once. The remaining
 * helpers work through the shared MainWindow and its view model: removing a widget's relational
 * report, toggling designer panels, deciding whether unsaved dashboards may close, decoding image
 * bytes and emptying the TempDB folder.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Engine;
using DashboardApplication.Helpers;
using System.Collections.ObjectModel;
using DashboardApplication.ChildWindows.ViewModel;
using System.Windows.Forms;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
using Syncfusion.Dashboard.Base.Data;
using System.Data.SQLite;
using System.Data.OleDb;
using SystemDataset = System.Data;
using DashboardApplication.ChildWindows;
using DashboardApplication.CustomControls;
using System.Xml.Linq;

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner : System.Windows.Controls.UserControl, IDisposable
    {
        #region Global variables


        #endregion

        #region Properties



        #endregion

        #region Private methods

        /// <summary>
        /// Set Current Culture Date for Standard Formats.
        /// </summary>
        /// <param name="selectedValues"></param>
        private static void SetCurrentCultureDateFormatforStdDateFormat(List<SelectedFilterValue> selectedValues)
        {
            // Converts each date in the filter lists of flagged values from the invariant form
            // yyyy-MM-dd HH:mm:ss into display text, in place. With DateFormat Standard the result
            // uses the current culture's short date pattern, so under en-US a value becomes
            // M/d/yyyy and the time is dropped. A null list, or one where no value has
            // IsStdDateTime set, is left untouched.
            if (selectedValues != null)
            {
                if (selectedValues.Any(i => i.IsStdDateTime))
                {
                    for (int value = 0; value < selectedValues.Count; value++)
                    {
                        if (selectedValues[value].DateFilterInfo != null)
                        {
                            // An empty format string makes ToString give the culture's general
                            // date and time form, so only Standard filters lose their time part.
                            var currentCulutureFormat = selectedValues[value].DateFilterInfo.DateFormat == DateTimeFormat.Standard ? System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern : string.Empty;
                            // The flag is read once, before the inner loop, because the loop
                            // clears it after the first converted entry; reading it per entry
                            // would leave every later entry of the same value in its invariant
                            // form.
                            bool isStdDateTime = selectedValues[value].IsStdDateTime;
                            for (int i = 0; i < selectedValues[value].DateFilterInfo.DateFilterList.Count; i++)
                            {
                                // The (Null) and (Blanks) placeholders are not dates and
                                // ParseExact would throw a FormatException on them, so they keep
                                // their text.
                                if (selectedValues[value].DateFilterInfo.DateFilterList[(i)] != "(Null)" && selectedValues[value].DateFilterInfo.DateFilterList[(i)] != "(Blanks)" && isStdDateTime)
                                {
                                    selectedValues[value].DateFilterInfo.DateFilterList[(i)] = DateTime.ParseExact(selectedValues[value].DateFilterInfo.DateFilterList[(i)], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None).ToString(currentCulutureFormat);
                                    // Clearing the flag makes a second call leave the already
                                    // converted text alone, which matters because that text no
                                    // longer matches the exact parse pattern.
                                    selectedValues[value].IsStdDateTime = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts filter dates sent in the yyyy-MM-ddTHH:mm:ss.fffZ form into the current
        /// culture's default date and time text. Unlike the standard overload, it also converts
        /// values whose DateFormat is anything other than DateTime, even when IsStdDateTime is
        /// false. Each converted entry uses the default ToString format rather than the short date
        /// pattern.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void SetCurrentCultureDateFormatforStdJSDateFormat(List<SelectedFilterValue> selectedValues)
        {
            if (selectedValues != null)
            {
                if (selectedValues.Any(i => i.IsStdDateTime) || selectedValues.Any(i => i.DateFilterInfo != null && i.DateFilterInfo.DateFormat != DateTimeFormat.DateTime))
                {
                    for (int value = 0; value < selectedValues.Count; value++)
                    {
                        if (selectedValues[value].DateFilterInfo != null)
                        {
                            // As in the other overload, the flag is captured before the loop so
                            // that clearing it does not stop the remaining entries from
                            // converting.
                            bool isStdDateTime = selectedValues[value].IsStdDateTime;
                            for (int i = 0; i < selectedValues[value].DateFilterInfo.DateFilterList.Count; i++)
                            {
                                // An entry converts when it is not a placeholder and either its
                                // value was flagged or its format is not DateTime; an unflagged
                                // value with DateTime format keeps its text.
                                if (selectedValues[value].DateFilterInfo.DateFilterList[(i)] != "(Null)" && selectedValues[value].DateFilterInfo.DateFilterList[(i)] != "(Blanks)" &&
                                    (isStdDateTime || selectedValues[value].DateFilterInfo.DateFormat != DateTimeFormat.DateTime))
                                {
                                    selectedValues[value].DateFilterInfo.DateFilterList[(i)] = DateTime.ParseExact(selectedValues[value].DateFilterInfo.DateFilterList[(i)], "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, DateTimeStyles.None).ToString();
                                    selectedValues[value].IsStdDateTime = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set Current Culture Date for Standard Formats.
        /// </summary>
        /// <param name="selectedValues"></param>
        private static void SetCurrentCultureDateFormatforStdDateFormat(ItemSelection selectedValues)
        {
            // Handles a single selection: when it is flagged, each selected item is parsed from
            // yyyy-MM-dd HH:mm:ss and rewritten in the culture's default ToString form. A null or
            // unflagged selection is left as it is.
            if (selectedValues != null && selectedValues.IsStdDateTime)
            {
                List<string> itemList = selectedValues.SelectedItems;
                for (int i = 0; i < itemList.Count; i++)
                {
                    // (Null) and All are selection placeholders, not dates, and would make
                    // ParseExact throw.
                    if (itemList[(i)] != "(Null)" && itemList[(i)] != "All")
                    {
                        itemList[(i)] = DateTime.ParseExact(itemList[(i)], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None).ToString();
                    }
                }
                // The flag is cleared once, after the loop, so a later call does not try to parse
                // the already converted items again.
                selectedValues.IsStdDateTime = false;
            }
        }

        /// <summary>
        /// Builds a FlowDocument from serialized rich text: one WPF Paragraph per serialized
        /// paragraph and one inline per run. Each run carries its font family, weight, style,
        /// underline, size and colors. The result is null when formatText is null or its paragraph
        /// list is empty, because the document is created only when at least one paragraph exists.
        /// </summary>
        private static FlowDocument DeserializeLabel(Syncfusion.Dashboard.Base.Serialization.FormattedText formatText)
        {
            FlowDocument document = null;
            if (formatText != null)
            {
                if (formatText.RichTextParagraphs != null && formatText.RichTextParagraphs.Count != 0)
                {
                    document = new FlowDocument();
                }
                foreach (Syncfusion.Dashboard.Base.Serialization.Paragraph p in formatText.RichTextParagraphs)
                {
                    System.Windows.Documents.Paragraph wpfParagraph = new System.Windows.Documents.Paragraph();
                    foreach (RichTextRun run in p.Runs)
                    {
                        Run textRun = new Run(run.Text);
                        // An empty font family is skipped, so the run inherits the family from its
                        // container.
                        if (!string.IsNullOrEmpty(run.FontFamily))
                        {
                            textRun.FontFamily = new FontFamily(run.FontFamily);
                        }
                        textRun.FontWeight = run.Bold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;
                        textRun.FontStyle = run.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
                        // A new empty collection, rather than leaving the property unset, gives
                        // the run no decoration even when its parent has one.
                        textRun.TextDecorations = run.Underline ? System.Windows.TextDecorations.Underline : new System.Windows.TextDecorationCollection();
                        textRun.FontSize = run.FontSize;
                        if (!string.IsNullOrEmpty(run.ForegroundColor))
                        {
                            // BrushConverter accepts named colors or hex strings such as #FF0000,
                            // and a color string converts to a SolidColorBrush.
                            textRun.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(run.ForegroundColor);
                        }
                        if (!string.IsNullOrEmpty(run.BackgroundColor))
                        {
                            textRun.Background = (SolidColorBrush)new BrushConverter().ConvertFromString(run.BackgroundColor);
                        }
                        // The stored alignment name must match a TextAlignment member such as
                        // Left, Right, Center or Justify, or Enum.Parse throws an
                        // ArgumentException.
                        if (p.TextAlignment != null)
                        {
                            wpfParagraph.TextAlignment = (System.Windows.TextAlignment)Enum.Parse(typeof(System.Windows.TextAlignment), p.TextAlignment);
                        }
                        // A run flagged as a hyperlink that has link data is wrapped in a
                        // Hyperlink, and the same styling is also applied to the Hyperlink
                        // element; other runs are added directly.
                        if (run.IsHyperlink && run.HyperlinkData != null)
                        {
                            Hyperlink hyperlink = new Hyperlink(textRun);
                            // TargetName packs the link data into one string: alias, URL, target,
                            // color and underline flag, in that order, separated by the U+007F
                            // character. For example, alias A, URL u, target t, color c and
                            // underline true give A, u, t, c and True joined by that character.
                            // Any reader must split on the same character and keep the same order.
                            hyperlink.TargetName = string.Format(CultureInfo.InvariantCulture, "{0}{3}{1}{3}{2}{3}{4}{3}{5}", run.HyperlinkData.Alias, run.HyperlinkData.NavigateUrl, run.HyperlinkData.Target, '\u007F', run.HyperlinkData.Color, run.HyperlinkData.IsUnderlined.ToString());
                            if (!string.IsNullOrEmpty(run.FontFamily))
                            {
                                hyperlink.FontFamily = new FontFamily(run.FontFamily);
                            }
                            hyperlink.FontWeight = run.Bold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;
                            hyperlink.FontStyle = run.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
                            hyperlink.TextDecorations = run.Underline ? System.Windows.TextDecorations.Underline : new System.Windows.TextDecorationCollection();
                            hyperlink.FontSize = run.FontSize;
                            if (!string.IsNullOrEmpty(run.ForegroundColor))
                            {
                                hyperlink.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(run.ForegroundColor);
                            }
                            if (!string.IsNullOrEmpty(run.BackgroundColor))
                            {
                                hyperlink.Background = (SolidColorBrush)new BrushConverter().ConvertFromString(run.BackgroundColor);
                            }
                            wpfParagraph.Inlines.Add(hyperlink);
                        }
                        else
                        {
                            wpfParagraph.Inlines.Add(textRun);
                        }

                    }
                    // Each finished paragraph is appended in source order, so the document keeps
                    // the serialized paragraph sequence.
                    document.Blocks.Add(wpfParagraph);
                }
            }
            return document;
        }

        /// <summary>
        /// Removes the widget's report from the relational report kept for its data source. Both
        /// view-model dictionaries must hold the data source key, the engine must be non-null and
        /// the report list must be non-empty. Otherwise, or when no report has the widget's
        /// ReportName, nothing changes.
        /// </summary>
        private void RemoveRelationalReport(DashboardItem dashboardItem)
        {
            if (MainWindow.ViewModel.RelationalDataManagerList != null && !string.IsNullOrEmpty(dashboardItem.DataSource) && MainWindow.ViewModel.RelationalDataManagerList.Keys.Contains(dashboardItem.DataSource) &&
                                       MainWindow.ViewModel.RelationalDashboardReportList.Count > 0 && MainWindow.ViewModel.RelationalDashboardReportList.ContainsKey(dashboardItem.DataSource))
            {
                RelationalEngine relationalEngine = MainWindow.ViewModel.RelationalDataManagerList[dashboardItem.DataSource];
                DashboardReport relationalDashboardReport = MainWindow.ViewModel.RelationalDashboardReportList[dashboardItem.DataSource];
                if (relationalEngine != null && relationalDashboardReport.Reports.Count > 0)
                {
                    RelationalReport relationalReports = relationalDashboardReport.Reports.FindReportByName(dashboardItem.ReportName);
                    if (relationalReports != null)
                    {
                        relationalDashboardReport.Reports.Remove(relationalReports);
                    }
                }
            }
        }

        /// <summary>
        /// Returns one serializable Dashboards node per settings entry that should be saved. When
        /// no settings are given and the current report has not yet loaded its refresh settings, it
        /// first tries to load them from TempDir so they reach MainWindow.DashboardRefreshSettings.
        /// That path still returns an empty list, because the conversion loop below runs only over
        /// the given settings.
        /// </summary>
        internal List<Syncfusion.Dashboard.Base.Serialization.DataSources.Dashboards> serializeRefreshSettings(ObservableCollection<RefreshSettingsInformation> _settings)
        {
            List<Syncfusion.Dashboard.Base.Serialization.DataSources.Dashboards> finalSettings = new List<Syncfusion.Dashboard.Base.Serialization.DataSources.Dashboards>();
            // noSettingsGiven is true when no settings are given. dashboardNotListed turns false
            // when the given settings already contain this dashboard, which is possible only when
            // noSettingsGiven is false.
            bool noSettingsGiven = _settings == null || (_settings != null && _settings.Count == 0);
            bool dashboardNotListed = true;
            if (!noSettingsGiven && _settings.Any(i => i.DashboardName.Equals(CurrentDashboardReport.DashboardDisplayName)))
                dashboardNotListed = false;
            if (noSettingsGiven && dashboardNotListed && !CurrentDashboardReport.IsRefreshSettingsDeserialized)
            {
                MainWindow mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;
                var refreshSettingFromTemporaryDir = new Syncfusion.Dashboard.Base.Serialization.Dashboard.SettingsWithTitle();
                // The settings file is found through the last path that TempDir lists: its
                // extension is reused for a file named Settings in the same folder, so a last
                // entry ending in .xml leads to TempDir\Settings.xml. Only if that file exists is
                // it deserialized; otherwise the empty SettingsWithTitle created above stays in
                // use.
                if (System.IO.Directory.Exists(this.EnvironmentFolder + "TempDir\\"))
                {
                    var fileEntries = Directory.GetFiles(this.EnvironmentFolder + "TempDir\\");
                    string[] filePathIndividualWords = null;
                    if (fileEntries.Length > 0)
                    {
                        filePathIndividualWords = fileEntries[fileEntries.Length - 1].Split(System.IO.Path.DirectorySeparatorChar);
                        string temporaryDirect = this.EnvironmentFolder + "TempDir\\Settings" + System.IO.Path.GetExtension(filePathIndividualWords[filePathIndividualWords.Length - 1]);
                        if (File.Exists(temporaryDirect))
                        {
                            refreshSettingFromTemporaryDir = mainWindow.DeserializeSettingsFile(temporaryDirect);
                        }
                    }
                }

                if (mainWindow != null)
                {
                    var settingsLoaded = false;
                    // A fresh entry named after the current dashboard receives the loaded values,
                    // and its ID is used to find the matching designer in the main window's
                    // collection.
                    var dashboardRefreshSettings = new RefreshSettingsInformation(this.CurrentDashboardReport.DashboardDisplayName);
                    var designer = mainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.Id == dashboardRefreshSettings.ID);
                    // Settings in the newer RefreshSettings list take priority; the older
                    // multi-tab SettingCollection is read only when the newer list is empty. Both
                    // branches set IsRefreshSettingsDeserialized, which keeps later calls from
                    // loading the temporary file again.
                    if (refreshSettingFromTemporaryDir.RefreshSettings.Count > 0 && !designer.CurrentDashboardReport.IsRefreshSettingsDeserialized)
                    {
                        if (dashboardRefreshSettings != null)
                        {
                            mainWindow.DeserializeNewRefreshSettings(refreshSettingFromTemporaryDir.RefreshSettings, designer.CurrentDashboardReport, dashboardRefreshSettings);
                            designer.CurrentDashboardReport.IsRefreshSettingsDeserialized = true;
                            settingsLoaded = true;
                        }
                    }
                    else if (!designer.CurrentDashboardReport.IsRefreshSettingsDeserialized && refreshSettingFromTemporaryDir.SettingCollection.Count > 0)
                    {
                        if (refreshSettingFromTemporaryDir.SettingCollection.Any(i => i.RefreshSetting != null))
                        {
                            // Only the first SettingCollection entry's RefreshSetting is passed
                            // on.
                            MainWindow.DeserializeOldMutiTabbedRefreshSettings(refreshSettingFromTemporaryDir.SettingCollection[0].RefreshSetting, designer.CurrentDashboardReport, dashboardRefreshSettings);
                            designer.CurrentDashboardReport.IsRefreshSettingsDeserialized = true;
                            settingsLoaded = true;
                        }
                    }
                    // The loaded entry is added to the main window's list only when something was
                    // loaded and the list is either empty or holds at least one entry for a
                    // different dashboard.
                    if (mainWindow.DashboardRefreshSettings != null)
                    {
                        if (mainWindow.DashboardRefreshSettings.Any(i => i.DashboardName != designer.CurrentDashboardReport.DashboardDisplayName) || mainWindow.DashboardRefreshSettings.Count == 0)
                        {
                            if (settingsLoaded)
                            {
                                mainWindow.DashboardRefreshSettings.Add(dashboardRefreshSettings);
                            }
                        }
                    }
                }
            }
            // Each given entry becomes a node with its name, ID and auto-refresh flag; its
            // live-data flag is stored as ClientCatching.
            if (_settings != null && _settings.Count > 0)
            {
                foreach (var item in _settings)
                {
                    Syncfusion.Dashboard.Base.Serialization.DataSources.Dashboards dashboardNode = new Syncfusion.Dashboard.Base.Serialization.DataSources.Dashboards();
                    dashboardNode.Name = item.Name;
                    dashboardNode.ID = item.ID;
                    dashboardNode.AutoRefresh = item.IsAutoRefresh;
                    dashboardNode.ClientCatching = item.IsLiveData;
                    // With auto refresh on, RefreshType records whether the schedule applies per
                    // dashboard or per widget, and TraceData stores the row-count flag.
                    if (dashboardNode.AutoRefresh)
                    {
                        if (item.IsDashboardBasis)
                            dashboardNode.RefreshType = RefreshType.Dashboard;
                        else
                        {
                            dashboardNode.RefreshType = RefreshType.Widget;
                        }
                        dashboardNode.TraceData = item.IsRowCount;
                        // Dashboard-basis refresh stores the names of the selected widgets and a
                        // single timer built from the entry's own TimeSettings.
                        if (item.IsDashboardBasis)
                        {
                            dashboardNode.Widgets = new ObservableCollection<string>();
                            if (item.Widgets != null && item.Widgets.Count > 0)
                            {
                                dashboardNode.Widgets.Clear();
                                foreach (var widgets in item.Widgets)
                                {
                                    if (widgets.IsSelected)
                                    {
                                        dashboardNode.Widgets.Add(widgets.ReportName);
                                    }
                                }
                            }
                            dashboardNode.TimerSettings = new List<Syncfusion.Dashboard.Base.Serialization.DataSources.Timer>();
                            var timerSettings = new Syncfusion.Dashboard.Base.Serialization.DataSources.Timer();
                            // Passing null for the widget works with GetModeForRefreshSettings
                            // because, for dashboard basis, it reads only the entry's
                            // TimeSettings.
                            timerSettings.Mode = GetModeForRefreshSettings(item, null);
                            // The mode strings are compared with localized resource values, so at
                            // most one schedule block is filled; a mode that matches none of them
                            // leaves the timer with only its Mode set.
                            if (item.TimeSettings.SelectedMode == ResourceWrapper.SchedularHourMode)
                            {
                                if (timerSettings.HourlySchedule == null)
                                    timerSettings.HourlySchedule = new HourlySchedule();
                                timerSettings.HourlySchedule.Hours = item.TimeSettings.Hours;
                                timerSettings.HourlySchedule.Minutes = item.TimeSettings.Minutes;
                                timerSettings.HourlySchedule.Seconds = item.TimeSettings.Seconds;
                                timerSettings.HourlySchedule.SelectedHourMode = item.TimeSettings.SelectedHourMode;
                                timerSettings.HourlySchedule.SelectedHourValue = item.TimeSettings.SelectedValue;
                            }
                            else if (item.TimeSettings.SelectedMode == ResourceWrapper.SchedularDailyMode)
                            {
                                if (timerSettings.DailySchedule == null)
                                    timerSettings.DailySchedule = new DailySchedule();
                                timerSettings.DailySchedule.Days = item.TimeSettings.DayValue;
                            }
                            else if (item.TimeSettings.SelectedMode == ResourceWrapper.SchedularWeekMode)
                            {
                                if (timerSettings.WeeklySchedule == null)
                                    timerSettings.WeeklySchedule = new WeeklySchedule();
                                timerSettings.WeeklySchedule.Week = item.TimeSettings.WeekValue;
                                // Each checked weekday appends its digit, Sunday 1 through
                                // Saturday 7, because += on a string concatenates the integer's
                                // text. With Monday, Wednesday and Friday checked the result is
                                // 246; with no day checked it stays empty.
                                var weekString = string.Empty;
                                if (item.TimeSettings.IsSunday)
                                {
                                    weekString += 1;
                                }
                                if (item.TimeSettings.IsMonday)
                                {
                                    weekString += 2;
                                }
                                if (item.TimeSettings.IsTuesday)
                                {
                                    weekString += 3;
                                }
                                if (item.TimeSettings.IsWednesday)
                                {
                                    weekString += 4;
                                }
                                if (item.TimeSettings.IsThursday)
                                {
                                    weekString += 5;
                                }
                                if (item.TimeSettings.IsFriday)
                                {
                                    weekString += 6;
                                }
                                if (item.TimeSettings.IsSaturday)
                                {
                                    weekString += 7;
                                }
                                timerSettings.WeeklySchedule.WeekDays = weekString;

                            }
                            else if (item.TimeSettings.SelectedMode == ResourceWrapper.SchedularMonthMode)
                            {
                                if (timerSettings.MonthlySchedule == null)
                                    timerSettings.MonthlySchedule = new MonthlySchedule();

                                // DailyScheduling stores the chosen day and month interval.
                                // Otherwise Day is set to 32, a value no calendar day can take,
                                // which marks the last-day-of-month choice and pairs it with
                                // LastDayMonthValue.
                                if (item.TimeSettings.DailyScheduling)
                                {
                                    timerSettings.MonthlySchedule.Day = item.TimeSettings.DayMonthValue;
                                    timerSettings.MonthlySchedule.Month = item.TimeSettings.MonthValue;
                                }
                                else
                                {
                                    timerSettings.MonthlySchedule.Day = 32;
                                    timerSettings.MonthlySchedule.Month = item.TimeSettings.LastDayMonthValue;
                                }


                            }
                            else if (item.TimeSettings.SelectedMode == ResourceWrapper.SchedularYearMode)
                            {
                                if (timerSettings.YearlySchedule == null)
                                    timerSettings.YearlySchedule = new YearlySchedule();
                                timerSettings.YearlySchedule.Day = item.TimeSettings.DayYearValue;
                                // The month arrives as localized display text and is turned into 1
                                // through 12 by GetMonthValue.
                                timerSettings.YearlySchedule.Month = GetMonthValue(item.TimeSettings.MonthText);
                                timerSettings.YearlySchedule.Year = item.TimeSettings.YearValue;
                            }
                            dashboardNode.TimerSettings.Add(timerSettings);
                            finalSettings.Add(dashboardNode);
                        }
                        else
                        {
                            // Widget-basis refresh stores one timer per widget that has its own
                            // TimerSettings, tagged with the widget's name and ID; widgets without
                            // timer settings are left out. An entry whose widgets all lack
                            // settings still yields a node, with an empty timer list.
                            dashboardNode.TimerSettings = new List<Syncfusion.Dashboard.Base.Serialization.DataSources.Timer>();
                            foreach (var widget in item.Widgets)
                            {
                                if (widget.TimerSettings != null)
                                {
                                    var dashboardWidget = new Syncfusion.Dashboard.Base.Serialization.DataSources.Timer();
                                    dashboardWidget.Type = RefreshType.Widget;
                                    dashboardWidget.Name = widget.ReportName;
                                    dashboardWidget.Id = widget.ID;
                                    // The mode comes from the widget's own TimerSettings because
                                    // IsDashboardBasis is false on this path.
                                    dashboardWidget.Mode = GetModeForRefreshSettings(item, widget);
                                    if (widget.TimerSettings.SelectedMode == ResourceWrapper.SchedularHourMode)
                                    {
                                        if (dashboardWidget.HourlySchedule == null)
                                            dashboardWidget.HourlySchedule = new HourlySchedule();
                                        dashboardWidget.HourlySchedule.Hours = widget.TimerSettings.Hours;
                                        dashboardWidget.HourlySchedule.Minutes = widget.TimerSettings.Minutes;
                                        dashboardWidget.HourlySchedule.Seconds = widget.TimerSettings.Seconds;
                                        dashboardWidget.HourlySchedule.SelectedHourMode = widget.TimerSettings.SelectedHourMode;
                                        dashboardWidget.HourlySchedule.SelectedHourValue = widget.TimerSettings.SelectedValue;
                                    }
                                    else if (widget.TimerSettings.SelectedMode == ResourceWrapper.SchedularDailyMode)
                                    {
                                        if (dashboardWidget.DailySchedule == null)
                                            dashboardWidget.DailySchedule = new DailySchedule();
                                        dashboardWidget.DailySchedule.Days = widget.TimerSettings.DayValue;
                                    }
                                    else if (widget.TimerSettings.SelectedMode == ResourceWrapper.SchedularWeekMode)
                                    {
                                        if (dashboardWidget.WeeklySchedule == null)
                                            dashboardWidget.WeeklySchedule = new WeeklySchedule();
                                        dashboardWidget.WeeklySchedule.Week = widget.TimerSettings.WeekValue;
                                        var weekString = string.Empty;
                                        // Same weekday digit encoding as the dashboard timer:
                                        // Sunday 1 to Saturday 7, concatenated in week order.
                                        if (widget.TimerSettings.IsSunday)
                                        {
                                            weekString += 1;
                                        }
                                        if (widget.TimerSettings.IsMonday)
                                        {
                                            weekString += 2;
                                        }
                                        if (widget.TimerSettings.IsTuesday)
                                        {
                                            weekString += 3;
                                        }
                                        if (widget.TimerSettings.IsWednesday)
                                        {
                                            weekString += 4;
                                        }
                                        if (widget.TimerSettings.IsThursday)
                                        {
                                            weekString += 5;
                                        }
                                        if (widget.TimerSettings.IsFriday)
                                        {
                                            weekString += 6;
                                        }
                                        if (widget.TimerSettings.IsSaturday)
                                        {
                                            weekString += 7;
                                        }
                                        dashboardWidget.WeeklySchedule.WeekDays = weekString;

                                    }
                                    else if (widget.TimerSettings.SelectedMode == ResourceWrapper.SchedularMonthMode)
                                    {
                                        if (dashboardWidget.MonthlySchedule == null)
                                            dashboardWidget.MonthlySchedule = new MonthlySchedule();

                                        if (widget.TimerSettings.DailyScheduling)
                                        {
                                            dashboardWidget.MonthlySchedule.Day = widget.TimerSettings.DayMonthValue;
                                            dashboardWidget.MonthlySchedule.Month = widget.TimerSettings.MonthValue;
                                        }
                                        else
                                        {
                                            // 32 marks the last-day-of-month choice, as in the
                                            // dashboard branch.
                                            dashboardWidget.MonthlySchedule.Day = 32;
                                            dashboardWidget.MonthlySchedule.Month = widget.TimerSettings.LastDayMonthValue;
                                        }


                                    }
                                    else if (widget.TimerSettings.SelectedMode == ResourceWrapper.SchedularYearMode)
                                    {
                                        if (dashboardWidget.YearlySchedule == null)
                                            dashboardWidget.YearlySchedule = new YearlySchedule();
                                        dashboardWidget.YearlySchedule.Day = widget.TimerSettings.DayYearValue;
                                        dashboardWidget.YearlySchedule.Month = GetMonthValue(widget.TimerSettings.MonthText);
                                        dashboardWidget.YearlySchedule.Year = widget.TimerSettings.YearValue;
                                    }
                                    dashboardNode.TimerSettings.Add(dashboardWidget);
                                }
                            }
                            finalSettings.Add(dashboardNode);
                        }
                    }
                    else
                    {
                        // With auto refresh off, the node is kept only when live data is also off;
                        // an entry with live data but no auto refresh produces no node.
                        if (!dashboardNode.ClientCatching)
                        {
                            finalSettings.Add(dashboardNode);
                        }
                    }
                }
            }
            return finalSettings;
        }

        #region Refresh Settings Serialization

        /// <summary>
        /// Takes the schedule mode string from the entry's TimeSettings for dashboard-basis refresh
        /// and from the widget's TimerSettings otherwise; the widget argument is read only in the
        /// second case.
        /// </summary>
        private static string GetModeForRefreshSettings(RefreshSettingsInformation dashboardRefreshSetting, WidgetDetails _widget)
        {
            string mode = string.Empty;
            if (dashboardRefreshSetting.IsDashboardBasis)
            {
                mode = dashboardRefreshSetting.TimeSettings.SelectedMode;
            }
            else
            {
                mode = _widget.TimerSettings.SelectedMode;
            }

            return mode;
        }

        /// <summary>
        /// Maps a localized month name from the resource strings to 1 through 12 by exact,
        /// case-sensitive string comparison. Text that matches none, including null, returns 1, the
        /// same as January.
        /// </summary>
        internal static int GetMonthValue(string _month)
        {
            int monthValue = 1;
            if (_month == ResourceWrapper.AgentSchedulerJanuaryText)
                monthValue = 1;
            else if (_month == ResourceWrapper.AgentSchedulerFebruaryText)
                monthValue = 2;
            else if (_month == ResourceWrapper.AgentSchedulerMarchText)
                monthValue = 3;
            else if (_month == ResourceWrapper.AgentSchedulerAprilText)
                monthValue = 4;
            else if (_month == ResourceWrapper.AgentSchedulerMayText)
                monthValue = 5;
            else if (_month == ResourceWrapper.AgentSchedulerJuneText)
                monthValue = 6;
            else if (_month == ResourceWrapper.AgentSchedulerJulyText)
                monthValue = 7;
            else if (_month == ResourceWrapper.AgentSchedulerAugustText)
                monthValue = 8;
            else if (_month == ResourceWrapper.AgentSchedulerSeptemberText)
                monthValue = 9;
            else if (_month == ResourceWrapper.AgentSchedulerOctoberText)
                monthValue = 10;
            else if (_month == ResourceWrapper.AgentSchedulerNovemberText)
                monthValue = 11;
            else if (_month == ResourceWrapper.AgentSchedulerDecemberText)
                monthValue = 12;

            return monthValue;
        }

        #endregion

        /// <summary>
        /// Writes the flag straight to the designer tab's controls container, enabling or disabling
        /// it.
        /// </summary>
        internal void ShowControlsContainer(bool IsVisible)
        {
            MainWindow.DesignerTab.ControlsContainer.IsControlsContainerEnabled = IsVisible;
        }

        /// <summary>
        /// Flips the reports container between enabled and disabled on each call, so two calls
        /// restore the original state.
        /// </summary>
        internal void ShowReportsContainer()
        {
            MainWindow.DesignerTab.ControlsContainer.IsReportsContainerEnabled = !MainWindow.DesignerTab.ControlsContainer.IsReportsContainerEnabled;
        }

        /// <summary>
        /// Returns whether closing may go ahead, and nothing is saved unless some open designer has
        /// unsaved changes. A dashboard stored under the environment's DashboardReports folder is
        /// saved without asking. Any other is saved only after the user answers Yes to a
        /// Yes/No/Cancel prompt, and No closes without saving.
        /// </summary>
        internal bool CanClose()
        {
            if (this.MainWindow.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport != null && i.CurrentDashboardReport.IsDirty))
            {
                if (!string.IsNullOrEmpty(CurrentDashboardReport.FilePath) && CurrentDashboardReport.FilePath.Contains(this.EnvironmentFolder + FileAndDirectoryConstants.DashboardReports))
                {
                    this.SerializeDashboard(true);
                }
                else
                    if (this.MainWindow.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.IsDirty))
                    {
                        // The prompt names the package, or the untitled text when no package name
                        // is set, followed by .sydx. The answer is stored in the main window's
                        // resultWhileSaving.
                        var result = AlertBox.Show(ResourceWrapper.DashboardDesignerAlertBoxMessageSaveChanges + " " + (String.IsNullOrEmpty(MainWindow.PackageName) ? ResourceWrapper.DashboardDesignerUntitledDashboard : MainWindow.PackageName) + ".sydx?",
                            MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.None);
                        this.MainWindow.resultWhileSaving = result;
                        // Cancel clears IsQuit, sets IsCancel and returns false, so the caller
                        // does not close.
                        if (result == MessageBoxResult.Cancel)
                        {
                            this.MainWindow.IsQuit = false;
                            this.MainWindow.IsCancel = true;
                            return false;
                        }
                        else if (result == MessageBoxResult.Yes)
                        {
                            this.SerializeDashboard(true);
                        }
                        // An IsCancel left set from an earlier cancelled prompt is reset once the
                        // user has answered Yes or No.
                        if (this.MainWindow.IsCancel)
                        {
                            this.MainWindow.IsCancel = false;
                        }
                    }
            }
            return true;
        }

        /// <summary>
        /// Decodes image bytes into a BitmapImage. BitmapCacheOption.OnLoad makes EndInit read the
        /// whole stream into memory, which is needed because the using block disposes the stream as
        /// soon as the method returns.
        /// </summary>
        internal static BitmapImage ImageFromBuffer(Byte[] bytes)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                return image;
            }
        }

        /// <summary>
        /// Deletes every file directly inside the environment's TempDB folder; subfolders are not
        /// touched and a missing folder is ignored.
        /// </summary>
        internal void ClearTempDirectorySQLLite()
        {
            string clearTempFile = this.EnvironmentFolder + "TempDB\\";
            if (System.IO.Directory.Exists(clearTempFile))
            {
                // Forcing a collection and waiting for finalizers lets unreferenced objects that
                // still hold files in this folder release them before deletion; File.Delete throws
                // an IOException on a file that is still open.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Array.ForEach(Directory.GetFiles(clearTempFile), File.Delete);
            }
        }

        #endregion


    }

}
