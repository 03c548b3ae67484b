/*
 * Reads installation paths from the local machine registry and copies a directory tree by running
 * xcopy. Both registry lookups use the Wow6432Node path when the ProgramFiles(x86) environment
 * variable is set, and the plain Software path otherwise. The NuGet lookup returns an empty string
 * on any failure. The SDK lookup and the copy log exceptions through SyncfusionLogger, using
 * values from WebProjectWizardBase.ProjectConfig, and then show a message box.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using Microsoft.Win32;
using Syncfusion.VSExtension.Logger;
using log4net;

namespace DashboardProjectTemplate
{
    /// <summary>
    /// CommonObjects Class
    /// </summary>
    public class CommonObjects
    {
        string path = string.Empty;
        /// <summary>
        /// Assigned only by ASPNETCoreNuGetPackagesInstalledPath, which opens the NuGet repository
        /// key into it.
        /// </summary>
        RegistryKey key;

        #region Properties
        internal string DesktopTheme { get; set; }
        internal bool IsDesktop { get; set; }
        #endregion

        #region Functions

        /// <summary>
        /// Returns the AspNetCore value of the NuGet Repository key. It returns an empty string
        /// when the key or value is absent, or when reading or casting it throws.
        /// </summary>
        public string ASPNETCoreNuGetPackagesInstalledPath()
        {
            string nuGetPackagesInstalledLocation = string.Empty;
            string check = string.Empty;
            // ProgramFiles(x86) exists on 64-bit Windows, so there the 32-bit registry view under
            // Wow6432Node is read.
            string registryKey = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ProgramFiles(x86)")) ? @"Software\Wow6432Node\NuGet\Repository" : @"Software\NuGet\Repository";

            try
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKey);

                if (key != null)
                {
                    check = (string)key.GetValue("AspNetCore");
                    nuGetPackagesInstalledLocation = (check != null) ? check : string.Empty;
                }
                return nuGetPackagesInstalledLocation;
            }
            catch
            {
                return nuGetPackagesInstalledLocation;
            }

        }

        public string GetBuildInstalledLocation()
        {
            string buildInstalledLocation = string.Empty;

            try
            {
                RegistryKey DashboardPlatformSDk;
                if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ProgramFiles(x86)")))
                {
                    DashboardPlatformSDk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Syncfusion\Dashboard Platform SDK\" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
                }
                else
                {
                    DashboardPlatformSDk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Syncfusion\Dashboard Platform SDK\" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
                }

                // The empty name reads the key's default value. A missing key or value makes this
                // throw, so the catch runs and the empty string is returned.
                buildInstalledLocation = DashboardPlatformSDk.GetValue("").ToString();

                return buildInstalledLocation;
            }
            catch (Exception ex)
            {
                Syncfusion.VSExtension.Logger.SyncfusionLogger.Logger(WebProjectWizardBase.ProjectConfig.solutionPath, ex, LogManager.GetLogger(typeof(MainWindowViewModel)), WebProjectWizardBase.ProjectConfig.log4NetConfig, WebProjectWizardBase.ProjectConfig.projectName);
                System.Windows.MessageBox.Show(ex.Message);
                return buildInstalledLocation;
            }
        }

        /// <summary>
        /// To copy content into targeted solution location from current project location
        /// </summary>
        /// <param name="SolutionDirectory"></param>
        /// <param name="TargetDirectory"></param>
        /// <param name="FromSampleCreator"></param>
        public void ProcessCopy(string SolutionDirectory, string TargetDirectory, bool FromSampleCreator)
        {
            ProcessStartInfo startInformation = new ProcessStartInfo();
            startInformation.CreateNoWindow = false;
            startInformation.UseShellExecute = false;
            startInformation.FileName = "xcopy";
            startInformation.WindowStyle = ProcessWindowStyle.Hidden;
            // Quoting keeps paths with spaces intact. /e copies all subdirectories including empty
            // ones, /y overwrites without prompting, and /I treats the target as a directory.
            startInformation.Arguments = "\"" + SolutionDirectory + "\" \"" + TargetDirectory + "\" /e /y /I";
            // This later assignment replaces the false set above, so no console window appears.
            startInformation.CreateNoWindow = true;

            try
            {
                // The caller blocks until xcopy exits. Its exit code is not read, so only
                // exceptions from starting or waiting reach the catch.
                using (Process processesor = Process.Start(startInformation))
                    processesor.WaitForExit();
            }
            catch (Exception ex)
            {
                Syncfusion.VSExtension.Logger.SyncfusionLogger.Logger(WebProjectWizardBase.ProjectConfig.solutionPath, ex, LogManager.GetLogger(typeof(MainWindowViewModel)), WebProjectWizardBase.ProjectConfig.log4NetConfig, WebProjectWizardBase.ProjectConfig.projectName);
                // The stack trace is shown here, where the build-location method shows only the
                // message.
                System.Windows.MessageBox.Show(ex.StackTrace);
            }
        }

        #endregion
    }
}
