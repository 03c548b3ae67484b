using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// Writes the SQL of one engine query in the dialect of the engine's provider. Values from
    /// filters are added to <see cref="Parameters"/>, never to the text.
    /// </summary>
    internal class SqlQuery
    {
        /// <summary>A call of a function that numbers the widget's rows or runs over them.</summary>
        private static readonly System.Text.RegularExpressions.Regex RowFunction = new System.Text.RegularExpressions.Regex(@"(?<![\w.])(INDEX|RUNNING(SUM|AVG|COUNT|MAX|MIN|VAR|STDEV))\s*\(", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        private readonly RelationalEngine engine;

        private readonly List<SchemaInfo> dimensions;

        private readonly List<SchemaInfo> measures;

        private readonly List<FilterColumn> filters;

        /// <summary>The columns a KPI column's actual and target columns are found among: the query's, and the given ones.</summary>
        private readonly List<SchemaInfo> columns;

        /// <summary>The parameters that hold the signed-in user's details in the query, by value (a user filter's column is written alike wherever it stands).</summary>
        private readonly Dictionary<string, string> userValues = new Dictionary<string, string>();

        public SqlQuery(RelationalEngine engine, List<SchemaInfo> schemas, List<FilterColumn> filters, IEnumerable<SchemaInfo> columns = null)
        {
            this.engine = engine;
            var distinct = schemas.Where(i => i != null).GroupBy(i => i.UniqueColumnName).Select(g => g.First()).ToList();
            this.columns = distinct.Concat((columns ?? Enumerable.Empty<SchemaInfo>()).Where(i => i != null)).ToList();
            // A bin column (made by the Create bin window) groups rows into its bins wherever it is placed.
            this.measures = distinct.Where(i => i.IsMeasure && !i.IsBin).ToList();
            this.dimensions = distinct.Where(i => !i.IsMeasure || i.IsBin).ToList();
            // A column's grid filter (the filter the viewer's grid sets on it) counts as one of the filters, and so does a
            // value's own measure filter (IsMeasureFilter, set from its filter menu, or a grid KPI column's measure filter box), on
            // that column where the filter names none (as the designer's filter menu and its Open leave it).
            var measureFilters = distinct.Where(i => i.IsMeasureFilter && i.FilterInfo != null)
                .Select(i => i.FilterInfo.ColumnInfo != null ? i.FilterInfo : new FilterColumn { ColumnInfo = i, MeasureFilterInfo = i.FilterInfo.MeasureFilterInfo });
            this.filters = (filters ?? new List<FilterColumn>()).Concat(distinct.Where(i => i.GridAllowFilterInfo != null).Select(i => i.GridAllowFilterInfo)).Concat(measureFilters).Distinct().ToList();
            this.Parameters = new List<KeyValuePair<string, object>>();
        }

        public List<KeyValuePair<string, object>> Parameters { get; private set; }

        private RelationalEngine.Dialect Dialect
        {
            get { return this.engine.SqlDialect; }
        }

        /// <summary>Returns the SELECT of the grouped and summarised rows.</summary>
        public string Select(bool ordered, int start, int end)
        {
            var columns = this.dimensions.Select(d => this.DimensionExpression(d) + " AS " + this.engine.Quote(d.UniqueColumnName))
                .Concat(this.measures.Select(m => this.Aggregate(m) + " AS " + this.engine.Quote(m.UniqueColumnName))).ToList();
            var sql = new StringBuilder("SELECT ");
            sql.Append(columns.Count == 0 ? "COUNT(*) AS " + this.engine.Quote("Count") : string.Join(", ", columns));
            sql.Append(" FROM ").Append(this.engine.Source(this.Parameters));
            sql.Append(this.Where(true));
            if (this.dimensions.Count > 0 && this.measures.Count + this.dimensions.Count > 0)
            {
                sql.Append(" GROUP BY ").Append(string.Join(", ", this.dimensions.Select(this.DimensionExpression)));
            }

            var having = this.Having();
            if (having.Length > 0)
            {
                sql.Append(" HAVING ").Append(having);
            }

            Func<SchemaInfo, string> sortExpression = i => this.measures.Contains(i) ? this.Aggregate(i) : this.SortExpression(i);
            return this.OrderAndPage(sql, ordered ? sortExpression : null, start, end);
        }

        /// <summary>
        /// Returns the SELECT of the source's rows as they stand, each column under its unique name
        /// (nothing grouped or summarised), as a widget's underlying data shows them.
        /// </summary>
        public string SelectRows(int start, int end)
        {
            var columns = this.dimensions.Concat(this.measures).Select(i => this.ColumnExpression(i) + " AS " + this.engine.Quote(i.UniqueColumnName)).ToList();
            var sql = new StringBuilder("SELECT ");
            sql.Append(columns.Count == 0 ? "*" : string.Join(", ", columns));
            sql.Append(" FROM ").Append(this.engine.Source(this.Parameters));
            sql.Append(this.Where());
            return this.OrderAndPage(sql, this.ColumnExpression, start, end);
        }

        /// <summary>
        /// Ends the query with its order, the sorted columns as <paramref name="sortExpression"/>
        /// writes them (none when it is null; SQL Server pages need one, so an unordered page is
        /// ordered by nothing in particular) and, for a page, the rows from <paramref name="start"/>
        /// to <paramref name="end"/> (1-based), their numbers as parameters.
        /// </summary>
        private string OrderAndPage(StringBuilder sql, Func<SchemaInfo, string> sortExpression, int start, int end)
        {
            var paged = start > 0 && end >= start;
            var order = sortExpression == null ? new List<string>() : this.dimensions.Concat(this.measures).Where(i => i.SortDirection == SortDirection.Ascending || i.SortDirection == SortDirection.Descending)
                .Select(i => sortExpression(i) + (i.SortDirection == SortDirection.Descending ? " DESC" : " ASC")).ToList();
            if (sortExpression != null && this.measures.Any(HasRowFunctions))
            {
                // Rows that row functions run over are shown in the order they run in: the dimensions not sorted break ties.
                order.AddRange(this.dimensions.Where(d => d.SortDirection != SortDirection.Ascending && d.SortDirection != SortDirection.Descending).Select(d => sortExpression(d) + " ASC"));
            }

            if (order.Count > 0)
            {
                sql.Append(" ORDER BY ").Append(string.Join(", ", order));
            }
            else if (paged && this.Dialect == RelationalEngine.Dialect.SqlServer)
            {
                sql.Append(" ORDER BY (SELECT NULL)");
            }

            if (paged)
            {
                var offset = this.AddParameter(start - 1);
                var count = this.AddParameter(end - start + 1);
                sql.Append(this.Dialect == RelationalEngine.Dialect.SqlServer
                    ? " OFFSET " + offset + " ROWS FETCH NEXT " + count + " ROWS ONLY"
                    : " LIMIT " + count + " OFFSET " + offset);
            }

            return sql.ToString();
        }

        /// <summary>
        /// Returns the WHERE clause of the dimension, date and row-level measure filters (of a <paramref name="grouped"/>
        /// query, without the Filter window's value rows that <see cref="ValueRowsInHaving"/> leaves to HAVING).
        /// </summary>
        public string Where(bool grouped = false)
        {
            var conditions = new List<KeyValuePair<FilterColumn, string>>();
            var inHaving = grouped && this.ValueRowsInHaving();
            foreach (var filter in this.filters.Where(f => f != null && f.ColumnInfo != null && !(inHaving && this.engine.InitialFilterList.Contains(f))))
            {
                conditions.Add(new KeyValuePair<FilterColumn, string>(filter, this.RowCondition(filter)));
            }

            // The data source's initial filters are joined as the rows of its Filter window join them.
            var joined = Helpers.QueryBuilder.JoinConditions(conditions, this.engine.InitialFilterList ?? new List<FilterColumn>());
            var members = this.MemberConditions(joined, () => grouped ? this.Having(true) : string.Empty);
            joined = members.Length == 0 ? joined : joined.Length == 0 ? members : "(" + joined + ") AND " + members;
            return joined.Length == 0 ? string.Empty : " WHERE " + joined;
        }

        /// <summary>
        /// Returns the conditions of the dimensions' Top N (IsTop: the TopCount members whose TopNSummaryType of TopMeasureName
        /// ranks highest, or lowest for a Bottom SortingOrder) and measure condition (HasCondition: the members whose
        /// ConditionSummaryType of ConditionMeasureName meets MeasureConditions with Values), each member summarised over the
        /// rows that pass <paramref name="where"/> (read from the source as the query's FROM reads it, whose values it added)
        /// in the widget's rows (its dimensions' cells) that meet <paramref name="window"/> (the Filter window's rows that HAVING reads).
        /// </summary>
        private string MemberConditions(string where, Func<string> window)
        {
            var conditions = new List<string>();
            string source = null;
            foreach (var dimension in this.dimensions)
            {
                var expression = this.DimensionExpression(dimension);
                Func<string, string> members = tail => Members(this.engine.Quote, expression, source = source ?? this.KeptCells(where, window()), where, tail);
                var top = dimension.IsTop && dimension.TopCount > 0 ? this.SummaryOf(dimension.TopMeasureName, dimension.TopNSummaryType) : null;
                if (top != null)
                {
                    conditions.Add(members(TopMembers(this.Dialect, expression, top, string.Equals(dimension.SortingOrder, "Bottom", StringComparison.OrdinalIgnoreCase), this.AddParameter(dimension.TopCount))));
                }

                var summary = dimension.HasCondition ? this.SummaryOf(dimension.ConditionMeasureName, dimension.ConditionSummaryType) : null;
                var condition = summary == null ? null : this.MeasureCondition(new FilterColumn { MeasureFilterInfo = new MeasureFilters { Conditions = dimension.MeasureConditions, Values = dimension.Values } }, summary);
                if (condition != null)
                {
                    conditions.Add(members(" HAVING " + condition));
                }
            }

            return string.Join(" AND ", conditions);
        }

        /// <summary>
        /// The condition that <paramref name="expression"/> is one of the members that the rows of <paramref name="from"/> that pass <paramref name="where"/>,
        /// grouped by it, keep by <paramref name="tail"/> (a HAVING, or an order and a count): a blank (NULL) member, which IN never meets, where the kept
        /// members hold one; false, not NULL, for a member they do not hold, so that a NOT before it (an And not or Or not row) keeps that member.
        /// </summary>
        internal static string Members(Func<string, string> quote, string expression, string from, string where, string tail)
        {
            Func<string, string> kept = member => " FROM (SELECT " + expression + " AS " + quote("Member") + " FROM " + from + (where.Length == 0 ? string.Empty : " WHERE " + where)
                + " GROUP BY " + expression + tail + ") " + quote("Members") + " WHERE " + quote("Member") + member;
            return "(" + expression + " IS NULL AND EXISTS (SELECT 1" + kept(" IS NULL") + ") OR " + expression + " IS NOT NULL AND " + expression + " IN (SELECT " + quote("Member") + kept(" IS NOT NULL") + "))";
        }

        /// <summary>
        /// The order and count that keep the <paramref name="count"/> members (of <paramref name="expression"/>) that rank highest by <paramref name="rank"/>,
        /// lowest for <paramref name="bottom"/>: members whose ranks tie keep the first of them by name, the blank (NULL) member first, and a member without
        /// one (NULL: the variance of a single row) ranks lowest, alike in every database (PostgreSQL is told so).
        /// </summary>
        internal static string TopMembers(RelationalEngine.Dialect dialect, string expression, string rank, bool bottom, string count)
        {
            var order = " ORDER BY " + rank + (bottom ? " ASC" : " DESC") + (dialect == RelationalEngine.Dialect.PostgreSql ? (bottom ? " NULLS FIRST" : " NULLS LAST") : string.Empty) + ", " + expression + (dialect == RelationalEngine.Dialect.PostgreSql ? " NULLS FIRST" : string.Empty);
            return order + (dialect == RelationalEngine.Dialect.SqlServer ? " OFFSET 0 ROWS FETCH NEXT " + count + " ROWS ONLY" : " LIMIT " + count);
        }

        /// <summary>
        /// The condition of a Filter window row with its own Top N (IsTop with TopProperties; else <paramref name="condition"/> as it is): of the rows
        /// that pass <paramref name="condition"/> (the row's values; none: every row), those whose member of the row's column (a date row's grouped as
        /// its list groups it) is one of the NoOfRecords members of those rows that rank highest (lowest for Bottom) by the SummaryType of the column
        /// TopMeasureName names (of <paramref name="columns"/>), or, with IsTopNDateFormat, by that date column grouped by TopNDateFormat (a member's
        /// latest period, its earliest for Bottom). The rows are read from <paramref name="from"/>; <paramref name="column"/> writes a column, and
        /// <paramref name="summary"/> its summary.
        /// </summary>
        internal static string TopRow(FilterColumn filter, string condition, RelationalEngine.Dialect dialect, Func<string, string> quote, string from, Func<SchemaInfo, string> column, Func<SchemaInfo, string> summary, IEnumerable<SchemaInfo> columns, Func<object, string> addParameter)
        {
            var top = filter.IsTop ? filter.TopProperties : null;
            if (top == null || top.NoOfRecords <= 0 || string.IsNullOrEmpty(top.TopMeasureName))
            {
                return condition;
            }

            Func<SchemaInfo, DateTimeFormat, string> grouped = (c, format) => IsDate(c) ? DateExpression(dialect, column(c), format == DateTimeFormat.None ? c.DateTimeFormat : format, FiscalStartMonth(c), c.FiscalYearFormat) : column(c);
            var ranked = columns.FirstOrDefault(i => i != null && i.UniqueColumnName == top.TopMeasureName)?.Clone() ?? new SchemaInfo { ColumnName = top.TopMeasureName, UniqueColumnName = top.TopMeasureName };
            ranked.SummaryType = top.SummaryType;
            var bottom = top.Mode == FilterRange.Bottom;
            var member = grouped(filter.ColumnInfo, filter.DateFilterInfo?.DateFormat ?? DateTimeFormat.None);
            var rank = top.IsTopNDateFormat ? (bottom ? "MIN(" : "MAX(") + grouped(ranked, top.TopNDateFormat) + ")" : summary(ranked);
            var members = Members(quote, member, from, condition ?? string.Empty, TopMembers(dialect, member, rank, bottom, addParameter(top.NoOfRecords)));
            return condition == null ? members : "(" + condition + " AND " + members + ")";
        }

        /// <summary>The source joined to its widget's rows (grouped by all its dimensions, over the rows that pass <paramref name="where"/>) that meet <paramref name="window"/>, when it is not empty (a blank cell meets a blank one).</summary>
        private string KeptCells(string where, string window)
        {
            var cells = this.dimensions.Select(this.DimensionExpression).ToList();
            return this.engine.Source(null) + (window.Length == 0 ? string.Empty : " INNER JOIN (SELECT " + string.Join(", ", cells.Select((c, i) => c + " AS " + this.engine.Quote("Cell" + i))) + " FROM " + this.engine.Source(null)
                + (where.Length == 0 ? string.Empty : " WHERE " + where) + " GROUP BY " + string.Join(", ", cells) + " HAVING " + window + ") " + this.engine.Quote("Kept") + " ON "
                + string.Join(" AND ", cells.Select((c, i) => "(" + c + " = " + this.engine.Quote("Kept") + "." + this.engine.Quote("Cell" + i) + " OR " + c + " IS NULL AND " + this.engine.Quote("Kept") + "." + this.engine.Quote("Cell" + i) + " IS NULL)")));
        }

        /// <summary>
        /// Returns the summary of the named column (of the query or the data source's tables, else the source's column of that
        /// name, as a package keeps no tables' columns) that a member is ranked or compared by.
        /// </summary>
        private string SummaryOf(string name, SummaryType summaryType)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            var column = this.columns.Concat(this.engine.ColumnSchemaCollection).FirstOrDefault(i => i.UniqueColumnName == name)?.Clone() ?? new SchemaInfo { ColumnName = name, UniqueColumnName = name };
            column.SummaryType = summaryType;
            return this.Aggregate(column);
        }

        /// <summary>Returns the expression of the column in the source (an expression column is taken as written).</summary>
        public string ColumnExpression(SchemaInfo schema)
        {
            if (schema.IsKpiSchema && schema.KpiInfo != null)
            {
                return this.Delta(schema, this.ColumnExpression);
            }

            if (schema.IsBin && !string.IsNullOrEmpty(schema.Key))
            {
                // A bin is read by the key its window wrote: its column's key floored to the bin size.
                return "(" + schema.Key + ")";
            }

            if (this.engine.IsJoinedSource && !schema.IsExpression)
            {
                return this.engine.JoinQueryBuilder().ColumnKey(schema);
            }

            var name = string.IsNullOrEmpty(schema.ColumnName) ? schema.UniqueColumnName : schema.ColumnName;
            if (schema.IsExpression && schema.Expression != null && schema.Expression.IsUserFilter && !string.IsNullOrEmpty(schema.Expression.UserFormattedExpression))
            {
                return "(" + Helpers.QueryBuilder.UserFilter(schema.Expression, this.engine.User, this.UserValue) + ")";
            }

            if (schema.IsExpression)
            {
                // A calculated column is queried by the SQL the designer wrote for it, when it has one.
                var formatted = schema.Expression?.FormattedExpression;
                return "(" + (string.IsNullOrEmpty(formatted) ? name : formatted) + ")";
            }

            return this.engine.Quote(name);
        }

        /// <summary>Whether the column is a calculated column that summarises rows itself (SUM(...) / COUNT(...)), so it is not summarised again.</summary>
        private static bool IsSummarisedExpression(SchemaInfo schema)
        {
            return schema.IsExpression && schema.IsAggregation;
        }

        /// <summary>Whether the column is a calculated column that numbers the widget's rows or runs over them (INDEX, RUNNINGSUM...).</summary>
        private static bool HasRowFunctions(SchemaInfo schema)
        {
            return IsSummarisedExpression(schema) && RowFunction.IsMatch(schema.Expression?.FormattedExpression ?? string.Empty);
        }

        /// <summary>
        /// Writes a summarised calculated column's TOTAL functions (marked by
        /// <see cref="ExpressionStringGeneration.TotalIndicator"/>), each as its summary of all the
        /// rows that pass the filters, and its row functions over the widget's rows in their order.
        /// </summary>
        private string RowFunctions(string column)
        {
            foreach (var total in ExpressionStringGeneration.FindInnerFunctions(column, ExpressionStringGeneration.TotalIndicator.ToString()))
            {
                column = column.Replace(total, "(SELECT " + total.Substring(1) + " FROM " + this.engine.Source(this.Parameters) + this.Where() + ")");
            }

            return RowFunction.IsMatch(column) ? ExpressionStringGeneration.RowFunctions(column, this.Dialect, string.Join(", ", this.RowOrder())) : column;
        }

        /// <summary>
        /// The order of the widget's rows that row functions run in: its sorted columns (but those
        /// that run over the rows), then its dimensions not sorted, as they are grouped; none when no column runs over the rows.
        /// </summary>
        private List<string> RowOrder()
        {
            if (!this.measures.Any(HasRowFunctions))
            {
                return new List<string>();
            }

            var order = this.dimensions.Concat(this.measures).Where(i => (i.SortDirection == SortDirection.Ascending || i.SortDirection == SortDirection.Descending) && !HasRowFunctions(i))
                .Select(i => (i.IsMeasure ? this.Aggregate(i) : this.DimensionExpression(i)) + (i.SortDirection == SortDirection.Descending ? " DESC" : " ASC")).ToList();
            return order.Concat(this.dimensions.Where(d => d.SortDirection != SortDirection.Ascending && d.SortDirection != SortDirection.Descending).Select(d => this.DimensionExpression(d) + " ASC")).ToList();
        }

        /// <summary>
        /// The grouped dimension as its rows sort: a weekday (Day of week) by its number, Sunday first, and a day written day
        /// or month first (Day month year, Month day year) by its date, as the designer's grid sorts them; else its grouped value.
        /// </summary>
        private string SortExpression(SchemaInfo schema)
        {
            var format = !IsDate(schema) || (schema.FiscalYearFormat >= FiscalFormat.FY && schema.FiscalYearFormat <= FiscalFormat.FQMW) ? DateTimeFormat.None : schema.DateTimeFormat;
            var column = this.ColumnExpression(schema);
            return format == DateTimeFormat.DayMonthYear || format == DateTimeFormat.MonthDayYear ? "MIN(" + column + ")"
                : format != DateTimeFormat.DayOfWeek ? this.DimensionExpression(schema) : "MIN(" + DateNumber(this.Dialect, column, "weekday") + ")";
        }

        private static bool IsDate(SchemaInfo schema)
        {
            var type = schema.DataType ?? string.Empty;
            return type.Equals("DateTime", StringComparison.OrdinalIgnoreCase) || type.Equals("date", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The condition of a filter on the source's rows, with its row's own Top N (see <see cref="TopRow"/>); none for a filter on a measure, which HAVING reads.</summary>
        private string RowCondition(FilterColumn filter)
        {
            var schema = filter.ColumnInfo;
            var condition = this.DimensionCondition(filter) ?? this.DateCondition(filter) ?? Helpers.QueryBuilder.BooleanCondition(filter, this.ColumnExpression(schema), this.AddParameter);
            condition = condition == null && (!schema.IsMeasure || schema.IsBin) ? this.MeasureCondition(filter, this.ColumnExpression(schema)) : condition;
            return !filter.IsTop ? condition : TopRow(filter, condition, this.Dialect, this.engine.Quote, this.engine.Source(null), this.ColumnExpression, this.Aggregate, this.columns.Concat(this.engine.ColumnSchemaCollection), this.AddParameter);
        }

        /// <summary>
        /// Whether the data source's Filter window joins value rows and measure rows with an Or (or Or not), which WHERE and
        /// HAVING joined by AND cannot read: its value rows are then read in HAVING among its measure rows, in their order.
        /// </summary>
        private bool ValueRowsInHaving()
        {
            var rows = (this.engine.InitialFilterList ?? new List<FilterColumn>()).Where(f => f != null && f.ColumnInfo != null && this.filters.Contains(f)).ToList();
            return rows.Any(f => f.ColumnInfo.IsMeasure && !f.ColumnInfo.IsBin) && rows.Any(f => !f.ColumnInfo.IsMeasure || f.ColumnInfo.IsBin)
                && rows.Skip(1).Any(f => f.SelectedOperator == OperatorType.LogicalEquals || f.SelectedOperator == OperatorType.LogicalGreaterOrEqual);
        }

        /// <summary>
        /// Returns the HAVING clause of the measure filters, with the Filter window's value rows where <see cref="ValueRowsInHaving"/>
        /// puts them there: a member (a group of rows) meets a value row when one of its rows does; the Filter window's rows alone for <paramref name="windowRows"/>.
        /// </summary>
        private string Having(bool windowRows = false)
        {
            var valueRows = this.ValueRowsInHaving();
            var conditions = this.filters.Where(f => f != null && f.ColumnInfo != null && (f.ColumnInfo.IsMeasure && !f.ColumnInfo.IsBin && (!windowRows || this.engine.InitialFilterList.Contains(f)) || valueRows && this.engine.InitialFilterList.Contains(f)))
                .Select(f => new KeyValuePair<FilterColumn, string>(f, f.ColumnInfo.IsMeasure && !f.ColumnInfo.IsBin
                    ? this.MeasureCondition(f, this.Aggregate(this.measures.FirstOrDefault(m => m.UniqueColumnName == f.ColumnInfo.UniqueColumnName) ?? f.ColumnInfo))
                    : this.RowCondition(f) is string row ? "MAX(CASE WHEN " + row + " THEN 1 ELSE 0 END) = 1" : null));
            return Helpers.QueryBuilder.JoinConditions(conditions, this.engine.InitialFilterList ?? new List<FilterColumn>());
        }

        private string Aggregate(SchemaInfo schema)
        {
            if (schema.IsKpiSchema && schema.KpiInfo != null)
            {
                return this.Delta(schema, this.Aggregate);
            }

            var column = this.ColumnExpression(schema);
            if (IsSummarisedExpression(schema))
            {
                return this.RowFunctions(column);
            }

            return Summary(this.Dialect, schema.SummaryType, column, schema.WeightColumn == null ? null : this.ColumnExpression(schema.WeightColumn));
        }

        /// <summary>Returns the summary of the column in the dialect; a weighted one by the column <paramref name="weight"/> writes, where it has one.</summary>
        internal static string Summary(RelationalEngine.Dialect dialect, SummaryType summaryType, string column, string weight)
        {
            switch (summaryType)
            {
                case SummaryType.Count:
                    return "COUNT(" + column + ")";
                case SummaryType.DistinctCount:
                    return "COUNT(DISTINCT " + column + ")";
                case SummaryType.Weighted when weight != null:
                    // Weighted by the column its window set: sum(x × w) / sum(w).
                    return "(SUM(" + column + " * " + weight + ") * 1.0 / NULLIF(SUM(" + weight + "), 0))";
                case SummaryType.Average:
                case SummaryType.Weighted:
                    return "AVG(" + column + ")";
                case SummaryType.Min:
                case SummaryType.MinDateTime:
                case SummaryType.DateTimeMinimum:
                    return "MIN(" + column + ")";
                case SummaryType.Max:
                case SummaryType.MaxDateTime:
                case SummaryType.DateTimeMaximum:
                    return "MAX(" + column + ")";
                case SummaryType.Variance:
                    return Variance(dialect, column);
                case SummaryType.StandardDeviation:
                    switch (dialect)
                    {
                        case RelationalEngine.Dialect.SqlServer:
                            return "STDEV(" + column + ")";
                        case RelationalEngine.Dialect.Sqlite:
                            return "dashboard_sqrt(" + Variance(dialect, column) + ")";
                        default:
                            return "STDDEV_SAMP(" + column + ")";
                    }

                default:
                    return "SUM(" + column + ")";
            }
        }

        /// <summary>
        /// Returns a grid KPI column's delta of its actual and target columns, each as <paramref name="side"/> writes it (its
        /// summary, or a row's value), by its calculation type: the actual (AV), actual / target × 100 (AP), actual / target ×
        /// 100 − 100 (AVP), under their other names alike, else actual − target (AvT, and the value of a combination); a
        /// target of 0 gives the two percentages NULL. A side the columns do not hold is NULL.
        /// </summary>
        private string Delta(SchemaInfo kpi, Func<SchemaInfo, string> side)
        {
            Func<KpiColumnInfo, string> value = c => this.columns.Where(i => i.UniqueColumnName == c.UniqueColumName).Select(side).FirstOrDefault() ?? "NULL";
            string actual = value(kpi.KpiInfo.ActualColumn), target = value(kpi.KpiInfo.TargetColumn);
            var percent = actual + " * 100.0 / NULLIF(" + target + ", 0)";
            switch (kpi.KpiInfo.KpiCalculationType)
            {
                case DeltaCalculationType.AV:
                case DeltaCalculationType.ActualValue:
                    return actual;
                case DeltaCalculationType.AP:
                case DeltaCalculationType.PercentageOfTarget:
                    return "(" + percent + ")";
                case DeltaCalculationType.AVP:
                case DeltaCalculationType.PercentageVariation:
                case DeltaCalculationType.VariationPercent:
                    return "(" + percent + " - 100)";
                default:
                    return "(" + actual + " - " + target + ")";
            }
        }

        private static string Variance(RelationalEngine.Dialect dialect, string column)
        {
            switch (dialect)
            {
                case RelationalEngine.Dialect.SqlServer:
                    return "VAR(" + column + ")";
                case RelationalEngine.Dialect.Sqlite:
                    return ExpressionStringGeneration.SqliteVariance(column);
                default:
                    return "VAR_SAMP(" + column + ")";
            }
        }

        /// <summary>Returns the dimension's expression: date columns are grouped by their date format.</summary>
        private string DimensionExpression(SchemaInfo schema)
        {
            var column = this.ColumnExpression(schema);
            return IsDate(schema) ? DateExpression(this.Dialect, column, schema.DateTimeFormat, FiscalStartMonth(schema), schema.FiscalYearFormat) : column;
        }

        /// <summary>
        /// The month (1 to 12) the date column's fiscal year starts in: the month its fiscal year start names (the data
        /// design view's Fiscal Year Start, a month name as its menu shows it), once it is changed; January otherwise.
        /// </summary>
        internal static int FiscalStartMonth(SchemaInfo schema)
        {
            var name = schema.IsFiscalYearStartChanged && schema.FiscalYearStart != null ? schema.FiscalYearStart.Trim().Split(' ').Last() : string.Empty;
            var month = name.Length < 3 ? -1 : Array.FindIndex(DateTimeFormatInfo.InvariantInfo.AbbreviatedMonthNames, m => m.Length > 0 && string.Equals(m, name.Substring(0, 3), StringComparison.OrdinalIgnoreCase));
            return month < 0 ? 1 : month + 1;
        }

        /// <summary>
        /// Returns the date column grouped by the date format (year, month…) in the dialect; the column itself for a format that
        /// groups none. A fiscal format (FY, FYQ … FQMW: the periods its letters name), or a year, quarter year or quarter
        /// grouping of a fiscal year that starts after January, groups by fiscal periods.
        /// </summary>
        internal static string DateExpression(RelationalEngine.Dialect dialect, string column, DateTimeFormat format, int fiscalStart = 1, FiscalFormat fiscal = FiscalFormat.Calendar)
        {
            var levels = fiscal >= FiscalFormat.FY && fiscal <= FiscalFormat.FQMW ? fiscal.ToString().Substring(1)
                : fiscalStart == 1 ? null
                : format == DateTimeFormat.Year || format == DateTimeFormat.YYYY ? "Y"
                : format == DateTimeFormat.QuarterYear || format == DateTimeFormat.YearWithQuarter || format == DateTimeFormat.YYYYQQ ? "YQ"
                : format == DateTimeFormat.Quarter || format == DateTimeFormat.Q || format == DateTimeFormat.QQ ? "Q" : null;
            if (levels != null)
            {
                return FiscalPeriod(dialect, column, fiscalStart, levels);
            }

            string part;
            switch (format)
            {
                case DateTimeFormat.Quarter:
                case DateTimeFormat.Q:
                case DateTimeFormat.QQ:
                    part = "quarteronly";
                    break;
                case DateTimeFormat.Hour:
                    part = "houronly";
                    break;
                case DateTimeFormat.Minute:
                    part = "minuteonly";
                    break;
                case DateTimeFormat.Second:
                    part = "secondonly";
                    break;
                case DateTimeFormat.Time:
                case DateTimeFormat.T:
                    part = "time";
                    break;
                case DateTimeFormat.WeekYear:
                    return Concat(dialect, IsoWeekDate(dialect, column, "%Y", "IYYY", "%x"), "'-W'", IsoWeekDate(dialect, column, null, "IW", "%v"));
                case DateTimeFormat.WeekOfYear:
                case DateTimeFormat.Week:
                case DateTimeFormat.WW:
                    return Concat(dialect, "'W'", IsoWeekDate(dialect, column, null, "IW", "%v"));
                case DateTimeFormat.DayOfWeek:
                    return dialect == RelationalEngine.Dialect.Sqlite ? "trim(substr('Sunday   Monday   Tuesday  WednesdayThursday Friday   Saturday ', strftime('%w', " + column + ") * 9 + 1, 9))"
                        : dialect == RelationalEngine.Dialect.PostgreSql ? "to_char(" + column + ", 'FMDay')"
                        : dialect == RelationalEngine.Dialect.MySql ? "DAYNAME(" + column + ")" : "DATENAME(weekday, " + column + ")";
                case DateTimeFormat.DayMonthYear:
                    part = "daymonthyear";
                    break;
                case DateTimeFormat.MonthDayYear:
                    part = "monthdayyear";
                    break;
                case DateTimeFormat.MMMM:
                    part = "monthofyear";
                    break;
                case DateTimeFormat.MMMMdd:
                    part = "monthday";
                    break;
                case DateTimeFormat.YYYYMMMM:
                case DateTimeFormat.MMMMYYYY:
                case DateTimeFormat.YYYYMMM:
                    part = "monthstart";
                    break;
                case DateTimeFormat.DD:
                    part = "dayonly";
                    break;
                case DateTimeFormat.ShortDateTime:
                case DateTimeFormat.MediumDateTime:
                    part = "minute";
                    break;
                case DateTimeFormat.Year:
                case DateTimeFormat.YYYY:
                    part = "year";
                    break;
                case DateTimeFormat.QuarterYear:
                case DateTimeFormat.YearWithQuarter:
                case DateTimeFormat.YYYYQQ:
                    part = "quarter";
                    break;
                case DateTimeFormat.MonthYear:
                case DateTimeFormat.YearMonth:
                case DateTimeFormat.YearAndMonth:
                case DateTimeFormat.MonthAndYear:
                    part = "month";
                    break;
                case DateTimeFormat.Month:
                case DateTimeFormat.MonthName:
                    part = "monthonly";
                    break;
                case DateTimeFormat.Day:
                    part = "dayonly";
                    break;
                case DateTimeFormat.DateMonthYear:
                case DateTimeFormat.YearMonthDay:
                case DateTimeFormat.YYYYMMDD:
                case DateTimeFormat.Year_Month_Day:
                case DateTimeFormat.Date:
                case DateTimeFormat.ShortDate:
                case DateTimeFormat.ExactDate:
                case DateTimeFormat.YYYYMMMMDD:
                case DateTimeFormat.MediumDate:
                    part = "day";
                    break;
                case DateTimeFormat.DateHour:
                case DateTimeFormat.DayMonthYearHour:
                case DateTimeFormat.YearMonthDayHour:
                case DateTimeFormat.Year_Month_Date_Hour:
                    part = "hour";
                    break;
                default:
                    return column;
            }

            return DatePart(dialect, column, part);
        }

        private static string DatePart(RelationalEngine.Dialect dialect, string column, string part)
        {
            var formats = new Dictionary<string, string[]>
            {
                // SQLite, PostgreSQL, MySQL, SQL Server
                { "year", new[] { "%Y", "YYYY", "%Y", "yyyy" } },
                { "month", new[] { "%Y-%m", "YYYY-MM", "%Y-%m", "yyyy-MM" } },
                { "monthonly", new[] { "%m", "MM", "%m", "MM" } },
                { "dayonly", new[] { "%d", "DD", "%d", "dd" } },
                { "day", new[] { "%Y-%m-%d", "YYYY-MM-DD", "%Y-%m-%d", "yyyy-MM-dd" } },
                { "hour", new[] { "%Y-%m-%d %H", "YYYY-MM-DD HH24", "%Y-%m-%d %H", "yyyy-MM-dd HH" } },
                { "minute", new[] { "%Y-%m-%d %H:%M", "YYYY-MM-DD HH24:MI", "%Y-%m-%d %H:%i", "yyyy-MM-dd HH:mm" } },
                { "houronly", new[] { "%H", "HH24", "%H", "HH" } },
                { "minuteonly", new[] { "%M", "MI", "%i", "mm" } },
                { "secondonly", new[] { "%S", "SS", "%s", "ss" } },
                { "time", new[] { "%H:%M:%S", "HH24:MI:SS", "%H:%i:%s", "HH:mm:ss" } },
                { "daymonthyear", new[] { "%d/%m/%Y", "DD/MM/YYYY", "%d/%m/%Y", "dd/MM/yyyy" } },
                { "monthdayyear", new[] { "%m/%d/%Y", "MM/DD/YYYY", "%m/%d/%Y", "MM/dd/yyyy" } },
                // A month, a month's day, a year's month, as a date of that month (year 2000, day 1) for their labels.
                { "monthofyear", new[] { "2000-%m-01", "2000-MM-01", "2000-%m-01", "2000-MM-01" } },
                { "monthday", new[] { "2000-%m-%d", "2000-MM-DD", "2000-%m-%d", "2000-MM-dd" } },
                { "monthstart", new[] { "%Y-%m-01", "YYYY-MM-01", "%Y-%m-01", "yyyy-MM-01" } }
            };
            if (part == "quarteronly")
            {
                return Concat(dialect, "'Q'", DateNumber(dialect, column, "quarter"));
            }

            switch (dialect)
            {
                case RelationalEngine.Dialect.Sqlite:
                    return part == "quarter"
                        ? "(strftime('%Y', " + column + ") || '-Q' || " + DateNumber(dialect, column, "quarter") + ")"
                        : "strftime('" + formats[part][0] + "', " + column + ")";
                case RelationalEngine.Dialect.PostgreSql:
                    return part == "quarter" ? "to_char(" + column + ", 'YYYY-\"Q\"Q')" : "to_char(" + column + ", '" + formats[part][1] + "')";
                case RelationalEngine.Dialect.MySql:
                    return part == "quarter" ? "CONCAT(YEAR(" + column + "), '-Q', QUARTER(" + column + "))" : "DATE_FORMAT(" + column + ", '" + formats[part][2] + "')";
                default:
                    return part == "quarter"
                        ? "CONCAT(YEAR(" + column + "), '-Q', DATEPART(quarter, " + column + "))"
                        : "FORMAT(" + column + ", '" + formats[part][3] + "')";
            }
        }

        /// <summary>
        /// Returns the fiscal periods <paramref name="levels"/> names (Y year, H half, Q quarter, M month, W week, in that
        /// order) of the date column, the fiscal year starting in month <paramref name="start"/>: "FY 2023/24 Q4 03 W11"
        /// (a year that starts in January "FY 2024"; the month is the calendar month, the week the ISO week).
        /// </summary>
        private static string FiscalPeriod(RelationalEngine.Dialect dialect, string column, int start, string levels)
        {
            var sqlite = dialect == RelationalEngine.Dialect.Sqlite;
            var year = DateNumber(dialect, column, "year");
            var month = DateNumber(dialect, column, "month");
            var fiscalMonth = "((" + month + " + " + (12 - start) + ") % 12)";
            var divide = dialect == RelationalEngine.Dialect.MySql ? " DIV " : " / ";
            var fiscalYear = "(" + year + " - CASE WHEN " + month + " < " + start + " THEN 1 ELSE 0 END)";
            var next = "((" + fiscalYear + " + 1) % 100)";
            var parts = new List<string>();
            foreach (var level in levels)
            {
                switch (level)
                {
                    case 'Y':
                        parts.Add(start == 1 ? Concat(dialect, "'FY '", fiscalYear)
                            : Concat(dialect, "'FY '", fiscalYear, "'/'", sqlite ? "substr('0' || " + next + ", -2)" : "RIGHT(CONCAT('0', " + next + "), 2)"));
                        break;
                    case 'H':
                        parts.Add(Concat(dialect, "'H'", "(" + fiscalMonth + divide + "6 + 1)"));
                        break;
                    case 'Q':
                        parts.Add(Concat(dialect, "'Q'", "(" + fiscalMonth + divide + "3 + 1)"));
                        break;
                    case 'M':
                        parts.Add(DatePart(dialect, column, "monthonly"));
                        break;
                    default:
                        parts.Add(DateExpression(dialect, column, DateTimeFormat.WeekOfYear));
                        break;
                }
            }

            return Concat(dialect, parts.SelectMany((p, i) => i == 0 ? new[] { p } : new[] { "' '", p }).ToArray());
        }

        /// <summary>Returns the number of the date column's year, quarter, month or weekday (Sunday first) in the dialect.</summary>
        private static string DateNumber(RelationalEngine.Dialect dialect, string column, string part)
        {
            switch (dialect)
            {
                case RelationalEngine.Dialect.Sqlite:
                    return part == "quarter" ? "((CAST(strftime('%m', " + column + ") AS INTEGER) + 2) / 3)"
                        : "CAST(strftime('" + (part == "year" ? "%Y" : part == "month" ? "%m" : "%w") + "', " + column + ") AS INTEGER)";
                case RelationalEngine.Dialect.PostgreSql:
                    return "CAST(EXTRACT(" + (part == "weekday" ? "DOW" : part.ToUpperInvariant()) + " FROM " + column + ") AS INTEGER)";
                case RelationalEngine.Dialect.MySql:
                    return part == "weekday" ? "DAYOFWEEK(" + column + ")" : part.ToUpperInvariant() + "(" + column + ")";
                default:
                    return "DATEPART(" + part + ", " + column + ")";
            }
        }

        /// <summary>Joins the texts in the dialect, null where one is null (SQLite has no CONCAT, PostgreSQL's skips a null).</summary>
        private static string Concat(RelationalEngine.Dialect dialect, params string[] parts)
        {
            return parts.Length == 1 ? parts[0] : dialect == RelationalEngine.Dialect.Sqlite || dialect == RelationalEngine.Dialect.PostgreSql ? "(" + string.Join(" || ", parts) + ")" : "CONCAT(" + string.Join(", ", parts) + ")";
        }

        /// <summary>
        /// Returns the ISO week number (two digits) of the date column, or, with the SQLite format <paramref name="sqlite"/>,
        /// its ISO week's date so written (the year of its Thursday); the other dialects write it with their own format.
        /// </summary>
        private static string IsoWeekDate(RelationalEngine.Dialect dialect, string column, string sqlite, string postgreSql, string mySql)
        {
            switch (dialect)
            {
                case RelationalEngine.Dialect.Sqlite:
                    var thursday = "date(" + column + ", '-3 days', 'weekday 4')";
                    return sqlite != null ? "strftime('" + sqlite + "', " + thursday + ")" : "substr('0' || ((CAST(strftime('%j', " + thursday + ") AS INTEGER) - 1) / 7 + 1), -2)";
                case RelationalEngine.Dialect.PostgreSql:
                    return "to_char(" + column + ", '" + postgreSql + "')";
                case RelationalEngine.Dialect.MySql:
                    return "DATE_FORMAT(" + column + ", '" + mySql + "')";
                default:
                    return sqlite != null ? "YEAR(DATEADD(day, 3 - (DATEPART(weekday, " + column + ") + @@DATEFIRST + 5) % 7, " + column + "))" : "RIGHT(CONCAT('0', DATEPART(iso_week, " + column + ")), 2)";
            }
        }

        private string DimensionCondition(FilterColumn filter)
        {
            return Helpers.QueryBuilder.MemberCondition(filter, this.ColumnExpression, this.Dialect == RelationalEngine.Dialect.PostgreSql ? "TEXT" : this.Dialect == RelationalEngine.Dialect.MySql ? "CHAR" : null, this.AddParameter);
        }

        private string DateCondition(FilterColumn filter)
        {
            var info = filter.DateFilterInfo;
            if (info == null)
            {
                return null;
            }

            var column = this.ColumnExpression(filter.ColumnInfo);
            var range = Helpers.QueryBuilder.DateRangeOf(filter, this.engine.ConnectionType);
            if (range != null)
            {
                // SQLite keeps dates as text ("2024-01-05", "2024-01-05 00:00:00"): both sides are compared as datetime() writes them.
                Func<string, string> date = v => this.Dialect == RelationalEngine.Dialect.Sqlite ? "datetime(" + v + ")" : v;
                return Helpers.QueryBuilder.RangeCondition(range, date(column), v => date(this.AddParameter(this.DateValue(v))));
            }

            if (info.DateFilterList == null || (info.DateFilterList.Count == 0 && !Helpers.QueryBuilder.TicksNullDateAlone(filter)))
            {
                return null;
            }

            var dateColumn = filter.ColumnInfo;
            if (info.DateFormat != DateTimeFormat.None)
            {
                dateColumn = dateColumn.Clone();
                dateColumn.DateTimeFormat = info.DateFormat;
            }

            var expression = this.DimensionExpression(dateColumn);
            var list = string.Join(", ", info.DateFilterList.Select(v => this.AddParameter(v)));
            // Null and empty are told by the grouped value (text), which every database compares with '' (PostgreSQL compares no date with it).
            return Helpers.QueryBuilder.DropsDates(filter)
                ? WithNullAndEmpty(list.Length == 0 ? "(1 = 1)" : "(" + column + " IS NULL OR " + expression + " NOT IN (" + list + "))", filter, expression, false, this.AddParameter)
                : WithNullAndEmpty(list.Length == 0 ? "(1 = 0)" : "(" + expression + " IN (" + list + "))", filter, expression, true, this.AddParameter);
        }

        private object DateValue(string text)
        {
            return this.Dialect != RelationalEngine.Dialect.Sqlite ? Helpers.QueryBuilder.DateValue(text) : text;
        }

        private string MeasureCondition(FilterColumn filter, string expression)
        {
            var info = filter.MeasureFilterInfo;
            if (info == null || info.Values == null || info.Values.Count == 0)
            {
                return null;
            }

            var first = this.AddParameter(info.Values[0]);
            var comparison = Helpers.QueryBuilder.Comparison(info.Conditions);
            if (comparison.EndsWith("BETWEEN", StringComparison.Ordinal))
            {
                var second = this.AddParameter(info.Values.Count > 1 ? info.Values[1] : info.Values[0]);
                return "(" + expression + " " + comparison + " " + first + " AND " + second + ")";
            }

            return comparison != "=" || info.Values.Count == 1 ? "(" + expression + " " + comparison + " " + first + ")"
                : "(" + expression + " IN (" + first + ", " + string.Join(", ", info.Values.Skip(1).Select(v => this.AddParameter(v))) + "))";
        }

        /// <summary>
        /// Lets null and empty values pass the filter when it says they do (HasNull, HasEmpty), and
        /// keeps them out otherwise, both for a filter that keeps its values and one that drops them: false, not NULL, for a
        /// null value it keeps out, so that a NOT before it (an And not or Or not row) keeps that value. Only text is empty
        /// (MariaDB reads 0 as '').
        /// </summary>
        internal static string WithNullAndEmpty(string condition, FilterColumn filter, string column, bool include, Func<object, string> addParameter)
        {
            if (include)
            {
                if (filter.HasEmpty && Helpers.QueryBuilder.IsText(filter.ColumnInfo))
                {
                    condition = "(" + condition + " OR " + column + " = " + addParameter(string.Empty) + ")";
                }

                condition = "(" + condition + (filter.HasNull ? " OR " + column + " IS NULL)" : " AND " + column + " IS NOT NULL)");
            }
            else
            {
                if (!filter.HasNull)
                {
                    condition = "(" + condition + " AND " + column + " IS NOT NULL)";
                }

                if (!filter.HasEmpty && Helpers.QueryBuilder.IsText(filter.ColumnInfo))
                {
                    condition = "(" + condition + " AND (" + column + " IS NULL OR " + column + " <> " + addParameter(string.Empty) + "))";
                }
            }

            return condition;
        }

        private string UserValue(object value)
        {
            string name;
            if (!this.userValues.TryGetValue((string)value, out name))
            {
                this.userValues[(string)value] = name = this.AddParameter(value);
            }

            return name;
        }

        private string AddParameter(object value)
        {
            var name = "@p" + this.Parameters.Count.ToString(CultureInfo.InvariantCulture);
            this.Parameters.Add(new KeyValuePair<string, object>(name, value));
            return name;
        }
    }

    /// <summary>
    /// Reads a CSV file (RFC 4180: commas, quoted fields with doubled quotes and line breaks).
    /// </summary>
    internal static class CsvReader
    {
        public static List<string[]> Read(string path)
        {
            return Parse(System.IO.File.ReadAllText(path), ',');
        }

        /// <summary>Splits CSV text into rows of fields at the separator; quoted fields may hold it.</summary>
        public static List<string[]> Parse(string text, char separator)
        {
            var rows = new List<string[]>();
            var fields = new List<string>();
            var field = new StringBuilder();
            var quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == separator)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }

                    fields.Add(field.ToString());
                    field.Clear();
                    rows.Add(fields.ToArray());
                    fields.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }

            if (field.Length > 0 || fields.Count > 0)
            {
                fields.Add(field.ToString());
                rows.Add(fields.ToArray());
            }

            return rows;
        }
    }
}
