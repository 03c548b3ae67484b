/*
 * Builds the text for chart data labels, fetches the filtered data behind dashboard widgets, and
 * works out which click actions a widget offers. ApplyChartDataLabel formats one y value,
 * optionally with its x argument and its share of a total, and stores the unit text in
 * YAxisLabelFormat as it goes. ApplyFilterServerMode gathers filter columns and schemas for a
 * named report and picks a fetch path. The paths are grid, control virtual settings, pivot virtual
 * loading, virtual scrolling or a plain query, and the result is kept in the filterDataView field.
 * FillDataForGrid is the grid path and also updates the shared VirtualScrollingSettings.
 * SetActionSettingValue walks the current DashboardItem's action settings and passes those needing
 * defaults to SetActionSettingDefaultValue, which rewrites them in place and calls
 * GetActionCollection when several actions apply.
 */
namespace Syncfusion.DashboardService
{
    #region Using namespaces

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;

    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Widgets;
    using Syncfusion.DashboardService.Model;
    using Action = Syncfusion.Dashboard.Base.Serialization.Widgets.Action;
    #endregion
    /// <summary>
    /// Main class for dashboard data processing
    /// </summary>
    public partial class DashboardDataProcessor : IDisposable
    {
        /// <summary>
        /// Get or set cultures for apply format
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification = "Reviewed")]
        public static List<string> FormatCultures = new List<string>();

        /// <summary>
        /// Apply chart datalabel
        /// </summary>
        /// <param name="x">x value of the chart series</param>
        /// <param name="y">y value of the chart series</param>
        /// <param name="datalabel">datalabel value</param>
        /// <param name="total">total value</param>
        /// <param name="columns">columns collection</param>
        /// <param name="truePercent">truepercent value</param>
        /// <param name="valueSchema">Datavalueschema for applying format</param>
        /// <returns>Returns formated value to be shown in datalabel</returns>
        private string ApplyChartDataLabel(object x, object y, string datalabel, object total, List<FormatSettings> columns, bool truePercent, SchemaInfo valueSchema = null)
        {
            // Builds one label from y, plus x and total for some label kinds, according to
            // datalabel. Each case that calls ApplyFormatUnit overwrites YAxisLabelFormat with its
            // unit text and appends that field to the label, so other members reading it see the
            // unit of the last label built.
            string value = string.Empty;
            double number;

            // For DBNull Check
            bool emptyTotalValue = total is DBNull ? true : false;
            // In the percentage cases a DBNull total is replaced by 1, so the share becomes y
            // times 100.
            MeasureFormat prop = null;
            // Index 1 of columns supplies y's format and must exist. When it has no format, a
            // default of two decimals and Auto unit is written back into that caller-owned
            // FormatSettings. From here on columns[1].FormatProp is non-null for the rest of the
            // method and for later calls with the same list.
            if (columns[1].FormatProp == null)
            {
                prop = new MeasureFormat();
                prop.DecimalPoints = 2;
                prop.Unit = NumberFormat.Auto;
                columns[1].FormatProp = prop;
            }

            DataValueFormat formattype;
            // A supplied valueSchema replaces both the format type and the properties. The Value
            // and Percentage cases and the percent rounding use these, while the cases that
            // combine the value with the argument or a percentage format the number from
            // columns[1] itself.
            if (valueSchema != null)
            {
                formattype = valueSchema.Format;
                prop = valueSchema.FormatProperties;
            }
            else
            {
                formattype = columns[1].FormatType;
                prop = columns[1].FormatProp;
            }

            // datalabel is matched by exact, case-sensitive text; any other name, null included,
            // falls to the default case, which prints only the formatted value.
            switch (datalabel)
            {
                case "Value":
                    {
                        // ApplyFormatUnit returns the scaled number and its unit text; the unit is
                        // kept in YAxisLabelFormat and appended after the digits.
                        FormattedValue formattedValue = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), prop, false);
                        number = formattedValue.Value;
                        this.YAxisLabelFormat = formattedValue.Format;
                        if (formattype == DataValueFormat.Currency || formattype == DataValueFormat.Number)
                        {
                            // Negative currency or number values whose NegativeValueFormat is not
                            // Normal take a separate path: the digits come from the absolute value
                            // and the sign is shown as brackets or a trailing minus.
                            if (number < 0)
                            {
                                if (prop.NegativeValueFormat != NegativeValueFormat.Normal)
                                {
                                    number = Math.Abs(number);
                                    value = number.ToString(GetStringFormat(formattype, prop), CultureInfo.CreateSpecificCulture(this.multiCurrency));
                                    // AdjustZeros runs only under Auto unit, and the unit text is
                                    // appended afterwards, so the separator swaps below also cover
                                    // it.
                                    value = ((prop.Unit == NumberFormat.Auto) ? AdjustZeros(value, prop.DecimalSeparator.AliasValue) : value) + this.YAxisLabelFormat;
                                    // The culture's decimal and group separators are replaced by
                                    // the aliases set on the format, decimal first, then group.
                                    value = value.Replace(prop.DecimalSeparator.CurrentValue, prop.DecimalSeparator.AliasValue);
                                    value = value.Replace(prop.GroupSeparator.CurrentValue, prop.GroupSeparator.AliasValue);
                                    switch (prop.NegativeValueFormat)
                                    {
                                        // For example, formatted text "12.5" becomes "(12.5)" with
                                        // Brackets and "12.5-" with Negative; any other enum value
                                        // leaves the text without a sign.
                                        case NegativeValueFormat.Brackets:
                                            value = "(" + value + ")";
                                            break;
                                        case NegativeValueFormat.Negative:
                                            value = value + "-";
                                            break;
                                    }

                                    // Prefix and suffix wrap outside the sign, so a "$" prefix on
                                    // "(12.5)" gives "$(12.5)".
                                    value = prop.Prefix + value + prop.Suffix;
                                    // This break leaves the whole switch, so the negative label is
                                    // returned as built here and the general formatting below is
                                    // skipped.
                                    break;
                                }
                            }
                        }

                        // Positive values, negatives with Normal format, and all other format
                        // types are formatted here with the culture named by multiCurrency.
                        value = number.ToString(GetStringFormat(formattype, prop), CultureInfo.CreateSpecificCulture(this.multiCurrency));
                        // AdjustZeros applies only to currency or number formats with Auto unit.
                        value = (formattype == DataValueFormat.Currency || formattype == DataValueFormat.Number) && prop.Unit == NumberFormat.Auto ? AdjustZeros(value, prop.DecimalSeparator.AliasValue) : value;
                        value += this.YAxisLabelFormat;
                        value = value.Replace(prop.DecimalSeparator.CurrentValue, prop.DecimalSeparator.AliasValue);
                        value = value.Replace(prop.GroupSeparator.CurrentValue, prop.GroupSeparator.AliasValue);
                        value = prop.Prefix + value + prop.Suffix;
                    }

                    break;
                case "Percentage":
                    // A true percentage is y's share of total, rounded to the format's decimal
                    // points; a DBNull total or a boxed double zero is replaced by 1. For example
                    // y = 30 and total = 120 give 25, shown as "25%". The text gets no prefix,
                    // suffix or separator aliases, and concatenation turns the double into text
                    // with the current thread culture.
                    if (truePercent)
                    {
                        var newTotal = emptyTotalValue || total.Equals(0d) ?
                                       1d :
                                       Convert.ToDouble(total, CultureInfo.InvariantCulture);
                        value = (Math.Round((Convert.ToDouble(y, CultureInfo.InvariantCulture) / newTotal) * 100, prop.DecimalPoints)) + "%";
                    }
                    else
                    {
                        // Without truePercent the label is the formatted value and its unit,
                        // without the negative handling, separator aliases, prefix and suffix of
                        // the Value case.
                        FormattedValue formattedValue = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), prop, false);
                        number = formattedValue.Value;
                        this.YAxisLabelFormat = formattedValue.Format;
                        value = number.ToString(GetStringFormat(formattype, prop), CultureInfo.CreateSpecificCulture(this.multiCurrency)) + this.YAxisLabelFormat;
                    }

                    break;
                case "ValueandArguement":
                    {
                        if (columns[1].FormatProp == null)
                        {
                            FormattedValue formattedValue = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), prop, false);
                            number = formattedValue.Value;
                            this.YAxisLabelFormat = formattedValue.Format;
                        }
                        else
                        {
                            // This branch formats with columns[1].FormatProp, which differs from
                            // prop when valueSchema was passed.
                            FormattedValue formattedValue = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), columns[1].FormatProp, false);
                            number = formattedValue.Value;
                            this.YAxisLabelFormat = formattedValue.Format;
                        }

                        // Label layout is XLabel, x, XAxisLabelFormat, " : ", then the value and
                        // its unit; with empty label parts, x = "Jan" and number text "12.00", it
                        // reads "Jan : 12.00".
                        value = this.XLabel + x + this.XAxisLabelFormat + " : " + number.ToString(GetStringFormat(columns[1].FormatType, columns[1].FormatProp ?? prop), CultureInfo.CreateSpecificCulture(this.multiCurrency)) + this.YAxisLabelFormat;
                        // Under Auto unit every occurrence of the alias decimal separator followed
                        // by "00" is removed from the whole label, including any inside the x
                        // text. With alias "." the label "Jan : 12.00" becomes "Jan : 12". The
                        // separator is read from prop while the check reads columns[1].
                        if (columns[1].FormatProp.Unit == NumberFormat.Auto)
                        {
                            value = value.Replace(prop.DecimalSeparator.AliasValue + "00", string.Empty);
                        }
                    }

                    break;
                case "ValueAndPercentage":
                    {
                        // Only a DBNull total is replaced by 1 here; a zero total is used as is,
                        // and double division then yields infinity or NaN rather than an
                        // exception.
                        var newTotal = emptyTotalValue ?
                                       1d :
                                       Convert.ToDouble(total, CultureInfo.InvariantCulture);
                        double percent;
                        // Rounded to prop.DecimalPoints, unlike the two argument-based cases
                        // below, which round to 2 places. For example y = 30 and total = 120 add
                        // "(25%)" after the value.
                        percent = Math.Round((Convert.ToDouble(y, CultureInfo.InvariantCulture) / newTotal) * 100, prop.DecimalPoints);
                        if (columns[1].FormatProp == null)
                        {
                            FormattedValue formattedValue = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), prop, false);
                            number = formattedValue.Value;
                            this.YAxisLabelFormat = formattedValue.Format;
                        }
                        else
                        {
                            FormattedValue formattedValue = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), columns[1].FormatProp, false);
                            number = formattedValue.Value;
                            this.YAxisLabelFormat = formattedValue.Format;
                        }

                        // The result is the value text, its unit, then the percentage in brackets
                        // with no space, such as "12.50(25%)" when the unit text is empty.
                        value = string.Format(CultureInfo.InvariantCulture, number.ToString(GetStringFormat(columns[1].FormatType, columns[1].FormatProp ?? prop), CultureInfo.CreateSpecificCulture(this.multiCurrency)) + this.YAxisLabelFormat + "(" + percent + "%)");
                        if (columns[1].FormatProp.Unit == NumberFormat.Auto)
                        {
                            // The decimal alias set on the format followed by "00" is removed.
                            value = value.Replace(columns[1].FormatProp.DecimalSeparator.AliasValue + "00", string.Empty);
                        }
                    }

                    break;
                case "ValueArguementPercent":
                    {
                        var newTotal = emptyTotalValue ?
                                       1d :
                                       Convert.ToDouble(total, CultureInfo.InvariantCulture);
                        double percent;
                        // The percent here has two decimal places whatever the format says; y = 1
                        // and total = 3 give 33.33.
                        percent = Math.Round((Convert.ToDouble(y, CultureInfo.InvariantCulture) / newTotal) * 100, 2);

                        if (columns[1].FormatProp == null)
                        {
                            FormattedValue formattedValue = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), prop, false);
                            number = formattedValue.Value;
                            this.YAxisLabelFormat = formattedValue.Format;
                        }
                        else
                        {
                            FormattedValue formattedValue = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), columns[1].FormatProp, false);
                            number = formattedValue.Value;
                            this.YAxisLabelFormat = formattedValue.Format;
                        }

                        // Joins the argument label, the value and the percentage; with empty label
                        // parts this gives "Jan : 12.50(25%)".
                        value = this.XLabel + x + this.XAxisLabelFormat + " : " + number.ToString(GetStringFormat(columns[1].FormatType, columns[1].FormatProp ?? prop), CultureInfo.CreateSpecificCulture(this.multiCurrency)) + this.YAxisLabelFormat + "(" + percent + "%)";
                        if (columns[1].FormatProp.Unit == NumberFormat.Auto)
                        {
                            value = value.Replace(columns[1].FormatProp.DecimalSeparator.AliasValue + "00", string.Empty);
                        }
                    }

                    break;

                case "ArgumentAndPercentage":
                    {
                        var newTotal = emptyTotalValue ?
                                       1d :
                                       Convert.ToDouble(total, CultureInfo.InvariantCulture);
                        // Argument and percentage only. No value formatting happens, so
                        // YAxisLabelFormat keeps whatever an earlier call stored. With y = 1 and
                        // total = 3 the label ends in " : 33.33%".
                        double percent = Math.Round((Convert.ToDouble(y, CultureInfo.InvariantCulture) / newTotal) * 100, 2);
                        value = this.XLabel + x + this.XAxisLabelFormat + " : " + percent + "%";
                    }

                    break;
                default:
                    {
                        // Any other datalabel shows just the formatted value and its unit text,
                        // with no prefix, suffix or separator aliases.
                        if (columns[1].FormatProp == null)
                        {
                            FormattedValue formattedValue = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), prop, false);
                            number = formattedValue.Value;
                            this.YAxisLabelFormat = formattedValue.Format;
                        }
                        else
                        {
                            FormattedValue formattedValue = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), columns[1].FormatProp, false);
                            number = formattedValue.Value;
                            this.YAxisLabelFormat = formattedValue.Format;
                        }

                        value = number.ToString(GetStringFormat(columns[1].FormatType, columns[1].FormatProp ?? prop), CultureInfo.CreateSpecificCulture(this.multiCurrency)) + this.YAxisLabelFormat;
                    }

                    break;
            }

            return value;
        }

        /// <summary>
        /// Fill data for grid
        /// </summary>
        /// <param name="dashboardItem">dashboardItem value</param>
        /// <param name="engine">Relational Engine object</param>
        /// <param name="filterColumns">Filter Columns</param>
        /// <param name="schemas">Schema information</param>
        /// <param name="username">User name</param>
        /// <param name="report">Report value</param>
        /// <returns>Returns grid data table</returns>
        private DataTable FillDataForGrid(DashboardItem dashboardItem, RelationalEngine engine, List<FilterColumn> filterColumns, List<SchemaInfo> schemas, string username, RelationalReport report)
        {
            // Under UseCurrentUser credentials the impersonated user name is looked up by data
            // source name; with no mapping it is set to null, replacing any earlier value on the
            // same engine.
            if (engine.PublishSettings.CredentialRetrievalType == CredentialRetrievalType.UseCurrentUser)
            {
                engine.PublishSettings.ImpersonateUserName = this.ImpersonationMapping.ContainsKey(engine.DataSourceName) ? this.ImpersonationMapping[engine.DataSourceName] : null;
            }

            if (IsUpdateDashboard)
            {
                foreach (var s in schemas)
                {
                    // Either branch of the conditional leaves the property null, so on a dashboard
                    // update every schema's grid filter info is cleared before data is fetched.
                    s.GridAllowFilterInfo = s.GridAllowFilterInfo == null ? s.GridAllowFilterInfo : null;
                }
            }

            int recordsCount = 0;
            // The record count is queried only for paged grids when the request does not come from
            // virtual scrolling; otherwise recordsCount stays 0. The cast requires the item to be
            // a GridItem.
            if ((dashboardItem as GridItem).Properties.AllowPaging && !VirtualScrollingSettings.IsFromVirtualScrolling)
            {
                recordsCount = Convert.ToInt32((object)engine.GetCountFromMainSource(report, schemas, filterColumns), CultureInfo.InvariantCulture);
            }

            GetMaxandMinValues(engine, filterColumns, schemas, username, report, VirtualScrollingSettings);
            var dataTable = new DataTable { Locale = CultureInfo.InvariantCulture };
            if (VirtualScrollingSettings.IsVirtualScrolling)
            {
                // TotalCount takes the count above. When the call is not from virtual scrolling
                // and the count is 50 or less, virtual scrolling is switched off for later
                // requests, yet this call still fetches the Start to End range. For example, a
                // grid with paging off gets count 0 and so has virtual scrolling switched off.
                VirtualScrollingSettings.TotalCount = recordsCount;
                if (!VirtualScrollingSettings.IsFromVirtualScrolling && VirtualScrollingSettings.TotalCount <= 50)
                {
                    VirtualScrollingSettings.IsVirtualScrolling = false;
                }

                dataTable = engine.GetDataFromMainSource(report, schemas, filterColumns, VirtualScrollingSettings.Start, VirtualScrollingSettings.End);
            }
            else
            {
                // Without virtual scrolling the whole filtered result is loaded.
                dataTable = engine.GetDataFromMainSource(report, schemas, filterColumns);
            }

            return dataTable;
        }

        /// <summary>
        /// Apply server mode filter 
        /// </summary>
        /// <param name="engine">Relational Engine object</param>
        /// <param name="reportName">Report name</param>
        /// <param name="drilled">Whether is drilled</param>
        /// <param name="useDefaultProperties">Whether use default properties</param>
        /// <param name="isParamsColumn">Whether is params column</param>
        /// <param name="paramsSchema">Schema for params query</param>
        /// <param name="isDefault">Whether it contains Default Values</param>
        /// <returns>Returns filter data value</returns>
        private DataView ApplyFilterServerMode(RelationalEngine engine, string reportName, bool drilled, ref bool useDefaultProperties, bool isParamsColumn, List<SchemaInfo> paramsSchema = null, bool isDefault = false)
        {
            // Filter columns are computed first even when isDefault then replaces them with an
            // empty list, so a default load applies no filters.
            List<FilterColumn> filterColumns = this.GetFilterColumnsRevamp(engine, reportName, drilled, isParamsColumn);

            if (isDefault == true)
            {
                filterColumns = new List<FilterColumn> { };
            }

            if (engine.PublishSettings.CredentialRetrievalType == CredentialRetrievalType.UseCurrentUser)
            {
                engine.PublishSettings.ImpersonateUserName = this.ImpersonationMapping.ContainsKey(engine.DataSourceName) ? this.ImpersonationMapping[engine.DataSourceName] : null;
            }

            RelationalReport report = XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(reportName);
            // Without paramsSchema the schemas are the report's column, row, calculation and KPI
            // elements with duplicates dropped. With it, the caller's own list is used, so the
            // additions and removals below change that list.
            List<SchemaInfo> schemas = paramsSchema == null ? report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).Concat(report.KpiElements).Distinct().ToList() : paramsSchema;

            if (!isParamsColumn)
            {
                // Custom widget elements are appended with no duplicate check, and only for
                // requests that are not for params columns.
                report.CustomWidgetElements.ForEach(axisItem =>
                {
                    foreach (SchemaInfo x in axisItem.CustomElements)
                    {
                        schemas.Add(x);
                    }
                });
            }

            if (!string.IsNullOrEmpty(reportName) && this.DashboardItem != null && this.DashboardItem.WidgetType == ItemType.Map)
            {
                // Map widgets drop the first Shape-axis schema before querying; when there is
                // none, removing null leaves the list unchanged.
                schemas.Remove(schemas.FirstOrDefault(i => i.AxisType == AxisType.Shape));
            }

            if (!string.IsNullOrEmpty(reportName) && this.DashboardItem != null)
            {
                // Cartesian and polar charts adjust the report's filter columns before the query.
                if (this.DashboardItem.WidgetType == ItemType.CartesianChart || this.DashboardItem.WidgetType == ItemType.PolarChart)
                {
                    SetFilterColumnsForChart(report, this.DashboardItem);
                }
            }

            // Passed to the grid and virtual-settings fetches; null when the data source has no
            // impersonation mapping.
            string username = this.ImpersonationMapping.ContainsKey(engine.DataSourceName) ? this.ImpersonationMapping[engine.DataSourceName] : null;
            DataTable dataTable;
            // The fetch path is chosen in order: report names whose text before the first
            // underscore is "Grid", then names with control virtual settings, then names with
            // pivot virtual loading filters, then virtual scrolling for non-params requests, then
            // a plain query. For example "Grid_1" takes the grid path even if it also has virtual
            // settings.
            if (reportName.Split('_')[0] == "Grid")
            {
                dataTable = this.FillDataForGrid(this.DashboardItem, engine, filterColumns, schemas, username, report);
            }
            else
                if (ControlVirtualSettingsValue.Keys.Any(key => key == reportName))
            {
                dataTable = ControlVirtualSettings(engine, report, filterColumns, schemas, username);
            }
            else
                    if (PivotVirtualLoadingSettings.Keys.Any(key => key == reportName))
            {
                // Pivot virtual loading filters are appended to the list in use, which is the one
                // built above or the empty default list.
                foreach (FilterColumn filterColumn in PivotVirtualLoadingSettings[reportName])
                {
                    filterColumns.Add(filterColumn);
                }

                dataTable = engine.GetDataFromMainSource(report, schemas, filterColumns);
            }
            else if (!isParamsColumn && VirtualScrollingSettings.IsVirtualScrolling)
            {
                dataTable = ControlVirtualSettings(engine, report, filterColumns, schemas, username);
            }
            else
            {
                dataTable = engine.GetDataFromMainSource(report, schemas, filterColumns);
            }

            // The view is stored in the filterDataView field with no row filter.
            this.filterDataView = new DataView(dataTable);
            this.filterDataView.RowFilter = string.Empty;
            // With useDefaultProperties the stored view itself is returned. Otherwise ToTable
            // copies the rows into a new table and that table's default view is returned, so
            // changes to it do not reach filterDataView. The ref flag is only read here.
            if (useDefaultProperties)
            {
                return this.filterDataView;
            }
            else
            {
                return this.filterDataView.ToTable().DefaultView;
            }
        }

        /// <summary>
        /// Update unique column name for crossdata
        /// </summary>
        /// <param name="masterFilterCases">Master filter collection</param>
        /// <param name="currentSchema">Current schema info</param>
        /// <param name="dataSourceName">Data source name</param>
        /// <param name="originalControlSchema">Original schema info</param>
        private static void UpdateUniqueColumnNameForCrossData(List<FilterShell> masterFilterCases, SchemaInfo currentSchema, string dataSourceName, List<SchemaInfo> originalControlSchema)
        {
            // When the schema comes from a different data source than the widget's, each master
            // filter that targets its data source and caption maps it to the original control
            // schema whose caption matches the filter's source column. The unique column name is
            // copied, and the column type only when the current schema is a Measure. When several
            // filters match, the last one with a found schema wins.
            if (dataSourceName != currentSchema.DataSourceName)
            {
                foreach (FilterShell filter in masterFilterCases)
                {
                    if (filter.TargetDataSource == currentSchema.DataSourceName && filter.TargetColumn.Caption == currentSchema.Caption)
                    {
                        SchemaInfo masterSchema = originalControlSchema.FirstOrDefault(i => i.Caption == filter.SourceColumn.Caption);
                        if (masterSchema != null)
                        {
                            currentSchema.UniqueColumnName = masterSchema.UniqueColumnName;
                            currentSchema.CustomColumnType = currentSchema.CustomColumnType == FieldType.Measure ? masterSchema.CustomColumnType : currentSchema.CustomColumnType;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets filter panel item index for the normal widget
        /// </summary>
        /// <param name="widgetName">widget name</param>
        /// <returns>index value</returns>
        internal int GetFilterPanelItemIndex(string widgetName)
        {
            // Returns the position of the first filter panel item whose report name equals
            // widgetName. A missing panel, missing items or no match also give 0, the same as a
            // match at the first position. Every item is cast to DashboardItem.
            if (this.XmlDashboardsPackageObject.CurrentDashboard.FilterPanel != null && this.XmlDashboardsPackageObject.CurrentDashboard.FilterPanel.FilterItems != null)
            {
                for (int index = 0; index < this.XmlDashboardsPackageObject.CurrentDashboard.FilterPanel.FilterItems.Count; index++)
                {
                    if (((DashboardItem)this.XmlDashboardsPackageObject.CurrentDashboard.FilterPanel.FilterItems[index]).ReportName == widgetName)
                    {
                        return index;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Gets the ActionCollection by comparing with the misc cases
        /// </summary>
        /// <param name="isMasterFilter">Whether is master filter</param>
        /// <param name="isLinked">Whether is linked</param>
        /// <param name="isDrillDown">Whether is drilldown</param>
        /// <returns>Returns action collection</returns>
        private List<Action> GetActionCollection(bool isMasterFilter, bool isLinked, bool isDrillDown)
        {
            // Actions are added in fixed order MasterFilter, LinkedtoParent, Drilldown; with all
            // flags false the list is empty.
            List<Action> autoApplyActionCollection = new List<Action>();
            if (isMasterFilter)
            {
                autoApplyActionCollection.Add(Dashboard.Base.Serialization.Widgets.Action.MasterFilter);
            }

            if (isLinked)
            {
                autoApplyActionCollection.Add(Dashboard.Base.Serialization.Widgets.Action.LinkedtoParent);
            }

            if (isDrillDown)
            {
                autoApplyActionCollection.Add(Dashboard.Base.Serialization.Widgets.Action.Drilldown);
            }

            return autoApplyActionCollection;
        }

        /// <summary>
        /// Set action setting value
        /// </summary>
        /// <param name="isDrillDown">Whether is drilldown</param>
        /// <returns>Returns action setting info list</returns>
        internal List<ActionSetting> SetActionSettingValue(bool isDrillDown = false)
        {
            // Each stored setting either gets default actions, is kept as is, or is dropped.
            // Settings passed to SetActionSettingDefaultValue are the DashboardItem's own objects
            // and are changed in place.
            List<ActionSetting> actionSettings = new List<ActionSetting>();
            if (this.DashboardItem.ActionSettings.Count > 0)
            {
                foreach (ActionSetting actionInfo in this.DashboardItem.ActionSettings)
                {
                    // A setting with no actions or a leading Default gets defaults when the item
                    // is a master filter, is linked, or is drilling down, unless it is an Item
                    // setting. For example, a Series setting with [Default] on a linked item that
                    // is not drilling ends with no actions and is dropped.
                    if (actionInfo.Action.Count == 0 || actionInfo.Action[0] == Dashboard.Base.Serialization.Widgets.Action.Default)
                    {
                        if (((this.DashboardItem.IsMasterFilter || this.DashboardItem.IsLinked) || isDrillDown) && actionInfo.ActionType != ActionSettingType.Item)
                        {
                            actionSettings.AddRange(this.SetActionSettingDefaultValue(isDrillDown, actionInfo));
                            continue;
                        }
                    }

                    // Otherwise a setting survives only if it has actions and is either an Item
                    // setting or starts with a non-Default action. An empty setting is dropped,
                    // and so is a non-Item setting with a leading Default on an item with none of
                    // the three flags.
                    if (actionInfo.Action.Count > 0)
                    {
                        if (actionInfo.ActionType == ActionSettingType.Item || actionInfo.Action[0] != Dashboard.Base.Serialization.Widgets.Action.Default)
                        {
                            actionSettings.Add(actionInfo);
                        }
                    }
                }
            }
            else
            {
                // With no stored settings, Default, Item (with menu) and Series settings are built
                // here, and each is kept only if the defaults give it at least one action.
                actionSettings.AddRange(this.SetActionSettingDefaultValue(isDrillDown, new ActionSetting() { ActionType = ActionSettingType.Default, Action = new List<Action>() { Dashboard.Base.Serialization.Widgets.Action.Default }, ShowMenu = false }));
                actionSettings.AddRange(this.SetActionSettingDefaultValue(isDrillDown, new ActionSetting() { ActionType = ActionSettingType.Item, Action = new List<Action>() { Dashboard.Base.Serialization.Widgets.Action.Default }, ShowMenu = true }));
                actionSettings.AddRange(this.SetActionSettingDefaultValue(isDrillDown, new ActionSetting() { ActionType = ActionSettingType.Series, Action = new List<Action>() { Dashboard.Base.Serialization.Widgets.Action.Default }, ShowMenu = false }));
            }

            return actionSettings;
        }

        /// <summary>
        /// Sets the action settings default value for the different misc cases
        /// </summary>
        /// <param name="isDrillDown">Whether is drilldown</param>
        /// <param name="actionInfo">Action information</param>
        /// <returns>Returns action setting information</returns>
        internal List<ActionSetting> SetActionSettingDefaultValue(bool isDrillDown, ActionSetting actionInfo)
        {
            // Empties the setting's action list first, then refills it from the item's
            // master-filter and linked flags and isDrillDown. The returned list holds the setting
            // only if it ended with at least one action.
            List<ActionSetting> actionSettings = new List<ActionSetting>();
            actionInfo.Action.Clear();
            if (actionInfo.ActionType == ActionSettingType.Default)
            {
                // For Default settings this condition reduces to master filter together with
                // linked or drill-down, which gives MasterFilter; linked with drill-down gives
                // LinkedtoParent.
                if ((this.DashboardItem.IsMasterFilter && this.DashboardItem.IsLinked) && isDrillDown || (this.DashboardItem.IsMasterFilter && this.DashboardItem.IsLinked) || (this.DashboardItem.IsMasterFilter && isDrillDown))
                {
                    actionInfo.Action.Add(Dashboard.Base.Serialization.Widgets.Action.MasterFilter);
                }
                else if (this.DashboardItem.IsLinked && isDrillDown)
                {
                    actionInfo.Action.Add(Dashboard.Base.Serialization.Widgets.Action.LinkedtoParent);
                }
                else
                {
                    // With at most one of the three flags set, linked wins over drill-down, which
                    // wins over master filter, and none adds nothing. For example, a master filter
                    // alone gets [MasterFilter] and drill-down alone gets [Drilldown].
                    Dashboard.Base.Serialization.Widgets.Action action = this.DashboardItem.IsLinked ? Dashboard.Base.Serialization.Widgets.Action.LinkedtoParent : (isDrillDown ? Dashboard.Base.Serialization.Widgets.Action.Drilldown : (this.DashboardItem.IsMasterFilter ? Dashboard.Base.Serialization.Widgets.Action.MasterFilter : Dashboard.Base.Serialization.Widgets.Action.Default));
                    if (action != Dashboard.Base.Serialization.Widgets.Action.Default)
                    {
                        actionInfo.Action.Add(action);
                    }
                }
            }
            else
            {
                if (actionInfo.ActionType == ActionSettingType.Item)
                {
                    // Item settings get the full list from GetActionCollection only when at least
                    // two of the three flags hold. Master filter with drill-down gives
                    // [MasterFilter, Drilldown], while a single flag leaves the list empty. The
                    // list object is replaced, not filled.
                    if ((this.DashboardItem.IsMasterFilter && this.DashboardItem.IsLinked) && isDrillDown || (this.DashboardItem.IsMasterFilter && this.DashboardItem.IsLinked) || (this.DashboardItem.IsMasterFilter && isDrillDown) || (this.DashboardItem.IsLinked && isDrillDown))
                    {
                        actionInfo.Action = GetActionCollection(this.DashboardItem.IsMasterFilter, this.DashboardItem.IsLinked, isDrillDown);
                    }
                }

                // Series settings gain Drilldown only while drilling down; every other setting
                // type stays empty and is not returned.
                if (actionInfo.ActionType == ActionSettingType.Series && isDrillDown)
                {
                    actionInfo.Action.Add(Dashboard.Base.Serialization.Widgets.Action.Drilldown);
                }
            }

            if (actionInfo.Action.Count > 0)
            {
                actionSettings.Add(actionInfo);
            }

            return actionSettings;
        }
    }
}
