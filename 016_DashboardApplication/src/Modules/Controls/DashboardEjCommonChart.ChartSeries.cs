/*
 * Builds one chart series for the control and keeps the per-column color, legend-name and
 * per-series chart-type collections in step with their backups. In design mode, for types other
 * than pie, donut, funnel and pyramid, GetChartSeries adds entries for the current column to
 * SeriesColorPalette, SeriesCustomLegends, GroupCustomLegends and CustomComparisonTypes, restoring
 * matching values from the backup collections when they exist. The resulting color entry then sets
 * the series fill. The control's ChartType or the stored per-series type sets the series type.
 * Label, marker, opacity and tooltip settings are then applied according to that type and the
 * control's theme and label flags.
 */
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using DashboardApplication.Modules.Controls.Themes;
using System;
using System.Linq;
using DashboardApplication.Localization;

namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjCommonChart : DashboardDataControl
    {
        /// <summary>
        /// Returns a configured Series for one column; seriesName is the display name, while the
        /// two custom-legend arguments key the series-level and group-level legend entries. It both
        /// reads and adds to shared collections on the control, so repeated calls with the same
        /// names depend on what earlier calls stored.
        /// </summary>
        internal Series GetChartSeries(string seriesName, string columnName, string seriesInCustomLegendName, string groupInCustomLegendkey, string groupInCustomLegendValue, ChartProperties ejChart)
        {
            // Double quotes in the column name become apostrophes; a null or empty column name
            // yields the fixed name "series1".
            Series series = new Series
            {
                Name = (!string.IsNullOrEmpty(columnName)) ? columnName.Replace('"', '\'') : "series1"
            };

            // All bookkeeping below runs only while designing with a named column, and never for
            // pie, donut, funnel or pyramid charts.
            if (IsDataDesign && !string.IsNullOrEmpty(columnName) && ChartType != SeriesType.Pie && ChartType != SeriesType.Donut && ChartType != SeriesType.Funnel && ChartType != SeriesType.Pyramid)
            {
                // A non-empty backup means colors were stored before, so entries are rebuilt from
                // it; otherwise a fresh entry is created below.
                if (SeriesColorPalatteBackup.Count > 0)
                {
                    // Each backup item is tested in turn and the loop stops at the first add. When
                    // the palette has no entry for this column, the second branch fires on the
                    // first item that is not an exact name-and-display match, so an exact match
                    // later in the backup is not reached.
                    foreach (SeriesColor item in SeriesColorPalatteBackup)
                    {
                        // Exact match on both column and display name: restore that entry unless
                        // the palette already holds the same pair.
                        if (columnName == item.Name && item.DisplayName == seriesName)
                        {
                            if (!SeriesColorPalette.Any(key => (key.Name == columnName && key.DisplayName == seriesName)))
                            {
                                // An edited color is kept; otherwise the next palette color is
                                // taken by count, with "FF" inserted after the first character.
                                // For example, with 10 palette colors and 12 entries, index 12 %
                                // 10 = 2 is used, and "#1F77B4" becomes "#FF1F77B4". An empty
                                // Palette makes the modulo throw.
                                SeriesColorPalette.Add(new SeriesColor
                                {
                                    Name = item.Name,
                                    DisplayName = item.DisplayName,
                                    CustomColor = item.IsEdited ? item.CustomColor : ejChart.Palette[(SeriesColorPalette.Count % ejChart.Palette.Count)].Insert(1, "FF"),
                                    IsEdited = item.IsEdited
                                });
                                break;
                            }
                        }
                        else if (!SeriesColorPalette.Any(k => k.Name == columnName))
                        {
                            // Used only to decide IsEdited below; null means the backup has no
                            // entry for this column, so the entry counts as unedited.
                            var backupsertiescolor = SeriesColorPalatteBackup.FirstOrDefault(j => j.Name == columnName);
                            // The stored color comes from the first backup entry with this column
                            // name, but only if some entry with that name is marked edited;
                            // otherwise the next palette color is used as in the branch above.
                            SeriesColorPalette.Add(new SeriesColor
                            {
                                Name = columnName,
                                DisplayName = seriesName.Replace('"', '\''),
                                CustomColor = (SeriesColorPalatteBackup.Any(j => j.Name == columnName && j.IsEdited)) ? SeriesColorPalatteBackup.First(j => j.Name == columnName).CustomColor : ejChart.Palette[(SeriesColorPalette.Count % ejChart.Palette.Count)].Insert(1, "FF"),
                                IsEdited = backupsertiescolor != null ? SeriesColorPalatteBackup.First(j => j.Name == columnName).IsEdited : false
                            });
                            break;
                        }
                        else if (columnName == item.Name && seriesName != item.DisplayName)
                        {
                            // This branch is reached only when the palette already has an entry
                            // for the column, because the branch above failed. First therefore
                            // finds it, and only its display name is updated to the new series
                            // name.
                            if (!SeriesColorPalette.Any(key => (key.Name == columnName && key.DisplayName == seriesName)))
                            {
                                var backupSeries = SeriesColorPalette.First(l => l.Name == columnName);
                                backupSeries.DisplayName = seriesName.Replace('"', '\'');
                            }
                        }
                    }
                }
                else
                {
                    // First-ever entry: it always takes the first palette color, so an empty
                    // Palette throws here.
                    SeriesColorPalette.Add(new SeriesColor
                    {
                        Name = columnName,
                        DisplayName = seriesName.Replace('"', '\''),
                        CustomColor = ejChart.Palette[0].Insert(1, "FF"),
                        IsEdited = false
                    });
                    // After this the backup is no longer empty, so later calls take the restoring
                    // loop above.
                    SeriesColorPalatteBackup = SeriesColorPalette;
                }

                // Runs before the series-legend backup is read below.
                CheckCustomLegendBackupCount(seriesName, columnName);

                // Series-level legend names follow the same restore pattern as colors, keyed by
                // seriesInCustomLegendName alone.
                if (InSeriesCustomLegendBackupForBasicChart.Count > 0)
                {
                    foreach (var item in InSeriesCustomLegendBackupForBasicChart)
                    {
                        if (item.Name == seriesInCustomLegendName)
                        {
                            if (!SeriesCustomLegends.Any(Key => (Key.Name == seriesInCustomLegendName)))
                            {
                                // A null IsEdited in the backup is inferred from the names:
                                // DisplayName "Sales" with CustomName "Revenue" gives true.
                                SeriesCustomLegends.Add(new CustomLegend
                                {
                                    Name = item.Name,
                                    DisplayName = item.DisplayName,
                                    CustomName = item.CustomName,
                                    IsEdited = item.IsEdited ?? item.DisplayName != item.CustomName
                                });
                                break;
                            }
                        }
                        else if (!SeriesCustomLegends.Any(k => k.Name == seriesInCustomLegendName))
                        {
                            var backupcustomLegend = InSeriesCustomLegendBackupForBasicChart.FirstOrDefault(j => j.Name == seriesInCustomLegendName);
                            // The custom name is restored when a backup entry with this name is
                            // edited or has no edit flag. The entry counts as edited if any such
                            // backup entry is flagged true. It also counts as edited if none is
                            // flagged false and the first one's display and custom names differ.
                            SeriesCustomLegends.Add(new CustomLegend
                            {
                                Name = seriesInCustomLegendName,
                                DisplayName = seriesInCustomLegendName.Replace('"', '\''),
                                CustomName = (InSeriesCustomLegendBackupForBasicChart.Any(j => j.Name == seriesInCustomLegendName && (j.IsEdited == true || j.IsEdited == null)))
                                    ? InSeriesCustomLegendBackupForBasicChart.First(j => j.Name == seriesInCustomLegendName).CustomName
                                    : seriesInCustomLegendName.Replace('"', '\''),
                                IsEdited = backupcustomLegend != null && (InSeriesCustomLegendBackupForBasicChart.Any(j => j.Name == seriesInCustomLegendName && j.IsEdited == true) ||
                                                                          (!InSeriesCustomLegendBackupForBasicChart.Any(j => j.Name == seriesInCustomLegendName && j.IsEdited == false) &&
                                                                           InSeriesCustomLegendBackupForBasicChart.First(j => j.Name == seriesInCustomLegendName).DisplayName != InSeriesCustomLegendBackupForBasicChart.First(j => j.Name == seriesInCustomLegendName).CustomName))
                            });
                            break;
                        }
                    }
                }
                else if (SeriesCustomLegends.All(i => i.Name != seriesInCustomLegendName))
                {
                    SeriesCustomLegends.Add(new CustomLegend
                    {
                        Name = seriesInCustomLegendName,
                        DisplayName = seriesInCustomLegendName.Replace('"', '\''),
                        CustomName = seriesInCustomLegendName.Replace('"', '\''),
                        IsEdited = false
                    });
                }

                // Group-level legend names repeat the pattern, matched on both key and value for
                // an exact restore.
                if (InGroupCustomLegendBackupForBasicChart.Count > 0)
                {
                    foreach (var item in InGroupCustomLegendBackupForBasicChart)
                    {
                        if (groupInCustomLegendkey == item.Name && item.DisplayName == groupInCustomLegendValue)
                        {
                            if (!GroupCustomLegends.Any(key => (key.Name == groupInCustomLegendkey && key.DisplayName == groupInCustomLegendValue)))
                            {
                                GroupCustomLegends.Add(new CustomLegend
                                {
                                    Name = item.Name,
                                    DisplayName = item.DisplayName,
                                    CustomName = item.CustomName,
                                    IsEdited = item.IsEdited ?? item.DisplayName != item.CustomName
                                });
                                break;
                            }
                        }
                        else if (!GroupCustomLegends.Any(k => k.Name == groupInCustomLegendkey))
                        {
                            var backupGroupCustomLegend = InGroupCustomLegendBackupForBasicChart.FirstOrDefault(j => j.Name == groupInCustomLegendkey);
                            // Unlike the series legend, the display name here comes from the group
                            // value while the key stays as given.
                            GroupCustomLegends.Add(new CustomLegend
                            {
                                Name = groupInCustomLegendkey,
                                DisplayName =  groupInCustomLegendValue.Replace('"', '\''),
                                CustomName = (InGroupCustomLegendBackupForBasicChart.Any(j => j.Name == groupInCustomLegendkey && (j.IsEdited == true || j.IsEdited == null)))
                                    ? InGroupCustomLegendBackupForBasicChart.First(j => j.Name == groupInCustomLegendkey).CustomName
                                    : groupInCustomLegendValue.Replace('"', '\''),
                                IsEdited = backupGroupCustomLegend != null && (InGroupCustomLegendBackupForBasicChart.Any(j => j.Name == groupInCustomLegendkey && j.IsEdited == true) ||
                                                                          (!InGroupCustomLegendBackupForBasicChart.Any(j => j.Name == groupInCustomLegendkey && j.IsEdited == false) &&
                                                                           InGroupCustomLegendBackupForBasicChart.First(j => j.Name == groupInCustomLegendkey).DisplayName != InGroupCustomLegendBackupForBasicChart.First(j => j.Name == groupInCustomLegendkey).CustomName))
                            });
                            break;
                        }
                        else if (groupInCustomLegendkey == item.Name)
                        {
                            // Reached only when the key is absent from GroupCustomLegends; the
                            // lookup then searches by columnName rather than by the group key.
                            if (!GroupCustomLegends.Any(key => key.Name == groupInCustomLegendkey))
                            {
                                GroupCustomLegends.First(l => l.Name == columnName).DisplayName = seriesName.Replace('"', '\'');
                                GroupCustomLegends.First(l => l.Name == columnName).CustomName = seriesName.Replace('"', '\'');
                            }
                        }
                    }
                }
                else if (GroupCustomLegends.All(i => i.Name != groupInCustomLegendkey))
                {
                    // With no backup, one unedited entry per group key is added; the display and
                    // custom names are taken from the group value.
                    GroupCustomLegends.Add(new CustomLegend
                    {
                        Name = groupInCustomLegendkey,
                        DisplayName = groupInCustomLegendValue.Replace('"', '\''),
                        CustomName = groupInCustomLegendValue.Replace('"', '\''),
                        IsEdited = false
                    });
                }

                // Per-series chart types for combination charts, keyed by series name; "Column" is
                // the default type.
                if (CustomChartTypesBackup.Count > 0)
                {
                    foreach (CustomChartType item in CustomChartTypesBackup)
                    {
                        // Restores the backed-up type for this series once; later calls with the
                        // same name skip it because the key is already present.
                        if (seriesName == item.Key && !CustomComparisonTypes.Any(i => i.Key == item.Key))
                        {
                            CustomComparisonTypes.Add(new CustomChartType
                            {
                                Key = item.Key,
                                ChartType = item.ChartType
                            });
                            break;
                        }
                        else if (!CustomComparisonTypes.Any(i => i.Key == seriesName))
                        {
                            // The stored type comes from the backup when any backup entry has this
                            // key, otherwise "Column".
                            CustomComparisonTypes.Add(new CustomChartType
                            {
                                Key = seriesName.Replace('"', '\''),
                                ChartType = (CustomChartTypesBackup.Any(j => j.Key == seriesName)) ? CustomChartTypesBackup.FirstOrDefault(j => j.Key == seriesName).ChartType : "Column"
                            });
                            break;
                        }
                    }
                }
                else
                {
                    // With no backup, an entry is added without first checking for an existing
                    // key.
                    CustomComparisonTypes.Add(new CustomChartType
                    {
                        Key = seriesName.Replace('"', '\''), ChartType = "Column"
                    });
                }
            }
            // Fill is set outside design mode too, but only for non-pie-family types with at least
            // one stored color and a named column.
            if (ChartType != SeriesType.Pie && ChartType != SeriesType.Donut && ChartType != SeriesType.Funnel && ChartType != SeriesType.Pyramid &&  SeriesColorPalette != null && SeriesColorPalette.Count > 0 && !string.IsNullOrEmpty(columnName)) 
            {
                if (SeriesColorPalette != null && SeriesColorPalette.Count > 0)
                {
                    SeriesColor firstOrDefault = SeriesColorPalette.FirstOrDefault(j => j.Name == columnName);
                    // UseDefaultPalette ignores stored colors and picks by the number of series
                    // already in ejChart. For example, 3 series and 10 colors give Palette[3].
                    if (!UseDefaultPalette)
                    {
                        if (firstOrDefault != null)
                        {
                            // Stored colors carry the "FF" inserted above. A 9-character value
                            // drops the two characters after the first, so "#FF1F77B4" becomes
                            // "#1F77B4"; other lengths are used as stored.
                            series.Fill = firstOrDefault.CustomColor.Length == 9 ? firstOrDefault.CustomColor.Remove(1, 2) : firstOrDefault.CustomColor;
                        }
                        else
                        {
                            // No stored color for this column, so the palette is indexed by
                            // existing series count as in the default-palette case.
                            series.Fill = ejChart.Palette[(ejChart.Series.Count % ejChart.Palette.Count)];
                        }
                    }
                    else
                    {
                        series.Fill = ejChart.Palette[(ejChart.Series.Count % ejChart.Palette.Count)];
                    }
                }
            }
            // Non-basic charts may mix types per series, so the type comes from
            // CustomComparisonTypes. If the series name is empty or that collection is empty,
            // series.Type is left as the new Series had it.
            if (!IsBasicChartType)
            {
                if (!string.IsNullOrEmpty(seriesName))
                {
                    if (CustomComparisonTypes.Count != 0)
                    {
                        // This assumes CustomComparisonTypes holds an entry keyed by seriesName
                        // and that its ChartType matches a SeriesType member name. With no
                        // matching key, the series falls back to "Column". An unknown name makes
                        // Enum.Parse throw.
                        CustomChartType comparisonType = CustomComparisonTypes.FirstOrDefault(i => i.Key == seriesName || i.Key == seriesName.Replace('"', '\''));
                        series.Type = (SeriesType)Enum.Parse(typeof(SeriesType), comparisonType != null ? comparisonType.ChartType : "Column");
                    }
                }
            }
            else
            {
                // Basic charts give every series the control's single chart type.
                series.Type = ChartType;
            }
            series.Marker.DataLabel.Font.FontSize = DataLabelFontSize;

            // Pie-family adornments put labels outside with smart placement. The outer condition
            // already limits series.Type to these four types, so the switch always takes its first
            // group of cases.
            if (ShowAdornment == true && (series.Type == SeriesType.Pie || series.Type == SeriesType.Donut || series.Type == SeriesType.Funnel || series.Type == SeriesType.Pyramid))
            {
                series.Font.Color = (Theme == ControlTheme.Light) ? "#636363" : "#C1C1C1";
                series.EnableSmartLabels = true;
                series.Marker.DataLabel.TextPosition = TextPosition.Outside;
                switch (series.Type)
                {
                    case SeriesType.Pie:
                    case SeriesType.Pyramid:
                    case SeriesType.Funnel:
                    case SeriesType.Donut:
                        series.Marker.DataLabel.Shape = ChartShape.None;
                        break;
                    default:
                        series.Marker.DataLabel.Shape = ChartShape.None;
                        series.Marker.DataLabel.Font.Color = (Theme == ControlTheme.Light) ? "black" : "white";
                        break;
                }

                if (series.Type == SeriesType.Pie || series.Type == SeriesType.Donut || series.Type == SeriesType.Funnel || series.Type == SeriesType.Pyramid)
                {
                    // Offset used for the pie-family series.
                    series.ExplodeOffset = 5f;
                }
            }
            else if (ShowAdornmentInfo == true)
            {
                // The text color depends only on whether the theme is light.
                series.Font.Color = (Theme == ControlTheme.Light) ? "#636363" : "#C1C1C1";
                series.EnableSmartLabels = true;
                series.Marker.DataLabel.TextPosition = TextPosition.Outside;
                switch (series.Type)
                {
                    case SeriesType.Bar:
                        series.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Center;
                        series.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Start;
                        series.Marker.DataLabel.Offset = 10;
                        break;
                    case SeriesType.Stackingbar:
                        series.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Start;
                        series.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Start;
                        series.Marker.DataLabel.Offset = ShowSegmentWiseLabel ? -18 : 10;
						// Segment-wise labels sit on the bar, so their color must contrast with
						// series.Fill set above; otherwise a fixed dark gray is used. The fill has
						// to be assigned before this switch runs.
						series.Marker.DataLabel.Font.Color = ShowSegmentWiseLabel ? GetConstrastLabelColor(series.Fill) : "#444444";
                        break;
                    case SeriesType.StackingBar100:
                        series.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Start;
                        series.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Start;
                        // Stacked 100% bars always use the on-segment offset and a fill-contrast
                        // color, whatever ShowSegmentWiseLabel is.
                        series.Marker.DataLabel.Offset = -18;
                        series.Marker.DataLabel.Font.Color = GetConstrastLabelColor(series.Fill);
                        break;
                    case SeriesType.Rangebar:
                        series.Marker.DataLabel.TextAnchor = TextAnchor.Middle;
                        series.Marker.DataLabel.TextPosition = TextPosition.Outside;
                        // Contrast color is derived from the fill, which stays unassigned when the
                        // fill block above was skipped.
                        series.Marker.DataLabel.Font.Color = GetConstrastLabelColor(series.Fill);
                        break;
                    case SeriesType.ColumnRange:
                        series.Marker.DataLabel.Offset = -22;
                        series.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Start;
                        series.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Start;
                        break;
                    case SeriesType.Scatter:
                        series.Marker.DataLabel.TextPosition = TextPosition.Outside;
                        series.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Center;
                        break;
                    case SeriesType.StackingColumn:
                        series.Marker.DataLabel.TextPosition = TextPosition.Outside;
                        // Segment-wise labels are centered in the stack segment; otherwise they
                        // anchor at the far end with dark gray text.
                        series.Marker.DataLabel.TextAnchor = ShowSegmentWiseLabel ? TextAnchor.Middle :TextAnchor.Far;
						series.Marker.DataLabel.Font.Color = ShowSegmentWiseLabel ? GetConstrastLabelColor(series.Fill) : "#444444";
						break;
                    case SeriesType.StackingColumn100:
                        // Only the offset depends on ShowSegmentWiseLabel here; the text color is
                        // left unchanged.
                        series.Marker.DataLabel.Offset = ShowSegmentWiseLabel ? -22 : 10;
                        series.Marker.DataLabel.TextPosition = TextPosition.Outside;
                        series.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Start;
                        series.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Start;
                        break;
                    case SeriesType.Line:
                    case SeriesType.Column:
                    case SeriesType.Spline:
                    case SeriesType.Area:
                    case SeriesType.StepLine:
                    case SeriesType.StepArea:
                        // Line, column and their spline, area and step variants share a small
                        // offset with centered vertical alignment.
                        series.Marker.DataLabel.Offset = 6;
                        series.Marker.DataLabel.VerticalTextAlignment = TextAlignment.Center;
                        series.Marker.DataLabel.HorizontalTextAlignment = TextAlignment.Start;
                        break;
                    default:
                        // Other types get no label shape and black or white text by theme.
                        series.Marker.DataLabel.Shape = ChartShape.None;
                        series.Marker.DataLabel.Font.Color = (Theme == ControlTheme.Light) ? "black" : "white";
                        break;
                }
            }

            // Called after all label settings and before the opacity rule below.
            GetShowMarkerInChartSeriesCollection(series);

            // These four types are drawn at half opacity; every other type keeps its default.
            if (series.Type == SeriesType.Line || series.Type == SeriesType.ColumnRange || series.Type == SeriesType.StepArea || series.Type == SeriesType.StackingColumn100)
            {
                series.Opacity = 0.5;
            }
            // The tooltip font family comes from the localized resources for every series type.
            series.Tooltip.Font.FontFamily = ResourceWrapper.ChartDefaultFontFamily;
            return series;
        }
    }
}
