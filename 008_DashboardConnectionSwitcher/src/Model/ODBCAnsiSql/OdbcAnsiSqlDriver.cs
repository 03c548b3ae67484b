/*
 * Lists the ODBC drivers registered in the 32-bit registry view and runs the driver's own
 * connection dialog to produce a completed connection string. GetOdbcConnectionString passes
 * straight to DriverConnect, which allocates the environment and connection handles, calls
 * SQLDriverConnect with prompting, reads the error text on failure and frees both handles before
 * it returns. The isAllocated flag links InitializeHandle and FreeHandle, and each becomes a no-op
 * when repeated.
 */
using DashboardConnectionSwitcher.DataProvider;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Text;

namespace DashboardConnectionSwitcher.Model.ODBCAnsiSql
{
    internal class OdbcAnsiSqlDriver : IDisposable
    {               
        internal const short SqlNoData = 0x64;     //100
        private const short MaximumOutConnectionStringLength = 1024;        
        private const string OdbcDriversRegistryLocation = @"Software\ODBC\ODBCINST.INI\ODBC Drivers";
        private const ushort SqlDriverPrompt = 2;    //2 - Prompt the user for connection information.
        private const short SqlSuccess = 0;    //0 - the call completed successfully
        private const short SqlSuccessWithInfo = 1;        
        private const short SqlError = -1;//-1 - The execution failed (no results returned)

        private IntPtr connectionHandle = IntPtr.Zero;
        private IntPtr environmentHandle = IntPtr.Zero;
       
        private bool isAllocated;

        private bool disposed;

        ~OdbcAnsiSqlDriver()
        {
            Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Reads value names under the ODBC Drivers key of HKLM through the 32-bit view, so on a
        /// 64-bit system only drivers registered for 32-bit applications are listed; the names come
        /// back sorted, and a missing key yields an empty collection.
        /// </summary>
        internal static ObservableCollection<string> GetLocal32BitDrivers()
        {
            var drivers = new ObservableCollection<string>();
            //Reads the ODBC drivers from the Registry
            RegistryKey odbcRegistrykey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(OdbcDriversRegistryLocation); //32 bit
            if (odbcRegistrykey != null)
            {
                foreach (var name in odbcRegistrykey.GetValueNames().OrderBy(i=> i))
                {                    
                    drivers.Add(name);
                }
                // Any failure while closing the key is swallowed, so the list already collected is
                // still returned.
                try
                {
                    odbcRegistrykey.Close();
                }
                catch
                {
                    //Do nothing
                }
            }
            return drivers;
        }

        internal string GetOdbcConnectionString(string inDriverConnectionString, out string sqlError, out short returnedResult)
        {
            return DriverConnect(inDriverConnectionString, out sqlError, out returnedResult);
        }

        /// <summary>
        /// Only marks the instance as disposed and, when reached from Dispose, removes it from
        /// finalization; native handles are freed inside DriverConnect, not here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
                if (disposing)
                {                    
                    GC.SuppressFinalize(this);
                }
            }
        }

        /// <summary>
        /// SQL_SUCCESS_WITH_INFO counts as success, so a connection that completes with warnings
        /// still returns its string.
        /// </summary>
        private static bool IsSuccess(int returnedResult)
        {
            return returnedResult == SqlSuccess || returnedResult == SqlSuccessWithInfo;
        }
        private string DriverConnect(string connectionString, out string sqlError, out short returnedResult)
        {
            StringBuilder outConnString = new StringBuilder(MaximumOutConnectionStringLength);
            var inConnectionString = connectionString;
            sqlError = string.Empty;
            InitializeHandle();
            short outBytesAvailable;
            // The active window becomes the parent of the driver's prompt dialog, and the driver
            // writes the completed connection string into outConnString, capped at 1024
            // characters.
            returnedResult = SafeNativeMethods.SQLDriverConnect(connectionHandle, SafeNativeMethods.GetActiveWindow(), inConnectionString, (short)inConnectionString.Length, outConnString, MaximumOutConnectionStringLength, out outBytesAvailable, SqlDriverPrompt);
            if (returnedResult == SqlError)
            {
                // The error is read with a null statement handle, so it comes from connection or
                // environment diagnostics; it has to be read before FreeHandle clears both
                // handles.
                sqlError = GetError(IntPtr.Zero);
            }
            FreeHandle();
            // Any other result, including SQL_NO_DATA when the dialog is cancelled, returns an
            // empty string, so callers must inspect returnedResult to tell the cases apart.
            return IsSuccess(returnedResult) ? outConnString.ToString() : string.Empty;
        }

        private void FreeHandle()
        {
            if (isAllocated)
            {
                SafeNativeMethods.SQLDisconnect(connectionHandle);
                SafeNativeMethods.SQLFreeConnect(connectionHandle);
                SafeNativeMethods.SQLFreeEnv(environmentHandle);
                environmentHandle = IntPtr.Zero;
                connectionHandle = IntPtr.Zero;
                isAllocated = false;
            }
        }

        private string GetError(IntPtr statement)
        {
            var stateid = new StringBuilder();
            var messageBuffer = new StringBuilder(MaximumOutConnectionStringLength);
            int nativeError;
            short bytesAvailable;
            string message = string.Empty;
            // If SQLError itself does not succeed, the message stays empty.
            if (IsSuccess(SafeNativeMethods.SQLError(environmentHandle, connectionHandle, statement, stateid, out nativeError, messageBuffer, (short)messageBuffer.Capacity, out bytesAvailable)))
            {
                message = messageBuffer.ToString();
            }
            return message;
        }

        private void InitializeHandle()
        {
            // Short-circuit evaluation allocates the connection handle only after the environment
            // handle succeeds, and isAllocated is set only when both succeed.
            if (!isAllocated && IsSuccess(SafeNativeMethods.SQLAllocEnv(out environmentHandle)) && IsSuccess(SafeNativeMethods.SQLAllocConnect(environmentHandle, out connectionHandle)))
            {
                isAllocated = true;
            }
        }                
    }
}
