using System;
using System.IO;
using Syncfusion.ServerInstall.Utils;
using Xunit;

namespace ServerInstallUtils.Tests
{
    public class InstallInfoTests
    {
        private static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "installinfo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void InstalledVersionsAreReadFromTheInstallInfoAboveTheWorkingFolder()
        {
            var root = NewFolder();
            var generator = Directory.CreateDirectory(Path.Combine(root, "Utilities", "InstallInfoGenerator")).FullName;
            File.WriteAllText(Path.Combine(generator, "InstallInfo.xml"),
                "<InstallInfo><DashboardPlatformSDKStudios>" +
                "<DashboardPlatformSDK Version=\"2.1.0.1\"><!-- an older install --><InstalledPath>/opt/sdk/2.1</InstalledPath><Keys><Key>first</Key></Keys></DashboardPlatformSDK>" +
                "<DashboardPlatformSDK Version=\"0.0.0.0\"><InstalledPath>/opt/sdk/current</InstalledPath><Keys><Key>second</Key></Keys></DashboardPlatformSDK>" +
                "</DashboardPlatformSDKStudios></InstallInfo>");
            var work = Directory.CreateDirectory(Path.Combine(root, "Utilities", "work")).FullName;
            var old = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(work);
            try
            {
                Assert.Equal(new[] { "2.1.0.1", "0.0.0.0" }, DashboardPlatformSDK.Versions.ConvertAll(v => v.VersionNumber));
                Assert.Equal("/opt/sdk/2.1", DashboardPlatformSDK.Versions[0].StudioPath);
                // Each entry keeps its own keys.
                Assert.Equal(new[] { "first", null }, DashboardPlatformSDK.Versions[0].Key.Take(2));
                Assert.Equal(new[] { "second", null }, DashboardPlatformSDK.Versions[1].Key.Take(2));
                // The running assembly's version picks the current install.
                Assert.Equal("/opt/sdk/current", DashboardPlatformSDK.CurrentVersion.StudioPath);
                Assert.Equal("second", DashboardPlatformSDK.CurrentVersion.Key[0]);
            }
            finally
            {
                Directory.SetCurrentDirectory(old);
            }
        }

        [Fact]
        public void WithoutInstallInfoTheSearchRunsOffTheTopOfTheDisk()
        {
            var work = NewFolder();
            var old = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(work);
            try
            {
                var error = Assert.Throws<TypeInitializationException>(() => DashboardServer.Versions);
                Assert.IsType<NullReferenceException>(error.InnerException);
            }
            finally
            {
                Directory.SetCurrentDirectory(old);
            }
        }
    }
}
