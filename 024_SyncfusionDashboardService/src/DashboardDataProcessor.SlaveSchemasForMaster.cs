/*
 * Supporting logic for the dashboard data processor: it turns schema settings into date formats,
 * sort expressions and chart axis settings, renames filter columns when master and slave use
 * different data sources, and narrows data by time values. The main instance method works out, for
 * one slave control, which schema columns each master control in ColumnElements can filter it by.
 * It also returns the filter cases that link them, using MasterSlaveFilterActions, the loaded
 * dashboard package and the data engine's original schemas. GetMaxandMinValues refills the
 * engine's MaxAndMinValues dictionary, and ChangeTimeFormat replaces the filterDataView field with
 * a filtered copy.
 */
namespace Syncfusion.DashboardService
{
    #region NameSpaces

    #region Syncfusion NameSpace
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.DashboardService.Model;
    #endregion

    #region System NameSpace
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    #endregion
    #endregion

    /// <summary>
    /// Dashboard Data processor
    /// </summary>
    public partial class DashboardDataProcessor : System.IDisposable
    {
        /// <summary>
        /// Equivalent common date time string expression corresponding to 
        /// grid datetime string format value
        /// </summary>
        /// <param name="gridDateTimeString">grid date time string</param>
        /// <returns>return used common date time format</returns>
        private static string GetCommonDateTimeFormat(string gridDateTimeString)
        {
            // Parses with the invariant culture, so a slashed input is read month first, and
            // writes a four-digit year, two-digit month and day, and 24-hour time with seconds.
            // Text that cannot be parsed makes DateTime.Parse throw a FormatException.
            return DateTime.Parse(gridDateTimeString, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Updation of column name for cross data source case
        /// </summary>
        /// <param name="masterValue">master value</param>
        /// <param name="masterFilterCases">filter case</param>
        /// <returns>return master value</returns>
        private static MasterFilterValueWrapper[] UpdateColumneNamesForMaster(MasterFilterValueWrapper[] masterValue, List<FilterShell> masterFilterCases)
        {
            // The renames below act on the CloneObject results, not on the elements of the
            // masterValue array passed in.
            MasterFilterValueWrapper[] tempMasterValue = (MasterFilterValueWrapper[])masterValue.Select(i => i.CloneObject()).ToArray();
            masterFilterCases.ForEach(item =>
            {
                // Names are compared after upper-casing with the invariant culture and removing
                // spaces, so "Order Date" and "orderdate" both become "ORDERDATE". A case is
                // applied only when its source and target columns differ and at least one wrapper
                // holds the source column.
                if (item.SourceColumn.UniqueColumn != item.TargetColumn.UniqueColumn && tempMasterValue.Any(i => i.HasColumn(item.SourceColumn.UniqueColumn.ToUpperInvariant().Replace(" ", string.Empty))))
                {
                    foreach (MasterFilterValueWrapper wrap in tempMasterValue)
                    {
                        // The rename runs on every wrapper, not just the ones that matched. Cases
                        // run in list order, so a later case can match a name that an earlier case
                        // produced.
                        wrap.ReplaceColumnNames(item.SourceColumn.UniqueColumn.ToUpperInvariant().Replace(" ", string.Empty), item.TargetColumn.UniqueColumn.ToUpperInvariant().Replace(" ", string.Empty));
                    }
                }
            });
            return tempMasterValue;
        }

        /// <summary>
        /// Concatenating the +ve or -ve sign based
        /// on Actual and Target Value
        /// </summary>
        /// <param name="actual">Actual Value</param>
        /// <param name="target">Target Value</param>
        /// <returns>+ve or -ve value based on Actual and Target Value</returns>
        private static double AddSign(double actual, double target)
        {
            // If the (Actual value - Target value) is not zero,
            // we need the sign value Return +1 if parameter is positive
            // Return -1 if parameter is negative
            if ((actual - target) != 0)
            {
                // Dividing the difference by its absolute value leaves only its sign. For example,
                // actual 7 and target 4 give 3 / 3 = 1, and actual 2 and target 5 give -3 / 3 =
                // -1.
                return (actual - target) / Math.Abs(actual - target);
            }

            // Equal values count as positive, so the result is never zero.
            return 1.0;
        }

        /// <summary>
        /// Used for Calculating Fraction
        /// </summary>
        /// <param name="number">Number to be Calculated</param>
        /// <param name="divisor">Divisor value</param>
        /// <returns>Total Fraction</returns>
        private static double CalculateFraction(double number, double divisor)
        {
            // Plain double division, so a zero divisor gives Infinity or NaN instead of throwing.
            return number / divisor;
        }

        /// <summary>
        /// Get datetime format string
        /// </summary>
        /// <param name="column">schema column</param>
        /// <returns>return date time</returns>
        internal static string GetDateTimeFormatString(SchemaInfo column)
        {
            string format = string.Empty;

            switch (column.DateTimeFormat)
            {
                case DateTimeFormat.YearMonthDay: // YearMonthDay
                    // This is the only case that depends on the current culture, so its output
                    // changes with the thread's culture settings.
                    format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
                    break;
                case DateTimeFormat.MiddleMonthDay: // MiddleMonthDay
                    format = "dd/MM/yyyy";
                    break;
                case DateTimeFormat.ShortDate:
                    format = "MM/dd/yyyy";
                    break;
                case DateTimeFormat.YearMonth: // YearMonth
                    format = "MMM yyyy";
                    break;               // Year Month
                case DateTimeFormat.MonthName: // MonthName
                    format = "MMM";
                    break;
                case DateTimeFormat.DayName: // DayName
                    format = "dddd"; // Day Name
                    break;
                case DateTimeFormat.YearMonthDayHour: // YearMonthDayHours
                    format = "dd/MM/yyyy HH";
                    break;
                // GlobalDate, LocalDate, Sortable, RoundToHour and any unlisted format return an
                // empty string.
                case DateTimeFormat.GlobalDate: // GlobalDate
                    break;
                case DateTimeFormat.LocalDate: // LocalDate
                    break;
                case DateTimeFormat.Sortable: // Sortable
                    break;
                case DateTimeFormat.RoundToHour: // RoundtoHour
                    break;
                default:// Nothing 
                    break;
            }

            return format;
        }

        /// <summary>
        /// Get Max And Min Values
        /// </summary>
        /// <param name="engine">engine object</param>
        /// <param name="filterColumns">filter column collection</param>
        /// <param name="schemas">schema collection</param>
        /// <param name="username">user name for user role</param>
        /// <param name="report">reporting object</param>
        /// <param name="virtualSettings">control setting virtual</param>
        private static void GetMaxandMinValues(RelationalEngine engine, List<FilterColumn> filterColumns, List<SchemaInfo> schemas, string username, Syncfusion.Dashboard.Base.Report.RelationalReport report, ControlVirtualScrollingSettings virtualSettings)
        {
            // Because && binds tighter than ||, this reads as (IsMaxAndMinTableNeed and not from
            // virtual scrolling) or from auto refresh. An auto refresh therefore recomputes the
            // values even during virtual scrolling.
            if (engine.IsMaxAndMinTableNeed && virtualSettings.IsFromVirtualScrolling == false || virtualSettings.IsFromAutoRefresh == true)
            {
                List<string> measureUniqColumnNames = new List<string>();
                // Only Measure and CalculatedField columns have their aggregated max and min
                // values requested.
                schemas.Where(item => item.CustomColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Measure || item.CustomColumnType == FieldType.CalculatedField).ToList().ForEach(item => { measureUniqColumnNames.Add(item.UniqueColumnName); });

                // Cleared before refilling so that values from an earlier query do not remain.
                engine.MaxAndMinValues.Clear();
                foreach (KeyValuePair<string, object> item in engine.GetMaxMinValuesFromAggregatedMeasure(report, schemas, filterColumns, measureUniqColumnNames, username))
                {
                    // If the engine returns the same key more than once, the first value is kept
                    // and the rest are skipped.
                    if (!engine.MaxAndMinValues.ContainsKey(item.Key))
                    {
                        engine.MaxAndMinValues.Add(item.Key, item.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Generate Column Filter Expression
        /// </summary>
        /// <param name="info">schema information</param>
        /// <param name="expr">string builder object</param>
        /// <returns>return filter expression</returns>
        private static StringBuilder GenerateColumnFilterExpression(SchemaInfo info, StringBuilder expr)
        {
            // The separator goes in only after an existing entry, so the list has no leading
            // comma.
            if (expr.Length > 0)
            {
                expr.Append(" , ");
            }

            // Appends to and returns the same builder. For example, an empty builder and Sales
            // ascending give "[Sales] Asc", and then Region descending gives "[Sales] Asc ,
            // [Region] Desc". Any direction other than Ascending is written as Desc.
            return expr.Append("[" + info.UniqueColumnName + "] " + (info.SortDirection == Dashboard.Base.Data.SortDirection.Ascending ? "Asc" : "Desc"));
        }

        /// <summary>
        /// Get Chart Axis Format
        /// </summary>
        /// <param name="type">axis type</param>
        /// <param name="info">schema column</param>
        /// <returns>return axis</returns>
        private static string GetChartAxisFormat(ref string type, SchemaInfo info)
        {
            // Only a "datetime" axis gets a date pattern. The ref parameter lets the method switch
            // the caller's axis type to "double" or "category" when the date format cannot be
            // shown as a date axis.
            switch (type)
            {
                case "datetime":
                    switch (info.DateTimeFormat)
                    {
                        case DateTimeFormat.YearMonth:
                            return "MMM yyyy";
                        case DateTimeFormat.GlobalDate:
                        case DateTimeFormat.RoundToHour:
                        case DateTimeFormat.DayName:
                        case DateTimeFormat.TimeWithHHFormat:
                        case DateTimeFormat.TimeWithHHMMFormat:
                        case DateTimeFormat.TimeWithSSFormat:
                        case DateTimeFormat.LocalDateAndTimeMilliSec:
                        case DateTimeFormat.LocalDateAndTimeMilliSecMin:
                            // These formats are plotted as numbers, and the "{value}" label shows
                            // the raw value.
                            type = "double";
                            return "{value}";
                        case DateTimeFormat.NoFormat:
                        case DateTimeFormat.MonthName:
                        case DateTimeFormat.LocalDate:
                        case DateTimeFormat.Sortable:
                            // These formats are plotted as discrete categories. For example,
                            // "datetime" with MonthName becomes "category" with a "{value}" label.
                            type = "category";
                            return "{value}";
                        case DateTimeFormat.ShortDate:
                            return "MM/dd/yyyy";
                        default:
                            // Every other date format keeps the datetime axis and gets a day-first
                            // date label.
                            return "dd/MM/yyyy"; // dd/MM/yyyy
                    }
                default:
                    return "{value}";
            }
        }

        /// <summary>
        /// Convert object instance to double
        /// </summary>
        /// <param name="x">object instance </param>
        /// <returns>return double instance</returns>
        private static double Columnseralize(object x)
        {
            double val = 0;
            // Parses the object's text with the current culture. Text that cannot be parsed, and
            // text that parses to NaN, both give 0, while infinities pass through unchanged.
            if (double.TryParse(x.ToString(), out val))
            {
                if (double.IsNaN(val))
                {
                    return 0;
                }
                else
                {
                    return val;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Get Chart Axis Type
        /// </summary>
        /// <param name="info">schema information</param>
        /// <returns>return axis type</returns>
        private static string GetChartAxisType(SchemaInfo info)
        {
            // Axis and Value columns are plotted as categories. Every other column type, measures
            // included, gets a numeric axis.
            switch (info.CustomColumnType)
            {
                case Syncfusion.Dashboard.Base.Data.FieldType.Axis:
                case Syncfusion.Dashboard.Base.Data.FieldType.Value:
                    return "category";
                default:
                    return "double";
            }
        }

        /// <summary>
        /// Get Slave Schemas For Master
        /// </summary>
        /// <param name="slaveControlName">slave control name</param>
        /// <param name="dataSourceName">data source name</param>
        /// <param name="masterFilterCases">filter case</param>
        /// <param name="isParameter">is parameter object</param>
        /// <returns>slave group collection</returns>
        private Dictionary<string, List<SchemaInfo>> GetSlaveSchemasForMaster(string slaveControlName, string dataSourceName, out Dictionary<string, List<FilterShell>> masterFilterCases, bool isParameter = false)
        {
            // Maps each master control name to its column list. masterFilterCases gets an entry
            // only for masters that reach the filter-action step and have a
            // MasterSlaveFilterAction.
            masterFilterCases = new Dictionary<string, List<FilterShell>>();
            Dictionary<string, List<SchemaInfo>> slaveColumnGroup = new Dictionary<string, List<SchemaInfo>>();
            string mappedDataSource = string.Empty;
            foreach (var key in this.ColumnElements.Keys)
            {
                List<SchemaInfo> schemaList = new List<SchemaInfo>();
                if (this.ColumnElements[key].ContainsKey(dataSourceName))
                {
                    // Copied into a new list, so later narrowing or clearing leaves the list
                    // stored in ColumnElements unchanged.
                    schemaList = new List<SchemaInfo>(this.ColumnElements[key][dataSourceName]);
                }
                else
                {
                    // The master has no columns for this data source, so its first data source
                    // entry is used, keeping only the columns the engine's original schemas also
                    // contain.
                    var keyValue = this.ColumnElements[key].First();
                    if (DataEngine.ConnectionType != ConnectionProviderType.Olap)
                    {
                        if (keyValue.Value.Any(i => DataEngine.OriginalSchemaInfoCollection.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(k => k.UniqueColumnName == i.UniqueColumnName) != null))
                        {
                            schemaList = new List<SchemaInfo>();
                            foreach (var item in ColumnElements[key][keyValue.Key])
                            {
                                if (DataEngine.OriginalSchemaInfoCollection.SelectMany(j => j.SchemaInfoCollection).Any(i => i.UniqueColumnName == item.UniqueColumnName))
                                    schemaList.Add(item);
                            }
                        }
                        else
                        {
                            // No column matched, so the master gets an empty group and the
                            // filter-case and cross-source steps are skipped for it.
                            slaveColumnGroup.Add(key, new List<SchemaInfo>());
                            continue;
                        }
                    }
                    else
                    {
                        // OLAP columns are matched through OlapSchema.GetSchemaInfo using caption
                        // and unique name, not by unique name alone.
                        bool isMatchedColumn = keyValue.Value.Any(i => Syncfusion.Dashboard.Base.OlapSchema.GetSchemaInfo(i.Caption, i.UniqueColumnName, DataEngine.OriginalSchemaInfoCollection) != null);
                        if (isMatchedColumn)
                        {
                            schemaList = new List<SchemaInfo>();
                            foreach (var item in ColumnElements[key][keyValue.Key])
                            {
                                if (Syncfusion.Dashboard.Base.OlapSchema.GetSchemaInfo(item.Caption, item.UniqueColumnName, DataEngine.OriginalSchemaInfoCollection) != null)
                                    schemaList.Add(item);
                            }
                        }
                        else
                        {
                            slaveColumnGroup.Add(key, new List<SchemaInfo>());
                            continue;
                        }
                    }
                }

                MasterSlaveFilterAction masterSlaveFilter = MasterSlaveFilterActions.FirstOrDefault(i => i.MasterControlName == key);
                if (masterSlaveFilter != null)
                {
                    // The non-short-circuit | means that when isParameter is true, every filter
                    // action counts, whatever its slaves. Only cases whose TargetDataSource is
                    // this slave's data source are kept.
                    var masterSlaveFilterCase = masterSlaveFilter.FilterActions.Where(i => i.Slaves.Contains(slaveControlName) | isParameter).SelectMany(j => j.FilterCases).Where(k => k.TargetDataSource == dataSourceName).ToList();
                    masterFilterCases.Add(key, masterSlaveFilterCase);
                    if (masterSlaveFilterCase.Count != 0)
                    {
                        List<SchemaInfo> tempSchemas = new List<SchemaInfo>();
                        masterSlaveFilterCase.ForEach(item =>
                        {
                            SchemaInfo tempSchemaInfo = new SchemaInfo();
                            // Each case's target column is looked up by unique name first, then by
                            // caption. The match is cloned, so later cross-source renaming does
                            // not change the schema in schemaList.
                            if ((tempSchemaInfo = schemaList.FirstOrDefault(i => i.UniqueColumnName == item.TargetColumn.UniqueColumn)) != null)
                            {
                                tempSchemas.Add((SchemaInfo)tempSchemaInfo.Clone());
                            }
                            else if ((tempSchemaInfo = schemaList.FirstOrDefault(i => i.Caption == item.TargetColumn.Caption)) != null)
                            {
                                tempSchemas.Add((SchemaInfo)tempSchemaInfo.Clone());
                            }
                        });
                        if (tempSchemas.Count != 0)
                        {
                            // When any target matched, the group is only those target columns, in
                            // filter-case order.
                            schemaList = tempSchemas;
                        }
                        else if (!isParameter)
                        {
                            // With filter cases but no matching column, a normal slave gets an
                            // empty group, while a parameter request keeps the full column list.
                            schemaList.Clear();
                        }
                    }
                    else if (!isParameter)
                    {
                        // With no filter cases for this slave, the group is emptied unless
                        // isParameter is set.
                        schemaList.Clear();
                    }
                }

                slaveColumnGroup.Add(key, schemaList);
                if (this.XmlDashboardsPackageObject != null)
                {
                    // The master's own data source comes from the widget whose report name equals
                    // the key, or else from the filter panel item with that report name.
                    Report report = this.XmlDashboardsPackageObject.CurrentDashboard.Widgets.FirstOrDefault(i => i.DashboardItem.ReportName == key);
                    if (report != null)
                    {
                        mappedDataSource = report.DashboardItem.DataSource;
                    }
                    else if (this.XmlDashboardsPackageObject.CurrentDashboard.FilterPanel != null && this.XmlDashboardsPackageObject.CurrentDashboard.FilterPanel.FilterItems != null)
                    {
                        FilterItem filterItem = this.XmlDashboardsPackageObject.CurrentDashboard.FilterPanel.FilterItems.FirstOrDefault(i => i.ReportName == key);
                        if (filterItem != null)
                        {
                            mappedDataSource = filterItem.DataSource;
                        }
                    }
                }

                // When the master's data source differs from the slave's, each column in the group
                // is updated using the filter cases and the master's columns under its own data
                // source.
                if (!string.IsNullOrEmpty(mappedDataSource) && mappedDataSource != dataSourceName && slaveColumnGroup.ContainsKey(key) && masterFilterCases.ContainsKey(key))
                {
                    foreach (var schemaInfo in slaveColumnGroup[key])
                    {
                        UpdateUniqueColumnNameForCrossData(masterFilterCases[key], schemaInfo, mappedDataSource, this.ColumnElements[key][mappedDataSource]);
                    }
                }
            }

            return slaveColumnGroup;
        }

        /// <summary>
        /// Change Time Format
        /// </summary>
        /// <param name="dateFormat">date format enum</param>
        /// <param name="dateExpression">date time expression</param>
        /// <param name="fieldName">field name</param>
        private void ChangeTimeFormat(Syncfusion.Dashboard.Base.Data.DateTimeFormat dateFormat, string dateExpression, string fieldName)
        {
            // Works on a table copy of the current filter view; the result replaces filterDataView
            // at the end.
            var timeSpanTable = this.filterDataView.ToTable();
            DataView result = new DataView();

            if (dateExpression.Equals("Is Not Null") || dateExpression.Equals("Is Null"))
            {
                // "Is Not Null" selects rows with a time value; "Is Null" selects rows whose time value is null.
                result = new DataView(timeSpanTable.AsEnumerable().Where(i => i.Field<TimeSpan?>(fieldName).HasValue == dateExpression.Equals("Is Not Null")).CopyToDataTable());
            }
            else
            {
                // The expression must be an integer string for the hour, minute and second cases,
                // or int.Parse throws. Rows with a null time never match in any case.
                switch (dateFormat)
                {
                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.TimeWithHHMMSSFormat: // TimeWithHoursMinSecformat
                        // Matches the whole time value. For example, "14:05:00" keeps only rows
                        // equal to 14:05:00.
                        result = new DataView(timeSpanTable.AsEnumerable().Where(r => r.Field<TimeSpan?>(fieldName).HasValue && r.Field<TimeSpan?>(fieldName).Value == TimeSpan.Parse(dateExpression, CultureInfo.InvariantCulture)).CopyToDataTable());
                        break;
                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.TimeWithHHFormat: // TimeWithHoursformat
                        // Compares only the hour part. For example, "14" keeps both 14:05:00 and
                        // 14:59:59.
                        result = new DataView(timeSpanTable.AsEnumerable().Where(r => r.Field<TimeSpan?>(fieldName).HasValue && r.Field<TimeSpan?>(fieldName).Value.Hours == int.Parse(dateExpression, CultureInfo.InvariantCulture)).CopyToDataTable());
                        break;
                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.TimeWithHHMMFormat: // TimeWithMinformat
                        // Compares only the minutes part, whatever the hour. For example, "5"
                        // keeps both 14:05:00 and 09:05:30.
                        result = new DataView(timeSpanTable.AsEnumerable().Where(r => r.Field<TimeSpan?>(fieldName).HasValue && r.Field<TimeSpan?>(fieldName).Value.Minutes == int.Parse(dateExpression, CultureInfo.InvariantCulture)).CopyToDataTable());
                        break;

                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.TimeWithSSFormat: // TimeWithSecformat
                        // Compares only the seconds part. For example, "30" keeps both 09:05:30
                        // and 14:59:30.
                        result = new DataView(timeSpanTable.AsEnumerable().Where(r => r.Field<TimeSpan?>(fieldName).HasValue && r.Field<TimeSpan?>(fieldName).Value.Seconds == int.Parse(dateExpression, CultureInfo.InvariantCulture)).CopyToDataTable());
                        break;
                    default:
                        break;
                }
            }

            // The filtered view replaces the previous one, so later filters narrow it further.
            this.filterDataView = result;
        }
    }

}
