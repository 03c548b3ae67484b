using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;

namespace Syncfusion.Dashboard.Base.Helpers
{
    /// <summary>
    /// Writes the SELECT of a data source designed in tables: the chosen columns of the chosen
    /// tables, the tables joined as their relations say, and the rows kept by the initial filters.
    /// Filter values and the values join conditions compare with are added to <see cref="Parameters"/>,
    /// never to the text, each under a name no other query of the process uses; a command that runs
    /// the text (as it is, wrapped or as a subquery) gets them from <see cref="BindParameters"/>.
    /// </summary>
    public class QueryBuilder
    {
        /// <summary>The name of the node that holds a data source's calculated columns.</summary>
        public const string ExpressionFields = "Expression Fields";

        /// <summary>The start of the names the values of the written queries take.</summary>
        private const string ValuePrefix = "@QueryValue";

        /// <summary>The values of every query written in the process, by their names.</summary>
        private static readonly ConcurrentDictionary<string, object> Values = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>A string literal, a quoted name, a ? marker or a parameter name in a command's text.</summary>
        private static readonly Regex Markers = new Regex("'(?:[^']|'')*'|\"(?:[^\"]|\"\")*\"|\\[[^\\]]*\\]|`[^`]*`|\\?|@\\w+", RegexOptions.Compiled);

        private static long lastValue;

        private readonly string open;

        private readonly string close;

        public QueryBuilder(string open, string close)
        {
            this.open = open;
            this.close = close;
            this.Parameters = new List<KeyValuePair<string, object>>();
        }

        /// <summary>Gets or sets the connection string the queries are run with.</summary>
        public string ConnectionString { get; set; }

        /// <summary>Gets or sets the client the queries are run through (an ODBC command gets the values as ? from <see cref="BindParameters"/>).</summary>
        public ConnectionProviderType ConnectionType { get; set; }

        /// <summary>Gets or sets the database behind an ODBC connection.</summary>
        public OdbcDbmsType OdbcDbmsServerType { get; set; }

        /// <summary>Gets or sets the signed-in user, whose details user filters compare with.</summary>
        public CurrentUser User { get; set; }

        /// <summary>Gets the values of the parameters of the last query written, in the order they stand in it.</summary>
        public List<KeyValuePair<string, object>> Parameters { get; private set; }

        /// <summary>Gets the dialect the queries are written in, told by the quotes (SQL Server's [ ], MySQL's ` `) and the client (SQLite), else PostgreSQL's.</summary>
        private Engine.RelationalEngine.Dialect Dialect
        {
            get
            {
                var sqlite = this is Serialization.HelperClasses.SqliteQueryBuilder || this.ConnectionType == ConnectionProviderType.SQLite;
                return this.open == "[" ? Engine.RelationalEngine.Dialect.SqlServer : this.open == "`" ? Engine.RelationalEngine.Dialect.MySql : sqlite ? Engine.RelationalEngine.Dialect.Sqlite : Engine.RelationalEngine.Dialect.PostgreSql;
            }
        }

        /// <summary>
        /// Binds to the command the value of each name of a written query that its text holds.
        /// An ODBC command takes its values by place: each name it holds (of a written query, or of
        /// a parameter the command already has) becomes ?, and the parameters are put in the order
        /// the markers stand in the text.
        /// </summary>
        public static DbCommand BindParameters(DbCommand command)
        {
            var text = command?.CommandText;
            if (string.IsNullOrEmpty(text) || text.IndexOf('@') < 0)
            {
                return command;
            }

            if (!(command is OdbcCommand))
            {
                foreach (Match match in Markers.Matches(text))
                {
                    object value;
                    if (match.Value[0] == '@' && !command.Parameters.Contains(match.Value) && Values.TryGetValue(match.Value, out value))
                    {
                        command.Parameters.Add(NewParameter(command, match.Value, value));
                    }
                }

                return command;
            }

            var existing = command.Parameters.Cast<DbParameter>().ToList();
            var unnamed = new Queue<DbParameter>(existing.Where(p => string.IsNullOrEmpty(p.ParameterName) || text.IndexOf(p.ParameterName, StringComparison.OrdinalIgnoreCase) < 0));
            var ordered = new List<DbParameter>();
            var rewritten = false;
            var sql = Markers.Replace(text, match =>
            {
                if (match.Value == "?")
                {
                    if (unnamed.Count > 0)
                    {
                        ordered.Add(unnamed.Dequeue());
                    }

                    return match.Value;
                }

                object value = null;
                var own = existing.FirstOrDefault(p => string.Equals(p.ParameterName, match.Value, StringComparison.OrdinalIgnoreCase));
                if (match.Value[0] != '@' || (own == null && !Values.TryGetValue(match.Value, out value)))
                {
                    return match.Value;
                }

                ordered.Add(own != null && !ordered.Contains(own) ? own : NewParameter(command, match.Value, own != null ? own.Value : value));
                rewritten = true;
                return "?";
            });
            if (rewritten)
            {
                command.CommandText = sql;
                command.Parameters.Clear();
                ordered.AddRange(unnamed);
                ordered.ForEach(p => command.Parameters.Add(p));
            }

            return command;
        }

        /// <summary>Quotes a name as the database quotes identifiers.</summary>
        public string Quote(string name)
        {
            return this.open + (name ?? string.Empty).Replace(this.close, this.close + this.close) + this.close;
        }

        /// <summary>
        /// Returns the SELECT of the selected columns of the tables (every column of a table with
        /// none selected), with the calculated columns of the Expression Fields node, over the
        /// joined tables and kept by the filters.
        /// </summary>
        public string GetQueryFromParent(List<SchemaInfo> schemaInfoCollection, List<FilterColumn> filters, List<TableRelation> relations)
        {
            this.Parameters.Clear();
            var tables = Tables(schemaInfoCollection);
            var columns = new List<string>();
            foreach (var table in tables)
            {
                var children = table.SchemaInfoCollection ?? new List<SchemaInfo>();
                var selected = children.Where(c => c.IsSelected).ToList();
                columns.AddRange((selected.Count > 0 ? selected : children).Select(c => this.ColumnKey(c) + " AS " + this.Quote(c.UniqueColumnName ?? c.ColumnName)));
            }

            foreach (var expression in (schemaInfoCollection ?? new List<SchemaInfo>()).Where(IsExpressionNode).SelectMany(e => e.SchemaInfoCollection ?? new List<SchemaInfo>()))
            {
                var text = expression.Expression?.FormattedExpression ?? expression.Expression?.Expression;
                if (expression.Expression != null && expression.Expression.IsUserFilter && !string.IsNullOrEmpty(expression.Expression.UserFormattedExpression))
                {
                    text = UserFilter(expression.Expression, this.User, this.AddParameter);
                }

                if (!string.IsNullOrEmpty(text))
                {
                    columns.Add("(" + text + ") AS " + this.Quote(expression.UniqueColumnName ?? expression.ColumnName));
                }
            }

            var sql = new StringBuilder("SELECT ");
            sql.Append(columns.Count == 0 ? "*" : string.Join(", ", columns));
            var from = this.From(relations, schemaInfoCollection);
            sql.Append(" FROM ").Append(from);
            sql.Append(this.Where(filters, from, schemaInfoCollection));
            return sql.ToString();
        }

        /// <summary>
        /// Returns a user filter's column: 'True' on the rows of the signed-in user, whose detail
        /// (name, full name or e-mail, as the filter asks) is the parameter <paramref name="addParameter"/> names, else 'False'.
        /// </summary>
        internal static string UserFilter(ExpressionColumn expression, CurrentUser user, Func<object, string> addParameter)
        {
            user = user ?? new CurrentUser();
            var value = expression.UserFunctionType == UserFunctionType.CurrentEmail ? user.Email
                : expression.UserFunctionType == UserFunctionType.CurrentFullName ? user.FullName : user.UserName;
            return "CASE WHEN " + expression.UserFormattedExpression.Replace(Engine.ExpressionStringGeneration.UserValuePlaceholder, addParameter(value ?? string.Empty)) + " THEN 'True' ELSE 'False' END";
        }

        /// <summary>
        /// Returns the tables a query reads from: the first table, and each table a relation
        /// joins to it with the relation's join and conditions.
        /// </summary>
        public string From(List<TableRelation> relations, List<SchemaInfo> schemaInfoCollection)
        {
            var tables = Tables(schemaInfoCollection);
            if (tables.Count == 0)
            {
                return string.Empty;
            }

            var from = new StringBuilder();
            var joined = new List<SchemaInfo>();
            var usable = (relations ?? new List<TableRelation>()).Where(r => r != null && tables.Any(t => t.UniqueColumnName == r.RightTableUniqueColumnName)).ToList();
            var first = tables.FirstOrDefault(t => !usable.Any(r => r.RightTableUniqueColumnName == t.UniqueColumnName)) ?? tables[0];
            from.Append(this.TableReference(first));
            joined.Add(first);
            foreach (var relation in usable)
            {
                var right = tables.First(t => t.UniqueColumnName == relation.RightTableUniqueColumnName);
                if (joined.Contains(right))
                {
                    continue;
                }

                joined.Add(right);
                var join = (relation.JoinRelation ?? string.Empty).IndexOf("Left", StringComparison.OrdinalIgnoreCase) >= 0 ? " LEFT OUTER JOIN " : " INNER JOIN ";
                from.Append(join).Append(this.TableReference(right)).Append(" ON ").Append(this.JoinCondition(relation, tables));
            }

            // Tables that no relation joins are read beside the others, as the designer shows them.
            foreach (var table in tables.Where(t => !joined.Contains(t)))
            {
                from.Append(", ").Append(this.TableReference(table));
            }

            return from.ToString();
        }

        /// <summary>
        /// Returns the WHERE clause of the initial filters (empty when none keeps rows out); a row's own Top N ranks the members of the rows of
        /// <paramref name="from"/> (the tables of <paramref name="schemaInfoCollection"/>), none without it.
        /// </summary>
        public string Where(List<FilterColumn> filters, string from = null, List<SchemaInfo> schemaInfoCollection = null)
        {
            var columns = (schemaInfoCollection ?? new List<SchemaInfo>()).SelectMany(t => t.SchemaInfoCollection ?? new List<SchemaInfo>()).ToList();
            Func<FilterColumn, string> condition = f => !f.IsTop || string.IsNullOrEmpty(from) ? this.FilterCondition(f)
                : Engine.SqlQuery.TopRow(f, this.FilterCondition(f), this.Dialect, this.Quote, from, this.ColumnKey, c => c.IsExpression && c.IsAggregation ? this.ColumnKey(c) : Engine.SqlQuery.Summary(this.Dialect, c.SummaryType, this.ColumnKey(c), null), columns, this.AddParameter);
            var conditions = JoinConditions((filters ?? new List<FilterColumn>()).Where(f => f != null && f.ColumnInfo != null)
                .Select(f => new KeyValuePair<FilterColumn, string>(f, condition(f))), filters);
            return conditions.Length == 0 ? string.Empty : " WHERE " + conditions;
        }

        /// <summary>Returns the column as the query names it: its key, or its quoted table and name.</summary>
        public string ColumnKey(SchemaInfo column)
        {
            if (column.IsExpression && column.Expression != null && !string.IsNullOrEmpty(column.Expression.FormattedExpression))
            {
                return "(" + column.Expression.FormattedExpression + ")";
            }

            if (!string.IsNullOrEmpty(column.Key))
            {
                return column.Key;
            }

            return (string.IsNullOrEmpty(column.TableName) ? string.Empty : this.Quote(column.TableName) + ".") + this.Quote(column.ColumnName ?? column.UniqueColumnName);
        }

        /// <summary>
        /// Returns the column converted to the data type the user chose for it (the schema's
        /// DataType), in a database's formats of text, whole number, real number, decimal, date and
        /// boolean ({0} stands for the column); a type with no format leaves the column as it is.
        /// </summary>
        public static string Cast(string column, SchemaInfo schema, params string[] formats)
        {
            var type = ManagedType.GetManagedType(schema?.DataType);
            var index = type == typeof(string) ? 0
                : type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte) ? 1
                : type == typeof(double) || type == typeof(float) ? 2
                : type == typeof(decimal) ? 3
                : type == typeof(DateTime) ? 4
                : type == typeof(bool) ? 5 : -1;
            return index < 0 || index >= formats.Length ? column : string.Format(CultureInfo.InvariantCulture, formats[index], column);
        }

        /// <summary>Returns the name of a new parameter holding the value, kept where <see cref="BindParameters"/> finds it.</summary>
        public string AddParameter(object value)
        {
            var name = ValuePrefix + Interlocked.Increment(ref lastValue).ToString(CultureInfo.InvariantCulture);
            Values[name] = value;
            this.Parameters.Add(new KeyValuePair<string, object>(name, value));
            return name;
        }

        private static DbParameter NewParameter(DbCommand command, string name, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }

        /// <summary>Returns the table nodes of the collection (its Expression Fields node left out).</summary>
        internal static List<SchemaInfo> Tables(List<SchemaInfo> schemaInfoCollection)
        {
            return (schemaInfoCollection ?? new List<SchemaInfo>()).Where(t => t != null && !IsExpressionNode(t)).ToList();
        }

        private static bool IsExpressionNode(SchemaInfo schema)
        {
            return schema.ColumnName == ExpressionFields || (schema.IsExpression && (schema.SchemaInfoCollection?.Count ?? 0) > 0);
        }

        /// <summary>
        /// Returns the table as a query reads it: its key (the table's name in its schema), or its
        /// quoted name, aliased by its unique name, which the keys of its columns name it by.
        /// </summary>
        private string TableReference(SchemaInfo table)
        {
            var name = string.IsNullOrEmpty(table.TableName) ? table.ColumnName : table.TableName;
            var source = string.IsNullOrEmpty(table.Key) ? this.Quote(name) : table.Key;
            return source + " " + this.Quote(table.UniqueColumnName ?? name);
        }

        private string JoinCondition(TableRelation relation, List<SchemaInfo> tables)
        {
            var columns = tables.SelectMany(t => t.SchemaInfoCollection ?? new List<SchemaInfo>()).ToList();
            var condition = new StringBuilder();
            foreach (var item in relation.RelationshipConditions ?? new List<Serialization.DataSources.RelationshipCondtion>())
            {
                var left = columns.FirstOrDefault(c => c.UniqueColumnName == item.LeftUniqueColumnName);
                var right = columns.FirstOrDefault(c => c.UniqueColumnName == item.RightUniqueColumnName);
                if (left == null || (right == null && !item.IsValueChecked))
                {
                    continue;
                }

                if (condition.Length > 0)
                {
                    condition.Append(string.Equals(item.ConditionRelationShip, "OR", StringComparison.OrdinalIgnoreCase) ? " OR " : " AND ");
                }

                condition.Append(this.ColumnKey(left)).Append(' ').Append(Operator(item.Condition)).Append(' ')
                    .Append(item.IsValueChecked ? this.AddParameter(item.SelectedRightColumnValue ?? string.Empty) : this.ColumnKey(right));
            }

            return condition.Length == 0 ? "1 = 1" : condition.ToString();
        }

        /// <summary>Returns the comparison a join condition names ("=", "!=", "&gt;=", ... or the words for them); "=" otherwise.</summary>
        private static string Operator(string condition)
        {
            var text = (condition ?? string.Empty).Trim();
            switch (text)
            {
                case "=":
                case "<>":
                case ">":
                case "<":
                case ">=":
                case "<=":
                    return text;
                case "!=":
                    return "<>";
            }

            var words = text.Replace(" ", string.Empty).ToUpperInvariant();
            if (words.Contains("NOTEQUAL"))
            {
                return "<>";
            }

            if (words.Contains("GREATERTHANOREQUAL"))
            {
                return ">=";
            }

            if (words.Contains("LESSTHANOREQUAL"))
            {
                return "<=";
            }

            return words.Contains("GREATERTHAN") ? ">" : words.Contains("LESSTHAN") ? "<" : "=";
        }

        private string FilterCondition(FilterColumn filter)
        {
            var column = this.ColumnKey(filter.ColumnInfo);
            var mySql = this.Dialect == Engine.RelationalEngine.Dialect.MySql && !(this is Serialization.HelperClasses.HiveQueryBuilder);
            var members = MemberCondition(filter, c => column, this is Serialization.HelperClasses.PostgreSqlQueryBuilder || this.ConnectionType == ConnectionProviderType.PostgreSQL ? "TEXT" : mySql ? "CHAR" : null, this.AddParameter);
            if (members != null)
            {
                return members;
            }

            var boolean = BooleanCondition(filter, column, this.AddParameter);
            if (boolean != null)
            {
                return boolean;
            }

            var date = filter.DateFilterInfo;
            if (date != null)
            {
                // SQLite keeps dates as text ("2024-01-05", "2024-01-05 00:00:00"): both sides are compared as datetime() writes them.
                var sqlite = this is Serialization.HelperClasses.SqliteQueryBuilder || this.ConnectionType == ConnectionProviderType.SQLite;
                Func<string, string> value = v => sqlite ? "datetime(" + this.AddParameter(DateValue(v)) + ")" : this.AddParameter(DateValue(v));
                var dateColumn = sqlite ? "datetime(" + column + ")" : column;
                var range = DateRangeOf(filter, this.ConnectionType);
                if (range != null)
                {
                    return RangeCondition(range, dateColumn, value);
                }

                if (date.DateFilterList != null && (date.DateFilterList.Count > 0 || TicksNullDateAlone(filter)))
                {
                    // Values of a grouping (year, month…, fiscal periods) are compared with the column grouped alike, as a widget's query groups it.
                    var dialect = this.Dialect;
                    var grouped = Engine.SqlQuery.DateExpression(dialect, column, date.DateFormat, Engine.SqlQuery.FiscalStartMonth(filter.ColumnInfo), filter.ColumnInfo.FiscalYearFormat);
                    var list = string.Join(", ", date.DateFilterList.Select(v => grouped == column ? value(v) : this.AddParameter(v)));
                    return "(" + (list.Length == 0 ? (DropsDates(filter) ? "1 = 1" : "1 = 0") : (grouped == column ? dateColumn : grouped) + (DropsDates(filter) ? " NOT IN (" : " IN (") + list + ")") + (filter.HasNull ? " OR " + column + " IS NULL" : " AND " + column + " IS NOT NULL") + ")";
                }
            }

            var measure = filter.MeasureFilterInfo;
            if (measure == null || measure.Values == null || measure.Values.Count == 0)
            {
                return null;
            }

            var first = this.AddParameter(measure.Values[0]);
            var comparison = Comparison(measure.Conditions);
            if (comparison.EndsWith("BETWEEN", StringComparison.Ordinal))
            {
                var second = this.AddParameter(measure.Values.Count > 1 ? measure.Values[1] : measure.Values[0]);
                return "(" + column + " " + comparison + " " + first + " AND " + second + ")";
            }

            return "(" + column + " " + comparison + " " + first + ")";
        }

        /// <summary>Returns the comparison of a measure filter option under any of its names: BETWEEN or NOT BETWEEN for a range.</summary>
        internal static string Comparison(NumberFilterOption option)
        {
            switch (option)
            {
                case NumberFilterOption.NotEquals:
                case NumberFilterOption.Not_Equal_To:
                    return "<>";
                case NumberFilterOption.GreaterThan:
                    return ">";
                case NumberFilterOption.GreaterThanOrEqualTo:
                case NumberFilterOption.GreaterThanEqualTo:
                case NumberFilterOption.GreaterThanOrEqual:
                    return ">=";
                case NumberFilterOption.LessThan:
                    return "<";
                case NumberFilterOption.LessThanOrEqualTo:
                case NumberFilterOption.LessThanEqualTo:
                case NumberFilterOption.LessThanOrEqual:
                    return "<=";
                case NumberFilterOption.Between:
                case NumberFilterOption.InRange:
                case NumberFilterOption.Is_Between:
                    return "BETWEEN";
                case NumberFilterOption.NotBetween:
                case NumberFilterOption.NotInRange:
                case NumberFilterOption.Is_Not_Between:
                    return "NOT BETWEEN";
                default:
                    return "=";
            }
        }

        /// <summary>
        /// The dates a date filter keeps the rows between, null where it keeps no range (Range; FromToDateTime; the Filter
        /// window's ExactDate, whose after or before has one end only; Relative and the window's RelativeDate): its start and
        /// end, else its first and last listed dates, else those its relative date filter counts in its unit from today (or
        /// from its anchor date).
        /// </summary>
        internal static DateRange DateRangeOf(FilterColumn filter, ConnectionProviderType connectionType)
        {
            var date = filter.DateFilterInfo;
            if (date.Action != FilterColumnAction.Range && date.DateFilterType != InitialDateType.FromToDateTime && date.DateFilterType != InitialDateType.ExactDate
                && date.DateFilterType != InitialDateType.Relative && date.DateFilterType != InitialDateType.RelativeDate)
            {
                return null;
            }

            var relative = filter.RelativeDateFilter;
            var filtration = new RelativeDateFiltration();
            var counted = relative == null ? null
                : relative.RelativeDateFormatType == RelativeDateFormat.Year ? filtration.FilterRelativeDateByYear(relative, connectionType)
                : relative.RelativeDateFormatType == RelativeDateFormat.Quarter ? filtration.FilterRelativeDateByQuarter(relative, connectionType)
                : relative.RelativeDateFormatType == RelativeDateFormat.Month ? filtration.FilterRelativeDateByMonth(relative, connectionType)
                : relative.RelativeDateFormatType == RelativeDateFormat.Week ? filtration.FilterRelativeDateByWeek(relative, connectionType)
                : relative.RelativeDateFormatType == RelativeDateFormat.Day ? filtration.FilterRelativeDateByDay(relative, connectionType)
                : relative.RelativeDateFormatType == RelativeDateFormat.Hour ? RelativeDateFiltration.FilterRelativeDateByHour(relative, connectionType)
                : filtration.GetRelativeFilterRange(relative, connectionType);
            var range = new DateRange { Start = date.StartDate ?? date.DateFilterList?.FirstOrDefault() ?? counted?.Start, End = date.EndDate ?? date.DateFilterList?.LastOrDefault() ?? counted?.End };
            return string.IsNullOrEmpty(range.Start) && string.IsNullOrEmpty(range.End) ? null : range;
        }

        /// <summary>
        /// The condition that the column lies in the range: from its start and up to its end, each where the range has
        /// it, as <paramref name="value"/> writes it (a parameter).
        /// </summary>
        internal static string RangeCondition(DateRange range, string column, Func<string, string> value)
        {
            return "(" + string.Join(" AND ", new[] { Tuple.Create(range.Start, " >= "), Tuple.Create(range.End, " <= ") }.Where(end => !string.IsNullOrEmpty(end.Item1))
                .Select(end => column + end.Item2 + value(end.Item1))) + ")";
        }

        /// <summary>
        /// Whether the dates a date filter lists are the ones it drops: Exclude's; and those of the Filter window's In (its
        /// ticked dates kept) and Not_In (dropped), whose list holds the unticked dates unless it holds the ticked ones
        /// (IsSelectedItemsSerialized).
        /// </summary>
        internal static bool DropsDates(FilterColumn filter)
        {
            var action = filter.DateFilterInfo.Action;
            return action == FilterColumnAction.Exclude || (action == FilterColumnAction.In && !filter.IsSelectedItemsSerialized) || (action == FilterColumnAction.Not_In && filter.IsSelectedItemsSerialized);
        }

        /// <summary>
        /// The condition a dimension filter's value list is read by: the Filter window's list of 7 or more ticked values holds
        /// the unticked ones (IsExcept, unless it holds the ticked ones: IsSelectedItemsSerialized), which its Is_In drops and
        /// its Is_Not_In keeps.
        /// </summary>
        internal static TextFilterOption DimensionConditions(FilterColumn filter)
        {
            var conditions = filter.DimensionFilterInfo.Conditions;
            return !filter.IsExcept || filter.IsSelectedItemsSerialized ? conditions : conditions == TextFilterOption.Is_In ? TextFilterOption.Is_Not_In : conditions == TextFilterOption.Is_Not_In ? TextFilterOption.Is_In : conditions;
        }

        /// <summary>
        /// The condition of a value list row (its Text, read as <see cref="DimensionConditions"/> says) in the widget's query and the
        /// preview: the column that <paramref name="column"/> writes, as <see cref="MemberColumn"/> gives it in the dialect's text type
        /// <paramref name="text"/>, holds its values or not, null and empty values passing as HasNull and HasEmpty say; null for a row
        /// that lists no values and is no row of the "(null)" or "(blank)" item alone (see <see cref="TicksNullAlone"/>).
        /// </summary>
        internal static string MemberCondition(FilterColumn filter, Func<SchemaInfo, string> column, string text, Func<object, string> addParameter)
        {
            var info = filter.DimensionFilterInfo;
            if (info == null || info.Text == null || (info.Text.Count == 0 && info.Conditions != TextFilterOption.ExcludeAll && !TicksNullAlone(filter)))
            {
                return null;
            }

            var own = column(filter.ColumnInfo);
            var member = MemberColumn(own, filter.ColumnInfo, text);
            var values = MemberValues(filter, text);
            string condition;
            switch (DimensionConditions(filter))
            {
                case TextFilterOption.ExcludeAll:
                    return "1 = 0";
                case TextFilterOption.Exclude:
                case TextFilterOption.Exclusion:
                case TextFilterOption.NotEquals:
                case TextFilterOption.NotEqual:
                case TextFilterOption.Is_Not_In:
                    condition = values.Count == 0 ? "1 = 1" : "(" + member + " IS NULL OR " + MemberIn(own, member, filter.ColumnInfo, values, "NOT IN", addParameter) + ")";
                    return Engine.SqlQuery.WithNullAndEmpty(condition, filter, member, false, addParameter);
                case TextFilterOption.NotContains:
                case TextFilterOption.DoesNotContains:
                    condition = string.Join(" AND ", values.Select(v => member + " NOT LIKE " + addParameter("%" + v + "%")));
                    break;
                case TextFilterOption.Contains:
                case TextFilterOption.IndexOf:
                    condition = string.Join(" OR ", values.Select(v => member + " LIKE " + addParameter("%" + v + "%")));
                    break;
                case TextFilterOption.StartsWith:
                case TextFilterOption.Begins:
                    condition = string.Join(" OR ", values.Select(v => member + " LIKE " + addParameter(v + "%")));
                    break;
                case TextFilterOption.EndsWith:
                    condition = string.Join(" OR ", values.Select(v => member + " LIKE " + addParameter("%" + v)));
                    break;
                default:
                    condition = values.Count == 0 ? "1 = 0" : MemberIn(own, member, filter.ColumnInfo, values, "IN", addParameter);
                    break;
            }

            // Null and empty values pass as HasNull and HasEmpty say.
            return Engine.SqlQuery.WithNullAndEmpty("(" + condition + ")", filter, member, true, addParameter);
        }

        /// <summary>
        /// The column as a value list row compares it with its members, which are text: PostgreSQL compares no number with text,
        /// and MySQL (MariaDB) reads a text that is no number (a drilled "(Null)" point) as 0, so there a column of another type
        /// than text or date gives its text, of the dialect's type <paramref name="text"/> (TEXT, CHAR; null in another dialect).
        /// </summary>
        internal static string MemberColumn(string column, SchemaInfo schema, string text)
        {
            return text != null && !IsText(schema) ? "CAST(" + column + " AS " + text + ")" : column;
        }

        /// <summary>
        /// A value list row's values as <see cref="MemberColumn"/> gives the column (as its text type <paramref name="text"/>): a
        /// boolean, which MySql.Data and Npgsql list True and False, gives 1 and 0 in MySQL (BOOLEAN is TINYINT(1)), true and false
        /// in PostgreSQL.
        /// </summary>
        internal static List<string> MemberValues(FilterColumn filter, string text)
        {
            var mySql = text == "CHAR";
            return filter.DimensionFilterInfo.Text.Where(t => t != null).Select(t => text == null || IsText(filter.ColumnInfo) ? t : t == "True" ? (mySql ? "1" : "true") : t == "False" ? (mySql ? "0" : "false") : t).ToList();
        }

        /// <summary>
        /// The condition that a value list row's column, as <see cref="MemberColumn"/> gives it (<paramref name="member"/>), is
        /// (<paramref name="operation"/> IN) or is not (NOT IN) one of the values. A floating-point column given as its text is also
        /// compared as a number (its own <paramref name="column"/>) with each value that reads as one, as the list may write it
        /// otherwise than the server (1E-05: MariaDB's 0.00001, PostgreSQL's 1e-05; a MariaDB FLOAT's 1234567 through ODBC: 1234570);
        /// not one the designer made Double (IsDataTypeChanged), whose own column is another type (PostgreSQL compares no text with a number).
        /// A calculated field of numbers that is not cast (SQLite) is compared so too, a whole number's with whole numbers where the
        /// value reads as one (the designer types a field by its first row, and a NUMERIC column's 3 * 2 is whole, its 1.25 * 2 not): SQLite
        /// compares a column with a text by the column's type, but an expression has none, so its 10.0 or 4 is never '10' or '4'.
        /// </summary>
        internal static string MemberIn(string column, string member, SchemaInfo schema, List<string> values, string operation, Func<object, string> addParameter)
        {
            var type = ManagedType.GetManagedType(schema.DataType);
            var whole = type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte);
            var numbers = schema.IsDataTypeChanged || (member == column ? !schema.IsExpression || !Engine.CommonConstants.IsNumeric(type) : schema.DataType != "Double" && schema.DataType != "Single") ? new object[0]
                : values.Select(v => whole && long.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer) ? integer
                    : double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : (object)null).Where(n => n != null).ToArray();
            return member + " " + operation + " (" + string.Join(", ", values.Select(v => addParameter(v))) + ")"
                + (numbers.Length == 0 ? string.Empty : (operation == "IN" ? " OR " : " AND ") + column + " " + operation + " (" + string.Join(", ", numbers.Select(addParameter)) + ")");
        }

        /// <summary>
        /// Whether a value list row that lists no values is the Filter window's row of the "(null)" or "(blank)" item alone (or of
        /// both), written as its ticked items (IsSelectedItemsSerialized): Is_In with HasNull or HasEmpty (the null or empty rows),
        /// Is_Not_In without one of them (all but those). A row of nothing ticked is Is_In without both, or Is_Not_In with both (with
        /// HasNull alone where the list has no "(blank)" item, so no empty text), and a row of every value ticked (kept for its Top
        /// N) is Is_Not_In without them, not so written: each keeps every row.
        /// </summary>
        internal static bool TicksNullAlone(FilterColumn filter)
        {
            var conditions = DimensionConditions(filter);
            return conditions == TextFilterOption.Is_In ? filter.HasNull || filter.HasEmpty : conditions == TextFilterOption.Is_Not_In && filter.IsSelectedItemsSerialized && !(filter.HasNull && filter.HasEmpty);
        }

        /// <summary>
        /// Whether the column's values are compared with the empty text as text: a text or date column (a date's grouped value is
        /// text), or one of no known type; MariaDB and SQL Server read a number's 0 as equal to ''.
        /// </summary>
        internal static bool IsText(SchemaInfo column)
        {
            return column.DataType == null || column.DataType == "String" || column.DataType == "DateTime";
        }

        /// <summary>
        /// Whether a date list row that lists no dates is the Filter window's list row of the "(null)" item alone (marked
        /// IsSelectedItemsSerialized): In with HasNull (the blank rows), Not_In without (all but them).
        /// </summary>
        internal static bool TicksNullDateAlone(FilterColumn filter)
        {
            return filter.DateFilterInfo.DateFilterType == InitialDateType.InitialFilter && filter.IsSelectedItemsSerialized && filter.HasNull != DropsDates(filter);
        }

        /// <summary>
        /// The condition of a boolean filter (the Filter window's Null, True and False boxes): the column holds one of the values
        /// it keeps; null where it keeps all. False, not NULL, for a null value it keeps out, so that a NOT before it (an And not
        /// or Or not row) keeps that value.
        /// </summary>
        internal static string BooleanCondition(FilterColumn filter, string column, Func<object, string> addParameter)
        {
            var kept = filter.DimensionFilterInfo != null && filter.DimensionFilterInfo.IsBoolean ? filter.DimensionFilterInfo.SelectedBoolValues : null;
            if (kept == null || kept.Count == 0)
            {
                return null;
            }

            var values = kept.Where(v => v != "Null").Select(v => addParameter(v == "True")).ToList();
            return "(" + (values.Count == 0 ? "1 = 0" : column + " IN (" + string.Join(", ", values) + ")") + (kept.Contains("Null") ? " OR " + column + " IS NULL" : " AND " + column + " IS NOT NULL") + ")";
        }

        /// <summary>
        /// Joins the filters' conditions (none for a filter that keeps every row) by AND, those of the data source's Filter
        /// window rows (<paramref name="rows"/>: its initial filters) together in parentheses, in the rows' order: each after
        /// the first by the operator its row shows above it (SelectedOperator LogicalEquals: OR, LogicalGreater: AND NOT,
        /// LogicalGreaterOrEqual: OR NOT, any other: AND; the first row's is hidden), as SQL reads them (NOT, then AND, then OR).
        /// A row that comes first in its clause (the rows above it keep rows in the other clause, WHERE or HAVING) keeps its NOT.
        /// </summary>
        internal static string JoinConditions(IEnumerable<KeyValuePair<FilterColumn, string>> conditions, ICollection<FilterColumn> rows)
        {
            var joined = new List<string>();
            var group = -1;
            foreach (var condition in conditions.Where(c => !string.IsNullOrEmpty(c.Value)))
            {
                var operatorType = rows.Contains(condition.Key) ? condition.Key.SelectedOperator : Serialization.OperatorType.None;
                var not = operatorType == Serialization.OperatorType.LogicalGreater || operatorType == Serialization.OperatorType.LogicalGreaterOrEqual ? "NOT " : string.Empty;
                if (group >= 0 && rows.Contains(condition.Key))
                {
                    joined[group] += (operatorType == Serialization.OperatorType.LogicalEquals || operatorType == Serialization.OperatorType.LogicalGreaterOrEqual ? " OR " : " AND ") + not + condition.Value;
                    continue;
                }

                group = rows.Contains(condition.Key) ? joined.Count : group;
                joined.Add(not + condition.Value);
            }

            return string.Join(" AND ", joined.Select((condition, index) => index == group ? "(" + condition + ")" : condition));
        }

        /// <summary>A date value as a command parameter takes it: a date where the text reads as one, else the text.</summary>
        internal static object DateValue(string text)
        {
            DateTime date;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? (object)date : text;
        }
    }
}
