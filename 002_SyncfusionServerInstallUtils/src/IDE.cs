using System;
using Microsoft.Win32;

namespace Syncfusion.ServerInstall.Utils
{
    /// <summary>
    /// Provides Visual Studio IDE install information.
    /// </summary>
    public static class IDE
    {
        #region Variables
        /// <summary>
        /// Entries 0 to 3 of the "VSIDE" section hold the Visual Studio 2017, 2015, 2013 and 2012
        /// values.
        /// </summary>
        private static string tagName = "VSIDE";
        #endregion

        #region IDE Versions

        /// <summary>
        /// Gets the highest version of Visual Studio installed on this computer, if installed.
        /// </summary>
        /// <returns>VSIDE Enum value</returns>
        public static VSIDE GetHighestVersionOfDevenvInstalled()
        {
            // 2017, 2015, 2013 and 2012 are checked. VS2012 is also the result when none of them is
            // recorded.
            if (IsVS2017Installed)
            {
                return VSIDE.VS2017;
            }
            if (IsVS2015Installed)
            {
                return VSIDE.VS2015;
            }
            if (IsVS2013Installed)
            {
                return VSIDE.VS2013;
            }
            else if (IsVS2012Installed)
            {
                return VSIDE.VS2012;
            }

            return VSIDE.VS2012;

        }

        /// <summary>
        /// Gets the highest version of Visual Web Developer installed on this computer, if installed.
        /// </summary>
        /// <returns>VSIDE Enum value</returns>
        public static VSIDE GetHighestVersionOfVWDInstalled()
        {
            // Checks 2015, 2013 and 2012. VS2012 is also the fallback.
            if (IsVS2015Installed)
            {
                return VSIDE.VS2015;
            }
            if (IsVS2013Installed)
            {
                return VSIDE.VS2013;
            }
            else if (IsVS2012Installed)
            {
                return VSIDE.VS2012;
            }
            return VSIDE.VS2012;
        }
        /// <summary>
        /// Gets the minimum version of Visual Studio installed on this computer, if installed.
        /// </summary>
        /// <returns>VSIDE Enum value</returns>
        public static VSIDE GetMinimumVersionOfDevenvInstalled()
        {
            // 2012, 2013 and 2015 are checked. VS2012 is also the result when none is recorded.
            if (IsVS2012Installed)
            {
                return VSIDE.VS2012;
            }
            if (IsVS2013Installed)
            {
                return VSIDE.VS2013;
            }
            if (IsVS2015Installed)
            {
                return VSIDE.VS2015;
            }
            
            return VSIDE.VS2012;
        }
        /// <summary>
        /// Gets the minimum version of Visual Web Developer installed on this computer, if installed.
        /// </summary>
        /// <returns>VSIDE Enum value</returns>
        public static VSIDE GetMinimumVersionOfVWDInstalled()
        {
            // Checks run from oldest to newest, so the first recorded version wins. VS2012 is also
            // the fallback.
            if (IsVS2012Installed)
            {
                return VSIDE.VS2012;
            }
            if (IsVS2013Installed)
            {
                return VSIDE.VS2013;
            }
            if (IsVS2015Installed)
            {
                return VSIDE.VS2015;
            }
            return VSIDE.VS2012;
        }
        #endregion

        #region Get IDE Install Directory

        /// <summary>
        /// Gets the installation path of highest version of Visual Studio instlled on this computer, if installed.
        /// </summary>
        /// <returns>string</returns>
        public static string GetHighestVersionOfDevenvInstalledPath()
        {
            // Because of the VS2012 fallback, this can return the empty 2012 entry when no IDE is
            // recorded.
            return GetVSIDEPath(GetHighestVersionOfDevenvInstalled());
        }

        /// <summary>
        /// Gets the installation path of minimum version of Visual Studio instlled on this computer, if installed.
        /// </summary>
        /// <returns>string</returns>
        public static string GetMinimumVersionOfDevenvInstalledPath()
        {
            return GetVSIDEPath(GetMinimumVersionOfDevenvInstalled());
        }

        /// <summary>
        /// Gets the installation path of highest version of Visual Web Developer instlled on this computer, if installed.
        /// </summary>
        /// <returns>string</returns>
        public static string GetHighestVersionOfVWDInstalledPath()
        {
            return GetVSIDEPath(GetHighestVersionOfVWDInstalled());
        }

        /// <summary>
        /// Gets the installation path of minimum version of Visual Web Developer instlled on this computer, if installed.
        /// </summary>
        /// <returns>string</returns>
        public static string GetMinimumVersionOfVWDInstalledPath()
        {
            return GetVSIDEPath(GetMinimumVersionOfVWDInstalled());
        }

        /// <summary>
        /// Gets the installation path of specific version of Visual Studio instlled on this computer, if installed.
        /// </summary>
        /// <param name="version">VSIDE Enum value</param>
        /// <returns>string</returns>
        public static string GetVSIDEPath(VSIDE version)
        {
            switch (version)
            {
                case VSIDE.VS2017:
                    return VS2017;
                case VSIDE.VS2015:
                    return VS2015;
                case VSIDE.VS2013:
                    return VS2013;
                case VSIDE.VS2012:
                    return VS2012;
                // Values without a case here return an empty string.
                default:
                    return string.Empty;
            }
            
        }
        #endregion

        #region Get IDE Install Directory based on points

        /// <summary>
        /// Gets if an IDE Version is available
        /// </summary>
        /// <param name="version">VSIDE Enum value</param>
        /// <returns>bool</returns>
        public static bool IsIDEAvailable(VSIDE version)
        {
            // Values without a case fall through to false.
            switch (version)
            {
                case VSIDE.VS2017:
                    return IsVS2017Installed;
                case VSIDE.VS2015:
                    return IsVS2015Installed;
                case VSIDE.VS2013:
                    return IsVS2013Installed;
                case VSIDE.VS2012:
                    return IsVS2012Installed;
                default:
                    return false;
            }
        }

        #endregion

        #region Get Descriptor that should be used by the IDE
        public static string GetDescriptor(VSIDE selectedStudio)
        {
            // "_2010" is returned for any value not listed below.
            string descriptor = "_2010";
            switch (selectedStudio)
            {
                case VSIDE.VS2012:
                    descriptor = "_2012";
                    break;
                case VSIDE.VS2013:
                    descriptor = "_2013";
                    break;
              case VSIDE.VS2015:
                    descriptor = "_2015";
                    break;
                 case VSIDE.VS2017:
                    descriptor = "_2017";
                    break;
          }
            return descriptor;
        }
        #endregion

        #region IDE Paths
        /// <summary>
        /// Gets location of Microsoft Visual Studio 2017 install on this computer, if installed.
        /// </summary>
        public static string VS2017
        {
            get
            {
                return new XMLParser().XMLParses(0, tagName);
            }
        }
        /// <summary>
        /// Gets location of Microsoft Visual Studio 2015 install on this computer, if installed.
        /// </summary>
        public static string VS2015
        {
            get
            {
              return new XMLParser().XMLParses(1, tagName);
            }
        }
        /// <summary>
        /// Gets location of Microsoft Visual Studio 2013 install on this computer, if installed.
        /// </summary>
        public static string VS2013
        {
            get
            {
                return new XMLParser().XMLParses(2, tagName);
            }
        }
        /// <summary>
        /// Gets location of Microsoft Visual Studio 2012 install on this computer, if installed.
        /// </summary>
        public static string VS2012
        {
            get
            {

                return new XMLParser().XMLParses(3, tagName);
            }
        }
        #endregion

        #region IDE Status

        /// <summary>
        /// Gets a boolean value indicating if Microsoft Visual Studio 2017 is installed on this computer.
        /// </summary>
        public static bool IsVS2017Installed
        {
            get
            {
                // For 2017, both an empty string and "False" mean not installed.
                if (new XMLParser().XMLParses(0, tagName) == "" || new XMLParser().XMLParses(0, tagName) == "False")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft Visual Studio 2015 is installed on this computer.
        /// </summary>
        public static bool IsVS2015Installed
        {
            get
            {
              // For 2015, 2013 and 2012, only an empty string means not installed.
              if (new XMLParser().XMLParses(1, tagName) == "")
              {
                return false;
              }
              return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft Visual Studio 2013 is installed on this computer.
        /// </summary>
        public static bool IsVS2013Installed
        {
            get
            {

                if (new XMLParser().XMLParses(2, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft Visual Studio 2012 is installed on this computer.
        /// </summary>
        public static bool IsVS2012Installed
        {
            get
            {
                if (new XMLParser().XMLParses(3, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if any of Microsoft Visual Studio 2012, 2013, 2015 or 2017 is installed on this computer.
        /// </summary>
        public static bool IsIDEInstalled
        {
            get
            {
                // True if any of the four status checks reports installed.
                if (IsVS2017Installed || IsVS2015Installed ||  IsVS2013Installed || IsVS2012Installed)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region IDE Info
        /// <summary>
        /// Gets Installed VS2017 path. If not installed, returns Empty string Value.
        /// </summary>
        public static string GetVS2017IDEInstalledPath()
        {
            // Empty and "False" return empty. Any other value is returned as the path.
            if (new XMLParser().XMLParses(0, tagName) == "" || new XMLParser().XMLParses(0, tagName) == "False")
            {
                return "";
            }
            else
            {
                return new XMLParser().XMLParses(0, tagName);
            }
        }
        #endregion

    }
}
