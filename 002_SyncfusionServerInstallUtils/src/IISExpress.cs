using System;

namespace Syncfusion.ServerInstall.Utils
{
    /// <summary>
    /// Provides Microsoft Internet Information Service Express install information.
    /// </summary>
    public static class IISExpress
    {
        #region Variables
        /// <summary>
        /// Uses the same "IIS" section as the IIS class. Express versions sit in entries 5 to 8.
        /// </summary>
        private static string tagName = "IIS";
        #endregion

        #region IIS Versions

        /// <summary>
        /// Gets the highest version of Microsoft Internet Information Services Express installed on this computer, if installed.
        /// </summary>
        /// <returns>IISVersion Enum value</returns>
        public static IISExVersion GetHighestVersionOfIISExInstalled()
        {
            // Checked from newest (10) to oldest (7.0). None when all four entries are empty.
            if (IsIISEx10Installed)
            {
                return IISExVersion.Ten;
            }
            if (IsIISEx80Installed)
            {
                return IISExVersion.Eight;
            }
            else if (IsIISEx75Installed)
            {
                return IISExVersion.SevenFive;
            }
            else if (IsIISEx70Installed)
            {
                return IISExVersion.Seven;
            }
            return IISExVersion.None;
        }

        /// <summary>
        /// Gets the minimum version of Microsoft Internet Information Services Express installed on this computer, if installed.
        /// </summary>
        /// <returns>IISVersion Enum value</returns>
        public static IISExVersion GetMinimumVersionOfIISExInstalled()
        {
            // Checked from oldest (7.0) to newest (10), so the first non-empty entry gives the
            // lowest version.
            if (IsIISEx70Installed)
            {
                return IISExVersion.Seven;
            }
            else if (IsIISEx75Installed)
            {
                return IISExVersion.SevenFive;
            }
            else if (IsIISEx80Installed)
            {
                return IISExVersion.Eight;
            }
            else if(IsIISEx10Installed)
            {
                return IISExVersion.Ten;
            }
            return IISExVersion.None;
        }
        #endregion

        #region IIS Express Install Directory

        /// <summary>
        /// Gets the installation path of highest version of Internet Information Service Express instlled on this computer, if installed.
        /// </summary>
        /// <returns>string</returns>
        public static string GetHighestVersionOfIISExInstalledPath()
        {
            // A None result maps to an empty path.
            return GetIISExPath(GetHighestVersionOfIISExInstalled());
        }

        /// <summary>
        /// Gets the installation path of minimum version of Internet Information Service Express instlled on this computer, if installed.
        /// </summary>
        /// <returns>string</returns>
        public static string GetMinimumVersionOfIISExInstalledPath()
        {
            return GetIISExPath(GetMinimumVersionOfIISExInstalled());
        }

        /// <summary>
        /// Gets the installation path of specific version of Internet Information Service instlled on this computer, if installed.
        /// </summary>
        /// <param name="version">IISVersion Enum value</param>
        /// <returns>string</returns>
        public static string GetIISExPath(IISExVersion version)
        {
            switch (version)
            {
                case IISExVersion.Ten:
                    return IISEx10;
                case IISExVersion.Eight:
                    return IISEx80;
                case IISExVersion.SevenFive:
                    return IISEx75;
                case IISExVersion.Seven:
                    return IISEx70;
                // None and any unlisted value give an empty string.
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region IIS Express Paths
        /// <summary>
        /// Gets location of Internet Information Services Express 10.0 install on this computer, if installed.
        /// </summary>
        public static string IISEx10
        {
            get
            {
                // Entries 5, 6, 7 and 8 hold Express 10, 8.0, 7.5 and 7.0 in that order.
                return new XMLParser().XMLParses(5, tagName);
            }
        }
        /// <summary>
        /// Gets location of Internet Information Services Express 8.0 install on this computer, if installed.
        /// </summary>
        public static string IISEx80
        {
            get
            {
                return new XMLParser().XMLParses(6, tagName);
            }
        }
        /// <summary>
        /// Gets location of Internet Information Services Express 7.5 install on this computer, if installed.
        /// </summary>
        public static string IISEx75
        {
            get
            {

                return new XMLParser().XMLParses(7, tagName);
            }
        }
        /// <summary>
        /// Gets location of Internet Information Services Express 7.0 install on this computer, if installed.
        /// </summary>
        public static string IISEx70
        {
            get
            {

                return new XMLParser().XMLParses(8, tagName);
            }
        }
        #endregion

        #region IIS Express Install Status
        /// <summary>
        /// Gets a boolean value indicating if Microsoft Internet Information Services Express 10.0 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsIISEx10Installed
        {
            get
            {

                // Only an empty string counts as not installed, and the same applies to the three
                // checks below.
                if (new XMLParser().XMLParses(5, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets a boolean value indicating if Microsoft Internet Information Services Express 8.0 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsIISEx80Installed
        {
            get
            {

                if (new XMLParser().XMLParses(6, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft Internet Information Services Express 7.5 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsIISEx75Installed
        {
            get
            {

                if (new XMLParser().XMLParses(7, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft Internet Information Services Express 7.0 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsIISEx70Installed
        {
            get
            {

                if (new XMLParser().XMLParses(8, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if any supported version of Internet Information Services Express is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsIISExInstalled
        {
            get
            {
                // True if any of entries 5 to 8 is non-empty.
                if (IsIISEx70Installed  || IsIISEx75Installed ||  IsIISEx80Installed || IsIISEx10Installed)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion
    }
}
