/*
 * Lists the 32-bit ODBC driver names from the machine's registry, and runs an ODBC driver connect
 * so the chosen driver's own dialog completes a connection string. GetOdbcConnectionString
 * allocates an environment handle, then a connection handle on it, connects with the active window
 * as the dialog's owner, reads the error text on failure and frees both handles in its finally
 * block.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Microsoft.Win32;

namespace DashboardApplication.DataConnection.OdbcAnsiSql
{
    /// <summary>
    /// The ODBC drivers installed on this machine, and the driver's own connection dialog that
    /// completes a connection string.
    /// </summary>
    internal class OdbcAnsiSqlDriver
    {
        /// <summary>
        /// Each value name under this key is one installed driver's name.
        /// </summary>
        private const string OdbcDriversRegistryLocation = @"Software\ODBC\ODBCINST.INI\ODBC Drivers";
        /// <summary>
        /// The same capacity sizes the output connection string buffer and the error message
        /// buffer.
        /// </summary>
        private const short MaximumOutConnectionStringLength = 1024;
        /// <summary>
        /// In ODBC, mode 2 is SQL_DRIVER_PROMPT, so the driver shows its dialog even when the input
        /// string is already complete.
        /// </summary>
        private const ushort SqlDriverPrompt = 2;
        private const short SqlSuccess = 0;
        private const short SqlSuccessWithInfo = 1;
        private const short SqlError = -1;

        /// <summary>
        /// The names of the 32-bit ODBC drivers, in name order.
        /// </summary>
        internal static ObservableCollection<string> GetLocal32BitDrivers()
        {
            // The 32-bit registry view is read even from a 64-bit process; OpenSubKey gives null
            // when no driver list exists.
            using (RegistryKey drivers = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(OdbcDriversRegistryLocation))
            {
                // A missing key yields an empty collection instead of an exception.
                return new ObservableCollection<string>(drivers == null ? Enumerable.Empty<string>() : drivers.GetValueNames().OrderBy(name => name));
            }
        }

        /// <summary>
        /// Lets the driver prompt for what the connection string lacks and returns the completed
        /// string; empty when the driver refuses, with its error text in sqlError.
        /// </summary>
        internal string GetOdbcConnectionString(string inDriverConnectionString, out string sqlError, out short returnedResult)
        {
            sqlError = string.Empty;
            IntPtr environmentHandle;
            IntPtr connectionHandle = IntPtr.Zero;
            // The connection handle is allocated only after the environment succeeds; otherwise
            // returnedResult keeps the failing code.
            returnedResult = SafeNativeMethods.SQLAllocEnv(out environmentHandle);
            if (IsSuccess(returnedResult))
            {
                returnedResult = SafeNativeMethods.SQLAllocConnect(environmentHandle, out connectionHandle);
            }

            try
            {
                // On either allocation failure the method returns empty, and the finally block
                // still frees what was allocated.
                if (!IsSuccess(returnedResult))
                {
                    return string.Empty;
                }

                var outConnectionString = new StringBuilder(MaximumOutConnectionStringLength);
                short outLength;
                // A null input string throws here, before the driver is called.
                returnedResult = SafeNativeMethods.SQLDriverConnect(connectionHandle, SafeNativeMethods.GetActiveWindow(), inDriverConnectionString, (short)inDriverConnectionString.Length, outConnectionString, MaximumOutConnectionStringLength, out outLength, SqlDriverPrompt);
                if (returnedResult == SqlError)
                {
                    // An SQLSTATE is five characters plus a terminator, hence capacity 6.
                    var state = new StringBuilder(6);
                    var message = new StringBuilder(MaximumOutConnectionStringLength);
                    int nativeError;
                    short messageLength;
                    if (IsSuccess(SafeNativeMethods.SQLError(environmentHandle, connectionHandle, IntPtr.Zero, state, out nativeError, message, (short)message.Capacity, out messageLength)))
                    {
                        sqlError = message.ToString();
                    }
                }

                // SQL_SUCCESS_WITH_INFO (1) also returns the completed string.
                return IsSuccess(returnedResult) ? outConnectionString.ToString() : string.Empty;
            }
            finally
            {
                // Disconnect runs whenever a connection handle exists, even if the connect failed.
                if (connectionHandle != IntPtr.Zero)
                {
                    SafeNativeMethods.SQLDisconnect(connectionHandle);
                    SafeNativeMethods.SQLFreeConnect(connectionHandle);
                }

                if (environmentHandle != IntPtr.Zero)
                {
                    SafeNativeMethods.SQLFreeEnv(environmentHandle);
                }
            }
        }

        private static bool IsSuccess(short returnedResult)
        {
            return returnedResult == SqlSuccess || returnedResult == SqlSuccessWithInfo;
        }
    }
}
