/*
 * Holds the wizard's teardown and its one-shot connection test for whichever provider is selected.
 * Dispose(bool) detaches the wizard's events, then disposes and clears every per-provider child
 * view model, the commands, the background worker, the schema list and the Excel objects.
 * IsConnectionExists switches on ConnectionType and opens and closes a connection, or parses or
 * loads the source, to prove it is reachable. Failures are logged and shown in an AlertBox, and
 * the method returns false. Any provider case that throws nothing, or that has no branch, returns
 * true. Most branches also toggle IsCursorLoaded around the attempt.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.DataConnection;
using Microsoft.AnalysisServices;
using Microsoft.WindowsAzure.Storage;
using Npgsql;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Salesforce;
using Syncfusion.ThriftHive.Base;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Defines the behavior and state related to the view model layer of data source wizard.
    /// </summary>
    /// <remarks>Design pattern: MVVM.</remarks>
    public partial class DataSourceWizardViewModel : DependencyObject, INotifyPropertyChanged, IDisposable
    {
        #region static Fields

        /// <summary>
        /// To hold the relational connection properties.
        /// </summary>
        internal static Dictionary<string, RelationalConnectionProperties> RdbDictionary = new Dictionary<string, RelationalConnectionProperties>();

        /// <summary>
        /// The fields of the JSON tables that already have a node in the data design view.
        /// </summary>
        internal static List<SchemaInfo> SelectedField = new List<SchemaInfo>();

        #endregion

        /// <summary>
        /// To Cleanup BackGround Worker on Disposal.
        /// </summary>
        /// <param name="disposing">True to dispose.</param>
        private void Dispose(bool disposing)
        {
            // Everything below runs only when disposing is true; with false the method does
            // nothing.
            if (disposing)
            {
                // Events are detached first, before the child view models they may involve are
                // released.
                UnWireEvents();
                // Each child view model is disposed and then set to null. A second pass therefore
                // finds null and skips it instead of disposing it twice.
                if (SqlViewModel != null)
                {
                    SqlViewModel.Dispose();
                    SqlViewModel = null;
                }

                if (PostgreSqlViewModel != null)
                {
                    PostgreSqlViewModel.Dispose();
                    PostgreSqlViewModel = null;
                }
                if (FileViewModel != null)
                {
                    FileViewModel.Dispose();
                    FileViewModel = null;
                }
                if (HiveViewModel != null)
                {
                    HiveViewModel.Dispose();
                    HiveViewModel = null;
                }

                if (TwitterViewModel != null)
                {
                    TwitterViewModel.Dispose();
                    TwitterViewModel = null;
                }

                if (SsasViewModel != null)
                {
                    SsasViewModel.Dispose();
                    SsasViewModel = null;
                }

                if (WebDataConnectorViewModel != null)
                {
                    WebDataConnectorViewModel.Dispose();
                    WebDataConnectorViewModel = null;
                }

                if (MySqlViewModel != null)
                {
                    MySqlViewModel.Dispose();
                    MySqlViewModel = null;
                }

                if (OdbcViewModel != null)
                {
                    OdbcViewModel.Dispose();
                    OdbcViewModel = null;
                }

                if (AzureTableStorageViewModel != null)
                {
                    AzureTableStorageViewModel.Dispose();
                    AzureTableStorageViewModel = null;
                }

                if (SalesForceViewModel != null)
                {
                    SalesForceViewModel.Dispose();
                    SalesForceViewModel = null;
                }

                if (SqLiteViewModel != null)
                {
                    SqLiteViewModel.Dispose();
                    SqLiteViewModel = null;
                }

                // Commands hold no unmanaged resources, so dropping the references is all the
                // teardown they get.
                ConnectCommand = null;
                CancelCommand = null;
                // The worker is disposed and then set to null, so any later check against null
                // sees that it is gone.
                if (_backGroundWorker != null)
                {
                    _backGroundWorker.Dispose();
                    _backGroundWorker = null;
                }

                TestConnectionCommand = null;
                ConnectionTypeSelectionCommand = null;

                // The collection is emptied before the reference is dropped, so anything else
                // still holding the same instance also sees it empty.
                if (SchemaInfoCollection != null)
                {
                    SchemaInfoCollection.Clear();
                    SchemaInfoCollection = null;
                }

                // The workbook is closed but its reference is kept, unlike the other members here.
                // The engine that owns it is disposed in the next step.
                if (Workbook != null)
                {
                    Workbook.Close();
                }

                // The engine is released after the workbook is closed, keeping the
                // close-then-dispose order.
                if (ExcelEngine != null)
                {
                    ExcelEngine.Dispose();
                    ExcelEngine = null;
                }
            }
        }

        /// <summary>
        /// To Dispose Events.
        /// </summary>
        private void UnWireEvents()
        {
            // Each event has its own current delegate value removed from it.
            ConnectionEstablished -= ConnectionEstablished;
            PropertyChanged -= PropertyChanged;
        }
        #region Private Generic Methods

        #region Connection String Method

        /// <summary>
        /// The Function which will Create Connection.
        /// </summary>
        /// <param name="connectionString">Connection String.</param>
        /// <returns>Returns Status of That Connection.</returns>
        private async Task<bool> IsConnectionExists(string connectionString)
        {
            // Shared by the branches that open a DbConnection through a using block, so each
            // connection is disposed even when OpenAsync throws.
            DbConnection dbConnection;
            // Each case uses a different source for its connection details. SQL Server and SQLite
            // use the connectionString argument, PostgreSQL and ODBC read strings from their child
            // view models, and SSAS reads the ConnectionString property.
            switch (ConnectionType)
            {
                case ConnectionProviderType.SqlServer:
                    using (dbConnection = new SqlConnection(connectionString))
                    {
                        try
                        {
                            // IsCursorLoaded is false while the attempt runs and is set back to
                            // true on success and in the catch. That way it never stays false once
                            // the method returns.
                            IsCursorLoaded = false;
                            await dbConnection.OpenAsync();
                            dbConnection.Close();
                            IsCursorLoaded = true;
                        }
                        catch (Exception ex)
                        {
                            IsCursorLoaded = true;
                            ExceptionLog.WriteExceptionLog(ex);
                            // This one HResult gets the localized server-name message. Every other
                            // exception is shown through the exception overload of AlertBox.
                            if (ex.HResult == -2146232060)
                            {
                                AlertBox.Show(
                                    ResourceWrapper.SqlServerNameError,
                                    ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel,
                                    MessageBoxImage.Stop, MessageBoxResult.OK);
                            }
                            else
                            {
                                AlertBox.Show(ex, MessageBoxImage.Stop);
                            }
                            // Returning from inside the using block still disposes the connection
                            // before the method exits.
                            return false;
                        }
                    }
                    // The test succeeded; control falls to the final return true.
                    break;

                case ConnectionProviderType.PostgreSQL:
                    // The connectionString argument is ignored here. The string comes from the
                    // PostgreSQL child view model, so that view model must be non-null when this
                    // case runs.
                    using (dbConnection = new NpgsqlConnection(PostgreSqlViewModel.PostgreSqlConnectionString))
                    {
                        try
                        {
                            IsCursorLoaded = false;
                            await dbConnection.OpenAsync();
                            dbConnection.Close();
                            IsCursorLoaded = true;
                        }
                        catch (Exception ex)
                        {
                            IsCursorLoaded = true;
                            ExceptionLog.WriteExceptionLog(ex);
                            if (ex.HResult == -2146232060)
                            {
                                AlertBox.Show(
                                    ResourceWrapper.SqlServerNameError,
                                    ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel,
                                    MessageBoxImage.Stop, MessageBoxResult.OK);
                            }
                            else
                            {
                                AlertBox.Show(
                                    null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Stop);
                            }
                            return false;
                        }
                    }
                    break;
                case ConnectionProviderType.Hive:
                    // The Hive details are one comma-separated string. Entry 0 is passed as the
                    // host text and entry 1 as an integer port. Entry 2 picks the server: 0 gives
                    // HiveServer1 and anything else gives HiveServer2. For example, "h,10000,1"
                    // yields port 10000 and HiveServer2.
                    var details = HiveViewModel.HiveConnectionString.Split(',');
                    try
                    {
                        HqlConnection hqlDbConnection;
                        IsCursorLoaded = false;
                        // With six or more entries, entries 4 and 5 are passed as two extra
                        // constructor arguments. With fewer, the three-argument constructor is
                        // used. Fewer than three entries throws inside the try and ends in the
                        // catch.
                        if (details.Length >= 6)
                            hqlDbConnection = new HqlConnection(details[0], Convert.ToInt32(details[1], CultureInfo.InvariantCulture), Convert.ToInt32(details[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2, details[4], details[5]);
                        else
                            hqlDbConnection = new HqlConnection(details[0], Convert.ToInt32(details[1], CultureInfo.InvariantCulture), Convert.ToInt32(details[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2);
                        // The blocking Open runs on a thread-pool task, so awaiting it does not
                        // block the calling thread.
                        await Task.Run(() => hqlDbConnection.Open());
                        hqlDbConnection.Close();
                        IsCursorLoaded = true;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex);
                        IsCursorLoaded = true;
                        // This exact message is shown as-is with an Information icon instead of a
                        // Stop icon.
                        if (ex.Message.Equals("Could not execute the query in HiveServer, try using HiveServer2"))
                        {
                            ExceptionLog.WriteExceptionLog(ex);
                            AlertBox.Show(
                                ex.Message, ResourceWrapper.DataConnectionHeaderTextDashboard,
                                MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK);
                        }
                        else
                        {
                            // This HResult is replaced by the localized invalid-connection-string
                            // text. Any other message is shown verbatim.
                            AlertBox.Show(
                                ex.HResult == -2146233080
                                    ? ResourceWrapper.DataConnectionAlertBoxMessageInvalidConnectionString
                                    : ex.Message, MessageBoxButton.OK, MessageBoxImage.Stop);
                        }
                        // A failed Hive attempt reports false; on success the case falls to the
                        // final return true.
                        return false;
                    }
                    break;

                case ConnectionProviderType.SqlLite:
                    try
                    {
                        // The string is split on ';'. The first part gives the path once its
                        // "FilePath = " prefix is removed. A second part, if there are exactly
                        // two, gives the password once "Password = " is removed. For example,
                        // "FilePath = book.xlsx;Password = pw" yields the path "book.xlsx" and the
                        // password "pw".
                        var connection = connectionString.Split(';');
                        var password = string.Empty;
                        // With one part or more than two parts, the password stays empty and null
                        // is passed to Open below.
                        if (connection.Length == 2)
                            password = connection[1].Replace("Password = ", string.Empty).Trim();

                        var dbPath = connection[0].Replace("FilePath = ", string.Empty);
                        // For JSON and CSV files the check is only whether the file exists, and
                        // that answer is returned directly. This branch never reads
                        // IsCursorLoaded.
                        if (FileViewModel.DataProvider.FileType == FileTypeInfo.Json ||
                            FileViewModel.DataProvider.FileType == FileTypeInfo.Csv)
                        {
                            return File.Exists(dbPath);
                        }
                        // Other file types are opened as a workbook, parsing structure only. The
                        // call gets the password, or null when it is empty. Any throw here means
                        // the file cannot be read.
                        ExcelEngine excelEngine = new ExcelEngine();
                        excelEngine.Excel.Workbooks.Open(dbPath,
                            ExcelParseOptions.ParseExcelStructureOnly, true,
                            string.IsNullOrEmpty(password) ? null : password, ExcelOpenType.Automatic);
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex);
                        // Only this HResult is run through ExcelExceptions.GetExceptionMessage.
                        // The resulting text then picks either the no-work-stream alert or the
                        // message with the database-engine hint appended.
                        if (ex.HResult == -2146233079)
                        {
                            var msg = ExcelExceptions.GetExceptionMessage(ex);
                            if (msg == ResourceWrapper.ExcelExceptionsNoWorkStreamMessage)
                            {
                                AlertBox.Show("DD010", ResourceWrapper.ExcelExceptionsNoWorkStreamMessage, ResourceWrapper.ExcelExceptionsNoWorkStreamDetail, ex, MessageBoxImage.Error);
                            }
                            else
                            {
                                AlertBox.Show(msg + ResourceWrapper.AlertBoxInstallMicrosoftAccessDatabaseEngine,
                                    MessageBoxButton.OKCancel, MessageBoxResult.OK, MessageBoxImage.Information,
                                    MessageBoxOptions.None);
                            }
                        }
                        else
                            AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Stop,
                                MessageBoxResult.None, MessageBoxOptions.None);
                        // Every failure in this case returns false. A workbook that opens falls
                        // through to return true.
                        return false;
                    }
                    break;

                case ConnectionProviderType.Odbc:
                    // Only the listed DBMS types are tested. Any other SelectedDbmsType leaves
                    // this inner switch untouched and the method returns true.
                    switch (OdbcViewModel.SelectedDbmsType)
                    {
                        case OdbcDbmsType.MySql:
                        case OdbcDbmsType.Postgre:
                        case OdbcDbmsType.SqlServer:
                        case OdbcDbmsType.QuickBooks:
                            // These four DBMS types share one ODBC test built from
                            // OdbcViewModel.TestConnectionString.
                            using (dbConnection = new OdbcConnection(OdbcViewModel.TestConnectionString))
                            {
                                try
                                {
                                    IsCursorLoaded = false;
                                    await dbConnection.OpenAsync();
                                    dbConnection.Close();
                                    IsCursorLoaded = true;
                                }
                                catch (OdbcException odbcex)
                                {
                                    IsCursorLoaded = true;
                                    ExceptionLog.WriteExceptionLog(odbcex);

                                    AlertBox.Show(
                                        null, ResourceWrapper.ConnectionErrorMessage, null, odbcex, MessageBoxImage.Stop);

                                    // OdbcException is caught before the general handler. Driver
                                    // errors therefore always get the generic connection-error
                                    // alert and never the server-name message.
                                    return false;
                                }
                                catch (Exception ex)
                                {
                                    IsCursorLoaded = true;
                                    ExceptionLog.WriteExceptionLog(ex);
                                    if (ex.HResult == -2146232060)
                                    {
                                        AlertBox.Show(
                                            ResourceWrapper.SqlServerNameError,
                                            ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel,
                                            MessageBoxImage.Stop, MessageBoxResult.OK);
                                    }
                                    else
                                    {
                                        AlertBox.Show(
                                            null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Stop);
                                    }
                                    return false;
                                }
                            }
                            break;
                        // Drill repeats the Hive parsing and open logic, but on
                        // OdbcHiveViewModel's comma-separated string. The same index layout and
                        // the same six-entry rule for the two extra arguments apply.
                        case OdbcDbmsType.Drill:
                            // OdbcHiveViewModel must be non-null here, otherwise the resulting
                            // exception escapes the try that follows.
                            var hiveDetails = OdbcViewModel.OdbcHiveViewModel.OdbcHiveConnectionString.Split(',');
                            try
                            {
                                HqlConnection hqlDbConnection;
                                IsCursorLoaded = false;
                                if (hiveDetails.Length >= 6)
                                    hqlDbConnection = new HqlConnection(hiveDetails[0], Convert.ToInt32(hiveDetails[1], CultureInfo.InvariantCulture), Convert.ToInt32(hiveDetails[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2, hiveDetails[4], hiveDetails[5]);
                                else
                                    hqlDbConnection = new HqlConnection(hiveDetails[0], Convert.ToInt32(hiveDetails[1], CultureInfo.InvariantCulture), Convert.ToInt32(hiveDetails[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2);
                                await Task.Run(() => hqlDbConnection.Open());
                                hqlDbConnection.Close();
                                IsCursorLoaded = true;
                            }
                            catch (Exception ex)
                            {
                                ExceptionLog.WriteExceptionLog(ex);
                                IsCursorLoaded = true;
                                if (ex.Message.Equals("Could not execute the query in HiveServer, try using HiveServer2"))
                                {
                                    ExceptionLog.WriteExceptionLog(ex);
                                    AlertBox.Show(
                                        ex.Message, ResourceWrapper.DataConnectionHeaderTextDashboard,
                                        MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK);
                                }
                                else
                                {
                                    AlertBox.Show(
                                        ex.HResult == -2146233080
                                            ? ResourceWrapper.DataConnectionAlertBoxMessageInvalidConnectionString
                                            : ex.Message, MessageBoxButton.OK, MessageBoxImage.Stop);
                                }
                                return false;
                            }
                            break;
                    }
                    break;

                // SalesForce has no connection object to open. A log-on call that does not throw
                // is taken as success.
                case ConnectionProviderType.SalesForce:
                    try
                    {
                        IsCursorLoaded = false;
                        // The connection string is split on commas and the pieces are passed as
                        // the log-on arguments.
                        SalesForceCommonFunctions.GetSoapSalesForceLogOn(connectionString.Split(','));
                        IsCursorLoaded = true;
                    }
                    catch (Exception ex)
                    {
                        IsCursorLoaded = true;
                        ExceptionLog.WriteExceptionLog(ex);
                        if (ex.HResult == -2146232060)
                        {
                            AlertBox.Show(
                                ResourceWrapper.SqlServerNameError,
                                ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel,
                                MessageBoxImage.Stop, MessageBoxResult.OK);
                        }
                        else
                        {
                            AlertBox.Show(
                                null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Stop);
                        }
                        return false;
                    }
                    break;

                // This case neither changes IsCursorLoaded nor writes to ExceptionLog on failure.
                case ConnectionProviderType.Ssas:
                    try
                    {
                        var olapServer = new Server();
                        // The connect runs on a thread-pool task with the ConnectionString
                        // property, not the argument.
                        await Task.Run(() => olapServer.Connect(ConnectionString));
                    }
                    catch (Exception ex)
                    {
                        AlertBox.Show(
                            null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Stop);
                        return false;
                    }
                    break;

                // Azure is only parsed, with no call to the service. A string that
                // CloudStorageAccount.Parse accepts returns true even if the account cannot be
                // reached.
                case ConnectionProviderType.AzureTableStorage:
                    try
                    {
                        var cloudStorageAccount = CloudStorageAccount.Parse(connectionString);
                    }
                    catch (Exception ex)
                    {
                        // On a parse failure, entries 1 and 2 of the ';' split are checked for an
                        // empty value after '='. For example,
                        // "Protocol=https;AccountName=;AccountKey=k" makes entry 1 "AccountName=",
                        // whose value is empty, so the account-name alert is shown.
                        var data = connectionString.Split(new[] { ';' });
                        // The account-name check runs before the account-key check. Only when both
                        // values are present is the parser's own message shown.
                        if (string.IsNullOrEmpty(data[1].Split(new[] { '=' })[1]))
                        {
                            AlertBox.Show(ResourceWrapper.AccountNameShouldNotEmpty, MessageBoxButton.OK,
                                MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None);
                        }
                        else if (string.IsNullOrEmpty(data[2].Split(new[] { '=' })[1]))
                        {
                            AlertBox.Show(ResourceWrapper.AccountKeyShouldNotEmpty, MessageBoxButton.OK,
                                MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None);
                        }
                        else
                        {
                            AlertBox.Show(ex.Message, MessageBoxButton.OK,
                                MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None);
                        }
                        return false;
                    }
                    break;

                // Twitter has no test and is always reported as reachable.
                case ConnectionProviderType.Twitter:
                    break;
            }
            // Reached by every successful branch and by any ConnectionType with no case above.
            return true;
        }


        #endregion
        #endregion
    }
}
