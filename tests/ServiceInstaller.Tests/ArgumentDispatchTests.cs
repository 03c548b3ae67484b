using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using WindowsFormsApplication1;
using Xunit;

namespace ServiceInstaller.Tests
{
    /// <summary>
    /// Without a service control manager (Mono has none) the dashboard service counts as not
    /// installed.
    /// </summary>
    public class ArgumentDispatchTests
    {
        [Fact]
        public void ServiceThatCannotBeResolvedIsNotInstalled()
        {
            Assert.False(Program.IsServiceInstalled());
        }

        [Fact]
        public void StopArgumentIsMatchedWithoutRegardToCaseAndDoesNothingWhenServiceIsMissing()
        {
            EnsureDisplay();

            // An argument that missed the "stop" case would wait on the invalid-argument dialog.
            Thread main = new Thread(() => Program.Main(new[] { "STOP", "ignored" })) { IsBackground = true };
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            Assert.True(main.Join(TimeSpan.FromSeconds(30)), "Main is waiting on a dialog");
        }

        /// <summary>
        /// Main sets up WinForms, which needs an X display: one is started with Xvfb when the run
        /// has none. -terminate ends it once this process, its only client, is gone.
        /// </summary>
        private static void EnsureDisplay()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                return;
            }

            int display = 90 + new Random().Next(400);
            Process.Start(new ProcessStartInfo("Xvfb", ":" + display + " -nolisten tcp -terminate") { UseShellExecute = false, RedirectStandardError = true });
            for (int i = 0; i < 100 && !File.Exists("/tmp/.X11-unix/X" + display); i++)
            {
                Thread.Sleep(100);
            }

            Environment.SetEnvironmentVariable("DISPLAY", ":" + display);
        }
    }
}
