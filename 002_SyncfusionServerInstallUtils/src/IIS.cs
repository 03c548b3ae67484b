using System;

namespace Syncfusion.ServerInstall.Utils
{
    /// <summary>
    /// Provides Microsoft Internet Information Service install information.
    /// </summary>
    public static class IIS
    {
        #region Variables
        /// <summary>
        /// "IIS" section layout: 0-4 are the IIS 8.0, 7.5, 7.0, 6.0 and 5.1 values, and 5-8 are IIS
        /// Express. 9 is the Express port, 10 the site name, 11 the port, 12 the domain name, 13 and 14 as read below.
        /// </summary>
        private static string tagName = "IIS";
        #endregion

        #region IIS Versions

        /// <summary>
        /// Gets the highest version of Microsoft Internet Information Services installed on this computer, if installed.
        /// </summary>
        /// <returns>IISVersion Enum value</returns>
        public static IISVersion GetHighestVersionOfIISInstalled()
        {
            // Checked from newest to oldest, so the first non-empty entry gives the highest
            // version.
            if (IsIIS80Installed)
            {
                return IISVersion.Eight;
            }
            else if (IsIIS75Installed)
            {
                return IISVersion.SevenFive;
            }
            else if (IsIIS70Installed)
            {
                return IISVersion.Seven;
            }
            else if (IsIIS60Installed)
            {
                return IISVersion.Six;
            }
            else if (IsIIS51Installed)
            {
                return IISVersion.FiveOne;
            }
            // None when all five entries are empty.
            return IISVersion.None;
        }

        /// <summary>
        /// Gets the minimum version of Microsoft Internet Information Services installed on this computer, if installed.
        /// </summary>
        /// <returns>IISVersion Enum value</returns>
        public static IISVersion GetMinimumVersionOfIISInstalled()
        {
            // Checked from oldest to newest, so the first non-empty entry gives the lowest
            // version.
            if (IsIIS51Installed)
            {
                return IISVersion.FiveOne;
            }
            else if (IsIIS60Installed)
            {
                return IISVersion.Six;
            }
            else if (IsIIS70Installed)
            {
                return IISVersion.Seven;
            }
            else if (IsIIS75Installed )
            {
                return IISVersion.SevenFive;
            }
            else if (IsIIS80Installed)
            {
                return IISVersion.Eight;
            }
            return IISVersion.None;

        }
        #endregion

        #region IIS Install Directory

        /// <summary>
        /// Gets the installation path of highest version of Internet Information Service instlled on this computer, if installed.
        /// </summary>
        /// <returns>string</returns>
        public static string GetHighestVersionOfIISInstalledPath()
        {
            // A None result maps to an empty path through the default case of GetIISPath.
            return GetIISPath(GetHighestVersionOfIISInstalled());
        }

        /// <summary>
        /// Gets the installation path of minimum version of Internet Information Service instlled on this computer, if installed.
        /// </summary>
        /// <returns>string</returns>
        public static string GetMinimumVersionOfIISInstalledPath()
        {
            return GetIISPath(GetMinimumVersionOfIISInstalled());
        }


        /// <summary>
        /// Gets the installation path of specific version of Internet Information Service instlled on this computer, if installed.
        /// </summary>
        /// <param name="version">IISVersion Enum value</param>
        /// <returns>string</returns>
        public static string GetIISPath(IISVersion version)
        {
            switch (version)
            {
                case IISVersion.Eight:
                    return IIS80;
                case IISVersion.SevenFive:
                    return IIS75;
                case IISVersion.Seven:
                    return IIS70;
                case IISVersion.Six:
                    return IIS60;
                case IISVersion.FiveOne:
                    return IIS51;
                // None and any unlisted value give an empty string.
                default:
                    return string.Empty;
            }
            
        }

        /// <summary>
        /// Gets the Port Number for SDKSampleBrowser in IIS
        /// </summary>
        /// <returns>string</returns>
        public static string GetIISExPortNo()
        {
            // Reads entry 9, the same value as IISExPortNo.
            return IISExPortNo;
        }

        /// <summary>
        /// Gets the Port Number for SDKSampleBrowser in IIS 
        /// </summary>
        /// <returns>string</returns>
        public static string GetIISPortNo()
        {
            // Reads entry 11.
            return IISPortNo;
        }

        /// <summary>
        /// Gets the Site Name for SDKSampleBrowser in IIS
        /// </summary>
        /// <returns>string</returns>
        public static string GetIISSiteName()
        {
            // Reads entry 10.
            return IISSiteName;
        }

        /// <summary>
        /// Gets the UnifiedSDKSampleBrowser IIS Express Port Number
        /// </summary>
        public static string SDKSampleBrowserIISExPortNo
        {
            get
            {
                // Entry 14 of the "IIS" section.
                return new XMLParser().XMLParses(14, tagName);
            }
        }
        
        /// <summary>
        /// Gets the UnifiedSDKSampleBrowser Port Number
        /// </summary>
        public static string SDKSampleBrowserIISPortNo
        {
            get
            {
                // Entry 13 of the "IIS" section.
                return new XMLParser().XMLParses(13, tagName);
            }
        }
        #endregion

        #region IIS Paths
        /// <summary>
        /// Gets location of Internet Information Services 8.0 install on this computer, if installed.
        /// </summary>
        public static string IIS80
        {
            get
            {
                return new XMLParser().XMLParses(0, tagName);
            }
        }
        /// <summary>
        /// Gets location of Internet Information Services 7.5 install on this computer, if installed.
        /// </summary>
        public static string IIS75
        {
            get
            {
                return new XMLParser().XMLParses(1, tagName);
            }
        }
        /// <summary>
        /// Gets location of Internet Information Services 7.0 install on this computer, if installed.
        /// </summary>
        public static string IIS70
        {
            get
            {

                return new XMLParser().XMLParses(2,tagName);
            }
        }
        /// <summary>
        /// Gets location of Internet Information Services 6.0 install on this computer, if installed.
        /// </summary>
        public static string IIS60
        {
            get
            {

                return new XMLParser().XMLParses(3, tagName);
            }
        }
        /// <summary>
        /// Gets location of Internet Information Services 5.1 install on this computer, if installed.
        /// </summary>
        public static string IIS51
        {
            get
            {

                return new XMLParser().XMLParses(4, tagName);
            }
        }

        /// <summary>
        /// Gets location of IIS Express Port Number install on this computer, if installed.
        /// </summary>
        public static string IISExPortNo
        {
            get
            {

                return new XMLParser().XMLParses(9, tagName);
            }
        }

        /// <summary>
        /// Gets location of Domain Name on this computer, if installed.
        /// </summary>
        public static string DomainName
        {
            get
            {

                // Entry 12 of the "IIS" section.
                return new XMLParser().XMLParses(12, tagName);
            }
        }

        /// <summary>
        /// Gets location of IIS Port Number install on this computer, if installed.
        /// </summary>
        public static string IISPortNo
        {
            get
            {

                return new XMLParser().XMLParses(11, tagName);
            }
        }

        /// <summary>
        /// Gets location of IIS Site Name install on this computer, if installed.
        /// </summary>
        public static string IISSiteName
        {
            get
            {

                return new XMLParser().XMLParses(10, tagName);
            }
        }
        #endregion

        #region IIS Install Status
        /// <summary>
        /// Gets a boolean value indicating if Microsoft Internet Information Services 8.0 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsIIS80Installed
        {
            get
            {

                // Each status property reads the same entry as its path property. Only an empty
                // string counts as not installed.
                if (new XMLParser().XMLParses(0, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft Internet Information Services 7.5 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsIIS75Installed
        {
            get
            {

                if (new XMLParser().XMLParses(1, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Microsoft Internet Information Services 7.0 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsIIS70Installed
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
        /// Gets a boolean value indicating if Microsoft Internet Information Services 6.0 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsIIS60Installed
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
        /// Gets a boolean value indicating if Microsoft Internet Information Services 5.1 is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsIIS51Installed
        {
            get
            {

                if (new XMLParser().XMLParses(4, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if any supported version of Internet Information Services is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsIISInstalled
        {
            get
            {
                // True if any of the five entries is non-empty.
                if (IsIIS51Installed || IsIIS60Installed || IsIIS70Installed || IsIIS75Installed || IsIIS80Installed)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion
    }
}
