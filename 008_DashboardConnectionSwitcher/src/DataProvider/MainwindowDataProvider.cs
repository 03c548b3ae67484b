namespace DashboardConnectionSwitcher.DataProvider
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// The main window's work on files and schemas: the extraction folder, the new connection's
    /// schema tree matched against a data source's saved tables, and the encrypted parameters that
    /// a switched data source is saved with.
    /// </summary>
    public static class MainwindowDataProvider
    {
        /// <summary>
        /// Deletes a folder when it exists.
        /// </summary>
        /// <param name="path">The folder.</param>
        /// <param name="recursive">Whether its files and subfolders go too.</param>
        public static void DeletePath(string path, bool recursive)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, recursive);
            }
        }

        /// <summary>
        /// Creates a folder when it does not exist.
        /// </summary>
        /// <param name="path">The folder.</param>
        public static void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Replaces the commas of a name with a character that table names cannot hold.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The name without commas.</returns>
        public static string HideComma(string name)
        {
            return string.IsNullOrWhiteSpace(name) ? name : name.Replace(",", '\x0089'.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Encrypts the credentials of the new connection's parameters, as a switched data source
        /// is saved with them.
        /// </summary>
        /// <param name="connectionParameters">The new connection's parameters.</param>
        /// <returns>The same parameters with server name, user name and password (and the cloud
        /// link and type of a cloud file) encrypted.</returns>
        public static ConnectionParameters EncryptConnectionParameters(ConnectionParameters connectionParameters)
        {
            connectionParameters.ServerName = ConnectionStringGenerator.EncryptConnectionString(connectionParameters.ServerName);
            connectionParameters.UserName = ConnectionStringGenerator.EncryptConnectionString(connectionParameters.UserName);
            connectionParameters.Password = ConnectionStringGenerator.EncryptConnectionString(connectionParameters.Password);
            if (connectionParameters.IsCloud)
            {
                connectionParameters.CloudLink = ConnectionStringGenerator.EncryptConnectionString(connectionParameters.CloudLink);
                connectionParameters.CloudType = ConnectionStringGenerator.EncryptConnectionString(connectionParameters.CloudType);
            }

            connectionParameters.IsEncrypted = true;
            return connectionParameters;
        }

        /// <summary>
        /// The schema tree of an Analysis Services connection: one "Cubes" folder.
        /// </summary>
        /// <returns>The schema collection.</returns>
        public static List<SchemaInfo> GenerateCubeSchema()
        {
            return new List<SchemaInfo> { new SchemaInfo { ColumnName = "Cubes", TreeNodeType = NodeType.DimensionFolder } };
        }

        /// <summary>
        /// The root node, named "Tables", that a stored procedure's result table sits under.
        /// </summary>
        /// <returns>The root node.</returns>
        public static SchemaInfo SetParentSchemaInfo()
        {
            return new SchemaInfo { Caption = "Tables", ColumnName = "Tables", UniqueColumnName = "Tables", Key = "Tables", Parent = new SchemaInfo() };
        }

        /// <summary>
        /// Adds the "Tables" and "Views" nodes (and "Stored Procedures" for SQL Server) under each
        /// schema of a new connection, to be filled from the server.
        /// </summary>
        /// <param name="listOfSchema">The schemas.</param>
        /// <param name="newConnectionType">The new connection type.</param>
        /// <param name="newOdbcType">The new ODBC database kind.</param>
        public static void UpdateSchemaDefaultChildforReconnect(IEnumerable<SchemaInfo> listOfSchema, ConnectionProviderType newConnectionType, OdbcDbmsType newOdbcType)
        {
            if (listOfSchema == null)
            {
                return;
            }

            foreach (SchemaInfo schemaInfo in listOfSchema)
            {
                schemaInfo.SchemaInfoCollection.Add(new SchemaInfo { Caption = "Tables", ColumnName = "Tables", UniqueColumnName = "Tables", Key = "Tables", Parent = schemaInfo });
                schemaInfo.SchemaInfoCollection.Add(new SchemaInfo { Caption = "Views", ColumnName = "Views", UniqueColumnName = "Views", Key = "Views", Parent = schemaInfo });
                if (newConnectionType == ConnectionProviderType.SQL || newOdbcType == OdbcDbmsType.Sql)
                {
                    schemaInfo.SchemaInfoCollection.Add(new SchemaInfo { Caption = "Stored Procedures", ColumnName = "Stored Procedures", UniqueColumnName = "Stored Procedures", Key = "Stored Procedures", Parent = schemaInfo });
                }
            }
        }

        /// <summary>
        /// Finds the schema of the new server that holds the saved tables.
        /// </summary>
        /// <param name="datatable">Rows of schema name (column 0) and table name (column 1).</param>
        /// <param name="tableNames">The saved table names.</param>
        /// <returns>The last schema holding one of the tables, or an empty string.</returns>
        public static string GetNewSchema(DataTable datatable, List<string> tableNames)
        {
            string newSchema = string.Empty;
            var schemasAndTables = new Dictionary<string, List<string>>();
            foreach (DataRow row in datatable.Rows)
            {
                var schema = Convert.ToString(row[0], CultureInfo.InvariantCulture);
                var table = Convert.ToString(row[1], CultureInfo.InvariantCulture);
                if (!schemasAndTables.ContainsKey(schema))
                {
                    schemasAndTables.Add(schema, new List<string>());
                }

                schemasAndTables[schema].Add(table);
            }

            foreach (var schemaAndTables in schemasAndTables)
            {
                if (tableNames.Any(oldTableName => schemaAndTables.Value.Contains(oldTableName)))
                {
                    newSchema = schemaAndTables.Key;
                }
            }

            return newSchema;
        }

        /// <summary>
        /// Takes the saved tables from the "Tables" or "Views" node of the named schema.
        /// </summary>
        /// <param name="newSchemaCollections">The new connection's schemas.</param>
        /// <param name="tableNames">The saved table names.</param>
        /// <param name="schema">The schema that holds them.</param>
        /// <param name="columnName">"Tables" or "Views".</param>
        /// <returns>The matching table nodes, in the order of the names.</returns>
        public static List<SchemaInfo> GetSchemaInfoCollectionFromMultipleSchemas(List<SchemaInfo> newSchemaCollections, List<string> tableNames, string schema, string columnName)
        {
            var tables = new List<SchemaInfo>();
            foreach (var name in tableNames)
            {
                tables.AddRange(from schemaInfo in newSchemaCollections.Where(info => info.ColumnName == schema)
                                from tableView in schemaInfo.SchemaInfoCollection
                                where tableView.ColumnName == columnName
                                from table in tableView.SchemaInfoCollection
                                where table.ColumnName == name
                                select table);
            }

            return tables;
        }

        /// <summary>
        /// Takes the saved tables from the "Tables" or "Views" node of one schema.
        /// </summary>
        /// <param name="tableNames">The saved table names.</param>
        /// <param name="schema">The schema node.</param>
        /// <param name="columnName">"Tables" or "Views".</param>
        /// <returns>The matching table nodes, in the order of the names.</returns>
        public static List<SchemaInfo> GetSchemaInfoCollectionFromSelectedSchema(List<string> tableNames, SchemaInfo schema, string columnName)
        {
            var tables = new List<SchemaInfo>();
            foreach (var name in tableNames)
            {
                tables.AddRange(schema.SchemaInfoCollection.Where(tableView => tableView.ColumnName == columnName)
                    .SelectMany(tableView => tableView.SchemaInfoCollection)
                    .Where(table => table.ColumnName == name));
            }

            return tables;
        }

        /// <summary>
        /// Quotes a table's key as an ANSI SQL identifier and points its columns at it.
        /// </summary>
        /// <param name="tableSchemaInfo">The table node.</param>
        public static void UpdateSchemaKeyInformationForOdbcAnsiSql(SchemaInfo tableSchemaInfo)
        {
            if (tableSchemaInfo != null)
            {
                tableSchemaInfo.Key = "\"" + tableSchemaInfo.UniqueColumnName + "\"";
                tableSchemaInfo.SchemaInfoCollection.ForEach(column => column.Parent = tableSchemaInfo);
            }
        }

        /// <summary>
        /// Carries the saved column settings over to the new connection's tables and lists the saved
        /// columns that the new connection lacks.
        /// </summary>
        /// <param name="oldDatasource">The saved data source.</param>
        /// <param name="newListofSchemaInformation">The new connection's tables.</param>
        /// <param name="newConnectionType">The new connection type.</param>
        /// <param name="isJsonFile">Whether the new tables come straight from a JSON file's schema,
        /// where a saved table is found by its header rather than its caption.</param>
        /// <returns>The saved columns that the new connection lacks.</returns>
        public static List<FieldInfo> CompareReconnectedTableInformation(DataSource oldDatasource, List<SchemaInfo> newListofSchemaInformation, ConnectionProviderType newConnectionType, bool isJsonFile)
        {
            var invalidColumns = new List<FieldInfo>();
            if (newListofSchemaInformation == null)
            {
                newListofSchemaInformation = new List<SchemaInfo>();
            }

            foreach (var table in oldDatasource.TreeViewSchemaInfo)
            {
                foreach (var schema in newListofSchemaInformation.Where(schema => table.Caption == schema.Caption || (isJsonFile && table.Header == schema.ColumnName)))
                {
                    schema.Caption = table.Caption;
                    foreach (var field in table.Fields.Where(field => !field.IsExpression))
                    {
                        var column = schema.SchemaInfoCollection.FirstOrDefault(j => j.ColumnName == field.ColumnName);
                        if (column != null)
                        {
                            column.Caption = field.Caption;
                            column.IsSelected = field.IsSelected;
                            column.IsDataTypeChanged = field.IsDataTypeChanged;
                            column.DefaultDataType = field.IsDataTypeChanged ? field.DefaultDataType : column.DefaultDataType;
                            column.DataType = field.IsDataTypeChanged ? field.DataType : column.DataType;
                            column.IsFiscalYearStartChanged = field.IsFiscalYearStartChanged;
                            column.FiscalYearFormat = field.FiscalYearFormat;
                            column.FiscalYearStart = field.IsFiscalYearStartChanged ? field.FiscalYearStart : column.FiscalYearStart;
                        }
                    }
                }
            }

            var newColumns = newListofSchemaInformation.SelectMany(table => table.SchemaInfoCollection).ToList();
            foreach (var field in oldDatasource.TreeViewSchemaInfo.SelectMany(table => table.Fields).Where(field => !field.IsExpression))
            {
                bool isValid = field.Parent != null && newColumns.Any(column => column.ColumnName == field.ColumnName
                    && (field.Parent.ColumnName == column.Parent.ColumnName || field.Parent.Caption == column.Parent.Caption));
                if (!isValid)
                {
                    invalidColumns.Add(field);
                }
            }

            return invalidColumns;
        }

        /// <summary>
        /// Tells whether a saved stored procedure runs on the new connection and still returns a
        /// column of each saved table.
        /// </summary>
        /// <param name="oldDatasource">The saved data source.</param>
        /// <param name="schemaCollections">The new connection's schemas.</param>
        /// <param name="newConnectionString">The new connection string.</param>
        /// <param name="newConnectionType">The new connection type.</param>
        /// <param name="newSelectedDbmsType">The new ODBC database kind.</param>
        /// <returns>True when the procedure exists on the new connection.</returns>
        public static bool IsReconnectedStoredProcExists(DataSource oldDatasource, List<SchemaInfo> schemaCollections, string newConnectionString, ConnectionProviderType newConnectionType, OdbcDbmsType newSelectedDbmsType)
        {
            string storedProcedure = "EXEC " + oldDatasource.ConnectionProperties.StoredProcedureName + " " + ExecuteStoredProcedureEngine.GetStoredProcedureSchemaQuery(oldDatasource.ConnectionProperties.QueryParameters);
            try
            {
                DataTable tableSchema = ClientDataProvider.GetSchemaTableFromSchemaQuery(storedProcedure, newConnectionString, newConnectionType);
                if (tableSchema == null)
                {
                    return false;
                }

                var columnNames = tableSchema.Rows.Cast<DataRow>().Select(row => row.Field<string>("ColumnName")).ToList();
                return oldDatasource.TreeViewSchemaInfo.All(table => table.Fields.Any(field => columnNames.Contains(field.ColumnName)));
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
