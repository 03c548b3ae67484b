/*
 * Tests the install-info readers DashboardPlatformSDK, IIS and DashboardServer, which load
 * InstallInfo.xml relative to the process's working directory. WithInstallInfo writes the XML into
 * Utilities/InstallInfoGenerator under a fresh temporary root, makes the sibling Utilities/work
 * folder current while the check runs, and restores the old directory afterwards. The last test
 * has no such file; its readers show message boxes, which a timer on a separate UI thread records
 * and closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ServiceInstaller.Tests;
using Syncfusion.ServerInstall.Utils;
using Xunit;

namespace ServerInstallUtils.Tests
{
    public class InstallInfoTests
    {
        private static string NewFolder()
        {
            // A GUID-based name keeps each test's folder apart from other tests and earlier runs.
            var folder = Path.Combine(Path.GetTempPath(), "installinfo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Runs check in a working folder beside the Utilities\InstallInfoGenerator folder that holds this InstallInfo.xml.
        /// </summary>
        private static void WithInstallInfo(string installInfo, Action check)
        {
            var root = NewFolder();
            var generator = Directory.CreateDirectory(Path.Combine(root, "Utilities", "InstallInfoGenerator")).FullName;
            File.WriteAllText(Path.Combine(generator, "InstallInfo.xml"), installInfo);
            var work = Directory.CreateDirectory(Path.Combine(root, "Utilities", "work")).FullName;
            // The current directory is shared by the whole process, so it is restored in finally
            // even when the check throws.
            var old = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(work);
            try
            {
                check();
            }
            finally
            {
                Directory.SetCurrentDirectory(old);
            }
        }

        [Fact]
        public void InstalledVersionsAreReadFromTheInstallInfoAboveTheWorkingFolder()
        {
            WithInstallInfo(
                "<InstallInfo><DashboardPlatformSDKStudios>" +
                "<DashboardPlatformSDK Version=\"2.1.0.1\"><!-- an older install --><InstalledPath>/opt/sdk/2.1</InstalledPath><Keys><Key>first</Key></Keys></DashboardPlatformSDK>" +
                "<DashboardPlatformSDK Version=\"0.0.0.0\"><InstalledPath>/opt/sdk/current</InstalledPath><Keys><Key>second</Key></Keys></DashboardPlatformSDK>" +
                "</DashboardPlatformSDKStudios></InstallInfo>", () =>
            {
                // Versions come back in document order; the XML comment inside the first entry
                // does not count as an entry.
                Assert.Equal(new[] { "2.1.0.1", "0.0.0.0" }, DashboardPlatformSDK.Versions.ConvertAll(v => v.VersionNumber));
                Assert.Equal("/opt/sdk/2.1", DashboardPlatformSDK.Versions[0].StudioPath);
                // Each entry keeps its own keys.
                Assert.Equal(new[] { "first", null }, DashboardPlatformSDK.Versions[0].Key.Take(2));
                Assert.Equal(new[] { "second", null }, DashboardPlatformSDK.Versions[1].Key.Take(2));
                // The running assembly's version picks the current install.
                Assert.Equal("/opt/sdk/current", DashboardPlatformSDK.CurrentVersion.StudioPath);
                Assert.Equal("second", DashboardPlatformSDK.CurrentVersion.Key[0]);
            });
        }

        [Fact]
        public void DomainNameIsReadFromItsOwnEntry()
        {
            // Other IIS elements come before DomainName, so the value must be read from that
            // element itself.
            WithInstallInfo(
                "<InstallInfo><IIS><IIS80 /><IIS75 /><IIS70 /><IIS60 /><IIS51 /><IISEx10 /><IISEx80 /><IISEx75 /><IISEx70 /><IISExPortNo /><IISSiteName /><IISPortNo />" +
                "<DomainName>dashboard.example</DomainName><SampleBrowserIISPortNo>8085</SampleBrowserIISPortNo><SampleBrowserIISExPortNo /></IIS></InstallInfo>",
                () => Assert.Equal("dashboard.example", IIS.DomainName));
        }

        [Fact]
        public void WithoutInstallInfoTheSearchStopsAtTheTopOfTheDiskAndSaysSo()
        {
            var work = NewFolder();
            var messages = new List<string>();
            List<DashboardServer.Version> versions = null;
            // The message boxes run on a UI thread of their own; a timer reads and closes them.
            XvfbDisplay.Run(work, () =>
            {
                // A Forms timer ticks through the UI thread's message loop, which the open message
                // box keeps running, so each tick fires while the dialog is shown.
                using (var closer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    closer.Tick += (sender, e) =>
                    {
                        foreach (Form dialog in Application.OpenForms.Cast<Form>().ToArray())
                        {
                            // The dialog's text is read through reflection from a non-public
                            // instance field named msgbox_text.
                            messages.Add((string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog));
                            dialog.Close();
                        }
                    };
                    closer.Start();
                    // Each closed dialog lets the reading code continue, and the tick handler
                    // catches the next one.
                    versions = DashboardServer.Versions;
                }
            });

            // With no InstallInfo.xml anywhere, no versions are read.
            Assert.Empty(versions);
            // Versions, then CurrentVersion: one message for each search.
            Assert.Equal(2, messages.Count);
            Assert.All(messages, m => Assert.StartsWith("Configuration file is not found.", m));
        }
    }
}
