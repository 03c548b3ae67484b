using System;
using Microsoft.Win32;

namespace Syncfusion.ServerInstall.Utils
{
    /// <summary>
    /// Provides the computer OS install information.
    /// </summary>
    public static class OS
    {
        #region Variable
        /// <summary>
        /// Entries 0 to 3 of the "OS" section hold the name, service pack, version and
        /// architecture.
        /// </summary>
        private static string tagName = "OS";
        #endregion
        #region Properties
        /// <summary>
        /// Gets Operating System Name. e.g. Microsoft Windows Vista Ultimate (default)
        /// </summary>
        public static string Name
        {
            get
            {
                return new XMLParser().XMLParses(0, tagName);
            }
        }
        /// <summary>
        /// Gets Operating System Service Pack if the Computer has Service Pack installed. e.g. 1
        /// </summary>
        public static string ServicePack
        {
            get
            {
                // Returned as stored. An empty string means no service pack is recorded.
                return new XMLParser().XMLParses(1, tagName);
            }
        }
        /// <summary>
        /// Gets Operating System Version, e.g. Version 6.x
        /// </summary>
        public static string Version
        {
            get
            {
                return new XMLParser().XMLParses(2, tagName);
            }
        }
        /// <summary>
        /// Gets OS Archietecture Information. x86 for 32 bit OS, x64 for 64 bit OS
        /// </summary>
        public static string Architecture
        {
            get
            {
                // Expected values are "x86" or "x64". The text is returned unchecked.
                return new XMLParser().XMLParses(3, tagName);
            }
        }
        /// <summary>
        /// Gets a boolean value indicating if Service Pack for the OS is installed
        /// </summary>
        public static bool IsServicePackInstalled
        {
            get
            {
                // Reads the same entry as ServicePack. Only an empty string means no service pack.
                if (new XMLParser().XMLParses(1, tagName) == "")
                {
                    return false;
                }
                return true;
            }
        }
        #endregion
    }
}
