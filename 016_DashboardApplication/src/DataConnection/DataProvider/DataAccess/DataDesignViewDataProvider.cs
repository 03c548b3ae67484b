/*
 * Builds the preview rows for the data source designer and returns them with the query text that
 * produced them. It takes the selected schema columns, filters, table relations and parameters as
 * input. ExecuteTableQuery works in two passes. First, it rewrites in place the formatted
 * expression of each aggregated expression column whose text holds the marker character, by
 * handing a ServerDataProviderParameters bundle to DataDesignViewModel.GetTotalExpression. Then it
 * branches on the provider type, and for ODBC on the DBMS type. Each branch picks a query helper
 * and runs the query either through a SchemaProvider, through an ADO.NET adapter on the caller's
 * connection, or through the ODBC ANSI SQL query builder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using log4net;
using System.Data.Odbc;
using System.Data.Common;
using System.Data.SQLite;
using Npgsql;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Documents;
using System.Management;
namespace DashboardApplication.DataConnection.DataProvider.DataAccess
{
    /// <summary>
    /// Implements IDataSourceDesignerService so the designer can ask for a preview table without
    /// knowing which database provider is behind the connection.
    /// </summary>
    public class DataDesignViewDataProvider : IDataSourceDesignerService
    {
        #region Generate DataTable and Query for Preview

        /// <summary>
        /// Returns the filled DataTable and the query string that was run. When isQueryMode is set,
        /// most branches run generatedQueryText as given. Otherwise the matching helper builds the
        /// query from the schema, filters and relations and wraps it so that only previewRowsCount
        /// rows come back. Branches whose helper is not of the expected type leave the query empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        public Tuple<DataTable, string> ExecuteTableQuery(List<SchemaInfo> tempSchemaInfoCollection,
            List<FilterColumn> filterColumn, ConnectionOption connectionOption, string connectionString, object queryHelper, ObservableCollection<QueryParameters> queryParameters, ConnectionProviderType connectionProviderType, OdbcDbmsType odbcDbmsType, int previewRowsCount, bool isQueryMode, string generatedQueryText, string tempConnectionString, DbConnection dbConnection, List<TableRelation> tableRelation, bool isExtractMode, List<DashboardParameter> DashboardParameters)
        {
            // Starts as an empty table, so a branch that never reaches an execution step still
            // returns a non-null, empty DataTable.
            DataTable dt = new DataTable();
            SchemaProvider schemaProvider;
            // Stays empty unless a branch assigns it; the returned tuple carries whatever value it
            // holds at the end.
            string query = string.Empty;
            // The three casts yield null when queryHelper is of another type, and each branch
            // checks its helper for null before building a query. The PostgreSQL, MySQL, Oracle
            // and ODBC ANSI SQL helpers are cast inside their own branches.
            var queryHelperSql = queryHelper as SqlQueryHelper;
            var queryHelperSqlite = queryHelper as SqliteQueryHelper;
            var queryHelperHive = queryHelper as HiveQueryHelper;
            // First pass: aggregated expressions are resolved to their total form before any query
            // is built, because the query helpers below read these same SchemaInfo objects.
            foreach (SchemaInfo dataRow in tempSchemaInfoCollection)
            {
                // Only columns that are both expressions and aggregations are touched; all other
                // columns go to the query helpers unchanged.
                if (dataRow.SchemaInfoCollection.Any(i => i.IsExpression && i.IsAggregation))
                {
                    // The marker character is searched for in the expression text; only
                    // expressions holding it are rewritten.
                    string strFormula = '\u007F'.ToString();
                    var info = dataRow.SchemaInfoCollection.Where(i => i.IsExpression && i.IsAggregation);
                    foreach (var item in info)
                    {
                        // The marker may sit in either the current formatted expression or the
                        // saved total-function text, so both are checked. The saved text is
                        // checked only when it is not empty.
                        if ((item.Expression.FormattedExpression.Contains(strFormula) ||
                             (!string.IsNullOrEmpty(item.Expression.FormattedExpressionForTotalFunction) &&
                              item.Expression.FormattedExpressionForTotalFunction.Contains(strFormula))))
                        {
                            // A fresh bundle is built for each matching item, so one item's
                            // settings never carry over to the next.
                            ServerDataProviderParameters providerParameters = new ServerDataProviderParameters();
                            // Before FormattedExpression is overwritten at the end of this block,
                            // its current text is saved into FormattedExpressionForTotalFunction.
                            // This keeps the text available on later calls, where
                            // FormattedExpression already holds the rewritten form.
                            if (string.IsNullOrEmpty(item.Expression.FormattedExpressionForTotalFunction))
                            {
                                item.Expression.FormattedExpressionForTotalFunction =
                                    item.Expression.FormattedExpression;
                            }
                            // Clearing first makes the list hold exactly the whole current schema
                            // collection, not just the item being rewritten, so GetTotalExpression
                            // sees every column.
                            providerParameters.OriginalSchemaInfoCollection.Clear();
                            providerParameters.OriginalSchemaInfoCollection.AddRange(tempSchemaInfoCollection);
                            providerParameters.InitialFilterList.AddRange(filterColumn);
                            providerParameters.TableRelations.AddRange(tableRelation);
                            // The query mode, the generated text, the connection and both
                            // parameter lists are passed through unchanged, so the total
                            // expression is computed against the same source as the preview.
                            providerParameters.IsQueryMode = isQueryMode;
                            providerParameters.QueryText = generatedQueryText;
                            providerParameters.ConnectionOption = connectionOption;
                            providerParameters.DatabaseConnection = dbConnection;
                            providerParameters.QueryParameters = queryParameters;
                            providerParameters.DashboardParameters = DashboardParameters;
                            // In extract mode, the temporary table name is taken from the first
                            // non-expression column's UniqueColumnName. First throws if every
                            // column in the collection is an expression.
                            if (providerParameters.ConnectionOption == ConnectionOption.Extract)
                            {
                                providerParameters.TemporaryTableName = tempSchemaInfoCollection.First(i => (!i.IsExpression)).UniqueColumnName;
                            }
                            // The rewritten text replaces FormattedExpression on the shared
                            // SchemaInfo object, so the change is visible to the query helpers
                            // below and to the caller after this method returns.
                            item.Expression.FormattedExpression = DataDesignViewModel.GetTotalExpression(providerParameters, connectionString, tempConnectionString, item, connectionProviderType, odbcDbmsType, isExtractMode);
                        }
                    }
                }
            }
            // Second pass: the provider type decides the query dialect, the connection string used
            // (the live one or tempConnectionString) and the way the table is filled.
            switch (connectionProviderType)
            {
                // For SQL Server, the extract option reads through the caller's open dbConnection
                // with a SqlDataAdapter. The other options go through a new SchemaProvider that
                // carries copies of the parameters.
                case ConnectionProviderType.SqlDataSource:
                    // This provider is built even on the extract path, where it is not used to run
                    // the query.
                    schemaProvider = new SchemaProvider(connectionString, connectionProviderType, odbcDbmsType);
                    if (connectionOption == ConnectionOption.Extract)
                    {
                        dt = new DataTable();
                        // If queryHelper is not a SqlQueryHelper, query stays empty and the
                        // command is created with empty text.
                        if (queryHelperSql != null)
                        {
                            // Example: with isQueryMode false and previewRowsCount 100, the
                            // helper's query is built from the schema, filters and relations, and
                            // SelectTopQuery limits it to 100 rows; with isQueryMode true,
                            // generatedQueryText runs as is.
                            query = isQueryMode ? generatedQueryText : SqlQueryHelper.SelectTopQuery(queryHelperSql.GetQueryFromParent(tempSchemaInfoCollection, filterColumn, tableRelation), previewRowsCount);
                        }
                        // dbConnection is cast with as, so a connection of another type becomes
                        // null here. The command and the adapter are disposed by the using blocks,
                        // but the connection itself stays owned by the caller.
                        using (SqlCommand cmd = new SqlCommand(query, dbConnection as SqlConnection))
                        {
                            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                            {
                                // Parameters are bound to the command before Fill, because Fill
                                // executes the command immediately. If the connection is closed,
                                // Fill opens it and closes it again afterwards.
                                Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(cmd);
                                adapter.Fill(dt);
                            }
                        }
                    }
                    else
                    {
                        if (queryHelperSql != null)
                        {
                            query = isQueryMode ? generatedQueryText : SqlQueryHelper.SelectTopQuery(queryHelperSql.GetQueryFromParent(tempSchemaInfoCollection, filterColumn, tableRelation), previewRowsCount);
                        }
                        // Both parameter lists on the new provider are cleared and then refilled
                        // with copies. As a result, changes the provider makes to its parameter
                        // objects do not reach the caller's lists.
                        schemaProvider.QueryParameters.Clear();
                        schemaProvider.DashboardParameters.Clear();
                        foreach (var param in DashboardParameters)
                        {
                            // Each dashboard parameter is copied field by field into a new object;
                            // only the properties listed here are carried over.
                            schemaProvider.DashboardParameters.Add(new DashboardParameter()
                            {
                                ParameterID = param.ParameterID,
                                DataType = param.DataType,
                                Mode = param.Mode,
                                CurrentUserDetail = param.CurrentUserDetail,
                                ParameterName = param.ParameterName,
                                DefaultValue = param.DefaultValue,
                                IsEnableDateRange = param.IsEnableDateRange,
                                IsCustomDateRange = param.IsCustomDateRange,
                                DefaultValueCollection = param.DefaultValueCollection,
                                RelativeDateItems = param.RelativeDateItems,
                                RangeEndDate = param.RangeEndDate,
                                RangeStartDate = param.RangeStartDate,
                                SelectedRelativeDate = param.SelectedRelativeDate,
                                IsSelectedItemSerialized = param.IsSelectedItemSerialized
                            });
                        }
                        foreach (QueryParameters normalParam in queryParameters)
                        {
                            // Each query parameter is copied into a new object, including its
                            // DateTime value.
                            schemaProvider.QueryParameters.Add(new QueryParameters()
                            {
                                Name = normalParam.Name,
                                DataType = normalParam.DataType,
                                MaxLength = normalParam.MaxLength,
                                Value = normalParam.Value,
                                HasDefaultValue = normalParam.HasDefaultValue,
                                DefaultValue = normalParam.DefaultValue,
                                PassNullValue = normalParam.PassNullValue,
                                IsDefaultValue = normalParam.IsDefaultValue,
                                ParameterType = normalParam.ParameterType,
                                SelectedParameter = normalParam.SelectedParameter,
                                SelectedParameterIndex = normalParam.SelectedParameterIndex,
                                SelectedValueType = normalParam.SelectedValueType,
                                DateTime = normalParam.DateTime
                            });
                        }
                        // ExecuteQuery runs the query through the SchemaProvider built above, with
                        // the parameters just copied in.
                        dt = schemaProvider.ExecuteQuery(query);
                        // Setting the locale to the invariant culture keeps sorting, string
                        // comparison and filter expressions on the preview table independent of
                        // the user's regional settings.
                        dt.Locale = CultureInfo.InvariantCulture;
                    }
                    break;
                // PostgreSQL uses its own helper, cast here, and there is no extract path; the
                // query always goes through the SchemaProvider.
                case ConnectionProviderType.PostgreSql:
                    var queryHelperPostgreSql = queryHelper as PostgreSqlQueryHelper;
                    schemaProvider = new SchemaProvider(connectionString, connectionProviderType, odbcDbmsType);
                    // Here the caller's QueryParameters objects are added themselves, not copies,
                    // while the dashboard parameters below are still copied.
                    foreach (QueryParameters normalParam in queryParameters)
                    {
                        schemaProvider.QueryParameters.Add(normalParam);
                    }
                    schemaProvider.DashboardParameters.Clear();
                    foreach (var param in DashboardParameters)
                    {
                        schemaProvider.DashboardParameters.Add(new DashboardParameter()
                        {
                            ParameterID = param.ParameterID,
                            DataType = param.DataType,
                            Mode = param.Mode,
                            CurrentUserDetail = param.CurrentUserDetail,
                            ParameterName = param.ParameterName,
                            DefaultValue = param.DefaultValue,
                            IsEnableDateRange = param.IsEnableDateRange,
                            IsCustomDateRange = param.IsCustomDateRange,
                            DefaultValueCollection = param.DefaultValueCollection,
                            RelativeDateItems = param.RelativeDateItems,
                            RangeEndDate = param.RangeEndDate,
                            RangeStartDate = param.RangeStartDate,
                            SelectedRelativeDate = param.SelectedRelativeDate,
                            IsSelectedItemSerialized = param.IsSelectedItemSerialized
                        });
                    }
                    if (queryHelperPostgreSql != null)
                    {

                        // This helper builds its query with GenerateQueryFromParent rather than
                        // GetQueryFromParent; the row limit is applied by
                        // PostgreSqlQueryHelper.SelectTopQuery.
                        query = isQueryMode ? generatedQueryText : PostgreSqlQueryHelper.SelectTopQuery(queryHelperPostgreSql.GenerateQueryFromParent(tempSchemaInfoCollection, filterColumn, tableRelation), previewRowsCount);
                    }
                    dt = schemaProvider.ExecuteQuery(query);
                    dt.Locale = CultureInfo.InvariantCulture;
                    break;
                // Generic big data sources use the Hive helper that was cast at the top, together
                // with the live connection string.
                case ConnectionProviderType.GeneralBigData:
                    schemaProvider = new SchemaProvider(connectionString, connectionProviderType, odbcDbmsType);
                    foreach (QueryParameters normalParam in queryParameters)
                    {
                        schemaProvider.QueryParameters.Add(normalParam);
                    }
                    schemaProvider.DashboardParameters.Clear();
                    foreach (var param in DashboardParameters)
                    {
                        schemaProvider.DashboardParameters.Add(new DashboardParameter()
                        {
                            ParameterID = param.ParameterID,
                            DataType = param.DataType,
                            Mode = param.Mode,
                            CurrentUserDetail = param.CurrentUserDetail,
                            ParameterName = param.ParameterName,
                            DefaultValue = param.DefaultValue,
                            IsEnableDateRange = param.IsEnableDateRange,
                            IsCustomDateRange = param.IsCustomDateRange,
                            DefaultValueCollection = param.DefaultValueCollection,
                            RelativeDateItems = param.RelativeDateItems,
                            RangeEndDate = param.RangeEndDate,
                            RangeStartDate = param.RangeStartDate,
                            SelectedRelativeDate = param.SelectedRelativeDate,
                            IsSelectedItemSerialized = param.IsSelectedItemSerialized
                        });
                    }
                    // When queryHelper is not a HiveQueryHelper, query stays empty and the empty
                    // string is what gets executed.
                    if (queryHelperHive != null)
                    {
                        query = isQueryMode ? generatedQueryText : HiveQueryHelper.SelectTopQuery(queryHelperHive.GetQueryFromParent(tempSchemaInfoCollection, filterColumn, tableRelation), previewRowsCount);
                    }
                    dt = schemaProvider.ExecuteQuery(query);
                    dt.Locale = CultureInfo.InvariantCulture;
                    break;
                // In extract mode, ODBC ANSI SQL previews come from the SQLite copy reached
                // through tempConnectionString and return at once. Otherwise the generated query
                // text runs through the helper's own query builder.
                case ConnectionProviderType.OdbcAnsiSql:
                    if (isExtractMode)
                    {
                        if (queryHelperSqlite != null)
                        {
                            // In extract mode, isQueryMode is not consulted; the query is always
                            // built from the schema and limited to previewRowsCount rows.
                            query = SqliteQueryHelper.SelectTopQuery(queryHelperSqlite.GetQueryFromParent(tempSchemaInfoCollection, filterColumn, tableRelation), previewRowsCount);
                        }
                        schemaProvider = new SchemaProvider(tempConnectionString, ConnectionProviderType.SqlLite, odbcDbmsType);
                        dt = schemaProvider.ExecuteQuery(query);
                        dt.Locale = CultureInfo.InvariantCulture;
                        // Returns early so the live ODBC path below is skipped.
                        return Tuple.Create(dt, query);
                    }
                    var odbcAnsiQueryProvider = queryHelper as OdbcAnsiSqlHelper;
                    if (odbcAnsiQueryProvider != null)
                    {
                        // Outside extract mode, generatedQueryText is used whether or not
                        // isQueryMode is set, and no row limit is added here.
                        query = generatedQueryText;
                        // The query builder receives the live connection string and the provider
                        // type, and gives back a DataTable directly.
                        dt = odbcAnsiQueryProvider.QueryBuilder.ExecuteReaderQueryAsync(query, null, connectionString, connectionProviderType);
                        dt.Locale = CultureInfo.InvariantCulture;
                    }
                    // If queryHelper is not an OdbcAnsiSqlHelper, dt stays the empty table from
                    // the start and query stays empty.
                    break;
                // Both ODBC provider types share one branch and dispatch again on odbcDbmsType; a
                // DBMS type not listed below leaves dt empty.
                case ConnectionProviderType.OdbcDataAccess:
                case ConnectionProviderType.Odbc:
                    switch (odbcDbmsType)
                    {
                        // SQL Server over ODBC mirrors the SqlDataSource branch, but it uses
                        // OdbcCommand and OdbcDataAdapter on the caller's connection for the
                        // extract option.
                        case OdbcDbmsType.MSSql:
                            schemaProvider = new SchemaProvider(connectionString, connectionProviderType, odbcDbmsType);
                            if (connectionOption == ConnectionOption.Extract)
                            {
                                dt = new DataTable();
                                if (queryHelperSql != null)
                                {
                                    // On this extract path, isQueryMode is not checked; the query
                                    // is always built from the schema and limited to
                                    // previewRowsCount rows.
                                    query = SqlQueryHelper.SelectTopQuery(queryHelperSql.GetQueryFromParent(tempSchemaInfoCollection, filterColumn, tableRelation), previewRowsCount);
                                }
                                // dbConnection is cast to OdbcConnection with as; the command and
                                // adapter are disposed here, while the connection stays with the
                                // caller.
                                using (OdbcCommand cmd = new OdbcCommand(query, dbConnection as OdbcConnection))
                                {
                                    using (OdbcDataAdapter adapter = new OdbcDataAdapter(cmd))
                                    {
                                        // As in the SQL Server branch, parameters are bound before
                                        // Fill executes the command.
                                        Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(cmd);
                                        adapter.Fill(dt);
                                    }
                                }
                            }
                            else
                            {
                                if (queryHelperSql != null)
                                {
                                    // In the non-extract case, the same query text rules apply as
                                    // in the SqlDataSource branch.
                                    query = isQueryMode ? generatedQueryText : SqlQueryHelper.SelectTopQuery(queryHelperSql.GetQueryFromParent(tempSchemaInfoCollection, filterColumn, tableRelation), previewRowsCount);
                                }

                                // The list is cleared before the copies are added, so the provider
                                // only holds this call's parameters.
                                schemaProvider.QueryParameters.Clear();
                                foreach (QueryParameters normalParam in queryParameters)
                                {
                                    // This copy carries DateTime, like the SQL Server copy above.
                                    schemaProvider.QueryParameters.Add(new QueryParameters()
                                    {
                                        Name = normalParam.Name,
                                        DataType = normalParam.DataType,
                                        MaxLength = normalParam.MaxLength,
                                        Value = normalParam.Value,
                                        HasDefaultValue = normalParam.HasDefaultValue,
                                        DefaultValue = normalParam.DefaultValue,
                                        PassNullValue = normalParam.PassNullValue,
                                        IsDefaultValue = normalParam.IsDefaultValue,
                                        ParameterType = normalParam.ParameterType,
                                        SelectedParameter = normalParam.SelectedParameter,
                                        SelectedParameterIndex = normalParam.SelectedParameterIndex,
                                        SelectedValueType = normalParam.SelectedValueType,
                                        DateTime = normalParam.DateTime
                                    });
                                }
                                // Dashboard parameters are replaced in the same way, as
                                // field-by-field copies.
                                schemaProvider.DashboardParameters.Clear();
                                foreach (var param in DashboardParameters)
                                {
                                    schemaProvider.DashboardParameters.Add(new DashboardParameter()
                                    {
                                        ParameterID = param.ParameterID,
                                        DataType = param.DataType,
                                        Mode = param.Mode,
                                        CurrentUserDetail = param.CurrentUserDetail,
                                        ParameterName = param.ParameterName,
                                        DefaultValue = param.DefaultValue,
                                        IsEnableDateRange = param.IsEnableDateRange,
                                        IsCustomDateRange = param.IsCustomDateRange,
                                        DefaultValueCollection = param.DefaultValueCollection,
                                        RelativeDateItems = param.RelativeDateItems,
                                        RangeEndDate = param.RangeEndDate,
                                        RangeStartDate = param.RangeStartDate,
                                        SelectedRelativeDate = param.SelectedRelativeDate,
                                        IsSelectedItemSerialized = param.IsSelectedItemSerialized
                                    });
                                }
                                // Runs the query through the SchemaProvider built for the live
                                // ODBC connection string and DBMS type.
                                dt = schemaProvider.ExecuteQuery(query);
                                dt.Locale = CultureInfo.InvariantCulture;
                            }
                            break;


                        // MySQL over ODBC passes the caller's query parameter objects directly and
                        // copies the dashboard parameters, like the PostgreSQL branch.
                        case OdbcDbmsType.MySql:
                            var queryHelperMySql = queryHelper as MySqlQueryHelper;
                            schemaProvider = new SchemaProvider(connectionString, connectionProviderType, odbcDbmsType);
                            foreach (QueryParameters normalParam in queryParameters)
                            {
                                schemaProvider.QueryParameters.Add(normalParam);
                            }
                            schemaProvider.DashboardParameters.Clear();
                            foreach (var param in DashboardParameters)
                            {
                                schemaProvider.DashboardParameters.Add(new DashboardParameter()
                                {
                                    ParameterID = param.ParameterID,
                                    DataType = param.DataType,
                                    Mode = param.Mode,
                                    CurrentUserDetail = param.CurrentUserDetail,
                                    ParameterName = param.ParameterName,
                                    DefaultValue = param.DefaultValue,
                                    IsEnableDateRange = param.IsEnableDateRange,
                                    IsCustomDateRange = param.IsCustomDateRange,
                                    DefaultValueCollection = param.DefaultValueCollection,
                                    RelativeDateItems = param.RelativeDateItems,
                                    RangeEndDate = param.RangeEndDate,
                                    RangeStartDate = param.RangeStartDate,
                                    SelectedRelativeDate = param.SelectedRelativeDate,
                                    IsSelectedItemSerialized = param.IsSelectedItemSerialized
                                });
                            }
                            if (queryHelperMySql != null)
                            {
                                // Example: with isQueryMode false, the MySQL helper's text is
                                // wrapped by MySqlQueryHelper.SelectTopQuery with
                                // previewRowsCount; with isQueryMode true, generatedQueryText runs
                                // unchanged.
                                query = isQueryMode ? generatedQueryText : MySqlQueryHelper.SelectTopQuery(queryHelperMySql.GetQueryFromParent(tempSchemaInfoCollection, filterColumn, tableRelation), previewRowsCount);
                            }
                            dt = schemaProvider.ExecuteQuery(query);
                            dt.Locale = CultureInfo.InvariantCulture;
                            break;


                        // Oracle follows the MySQL pattern but limits rows through
                        // OracleQueryHelper.SetTopQuery.
                        case OdbcDbmsType.Oracle:
                            var queryHelperOracle = queryHelper as OracleQueryHelper;
                            schemaProvider = new SchemaProvider(connectionString, connectionProviderType, odbcDbmsType);
                            foreach (QueryParameters normalParam in queryParameters)
                            {
                                schemaProvider.QueryParameters.Add(normalParam);
                            }
                            schemaProvider.DashboardParameters.Clear();
                            foreach (var param in DashboardParameters)
                            {
                                schemaProvider.DashboardParameters.Add(new DashboardParameter()
                                {
                                    ParameterID = param.ParameterID,
                                    DataType = param.DataType,
                                    Mode = param.Mode,
                                    CurrentUserDetail = param.CurrentUserDetail,
                                    ParameterName = param.ParameterName,
                                    DefaultValue = param.DefaultValue,
                                    IsEnableDateRange = param.IsEnableDateRange,
                                    IsCustomDateRange = param.IsCustomDateRange,
                                    DefaultValueCollection = param.DefaultValueCollection,
                                    RelativeDateItems = param.RelativeDateItems,
                                    RangeEndDate = param.RangeEndDate,
                                    RangeStartDate = param.RangeStartDate,
                                    SelectedRelativeDate = param.SelectedRelativeDate,
                                    IsSelectedItemSerialized = param.IsSelectedItemSerialized
                                });
                            }
                            if (queryHelperOracle != null)
                            {
                                // Unlike the other helpers, SetTopQuery also receives the filter
                                // columns along with the base query and the row count.
                                query = isQueryMode ? generatedQueryText : OracleQueryHelper.SetTopQuery(queryHelperOracle.GetQueryFromParent(tempSchemaInfoCollection, filterColumn, tableRelation), previewRowsCount, filterColumn);
                            }
                            dt = schemaProvider.ExecuteQuery(query);
                            dt.Locale = CultureInfo.InvariantCulture;
                            break;


                        // SQLite over ODBC runs against tempConnectionString with the SqlLite
                        // provider type; no query or dashboard parameters are passed, and
                        // isQueryMode is not consulted.
                        case OdbcDbmsType.SQLite:
                            if (queryHelperSqlite != null)
                            {
                                query = SqliteQueryHelper.SelectTopQuery(queryHelperSqlite.GetQueryFromParent(tempSchemaInfoCollection, filterColumn, tableRelation), previewRowsCount);
                            }
                            schemaProvider = new SchemaProvider(tempConnectionString, ConnectionProviderType.SqlLite, odbcDbmsType);
                            dt = schemaProvider.ExecuteQuery(query);
                            dt.Locale = CultureInfo.InvariantCulture;
                            break;
                        // Hive over ODBC uses the same steps as the GeneralBigData branch, but
                        // with the ODBC provider type passed to the SchemaProvider.
                        case OdbcDbmsType.Hive:
                            schemaProvider = new SchemaProvider(connectionString, connectionProviderType, odbcDbmsType);
                            foreach (QueryParameters normalParam in queryParameters)
                            {
                                schemaProvider.QueryParameters.Add(normalParam);
                            }
                            schemaProvider.DashboardParameters.Clear();
                            foreach (var param in DashboardParameters)
                            {
                                schemaProvider.DashboardParameters.Add(new DashboardParameter()
                                {
                                    ParameterID = param.ParameterID,
                                    DataType = param.DataType,
                                    Mode = param.Mode,
                                    CurrentUserDetail = param.CurrentUserDetail,
                                    ParameterName = param.ParameterName,
                                    DefaultValue = param.DefaultValue,
                                    IsEnableDateRange = param.IsEnableDateRange,
                                    IsCustomDateRange = param.IsCustomDateRange,
                                    DefaultValueCollection = param.DefaultValueCollection,
                                    RelativeDateItems = param.RelativeDateItems,
                                    RangeEndDate = param.RangeEndDate,
                                    RangeStartDate = param.RangeStartDate,
                                    SelectedRelativeDate = param.SelectedRelativeDate,
                                    IsSelectedItemSerialized = param.IsSelectedItemSerialized
                                });
                            }
                            if (queryHelperHive != null)
                            {
                                query = isQueryMode ? generatedQueryText : HiveQueryHelper.SelectTopQuery(queryHelperHive.GetQueryFromParent(tempSchemaInfoCollection, filterColumn, tableRelation), previewRowsCount);
                            }
                            dt = schemaProvider.ExecuteQuery(query);
                            dt.Locale = CultureInfo.InvariantCulture;
                            break;
                    }
                    // Leaves the outer switch after the inner DBMS switch has run.
                    break;
                // Every provider type not named above is read as SQLite through
                // tempConnectionString, with a schema-built query limited to previewRowsCount
                // rows.
                default:
                    if (queryHelperSqlite != null)
                    {
                        query = SqliteQueryHelper.SelectTopQuery(queryHelperSqlite.GetQueryFromParent(tempSchemaInfoCollection, filterColumn, tableRelation), previewRowsCount);
                    }
                    schemaProvider = new SchemaProvider(tempConnectionString, ConnectionProviderType.SqlLite, odbcDbmsType);
                    dt = schemaProvider.ExecuteQuery(query);
                    dt.Locale = CultureInfo.InvariantCulture;
                    break;
            }
            // The returned query is the text actually executed, or an empty string where no branch
            // assigned one.
            return Tuple.Create(dt, query);
        }


        #endregion
    }
}
