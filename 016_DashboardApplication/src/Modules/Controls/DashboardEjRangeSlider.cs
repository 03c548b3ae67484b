/*
 * Shows a numeric, date or year filter slider inside an embedded Chromium browser and turns the
 * user's pick back into dashboard filter values. When the data engine reports new active columns,
 * DataBind works out Minimum and Maximum from the first column element. It gets them from the
 * engine's max/min query or, for SSAS Tabular, from the bound table. ResetInitialSelectionFilter
 * then decides whether an earlier selection still fits those bounds. GenerateControlString turns
 * the settings into JSON, wraps them in an HTML page, writes the page to a file and returns its
 * path. The page reports picks as console messages tagged "#RangeValues#", which
 * OnConsoleMessageChanged parses on the UI dispatcher into SelectedValues, SelectedFilterInfo,
 * Start and End.
 */
#region Namespaces
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using DataTable = System.Data.DataTable;
using DashboardApplication.CustomControls;
using System.Collections.Generic;
using System.IO;

using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.DataConnection.ViewModel;
using Syncfusion.Dashboard.JavaScript;
using Syncfusion.Dashboard.Base.Serialization;
using System.Web.Script.Serialization;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Base.Filter;
using System.Data;
using Syncfusion.Dashboard.Base.Report;
using System.Text;
using Syncfusion.Dashboard.Base.Engine;
using DashboardApplication.Modules.Controls.Themes;
using DashboardApplication.DesignLayout;
using CefSharp;
using DashboardApplication.Localization;
using System.Diagnostics.CodeAnalysis;
using NumberFormat = Syncfusion.Dashboard.Base.Data.NumberFormat;
#endregion

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Range slider filter widget rendered in the embedded browser.
    /// </summary>
    public class DashboardEjRangeSlider : DashboardDataControl
    {
        #region Fields
        /// <summary>
        /// Unique name of the column seen at the last ResetInitialSelectionFilter. That method
        /// compares it with the current first column to tell whether the bound column changed, so a
        /// stored selection is kept only for the same column. GetRangeSlider declares a local of
        /// the same name, which hides this field there.
        /// </summary>
        internal string ColumnName;
        /// <summary>
        /// Date format of the bound column from the last ResetInitialSelectionFilter. For date
        /// columns a stored selection survives rebinding only while this matches the column's
        /// current format, and it also picks the numeric or the date comparison path.
        /// </summary>
        internal DateTimeFormat CurrentDateFormat;
        /// <summary>
        /// Backing field for IsRendered; its setter raises a change notification on every
        /// assignment.
        /// </summary>
        private bool isRendered;
        /// <summary>
        /// Backing field for IsDate. DataBind and SetStandardDateFormatForCurrentCultureDateFormat
        /// set it. GetRangeSlider passes it to the page's renderRangeSlider call as a lower-case
        /// true or false.
        /// </summary>
        private bool _isDate;
        /// <summary>
        /// Page prefix up to the open head element; GetHtmlString appends the style and script
        /// tags, closes head, and adds the body after it. The inline script defines
        /// window.destroyAll, which destroys the page's widgets, unbinds their events and replaces
        /// the body content, ignoring errors raised while destroying.
        /// </summary>
        private const string BeforeHeadHtml = "<!-- saved from url=(0014)about:internet -->\n<!DOCTYPE html>\n<html xmlns=\"http://www.w3.org/1999/xhtml\" style='width:100%; height:100%;'>\n<head>\n<script>window.destroyAll = function(){try{ej.widget.destroyAll($('.e-js').off());}catch(e){} $(document.body).html('-'); CollectGarbage(); }; </script>";
        #endregion

        #region construction
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardEjRangeSlider"/> class. 
        /// </summary>
        public DashboardEjRangeSlider()
        {
            // Loaded writes the HTML page once the browser part exists, and SizeChanged keeps the
            // browser sized to its container. Dispose detaches both handlers.
            this.Loaded += DashboardEjRangeSlider_Loaded;
            this.SizeChanged += DashboardEjRangeSlider_SizeChanged;
            this.IsInControlDesign = false;
            this.ControlType = ControlTypeConstants.EjRangeSlider;
            // A new slider acts as a master filter; ResetProperties puts this value back.
            this.IsMasterFilter = true;

        }

        #endregion

        #region Properties

        #region Dependency Properties
        /// <summary>
        /// Sets and gets the property is range widget.
        /// </summary>
        public static readonly DependencyProperty IsRangeTypeProperty = DependencyProperty.Register(
            "IsRangeType",
            typeof(bool),
            typeof(DashboardEjRangeSlider),
            new PropertyMetadata(true, (obj, args) =>
            {
                // Runs only when the effective value changes, so the two-way sync with SliderType
                // below settles after one round trip instead of looping.
                var slider = obj as DashboardEjRangeSlider;
                if (slider != null)
                {
                    slider.IsDirty = true;
                    // Records the old and new value under the property name so the change can be
                    // undone.
                    if (args.NewValue != null && args.OldValue != null)
                        slider.AddToUndoStack(slider, IsRangeTypeProperty.Name, args.OldValue, args.NewValue);
                    // Mirrors the flag into SliderType: true gives Range, false gives Slider.
                    // SliderType's own callback then clears the stored filter if the type really
                    // changed and refreshes the control.
                    slider.SliderType = (bool)args.NewValue ? SlideType.Range : SlideType.Slider;
                }
            }));

        /// <summary>
        /// Sets and gets the property is in filter zone.
        /// </summary>
        public static readonly DependencyProperty IsInFilterZoneProperty = DependencyProperty.Register(
            "IsInFilterZone",
            typeof(bool),
            typeof(DashboardEjRangeSlider),
            new PropertyMetadata(true));

        /// <summary>
        /// Sets and gets the property is new range slider.
        /// </summary>
        public static readonly DependencyProperty IsNewDashboardEjRangeSliderProperty = DependencyProperty.Register(
            "IsNewDashboardEjRangeSlider",
            typeof(bool),
            typeof(DashboardEjFilterComboBox),
            new PropertyMetadata(true));



        /// <summary>
        /// Sets and gets the property  orientation of the slider.
        /// </summary>
        public static readonly DependencyProperty SliderOrientationProperty = DependencyProperty.Register(
            "SliderOrientation",
            typeof(Orientation),
            typeof(DashboardEjRangeSlider),
            new PropertyMetadata(default(Orientation), (obj, args) =>
            {
                // Orientation changes mark the control dirty, record an undo entry and refresh it.
                // ResetProperties also assigns this property.
                var slider = obj as DashboardEjRangeSlider;
                if (slider != null)
                {
                    slider.IsDirty = true;
                    if (args.NewValue != null && args.OldValue != null)
                        slider.AddToUndoStack(slider, SliderOrientationProperty.Name, args.OldValue, args.NewValue);

                    slider.Refresh();
                }
            }));

        /// <summary>
        /// Sets and gets the property  slider type.
        /// </summary>
        public static readonly DependencyProperty SliderTypeProperty = DependencyProperty.Register(
            "SliderType",
            typeof(SlideType),
            typeof(DashboardEjRangeSlider),
            new PropertyMetadata(SlideType.Range, (obj, args) =>
            {
                var slider = obj as DashboardEjRangeSlider;
                if (slider != null)
                {
                    // Keeps IsRangeType in step with the type. Because that callback fires only on
                    // a real change, setting SliderType directly does not bounce back and forth.
                    slider.SetValue(IsRangeTypeProperty, (SlideType)args.NewValue == SlideType.Range);
                    slider.IsDirty = true;

                    // A range filter stores two values and a single slider stores one. A stored
                    // filter of the other shape would be indexed wrongly by GetRangeSlider, so it
                    // is dropped whenever the type changes.
                    if ((SlideType)args.NewValue != (SlideType)args.OldValue)
                        slider.SelectedFilterInfo = null;

                    slider.Refresh();
                }
            }));

        /// <summary>
        /// Sets and gets the property  start of range.
        /// </summary>
        public static readonly DependencyProperty StartRangeProperty = DependencyProperty.Register(
            "Start",
            typeof(string),
            typeof(DashboardEjRangeSlider),
            new PropertyMetadata("0", (obj, args) =>
            {
                // Start is held as a string because it may carry a number, a year or a short date.
                // Changing it only marks the control dirty and does not refresh it.
                var slider = obj as DashboardEjRangeSlider;
                if (slider != null)
                {
                    slider.IsDirty = true;
                }
            }));

        /// <summary>
        /// Sets and gets the property  end of the range.
        /// </summary>
        public static readonly DependencyProperty EndRangeProperty = DependencyProperty.Register(
            "End",
            typeof(string),
            typeof(DashboardEjRangeSlider),
            new PropertyMetadata("0", (obj, args) =>
            {
                // Like Start, End is a string that may be a number, a year or a short date. For a
                // single slider, End holds the only value and Start is left empty.
                var slider = obj as DashboardEjRangeSlider;
                if (slider != null)
                {
                    slider.IsDirty = true;
                }
            }));

        /// <summary>
        /// Sets and gets the Is Cross Datasource Change Filter
        /// </summary>
        public static readonly DependencyProperty IsCrossDataSourceFilterProperty = DependencyProperty.Register(
            "IsCrossDataSourceFilter",
            typeof(bool),
            typeof(DashboardEjRangeSlider),
            new PropertyMetadata(true, (obj, args) =>
            {
                // Marks the control dirty when cross data source filtering is turned on or off.
                // ResetProperties sets it back to false.
                var rangeSlider = obj as DashboardEjRangeSlider;
                if (rangeSlider != null)
                {
                    rangeSlider.IsDirty = true;
                }
            }));

        /// <summary>
        /// Sets and gets the property selected value of the range slider.
        /// </summary>
        public static readonly DependencyProperty SelectedValuesProperty = DependencyProperty.Register(
            "SelectedValues",
            typeof(ItemSelection),
            typeof(DashboardEjRangeSlider),
            new PropertyMetadata());

        /// <summary>
        /// Sets and gets the selected filter info dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedFilterInfoProperty = DependencyProperty.Register(
            "SelectedFilterInfo",
            typeof(List<SelectedFilterValue>),
            typeof(DashboardEjRangeSlider),
            new PropertyMetadata());

        #endregion

        /// <summary>
        /// Sets and gets the minimum value of the slider.
        /// </summary>
        public string Minimum { get; set; }

        /// <summary>
        /// Sets and gets the maximum value of the slider.
        /// </summary>
        public string Maximum { get; set; }

        /// <summary>
        /// Sets and gets the control width.
        /// </summary>
        public double ControlWidth { get; set; }

        /// <summary>
        /// Sets and gets the control height.
        /// </summary>
        public double ControlHeight { get; set; }

        /// <summary>
        /// Sets and gets whether the bound column is a date.
        /// </summary>
        public bool IsDate
        {
            // Only a plain backing field, with no change notification, unlike IsRendered.
            get { return _isDate; }
            set { _isDate = value; }
        }

        /// <summary>
        /// Sets and gets whether the control is rendered.
        /// </summary>
        public bool IsRendered
        {
            get { return isRendered; }
            set
            {
                isRendered = value;
                // Raises the notification whenever IsRendered is set, even if the value is
                // unchanged.
                OnPropertyChanged("IsRendered");
            }
        }

        /// <summary>
        /// Sets and gets the is range type property.
        /// </summary>
        public bool IsRangeType
        {
            get { return (bool)GetValue(IsRangeTypeProperty); }
            set { SetValue(IsRangeTypeProperty, value); }
        }

        /// <summary>
        /// Sets and gets the property is in filter zone.
        /// </summary>
        public bool IsInFilterZone
        {
            get { return (bool)this.GetValue(IsInFilterZoneProperty); }
            set { this.SetValue(IsInFilterZoneProperty, value); }
        }

        /// <summary>
        /// Sets and gets the property property is new ej range slider.
        /// </summary>
        public bool IsNewDashboardEjRangeSlider
        {
            get { return (bool)GetValue(IsNewDashboardEjRangeSliderProperty); }
            set { SetValue(IsNewDashboardEjRangeSliderProperty, value); }
        }

        /// <summary>
        /// Sets and gets the property  orientation of the slider.
        /// </summary>
        public Orientation SliderOrientation
        {
            get { return (Orientation)this.GetValue(SliderOrientationProperty); }
            set { this.SetValue(SliderOrientationProperty, value); }
        }

        /// <summary>
        /// Sets and gets the property  slider type.
        /// </summary>
        public SlideType SliderType
        {
            get { return (SlideType)this.GetValue(SliderTypeProperty); }
            set { this.SetValue(SliderTypeProperty, value); }
        }

        /// <summary>
        /// Sets and gets the property  start of range.
        /// </summary>
        public string Start
        {
            get { return (string)this.GetValue(StartRangeProperty); }
            set { this.SetValue(StartRangeProperty, value); }
        }

        /// <summary>
        /// Sets and gets the property  end of the range.
        /// </summary>
        public string End
        {
            get { return (string)this.GetValue(EndRangeProperty); }
            set { this.SetValue(EndRangeProperty, value); }
        }

        /// <summary>
        /// Sets and gets the Is Cross Datasource Change Filter
        /// </summary>
        public bool IsCrossDataSourceFilter
        {
            get { return (bool)this.GetValue(IsCrossDataSourceFilterProperty); }
            set { this.SetValue(IsCrossDataSourceFilterProperty, value); }
        }

        /// <summary>
        /// Sets and gets the selected values of the range slider.
        /// </summary>
        public ItemSelection SelectedValues
        {
            get { return (ItemSelection)this.GetValue(SelectedValuesProperty); }
            set { this.SetValue(SelectedValuesProperty, value); }
        }

        /// <summary>
        /// Sets and gets the selected filter info.
        /// </summary>
        public List<SelectedFilterValue> SelectedFilterInfo
        {
            get { return (List<SelectedFilterValue>)this.GetValue(SelectedFilterInfoProperty); }
            set { this.SetValue(SelectedFilterInfoProperty, value); }
        }


        /// <summary>
        /// sets Is Date and format for Sql.
        /// </summary>
        public void SetStandardDateFormatForCurrentCultureDateFormat(SchemaInfo columnInfo)
        {
            // A null column leaves IsDate and the stored filter as they are.
            if (columnInfo == null)
            {
                return;
            }
            // Covers the broader set of SQL date type names. DataBind uses a narrower test that
            // also needs a particular DateTimeFormat.
            IsDate = columnInfo.DataType == "date" || columnInfo.DataType == "DateTime"
                     || columnInfo.DataType == "datetime2" ||
                     columnInfo.DataType == "datetimeoffset"
                     || columnInfo.DataType == "datetime";

            // Only a stored selection on a date column with the MonthDate format is rewritten;
            // every other case returns here.
            if (SelectedFilterInfo == null || (SelectedFilterInfo.Count <= 0 || !IsDate
                || columnInfo.DateTimeFormat !=
                    DateTimeFormat.MonthDate))
                return;

            // Rewrites each entry of the first stored filter in place, from the fixed
            // year-month-day hour:minute:second form to the current culture's short date. This is
            // the form the slider bounds and the date comparison in ResetInitialSelectionFilter
            // use. An entry not in exactly that form makes ParseExact throw FormatException.
            for (int i = 0; i < SelectedFilterInfo[0].DateFilterInfo.DateFilterList.Count; i++)
            {
                SelectedFilterInfo[0].DateFilterInfo.DateFilterList[i] =
                    DateTime.ParseExact(SelectedFilterInfo[0].DateFilterInfo.DateFilterList[i],
                        "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture).ToShortDateString();
            }
        }


        #region overrides
        /// <summary>
        /// Clear the Filter
        /// </summary>
        public override void ClearFilter()
        {
            // Drops the stored selection, then refreshes so the slider is drawn again at its full
            // span.
            this.SelectedFilterInfo = null;
            this.Refresh();
        }

        /// <summary>
        ///  On IsMaster Changed
        /// </summary>
        /// <param name="changedValue">Ismaster status</param>
        public override void OnIsMasterChanged(bool changedValue)
        {
            // When the control stops being a master filter its selection is cleared; when it
            // becomes one it is only refreshed. The base class is notified after either step.
            if (!changedValue)
            {
                this.ClearFilter();
            }
            else
            {
                this.Refresh();
            }
            base.OnIsMasterChanged(changedValue);
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>Data Control</returns>
        public override IDashboardItem Clone()
        {
            // The clone shares the same SelectedFilterInfo list and ActionCollection objects as
            // the original. Slider type, Start, End and bounds are not copied, so the clone starts
            // with the registered defaults, for example a Range type.
            return new DashboardEjRangeSlider()
            {
                DataEngine = DataEngine,
                CurrentDashboardReport = CurrentDashboardReport,
                IgnoreMasterFilter = IgnoreMasterFilter,
                IsInFilterZone = IsInFilterZone,
                IsMasterFilter = IsMasterFilter,
                SelectedFilterInfo = SelectedFilterInfo,
                SliderOrientation = SliderOrientation,
                ActionCollection = ActionCollection
            };
        }

        /// <summary>
        /// Reset the Properties
        /// </summary>
        public override void ResetProperties()
        {
            // IsReset brackets the property resets below and is set back to false before
            // orientation is reassigned and the control refreshed.
            this.IsReset = true;
            this.IgnoreMasterFilter = false;
            this.IsMasterFilter = true;
            this.IsCrossDataSourceFilter = false;

            // Setting IsRangeType to true drives SliderType to Range through its callback. If the
            // type was Slider, that also clears the stored filter.
            this.IsRangeType = true;
            this.IsReset = false;
            this.SliderOrientation = this.SliderOrientation;
            this.Refresh();
        }

        /// <summary>
        /// This will trigger for every context change
        /// </summary>
        /// <param name="sender">args sender</param>
        /// <param name="args">Engine Data Source Changed Event Args</param>
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // Sender is expected to be the DashboardReport whose active columns changed. Blending
            // details supply the data source names joined to the active report when an engine
            // exists.
            DashboardReport dashboardReport = sender as DashboardReport;
            var selectedDataSources = new List<string>();
            if (DataEngine != null)
            {
                var blendingDetails = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(dashboardReport.ActiveReport);
                selectedDataSources = blendingDetails.Item1;
            }

            if (args != null && dashboardReport.ActiveReport != null)
            {
                // Ignores the change when this slider has no report Tag, when blended sources
                // exist but do not include the active report's source, or when the active report
                // is not the one named by Tag. As a result, only the slider bound to the changed
                // report rebinds.
                if (this.Tag == null || (selectedDataSources.Count > 0 && !selectedDataSources.Contains(dashboardReport.ActiveReport.DataSourceName)) || (this.Tag != null && dashboardReport.ActiveReport.ReportName != this.Tag.ToString()))
                {
                    return;
                }
            }

            // Placeholder bounds of 0 to 100. DataBind replaces them for supported columns, and
            // they stay when the SSAS table is empty.
            this.Maximum = "100";
            this.Minimum = "0";
            base.DataEngineActiveColumnsChanged(sender, args);
            // Binds with the event's items source, which DataBind expects to be a DataTable.
            this.DataBind(args.ItemsSource, this.DataEngine, dashboardReport);
        }




        /// <summary>
        /// On Apply Template
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The browser accepts input only while the control is in control design, matching the
            // Loaded handler.
            base.OnApplyTemplate();
            if (WebBrowser != null)
            {
                WebBrowser.IsEnabled = IsInControlDesign;
            }
            // Raises ApplyTemplateCompleted; see OnApplyTemplateCompleted for when the new-slider
            // flag is cleared.
            this.OnApplyTemplateCompleted();
        }


        #region text overrides
        /// <summary>
        /// GetRangeSlider String
        /// </summary>
        /// <returns>Range Slider Javascript Widget</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private string GetRangeSlider()
        {

            // Local name that hides the ColumnName field. It receives the first column's unique
            // name, which goes into the JSON and into window.sliderMeasure.
            var ColumnName = string.Empty;
            var rangeViewer = new object();
            var rangevalues = new List<string>();
            var measureFormat = string.Empty;
            object formatProperty = null;
            // Without a data engine the bounds fall back to 0 and 100. The rangeViewer built here
            // is replaced further down in every case.
            if (this.DataEngine == null)
            {
                this.Maximum = "100";
                this.Minimum = "0";
                rangeViewer = new { sliderType = this.SliderType, maxvalue = this.Maximum, minvalue = this.Minimum, orientation = this.SliderOrientation };

            }
            // The page reacts to the mouse only while the main window's designer is in control
            // design mode. This assumes the application's main window is a MainWindow.
            IsHitTestVisible = ((MainWindow)Application.Current.MainWindow).DashboardDesigner.IsInControlDesigner;
            // Current culture's short date pattern, passed to the page as formatCulture. DataBind
            // formats date bounds with ToShortDateString, which follows the same pattern.
            measureFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

            if (this.CurrentDashboardReport != null)
            {
                // Finds the report named by Tag; only its first column element sets the column
                // name and number formatting.
                RelationalReport report = this.CurrentDashboardReport.Reports[Convert.ToString(this.Tag, CultureInfo.InvariantCulture)];

                if ((report != null) && report.ColumnElements.Count > 0)
                {
                    ColumnName = report.ColumnElements[0].UniqueColumnName;
                    if (report.ColumnElements[0].ColumnType == FieldType.MeasureColumn ||
                        report.ColumnElements[0].ColumnType == FieldType.CalculatedMeasureColumn)
                    {
                        // Number formatting is built only for measure columns. It carries the
                        // format type, unit, a .NET numeric format string from GetStringFormat,
                        // the specific culture name, separators, prefix and suffix.
                        // CreateSpecificCulture throws if the stored culture name is not known.
                        formatProperty = new
                        {
                            formatPropertyType =
                                report.ColumnElements[0].FormatProperties.FormatType.ToString(),
                            Unit = report.ColumnElements[0].FormatProperties.Unit,
                            stringFormat =
                                GetStringFormat(report.ColumnElements[0].Format,
                                    report.ColumnElements[0].FormatProperties),
                            cultureInfo =
                                CultureInfo.CreateSpecificCulture(
                                    report.ColumnElements[0].FormatProperties.Culture).ToString(),
                            NegativeValueFormat =
                                report.ColumnElements[0].FormatProperties.NegativeValueFormat
                                    .ToString(),
                            decimalSeparator =
                                report.ColumnElements[0].FormatProperties.DecimalSeparator,
                            groupSeparator =
                                report.ColumnElements[0].FormatProperties.GroupSeparator,
                            prefix = report.ColumnElements[0].FormatProperties.Prefix,
                            suffix = report.ColumnElements[0].FormatProperties.Suffix
                        };
                    }
                }
            }

            // A stored selection takes priority over the full span. Measure values are read first,
            // and the date list is used only when there are no measure values.
            if (this.SelectedFilterInfo != null && this.SelectedFilterInfo.Count > 0)
            {
                List<string> values = new List<string>();
                if (this.SelectedFilterInfo[0].MeasureFilterInfo != null && this.SelectedFilterInfo[0].MeasureFilterInfo.Values.Count > 0)
                {
                    values = this.SelectedFilterInfo[0].MeasureFilterInfo.Values.Select(i => i.ToString()).ToList();

                }
                else if ((this.SelectedFilterInfo[0].DateFilterInfo != null && this.SelectedFilterInfo[0].DateFilterInfo.DateFilterList.Count > 0))
                {
                    values = this.SelectedFilterInfo[0].DateFilterInfo.DateFilterList;
                }
                // In Range mode the first two stored values become Start and End. In Slider mode
                // Start is emptied and End takes the single value. For example, stored measure
                // values 10 and 40 in Range mode give rangevalues "10" and "40".
                Start = this.SliderType == SlideType.Range ? values[0] : "";
                End = this.SliderType == SlideType.Range ? values[1] : values[0];
                if (this.SliderType == SlideType.Range)
                {
                    rangevalues.Add(Start);
                    rangevalues.Add(End);
                }
                else
                {
                    rangevalues.Add(End);
                }

            }
            else
            {
                // With no selection the handles sit at the full span, from Minimum to Maximum.
                rangevalues.Add(this.Minimum);
                rangevalues.Add(this.Maximum);
            }

            // Final settings object for the page: type, bounds, handle positions, orientation,
            // number format, date pattern and column name.
            rangeViewer = new { sliderType = this.SliderType, maxvalue = this.Maximum, minvalue = this.Minimum, rangevalues = rangevalues, orientation = this.SliderOrientation, formatProperty = formatProperty, formatCulture = measureFormat, ColumnName = ColumnName };

            JavaScriptSerializer serializer = new JavaScriptSerializer();

            // JavaScriptSerializer writes enum values such as sliderType and orientation as their
            // numeric values.
            string data = serializer.Serialize(rangeViewer);

            if (!string.IsNullOrEmpty(data))
            {
                CultureInfo cultureInfo = CultureInfo.CurrentCulture;
                string noData = string.Empty;
                if (this.CurrentDashboardReport != null)
                {
                    // Finds the report again by name to check for data. A configured column whose
                    // active table has no rows switches the page to the no-data layout.
                    RelationalReport report = this.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(this.Tag, CultureInfo.InvariantCulture));

                    if ((report != null) && report.ColumnElements.Count > 0 && report.ActiveControlTable != null && report.ActiveControlTable.Rows.Count == 0)
                    {
                        // Only a marker for choosing the layout; the text shown comes from
                        // ResourceWrapper.WidgetsNoDataMessage.
                        noData = "No Data Available";
                    }
                }
                // When the document is ready, the page enables resizing, stores the settings as
                // window.SliderData, sets the culture name and the isMaster flag, and draws the
                // slider. It then fires a resize so the slider fits the frame. Booleans are
                // lower-cased so they read as script literals.
                string stringFormatting = " $(function () {EnableResize();window.SliderData=" + data
                             + ";window.formatCulture = '" + cultureInfo.Name + "';isMaster=" + IsMasterFilter.ToString().ToLowerInvariant()
                                               + ";renderRangeSlider(" + this.IsDate.ToString().ToLower(CultureInfo.InvariantCulture) + ");$(window).trigger('resize');});";
                StringBuilder slider = new StringBuilder();
                if (string.IsNullOrEmpty(noData))
                {
                    // Background is white for the light theme and dark grey for any other theme,
                    // so it matches the dashboard around the control.
                    slider.Append("<body class='e-dashboardviewer' style=\"overflow:hidden;width:100%;height:100%;display:table; background-color:" + (this.Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + ";\">");
                    slider.Append("<div id=\"controlframe\"  class=\"frame\" style=\" width:100%; height:100%; background-color: transparent;display:table-cell;vertical-align:middle;\">");
                    slider.Append("<div id=\"container\" style=\" width:100%; height:100%;\" />");
                    slider.Append("</div>");
                    // Empty left and right labels of fixed height sit below the container for the
                    // page script to use.
                    slider.Append("<div id=\"leftcontainer\" style =\"height:15px;display:block\"><label class=\"left\" style=\"text-align:left;font-size:12px;font-family:Roboto;font-weight:Normal;display:block;vertical-align:middle;white-space:nowrap;overflow:hidden;text-overflow:ellipsis;\"></label></div>");
                    slider.Append("<div id=\"rightcontainer\" style =\"width:100%; height:15px; display:block\"><label id=\"right\" style=\"margin-right: 15px;text-align:right;font-size:12px;font-family:Roboto;font-weight:Normal;display:block;vertical-align:middle;white-space:nowrap;overflow:hidden;text-overflow:ellipsis;\"></label></div>");
                    slider.Append("</div>");
                    slider.Append("<script type=\"text/javascript\" language=\"javascript\">");
                    slider.Append(stringFormatting);
                    // This statement runs as soon as the script is parsed, so window.sliderMeasure
                    // is set before the ready callback above draws the slider.
                    slider.Append("window.sliderMeasure='" + ColumnName + "'");
                    slider.Append("</script>");
                }
                else
                {
                    // No-data layout: a themed panel with the localized message centred in it, and
                    // no slider script.
                    slider.Append("<div style=\"width:100%; height:100%;display:table; margin:0 auto;background-color:" + (this.Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + ";\">");
                    slider.Append("<div style='display:table;width:100%;height:100%;background-color:transparent'><label style=\"text-align:center;font-size:12px;font-style:Italic;font-weight:Normal;display:table-cell;vertical-align:middle;\">" + ResourceWrapper.WidgetsNoDataMessage + "</label></div>");
                }
                // Both layouts end with the closing body tag; GetHtmlString then adds the closing
                // html tag.
                slider.Append("</body>");
                return slider.ToString();

            }

            // Reached only if serialization gave no text; the page then has a head and no body
            // content.
            return "";
        }

        #endregion



        /// <summary>
        /// Generate Control's html string
        /// </summary>
        public override string GenerateControlString()
        {
            // Script tags load in this list's order, so jQuery and its easing plugin come before
            // the widget library and helpers that use jQuery.
            List<string> jsFiles = new List<string>
            {
                "jquery-1.11.3.min.js",
                "jquery.easing-1.3.min.js",
                "ej.dashboardViewer.web.all.min.js",
                "jquery.globalize.min.js",
                "common.js",
                "rangesliderhelper.js",
                "globalize.cultures.min.js",
                "ej.cultures.all.min.js"
            };

            // Maps each stylesheet file name to the folder prefix it is loaded from; as dictionary
            // keys, each file appears once.
            Dictionary<string, string> cssFiles = new Dictionary<string, string>
            {
                {"ej.dashboardViewer.all.min.css", "themes/default-theme/" },
                {"chromium.css", "themes/" }
            };
            string html = string.Empty;
            html = GetHtmlString(this.GetRangeSlider(), jsFiles, cssFiles).ToString();
            // One HTML file per control, named after the control and placed under the instance's
            // App_ folder in the roaming HTML folder. Each call overwrites the file, and
            // WriteAllText throws if that folder does not exist.
            string path = FileAndDirectoryConstants.RoamingHtmlFolder +
                          "App_" + ((MainWindow)Application.Current.MainWindow).InstanceGuid + "\\Html\\" + this.Name + ".html";
            File.WriteAllText(path, html.ToString());
            // Returns the path for the browser to load; the Loaded handler stores it in
            // HtmlFilePath.
            return path;
        }


        [SuppressMessage("Microsoft.Design",
   "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void DataBind(object dataSource, RelationalEngine dataEngine, DashboardReport dashboardReport)
        {
            // Any exception in binding is shown in an alert and logged, and the control is still
            // refreshed below. The early returns for rejected columns skip the refresh.
            try
            {
                var report = dashboardReport.Reports[Convert.ToString(this.Tag, CultureInfo.InvariantCulture)];
                if (report != null)
                {
                    // A report counts as configured once it has any column, row or calculation;
                    // OnConsoleMessageChanged uses this to drop picks from an unconfigured
                    // control.
                    IsControlConfigured = ((report.ColumnElements.Count > 0 || (report.RowElements.Count > 0) || (report.Calculations.Count > 0)));
                }

                DataTable dt = dataSource as DataTable;
                // Keeps the bound table on the report so GetRangeSlider can show the no-data
                // layout when it has no rows.
                report.ActiveControlTable = dt;
                if (report.ColumnElements.Count > 0)
                {
                    // Accepts measure, calculated measure and dimension columns, and calculated
                    // dimensions only when their type is date or DateTime. Any other first column
                    // is rejected below.
                    if (report.ColumnElements[0].ColumnType == FieldType.MeasureColumn || report.ColumnElements[0].ColumnType == FieldType.CalculatedMeasureColumn || report.ColumnElements[0].ColumnType == FieldType.DimensionColumn || (report.ColumnElements[0].ColumnType == FieldType.CalculatedDimensionColumn && (report.ColumnElements[0].DataType == "date" || report.ColumnElements[0].DataType == "DateTime")))
                    {
                        // SSAS Tabular connections take their bounds from the rows already bound.
                        // Other connections ask the engine for max and min values.
                        bool isSqlServerOlap = dataEngine.ConnectionType == ConnectionProviderType.SsasTabular;
                        // Here IsDate means a date or DateTime column shown as MonthDate.
                        // Year-only and other formats are handled as years or plain numbers.
                        IsDate = ((report.ColumnElements[0].DataType == "DateTime" || report.ColumnElements[0].DataType == "date") && report.ColumnElements[0].DateTimeFormat == DateTimeFormat.MonthDate);
                        if (!isSqlServerOlap)
                        {
                            DataTable maxValueDataTable = new DataTable();
                            List<FilterColumn> filterInfo = new List<FilterColumn>();
                            if (report.ColumnElements[0].FilterInfo != null)
                            {
                                // The column's own filter, cloned and pointed at the column, is
                                // passed so the bounds reflect that filter.
                                FilterColumn filterColumn = report.ColumnElements[0].FilterInfo.Clone() as FilterColumn;
                                filterColumn.ColumnInfo = report.ColumnElements[0];
                                filterInfo.Add(filterColumn);
                            }

                            if (report.ColumnElements.First().ColumnType == FieldType.MeasureColumn ||
                                report.ColumnElements.First().ColumnType == FieldType.CalculatedMeasureColumn)
                            {
                                // Measure columns still marked OriginalColumn are switched to
                                // MeasureColumn on the report's own element, and this change stays
                                // after binding.
                                if (report.ColumnElements.First().CustomColumnType == FieldType.OriginalColumn)
                                {
                                    report.ColumnElements.First().CustomColumnType = FieldType.MeasureColumn;
                                }
                            }
                            // The max/min query uses a clone forced to MeasureColumn. The first
                            // cell of its first row is read as the minimum and the second cell as
                            // the maximum.
                            SchemaInfo maxValueSchemaInfo = report.ColumnElements[0].Clone() as SchemaInfo;
                            maxValueSchemaInfo.CustomColumnType = FieldType.MeasureColumn;
                            maxValueDataTable = this.DataEngine.GetMaxMinValues(maxValueSchemaInfo, filterInfo, true, report);
                            maxValueDataTable.Locale = CultureInfo.InvariantCulture;
                            // Numeric bounds go through Convert.ToInt64, which rounds fractional
                            // values to the nearest even integer. A minimum of 12.5 becomes "12"
                            // and 13.5 becomes "14".
                            if (!IsDate && report.ColumnElements[0].DateTimeFormat != DateTimeFormat.YearOnly)
                            {
                                Minimum =
                                    Convert.ToInt64(maxValueDataTable.Rows[0].ItemArray[0], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                                Maximum =
                                    Convert.ToInt64(maxValueDataTable.Rows[0].ItemArray[1],
                                        CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                            }
                            else if (report.ColumnElements[0].DateTimeFormat == DateTimeFormat.YearOnly)
                            {
                                // Year-only columns use the year number of each date as the bound.
                                Maximum = Convert.ToDateTime(maxValueDataTable.Rows[0].ItemArray[1],
                                    CultureInfo.InvariantCulture).Year.ToString(CultureInfo.InvariantCulture);
                                Minimum = Convert.ToDateTime(maxValueDataTable.Rows[0].ItemArray[0],
                                    CultureInfo.InvariantCulture).Year.ToString(CultureInfo.InvariantCulture);

                            }
                            else
                            {
                                // Remaining case is a MonthDate date. Its bounds become
                                // current-culture short dates, which ResetInitialSelectionFilter
                                // later parses with the short date pattern.
                                Maximum =
                                    Convert.ToDateTime(maxValueDataTable.Rows[0].ItemArray[1],
                                        CultureInfo.InvariantCulture).ToShortDateString();
                                Minimum =
                                    Convert.ToDateTime(maxValueDataTable.Rows[0].ItemArray[0],
                                        CultureInfo.InvariantCulture).ToShortDateString();
                            }

                        }
                        else
                        {
                            // On SSAS, IsDate instead means a date column using the DateOnly
                            // format.
                            IsDate =
                                ((report.ColumnElements[0].DataType == "DateTime" ||
                                  report.ColumnElements[0].DataType == "date") &&
                                 report.ColumnElements[0].DateTimeFormat == DateTimeFormat.DateOnly);
                            // An empty SSAS table leaves the bounds as they were before binding.
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                dt.Locale = CultureInfo.InvariantCulture;
                                var notnull = from i in dt.AsEnumerable()
                                              where i[report.ColumnElements[0].UniqueColumnName] != DBNull.Value
                                              select i;

                                // If every value in the column is null, the user is alerted and
                                // the column is removed. The designer is told the active columns
                                // changed, and binding stops before selection reconciliation and
                                // refresh.
                                if (notnull.Where(i => i[report.ColumnElements[0].UniqueColumnName] != DBNull.Value).Select(j => j).Count() != 0)
                                {
                                    if (!IsDate && report.ColumnElements[0].DateTimeFormat != DateTimeFormat.YearOnly)
                                    {
                                        var ssasTable = dt;
                                        ssasTable.Locale = CultureInfo.InvariantCulture;
                                        // Reads the first table column instead of the named one.
                                        // When every row holds the same value the minimum is
                                        // forced to "0", so the slider keeps a span; rows that are
                                        // all 50 give 0 to 50.
                                        long min = ssasTable.AsEnumerable().Min(r => Convert.ToInt64(r.Field<object>(ssasTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                                        long max = ssasTable.AsEnumerable().Max(r => Convert.ToInt64(r.Field<object>(ssasTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                                        Minimum = (min.Equals(max)) ? "0" : min.ToString(CultureInfo.InvariantCulture);
                                        Maximum = max.ToString(CultureInfo.InvariantCulture);
                                    }
                                    else if (report.ColumnElements[0].DateTimeFormat != DateTimeFormat.YearOnly)
                                    {
                                        var ssasTable = dt;
                                        ssasTable.Locale = CultureInfo.InvariantCulture;
                                        // Date bounds are the earliest and latest dates, written
                                        // as current-culture short dates.
                                        DateTime dateTimeMin = ssasTable.AsEnumerable().Min<DataRow, DateTime>(r => Convert.ToDateTime(r.Field<object>(ssasTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                                        DateTime dateTimeMax = ssasTable.AsEnumerable().Max<DataRow, DateTime>(r => Convert.ToDateTime(r.Field<object>(ssasTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                                        Minimum = dateTimeMin.ToShortDateString();
                                        Maximum = dateTimeMax.ToShortDateString();
                                    }
                                }
                                else
                                {
                                    AlertBox.Show(ResourceWrapper.DashboardControlsAlertMessageEjRangeSliderNullValue, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                                    report.ColumnElements.Clear();
                                    ((MainWindow)Application.Current.MainWindow).DashboardDesigner.NotifyActiveColumnChanged(dataEngine, dashboardReport, null);
                                    return;
                                }

                            }

                        }
                    }
                    else
                    {
                        // Unsupported column type: the user is alerted, the column is removed and
                        // binding stops without a refresh.
                        AlertBox.Show(ResourceWrapper.DashboardControlsAlertMessageEjRangeSliderMeasureTypeText, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                        report.ColumnElements.Clear();
                        return;
                    }
                }
                else
                {
                    // With no columns the slider shows the default span of 0 to 100.
                    this.Maximum = "100";
                    this.Minimum = "0";
                }

                // Runs after the new bounds are known, so an earlier selection can be checked
                // against them.
                this.ResetInitialSelectionFilter(report);
            }
            catch (Exception ex)
            {
                AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                ExceptionLog.WriteExceptionLog(ex, null, "DataBind", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\DashboardControls\\DashboardEjRangeSlider.cs", 401);
            }

            // Redraws the slider with the new bounds and selection, including after an exception.
            this.Refresh();
        }

        /// <summary>
        /// Checks a stored selection against freshly bound bounds. Numeric selections that overlap
        /// the bounds are clamped, a selection with no overlap clears SelectedValues, and the
        /// column name and format are remembered for the next call.
        /// </summary>
        private void ResetInitialSelectionFilter(RelationalReport report)
        {
            if (report != null && report.ColumnElements.Count != 0)
            {

                SchemaInfo colInfo = report.ColumnElements[0];
                // Broader date test than IsDate. It only chooses between the numeric path and the
                // date path.
                var isDateType = colInfo.DataType == "date" || colInfo.DataType == "DateTime"
                                 || colInfo.DataType == "datetime2" || colInfo.DataType == "datetimeoffset"
                                 || colInfo.DataType == "datetime";
                // Reconciliation happens only if a selection and both bounds exist, the bound
                // column is the same as last time, and, for dates, the format is unchanged.
                // Otherwise SelectedValues is cleared.
                if (this.SelectedFilterInfo != null && SelectedFilterInfo.Count != 0
                    && !String.IsNullOrEmpty(Minimum) && !String.IsNullOrEmpty(Maximum)
                    && ColumnName == colInfo.UniqueColumnName
                    && (!isDateType || colInfo.DateTimeFormat == this.CurrentDateFormat))
                {
                    var filterAvailable = true;
                    // Non-date and year-only selections are compared as numbers. Bounds are parsed
                    // with the invariant culture, matching how DataBind wrote them.
                    if (!isDateType || this.CurrentDateFormat == DateTimeFormat.YearOnly)
                    {
                        double filterMinValue = double.Parse(this.Minimum, CultureInfo.InvariantCulture);
                        double filterMaxValue = double.Parse(this.Maximum, CultureInfo.InvariantCulture);
                        double min = 0;
                        double max = 0;
                        foreach (SelectedFilterValue filter in this.SelectedFilterInfo)
                        {
                            if (filter.MeasureFilterInfo != null && filter.MeasureFilterInfo.Values.Count > 0)
                            {
                                // Two stored values give a start and an end. A single value is
                                // treated as running from 0 up to that value.
                                min = filter.MeasureFilterInfo.Values.Count == 2
                                    ? filter.MeasureFilterInfo.Values[0]
                                    : 0;
                                max = (filter.MeasureFilterInfo.Values.Count == 2)
                                    ? filter.MeasureFilterInfo.Values[1]
                                    : filter.MeasureFilterInfo.Values[0];
                            }
                            else if (filter.DateFilterInfo != null && filter.DateFilterInfo.DateFilterList.Count > 0)
                            {
                                min = filter.DateFilterInfo.DateFilterList.Count == 2
                                    ? Convert.ToDouble(filter.DateFilterInfo.DateFilterList[0])
                                    : 0;
                                max = (filter.DateFilterInfo.DateFilterList.Count == 2)
                                    ? Convert.ToDouble(filter.DateFilterInfo.DateFilterList[1])
                                    : Convert.ToDouble(filter.DateFilterInfo.DateFilterList[0]);
                            }
                            // A range lying entirely inside the bounds is kept unchanged. For
                            // bounds 0 to 100, a stored 20 to 60 stays as it is.
                            if (min >= filterMinValue && min <= filterMaxValue && max >= filterMinValue &&
                                max <= filterMaxValue)
                            {
                                filterAvailable = false;
                                break;
                            }
                            else if (min >= filterMinValue && min <= filterMaxValue)
                            {
                                // Start inside the bounds but end outside: the end is clamped to
                                // the maximum. With bounds 0 to 100, a stored 20 to 150 becomes 20
                                // to 100.
                                filterAvailable = false;
                                if (filter.MeasureFilterInfo != null)
                                {
                                    filter.MeasureFilterInfo.Values[filter.MeasureFilterInfo.Values.Count - 1] = filterMaxValue;
                                }
                                else if (filter.DateFilterInfo != null)
                                {
                                    filter.DateFilterInfo.DateFilterList[filter.DateFilterInfo.DateFilterList.Count - 1] = filterMaxValue.ToString();
                                }
                                break;
                            }
                            else if (max >= filterMinValue && max <= filterMaxValue)
                            {
                                // End inside the bounds but start outside: the start is clamped to
                                // the minimum when there are two entries. With bounds 0 to 100, a
                                // stored -10 to 50 becomes 0 to 50.
                                filterAvailable = false;
                                if (filter.MeasureFilterInfo != null && filter.MeasureFilterInfo.Values.Count > 1)
                                {
                                    filter.MeasureFilterInfo.Values[0] = filterMinValue;
                                }
                                else if (filter.DateFilterInfo != null && filter.DateFilterInfo.DateFilterList.Count > 1)
                                {
                                    filter.DateFilterInfo.DateFilterList[0] = filterMinValue.ToString();
                                }
                                break;
                            }

                        }
                    }
                    else
                    {
                        // Date bounds and stored dates are parsed with the current short date
                        // pattern, the form DataBind and
                        // SetStandardDateFormatForCurrentCultureDateFormat produce. Entries in
                        // another form make ParseExact throw.
                        var sliderFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                        DateTime filterMinValue = DateTime.ParseExact(this.Minimum, sliderFormat, CultureInfo.CurrentCulture);
                        DateTime filterMaxValue = DateTime.ParseExact(this.Maximum, sliderFormat, CultureInfo.CurrentCulture);
                        foreach (SelectedFilterValue filter in this.SelectedFilterInfo)
                        {
                            // Each date filter holds a start and an end, or one entry for a single slider.
                            var min = DateTime.ParseExact(filter.DateFilterInfo.DateFilterList[0], sliderFormat, CultureInfo.CurrentCulture);
                            // The last entry is the end, so a single-value filter gives the same
                            // start and end.
                            var max = DateTime.ParseExact(filter.DateFilterInfo.DateFilterList[filter.DateFilterInfo.DateFilterList.Count - 1], sliderFormat, CultureInfo.CurrentCulture);
                            // For dates any overlap with the bounds keeps the selection as it is;
                            // nothing is clamped here, unlike the numeric path.
                            if (min >= filterMinValue && min <= filterMaxValue && max >= filterMinValue && max <= filterMaxValue)
                            {
                                filterAvailable = false;
                                break;
                            }

                            if (min >= filterMinValue && min <= filterMaxValue)
                            {
                                filterAvailable = false;
                                break;
                            }
                            if (max >= filterMinValue && max <= filterMaxValue)
                            {
                                filterAvailable = false;
                                break;
                            }
                        }
                    }
                    // filterAvailable stays true only when no stored filter overlapped the bounds.
                    // Then SelectedValues is cleared, while SelectedFilterInfo itself is left in
                    // place.
                    if (filterAvailable || SelectedFilterInfo.Count == 0)
                    {
                        this.SelectedValues = null;
                    }
                }
                else
                {
                    // A changed column, a changed date format or missing bounds clears the picked
                    // values; the stored filter list is not touched here.
                    this.SelectedValues = null;
                }

                // Remembered for the next rebind's comparison.
                this.ColumnName = colInfo.UniqueColumnName;
                this.CurrentDateFormat = colInfo.DateTimeFormat;
            }
            else
            {
                // With no report or columns the remembered column and format are reset and the
                // picked values cleared.
                this.CurrentDateFormat = default(DateTimeFormat);
                this.ColumnName = string.Empty;
                this.SelectedValues = null;
            }

        }

        #endregion
        #endregion

        #region Events


        /// <summary>
        /// Raised once the template has been applied; the first raise with a handler attached marks
        /// the slider as no longer new.
        /// </summary>
        internal event ApplyTemplateCompleteEventHandler ApplyTemplateCompleted;
        internal delegate void ApplyTemplateCompleteEventHandler(object sender, EventArgs args);
        #endregion

        #region Methods
        /// <summary>
        /// Raises the apply template completed event.
        /// </summary>
        private void OnApplyTemplateCompleted()
        {
            // The new-slider flag is cleared only when a handler is attached.
            if (this.ApplyTemplateCompleted != null)
            {
                this.ApplyTemplateCompleted(this, new EventArgs());
                this.IsNewDashboardEjRangeSlider = false;
            }
        }

        private void DashboardEjRangeSlider_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DashboardControlsContainer containerGrid = ResizingAdorner.FindParent<DashboardControlsContainer>(this);
            if (containerGrid != null)
            {
                // Height is the container's height minus its header when the header is shown. A
                // 200-high container with a 30-high header gives 170. If no container is found,
                // the previous sizes are kept, and they start at 0.
                this.ControlHeight = containerGrid.ShowHeader
                    ? containerGrid.Height - containerGrid.HeaderHeight
                    : containerGrid.Height;
                this.ControlWidth = containerGrid.Width;
            }
            if (this.WebBrowser != null)
            {
                // Negative sizes are clamped to 0, because WPF rejects a negative Height or Width
                // with an exception.
                if (this.ControlHeight < 0)
                {
                    this.WebBrowser.Height = 0;
                }
                else
                {
                    this.WebBrowser.Height = this.ControlHeight;
                }
                if (this.ControlWidth < 0)
                {
                    this.WebBrowser.Width = 0;
                }
                else
                {
                    this.WebBrowser.Width = this.ControlWidth;
                }
            }
        }

        /// <summary>
        /// Dashboard Range Slider Loaded
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e"> Routed Event Args</param>
        private void DashboardEjRangeSlider_Loaded(object sender, RoutedEventArgs e)
        {
            // The page is written only once the browser part exists. The returned path becomes
            // HtmlFilePath, from which the browser loads the page.
            if (this.WebBrowser != null)
            {
                this.WebBrowser.IsEnabled = IsInControlDesign;
                HtmlFilePath = this.GenerateControlString();

            }
        }

        /// <summary>
        /// Get Html String
        /// </summary>
        /// <param name="bodyString">Body String</param>
        /// <param name="jsFiles">Js Files</param>
        /// <param name="cssFiles">Css Files</param>
        /// <returns>Html StringBuilder</returns>
        private static StringBuilder GetHtmlString(string bodyString, IEnumerable<string> jsFiles, Dictionary<string, string> cssFiles)
        {
            // Style links come first and then scripts. Each href joins the folder prefix and file
            // name, such as the themes folder plus chromium.css, and each script is loaded from
            // the relative scripts folder.
            StringBuilder cssScriptTag = new StringBuilder();
            foreach (KeyValuePair<string, string> cssFile in cssFiles)
            {
                cssScriptTag.Append("<link href=\"" + cssFile.Value + cssFile.Key + "\" rel=\"stylesheet\"></link>");
            }

            foreach (string jsFile in jsFiles)
            {
                cssScriptTag.Append("<script src=\"scripts/" + jsFile + "\" type=\"text/javascript\"></script>");
            }

            StringBuilder html = new StringBuilder();
            // Joins the fixed prefix, the resource tags, the closing head, the body from
            // GetRangeSlider and the closing html tag in that order.
            html.Append(BeforeHeadHtml);
            html.Append(cssScriptTag);
            html.Append("</head>\n");
            html.Append(bodyString);
            html.Append("</html>");
            return html;
        }

        /// <summary>
        /// Builds a .NET standard numeric format string: C, N or P followed by the decimal count,
        /// such as "C3" for currency with 3 decimals. If the unit is None, DecimalPoints on the
        /// passed object is first set to 2, so percentage gives "P2". Null properties or any other
        /// format give an empty string.
        /// </summary>
        internal static string GetStringFormat(DataValueFormat format, MeasureFormat properties)
        {
            StringBuilder stringFormat = new StringBuilder();
            if (properties != null)
            {
                if (properties.Unit == NumberFormat.None)
                {
                    properties.DecimalPoints = 2;
                }
                switch (format)
                {
                    case DataValueFormat.Currency:
                        {
                            stringFormat.Append("C");
                            stringFormat.Append(properties.DecimalPoints);
                            break;
                        }

                    case DataValueFormat.Decimal:
                    case DataValueFormat.Decimal2:
                        {
                            stringFormat.Append("N");
                            stringFormat.Append(properties.DecimalPoints);
                            break;
                        }

                    case DataValueFormat.Percentage:
                        {
                            stringFormat.Append("P");
                            stringFormat.Append(properties.DecimalPoints);
                            break;
                        }

                    default:
                        break;
                }
            }

            return stringFormat.ToString();
        }

        #region IDisposable Support
        /// <summary>
        /// Dispose the helper
        /// </summary>
        public sealed override void Dispose()
        {
            // Does the full cleanup, then suppresses finalization because nothing is left for a
            // finalizer to release.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the helper based on disposing
        /// </summary>
        /// <param name="disposing">Disposing Value</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // free managed resources here
                base.Dispose();
                // Detaches the handlers added in the constructor so the control no longer reacts
                // to load or resize.
                this.Loaded -= this.DashboardEjRangeSlider_Loaded;
                this.SizeChanged -= this.DashboardEjRangeSlider_SizeChanged;
            }
        }
        #endregion
        #endregion

        #region Events
        /// <summary>
        /// On Console Message Changed
        /// </summary>
        /// <param name="e">Console Message Event Args</param>
        protected override void OnConsoleMessageChanged(ConsoleMessageEventArgs e)
        {
            base.OnConsoleMessageChanged(e);

            // Messages are expected as the 13-character tag "#RangeValues#", one separator
            // character, then JSON. Substring(14) skips both the tag and the separator, so a
            // message of exactly 14 characters leaves empty JSON and is ignored.
            if (e.Message.Length > 13)
            {
                if (e.Message.Substring(0, 13).Contains("#RangeValues#"))
                {
                    var jsonString = e.Message.Substring(14);

                    if (!string.IsNullOrWhiteSpace(jsonString))
                    {
                        // Console messages may come from a browser thread, so the update is
                        // marshalled to the dispatcher, where the dependency properties can be
                        // set.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // The JSON becomes an ItemSelection whose SelectedItems hold the
                            // handle values as strings.
                            this.SelectedValues =
                                new JavaScriptSerializer().Deserialize<ItemSelection>(jsonString);

                            // A non-empty pick with an engine is turned into filter info for the
                            // report named by Tag, and then mirrored into Start and End.
                            if ((this.DataEngine != null) && this.SelectedValues != null && this.SelectedValues.SelectedItems.Count != 0)
                            {
                                List<ItemSelection> selectedValues = new List<ItemSelection>();
                                selectedValues.Add(this.SelectedValues);
                                this.SelectedFilterInfo =
                                    this.GetFilterInfo(selectedValues,
                                        this.CurrentDashboardReport.Reports[this.Tag.ToString()]);
                                // Two items in Range mode set Start and End; otherwise only the
                                // first item is used, as End.
                                if (this.SliderType == SlideType.Range && this.SelectedValues.SelectedItems.Count > 1)
                                {
                                    this.Start = this.SelectedValues.SelectedItems[0];
                                    this.End = this.SelectedValues.SelectedItems[1];
                                }
                                else
                                {
                                    this.End = this.SelectedValues.SelectedItems[0];
                                }
                            }
                            else if (this.SelectedValues != null && this.SelectedValues.SelectedItems.Count == 0 && this.SelectedFilterInfo != null && this.SelectedFilterInfo.Count != 0)
                            {
                                // An empty pick clears a stored filter.
                                this.SelectedFilterInfo = null;
                            }

                            if (!IsControlConfigured)
                            {
                                // Picks made before the control is configured are dropped by
                                // clearing their items.
                                this.SelectedValues.SelectedItems.Clear();
                            }
                        }));
                    }
                }
            }
        }
        #endregion
    }
}
