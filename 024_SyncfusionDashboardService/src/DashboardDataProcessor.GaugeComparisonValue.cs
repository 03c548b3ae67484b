/*
 * Builds the anonymous objects that describe a gauge's scale, pointers and annotation text from an
 * actual value and a target value, and formats cell values for grids and charts.
 * SetComparisonValue takes one of two paths. Circular gauges get their scale from the report's
 * columns, the item's custom range and GetEndRangeValue. Other gauges take a label-format path
 * that divides, truncates and rescales the two values. GetEndRangeValue rounds a value up to a
 * tidy scale end, using GetTheConsolitatedList, which writes the instance field value as it works.
 * Defining CODE_ANALYSIS keeps the SuppressMessage attribute below, because that attribute is
 * conditional on this symbol.
 */
#define CODE_ANALYSIS

using Syncfusion.DashboardService.Model;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Base.Serialization;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Engine;

namespace Syncfusion.DashboardService
{
    /// <summary>
    /// The is the public class where we do the data processing required by the dashboard client item
    /// </summary>
    public partial class DashboardDataProcessor : IDisposable
    { 
        #region Gauge

        /// <summary>
        /// Sets the comparison value.
        /// </summary>
        /// <param name="gaugeValue">The gauge value.</param>
        /// <param name="labelFormat">The label format.</param>
        /// <param name="gaugeItem">The gauge item.</param>
        /// <param name="controlObj">The dashboard item.</param>
        /// <returns>
        /// The comparison value.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "Reviewed")]
        internal object SetComparisonValue(CommonGaugeValue gaugeValue, string labelFormat, CommonGaugeProperties gaugeItem,DashboardItem controlObj)
        {
            // An infinite target is replaced by 0 so the arithmetic below stays finite, and the
            // flag records that this happened.
            bool isTargetIsInfinity = false;
            if (double.IsInfinity(gaugeValue.TargetValue))
            {
                isTargetIsInfinity = true;
                gaugeValue.TargetValue = 0;
            }
            // An infinite actual value skips all scale work, and the caller gets an object whose
            // only member is Value with the text "Infinity".
            if (double.IsInfinity(gaugeValue.ActualValue))
            {
                return new { Value = "Infinity" };
            }

            // result stays null unless one of the GaugeType switch cases in the label-format
            // branches assigns it.
            object result = null;
            string actualValue = null;
            string targetValue = null;

            double actual = gaugeValue.ActualValue;
            double target = gaugeValue.TargetValue;

            double scaleMax;
            string gaugeComparisonText = string.Empty;
            double gaugePercentage = 0;

            //String concatination for AnnotationText and ToolTip Text 
            RelationalEngine reportDetail = DataEngine;
            // The gauge's report is looked up by the name on the gauge item, from the current
            // dashboard, so a dashboard package must be loaded before this runs.
            RelationalReport relationalReport = this.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(gaugeItem.ReportName);
            // The value column is the column element marked as ActualValue; when there is none,
            // valueColumnName stays empty.
            SchemaInfo valueColumn = relationalReport.ColumnElements.Find(i => i.AxisType == AxisType.ActualValue);
            string valueColumnName = valueColumn != null ? GetAggregationText(valueColumn, reportDetail.ConnectionType, true) + valueColumn.Caption : string.Empty;
            // A key column name is produced only when the report has exactly one row element, so
            // with zero or several rows it is empty.
            string keyColumnName = relationalReport.RowElements.Count == 1 ? GetAggregationText(relationalReport.RowElements[0], reportDetail.ConnectionType, true) + relationalReport.RowElements[0].Caption : string.Empty;

            // Circular gauges always return from inside this block, so the labelFormat branches
            // further down run only for other gauge types.
            if (gaugeItem.GaugeType == "CircularGauge" && relationalReport != null)
            {
                // Get start and end values
                 double pointerEndValue = gaugeValue.TargetValue;
                 double pointerStartValue = gaugeValue.ActualValue;
                 string targetText = string.Empty;
                 string actualText = string.Empty;
                 string actualTargetText = string.Empty;
                 // comparisonValue is actual minus target, so a positive number means the actual
                 // exceeds the target; for example 120 and 100 give 20.
                 double comparisonValue = pointerStartValue - pointerEndValue;
                 string columnDescription = string.Empty;
                 string annotationCentralText = string.Empty;
                 string Color = string.Empty;
                 string percent = string.Empty;

                //is Target infinity
                if (isTargetIsInfinity)
                    percent = "Infinity";

                    // columnInfo starts as an empty SchemaInfo and is replaced below by whichever
                    // column supplies the number format.
                    SchemaInfo columnInfo = new SchemaInfo();
                    double scaleMaximum = pointerStartValue;
                    double scaleMinimum = pointerEndValue;
                    // controlObj must be a GaugeItem, because its custom range settings are read
                    // straight away without a null check.
                    GaugeItem dashboardItem = controlObj as GaugeItem;
                    // The Is flags mark a user-set bound, so "auto" here means that bound was not
                    // set by the user.
                    bool isAutoMinimum = !dashboardItem.Properties.CustomRange.IsCustomMin;
                    bool isAutoMaximum = !dashboardItem.Properties.CustomRange.IsCustomMax;
                    double min = dashboardItem.Properties.CustomRange.Minimum;
                    double max = dashboardItem.Properties.CustomRange.Maximum;
                    // The three column-binding flags decide whether the range ends come from
                    // gaugeValue.RangeStartValue and RangeEndValue instead of the fixed Minimum
                    // and Maximum.
                    bool isColumnBind = dashboardItem.Properties.CustomRange.IsColumnBind;
                    bool isMaximumColumnBinding = dashboardItem.Properties.CustomRange.IsMaximumColumnBinding;
                    bool isMinimumColumnBinding = dashboardItem.Properties.CustomRange.IsMinimumColumnBinding;
                    SchemaInfo customColun = relationalReport.ColumnElements.Find(i => i.AxisType == AxisType.ActualValue);
                    // The format source is chosen by which columns exist. With a value column and
                    // rows, the actual is formatted with the value column and the target with the
                    // first column element. With only a value column, just the actual is
                    // formatted. With only rows, the first row element formats the actual.
                    if (customColun != null && relationalReport.RowElements.Count > 0)
                    {
                        columnDescription = FormattingEngine.GetFormattedText(pointerStartValue, customColun);
                        annotationCentralText = FormattingEngine.GetFormattedText(pointerEndValue, relationalReport.ColumnElements[0]);
                        columnInfo = customColun;
                    }
                    else if (customColun != null && relationalReport.RowElements.Count == 0)
                    {
                        columnDescription = FormattingEngine.GetFormattedText(pointerStartValue, customColun);
                        columnInfo = customColun;
                    }
                    else if (customColun == null && relationalReport.RowElements.Count > 0)
                    {
                        columnDescription = FormattingEngine.GetFormattedText(pointerStartValue, relationalReport.RowElements[0]);
                        columnInfo = relationalReport.RowElements[0];
                    }

                    // A format made of only the chosen column's type and unit is applied to both
                    // pointer values, so they are converted the same way.
                    MeasureFormat propeties = new MeasureFormat() { Type = columnInfo.FormatProperties.FormatType, Unit = columnInfo.FormatProperties.Unit };
                    actualText = FormattingEngine.ApplyFormatUnit(pointerStartValue, propeties);
                    targetText = FormattingEngine.ApplyFormatUnit(pointerEndValue, propeties);
                    // The formatted text of the larger pointer is passed as the second argument to
                    // every TruncateNumber call below, so each truncation is keyed to that same
                    // text.
                    actualTargetText = pointerStartValue > pointerEndValue ? actualText : targetText;
                    double startOuter = 0;
                    // Despite the names, scaleMaximum holds the truncated actual value and
                    // scaleMinimum holds the truncated target. maxValue and minValue then order
                    // those two.
                    scaleMaximum = (double)TruncateNumber(pointerStartValue, actualTargetText)[0];
                    double actualMax = 100;
                    scaleMinimum = (double)TruncateNumber(pointerEndValue, actualTargetText)[0];
                    // For example, a truncated actual of 40 and a truncated target of 75 give
                    // maxValue 75 and minValue 40.
                    double maxValue = scaleMaximum > scaleMinimum ? scaleMaximum : scaleMinimum;
                    double minValue = scaleMaximum < scaleMinimum ? scaleMaximum : scaleMinimum;

                    //Custom Min and Max Value
                    if (isColumnBind)
                    {
                        double inMinimumRangeValue = 0, inMaximumRangeValue = 0;
                        // When the range is column-bound, both range ends start from the bound
                        // range values, truncated against the same text as the pointers.
                        inMinimumRangeValue = (double)TruncateNumber(gaugeValue.RangeStartValue, actualTargetText)[0];
                        inMaximumRangeValue = (double)TruncateNumber(gaugeValue.RangeEndValue, actualTargetText)[0];
                        // Automatic defaults are computed first so that an end without a binding
                        // can fall back to them. The start is the floor of a negative actual, or
                        // 0. The end is GetEndRangeValue of a positive maxValue, or 0.
                        startOuter = scaleMaximum < 0 ? Math.Floor(scaleMaximum) : 0;
                        actualMax = maxValue > 0 ? this.GetEndRangeValue(maxValue) : 0;
                        if (isMaximumColumnBinding & isMinimumColumnBinding)
                        {
                            // When both ends are bound and the minimum exceeds the maximum, the
                            // maximum is lowered by one. The check at the end of this block then
                            // pushes it back above the start. For example, 10 and 5 become 10 and
                            // 4, and then 10 and 11.
                            if (inMinimumRangeValue > inMaximumRangeValue) inMaximumRangeValue--;
                        }
                        else if (isMinimumColumnBinding)
                        {
                            // With only the minimum bound, the maximum takes the automatic end
                            // computed above.
                            inMaximumRangeValue = actualMax;
                        }
                        else if(isMaximumColumnBinding)
                        {
                            // With only the maximum bound, the minimum takes the automatic start
                            // computed above.
                            inMinimumRangeValue = startOuter;
                        }
                        
                            // The bound or fallback values become the outer range. The following
                            // check keeps the end at least one unit above the start.
                            startOuter = inMinimumRangeValue;
                            actualMax = inMaximumRangeValue;
                        if (actualMax <= startOuter) actualMax = startOuter + 1;
                    }
                    // If range has default value
                    else if (isAutoMinimum && isAutoMaximum)
                    {
                        // When both bounds are automatic and some pointer is positive, the range
                        // runs from 0, or from the floor of a negative actual, up to a rounded
                        // end. For example, an actual of -3.2 and a target of 50 give -4 to 60,
                        // because GetEndRangeValue(50) is 60.
                        if (maxValue > 0)
                        {
                            startOuter = scaleMaximum < 0 ?
                                Math.Floor(scaleMaximum) : 0;
                            actualMax = this.GetEndRangeValue(maxValue);
                        }
                        else
                        {
                            // When both pointers are zero or negative, the range is mirrored: it
                            // runs from the negated rounded end of the smallest value's magnitude
                            // up to 0. For example, -350 and -100 give -400 to 0.
                            startOuter = this.GetEndRangeValue(minValue * -1) * -1;
                            actualMax = 0;
                        }
                    }
                        // If min has value and max does not
                    else if (isAutoMinimum && !isAutoMaximum)
                    {
                        // Only the maximum is custom here. The start follows the automatic rules
                        // above and the end is the user's maximum, truncated.
                        if (maxValue > 0)
                        {
                            startOuter = scaleMaximum < 0 ?
                                               Math.Floor(scaleMaximum)
                                : 0;
                        }
                        else
                        {
                            startOuter = this.GetEndRangeValue(minValue * -1) * -1;
                        }
                        // The custom maximum is truncated against the same text as the pointers,
                        // so it sits on their scale.
                        actualMax = (double)TruncateNumber(max, actualTargetText)[0];
                    }

                        // if min does not have value and max has
                    else if (!isAutoMinimum && isAutoMaximum)
                    {
                        // Only the minimum is custom: the user's minimum, truncated, starts the
                        // range, and the end is rounded automatically from a positive maxValue, or
                        // is 0.
                        startOuter = (double)TruncateNumber(min, actualTargetText)[0];
                        actualMax = maxValue > 0 ?
                                       this.GetEndRangeValue(maxValue)
                                       : 0;
                    }

                        // if range has value
                    else
                    {
                        // Both bounds are custom, so both come from the user's values, truncated
                        // against the pointer text.
                        startOuter = (double)TruncateNumber(min, actualTargetText)[0];
                        actualMax = (double)TruncateNumber(max, actualTargetText)[0];
                    }

                    // When a custom range is empty or inverted, the end is moved just past the
                    // start to keep a positive span. For example, 100 and 100 become 100 and
                    // 100.1.
                    if (startOuter == actualMax || startOuter > actualMax)
                        actualMax = startOuter + 0.1;

                 // The symbol follows the sign of actual minus target. It is ● when they are
                 // equal. For either known direction it is ▲ when positive and ▼ when negative.
                 // For any other ValueDirection every non-zero difference gives ▼.
                 Color = comparisonValue == 0
                           ? "●" : gaugeItem.ValueDirection == "HigherValuesAreBetter" && comparisonValue >= 0
                           ? "▲" : gaugeItem.ValueDirection == "HigherValuesAreBetter" && comparisonValue < 0
                           ? "▼" : gaugeItem.ValueDirection == "LowerValuesAreBetter" && comparisonValue > 0
                            ? "▲" : "▼";

                 // The colour code has three results: one for equal values, one for a favourable
                 // difference (actual at or above target when higher is better, or below target
                 // when lower is better), and one for every other case.
                 var colorCode = pointerStartValue - pointerEndValue == 0
                          ? "#FBCB43" : gaugeItem.ValueDirection == "HigherValuesAreBetter" && pointerStartValue >= pointerEndValue
                          ? "#34B67A" : gaugeItem.ValueDirection == "LowerValuesAreBetter" && pointerStartValue < pointerEndValue
                           ? "#34B67A" : "#E57368";

                // percentValue is the rounded absolute actual-to-target ratio as a percentage, or
                // 100 when the actual is 0. For example, 75 against 100 gives "75".
                string percentValue = Convert.ToString(pointerStartValue != 0
                            ? Math.Round(Math.Abs(pointerStartValue / pointerEndValue) * 100) : 100, CultureInfo.InvariantCulture);


                // The tooltip text combines the symbol, the formatted difference and the ratio in
                // brackets. The ratio falls back to 100 when the target is 0. For example, 120
                // against 100 with higher values better gives "▲ " plus the formatted 20 and "
                // (120%)".
                percent = Color + " " + FormattingEngine.GetFormattedText(comparisonValue, columnInfo) + " (" + Convert.ToString(pointerEndValue != 0
                            ? Math.Round(Math.Abs(pointerStartValue / pointerEndValue) * 100) : 100, CultureInfo.InvariantCulture) + "%)";


                // The member names form the shape of the returned object, so renaming one changes
                // what its readers get. scaleMinimum carries the truncated actual and
                // pointerEndValue the truncated target.
                return new
                    {
                        // Start and End values
                        scaleMinimum = scaleMaximum,
                        columnDescription = columnDescription,
                        startOuter = startOuter,
                        endOuter = actualMax,

                        // Left pointer value
                        pointerEndValue = scaleMinimum,
                        annotationCentralText = annotationCentralText,
                        labelFormat = actualTargetText,

                        // HasTarget
                        hasTarget = gaugeValue.HasTarget,

                        // ToolTip text
                        annotationText = percent,
                        colour = gaugeItem.ValueDirection,
                       title = gaugeValue.Title,
                       Value = gaugeValue.Value,
                        keyColumnName = keyColumnName,
                        valueColumnName = valueColumnName,
                        comparisonValue = FormattingEngine.GetFormattedText(comparisonValue, columnInfo),
                        perecent = percentValue,
                        colorCode = colorCode
                    };
            }

            // This percentage path divides by the actual value throughout, so every ratio below is
            // target divided by actual, times 100.
            if (labelFormat == "Percentage")
            {
                // actualValue is always shown as 100% because the actual is the reference. The
                // target is rounded to two places with invariant culture.
                actualValue = Math.Round(actual, 2) + "(100%)";
                targetValue = Convert.ToString(Math.Round(target, 2), CultureInfo.InvariantCulture);
                if (actual <= target)
                {
                    // When the target ratio exceeds the configured percentage maximum, the scale
                    // is stretched to the ratio rounded up. For example, an actual of 80 and a
                    // target of 100 give 125, which replaces a maximum of 120.
                    scaleMax = (gaugeValue.TargetValue / gaugeValue.ActualValue * 100) >
                                gaugeItem.PercentageRangeStops.Maximum ?
                                Math.Ceiling(100 * (gaugeValue.TargetValue / gaugeValue.ActualValue * 100) / 100) :
                                gaugeItem.PercentageRangeStops.Maximum;
                    // gaugePercentage is the target as a percentage of the actual and becomes the
                    // pointer position, for example 125.
                    gaugePercentage = gaugeValue.TargetValue / gaugeValue.ActualValue * 100;
                    switch (gaugeItem.GaugeType)
                    {
                        case "CircularGauge":
                            // The annotation shows 100 minus the ratio, such as "-25 %" for a
                            // ratio of 125. The central text is that gap divided by the ratio, 0.2
                            // here. startOffset is a fifth of the distance from scaleMax to
                            // RangeStops.Minimum percent of the actual, and textOffset is a
                            // quarter of startOffset.
                            result = new
                                {
                                    scaleMinimum = 0,
                                    scaleMaximum = scaleMax,
                                    labelFormat = "%",
                                    scaleMinus = (gaugeValue.TargetValue / gaugeValue.ActualValue * 100),
                                    pointerEndValue = gaugePercentage,
                                    startOuter = 100,
                                    actualValue = actualValue,
                                    targetValue = targetValue,
                                    // For property for half circular gauge
                                    hasTarget = gaugeValue.HasTarget,
                                    title = gaugeValue.Title,
                                    gaugeAnnotationText =
                                        Math.Round(
                                            100 - gaugeValue.TargetValue / gaugeValue.ActualValue * 100,
                                            2).ToString("G0", CultureInfo.InvariantCulture) + " %",
                                    annotationCentralText =
                                        Math.Abs(
                                            Math.Round(
                                                100 - gaugeValue.TargetValue / gaugeValue.ActualValue * 100,
                                                2) /
                                            (gaugeValue.TargetValue / gaugeValue.ActualValue * 100)),
                                    startOffset =
                                        Math.Abs(
                                            (scaleMax -
                                             Math.Round(actual * (gaugeItem.RangeStops.Minimum / 100), 2)) /
                                            5),
                                    textOffset =
                                        Math.Abs(
                                            (scaleMax -
                                             Math.Round(actual * (gaugeItem.RangeStops.Minimum / 100), 2)) /
                                            5) / 4
                                };
                            break;
                    }
                }
                else if (actual > target)
                {
                    // When the actual exceeds the target, the scale end is the configured maximum
                    // rounded to a whole number, unless rounding lowers it, and then it is 100.
                    // For example, 120 stays 120, 99.6 becomes 100, and 120.4 becomes 100.
                    scaleMax = Math.Round(100 * (gaugeItem.PercentageRangeStops.Maximum / 100)) <
                        gaugeItem.PercentageRangeStops.Maximum ?
                        100 :
                        Math.Round(100 * (gaugeItem.PercentageRangeStops.Maximum / 100));

                    switch (gaugeItem.GaugeType)
                    {
                        case "CircularGauge":
                            // This object differs from the one above in its pointer and
                            // annotation. The pointer is the raw ratio. The annotation is the
                            // plain difference between actual and target, rounded to two places,
                            // with " %" appended.
                            result = new
                                {
                                    scaleMinimum = 0,
                                    scaleMaximum = scaleMax,
                                    labelFormat = "%",
                                    scaleMinus = (gaugeValue.TargetValue / gaugeValue.ActualValue * 100),
                                    pointerEndValue = (gaugeValue.TargetValue / gaugeValue.ActualValue * 100),
                                    startOuter = 100,
                                    actualValue = actualValue,
                                    targetValue = targetValue,
                                    // For property for half circular gauge
                                    hasTarget = gaugeValue.HasTarget,
                                    title = gaugeValue.Title,
                                    gaugeAnnotationText =
                                        Math.Round(
                                            gaugeValue.ActualValue - gaugeValue.TargetValue,
                                            2).ToString("G0", CultureInfo.InvariantCulture) + " %",
                                    annotationCentralText =
                                        Math.Abs(
                                            Math.Round(
                                                100 - gaugeValue.TargetValue / gaugeValue.ActualValue * 100,
                                                2) /
                                            (gaugeValue.TargetValue / gaugeValue.ActualValue * 100)),
                                    startOffset =
                                        Math.Abs(
                                            (scaleMax -
                                             Math.Round(actual * (gaugeItem.RangeStops.Minimum / 100), 2)) /
                                            5),
                                    textOffset =
                                        Math.Abs(
                                            (scaleMax -
                                             Math.Round(actual * (gaugeItem.RangeStops.Minimum / 100), 2)) /
                                            5) / 4
                                };
                            break;
                    }
                }
            }
            else if (labelFormat == "Abbreviated" || labelFormat == "General" ||
                     labelFormat == "Currency")
            {
                // These names do not follow their roles. In each branch, the values are expressed
                // in the unit of the larger of actual and target.
                string formatValue;
                double scaleMaximum, scaleMinimum;
                double actualValueWithTruncate, targetValueWithTruncate, targetWithTruncate, actualWithTruncate;
                if (actual <= target)
                {
                    // TruncateNumber's first item is the shortened number and its second item is
                    // its identifier. With the target at least as large, the target's identifier
                    // becomes formatValue, and the truncated target is stored in
                    // actualWithTruncate.
                    List<object> targetValues = TruncateNumber(target, null);
                    actualWithTruncate = (double)targetValues[0];
                    formatValue = (string)targetValues[1];

                    // targetValueWithTruncate is the truncated target rounded to two places and
                    // later sets the scale maximum.
                    targetValueWithTruncate = Math.Round(actualWithTruncate, 2);

                    // The actual is truncated with its own identifier first. When that identifier
                    // differs from the target's, it is truncated again with the target's
                    // identifier, so targetWithTruncate is the actual on the target's scale.
                    List<object> trueDoubleValue = TruncateNumber(actual, null);
                    actualValueWithTruncate = (double)trueDoubleValue[0];
                    var targetColumnIdentifier = (string)trueDoubleValue[1];
                    if (formatValue != targetColumnIdentifier)
                    {
                        targetWithTruncate = (double)TruncateNumber(actual, formatValue)[0];
                    }
                    else
                    {
                        targetWithTruncate = actualValueWithTruncate;
                    }

                    switch (labelFormat)
                    {
                        case "General":
                            // General shows both values and their absolute difference with the "N"
                            // number format. gaugePercentage is the absolute relative difference
                            // from the target. For example, 80 against 100 gives "80.00",
                            // "100.00", "20.00" and 20. A zero target gives 0.
                            actualValue = Math.Round(actual, 2).ToString("N", CultureInfo.InvariantCulture);
                            targetValue = Math.Round(target, 2).ToString("N", CultureInfo.InvariantCulture);
                            gaugeComparisonText =
                                Math.Abs(Math.Round(actual - target, 2)).ToString(
                                    "N", CultureInfo.InvariantCulture);
                            gaugePercentage = !target.Equals(0) ? Math.Abs(Math.Round(((actual - target) / target) * 100, 2)) : 0;
                            break;

                        case "Currency":
                            // Currency uses the invariant culture's currency format, with the same
                            // percentage rule as General.
                            actualValue = Math.Round(actual, 2).ToString("c", CultureInfo.InvariantCulture);
                            targetValue = Math.Round(target, 2).ToString("c", CultureInfo.InvariantCulture);
                            gaugeComparisonText =
                                Math.Abs(Math.Round(actual - target, 2)).ToString(
                                    "c", CultureInfo.InvariantCulture);
                            gaugePercentage = !target.Equals(0) ? Math.Abs(Math.Round(((actual - target) / target) * 100, 2)) : 0;
                            break;
                        case "Abbreviated":
                            // Abbreviated pairs each truncated number with its identifier. The
                            // difference is shown in the target's identifier.
                            actualValue = String.Format(CultureInfo.InvariantCulture, "{0} {1}",
                                                        Math.Round(actualValueWithTruncate, 2), targetColumnIdentifier);
                            targetValue = String.Format(CultureInfo.InvariantCulture, "{0} {1}",
                                                        Math.Round(targetValueWithTruncate, 2),
                                                        formatValue);
                            gaugeComparisonText =
                                String.Format(CultureInfo.InvariantCulture, "{0} {1}",
                                              Math.Abs(Math.Round(targetWithTruncate - targetValueWithTruncate, 2)),
                                              formatValue);
                            // For Abbreviated, the percentage is measured on the truncated values,
                            // and a truncated target of 0 gives 0.
                            gaugePercentage = !actualWithTruncate.Equals(0)
                                                  ? Math.Abs(Math.Round(((targetWithTruncate - actualWithTruncate) / actualWithTruncate) * 100, 2))
                                                  : 0;
                            break;
                    }

                    // The minimum is RangeStops.Minimum percent of the actual on the target's
                    // scale. When both the actual and the percentage are negative, multiplying by
                    // the sign keeps the result negative. For example, -50 at -10% gives -5, where
                    // the plain product would give 5.
                    scaleMinimum = gaugeItem.RangeStops.Minimum < 0 && targetWithTruncate < 0
                                       ? Math.Sign(targetWithTruncate) * targetWithTruncate * (gaugeItem.RangeStops.Minimum / 100)
                                       : targetWithTruncate * (gaugeItem.RangeStops.Minimum / 100);
                    // The minimum is then rounded away from zero to a whole number, so 4.2 becomes
                    // 5 and -4.2 becomes -5.
                    scaleMinimum = scaleMinimum < 0 ? Math.Floor(scaleMinimum) : Math.Ceiling(scaleMinimum);

                    // The maximum is RangeStops.Maximum percent of the rounded truncated target,
                    // with the same sign handling as the minimum.
                    scaleMaximum = gaugeItem.RangeStops.Maximum < 0 && targetValueWithTruncate < 0
                                      ? Math.Sign(targetValueWithTruncate) * targetValueWithTruncate * (gaugeItem.RangeStops.Maximum / 100)
                                      : targetValueWithTruncate * (gaugeItem.RangeStops.Maximum / 100);
                    // CalculateMinAndMax receives both bounds and its two out values replace them,
                    // so the object below uses its adjusted pair.
                    CalculateMinAndMax(scaleMinimum, scaleMaximum, out scaleMinimum, out scaleMaximum);
                    switch (gaugeItem.GaugeType)
                    {
                        case "CircularGauge":
                            // The pointer shows the truncated target. startOuter is the actual on
                            // the target's scale, rounded to three places. Both offsets equal the
                            // width of the scale.
                            result = new
                            {
                                scaleMinimum = scaleMinimum,
                                scaleMaximum = scaleMaximum,
                                labelFormat = formatValue,
                                scaleMinus = actualWithTruncate,
                                pointerEndValue = actualWithTruncate,
                                startOuter = Math.Round(targetWithTruncate, 3),
                                actualValue = actualValue,
                                targetValue = targetValue,
                                // For property for half circular gauge
                                hasTarget = gaugeValue.HasTarget,
                                title = gaugeValue.Title,
                                gaugeAnnotationText = gaugeComparisonText,
                                annotationCentralText = gaugePercentage,
                                startOffset = Math.Abs(scaleMaximum - scaleMinimum),
                                textOffset = Math.Abs(scaleMaximum - scaleMinimum)
                            };
                            break;
                    }
                }
                else if (actual > target)
                {
                    // When the actual is larger, the roles swap. The actual is truncated with its
                    // own identifier into targetWithTruncate. When the identifiers differ, the
                    // target is truncated again with the actual's identifier, so both values share
                    // the actual's scale.
                    List<object> trueDoubleValue = TruncateNumber(actual, null);
                    targetWithTruncate = (double)trueDoubleValue[0];
                    var targetColumnIdentifier = (string)trueDoubleValue[1];
                    List<object> targetValues = TruncateNumber(target, null);
                    actualWithTruncate = (double)targetValues[0];
                    formatValue = (string)targetValues[1];
                    if (targetColumnIdentifier != formatValue)
                    {
                        actualValueWithTruncate = (double)TruncateNumber(target, targetColumnIdentifier)[0];
                    }
                    else
                    {
                        actualValueWithTruncate = actualWithTruncate;
                    }
                    // Both the rounded target and the rounded actual are kept, and the actual
                    // drives the scale bounds below.
                    targetValueWithTruncate = Math.Round(actualValueWithTruncate, 2);

                    var actualValueWithTruncate1 =
                        Math.Round(targetWithTruncate, 2);

                    // The minimum follows the same percent and sign rule as the other branch, but
                    // it is based on the truncated actual.
                    scaleMinimum = gaugeItem.RangeStops.Minimum < 0 && targetWithTruncate < 0
                                      ? Math.Sign(targetWithTruncate) * targetWithTruncate * (gaugeItem.RangeStops.Minimum / 100)
                                      : targetWithTruncate * (gaugeItem.RangeStops.Minimum / 100);
                    scaleMinimum = scaleMinimum < 0 ? Math.Floor(scaleMinimum) : Math.Ceiling(scaleMinimum);

                    // When RangeStops.Maximum percent of the actual would fall below the actual
                    // itself, the scale ends 20% above the actual instead. For example, an actual
                    // of 50 with a maximum of 80% gives 60, and with 150% it gives 75.
                    if (targetWithTruncate > actualValueWithTruncate1 *
                        (gaugeItem.RangeStops.Maximum / 100))
                    {
                        scaleMaximum = targetWithTruncate + targetWithTruncate * 0.2;
                    }
                    else
                    {
                        scaleMaximum = gaugeItem.RangeStops.Maximum < 0 && actualValueWithTruncate1 < 0
                                           ? Math.Sign(actualValueWithTruncate1) * actualValueWithTruncate1 * (gaugeItem.RangeStops.Maximum / 100)
                                           : actualValueWithTruncate1 * (gaugeItem.RangeStops.Maximum / 100);
                    }
                    // As in the other branch, CalculateMinAndMax returns the final pair through
                    // its out values.
                    CalculateMinAndMax(scaleMinimum, scaleMaximum, out scaleMinimum, out scaleMaximum);
                    switch (labelFormat)
                    {
                        case "General":
                            actualValue = actualValue = Math.Round(actual, 2).ToString("N", CultureInfo.InvariantCulture);
                            targetValue = Math.Round(target, 2).ToString("N", CultureInfo.InvariantCulture);
                            gaugeComparisonText = Math.Abs(Math.Round(actual - target, 2)).ToString(
                                "N", CultureInfo.InvariantCulture);
                            gaugePercentage = !target.Equals(0) ? Math.Abs(Math.Round(((actual - target) / target) * 100, 2)) : 0;
                            break;

                        case "Currency":
                            // In this branch Currency formats with the current culture. The
                            // difference uses the {0:C} pattern with the invariant culture and
                            // keeps its sign, because there is no Math.Abs.
                            actualValue = Math.Round(actual, 2).ToString("c", CultureInfo.CurrentCulture);
                            targetValue = Math.Round(target, 2).ToString("c", CultureInfo.CurrentCulture);
                            gaugeComparisonText = String.Format(CultureInfo.InvariantCulture, "{0:C}", Math.Round(actual - target, 2));
                            gaugePercentage = !target.Equals(0) ? Math.Abs(Math.Round(((actual - target) / target) * 100, 2)) : 0;
                            break;
                        case "Abbreviated":
                            // The actual and the difference carry the actual's identifier and the
                            // target carries its own. The percentage compares the actual with the
                            // target on the actual's scale, and a zero target gives 0.
                            actualValue =
                                String.Format(CultureInfo.InvariantCulture, "{0} {1}",
                                              Math.Round(targetWithTruncate, 2), targetColumnIdentifier);
                            targetValue =
                                String.Format(CultureInfo.InvariantCulture, "{0} {1}",
                                              Math.Round(actualWithTruncate, 2), formatValue);
                            gaugeComparisonText =
                                String.Format(CultureInfo.InvariantCulture, "{0} {1}",
                                              Math.Round((targetWithTruncate - actualValueWithTruncate), 2),
                                              targetColumnIdentifier);
                            gaugePercentage = !actualValueWithTruncate.Equals(0) ? Math.Abs(Math.Round(((targetWithTruncate - actualValueWithTruncate) / actualValueWithTruncate) * 100, 2)) : 0;
                            break;
                    }

                    switch (gaugeItem.GaugeType)
                    {
                        case "CircularGauge":
                            // The pointer shows the target on the actual's scale. startOuter is
                            // the truncated actual rounded to two places, and labelFormat is still
                            // the target's identifier.
                            result = new
                            {
                                scaleMinimum = scaleMinimum,
                                scaleMaximum = scaleMaximum,
                                labelFormat = formatValue,
                                scaleMinus = actualValueWithTruncate,
                                pointerEndValue = actualValueWithTruncate,
                                startOuter = Math.Round(targetWithTruncate, 2),
                                actualValue = actualValue,
                                targetValue = targetValue,
                                // For property for half circular gauge
                                hasTarget = gaugeValue.HasTarget,
                                title = gaugeValue.Title,
                                gaugeAnnotationText = gaugeComparisonText,
                                annotationCentralText = gaugePercentage,
                                startOffset = Math.Abs(scaleMaximum - scaleMinimum),
                                textOffset = Math.Abs(scaleMaximum - scaleMinimum)
                            };
                            break;
                    }
                }
            }
            // result is null when no branch above assigned it.
            return result;
        }

        /// <summary>
        /// Gets the maximum value.
        /// </summary>
        /// <param name="number">Scale maximum value.</param>
        /// <returns>
        /// The end value.
        /// </returns>
        private double GetEndRangeValue(double number)
        {
            // The number is reduced to a one- or two-digit leading value: it is divided by 100
            // when that is still at least 1, otherwise by 10 when that is at least 1, otherwise
            // left as it is.
            var b = number / 10;
            var c = number / 100;
            var value = c >= 1 ? c : (b >= 1) ? b : number;

            bool? isFormulatedValue = null;
            // A value below 1 is scaled up by 10, or by 100 when 10 is not enough. The flag
            // remembers which scaling was used so the result can be scaled back. Values below 0.01
            // stay as they are, and the flag stays null.
            if (value < 1) // For value like 0.56
            {
                var formulatedValue10 = value * 10;
                var formulatedValue100 = value * 100;
                if (formulatedValue10 >= 1) isFormulatedValue = true;
                else if (formulatedValue100 >= 1) isFormulatedValue = false;
                value = formulatedValue10 < 1 ? formulatedValue100 < 1 ? value : formulatedValue100 : formulatedValue10;
            }

            // The value is padded by 5%. Between 4 and 8 this is simply rounded up. For example,
            // 0.56 becomes 5.6, padded to 5.88, rounded up to 6, and 0.6 is returned.
            var innerValue = (value / 20) + value;
            var onePerValue = 0D;
            if (value >= 4 && value <= 8)
            {
                onePerValue = Math.Ceiling(innerValue);
            }
            else
            {
                // Outside 4 to 8, the padded value is expressed in tenths and rounded up. For
                // example, 3.5 is padded to 3.675 and becomes 37.
                var roundupvalue = Math.Ceiling(innerValue * 10);

                // From the candidate multiples, the one nearest the unpadded value wins, and a tie
                // keeps the later one. For 37 the candidates are 4.0, 4.2, 4.2 and 4.0, so 3.5
                // picks 4.0.
                var consilidatedList = GetTheConsolitatedList(roundupvalue);

                // we need to find the nearest value
                onePerValue = consilidatedList.Aggregate((x, y) => Math.Abs(x - value) < Math.Abs(y - value) ? x : y);
            }
            // The multiplier restores the magnitude removed at the start. A value that was scaled
            // up is divided back instead. For example, GetEndRangeValue(350) gives 4.0 × 100 = 400
            // and GetEndRangeValue(60) gives 7 × 10 = 70.
            var multiple = c >= 1 ? 100 : b >= 1 ? 10 : 1;
            if (isFormulatedValue == true || isFormulatedValue == false)
            {
                // -> once again reduce by 10 or 100
                return isFormulatedValue == true ? onePerValue / 10 : onePerValue / 100;
            }
            return onePerValue * multiple;
        }


        /// <summary>
        /// Gets the consolidated list of rounded values.
        /// </summary>
        /// <param name="value">Single value.</param>
        /// <returns>The list of value.</returns>
        private List<double> GetTheConsolitatedList(double value)
        {
            // The argument is stored in the instance field value, so that field holds the last
            // value passed here.
            this.value = value;
            // Each candidate rounds the tenths count up to the next multiple of 8, 7, 6 or 5 and
            // converts it back to units. For example, 37 gives 4.0, 4.2, 4.2 and 4.0.
            var listOfValues = new List<double>
                {
                    Math.Ceiling(this.value / 8) * 8 / 10,
                    Math.Ceiling(this.value / 7) * 7 / 10,
                    Math.Ceiling(this.value / 6) * 6 / 10,
                    Math.Ceiling(this.value / 5) * 5 / 10
                };
            return listOfValues;
        }


        #endregion

        #region Formatter

        /// <summary>
        /// Gets the formatted data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="schemaInfos">The schema infos.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="ignorePercent">if set to <c>true</c> [ignore percent].</param>
        /// <returns>The object data.</returns>
        private object GetFormattedData(object data, List<SchemaInfo> schemaInfos, string columnName, bool ignorePercent)
        {
            // The column is matched by UniqueColumnName, and data is returned unchanged when no
            // column matches.
            var schemaInfo = schemaInfos.FirstOrDefault(i => i.UniqueColumnName == columnName);
            if (schemaInfo != null)
            {
                // For date columns, the text of data is tried against the listed month-first and
                // day-first patterns with invariant culture.
                if (schemaInfo.ColumnType == FieldType.Date)
                {
                    if (schemaInfo.DataType != "DateTime" || schemaInfo.DataType != "date")
                    {
                        var format = new string[]
                                         {
                                                 "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt",
                                                 "MM/dd/yyyy hh:mm:ss", "M/d/yyyy h:mm:ss",
                                                 "M/d/yyyy hh:mm tt", "M/d/yyyy hh tt", "M/d/yyyy h:mm",
                                                 "M/d/yyyy h:mm", "MM/dd/yyyy hh:mm", "M/dd/yyyy hh:mm",
                                                 "d/M/yyyy h:mm:ss", "d/M/yyyy h:mm tt",
                                                 "d/MM/yyyy h:mm:ss", "d/MM/yyyy h:mm tt",
                                                 "dd/MM/yyyy h:mm:ss", "dd/MM/yyyy h:mm tt",
                                                 "dd-MM-yyyy hh:mm:ss tt", "d-MM-yyyy hh:mm:ss",
                                                 "MM-d-yyyy h:mm:ss tt", "MM-d-yyyy h:mm:ss"
                                         };
                        DateTime result;

                        // A match is returned as an invariant-culture date string. Text that
                        // matches no pattern is returned unchanged by the final return.
                        if (DateTime.TryParseExact(data.ToString(), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                        {
                            return result.ToString(CultureInfo.InvariantCulture);
                        }
                    }
                    else return data;
                }
                else
                {
                    // Other columns are formatted only when the text parses as a number under the
                    // current culture and the column has format properties. Otherwise data comes
                    // back unchanged.
                    double parsedValue;
                    if (Double.TryParse(data.ToString(), out parsedValue) && schemaInfo.FormatProperties != null)
                    {
                        // With ignorePercent set, a formattable number is still returned in its
                        // original form.
                        if (ignorePercent)
                            return data;
                        // ApplyFormatUnit returns the converted number and a suffix. The number is
                        // formatted with the column's format string and the suffix is appended.
                        var formmated = ApplyFormatUnit(parsedValue, schemaInfo.FormatProperties, false);
                        parsedValue = formmated.Value;
                        string format = formmated.Format;
                        if (schemaInfo.FormatProperties != null)
                        {
                            return parsedValue.ToString(this.GetStringFormat(schemaInfo.Format, schemaInfo.FormatProperties), CultureInfo.InvariantCulture) + format;
                        }
                        return parsedValue;
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Gets the formatted data for chart.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="type">The type.</param>
        /// <param name="formatType">Type of the format.</param>
        /// <param name="formatProp">The format prop.</param>
        /// <param name="dataLabel">The data label.</param>
        /// <param name="total">The total.</param>
        /// <returns>
        /// The object data.
        /// </returns>
        private object GetFormattedDataForChart(object data, string type, DataValueFormat formatType, MeasureFormat formatProp, DataLabelFormat dataLabel, object total)
        {
            // The type string selects the handling: datetime values pass through, doubles are
            // scaled or unit-formatted, and anything else becomes its text.
            switch (type)
            {
                case "datetime":
                    return data;

                case "double":
                    // A database null is charted as 0.
                    if (data is System.DBNull)
                        data = 0;
                    double doubleValue;

                    // In percentage mode each value is divided by the total. A total that is
                    // DBNull or rounds to 0 is treated as 1. The total must otherwise be a boxed
                    // double for the cast to succeed.
                    if (dataLabel == DataLabelFormat.Percentage || formatType == DataValueFormat.Percentage)
                    {
                        var total1 = total is System.DBNull || (Convert.ToInt64(Math.Round((double)total, 2)) == 0) ? 1 : Convert.ToDouble(total, CultureInfo.InvariantCulture);
                        // The percentage is rounded to the format's decimal places, or to 2
                        // without a format. For example, 25 of 200 gives 12.5. The axis label
                        // format is set to "%".
                        doubleValue = Math.Round((double.Parse(data.ToString(), CultureInfo.InvariantCulture) / total1) * 100, formatProp == null ? 2 : formatProp.DecimalPoints);
                        this.YAxisLabelFormat = "%";
                    }
                    else
                    {
                        // Otherwise the number is passed through ApplyFormatUnit, and its suffix
                        // becomes YAxisLabelFormat, which this method shares with the code that
                        // reads it.
                        var formatted = ApplyFormatUnit(double.Parse(data.ToString(), CultureInfo.InvariantCulture), formatProp, true);
                        doubleValue = formatted.Value;
                        this.YAxisLabelFormat = formatted.Format;
                        if (formatProp != null)
                        {
                            // A unit other than None rounds the value to the format's decimal
                            // places. With no unit, the axis suffix is cleared.
                            if (formatProp.Unit != Dashboard.Base.Data.NumberFormat.None)
                            {
                                doubleValue = Math.Round(doubleValue, formatProp.DecimalPoints);
                            }
                            else
                            {
                                this.YAxisLabelFormat = string.Empty;
                            }
                        }
                    }

                    // The number is returned as invariant "G" text, so the decimal separator is
                    // always a period.
                    return doubleValue.ToString("G", CultureInfo.InvariantCulture);
                default:
                    // Types other than datetime and double are returned as their ToString text.
                    return data.ToString();
            }
        }

        #endregion
    }
}
