/*
 * Declares platform invoke entry points into the Windows ODBC driver manager and user32. Under the
 * ODBC API the handles must be used in order: SQLAllocEnv, then SQLAllocConnect inside that
 * environment, then SQLDriverConnect. Teardown runs in reverse through SQLDisconnect,
 * SQLFreeConnect and SQLFreeEnv. Every ODBC call returns a short status code rather than throwing,
 * and SQLError reads the diagnostic text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Text;

namespace DashboardApplication.DataConnection.OdbcAnsiSql
{
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Returns the active window attached to the calling thread's message queue, or IntPtr.Zero
        /// if it has none.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetActiveWindow();

        /// <summary>
        /// environmentHandle must come from SQLAllocEnv, and the new handle is written to
        /// connectionHandle.
        /// </summary>
        [DllImport("odbc32.dll")]
        internal static extern short SQLAllocConnect(IntPtr environmentHandle, out IntPtr connectionHandle);

        [DllImport("odbc32.dll")]
        internal static extern short SQLAllocEnv(out IntPtr environmentHandle);

        /// <summary>
        /// Strings marshal as ANSI. outConnectionString needs a capacity of at least
        /// maximumOutConnectionStringLength, and the length of the completed connection string
        /// comes back in outConnectionStringLength.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "2", Justification = "Implemented the method as suggested here - https://social.msdn.microsoft.com/Forums/en-US/47478438-329f-400f-b168-7059374d484b/sqldriverconnect-function-with-c?forum=csharpgeneral")]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "4", Justification = "Implemented the method as suggested here - https://social.msdn.microsoft.com/Forums/en-US/47478438-329f-400f-b168-7059374d484b/sqldriverconnect-function-with-c?forum=csharpgeneral")]
        [DllImport("odbc32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern short SQLDriverConnect(IntPtr connectionHandle, IntPtr desktopHandle, string inConnectionString, short inConnectionStringLength, StringBuilder outConnectionString, short maximumOutConnectionStringLength, out short outConnectionStringLength, UInt16 driverCompletionMode);

        /// <summary>
        /// Fills sqlState with the five-character SQLSTATE and messageText with up to bufferLength
        /// characters; handles that do not apply are passed as IntPtr.Zero.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "5", Justification = "Implemented the method as suggested here - https://social.msdn.microsoft.com/Forums/en-US/47478438-329f-400f-b168-7059374d484b/sqldriverconnect-function-with-c?forum=csharpgeneral")]
        [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments", MessageId = "3", Justification = "Implemented the method as suggested here - https://social.msdn.microsoft.com/Forums/en-US/47478438-329f-400f-b168-7059374d484b/sqldriverconnect-function-with-c?forum=csharpgeneral")]
        [DllImport("odbc32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern short SQLError(IntPtr environmentHandle, IntPtr connectionHandle, IntPtr statementHandle, StringBuilder sqlState, out Int32 nativeError, StringBuilder messageText, short bufferLength, out short textLength);

        /// <summary>
        /// Closes the connection that SQLDriverConnect opened; a connected handle cannot be freed.
        /// </summary>
        [DllImport("odbc32.dll")]
        internal static extern short SQLDisconnect(IntPtr connectionHandle);

        [DllImport("odbc32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern short SQLFreeConnect(IntPtr connectionHandle);

        /// <summary>
        /// Free the environment last, after every connection allocated from it has been freed.
        /// </summary>
        [DllImport("odbc32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern short SQLFreeEnv(IntPtr environmentHandle);
    }
}
