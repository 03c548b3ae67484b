/*
 * Installs or removes a packaged Visual Studio extension for each Visual Studio version it
 * detects: the 11.0, 12.0 and 14.0 registry versions, plus 2017. InstallProjectTemplates resolves
 * the product's extension folder and each version's IDE directory, then calls RunVSIX once per
 * version that is present. RunVSIX uninstalls any existing copy by identifier and calls
 * RemovePackageDefFile to delete leftover extension folders from the user's local Visual Studio
 * data. It reinstalls only when asked and when the .vsix file exists. Caught failures are written
 * to the console and appended to an organization-prefixed log file, not rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace ElleVo
{
    public class MVCExtension
    {

        /// <summary>
        /// Set on every InstallProjectTemplates call from the install utilities' current version;
        /// this is shared static state, so it holds the last call's value.
        /// </summary>
        public static string studioPath = string.Empty;

        /// <summary>
        /// Derived from studioPath and ends with a backslash, so the per-version folder names such
        /// as "VS2015\\" are appended by plain concatenation.
        /// </summary>
        public static string extensionSourcePath = string.Empty;

          /// <summary>
          /// Installs or uninstalls the extension for each installed Visual Studio version
          /// </summary>
        internal static void InstallProjectTemplates(bool isInstallExtension)
        {
            //path while installing from installer
            try
            {
                studioPath = Syncfusion.ServerInstall.Utils.DashboardPlatformSDK.CurrentVersion.StudioPath;
                extensionSourcePath = Path.Combine(studioPath, @"Utilities\Extensions\Dashboard Viewer\");
                // GetCommonIdeLocation returns an empty string when the registry key is absent,
                // and null when the key has no InstallDir value; the IsNullOrEmpty checks below
                // filter out both.
                string commonIDELocation11 = GetCommonIdeLocation("11.0");
                string commonIDELocation12 = GetCommonIdeLocation("12.0");
                string commonIDELocation14 = GetCommonIdeLocation("14.0");
                string commonIDELocation15 = string.Empty;

                // A version counts as installed only when devenv.exe exists in its InstallDir,
                // which is checked separately from reading the location.
                bool isVS11 = IsVisualStudioInstalled("11.0");
                bool isVS12 = IsVisualStudioInstalled("12.0");
                bool isVS14 = IsVisualStudioInstalled("14.0");
                bool isVS15 = false;

                // VS2017 is detected through the install utilities, not the registry, and has its
                // own catch. A failure there is logged and leaves isVS15 false, while the older
                // versions are still processed.
                try
                {
                    isVS15 = Syncfusion.ServerInstall.Utils.IDE.IsVS2017Installed;
                    if (isVS15)
                    {
                        // Takes the parent of the returned IDE path and adds a trailing backslash,
                        // because RunVSIX appends "VSIXInstaller.exe" without a separator.
                        commonIDELocation15 = Directory.GetParent(Syncfusion.ServerInstall.Utils.IDE.GetVSIDEPath(Syncfusion.ServerInstall.Utils.VSIDE.VS2017)).ToString() + "\\";
                    }

                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    File.AppendAllText(Program.organization + "VSIXInstaller.log", "\r\nDate Time : " + DateTime.Now.ToString()
                        + "\r\n\r\n" + "Error Details : " + e.Message.ToString()
                        + "\r\n\r\n" + new string('*', 65));
                }

                // Versions are processed one after another in this order. Example: with the
                // organization setting "Org" and VS2015, the package path is extensionSourcePath +
                // "VS2015\\Org.DashboardViewer.VSExtension.vsix".
                if (isVS11 && !string.IsNullOrEmpty(commonIDELocation11))
                {
                    RunVSIX(commonIDELocation11, extensionSourcePath + "VS2012\\" + Program.organization + ".DashboardViewer.VSExtension.vsix", "{43339A74-0E3B-48CB-95A1-CF32C125A942}", isInstallExtension);
                }
                if (isVS12 && !string.IsNullOrEmpty(commonIDELocation12))
                {
                    RunVSIX(commonIDELocation12, extensionSourcePath + "VS2013\\" + Program.organization + ".DashboardViewer.VSExtension.vsix", "02B32560-6FC0-4D82-9223-F152B708EF44", isInstallExtension);
                }
                if (isVS14 && !string.IsNullOrEmpty(commonIDELocation14))
                {
                    RunVSIX(commonIDELocation14, extensionSourcePath + "VS2015\\" + Program.organization + ".DashboardViewer.VSExtension.vsix", "{83F2D71B-D7E0-46FB-8A41-E45EBD802C90}", isInstallExtension);
                }
                if (isVS15 && !string.IsNullOrEmpty(commonIDELocation15))
                {
                    RunVSIX(commonIDELocation15, extensionSourcePath + "VS2017\\" + Program.organization + ".DashboardViewer.VSExtension.vsix", "{43339A74-0E3B-48CB-95A1-CF32C125A942}", isInstallExtension);
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // Every log entry has the same layout: a timestamp, the message, and a line of 65
                // asterisks. The file name is relative, so it resolves against the working
                // directory.
                File.AppendAllText(Program.organization + "VSIXInstaller.log", "\r\nDate Time : " + DateTime.Now.ToString()
                    + "\r\n\r\n" + "Error Details : " + e.Message.ToString()
                    + "\r\n\r\n" + new string('*', 65));
            }

        }

        /// <summary>
        /// Reads InstallDir from HKLM\SOFTWARE\Microsoft\VisualStudio\&lt;version&gt; and returns
        /// an empty string when that key is missing.
        /// </summary>
        private static string GetCommonIdeLocation(string vsVersion)
        {
            string commonIDELocation = string.Empty;
            var localKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\VisualStudio\\" + vsVersion);
            if (localKey != null)
            {
                commonIDELocation = (string)localKey.GetValue("InstallDir");
            }
            return commonIDELocation;
        }

        /// <summary>
        /// Installs or Uninstalls VSIX from given VS IDE location
        /// </summary>
        /// <param name="commonIDELocation">VSIX services location</param>
        /// <param name="vsixFilePath">Specifies VSIX file path</param>
        /// <param name="identifier">Specifies VSIX identifier</param>
        /// <param name="isInstall">Specifies action as Install or Uninstall</param>
        private static void RunVSIX(string commonIDELocation, string vsixFilePath, string identifier, bool isInstall)
        {
            try
            {
                // When VSIXInstaller.exe is not in the IDE folder, nothing is uninstalled or
                // installed; only the missing path is logged.
                if (File.Exists(commonIDELocation + "VSIXInstaller.exe"))
                {
                    Console.WriteLine("Running VSIX: " + vsixFilePath);
                    File.AppendAllText(Program.organization + "VSIXInstaller.log", "\r\nDate Time : " + DateTime.Now.ToString()
                        + "\r\n\r\n" + "Running VSIX: " + vsixFilePath
                        + "\r\n\r\n" + new string('*', 65));
                    // The uninstall runs in both modes, passing the identifier with /q.
                    // WaitForExit ensures the cleanup and install below start only after it ends.
                    // Its exit code is not checked.
                    Process process = new Process
                    {
                        StartInfo =
                        {
                            FileName = commonIDELocation + "VSIXInstaller.exe",
                            Arguments = "/u:" + identifier + " /q",
                            CreateNoWindow = true,
                            UseShellExecute = false,
                            WindowStyle = ProcessWindowStyle.Hidden
                        }
                    };


                    process.Start();
                    process.WaitForExit();

                    // Deletes leftover extension folders so a reinstall starts without stale
                    // pkgdef files; in uninstall mode this is the last step.
                    RemovePackageDefFile(commonIDELocation,vsixFilePath);

                    // In install mode with a missing .vsix file, the work ends after the uninstall
                    // and cleanup, and nothing further is logged.
                    if (isInstall && File.Exists(vsixFilePath))
                    {
                        Process installProcess = new Process
                        {
                            StartInfo =
                            {
                                FileName = commonIDELocation + "VSIXInstaller.exe",
                                Arguments = "\"" + vsixFilePath + "\" /q",
                                CreateNoWindow = true,
                                UseShellExecute = false,
                            }
                        };
                        installProcess.Start();
                        installProcess.WaitForExit();
                    }
                }
                else
                {
                    Console.WriteLine("File does not exist: " + commonIDELocation + "VSIXInstaller.exe");
                    File.AppendAllText(Program.organization + "VSIXInstaller.log", "\r\nDate Time : " + DateTime.Now.ToString()
                        + "\r\n\r\n" + "Error Details : " + commonIDELocation + "VSIXInstaller.exe"
                        + "\r\n\r\n" + new string('*', 65));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                File.AppendAllText(Program.organization + "VSIXInstaller.log", "\r\nDate Time : " + DateTime.Now.ToString() 
                    + "\r\n\r\n" + "Error Details : " + e.Message.ToString()
                    + "\r\n\r\n" + new string('*', 65));
            }
        }

        /// <summary>
        /// Remove pkgdef cache file from VS IDE location
        /// </summary>
        /// <param name="commonIDELocation"></param>
        /// <param name="vsixFilePath"></param>
        private static void RemovePackageDefFile(string commonIDELocation, string vsixFilePath)
        {
            try
            {
                string vsixActualPath = string.Empty;
                // The version is chosen by a substring of the IDE path, tested in this order. Any
                // path without 11.0, 12.0 or 14.0, including the VS2017 one, takes the
                // directory-scan branch.
                if (commonIDELocation.Contains("11.0"))
                {
                    vsixActualPath = Environment.GetEnvironmentVariable("LocalAppData") + "\\Microsoft\\VisualStudio\\11.0";
                }
                else if (commonIDELocation.Contains("12.0"))
                {
                    vsixActualPath = Environment.GetEnvironmentVariable("LocalAppData") + "\\Microsoft\\VisualStudio\\12.0";
                }
                else if (commonIDELocation.Contains("14.0"))
                {
                    vsixActualPath = Environment.GetEnvironmentVariable("LocalAppData") + "\\Microsoft\\VisualStudio\\14.0";
                }
                else
                {
                    vsixActualPath = Environment.GetEnvironmentVariable("LocalAppData") + "\\Microsoft\\VisualStudio";
                    // Any subfolder whose path contains "15.0_" replaces the search root, so when
                    // several match, the last in enumeration order wins. When none match, the
                    // whole VisualStudio folder is searched.
                    string[] Directories = Directory.GetDirectories(vsixActualPath);
                    foreach (string directory in Directories)
                    {
                        if (directory.Contains("15.0_"))
                            vsixActualPath = directory;
                    }
                }
                // Example: for "...\\VS2015\\Org.DashboardViewer.VSExtension.vsix" the match text
                // is "Org.DashboardViewer.VSExtension". It is tested as a substring of each full
                // pkgdef path.
                string vsixFileName = (Path.GetFileNameWithoutExtension(vsixFilePath));
                string deleteVSIXFolderPath = string.Empty;
                if (Directory.Exists(vsixActualPath + "\\Extensions"))
                {
                    // The file list is built before any deletion, so removing folders does not
                    // disturb the loop below.
                    var vsixFolders = Directory.GetFiles(vsixActualPath + "\\Extensions", "*.pkgdef", SearchOption.AllDirectories);
                    foreach (var vsixFolder in vsixFolders)
                    {
                        if (vsixFolder.Contains(vsixFileName))
                        {
                            deleteVSIXFolderPath = Path.GetDirectoryName(vsixFolder);
                            // Several pkgdef files can share one folder; once the first match
                            // deletes it, this check skips the later ones.
                            if (Directory.Exists(deleteVSIXFolderPath))
                            {                                
                                Directory.Delete(deleteVSIXFolderPath, true);
                            }

                        }
                    }

                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                File.AppendAllText(Program.organization + "VSIXInstaller.log", "\r\nDate Time : " + DateTime.Now.ToString()
                    + "\r\n\r\n" + "Error Details : " + e.Message.ToString()
                    + "\r\n\r\n" + new string('*', 65));
            }
        }

        /// <summary>
        /// Uses the same registry key as GetCommonIdeLocation and returns true only when devenv.exe
        /// exists in InstallDir; a missing key gives false.
        /// </summary>
        private static bool IsVisualStudioInstalled(string VSVersion)
        {
            string commonIDELocation = string.Empty;

            var localKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\VisualStudio\\" + VSVersion);
            if (localKey != null)
            {
                commonIDELocation = (string)localKey.GetValue("InstallDir");
                if (File.Exists(string.Format(@"{0}\devenv.exe", commonIDELocation)))
                    return true;
            }
            return false;
        }
    }

}
