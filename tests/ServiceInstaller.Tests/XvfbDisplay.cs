using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ServiceInstaller.Tests
{
    /// <summary>
    /// WinForms needs an X display: one is started with Xvfb when the run has none. Xvfb picks a
    /// free display and writes its number once it takes connections. A connection of this
    /// process's own stays open, so that -terminate ends Xvfb only once this process is gone (Mono
    /// opens and closes one connection before WinForms opens its own). Also linked into
    /// Licensing.Tests.
    /// </summary>
    internal static class XvfbDisplay
    {
        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(string display);

        internal static void Ensure()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                return;
            }

            Process xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp -terminate") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            string display = ":" + xvfb.StandardOutput.ReadLine().Trim();
            XOpenDisplay(display);
            Environment.SetEnvironmentVariable("DISPLAY", display);
        }
    }
}
