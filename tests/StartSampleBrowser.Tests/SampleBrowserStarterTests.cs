/*
 * Runs StartSampleBrowserDashboardSDK.exe with the argument ConfiugreSampleBrowser from a per-test
 * sdk folder. The registry, PROGRAMFILES and XDG_DATA_HOME are redirected under the test root, so
 * InstallInfo.xml, the Visual Studio lookup, IIS Express and the sample site all come from what
 * Seed writes. Seed has to run before Run, and IISExpressPort reads back the port the program
 * writes. One test expects the site to be served and the port recorded; the theory expects a
 * logged message and an empty port. Dispose kills matching iisexpress processes found under /proc
 * before deleting the root.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using Xunit;

namespace StartSampleBrowser.Tests
{
    // Runs StartSampleBrowserDashboardSDK.exe with the installers' argument, from an SDK folder
    // whose InstallInfo.xml it reads and writes, with Visual Studio seeded in Mono's file registry
    // and the IIS Express stand-in under PROGRAMFILES.
    public class SampleBrowserStarterTests : IDisposable
    {
        /// <summary>
        /// Created in the field initializer, so Seed and Dispose can count on the folder.
        /// </summary>
        private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "samplebrowser-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            // The starter leaves the IIS Express it started running, as it does for the user.
            foreach (string process in Directory.GetDirectories("/proc").Where(folder => File.Exists(Path.Combine(folder, "cmdline"))))
            {
                // cmdline separates arguments with NUL characters; a substring check still finds
                // the executable and the root path.
                string commandLine = File.ReadAllText(Path.Combine(process, "cmdline"));
                // Both must match, so only an IIS Express started from this test's root is killed.
                if (commandLine.Contains("iisexpress.exe") && commandLine.Contains(root))
                {
                    // The /proc folder name is the process id.
                    Process.GetProcessById(int.Parse(Path.GetFileName(process))).Kill();
                }
            }
            // Deleted after the kill so IIS Express no longer runs from the copied files.
            Directory.Delete(root, true);
        }

        /// <summary>
        /// The same path is seeded, read and rewritten by the program, and read back by
        /// IISExpressPort.
        /// </summary>
        private string InstallInfo => Path.Combine(root, "sdk", "Utilities", "InstallInfoGenerator", "InstallInfo.xml");

        /// <summary>
        /// The log sits in the working folder; the successful run must leave none.
        /// </summary>
        private string Log => Path.Combine(root, "sdk", "StartSampleBrowser_DashboardSDK.log");

        private void Seed(bool mvcInstalled, bool visualStudioInstalled)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(InstallInfo));
            // MVC4 is "4.0" or empty, and every IIS child starts empty, so the port read later can
            // only come from the program.
            File.WriteAllText(InstallInfo,
                "<InstallInfo><DashboardPlatformSDKStudios><DashboardPlatformSDK Version=\"0.0.0.0\"><InstalledPath>" + Path.Combine(root, "sdk") + "</InstalledPath><Keys /></DashboardPlatformSDK></DashboardPlatformSDKStudios>" +
                "<ASPMVC><MVC4>" + (mvcInstalled ? "4.0" : "") + "</MVC4><MVC2 /><MVC3 /><MVC5 /><VS2017MVC>False</VS2017MVC></ASPMVC>" +
                "<IIS><IIS80 /><IIS75 /><IIS70 /><IIS60 /><IIS51 /><IISEx10 /><IISEx80 /><IISEx75 /><IISEx70 /><IISExPortNo /><IISSiteName /><IISPortNo /><Reserved /><SampleBrowserIISPortNo /><SampleBrowserIISExPortNo /></IIS></InstallInfo>");
            string site = Directory.CreateDirectory(Path.Combine(root, "data", "Syncfusion", "Dashboard Platform SDK", "SampleBrowser")).FullName;
            // The page text the first test fetches over HTTP.
            File.WriteAllText(Path.Combine(site, "index.html"), "<html><body>Sample browser</body></html>");
            string iisExpress = Directory.CreateDirectory(Path.Combine(root, "programs", "IIS Express")).FullName;
            // The iisexpress.exe from the test output folder is copied under PROGRAMFILES/IIS
            // Express.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iisexpress.exe"), Path.Combine(iisExpress, "iisexpress.exe"));
            // Always created, so the registry exists even when Visual Studio is not seeded.
            Directory.CreateDirectory(Path.Combine(root, "registry"));
            if (visualStudioInstalled)
            {
                string ide = Directory.CreateDirectory(Path.Combine(root, "Visual Studio 14.0", "Common7", "IDE")).FullName;
                File.WriteAllText(Path.Combine(ide, "devenv.exe"), "");
                string key = Directory.CreateDirectory(Path.Combine(root, "registry", "LocalMachine", "software", "microsoft", "visualstudio", "14.0")).FullName;
                // InstallDir points at the IDE folder holding devenv.exe, as in a real install.
                File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"InstallDir\" type=\"string\">" + ide + "/</value></values>");
            }
        }

        private void Run()
        {
            // The argument is spelled exactly as the installers pass it.
            var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StartSampleBrowserDashboardSDK.exe"), "ConfiugreSampleBrowser")
            {
                WorkingDirectory = Path.Combine(root, "sdk"),
                UseShellExecute = false,
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(root, "registry");
            start.EnvironmentVariables["PROGRAMFILES"] = Path.Combine(root, "programs");
            start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(root, "data");
            using (Process process = Process.Start(start))
            {
                // Output is not redirected, so waiting for exit is enough.
                process.WaitForExit();
            }
        }

        private string IISExpressPort()
        {
            var document = new XmlDocument();
            document.Load(InstallInfo);
            // Index 14 is the fifteenth IIS child: counting IIS80 as 0 in the seeded order, that
            // is SampleBrowserIISExPortNo, so the read depends on that order being kept.
            return document.GetElementsByTagName("IIS")[0].ChildNodes[14].InnerText;
        }

        [Fact]
        public void StartsIISExpressOnTheSamplesAndWritesItsPortIntoInstallInfo()
        {
            Seed(true, true);

            Run();

            string port = IISExpressPort();
            // e.g. "8080" passes; an empty or non-numeric value makes int.Parse throw.
            Assert.InRange(int.Parse(port), 1001, 20000);
            using (var client = new WebClient())
            {
                // The root page must hold the seeded index.html text.
                Assert.Contains("Sample browser", client.DownloadString("http://localhost:" + port + "/"));
            }
            Assert.False(File.Exists(Log));
        }

        [Theory]
        [InlineData(true, "Please install Visual Studio 2012 or later versions to run the Syncfusion Dashboard SDK Sample Browser.")]
        [InlineData(false, "Please install ASP.NET MVC 4 or later versions to run the Syncfusion Dashboard SDK Sample Browser.")]
        public void WithoutVisualStudioLogsTheFirstMissingPieceAndStartsNothing(bool mvcInstalled, string message)
        {
            Seed(mvcInstalled, false);

            Run();

            Assert.Contains(message, File.ReadAllText(Log));
            // The port is still empty, so no site was set up.
            Assert.Equal("", IISExpressPort());
        }
    }
}
