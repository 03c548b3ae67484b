/*
 * Starts ElleVo.exe as a child process from the test output folder, with its working folder at
 * root/sdk. Mono's registry and LocalAppData are redirected under a per-test root, so the Visual
 * Studio install and the extension cache the program sees are only the files seeded here.
 * SeedVisualStudio2015 has to run before Run in tests that read installer calls; it returns the
 * IDE folder where VSIXInstaller.calls.txt is read. Tests check the no-argument message and its
 * log line, then the uninstall and install calls and the cache removal.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ElleVo.Tests
{
    // Runs ElleVo.exe as the installer does, in a folder of its own, with Visual Studio seeded in
    // Mono's file registry and the VSIXInstaller stand-in in its IDE folder.
    public class ExtensionInstallerTests : IDisposable
    {
        /// <summary>
        /// Package file name; without its extension it also names the cache folder that is seeded
        /// and then expected to be gone.
        /// </summary>
        private const string Vsix = "Syncfusion.DashboardViewer.VSExtension.vsix";
        /// <summary>
        /// Created in the field initializer, so root exists before any seeding or run.
        /// </summary>
        private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ellevo-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private string Run(params string[] args)
        {
            // With no arguments string.Join gives an empty argument string.
            var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ElleVo.exe"), string.Join(" ", args))
            {
                WorkingDirectory = Directory.CreateDirectory(Path.Combine(root, "sdk")).FullName,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            // MONO_IOMAP=all lets Mono resolve backslash separators and mismatched case in file
            // paths.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Mono keeps each registry key as a folder under this path, with its values in
            // values.xml.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(root, "registry");
            // Moves the per-user extension cache under root/local, where the seeded cache folder
            // lives.
            start.EnvironmentVariables["LocalAppData"] = Path.Combine(root, "local");
            using (Process process = Process.Start(start))
            {
                // Output is read to the end before WaitForExit, so a full pipe buffer cannot leave
                // both processes waiting.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        // The SDK install of this version, with its extension; Visual Studio 2015 (14.0) in the
        // registry, its IDE folder holding devenv.exe and the stand-in; a cached earlier copy.
        private string SeedVisualStudio2015()
        {
            string generator = Directory.CreateDirectory(Path.Combine(root, "sdk", "Utilities", "InstallInfoGenerator")).FullName;
            // Installed path points at root/sdk and VS2017 is False, leaving the seeded 14.0 entry
            // as the Visual Studio found.
            File.WriteAllText(Path.Combine(generator, "InstallInfo.xml"),
                "<InstallInfo><DashboardPlatformSDKStudios><DashboardPlatformSDK Version=\"0.0.0.0\"><InstalledPath>" + Path.Combine(root, "sdk") +
                "</InstalledPath><Keys /></DashboardPlatformSDK></DashboardPlatformSDKStudios><VSIDE><VS2017>False</VS2017><VS2015 /><VS2013 /><VS2012 /></VSIDE></InstallInfo>");
            // The package is a small text file; the second call is checked to end with this VS2015
            // path.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(root, "sdk", "Utilities", "Extensions", "Dashboard Viewer", "VS2015")).FullName, Vsix), "vsix");
            string ide = Directory.CreateDirectory(Path.Combine(root, "Visual Studio 14.0", "Common7", "IDE")).FullName;
            File.WriteAllText(Path.Combine(ide, "devenv.exe"), "");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VSIXInstaller.exe"), Path.Combine(ide, "VSIXInstaller.exe"));
            string key = Directory.CreateDirectory(Path.Combine(root, "registry", "LocalMachine", "software", "microsoft", "visualstudio", "14.0")).FullName;
            // InstallDir, with its trailing slash, points at the IDE folder holding devenv.exe and
            // the copied installer.
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"InstallDir\" type=\"string\">" + ide + "/</value></values>");
            // A cached copy under Extensions/Old, named after the package; both cases expect it
            // removed.
            string cache = Directory.CreateDirectory(Path.Combine(root, "local", "Microsoft", "VisualStudio", "14.0", "Extensions", "Old", Path.GetFileNameWithoutExtension(Vsix))).FullName;
            File.WriteAllText(Path.Combine(cache, "extension.pkgdef"), "");
            return ide;
        }

        [Fact]
        public void WithoutArgumentsPrintsMessageAndAppendsToLog()
        {
            string output = Run();

            Assert.Contains("Please enter valid arguments to run VSIX installer.", output);
            // The log is written in the working folder root/sdk, with the message after "Error
            // Details : ".
            Assert.Contains("Error Details : Please enter valid arguments to run VSIX installer.", File.ReadAllText(Path.Combine(root, "sdk", "SyncfusionVSIXInstaller.log")));
        }

        [Theory]
        [InlineData("INSTALL", true)]
        [InlineData("uninstall", false)]
        public void RemovesExtensionClearsCacheAndReinstallsOnlyOnInstall(string argument, bool reinstalled)
        {
            string ide = SeedVisualStudio2015();

            Run(argument);

            string[] calls = File.ReadAllLines(Path.Combine(ide, "VSIXInstaller.calls.txt"));
            // In both cases the first call is the quiet uninstall (/u: with that identifier, /q).
            Assert.Equal("/u:{83F2D71B-D7E0-46FB-8A41-E45EBD802C90} /q", calls[0]);
            // install gives two calls, uninstall one: e.g. "uninstall" leaves only calls[0].
            Assert.Equal(reinstalled ? 2 : 1, calls.Length);
            if (reinstalled)
            {
                // The package path is joined with a backslash, and the install is quiet too.
                Assert.EndsWith("VS2015\\" + Vsix + " /q", calls[1]);
            }
            // The cached copy is removed whether or not the extension is reinstalled.
            Assert.False(Directory.Exists(Path.Combine(root, "local", "Microsoft", "VisualStudio", "14.0", "Extensions", "Old", Path.GetFileNameWithoutExtension(Vsix))));
        }
    }
}
