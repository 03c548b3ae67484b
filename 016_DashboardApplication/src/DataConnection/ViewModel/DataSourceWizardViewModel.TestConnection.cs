/*
 * Runs the wizard's connection tests for SQL Server, PostgreSQL, Excel-style files, Hive and ODBC
 * sources. Most tests first run a source-specific validation and return early if it fails. They
 * then build a provider connection from a string held by the matching child view model, open it,
 * show a success alert and close it. IsCursorLoaded is cleared before each network attempt and set
 * back to true on both success and failure. IsFirstCall is reset on nearly all exits, and failures
 * are logged through ExceptionLog and mapped to alerts by their HResult values and message text.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    #region Namespaces
    
    using CustomControls;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using DashboardApplication.ViewModel.DataConnection;
    using Microsoft.Win32;
    using Npgsql;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.ThriftHive.Base;
    using Syncfusion.XlsIO;
    using System;
    using System.ComponentModel;
    using System.Data.Odbc;
    using System.Data.SqlClient;
    using System.Dynamic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.Windows;
    using OdbcDbmsType = Syncfusion.Dashboard.Base.Data.OdbcDbmsType;
    #endregion Namespaces

    #region Implementation
    /// <summary>
    /// Represents the ViewModel for data source wizard
    /// </summary>
    public partial class DataSourceWizardViewModel : DependencyObject, INotifyPropertyChanged, IDisposable
    {
        #region Test Connection

        #region Sql Server

        /// <summary>
        /// Test connection for sql
        /// </summary>
        private async void TestSqlConnection()
        {
            // ValidateCredentials reports through messageBoxResult. An OK result ends the test
            // before any connection is built, and only IsFirstCall is reset.
            MessageBoxResult messageBoxResult;
            this.ValidateCredentials(out messageBoxResult, true);
            if (messageBoxResult == MessageBoxResult.OK)
            {
                IsFirstCall = true;
                return;
            }

            // An empty test string is rejected with the database-name alert. Unlike the other
            // early exits in this file, this path leaves IsFirstCall unchanged.
            if (string.IsNullOrEmpty(this.SqlViewModel.TestConnectionString))
            {
                AlertBox.Show(ResourceWrapper.DatabaseNameShouldNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboardDesigner, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            try
            {
                SqlConnection dbConnection = new SqlConnection(this.SqlViewModel.TestConnectionString);
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                // Clearing IsCursorLoaded marks the attempt as running. The reset to true appears
                // both after Close and in the catch block, so the flag is restored whether the
                // open succeeds or throws.
                IsCursorLoaded = false;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                // OpenAsync is awaited directly, so the UI thread stays free while the server
                // responds. The code after it resumes on the captured WPF context, which lets it
                // show alerts and set properties.
                await dbConnection.OpenAsync();
                AlertBox.Show(ResourceWrapper.TestConnectionSucceed, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                dbConnection.Close();
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                IsCursorLoaded = true;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                IsFirstCall = true;
            } 
            catch(Exception ex)
            {
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                // Because the method is async void, no caller can observe a failure. This catch is
                // the only place that restores the cursor flag and reports the error.
                IsCursorLoaded = true;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                IsFirstCall = true;
                ExceptionLog.WriteExceptionLog(ex);

                // A login failure is recognised only by this text in the exception message. Any
                // other failure gets the generic connection error alert with the exception
                // attached.
                if(ex.Message.Contains("Login failed for user"))
                {
                    AlertBox.Show(ResourceWrapper.LogOnErrorInvalidUserNamePassword, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                }
                else
                {
                    AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Hand);
                }
            }
        }
        #endregion Sql Server
        #region Test postgresql connection
        /// <summary>
        /// Test the postgre connection
        /// </summary>
        private async void TestPostgreSqlConnection()
        {
            // This is the same credential gate as the SQL Server test: an OK result returns before
            // any connection work.
            MessageBoxResult messageBoxResult;
            this.ValidateCredentials(out messageBoxResult, true);
            if (messageBoxResult == MessageBoxResult.OK)
            {
                IsFirstCall = true;
                return;
            }

            // The string is read once here for the empty and sentinel checks. The connection below
            // reads the property again.
            string connectionString = this.PostgreSqlViewModel.PostgreSqlTestConnectionString;
            if (string.IsNullOrEmpty(connectionString))
            {
                AlertBox.Show(ResourceWrapper.DatabaseNameShouldNotEmpty, ResourceWrapper.DataConnectionHeaderTextDashboardDesigner, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                this.IsFirstCall = true;
                return;
            }

            // A string equal to the NoSuchHostIsKnown resource text is treated as unusable. The
            // test ends without opening a connection or showing an alert from this method.
            if (connectionString == ResourceWrapper.NoSuchHostIsKnown)
            {
                this.IsFirstCall = true;
                return;
            }

            try
            {
                NpgsqlConnection dbConnection = new NpgsqlConnection(this.PostgreSqlViewModel.PostgreSqlTestConnectionString);
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                IsCursorLoaded = false;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                // Open is synchronous here, so it runs on a thread-pool thread through Task.Run.
                // Awaiting it keeps the window responsive, and any exception thrown inside is
                // rethrown at the await and reaches the catch below.
                await Task.Run(() =>
                {
                    dbConnection.Open();
                });
                AlertBox.Show(ResourceWrapper.TestConnectionSucceed, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                dbConnection.Close();
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                IsCursorLoaded = true;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                IsFirstCall = true;
            }
            catch (Exception ex)
            {
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                IsCursorLoaded = true;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                IsFirstCall = true;
                ExceptionLog.WriteExceptionLog(ex);
                // PostgreSQL failures with this HResult are shown as bad user name or password
                // only when the server reported an authorization SQLSTATE (28P01 or 28000).
                if (ex.HResult == -2147467259 && (ex.Message.Contains("28P01:") || ex.Message.Contains("28000:")))
                {
                    AlertBox.Show(ResourceWrapper.LogOnErrorInvalidUserNamePassword, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                }
                else
                {
                    AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Hand);
                }
            }
        }
        #endregion Test postgresql connection 

        #region Files
        /// <summary>
        /// Tests the connection with files
        /// </summary>
        private void TestFilesConnection()
        {
            try
            {
                // Only the first ';'-separated segment of ConnectionString is used to find the
                // extension; for example C:\data\sales.xlsx;x yields .xlsx.
                string[] connectionStringValues = ConnectionString.Split(';');
                string extension = Path.GetExtension(connectionStringValues[0]);
                ExcelEngine excelEngine = new ExcelEngine();
                // The workbook is opened from FileViewModel's model path, not from the connection
                // string. Opening it is the actual test, and any failure to read the file jumps to
                // the catch.
                excelEngine.Excel.Workbooks.Open(this.FileViewModel.Model.FilePath);
                // The comparison is case-sensitive, so .MDB does not match and gets the success
                // alert. For .mdb and .accdb no success alert is shown here; only IsFirstCall is
                // reset.
                if (!extension.Equals(".mdb") && !extension.Equals(".accdb"))
                {
                    AlertBox.Show(ResourceWrapper.TestConnectionSucceed, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                }

                IsFirstCall = true;
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
                IsFirstCall = true;

                // for mdb exceptions
                if (ex.HResult == -2146233079)
                {
                    // ExcelExceptions turns the exception into a display message. When that
                    // message equals the no-work-stream text, a coded DD010 alert with detail is
                    // shown first. The install-hint alert below follows in both cases.
                    string exceptionMessage = ExcelExceptions.GetExceptionMessage(ex);
                    if(exceptionMessage == ResourceWrapper.ExcelExceptionsNoWorkStreamMessage)
                    {
                        AlertBox.Show("DD010", ResourceWrapper.ExcelExceptionsNoWorkStreamMessage, ResourceWrapper.ExcelExceptionsNoWorkStreamDetail, ex, MessageBoxImage.Hand);
                    }

                    AlertBox.Show(exceptionMessage + ResourceWrapper.AlertBoxInstallMicrosoftAccessDatabaseEngine, MessageBoxButton.OKCancel, MessageBoxResult.OK, MessageBoxImage.Asterisk, MessageBoxOptions.None);
                }
                else
                {
                    // Any other failure is shown directly from the exception.
                    AlertBox.Show(ex, MessageBoxImage.Hand);
                }
            }
        }
        #endregion Files

        #region Hive Connection
        /// <summary>
        /// Tests the hive connection
        /// </summary>
        private async void TestHiveConnection()
        {
            // This is the same credential gate as the other tests.
            MessageBoxResult messageBoxResult;
            this.ValidateCredentials(out messageBoxResult, true);
            if (messageBoxResult == MessageBoxResult.OK)
            {
                IsFirstCall = true;
                return;
            }

            // HiveConnectionString is comma-separated and read by position. Field 0 is passed
            // as-is, field 1 is parsed as an integer and field 2 selects the server version.
            // Fields 4 and 5 are passed only for secure login, and field 3 is not read here.
            // Indexing and parsing happen inside the try, so too few fields or a non-numeric value
            // end up in the catch.
            string[] hiveConnectionStrings = this.HiveViewModel.HiveConnectionString.Split(',');
            HqlConnection hqlDbConnection;
            try
            {
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                IsCursorLoaded = false;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                // Field 2 is parsed with the invariant culture and compared to 0. For example,
                // h,10000,0 picks HiveServer.Hive, while h,10000,1 or any other non-zero value
                // picks HiveServer.Hive2.
                if (this.HiveViewModel.Model.IsSecureLogin)
        		{
		            hqlDbConnection = new HqlConnection(
                    hiveConnectionStrings[0],
                    Convert.ToInt32(hiveConnectionStrings[1], CultureInfo.InvariantCulture),
                    Convert.ToInt32(hiveConnectionStrings[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.Hive : HiveServer.Hive2,
                    hiveConnectionStrings[4],
                    hiveConnectionStrings[5]);
        		}
        		else
        		{
                    hqlDbConnection = new HqlConnection(
                        hiveConnectionStrings[0],
                        Convert.ToInt32(hiveConnectionStrings[1], CultureInfo.InvariantCulture),
                        Convert.ToInt32(hiveConnectionStrings[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.Hive : HiveServer.Hive2);
        		}

                // The open runs on a worker thread, as in the PostgreSQL test, so the await
                // returns to the UI context afterwards.
                await Task.Run(() =>
		            {
		                hqlDbConnection.Open();
                    });

                // Opening alone is not taken as success: SHOW DATABASES must also run. It executes
                // synchronously on the UI thread after the await, so a failing query also lands in
                // the catch.
                HqlCommand showCommand = new HqlCommand("SHOW DATABASES", hqlDbConnection);
                showCommand.ExecuteNonQuery();

                AlertBox.Show(ResourceWrapper.TestConnectionSucceed, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                hqlDbConnection.Close();
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                IsCursorLoaded = true;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                IsFirstCall = true;
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex);
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                IsCursorLoaded = true;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                IsFirstCall = true;
                // Errors are classified in order. An HResult match with no inner exception, or
                // with inner text containing "No connection could be made", is split on the
                // authentication text into a credentials alert or the generic alert. Otherwise the
                // HiveServer message is checked, then a second HResult for an invalid connection
                // string, then the generic alert.
                if (ex.HResult == -2146233088)
                {
                    if (ex.InnerException == null || ex.InnerException.ToString().Contains("No connection could be made"))
                    {
                        if (ex.Message.Contains("Authentication failed for user"))
                        {
                            AlertBox.Show(ResourceWrapper.LogOnErrorInvalidUserNamePassword, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                        }
                        else
                        {
                            AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Hand);
                        }
                    }
                    else
                    {
                        AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Hand);
                    }
                }
                else if (ex.Message.Equals("Could not execute the query in HiveServer, try using HiveServer2"))
                {
                    ExceptionLog.WriteExceptionLog(ex);
                    AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Hand);
                }
                else if (ex.HResult == -2146233080)
                {
                    // This HResult maps to the invalid connection string alert, which carries no
                    // exception detail.
                    AlertBox.Show(ResourceWrapper.DataConnectionAlertBoxMessageInvalidConnectionString, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                }
                else
                {
                    AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Hand);
                }
            }
        }
        #endregion Hive Connection

        #region Odbc connection
        /// <summary>
        /// Test odbc connection
        /// </summary>
        private async void TestOdbcConnection()
        {
            // ValidateConnectionString(true) returning true stops the test before any connection,
            // but IsFirstCall is still reset.
            if (this.OdbcViewModel.ValidateConnectionString(true))
            {
                IsFirstCall = true;
                return;
            }

            // Every DBMS type except HadoopHive goes through System.Data.Odbc with
            // TestConnectionString. HadoopHive uses the Hql client with the comma-separated
            // ConnectionString instead.
            if (this.OdbcViewModel.SelectedDbmsType != OdbcDbmsType.HadoopHive)
            {
                try
                {
                    OdbcConnection dbConnection = new OdbcConnection(this.OdbcViewModel.TestConnectionString);
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                    IsCursorLoaded = false;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                    await Task.Run(() =>
                    {
                        dbConnection.Open();
                    });
                    AlertBox.Show(ResourceWrapper.TestConnectionSucceed, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                    dbConnection.Close();
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                    IsCursorLoaded = true;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                    IsFirstCall = true;
                }
                catch (OdbcException ex)
                {
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                    // Driver and data source errors arrive as OdbcException and always get the
                    // generic alert. This handler is listed first because the general handler
                    // below would also catch them.
                    IsCursorLoaded = true;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                    IsFirstCall = true;
                    ExceptionLog.WriteExceptionLog(ex);
                    AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Hand);
                }
                catch (Exception ex)
                {
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                    IsCursorLoaded = true;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                    IsFirstCall = true;
                    ExceptionLog.WriteExceptionLog(ex);
                    // For exceptions other than OdbcException, this HResult selects the
                    // server-name alert under the Dashboard header, rather than the Designer
                    // header used for the empty-string alerts in this file.
                    if (ex.HResult == -2146232060)
                    {
                        AlertBox.Show(ResourceWrapper.SqlServerNameError, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                    }
                    else
                    {
                        AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Hand);
                    }
                }
            }
            else
            {
                HqlConnection hqlDbConnection = null;
                // This uses the same positional format as the Hive test, but reads from
                // OdbcViewModel.ConnectionString and takes secure login from OdbcHiveViewModel.
                string[] hiveConnectionStrings = this.OdbcViewModel.ConnectionString.Split(',');
                try
                {
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                    IsCursorLoaded = false;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                    if (this.OdbcViewModel.OdbcHiveViewModel.IsSecureLogin)
            		{
		                hqlDbConnection = new HqlConnection(
                        hiveConnectionStrings[0],
                        Convert.ToInt32(hiveConnectionStrings[1], CultureInfo.InvariantCulture),
                        Convert.ToInt32(hiveConnectionStrings[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.Hive : HiveServer.Hive2,
                        hiveConnectionStrings[4],
                        hiveConnectionStrings[5]);
            		}
            		else
            		{
                        hqlDbConnection = new HqlConnection(
                            hiveConnectionStrings[0],
                            Convert.ToInt32(hiveConnectionStrings[1], CultureInfo.InvariantCulture),
                            Convert.ToInt32(hiveConnectionStrings[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.Hive : HiveServer.Hive2);
            		}

                    await Task.Run(() =>
		            {
		                hqlDbConnection.Open();
                    });

                    // As in the Hive test, a successful open must be followed by a successful SHOW
                    // DATABASES before the success alert appears.
                    HqlCommand showCommand = new HqlCommand("SHOW DATABASES", hqlDbConnection);
                    showCommand.ExecuteNonQuery();
                    AlertBox.Show(ResourceWrapper.TestConnectionSucceed, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                    hqlDbConnection.Close();
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                    IsCursorLoaded = true;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                    IsFirstCall = true;
                }
                catch (Exception ex)
                {
                    ExceptionLog.WriteExceptionLog(ex);
#pragma warning disable SA1119 // Statement must not use unnecessary parenthesis
                    IsCursorLoaded = true;
#pragma warning restore SA1119 // Statement must not use unnecessary parenthesis
                    IsFirstCall = true;
                    // Unlike the Hive test, there is no first HResult check for authentication
                    // here. The HiveServer message and the invalid connection string HResult are
                    // checked, and everything else gets the generic alert.
                    if (ex.Message.Equals("Could not execute the query in HiveServer, try using HiveServer2"))
                    {
                        ExceptionLog.WriteExceptionLog(ex);
                        AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Hand);
                    }
                    else if (ex.HResult == -2146233080)
                    {
                        AlertBox.Show(ResourceWrapper.DataConnectionAlertBoxMessageInvalidConnectionString, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                    else
                    {
                        AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, ex, MessageBoxImage.Hand);
                    }
                }
            }
        }
        #endregion
        #endregion Test Connection
    }
    #endregion Implementation
}
