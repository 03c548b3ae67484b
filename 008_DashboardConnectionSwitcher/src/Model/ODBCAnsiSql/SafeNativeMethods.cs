namespace DashboardConnectionSwitcher.Model.ODBCAnsiSql
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Safe native methods.
    /// </summary>
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// The SQLAllocConnect function allocates memory for a new connection handle.
        /// </summary>
        /// <param name="environmentHandle">Environment handle.</param>
        /// <param name="connectionHandle">Connection handle.</param>
        /// <returns>
        /// SQL_SUCCESS, SQL_NO_DATA_FOUND, SQL_INVALID_HANDLE, SQL_ERROR.
        /// </returns>
        [DllImport("odbc32.dll")]
        internal static extern short SQLAllocConnect(
                                                    IntPtr environmentHandle,
                                                    out IntPtr connectionHandle);

        /// <summary>
        /// The SQLAllocEnv function allocate memory for a new environment handle.
        /// </summary>
        /// <param name="environmentHandle">Environment handle.</param>
        /// <returns>
        /// SQL_SUCCESS, SQL_NO_DATA_FOUND, SQL_INVALID_HANDLE, SQL_ERROR.
        /// </returns>
        [DllImport("odbc32.dll")]
        internal static extern short SQLAllocEnv(out IntPtr environmentHandle);

        /// <summary>
        /// The function returns the current thread's active window.
        /// </summary>
        /// <returns>desktop handle</returns>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetActiveWindow();

        /// <summary>
        /// This function is an alternative to SQLConnect.
        /// </summary>
        /// <param name="connectionHandle">Connection handle.</param>
        /// <param name="desktopHandle">Window Handle.</param>
        /// <param name="inConnectionString">Connection string.</param>
        /// <param name="inConnectionStringLength">In connection string length.</param>
        /// <param name="outConnectionString">Initial connection string.</param>
        /// <param name="maximumOutConnectionStringLength">Size of the initial connection string.</param>
        /// <param name="outConnectionStringLength">Gets the completed connection string length.</param>
        /// <param name="driverCompletionMode">DriverCompletionModes.</param>
        /// <returns>
        /// SQL_SUCCESS, SQL_NO_DATA_FOUND, SQL_INVALID_HANDLE, SQL_ERROR.
        /// </returns>
        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "2", Justification = "Implemented the method as suggested here - https://social.msdn.microsoft.com/Forums/en-US/47478438-329f-400f-b168-7059374d484b/sqldriverconnect-function-with-c?forum=csharpgeneral")]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "4", Justification = "Implemented the method as suggested here - https://social.msdn.microsoft.com/Forums/en-US/47478438-329f-400f-b168-7059374d484b/sqldriverconnect-function-with-c?forum=csharpgeneral")]
        internal static extern short SQLDriverConnect(
                                                    IntPtr connectionHandle,
                                                    IntPtr desktopHandle,
                                                    string inConnectionString,
                                                    short inConnectionStringLength,
                                                    StringBuilder outConnectionString,
                                                    short maximumOutConnectionStringLength,
                                                    out short outConnectionStringLength,
                                                    ushort driverCompletionMode);

        /// <summary>
        /// The SQLError function returns error or status information.
        /// </summary>
        /// <param name="environmentHandle">Environment handle.</param>
        /// <param name="connectionHandle">Connection handle.</param>
        /// <param name="statementHandle">Statement hanlde.</param>
        /// <param name="sqlState">Gets the SqlState.</param>
        /// <param name="nativeError">Gets the native error.</param>
        /// <param name="messageText">Gets the message text.</param>
        /// <param name="bufferLength">Buffer length.</param>
        /// <param name="textLength">Gets the text length.</param>
        /// <returns>
        /// SQL_SUCCESS, SQL_NO_DATA_FOUND, SQL_INVALID_HANDLE, SQL_ERROR.
        /// </returns>
        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "5", Justification = "Implemented the method as suggested here - https://social.msdn.microsoft.com/Forums/en-US/47478438-329f-400f-b168-7059374d484b/sqldriverconnect-function-with-c?forum=csharpgeneral")]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "3", Justification = "Implemented the method as suggested here - https://social.msdn.microsoft.com/Forums/en-US/47478438-329f-400f-b168-7059374d484b/sqldriverconnect-function-with-c?forum=csharpgeneral")]
        internal static extern short SQLError(
                                            IntPtr environmentHandle,
                                            IntPtr connectionHandle,
                                            IntPtr statementHandle,
                                            StringBuilder sqlState,
                                            out int nativeError,
                                            StringBuilder messageText,
                                            short bufferLength,
                                            out short textLength);

        /// <summary>
        /// The SQLDisconnect function closes the connection associated with a specific connection handle.
        /// </summary>
        /// <param name="connectionHandle">Connection handle.</param>
        /// <returns>
        /// SQL_SUCCESS, SQL_SUCCESS_WITH_INFO, SQL_INVALID_HANDLE, SQL_ERROR.
        /// </returns>
        [DllImport("odbc32.dll")]
        internal static extern short SQLDisconnect(IntPtr connectionHandle);

        /// <summary>
        /// The SQLFreeConnect function frees the resources that the ConnectionHandle references.
        /// </summary>
        /// <param name="connectionHandle">Connection handle.</param>
        /// <returns>
        /// SQL_SUCCESS, SQL_NO_DATA_FOUND, SQL_INVALID_HANDLE, SQL_ERROR.
        /// </returns>
        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        internal static extern short SQLFreeConnect(IntPtr connectionHandle);

        /// <summary>
        /// The SQLFreeEnv function frees the resources that the EnvironmentHandle references.
        /// </summary>
        /// <param name="environmentHandle">Environment handle.</param>
        /// <returns>
        /// SQL_SUCCESS, SQL_NO_DATA_FOUND, SQL_INVALID_HANDLE, SQL_ERROR.
        /// </returns>
        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        internal static extern short SQLFreeEnv(IntPtr environmentHandle);
    }
}
