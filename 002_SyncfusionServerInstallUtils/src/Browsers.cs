using System;

namespace Syncfusion.ServerInstall.Utils
{
    /// <summary>
    /// Provides supported browsers install information.
    /// </summary>
    public static class Browsers
    {
        #region Variables
        /// <summary>
        /// Entries 0 to 3 of the "Browsers" section hold the Internet Explorer, Firefox, Opera and
        /// Safari locations, in that order.
        /// </summary>
        private static string tagName = "Browsers";
        #endregion

        #region Browsers Paths
        /// <summary>
        /// Gets location of Internet Explorer install on this computer, if installed.
        /// </summary>
        public static string InternetExplorer
        {
            get
            {
                // Returns the stored location as it is. An empty string means the browser is not
                // recorded.
                return new XMLParser().XMLParses(0, tagName);
            }
        }
        /// <summary>
        /// Gets location of Mozilla Firefox install on this computer, if installed.
        /// </summary>
        public static string Firefox
        {
            get
            {

                return new XMLParser().XMLParses(1,tagName);
            }
        }
        /// <summary>
        /// Gets location of Opera install on this computer, if installed.
        /// </summary>
        public static string Opera
        {
            get
            {

                return new XMLParser().XMLParses(2, tagName);
            }
        }
        /// <summary>
        /// Gets location of Safari install on this computer, if installed.
        /// </summary>
        public static string Safari
        {
            get
            {

                return new XMLParser().XMLParses(3, tagName);
            }
        }
        #endregion

        #region Browsers install status
        /// <summary>
        /// Gets a boolean value indicating if Internet Expolorer is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static  bool IsInternetExplorerInsatlled
        {
            get
            {

                // Each status property reads the same entry as the matching path property. Only an
                // empty string counts as not installed.
                if (new XMLParser().XMLParses(0, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Mozilla Firefox is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsFirefoxInsatlled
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
        /// Gets a boolean value indicating if Opera is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsOperaInsatlled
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
        /// Gets a boolean value indicating if Safari is installed on this computer.
        /// </summary>
        /// <returns>Boolean.</returns>
        public static bool IsSafariInsatlled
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

        #endregion
    }
}
