using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// Turns the expression of a calculated field, as the user writes it (columns as [Caption],
    /// dashboard parameters as @{{:Name}}, functions such as COUNTD, IF and TOTAL), into the
    /// expression kept with the field (columns as [UniqueColumnName], parameters by their id) and
    /// into the SQL of the data source's database (columns by their keys, functions in its dialect).
    /// </summary>
    public class ExpressionStringGeneration
    {
        /// <summary>The character that marks, in a formatted expression, a total function evaluated on its own (see <see cref="FindInnerFunctions"/>).</summary>
        public const char TotalIndicator = '\u007F';

        /// <summary>The text a user filter's <see cref="ReturnExpression"/> holds where the signed-in user's value goes.</summary>
        public const string UserValuePlaceholder = "@{{:DashboardCurrentUser}}";

        /// <summary>The date parts of DATEPART and DATENAME as numbers, in SQLite, PostgreSQL and MySQL ({0} is the date; weekday 1 is Sunday).</summary>
        private static readonly Dictionary<string, string[]> DateParts = new Dictionary<string, string[]>
        {
            { "year", new[] { "CAST(strftime('%Y', {0}) AS INTEGER)", "CAST(EXTRACT(YEAR FROM {0}) AS INTEGER)", "YEAR({0})" } },
            { "quarter", new[] { "((CAST(strftime('%m', {0}) AS INTEGER) + 2) / 3)", "CAST(EXTRACT(QUARTER FROM {0}) AS INTEGER)", "QUARTER({0})" } },
            { "month", new[] { "CAST(strftime('%m', {0}) AS INTEGER)", "CAST(EXTRACT(MONTH FROM {0}) AS INTEGER)", "MONTH({0})" } },
            { "dayofyear", new[] { "CAST(strftime('%j', {0}) AS INTEGER)", "CAST(EXTRACT(DOY FROM {0}) AS INTEGER)", "DAYOFYEAR({0})" } },
            { "day", new[] { "CAST(strftime('%d', {0}) AS INTEGER)", "CAST(EXTRACT(DAY FROM {0}) AS INTEGER)", "DAY({0})" } },
            { "weekday", new[] { "(CAST(strftime('%w', {0}) AS INTEGER) + 1)", "(CAST(EXTRACT(DOW FROM {0}) AS INTEGER) + 1)", "DAYOFWEEK({0})" } },
            { "hour", new[] { "CAST(strftime('%H', {0}) AS INTEGER)", "CAST(EXTRACT(HOUR FROM {0}) AS INTEGER)", "HOUR({0})" } },
            { "minute", new[] { "CAST(strftime('%M', {0}) AS INTEGER)", "CAST(EXTRACT(MINUTE FROM {0}) AS INTEGER)", "MINUTE({0})" } },
            { "second", new[] { "CAST(strftime('%S', {0}) AS INTEGER)", "CAST(FLOOR(EXTRACT(SECOND FROM {0})) AS INTEGER)", "SECOND({0})" } }
        };

        private static readonly Regex Reference = new Regex(@"\[([^\[\]]+)\]");

        /// <summary>A dashboard parameter's place in an expression or query, @{{:Name}} or @{{:Id}}.</summary>
        internal static readonly Regex Parameter = new Regex(@"@\{\{:(.*?)\}\}");

        /// <summary>A user filter: a column compared with a user function, either side first (the editor's hint writes CURRENTUSER()=[column_name]).</summary>
        private static readonly Regex UserFunction = new Regex(@"^\s*(?:\[(?<column>[^\[\]]+)\]\s*(?<operator>=|<>|!=)\s*(?<function>CURRENTUSER|FULLNAME|EMAIL)\s*\(\s*\)|(?<function>CURRENTUSER|FULLNAME|EMAIL)\s*\(\s*\)\s*(?<operator>=|<>|!=)\s*\[(?<column>[^\[\]]+)\])\s*$", RegexOptions.IgnoreCase);

        public ExpressionStringGeneration(ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsServerType)
        {
            this.ConnectionType = connectionType;
            this.OdbcDbmsServerType = odbcDbmsServerType;
            this.DataEngine = new RelationalEngine();
            this.UsedColumns = new List<string>();
        }

        /// <summary>Gets the user filter expression the last valid <see cref="IsValidServerExpression"/> call made: the column compared with <see cref="UserValuePlaceholder"/>.</summary>
        public static string ReturnExpression { get; private set; }

        /// <summary>Gets the detail of the user the last valid <see cref="IsValidServerExpression"/> call compares with.</summary>
        public static UserFunctionType FunctionType { get; private set; }

        public ConnectionProviderType ConnectionType { get; set; }

        public OdbcDbmsType OdbcDbmsServerType { get; set; }

        /// <summary>Gets or sets whether the data source is read from its extract (SQLite) rather than from its server.</summary>
        public bool IsExtractMode { get; set; }

        /// <summary>Gets or sets the engine of the data source; its dashboard parameters are the ones expressions name.</summary>
        public RelationalEngine DataEngine { get; set; }

        /// <summary>Gets the unique names of the columns the last formatted expression uses.</summary>
        public List<string> UsedColumns { get; private set; }

        private Dialect Kind
        {
            get
            {
                if (this.IsExtractMode)
                {
                    return Dialect.Sqlite;
                }

                switch (this.ConnectionType)
                {
                    case ConnectionProviderType.SqlServer:
                    case ConnectionProviderType.AZURE:
                    case ConnectionProviderType.MsSql:
                    case ConnectionProviderType.AzureSql:
                        return Dialect.SqlServer;
                    case ConnectionProviderType.PostgreSQL:
                    case ConnectionProviderType.NPGSQL:
                        return Dialect.PostgreSql;
                    case ConnectionProviderType.MySql:
                        return Dialect.MySql;
                    case ConnectionProviderType.Oracle:
                        return Dialect.Oracle;
                    case ConnectionProviderType.Hive:
                        return Dialect.Hive;
                    case ConnectionProviderType.Odbc:
                        switch (this.OdbcDbmsServerType)
                        {
                            case OdbcDbmsType.Sql:
                                return Dialect.SqlServer;
                            case OdbcDbmsType.MySql:
                                return Dialect.MySql;
                            case OdbcDbmsType.Oracle:
                            case OdbcDbmsType.OracleDb:
                                return Dialect.Oracle;
                            case OdbcDbmsType.PostgreSQL:
                                return Dialect.PostgreSql;
                            case OdbcDbmsType.Hive:
                                return Dialect.Hive;
                            case OdbcDbmsType.Sqlite:
                                return Dialect.Sqlite;
                            default:
                                return Dialect.Ansi;
                        }

                    default:
                        return Dialect.Sqlite;
                }
            }
        }

        /// <summary>
        /// Checks a user filter expression (a column compared with CURRENTUSER(), FULLNAME() or
        /// EMAIL()) and returns why it is not valid, or an empty string; a valid one leaves its SQL
        /// in <see cref="ReturnExpression"/> and the user detail in <see cref="FunctionType"/>.
        /// </summary>
        public static string IsValidServerExpression(string expression, IEnumerable<SchemaInfo> columns)
        {
            var match = UserFunction.Match(expression ?? string.Empty);
            if (!match.Success)
            {
                return "A user filter compares one column with CURRENTUSER(), FULLNAME() or EMAIL(), as [Column] = CURRENTUSER() or CURRENTUSER() = [Column].";
            }

            var column = (columns ?? Enumerable.Empty<SchemaInfo>()).FirstOrDefault(c => c.Caption == match.Groups["column"].Value || c.UniqueColumnName == match.Groups["column"].Value);
            if (column == null)
            {
                return "The column [" + match.Groups["column"].Value + "] is not in the data source.";
            }

            var function = match.Groups["function"].Value.ToUpperInvariant();
            FunctionType = function == "FULLNAME" ? UserFunctionType.CurrentFullName : function == "EMAIL" ? UserFunctionType.CurrentEmail : UserFunctionType.CurrentUsername;
            ReturnExpression = (string.IsNullOrEmpty(column.Key) ? "[" + column.ColumnName + "]" : column.Key) + (match.Groups["operator"].Value == "=" ? " = " : " <> ") + UserValuePlaceholder;
            return string.Empty;
        }

        /// <summary>
        /// Returns the SQL Server condition that is true when an argument of an ACOS or ASIN call
        /// of the expression lies outside -1..1 in some row of the tables, the IF that the
        /// validation query starts with.
        /// </summary>
        public static string EvaluateAcosFunction(string expression, string tableName)
        {
            var conditions = new List<string>();
            foreach (var name in new[] { "ACOS", "ASIN" })
            {
                foreach (var call in Calls(expression, name))
                {
                    var argument = call.Substring(name.Length + 1, call.Length - name.Length - 2);
                    conditions.Add("(" + argument + ") < -1 OR (" + argument + ") > 1");
                }
            }

            return "IF EXISTS (SELECT 1 FROM " + tableName + " WHERE " + (conditions.Count == 0 ? "1 = 0" : string.Join(" OR ", conditions)) + ")";
        }

        /// <summary>Returns each total function of a formatted expression: the text from its indicator through the function call it marks.</summary>
        public static List<string> FindInnerFunctions(string expression, string startIndicator)
        {
            var functions = new List<string>();
            var index = (expression ?? string.Empty).IndexOf(startIndicator, StringComparison.Ordinal);
            while (index >= 0)
            {
                var open = expression.IndexOf('(', index);
                var close = open < 0 ? -1 : MatchingBracket(expression, open);
                if (close < 0)
                {
                    break;
                }

                functions.Add(expression.Substring(index, close - index + 1));
                index = expression.IndexOf(startIndicator, close, StringComparison.Ordinal);
            }

            return functions;
        }

        /// <summary>Returns the expressions of the data source's calculated fields by their captions.</summary>
        public static Dictionary<string, string> SetExpressionNameCollection(List<SchemaInfo> schemaInfoCollection)
        {
            var names = new Dictionary<string, string>();
            foreach (var column in (schemaInfoCollection ?? new List<SchemaInfo>()).Where(s => s.ColumnName == QueryBuilder.ExpressionFields).SelectMany(s => s.SchemaInfoCollection ?? new List<SchemaInfo>()))
            {
                names[column.Caption ?? column.UniqueColumnName] = column.Expression?.DisplayText ?? column.Expression?.Expression;
            }

            return names;
        }

        /// <summary>
        /// Returns the expression kept with the field (<paramref name="isFormatted"/> false: columns
        /// as [UniqueColumnName]) or its SQL (true: columns by their keys, changed column types cast,
        /// calculated fields by their own SQL, functions in the database's dialect). Dashboard
        /// parameters stand by their id in both. <see cref="UsedColumns"/> gets the columns used.
        /// </summary>
        public string MultipleTableExpressionFormat(List<SchemaInfo> schemaInfoCollection, string expression, bool isFormatted, IEnumerable<SchemaInfo> originalColumnInfoCollection)
        {
            this.UsedColumns = new List<string>();
            if (string.IsNullOrEmpty(expression))
            {
                return expression;
            }

            var tables = schemaInfoCollection ?? new List<SchemaInfo>();
            var columns = (originalColumnInfoCollection != null && originalColumnInfoCollection.Any() ? originalColumnInfoCollection
                : QueryBuilder.Tables(tables).SelectMany(t => t.SchemaInfoCollection ?? new List<SchemaInfo>())).ToList();
            var expressions = tables.Where(s => s.ColumnName == QueryBuilder.ExpressionFields).SelectMany(s => s.SchemaInfoCollection ?? new List<SchemaInfo>()).ToList();
            var text = Reference.Replace(expression, match =>
            {
                var name = match.Groups[1].Value;
                var column = columns.FirstOrDefault(c => c.UniqueColumnName == name) ?? columns.FirstOrDefault(c => c.Caption == name);
                if (column != null)
                {
                    this.UsedColumns.Add(column.UniqueColumnName);
                    return isFormatted ? this.ColumnSql(column) : "[" + column.UniqueColumnName + "]";
                }

                var calculated = expressions.FirstOrDefault(c => c.UniqueColumnName == name) ?? expressions.FirstOrDefault(c => c.Caption == name);
                if (calculated != null && calculated.Expression != null)
                {
                    this.UsedColumns.Add(calculated.UniqueColumnName);
                    return isFormatted ? "(" + (calculated.Expression.FormattedExpression ?? calculated.Expression.Expression) + ")" : "[" + calculated.UniqueColumnName + "]";
                }

                return match.Value;
            });

            var parameters = this.DataEngine?.DashboardParameters ?? new List<DashboardParameter>();
            text = Parameter.Replace(text, match =>
            {
                var parameter = parameters.FirstOrDefault(p => string.Equals(p.ParameterName, match.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
                return parameter == null ? match.Value : "@{{:" + parameter.ParameterID + "}}";
            });

            return isFormatted ? this.GenerateExpression(text, null) : text;
        }

        /// <summary>
        /// Writes the functions of an expression in the database's dialect (COUNTD, STDEV, VAR,
        /// the text, number, date and logical functions of <see cref="ScalarFunctions"/>, IF, TOTAL); the texts that <paramref name="stringExpression"/> keys stand for are left as they are.
        /// </summary>
        public string GenerateExpression(string expression, Dictionary<string, string> stringExpression)
        {
            var text = this.GetAggregatedExpressionFunction(expression);
            text = this.ScalarFunctions(text);
            text = Rewrite(text, "IF", arguments => arguments.Count == 3 ? "CASE WHEN " + arguments[0] + " THEN " + arguments[1] + " ELSE " + arguments[2] + " END" : null);
            return Rewrite(text, "TOTAL", arguments => arguments.Count == 1 ? TotalIndicator + arguments[0].Trim() : null);
        }

        /// <summary>Writes COUNTD, STDEV and VAR calls of an expression as the database counts distinct values and computes the sample deviation and variance.</summary>
        public string GetAggregatedExpressionFunction(string expression)
        {
            var kind = this.Kind;
            var text = Rewrite(expression, "COUNTD", a => a.Count == 1 ? "COUNT(DISTINCT " + a[0] + ")" : null);
            text = Rewrite(text, "STDEV", a => a.Count != 1 ? null : kind == Dialect.SqlServer ? "STDEV(" + a[0] + ")" : kind == Dialect.Sqlite ? "sqrt(" + SqliteVariance(a[0]) + ")" : "STDDEV_SAMP(" + a[0] + ")");
            return Rewrite(text, "VAR", a => a.Count != 1 ? null : kind == Dialect.SqlServer ? "VAR(" + a[0] + ")" : kind == Dialect.Sqlite ? SqliteVariance(a[0]) : "VAR_SAMP(" + a[0] + ")");
        }

        /// <summary>Returns the expression of a calculated field as written against other tables (on publishing to another connection).</summary>
        public string GetExpressionColumnsInExpression(List<SchemaInfo> schemaInfoCollection, SchemaInfo expressionColumn, bool isFormatted)
        {
            return this.MultipleTableExpressionFormat(schemaInfoCollection, expressionColumn.Expression?.DisplayText ?? expressionColumn.Expression?.Expression, isFormatted, null);
        }

        /// <summary>
        /// Writes the editor's text, number, date and logical functions that SQLite, PostgreSQL or
        /// MySQL name or take otherwise in the database's dialect, by their signatures in the editor:
        /// CHAR, CONCAT, CONTAINS, STARTSWITH, ENDSWITH, LEFT, RIGHT, LEN (without trailing blanks), LOG (natural), ROUND (a half away from zero), TODAY, NOW,
        /// DATEADD and DATESUB (a number of days, a date), DAYDIFF (the days from the first date to the
        /// second), DATEPART and DATENAME (a part: year, quarter, month, dayofyear, day, weekday, hour,
        /// minute or second; a date), YEAR, MONTH, DAY, HOUR, MINUTE, ISNULL, ISNOTNULL and IFNULL.
        /// Other calls, and the calls of other databases, are left as typed.
        /// </summary>
        private string ScalarFunctions(string expression)
        {
            var names = new[] { "STARTSWITH", "ENDSWITH", "YEAR", "MONTH", "DAY", "HOUR", "MINUTE", "DATESUB", "DATENAME", "DATEPART", "DATEADD", "DAYDIFF", "TODAY", "NOW", "LEFT", "RIGHT", "LEN", "CHAR", "CONCAT", "LOG", "ROUND", "CONTAINS", "ISNULL", "ISNOTNULL", "IFNULL" };
            var kind = this.Kind;
            return kind != Dialect.Sqlite && kind != Dialect.PostgreSql && kind != Dialect.MySql ? expression
                : names.Aggregate(expression, (text, name) => Rewrite(text, name, a => ScalarFunction(kind, name, a)));
        }

        /// <summary>Returns the call of a function of <see cref="ScalarFunctions"/> in the dialect (the editor's own name where another function of the list writes it), or null.</summary>
        private static string ScalarFunction(Dialect kind, string name, List<string> a)
        {
            Func<string, string, string, string> pick = (sqlite, postgreSql, mySql) => kind == Dialect.Sqlite ? sqlite : kind == Dialect.PostgreSql ? postgreSql : mySql;
            var length = pick("length(", "LENGTH(", "CHAR_LENGTH(");
            // PostgreSQL's text functions take no number, and SQLite's text never equals a number.
            Func<string, string> text = value => kind == Dialect.MySql ? value : "CAST(" + value + " AS TEXT)";
            switch (name + "/" + a.Count)
            {
                case "STARTSWITH/2":
                    return "(LEFT(" + a[0] + ", " + length + text(a[1]) + ")) = " + text(a[1]) + ")";
                case "ENDSWITH/2":
                    return "(RIGHT(" + a[0] + ", " + length + text(a[1]) + ")) = " + text(a[1]) + ")";
                case "YEAR/1":
                case "MONTH/1":
                case "DAY/1":
                case "HOUR/1":
                case "MINUTE/1":
                    return "DATEPART(" + name + ", " + a[0] + ")";
                case "DATESUB/2":
                    return "DATEADD(-(" + a[0] + "), " + a[1] + ")";
                case "DATENAME/2":
                    var named = DatePart(a[0]);
                    if (named == "month" || named == "weekday")
                    {
                        var names = named == "month" ? CultureInfo.InvariantCulture.DateTimeFormat.MonthNames.Take(12) : CultureInfo.InvariantCulture.DateTimeFormat.DayNames;
                        return pick("CASE " + string.Format(CultureInfo.InvariantCulture, DateParts[named][0], a[1]) + string.Concat(names.Select((n, i) => " WHEN " + (i + 1) + " THEN '" + n + "'")) + " END",
                            "TO_CHAR(" + a[1] + (named == "month" ? ", 'FMMonth')" : ", 'FMDay')"), (named == "month" ? "MONTHNAME(" : "DAYNAME(") + a[1] + ")");
                    }

                    return named == null ? null : "CAST(DATEPART(" + named + ", " + a[1] + ") AS " + pick("TEXT", "TEXT", "CHAR") + ")";
                case "DATEPART/2":
                    string[] forms;
                    return DateParts.TryGetValue(DatePart(a[0]) ?? string.Empty, out forms) ? string.Format(CultureInfo.InvariantCulture, pick(forms[0], forms[1], forms[2]), a[1]) : null;
                case "DATEADD/2":
                    return pick("datetime(" + a[1] + ", (" + a[0] + ") || ' days')", "(" + a[1] + " + (" + a[0] + ") * INTERVAL '1 day')", "DATE_ADD(" + a[1] + ", INTERVAL (" + a[0] + ") DAY)");
                case "DAYDIFF/2":
                    return pick("CAST(julianday(date(" + a[1] + ")) - julianday(date(" + a[0] + ")) AS INTEGER)", "(CAST(" + a[1] + " AS DATE) - CAST(" + a[0] + " AS DATE))", "DATEDIFF(" + a[1] + ", " + a[0] + ")");
                case "TODAY/0":
                    return pick("date('now', 'localtime')", "CURRENT_DATE", "CURDATE()");
                case "NOW/0":
                    return pick("datetime('now', 'localtime')", null, null);
                case "LEFT/2":
                    return pick("substr(" + a[0] + ", 1, " + a[1] + ")", "LEFT(" + text(a[0]) + ", " + a[1] + ")", null);
                case "RIGHT/2":
                    return pick("substr(" + a[0] + ", -(" + a[1] + "))", "RIGHT(" + text(a[0]) + ", " + a[1] + ")", null);
                case "LEN/1":
                    return length + "RTRIM(" + text(a[0]) + "))";
                case "CHAR/1":
                    return pick(null, "CHR(CAST(" + a[0] + " AS INTEGER))", "CHAR(" + a[0] + " USING utf8mb4)");
                case "LOG/1":
                    return pick("ln(" + a[0] + ")", "LN(" + a[0] + ")", null);
                case "ROUND/1":
                    // PostgreSQL and MySQL round a half of a real number to the even one; as decimals, away from zero.
                    return pick(null, "ROUND(CAST(" + a[0] + " AS NUMERIC))", "ROUND(CAST(" + a[0] + " AS DECIMAL(65, 30)))");
                case "CONTAINS/2":
                    return pick("(instr(" + a[0] + ", " + a[1] + ") > 0)", "(strpos(" + text(a[0]) + ", " + text(a[1]) + ") > 0)", "(LOCATE(" + a[1] + ", " + a[0] + ") > 0)");
                case "ISNULL/1":
                    return "(" + a[0] + " IS NULL)";
                case "ISNOTNULL/1":
                    return "(" + a[0] + " IS NOT NULL)";
                case "IFNULL/2":
                    return "COALESCE(" + a[0] + ", " + a[1] + ")";
                default:
                    // CONCAT takes any number of values, a missing one as empty text: SQLite joins them with ||, MySQL with CONCAT_WS.
                    return name != "CONCAT" || a.Count == 0 ? null : pick("(" + string.Join(" || ", a.Select(v => "COALESCE(" + v + ", '')")) + ")", null, "CONCAT_WS(''," + string.Join(",", a) + ")");
            }
        }

        /// <summary>Returns the date part a DATEPART or DATENAME call names (in quotes or not) in lower case, or null.</summary>
        private static string DatePart(string argument)
        {
            var part = argument.Trim().Trim('"', '\'', ' ').ToLowerInvariant();
            return DateParts.ContainsKey(part) ? part : null;
        }

        /// <summary>
        /// Writes the row functions of a calculated column's SQL over a widget's summarised rows in
        /// the order <paramref name="order"/> gives (none: all rows at once): each RUNNING function
        /// as its summary of the rows up to the row, INDEX() as the row's number.
        /// </summary>
        internal static string RowFunctions(string expression, RelationalEngine.Dialect dialect, string order)
        {
            var window = string.IsNullOrEmpty(order) ? " OVER ()" : " OVER (ORDER BY " + order + " ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW)";
            Func<string, string> variance = x => dialect == RelationalEngine.Dialect.Sqlite
                ? "((1.0 * SUM((" + x + ") * (" + x + "))" + window + " - 1.0 * SUM(" + x + ")" + window + " * SUM(" + x + ")" + window + " / COUNT(" + x + ")" + window + ") / (COUNT(" + x + ")" + window + " - 1))"
                : (dialect == RelationalEngine.Dialect.SqlServer ? "VAR(" : "VAR_SAMP(") + x + ")" + window;
            var text = Rewrite(expression, "INDEX", a => a.Count == 0 ? "ROW_NUMBER() OVER (" + (string.IsNullOrEmpty(order) ? string.Empty : "ORDER BY " + order) + ")" : null);
            foreach (var summary in new[] { "SUM", "AVG", "COUNT", "MAX", "MIN" })
            {
                text = Rewrite(text, "RUNNING" + summary, a => a.Count == 1 ? summary + "(" + a[0] + ")" + window : null);
            }

            text = Rewrite(text, "RUNNINGVAR", a => a.Count == 1 ? variance(a[0]) : null);
            return Rewrite(text, "RUNNINGSTDEV", a => a.Count != 1 ? null : dialect == RelationalEngine.Dialect.Sqlite ? "dashboard_sqrt(" + variance(a[0]) + ")"
                : (dialect == RelationalEngine.Dialect.SqlServer ? "STDEV(" : "STDDEV_SAMP(") + a[0] + ")" + window);
        }

        internal static string SqliteVariance(string x)
        {
            return "((SUM((" + x + ") * (" + x + ")) - SUM(" + x + ") * 1.0 * SUM(" + x + ") / COUNT(" + x + ")) / (COUNT(" + x + ") - 1))";
        }

        /// <summary>Returns the column as the SQL names it, cast to the type the user chose when changed.</summary>
        private string ColumnSql(SchemaInfo column)
        {
            var key = string.IsNullOrEmpty(column.Key) ? RelationalEngine.GetKey(this.ConnectionType, this.OdbcDbmsServerType, column.TableName, column.ColumnName, null) : column.Key;
            if (!column.IsDataTypeChanged)
            {
                return key;
            }

            switch (this.Kind)
            {
                case Dialect.SqlServer:
                    return SqlQueryHelper.GetFormattedQuery(key, column);
                case Dialect.PostgreSql:
                    return PostgreSqlQueryHelper.GetFormattedQuery(key, column);
                case Dialect.MySql:
                    return MySqlQueryHelper.GetFormattedQuery(key, column);
                case Dialect.Oracle:
                    return OracleQueryHelper.GetFormattedQuery(key, column);
                case Dialect.Hive:
                    return HiveQueryHelper.GetFormattedQuery(key, column);
                case Dialect.Sqlite:
                    return SqliteQueryHelper.GetFormattedQuery(key, column);
                default:
                    return key;
            }
        }

        /// <summary>Returns each call of the function in the text, from its name through its closing bracket.</summary>
        private static IEnumerable<string> Calls(string text, string name)
        {
            foreach (Match match in new Regex(@"\b" + name + @"\s*\(", RegexOptions.IgnoreCase).Matches(text ?? string.Empty))
            {
                var close = MatchingBracket(text, match.Index + match.Length - 1);
                if (close > 0)
                {
                    yield return name + "(" + text.Substring(match.Index + match.Length, close - match.Index - match.Length) + ")";
                }
            }
        }

        /// <summary>Replaces each call of the function (not in a text value) by what <paramref name="write"/> makes of its arguments (a null leaves the call).</summary>
        private static string Rewrite(string text, string name, Func<List<string>, string> write)
        {
            var pattern = new Regex(@"(?<![\w.])" + name + @"\s*\(", RegexOptions.IgnoreCase);
            var result = new StringBuilder();
            var index = 0;
            var match = pattern.Match(text ?? string.Empty, 0);
            while (match.Success)
            {
                if (text.Take(match.Index).Aggregate('\0', Quote) == '\'')
                {
                    // The name stands in a text value, such as 'Day(1)': not a call.
                    match = pattern.Match(text, match.Index + match.Length);
                    continue;
                }

                var open = match.Index + match.Length - 1;
                var close = MatchingBracket(text, open);
                if (close < 0)
                {
                    break;
                }

                var arguments = Split(Rewrite(text.Substring(open + 1, close - open - 1), name, write));
                var written = write(arguments);
                result.Append(text, index, match.Index - index).Append(written ?? match.Value + string.Join(",", arguments) + ")");
                index = close + 1;
                match = pattern.Match(text, index);
            }

            return result.Append((text ?? string.Empty).Substring(Math.Min(index, (text ?? string.Empty).Length))).ToString();
        }

        /// <summary>Splits the arguments of a call at its top-level commas (not inside brackets, text values or quoted names).</summary>
        private static List<string> Split(string arguments)
        {
            var parts = new List<string>();
            var depth = 0;
            var quote = '\0';
            var start = 0;
            for (int i = 0; i < arguments.Length; i++)
            {
                var c = arguments[i];
                quote = Quote(quote, c);
                if (quote != '\0')
                {
                    continue;
                }
                else if (c == '(' || c == '[')
                {
                    depth++;
                }
                else if (c == ')' || c == ']')
                {
                    depth--;
                }
                else if (depth == 0 && c == ',')
                {
                    parts.Add(arguments.Substring(start, i - start));
                    start = i + 1;
                }
            }

            parts.Add(arguments.Substring(start));
            return parts.Count == 1 && parts[0].Trim().Length == 0 ? new List<string>() : parts;
        }

        /// <summary>Returns the quote open after <paramref name="c"/>: of a text value ('), or of a column's name (" or `), whose brackets and commas are not the call's.</summary>
        private static char Quote(char quote, char c)
        {
            return quote == '\0' && (c == '\'' || c == '"' || c == '`') ? c : c == quote ? '\0' : quote;
        }

        /// <summary>Returns the index of the bracket that closes the one at <paramref name="open"/>, or -1.</summary>
        private static int MatchingBracket(string text, int open)
        {
            var depth = 0;
            var quote = '\0';
            for (int i = open; i < text.Length; i++)
            {
                quote = Quote(quote, text[i]);
                if (quote != '\0')
                {
                    continue;
                }
                else if (text[i] == '(')
                {
                    depth++;
                }
                else if (text[i] == ')' && --depth == 0)
                {
                    return i;
                }
            }

            return -1;
        }

        private enum Dialect
        {
            SqlServer,
            PostgreSql,
            MySql,
            Oracle,
            Hive,
            Sqlite,
            Ansi
        }
    }
}
