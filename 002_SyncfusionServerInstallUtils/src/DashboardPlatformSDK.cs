/*
 * Reads Dashboard platform SDK install entries from the XML document that XMLParser supplies and
 * exposes them as nested Version objects. The static constructor records the executing assembly's
 * version string. It then builds Versions from every entry whose element name starts with tagName,
 * and picks CurrentVersion as the entry whose Version attribute equals that string. Both readers
 * share the static fields verionsInstalled, installPaths and key, so each entry read overwrites
 * them. GetCurrentTargetFrameworkVersion reads a different section and reassigns tagName.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace Syncfusion.ServerInstall.Utils
{
    /// <summary>
    /// Provides Dashboard platform SDK install information.
    /// </summary>
    public static class DashboardPlatformSDK
    {
        #region Variables
        private static string currentVersion;
        private static string verionsInstalled = null;
        private static string installPaths = null;
        /// <summary>
        /// Key slots filled by the loops below. Each entry gets a new array of this size and its
        /// index starts from 0.
        /// </summary>
        private static string[] key = new string[100];
        /// <summary>
        /// Inside this class the name Version binds to the nested class, not System.Version, so
        /// these fields hold nested Version objects.
        /// </summary>
        public static Version CurrentVersion = null;
        public static List<Version> Versions;
        private static string tagName = "DashboardPlatformSDK";
        private static string attribName = "Version";
        #endregion
        #region Initialize
        /// <summary>
        /// Field initializers have already run here, so tagName is still "DashboardPlatformSDK" and
        /// key has 100 slots when both readers run.
        /// </summary>
        static DashboardPlatformSDK()
        {
            currentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            Versions = GetAllVersions();
            CurrentVersion = GetCurrentVersion();
        }
        #endregion

        #region Get Framework version
        public static FrameworkVersion GetCurrentTargetFrameworkVersion()
        {
            // The new name stays in the shared tagName field and is not restored afterwards.
            tagName = "CurrentTargetFrameworkVersion";
          
            string info = new XMLParser().XMLParses(0, tagName);
            // Only exact texts are recognized. Blank or null gives None; "4.5.1", "4.5" and "4.0"
            // give Four; "3.5" gives ThreeFive. Any other text, such as "4.6", falls through to
            // Two.
            if (info == null || info.Trim() == string.Empty)
                return FrameworkVersion.None;
            else if (info == "4.5.1")
                return FrameworkVersion.Four;
            else if (info == "4.5")
                return FrameworkVersion.Four;
            else if (info == "4.0")
                return FrameworkVersion.Four;
            else if (info == "3.5")
                return FrameworkVersion.ThreeFive;
            return FrameworkVersion.Two;
        }

        #endregion

        #region Methods
        /// <summary>
        /// To get current Dashboard platform SDK version
        /// </summary>
        private static Version GetCurrentVersion()
        {
            int index = 0;
            XmlNodeReader reader;
            XmlDocument xd = new XmlDocument();
            // If the file cannot be loaded or no entry matches, this is returned. It holds no
            // version, path or keys.
            Version version = new Version(null, null, new string[key.Length]);
            xd = new XMLParser().GetXmlFileDocument();
            if (xd == null)
            {
                return version;
            }
            // The XPath matches DashboardPlatformSDKStudios elements at any depth. Every child
            // whose name starts with tagName is one entry, so a name like "DashboardPlatformSDK2"
            // also qualifies.
            XmlNodeList xnList = xd.SelectNodes("//DashboardPlatformSDKStudios");
            foreach (XmlNode xn in xnList)
            {
                foreach (XmlNode node in xn.ChildNodes)
                {
                    currentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    if ((node.Name).StartsWith(tagName))
                    {
                        reader = new XmlNodeReader(node);
                        // Read moves the reader onto the entry element itself, so GetAttribute
                        // returns its Version attribute, or null if the attribute is absent.
                        reader.Read();
                        verionsInstalled = reader.GetAttribute(attribName);
                        reader.Close();
                        if (verionsInstalled == currentVersion)
                        {
                            key = new string[key.Length];
                            index = 0;
                            foreach (XmlNode childnode in node.ChildNodes)
                            {
                                // Children that are not elements, such as comments, are skipped.
                                XmlElement element = childnode as XmlElement;
                                if (element == null)
                                    continue;
                                if (element.Name == "InstalledPath")
                                {
                                    // installPaths is not reset for each entry, so an entry
                                    // without InstalledPath keeps the path from the last entry
                                    // read.
                                    installPaths = element.InnerText;
                                }
                                if (element.Name == "Keys")
                                {
                                    foreach (XmlNode keyNode in childnode.ChildNodes)
                                    {
                                        element = keyNode as XmlElement;
                                        if (element == null)
                                            continue;
                                        // More than 100 keys in one entry cause an
                                        // IndexOutOfRangeException.
                                        key[index] = element.InnerText;
                                        // index counts only element children. For example, three
                                        // key elements fill slots 0 to 2, and slots 3 to 99 stay
                                        // null.
                                        index = index + 1;
                                    }
                                }
                            }
                            // The Version keeps this array itself, including its null tail. A
                            // later match allocates a new array before it writes.
                            version = new Version(verionsInstalled, installPaths, key);
                        }
                    }
                }
            }
            return version;
        }
        /// <summary>
        /// Get All the Installed Versions within this system
        /// </summary>
        private static List<Version> GetAllVersions()
        {
            int index = 0;
            XmlNodeReader reader;
            XmlDocument xd = new XmlDocument();
            List<Version> versionList = new List<Version>();
            xd = new XMLParser().GetXmlFileDocument();
            // With no document, an empty list is returned rather than null.
            if(xd == null)
            {
                return versionList;
            }
            XmlNodeList xnList = xd.SelectNodes("//DashboardPlatformSDKStudios");
            foreach (XmlNode xn in xnList)
            {
                foreach (XmlNode node in xn.ChildNodes)
                {
                    // Unlike GetCurrentVersion, this adds every matching entry in document order,
                    // whatever its Version attribute.
                    if ((node.Name).StartsWith(tagName))
                    {
                        reader = new XmlNodeReader(node);
                        reader.Read();
                        verionsInstalled = reader.GetAttribute(attribName);
                        reader.Close();
                        key = new string[key.Length];
                        index = 0;

                        foreach (XmlNode childnode in node.ChildNodes)
                        {
                            XmlElement element = childnode as XmlElement;
                            if (element == null)
                                continue;
                            if (element.Name == "InstalledPath")
                            {
                                installPaths = element.InnerText;
                            }
                            if (element.Name == "Keys")
                            {
                                foreach (XmlNode keyNode in childnode.ChildNodes)
                                {
                                    element = keyNode as XmlElement;
                                    if (element == null)
                                        continue;
                                    key[index] = element.InnerText;
                                    index = index + 1;
                                }
                            }
                        }
                        // Every Version added here gets its own key array.
                        versionList.Add(new Version(verionsInstalled, installPaths, key));
                    }
                }
            }
            return versionList;
        }
        #endregion
       

        #region Dashboard Platform SDK Variables
        /// <summary>
        /// Holds one install entry: its version text, install path and keys. The constructor stores
        /// the given array reference, which replaces the 10-slot default.
        /// </summary>
        public class Version
        {
            private string versionNumber;

            public string VersionNumber
            {
                get { return versionNumber; }
                set { versionNumber = value; }
            }
            private string studioPath;

            public string StudioPath
            {
                get { return studioPath; }
                set { studioPath = value; }
            }
            private string samplesPath;

            public string[] Key
            {
                get { return keys; }
                set { keys = value; }
            }
            private string[] keys = new string[10];
          
            public Version(string version, string installPath, string[] key)
            {
                this.VersionNumber = version;
                this.StudioPath = installPath;
                this.Key = key;
            }

            
        }
        #endregion

    }
}
