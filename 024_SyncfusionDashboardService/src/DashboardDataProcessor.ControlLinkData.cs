/*
 * Builds the data that dashboard widgets send to the client, starting from saved widget settings.
 * The link data covers legend labels for accumulation charts, a chart item copied from a
 * proportion chart, distinct column values, aggregation prefixes, format cultures, link models and
 * date filter values in the server's display format. For URL links, GetControlLinkData passes the
 * link path to GetLinkParameterInfo, which finds each {{:...}} placeholder and maps it to a schema
 * column's unique name. SetCustomLegendForProportionChart uses GetAggregationText to rebuild
 * default legend names. UpdateServerDateTimeFormat writes the server date and time formats into
 * schema columns, while SetCurrentCultureStandardDateFormat rewrites selected filter values in
 * place. GetCustomCulture adds each culture name it creates to the shared FormatCultures
 * collection.
 */
namespace Syncfusion.DashboardService
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.ThriftHive.Base;
    using Syncfusion.DashboardService.Model;
    using Syncfusion.DashboardService.ResourceHandler;
    using Syncfusion.Server.Base.Encryption;
    
    /// <summary>
    /// Service providing dashboard data and schema
    /// </summary>
    public partial class DashboardDataProcessor : IDisposable
    {
        /// <summary>
        /// Method to get custom legends for proportion chart
        /// </summary>
        /// <param name="chartControl">chart instance</param>
        /// <param name="currentReport">current report</param>
        /// <param name="dataEngine">data engine instance</param>
        /// <returns>custom legend collection</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static List<object> SetCustomLegendForProportionChart(ChartItem chartControl, RelationalReport currentReport, RelationalEngine dataEngine)
        {
            // Stays empty when the chart is null, legends are hidden or the chart type is not an
            // accumulation chart, so callers always get a list back.
            var customLegendCollection = new List<object>();
            if (chartControl != null && chartControl.Properties.ShowLegends && DashboardDataProcessor.IsAccumulationChart(chartControl.Properties.ChartType))
            {
                foreach (var customLegend in chartControl.Properties.CustomLegends)
                {
                    // With no row elements, each legend stands for one measure column, so its
                    // default name can be rebuilt; with rows present, the saved custom names pass
                    // through unchanged.
                    if (currentReport.RowElements.Count == 0)
                    {
                        // Looks up the measure column whose unique name equals the legend's Name.
                        SchemaInfo columnInfo = currentReport.ColumnElements.FirstOrDefault(i => i.UniqueColumnName == customLegend.Name);
                        string customName = string.Empty;
                        // A saved name equal to the default "<SummaryType> of <Caption>" text
                        // counts as unedited. For example, "Average of Sales" is rebuilt as "Avg.
                        // Sales" through GetAggregationText, or as just "Sales" for Excel
                        // connections. Any other text was typed by the user and is kept.
                        if (columnInfo.SummaryType + " of " + columnInfo.Caption != customLegend.CustomName)
                        {
                            customName = customLegend.CustomName;
                        }
                        else
                        {
                            customName = DashboardDataProcessor.GetAggregationText(columnInfo, dataEngine.ConnectionType) + columnInfo.Caption;
                        }

                        // Anonymous objects keep only the three values the legend needs, in a form
                        // that can be serialized.
                        customLegendCollection.Add(new { Name = customLegend.Name, DisplayName = customLegend.DisplayName, CustomName = customName });
                    }
                    else
                    {
                        customLegendCollection.Add(new { Name = customLegend.Name, DisplayName = customLegend.DisplayName, CustomName = customLegend.CustomName });
                    }
                }
            }

            return customLegendCollection;
        }

        /// <summary>
        /// Method to set the chart Items
        /// </summary>
        /// <param name="proportionChartControl">The proportion chart control.</param>
        /// <returns>The chart item</returns>
        public static ChartItem SetChartItemProperties(ProportionChartItem proportionChartControl)
        {
            // Builds a plain ChartItem from the proportion chart so the chart code path can
            // process it, carrying over layout, data source, filter, link and action settings
            // property by property.
            var chartControl = new ChartItem();
            chartControl.Column = proportionChartControl.Column;
            chartControl.ColumnSpan = proportionChartControl.ColumnSpan;
            chartControl.DataSource = proportionChartControl.DataSource;
            chartControl.IsCrossDataSourceFilter = proportionChartControl.IsCrossDataSourceFilter;
            chartControl.IsMasterFilter = proportionChartControl.IsMasterFilter;
            chartControl.Label = proportionChartControl.Label;
            chartControl.Name = proportionChartControl.Name;
            chartControl.Position = proportionChartControl.Position;
            chartControl.Properties = proportionChartControl.Properties;
            chartControl.ReportName = proportionChartControl.ReportName;
            chartControl.Responsive = proportionChartControl.Responsive;
            chartControl.Row = proportionChartControl.Row;
            chartControl.RowSpan = proportionChartControl.RowSpan;
            chartControl.WidgetType = proportionChartControl.WidgetType;
            chartControl.IsLinked = proportionChartControl.IsLinked;
            chartControl.DashboardLinks = proportionChartControl.DashboardLinks;
            chartControl.ActionSettings = proportionChartControl.ActionSettings;
            // The new item keeps its own SelectedFilterValues list, which is emptied and then
            // filled with the source's entries in the same order.
            chartControl.SelectedFilterValues.Clear();
            foreach (SelectedFilterValue value in proportionChartControl.SelectedFilterValues)
            {
                chartControl.SelectedFilterValues.Add(value);
            }

            return chartControl;
        }

        /// <summary>
        /// To get the column list to check with drill down column
        /// </summary>
        /// <param name="resultTable">result table instance</param>
        /// <param name="calculatedColumnName">calculated column name</param>
        /// <returns>the list distinct values</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static List<object> GetDistinctValuesForBasicChart(DataTable resultTable, string calculatedColumnName)
        {
            // ToTable(true, name) keeps only the named column and drops duplicate rows, honoring
            // the DefaultView's current filter and sort. Each remaining value is then projected
            // into the list.
            return resultTable.DefaultView.ToTable(true, calculatedColumnName).AsEnumerable().Select(r => r.Field<object>(calculatedColumnName)).ToList();
        }
      
        /// <summary>
        /// Method to get the aggregation text for computed fields
        /// </summary>
        /// <param name="column">column detail instance</param>
        /// <param name="connectionType">connection type</param>
        /// <param name="shortMinMax">true for the card and gauge, which the designer words "Max. " and "Min. "</param>
        /// <returns>returns the aggregation text</returns>
        public static string GetAggregationText(SchemaInfo column, ConnectionProviderType connectionType, bool shortMinMax = false)
        {
            // Excel connections get no prefix, so labels show only the caption.
            if (connectionType == ConnectionProviderType.Excel)
            {
                return string.Empty;
            }
                
            // Plain columns get a prefix chosen by summary type. None and any type not listed fall
            // through to the empty string at the end.
            if (!column.IsAggregation)
            {
                switch (column.SummaryType)
                {
                    case SummaryType.Sum:
                        // The designer's chart legend prefixes (saved legends are compared with
                        // them), each ending with a space before the caption: "Sum of Sales".
                        return "Sum of ";
                    case SummaryType.StandardDeviation:
                        return "Std.dev. of ";
                    case SummaryType.Count:
                        return "Count of ";
                    case SummaryType.Average:
                        return "Avg. ";
                    case SummaryType.Max:
                        // shortMinMax picks the shorter "Max. " and "Min. " forms; otherwise the
                        // text is "Max of " or "Min of ".
                        return shortMinMax ? "Max. " : "Max of ";
                    case SummaryType.Min:
                        return shortMinMax ? "Min. " : "Min of ";
                    case SummaryType.Var:
                        return "Variation of ";
                    case SummaryType.DistinctCount:
                        return "Distinct Count of ";
                    case SummaryType.WeightedAverage:
                     return "Wgt.Avg. ";
                    case SummaryType.None:
                    default:
                        break;
                } 
            }
            else if (column.SummaryType != SummaryType.Custom)
            {
                // Aggregation columns share the "AGG of " prefix, except those with a Custom
                // summary type, which get an empty string.
                return "AGG of ";
            }

            return string.Empty;
        }
      
        /// <summary>
        /// To get the Custom Culture
        /// </summary>
        /// <param name="format">instance of DataValueFormat</param>
        /// <param name="properties">instance of MeasureCellFormat</param>
        /// <returns>the custom culture</returns>
        public static CultureInfo GetCustomCulture(DataValueFormat format, MeasureFormat properties)
        {
            CultureInfo customCulture = null;

            // A culture is built from the format properties only for Date or Numeric formats;
            // every other case, including null properties, falls back to the current culture.
            if (properties != null)
            {
                if (format == DataValueFormat.Date || format == DataValueFormat.Numeric)
                {
                    if (properties != null)
                    {
                        // CreateSpecificCulture throws for a culture name it does not recognise,
                        // so an invalid saved culture stops the call here.
                        customCulture = CultureInfo.CreateSpecificCulture(properties.Culture);

                        ////For avoiding multiple append
                        if (!DashboardDataProcessor.FormatCultures.Contains(customCulture.ToString()))
                        {
                            DashboardDataProcessor.FormatCultures.Add(customCulture.ToString());
                        }

                        return customCulture;
                    }
                }
            }

            return CultureInfo.CurrentCulture; 
        }

        /// <summary>
        /// Method to get the link data of the control
        /// </summary>
        /// <param name="isLinked">whether the control is linked</param>
        /// <param name="dashboardLink">The link details.</param>
        /// <param name="controlSchema">The schema information.</param>
        /// <returns>The DashboardLinkModel</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static DashboardLinkModel GetControlLinkData(bool isLinked, DashboardLink dashboardLink, List<SchemaInfo> controlSchema)
        {
            // Null is returned when the control is not linked or has no link, and also for URL
            // links handled in the else branch below.
            DashboardLinkModel linkData = null;
            if (dashboardLink != null && isLinked)
            {
                linkData = new DashboardLinkModel();
                if (!dashboardLink.IsReportLinked)
                {
                    linkData.LinkType = Model.LinkType.Url;
                    linkData.GridUrlType = dashboardLink.GridUrlType;
                    // Column-level URL links and links flagged with errors produce no model at
                    // all, rather than a partially filled one.
                    if (linkData.GridUrlType != UrlLinkType.Column && !dashboardLink.HasErrors)
                    {
                        // Only the stored Path has its backslashes doubled, so "a\b" becomes
                        // "a\\b". Parameter parsing below still reads the raw ReportUrlPath.
                        linkData.Path = dashboardLink.ReportUrlPath.Replace("\\", "\\\\");
                        linkData.ReportDisplayName = dashboardLink.ReportDisplayName;
                        linkData.ReportName = dashboardLink.ReportUniqueName;
                        linkData.InitializesColumnCollection(linkData.ColumnsCollection);
                        foreach (Model.LinkParameterInfo parameter in GetLinkParameterInfo(dashboardLink.ReportUrlPath, controlSchema, null))
                        {
                            // Matchtext keeps the braces, such as "{{:Sum(Sales)}}". Substring(3,
                            // length - 5) strips "{{:" and "}}", so Column becomes "Sum(Sales)"
                            // with any operator prefix still attached. UColumn is the unique name
                            // of the schema column the placeholder resolved to.
                            linkData.ColumnsCollection.Add(new ColumnMapModel() { Column = parameter.Matchtext.Substring(3, parameter.Matchtext.Length - 5), UColumn = parameter.UniqueColumnName });
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    // A Report link type maps to Report; every other serialized link type maps to
                    // Dashboard.
                    linkData.LinkType = dashboardLink.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.Report ? Model.LinkType.Report : Model.LinkType.Dashboard;
                    linkData.Path = dashboardLink.ReportUrlPath;
                    linkData.ReportDisplayName = dashboardLink.ReportDisplayName;
                    linkData.ReportName = dashboardLink.ReportUniqueName;
                    // True only when the path names a file that exists on this server's file
                    // system.
                    linkData.IsPhysicalPath = System.IO.File.Exists(dashboardLink.ReportUrlPath);
                    if (dashboardLink.MasterWidgetCollection != null && dashboardLink.MasterWidgetCollection.Count != 0)
                    {
                        // The linked-control collection is initialized in both branches, so
                        // consumers always receive a collection, even when there are no master
                        // widgets.
                        linkData.InitializesLinkedControl(linkData.LinkedControls);
                        foreach (MasterWidgetDetail widget in dashboardLink.MasterWidgetCollection)
                        {
                            var linkedControl = new LinkedDashboardControl(widget.TargetControlName);
                            foreach (BindingDetail binding in widget.BindingDetails)
                            {
                                // SourceColumn is upper-cased, trimmed and stripped of every
                                // space, so " Order Date " becomes "ORDERDATE"; comparisons
                                // against it must use the same normalization.
                                linkedControl.ColumnsCollection.Add(new ColumnMapModel() { Column = binding.TargetDetail.Caption, UColumn = binding.TargetDetail.UniqueColumnName, SourceColumn = binding.SourceDetail.UniqueColumnName.ToUpperInvariant().Trim().Replace(" ", string.Empty), SourceControl = binding.SourceDetail.ControlName });
                            }

                            linkData.LinkedControls.Add(linkedControl);
                        }
                    }
                    else
                    {
                        linkData.InitializesLinkedControl(linkData.LinkedControls);
                    }
                }
            }

            return linkData;
        }

        /// <summary>
        /// Method to get link information
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="controlSchemas">The schema information.</param>
        /// <param name="uniqueColumnName">The column name.</param>
        /// <returns>The link parameter information list</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static List<LinkParameterInfo> GetLinkParameterInfo(string text, List<SchemaInfo> controlSchemas, string uniqueColumnName)
        {
            // The lazy group makes "{{:A}} and {{:B}}" yield two matches instead of one spanning
            // both.
            string expressionPattern = @"{{:(.*?)}}";
            Regex expressionRegEx = new Regex(expressionPattern);
            // Each alternative is case-insensitive and anchored at the start of the placeholder
            // text, and needs an opening parenthesis after the operator name. The trailing lazy
            // group matches nothing, so a successful match value looks like "Sum(" or "year(", in
            // the placeholder's own casing.
            string operatorPattern = "((?i)^DistinctCount(\\(.*?))|((?i)^DCount(\\(.*?))|((?i)^Minimum(\\(.*?))|((?i)^Maximum(\\(.*?))|((?i)^Average(\\(.*?))|((?i)^StandardDeviation(\\(.*?))|((?i)^Variance(\\(.*?))|((?i)^WeightedAvg([\\(.*?)]))|((?i)^WeightedAverage([\\(.*?)]))|((?i)^StDev(\\(.*?))|((?i)^Var(\\(.*?))|((?i)^Sum(\\(.*?))|((?i)^Avg(\\(.*?))|((?i)^Count(\\(.*?))|((?i)^Year(\\(.*?))|((?i)^Time(\\(.*?))|((?i)^Date(\\(.*?))|((?i)^MonthYear(\\(.*?))|((?i)^Month(\\(.*?))|((?i)^DayMonthYear(\\(.*?))|((?i)^MonthDayYear(\\(.*?))|((?i)^QuarterYear(\\(.*?))|((?i)^Quarter(\\(.*?))|((?i)^DateHour(\\(.*?))|((?i)^DayOfWeek(\\(.*?))|((?i)^DayOfYear(\\(.*?))|((?i)^Hour(\\(.*?))|((?i)^Minute(\\(.*?))|((?i)^Second(\\(.*?))|((?i)^WeekOfMonth(\\(.*?))|((?i)^WeekOfYear(\\(.*?))|((?i)^Day(\\(.*?))|((?i)^WeekYear(\\(.*?))|((?i)^Default(\\(.*?))|((?i)^Max(\\(.*?))|((?i)^Min(\\(.*?))|((?i)^None(\\(.*?))";
            Regex operatorRegEx = new Regex(operatorPattern);

            string columnName = string.Empty;
            string formatType = string.Empty;

            bool hasOverridenDateTimeFormat = false;
            SchemaInfo linkParameter = null;
            SchemaInfo controlSchemaInfo = null;
            SummaryType measureType;
            DateTimeFormat dateFormat;
            List<SchemaInfo> schemaInfos = null;
            List<Model.LinkParameterInfo> returnLinkParameters = new List<Model.LinkParameterInfo>();

            Match match = expressionRegEx.Match(text);
            if (match.Success)
            {
                while (match.Success)
                {
                    // Each placeholder starts from a Sum summary type and no date format, and the
                    // override flag is also reset below, so one placeholder's operator does not
                    // carry into the next.
                    controlSchemaInfo = null;
                    measureType = SummaryType.Sum;
                    dateFormat = DateTimeFormat.None;
                    // Strips the "{{:" and "}}" delimiters, so "{{:Sum(Sales)}}" becomes
                    // "Sum(Sales)".
                    columnName = match.Value.Substring(3, match.Value.Length - 5);
                    Match matchOperator = operatorRegEx.Match(columnName);

                    hasOverridenDateTimeFormat = false;
                    if (matchOperator.Success)
                    {
                        // SetDateOrSummaryType fills both out values from the operator text. Its
                        // return value decides which property is used to choose between duplicate
                        // captions further down.
                        hasOverridenDateTimeFormat = SetDateOrSummaryType(out measureType, out dateFormat, matchOperator.Value);
                        // Because the operator is anchored at the start, this cuts it off.
                        // "Sum(Sales)" becomes "Sales)".
                        columnName = columnName.Substring(columnName.IndexOf(matchOperator.Value, StringComparison.Ordinal) + matchOperator.Value.Length);
                        if (columnName.Length != 0)
                        {
                            // formatType is the operator name without "(", here "Sum". Dropping
                            // the last character removes the closing parenthesis, leaving "Sales".
                            formatType = matchOperator.Value.Substring(0, matchOperator.Value.Length - 1);
                            columnName = columnName.Substring(0, columnName.Length - 1);
                        }
                    }

                    // A non-empty uniqueColumnName restricts candidates to that one column;
                    // otherwise any column with the caption qualifies.
                    if (!string.IsNullOrEmpty(uniqueColumnName))
                    {
                        schemaInfos = controlSchemas.Where(i => i.Caption == columnName && i.UniqueColumnName == uniqueColumnName).ToList();
                    }
                    else
                    {
                        schemaInfos = controlSchemas.Where(i => i.Caption == columnName).ToList();
                    }

                    // Several schema entries can share a caption, for example the same field
                    // summed and counted. Only then is one chosen, by summary type when the flag
                    // is set and by date format otherwise. With one candidate or none, the lookup
                    // below is used.
                    if (schemaInfos != null && schemaInfos.Count > 1)
                    {
                        if (hasOverridenDateTimeFormat)
                        {
                            controlSchemaInfo = schemaInfos.FirstOrDefault(i => i.SummaryType == measureType);
                        }
                        else
                        {
                            controlSchemaInfo = schemaInfos.FirstOrDefault(i => i.DateTimeFormat == dateFormat);
                        }
                    }

                    if (controlSchemaInfo != null)
                    {
                        returnLinkParameters.Add(new Model.LinkParameterInfo() { Matchtext = match.Value, UniqueColumnName = controlSchemaInfo.UniqueColumnName });
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(uniqueColumnName))
                        {
                            // Date-typed columns ("DateTime", "datetime", "date",
                            // "datetimeoffset") must also have a DateTimeFormat name equal to
                            // formatType. That comparison is case-sensitive, so "year(" and
                            // "Year(" can resolve differently. Other columns match on caption, and
                            // on unique name when one is given.
                            linkParameter = controlSchemas.FirstOrDefault(i => (i.DataType == "DateTime" || i.DataType == "datetime" || i.DataType == "date" || i.DataType == "datetimeoffset") ? i.DateTimeFormat.ToString() == formatType && i.UniqueColumnName == uniqueColumnName && i.Caption == columnName : i.Caption == columnName && i.UniqueColumnName == uniqueColumnName);
                        }
                        else
                        {
                            linkParameter = controlSchemas.FirstOrDefault(i => (i.DataType == "DateTime" || i.DataType == "datetime" || i.DataType == "date" || i.DataType == "datetimeoffset") ? i.DateTimeFormat.ToString() == formatType && i.Caption == columnName : i.Caption == columnName);
                        }

                        // Placeholders that match no column are skipped, so the result can hold
                        // fewer entries than there are placeholders, and none when the text has no
                        // placeholders.
                        if (linkParameter != null)
                        {
                            returnLinkParameters.Add(new Model.LinkParameterInfo() { Matchtext = match.Value, UniqueColumnName = linkParameter.UniqueColumnName });
                        }
                    }

                    // NextMatch resumes after the current placeholder, so every placeholder is
                    // visited once, left to right.
                    match = match.NextMatch();
                }
            }

            return returnLinkParameters;
        }

        /// <summary>
        /// To update the server datetime format
        /// </summary>
        /// <param name="schemaInfo">Schema Information</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public void UpdateServerDateTimeFormat(List<SchemaInfo> schemaInfo)
        {
            // Nothing changes when neither server format is set.
            if (!string.IsNullOrEmpty(ServerDateFormat) || !string.IsNullOrEmpty(ServerTimeFormat))
            {
                foreach (SchemaInfo column in schemaInfo)
                {
                    // Columns already carrying a custom date format are skipped. Setting the flag
                    // below means a repeated call leaves updated columns alone.
                    if (!column.IsCustomDateApplied)
                    {
                        // Default columns get the date and the time; AutoFormat columns get the
                        // date only, and only when a server date format exists. With "dd/MM/yyyy"
                        // and "HH:mm", a Default column gets "dd/MM/yyyy HH:mm" and an AutoFormat
                        // column gets "dd/MM/yyyy".
                        if (column.DateTimeFormat == DateTimeFormat.Default || (column.DateTimeFormat == DateTimeFormat.AutoFormat && !string.IsNullOrEmpty(ServerDateFormat)))
                        {
                            // Columns without advanced settings are neither changed nor flagged.
                            if (column.AdvancedDateTimeFormatSettings != null)
                            {
                                column.IsCustomDateApplied = true;
                                string customDateFormat = column.DateTimeFormat == DateTimeFormat.Default ? ServerDateFormat + " " + ServerTimeFormat : ServerDateFormat;
                                // A new display format object replaces any existing one, and the
                                // matching long-date or long-date-long-time mode is set with it.
                                column.AdvancedDateTimeFormatSettings.DisplayFormat = new CustomDateTimeDisplayFormat() { CustomizeDisplayFormat = customDateFormat };
                                if (column.DateTimeFormat == DateTimeFormat.Default)
                                {
                                    column.AdvancedDateTimeFormatSettings.DisplayFormat.DateTimeDisplayFormats = DateTimeCustomDisplayFormat.long_date_long_time;
                                    column.AdvancedDateTimeFormatSettings.ModeType = CustomDateTimeDisplayMode.CustomLongDateLongTime;
                                }
                                else
                                {
                                    column.AdvancedDateTimeFormatSettings.DisplayFormat.DateDisplayFormats = DateCustomDisplayFormat.long_date;
                                    column.AdvancedDateTimeFormatSettings.ModeType = CustomDateTimeDisplayMode.CustomLongDate;
                                }
                            }
                        }
                    }
                }
            }
        }
      
        /// <summary>
        /// To set current culture for standard date type of slicer
        /// </summary>
        /// <param name="selectedValues">selected values</param>
        /// <param name="ServerDateFormat">server date format</param>
        /// <param name="ServerTimeFormat">server time format</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static void SetCurrentCultureStandardDateFormat(List<SelectedFilterValue> selectedValues, string ServerDateFormat, string ServerTimeFormat)
        {
            if (selectedValues != null)
            {
                // The first pass runs only when at least one selected value is flagged as a
                // standard date.
                if ((from i in selectedValues where i.IsStdDateTime select i).Any())
                {
                    for (int value = 0; value < selectedValues.Count; value++)
                    {
                        if (selectedValues[value].DateFilterInfo != null && selectedValues[value].DateFilterInfo.DateFilterList != null && selectedValues[value].IsStdDateTime)
                        {
                            for (int index = 0; index < selectedValues[value].DateFilterInfo.DateFilterList.Count; index++)
                            {
                                // The target pattern is the server date plus time when both are
                                // set, then the server date alone, then the current culture's
                                // short date pattern. A time format given without a date format is
                                // ignored here.
                                string target = !string.IsNullOrEmpty(ServerDateFormat) && !string.IsNullOrEmpty(ServerTimeFormat) ? ServerDateFormat + " " + ServerTimeFormat :
                   !string.IsNullOrEmpty(ServerDateFormat) ? ServerDateFormat :
                                                             
                                                                CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

                                string source = "yyyy-MM-dd HH:mm:ss";
                                // RangeNavigator values are parsed and written back in the same
                                // ISO pattern with milliseconds and "Z". A value in any other
                                // shape makes ParseExact throw.
                                if (selectedValues[value].ReportName.Contains("RangeNavigator"))
                                {
                                    selectedValues[value].DateFilterInfo.DateFilterList[index] = DateTime.ParseExact(selectedValues[value].DateFilterInfo.DateFilterList[index], "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
                                }
                                else if (selectedValues[value].DateFilterInfo.DateFilterList[index] != "(Null)" && selectedValues[value].DateFilterInfo.DateFilterList[index] != "(Blanks)")
                                {
                                    selectedValues[value].DateFilterInfo.DateFilterList[index] = DateTime.ParseExact(selectedValues[value].DateFilterInfo.DateFilterList[index], source, CultureInfo.InvariantCulture, DateTimeStyles.None).ToString(target, CultureInfo.InvariantCulture);
                                }

                                // Clearing the flag keeps a later call from converting
                                // already-formatted values again. It is cleared only when the list
                                // has at least one entry.
                                selectedValues[value].IsStdDateTime = false;
                            }
                        }
                    }
                }
            }

            // DatePicker handling looks only at the first selected value and needs its ReportName
            // to contain "DatePicker".
            if (selectedValues != null && selectedValues.Count > 0 && selectedValues[0].ReportName != null && selectedValues[0].ReportName.Contains("DatePicker"))
            {
                // The condition holds for a CustomCalendar format, or for a DateRange that holds
                // exactly two values, start and end.
                if (((selectedValues[0].DateFilterInfo.DateFormat != DateTimeFormat.DateRange) && selectedValues[0].DateFilterInfo.DateFormat == DateTimeFormat.CustomCalendar) ||
                    ((selectedValues[0].DateFilterInfo.DateFormat == DateTimeFormat.DateRange) && selectedValues[0].DateFilterInfo.DateFilterList.Count == 2))
                {
                    string sourceFormat = "yyyy-MM-dd HH:mm:ss";
                    // Only the date pattern is used here, so the time part is dropped unless the
                    // chosen pattern itself contains one.
                    string targetFormat = !string.IsNullOrEmpty(ServerDateFormat) ? ServerDateFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

                    for (int index = 0; index < selectedValues[0].DateFilterInfo.DateFilterList.Count; index++)
                    {
                        selectedValues[0].DateFilterInfo.DateFilterList[index] = DateTime.ParseExact(selectedValues[0].DateFilterInfo.DateFilterList[index], sourceFormat, CultureInfo.InvariantCulture).ToString(targetFormat, CultureInfo.InvariantCulture);
                    }
                }
            }

            // This pass needs both server formats and a non-empty list.
            if (!string.IsNullOrEmpty(ServerDateFormat) && !string.IsNullOrEmpty(ServerTimeFormat) && selectedValues != null && selectedValues.Count > 0)
            {
                for (int index = 0; index < selectedValues.Count; index++)
                {
                    if (selectedValues[index].DateFilterInfo != null && selectedValues[index].IsStdDateTime && selectedValues[index].DateFilterInfo.DateFormat == DateTimeFormat.AutoFormat)
                    {
                        // Values may be in "yyyyMMdd" form or in the current culture's short date
                        // pattern, parsed with the invariant culture. Either way they are written
                        // back as "yyyyMMdd".
                        string[] sourceFormat = new string[] { "yyyyMMdd", CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern };
                        for (int filterIndex = 0; filterIndex < selectedValues[index].DateFilterInfo.DateFilterList.Count; filterIndex++)
                        {
                            selectedValues[index].DateFilterInfo.DateFilterList[filterIndex] = DateTime.ParseExact(selectedValues[index].DateFilterInfo.DateFilterList[filterIndex], sourceFormat, CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To check the column to configure link
        /// </summary>
        /// <param name="column">The column schema</param>
        /// <param name="linkDetails">The link details</param>
        /// <param name="controlName"> The control name</param>
        /// <returns>boolean hold to configure link or not</returns>
        public static bool CheckLinkPossibility(SchemaInfo column, DashboardLink linkDetails, string controlName)
        {
            // For report and dashboard links, the column is linkable when any binding's source
            // column and source control both match this column and control.
            if (linkDetails.IsReportLinked)
            {
                foreach (MasterWidgetDetail item in linkDetails.MasterWidgetCollection)
                {
                    foreach (BindingDetail binding in item.BindingDetails)
                    {
                        if (binding.SourceDetail.UniqueColumnName == column.UniqueColumnName && binding.SourceDetail.ControlName == controlName)
                        {
                            return true;
                        }
                    }
                }
            }
            else if (linkDetails.GridUrlType == UrlLinkType.Column)
            {
                foreach (GridColumnUrlDetails gridUrl in linkDetails.ColumnUrlDetailsList)
                {
                    // The URL entry must belong to this column, have a non-empty link and carry no
                    // errors.
                    if (column.UniqueColumnName == gridUrl.UniqueColumnName && gridUrl.UrlLink != null && gridUrl.UrlLink.Length != 0 && !gridUrl.HasErrors)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
