/*
 * Declares the dependency properties shared by the dashboard chart widgets, and their change
 * callbacks turn each edit into work on the concrete chart. Most callbacks cast the sender in turn
 * to the standard, comparison or proportion chart, and the first cast that succeeds picks the
 * branch. A typical branch records old and new values with AddToUndoStack and sets IsDirty. Then,
 * only when a WebBrowser exists, it sends one lowercased value through InjectPropertyToBrowser or
 * redraws with Refresh. The chart type, sort, tree view filter and drilldown callbacks also edit
 * report data or notify the designer through the static _mainWindow.
 */
#region Using Directives

namespace DashboardApplication.Modules.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using DashboardApplication.Localization;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.JavaScript.DataVisualization;

    #endregion

    /// <summary>
    /// <para>Represents the DashboardEjCommonChart control.</para>
    /// </summary>
    public partial class DashboardEjCommonChart : DashboardDataControl
    {
        /// <summary>
        /// Gets or sets Internal Main window instance.
        /// </summary>
        internal static MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;

        /// <summary>
        /// Member details for SeriesColorIndex dependency property
        /// </summary>
        public static readonly DependencyProperty SeriesColorIndexProperty = DependencyProperty.Register(
            "SeriesColorIndex",
            typeof(int),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(0));

        /// <summary>
        /// Member details for SelectedFilterInfo dependency property
        /// </summary>
        public static readonly DependencyProperty SelectedFilterInfoProperty = DependencyProperty.Register(
            "SelectedFilterInfo",
            typeof(List<SelectedFilterValue>),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(null));

        /// <summary>
        /// Member details for SelectedValues dependency property
        /// </summary>
        public static readonly DependencyProperty SelectedValuesProperty = DependencyProperty.Register(
            "SelectedValues",
            typeof(List<ItemSelection>),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(null));

        /// <summary>
        /// Member details for Measures dependency property
        /// </summary>
        public static readonly DependencyProperty MeasuresProperty = DependencyProperty.Register(
            "Measures",
            typeof(ObservableCollection<HeaderAliasPair>),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(null));

        /// <summary>Gets or sets the Measures dependency property.</summary>
        public ObservableCollection<HeaderAliasPair> Measures
        {
            // The registered default is null, so this returns null until a collection is assigned.
            // The chart type callback reads Count and adds or removes an entry whose
            // UniqueColumnName is "All", so the stored collection is edited in place rather than
            // replaced.
            get { return (ObservableCollection<HeaderAliasPair>)this.GetValue(MeasuresProperty); }
            // No change callback is registered for Measures, so assigning a new collection only
            // stores it. Adding or removing items in the current collection never passes through
            // this setter, because the stored reference stays the same.
            set { this.SetValue(MeasuresProperty, value); }
        }

        /// <summary>
        /// Member details for IsPlotAxisEnable dependency property
        /// </summary>
        public static readonly DependencyProperty IsPlotAxisEnableProperty = DependencyProperty.Register(
            "IsPlotAxisEnable",
            typeof(bool),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(false));

        /// <summary>
        /// Member details for AxisColumns dependency property
        /// </summary>
        public static readonly DependencyProperty AxisColumnsProperty = DependencyProperty.Register(
            "AxisColumns",
            typeof(ObservableCollection<AxisColumn>),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(null));

        /// <summary>
        /// Member details for SeriesColorPalette dependency property
        /// </summary>
        public static readonly DependencyProperty SeriesColorPaletteProperty =
            DependencyProperty.Register(
                "SeriesColorPalette",
                typeof(ObservableCollection<SeriesColor>),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(null));

        /// <summary>Gets or sets the SeriesColorPalette dependency property.</summary>
        public ObservableCollection<SeriesColor> SeriesColorPalette
        {
            // The default is null, so every chart starts without a palette and no collection
            // instance is shared between charts through the metadata default. Adding to the
            // collection is invisible to the dependency system; only assigning a different
            // collection changes the stored value.
            get { return (ObservableCollection<SeriesColor>)this.GetValue(SeriesColorPaletteProperty); }
            set { this.SetValue(SeriesColorPaletteProperty, value); }
        }

        /// <summary>
        /// Member details for ShowSegmentWiseLabel dependency property
        /// </summary>
        public static readonly DependencyProperty ShowSegmentWiseLabelProperty = DependencyProperty.Register(
            "ShowSegmentWiseLabel",
            typeof(bool),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(
                true,
                new PropertyChangedCallback(
                    (obj, args) =>
                    {
                        // Only the standard chart and the comparison chart react here. A
                        // proportion chart, or any other sender, gets the new value stored and
                        // nothing else. Neither branch checks WebBrowser before calling Refresh,
                        // so the redraw is requested even while no browser is attached.
                        var widget = obj as DashboardEjChart;
                        var grid = obj as DashboardEjComparisonChart;
                        if (widget != null)
                        {
                            // The undo entry is recorded before IsDirty and Refresh, so it exists
                            // even if the redraw that follows throws. The key string matches the
                            // registered property name, and both the old and the new value are
                            // passed along.
                            widget.AddToUndoStack(widget, "ShowSegmentWiseLabel", args.OldValue, args.NewValue);
                            widget.IsDirty = true;
                            widget.Refresh();
                        }
                        else if (grid != null)
                        {
                            grid.AddToUndoStack(grid, "ShowSegmentWiseLabel", args.OldValue, args.NewValue);
                            grid.IsDirty = true;
                            grid.Refresh();
                        }
                    })));

        /// <summary>
        /// Member details for UseDefaultPalette dependency property
        /// </summary>
        public static readonly DependencyProperty UseDefaultPaletteProperty =
            DependencyProperty.Register(
                "UseDefaultPalette",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // All three casts are taken before any test, and the tests run in the
                            // order standard, comparison, proportion; only the first non-null cast
                            // is handled. Every branch does the same steps: an undo entry, the
                            // dirty flag, and, when a browser exists, a redraw with responsive
                            // properties enabled.
                            var widget = obj as DashboardEjChart;
                            var comparison = obj as DashboardEjComparisonChart;
                            var proportion = obj as DashboardEjProportionChart;
                            if (widget != null)
                            {
                                var w = widget;
                                if (w != null)
                                {
                                    w.AddToUndoStack(w, "UseDefaultPalette", args.OldValue, args.NewValue);
                                    w.IsDirty = true;
                                    if (w.WebBrowser != null)
                                    {
                                        // IsResponsivePropertiesEnabled is set before Refresh, so
                                        // the redraw runs with that flag on. Without a WebBrowser,
                                        // the flag is left untouched and no redraw happens, but
                                        // the undo entry and the dirty flag still record the
                                        // change.
                                        w.IsResponsivePropertiesEnabled = true;
                                        w.Refresh();
                                    }
                                }
                            }
                            else if (comparison != null)
                            {
                                var c = comparison;
                                if (c != null)
                                {
                                    // The comparison chart branch repeats the standard chart's
                                    // steps with the same undo key, UseDefaultPalette, so undo
                                    // entries for this flag look alike whatever chart kind
                                    // produced them.
                                    c.AddToUndoStack(c, "UseDefaultPalette", args.OldValue, args.NewValue);
                                    c.IsDirty = true;
                                    if (c.WebBrowser != null)
                                    {
                                        c.IsResponsivePropertiesEnabled = true;
                                        c.Refresh();
                                    }
                                }
                            }
                            else if (proportion != null)
                            {
                                var p = proportion;
                                if (p != null)
                                {
                                    // The proportion chart branch is reached only when both
                                    // earlier casts failed; its steps and the browser condition
                                    // match the other two branches.
                                    p.AddToUndoStack(p, "UseDefaultPalette", args.OldValue, args.NewValue);
                                    p.IsDirty = true;
                                    if (p.WebBrowser != null)
                                    {
                                        p.IsResponsivePropertiesEnabled = true;
                                        p.Refresh();
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for IsShowSecondaryAxis dependency property
        /// </summary>
        public static readonly DependencyProperty IsShowSecondaryAxisProperty = DependencyProperty.Register(
            "IsShowSecondaryAxis",
            typeof(bool),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(
                false
  ));

        /// <summary>Gets or sets the IsShowSecondaryAxis dependency property.</summary>
        public bool IsShowSecondaryAxis
        {
            // No callback is registered, so setting this only stores the flag, which defaults to
            // false. Nothing is marked dirty, recorded for undo or redrawn when it changes.
            get { return (bool)this.GetValue(IsShowSecondaryAxisProperty); }
            set { this.SetValue(IsShowSecondaryAxisProperty, value); }
        }

        /// <summary>
        /// Member details for ShowSecondaryAxisGridLine dependency property
        /// </summary>
        public static readonly DependencyProperty ShowSecondaryAxisGridLineProperty = DependencyProperty.Register(
            "ShowSecondaryAxisGridLine",
            typeof(bool),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(
                false,
                new PropertyChangedCallback(
                    (obj, args) =>
                    {
                        // Only standard and comparison charts react. The browser injection here is
                        // not guarded by a WebBrowser check. The boolean is sent as lowercase
                        // text: setting true passes "True".ToLowerInvariant(), which is "true",
                        // and false becomes "false".
                        var ejChart = obj as DashboardEjChart;
                        if (ejChart != null)
                        {
                            var chart = ejChart;
                            if (chart != null)
                            {
                                chart.AddToUndoStack(chart, "ShowSecondaryAxisGridLine", args.OldValue, args.NewValue);
                                chart.IsDirty = true;
                                chart.InjectPropertyToBrowser(
                                    "ShowSecondaryAxisGridLine",
                                    args.NewValue.ToString().ToLowerInvariant());
                            }
                        }
                        else
                        {
                            // This branch is reached only when the sender is not a standard chart.
                            // A proportion chart falls through both casts, so for it only the
                            // stored value changes.
                            var comaprisonChart = obj as DashboardEjComparisonChart;
                            if (comaprisonChart != null)
                            {
                                var comaprison = comaprisonChart;
                                if (comaprison != null)
                                {
                                    comaprison.AddToUndoStack(comaprison, "ShowSecondaryAxisGridLine", args.OldValue, args.NewValue);
                                    comaprison.IsDirty = true;
                                    comaprison.InjectPropertyToBrowser(
                                        "ShowSecondaryAxisGridLine",
                                        args.NewValue.ToString().ToLowerInvariant());
                                }
                            }
                        }
                    })));

        /// <summary>Gets or sets the ShowSecondaryAxisGridLine dependency property.</summary>
        public bool ShowSecondaryAxisGridLine
        {
            get { return (bool)this.GetValue(ShowSecondaryAxisGridLineProperty); }
            set { this.SetValue(ShowSecondaryAxisGridLineProperty, value); }
        }

        /// <summary>
        /// Member details for IsReportLinked dependency property
        /// </summary>
        public static readonly DependencyProperty IsReportLinkedProperty = DependencyProperty.Register(
            "IsReportLinked",
            typeof(bool),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(
                               true
           ));

        /// <summary>
        /// Member details for IsResponsive dependency property
        /// </summary>
        public static readonly DependencyProperty IsResponsiveProperty = DependencyProperty.Register(
            "IsResponsive",
            typeof(bool),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(
                true,
                new PropertyChangedCallback(
                    (obj, args) =>
                    {
                        // No undo entry is recorded for this flag. The chart type and animation
                        // callbacks set IsResponsive to false. When that really changes it from
                        // true, this callback runs nested inside theirs, marking dirty and calling
                        // Refresh before they call Refresh themselves.
                        var ejChart = obj as DashboardEjChart;
                        if (ejChart != null)
                        {
                            var chart = ejChart;
                            if (chart != null)
                            {
                                chart.IsDirty = true;
                                chart.Refresh();
                            }
                        }
                        else
                        {
                            // A comparison chart is tested only after the standard chart cast
                            // fails. Like the other branches here, it redraws without checking for
                            // a WebBrowser.
                            var comaprisonChart = obj as DashboardEjComparisonChart;
                            if (comaprisonChart != null)
                            {
                                var comaprison = comaprisonChart;
                                if (comaprison != null)
                                {
                                    comaprison.IsDirty = true;
                                    comaprison.Refresh();
                                }
                            }
                            else
                            {
                                // The proportion chart is tested last and follows the same two
                                // steps: the dirty flag, then an unguarded Refresh.
                                var proportionChart = obj as DashboardEjProportionChart;
                                if (proportionChart != null)
                                {
                                    proportionChart.IsDirty = true;
                                    proportionChart.Refresh();
                                }
                            }
                        }
                    })));

        /// <summary>
        /// Member details for IsLegendModeEnabled dependency property
        /// </summary>
        public static readonly DependencyProperty IsLegendModeEnabledProperty = DependencyProperty.Register(
            "IsLegendModeEnabled",
            typeof(bool),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(
                false,
                new PropertyChangedCallback(
                    (obj, args) =>
                        {
                            (obj as DashboardEjCommonChart).AddToUndoStack((obj as DashboardEjCommonChart), "IsLegendModeEnabled", args.OldValue, args.NewValue);
                        })));

        /// <summary>
        /// Member details for IsAdornmentModeEnabled dependency property
        /// </summary>
        public static readonly DependencyProperty IsAdornmentModeEnabledProperty = DependencyProperty.Register(
            "IsAdornmentModeEnabled",
            typeof(bool),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(
                false
                ));

        /// <summary>
        /// Member details for IsHeaderTextModeEnabled dependency property
        /// </summary>
        public static readonly DependencyProperty IsHeaderTextModeEnabledProperty = DependencyProperty.Register(
            "IsHeaderTextModeEnabled",
            typeof(bool),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(
                false,
                new PropertyChangedCallback(
                    (obj, args) =>
                    {
                        (obj as DashboardEjCommonChart).AddToUndoStack((obj as DashboardEjCommonChart), "IsHeaderTextModeEnabled", args.OldValue, args.NewValue);
                    })));

        /// <summary>
        /// Member details for IsPrimaryAxisModeEnabled dependency property
        /// </summary>
        public static readonly DependencyProperty IsPrimaryAxisModeEnabledProperty = DependencyProperty.Register(
            "IsPrimaryAxisModeEnabled",
            typeof(bool),
            typeof(DashboardEjCommonChart),
             new PropertyMetadata(
                false,
                new PropertyChangedCallback(
                    (obj, args) =>
                    {
                        (obj as DashboardEjCommonChart).AddToUndoStack((obj as DashboardEjCommonChart), "IsPrimaryAxisModeEnabled", args.OldValue, args.NewValue);
                    })));

        /// <summary>
        /// Member details for IsSecondaryAxisModeEnabled dependency property
        /// </summary>
        public static readonly DependencyProperty IsSecondaryAxisModeEnabledProperty = DependencyProperty.Register(
            "IsSecondaryAxisModeEnabled",
            typeof(bool),
            typeof(DashboardEjCommonChart),
             new PropertyMetadata(
                false
                  ));
        /// <summary>
        /// Member details for IsSecondaryYAxisModeEnabled dependency property
        /// </summary>
        public static readonly DependencyProperty IsSecondaryYAxisModeEnabledProperty = DependencyProperty.Register(
            "IsSecondaryYAxisModeEnabled",
            typeof(bool),
            typeof(DashboardEjCommonChart),
             new PropertyMetadata(
                false
                  ));

        /// <summary>
        /// Member details for PieDoughnutCoefficient dependency property
        /// </summary>
        public static readonly DependencyProperty PieDoughnutCoefficientProperty =
            DependencyProperty.Register(
                "PieDoughnutCoefficient",
                typeof(double),
                typeof(DashboardEjChart),
                new PropertyMetadata(
                    0.8,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // Only a proportion chart sender is handled. For any other sender, the
                            // double, default 0.8, is stored and nothing else happens. IsDirty is
                            // set before the undo entry is recorded here.
                            var proportion = obj as DashboardEjProportionChart;
                            if (proportion != null)
                            {
                                proportion.IsDirty = true;
                                proportion.AddToUndoStack(proportion, "PieDoughnutCoefficient", args.OldValue, args.NewValue);
                                // No single key is injected for this value; when a browser exists,
                                // the whole chart is redrawn so the new coefficient is picked up
                                // by Refresh.
                                if (proportion.WebBrowser != null)
                                {
                                    proportion.Refresh();
                                }
                            }
                        })));

        /// <summary>
        /// Member details for DoughnutSize dependency property
        /// </summary>
        public static readonly DependencyProperty DoughnutSizeProperty =
            DependencyProperty.Register(
                "DoughnutSize",
                typeof(double),
                typeof(DashboardEjProportionChart),
                new PropertyMetadata(
                    0.8,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // These are the same steps as the coefficient callback above, but the
                            // undo entry is recorded first. Example: a change from 0.8 to 0.5
                            // produces one undo entry holding 0.8 and 0.5 and, when a browser
                            // exists, one Refresh.
                            var proportion = obj as DashboardEjProportionChart;
                            if (proportion != null)
                            {
                                proportion.AddToUndoStack(proportion, "DoughnutSize", args.OldValue, args.NewValue);
                                proportion.IsDirty = true;
                                if (proportion.WebBrowser != null)
                                {
                                    proportion.Refresh();
                                }
                            }
                        })));

        /// <summary>
        /// Member details for TrendLines dependency property
        /// </summary>
        public static readonly DependencyProperty TrendLinesProperty = DependencyProperty.Register(
            "TrendLines",
            typeof(ObservableCollection<TrendLine>),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(null));

        /// <summary>Gets or sets the TrendLines dependency property.</summary>
        public ObservableCollection<TrendLine> TrendLines
        {
            // The default is null, so this returns null until a collection is assigned.
            // EnableTrendLines is a separate flag with no callback, so toggling it does not touch
            // this collection, and editing the collection does not touch the flag.
            get { return (ObservableCollection<TrendLine>)this.GetValue(TrendLinesProperty); }
            set { this.SetValue(TrendLinesProperty, value); }
        }

        /// <summary>
        /// Member details for CustomLegends dependency property
        /// </summary>
        public static readonly DependencyProperty CustomLegendsProperty =
            DependencyProperty.Register(
                "CustomLegends",
                typeof(ObservableCollection<CustomLegend>),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(null));

        /// <summary>Gets or sets the CustomLegends dependency property.</summary>
        public ObservableCollection<CustomLegend> CustomLegends
        {
            // CustomLegends, SeriesCustomLegends and GroupCustomLegends are three separate
            // collections of the same item type. Each is null by default, and each is replaced
            // only through its own setter. None registers a callback; redraws for custom legends
            // come from the IsCustomLegend, IsGeneralCustomLegend and IsGroupCustomLegend flags.
            get { return (ObservableCollection<CustomLegend>)this.GetValue(CustomLegendsProperty); }
            set { this.SetValue(CustomLegendsProperty, value); }
        }

        /// <summary>
        /// Member details for SeriesCustomLegends dependency property
        /// </summary>
        public static readonly DependencyProperty SeriesCustomLegendsProperty =
            DependencyProperty.Register(
                "SeriesCustomLegends",
                typeof(ObservableCollection<CustomLegend>),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(null));

        /// <summary>Gets or sets the SeriesCustomLegends dependency property.</summary>
        public ObservableCollection<CustomLegend> SeriesCustomLegends
        {
            // This collection is independent of CustomLegends even though it holds the same item
            // type; filling one leaves the other null or unchanged.
            get { return (ObservableCollection<CustomLegend>)this.GetValue(SeriesCustomLegendsProperty); }
            set { this.SetValue(SeriesCustomLegendsProperty, value); }
        }

        /// <summary>
        /// Member details for CustomLegendSeriesFormat dependency property
        /// </summary>
        public static readonly DependencyProperty CustomLegendSeriesFormatProperty =
            DependencyProperty.Register(
                "CustomLegendSeriesFormat",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(ResourceWrapper.CustomLegendSettingsTitleDefaultFormat));

        /// <summary>
        /// Member details for GroupCustomLegends dependency property
        /// </summary>
        public static readonly DependencyProperty GroupCustomLegendsProperty =
            DependencyProperty.Register(
                "GroupCustomLegends",
                typeof(ObservableCollection<CustomLegend>),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(null));

        /// <summary>Gets or sets the GroupCustomLegends dependency property.</summary>
        public ObservableCollection<CustomLegend> GroupCustomLegends
        {
            // This is kept apart from the other two legend collections. The IsGroupCustomLegend
            // callback below redraws standard charts but does not read or create this collection.
            get { return (ObservableCollection<CustomLegend>)this.GetValue(GroupCustomLegendsProperty); }
            set { this.SetValue(GroupCustomLegendsProperty, value); }
        }

        /// <summary>
        /// Member details for SortingMeasures dependency property
        /// </summary>
        public static readonly DependencyProperty SortingMeasuresProperty =
            DependencyProperty.Register(
                "SortingMeasures",
                typeof(ObservableCollection<HeaderAliasPair>),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(null));

        /// <summary>
        /// Member details for CustomComparisonTypes dependency property
        /// </summary>
        public static readonly DependencyProperty CustomComparisonTypesProperty =
            DependencyProperty.Register(
                "CustomComparisonTypes",
                typeof(ObservableCollection<CustomChartType>),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                null,
                (obj, args) =>
                {
                    (obj as DashboardEjCommonChart).AddToUndoStack((obj as DashboardEjCommonChart), "CustomComparisonTypes", args.OldValue, args.NewValue);
                }));

        /// <summary>Gets or sets the CustomComparisonTypes dependency property.</summary>
        public ObservableCollection<CustomChartType> CustomComparisonTypes
        {
            // Assigning a new collection here runs the registered callback, which records an undo
            // entry keyed CustomComparisonTypes. Adding or removing items in the existing
            // collection records nothing, because the stored reference does not change.
            get { return (ObservableCollection<CustomChartType>)this.GetValue(CustomComparisonTypesProperty); }
            set { this.SetValue(CustomComparisonTypesProperty, value); }
        }

        /// <summary>
        /// Member details for IsMultipleMeasure dependency property
        /// </summary>
        public static readonly DependencyProperty IsMultipleMeasureProperty =
            DependencyProperty.Register(
                "IsMultipleMeasure",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false));

        /// <summary>
        /// Member details for IsCategoryEnable dependency property
        /// </summary>
        public static readonly DependencyProperty IsCategoryEnableProperty =
            DependencyProperty.Register(
                "IsCategoryEnable",
                typeof(bool),
                typeof(DashboardEjCommonChart),
               new PropertyMetadata(
                    false));

        /// <summary>
        /// Member details for IsDrilldownVisible dependency property
        /// </summary>
        public static readonly DependencyProperty IsDrilldownVisibleProperty =
            DependencyProperty.Register(
                "IsDrilldownVisible",
                typeof(bool),
                typeof(DashboardEjCommonChart),
               new PropertyMetadata(
                    false));

        /// <summary>
        /// Member details for IsCrossDataSourceFilter dependency property
        /// </summary>
        public static readonly DependencyProperty IsCrossDataSourceFilterProperty =
            DependencyProperty.Register(
                "IsCrossDataSourceFilter",
                typeof(bool),
                typeof(DashboardEjCommonChart),
               new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // Standard and comparison charts only get the dirty flag here: there
                            // is no undo entry, no refresh and no browser call, so nothing is
                            // redrawn by this callback. The default is true, so the callback first
                            // runs when the flag is cleared.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                }
                            }
                            else
                            {
                                // The comparison chart branch is reached only when the standard
                                // chart cast fails. It sets the dirty flag and returns.
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                    }
                                }
                                else
                                {
                                    // The proportion chart branch is the only one that does more
                                    // than mark dirty. It also hands the widget to
                                    // DashboardReport.IsMasterFilterChanged.
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        proportionChart.IsDirty = true;
                                        // IsMasterFilterChanged receives the widget after IsDirty
                                        // is set. WPF stores the new value before invoking the
                                        // callback, so anything it reads from the widget already
                                        // reflects the new flag.
                                        DashboardReport.IsMasterFilterChanged(proportionChart);
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for IgnoreGlobalFilter dependency property
        /// </summary>
        public static readonly DependencyProperty IgnoreGlobalFilterProperty =
            DependencyProperty.Register(
                "IgnoreGlobalFilter",
                typeof(bool),
                typeof(DashboardEjCommonChart),
               new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // This mirrors the cross data source filter callback: dirty flags
                            // only, plus the master filter call for proportion charts. The default
                            // is false, so WPF first invokes this when the flag is set to true,
                            // never at registration.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        proportionChart.IsDirty = true;
                                        // As with IsCrossDataSourceFilter, only the proportion
                                        // chart triggers the static master filter check after its
                                        // dirty flag is raised.
                                        DashboardReport.IsMasterFilterChanged(proportionChart);
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for ShowXAxisTitle dependency property
        /// </summary>
        public static readonly DependencyProperty ShowXAxisTitleProperty =
            DependencyProperty.Register(
                "ShowXAxisTitle",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The value sent to the browser is the lowercase boolean under the
                            // ShowXAxisTitle key; a change to false sends "false".
                            // IsResponsivePropertiesEnabled is set just before the injection, and
                            // only when a browser exists. Proportion charts store the flag with no
                            // further step.
                            var ejChart = obj as DashboardEjChart;

                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "ShowXAxisTitle", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.IsResponsivePropertiesEnabled = true;
                                        chart.InjectPropertyToBrowser(
                                            "ShowXAxisTitle",
                                            args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        // The comparison branch keeps the same order as the
                                        // standard chart: undo entry, dirty flag, then responsive
                                        // properties and injection only when a browser exists.
                                        comaprison.AddToUndoStack(comaprison, "ShowXAxisTitle", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.IsResponsivePropertiesEnabled = true;
                                            comaprison.InjectPropertyToBrowser(
                                                "ShowXAxisTitle",
                                                args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for ShowYAxisTitle dependency property
        /// </summary>
        public static readonly DependencyProperty ShowYAxisTitleProperty =
            DependencyProperty.Register(
                "ShowYAxisTitle",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // This follows the same flow as ShowXAxisTitle, using the
                            // ShowYAxisTitle key. The key is a plain string literal, so renaming
                            // the dependency property does not update what is sent to the browser
                            // or stored as the undo key.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "ShowYAxisTitle", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.IsResponsivePropertiesEnabled = true;
                                        chart.InjectPropertyToBrowser(
                                            "ShowYAxisTitle",
                                            args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "ShowYAxisTitle", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.IsResponsivePropertiesEnabled = true;
                                            comaprison.InjectPropertyToBrowser(
                                                "ShowYAxisTitle",
                                                args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for ShowSecondaryYAxisTitle dependency property
        /// </summary>
        public static readonly DependencyProperty ShowSecondaryYAxisTitleProperty =
            DependencyProperty.Register(
                "ShowSecondaryYAxisTitle",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // This follows the same flow under the ShowSecondaryYAxisTitle key.
                            // IsSecondaryYAxisCustomText further down injects under this same key,
                            // so both properties write to one browser setting and the last one
                            // changed wins.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "ShowSecondaryYAxisTitle", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.IsResponsivePropertiesEnabled = true;
                                        chart.InjectPropertyToBrowser(
                                            "ShowSecondaryYAxisTitle",
                                            args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "ShowSecondaryYAxisTitle", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.IsResponsivePropertiesEnabled = true;
                                            comaprison.InjectPropertyToBrowser(
                                                "ShowSecondaryYAxisTitle",
                                                args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for AxisLabelIntersectAction dependency property
        /// </summary>
        public static readonly DependencyProperty AxisLabelIntersectActionIntersectActionProperty =
            DependencyProperty.Register(
                "AxisLabelIntersectAction",
                typeof(PrimaryXAxisLabelIntersectAction),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    PrimaryXAxisLabelIntersectAction.WrapLabel,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The field is named AxisLabelIntersectActionIntersectActionProperty,
                            // but the property is registered as AxisLabelIntersectAction, which is
                            // also the undo key and browser key. The enum value is turned into
                            // text with ToString and lowercased, so the default WrapLabel is sent
                            // as "wraplabel". No WebBrowser check precedes the injection.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "AxisLabelIntersectAction", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    chart.InjectPropertyToBrowser(
                                        "AxisLabelIntersectAction",
                                        args.NewValue.ToString().ToLowerInvariant());
                                }
                            }
                            else
                            {
                                // A proportion chart reaches this point, fails the comparison
                                // cast, and only the stored enum value changes.
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "AxisLabelIntersectAction", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        comaprison.InjectPropertyToBrowser(
                                            "AxisLabelIntersectAction",
                                            args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for PrimaryAxisLabelTrim dependency property
        /// </summary>
        public static readonly DependencyProperty PrimaryAxisLabelTrimInfoProperty =
            DependencyProperty.Register(
                "PrimaryAxisLabelTrim",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The field is PrimaryAxisLabelTrimInfoProperty, and the registered
                            // name is PrimaryAxisLabelTrim. The default is true; changing it to
                            // false sends "false" under PrimaryAxisLabelTrim after enabling
                            // responsive properties, and only when a browser exists.
                            var ejChart = obj as DashboardEjChart;

                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "PrimaryAxisLabelTrim", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.IsResponsivePropertiesEnabled = true;
                                        chart.InjectPropertyToBrowser(
                                            "PrimaryAxisLabelTrim",
                                            args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "PrimaryAxisLabelTrim", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.IsResponsivePropertiesEnabled = true;
                                            comaprison.InjectPropertyToBrowser(
                                                "PrimaryAxisLabelTrim",
                                                args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                        })));



        /// <summary>
        /// Member details for ShowAdornment dependency property
        /// </summary>
        public static readonly DependencyProperty ShowAdornmentProperty = DependencyProperty.Register(
            "ShowAdornment",
            typeof(bool),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(
                true,
                 new PropertyChangedCallback(
                    (obj, args) =>
                            {
                                // Only proportion charts react. The undo key is ShowAdornment, but
                                // the browser key is ShowValueLabel, the same key
                                // ShowAdornmentInfo uses for standard and comparison charts. The
                                // two flags therefore drive one browser setting, split by chart
                                // kind.
                                var proportion = obj as DashboardEjProportionChart;
                                if (proportion != null)
                                {
                                    proportion.AddToUndoStack(proportion, "ShowAdornment", args.OldValue, args.NewValue);
                                    proportion.IsDirty = true;
                                    if (proportion.WebBrowser != null)
                                    {
                                        proportion.IsResponsivePropertiesEnabled = true;
                                        // The injected value is the lowercased boolean, for
                                        // example "false" when value labels are switched off on a
                                        // pie style chart.
                                        proportion.InjectPropertyToBrowser(
                                            "ShowValueLabel",
                                            args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            })));

        /// <summary>
        /// Member details for ShowAdornmentInfo dependency property
        /// </summary>
        public static readonly DependencyProperty ShowAdornmentInfoProperty =
            DependencyProperty.Register(
                "ShowAdornmentInfo",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The stored flag starts false here, while ShowAdornment starts true,
                            // so the two chart families begin with opposite values for the same
                            // ShowValueLabel browser key. Standard and comparison charts record
                            // undo, mark dirty, and inject only when a browser exists.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "ShowAdornmentInfo", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.IsResponsivePropertiesEnabled = true;
                                        chart.InjectPropertyToBrowser(
                                            "ShowValueLabel",
                                            args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "ShowAdornmentInfo", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.IsResponsivePropertiesEnabled = true;
                                            comaprison.InjectPropertyToBrowser(
                                                "ShowValueLabel",
                                                args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for ShowMarker dependency property
        /// </summary>
        public static readonly DependencyProperty ShowMarkerProperty =
            DependencyProperty.Register(
                "ShowMarker",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The default is true. The value is sent under ShowMarker as "true" or
                            // "false". EnableMarker, registered further down without a callback,
                            // is a separate flag that this callback neither reads nor sets.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "ShowMarker", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.IsResponsivePropertiesEnabled = true;
                                        chart.InjectPropertyToBrowser(
                                            "ShowMarker",
                                            args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "ShowMarker", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.IsResponsivePropertiesEnabled = true;
                                            comaprison.InjectPropertyToBrowser(
                                                "ShowMarker",
                                                args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for ShowVerticalLine dependency property
        /// </summary>
        public static readonly DependencyProperty ShowVerticalLineProperty =
            DependencyProperty.Register(
                "ShowVerticalLine",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // IsDirty is set first. The undo entry and the injection both happen
                            // only when a WebBrowser exists, so a change made before a browser is
                            // attached leaves no undo entry. The chart type callback sets this
                            // flag to true on every type change, and if it was false, that nested
                            // run lands here.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.AddToUndoStack(chart, "ShowVerticalLine", args.OldValue, args.NewValue);
                                        chart.InjectPropertyToBrowser(
                                            "ShowVerticalLine",
                                            args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        // The comparison branch uses the same ordering: the dirty
                                        // flag unconditionally, then undo and injection only with
                                        // a browser present.
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.AddToUndoStack(comaprison, "ShowVerticalLine", args.OldValue, args.NewValue);
                                            comaprison.InjectPropertyToBrowser(
                                                "ShowVerticalLine",
                                                args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for ShowChartHeader dependency property
        /// </summary>
        public static readonly DependencyProperty ShowChartHeaderProperty =
            DependencyProperty.Register(
                "ShowChartHeader",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false));

        /// <summary>
        /// Member details for ShowHorizontalLine dependency property
        /// </summary>
        public static readonly DependencyProperty ShowHorizontalLineProperty =
            DependencyProperty.Register(
                "ShowHorizontalLine",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // Here the undo entry is recorded whether or not a browser exists;
                            // only the injection waits for one. The chart type callback computes
                            // this flag from the new type, so a type change that flips it also
                            // produces an undo entry keyed ShowHorizontalLine next to the
                            // ChartType entry.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    chart.AddToUndoStack(chart, "ShowHorizontalLine", args.OldValue, args.NewValue);
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.InjectPropertyToBrowser(
                                            "ShowHorizontalLine",
                                            args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        // The dirty flag is set before the undo entry in this
                                        // branch; both happen before the browser check.
                                        comaprison.IsDirty = true;
                                        comaprison.AddToUndoStack(comaprison, "ShowHorizontalLine", args.OldValue, args.NewValue);
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.InjectPropertyToBrowser(
                                                "ShowHorizontalLine",
                                                args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for ChartVisualization dependency property
        /// </summary>
        public static readonly DependencyProperty ChartVisualizationProperty = DependencyProperty.Register(
            "ChartVisualization",
            typeof(bool),
            typeof(DashboardEjCommonChart),
                  new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                                {
                                    // No undo entry is recorded. Each of the three chart kinds
                                    // sets IsDirty and, when a browser exists, redraws with
                                    // Refresh; the branches differ only in which cast succeeded.
                                    var ejChart = obj as DashboardEjChart;
                                    if (ejChart != null)
                                    {
                                        var chart = ejChart;
                                        if (chart != null)
                                        {
                                            chart.IsDirty = true;
                                            if (chart.WebBrowser != null)
                                            {
                                                chart.Refresh();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        var comaprisonChart = obj as DashboardEjComparisonChart;
                                        if (comaprisonChart != null)
                                        {
                                            var comaprison = comaprisonChart;
                                            if (comaprison != null)
                                            {
                                                comaprison.IsDirty = true;
                                                if (comaprison.WebBrowser != null)
                                                {
                                                    comaprison.Refresh();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            var proportionChart = obj as DashboardEjProportionChart;
                                            if (proportionChart != null)
                                            {
                                                var proportion = proportionChart;
                                                if (proportion != null)
                                                {
                                                    proportion.IsDirty = true;
                                                    if (proportion.WebBrowser != null)
                                                    {
                                                        proportion.Refresh();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                })));
       
     
        /// <summary>
        /// Member details for ShowLegendForProportionChart dependency property
        /// </summary>
        public static readonly DependencyProperty ShowLegendForProportionChartProperty =
            DependencyProperty.Register(
                "ShowLegendForProportionChart",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // This separate proportion-only flag uses ShowLegend as its browser
                            // key, the same key ShowLegendProperty sends for standard and
                            // comparison charts. The defaults differ: false here, true there.
                            var proportion = obj as DashboardEjProportionChart;
                           
                            if (proportion != null)
                            {
                                proportion.AddToUndoStack(proportion, "ShowLegendForProportionChart", args.OldValue, args.NewValue);
                                proportion.IsDirty = true;
                                if (proportion.WebBrowser != null)
                                {
                                    proportion.IsResponsivePropertiesEnabled = true;
                                    proportion.InjectPropertyToBrowser(
                                        "ShowLegend",
                                        args.NewValue.ToString().ToLowerInvariant());
                                }
                            }
                        })));

        /// <summary>
        /// Member details for ShowLegend dependency property
        /// </summary>
        public static readonly DependencyProperty ShowLegendProperty =
            DependencyProperty.Register(
                "ShowLegend",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The default is true. Only standard and comparison charts are
                            // handled; the proportion chart's legend flag is
                            // ShowLegendForProportionChart above, so setting ShowLegend on a
                            // proportion chart only stores the value.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "ShowLegend", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.IsResponsivePropertiesEnabled = true;
                                        chart.InjectPropertyToBrowser(
                                            "ShowLegend",
                                            args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "ShowLegend", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.IsResponsivePropertiesEnabled = true;
                                            comaprison.InjectPropertyToBrowser(
                                                "ShowLegend",
                                                args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for ShowLabelAngleValue dependency property
        /// </summary>
        public static readonly DependencyProperty ShowLabelAngleValueProperty =
            DependencyProperty.Register(
                "ShowLabelAngleValue",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // This redraws the whole chart rather than injecting a key, and
                            // records no undo entry. Only standard and comparison charts are
                            // handled, and only when a browser exists.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for LegendPosition dependency property
        /// </summary>
        public static readonly DependencyProperty LegendPositionProperty =
            DependencyProperty.Register(
                "LegendPosition",
                typeof(LegendDockPosition),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    LegendDockPosition.Right,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The enum becomes text: the default LegendDockPosition.Right is sent
                            // as "right". All three chart kinds record undo, mark dirty, and
                            // inject only when a browser exists.
                            var ejchart = obj as DashboardEjChart;
                            if (ejchart != null)
                            {
                                var chart = ejchart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "LegendPosition", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.InjectPropertyToBrowser(
                                            "LegendPosition",
                                            args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "LegendPosition", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.InjectPropertyToBrowser(
                                                "LegendPosition",
                                                args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                                else
                                {
                                    // The proportion chart is the third candidate, reached only
                                    // after the standard and comparison casts fail. It uses the
                                    // same LegendPosition key and lowercase value.
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null)
                                        {
                                            proportion.AddToUndoStack(proportion, "LegendPosition", args.OldValue, args.NewValue);
                                            proportion.IsDirty = true;
                                            if (proportion.WebBrowser != null)
                                            {
                                                proportion.InjectPropertyToBrowser(
                                                    "LegendPosition",
                                                    args.NewValue.ToString().ToLowerInvariant());
                                            }
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for SeriesType dependency property
        /// </summary>
        public static readonly DependencyProperty SeriesTypeProperty = DependencyProperty.Register(
            "ChartType",
            typeof(SeriesType),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(
                SeriesType.Bar,
                new PropertyChangedCallback(
                    (obj, args) =>
                        {
                            // The property is registered under the name ChartType although the
                            // field is SeriesTypeProperty; the undo key is also ChartType. The
                            // standard chart branch adjusts grid lines and the "All" measure,
                            // turns off IsResponsive, notifies the designer, then redraws and
                            // marks dirty. The proportion branch skips the grid and measure steps;
                            // the comparison branch skips the measure steps and the designer
                            // notice.
                            var ejChart = obj as DashboardEjChart;
                            // The static field keeps whatever it has held since its initializer
                            // ran; this line reloads it from Application.Current on every chart
                            // type change. Later callbacks that do not reload it, such as
                            // EnableAnimation, EnableDrilldown and EnableTreeViewFilter, read the
                            // value stored here.
                            _mainWindow = Application.Current.MainWindow as MainWindow;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    // The undo entry is recorded before any dependent property
                                    // changes, so the ChartType entry precedes any entries that
                                    // the nested ShowHorizontalLine and ShowVerticalLine callbacks
                                    // add.
                                    chart.AddToUndoStack(chart, "ChartType", args.OldValue, args.NewValue);
                                    // Horizontal grid lines are on only for six types:
                                    // StackingBar, Rows, SplineArea, StepArea, StackingRows and
                                    // StackingStepArea. When ChartType is Rows the flag becomes
                                    // true, and when it is Bar it becomes false. Each assignment
                                    // that changes the flag runs the ShowHorizontalLine callback.
                                    chart.ShowHorizontalLine = chart.ChartType == SeriesType.StackingBar
                                  || chart.ChartType == SeriesType.Rows
                                  || chart.ChartType == SeriesType.SplineArea
                                  || chart.ChartType == SeriesType.StepArea
                                  || chart.ChartType == SeriesType.StackingRows
                                  || chart.ChartType == SeriesType.StackingStepArea;
                                    // Vertical lines are forced on for every type, so a vertical
                                    // line setting turned off earlier is switched back on by any
                                    // type change.
                                    chart.ShowVerticalLine = true;
                                    // This is skipped when Measures is null or empty, so no "All"
                                    // entry is ever added to an empty or missing list.
                                    if (chart.Measures != null && chart.Measures.Count > 0)
                                    {
                                        // The entry whose UniqueColumnName is "All" is removed
                                        // when the type is outside these six: TabularValueArea,
                                        // Column, SplineArea, StepArea, StackingRows and
                                        // StackingStepArea. Example: Measures [Sales, All] with
                                        // ChartType Bar becomes [Sales]; with ChartType Column it
                                        // stays unchanged.
                                        if (chart.Measures.Any(i => i.UniqueColumnName == "All") &&
                                            chart.ChartType != SeriesType.TabularValueArea &&
                                            chart.ChartType != SeriesType.Column &&
                                            chart.ChartType != SeriesType.SplineArea &&
                                            chart.ChartType != SeriesType.StepArea &&
                                            chart.ChartType != SeriesType.StackingRows &&
                                            chart.ChartType != SeriesType.StackingStepArea)
                                        {
                                            // First returns only the earliest match, so one call
                                            // removes a single "All" entry even if several exist.
                                            chart.Measures.Remove(chart.Measures.First(i => i.UniqueColumnName == "All"));
                                        }
                                        else if (chart.Measures.All(i => i.UniqueColumnName != "All") && chart.IsStackingChart)
                                        {
                                            // Otherwise, when no "All" entry exists and
                                            // IsStackingChart is true, one is appended with Alias
                                            // and UniqueColumnName both set to "All". A type in
                                            // the exclusion list that already has "All" keeps it,
                                            // and a non-stacking chart without "All" stays as it
                                            // is. Changing the ObservableCollection raises its own
                                            // collection change notifications.
                                            chart.Measures.Add(new HeaderAliasPair { Alias = "All", UniqueColumnName = "All" });
                                        }
                                    }

                                    // Setting IsResponsive to false runs that property's callback
                                    // when the value was true, which marks the chart dirty and
                                    // calls Refresh; the explicit Refresh below then redraws
                                    // again.
                                    chart.IsResponsive = false;
                                    // The designer is told about active columns only when both the
                                    // main window and the widget's report exist, using
                                    // DeferToInstant. Otherwise this step is skipped, and the
                                    // redraw below still happens.
                                    if (_mainWindow != null && chart.CurrentDashboardReport != null)
                                    {
                                        _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(
                                            chart.DataEngine,
                                            chart.CurrentDashboardReport,
                                            null,
                                            DashboardDesigner.WidgetNotificationType.DeferToInstant);
                                    }

                                    // IsDirty is set after Refresh here; the flag ends true either
                                    // way, and code that reads IsDirty during Refresh sees its
                                    // earlier value unless a nested callback already raised it.
                                    chart.Refresh();
                                    chart.IsDirty = true;
                                }
                            }
                            else
                            {
                                var proportionChart = obj as DashboardEjProportionChart;
                                if (proportionChart != null)
                                {
                                    var proportion = proportionChart;
                                    if (proportion != null)
                                    {
                                        // The proportion chart keeps its measures and grid line
                                        // flags. It records undo, turns off IsResponsive, notifies
                                        // the designer when possible, then redraws and marks
                                        // dirty.
                                        proportion.AddToUndoStack(proportion, "ChartType", args.OldValue, args.NewValue);
                                        proportion.IsResponsive = false;
                                        if (_mainWindow != null && proportion.CurrentDashboardReport != null)
                                        {
                                            // As in the standard chart branch, the main window is
                                            // checked here before it is used.
                                            _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(proportion.DataEngine, proportion.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.DeferToInstant);
                                        }
                                        // As in the standard branch, the proportion chart redraws
                                        // before its dirty flag is set.
                                        proportion.Refresh();
                                        proportion.IsDirty = true;
                                    }
                                }
                                else
                                {
                                    var comaprisonChart = obj as DashboardEjComparisonChart;
                                    if (comaprisonChart != null)
                                    {
                                        var comaprison = comaprisonChart;
                                        if (comaprison != null)
                                        {
                                            comaprison.AddToUndoStack(comaprison, "ChartType", args.OldValue, args.NewValue);
                                            // Comparison charts use a shorter list: horizontal
                                            // lines are on only for StackingBar, Rows and
                                            // SplineArea. So StepArea gives true on a standard
                                            // chart but false here.
                                            comaprison.ShowHorizontalLine = comaprison.ChartType == SeriesType.StackingBar
                                      || comaprison.ChartType == SeriesType.Rows
                                      || comaprison.ChartType == SeriesType.SplineArea;
                                            comaprison.ShowVerticalLine = true;
                                            // No designer notification is made for comparison
                                            // charts; only the IsResponsive reset and a redraw
                                            // follow the line flags.
                                            comaprison.IsResponsive = false;
                                            comaprison.Refresh();
                                            comaprison.IsDirty = true;
                                        }
                                    }
                                }
                            }
                        })));
        /// <summary>
        /// Member details for EnableAnimation dependency property
        /// </summary>
        public static readonly DependencyProperty EnableAnimationProperty =
            DependencyProperty.Register(
                "EnableAnimation",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // For standard and comparison charts, everything except the first
                            // IsDirty waits for a WebBrowser: the undo entry, the IsResponsive
                            // reset and the redraw. The static _mainWindow is read as last stored,
                            // not reloaded here.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.AddToUndoStack(chart, "EnableAnimation", args.OldValue, args.NewValue);
                                        chart.IsResponsive = false;
                                        chart.IsDirty = true;
                                        // The designer is notified before Refresh, with the same
                                        // DeferToInstant type that the chart type callback uses,
                                        // and only when the main window and the report exist.
                                        if (_mainWindow != null && chart.CurrentDashboardReport != null)
                                        {
                                            _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(
                                                chart.DataEngine,
                                                chart.CurrentDashboardReport,
                                                null,
                                                DashboardDesigner.WidgetNotificationType.DeferToInstant);
                                        }

                                        chart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            // The comparison branch has no designer notification;
                                            // it records undo, turns off IsResponsive, and
                                            // redraws.
                                            comaprison.AddToUndoStack(comaprison, "EnableAnimation", args.OldValue, args.NewValue);
                                            comaprison.IsResponsive = false;
                                            comaprison.IsDirty = true;
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null)
                                        {
                                            // The proportion chart records no undo entry for the
                                            // animation flag and does not touch IsResponsive.
                                            proportion.IsDirty = true;
                                            if (proportion.WebBrowser != null)
                                            {
                                                proportion.IsDirty = true;
                                                // IsInControlDesign is set to true for the duration
                                                // of this Refresh call and back to false right
                                                // afterwards, so it is true only while this redraw
                                                // runs.
                                                proportion.IsInControlDesign = true;
                                                proportion.Refresh();
                                                proportion.IsInControlDesign = false;
                                            }
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for IsGroupCustomLegend dependency property
        /// </summary>
        public static readonly DependencyProperty IsGroupCustomLegendProperty =
            DependencyProperty.Register(
                "IsGroupCustomLegend",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // Only standard charts react; comparison and proportion charts store
                            // the flag without marking dirty. No undo entry is recorded.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.Refresh();
                                    }
                                }
                            }
                        })));

        /// <summary>Gets or sets the IsGroupCustomLegend dependency property.</summary>
        public bool IsGroupCustomLegend
        {
            get { return (bool)this.GetValue(IsGroupCustomLegendProperty); }
            set { this.SetValue(IsGroupCustomLegendProperty, value); }
        }

        /// <summary>
        /// Member details for IsGeneralCustomLegend dependency property
        /// </summary>
        public static readonly DependencyProperty IsGeneralCustomLegendProperty =
            DependencyProperty.Register(
                "IsGeneralCustomLegend",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The default is true, while IsGroupCustomLegend defaults to false.
                            // All three chart kinds mark dirty and redraw when a browser exists;
                            // nothing in this callback sets the other legend flag.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null)
                                        {
                                            proportion.IsDirty = true;
                                            if (proportion.WebBrowser != null)
                                            {
                                                proportion.Refresh();
                                            }
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>Gets or sets the IsGeneralCustomLegend dependency property.</summary>
        public bool IsGeneralCustomLegend
        {
            get { return (bool)this.GetValue(IsGeneralCustomLegendProperty); }
            set { this.SetValue(IsGeneralCustomLegendProperty, value); }
        }

        /// <summary>
        /// Member details for IsPrimaryCustomText dependency property
        /// </summary>
        public static readonly DependencyProperty IsPrimaryCustomTextProperty =
            DependencyProperty.Register(
                "IsPrimaryCustomText",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // This sends the flag's value under the ShowXAxisTitle key, the same
                            // key the ShowXAxisTitle property uses. ToString is used without
                            // lowercasing, so true arrives as "True". No undo entry is recorded.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.InjectPropertyToBrowser(
                                            "ShowXAxisTitle",
                                            args.NewValue.ToString());
                                    }
                                }

                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.InjectPropertyToBrowser(
                                                "ShowXAxisTitle",
                                                args.NewValue.ToString());
                                        }
                                    }

                                }
                            }
                        })));

        /// <summary>
        /// Member details for IsSecondaryCustomText dependency property
        /// </summary>
        public static readonly DependencyProperty IsSecondaryCustomTextProperty =
            DependencyProperty.Register(
                "IsSecondaryCustomText",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // This is the same as the primary custom text flag, but under the
                            // ShowYAxisTitle key; with true, the string sent is "True". Only
                            // standard and comparison charts are handled.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.InjectPropertyToBrowser(
                                            "ShowYAxisTitle",
                                            args.NewValue.ToString());
                                    }
                                }

                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.InjectPropertyToBrowser(
                                                "ShowYAxisTitle",
                                                args.NewValue.ToString());
                                        }
                                    }

                                }
                            }
                        })));

        /// <summary>
        /// Member details for IsSecondaryYAxisCustomText dependency property
        /// </summary>
        public static readonly DependencyProperty IsSecondaryYAxisCustomTextProperty =
            DependencyProperty.Register(
                "IsSecondaryYAxisCustomText",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // This writes to the ShowSecondaryYAxisTitle key with the unlowered
                            // boolean text, and records no undo entry.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.InjectPropertyToBrowser(
                                            "ShowSecondaryYAxisTitle",
                                            args.NewValue.ToString());
                                    }
                                }

                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.InjectPropertyToBrowser(
                                                "ShowSecondaryYAxisTitle",
                                                args.NewValue.ToString());
                                        }
                                    }

                                }
                            }
                        })));

        /// <summary>
        /// Member details for SortingSelectedIndex dependency property
        /// </summary>
        public static readonly DependencyProperty SortingSelectedIndexProperty =
            DependencyProperty.Register(
                "SortingSelectedIndex",
                typeof(int),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    0));


        /// <summary>
        /// Member details for CustomLegendSelectedIndex dependency property
        /// </summary>
        public static readonly DependencyProperty CustomLegendSelectedIndexProperty =
            DependencyProperty.Register(
                "CustomLegendSelectedIndex",
                typeof(int),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    0));

        /// <summary>
        /// Member details for TrendLineSeriesSelectedIndex dependency property
        /// </summary>
        public static readonly DependencyProperty TrendLineSeriesSelectedIndexProperty =
            DependencyProperty.Register(
                "TrendLineSeriesSelectedIndex",
                typeof(int),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    0));


        /// <summary>
        /// Member details for TrendLineTypeSelectedIndex dependency property
        /// </summary>
        public static readonly DependencyProperty TrendLineTypeSelectedIndexProperty =
            DependencyProperty.Register(
                "TrendLineTypeSelectedIndex",
                typeof(int),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    0));

        /// <summary>
        /// Member details for PrimaryAxisCustomText dependency property
        /// </summary>
        public static readonly DependencyProperty PrimaryAxisCustomTextProperty =
            DependencyProperty.Register(
                "PrimaryAxisCustomText",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    string.Empty,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The text is sent unchanged under the XAxisTitle key, with undo
                            // recorded and the chart marked dirty first. If the text is set to
                            // null, args.NewValue is null and the ToString call throws when a
                            // browser is attached.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "PrimaryAxisCustomText", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.InjectPropertyToBrowser(
                                            "XAxisTitle",
                                            args.NewValue.ToString());
                                    }
                                }


                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;

                                    if (comaprison != null)
                                    {
                                        // The comparison chart follows the same order and key, so
                                        // both chart kinds receive the custom primary axis text as
                                        // XAxisTitle.
                                        comaprison.AddToUndoStack(comaprison, "PrimaryAxisCustomText", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.InjectPropertyToBrowser(
                                                "XAxisTitle",
                                                args.NewValue.ToString());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Dependency property for SecondaryAxisCustomText.
        /// </summary>
        public static readonly DependencyProperty SecondaryAxisCustomTextProperty =
            DependencyProperty.Register(
                "SecondaryAxisCustomText",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    string.Empty,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The value is stored under SecondaryAxisCustomText but sent to the
                            // browser as YAxisTitle. It pairs with IsSecondaryCustomText, which
                            // sends ShowYAxisTitle.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "SecondaryAxisCustomText", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.InjectPropertyToBrowser(
                                            "YAxisTitle",
                                            args.NewValue.ToString());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "SecondaryAxisCustomText", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.InjectPropertyToBrowser(
                                                "YAxisTitle",
                                                args.NewValue.ToString());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>Gets or sets the SecondaryAxisCustomText dependency property.</summary>
        public string SecondaryAxisCustomText
        {
            get { return (string)this.GetValue(SecondaryAxisCustomTextProperty); }
            set { this.SetValue(SecondaryAxisCustomTextProperty, value); }
        }

        /// <summary>
        /// Dependency property for SecondaryYAxisCustomText.
        /// </summary>
        public static readonly DependencyProperty SecondaryYAxisCustomTextProperty =
            DependencyProperty.Register(
                "SecondaryYAxisCustomText",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    string.Empty,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // No undo entry is recorded for this text; it goes to the browser as
                            // SecondaryYAxisTitle, and only when a browser exists.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.InjectPropertyToBrowser(
                                            "SecondaryYAxisTitle",
                                            args.NewValue.ToString());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.InjectPropertyToBrowser(
                                                "SecondaryYAxisTitle",
                                                args.NewValue.ToString());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>Gets or sets the SecondaryYAxisCustomText dependency property.</summary>
        public string SecondaryYAxisCustomText
        {
            get { return (string)this.GetValue(SecondaryYAxisCustomTextProperty); }
            set { this.SetValue(SecondaryYAxisCustomTextProperty, value); }
        }

        /// <summary>
        /// Member details for DefaultPrimaryAxisTitle dependency property
        /// </summary>
        public static readonly DependencyProperty DefaultPrimaryAxisTitleProperty =
            DependencyProperty.Register(
                "DefaultPrimaryAxisTitle",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Member details for DefaultSecondaryAxisTitle dependency property
        /// </summary>
        public static readonly DependencyProperty DefaultSecondaryAxisTitleProperty =
            DependencyProperty.Register(
                "DefaultSecondaryAxisTitle",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Member details for DefaultSecondaryYAxisTitle dependency property
        /// </summary>
        public static readonly DependencyProperty DefaultSecondaryYAxisTitleProperty =
            DependencyProperty.Register(
                "DefaultSecondaryYAxisTitle",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Member details for PrimaryAxisTitle dependency property
        /// </summary>
        public static readonly DependencyProperty PrimaryAxisTitleProperty = DependencyProperty.Register(
            "PrimaryAxisTitle",
            typeof(string),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// Member details for SecondaryAxisTitle dependency property
        /// </summary>
        public static readonly DependencyProperty SecondaryAxisTitleProperty = DependencyProperty.Register(
            "SecondaryAxisTitle",
            typeof(string),
            typeof(DashboardEjCommonChart),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// Member details for SecondaryYAxisTitle dependency property
        /// </summary>
        public static readonly DependencyProperty SecondaryYAxisTitleProperty =
            DependencyProperty.Register(
                "SecondaryYAxisTitle",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Member details for AdornmentCustomText dependency property
        /// </summary>
        public static readonly DependencyProperty AdornmentCustomTextProperty =
            DependencyProperty.Register(
                "AdornmentCustomText",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    string.Empty,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // A text change redraws the whole chart rather than injecting a key.
                            // All three chart kinds record undo, mark dirty, and refresh when a
                            // browser exists.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "AdornmentCustomText", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "AdornmentCustomText", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null)
                                        {
                                            proportion.AddToUndoStack(proportion, "AdornmentCustomText", args.OldValue, args.NewValue);
                                            proportion.IsDirty = true;
                                            if (proportion.WebBrowser != null)
                                            {
                                                proportion.Refresh();
                                            }
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>Gets or sets the AdornmentCustomText dependency property.</summary>
        public string AdornmentCustomText
        {
            get { return (string)this.GetValue(AdornmentCustomTextProperty); }
            set { this.SetValue(AdornmentCustomTextProperty, value); }
        }

        /// <summary>
        /// Member details for CategoryAxisLabelFontSize dependency property
        /// </summary>
        public static readonly DependencyProperty CategoryAxisLabelFontSizeProperty =
            DependencyProperty.Register(
                "CategoryAxisLabelFontSize",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    "10",
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // Font sizes are stored as strings with a default of "10". Nothing in
                            // this callback parses them, so any text is accepted and recorded for
                            // undo before the redraw.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "CategoryAxisLabelFontSize", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "CategoryAxisLabelFontSize", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null)
                                        {
                                            proportion.AddToUndoStack(proportion, "CategoryAxisLabelFontSize", args.OldValue, args.NewValue);
                                            proportion.IsDirty = true;
                                            if (proportion.WebBrowser != null)
                                            {
                                                proportion.Refresh();
                                            }
                                        }
                                    }
                                }
                            }
                        })));
        /// <summary>
        /// Member details for PrimaryValueAxisLabelFontSize dependency property
        /// </summary>
        public static readonly DependencyProperty PrimaryValueAxisLabelFontSizeProperty =
            DependencyProperty.Register(
                "PrimaryValueAxisLabelFontSize",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    "10",
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // This works the same way as the category axis size, for the primary
                            // value axis; all three chart kinds are handled.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "PrimaryValueAxisLabelFontSize", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "PrimaryValueAxisLabelFontSize", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null)
                                        {
                                            proportion.AddToUndoStack(proportion, "PrimaryValueAxisLabelFontSize", args.OldValue, args.NewValue);
                                            proportion.IsDirty = true;
                                            if (proportion.WebBrowser != null)
                                            {
                                                proportion.Refresh();
                                            }
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for SecondaryValueAxisLabelFontSize dependency property
        /// </summary>
        public static readonly DependencyProperty SecondaryValueAxisLabelFontSizeProperty =
            DependencyProperty.Register(
                "SecondaryValueAxisLabelFontSize",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    "10",
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // This is the secondary value axis counterpart. The proportion branch
                            // also records undo and redraws, so the change is kept for every chart
                            // kind.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "SecondaryValueAxisLabelFontSize", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "SecondaryValueAxisLabelFontSize", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null)
                                        {
                                            proportion.AddToUndoStack(proportion, "SecondaryValueAxisLabelFontSize", args.OldValue, args.NewValue);
                                            proportion.IsDirty = true;
                                            if (proportion.WebBrowser != null)
                                            {
                                                proportion.Refresh();
                                            }
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>Gets or sets the SecondaryValueAxisLabelFontSize dependency property.</summary>
        public string SecondaryValueAxisLabelFontSize
        {
            // This reads back the string as stored; the wrapper does no conversion to a number.
            get { return (string)this.GetValue(SecondaryValueAxisLabelFontSizeProperty); }
            set { this.SetValue(SecondaryValueAxisLabelFontSizeProperty, value); }
        }


        /// <summary>
        /// Member details for DataLabelFontSize dependency property
        /// </summary>
        public static readonly DependencyProperty DataLabelFontSizeProperty =
            DependencyProperty.Register(
                "DataLabelFontSize",
                typeof(string),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    "9",
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The default is "9", one less than the "10" used by the axis label
                            // sizes. The undo, dirty and refresh steps match the other font size
                            // callbacks.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "DataLabelFontSize", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "DataLabelFontSize", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null)
                                        {
                                            proportion.AddToUndoStack(proportion, "DataLabelFontSize", args.OldValue, args.NewValue);
                                            proportion.IsDirty = true;
                                            if (proportion.WebBrowser != null)
                                            {
                                                proportion.Refresh();
                                            }
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Dependency property for SortingMeasure.
        /// </summary>
        public static readonly DependencyProperty SortingMeasureProperty =
            DependencyProperty.Register(
                "SortingMeasure",
                typeof(HeaderAliasPair),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // PropertyMetadata built from only a callback gives a null default.
                            // Replacing the HeaderAliasPair marks the chart dirty and redraws it
                            // when a browser exists. Editing fields of the pair already stored
                            // does not run this callback, and no undo entry is recorded.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null)
                                        {
                                            proportion.IsDirty = true;
                                            if (proportion.WebBrowser != null)
                                            {
                                                proportion.Refresh();
                                            }
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>Gets or sets the SortingMeasure dependency property.</summary>
        public HeaderAliasPair SortingMeasure
        {
            get { return (HeaderAliasPair)this.GetValue(SortingMeasureProperty); }
            set { this.SetValue(SortingMeasureProperty, value); }
        }
        /// <summary>
        /// Dependency property for SortingDimensionName.
        /// </summary>
        public static readonly DependencyProperty SortingDimensionNameProperty =
            DependencyProperty.Register(
                "SortingDimensionName",
                typeof(HeaderAliasPair),
                typeof(DashboardEjGrid),
                new PropertyMetadata(
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The steps match the SortingMeasure callback: the dirty flag and,
                            // with a browser, Refresh for each chart kind; no undo entry is
                            // recorded.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null)
                                        {
                                            proportion.IsDirty = true;
                                            if (proportion.WebBrowser != null)
                                            {
                                                proportion.Refresh();
                                            }
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Dependency property for SortType.
        /// </summary>
        public static readonly DependencyProperty SortTypeProperty =
            DependencyProperty.Register(
                "SortType",
                typeof(BarChartSortType),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    BarChartSortType.Ascending,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The standard chart branch runs only when the data engine and the
                            // current report both exist; otherwise nothing changes, not even the
                            // dirty flag.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null && chart.DataEngine != null && chart.CurrentDashboardReport != null)
                                {
                                    var report = chart.CurrentDashboardReport.ActiveReport;

                                    // For the standard chart, only the Values box's (PlotAxis) column elements
                                    // are collected, and then all row elements and calculations
                                    // are added.
                                    var columnElements = report.ColumnElements.FindAll(
                                                                                            i =>
                                                                                                i.AxisType == AxisType.PlotAxis)
                                                               .ToList();
                                    // FindAll returns a new list, so adding rows and calculations
                                    // does not alter report.ColumnElements. The elements
                                    // themselves are the report's own, so the edits below change
                                    // the report's sort settings.
                                    columnElements.AddRange(report.RowElements);
                                    columnElements.AddRange(report.Calculations);

                                    // Any sort type other than Ascending clears per-column
                                    // sorting; switching to Ascending leaves the elements
                                    // untouched and only marks the chart dirty. Example: a
                                    // categorical row with a SortDirection and IsCustomSortApplied
                                    // true ends with SortDirection None, IsCustomSortApplied
                                    // false, and SortingInfo null.
                                    if ((BarChartSortType)args.NewValue != BarChartSortType.Ascending)
                                    {
                                        columnElements.ForEach(
                                            i =>
                                            {
                                                // Only categorical and time columns lose their sort
                                                // direction; elements of other column types keep it.
                                                if (i.ColumnType == FieldType.Categorical || i.ColumnType == FieldType.Time)
                                                {
                                                    i.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.None;
                                                }
                                            });

                                        columnElements.ForEach(
                                            i =>
                                            {
                                                if (i.ColumnType == FieldType.Categorical || i.ColumnType == FieldType.Time)
                                                {
                                                    i.IsCustomSortApplied = false;
                                                }

                                                // SortingInfo is cleared on every collected element,
                                                // whatever its column type, while the two flags
                                                // above change only for categorical and time
                                                // columns.
                                                i.SortingInfo = null;
                                            });
                                    }

                                    // The branch ends by marking the chart dirty; it records no
                                    // undo entry and does not call Refresh.
                                    chart.IsDirty = true;
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null && comaprison.DataEngine != null && comaprison.CurrentDashboardReport != null)
                                    {
                                        var report = comaprison.CurrentDashboardReport.ActiveReport;

                                        // All column elements are collected here, not just those
                                        // on the PlotAxis, and calculations are left out.
                                        var columnElements = report.ColumnElements.ToList();
                                        columnElements.AddRange(report.RowElements);
                                        if ((BarChartSortType)args.NewValue != BarChartSortType.Ascending)
                                        {
                                            columnElements.ForEach(
                                                i =>
                                                {
                                                    if (i.ColumnType == FieldType.Categorical || i.ColumnType == FieldType.Time)
                                                    {
                                                        i.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.None;
                                                    }
                                                });

                                            columnElements.ForEach(
                                                i =>
                                                {
                                                    if (i.ColumnType == FieldType.Categorical || i.ColumnType == FieldType.Time)
                                                    {
                                                        i.IsCustomSortApplied = false;
                                                    }

                                                    i.SortingInfo = null;
                                                });
                                        }

                                        comaprison.IsDirty = true;
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null && proportion.DataEngine != null && proportion.CurrentDashboardReport != null)
                                        {
                                            var report = proportion.CurrentDashboardReport.ActiveReport;

                                            var columnElements = report.ColumnElements.ToList();
                                            columnElements.AddRange(report.RowElements);

                                            // The proportion branch resets only SortDirection;
                                            // IsCustomSortApplied and SortingInfo keep their
                                            // values.
                                            if ((BarChartSortType)args.NewValue != BarChartSortType.Ascending)
                                            {
                                                columnElements.ForEach(
                                                    i =>
                                                    {
                                                        if (i.ColumnType == FieldType.Categorical || i.ColumnType == FieldType.Time)
                                                        {
                                                            i.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.None;
                                                        }
                                                    });
                                            }

                                            proportion.IsDirty = true;
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>Gets or sets the SortType dependency property.</summary>
        public BarChartSortType SortType
        {
            get { return (BarChartSortType)this.GetValue(SortTypeProperty); }
            set { this.SetValue(SortTypeProperty, value); }
        }

        /// <summary>
        /// Dependency property for PieChartLabel.
        /// </summary>
        public static readonly DependencyProperty PieChartLabelProperty =
            DependencyProperty.Register(
                "PieChartLabel",
                typeof(DataLabelFormat),
                typeof(DashboardEjProportionChart),
                new PropertyMetadata(DataLabelFormat.Percentage, new PropertyChangedCallback((obj, args) =>
                {
                    // The property is registered with DashboardEjProportionChart as owner and
                    // DataLabelFormat.Percentage as default. Only proportion charts react, and
                    // Refresh runs with no WebBrowser check and no undo entry.
                    var proportion = obj as DashboardEjProportionChart;
                    if (proportion != null)
                    {
                        proportion.IsDirty = true;
                        proportion.Refresh();
                    }
                })));

        /// <summary>
        /// Dependency property for ValueLabelRotation.
        /// </summary>
        public static readonly DependencyProperty ValueLabelRotationProperty =
            DependencyProperty.Register(
                "ValueLabelRotation",
                typeof(AxisLabelRotation),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    AxisLabelRotation.Normal,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The enum goes through LabelRotation before being turned into
                            // lowercase text, so the injected value is whatever LabelRotation
                            // returns for the chosen AxisLabelRotation. There is no WebBrowser
                            // check and no proportion branch.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "ValueLabelRotation", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    chart.InjectPropertyToBrowser(
                                        "ValueLabelRotation",
                                        LabelRotation((AxisLabelRotation)args.NewValue).ToString().ToLowerInvariant());
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "ValueLabelRotation", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        comaprison.InjectPropertyToBrowser(
                                            "ValueLabelRotation",
                                            LabelRotation((AxisLabelRotation)args.NewValue).ToString().ToLowerInvariant());
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for LabelRotationValue dependency property
        /// </summary>
        public static readonly DependencyProperty LabelRotationValueProperty =
            DependencyProperty.Register(
                "LabelRotationValue",
                typeof(AxisLabelRotation),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    AxisLabelRotation.Normal,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The value is stored as LabelRotationValue but injected under
                            // PrimaryAxisLabelRotation, using the same LabelRotation conversion as
                            // ValueLabelRotation.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "LabelRotationValue", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    chart.InjectPropertyToBrowser(
                                        "PrimaryAxisLabelRotation",
                                        LabelRotation((AxisLabelRotation)args.NewValue).ToString().ToLowerInvariant());
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "LabelRotationValue", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        comaprison.InjectPropertyToBrowser(
                                            "PrimaryAxisLabelRotation",
                                            LabelRotation((AxisLabelRotation)args.NewValue).ToString().ToLowerInvariant());
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for IsCustomLegend dependency property
        /// </summary>
        public static readonly DependencyProperty IsCustomLegendProperty =
            DependencyProperty.Register(
                "IsCustomLegend",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // All three casts are made first, and the branches are tried in the
                            // order standard, comparison, proportion. Each branch sets IsDirty and
                            // redraws when a browser exists; no undo entry is recorded.
                            var s = obj as DashboardEjChart;
                            var comparisonChart = obj as DashboardEjComparisonChart;
                            var proportion = obj as DashboardEjProportionChart;
                            if (s != null)
                            {
                                s.IsDirty = true;
                                if (s.WebBrowser != null)
                                {
                                    s.Refresh();
                                }
                            }
                            else if (comparisonChart != null)
                            {
                                var comaprisonChart = comparisonChart;
                                if (comaprisonChart != null)
                                {
                                    comaprisonChart.IsDirty = true;
                                    if (comaprisonChart.WebBrowser != null)
                                    {
                                        comaprisonChart.Refresh();
                                    }
                                }
                            }
                            else if (proportion != null)
                            {
                                var proportionChart = proportion;
                                if (proportionChart != null)
                                {
                                    proportionChart.IsDirty = true;
                                    if (proportionChart.WebBrowser != null)
                                    {
                                        proportionChart.Refresh();
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for IsBasicChartType dependency property
        /// </summary>
        public static readonly DependencyProperty IsBasicChartTypeProperty =
            DependencyProperty.Register(
                "IsBasicChartType",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The default is true. Only standard and comparison charts mark dirty
                            // and redraw; proportion charts just store the flag.
                            var chart = obj as DashboardEjChart;
                            if (chart != null)
                            {
                                var ejChart = chart;
                                if (ejChart != null)
                                {
                                    ejChart.IsDirty = true;
                                    if (ejChart.WebBrowser != null)
                                    {
                                        ejChart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for IsAdornmentCustomText dependency property
        /// </summary>
        public static readonly DependencyProperty IsAdornmentCustomTextProperty =
            DependencyProperty.Register(
                "IsAdornmentCustomText",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // For all three chart kinds, this records undo, marks dirty, then
                            // refreshes when a browser exists. AdornmentCustomText has its own
                            // redrawing callback, so setting both the text and this flag can cause
                            // two redraws.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "IsAdornmentCustomText", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "IsAdornmentCustomText", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null)
                                        {
                                            proportion.AddToUndoStack(proportion, "IsAdornmentCustomText", args.OldValue, args.NewValue);
                                            proportion.IsDirty = true;
                                            if (proportion.WebBrowser != null)
                                            {
                                                proportion.Refresh();
                                            }
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>Gets or sets the IsAdornmentCustomText dependency property.</summary>
        public bool IsAdornmentCustomText
        {
            get { return (bool)this.GetValue(IsAdornmentCustomTextProperty); }
            set { this.SetValue(IsAdornmentCustomTextProperty, value); }
        }

        /// <summary>
        /// Member details for ShowXAxis dependency property
        /// </summary>
        public static readonly DependencyProperty ShowXAxisProperty =
            DependencyProperty.Register(
                "ShowXAxis",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The default is true. IsResponsivePropertiesEnabled is raised before
                            // ShowXAxis is sent. The injection is called through ejChart, which is
                            // the same object as chart.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "ShowXAxis", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.IsResponsivePropertiesEnabled = true;
                                        ejChart.InjectPropertyToBrowser("ShowXAxis", args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "ShowXAxis", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.IsResponsivePropertiesEnabled = true;
                                            comaprison.InjectPropertyToBrowser("ShowXAxis", args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for ShowYAxis dependency property
        /// </summary>
        public static readonly DependencyProperty ShowYAxisProperty =
            DependencyProperty.Register(
                "ShowYAxis",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // This follows the same flow under the ShowYAxis key, for standard and
                            // comparison charts only.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.AddToUndoStack(chart, "ShowYAxis", args.OldValue, args.NewValue);
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.IsResponsivePropertiesEnabled = true;
                                        ejChart.InjectPropertyToBrowser("ShowYAxis", args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.AddToUndoStack(comaprison, "ShowYAxis", args.OldValue, args.NewValue);
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.IsResponsivePropertiesEnabled = true;
                                            comaprison.InjectPropertyToBrowser("ShowYAxis", args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for ShowSecondaryYAxis dependency property
        /// </summary>
        public static readonly DependencyProperty ShowSecondaryYAxisProperty =
            DependencyProperty.Register(
                "ShowSecondaryYAxis",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                               true,
                               new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // No undo entry is recorded for this flag, while ShowXAxis and
                            // ShowYAxis record one. Only standard and comparison charts handle it.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {
                                        chart.IsResponsivePropertiesEnabled = true;
                                        chart.InjectPropertyToBrowser("ShowSecondaryYAxis", args.NewValue.ToString().ToLowerInvariant());
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.IsResponsivePropertiesEnabled = true;
                                            comaprison.InjectPropertyToBrowser("ShowSecondaryYAxis", args.NewValue.ToString().ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for ShowHeader dependency property
        /// </summary>
        public static readonly DependencyProperty ShowHeaderProperty =
            DependencyProperty.Register(
                "ShowHeader",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // This redraws instead of injecting, raising
                            // IsResponsivePropertiesEnabled first. The default is false, and no
                            // undo entry is recorded.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null)
                                    {

                                        chart.IsResponsivePropertiesEnabled = true;

                                        chart.Refresh();
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison != null)
                                    {
                                        comaprison.IsDirty = true;
                                        if (comaprison.WebBrowser != null)
                                        {
                                            comaprison.IsResponsivePropertiesEnabled = true;
                                            comaprison.Refresh();
                                        }
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    if (proportionChart != null)
                                    {
                                        var proportion = proportionChart;
                                        if (proportion != null)
                                        {
                                            proportion.IsDirty = true;
                                            if (proportion.WebBrowser != null)
                                            {
                                                proportion.IsResponsivePropertiesEnabled = true;
                                                proportion.Refresh();
                                            }
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for EnableTreeViewFilter dependency property
        /// </summary>
        public static readonly DependencyProperty EnableTreeViewFilterProperty =
            DependencyProperty.Register(
                "EnableTreeViewFilter",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    true,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // The standard chart branch acts only when a data engine exists and
                            // the value really changed. The dirty flag is set before the active
                            // report is looked up.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart.DataEngine != null && (bool)args.OldValue != (bool)args.NewValue)
                                {
                                    chart.IsDirty = true;
                                    // When the active report is null, only IsDirty has changed: no
                                    // undo entry is recorded and the report flag is not updated.
                                    RelationalReport activeReport = chart.CurrentDashboardReport.ActiveReport;
                                    if (activeReport != null)
                                    {
                                        chart.AddToUndoStack(chart, "EnableTreeViewFilter", args.OldValue, args.NewValue);
                                        // The report's own EnableTreeViewFilter is updated to
                                        // match the widget after the undo entry is recorded.
                                        activeReport.EnableTreeViewFilter = (bool)args.NewValue;
                                        List<SchemaInfo> allSchemaInfo = new List<SchemaInfo>();
                                        // All column, row and calculation elements are combined
                                        // only to test whether any has IsTop or HasCondition set.
                                        // Example: one row with IsTop true triggers recalculation;
                                        // a report with neither leaves its data as it is.
                                        allSchemaInfo.AddRange(activeReport.ColumnElements.Concat(activeReport.RowElements.Concat(activeReport.Calculations)));
                                        if (allSchemaInfo.Any((i) => i.IsTop || i.HasCondition))
                                        {
                                            // Recalculation also needs the main window and its
                                            // designer to exist, though only the data engine and
                                            // the report are called.
                                            if (_mainWindow != null && _mainWindow.DashboardDesigner != null)
                                            {
                                                try
                                                {
                                                    // The data engine recomputes the active columns for
                                                    // the active report, and the result is passed to the
                                                    // dashboard report's OnActiveColumnsChanged, without
                                                    // going through the designer's notification method.
                                                    chart.CurrentDashboardReport.OnActiveColumnsChanged(chart.DataEngine.NotifyOnActiveColumnsChanged(chart.CurrentDashboardReport.ActiveReport, null));
                                                }
                                                catch (System.NullReferenceException ex)
                                                {
                                                    // Null reference and argument null failures during
                                                    // recalculation are logged with the engine's
                                                    // generated query text instead of propagating; other
                                                    // exceptions still leave the callback.
                                                    ExceptionLog.WriteExceptionLog(ex, chart.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                                                }
                                                catch (System.ArgumentNullException ex)
                                                {
                                                    ExceptionLog.WriteExceptionLog(ex, chart.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                var comaprisonChart = obj as DashboardEjComparisonChart;
                                if (comaprisonChart != null)
                                {
                                    var comaprison = comaprisonChart;
                                    if (comaprison.DataEngine != null && (bool)args.OldValue != (bool)args.NewValue)
                                    {
                                        comaprison.IsDirty = true;
                                        RelationalReport activeReport = comaprison.CurrentDashboardReport.ActiveReport;
                                        if (activeReport != null)
                                        {
                                            // The comparison branch records the same
                                            // EnableTreeViewFilter undo key and copies the flag
                                            // into its active report in the same order.
                                            comaprison.AddToUndoStack(comaprison, "EnableTreeViewFilter", args.OldValue, args.NewValue);
                                            activeReport.EnableTreeViewFilter = (bool)args.NewValue;
                                            List<SchemaInfo> allSchemaInfo = new List<SchemaInfo>();
                                            allSchemaInfo.AddRange(activeReport.ColumnElements.Concat(activeReport.RowElements.Concat(activeReport.Calculations)));
                                            if (allSchemaInfo.Any((i) => i.IsTop || i.HasCondition))
                                            {
                                                if (_mainWindow != null && _mainWindow.DashboardDesigner != null)
                                                {
                                                    try
                                                    {
                                                        comaprison.CurrentDashboardReport.OnActiveColumnsChanged(comaprison.DataEngine.NotifyOnActiveColumnsChanged(comaprison.CurrentDashboardReport.ActiveReport, null));
                                                    }
                                                    catch (System.NullReferenceException ex)
                                                    {
                                                        ExceptionLog.WriteExceptionLog(ex, comaprison.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                                                    }
                                                    catch (System.ArgumentNullException ex)
                                                    {
                                                        ExceptionLog.WriteExceptionLog(ex, comaprison.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    var proportionChart = obj as DashboardEjProportionChart;
                                    var proportion = proportionChart;
                                    // This branch is reached when the sender is neither a standard
                                    // nor a comparison chart. Its steps match the two branches
                                    // above.
                                    if (proportion.DataEngine != null && (bool)args.OldValue != (bool)args.NewValue)
                                    {
                                        proportion.IsDirty = true;
                                        RelationalReport activeReport = proportion.CurrentDashboardReport.ActiveReport;
                                        if (activeReport != null)
                                        {
                                            proportion.AddToUndoStack(proportion, "EnableTreeViewFilter", args.OldValue, args.NewValue);
                                            activeReport.EnableTreeViewFilter = (bool)args.NewValue;
                                            List<SchemaInfo> allSchemaInfo = new List<SchemaInfo>();
                                            allSchemaInfo.AddRange(activeReport.ColumnElements.Concat(activeReport.RowElements.Concat(activeReport.Calculations)));
                                            if (allSchemaInfo.Any((i) => i.IsTop || i.HasCondition))
                                            {
                                                if (_mainWindow != null && _mainWindow.DashboardDesigner != null)
                                                {
                                                    try
                                                    {
                                                        proportion.CurrentDashboardReport.OnActiveColumnsChanged(proportion.DataEngine.NotifyOnActiveColumnsChanged(proportion.CurrentDashboardReport.ActiveReport, null));
                                                    }
                                                    catch (System.NullReferenceException ex)
                                                    {
                                                        ExceptionLog.WriteExceptionLog(ex, proportion.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                                                    }
                                                    catch (System.ArgumentNullException ex)
                                                    {
                                                        ExceptionLog.WriteExceptionLog(ex, proportion.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>
        /// Member details for EnableDrilldown dependency property
        /// </summary>
        public static readonly DependencyProperty EnableDrilldownProperty =
            DependencyProperty.Register(
                "EnableDrilldown",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false,
                    new PropertyChangedCallback(
                        (obj, args) =>
                        {
                            // Standard and proportion charts only. The designer is notified with
                            // Defer, not DeferToInstant, and only when browser, data engine,
                            // report, main window and designer all exist; otherwise only IsDirty
                            // changes. No undo entry is recorded.
                            var ejChart = obj as DashboardEjChart;
                            if (ejChart != null)
                            {
                                var chart = ejChart;
                                if (chart != null)
                                {
                                    chart.IsDirty = true;
                                    if (chart.WebBrowser != null && chart.DataEngine != null && chart.CurrentDashboardReport != null && _mainWindow != null &&
                                        _mainWindow.DashboardDesigner != null)
                                    {
                                        _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(chart.DataEngine, chart.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.Defer);
                                    }
                                }
                            }
                            else
                            {
                                var proportionChart = obj as DashboardEjProportionChart;
                                if (proportionChart != null)
                                {
                                    var proportion = proportionChart;
                                    if (proportion != null)
                                    {
                                        proportion.IsDirty = true;
                                        if (proportion.WebBrowser != null && proportion.DataEngine != null && proportion.CurrentDashboardReport != null && _mainWindow != null &&
                                            _mainWindow.DashboardDesigner != null)
                                        {
                                            // The proportion branch uses the same five conditions
                                            // and the same Defer notification as the standard
                                            // chart.
                                            _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(proportion.DataEngine, proportion.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.Defer);
                                        }
                                    }
                                }
                            }
                        })));

        /// <summary>Gets or sets the EnableDrilldown dependency property.</summary>
        public bool EnableDrilldown
        {
            get { return (bool)this.GetValue(EnableDrilldownProperty); }
            set { this.SetValue(EnableDrilldownProperty, value); }
        }

        /// <summary>
        /// Member details for EnableMarker dependency property
        /// </summary>
        public static readonly DependencyProperty EnableMarkerProperty =
            DependencyProperty.Register(
                "EnableMarker",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false
       ));
        /// <summary>
        /// Member details for EnableTrendLines dependency property
        /// </summary>
        public static readonly DependencyProperty EnableTrendLinesProperty =
            DependencyProperty.Register(
                "EnableTrendLines",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                    false
       ));

        /// <summary>Gets or sets the EnableTrendLines dependency property.</summary>
        public bool EnableTrendLines
        {
            // No callback is registered, so turning trend lines on or off only stores the flag;
            // TrendLines keeps its items either way.
            get { return (bool)this.GetValue(EnableTrendLinesProperty); }
            set { this.SetValue(EnableTrendLinesProperty, value); }
        }

        /// <summary>
        /// Member details for IsCustomLegendEnableInSeriesBasicChart dependency property
        /// </summary>
        public static readonly DependencyProperty IsCustomLegendEnableInSeriesBasicChartProperty =
            DependencyProperty.Register(
                "IsCustomLegendEnableInSeriesBasicChart",
                typeof(bool),
                typeof(DashboardEjCommonChart),
                new PropertyMetadata(
                            false
       ));
    }
}
