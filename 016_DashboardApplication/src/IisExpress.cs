using System;
using System.Diagnostics;
using DashboardApplication.ViewModel;

namespace DashboardApplication
{
    /// <summary>
    /// Starts the IIS Express instances that the designer's preview and its dashboard service run
    /// in.
    /// </summary>
    internal static class IisExpress
    {
        /// <summary>
        /// Starts IIS Express over a folder on the first free port from 3002 on and returns that
        /// port; an empty string when IIS Express could not be started.
        /// </summary>
        internal static string StartIISExpress(Process iisExpressProcess, string location)
        {
            string port = MainWindowViewModel.GetAvailablePort();
            try
            {
                iisExpressProcess.StartInfo = new ProcessStartInfo
                {
                    FileName = MainWindowViewModel.GetIISExpressInstalledPath() + "iisexpress.exe",
                    WindowStyle = ProcessWindowStyle.Hidden,
                    Arguments = "/path:\"" + location + "\" /port:" + port,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                iisExpressProcess.Start();
                return port;
            }
            catch (Exception exception)
            {
                ExceptionLog.WriteExceptionLog(exception, null);
            }

            return string.Empty;
        }
    }
}
