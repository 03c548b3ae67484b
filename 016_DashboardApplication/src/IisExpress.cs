using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;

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
            string port = GetAvailablePort();
            try
            {
                iisExpressProcess.StartInfo = new ProcessStartInfo
                {
                    FileName = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\IIS Express\\iisexpress.exe",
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

        /// <summary>The first port from 3002 to 8999 that no TCP listener holds, "0" when none.</summary>
        private static string GetAvailablePort()
        {
            var activeEndPoints = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(p => p.Port).ToList();
            int port = Enumerable.Range(3002, 9000 - 3002).FirstOrDefault(i => !activeEndPoints.Contains(i));
            return port.ToString(CultureInfo.InvariantCulture);
        }
    }
}
