using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace ServiceInstaller.Tests
{
    /// <summary>
    /// WinForms needs an X display: one is started with Xvfb when the run has none. Xvfb picks a
    /// free display and writes its number once it takes connections. A connection of this
    /// process's own stays open, so that -terminate ends Xvfb only once this process is gone (Mono
    /// opens and closes one connection before WinForms opens its own). Also linked into
    /// Licensing.Tests and ServerInstallUtils.Tests.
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

        /// <summary>
        /// Runs a job on a UI thread of its own, on the display, from the given working folder,
        /// and asserts that it ended within a minute and threw nothing.
        /// </summary>
        internal static void Run(string folder, Action job)
        {
            string old = Directory.GetCurrentDirectory();
            Ensure();
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    Directory.SetCurrentDirectory(folder);
                    job();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            bool ended = ui.Join(TimeSpan.FromSeconds(60));
            Directory.SetCurrentDirectory(old);

            Assert.True(ended, "The UI thread is still running");
            Assert.Null(failure);
        }
    }
}
