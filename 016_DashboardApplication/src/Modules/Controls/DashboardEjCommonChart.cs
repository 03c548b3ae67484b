/*
 * Keeps a chart control in step with the JavaScript chart running in its embedded browser, which
 * reports back through tagged console messages. "#ChartValues#" payloads become selection and
 * filter info, and sending the same payload twice clears it. "#ChartProperties#" payloads are
 * copied into the control's visibility, legend, axis and pie settings while browser refresh is
 * suppressed. "#DDLValues#" payloads grow or trim the drill-down path in _selectedValues, which
 * then drives GetSecondLevelDrillChart or a plain Refresh. Each item added to the series color,
 * legend, chart type or trend line collections has its property changes wired to Refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Globalization;
using System.Web.Script.Serialization;
using Syncfusion.Dashboard.Base.Serialization;
using System.Drawing;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using CefSharp;
using DashboardApplication.Modules.Controls.Themes;
using DashboardApplication.DesignLayout;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Class used to create Chart control and inherited the functionalities of DataControl class.
    /// </summary>

    public partial class DashboardEjCommonChart : DashboardDataControl
    {
        #region private members

        private ObservableCollection<SeriesColor> _seriesColorPalatteBackup = new ObservableCollection<SeriesColor>();
        private ObservableCollection<CustomLegend> _customLegendBackup = new ObservableCollection<CustomLegend>();
        private ObservableCollection<CustomLegend> _inSeriesCustomLegendBackupForBasicChart = new ObservableCollection<CustomLegend>();
        private ObservableCollection<CustomLegend> _inGroupCustomLegendBackupForBasicChart = new ObservableCollection<CustomLegend>();
        private ObservableCollection<CustomChartType> _customChartTypesBackup = new ObservableCollection<CustomChartType>();
        private ObservableCollection<TrendLine> _trendLineBackup = new ObservableCollection<TrendLine>();

        private string _secondaryMaxPointYAxisName = string.Empty;
        private string _primaryMaxPointYAxisName = string.Empty;
        private string _primaryAxisFormats = string.Empty;
        private string _secondaryAxisFormats = string.Empty;
        private string _columnFormats = string.Empty;
        private string _multipleCurrency = string.Empty;
        private string _columnWithHighData = string.Empty;
        private string _previousState = string.Empty;
        private string _seriesWithHighData = string.Empty;
        private bool _showContainerMaximize;

        #endregion

        #region Internal Members
        internal ObservableCollection<HeaderAliasPair> DimensionList = new ObservableCollection<HeaderAliasPair>();
        internal bool HasAdornmentInfo = true;
        /// <summary>
        /// Drill-down path, one entry per level drilled into, in order; it is trimmed by back
        /// actions and passed whole to GetSecondLevelDrillChart.
        /// </summary>
        internal List<string> _selectedValues = new List<string>();
        internal Dictionary<string, string> PlotAxisColumns = new Dictionary<string, string>();
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DashboardEjCommonChart class.
        /// </summary>
        public DashboardEjCommonChart()
        {
            // A Graphics created for window handle zero reads the screen's DPI; at 96 DPI the
            // scaled value is 96 * 1.042 = 100.032, which rounds to 100.
            Graphics graphics = Graphics.FromHwnd(IntPtr.Zero);
            var scaleMultiplier = 104.2/100;
            ScalingFactorX = Math.Round(graphics.DpiX * scaleMultiplier);
            ScalingFactorY = Math.Round(graphics.DpiY * scaleMultiplier);
            PrimaryAxisFormatProperties = new MeasureFormat();
            SecondaryAxisFormatProperties = new MeasureFormat();

        }

        #endregion

        #region Properties

        protected double ScalingFactorX { get; set; }

        protected double ScalingFactorY { get; set; }

        /// <summary>
        /// While true, Refresh returns without re-rendering; it is set around copying
        /// browser-reported properties into the control.
        /// </summary>
        protected bool DisableBrowserRefresh { get; set; }

        /// <summary>
        /// Last "#ChartValues#" payload applied; receiving the identical payload again clears the
        /// selection instead of reapplying it.
        /// </summary>
        protected string PreviousState { get; set; }

        /// <summary>
        /// When true, a "hidden" value reported by the browser leaves the matching *ModeEnabled
        /// flag unchanged, and only a "shown" value is adopted.
        /// </summary>
        internal bool IsResponsivePropertiesEnabled { get; set; }


        /// <summary>
        /// Selections deserialized from the browser; set to null when a repeated payload clears the
        /// selection.
        /// </summary>
        public List<ItemSelection> SelectedValues { get; set; }

        /// <summary>
        /// Last drill message; its first item is either "BackAction" or the value drilled into, and
        /// for a back action an optional second item gives the level to return to.
        /// </summary>
        internal ItemSelection SelectedDrillValues { get; set; }


        public bool UseDefaultPalette { get; set; }

        /// <summary>
        /// These mode flags follow the rule on IsResponsivePropertiesEnabled whenever chart
        /// properties arrive from the browser.
        /// </summary>
        public bool IsLegendModeEnabled { get; set; }

        public bool IsAdornmentModeEnabled { get; set; }

        public bool IsHeaderTextModeEnabled { get; set; }

        public bool IsPrimaryAxisModeEnabled { get; set; }

        public bool IsSecondaryAxisModeEnabled { get; set; }

        public bool IsSecondaryYAxisModeEnabled { get; set; }










        /// <summary>
        /// Gets or sets a value for ShowSecondaryYAxis
        /// </summary>
        public bool ShowSecondaryYAxis { get { return (bool)GetValue(ShowSecondaryYAxisProperty); } set { SetValue(ShowSecondaryYAxisProperty, value); } }

        /// <summary>
        /// Gets or sets a value for ShowHeader
        /// </summary>
        public bool ShowHeader { get; set; }

        /// <summary>
        /// Besides storing the value, the setter pushes it to the nearest
        /// DashboardControlsContainer ancestor; if none is found only the field changes.
        /// </summary>
        public bool ShowContainerMaximize
        {
            get
            {
                return _showContainerMaximize;
            }
            set
            {
                _showContainerMaximize = value;
                var wrapper = ResizingAdorner.FindParent<DashboardControlsContainer>(this);
                if (wrapper != null)
                {
                    wrapper.ShowMaximize = _showContainerMaximize;
                }
            }
        }

        public MeasureFormat PrimaryAxisFormatProperties { get;set; }

        public DataValueFormat PrimaryAxisFormat { get; set; }

        public MeasureFormat SecondaryAxisFormatProperties { get; set; }

        public DataValueFormat SecondaryAxisFormat { get; set; }

        #endregion

        #region Methods


        #region Public Methods

        /// <summary>
        /// Method to refresh the chart control
        /// </summary>
        public void Refresh()
        {
            // Skips re-rendering while browser-reported properties are being applied, so
            // property-change handlers fired during that copy do not refresh.
            if (DisableBrowserRefresh)
                return;
            base.Refresh();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only the three stacking series types get segment-wise labels turned on; any other chart
        /// type keeps its current setting.
        /// </summary>
        internal void ResetStackedSeriesValueLabel()
        {
            switch (this.ChartType)
            {
                case Syncfusion.Dashboard.JavaScript.DataVisualization.SeriesType.StackingColumn:
                case Syncfusion.Dashboard.JavaScript.DataVisualization.SeriesType.StackingArea:
                case Syncfusion.Dashboard.JavaScript.DataVisualization.SeriesType.StackingBar:
                    this.ShowSegmentWiseLabel = true;
                    break;
            }
        }

        /// <summary>
        /// Sets UseDefaultPalette even when there are no series colors; existing entries are
        /// recoloured from the theme palette and their edited flag is cleared.
        /// </summary>
        internal void ResetChartSeriesColor()
        {
            this.UseDefaultPalette = true;
            if (this.SeriesColorPalette != null && this.SeriesColorPalette.Count > 0)
            {
                // The palette is picked by theme: Light uses LightTheme, and any other theme value
                // uses DarkTheme.
                var colors = (this.Theme == ControlTheme.Light ? LightTheme.Palette : DarkTheme.Palette).ToList();
                var colorIndex = 0;
                foreach (SeriesColor seriesColor in this.SeriesColorPalette)
                {
                    // The modulo wraps the palette, so with three palette colors, series 0 to 4
                    // get colors 0, 1, 2, 0, 1. Insert(1, "FF") places "FF" after the first
                    // character, so "#1A2B3C" becomes "#FF1A2B3C".
                    seriesColor.CustomColor = colors[(colorIndex++ % colors.Count)].Insert(1, "FF");
                    seriesColor.IsEdited = false;
                   
                }
            }
        }
        #endregion

        #region Event Handling


        /// <summary>
        /// For an Add, only the first new item is subscribed, so its property edits re-render the
        /// chart through Refresh; other actions do nothing. The legend, chart type and trend line
        /// handlers below work the same way.
        /// </summary>
        internal void SeriesColorPalette_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if(e.Action== NotifyCollectionChangedAction.Add)
            {
                (e.NewItems[0] as SeriesColor).PropertyChanged += new PropertyChangedEventHandler(DashboardEjCommonChart_PropertyChanged);
            }
        }

        internal void CustomLegends_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                (e.NewItems[0] as CustomLegend).PropertyChanged += new PropertyChangedEventHandler(DashboardEjCommonChart_PropertyChanged);
            }
        }

        internal void SeriesCustomLegends_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                (e.NewItems[0] as CustomLegend).PropertyChanged += new PropertyChangedEventHandler(DashboardEjCommonChart_PropertyChanged);
            }
        }

        internal void GroupCustomLegends_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                (e.NewItems[0] as CustomLegend).PropertyChanged += new PropertyChangedEventHandler(DashboardEjCommonChart_PropertyChanged);
            }
        }

        internal void CustomComparisonTypes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                (e.NewItems[0] as CustomChartType).PropertyChanged += new PropertyChangedEventHandler(DashboardEjCommonChart_PropertyChanged);
            }
        }

        internal void TrendLines_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if(e.Action==NotifyCollectionChangedAction.Add)
            {
                (e.NewItems[0] as TrendLine).PropertyChanged += new PropertyChangedEventHandler(DashboardEjCommonChart_PropertyChanged);
            }
        }

        /// <summary>
        /// Any property change on a subscribed item re-renders the chart, unless
        /// DisableBrowserRefresh is set.
        /// </summary>
        void DashboardEjCommonChart_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.Refresh();
        }

        protected override void OnConsoleMessageChanged(ConsoleMessageEventArgs e)
        {
            base.OnConsoleMessageChanged(e);
            // The tag is 13 characters and must appear in the first 13 characters; Substring(14)
            // then also skips one separator, so "#ChartValues#:[...]" yields "[...]".
            if (e.Message.Length > 13 && e.Message.Substring(0, 13).Contains("#ChartValues#")) // Setting the filter info
            {
                // The selection update runs later on the application's dispatcher thread, not
                // inline in the console callback.
                Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    var message = e.Message.Substring(14);
                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        // A new payload replaces the selection; an identical one toggles it off by
                        // clearing the filter info, the selection and PreviousState.
                        if (!string.Equals(PreviousState, message))
                        {
                            SelectedValues = new JavaScriptSerializer().Deserialize<List<ItemSelection>>(message);
                            if (SelectedValues != null)
                            {
                                // Filter info is built against the report stored under this
                                // control's Tag string in CurrentDashboardReport.Reports.
                                SelectedFilterInfo = this.GetFilterInfo(this.SelectedValues, CurrentDashboardReport.Reports[Convert.ToString(Tag)]);
                            }
                            PreviousState = message;
                        }
                        else
                        {
                            SelectedFilterInfo = null;
                            SelectedValues = null;
                            PreviousState = "";
                        }
                    }
                }));
            }
            else if (e.Message.Contains("#ChartProperties#")) // Setting the chart properties from JS to dashboard
            {
                string message = e.Message.Replace("#ChartPropertiesChanged#:", "");
                Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    // Refresh stays disabled for the whole property copy and is re-enabled at the
                    // end, so the browser is not re-rendered with state it just reported.
                    this.DisableBrowserRefresh = true;
                    ChartPropertiesFromJS chartProps = new JavaScriptSerializer().Deserialize<ChartPropertiesFromJS>(message);


                    // With responsive mode on, a hidden legend reported by the browser keeps the
                    // previous IsLegendModeEnabled. For example, if the flag is true and
                    // ShowLegend is false it stays true, while ShowLegend true sets it true. The
                    // axis and adornment flags follow the same pattern.
                    this.IsLegendModeEnabled = IsResponsivePropertiesEnabled && !chartProps.ShowLegend ? IsLegendModeEnabled : chartProps.ShowLegend;

                    this.IsAdornmentModeEnabled = IsResponsivePropertiesEnabled && !chartProps.ShowAdornmentInfo ? IsAdornmentModeEnabled : chartProps.ShowAdornmentInfo;

                    this.ShowAdornmentInfo = chartProps.ShowAdornmentInfo;

                    this.ShowLegend = chartProps.ShowLegend;

                    // Title-casing turns a value such as "bottom" into "Bottom" so it matches the
                    // enum name; Enum.Parse throws if no name matches.
                    if (this.ShowLegend)
                        this.LegendPosition = (LegendDockPosition)Enum.Parse(typeof(LegendDockPosition), CultureInfo.CurrentCulture.TextInfo.ToTitleCase(chartProps.LegendPosition));

                    if (this is DashboardEjProportionChart)
                    {
                        // Proportion charts take the header flag from this control's own
                        // ShowHeader, not from the browser payload.
                        this.IsHeaderTextModeEnabled = IsResponsivePropertiesEnabled && !this.ShowHeader ? IsHeaderTextModeEnabled : this.ShowHeader;

                        if (this.ChartType == SeriesType.Pie)
                        {
                            // A zero coefficient is treated as not supplied and replaced with 0.8;
                            // DoughnutSize below is handled the same way.
                            this.PieDoughnutCoefficient = chartProps.PieDoughnutCoefficient == 0 ? 0.8 : chartProps.PieDoughnutCoefficient;
                        }

                        if (this.ChartType == SeriesType.Doughnut)
                        {
                            this.DoughnutSize = chartProps.DoughnutSize == 0 ? 0.8 : chartProps.DoughnutSize;
                        }
                    }
                    else
                    {
                        this.IsPrimaryAxisModeEnabled = IsResponsivePropertiesEnabled && !chartProps.ShowXAxis ? IsPrimaryAxisModeEnabled : chartProps.ShowXAxis;

                        this.IsSecondaryAxisModeEnabled = IsResponsivePropertiesEnabled && !chartProps.ShowYAxis ? IsSecondaryAxisModeEnabled : chartProps.ShowYAxis;

                        this.IsSecondaryYAxisModeEnabled = IsResponsivePropertiesEnabled && !chartProps.ShowSecondaryYAxis ? IsSecondaryYAxisModeEnabled : chartProps.ShowSecondaryYAxis;

                        this.ShowXAxis = chartProps.ShowXAxis;

                        this.ShowYAxis = chartProps.ShowYAxis;

                        this.ShowSecondaryYAxis = chartProps.ShowSecondaryYAxis;

                        // Enum.Parse here is case-sensitive, so the browser must send the
                        // rotation's exact enum name.
                        this.LabelRotationValue = (AxisLabelRotation)Enum.Parse(typeof(AxisLabelRotation), chartProps.LabelRotationValue);
                    }
                    this.DisableBrowserRefresh = false;
                }));
            }
            else if (e.Message.Length > 11 && e.Message.Substring(0, 11).Contains("#DDLValues#"))
            {
                // Substring(12) skips the 11-character tag plus one separator before the JSON.
                var message = e.Message.Substring(12);
                if (!string.IsNullOrWhiteSpace(message))
                {
                    // The drill payload is deserialized on the calling thread; only the list
                    // changes and re-rendering are dispatched.
                    this.SelectedDrillValues = new JavaScriptSerializer().Deserialize<ItemSelection>(message);
                    Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        if (this.SelectedDrillValues.SelectedItems[0] == "BackAction" && this.DataEngine != null)
                        {
                            if (this.SelectedDrillValues.SelectedItems.Count > 1)
                            {
                                // The loop keeps the first backIndex - 1 entries. With [A, B, C]
                                // and level "1", backIndex is 2, so it removes index 1 twice to
                                // leave [A]. Level "0" gives backIndex 1 and empties the list.
                                var backIndex = Convert.ToInt16(this.SelectedDrillValues.SelectedItems[1], CultureInfo.InvariantCulture) + 1;
                                for (var i = _selectedValues.Count; i >= backIndex; i--)
                                {
                                    if (_selectedValues.Count > (backIndex - 1))
                                        _selectedValues.RemoveAt((backIndex - 1));
                                }
                            }
                            else
                            {
                                // Without a level index, the back action steps up a single level.
                                _selectedValues.RemoveAt(_selectedValues.Count - 1); //for back arrow remove the last item.
                            }
                            // Once the path is empty, the chart returns to its undrilled state
                            // through Refresh.
                            if (_selectedValues.Count != 0)
                            {
                                GetSecondLevelDrillChart(_selectedValues);
                            }
                            else
                            {
                                this.Refresh(); //Refresh the chart with initial state.
                            }
                        }
                        else
                        {
                            // An empty drill value is added only when it would be the first level;
                            // otherwise only non-empty values extend the path.
                            if (_selectedValues.Count == 0 || !(String.IsNullOrEmpty(this.SelectedDrillValues.SelectedItems[0])))
                            {
                                _selectedValues.Add(this.SelectedDrillValues.SelectedItems[0]);
                                this.GetSecondLevelDrillChart(_selectedValues);
                            }
                        }
                    }));
                }

            }
        }

        #endregion

        #endregion


    }
}
