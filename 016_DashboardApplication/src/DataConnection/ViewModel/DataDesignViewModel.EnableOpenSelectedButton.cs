/*
 * Rebuilds the list of tables or views under one schema-tree node once a data source has been
 * pointed at a new connection, and marks which entries can be opened. EnableOpenSelectedButton
 * picks a branch from newConnectionType, and for ODBC also from newSelectedDbmsType. Each branch
 * reads the object list from the new source and turns it into child SchemaInfo nodes of the given
 * node. It then sorts them by Caption and enables those whose connection string contains the old
 * data source's database name. Results go into shared fields of the partial class: datatable,
 * datatablecolumns, tempSelectedSchema, schema and newSchemaInfoCollections, which is only
 * appended to. The method reads newConnectionString, tableNames, newSchemaCollections and
 * oldDatasource, so those must be set before the call.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using DashboardApplication.DataConnection.Model;
    using System.Data.Common;
    using Syncfusion.Dashboard.Base.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using Syncfusion.Dashboard.Base.Data.Helpers;
    using System.Collections.Generic;
    using Syncfusion.Dashboard.Base.Helpers;
    using System.Runtime;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.HelperClasses;
    using System.Data.OleDb;
    using System.Data.Odbc;
    using log4net;
    using Syncfusion.Dashboard.Base;
    using DashboardApplication.Model;
    using DashboardApplication.ViewModel;
    using Npgsql;
    using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
    using Prism.Events;
    using Syncfusion.ThriftHive.Base;
    using System.Globalization;

    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Fields

        #endregion Fields

        #region Methods

        /// <summary>
        /// Real work happens only when items.ColumnName is Column.Tables or Column.Views and
        /// tableNames holds at least one name. For any other node the children are left alone,
        /// although the ODBC and Hive branches still assign schema before that test, and the Oracle
        /// branch still rewrites the old database name. A provider type with no case here leaves
        /// the switch without any effect.
        /// </summary>
        private void EnableOpenSelectedButton(SchemaInfo items)
        {
            switch (newConnectionType)
            {
                case ConnectionProviderType.SqlServer:
                    // The connection is created here and only passed to the query helpers below;
                    // this method calls nothing on it directly.
                    SqlConnection schemaConnection1 = new SqlConnection(newConnectionString);
                    if (items.ColumnName == Column.Tables && tableNames.Count > 0)
                    {
                        // Asks the new source for the objects named in tableNames. The result
                        // replaces the shared datatable field and is tagged with Column.Tables as
                        // its TableName before the nodes are built from it.
                        datatable = ClientDataProvider.GetSchemaTable(SqlQueryHelper.GetTables(tableNames), schemaConnection1);
                        datatable.TableName = Column.Tables;
                        // Fills the node's SchemaInfoCollection from datatable as Table nodes,
                        // passing SelectedTables so the generator can see the user's current
                        // selection.
                        SchemaInfo.GenerateTableInfo(datatable, items, NodeType.Table, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                        // OrderBy is a stable sort, so entries with equal captions keep their
                        // relative order. ToList builds a new list that replaces the old one, so
                        // any code still holding the previous list instance does not see the
                        // sorted order.
                        items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                        // The schema found for the requested names may be null. In that case the
                        // column query below is skipped and datatablecolumns keeps whatever the
                        // previous call stored.
                        tempSelectedSchema = GetNewSchema(datatable, items.ColumnName, schemaConnection1, tableNames);
                        if (tempSelectedSchema != null)
                        {
                            datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(SqlQueryHelper.GetReconnectedTableQuery(tableNames, tempSelectedSchema), schemaConnection1);
                        }
                        // A child is enabled only if it has a connection string and that string,
                        // lower-cased, contains the old database name, lower-cased. It is a
                        // substring test: with an old database "Sales", a node string ending in
                        // ";Database=SalesArchive" is enabled, a node with no connection string is
                        // disabled, and one naming "Orders" is disabled.
                        items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                        // The entries are appended to the shared collection, which this method
                        // never clears, so calling it again for the same node adds the same
                        // entries a second time.
                        newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromMultipleSchemas(newSchemaCollections, tableNames, tempSelectedSchema, items.ColumnName));
                    }
                    else if (items.ColumnName == Column.Views && tableNames.Count > 0)
                    {
                        // The view branch mirrors the table branch but uses the view query
                        // builders and NodeType.View. Here the schema lookup runs before the nodes
                        // are generated, and both steps read the same datatable.
                        datatable = ClientDataProvider.GetSchemaTable(SqlQueryHelper.GetViews(tableNames), schemaConnection1);
                        datatable.TableName = Column.Views;
                        tempSelectedSchema = GetNewSchema(datatable, items.ColumnName, schemaConnection1, tableNames);
                        SchemaInfo.GenerateTableInfo(datatable, items, NodeType.View, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                        items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                        if (tempSelectedSchema != null)
                        {
                            // The column query for views uses the reconnected-view form and takes
                            // the same name list and resolved schema as the table form.
                            datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(SqlQueryHelper.GetReconnectedViewQuery(tableNames, tempSelectedSchema), schemaConnection1);
                        }
                        items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                        newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromMultipleSchemas(newSchemaCollections, tableNames, tempSelectedSchema, items.ColumnName));
                    }
                    break;
                case ConnectionProviderType.OdbcAnsiSql:
                    // The helper is built from the new connection string, the literal true and the
                    // current user of the main window view model.
                    OdbcAnsiSqlHelper odbcAnsiSql = new OdbcAnsiSqlHelper(newConnectionString, true, this.mainWindowViewModel.User);
                    // The branch is entered only if at least one name in tableNames matches a
                    // CustomName in the list that SetData returns with its last flag set to true.
                    // SetData is evaluated again for every name the Any test checks, and again for
                    // each name below.
                    if (items.ColumnName == Column.Tables && tableNames.Count > 0 && tableNames.Any(s => odbcAnsiSql.SetData(this.SchemaProvider, false, true).Select(f => f.CustomName).Contains(s)))
                    {
                        // Each name selects the first entry with a matching CustomName; a name
                        // with no match in the new source is skipped.
                        tableNames.ForEach(name => odbcAnsiSql.SetData(this.SchemaProvider, false, true).Where(n => n.CustomName == name).Take(1).ToList().ForEach(n => n.IsSelected = true));
                        // The ANSI SQL path never touches datatable, datatablecolumns or any
                        // IsEnabled flag. It passes items.ColumnName as the third argument, where
                        // the other branches pass tempSelectedSchema.
                        newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromMultipleSchemas(newSchemaCollections, tableNames, items.ColumnName, items.ColumnName));
                    }
                    else if (items.ColumnName == Column.Views && tableNames.Count > 0 && tableNames.Any(s => odbcAnsiSql.SetData(this.SchemaProvider, false, false).Select(f => f.CustomName).Contains(s)))
                    {
                        // Same rule as for tables: each name selects the first view with that
                        // CustomName, and a name with no match is skipped.
                        tableNames.ForEach(name => odbcAnsiSql.SetData(this.SchemaProvider, false, false).Where(n => n.CustomName == name).Take(1).ToList().ForEach(n => n.IsSelected = true));
                        // This is the view counterpart of the call above, reached when a name
                        // matches a CustomName from SetData with its last flag false.
                        newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromMultipleSchemas(newSchemaCollections, tableNames, items.ColumnName, items.ColumnName));
                    }
                    break;
                case ConnectionProviderType.PostgreSQL:
                    // The PostgreSQL branch follows the SQL Server steps, using Npgsql and the
                    // PostgreSQL query builders.
                    var schemaConnection = new NpgsqlConnection(newConnectionString);

                    if (items.ColumnName == Column.Tables && tableNames.Count > 0)
                    {
                        datatable = ClientDataProvider.GetSchemaTable(PostgreSqlQueryHelper.GetTables(tableNames), schemaConnection);
                        datatable.TableName = Column.Tables;
                        tempSelectedSchema = GetNewSchema(datatable, items.ColumnName, schemaConnection, tableNames);
                        SchemaInfo.GenerateTableInfo(datatable, items, NodeType.Table, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                        items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                        if (tempSelectedSchema != null)
                        {
                            // The PostgreSQL builders take the schema first and the names second,
                            // which is the reverse of the SqlQueryHelper argument order.
                            datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(PostgreSqlQueryHelper.GetReconnectedTableQuery(tempSelectedSchema, tableNames), schemaConnection);
                        }
                        items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                        // As in the other multi-schema branches, the result depends on
                        // tempSelectedSchema, which may be null here.
                        newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromMultipleSchemas(newSchemaCollections, tableNames, tempSelectedSchema, items.ColumnName));
                    }
                    else if (items.ColumnName == Column.Views && tableNames.Count > 0)
                    {
                        datatable = ClientDataProvider.GetSchemaTable(PostgreSqlQueryHelper.GetViews(tableNames), schemaConnection);
                        datatable.TableName = Column.Views;
                        // The view lookup resolves the schema before GenerateTableInfo runs, as in
                        // the SQL Server view branch.
                        tempSelectedSchema = GetNewSchema(datatable, items.ColumnName, schemaConnection, tableNames);
                        SchemaInfo.GenerateTableInfo(datatable, items, NodeType.View, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                        items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                        if (tempSelectedSchema != null)
                        {
                            datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(PostgreSqlQueryHelper.GetReconnectedViewQuery(tempSelectedSchema, tableNames), schemaConnection);
                        }
                        items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                        newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromMultipleSchemas(newSchemaCollections, tableNames, tempSelectedSchema, items.ColumnName));
                    }
                    break;
                case ConnectionProviderType.Odbc:
                    // Each ODBC database kind has its own query helpers. The MySQL, Oracle,
                    // Spark/Hive and SQLite branches resolve one schema up front, while the Access
                    // branch resolves it per call with GetNewSchema.
                    switch (newSelectedDbmsType)
                    {
                        case OdbcDbmsType.MySql:
                            // Indexing [0] requires newSchemaCollections to be non-empty,
                            // otherwise an ArgumentOutOfRangeException is thrown. Only one schema
                            // is used for this kind of database: the database the new connection
                            // names, else the first one listed.
                            schema = newSchemaCollections.FirstOrDefault(s => new OdbcConnectionStringBuilder(newConnectionString).TryGetValue("Database", out object database) && s.ColumnName.Equals(database)) ?? newSchemaCollections[0];
                            // The MySQL queries run over ODBC using the connection string the
                            // chosen schema was resolved from.
                            OdbcConnection mysqlConnection = new OdbcConnection(newConnectionString);
                            if (items.ColumnName == Column.Tables && tableNames.Count > 0)
                            {
                                // The table query takes only the schema name, so the node list
                                // covers every table in that schema, not just those in tableNames.
                                datatable = dataProvider.GetSchemaColumnUsingAdapter(MySqlQueryHelper.GetTableQuery(schema.ToString()), mysqlConnection);
                                datatable.TableName = Column.Tables;
                                SchemaInfo.GenerateTableInfo(datatable, items, NodeType.Table, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                                items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                // Unlike the SQL Server and PostgreSQL paths, the column query
                                // here has no null guard. It runs on every entry into this branch,
                                // using the schema's ToString and the selected names.
                                datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(MySqlQueryHelper.GetReconnectedTableQuery(schema.ToString(), tableNames), mysqlConnection);
                                items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                                // With a single schema, the single-schema builder is used instead
                                // of the multi-schema one.
                                newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromSelectedSchema(tableNames, schema, items.ColumnName));
                            }
                            else if (items.ColumnName == Column.Views && tableNames.Count > 0)
                            {
                                datatable = dataProvider.GetSchemaColumnUsingAdapter(MySqlQueryHelper.GetViewQuery(schema.ToString()), mysqlConnection);
                                datatable.TableName = Column.Views;
                                SchemaInfo.GenerateTableInfo(datatable, items, NodeType.View, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                                items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                // The view columns use the same schema string and name list as the
                                // table case.
                                datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(MySqlQueryHelper.GetReconnectedViewQuery(schema.ToString(), tableNames), mysqlConnection);
                                items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                                newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromSelectedSchema(tableNames, schema, items.ColumnName));
                            }
                            break;
                        case OdbcDbmsType.Oracle:
                            // Oracle always uses the first listed schema. An empty
                            // newSchemaCollections makes this index throw before anything else in
                            // the branch runs.
                            schema = newSchemaCollections[0];
                            OdbcConnection oracleConnection = new OdbcConnection(newConnectionString);
                            // The first schema replaces the stored database value of oldDatasource
                            // before the enable test below runs. The enable test reads
                            // this.oldDatasource.
                            oldDatasource.ConnectionProperties.ConnectionParameters.Database = schema.ToString();
                            // The database rewrite above persists on oldDatasource. Every later
                            // enable test, in this call and in later calls, compares against the
                            // Oracle schema name rather than the value stored before.
                            if (items.ColumnName == Column.Tables && tableNames.Count > 0)
                            {
                                datatable = dataProvider.GetSchemaColumnUsingAdapter(OracleQueryHelper.GetTables(schema.ToString()), oracleConnection);
                                datatable.TableName = Column.Tables;
                                SchemaInfo.GenerateTableInfo(datatable, items, NodeType.Table, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                                items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                // Duplicates are dropped before querying. For tableNames
                                // ["A","B","A"], column queries run for A and then B only.
                                foreach (string tableName in tableNames.Distinct().ToList())
                                {
                                    // Each iteration overwrites datatablecolumns, so after the
                                    // loop it holds only the columns of the last distinct name.
                                    datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(OracleQueryHelper.GetTableColumnsQuery(schema.ToString(), tableName), oracleConnection);
                                    // The enable pass is recomputed once per name. Because
                                    // tableNames is non-empty here, it runs at least once.
                                    items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                                }

                                newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromSelectedSchema(tableNames, schema, items.ColumnName));
                            }
                            else if (items.ColumnName == Column.Views && tableNames.Count > 0)
                            {
                                datatable = dataProvider.GetSchemaColumnUsingAdapter(OracleQueryHelper.GetViews(schema.ToString()), oracleConnection);
                                datatable.TableName = Column.Views;
                                SchemaInfo.GenerateTableInfo(datatable, items, NodeType.View, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                                items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                // The view loop does not remove duplicates. For ["A","B","A"], A
                                // is queried twice, and datatablecolumns ends with A's columns.
                                foreach (string viewName in tableNames)
                                {
                                    datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(OracleQueryHelper.GetViewColumnsQuery(schema.ToString(), viewName), oracleConnection);
                                    items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                                }

                                newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromSelectedSchema(tableNames, schema, items.ColumnName));
                            }
                            break;
                        case OdbcDbmsType.MSAccess:
                            // Access reuses the SQL Server query builders and the GetNewSchema
                            // lookup, but sends them over an ODBC connection.
                            OdbcConnection accessConnection = new OdbcConnection(newConnectionString);
                            if (items.ColumnName == Column.Tables && tableNames.Count > 0)
                            {
                                datatable = ClientDataProvider.GetSchemaTable(SqlQueryHelper.GetTables(tableNames), accessConnection);
                                datatable.TableName = Column.Tables;
                                SchemaInfo.GenerateTableInfo(datatable, items, NodeType.Table, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                                items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                // In the Access table branch the nodes are generated before the
                                // schema lookup, matching the SQL Server table branch.
                                tempSelectedSchema = GetNewSchema(datatable, items.ColumnName, accessConnection, tableNames);
                                if (tempSelectedSchema != null)
                                {
                                    datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(SqlQueryHelper.GetReconnectedTableQuery(tableNames, tempSelectedSchema), accessConnection);
                                }
                                items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                                newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromMultipleSchemas(newSchemaCollections, tableNames, tempSelectedSchema, items.ColumnName));
                            }
                            else if (items.ColumnName == Column.Views && tableNames.Count > 0)
                            {
                                datatable = ClientDataProvider.GetSchemaTable(SqlQueryHelper.GetViews(tableNames), accessConnection);
                                datatable.TableName = Column.Views;
                                tempSelectedSchema = GetNewSchema(datatable, items.ColumnName, accessConnection, tableNames);
                                SchemaInfo.GenerateTableInfo(datatable, items, NodeType.View, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                                items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                if (tempSelectedSchema != null)
                                {
                                    datatablecolumns = dataProvider.GetSchemaColumnUsingAdapter(SqlQueryHelper.GetReconnectedViewQuery(tableNames, tempSelectedSchema), accessConnection);
                                }
                                items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                                // Like the SQL Server path, the result is built from all of
                                // newSchemaCollections, guided by the schema that was found, which
                                // may be null.
                                newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromMultipleSchemas(newSchemaCollections, tableNames, tempSelectedSchema, items.ColumnName));
                            }
                            break;
                        case OdbcDbmsType.SparkHive:
                            // Spark/Hive, like Oracle and SQLite, takes the first listed schema
                            // and throws if newSchemaCollections is empty.
                            schema = newSchemaCollections[0];
                            // The new connection string is treated as comma-separated fields
                            // rather than key=value pairs. Field 0 is passed as text, fields 1 and
                            // 2 are parsed as integers with the invariant culture, and a
                            // non-numeric value makes Convert.ToInt32 throw FormatException.
                            var connectionstring = this.newConnectionString.Split(',');
                            HqlConnection hiveConnection;
                            // A third field of 0 selects HiveServer1 and any other number selects
                            // HiveServer2. For "h,10000,1" there are three fields, so the
                            // three-argument constructor is used with HiveServer2. With six or
                            // more fields, fields 4 and 5 are passed as well. Field 3 and any
                            // fields after 5 are not read, and fewer than three fields throws
                            // IndexOutOfRangeException.
                            if (connectionstring.Length >= 6)
                                hiveConnection = new HqlConnection(connectionstring[0], Convert.ToInt32(connectionstring[1], CultureInfo.InvariantCulture), Convert.ToInt32(connectionstring[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2, connectionstring[4], connectionstring[5]);
                            else
                                hiveConnection = new HqlConnection(connectionstring[0], Convert.ToInt32(connectionstring[1], CultureInfo.InvariantCulture), Convert.ToInt32(connectionstring[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2);

                            if (items.ColumnName == Column.Tables && tableNames.Count > 0)
                            {
                                // The query is built from the whole raw connection string, not
                                // from schema. Its result becomes datatable directly, with no
                                // separate column query.
                                datatable = ClientDataProvider.GetHiveSchemasAsync(HiveQueryHelper.TableQuery(this.newConnectionString), hiveConnection);
                                datatable.TableName = Column.Tables;
                                SchemaInfo.GenerateTableInfo(datatable, items, NodeType.Table, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                                items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                                // Only the Hive-based paths and SQLite leave datatablecolumns
                                // unchanged for both tables and views.
                                newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromSelectedSchema(tableNames, schema, items.ColumnName));
                            }
                            else if (items.ColumnName == Column.Views && tableNames.Count > 0)
                            {
                                // Views are read with the same TableQuery as tables. Only the
                                // TableName tag and the NodeType.View given to the generator
                                // differ.
                                datatable = ClientDataProvider.GetHiveSchemasAsync(HiveQueryHelper.TableQuery(this.newConnectionString), hiveConnection);
                                datatable.TableName = Column.Views;
                                SchemaInfo.GenerateTableInfo(datatable, items, NodeType.View, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                                items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                                newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromSelectedSchema(tableNames, schema, items.ColumnName));
                            }
                            break;
                        case OdbcDbmsType.SQLiteDB:
                            // SQLite reads through SchemaProvider instead of a connection built
                            // here, using the first listed schema's string form.
                            schema = this.newSchemaCollections[0];
                            if (items.ColumnName == Column.Tables && tableNames.Count > 0)
                            {
                                // GetTables and GetViews on SchemaProvider take only the schema
                                // name, so tableNames serves only as the non-empty check and as
                                // input to the single-schema builder.
                                datatable = this.SchemaProvider.GetTables(schema.ToString());
                                datatable.TableName = Column.Tables;
                                SchemaInfo.GenerateTableInfo(datatable, items, NodeType.Table, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                                items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                                newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromSelectedSchema(tableNames, schema, items.ColumnName));
                            }
                            else if (items.ColumnName == Column.Views && tableNames.Count > 0)
                            {
                                datatable = this.SchemaProvider.GetViews(schema.ToString());
                                datatable.TableName = Column.Views;
                                SchemaInfo.GenerateTableInfo(datatable, items, NodeType.View, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                                items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                                items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                                newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromSelectedSchema(tableNames, schema, items.ColumnName));
                            }
                            break;
                        default:
                            // An ODBC database kind without a case here returns at once, leaving
                            // datatable, schema, the node's children and newSchemaInfoCollections
                            // as they were.
                            return;
                    }
                    break;
                case ConnectionProviderType.Hive:
                    // The direct Hive provider repeats the Spark/Hive steps: first schema,
                    // comma-split connection fields, the same TableQuery for tables and views, and
                    // the single-schema builder.
                    schema = newSchemaCollections[0];
                    var hiveConnectionParts = newConnectionString.Split(',');
                    HqlConnection thriftHiveConnection;
                    // The field layout is the same as in the Spark/Hive branch. Six or more fields
                    // add fields 4 and 5 to the connection, and fewer than three fields throws.
                    if (hiveConnectionParts.Length >= 6)
                        thriftHiveConnection = new HqlConnection(hiveConnectionParts[0], Convert.ToInt32(hiveConnectionParts[1], CultureInfo.InvariantCulture), Convert.ToInt32(hiveConnectionParts[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2, hiveConnectionParts[4], hiveConnectionParts[5]);
                    else
                        thriftHiveConnection = new HqlConnection(hiveConnectionParts[0], Convert.ToInt32(hiveConnectionParts[1], CultureInfo.InvariantCulture), Convert.ToInt32(hiveConnectionParts[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2);

                    if (items.ColumnName == Column.Tables && tableNames.Count > 0)
                    {
                        datatable = ClientDataProvider.GetHiveSchemasAsync(HiveQueryHelper.TableQuery(newConnectionString), thriftHiveConnection);
                        datatable.TableName = Column.Tables;
                        SchemaInfo.GenerateTableInfo(datatable, items, NodeType.Table, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                        items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                        items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                        newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromSelectedSchema(tableNames, schema, items.ColumnName));
                    }
                    else if (items.ColumnName == Column.Views && tableNames.Count > 0)
                    {
                        // As in the Spark/Hive branch, the view list comes from the table query
                        // and differs only in its tag and node type.
                        datatable = ClientDataProvider.GetHiveSchemasAsync(HiveQueryHelper.TableQuery(newConnectionString), thriftHiveConnection);
                        datatable.TableName = Column.Views;
                        SchemaInfo.GenerateTableInfo(datatable, items, NodeType.View, newConnectionType, newSelectedDbmsType, this.SelectedTables);
                        items.SchemaInfoCollection = items.SchemaInfoCollection.OrderBy(s => s.Caption).ToList();
                        items.SchemaInfoCollection.ForEach(s => s.IsEnabled = s.ConnectionString == null ? false : s.ConnectionString.ToLower().Contains(this.oldDatasource.ConnectionProperties.ConnectionParameters.Database.ToLower()));
                        // Every branch ends the same way, by appending to
                        // newSchemaInfoCollections. Callers reading that collection see entries
                        // from all calls made so far.
                        newSchemaInfoCollections.AddRange(GetSchemaInfoCollectionFromSelectedSchema(tableNames, schema, items.ColumnName));
                    }
                    break;
            }
        }
        #endregion Methods

    }
}
