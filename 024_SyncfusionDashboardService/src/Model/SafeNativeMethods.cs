namespace Syncfusion.DashboardService.Model
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Native methods used by the service.
    /// </summary>
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Retrieves device-specific information for the specified device.
        /// </summary>
        /// <param name="hdc">The device context handle.</param>
        /// <param name="index">The item to be returned.</param>
        /// <returns>The value of the requested item.</returns>
        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        public static extern int GetDeviceCaps(IntPtr hdc, int index);

        /// <summary>
        /// Deletes the specified file or alternate data stream.
        /// </summary>
        /// <param name="name">The file or stream name.</param>
        /// <returns>True if it was deleted.</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteFile(string name);
    }
}
