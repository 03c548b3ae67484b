/*
 * Puts saved data widgets back on the design canvas. LoadSavedWidget tests a stored item against
 * each widget kind in turn and builds a new widget of the first kind that matches. It copies the
 * item's saved settings onto that widget and hands it, with its tile, to that kind's Add method,
 * marked ControlOrigin.Saved. Every branch keeps the same order: the members common to all kinds
 * through SetSavedWidget, then the kind's own settings, then SetSavedSelection, then
 * SetSavedReport, and only then the Add call. AddSaved and ParseSaved turn serialized lists and
 * enum names back into the widget's collections and values, and keep the widget's own value
 * wherever nothing usable was saved.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Serialization;
using ListBoxItem = Syncfusion.Dashboard.Base.Serialization.ListBoxItem;
using ComboBoxItem = Syncfusion.Dashboard.Base.Serialization.ComboBoxItem;

namespace DashboardApplication
{
    /// <summary>
    /// Saved widgets of the kinds beyond labels, images and grids, put on the canvas from the
    /// DashboardItem the package stores for each: the inverse of what DashboardSerializer writes
    /// of them.
    /// </summary>
    public partial class DashboardDesigner
    {
        /// <summary>
        /// Builds the widget that a saved item stands for (its settings as the serializer wrote
        /// them, its selection, links and report) and puts it on the canvas at the item's tile;
        /// an item of no kind handled here is left out.
        /// </summary>
        private void LoadSavedWidget(DashboardItem dashboardItem, TileInformation tileInformation)
        {
            // The kinds are tried one after another with as, which yields null for an item of
            // another type, so each branch runs only for its own item type or a type derived from
            // it.
            ComparisonChartItem comparisonChartItem = dashboardItem as ComparisonChartItem;
            if (comparisonChartItem != null)
            {
                ComparisonChartItem item = comparisonChartItem;
                // A fresh widget starts with its own defaults, and any setting the item does not
                // carry stays at that default, for example every chart setting when Properties is
                // null.
                DashboardEjComparisonChart widget = new DashboardEjComparisonChart();
                // SetSavedWidget runs first, so the widget already has its name, report tag and id
                // before the kind's own settings and the later selection and report steps act on
                // it.
                this.SetSavedWidget(widget, item);
                widget.IsCrossDataSourceFilter = item.IsCrossDataSourceFilter;

                // When Properties is null, this block and the later font and collection blocks are
                // all skipped, yet IsResponsive below is still applied from the item itself.
                if (item.Properties != null)
                {
                    widget.EnableAnimation = item.Properties.EnableAnimation;
                    widget.HasAdornmentInfo = item.Properties.HasAdornmentInfo;
                    // The chart type was saved as a name string. ParseSaved turns it back into the
                    // enum and keeps the widget's current chart type when the name is not one of
                    // its members.
                    widget.ChartType = ParseSaved(item.Properties.ChartType, widget.ChartType);
                    widget.SortType = ParseSaved(item.Properties.SortType, widget.SortType);
                    widget.IsPrimaryCustomText = item.Properties.IsPrimaryCustomText;
                    widget.IsSecondaryYAxisCustomText = item.Properties.IsSecondaryYAxisCustomText;
                    widget.IsBasicChartType = item.Properties.IsBasicChartType;
                    widget.IsSecondaryCustomText = item.Properties.IsSecondaryCustomText;
                    widget.LegendPosition = ParseSaved(item.Properties.LegendPosition, widget.LegendPosition);
                    widget.PieChartLabel = ParseSaved(item.Properties.ChartDataLabel, widget.PieChartLabel);
                    widget.PrimaryAxisLabelTrim = item.Properties.PrimaryAxisLabelTrim;
                    // The saved X and Y custom texts go to the primary and secondary axis texts,
                    // and the Default*CustomText values below go to the default axis titles, so
                    // the serialized names differ from the widget's.
                    widget.PrimaryAxisCustomText = item.Properties.XCustomText;
                    widget.SecondaryAxisCustomText = item.Properties.YCustomText;
                    widget.SecondaryYAxisCustomText = item.Properties.SecondaryYAxisCustomText;
                    widget.DefaultPrimaryAxisTitle = item.Properties.DefaultXCustomText;
                    widget.DefaultSecondaryAxisTitle = item.Properties.DefaultYCustomText;
                    widget.DefaultSecondaryYAxisTitle = item.Properties.DefaultSecondaryYAxisCustomText;
                    widget.ShowMarker = item.Properties.ShowMarker;
                    widget.ShowAdornmentInfo = item.Properties.ShowAdornmentInfo;
                    widget.ShowLegend = item.Properties.ShowLegends;
                    widget.ShowLabelAngleValue = item.Properties.ShowAngleValues;
                    // AngleValue becomes LabelRotationValue and ValueLabelAngle becomes
                    // ValueLabelRotation, so the category label and value label rotations are
                    // restored separately.
                    widget.LabelRotationValue = item.Properties.AngleValue;
                    widget.ValueLabelRotation = item.Properties.ValueLabelAngle;
                    // LabelOverflowMode is saved by name and becomes the widget's
                    // AxisLabelIntersectAction; an unknown name leaves the widget's current action
                    // in place.
                    widget.AxisLabelIntersectAction = ParseSaved(item.Properties.LabelOverflowMode, widget.AxisLabelIntersectAction);
                    widget.ShowHorizontalLine = item.Properties.ShowHorizontalLine;
                    widget.ShowVerticalLine = item.Properties.ShowVerticalLine;
                    widget.ChartVisualization = item.Properties.ChartVisualization;
                    widget.IsAdornmentCustomText = item.Properties.IsAdornmentCustomText;
                    widget.AdornmentCustomText = item.Properties.AdornmentCustomText;
                    widget.ShowXAxis = item.Properties.ShowPrimaryXAxis;
                    // These two axis-title flags are nullable in the saved data, and a null means
                    // nothing was saved, so ?? keeps the widget's own default instead of
                    // overwriting it. ShowSecondaryYAxisTitle below is taken as saved, with no
                    // fallback.
                    widget.ShowXAxisTitle = item.Properties.ShowPrimaryXAxisTitle ?? widget.ShowXAxisTitle;
                    widget.ShowYAxis = item.Properties.ShowPrimaryYAxis;
                    widget.ShowYAxisTitle = item.Properties.ShowPrimaryYAxisTitle ?? widget.ShowYAxisTitle;
                    widget.ShowSecondaryYAxis = item.Properties.ShowSecondaryYAxis;
                    widget.ShowSecondaryYAxisTitle = item.Properties.ShowSecondaryYAxisTitle;
                    widget.ShowSecondaryAxisGridLine = item.Properties.ShowSecondaryAxisGridLine;
                    widget.ShowHeader = item.Properties.ShowHeader;
                    widget.AbbreviatedString = item.Properties.AbbreviatedString;
                    // SortingSelectedIndex is copied as saved and is not checked against the
                    // SortingMeasures that are restored later in this branch.
                    widget.SortingSelectedIndex = item.Properties.SortingSelectedIndex;
                    widget.EnableTreeViewFilter = item.Properties.EnableTreeViewFilter;
                    widget.PrimaryAxisRange = item.Properties.PrimaryAxisRange;
                    widget.SecondaryAxisRange = item.Properties.SecondaryAxisRange;
                    widget.ShowSegmentWiseLabel = item.Properties.ShowSegmentWiseLabel;
                    widget.UseDefaultPalette = item.Properties.UseDefaultPalette;
                    widget.PrimaryAxisFormat = item.Properties.PrimaryAxisFormat;
                    widget.PrimaryAxisFormatProperties = item.Properties.PrimaryAxisFormatProperties;
                    widget.SecondaryAxisFormat = item.Properties.SecondaryAxisFormat;
                    widget.SecondaryAxisFormatProperties = item.Properties.SecondaryAxisFormatProperties;
                    widget.IsCustomLegend = item.Properties.IsCustomLegend;
                }

                // Set after ChartType, whose change turns IsResponsive off.
                widget.IsResponsive = item.Responsive;

                // Each font setting is optional and checked on its own, so a missing one leaves
                // that label size at the widget's default while the others are still restored.
                // Only FontSize is taken from each.
                if (item.Properties != null && item.Properties.DataLabelFontSettings != null)
                {
                    widget.DataLabelFontSize = item.Properties.DataLabelFontSettings.FontSize;
                }

                if (item.Properties != null && item.Properties.PrimaryAxisFontSettings != null)
                {
                    widget.PrimaryValueAxisLabelFontSize = item.Properties.PrimaryAxisFontSettings.FontSize;
                }

                if (item.Properties != null && item.Properties.SecondaryAxisFontSettings != null)
                {
                    widget.SecondaryValueAxisLabelFontSize = item.Properties.SecondaryAxisFontSettings.FontSize;
                }

                if (item.Properties != null && item.Properties.XAxisFontSettings != null)
                {
                    widget.CategoryAxisLabelFontSize = item.Properties.XAxisFontSettings.FontSize;
                }

                if (item.Properties != null)
                {
                    // AddSaved appends each saved list to the widget's collection in saved order
                    // and does nothing when either side is null. A chart saved without trend lines
                    // or legends therefore loads with those collections untouched.
                    AddSaved(widget.CustomComparisonTypes, item.Properties.CustomComparisonTypes);
                    AddSaved(widget.CustomLegends, item.Properties.CustomLegends);
                    AddSaved(widget.SeriesColorPalette, item.Properties.SeriesColorPalette);
                    AddSaved(widget.TrendLines, item.Properties.TrendLines);
                    // SortingMeasures is replaced by a new observable collection built from the
                    // saved list, or from an empty list when none was saved, so it is never null
                    // after loading.
                    widget.SortingMeasures = new System.Collections.ObjectModel.ObservableCollection<HeaderAliasPair>(item.Properties.SortingMeasures ?? new List<HeaderAliasPair>());
                    // Columns and their axis types are saved as two parallel lists and paired by
                    // position. The loop stops at the end of the shorter list and does nothing
                    // when either list is null. For example, columns [A, B, C] with types [T1, T2]
                    // give A→T1 and B→T2, and C is left out.
                    for (int index = 0; item.Properties.PlotAxisColumn != null && item.Properties.PlotAxisTypes != null && index < item.Properties.PlotAxisColumn.Count && index < item.Properties.PlotAxisTypes.Count; index++)
                    {
                        // A column that appears twice in the saved list is written twice through
                        // the indexer, so the assignment from its later position is the last one
                        // made.
                        widget.PlotAxisColumns[item.Properties.PlotAxisColumn[index]] = item.Properties.PlotAxisTypes[index];
                    }
                }

                // The selection and the report come after all settings, so they act on a widget
                // that is already configured as it was saved.
                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                // Name is passed twice, then display name, id, spans and label. The chart type is
                // given as text, so it reflects the value ParseSaved chose above, whether that is
                // the saved type or the default.
                this.AddEjComparisonChartControl(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget.ChartType.ToString(), widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                // Returning ends the method once a widget is built, so a later as test that would
                // also match a derived item type never builds a second widget for the same item.
                return;
            }

            // Proportion charts restore no axis texts, axis ranges, axis fonts, trend lines,
            // sorting measures or plot axes. Beyond the Properties block below, only the
            // data-label font size, the custom legends and the palette are restored.
            ProportionChartItem proportionChartItem = dashboardItem as ProportionChartItem;
            if (proportionChartItem != null)
            {
                ProportionChartItem item = proportionChartItem;
                DashboardEjProportionChart widget = new DashboardEjProportionChart();
                this.SetSavedWidget(widget, item);
                widget.IsCrossDataSourceFilter = item.IsCrossDataSourceFilter;

                if (item.Properties != null)
                {
                    widget.EnableAnimation = item.Properties.EnableAnimation;
                    widget.HasAdornmentInfo = item.Properties.HasAdornmentInfo;
                    // The saved AllowDrilldown flag becomes EnableDrilldown; the comparison chart
                    // branch above restores no drilldown setting.
                    widget.EnableDrilldown = item.Properties.AllowDrilldown;
                    widget.ChartType = ParseSaved(item.Properties.ChartType, widget.ChartType);
                    widget.SortType = ParseSaved(item.Properties.SortType, widget.SortType);
                    widget.IsBasicChartType = item.Properties.IsBasicChartType;
                    widget.IsAdornmentCustomText = item.Properties.IsAdornmentCustomText;
                    widget.AdornmentCustomText = item.Properties.AdornmentCustomText;
                    widget.LegendPosition = ParseSaved(item.Properties.LegendPosition, widget.LegendPosition);
                    widget.PieChartLabel = ParseSaved(item.Properties.ChartDataLabel, widget.PieChartLabel);
                    // ShowAdornmentInfo and ShowLegends go to ShowAdornment and
                    // ShowLegendForProportionChart here, the names this widget uses in place of
                    // the chart widgets' ShowAdornmentInfo and ShowLegend.
                    widget.ShowAdornment = item.Properties.ShowAdornmentInfo;
                    widget.ShowLegendForProportionChart = item.Properties.ShowLegends;
                    widget.ShowLabelAngleValue = item.Properties.ShowAngleValues;
                    widget.LabelRotationValue = item.Properties.AngleValue;
                    widget.ChartVisualization = item.Properties.ChartVisualization;
                    widget.ShowHeader = item.Properties.ShowHeader;
                    widget.AbbreviatedString = item.Properties.AbbreviatedString;
                    widget.SortingSelectedIndex = item.Properties.SortingSelectedIndex;
                    // The doughnut coefficient and doughnut size are restored only in this branch.
                    widget.PieDoughnutCoefficient = item.Properties.PieDoughnutCoefficient;
                    widget.DoughnutSize = item.Properties.DoughnutSize;
                    widget.EnableTreeViewFilter = item.Properties.EnableTreeViewFilter;
                    widget.PrimaryAxisFormat = item.Properties.PrimaryAxisFormat;
                    widget.PrimaryAxisFormatProperties = item.Properties.PrimaryAxisFormatProperties;
                    widget.SecondaryAxisFormat = item.Properties.SecondaryAxisFormat;
                    widget.SecondaryAxisFormatProperties = item.Properties.SecondaryAxisFormatProperties;
                    widget.UseDefaultPalette = item.Properties.UseDefaultPalette;
                    widget.IsCustomLegend = item.Properties.IsCustomLegend;
                }

                // Set after ChartType, whose change turns IsResponsive off.
                widget.IsResponsive = item.Responsive;

                if (item.Properties != null && item.Properties.DataLabelFontSettings != null)
                {
                    widget.DataLabelFontSize = item.Properties.DataLabelFontSettings.FontSize;
                }

                if (item.Properties != null)
                {
                    // Only legends and the palette are appended here; no comparison types or trend
                    // lines are restored for proportion charts.
                    AddSaved(widget.CustomLegends, item.Properties.CustomLegends);
                    AddSaved(widget.SeriesColorPalette, item.Properties.SeriesColorPalette);
                }

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                this.AddEjProportionChartControl(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget.ChartType.ToString(), widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // Plain charts restore the fullest set: every setting a comparison chart takes, plus
            // drilldown and three custom-legend flags with their separate series and group legend
            // lists.
            ChartItem chartItem = dashboardItem as ChartItem;
            if (chartItem != null)
            {
                ChartItem item = chartItem;
                DashboardEjChart widget = new DashboardEjChart();
                this.SetSavedWidget(widget, item);
                widget.IsCrossDataSourceFilter = item.IsCrossDataSourceFilter;

                if (item.Properties != null)
                {
                    widget.EnableAnimation = item.Properties.EnableAnimation;
                    widget.HasAdornmentInfo = item.Properties.HasAdornmentInfo;
                    widget.EnableDrilldown = item.Properties.AllowDrilldown;
                    widget.ChartType = ParseSaved(item.Properties.ChartType, widget.ChartType);
                    widget.SortType = ParseSaved(item.Properties.SortType, widget.SortType);
                    widget.IsPrimaryCustomText = item.Properties.IsPrimaryCustomText;
                    widget.IsSecondaryYAxisCustomText = item.Properties.IsSecondaryYAxisCustomText;
                    widget.IsBasicChartType = item.Properties.IsBasicChartType;
                    widget.IsSecondaryCustomText = item.Properties.IsSecondaryCustomText;
                    widget.LegendPosition = ParseSaved(item.Properties.LegendPosition, widget.LegendPosition);
                    widget.PieChartLabel = ParseSaved(item.Properties.ChartDataLabel, widget.PieChartLabel);
                    widget.PrimaryAxisLabelTrim = item.Properties.PrimaryAxisLabelTrim;
                    widget.PrimaryAxisCustomText = item.Properties.XCustomText;
                    widget.SecondaryAxisCustomText = item.Properties.YCustomText;
                    widget.SecondaryYAxisCustomText = item.Properties.SecondaryYAxisCustomText;
                    widget.DefaultPrimaryAxisTitle = item.Properties.DefaultXCustomText;
                    widget.DefaultSecondaryAxisTitle = item.Properties.DefaultYCustomText;
                    widget.DefaultSecondaryYAxisTitle = item.Properties.DefaultSecondaryYAxisCustomText;
                    widget.ShowMarker = item.Properties.ShowMarker;
                    widget.ShowAdornmentInfo = item.Properties.ShowAdornmentInfo;
                    widget.ShowLegend = item.Properties.ShowLegends;
                    widget.ShowLabelAngleValue = item.Properties.ShowAngleValues;
                    widget.LabelRotationValue = item.Properties.AngleValue;
                    widget.AxisLabelIntersectAction = ParseSaved(item.Properties.LabelOverflowMode, widget.AxisLabelIntersectAction);
                    widget.ValueLabelRotation = item.Properties.ValueLabelAngle;
                    widget.ShowHorizontalLine = item.Properties.ShowHorizontalLine;
                    widget.ShowVerticalLine = item.Properties.ShowVerticalLine;
                    widget.ChartVisualization = item.Properties.ChartVisualization;
                    widget.IsAdornmentCustomText = item.Properties.IsAdornmentCustomText;
                    widget.AdornmentCustomText = item.Properties.AdornmentCustomText;
                    widget.ShowXAxis = item.Properties.ShowPrimaryXAxis;
                    widget.ShowXAxisTitle = item.Properties.ShowPrimaryXAxisTitle ?? widget.ShowXAxisTitle;
                    widget.ShowYAxis = item.Properties.ShowPrimaryYAxis;
                    widget.ShowYAxisTitle = item.Properties.ShowPrimaryYAxisTitle ?? widget.ShowYAxisTitle;
                    widget.ShowSecondaryYAxis = item.Properties.ShowSecondaryYAxis;
                    widget.ShowSecondaryYAxisTitle = item.Properties.ShowSecondaryYAxisTitle;
                    widget.ShowSecondaryAxisGridLine = item.Properties.ShowSecondaryAxisGridLine;
                    widget.ShowHeader = item.Properties.ShowHeader;
                    widget.AbbreviatedString = item.Properties.AbbreviatedString;
                    widget.SortingSelectedIndex = item.Properties.SortingSelectedIndex;
                    widget.EnableTreeViewFilter = item.Properties.EnableTreeViewFilter;
                    widget.PrimaryAxisRange = item.Properties.PrimaryAxisRange;
                    widget.SecondaryAxisRange = item.Properties.SecondaryAxisRange;
                    widget.ShowSegmentWiseLabel = item.Properties.ShowSegmentWiseLabel;
                    widget.UseDefaultPalette = item.Properties.UseDefaultPalette;
                    widget.PrimaryAxisFormat = item.Properties.PrimaryAxisFormat;
                    widget.PrimaryAxisFormatProperties = item.Properties.PrimaryAxisFormatProperties;
                    widget.SecondaryAxisFormat = item.Properties.SecondaryAxisFormat;
                    widget.SecondaryAxisFormatProperties = item.Properties.SecondaryAxisFormatProperties;
                    // The custom-legend series format and the general and group legend flags
                    // belong with the SeriesCustomLegends and GroupCustomLegends lists restored
                    // further down.
                    widget.CustomLegendSeriesFormat = item.Properties.CustomLegendSeriesFormat;
                    widget.IsCustomLegend = item.Properties.IsCustomLegend;
                    widget.IsGeneralCustomLegend = item.Properties.IsGeneralCustomLegend;
                    widget.IsGroupCustomLegend = item.Properties.IsGroupCustomLegend;
                }

                // Set after ChartType, whose change turns IsResponsive off.
                widget.IsResponsive = item.Responsive;

                if (item.Properties != null && item.Properties.DataLabelFontSettings != null)
                {
                    widget.DataLabelFontSize = item.Properties.DataLabelFontSettings.FontSize;
                }

                if (item.Properties != null && item.Properties.PrimaryAxisFontSettings != null)
                {
                    widget.PrimaryValueAxisLabelFontSize = item.Properties.PrimaryAxisFontSettings.FontSize;
                }

                if (item.Properties != null && item.Properties.SecondaryAxisFontSettings != null)
                {
                    widget.SecondaryValueAxisLabelFontSize = item.Properties.SecondaryAxisFontSettings.FontSize;
                }

                if (item.Properties != null && item.Properties.XAxisFontSettings != null)
                {
                    widget.CategoryAxisLabelFontSize = item.Properties.XAxisFontSettings.FontSize;
                }

                if (item.Properties != null)
                {
                    AddSaved(widget.CustomComparisonTypes, item.Properties.CustomComparisonTypes);
                    AddSaved(widget.CustomLegends, item.Properties.CustomLegends);
                    // Series and group custom legends are kept in separate collections and are
                    // appended by the same null-tolerant AddSaved as the other lists.
                    AddSaved(widget.SeriesCustomLegends, item.Properties.SeriesCustomLegends);
                    AddSaved(widget.GroupCustomLegends, item.Properties.GroupCustomLegends);
                    AddSaved(widget.SeriesColorPalette, item.Properties.SeriesColorPalette);
                    AddSaved(widget.TrendLines, item.Properties.TrendLines);
                    widget.SortingMeasures = new System.Collections.ObjectModel.ObservableCollection<HeaderAliasPair>(item.Properties.SortingMeasures ?? new List<HeaderAliasPair>());
                    for (int index = 0; item.Properties.PlotAxisColumn != null && item.Properties.PlotAxisTypes != null && index < item.Properties.PlotAxisColumn.Count && index < item.Properties.PlotAxisTypes.Count; index++)
                    {
                        widget.PlotAxisColumns[item.Properties.PlotAxisColumn[index]] = item.Properties.PlotAxisTypes[index];
                    }
                }

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                // This Add call has the same shape as those of the other chart kinds, with the
                // parsed chart type passed as its type text.
                this.AddEjChartControl(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget.ChartType.ToString(), widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // Cards set no IsResponsive. Their settings are plain copies, apart from the
            // arrangement, which was saved by name.
            CardItem cardItem = dashboardItem as CardItem;
            if (cardItem != null)
            {
                CardItem item = cardItem;
                DashboardEjCard widget = new DashboardEjCard();
                this.SetSavedWidget(widget, item);
                widget.IsCrossDataSourceFilter = item.IsCrossDataSourceFilter;

                if (item.Properties != null)
                {
                    // HeaderText and ShowCustomHeader become the widget's custom header, which is
                    // separate from the ShowHeader flag set further down.
                    widget.CustomHeaderText = item.Properties.HeaderText;
                    widget.CustomHeaderVisibility = item.Properties.ShowCustomHeader;
                    widget.HeaderFontSize = item.Properties.HeaderTextFontSize;
                    widget.SubtitleText = item.Properties.SubtitleText;
                    widget.SubtitleFontSize = item.Properties.SubtitleTextFontSize;
                    widget.SubtitleVisibility = item.Properties.ShowSubtitle;
                    widget.VariationType = item.Properties.VariationType;
                    widget.ActualValueFontSize = item.Properties.ActualValueTextFontSize;
                    // The arrangement enum comes back by name, while ArrangementCount is copied as
                    // saved and is not checked against it here.
                    widget.CardArrangement = ParseSaved(item.Properties.ArrangementType, widget.CardArrangement);
                    widget.ArrangementCount = item.Properties.CardArrangementCount;
                    widget.ShowIndicatorOnly = item.Properties.ShowIndicatorOnly;
                    widget.ActualValueAlignment = item.Properties.ActualValueTextAlignment;
                    widget.HeaderPosition = item.Properties.HeaderTextAlignment;
                    widget.HighIsGood = item.Properties.HigherValueGood;
                    widget.ShowHeader = item.Properties.ShowHeader;
                    widget.TargetValuePrefix = item.Properties.TargetValuePrefix;
                    widget.ActualValuePrefix = item.Properties.ActualValuePrefix;
                    // The saved TargetValueType becomes the widget's SecondaryValueType, just as
                    // HigherValueGood above becomes HighIsGood.
                    widget.SecondaryValueType = item.Properties.TargetValueType;
                    widget.IsUserSet = item.Properties.IsUserSet;
                    widget.IsCustomRange = item.Properties.IsCustomRange;
                    widget.IsApplied = item.Properties.IsApplied;
                    widget.CustomRangeSettings = item.Properties.CustomRangeSettings;
                    widget.ActualValueVisibility = item.Properties.ShowActualValue;
                    widget.PrimaryValueVisibility = item.Properties.ShowPrimaryValue;
                    widget.SecondaryValueVisibility = item.Properties.ShowSecondaryValue;
                    widget.IndicatorVisibility = item.Properties.ShowIndicator;
                    widget.EnableCompactView = item.Properties.EnableCompactView;
                    widget.SecondaryValueAlignment = item.Properties.SecondaryValueAlignment;
                    widget.PrimaryValueAlignment = item.Properties.PrimaryValueAlignment;
                    widget.AdditionalValueAlignment = item.Properties.AdditionalValueAlignment;
                    widget.IsUniformFontSize = item.Properties.UniformFontSize;
                }

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                // Cards pass no type text to their Add method, unlike charts, gauges and check
                // boxes.
                this.AddEjCardControl(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // Gauges restore labels, ranges, arrangement and header. A custom minimum and maximum
            // come from a separate optional range object.
            GaugeItem gaugeItem = dashboardItem as GaugeItem;
            if (gaugeItem != null)
            {
                GaugeItem item = gaugeItem;
                DashboardEjGauge widget = new DashboardEjGauge();
                this.SetSavedWidget(widget, item);
                widget.IsCrossDataSourceFilter = item.IsCrossDataSourceFilter;

                if (item.Properties != null)
                {
                    widget.ShowLabel = item.Properties.ShowLabel;
                    widget.ShowCustomLabel = item.Properties.ShowCustomLabel;
                    // LabelPosition, ValueDirection and MultipleGaugeDesign are saved by name and
                    // fall back to the widget's current values when the name is unknown.
                    widget.LabelPosition = ParseSaved(item.Properties.LabelPosition, widget.LabelPosition);
                    widget.ValueDirection = ParseSaved(item.Properties.ValueDirection, widget.ValueDirection);
                    widget.RangeStops = item.Properties.RangeStops;
                    widget.PercentageRangeStops = item.Properties.PercentageRangeStops;
                    widget.CustomLabelText = item.Properties.CustomLabelText;
                    widget.GaugeArrangement = ParseSaved(item.Properties.MultipleGaugeDesign, widget.GaugeArrangement);
                    widget.ArrangementCount = item.Properties.MultipleGaugeDesignCount;
                    widget.CustomHeaderText = item.Properties.CustomHeaderText;
                    widget.CustomHeaderVisibility = item.Properties.ShowHeaderText;
                    widget.HasGoalValue = item.Properties.HasGoalValue;
                    widget.HasSeriesField = item.Properties.HasSeriesField;
                    widget.SelectedFrameType = item.Properties.SelectedFrameType;
                }

                // CustomRange is optional; without it the widget keeps its own custom minimum and
                // maximum.
                if (item.Properties != null && item.Properties.CustomRange != null)
                {
                    widget.CustomMinimum = item.Properties.CustomRange.Minimum;
                    widget.CustomMaximum = item.Properties.CustomRange.Maximum;
                }

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                // The type text handed to the Add method comes from widget.FrameType, which is
                // read after every setting above has been applied.
                this.AddEjGaugeControl(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget.FrameType.ToString(), widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // Pivot grid settings sit directly on the item rather than in a Properties object, so
            // no null check guards them.
            PivotGridItem pivotGridItem = dashboardItem as PivotGridItem;
            if (pivotGridItem != null)
            {
                PivotGridItem item = pivotGridItem;
                DashboardPivotGrid widget = new DashboardPivotGrid();
                this.SetSavedWidget(widget, item);
                widget.IsCrossDataSourceFilter = item.IsCrossDataSourceFilter;
                widget.EnableTreeViewFilter = item.EnableTreeViewFilter;
                widget.EnableColumnGrandTotal = item.EnableColumnGrandTotal;
                widget.EnableRowGrandTotal = item.EnableRowGrandTotal;
                widget.EnableGroupingBar = item.EnableGroupingBar;
                widget.EnableFrozenHeaders = item.EnableFrozenHeaders;
                widget.EnableMeasureSorting = item.EnableMeasureSorting;
                widget.ExpandedNodeValues = item.ExpandedNodeValues;
                widget.EnableStatePersistence = item.EnableStatePersistence;

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                this.AddPivotGrid(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // Bubble maps rebuild their shape from its saved name and, for a custom shape, from a
            // shape file path.
            BubbleMapItem bubbleMapItem = dashboardItem as BubbleMapItem;
            if (bubbleMapItem != null)
            {
                BubbleMapItem item = bubbleMapItem;
                DashboardEjBubbleMap widget = new DashboardEjBubbleMap();
                this.SetSavedWidget(widget, item);
                widget.IsCrossDataSourceFilter = item.IsCrossDataSourceFilter;

                if (item.Properties != null)
                {
                    widget.Field = item.Properties.AlternateFields;
                    widget.NavigatorEnabled = item.Properties.NavigatorEnabled;
                    widget.IsCustomShape = item.Properties.IsCustomShape;
                    // The saved shape; the own shape file of a custom shape, when packaged (Shapes\<name>.json), is read from the Resources folder of the package it was read from.
                    widget.Shape = new ShapeDataItem { Name = item.Properties.Shape };
                    // The path is null for a built-in shape. For a packaged custom shape,
                    // packageResourceFolder and the saved path are joined with a backslash, and
                    // any other custom path is used as saved. With resource folder F and saved
                    // path Shapes\x.json, a packaged shape gives F\Shapes\x.json.
                    widget.ShapePath = !item.Properties.IsCustomShape ? null : item.IsInPackage ? packageResourceFolder + "\\" + item.Properties.ShapePath : item.Properties.ShapePath;
                    widget.IsInPackage = item.IsInPackage;
                    widget.ShowDataLabel = item.Properties.ShowDataLabel;
                    widget.DataLabelPath = item.Properties.DataLabelPath;
                    widget.Orientation = ParseSaved(item.Properties.Orientation, widget.Orientation);
                    widget.SelectionMode = ParseSaved(item.Properties.SelectionMode, widget.SelectionMode);
                }

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                this.AddEjBubbleMapControl(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // Choropleth maps resolve their shape path by the same rule as bubble maps, and they
            // add palette, color scale, legend and docking settings.
            ChoroplethMapItem choroplethMapItem = dashboardItem as ChoroplethMapItem;
            if (choroplethMapItem != null)
            {
                ChoroplethMapItem item = choroplethMapItem;
                DashboardEjChoroplethMap widget = new DashboardEjChoroplethMap();
                this.SetSavedWidget(widget, item);
                widget.IsCrossDataSourceFilter = item.IsCrossDataSourceFilter;

                if (item.Properties != null)
                {
                    widget.Field = item.Properties.AlternateFields;
                    widget.ShowDataLabel = item.Properties.ShowDataLabel;
                    widget.DataLabelPath = item.Properties.DataLabelPath;
                    widget.NavigatorEnabled = item.Properties.NavigatorEnabled;
                    widget.IsPaletteColor = item.Properties.IsPaletteColor;
                    widget.IsCustomShape = item.Properties.IsCustomShape;
                    widget.Shape = new ShapeDataItem { Name = item.Properties.Shape };
                    // The same three cases as the bubble map apply: null when the shape is not
                    // custom, joined to packageResourceFolder when packaged, and the saved path
                    // otherwise.
                    widget.ShapePath = !item.Properties.IsCustomShape ? null : item.IsInPackage ? packageResourceFolder + "\\" + item.Properties.ShapePath : item.Properties.ShapePath;
                    widget.IsInPackage = item.IsInPackage;
                    widget.EnableTreeViewFilter = item.Properties.EnableTreeViewFilter;
                    // ColorScale, LegendPosition, Orientation, SelectionMode and LegendMode are
                    // parsed from their saved names, while LabelPosition here is copied as it
                    // stands.
                    widget.ScaleColor = ParseSaved(item.Properties.ColorScale, widget.ScaleColor);
                    widget.ShowLegend = item.Properties.ShowLegend;
                    widget.EnableLegend = item.Properties.EnableLegend;
                    widget.LegendPosition = ParseSaved(item.Properties.LegendPosition, widget.LegendPosition);
                    widget.Orientation = ParseSaved(item.Properties.Orientation, widget.Orientation);
                    widget.DockOnMap = item.Properties.DockOnMap;
                    widget.LabelPosition = item.Properties.LabelPosition;
                    widget.SelectionMode = ParseSaved(item.Properties.SelectionMode, widget.SelectionMode);
                    widget.LegendMode = ParseSaved(item.Properties.LegendMode, widget.LegendMode);
                }

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                this.AddEjChoroplethMapControl(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            TreeMapItem treeMapItem = dashboardItem as TreeMapItem;
            if (treeMapItem != null)
            {
                TreeMapItem item = treeMapItem;
                DashboardEjTreeMap widget = new DashboardEjTreeMap();
                this.SetSavedWidget(widget, item);
                widget.IsCrossDataSourceFilter = item.IsCrossDataSourceFilter;
                // Tree maps take IsResponsive from the item before their Properties block, which
                // sets no chart type.
                widget.IsResponsive = item.Responsive;

                if (item.Properties != null)
                {
                    widget.IsCustomRange = item.Properties.IsCustomRange;
                    widget.EnableDrilldown = item.Properties.AllowDrilldown;
                    widget.ShowLegend = item.Properties.ShowLegend;
                    widget.LoadOnDemand = item.Properties.LoadOnDemand;
                    widget.LegendPosition = ParseSaved(item.Properties.LegendPosition, widget.LegendPosition);
                    widget.LabelPosition = ParseSaved(item.Properties.LabelPosition, widget.LabelPosition);
                    widget.EnableTreeViewFilter = item.Properties.EnableTreeViewFilter;
                }

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                this.AddEjTreeMapControl(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // Range navigator settings sit directly on the item; the series type and interval type
            // are restored by name.
            RangeNavigatorItem rangeNavigatorItem = dashboardItem as RangeNavigatorItem;
            if (rangeNavigatorItem != null)
            {
                RangeNavigatorItem item = rangeNavigatorItem;
                DashboardEjRangeNavigator widget = new DashboardEjRangeNavigator();
                this.SetSavedWidget(widget, item);
                widget.SeriesType = ParseSaved(item.SeriesType, widget.SeriesType);
                widget.NavigatorIntervalType = ParseSaved(item.NavigatorIntervalType, widget.NavigatorIntervalType);
                // The item's IsLabelVisible goes to the widget's IsLableVisible.
                widget.IsLableVisible = item.IsLabelVisible;
                widget.IsToolTipVisible = item.IsToolTipVisible;

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                this.AddEjRangeNavigatorControl(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // Range sliders set no cross-data-source flag. Start, end and the two enum settings
            // come from Properties when it is present.
            RangeSliderItem rangeSliderItem = dashboardItem as RangeSliderItem;
            if (rangeSliderItem != null)
            {
                RangeSliderItem item = rangeSliderItem;
                DashboardEjRangeSlider widget = new DashboardEjRangeSlider();
                this.SetSavedWidget(widget, item);
                if (item.Properties != null)
                {
                    // StartValue and End are copied as saved; nothing here checks that the start
                    // lies before the end.
                    widget.Start = item.Properties.StartValue;
                    widget.End = item.Properties.End;
                    widget.SliderType = ParseSaved(item.Properties.RangeType, widget.SliderType);
                    widget.SliderOrientation = ParseSaved(item.Properties.Orientation, widget.SliderOrientation);
                }

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                this.AddEjRangeSlider(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // Date pickers take their settings from the item itself, and the saved ShowRangeView
            // becomes EnableDateRange.
            DatePickerItem datePickerItem = dashboardItem as DatePickerItem;
            if (datePickerItem != null)
            {
                DatePickerItem item = datePickerItem;
                DashboardEjDatePicker widget = new DashboardEjDatePicker();
                this.SetSavedWidget(widget, item);
                widget.EnableDateRange = item.ShowRangeView;
                widget.HighlightAvailableDates = item.HighlightAvailableDates;
                widget.LimitDates = item.LimitDates;
                widget.ShowCustomDatePicker = item.ShowCustomDatePicker;

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                this.AddEjDatePicker(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // ComboBoxItem here is the serialization type aliased at the top, not the WPF control
            // of the same name.
            ComboBoxItem comboBoxItem = dashboardItem as ComboBoxItem;
            if (comboBoxItem != null)
            {
                ComboBoxItem item = comboBoxItem;
                DashboardEjFilterComboBox widget = new DashboardEjFilterComboBox();
                this.SetSavedWidget(widget, item);
                widget.EnableMultipleSelection = item.EnableMultipleSelection;
                widget.SelectFirstItemByDefault = item.SelectFirstItemByDefault;
                // The combo box restores its default selection as indices, next to the
                // multiple-selection and select-first flags.
                widget.DefaultSelectedIndices = item.DefaultSelectedIndices;

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                this.AddEjFilterComboControl(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // A check box widget can also be shown as radio buttons, and that choice decides the
            // type text handed to its Add method.
            CheckBoxItem checkBoxItem = dashboardItem as CheckBoxItem;
            if (checkBoxItem != null)
            {
                CheckBoxItem item = checkBoxItem;
                DashboardEjCheckBox widget = new DashboardEjCheckBox();
                this.SetSavedWidget(widget, item);
                if (item.Properties != null)
                {
                    widget.ShowAsRadioButton = item.Properties.ShowAsRadioButton;
                    widget.ShowSelectAll = item.Properties.ShowSelectAll;
                }

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                // ShowAsRadioButton decides the text: true gives "RadioButton" and false gives
                // "CheckBox". With no Properties, the widget's default decides.
                this.AddEjCheckBoxControl(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget.ShowAsRadioButton ? "RadioButton" : "CheckBox", widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // ListBoxItem is the aliased serialization type; its saved EnableMultipleSelection
            // setting turns on the widget's check boxes.
            ListBoxItem listBoxItem = dashboardItem as ListBoxItem;
            if (listBoxItem != null)
            {
                ListBoxItem item = listBoxItem;
                DashboardEjListBox widget = new DashboardEjListBox();
                this.SetSavedWidget(widget, item);
                if (item.Properties != null)
                {
                    widget.ShowCheckBox = item.Properties.EnableMultipleSelection;
                }

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                this.AddEjListBoxControl(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, widget, null, ControlOrigin.Saved, item.IsNotInCanvas);
                return;
            }

            // A custom widget gets its definition by looking up the item's WidgetGuid in
            // MainWindow.CustomWidgets.
            CustomWidgetItem customWidgetItem = dashboardItem as CustomWidgetItem;
            if (customWidgetItem != null)
            {
                CustomWidgetItem item = customWidgetItem;
                DashboardCustomWidget widget = new DashboardCustomWidget();
                this.SetSavedWidget(widget, item);
                widget.IsCrossDatasourceFilter = item.IsCrossDataSourceFilter;

                // The widget takes its definition from the custom widgets the designer has read,
                // by the kind the item names.
                CustomWidgetProperties definition;
                // The key is set even when no definition is found, so the widget still carries its
                // guid while CustomWidgetProperties stays unset.
                widget.CustomWidgetKey = item.WidgetGuid;
                if (this.MainWindow.CustomWidgets.TryGetValue(item.WidgetGuid, out definition))
                {
                    widget.CustomWidgetProperties = definition;
                }

                this.SetSavedSelection(widget, item);
                this.SetSavedReport(widget, item);
                // Unlike the other kinds, this Add call also receives the widget name, the guid
                // and the saved item itself. No return follows because no test comes after it, and
                // an item that matches none of the kinds reaches the end with no widget built.
                this.AddCustomWidget(tileInformation, item.Name, item.Name, item.DisplayName, item.Id, item.RowSpan, item.ColumnSpan, item.Label, item.WidgetName, widget, null, ControlOrigin.Saved, item.IsNotInCanvas, item.WidgetGuid, item);
            }
        }

        /// <summary>
        /// The members every saved data widget takes from its item: name and report, id, display
        /// name, version, configuration, filter flags and the dashboard it links to.
        /// </summary>
        private void SetSavedWidget(DashboardDataControl widget, DashboardItem item)
        {
            // This runs first in every branch and copies only members declared for
            // DashboardDataControl, leaving the kind-specific settings to the caller.
            widget.Name = item.Name;
            // The tag holds the report name and falls back to the widget name when the item has
            // none or an empty one: ReportName null with Name "Chart1" gives Tag "Chart1".
            widget.Tag = string.IsNullOrEmpty(item.ReportName) ? item.Name : item.ReportName;
            widget.Id = item.Id;
            widget.DisplayName = item.DisplayName;
            widget.Version = item.Version;
            widget.IsControlConfigured = item.IsControlConfigured;
            widget.IsMasterFilter = item.IsMasterFilter;
            widget.IgnoreMasterFilter = item.IgnoreMasterFilter;
            widget.IsSharedWidget = item.IsSharedWidget;
            widget.IsLinked = item.IsLinked;
            // Links are copied only when the item saved some and the widget has a links object to
            // receive them; otherwise the widget's links stay as they were.
            if (item.DashboardLinks != null && widget.DashboardLinks != null)
            {
                widget.DashboardLinks.ReportUrlPath = item.DashboardLinks.ReportUrlPath;
                widget.DashboardLinks.ReportDisplayName = item.DashboardLinks.ReportDisplayName;
                widget.DashboardLinks.IsReportLinked = item.DashboardLinks.IsReportLinked;
                widget.DashboardLinks.HasErrors = item.DashboardLinks.HasErrors;
                widget.DashboardLinks.LinkType = item.DashboardLinks.LinkType;
                widget.DashboardLinks.ReportUniqueName = item.DashboardLinks.ReportUniqueName;
                // The passing parameters and master widgets are appended to whatever the widget's
                // links already hold, in saved order.
                widget.DashboardLinks.PassingParameters.AddRange(item.DashboardLinks.PassingParameters);
                widget.DashboardLinks.MasterWidgetCollection.AddRange(item.DashboardLinks.MasterWidgetCollection);
            }
        }

        /// <summary>
        /// Gives a saved widget the filter values that its selection stands for; each kind keeps
        /// them in its own SelectedFilterInfo, so it is found by name.
        /// </summary>
        private void SetSavedSelection(DashboardDataControl widget, DashboardItem item)
        {
            // GetType returns the concrete widget kind, so the lookup sees the property declared
            // for that kind, and the flags let a non-public property be found too.
            PropertyInfo selection = widget.GetType().GetProperty("SelectedFilterInfo", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Nothing is set when no values were saved, when the list is empty, or when the widget
            // kind has no such property or it has no setter; the widget then keeps its own
            // selection.
            if (item.SelectedFilterValues != null && item.SelectedFilterValues.Count > 0 && selection != null && selection.CanWrite)
            {
                // Dates were saved in the invariant layout; the widget shows them in the user's culture.
                SetCurrentCultureDateFormatforStdDateFormat(item.SelectedFilterValues);
                // The widget gets a new list holding the same value objects, so adding or removing
                // entries later leaves the item's list unchanged.
                selection.SetValue(widget, new List<SelectedFilterValue>(item.SelectedFilterValues));
            }
        }

        /// <summary>Adds the saved items of a list to the widget's collection of them, where the widget has one.</summary>
        private static void AddSaved<T>(ICollection<T> target, IEnumerable<T> items)
        {
            // A null on either side, such as a widget kind without that collection or a list the
            // serializer left out, is skipped rather than treated as an error.
            if (target == null || items == null)
            {
                return;
            }

            foreach (T savedItem in items)
            {
                // Items are added in saved order after any the target already holds, and a
                // duplicate is added again rather than merged.
                target.Add(savedItem);
            }
        }

        /// <summary>The value of an enum that the serializer saved as its name; the widget's own when the name is unknown.</summary>
        private static T ParseSaved<T>(string name, T current) where T : struct
        {
            T value;
            // T must be an enum, since Enum.TryParse throws for other value types. A null name, or
            // a name the enum lacks, fails parsing and returns current. A numeric string parses to
            // that number even when no member has it, and matching is case-sensitive.
            return Enum.TryParse(name, out value) ? value : current;
        }

        /// <summary>The value of an optional enum that the serializer saved as its name; the widget's own when the name is unknown.</summary>
        private static T? ParseSaved<T>(string name, T? current) where T : struct
        {
            T value;
            // This overload is chosen when the widget's property is nullable. A failed parse
            // returns current, which may itself be null, so a missing name leaves the property as
            // the widget had it.
            return Enum.TryParse(name, out value) ? value : current;
        }
    }
}
