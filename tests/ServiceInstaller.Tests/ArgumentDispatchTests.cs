using System;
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
            XvfbDisplay.Ensure();

            // An argument that missed the "stop" case would wait on the invalid-argument dialog.
            Thread main = new Thread(() => Program.Main(new[] { "STOP", "ignored" })) { IsBackground = true };
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            Assert.True(main.Join(TimeSpan.FromSeconds(30)), "Main is waiting on a dialog");
        }
    }
}
