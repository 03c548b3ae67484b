// Stand-in for the maker's web project wizard base library (WebProjectWizardBase), which cannot be
// had: finds the installed ASP.NET MVC runtimes and Visual Studio versions in the registry.
using Microsoft.Win32;
using System;

namespace WebProjectWizardBase
{
    public class FindInstalledMVCVersions
    {
        // 32-bit programs write their keys under Wow6432Node on a 64-bit Windows.
        private static readonly string softwareKey = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ProgramFiles(x86)")) ? @"Software\Wow6432Node\" : @"Software\";

        /// <summary>
        /// The MVC 3 runtime's install folder when it and the given Visual Studio are installed, else empty.
        /// </summary>
        public string ASPMVC3InstalledPath(ProjectVSVersion vsVersion)
        {
            return IsVSInstalled(vsVersion) ? MVCInstalledPath(3) : string.Empty;
        }

        /// <summary>
        /// The MVC 4 runtime's install folder when it and the given Visual Studio are installed, else empty.
        /// </summary>
        public string ASPMVC4InstalledPath(ProjectVSVersion vsVersion)
        {
            return IsVSInstalled(vsVersion) ? MVCInstalledPath(4) : string.Empty;
        }

        /// <summary>
        /// The MVC 5 runtime's install folder, else empty.
        /// </summary>
        public string ASPMVC5InstalledPath()
        {
            return MVCInstalledPath(5);
        }

        public bool IsVS2013Installed()
        {
            return IsVSInstalled(ProjectVSVersion.VisualStudio2013);
        }

        public bool IsVS2015Installed()
        {
            return IsVSInstalled(ProjectVSVersion.VisualStudio2015);
        }

        public bool IsVS2017Installed()
        {
            return IsVSInstalled(ProjectVSVersion.VisualStudio2017);
        }

        private static string MVCInstalledPath(int mvcVersion)
        {
            return ReadValue(softwareKey + @"Microsoft\ASP.NET MVC " + mvcVersion + @"\Runtime", "InstallPath");
        }

        /// <summary>
        /// Visual Studio lists the install folder of each installed version by its number under SxS\VS7.
        /// </summary>
        private static bool IsVSInstalled(ProjectVSVersion vsVersion)
        {
            string number = vsVersion == ProjectVSVersion.VisualStudio2010 ? "10.0" : vsVersion == ProjectVSVersion.VisualStudio2012 ? "11.0" : vsVersion == ProjectVSVersion.VisualStudio2013 ? "12.0" : vsVersion == ProjectVSVersion.VisualStudio2015 ? "14.0" : vsVersion == ProjectVSVersion.VisualStudio2017 ? "15.0" : "16.0";
            return !string.IsNullOrEmpty(ReadValue(softwareKey + @"Microsoft\VisualStudio\SxS\VS7", number));
        }

        private static string ReadValue(string keyPath, string valueName)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
                {
                    return key == null ? string.Empty : (key.GetValue(valueName) as string ?? string.Empty);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
