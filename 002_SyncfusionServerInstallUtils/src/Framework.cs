using System;

namespace Syncfusion.ServerInstall.Utils
{
    /// <summary>
    /// Provides Dot Net Framework install information.
    /// </summary>
    public static class Framework
    {
        #region Variables
        /// <summary>
        /// Thresholds compared only by their third dotted part: 50709 and 53323.
        /// </summary>
        private static string framework45EndVersion = "4.5.50709";
        private static string framework46StartVersion = "4.5.53323";
        /// <summary>
        /// Shared by all members. Each member sets it to its section name before reading.
        /// </summary>
        private static string tagName;
        private static string frameworkversion;
        #endregion

        #region Framework Versions

        /// <summary>
        /// Gets the highest version of .Net Framework installed on this computer, if installed.
        /// </summary>
        /// <returns>FrameworkVersion Enum value</returns>
        public static FrameworkVersion GetHighestVersionOfFrameworkInstalled()
        {
            // Checks run from newest to oldest. Versions above 4.0 are reported as Four.
            if (IsFramework40Installed)
            {
                return FrameworkVersion.Four;
            }
            else if (IsFramework35Installed)
            {
                return FrameworkVersion.ThreeFive;
            }
            else if (IsFramework20Installed)
            {
                return FrameworkVersion.Two;
            }
            // None when the 4.0, 3.5 and 2.0 entries are all empty.
            return FrameworkVersion.None;
        }

        /// <summary>
        /// Gets the minimum version of .Net Framework installed on this computer, if installed.
        /// </summary>
        /// <returns>FrameworkVersion Enum value</returns>
        public static FrameworkVersion GetMinimumVersionOfFrameworkInstalled()
        {
            // Checks run from oldest to newest, so the first recorded version is the lowest.
            if (IsFramework20Installed)
            {
                return FrameworkVersion.Two;
            }
            else if (IsFramework35Installed)
            {
                return FrameworkVersion.ThreeFive;
            }
            else if (IsFramework40Installed)
            {
                return FrameworkVersion.Four;
            }
            return FrameworkVersion.None;
        }
        #endregion

        #region Framework Install Directory

        /// <summary>
        /// Gets the installation path of highest version of .Net Framework instlled on this computer, if installed.
        /// </summary>
        /// <returns>string</returns>
        public static string GetHighestVersionOfMSBuildInstalledPath()
        {
            // Maps the chosen version to its MSBuild path. None gives an empty string.
            return GetMSBuildPath(GetHighestVersionOfFrameworkInstalled());
        }

        /// <summary>
        /// Gets the installation path of minimum version of .Net Framework instlled on this computer, if installed.
        /// </summary>
        /// <returns>string</returns>
        public static string GetMinimumVersionOfMSBuildInstalledPath()
        {
            return GetMSBuildPath(GetMinimumVersionOfFrameworkInstalled());
        }

        /// <summary>
        /// Gets the installation path of specific version of .Net Framework instlled on this computer, if installed.
        /// </summary>
        /// <param name="version">FrameworkVersion Enum value</param>
        public static string GetMSBuildPath(FrameworkVersion version)
        {
            switch (version)
            {
                case FrameworkVersion.Four:
                    return MSBuild40;
                case FrameworkVersion.ThreeFive:
                    return MSBuild35;
                case FrameworkVersion.Two:
                    return MSBuild20;
                default:
                    return string.Empty;
            }
            
        }

        /// <summary>
        /// Gets the installation path of Public assemblies for specific version of .Net Framework instlled on this computer, if installed.
        /// </summary>
        /// <param name="version">FrameworkVersion Enum value</param>
        public static string GetPublicAssembliesPath(FrameworkVersion version)
        {
            switch (version)
            {
                case FrameworkVersion.Four:
                    return PublicAssemblies40;
                case FrameworkVersion.ThreeFive:
                    return PublicAssemblies35;
                case FrameworkVersion.Two:
                    return PublicAssemblies20;
                case FrameworkVersion.None:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }
        #endregion Framework Install Directory

        #region Framework Version split - 46 Thru
        /// <summary>
        /// Returns the third dotted part, for example "4.5.50709" gives "50709". Input with fewer
        /// than three parts throws IndexOutOfRangeException.
        /// </summary>
        public static string frameworkVersionSplit(string version)
        {
            string[] versions = version.Split('.');
            return versions[2];
        }
        #endregion

        #region Framework IsInstalled

        public static bool IsFramework46Installed
        {
            get
            {
                // The stored 4.x version text, such as "4.5.53323", is in entry 0 of
                // "Framework40".
                tagName = "Framework40";
                frameworkversion = new XMLParser().XMLParses(0, tagName);
                // Empty means no 4.x framework, and the split below is never reached.
                if (new XMLParser().XMLParses(0, tagName) == "")
                {
                    return false;
                }
                else if ((Convert.ToInt32(frameworkVersionSplit(frameworkversion)) >= Convert.ToInt32(frameworkVersionSplit(framework46StartVersion)) && frameworkversion.StartsWith("4.5")) || frameworkversion.StartsWith("4.6"))
                {                 
                    // True for a "4.5" prefix with a third part of at least 53323, or any "4.6"
                    // text. "4.5.53323" is true and "4.5.50709" is false. A non-numeric third
                    // part throws FormatException.
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static bool IsFramework451Installed
        {
            get
            {
                tagName = "Framework40";
                frameworkversion = new XMLParser().XMLParses(0, tagName);
                if (new XMLParser().XMLParses(0, tagName) == "")
                {
                    return false;
                }
                else if ((Convert.ToInt32(frameworkVersionSplit(frameworkversion)) > Convert.ToInt32(frameworkVersionSplit(framework45EndVersion)) && frameworkversion.StartsWith("4.5")) || frameworkversion.StartsWith("4.6"))
                {
                    // True for a "4.5" version whose third part is above 50709, such as
                    // "4.5.51641". Any "4.6" text is also true, but its third part is still parsed
                    // first.
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public static bool IsFramework45Installed
        {
            get
            {
                tagName = "Framework40";
                if (new XMLParser().XMLParses(0, tagName) == "")
                {
                    return false;
                }
                else if (new XMLParser().XMLParses(0, tagName).Contains("4.5"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Gets .Net Framework 4.0 version
        /// </summary>
        public static string Framework40Version
        {
            get
            {

                tagName = "Framework40";
                // Entries of "Framework40", "Framework35" and "Framework20" are 0 version, 1
                // service pack, 2 MSBuild path and 3 public assemblies path.
                return new XMLParser().XMLParses(0, tagName);
            }
        }
        /// <summary>
        /// Gets .Net Framework 4.0 ServicePack version
        /// </summary>
        public static string Framework40ServicePack
        {
            get
            {

                tagName = "Framework40";
                return new XMLParser().XMLParses(1, tagName);
            }
        }
        /// <summary>
        /// Gets .Net Framework 4.0 MSBuild path
        /// </summary>
        public static string MSBuild40
        {
            get
            {

                tagName = "Framework40";
                return new XMLParser().XMLParses(2, tagName);
            }
        }
        /// <summary>
        /// Gets .Net Framework 4.0 PublicAssembly path
        /// </summary>
        public static string PublicAssemblies40
        {
            get
            {

                tagName = "Framework40";
                return new XMLParser().XMLParses(3, tagName);
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 4.0 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsFramework40Installed
        {
            get
            {

                tagName = "Framework40";
                // Only an empty version string counts as not installed, and the same applies to
                // every status property below.
                if (new XMLParser().XMLParses(0, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 4.0 MSBuild PATH exists on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsMSBuild40Installed
        {
            get
            {

                tagName = "Framework40";
                if (new XMLParser().XMLParses(2, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 4.0 Public Assembly PATH exist on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsPublicAssemblies40Installed
        {
            get
            {

                tagName = "Framework40";
                if (new XMLParser().XMLParses(3, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets .Net Framework 3.5 version
        /// </summary>
        public static string Framework35Version
        {
            get
            {

                tagName = "Framework35";
                return new XMLParser().XMLParses(0, tagName);
            }
        }
        /// <summary>
        /// Gets .Net Framework 3.5 ServicePack version
        /// </summary>
        public static string Framework35ServicePack
        {
            get
            {

                tagName = "Framework35";
                return new XMLParser().XMLParses(1, tagName);
            }
        }
        /// <summary>
        /// Gets .Net Framework 3.5 MSBuild path
        /// </summary>
        public static string MSBuild35
        {
            get
            {

                tagName = "Framework35";
                return new XMLParser().XMLParses(2, tagName);
            }
        }
        /// <summary>
        /// Gets .Net Framework 3.5 PublicAssembly path
        /// </summary>
        public static string PublicAssemblies35
        {
            get
            {

                tagName = "Framework35";
                return new XMLParser().XMLParses(3, tagName);
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 3.5 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsFramework35Installed
        {
            get
            {

                tagName = "Framework35";
                if (new XMLParser().XMLParses(0, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 3.5 MSBuild PATH exists on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsMSBuild35Installed
        {
            get
            {

                tagName = "Framework35";
                if (new XMLParser().XMLParses(2, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 3.5 Public Assembly PATH exist on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsPublicAssemblies35Installed
        {
            get
            {

                tagName = "Framework35";
                if (new XMLParser().XMLParses(3, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets .Net Framework 2.0 version
        /// </summary>
        public static string Framework20Version
        {
            get
            {

                tagName = "Framework20";
                return new XMLParser().XMLParses(0, tagName);
            }
        }
        /// <summary>
        /// Gets .Net Framework 2.0 ServicePack version
        /// </summary>
        public static string Framework20ServicePack
        {
            get
            {

                tagName = "Framework20";
                return new XMLParser().XMLParses(1, tagName);
            }
        }
        /// <summary>
        /// Gets .Net Framework 2.0 MSBuild path
        /// </summary>
        public static string MSBuild20
        {
            get
            {

                tagName = "Framework20";
                return new XMLParser().XMLParses(2, tagName);
            }
        }
        /// <summary>
        /// Gets .Net Framework 2.0 PublicAssembly path
        /// </summary>
        public static string PublicAssemblies20
        {
            get
            {

                tagName = "Framework20";
                return new XMLParser().XMLParses(3, tagName);
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 2.0 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsFramework20Installed
        {
            get
            {

                tagName = "Framework20";
                if (new XMLParser().XMLParses(0, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 2.0 MSBuild PATH exists on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsMSBuild20Installed
        {
            get
            {

                tagName = "Framework20";
                if (new XMLParser().XMLParses(2, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 2.0 Public Assembly PATH exist on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsPublicAssemblies20Installed
        {
            get
            {

                tagName = "Framework20";
                if (new XMLParser().XMLParses(3, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        
        /// <summary>
        /// Gets a boolean value indicating if any supported version of Framework 2.0, 3.5, 4.0 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsFrameworkInstalled
        {
            get
            {
                // True if any of the 2.0, 3.5 or 4.0 version entries is non-empty.
                if (IsFramework20Installed || IsFramework35Installed || IsFramework40Installed)
                {
                    return true;
                }
                return false;

            }
        }

        /// <summary>
        /// Gets a boolean value indicating if any supported version of Framework 2.0, 3.5, 4.0 MSBuild PATH exists on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsMSBuildInstalled
        {
            get
            {
                // Checks the framework version entries, not the MSBuild path entries, so it
                // matches IsFrameworkInstalled.
                if (IsFramework20Installed || IsFramework35Installed || IsFramework40Installed)
                {
                    return true;
                }
                return false;

            }
        }

        /// <summary>
        /// Gets a boolean value indicating if any supported version of Framework 2.0, 3.5, 4.0 Public Assembly PATH exists on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsPublicAssembliesInstalled
        {
            get
            {
                // True if any public assemblies path entry (entry 3) is non-empty.
                if (IsPublicAssemblies40Installed || IsPublicAssemblies35Installed || IsPublicAssemblies20Installed)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 2.0 ServicePack 1 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsFramework20ServicePackOne
        {
            get
            {

                tagName = "Framework20";
                // The service pack entry must equal exactly "1". "SP1" or " 1" gives false.
                if (new XMLParser().XMLParses(1, tagName) == "1")
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 2.0 ServicePack 2 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsFramework20ServicePackTwo
        {
            get
            {

                tagName = "Framework20";
                if (new XMLParser().XMLParses(1, tagName) == "2")
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 2.0 ServicePack 3 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsFramework20ServicePackThree
        {
            get
            {

                tagName = "Framework20";
                if (new XMLParser().XMLParses(1, tagName) == "3")
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 3.5 ServicePack 1 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsFramework35ServicePackOne
        {
            get
            {

                tagName = "Framework35";
                // Same exact-text test on the 3.5 service pack entry.
                if (new XMLParser().XMLParses(1, tagName) == "1")
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft .Net Framework 3.5 ServicePack 2 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsFramework35ServicePackTwo
        {
            get
            {

                tagName = "Framework35";
                if (new XMLParser().XMLParses(1, tagName) == "2")
                {
                    return true;
                }
                return false;
            }
        }
        #endregion
    }
}
