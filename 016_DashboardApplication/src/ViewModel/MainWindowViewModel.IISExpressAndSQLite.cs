/*
 * Holds a mix of helpers for the main window view model. Some open modal child windows for user
 * filters, log-on, account management and filter actions. Others check free TCP ports, the IIS
 * Express folder and whether a process is still alive. MoveToSQLite picks one SQLiteExtracter
 * method for each source kind and, on a SQLite error, asks the user on the UI thread whether to
 * retry the whole move. InsertModelValueInBulk writes a DataTable into SQL Server, MySQL or Oracle
 * over ODBC as literal multi-row INSERT statements, sent in batches inside one transaction, with
 * EscapeIdentifier and IsBitLiteral shaping the text. The remaining methods turn SchemaInfo trees
 * into FieldInfo trees and count a report's distinct data sources to tell whether it blends them.
 */
namespace DashboardApplication.ViewModel
{
    using ChildWindows.ViewModel;
    using ChildWindows.Views;
    using DashboardApplication.Views;
    using DesignerLogManager;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Json;
    using Syncfusion.Dashboard.Base.DataExtracter;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.DashboardDesigner.Security;
    using Syncfusion.DashboardDesigner.Security.Model;
    using Syncfusion.XlsIO;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Odbc;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;
    using System.Diagnostics;

    /// <summary>
    /// A Class to represents the MainWindowViewModel.
    /// </summary>    
    public partial class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Updates the duplicate name of the data source.
        /// </summary>
        /// <param name="DataSourceName">Name of the data source.</param>
        /// <param name="Name">The name.</param>
        /// <returns>returns string value</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal string UpdateDuplicateDataSourceName(string DataSourceName, string Name)
        {
            // The candidate is built by plain concatenation and compared with each key of the
            // shared RdbDictionary using exact, case-sensitive equality. For example, "Sales" and
            // "Copy" give "SalesCopy" when no such key exists.
            if (!DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Keys.Any(key => key == DataSourceName + Name))
            {
                DataSourceName += Name;
            }
            else
            {
                // The bare combination is taken, so numeric suffixes are tried, starting at 1.
                int i = 1;
                // Each pass rescans all keys. With "SalesCopy" and "SalesCopy1" present, the loop
                // stops at i = 2.
                while (DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Keys.Any(x => x == DataSourceName + Name + i))
                {
                    i++;
                }

                // The suffix goes after the combined name, giving "SalesCopy2" in the example
                // above.
                DataSourceName = DataSourceName + Name + i;
            }

            // The result is not added to the dictionary here, so two calls made before the caller
            // registers a name return the same value.
            return DataSourceName;
        }
        /// <summary>
        /// Gets the avilable port.
        /// </summary>
        /// <returns>It returns string value</returns>
        public static string GetAvailablePort()
        {
            // Candidates run from 3002 up to 8999, because the loop's strict less-than excludes
            // 9000.
            int min = 3002;
            int max = 9000;
            // Stays 0 when every port in the range has an active listener, so callers then receive
            // "0".
            int port = 0;
            // Takes one snapshot of the ports with active TCP listeners. Only listening sockets
            // are seen, and the snapshot is not refreshed during the scan.
            List<int> allreadyUsedPort = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(p => p.Port).ToList();
            // The scan is ascending, so the lowest free port wins: if 3002 and 3003 are listening,
            // 3004 is returned.
            for (int i = min; i < max; i++)
            {
                if (!allreadyUsedPort.Contains(i))
                {                 
                    port = i;
                    break;
                }
            }

            // Formatted with the invariant culture, so the text does not depend on the current
            // culture.
            return port.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the IIS express installed path.
        /// </summary>
        /// <returns>It returns string value</returns>
        public static string GetIISExpressInstalledPath()
        {
            // String concatenation treats a missing PROGRAMFILES variable as empty, which gives
            // "\IIS Express\". The trailing backslash lets callers append a file name directly.
            return Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\IIS Express\\";
        }

        /// <summary>
        /// It checks the specified Process is Running.
        /// </summary>
        /// <param name="process">It holds the value of Process</param>
        /// <returns>It returns bool value</returns>
        public static bool IsRunning(Process process)
        {
            // Liveness is tested by looking the process up again by its id; the object returned by
            // the lookup is discarded.
            try
            { 
                // Reading Id on a Process that was never started throws InvalidOperationException.
                // GetProcessById throws ArgumentException when no process has that id. Both cases
                // map to false below.
                Process.GetProcessById(process.Id);
            }
            catch (InvalidOperationException)
            {

                return false;
            }
            catch (ArgumentException)
            {

                return false;
            }
           
            // Reached only when some process with that id exists at the moment of the lookup.
            return true;
        }
       
        /// <summary>
        /// UserFilterCommand of Executed  event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ExecutedRoutedEventArgs" /> instance containing the event data.</param>
        internal void UserFilterCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("User filter selected", EventLogger.Module.UserFilter);

            UserFilterWindow userFilterWindow = new UserFilterWindow();
            // ShowDialog blocks until the window closes, so this handler returns only after the
            // user has finished with the filter window.
            userFilterWindow.ShowDialog();
        }

        /// <summary>
        /// Static twin of the handler above, with the same logging and modal window, for callers
        /// that have no routed-event arguments.
        /// </summary>
        internal static void UserFilterCommandExecute()
        {
            EventLogger.LogEvent("User filter selected", EventLogger.Module.UserFilter);

            UserFilterWindow userFilterWindow = new UserFilterWindow();
            userFilterWindow.ShowDialog();
        }

        /// <summary>
        /// Validates the dashboard service.
        /// </summary>
        /// <param name="DashboardServiceUrl">The dashboard service URL.</param>
        /// <returns>It returns bool value</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal bool ValidateDashboardService(string DashboardServiceUrl)
        {
            // Starts false, so a null, empty or whitespace URL skips the request entirely and
            // returns false.
            bool isValid = false;
            try
            {
                if (!string.IsNullOrWhiteSpace(DashboardServiceUrl))
                {
                    if (!DashboardServiceUrl.Contains("http://") && !DashboardServiceUrl.Contains("https://"))
                    {
                        DashboardServiceUrl = "http://" + DashboardServiceUrl + "/IsServiceExists";
                    }
                    else
                    {
                        // A URL that already has a scheme only gets the probe path appended.
                        DashboardServiceUrl = DashboardServiceUrl + "/IsServiceExists";
                    }

                    // The Uri constructor with UriKind.Absolute throws UriFormatException when the
                    // text is still not an absolute URI; that exception lands in the catch below.
                    WebRequest request = WebRequest.Create(new Uri(DashboardServiceUrl, UriKind.Absolute));
                    request.Method = "GET";
                    // GetResponse throws WebException for unreachable hosts or error status codes.
                    // Both using blocks dispose the response and its stream.
                    using (var response = request.GetResponse())
                    {
                        using (var reader = new StreamReader(response.GetResponseStream()))
                        {

                            // The whole body is read and searched, as plain text, for the Base64
                            // form of a fixed UTF-8 marker string.
                            if (!reader.ReadToEnd().Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("DashboardServiceExists"))))
                            {
                                isValid = true;
                            }
                        }
                    }

                    DashboardServiceUrl = DashboardServiceUrl.Replace("/IsServiceExists", "");
                }
            }
            catch (Exception)
            {

                DashboardServiceUrl = DashboardServiceUrl.Replace("/IsServiceExists", "");
                isValid = true;
            }

            return isValid;
        }
        /// <summary>
        /// Used to login In new user on OnlineMode.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal void NewUserLogin()
        {
            EventLogger.LogEvent("New User Login is clicked", EventLogger.Module.UserAccount);
            // Opens the log-on dialog with the user log-on type and the database-service publish
            // type, after logging the click.
            LogOn userLogin = new LogOn(ChildWindows.ViewModel.LogOnType.UserLogOn, PublishType.DatabaseService);
            userLogin.ShowDialog();
        }

        /// <summary>
        /// Used to login In new user on OnlineMode.
        /// </summary>
        /// <param name="ServerType">It holds the value of ServerType</param> 
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal void NewUserLogin(string ServerType)
        {
            // This overload opens the same LogOn window with the DashboardServer log-on type, and
            // it writes no event log entry.
            LogOn userLogin = new LogOn(ChildWindows.ViewModel.LogOnType.DashboardServer, PublishType.DatabaseService);
            userLogin.ShowDialog();
        }
        /// <summary>
        /// Used to Manage accounts.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal void ManageAccounts()
        {
            EventLogger.LogEvent("Manage Accounts clicked", EventLogger.Module.UserAccount);
            ManageAccounts manageAccounts = new ManageAccounts();
            // Modal, so control returns only after the accounts window is closed.
            manageAccounts.ShowDialog();
        }

        /// <summary>
        /// This method used to clearing IIS express process.
        /// </summary>
        /// <param name="process">It holds to value of Process</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal void ClearIISExpressProcess(Process process)
        {
            // The liveness check comes first because Kill on an exited or never-started process
            // throws. Anything Kill still throws is logged under the method name and swallowed, so
            // callers carry on.
            if (IsRunning(process))
            {
                try
                {
                    process.Kill();
                }
                catch (Exception ex)
                {
                    ExceptionLog.WriteExceptionLog(ex, string.Empty, "ClearIISExpressProcess");
                }
            }
        }

        /// <summary>
        /// This Method used to open the FilterActionConfiguration assign the DataConnectionId to DataConnection unit.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void FilterActionConfiguration()
        {
            try
            {
                EventLogger.LogEvent("Filter Configuration Window is opened", EventLogger.Module.MainWindow);
                FilterActionWindow mainFilterWindow = new FilterActionWindow();
                // Setting Owner to the application's main window keeps the dialog above that
                // window and ties the dialog to it.
                mainFilterWindow.Owner = Application.Current.MainWindow;
                mainFilterWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                // Any failure while building or showing the window is logged and shown in an
                // alert, and is not rethrown to the caller.
                ExceptionLog.WriteExceptionLog(ex, null, "FilterActionConfiguration");
                CustomControls.AlertBox.Show(ex, MainWindow.GetExceptionMessage(ex), MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// This method is used to Bulk insert in SQLserver.
        /// </summary>
        /// <param name="table">It holds the DataTable value</param>
        /// <param name="batchSize">It holds to the value of batchSize</param>
        /// <param name="schemaCollection">It holds the SchemaCollection list</param>
        /// <param name="connection">It holds the Connection</param>
        /// <param name="tableName">It holds thevalue of TableName</param>
        /// <param name="selectedDbmsType">It holds the value of OdbcDbmsType</param>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "batchSize-1")]
        internal static void InsertModelValueInBulk(DataTable table, int batchSize, List<SchemaInfo> schemaCollection, OdbcConnection connection, string tableName, OdbcDbmsType selectedDbmsType)
        {
            // Buffer of row fragments for one batch. Rows are written at index count, which runs
            // from 0 to batchSize - 1 before each flush.
            string[] insertQueryArray = new string[batchSize];
            // The table name is escaped once for the chosen dialect and is later wrapped in that
            // dialect's delimiters.
            string escapedTableName = EscapeIdentifier(tableName, selectedDbmsType);
            List<SchemaInfo> SchemaInfos = new List<SchemaInfo>();
            // Flattens the child columns of every schema entry into one list. The value loop reads
            // this list by column position j, so its order has to match the DataTable's column
            // order.
            schemaCollection.ForEach(i =>
            {
                SchemaInfos.AddRange(i.SchemaInfoCollection);
            });
            // One transaction spans every batch. Either all rows are committed at the end, or the
            // rollback below undoes the batches already sent.
            OdbcTransaction transaction = connection.BeginTransaction();
            try
            {
                int count = 0;
                for (int x = 0; x < table.Rows.Count; x++)
                {
                    DataRow item = table.Rows[x];
                    StringBuilder stringBuilder = new StringBuilder();
                    int column = 0;
                    int row = 0;
                    // SQL Server and Oracle rows become "select v1,v2" fragments joined by union
                    // keywords. MySQL rows become "(v1,v2)" tuples for a VALUES list.
                    if (selectedDbmsType != OdbcDbmsType.MySql)
                    {
                        stringBuilder.Append(string.Format(CultureInfo.InvariantCulture, " select "));
                    }

                    if (selectedDbmsType == OdbcDbmsType.MySql)
                    {
                        if (row > 0)
                        {
                            stringBuilder.Append(",");
                        }

                        stringBuilder.Append("(");
                    }

                    for (int j = 0; j < item.ItemArray.Count(); j++)
                    {
                        if (column > 0)
                        {
                            stringBuilder.Append(",");
                        }

                        object modelValue = item.ItemArray.ElementAt(j);
                        // Single quotes are doubled so the text stays one quoted literal; for
                        // example, it's becomes 'it''s'.
                        if (Convert.ToString(modelValue, CultureInfo.InvariantCulture).Contains("'"))
                        {
                            modelValue = Convert.ToString(modelValue, CultureInfo.InvariantCulture).Replace("'", "''");
                        }

                        // MySQL also treats backslash as an escape inside string literals, so each
                        // backslash is doubled there. The other dialects keep backslashes as
                        // written.
                        if (selectedDbmsType == OdbcDbmsType.MySql && Convert.ToString(modelValue, CultureInfo.InvariantCulture).Contains("\\"))
                        {
                            modelValue = Convert.ToString(modelValue, CultureInfo.InvariantCulture).Replace("\\", "\\\\");
                        }

                        DateTime dateTimeFormat;
                        // A value whose text exactly matches one of the known DateTime formats is
                        // rewritten as yyyy-MM-dd HH:mm:ss.fff. Values that match no format keep
                        // their text.
                        if (DateTime.TryParseExact(Convert.ToString(modelValue, CultureInfo.InvariantCulture), DateTimeConstants.GetDateTimeFormats(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTimeFormat))
                        {
                            DateTime dateTime = dateTimeFormat;
                            modelValue = dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                        }

                        // For MySQL columns whose schema type maps to BIT, bool or integer text is
                        // written bare rather than as a quoted string. Every other value is
                        // quoted.
                        if (selectedDbmsType == OdbcDbmsType.MySql && GetMySqlDataType(SchemaInfos[j].ActualDataType) == "BIT" && IsBitLiteral(modelValue))
                        {
                            stringBuilder.Append(modelValue);
                        }
                        else
                        {
                            stringBuilder.Append("'" + modelValue + "'");
                        }

                        column++;
                    }

                    if (selectedDbmsType == OdbcDbmsType.MySql)
                    {
                        stringBuilder.Append(")");
                    }

                    insertQueryArray[count] = stringBuilder.ToString();
                    // Trace with batchSize 3 and five rows. Rows 1 to 3 fill indexes 0, 1 and 2;
                    // at the third, 2 % 2 == 0 and count > 0, so one INSERT carries three rows and
                    // count resets. Rows 4 and 5 then land at indexes 0 and 1, leaving count at 2.
                    // The count > 0 guard stops the very first row from flushing on its own.
                    if (count % (batchSize - 1) == 0 && count > 0)
                    {
                        StringBuilder result = new StringBuilder();
                        insertQueryArray = insertQueryArray.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                        switch (selectedDbmsType)
                        {
                            case OdbcDbmsType.SqlServer:
                                // SQL Server form: INSERT INTO [t] (cols) select ... union select
                                // .... A plain union merges identical rows within one batch into a
                                // single row.
                                result.Append(" INSERT INTO [" + escapedTableName + "] (").Append(RelationalEngine.ConcatAllColumns(table, selectedDbmsType) + ")").Append(string.Join(" union ", insertQueryArray));
                                break;
                            case OdbcDbmsType.MySql:
                                // MySQL form: INSERT INTO `t` (cols) Values (..), (..), with one
                                // tuple per row.
                                result.Append(" INSERT INTO `" + escapedTableName + "` (").Append(RelationalEngine.ConcatAllColumns(table, selectedDbmsType) + ")").Append(" Values ").Append(string.Join(", ", insertQueryArray));
                                break;
                            case OdbcDbmsType.Oracle:
                                // Oracle needs a FROM clause on every select, so fragments are
                                // joined with " from dual union all " and the last one is closed
                                // with " from dual".
                                result.Append(" INSERT INTO \"" + escapedTableName + "\" (").Append(RelationalEngine.ConcatAllColumns(table, selectedDbmsType) + ")").Append(string.Join(" from dual union all ", insertQueryArray)).Append(" from dual");
                                break;
                        }

                        // Runs on the same connection inside the shared transaction. A failure
                        // here jumps to the rollback.
                        using (OdbcCommand command = new OdbcCommand(result.ToString(), connection, transaction))
                        {
                            command.ExecuteNonQuery();
                        }

                        // Starting again at slot 0 reuses the buffer. Older fragments stay in the
                        // later slots until they are overwritten.
                        count = 0;
                    }
                    else
                    {
                        count++;
                        row++;
                    }
                }

                // Flushes the tail rows that did not fill a whole batch; in the trace above, rows
                // 4 and 5 are sent here.
                if (count > 0)
                {
                    StringBuilder result = new StringBuilder();
                    // Removes slots that were never written, which happens when the table has
                    // fewer rows than one batch. Joining only the first count entries also skips
                    // stale fragments left in higher slots by an earlier batch.
                    insertQueryArray = insertQueryArray.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                    switch (selectedDbmsType)
                    {
                        case OdbcDbmsType.SqlServer:
                            result.Append(" INSERT INTO [" + escapedTableName + "] (").Append(RelationalEngine.ConcatAllColumns(table, selectedDbmsType) + ")").Append(string.Join(" union ", insertQueryArray, 0, count));
                            break;
                        case OdbcDbmsType.MySql:
                            result.Append(" INSERT INTO `" + escapedTableName + "`(").Append(RelationalEngine.ConcatAllColumns(table, selectedDbmsType) + ")").Append(" Values ").Append(string.Join(", ", insertQueryArray, 0, count));
                            break;
                        case OdbcDbmsType.Oracle:
                            result.Append(" INSERT INTO \"" + escapedTableName + "\" (").Append(RelationalEngine.ConcatAllColumns(table, selectedDbmsType) + ")").Append(string.Join(" from dual union all ", insertQueryArray, 0, count)).Append(" from dual");
                            break;
                    }

                    using (OdbcCommand command = new OdbcCommand(result.ToString(), connection, transaction))
                    {
                        command.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
            catch (Exception)
            {
                // Undoes every batch sent by this call and rethrows the original exception to the
                // caller.
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Doubles each dialect's closing delimiter so the name can sit inside [ ], ` ` or " "
        /// quoting; for example, a]b becomes a]]b for SQL Server.
        /// </summary>
        private static string EscapeIdentifier(string name, OdbcDbmsType dbmsType)
        {
            // Null or empty names come back unchanged, as do names for any dialect not listed.
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }

            switch (dbmsType)
            {
                case OdbcDbmsType.SqlServer:
                    return name.Replace("]", "]]");
                case OdbcDbmsType.MySql:
                    return name.Replace("`", "``");
                case OdbcDbmsType.Oracle:
                    return name.Replace("\"", "\"\"");
                default:
                    return name;
            }
        }

        private static bool IsBitLiteral(object value)
        {
            // True for null or empty text, for "True" or "False" in any letter case, and for
            // integer text such as "1" or "-5" in the invariant culture. "1.5" or "yes" return
            // false.
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            bool boolValue;
            long longValue;
            return string.IsNullOrEmpty(text) || bool.TryParse(text, out boolValue) || long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out longValue);
        }

        /// <summary>
        /// This methos is get the sql data type of sqlite data type.
        /// </summary>
        /// <param name="actualDataType">It holds the value of actualDataType</param>
        /// <returns>It returns string value</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822: Mark members as static")]
        public string GetSqlDataTypeOfSqliteDataType(string actualDataType)
        {
            // Matching is exact and case-sensitive: "Int32" maps to FLOAT, while "int32" falls to
            // the default. Every numeric name listed, integer kinds included, maps to FLOAT, and
            // "date" returns the lowercase text "date".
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
                    return "date";
                case "Decimal":
                case "real":
                case "int":
                case "Int32":
                case "Long":
                case "Integer":
                case "Int64":
                case "Int16":
                case "INTEGER":
                case "COUNTER":
                case "Double":
                case "DOUBLE":
                case "float":
                    return "FLOAT";
                case "string":
                case "CURRENCY":
                // "string", "CURRENCY" and any name not listed above share the varchar(max)
                // result.
                default:
                    return "varchar(max)";
            }
        }
        /// <summary>
        /// This Method is used to convert the ModelType to SqlServerModelType;.
        /// </summary> 
        /// <param name="path">Holds the value of path.</param>
        /// <param name="workbook">It holds the object of workbook.</param>
        /// <param name="selectedSchema">It holds the object of selectedSchema.</param>
        /// <param name="sqliteDBName">It holds the string value of sqliteDBName.</param>
        /// <param name="jsonDataInfo">It holds the value of jsonDataInfo.</param>
        /// <param name="IsCSVContent"> Holds the value is csv json.</param>
        /// <param name="CSVPath">Holds the value of CSVPath.</param>
        /// <param name="IsLoadAllData">Holds the value of IsLoadAllData</param>
        /// <returns>it returns the ConnectionString</returns>
        internal string MoveToSQLite(string path, IWorkbook workbook, SchemaInfo selectedSchema, ConnectionProviderType ConnectionType, string sqliteDBName, JsonDataInfo jsonDataInfo, bool IsCSVContent, string CSVPath, bool IsLoadAllData, char Separator)
        {
            // The SQLite files go into TempDB under EnvironmentFolder, which is created on first
            // use. CreateDirectory also builds any missing parent folders.
            string defaultPaths = EnvironmentFolder + "TempDB\\";
            if (!Directory.Exists(defaultPaths))
            {
                Directory.CreateDirectory(defaultPaths);
            }

            // Path.GetExtension keeps the leading dot, and the comparisons below are
            // case-sensitive, so only the spellings listed match.
            string extension = Path.GetExtension(path);
            try
            {
                // A web (REST) source's answer was read by the wizard as JSON tables or as CSV text.
                if (ConnectionType == ConnectionProviderType.Json || ConnectionType == ConnectionProviderType.WebData)
                {
                    // IsCSVContent decides between CSV text read from CSVPath and the JSON tables
                    // held in jsonDataInfo.
                    return IsCSVContent ? SQLiteExtracter.WebCSVToSQLite(CSVPath, selectedSchema, sqliteDBName, defaultPaths) : SQLiteExtracter.JsonToSQLite(selectedSchema, sqliteDBName, jsonDataInfo, defaultPaths);
                }

                // Connection-type checks come before the extension checks, so these sources are
                // handled by their type whatever the path's extension.
                if (ConnectionType == ConnectionProviderType.Salesforce)
                {
                    return SQLiteExtracter.SalesForceToSQLite(path, selectedSchema, sqliteDBName, IsLoadAllData, this.OdbcDbmsServerType, defaultPaths);
                }

                if (ConnectionType == ConnectionProviderType.Hive)
                {
                    return SQLiteExtracter.HiveToSQLite(path, selectedSchema, sqliteDBName, defaultPaths);
                }

                if (ConnectionType == ConnectionProviderType.WindowsAzureTable)
                {
                    return SQLiteExtracter.AzureTableToSQLite(selectedSchema, sqliteDBName, path, IsLoadAllData, defaultPaths);
                }

                if (extension == ".csv" || extension == ".tsv" || extension == ".txt")
                {
                    return SQLiteExtracter.CSVToSQLite(path, selectedSchema, sqliteDBName, Separator, defaultPaths);
                }

                if (extension == ".xer")
                {
                    return SQLiteExtracter.XERToSQLite(path, selectedSchema, sqliteDBName, defaultPaths);
                }

                if (extension == ".json" || extension == ".JSON")
                {
                    return SQLiteExtracter.JsonToSQLite(selectedSchema, sqliteDBName, jsonDataInfo, defaultPaths);
                }

                // Only ODBC connections whose server type is MSAccess take the Access path. Other
                // plain ODBC connections reach the final ExcelToSQLite call.
                if (ConnectionType == ConnectionProviderType.Odbc && this.OdbcDbmsServerType == OdbcDbmsType.MSAccess)
                {
                    return SQLiteExtracter.AccessToSQLite(path, selectedSchema, sqliteDBName, IsLoadAllData, this.OdbcDbmsServerType, defaultPaths);
                }
                else if (ConnectionType == ConnectionProviderType.OdbcAnsiSql)
                {
                    return SQLiteExtracter.OdbcAnsiSqlExtractor(path, selectedSchema, sqliteDBName, defaultPaths);
                }

                // Anything not matched above, including unlisted extensions, goes to the Excel
                // extractor with the workbook that was passed in.
                return SQLiteExtracter.ExcelToSQLite(path, selectedSchema, sqliteDBName, workbook, IsLoadAllData, defaultPaths);
            }
            catch (System.Data.SQLite.SQLiteException ex)
            {
                string retryConnectionString = null;
                // Dispatcher.Invoke runs the prompt synchronously on the UI thread, so this method
                // waits for the user's answer even when called from a worker thread.
                Application.Current.Dispatcher.Invoke(
                   (Action)(() =>
                   {
                       if (CustomControls.AlertBox.Show(ex.Message, MessageBoxButton.OKCancel, MessageBoxImage.Error) == MessageBoxResult.OK)
                       {
                           // OK repeats the entire move with the same arguments. A further SQLite
                           // error prompts again, so the recursion continues until the move
                           // succeeds or the user cancels.
                           retryConnectionString = this.MoveToSQLite(path, workbook, selectedSchema, ConnectionType, sqliteDBName, jsonDataInfo, IsCSVContent, CSVPath, IsLoadAllData, Separator);
                       }
                       else
                       {
                           // Cancel logs the exception and leaves retryConnectionString null, and
                           // that null becomes the return value. Exception types other than
                           // SQLiteException are not caught here and reach the caller.
                           ExceptionLog.WriteExceptionLog(ex, null, "MoveToSQLite");
                           return;
                       }
                   }));
                return retryConnectionString;
            }

            return null;
        }

        /// <summary>
        /// This method is converted the SchemaInfo to FieldInfo.
        /// </summary>
        /// <param name="schema">It holds the value of Schema</param>
        /// <returns>It returns List FieldInfo collection</returns>
        internal List<FieldInfo> FieldInfoCollectionSerialization(List<SchemaInfo> schema)
        {
            // Walks the schema list recursively, producing one FieldInfo for each SchemaInfo with
            // the same nesting.
            List<FieldInfo> fieldInfoCollection = new List<FieldInfo>();
            foreach (SchemaInfo schemaInfo in schema)
            {
                // SummaryType is stored as its ToString text. Parent is converted with the flat
                // FieldInfoSerialization, so the parent copy has no children, ColumnType,
                // MeasureValue or parent of its own.
                FieldInfo fieldInfo = new FieldInfo
                {
                    Key = schemaInfo.Key,
                    ColumnName = schemaInfo.ColumnName,
                    ColumnType = schemaInfo.ColumnType,
                    UniqueColumnName = schemaInfo.UniqueColumnName,
                    ActualDataType = schemaInfo.ActualDataType,
                    DataType = schemaInfo.DataType,
                    DefaultDataType = schemaInfo.DefaultDataType,
                    IsDataTypeChanged = schemaInfo.IsDataTypeChanged,
                    SummaryType = schemaInfo.SummaryType.ToString(),
                    Caption = schemaInfo.Caption,
                    SortDirection = schemaInfo.SortDirection,
                    Expression = schemaInfo.Expression,
                    DataSourceName = schemaInfo.DataSourceName,
                    DisplaySeries = schemaInfo.DisplaySeries,
                    IsExpression = schemaInfo.IsExpression,
                    IsAggregation = schemaInfo.IsAggregation,
                    IsInclude = schemaInfo.IsInclude,
                    IsAllowDbNull = schemaInfo.IsAllowDbNull,
                    TableName = schemaInfo.TableName,
                    IsPrimaryKey = schemaInfo.IsPrimaryKey,
                    IsForeignKey = schemaInfo.IsForeignKey,
                    PrimaryKeyColumn = schemaInfo.PrimaryKeyColumn,
                    FormatProperties = schemaInfo.FormatProperties,
                    IsSelected = schemaInfo.IsSelected,
                    SortMeasureName = schemaInfo.SortMeasureName,
                    TreeNodeType = schemaInfo.TreeNodeType,
                    DefaultHierarchyName = schemaInfo.DefaultHierarchyName,
                    DefaultLevelName = schemaInfo.DefaultLevelName,
                    LevelDepth = schemaInfo.LevelDepth,
                    DefaultMeasure = schemaInfo.DefaultMeasure,
                    Parent = FieldInfoSerialization(schemaInfo.Parent),
                    MeasureValue = schemaInfo.MeasureValue
                };

                // Recurses only into a non-empty child collection, so the recursion goes as deep
                // as the schema tree.
                List<FieldInfo> fieldCollection = schemaInfo.SchemaInfoCollection != null && schemaInfo.SchemaInfoCollection.Count > 0 ? this.FieldInfoCollectionSerialization(schemaInfo.SchemaInfoCollection) : new List<FieldInfo>();
                if (fieldCollection != null)
                {
                    // FieldInfoCollection is not assigned here; AddRange works on the collection
                    // the FieldInfo instance already holds.
                    fieldInfo.FieldInfoCollection.AddRange(fieldCollection);
                }

                fieldInfoCollection.Add(fieldInfo);
            }

            return fieldInfoCollection;
        }

        /// <summary>
        /// This method is used to convert the SchemaInfo to FieldInfo.
        /// </summary>
        /// <param name="schemaInfo">It holds the value of SchemaInfo</param>
        /// <returns>It returns the FieldInfo</returns>
        public static FieldInfo FieldInfoSerialization(SchemaInfo schemaInfo)
        {
            // Null input returns null, which is how a schema entry with no parent gets a null
            // Parent above.
            if (schemaInfo != null)
            {
                // Flat copy: unlike the collection method, it sets no ColumnType, MeasureValue,
                // Parent or child fields.
                return new FieldInfo
                {
                    Key = schemaInfo.Key,
                    ColumnName = schemaInfo.ColumnName,
                    UniqueColumnName = schemaInfo.UniqueColumnName,
                    ActualDataType = schemaInfo.ActualDataType,
                    DataType = schemaInfo.DataType,
                    DefaultDataType = schemaInfo.DefaultDataType,
                    IsDataTypeChanged = schemaInfo.IsDataTypeChanged,
                    SummaryType = schemaInfo.SummaryType.ToString(),
                    Caption = schemaInfo.Caption,
                    SortDirection = schemaInfo.SortDirection,
                    Expression = schemaInfo.Expression,
                    DataSourceName = schemaInfo.DataSourceName,
                    DisplaySeries = schemaInfo.DisplaySeries,
                    IsExpression = schemaInfo.IsExpression,
                    IsAggregation = schemaInfo.IsAggregation,
                    IsAllowDbNull = schemaInfo.IsAllowDbNull,
                    IsInclude = schemaInfo.IsInclude,
                    TableName = schemaInfo.TableName,
                    IsPrimaryKey = schemaInfo.IsPrimaryKey,
                    IsForeignKey = schemaInfo.IsForeignKey,
                    PrimaryKeyColumn = schemaInfo.PrimaryKeyColumn,
                    FormatProperties = schemaInfo.FormatProperties,
                    IsSelected = schemaInfo.IsSelected,
                    SortMeasureName = schemaInfo.SortMeasureName,
                    TreeNodeType = schemaInfo.TreeNodeType,
                    DefaultHierarchyName = schemaInfo.DefaultHierarchyName,
                    DefaultLevelName = schemaInfo.DefaultLevelName,
                    LevelDepth = schemaInfo.LevelDepth,
                    DefaultMeasure = schemaInfo.DefaultMeasure
                };
            }

            return null;
        }

        /// <summary>
        /// This method used to json recursive.
        /// </summary>
        /// <returns>it returns the dictionary value</returns>
        public static Dictionary<string, string> JsonRecursive()
        {
            // Returns a new, empty dictionary on every call; nothing is ever added to it.
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// This method is used to identify whether all controls are blending control.
        /// </summary>
        /// <param name="report">It holds the value of report</param>
        /// <returns>It returns bool value</returns>
        public static bool IsBlendingControl(RelationalReportSettings report)
        {
            // Gathers the distinct data source names used by the report's fields.
            List<string> BlendingDataSourceList = new List<string>();
            List<FieldInfo> schemaList = new List<FieldInfo>();
            // Column, row and calculation fields are all considered, plus every custom widget's
            // elements added below.
            schemaList.AddRange(report.ColumnElements);
            schemaList.AddRange(report.RowElements);
            schemaList.AddRange(report.Calculations);
            foreach (CustomElements element in report.CustomWidgetElements)
            {
                schemaList.AddRange(element.CustomElement);
            }

            schemaList.ForEach(item =>
            {
                // A blended expression contributes each of its blending sources instead of its own
                // DataSourceName. Every other field contributes its DataSourceName, and a null
                // name counts as one distinct entry.
                if (item.IsExpression && item.Expression.IsBlending)
                {
                    item.Expression.BlendingDataSources.ForEach(datasource =>
                    {
                        if (!BlendingDataSourceList.Contains(datasource))
                        {
                            BlendingDataSourceList.Add(datasource);
                        }
                    });
                }
                else
                {
                    if (!BlendingDataSourceList.Contains(item.DataSourceName))
                    {
                        BlendingDataSourceList.Add(item.DataSourceName);
                    }
                }
            });
            // More than one distinct source means blending. Two fields from A and one from B give
            // {A, B} and true. Fields all from A give false, and so does a report with no fields.
            return BlendingDataSourceList.Count > 1;
        }

        /// <summary>
        /// This method is used to identify whether all controls are blending controls.
        /// </summary>
        /// <param name="report">Ithe holds the value of report</param>
        /// <returns>it return bool value.</returns>
        public static bool IsBlendingControl(DashboardReport report)
        {
            // Same test as the RelationalReportSettings overload, but it reads the fields from
            // report.ActiveReport as SchemaInfo objects.
            List<string> BlendingDataSourceList = new List<string>();
            List<SchemaInfo> schemaList = new List<SchemaInfo>();
            schemaList.AddRange(report.ActiveReport.ColumnElements);
            schemaList.AddRange(report.ActiveReport.RowElements);
            schemaList.AddRange(report.ActiveReport.Calculations);
            foreach (CustomWidgetElements element in report.ActiveReport.CustomWidgetElements)
            {
                schemaList.AddRange(element.CustomElements);
            }
           
            schemaList.ForEach(item =>
            {
                if (item.IsExpression && item.Expression.IsBlending)
                {
                    item.Expression.BlendingDataSources.ForEach(datasource =>
                    {
                        if (!BlendingDataSourceList.Contains(datasource))
                        {
                            BlendingDataSourceList.Add(datasource);
                        }
                    });
                }
                else
                {
                    if (!BlendingDataSourceList.Contains(item.DataSourceName))
                    {
                        BlendingDataSourceList.Add(item.DataSourceName);
                    }
                }
            });
            // Same rule: true only when at least two distinct source names were collected.
            return BlendingDataSourceList.Count > 1;
        }

        /// <summary>
        /// This method is identify blending control in relational report.
        /// </summary>
        /// <param name="report">It holds the value of report.</param>
        /// <returns>it return the bool value.</returns>
        public static bool IsBlendingControl(RelationalReport report)
        {
            // Same test again, on a RelationalReport's own SchemaInfo lists.
            List<string> BlendingDataSourceList = new List<string>();
            List<SchemaInfo> schemaList = new List<SchemaInfo>();
            schemaList.AddRange(report.ColumnElements);
            schemaList.AddRange(report.RowElements);
            schemaList.AddRange(report.Calculations);
            foreach (CustomWidgetElements element in report.CustomWidgetElements)
            {
                schemaList.AddRange(element.CustomElements);
            }

            schemaList.ForEach(item =>
            {
                if (item.IsExpression && item.Expression.IsBlending)
                {
                    item.Expression.BlendingDataSources.ForEach(datasource =>
                    {
                        if (!BlendingDataSourceList.Contains(datasource))
                        {
                            BlendingDataSourceList.Add(datasource);
                        }
                    });
                }
                else
                {
                    if (!BlendingDataSourceList.Contains(item.DataSourceName))
                    {
                        BlendingDataSourceList.Add(item.DataSourceName);
                    }
                }
            });
            return BlendingDataSourceList.Count > 1;
        }
    }
}
