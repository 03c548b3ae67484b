/*
 * Builds the charts for one drill level of a chart whose series are drawn one at a time, and hands
 * each to the embedded browser's renderInnerDrillInChart script. It first settles the colour
 * palette, shared with the SeriesColorPalette property, and builds drill metadata from the
 * report's row elements and the values already selected. Without calculations it makes one chart
 * per column element. With calculations it makes one chart per column element and per distinct
 * value of the first calculation's column. Each chart is serialized on its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using CefSharp;
using DashboardApplication.Modules.Controls.Themes;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

namespace DashboardApplication.Modules.Controls {
    // The widgets name the model serializer "Converter"; inside DashboardApplication that name is the converters' namespace.
    using Converter = Syncfusion.Dashboard.JavaScript.Shared.Serializer.SerializeObject;

    public partial class DashboardEjCommonChart : DashboardDataControl {
        #region Methods

        /// <summary>
        /// selectedValues holds the values picked at earlier levels, so its count is the depth.
        /// RowElements must hold more entries than selectedValues, because
        /// RowElements[selectedValues.Count] is read as the category for this level.
        /// </summary>
        private void GetInnerDrillForAccumulationChart(RelationalReport report, DataTable Datatable, ChartProperties ejChart,
            List<string> selectedValues) {
            // ToList copies the theme palette, so the Clear below never touches the theme's own
            // list.
            var palette = (Theme == ControlTheme.Light ? LightTheme.Palette : DarkTheme.Palette).ToList();

            // On the first call SeriesColorPalette is seeded from the theme. Later calls rebuild
            // the working palette from SeriesColorPalette instead, so colours the user has edited
            // take effect.
            if (SeriesColorPalette.Count == 0) {
                for (var i = 0; i < palette.Count; i++) {
                    // CustomColor inserts "FF" after the first character, so a value like #1A2B3C
                    // would become #FF1A2B3C.
                    SeriesColorPalette.Add(new SeriesColor {
                        Name = "",
                        DisplayName = 'C' + "olor" + (i + 1),
                        IsEdited = false,
                        CustomColor = palette[i].Insert(1, "FF")
                    });
                }
            } else {
                palette.Clear();
                foreach (var item in SeriesColorPalette) {
                    // This undoes the insert above, turning #FF1A2B3C back into #1A2B3C. Only
                    // nine-character values are trimmed; any other length is passed on unchanged.
                    palette.Add(item.CustomColor.Length == 9 ? item.CustomColor.Remove(1, 2) : item.CustomColor);
                }
            }
            // When UseDefaultPalette is set, whatever palette ejChart already carries is kept.
            ejChart.Palette = !UseDefaultPalette ? palette : ejChart.Palette;

            var ChartTitle = new List<string>();
            var drillInfo = new List<string>();
            // drillInfo starts with the first row element's caption, followed by every selected
            // value in order. It is sent to the script as JSON with every chart.
            drillInfo.Add(report.RowElements[0].Caption);
            drillInfo.AddRange(selectedValues);

            // Each title is an optional summary prefix plus the column caption. Cube connections
            // get no prefix, and aggregated columns use "AGG" in place of their summary type.
            ChartTitle.AddRange(report.ColumnElements.Select(item => (DataEngine.ConnectionType == ConnectionProviderType.CUBE ? "" :
                                                                GetSummaryString(item.IsAggregation ? "AGG" : item.SummaryType.ToString())) + item.Caption));

            // At depth 0 this is RowElements[0]; after one selection it is RowElements[1], and so
            // on.
            var category = report.RowElements[selectedValues.Count].Caption;

            if (report.Calculations.Count == 0) {
                ejChart.PrimaryXAxis.Title.Text = category;
                ejChart.Margin.Top = 20;
                var index = 0;
                ejChart.Palette = !UseDefaultPalette ? palette : ejChart.Palette;
                foreach (var item in report.ColumnElements) {
                    // This takes the first title containing the caption. A caption that is
                    // contained in an earlier column's caption can therefore pick up that column's
                    // title.
                    var seriesName = ChartTitle.FirstOrDefault(i => i.Contains(item.Caption));
                    if (ShowHeader) {
                        ((Title)ejChart.Title).Text = seriesName;
                    }
                    var series = GetChartSeries(seriesName, item.UniqueColumnName, string.Empty,
                        string.Empty, string.Empty, ejChart);

                    // Here the sum adds absolute values as decimals, so a column holding 5 and -3
                    // gives 8. GetFormattedText receives it, presumably to compute shares.
                    var sum = Datatable.AsEnumerable().Cast<DataRow>().Sum(i => Math.Abs(i[item.UniqueColumnName] != DBNull.Value && i[item.UniqueColumnName] != null ? Convert.ToDecimal(i[item.UniqueColumnName], CultureInfo.InvariantCulture) : Decimal.Zero));
                    for (var j = 0; j < Datatable.Rows.Count; j++) {
                        // The break at j > 60 keeps at most 61 points, rows 0 through 60.
                        if (j > 60) {
                            break;
                        }
                        // A null cell becomes "(Null)" and an empty string becomes "(Blanks)".
                        // Double quotes in X are swapped for single quotes, but the label passed
                        // to GetFormattedText keeps them. Missing Y values count as 0.
                        series.Points.Add(new Points {
                            X = Datatable.Rows[j][report.RowElements[selectedValues.Count].UniqueColumnName] is System.DBNull || Datatable.Rows[j][report.RowElements[selectedValues.Count].UniqueColumnName] == null ? "(Null)" : String.IsNullOrEmpty(Convert.ToString(Datatable.Rows[j][report.RowElements[selectedValues.Count].UniqueColumnName], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(Datatable.Rows[j][report.RowElements[selectedValues.Count].UniqueColumnName], CultureInfo.InvariantCulture).Replace('"', '\''),

                            Y = Datatable.Rows[j][item.UniqueColumnName] != DBNull.Value && Datatable.Rows[j][item.UniqueColumnName] != null ? Convert.ToDouble(Datatable.Rows[j][item.UniqueColumnName], CultureInfo.InvariantCulture)
                            : 0,
                            Text = GetFormattedText(Datatable.Rows[j][report.RowElements[selectedValues.Count].UniqueColumnName] is System.DBNull || Datatable.Rows[j][report.RowElements[selectedValues.Count].UniqueColumnName] == null ? "(Null)" : String.IsNullOrEmpty(Convert.ToString(Datatable.Rows[j][report.RowElements[selectedValues.Count].UniqueColumnName], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(Datatable.Rows[j][report.RowElements[selectedValues.Count].UniqueColumnName], CultureInfo.InvariantCulture), Datatable.Rows[j][item.UniqueColumnName] != DBNull.Value && Datatable.Rows[j][item.UniqueColumnName] != null ? Convert.ToDouble(Datatable.Rows[j][item.UniqueColumnName], CultureInfo.InvariantCulture)
                            : 0, Convert.ToDouble(sum, CultureInfo.InvariantCulture), item) + ((ShowAdornment && IsAdornmentCustomText) ? (" " + AdornmentCustomText) : string.Empty)
                        });
                    }
                    series.Name = seriesName;
                    series.Tooltip.Format = category + @" : #point.x#<br/>" + seriesName + " : #point.text#";
                    // Slices are pulled out only for pie or doughnut charts with drilldown enabled
                    // and more than one point, since there is nothing to drill into from a lone
                    // slice.
                    series.Explode = (ChartType == SeriesType.Pie || ChartType == SeriesType.Doughnut) && EnableDrilldown && series.Points.Count > 1;
                    // Clearing first means each serialized model carries only this column's
                    // series. The chart object is reused for every iteration.
                    ejChart.Series.Clear();
                    ejChart.Series.Add(series);
                    var serializer = new SerializeObject();
                    var model = ((Converter)serializer).SerializeToJson(ejChart);
                    if (Datatable.Rows.Count != 0) {
                        // index tells the script which chart slot to fill. Backslashes are escaped
                        // before quotes, so the category survives inside the single-quoted
                        // JavaScript string.
                        WebBrowser.ExecuteScriptAsync("renderInnerDrillInChart(" + model + ", " + index + ", " + selectedValues.Count + ", " + ((Converter)serializer).SerializeToJson(drillInfo) + ", '" + category.Replace("\\", "\\\\").Replace("'", "\\'") + "')");
                    }
                    else {
                        // An empty table still sends one call per column, but with a placeholder
                        // string instead of a model and without the category argument.
                        WebBrowser.ExecuteScriptAsync("renderInnerDrillInChart('No Data Available', " + index + ", " + selectedValues.Count + ", " + ((Converter)serializer).SerializeToJson(drillInfo) + ")");
                    }
                    index++;
                }
            }
            else {
                // Only the first calculation splits the data. Any further calculations are not
                // read here.
                var seriesField = report.Calculations[0].UniqueColumnName;
                // The names come from ItemsSource, not from Datatable, so a name with no matching
                // rows still gets a chart whose filtered table is empty.
                var seriesName = ItemsSource.AsEnumerable()
                                .Select(i => Convert.ToString(i[seriesField], CultureInfo.InvariantCulture)).Distinct();
                // count runs across all column elements and serves as the chart index. Once it
                // passes 200, each inner loop breaks at once, so at most 201 charts are sent.
                var count = 0;
                ejChart.Palette = !UseDefaultPalette ? palette : ejChart.Palette;
                foreach (var item in report.ColumnElements) {
                    var valueheader = ChartTitle.FirstOrDefault(i => i.Contains(item.Caption));
                    foreach (var name in seriesName) {
                        if (count > 200) {
                            break;
                        }
                        if (ShowHeader) {
                            ((Title)ejChart.Title).Text = name + (report.ColumnElements.Count > 0 ? "(" + valueheader + ")" : string.Empty);
                        }
                        // Closing brackets in the column name are escaped, and single quotes in
                        // the value are doubled. For example, O'Neil yields the filter [Region] =
                        // 'O''Neil'.
                        if (!String.IsNullOrEmpty(name)) {
                            var filter = "[" + seriesField.Replace("]", "\\]") + "] = '" + name.Replace("'", "''") + "'";
                            Datatable.DefaultView.RowFilter = filter;
                        } else {
                            // An empty name matches rows whose value is null or converts to an
                            // empty string.
                            Datatable.DefaultView.RowFilter = "IsNull(Convert([" + seriesField.Replace("]", "\\]") + "], 'System.String'), '') = ''";
                        }
                        var dataTable = Datatable.DefaultView.ToTable();
                        // Resetting the filter straight after copying leaves the shared
                        // DefaultView unfiltered for the next name and for other users of the
                        // table.
                        Datatable.DefaultView.RowFilter = string.Empty;
                        // The split column is dropped from the copy, so only the category and
                        // measure columns stay in the series data.
                        dataTable.Columns.Remove(seriesField);
                        var series = GetChartSeries(name + "\u007F(" + valueheader + ")", name + "\u007F(" + item.UniqueColumnName + ")",
                           string.Empty, string.Empty, string.Empty, ejChart);
                        // Unlike the branch without calculations, this sum adds signed values as
                        // doubles, taken over the filtered copy only.
                        var sum = dataTable.AsEnumerable().Cast<DataRow>().Sum(i => i[item.UniqueColumnName] != DBNull.Value && i[item.UniqueColumnName] != null ? Convert.ToDouble(i[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0);
                        for (var i = 0; i < dataTable.Rows.Count; i++) {
                            if (i > 60) {
                                break;
                            }
                            var points = new Points {
                                X = dataTable.Rows[i][report.RowElements[selectedValues.Count].UniqueColumnName] is System.DBNull || dataTable.Rows[i][report.RowElements[selectedValues.Count].UniqueColumnName] == null ? "(Null)" : String.IsNullOrEmpty(Convert.ToString(dataTable.Rows[i][report.RowElements[selectedValues.Count].UniqueColumnName], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(dataTable.Rows[i][report.RowElements[selectedValues.Count].UniqueColumnName], CultureInfo.InvariantCulture).Replace('"', '\''),
                                Y = dataTable.Rows[i][item.UniqueColumnName] != DBNull.Value && dataTable.Rows[i][item.UniqueColumnName] != null ? Convert.ToDouble(dataTable.Rows[i][item.UniqueColumnName], CultureInfo.InvariantCulture)
                                : 0,
                                Text = GetFormattedText(dataTable.Rows[i][report.RowElements[selectedValues.Count].UniqueColumnName] is System.DBNull || dataTable.Rows[i][report.RowElements[selectedValues.Count].UniqueColumnName] == null ? "(Null)" : String.IsNullOrEmpty(Convert.ToString(dataTable.Rows[i][report.RowElements[selectedValues.Count].UniqueColumnName], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(dataTable.Rows[i][report.RowElements[selectedValues.Count].UniqueColumnName], CultureInfo.InvariantCulture), dataTable.Rows[i][item.UniqueColumnName] != DBNull.Value && dataTable.Rows[i][item.UniqueColumnName] != null ? Convert.ToDouble(dataTable.Rows[i][item.UniqueColumnName], CultureInfo.InvariantCulture)
                                : 0, Convert.ToDouble(sum, CultureInfo.InvariantCulture), item) + ((ShowAdornment && IsAdornmentCustomText) ? (" " + AdornmentCustomText) : string.Empty)
                            };
                            series.Points.Add(points);
                        }
                        series.Name = name + "\u007F(" + valueheader + ")";
                        series.Tooltip.Format = category + @" : #point.x#<br/>" + report.Calculations[0].Caption + @" : " + name + "<br/>" + valueheader + " : #point.text#";
                        // Here explode depends on whether a deeper row level exists, not on the
                        // point count.
                        series.Explode = (ChartType == SeriesType.Pie || ChartType == SeriesType.Doughnut) && EnableDrilldown && report.RowElements.Count > 1;
                        ejChart.Series.Clear();
                        ejChart.Series.Add(series);
                        var serializer = new SerializeObject();
                        var model = ((Converter)serializer).SerializeToJson(ejChart);
                        // The no-data test looks at the full Datatable rather than the filtered
                        // copy. A name with no rows therefore still sends a model, with an empty
                        // series.
                        if (Datatable.Rows.Count != 0) {
                            WebBrowser.ExecuteScriptAsync("renderInnerDrillInChart(" + model + ", " + count + ", " + selectedValues.Count + ", " + ((Converter)serializer).SerializeToJson(drillInfo) + ", '" + category.Replace("\\", "\\\\").Replace("'", "\\'") + "')");
                        }
                        else {
                            WebBrowser.ExecuteScriptAsync("renderInnerDrillInChart('No Data Available', " + count + ", " + selectedValues.Count + ", " + ((Converter)serializer).SerializeToJson(drillInfo) + ")");
                        }
                        count++;
                    }
                }
            }
        }
        #endregion
    }
}
