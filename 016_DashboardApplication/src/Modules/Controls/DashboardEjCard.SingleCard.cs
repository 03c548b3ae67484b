/*
 * Builds the settings object for one KPI card from the bound report layout and one data row.
 * Actual and additional values come from the first FactorValue and AdditionalAxis column elements,
 * and the target comes from the first row element. Each is read as text from the given row, or
 * from the first row of the item source when no row is passed. The method then computes a default
 * card value and rescales ActualValue and TargetValue by the configured number unit. It uses those
 * to choose the range type and the colour-range thresholds, and packs headers, sparkline, range
 * settings, formatting and visibility flags into the result. It also writes many control
 * properties (values, ranges, alignments, IsApplied, ActualEnabled), so later code and later calls
 * see what this call leaves behind.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.Html;
using System.Data;
using System.Globalization;
using Newtonsoft.Json;
using DashboardApplication.Html.ModelClasses;
using Syncfusion.Windows.Shared;
using System.Windows.Threading;
using System.Windows.Forms;
#endregion

namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjCard : DashboardDataControl
    {
        #region Private Method


        /// <summary>
        /// Returns one card's properties. When row is null every value is read from
        /// itemSource.Rows[0], so the table must then hold at least one row. IsMultiple, RowName
        /// and RowText decide the header, and sparklineTable supplies sparkline data. Besides the
        /// returned object, the call updates the control's ActualValue, TargetValue, range fields,
        /// alignments and range type as side effects.
        /// </summary>
        private EjCardProperties GetSingleCard(DataTable itemSource, RelationalReport report, DataRow row, bool IsMultiple, string RowName, string RowText, DataTable sparklineTable)
        {
            // Target starts with a null value, so the target-only default branch and the target
            // scaling below skip it unless a row element fills it in.
            CardInput targetValue = new CardInput() { Value = null };
            CardInput variance = new CardInput();
            CardInput actualValue = new CardInput();
            HeaderProperties headers = new HeaderProperties() { HeaderPosition = HeaderPosition, Visible = ShowHeader };
            TextProperties subTitle = new TextProperties();
            TextProperties customHeader = new TextProperties();
            // These serve both as magnitude thresholds and as divisors for unit scaling; valueFour
            // is long because 10^12 exceeds the int range.
            int valueOne = 1000;
            int valueTwo = 1000000;
            int valueThree = 1000000000;
            long valueFour = 1000000000000;
            // The card counts as configured as soon as any row or column element is bound.
            DataConfigured = report.RowElements.Count > 0 || report.ColumnElements.Count > 0;
            // With nothing bound, stored colour ranges are dropped and IsApplied is reset, so the
            // range-type choice below takes its first-pass path.
            if (report.ColumnElements.Count == 0 && report.RowElements.Count == 0 && CardRangeSettings != null)
            {
                CardRangeSettings.Clear();
                IsApplied = false;
            }
            if (report.ColumnElements.Count > 0 && report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault() != null)
            {
                actualValue.Value = "0.0";
                // The name is a prefix plus the caption: "AGG of " for aggregated fields,
                // otherwise the text GetAggregationText returns for the summary type.
                actualValue.Name = report.ColumnElements.Count > 0 ? (report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault().IsAggregation ? "AGG of " : GetAggregationText(report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault().SummaryType)) + report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault().Caption : "Value";
                // From a row, DBNull becomes "0". Without a row, the first item-source row is used
                // and empty text also becomes "0".
                actualValue.Value = row != null ? (row[report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault().UniqueColumnName] != DBNull.Value ? row[report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault().UniqueColumnName].ToString() : (0.0 as double?).ToString()) : (!string.IsNullOrEmpty(itemSource.Rows[0][report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault().UniqueColumnName].ToString()) ? itemSource.Rows[0][report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault().UniqueColumnName].ToString() : "0");
                // When the colour text has the #AARRGGBB form, removing two characters after '#'
                // drops the alpha digits, e.g. #FF336699 becomes #336699.
                actualValue.Color = ActualValueForeground.ToString().Remove(1, 2);
                actualValue.FontSize = ActualValueFontSize;
                actualValue.Position = ActualValueAlignment;
                actualValue.CustomText = ActualValuePrefix != null && !string.IsNullOrEmpty(ActualValuePrefix.Trim()) ? ActualValuePrefix : "";
                HasActual = true;
            }
            // The additional value mirrors the actual block and reuses the actual value's colour,
            // font size and prefix, but takes its own alignment; it also sets HasActual.
            if (report.ColumnElements.Count > 0 && report.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault() != null)
            {
                variance.Value = "0.0";
                variance.Name = report.ColumnElements.Count > 0 ? (report.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault().IsAggregation ? "AGG of " : GetAggregationText(report.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault().SummaryType)) + report.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault().Caption : "Value";
                variance.Value = row != null ? (row[report.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault().UniqueColumnName] != DBNull.Value ? row[report.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault().UniqueColumnName].ToString() : (0.0 as double?).ToString()) : (!string.IsNullOrEmpty(itemSource.Rows[0][report.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault().UniqueColumnName].ToString()) ? itemSource.Rows[0][report.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault().UniqueColumnName].ToString() : "0");
                variance.Color = ActualValueForeground.ToString().Remove(1, 2);
                variance.FontSize = ActualValueFontSize;
                variance.Position = AdditionalValueAlignment;
                variance.CustomText = ActualValuePrefix != null && !string.IsNullOrEmpty(ActualValuePrefix.Trim()) ? ActualValuePrefix : "";
                HasActual = true;
            }
            // Unlike the actual value, a missing row makes the target take the raw first-row text
            // with no "0" fallback. Its font size is fixed at 28 and it uses the header colour.
            if (report.RowElements.Count > 0)
            {
                targetValue.Value = "0.0";
                targetValue.CustomText = TargetValuePrefix != null && !string.IsNullOrEmpty(TargetValuePrefix.Trim()) ? TargetValuePrefix : "";
                targetValue.Name = report.RowElements.Count > 0 ? (report.RowElements[0].IsAggregation ? "AGG of " : GetAggregationText(report.RowElements[0].SummaryType)) + report.RowElements[0].Caption : "Goal";
                targetValue.Value = row != null ? (row[report.RowElements[0].UniqueColumnName] != DBNull.Value ? row[report.RowElements[0].UniqueColumnName].ToString() : (0.0 as double?).ToString()) : itemSource.Rows[0][report.RowElements[0].UniqueColumnName].ToString();
                targetValue.Color = HeaderForeground.ToString().Remove(1, 2);
                targetValue.FontSize = "28";
            }
            subTitle.Text = SubtitleText;
            subTitle.Color = SubtitleForeground.ToString().Remove(1, 2);
            subTitle.Size = SubtitleFontSize;
            subTitle.Visibility = SubtitleVisibility;
            EjCardProperties properties = new EjCardProperties();

            // Stays a plain object unless a SparklineTooltip column is bound below.
            object sparkline = new object();
            SchemaInfo indicatoringElement = null;

            // The first FactorValue column drives every default-value branch that follows.
            if (report.ColumnElements.Count > 0)
                indicatoringElement = report.ColumnElements.FirstOrDefault(i => i.AxisType == AxisType.FactorValue);

			// The first matching branch sets cardDefaultData. With calculations present, values
			// come from GetDefaultValues over the item source using each field's summary type;
			// otherwise they are read from the row or first row. Example with both fields: Actual
			// 120 and Target 100 give 20 when VariationType contains "absolute", else 120.
			if (report.Calculations.Count > 0 && indicatoringElement != null && report.RowElements.Count > 0)
			{
				ActualValue = !string.IsNullOrEmpty(GetDefaultValues(itemSource, indicatoringElement.SummaryType, indicatoringElement.UniqueColumnName)) ? Convert.ToDouble(GetDefaultValues(itemSource, indicatoringElement.SummaryType, indicatoringElement.UniqueColumnName)) : 0;
                TargetValue = !string.IsNullOrEmpty(GetDefaultValues(itemSource, report.RowElements.First().SummaryType, report.RowElements.First().UniqueColumnName)) ? Convert.ToDouble(GetDefaultValues(itemSource, report.RowElements.First().SummaryType, report.RowElements.First().UniqueColumnName)) : 0;
                properties.cardDefaultData = VariationType.Contains("absolute") ? (ActualValue - TargetValue) : ActualValue;
			}
			else if (report.Calculations.Count > 0 && indicatoringElement != null && report.RowElements.Count == 0)
			{
                // Calculations with only an actual field: the default is the aggregated actual
                // value alone.
                properties.cardDefaultData = !string.IsNullOrEmpty(GetDefaultValues(itemSource, indicatoringElement.SummaryType, indicatoringElement.UniqueColumnName)) ? Convert.ToDouble(GetDefaultValues(itemSource, indicatoringElement.SummaryType, indicatoringElement.UniqueColumnName)) : 0;
			}
			else if (report.Calculations.Count > 0 && report.RowElements.Count > 0 && report.ColumnElements.Count == 0)
			{
                // Calculations with only a target field and no columns: the default is the
                // aggregated target.
                properties.cardDefaultData = !string.IsNullOrEmpty(GetDefaultValues(itemSource, report.RowElements.First().SummaryType, report.RowElements.First().UniqueColumnName)) ? Convert.ToDouble(GetDefaultValues(itemSource, report.RowElements.First().SummaryType, report.RowElements.First().UniqueColumnName)) : 0;
			}
			else if (indicatoringElement != null && report.RowElements.Count > 0)
			{
				ActualValue = Convert.ToDouble(row != null ? (row[indicatoringElement.UniqueColumnName] != DBNull.Value ? row[indicatoringElement.UniqueColumnName].ToString() : (0.0 as double?).ToString()) : (string.IsNullOrEmpty(itemSource.Rows[0][indicatoringElement.UniqueColumnName].ToString()) ? "0" : itemSource.Rows[0][indicatoringElement.UniqueColumnName].ToString()));
                TargetValue = Convert.ToDouble(row != null ? (row[report.RowElements[0].UniqueColumnName] != DBNull.Value ? row[report.RowElements[0].UniqueColumnName].ToString() : (0.0 as double?).ToString()) : (string.IsNullOrEmpty(itemSource.Rows[0][report.RowElements[0].UniqueColumnName].ToString()) ? "0" : itemSource.Rows[0][report.RowElements[0].UniqueColumnName].ToString()));
                properties.cardDefaultData = VariationType.Contains("absolute") ? (ActualValue - TargetValue) : ActualValue;
			}
			else if (indicatoringElement != null && report.RowElements.Count == 0 && !string.IsNullOrEmpty(actualValue.Value))
			{
				// Actual-only case without calculations; it needs the actual text filled by the
				// block above.
				string val = row != null ? (row[indicatoringElement.UniqueColumnName] != DBNull.Value ? row[indicatoringElement.UniqueColumnName].ToString() : (0.0 as double?).ToString()) : (string.IsNullOrEmpty(itemSource.Rows[0][indicatoringElement.UniqueColumnName].ToString()) ? "0" : itemSource.Rows[0][indicatoringElement.UniqueColumnName].ToString());
				ActualValue = string.IsNullOrEmpty(val) ? 0 : Convert.ToDouble(row != null ? (row[indicatoringElement.UniqueColumnName] != DBNull.Value ? row[indicatoringElement.UniqueColumnName].ToString() : (0.0 as double?).ToString()) : string.IsNullOrEmpty(itemSource.Rows[0][indicatoringElement.UniqueColumnName].ToString()) ? "0" : itemSource.Rows[0][indicatoringElement.UniqueColumnName].ToString());
                properties.cardDefaultData = ActualValue;
			}
			else if (report.RowElements.Count > 0 && report.ColumnElements.Count == 0 && !string.IsNullOrEmpty(targetValue.Value))
			{
				// Target-only case without columns; it is reached only when the target block gave
				// targetValue a value.
				string val = row != null ? (row[report.RowElements[0].UniqueColumnName] != DBNull.Value ? row[report.RowElements[0].UniqueColumnName].ToString() : (0.0 as double?).ToString()) : (string.IsNullOrEmpty(itemSource.Rows[0][report.RowElements[0].UniqueColumnName].ToString()) ? "0" : itemSource.Rows[0][report.RowElements[0].UniqueColumnName].ToString());
				TargetValue = string.IsNullOrEmpty(val) ? 0 : Convert.ToDouble(row != null ? (row[report.RowElements[0].UniqueColumnName] != DBNull.Value ? row[report.RowElements[0].UniqueColumnName].ToString() : (0.0 as double?).ToString()) : (string.IsNullOrEmpty(itemSource.Rows[0][report.RowElements[0].UniqueColumnName].ToString()) ? "0" : itemSource.Rows[0][report.RowElements[0].UniqueColumnName].ToString()));
                properties.cardDefaultData = TargetValue;
			}

            // The unit comes from the first column element of any axis type, or from the first row
            // element when no columns exist. This runs after cardDefaultData is set, so that value
            // stays unscaled while ActualValue and TargetValue are overwritten. Example: target
            // "2500000" with Million gives TargetValue 2.5.
            if ((report.ColumnElements.Count > 0 && report.ColumnElements.First().FormatProperties.Unit == NumberFormat.Million) || (report.ColumnElements.Count == 0 && report.RowElements.Count > 0 && report.RowElements.First().FormatProperties.Unit == NumberFormat.Million))
            {
                ActualValue = !string.IsNullOrEmpty(actualValue.Value) ? Convert.ToDouble(actualValue.Value) / valueTwo : 0;
                TargetValue = !string.IsNullOrEmpty(targetValue.Value) ? Convert.ToDouble(targetValue.Value) / valueTwo : 0;
            }
            else if ((report.ColumnElements.Count > 0 && report.ColumnElements.First().FormatProperties.Unit == NumberFormat.Trillion) || (report.ColumnElements.Count == 0 && report.RowElements.Count > 0 && report.RowElements.First().FormatProperties.Unit == NumberFormat.Trillion))
            {
                // Trillion divides by 10^12, e.g. 3,000,000,000,000 becomes 3.
                ActualValue = !string.IsNullOrEmpty(actualValue.Value) ? Convert.ToDouble(actualValue.Value) / valueFour : 0;
                TargetValue = !string.IsNullOrEmpty(targetValue.Value) ? Convert.ToDouble(targetValue.Value) / valueFour : 0;
            }
            else if ((report.ColumnElements.Count > 0 && report.ColumnElements.First().FormatProperties.Unit == NumberFormat.Thousand) || (report.ColumnElements.Count == 0 && report.RowElements.Count > 0 && report.RowElements.First().FormatProperties.Unit == NumberFormat.Thousand))
            {
                ActualValue = !string.IsNullOrEmpty(actualValue.Value) ? Convert.ToDouble(actualValue.Value) / valueOne : 0;
                TargetValue = !string.IsNullOrEmpty(targetValue.Value) ? Convert.ToDouble(targetValue.Value) / valueOne : 0;
            }
            else if ((report.ColumnElements.Count > 0 && report.ColumnElements.First().FormatProperties.Unit == NumberFormat.None) || (report.ColumnElements.Count == 0 && report.RowElements.Count > 0 && report.RowElements.First().FormatProperties.Unit == NumberFormat.None))
            {
                // No unit keeps the parsed numbers unchanged.
                ActualValue = !string.IsNullOrEmpty(actualValue.Value) ? Convert.ToDouble(actualValue.Value) : 0;
                TargetValue = !string.IsNullOrEmpty(targetValue.Value) ? Convert.ToDouble(targetValue.Value) : 0;
            }
            else if ((report.ColumnElements.Count > 0 && report.ColumnElements.First().FormatProperties.Unit == NumberFormat.Automatic) || (report.ColumnElements.Count == 0 && report.RowElements.Count > 0 && report.RowElements.First().FormatProperties.Unit == NumberFormat.Automatic))
            {
                // Automatic picks a divisor from the value's magnitude band, with negatives
                // mirrored: 2,500,000 falls in [10^6, 10^9) and becomes 2.5, and -4,200 becomes
                // -4.2. A magnitude under 1000 matches no band, so TargetValue keeps whatever was
                // set earlier.
                if (!string.IsNullOrEmpty(targetValue.Value))
                {
                    if ((Convert.ToDouble(targetValue.Value) >= valueOne && Convert.ToDouble(targetValue.Value) < valueTwo) || (Convert.ToDouble(targetValue.Value) <= -valueOne && Convert.ToDouble(targetValue.Value) > -valueTwo))
                    {
                        TargetValue = Convert.ToDouble(targetValue.Value) / valueOne;
                    }
                    else if ((Convert.ToDouble(targetValue.Value) >= valueTwo && Convert.ToDouble(targetValue.Value) < valueThree) || (Convert.ToDouble(targetValue.Value) <= -valueTwo && Convert.ToDouble(targetValue.Value) > -valueThree))
                    {
                        TargetValue = Convert.ToDouble(targetValue.Value) / valueTwo;
                    }
                    else if ((Convert.ToDouble(targetValue.Value) >= valueThree && Convert.ToDouble(targetValue.Value) < valueFour) || (Convert.ToDouble(targetValue.Value) <= -valueThree && Convert.ToDouble(targetValue.Value) > -valueFour))
                    {
                        TargetValue = Convert.ToDouble(targetValue.Value) / valueThree;
                    }
                    else if (Convert.ToDouble(targetValue.Value) >= valueFour || Convert.ToDouble(targetValue.Value) <= -valueFour)
                    {
                        TargetValue = Convert.ToDouble(targetValue.Value) / valueFour;
                    }
                }

                // Actual is banded separately from target. With actual 950 and target 2,000,
                // TargetValue becomes 2 while ActualValue keeps its earlier value.
                if (!string.IsNullOrEmpty(actualValue.Value))
                {
                    if ((Convert.ToDouble(actualValue.Value) >= valueOne && Convert.ToDouble(actualValue.Value) < valueTwo) || (Convert.ToDouble(actualValue.Value) <= -valueOne && Convert.ToDouble(actualValue.Value) > -valueTwo))
                    {
                        ActualValue = Convert.ToDouble(actualValue.Value) / valueOne;
                    }
                    else if ((Convert.ToDouble(actualValue.Value) >= valueTwo && Convert.ToDouble(actualValue.Value) < valueThree) || (Convert.ToDouble(actualValue.Value) <= -valueTwo && Convert.ToDouble(actualValue.Value) > -valueThree))
                    {
                        ActualValue = Convert.ToDouble(actualValue.Value) / valueTwo;
                    }
                    else if ((Convert.ToDouble(actualValue.Value) >= valueThree && Convert.ToDouble(actualValue.Value) < valueFour) || (Convert.ToDouble(actualValue.Value) <= -valueThree && Convert.ToDouble(actualValue.Value) > -valueFour))
                    {
                        ActualValue = Convert.ToDouble(actualValue.Value) / valueThree;
                    }
                    else if (Convert.ToDouble(actualValue.Value) >= valueFour || Convert.ToDouble(actualValue.Value) <= -valueFour)
                    {
                        ActualValue = Convert.ToDouble(actualValue.Value) / valueFour;
                    }
                }
            }
            // On the first pass, before ranges are applied, the range type is Percent for a
            // percent variation with both axes bound, or for a percent number format; otherwise it
            // is Default.
            if (IsApplied == false)
            {
                if (VariationType.Contains("percent") && report.RowElements.Count > 0 && report.ColumnElements.Count > 0)
                {
                    CustomRangeSettings.RangeType = Syncfusion.Dashboard.Base.Serialization.RangeType.Percent;
                }
                else if ((report.RowElements.Count > 0 && report.RowElements.First().FormatProperties.FormatType.ToString().Contains("Percent")) || (report.ColumnElements.Count > 0 && report.ColumnElements.First().FormatProperties.FormatType.ToString().Contains("Percent")))
                {
                    CustomRangeSettings.RangeType = Syncfusion.Dashboard.Base.Serialization.RangeType.Percent;
                }
                else
                    CustomRangeSettings.RangeType = Syncfusion.Dashboard.Base.Serialization.RangeType.Default;
            }
            else
            {
                // Once ranges are applied, the same conditions can only switch the type to
                // Percent; otherwise the stored type is kept.
                if ((VariationType.Contains("percent") && report.RowElements.Count > 0 && report.ColumnElements.Count > 0) || (report.RowElements.Count > 0 && report.RowElements.First().FormatProperties.FormatType.ToString().Contains("Percent")) || (report.ColumnElements.Count > 0 && report.ColumnElements.First().FormatProperties.FormatType.ToString().Contains("Percent")))
                {
                    CustomRangeSettings.RangeType = Syncfusion.Dashboard.Base.Serialization.RangeType.Percent;
                }
                else
                    CustomRangeSettings.RangeType = CustomRangeSettings.RangeType;
            }
            // Sparkline settings are built only for a SparklineTooltip column; Data is null when
            // the sparkline table is missing or empty.
            if (report?.ColumnElements?.FirstOrDefault(i => i.AxisType == AxisType.SparklineTooltip) != null)
            {
                sparkline = new SparklineSettings
                {
                    Data = sparklineTable != null && sparklineTable.Rows.Count > 0 ? GetSparkLineValue(RowName, report, DataEngine, sparklineTable) : null,
                    Type = SparklineType.ToString(),
                    ShowMarker = ShowMarker,
                    LowValueColor = SparklineLowValueColor.ToString().Remove(1, 2),
                    HighValueColor = SparklineHighValueColor.ToString().Remove(1, 2),
                    Opacity = SparklineOpacity,
                    SparklineName = report.ColumnElements.Where(i => i.AxisType == AxisType.SparklineTooltip).FirstOrDefault().Caption
                };
            }
            // Automatic alignment applies only while the user has not set one, and is written back
            // into the alignment properties. Example: with data rows and only columns bound, a
            // FactorValue column centres the values; with both axes bound they go right.
            if (!IsUserSet)
            {
                if (itemSource.Rows.Count > 0 && (report.ColumnElements.Count == 0 || report.RowElements.Count == 0))
                    ActualValueAlignment = actualValue.Position = targetValue.Position = (report.ColumnElements.Count == 0 || !report.ColumnElements.Any(i => i.AxisType == AxisType.FactorValue) ? "right" : "center");
                else
                    actualValue.Position = targetValue.Position = ActualValueAlignment = "right";
                // The additional value follows the same rule, keyed on an AdditionalAxis column.
                if (itemSource.Rows.Count > 0 && (report.ColumnElements.Count == 0 || report.RowElements.Count == 0))
                    AdditionalValueAlignment = variance.Position = (report.ColumnElements.Count == 0 || !report.ColumnElements.Any(i => i.AxisType == AxisType.AdditionalAxis) ? "right" : "center");
                else
                    variance.Position = AdditionalValueAlignment = "right";
            }
            // With several cards, each row gets its own header, and the text falls back to RowName
            // when RowText is empty.
            if (IsMultiple == true)
            {
                customHeader.Text = string.IsNullOrEmpty(RowText) ? RowName : RowText;
                customHeader.Value = RowName;
                customHeader.Visibility = true;
            }
            else
            {
                // For a single card the header value falls back from RowName to CustomHeaderText
                // (if not blank) to HeaderText. The header shows when RowName is given or
                // CustomHeaderVisibility is on, and only single cards get an explicit size.
                customHeader.Value = string.IsNullOrEmpty(RowName) ? ((string.IsNullOrWhiteSpace(CustomHeaderText)) ? HeaderText : CustomHeaderText) : RowName;
                customHeader.Text = string.IsNullOrEmpty(RowText) ? customHeader.Value : RowText;
                customHeader.Visibility = (!string.IsNullOrEmpty(RowName)) || CustomHeaderVisibility;
                properties.Size = new CardSize { Height = CardHeight.ToString(CultureInfo.InvariantCulture), Width = CardWidth.ToString(CultureInfo.InvariantCulture) };
            }
            customHeader.Color = HeaderForeground.ToString().Remove(1, 2);
            customHeader.Size = HeaderFontSize;

            // "percentoftarget" is tested first because it also contains "percent". Each named
            // variation needs both axes bound; anything else falls to the last branch. The
            // thresholds use the rescaled TargetValue.
            if (VariationType.Contains("percentoftarget") && report.RowElements.Count > 0 && report.ColumnElements.Count > 0)
            {
                RangeOne = 100;
                RangeTwo = 100;
                RangeThree = 100;
            }
            else if (VariationType.Contains("percent") && report.RowElements.Count > 0 && report.ColumnElements.Count > 0)
            {
                // Percent variation uses a fixed band of plus and minus 5.
                MaximumRange = 5;
                MinimumRange = -MaximumRange;
                RangeOne = 5;
                RangeThree = -5;
            }
            else if (VariationType.Contains("absolute") && report.RowElements.Count > 0 && report.ColumnElements.Count > 0)
            {
                RangeOne = 0;
                // The band is the magnitude of 5% of the target: Target -40 gives MaximumRange 2
                // and MinimumRange -2.
                MaximumRange = (5 * TargetValue / 100) > 0 ? 5 * TargetValue / 100 : -(5 * TargetValue / 100);
                MinimumRange = MaximumRange > 0 ? -(MaximumRange) : MaximumRange;
                RangeThree = 0;
            }
            else if (VariationType.Contains("actualvalue") && report.RowElements.Count > 0 && report.ColumnElements.Count > 0)
            {
                // Target 200 gives MaximumRange 10, RangeOne 210, RangeTwo 190, RangeThree 210 and
                // RangeFour 190. Target -200 gives -10, RangeOne -190 and RangeTwo -210, so
                // RangeOne is always the upper bound.
                MaximumRange = 5 * TargetValue / 100;
                RangeOne = TargetValue > 0 ? TargetValue + MaximumRange : TargetValue - MaximumRange;
                RangeTwo = TargetValue > 0 ? TargetValue - MaximumRange : TargetValue + MaximumRange;
                RangeThree = TargetValue > 0 ? TargetValue + MaximumRange : TargetValue - MaximumRange;
                RangeFour = RangeTwo;
            }
            else
            {
                // Target 80 gives RangeOne 80, MaximumRange 4, RangeTwo 4, MinimumRange -4,
                // RangeThree 80 and RangeFour -4.
                RangeOne = TargetValue;
                MaximumRange = (5 * TargetValue / 100);
                RangeTwo = MaximumRange;
                MinimumRange = -MaximumRange;
                RangeThree = TargetValue;
                RangeFour = MinimumRange;
            }

            // The actual option is disabled when the first column (or the first row when no
            // columns exist) has a percent format, or when a percent variation has both axes
            // bound.
            if ((report.ColumnElements.Count > 0 && report.ColumnElements.First().FormatProperties.FormatType.ToString().Contains("Percent")) || (report.ColumnElements.Count == 0 && report.RowElements.Count > 0 && report.RowElements.First().FormatProperties.FormatType.ToString().Contains("Percent")) || (VariationType.Contains("percent") && report.RowElements.Count > 0 && report.ColumnElements.Count > 0))
                ActualEnabled = false;
            else
                ActualEnabled = true;

            // Only the Variance type maps to "variance"; every other type sends "target".
            properties.SecondaryValueType = SecondaryValueType == TargetValueType.Variance ? "variance" : "target";
            properties.Background = CardBGProperties;
            properties.Actualvalue = actualValue;
            properties.Targetvalue = targetValue;
            properties.SparkLine = sparkline;
            properties.Additionalvalue = variance;
            properties.SubTitle = subTitle;
            properties.IsApplied = IsApplied;
            properties.CustomHeader = customHeader;
            properties.HighValueisGood = HighIsGood;
            properties.Headers = headers;
            // Becomes an empty string when no custom range settings exist.
            properties.RangeType = (CustomRangeSettings != null) ? CustomRangeSettings.RangeType.ToString() : "";
            properties.IsCustomRange = IsCustomRange;
            properties.UniformFontSize = IsUniformFontSize;
            properties.PrimaryValuePosition = PrimaryValueAlignment;
            properties.SecondaryValuePosition = SecondaryValueAlignment;
            // Each stored range is copied into the serializable form, with colours and bounds
            // turned into strings.
            if (CardRangeSettings != null)
            {
                List<cardRangeSettings> _CRS = new List<cardRangeSettings>();
                foreach (Syncfusion.Dashboard.Base.Serialization.CardRangeSettings item in CardRangeSettings)
                {
                    // The icon path gets the images folder prefix only when the range is checked
                    // and has an icon; otherwise it is null.
                    cardRangeSettings _rangeSettings = new cardRangeSettings()
                    {
                        RangeColor = Convert.ToString(item.RangeColor),
                        RangeBackGroundColor = Convert.ToString(item.RangeBackGroundColor) ?? Convert.ToString(item.RangeBackGroundColor = new BrushConverter().ConvertFromString("#FFFFFFFF").ToString()),
                        RangeIcon = item.IsChecked && item.RangeIcon != null ? ("..//Images/" + Convert.ToString(item.RangeIcon)) : null,
                        RangeFrom = Convert.ToString(item.RangeFrom),
                        RangeTo = Convert.ToString(item.RangeTo),
                        IsChecked = item.IsChecked,
                        RangeLabel = item.RangeLabel,
                        RangeCondition = item.RangeCondition,
                        RangeConditionValue = item.RangeConditionValue,
                        RangeValueType = item.RangeValueType,
                        IsEnabled = item.IsEnabled
                    };
                    _CRS.Add(_rangeSettings);
                }
                properties.RangeSettings = _CRS;
            }
            // Clicking the card raises selection only when it acts as a master filter.
            properties.Selected = IsMasterFilter ? "cardonclick" : null;
            // Formatting for the primary value, including culture, abbreviation, decimals,
            // separators and affixes.
            properties.ValueRepresentation = new ValueRepresenter
            {
                CurrencyCulture = Culture,
                AbbreviationType = AbbreviationType,
                Format = Format,
                NumberOfDecimals = NumberOfDecimals,
                VariationType = VariationType,
                NegativeValueFormat = _negativeValueFormatting,
                DecimalSeparator = decimalSeparator,
                GroupSeparator = groupSeparator,
                Prefix = _prefix,
                Suffix = _suffix
            };
            // Additional-value formatting uses its own culture, format and affixes. Unlike the
            // primary one it sets no decimal or group separator, but it shares VariationType.
            properties.AdditionalValueRepresentation = new ValueRepresenter
            {
                CurrencyCulture = CultureForAdditional,
                AbbreviationType = AbbreviationTypeForAdditional,
                Format = FormatForAdditional,
                NumberOfDecimals = NumberOfDecimalsForAdditional,
                VariationType = VariationType,
                NegativeValueFormat = _negativeValueFormattingForAdditional,
                Prefix = _prefixForAdditional,
                Suffix = _suffixForAdditional
            };

            // Visibility flags are keyed by fixed names. "additionalElement" is true only when the
            // additional-axis block filled variance text, and "sparkline" repeats the
            // SparklineTooltip test used above.
            Dictionary<string, bool> visibility = new Dictionary<string, bool>();
            visibility.Add("actualValue", ActualValueVisibility);
            visibility.Add("secondaryValue", SecondaryValueVisibility);
            visibility.Add("primaryValue", PrimaryValueVisibility);
            visibility.Add("indicator", IndicatorVisibility);
            visibility.Add("compactView", EnableCompactView);
            visibility.Add("additionalElement", !string.IsNullOrEmpty(variance.Value));
            visibility.Add("sparkline", report.ColumnElements.Any(i => i.AxisType == AxisType.SparklineTooltip));
            properties.CustomVisbility = visibility;
            properties.ShowIndicatorOnly = ShowIndicatorOnly;
            return properties;
        }

        #endregion
    }
}
