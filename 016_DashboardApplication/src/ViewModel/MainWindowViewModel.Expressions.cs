/*
 * Builds the SQL text that stands for a schema column in a dashboard query: an aggregate call, a
 * date-part extraction, or a plain or cast column reference. The syntax and helper are chosen by
 * ConnectionProviderType and, for ODBC, by OdbcDbmsServerType, and IsExtractMode decides whether
 * IntegratedStorage is handled like SQLite. GetExpression is the entry point and delegates to
 * ApplyCastingQuery for aggregate arguments, to GetCastingQuery for columns whose data type was
 * changed, and to GetDateFormattedExpression for date parts, which calls the PostgreSQL and SQLite
 * helpers. MoveDataToServer copies every table of a data source into a SQL Server, Spark or ODBC
 * target under a time-stamped name, points the publish model at that target and records the stamp
 * in ModifiedTableNames. Two further methods map measure filter conditions to and from their
 * localized combo box strings.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Windows;

using DashboardApplication.ChildWindows.Model;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.Localization;

using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.DataExtracter;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.ThriftHive.Base;
using ConnectionType = DashboardApplication.ChildWindows.Model.ConnectionType;

namespace DashboardApplication.ViewModel
{
	/// <summary>
    /// Class which hold all viewmodel operation.
    /// </summary>
    public partial class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// With isSql false, the column is written as the bracketed UniqueColumnName, not as Key.
        /// For example, selectedValue "sum" on UniqueColumnName "Sales" with an unchanged type
        /// gives "SUM([Sales])", and isFunction false gives the bare Key. With isSql true, the
        /// branches below pick aggregation, date part or measure cast by ColumnType and
        /// isAggregation.
        /// </summary>
        public string GetExpression(SchemaInfo schema, string selectedValue, bool isAggregation, bool isFunction, bool isSql)
        {
            // Stays empty when no branch below matches, so the caller gets an empty string. This
            // happens for a non-date Dimension without aggregation and for any ColumnType other
            // than Dimension or Measure.
            string expression = string.Empty;

            if (isSql)
            {
                if (isFunction)
                {
                    // Both column types wrap ApplyCastingQuery's output in the upper-cased
                    // selectedValue. For example, "avg" on Hive with Key "Sales", an unchanged
                    // type and CustomColumnType Measure gives "AVG(CAST(Sales as decimal(38,6)))".
                    if ((schema.ColumnType == FieldType.Dimension || schema.ColumnType == FieldType.Measure) && isAggregation)
                    {
                        switch (schema.ColumnType)
                        {
                            case FieldType.Dimension:
                                if (selectedValue.Equals("MAX") || selectedValue.Equals("MIN"))
                                {
                                    expression = selectedValue.ToUpper(CultureInfo.InvariantCulture) + "(" + ApplyCastingQuery(schema) + ")";
                                }
                                else
                                {
                                    expression = selectedValue.ToUpper(CultureInfo.InvariantCulture) + "(" + ApplyCastingQuery(schema) + ")";
                                }

                                break;
                            case FieldType.Measure:
                                expression = selectedValue.ToUpper(CultureInfo.InvariantCulture) + "(" + ApplyCastingQuery(schema) + ")";
                                break;
                        }

                        // These names are compared case-sensitively against the raw selectedValue,
                        // so "countd" does not take this path. Here the already wrapped expression
                        // is handed to ExpressionStringGeneration, together with the provider and
                        // ODBC type, which returns the expression used in its place.
                        if (selectedValue.Equals("COUNTD") || selectedValue.Equals("STDEV") || selectedValue.Equals("VAR"))
                        {
                            var exportData = new ExpressionStringGeneration(this.ConnectionProviderType, this.OdbcDbmsServerType);
                            expression = exportData.GetAggregatedExpressionFunction(expression);
                        }
                    }
                    else if ((schema.ColumnType == FieldType.Dimension) && (schema.DataType == "date" || schema.DataType == "DateTime"))
                    {
                        if (schema.IsDataTypeChanged)
                        {
                            switch (this.ConnectionProviderType)
                            {
                                case ConnectionProviderType.SQLite:
                                case ConnectionProviderType.LocalFile:
                                case ConnectionProviderType.RestICubeMobile:
                                case ConnectionProviderType.RestICubeServer:
                                case ConnectionProviderType.CustomJSON:
                                case ConnectionProviderType.CustomCSV:
                                    expression = SqliteQueryHelper.GetFormattedQuery(schema.Key, schema);
                                    break;
                                case ConnectionProviderType.IntegratedStorage:
                                    // Outside extract mode, IntegratedStorage leaves the
                                    // expression empty here. That empty text is what reaches
                                    // GetDateFormattedExpression at the end of this branch.
                                    if (!this.IsExtractMode)
                                    {
                                        break;
                                    }

                                    expression = SqliteQueryHelper.GetFormattedQuery(schema.Key, schema);
                                    break;
                                case ConnectionProviderType.MicrosoftSqlServer:
                                    expression = SqlQueryHelper.GetFormattedQuery(schema.Key, schema);
                                    break;
                                case ConnectionProviderType.PostgreSql:
                                    expression = PostgreSqlQueryHelper.GetFormattedQuery(schema.Key, schema);
                                    break;
                                case ConnectionProviderType.Hive:
                                    expression = HiveQueryHelper.GetFormattedQuery(schema.Key, schema);
                                    break;
                                case ConnectionProviderType.Odbc:
                                    // Only these four ODBC types reformat the column; any other
                                    // ODBC type, like any provider not listed above, leaves the
                                    // expression empty.
                                    switch (this.OdbcDbmsServerType)
                                    {
                                        case OdbcDbmsType.SqlServer:
                                            expression = SqlQueryHelper.GetFormattedQuery(schema.Key, schema);
                                            break;
                                        case OdbcDbmsType.MySql:
                                            expression = MySqlQueryHelper.GetFormattedQuery(schema.Key, schema);
                                            break;
                                        case OdbcDbmsType.Oracle:
                                            expression = Syncfusion.Dashboard.Base.Data.Helpers.OracleQueryHelper.GetFormattedQuery(schema.Key, schema);
                                            break;
                                        case OdbcDbmsType.Sqlite:
                                            expression = SqliteQueryHelper.GetFormattedQuery(schema.Key, schema);
                                            break;
                                        default:
                                            break;
                                    }

                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // With an unchanged type the raw Key is used as is, and only the date
                            // part is added.
                            expression = schema.Key;
                        }

                        // Runs for every date Dimension whatever happened above, so the date part
                        // wraps either the reformatted key, the raw key or an empty string.
                        expression = this.GetDateFormattedExpression(selectedValue, expression);
                    }
                    else if (schema.ColumnType == FieldType.Measure && !isAggregation)
                    {
                        // A measure used without aggregation is the bare Key, or the provider's
                        // formatted form of it when the type was changed.
                        expression = schema.IsDataTypeChanged ? this.GetCastingQuery(schema, schema.Key) : schema.Key;
                    }

                    return expression;
                }

                // A SQL column that is not a function call still goes through ApplyCastingQuery,
                // so on most providers a measure comes back cast to decimal(38,6).
                return this.ApplyCastingQuery(schema);
            }
            else
            {
                if (isFunction)
                {
                    // The bracketed name is cast through GetCastingQuery only when the type was
                    // changed. GetCastingQuery returns empty for providers it does not handle,
                    // which would give "SUM()".
                    string uniqueColumnName = schema.IsDataTypeChanged ? this.GetCastingQuery(schema, "[" + schema.UniqueColumnName + "]") : "[" + schema.UniqueColumnName + "]";
                    return selectedValue.ToUpper(CultureInfo.InvariantCulture) + "(" + uniqueColumnName + ")";
                }
                else
                {
                    // Neither SQL nor a function: the Key is returned untouched.
                    return schema.Key;
                }
            }
        }

        /// <summary>
        /// Formula will get applied to get operation.
        /// </summary>
        /// <param name="schema">Getting schema reference.</param>
        /// <param name="uniqueColumnName">Getting column name.</param>
        /// <returns>Returning formula.</returns> 
        private string GetCastingQuery(SchemaInfo schema, string uniqueColumnName)
        {
            // The column text is passed through as given: GetExpression calls this with either the
            // Key or the bracketed UniqueColumnName. Each provider hands it to its own query
            // helper, which formats it for the schema's changed data type.
            switch (this.ConnectionProviderType)
            {
                case ConnectionProviderType.MicrosoftSqlServer:
                    return SqlQueryHelper.GetFormattedQuery(uniqueColumnName, schema);
                case ConnectionProviderType.PostgreSql:
                    return PostgreSqlQueryHelper.GetFormattedQuery(uniqueColumnName, schema);
                case ConnectionProviderType.Odbc:
                    switch (this.OdbcDbmsServerType)
                    {
                        case OdbcDbmsType.SqlServer:
                            return SqlQueryHelper.GetFormattedQuery(uniqueColumnName, schema);
                        case OdbcDbmsType.MySql:
                            return MySqlQueryHelper.GetFormattedQuery(uniqueColumnName, schema);
                        case OdbcDbmsType.Oracle:
                            return Syncfusion.Dashboard.Base.Data.Helpers.OracleQueryHelper.GetFormattedQuery(uniqueColumnName, schema);
                        case OdbcDbmsType.Sqlite:
                            return Syncfusion.Dashboard.Base.Data.Helpers.SqliteQueryHelper.GetFormattedQuery(uniqueColumnName, schema);
                    }

                    // ODBC types other than the four above leave the inner switch and reach the
                    // empty-string return below.
                    break;
                case ConnectionProviderType.Hive:
                    return HiveQueryHelper.GetFormattedQuery(uniqueColumnName, schema);
                case ConnectionProviderType.LocalFile:
                case ConnectionProviderType.RestICubeMobile:
                case ConnectionProviderType.RestICubeServer:
                case ConnectionProviderType.SQLite:
                case ConnectionProviderType.CustomJSON:
                case ConnectionProviderType.CustomCSV:
                    return SqliteQueryHelper.GetFormattedQuery(uniqueColumnName, schema);
                case ConnectionProviderType.IntegratedStorage:
                    if (this.IsExtractMode)
                    {
                        return SqliteQueryHelper.GetFormattedQuery(uniqueColumnName, schema);
                    }
                    // IntegratedStorage outside extract mode gets no formatting and returns empty,
                    // as does any provider not listed in this switch.
                    return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Cast query with CAST(column_name AS decimal(38,6)).
        /// </summary>
        /// <param name="schema">Get schmemainfo of the column.</param>
        /// <returns>Apply the CAST(Column AS decimal(38,6)) to operation.</returns>
        private string ApplyCastingQuery(SchemaInfo schema)
        {
            // The two halves differ only in the column text they start from. With an unchanged
            // type the raw Key is cast for aggregation by the provider's type class. With a
            // changed type the Key is first reformatted by the provider's query helper and the
            // result is cast.
            if (!schema.IsDataTypeChanged)
            {
                switch (this.ConnectionProviderType)
                {
                    case ConnectionProviderType.MicrosoftSqlServer:
                        return MicrosoftSqlType.GetCastingColumnForAggregation(schema, schema.Key);
                    case ConnectionProviderType.PostgreSql:
                        return PostgreSqlType.GetCastingColumnForAggregation(schema, schema.Key);
                    case ConnectionProviderType.Hive:
                        // Hive decides on CustomColumnType, not ColumnType. A Measure with Key
                        // "Sales" becomes "CAST(Sales as decimal(38,6))", while any other type
                        // returns "Sales".
                        if (schema.CustomColumnType == FieldType.Measure)
                        {
                            return "CAST(" + schema.Key + " as decimal(38,6))";
                        }
                        else
                        {
                            return schema.Key;
                        }
                    case ConnectionProviderType.Odbc:
                        switch (this.OdbcDbmsServerType)
                        {
                            case OdbcDbmsType.Sqlite:
                                return SqliteType.GetCastingColumnForAggregation(schema, schema.Key);
                            case OdbcDbmsType.SqlServer:
                                return MicrosoftSqlType.GetCastingColumnForAggregation(schema, schema.Key);
                            case OdbcDbmsType.MySql:
                                return PostgreSqlType.GetCastingColumnForAggregation(schema, schema.Key);
                            case OdbcDbmsType.Oracle:
                                // Oracle over ODBC follows the same Measure rule as Hive: a
                                // decimal cast for measures, the bare Key otherwise.
                                if (schema.CustomColumnType == FieldType.Measure)
                                {
                                    return "CAST(" + schema.Key + " as decimal(38,6))";
                                }
                                else
                                {
                                    return schema.Key;
                                }
                            default:
                                // Any other ODBC type gets the decimal cast regardless of the
                                // column's type.
                                return "CAST(" + schema.Key + " as decimal(38,6))";
                        }

                    case ConnectionProviderType.LocalFile:
                    case ConnectionProviderType.RestICubeMobile:
                    case ConnectionProviderType.RestICubeServer:
                    case ConnectionProviderType.SQLite:
                    case ConnectionProviderType.CustomJSON:
                    case ConnectionProviderType.CustomCSV:
                        return SqliteType.GetCastingColumnForAggregation(schema, schema.Key);

                    case ConnectionProviderType.IntegratedStorage:
                        if (this.IsExtractMode)
                        {
                            return SqliteType.GetCastingColumnForAggregation(schema, schema.Key);
                        }
                        // IntegratedStorage outside extract mode gets no cast: the Key is returned
                        // as is.
                        return schema.Key;
                    default:
                        // Any provider not listed above gets the plain decimal cast of the Key.
                        return "CAST(" + schema.Key + " as decimal(38,6))";
                }
            }
            else
            {
                // Same provider split as above, but each branch feeds the helper-formatted Key
                // into the cast. That way the changed data type is applied before the aggregation
                // cast.
                switch (this.ConnectionProviderType)
                {
                    case ConnectionProviderType.MicrosoftSqlServer:
                        return MicrosoftSqlType.GetCastingColumnForAggregation(schema, SqlQueryHelper.GetFormattedQuery(schema.Key, schema));
                    case ConnectionProviderType.PostgreSql:
                        return PostgreSqlType.GetCastingColumnForAggregation(schema, PostgreSqlQueryHelper.GetFormattedQuery(schema.Key, schema));
                    case ConnectionProviderType.Odbc:
                        switch (this.OdbcDbmsServerType)
                        {
                            case OdbcDbmsType.Sqlite:
                                return SqliteType.GetCastingColumnForAggregation(schema, SqliteQueryHelper.GetFormattedQuery(schema.Key, schema));
                            case OdbcDbmsType.SqlServer:
                                return MicrosoftSqlType.GetCastingColumnForAggregation(schema, SqlQueryHelper.GetFormattedQuery(schema.Key, schema));
                            case OdbcDbmsType.MySql:
                                return MySqlType.GetCastingColumnForAggregation(schema, MySqlQueryHelper.GetFormattedQuery(schema.Key, schema));
                            case OdbcDbmsType.Oracle:
                                // A Measure wraps the formatted Key in the decimal cast, while
                                // other types return the formatted Key alone.
                                if (schema.CustomColumnType == FieldType.Measure)
                                {
                                    return "CAST(" + OracleQueryHelper.GetFormattedQuery(schema.Key, schema) + " as decimal(38,6))";
                                }
                                else
                                {
                                    return OracleQueryHelper.GetFormattedQuery(schema.Key, schema);
                                }
                            default:
                                // This default, like the one at the end of the method, casts the
                                // raw Key and ignores the changed data type.
                                return "CAST(" + schema.Key + " as decimal(38,6))";
                        }

                    case ConnectionProviderType.LocalFile:
                    case ConnectionProviderType.RestICubeMobile:
                    case ConnectionProviderType.RestICubeServer:
                    case ConnectionProviderType.SQLite:
                    case ConnectionProviderType.CustomJSON:
                    case ConnectionProviderType.CustomCSV:
                        return SqliteType.GetCastingColumnForAggregation(schema, SqliteQueryHelper.GetFormattedQuery(schema.Key, schema));

                    case ConnectionProviderType.IntegratedStorage:
                        if (this.IsExtractMode)
                        {
                            return SqliteType.GetCastingColumnForAggregation(schema, SqliteQueryHelper.GetFormattedQuery(schema.Key, schema));
                        }

                        // Outside extract mode the raw Key is returned, without reformatting or
                        // cast.
                        return schema.Key;
                    case ConnectionProviderType.Hive:
                        // A Measure gets the decimal cast around the formatted Key; any other type
                        // returns the formatted Key alone.
                        if (schema.CustomColumnType == FieldType.Measure)
                        {
                            return "CAST(" + OracleQueryHelper.GetFormattedQuery(schema.Key, schema) + " as decimal(38,6))";
                        }
                        else
                        {
                            return OracleQueryHelper.GetFormattedQuery(schema.Key, schema);
                        }

                    default:
                        return "CAST(" + schema.Key + " as decimal(38,6))";
                }
            }
        }

        /// <summary>
        /// Returns the expression based on the selected value and schema.
        /// </summary>
        /// <param name="selectedValue">Holds the selected value, aggregation or function.</param>
        /// <param name="expression">Holds the expression to be used.</param>
        /// <returns>Return function based expression.</returns>
        private string GetDateFormattedExpression(string selectedValue, string expression)
        {
            // Wraps a date column in the provider's date-part syntax. For example, "year" on
            // "OrderDate" gives "YEAR(OrderDate)" on SQL Server, "date_part('year',OrderDate)" on
            // PostgreSQL and "STRFTIME('%Y',OrderDate)" on SQLite. Providers missing from this
            // switch, including both RestICube types, get the expression back unchanged.
            switch (this.ConnectionProviderType)
            {
                case ConnectionProviderType.SQLite:
                case ConnectionProviderType.LocalFile:
                case ConnectionProviderType.CustomJSON:
                case ConnectionProviderType.CustomCSV:
                    expression = MainWindowViewModel.GetSqliteDateFormattedExpression(expression, selectedValue);
                    break;
                case ConnectionProviderType.Hive:
                case ConnectionProviderType.MicrosoftSqlServer:
                    expression = selectedValue.ToUpper(CultureInfo.InvariantCulture) + "(" + expression + ")";
                    break;
                case ConnectionProviderType.PostgreSql:
                    expression = MainWindowViewModel.GetPostgresDateFormattedExpression(expression, selectedValue);
                    break;
                case ConnectionProviderType.Odbc:
                    switch (this.OdbcDbmsServerType)
                    {
                        case OdbcDbmsType.SqlServer:
                        case OdbcDbmsType.MySql:
                            expression = selectedValue.ToUpper(CultureInfo.InvariantCulture) + "(" + expression + ")";
                            break;
                        case OdbcDbmsType.Oracle:
                            // Only MONTH, YEAR and DAY are rewritten for Oracle; any other
                            // selected value leaves the expression without a date part.
                            switch (selectedValue.ToUpper(CultureInfo.InvariantCulture))
                            {
                                case "MONTH":
                                    expression = "EXTRACT(MONTH FROM " + expression + ")";
                                    break;
                                case "YEAR":
                                    expression = "EXTRACT(YEAR FROM " + expression + ")";
                                    break;
                                case "DAY":
                                    expression = "EXTRACT(DAY FROM " + expression + ")";
                                    break;
                            }

                            break;
                        case OdbcDbmsType.Sqlite:
                            expression = MainWindowViewModel.GetSqliteDateFormattedExpression(expression, selectedValue);
                            break;
                    }

                    break;
                case ConnectionProviderType.IntegratedStorage:
                    if (!this.IsExtractMode)
                    {
                        // Outside extract mode the ANSI SQL helper builds the date expression from
                        // the upper-cased part name. In extract mode the data is queried with
                        // SQLite syntax instead.
                        expression = Syncfusion.Dashboard.Base.Data.OdbcAnsiSql.OdbcAnsiSqlExpression.GetDateExpression(selectedValue.ToUpper(CultureInfo.InvariantCulture), expression);
                    }
                    else
                    {
                        expression = MainWindowViewModel.GetSqliteDateFormattedExpression(expression, selectedValue);
                    }

                    break;
            }

            return expression;
        }

        /// <summary>
        /// Returns the postgre sql expression based on the date columns and selected value.
        /// </summary>
        /// <param name="expression">Gets the date column expression.</param>
        /// <param name="selectedValue">Gets the selected value to find.</param>
        /// <returns>Returns the expression with function.</returns>
        private static string GetPostgresDateFormattedExpression(string expression, string selectedValue)
        {
            // The part name is upper-cased before matching, so "Month" and "MONTH" both give
            // "date_part('month',expr)". Any other value returns the expression unchanged.
            switch (selectedValue.ToUpper(CultureInfo.InvariantCulture))
            {
                case "YEAR":
                    expression = "date_part('year'," + expression + ")";
                    break;
                case "MONTH":
                    expression = "date_part('month'," + expression + ")";
                    break;
                case "DAY":
                    expression = "date_part('day'," + expression + ")";
                    break;
            }

            return expression;
        }
        /// <summary>
        /// SQLite counterpart of the PostgreSQL method above. STRFTIME returns text: '%Y' gives a
        /// four-digit year, while '%m' and '%d' give two-digit values such as '03'. Unmatched
        /// values return the expression unchanged.
        /// </summary>
        private static string GetSqliteDateFormattedExpression(string expression, string selectedValue)
        {
            switch (selectedValue.ToUpper(CultureInfo.InvariantCulture))
            {
                case "YEAR":
                    expression = "STRFTIME('%Y'," + expression + ")";
                    break;
                case "MONTH":
                    expression = "STRFTIME('%m'," + expression + ")";
                    break;
                case "DAY":
                    expression = "STRFTIME('%d'," + expression + ")";
                    break;
            }

            return expression;
        }

        /// <summary>
        /// Get the MySql data types.
        /// </summary>
        /// <param name="actualDataType">gets actual data type.</param>
        /// <returns>returns the mysql data type.</returns>
        private static string GetMySqlDataType(string actualDataType)
        {
            // Maps the type name to the column type used when MoveDataToServer creates tables on
            // Spark or MySQL. The match is case-sensitive and takes either the Type.Name of a
            // DataColumn (such as "Int64", which gives INTEGER) or a lower-case name. A DataColumn
            // of System.String has the name "String", which matches no case and falls to the
            // VARCHAR(1024) default.
            switch (actualDataType)
            {
                case "Boolean":
                    return "BIT";
                case "DateTime":
                case "datetime":
                case "time":
                case "date":
                    return "DATE";
                case "real":
                case "Double":
                case "Decimal":
                case "float":
                case "COUNTER":
                case "DOUBLE":
                    return "DOUBLE";
                case "int":
                case "Int32":
                case "Long":
                case "Integer":
                case "Int64":
                case "Int16":
                    return "INTEGER";
                case "string":
                default:
                    return "VARCHAR(1024)";
            }
        }

        /// <summary>
        /// Get the SQL data types.
        /// </summary>
        /// <param name="actualDataType">gets actual data type.</param>
        /// <returns>returns the sql data type.</returns>
        private static string GetSqlDataType(string actualDataType)
        {
            // Same role as GetMySqlDataType for SQL Server and the non-MySQL ODBC targets. For
            // example, System.Double and System.Decimal both give FLOAT, and "DATETIME" gives
            // DATETIME. Every name not listed, including "String", becomes VARCHAR(MAX).
            switch (actualDataType)
            {
                case "Boolean":
                    return "BIT";
                case "DateTime":
                case "datetime":
                case "DATETIME":
                    return "DATETIME";
                case "time":
                    return "TIME";
                case "date":
                case "Date":
                    return "DATE";
                case "real":
                case "DOUBLE":
                case "Double":
                case "float":
                case "Decimal":
                    return "FLOAT";
                case "numeric":
                case "int":
                case "Long":
                case "Integer":
                case "Int16":
                case "Int64":
                case "Int32":
                case "INTEGER":
                case "COUNTER":
                    return "INTEGER";
                case "string":
                case "CURRENCY":
                default:
                    return "VARCHAR(MAX)";
            }
        }


        /// <summary>
        /// Generic method for deleteting the file in hdfs- Using WebhDfs API's.
        /// </summary>
        /// <param name="hostIP">The IP address of the Hadoop Name node.</param>
        /// <param name="hdfspathToUpload">Folder name of the existing folder, in which file need to be checked.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void FileExistsCheck(string hostIP, string hdfspathToUpload)
        {
            // The request is a WebHDFS DELETE with recursive=true, so the path and anything under
            // it are removed. MoveDataToServer calls this before uploading, which clears a folder
            // of the same name first.
            WebRequest webRequest = WebRequest.Create("http://" + hostIP + ":50070/webhdfs/v1" + hdfspathToUpload + "/?user.name=SYSTEM&op=DELETE&recursive=true");
            webRequest.Method = "DELETE";

            try
            {
                // GetResponse sends the request; the returned stream is not read.
                webRequest.GetResponse().GetResponseStream();
            }
            catch (Exception ex)
            {
                // Failures, such as a path that does not exist or an unreachable host, are logged
                // and shown to the user but not rethrown. The caller then goes on with the upload.
                ExceptionLog.WriteExceptionLog(ex, null, "FileExistsCheck");
                AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Moves each table of the publish model's data source into the target server chosen in the
        /// publish window (SQL Server, Spark or ODBC), under its name plus one time stamp, which
        /// ModifiedTableNames keeps by data source and table, and points the model's Modified* members
        /// at that server: the published package reads the tables there.
        /// </summary>
        /// <param name="model">The publish model of the data source.</param>
        internal void MoveDataToServer(PublishServerModel model)
        {
            // The data source is looked up by its name. Its SchemaDetails list the tables to move,
            // and its DataEngine reads their rows.
            var source = DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[model.DataSourceName];
            // One stamp serves every table in this call: 17 digits running from year to
            // millisecond, in UTC. A table "Orders" therefore becomes "Orders" followed by those
            // digits, and all tables of one publish share the suffix.
            string timeStamp = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
            bool isSpark = model.ConnectionType == ConnectionType.Hive;
            // The chosen view model is used only when ConnectionType is Odbc. Any DBMS type other
            // than MySQL, Oracle or Hive falls back to MsSqlViewModel.
            var odbc = model.SelectedDbmsType == OdbcDbmsType.MySql ? model.MySqlViewModel : model.SelectedDbmsType == OdbcDbmsType.Oracle ? model.OracleViewModel : model.SelectedDbmsType == OdbcDbmsType.Hive ? (ConnectionParameter)model.OdbcHiveViewModel : model.MsSqlViewModel;
            // For a SQL Server target PortNumber stays null; for Spark the cluster, port and
            // credentials come from the Spark fields. Database and AuthenticationType come from
            // the SQL fields in both cases.
            var parameters = model.ConnectionType == ConnectionType.Odbc ? GetConnectionParameters(odbc) : new ConnectionParameters
            {
                ServerName = isSpark ? model.SparkCluster : model.SqlServerName,
                PortNumber = isSpark ? model.SparkClusterPort : null,
                ServerType = 1, // HiveServer2, which Spark's thrift server answers
                UserName = isSpark ? model.SparkUsername : model.SqlUserName,
                Password = isSpark ? model.SparkPassword : model.SqlPassword,
                Database = model.SqlDatabase,
                AuthenticationType = model.AuthenticationType
            };
            // The DSN flag is set only for ODBC targets; the DSN and driver names are copied in
            // every case.
            parameters.IsDnsConnection = model.ConnectionType == ConnectionType.Odbc && model.IsDnsConnection;
            parameters.DsnName = model.DsnName;
            parameters.OdbcDriverName = model.DriverName;
            model.ModifiedConnectionParameters = parameters;
            // Enum.Parse looks up ConnectionType's member name in ConnectionProviderType. A name
            // with no counterpart there throws ArgumentException before any data moves.
            model.ModifiedConnectionType = (ConnectionProviderType)Enum.Parse(typeof(ConnectionProviderType), model.ConnectionType.ToString());
            model.ModifiedOdbcType = model.SelectedDbmsType;
            // All Modified* members are set before the first table is copied. They therefore
            // already point at the target even if a later table fails.
            model.ModifiedConnectionString = new ConnectionStringGenerator().GetConnectionString(parameters, model.ModifiedConnectionType, model.ModifiedOdbcType);
            // Column types follow the MySQL mapping for Spark and MySQL targets and the SQL Server
            // mapping for every other target.
            Func<DataColumn, string> columnType = c => isSpark || model.ModifiedOdbcType == OdbcDbmsType.MySql ? GetMySqlDataType(c.DataType.Name) : GetSqlDataType(c.DataType.Name);
            // The entry named exactly "Expression Fields" is skipped; every other schema entry is
            // treated as a table.
            foreach (var table in source.SchemaDetails.Where(t => !t.ColumnName.Equals("Expression Fields")))
            {
                // The target table name is the UniqueColumnName with the shared time stamp
                // appended.
                string tableName = table.UniqueColumnName + timeStamp;
                if (isSpark)
                {
                    // Spark reads the rows from a text file on the cluster's file system (WebHDFS), under the table's name.
                    var rows = DataExtractEngine.ReadTable(source.DataEngine, table);
                    // Clears a folder with the table's name on the cluster before the new file is
                    // written there.
                    FileExistsCheck(model.SparkCluster, "/" + tableName);
                    using (var client = new WebClient())
                    {
                        // Rows are joined with "\n" and values with ",", with no header line.
                        // Values are formatted in the invariant culture, so a decimal is written
                        // as "1.5" whatever the machine's culture, and DBNull becomes an empty
                        // field.
                        client.UploadString("http://" + model.SparkCluster + ":50070/webhdfs/v1/" + tableName + "/rows.csv?user.name=SYSTEM&op=CREATE", "PUT", string.Join("\n", rows.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))))));
                    }

                    var hive = ClientDataProvider.HiveConnection(model.ModifiedConnectionString);
                    hive.Open();
                    // The external table reads the uploaded folder as comma-delimited text. Its
                    // columns follow rows.Columns in the same order as the values written above,
                    // with names quoted by RelationalEngine.GetKey and types from columnType.
                    new HqlCommand("CREATE EXTERNAL TABLE " + RelationalEngine.GetKey(ConnectionProviderType.Hive, OdbcDbmsType.None, null, tableName, null) + " (" + string.Join(", ", rows.Columns.Cast<DataColumn>().Select(c => RelationalEngine.GetKey(ConnectionProviderType.Hive, OdbcDbmsType.None, null, c.ColumnName, null) + " " + columnType(c))) + ") ROW FORMAT DELIMITED FIELDS TERMINATED BY ',' LOCATION '/" + tableName + "'", hive).ExecuteNonQuery();
                    hive.Close();
                }
                else
                {
                    // A SQL Server target uses SqlConnection and every other non-Spark target uses
                    // OdbcConnection. A new connection is opened and disposed for each table.
                    using (DbConnection connection = model.ConnectionType == ConnectionType.SqlServer ? (DbConnection)new SqlConnection(model.ModifiedConnectionString) : new OdbcConnection(model.ModifiedConnectionString))
                    {
                        connection.Open();
                        // DataExtractEngine does the copy into the open connection, under the
                        // stamped table name and with the column types from columnType.
                        DataExtractEngine.MoveDataToServer(source.DataEngine, table, connection, model.ModifiedConnectionType, model.ModifiedOdbcType, tableName, columnType);
                    }
                }

                // The key joins data source name and table name with no separator, and the value
                // is the stamp alone. It is written only after the table was moved, so a table
                // whose move throws is not recorded.
                this.ModifiedTableNames[source.DataEngine.DataSourceName + table.UniqueColumnName] = timeStamp;
            }
        }

        /// <summary>
        /// Method to set filter condition.
        /// </summary>
        /// <param name="condition">messagebox input selected from combobox.</param>
        /// <returns>Filter Predicate for Measures.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal NumberFilterOption GetMeasureCondition(string condition)
        {
            // Compares the text against the localized resource strings in this order and returns
            // the first match. Unmatched text yields Equals. The condition must not be null, since
            // Equals is called on it.
            if (condition.Equals(ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals))
            {
                return NumberFilterOption.Equals;
            }
            else if (condition.Equals(ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals))
            {
                return NumberFilterOption.NotEquals;
            }
            else if (condition.Equals(ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThan))
            {
                return NumberFilterOption.LessThan;
            }
            else if (condition.Equals(ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThan))
            {
                return NumberFilterOption.GreaterThan;
            }
            else if (condition.Equals(ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThanOrEqual))
            {
                return NumberFilterOption.LessThanEqualTo;
            }
            else if (condition.Equals(ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThanOrEqual))
            {
                return NumberFilterOption.GreaterThanEqualTo;
            }
            else if (condition.Equals(ResourceWrapper.UserControlMultipleSelectionComboBoxIsBetween))
            {
                return NumberFilterOption.Between;
            }
            else if (condition.Equals(ResourceWrapper.UserControlMultipleSelectionComboBoxIsNotBetween))
            {
                return NumberFilterOption.NotBetween;
            }

            return NumberFilterOption.Equals;
        }

        /// <summary>
        /// Method to get condition string for measurement filters.
        /// </summary>
        /// <param name="condition">Filter Predicate for Measures.</param>
        /// <returns>SelectionBox string.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal string GetMeasureConditionString(NumberFilterOption condition)
        {
            // Inverse of GetMeasureCondition for the eight listed options, so a round trip returns
            // the same option as long as the resource strings differ. Any other option value gives
            // the Equals text.
            switch (condition)
            {
                case NumberFilterOption.Equals:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals;
                case NumberFilterOption.NotEquals:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals;
                case NumberFilterOption.LessThan:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThan;
                case NumberFilterOption.GreaterThan:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThan;
                case NumberFilterOption.LessThanEqualTo:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThanOrEqual;
                case NumberFilterOption.GreaterThanEqualTo:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThanOrEqual;
                case NumberFilterOption.Between:
                    return ResourceWrapper.UserControlMultipleSelectionComboBoxIsBetween;
                case NumberFilterOption.NotBetween:
                    return ResourceWrapper.UserControlMultipleSelectionComboBoxIsNotBetween;
            }

            return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals;
        }
    }
}
