/*
 * Binds a data table to the grid and derives the values that conditional formatting and KPI
 * columns need. The source is normalised, an untouched copy is kept in GridDataSource, and
 * ItemsSource is then reformatted for dates and null or empty values. Template columns and KPI
 * elements whose columns have left the report are pruned. Per-measure maximum and minimum values
 * are written into DataEngine.MaxAndMinValues, which the KPI ranges, grid bars and per-row colour
 * cells then read, so that dictionary must be filled first. ItemsSource is replaced several times
 * before the single Refresh at the end.
 */
namespace DashboardApplication.Modules.Controls
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    #endregion using directives

    /// <summary>
    /// DashboardEjGrid
    /// </summary>
    public partial class DashboardEjGrid : DashboardDataControl
    {
        /// <summary>
        /// Binds the specified data source.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <param name="report">The report.</param>
        /// <param name="isColumnchanged">Whether the columns have changed.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
          "Microsoft.Design",
          "CA1031:DoNotCatchGeneralExceptionTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
         "Microsoft.Globalization",
         "CA1308:NormalizeStringsToUppercase")]
        private void DataBind(DataTable dataSource, RelationalReport report, bool isColumnchanged)
        {
            // Receives the result of each numeric parse below; the row lambdas capture this local
            // and overwrite it row by row.
            bool success = false;
            if (dataSource != null)
            {
                // With an invariant locale, string comparisons in the table's sorting and
                // filtering, including the colour bar RowFilter and Sort below, behave the same
                // whatever culture the machine runs under.
                dataSource.Locale = System.Globalization.CultureInfo.InvariantCulture;
            }

            // When the column set changed, the grid source and the active report's control table
            // are set to null first, so the assignments below replace a cleared value and not the
            // old table.
            if (isColumnchanged)
            {
                this.ItemsSource = null;
                this.CurrentDashboardReport.ActiveReport.ActiveControlTable = null;
            }

            // A null source becomes an empty table, so the later Copy, column lookups and row
            // loops run over zero rows instead of a null reference. The report still receives the
            // original value, which may be null.
            this.ItemsSource = dataSource ?? new DataTable();
            report.ActiveControlTable = dataSource;

            // Column elements come first, then row elements. Distinct drops an element only where
            // SchemaInfo equality treats two entries as equal. This list decides which columns
            // count as present in the report for the pruning and measure steps below.
            List<SchemaInfo> hierarchyColumns = report.ColumnElements.Concat(report.RowElements).Distinct().ToList();

            // Need to get Summarytable through DataEngine.
            if (this.ShowRowSummary)
            {
                // The summary table is requested only when row summaries are shown. It uses the
                // summary elements as values and the hierarchy columns plus KPI elements as
                // grouping columns.
                this.SummaryDataSource =
                    this.DataEngine.GetSelectedNumericSchemaValues(
                    report.SummaryElements.ToList(),
                    hierarchyColumns.Concat(report.KpiElements).ToList(),
                    null,
                    report);
            }

            // This alteration is done, when we remove a column from the report and still the column is consumed in the Grid as template column.
            List<string> removedTemplateColumns = new List<string>();
            // A template column is marked for removal when any of its conditional formats targets
            // a column that is no longer among the hierarchy columns. Keys are gathered first and
            // removed afterwards, because changing the collection inside its own foreach would
            // throw.
            if (this.TemplateColumns != null)
            {
                foreach (KeyValuePair<string, ConditionalFormatSettings> templateColumn in this.TemplateColumns)
                {
                    if (templateColumn.Value.ConditionalFormats != null && templateColumn.Value.ConditionalFormats.ColumnConditionalFormats != null)
                    {
                        foreach (ColumnConditionalFormat innerItem in templateColumn.Value.ConditionalFormats.ColumnConditionalFormats)
                        {
                            // The comparison uses UniqueColumnName. A format whose target column
                            // was renamed or dropped therefore removes the whole template column,
                            // not just that format.
                            if (!hierarchyColumns.Any(i => i.UniqueColumnName == innerItem.TargetMeasureColumnDetails.UniqueColumnName))
                            {
                                removedTemplateColumns.Add(templateColumn.Key);
                            }
                        }
                    }
                }
                foreach (string item in removedTemplateColumns)
                {
                    this.TemplateColumns.Remove(item);
                }
            }

            // This copy is taken before date formatting and null handling, so GridDataSource keeps
            // the values as bound while ItemsSource receives the display changes.
            this.GridDataSource = this.ItemsSource.Copy();

            // Dates are reformatted before null and empty values are customised. The second step
            // therefore works on the already formatted table.
            this.ItemsSource = this.ChangeDateTimeFormat(this.ItemsSource, hierarchyColumns);
            this.ItemsSource = DashboardEjTreeMap.GetNullandEmptyCustomizedData(this.ItemsSource, hierarchyColumns);

            // KPI pruning runs when template columns exist or the passed report has KPIs. It edits
            // the report stored under this control's Tag, which can be a different object from the
            // report argument.
            if (this.TemplateColumns != null || (report.KpiElements != null && report.KpiElements.Count > 0))
            {
                if (this.DataEngine != null)
                {
                    //// remove unused kpi elements
                    RelationalReport currentReport = this.CurrentDashboardReport.Reports[this.Tag.ToString()];
                    // KPI actual and target columns are matched by Key, not UniqueColumnName, so
                    // the list is built from the element keys of the columns and rows.
                    List<string> hierarchyUniqueColumnNames = currentReport.ColumnElements.Select(item => item.Key).ToList();
                    hierarchyUniqueColumnNames.AddRange(currentReport.RowElements.Select(item => item.Key));

                    List<string> kpiRemovedTemplateColumns = new List<string>();
                    // Example: a KPI whose actual column "Sales" is still present but whose target
                    // column "Goal" was removed gets its UniqueColumnName listed here and is
                    // removed below.
                    foreach (SchemaInfo kpiElement in currentReport.KpiElements)
                    {
                        // A KPI is kept while both its actual and its target column are still in
                        // the report. It is dropped when either is gone.
                        if (!(hierarchyUniqueColumnNames.Contains(kpiElement.KpiInfo.ActualColumn.Key) && hierarchyUniqueColumnNames.Contains(kpiElement.KpiInfo.TargetColumn.Key)))
                        {
                            kpiRemovedTemplateColumns.Add(kpiElement.UniqueColumnName);
                        }
                    }
                    // Removal happens in a second pass because KpiElements is being enumerated
                    // above. FirstOrDefault removes only the first element with each listed name.
                    foreach (string removedTemplateColumn in kpiRemovedTemplateColumns)
                    {
                        SchemaInfo schema = currentReport.KpiElements.FirstOrDefault(i => i.UniqueColumnName == removedTemplateColumn);
                        if (schema != null)
                        {
                            currentReport.KpiElements.Remove(schema);
                        }
                    }
                }
            }

            // Min and max values are needed only when there are template columns or
            // percentage-type KPIs. Otherwise the block is skipped and the data engine's existing
            // values stay unchanged.
            if ((this.TemplateColumns != null && this.TemplateColumns.Count > 0) || (report.KpiElements != null && report.KpiElements.Count > 0 && report.KpiElements.Any(i => i.KpiInfo.ColumnType.Equals(DeltaColumnType.Percentage))))
            {
                List<string> measureUniqColumnNames = new List<string>();
                // Only measures and calculations get min and max entries. Dimensions are left out,
                // so later lookups for a dimension column do not find an entry from this step.
                hierarchyColumns.Where(
                    item =>
                        item.CustomColumnType == FieldType.Measure ||
                        item.CustomColumnType == FieldType.Calculation).ForEach(item => measureUniqColumnNames.Add(item.UniqueColumnName));

                try
                {
                    if ((this.TemplateColumns != null && this.TemplateColumns.Count > 0) || (report.KpiElements != null && report.KpiElements.Count > 0 && report.KpiElements.Any(i => i.KpiInfo.ColumnType.Equals(DeltaColumnType.Percentage))))
                    {
                        // Entries are keyed "Max_" or "Min_" plus the unique column name, so a
                        // measure "Sales" yields "Max_Sales" and "Min_Sales". Providers other than
                        // BigQuery get them from the data engine's aggregated query, while
                        // BigQuery computes them from the rows already in ItemsSource.
                        if (this.DataEngine.ConnectionType != ConnectionProviderType.BigQuery)
                        {
                            // The dictionary is cleared before the engine call. If that call
                            // throws, the dictionary stays empty for the lookups below.
                            this.DataEngine.MaxAndMinValues.Clear();
                            Dictionary<string, object> maxAndMinvalues = this.DataEngine.GetMaxMinValuesFromAggregatedMeasure(
                              this.CurrentDashboardReport.Reports,
                              this.CurrentDashboardReport.ActiveReport,
                              report.ReportName,
                              hierarchyColumns,
                              null,
                              measureUniqColumnNames);
                            if (maxAndMinvalues != null)
                            {
                                foreach (KeyValuePair<string, object> item in maxAndMinvalues)
                                {
                                    this.DataEngine.MaxAndMinValues.Add(item.Key, item.Value);
                                }
                            }
                        }
                        else
                        {
                            Dictionary<string, object> dictMinMaxValues = new Dictionary<string, object>();
                            foreach (string measureUniqColumnName in measureUniqColumnNames)
                            {
                                // The DataColumnCollection indexer returns null for an unknown
                                // name. An absent measure column then throws here, and the catch
                                // below logs the error.
                                int index = this.ItemsSource.Columns[measureUniqColumnName].Ordinal;
                                // Max and Min over object values use the default comparer, so the
                                // cells in a column must be mutually comparable. An empty table
                                // makes both results null.
                                object max = (
                                              from i in this.ItemsSource.AsEnumerable()
                                              where i.ItemArray[index] != null
                                              select i).Max(j => j.ItemArray[index]);
                                object min = (
                                              from i in this.ItemsSource.AsEnumerable()
                                              where i.ItemArray[index] != null
                                              select i).Min(j => j.ItemArray[index]);
                                dictMinMaxValues.Add("Max_" + measureUniqColumnName, max);
                                dictMinMaxValues.Add("Min_" + measureUniqColumnName, min);
                            }
                            // Here the dictionary is cleared only after every measure has been
                            // computed. An exception partway through the loop leaves the previous
                            // values in place.
                            this.DataEngine.MaxAndMinValues.Clear();
                            foreach (KeyValuePair<string, object> item in dictMinMaxValues)
                            {
                                this.DataEngine.MaxAndMinValues.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged with the provider's generated query text and binding
                    // continues. Later lookups then use whatever the dictionary holds.
                    ExceptionLog.WriteExceptionLog(ex, this.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                }

                // This loop sits outside the try block. A percentage KPI whose actual or target
                // column has no "Min_" or "Max_" entry fails here instead of being logged.
                foreach (SchemaInfo kpielement in report.KpiElements)
                {
                    if (kpielement.KpiInfo.ColumnType.Equals(DeltaColumnType.Percentage))
                    {
                        // Both bounds are differences between the actual and target columns, each
                        // found by mapping the KPI's column Key to its column element. Example:
                        // actual min 10 and max 50, target min 4 and max 30, gives a minimum of 6
                        // and a maximum of 20.
                        double minvalue = (Convert.ToDouble(this.DataEngine.MaxAndMinValues["Min_" + report.ColumnElements.FirstOrDefault(i => i.Key.Equals(kpielement.KpiInfo.ActualColumn.Key)).UniqueColumnName], System.Globalization.CultureInfo.InvariantCulture) - (Convert.ToDouble(this.DataEngine.MaxAndMinValues["Min_" + report.ColumnElements.FirstOrDefault(i => i.Key.Equals(kpielement.KpiInfo.TargetColumn.Key)).UniqueColumnName], System.Globalization.CultureInfo.InvariantCulture)));
                        double maxvalue = (Convert.ToDouble(this.DataEngine.MaxAndMinValues["Max_" + report.ColumnElements.FirstOrDefault(i => i.Key.Equals(kpielement.KpiInfo.ActualColumn.Key)).UniqueColumnName], System.Globalization.CultureInfo.InvariantCulture)) - (Convert.ToDouble(this.DataEngine.MaxAndMinValues["Max_" + report.ColumnElements.FirstOrDefault(i => i.Key.Equals(kpielement.KpiInfo.TargetColumn.Key)).UniqueColumnName], System.Globalization.CultureInfo.InvariantCulture));

                        kpielement.KpiInfo.MinimumValue = minvalue;
                        kpielement.KpiInfo.MaximumValue = maxvalue;
                    }
                }

                // A null TemplateColumns is iterated as an empty sequence, so only the KPI work
                // above applies.
                foreach (KeyValuePair<string, ConditionalFormatSettings> templateColumn in this.TemplateColumns ?? Enumerable.Empty<KeyValuePair<string, ConditionalFormatSettings>>())
                {
                    // A grid bar takes its range from the mapped column's entries. The else branch
                    // is also taken when the dictionary is empty, even for a column that has a
                    // grid bar.
                    if (templateColumn.Value.GridBar != null && this.DataEngine.MaxAndMinValues.Count > 0)
                    {
                        double minvalue = Convert.ToDouble(this.DataEngine.MaxAndMinValues["Min_" + templateColumn.Value.MappingColumnDetails.UniqueColumnName], System.Globalization.CultureInfo.InvariantCulture);
                        double maxvalue = Convert.ToDouble(this.DataEngine.MaxAndMinValues["Max_" + templateColumn.Value.MappingColumnDetails.UniqueColumnName], System.Globalization.CultureInfo.InvariantCulture);
                        templateColumn.Value.GridBar.MaximumValue = maxvalue;
                        templateColumn.Value.GridBar.MinimumValue = minvalue;
                    }
                    else
                    {
                        if (templateColumn.Value.ConditionalFormats != null && templateColumn.Value.ConditionalFormats.ColumnConditionalFormats != null)
                        {
                            // All fields of a colour cell are joined with this one separator:
                            // condition name, colour code, text data and whether the grid column
                            // is a dimension. For non-gradient conditions the text data itself
                            // holds five fields.
                            string splitString = "\u007F";

                            // The colour column is named after the mapped column plus "color", so
                            // "Sales" gets "Salescolor". Its cells carry the packed strings built
                            // below.
                            this.ItemsSource.Columns.Add(templateColumn.Value.MappingColumnDetails.UniqueColumnName + "color", typeof(object));
                            this.ItemsSource.AsEnumerable().ToList().ForEach(
                                row =>
                                {
                                    //// Adding Color column to the table
                                    for (int i = templateColumn.Value.ConditionalFormats.ColumnConditionalFormats.Count - 1; i >= 0; i--)
                                    {
                                        // Conditions are tried from last to first, and the loop
                                        // stops at the first that yields a colour code, so
                                        // later-listed conditions win. Each attempt overwrites the
                                        // cell. When nothing matches, the cell keeps the result of
                                        // the first condition with an empty code.
                                        ColumnConditionalFormat condition = templateColumn.Value.ConditionalFormats.ColumnConditionalFormats[i];
                                        double maximumValue = 0;
                                        double minimumValue = 0;
                                        bool isGridContainDimension = templateColumn.Value.MappingColumnDetails.ColumnType == "Dimension" || templateColumn.Value.MappingColumnDetails.ColumnType == "CalculatedDimension";
                                        bool isConditionOnDimension = (condition.TargetMeasureColumnDetails.ColumnType == "Dimension" || condition.TargetMeasureColumnDetails.ColumnType == "CalculatedDimension");

                                        // Colour bar conditions are skipped in this per-row pass
                                        // and get their own columns further down.
                                        if (condition.FormatType != ConditionalFormatType.ColorBar)
                                        {
                                            if (!isConditionOnDimension)
                                            { 
                                                // Dimension targets have no min or max entry, so for
                                                // them both values stay 0.
                                                maximumValue = Convert.ToDouble(this.DataEngine.MaxAndMinValues["Max_" + condition.TargetMeasureColumnDetails.UniqueColumnName], System.Globalization.CultureInfo.InvariantCulture);
                                                minimumValue = Convert.ToDouble(this.DataEngine.MaxAndMinValues["Min_" + condition.TargetMeasureColumnDetails.UniqueColumnName], System.Globalization.CultureInfo.InvariantCulture);
                                                condition.MaximumValue = maximumValue;
                                            }

                                            string colorcode = "";
                                            string data = "";

                                            if (condition.ColorStyle == ColorType.NoGradations)
                                            {
                                                // The text colour keeps everything after its first
                                                // three characters, with "#" prepended.
                                                data = "#" + condition.TextColor.Substring(3);
                                                double val;
                                                success = double.TryParse(row[condition.TargetMeasureColumnDetails.UniqueColumnName].ToString(), out val);
                                                if (!success)
                                                {
                                                    val = 0;
                                                }

                                                // Example: max 200 and value 50 give 0.25. With max
                                                // 0 and min -40, value -10 gives 0.25, which is then
                                                // passed as 0.75. With max 0 and min not negative,
                                                // the fraction is 1. Unparsable cells count as 0.
                                                double percent = maximumValue != 0 ? val / maximumValue : (minimumValue < 0) ? val / minimumValue : 1;
                                                colorcode = GetGradColor(condition.GradLightColor, condition.GradDarkColor, (maximumValue == 0 && minimumValue < 0) ? 1 - percent : percent);
                                                row[templateColumn.Value.MappingColumnDetails.UniqueColumnName + "color"] = condition.Name + splitString + colorcode + splitString + data + splitString + isGridContainDimension.ToString();
                                            }
                                            else
                                            {
                                                // Beyond the text colour, the style flags are
                                                // appended in this order: strikethrough, underline,
                                                // bold, italic. Readers of the cell must split the
                                                // fields in the same order.
                                                data = "#" + condition.TextColor.Substring(3) + splitString + condition.IsStrikethrough.ToString() + splitString + condition.IsUnderline.ToString() + splitString + condition.IsBold.ToString() + splitString + condition.IsItalic.ToString();
                                                double value1, value2;
                                                double val = 0d;
                                                string columnValue = string.Empty;
                                                string valueToCheck = string.Empty;

                                                // Value is the compared threshold and EndValue is
                                                // used only as the upper bound of Between.
                                                value1 = condition.Value;
                                                value2 = condition.EndValue;

                                                // Measure targets are compared as numbers, and
                                                // unparsable cells count as 0. Dimension targets are
                                                // compared as text, and both sides are lower-cased
                                                // when the condition is not case sensitive.
                                                if (!isConditionOnDimension)
                                                {
                                                    success = double.TryParse(row[condition.TargetMeasureColumnDetails.UniqueColumnName].ToString(), out val);
                                                    if (!success)
                                                    {
                                                        val = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    columnValue = row[condition.TargetMeasureColumnDetails.UniqueColumnName].ToString();
                                                    columnValue = condition.IsCaseSensitive ? columnValue : columnValue.ToLowerInvariant();
                                                    valueToCheck = condition.IsCaseSensitive ? condition.Text : condition.Text.ToLowerInvariant();
                                                }

                                                // Only Equal and NotEqual choose a numeric or text
                                                // comparison based on the target kind. The ordering
                                                // cases always use the number, and the text cases
                                                // always use the strings. For measure targets those
                                                // strings stay empty.
                                                switch (condition.SummaryType)
                                                {
                                                    case ConditionalSummaryType.Equal:
                                                        colorcode = !isConditionOnDimension ? (val == value1 ? "#" + condition.BackgroundColor.Substring(3) : "") : columnValue.Equals(valueToCheck) ? "#" + condition.BackgroundColor.Substring(3) : "";
                                                        break;
                                                    case ConditionalSummaryType.LessThan:
                                                        colorcode = (val < value1) ? "#" + condition.BackgroundColor.Substring(3) : "";
                                                        break;
                                                    case ConditionalSummaryType.LessThanOrEqual:
                                                        colorcode = (val <= value1) ? "#" + condition.BackgroundColor.Substring(3) : "";
                                                        break;
                                                    case ConditionalSummaryType.GreaterThanOrEqual:
                                                        colorcode = (val >= value1) ? "#" + condition.BackgroundColor.Substring(3) : "";
                                                        break;
                                                    case ConditionalSummaryType.GreaterThan:
                                                        colorcode = (val > value1) ? "#" + condition.BackgroundColor.Substring(3) : "";
                                                        break;
                                                    case ConditionalSummaryType.NotEqual:
                                                        colorcode = !isConditionOnDimension ? (val != value1) ? "#" + condition.BackgroundColor.Substring(3) : "" : !columnValue.Equals(valueToCheck) ? "#" + condition.BackgroundColor.Substring(3) : "";
                                                        break;
                                                    case ConditionalSummaryType.Between:
                                                        // Between is inclusive at both ends. With Value 10
                                                        // and EndValue 20, a cell of 20 matches and 20.5
                                                        // does not.
                                                        colorcode = (val >= value1 && val <= value2) ? "#" + condition.BackgroundColor.Substring(3) : "";
                                                        break;
                                                    case ConditionalSummaryType.Contains:
                                                        colorcode = (columnValue.Contains(valueToCheck)) ? "#" + condition.BackgroundColor.Substring(3) : "";
                                                        break;
                                                    case ConditionalSummaryType.NotContains:
                                                        colorcode = (!columnValue.Contains(valueToCheck)) ? "#" + condition.BackgroundColor.Substring(3) : "";
                                                        break;
                                                    case ConditionalSummaryType.StartWith:
                                                        // StartsWith and EndsWith compare ordinally, so any
                                                        // case folding comes only from the lower-casing
                                                        // above.
                                                        colorcode = (columnValue.StartsWith(valueToCheck, StringComparison.Ordinal)) ? "#" + condition.BackgroundColor.Substring(3) : "";
                                                        break;
                                                    case ConditionalSummaryType.EndsWith:
                                                        colorcode = (columnValue.EndsWith(valueToCheck, StringComparison.Ordinal)) ? "#" + condition.BackgroundColor.Substring(3) : "";
                                                        break;
                                                }
                                                row[templateColumn.Value.MappingColumnDetails.UniqueColumnName + "color"] = condition.Name + splitString + colorcode + splitString + data + splitString + isGridContainDimension.ToString();
                                            }

                                            // Each tried condition records the colour column it
                                            // writes to, even when it produced no colour.
                                            condition.MappingColor = templateColumn.Value.MappingColumnDetails.UniqueColumnName + "color";
                                            if (!string.IsNullOrEmpty(colorcode))
                                            {
                                                break;
                                            }
                                        }
                                    }
                                });

                            ////Adding Color bar Column to the table
                            IEnumerable<ColumnConditionalFormat> colorBarFormats = templateColumn.Value.ConditionalFormats.ColumnConditionalFormats.Where(i => i.FormatType == ConditionalFormatType.ColorBar);
                            // Each colour bar works on a copy of the current ItemsSource, which
                            // then replaces ItemsSource. The next bar's copy therefore already
                            // contains the columns that earlier bars added.
                            foreach (ColumnConditionalFormat condition in colorBarFormats)
                            {
                                DataTable dt = this.ItemsSource.Copy();
                                DataView dv = dt.DefaultView;
                                // The filtered, ascending sort puts the smallest value in the
                                // first row and the largest in the last. The bounds read below
                                // depend on that order.
                                dv.RowFilter = "[" + condition.TargetMeasureColumnDetails.UniqueColumnName + "] IS NOT NULL OR [" + condition.TargetMeasureColumnDetails.UniqueColumnName + "] = ''";
                                dv.Sort = "[" + condition.TargetMeasureColumnDetails.UniqueColumnName + "] ASC";
                                DataTable sortedTable = dv.ToTable();
                                // This reads the first and last rows. When no row remains after
                                // filtering, both values are 0.
                                double minValue = sortedTable.Rows.Count > 0 ? Convert.ToDouble(sortedTable.Rows[0][condition.TargetMeasureColumnDetails.UniqueColumnName]) : 0;
                                double maxvalue = sortedTable.Rows.Count > 0 ? Convert.ToDouble(sortedTable.Rows[sortedTable.Rows.Count - 1][condition.TargetMeasureColumnDetails.UniqueColumnName]) : 0;
                                condition.MaximumValue = maxvalue;
                                condition.MinimumValue = minValue;

                                // Example: name "Bar1" and column "Total Sales ($)" produce
                                // "bar1_totalsales", since spaces are removed and every character
                                // other than letters, digits, underscore and "#" is stripped.
                                string colName = condition.Name.ToLowerInvariant() + "_" + System.Text.RegularExpressions.Regex.Replace(condition.ColumnName.ToLowerInvariant().Replace(" ", ""), "[^a-zA-Z0-9_#]+", string.Empty);
                                dt.Columns.Add(colName, typeof(object));
                                dt.AsEnumerable().ToList().ForEach(row =>
                                {
                                    double val;
                                    success = double.TryParse(row[condition.TargetMeasureColumnDetails.UniqueColumnName].ToString(), out val);
                                    if (!success)
                                    {
                                        val = 0;
                                    }

                                    // The same scaling as the gradient conditions applies.
                                    // Example: max 80 and value 20 give 0.25, while an all-zero
                                    // column gives 1 for every row.
                                    double percent = maxvalue != 0 ? val / maxvalue : (minValue < 0) ? val / minValue : 1;

                                    string colorcode = GetGradColor(condition.GradLightColor, condition.GradDarkColor, (maxvalue == 0 && minValue < 0) ? 1 - percent : percent);
                                    // Each cell receives a 15-pixel rounded div whose background
                                    // is the computed colour, so the grid shows a coloured dot for
                                    // the row's value.
                                    row[colName] = "<div  style=\"margin: 0 auto; width:15px; height:15px;border-radius:10px;background-color:" + colorcode + "; \"></div>";
                                });
                                this.ItemsSource = dt;
                            }
                        }
                    }
                }

                ////card filter
                this.ItemsSource = GetKpiMeasureFilteredTable(this.ItemsSource, this.TemplateColumns);
            }

            // The grid is refreshed once, after ItemsSource has reached its final table with
            // colour columns, colour bars and the KPI filtering applied.
            this.Refresh();
        }
    }
}
