/*
 * Reads an XML file, found by walking up parent directories from the working directory, into a
 * list of versioned entries and the entry whose version matches the executing assembly. The static
 * constructor runs GetAllVersions and then GetCurrentVersion. Both reuse the same static scratch
 * fields, so the second starts from the values the first left behind. XMLParser finds and loads
 * the file, using a static depth counter shared by all instances, and shows a message box and
 * yields null when no folder is found. The enums give numeric codes for IDE, IIS, framework,
 * service pack and MVC versions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace Syncfusion.ServerInstall.Utils
{
    public static class DashboardServer
    {


        /// <summary>
        /// Holds one entry's version attribute, installed path and key texts; the constructor
        /// replaces the 10-slot default array with the array passed in, so Key has the caller's
        /// length, which is 100 for entries built here.
        /// </summary>
        public class Version
        {
            private string versionNumber;
            private string studioPath;
            private string[] keys = new string[10];
            private string samplesPath;


            public string VersionNumber
            {
                get { return versionNumber; }
                set { versionNumber = value; }
            }

            public string StudioPath
            {
                get { return studioPath; }
                set { studioPath = value; }
            }
            public string[] Key
            {
                get { return keys; }
                set { keys = value; }
            }

            public Version(string version, string installPath, string[] key)
            {
                VersionNumber = version;
                StudioPath = installPath;
                Key = key;
            }

        }
        /// <summary>
        /// Scratch fields written while each entry is parsed; they persist between GetAllVersions
        /// and GetCurrentVersion, so CurrentVersion falls back to the last entry read when no
        /// entry's version matches.
        /// </summary>
        private static string currentVersion;
        private static string verionsInstalled;
        private static string installPaths = null;
        /// <summary>
        /// An array of 100 slots, replaced by a fresh array for each Version read here, so entries
        /// do not share keys; more than 100 keys in one entry throws IndexOutOfRangeException.
        /// </summary>
        private static string[] key = new string[100];
        public static Version CurrentVersion = null;
        public static List<Version> Versions;
        /// <summary>
        /// Prefix that entry element names must start with; GetCurrentTargetFrameworkVersion
        /// overwrites it.
        /// </summary>
        private static string tagName = "DashboardServer";
        private static string attribName = "Version";
        /// <summary>
        /// Runs once, before any static member is first used; GetAllVersions goes first because
        /// GetCurrentVersion builds its fallback from the fields it leaves. With no file, Versions
        /// is empty and CurrentVersion has a null version and path.
        /// </summary>
        static DashboardServer()
        {
            string dashboardVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            Versions = GetAllVersions();
            CurrentVersion = GetCurrentVersion();
        }
        /// <summary>
        /// Maps the first child's text of the first CurrentTargetFrameworkVersion element: blank
        /// text or a missing file gives None, 4.0, 4.5 and 4.5.1 all give Four, 3.5 gives
        /// ThreeFive, and any other text, e.g. 4.6, falls through to Two.
        /// </summary>
        public static FrameworkVersion GetCurrentTargetFrameworkVersion()
        {
            // Changing the shared tagName leaves the version readers unaffected, since they ran
            // inside the static constructor before this body executes.
            tagName = "CurrentTargetFrameworkVersion";
            string CurrentTargetFramework = new XMLParser().XMLParses(0, tagName);

            if (CurrentTargetFramework == null || CurrentTargetFramework.Trim() == String.Empty)
            {
                return FrameworkVersion.None;
            }
            else if (CurrentTargetFramework == "4.5.1")
            {
                return FrameworkVersion.Four;
            }
            else if (CurrentTargetFramework == "4.5")
            {
                return FrameworkVersion.Four;
            }
            else if (CurrentTargetFramework == "4.0")
            {
                return FrameworkVersion.Four;
            }
            else if(CurrentTargetFramework=="3.5")
            {
                return FrameworkVersion.ThreeFive;
            }
            else
            {
                return FrameworkVersion.Two;
            }

        }
        /// <summary>
        /// Returns the last entry whose Version attribute equals the executing assembly's four-part
        /// version string; the comparison is exact, so 1.0 does not match 1.0.0.0.
        /// </summary>
        private static Version GetCurrentVersion()
        {
            int i = 0;
            XmlNodeReader xmlnodereader;
            XmlDocument doc = new XmlDocument();
            Version currentVersion = new Version(verionsInstalled, installPaths, key);
            doc = new XMLParser().GetXmlFileDocument();
            if (doc == null)
            {
                return currentVersion;
            }
            string executingAssemblyVersion;
            // Every DashboardServerStudios element anywhere in the document is scanned, and any
            // child whose name merely begins with tagName counts as an entry.
            foreach (XmlNode node in doc.SelectNodes("//DashboardServerStudios"))
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    executingAssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    if (childNode.Name.StartsWith(tagName))
                    {
                        xmlnodereader = new XmlNodeReader(childNode);
                        // Read positions the reader on the entry element itself, so GetAttribute
                        // returns its Version attribute, or null if it is absent.
                        xmlnodereader.Read();
                        verionsInstalled = xmlnodereader.GetAttribute(attribName);
                        xmlnodereader.Close();
                        if (verionsInstalled == executingAssemblyVersion)
                        {
                            key = new string[key.Length];
                            // i restarts so keys fill from slot 0; unused slots stay null, e.g.
                            // three keys fill slots 0 to 2 and leave 3 to 99 null.
                            i = 0;
                            foreach (XmlNode child in childNode.ChildNodes)
                            {
                                // Each child of an entry, and each child of Keys, is cast to
                                // XmlElement, so a comment or text node inside an entry throws
                                // InvalidCastException.
                                XmlElement element = (XmlElement)child;
                                if (element.Name == "InstalledPath")
                                {
                                    installPaths = element.InnerText;
                                }
                                if (element.Name == "Keys")
                                {
                                    foreach (XmlNode child2 in child.ChildNodes)
                                    {
                                        element = (XmlElement)child2;
                                        key[i] = element.InnerText;
                                        i++;
                                    }
                                }
                            }
                            currentVersion = new Version(verionsInstalled, installPaths, key);
                        }
                    }
                }
            }
            return currentVersion;
        }
        /// <summary>
        /// Builds one Version per entry in document order, whatever its version attribute; with no
        /// document it returns an empty list.
        /// </summary>
        private static List<Version> GetAllVersions()
        {
            int i = 0;
            XmlNodeReader xmlnodereader;
            XmlDocument doc = new XmlDocument();
            List<Version> Versions = new List<Version>();
            doc = new XMLParser().GetXmlFileDocument();
            if (doc == null)
            {
                return Versions;
            }
            foreach (XmlNode node in doc.SelectNodes("//DashboardServerStudios"))
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.Name.StartsWith(tagName))
                    {
                        xmlnodereader = new XmlNodeReader(childNode);
                        xmlnodereader.Read();
                        verionsInstalled = xmlnodereader.GetAttribute(attribName);
                        xmlnodereader.Close();
                        key = new string[key.Length];
                        i = 0;
                        // installPaths is not cleared per entry, so an entry without InstalledPath
                        // reports the path of the entry read before it.
                        foreach (XmlNode child in childNode.ChildNodes)
                        {
                            XmlElement element = (XmlElement)child;
                            if (element.Name == "InstalledPath")
                            {
                                installPaths = element.InnerText;
                            }
                            if (element.Name == "Keys")
                            {
                                foreach (XmlNode child2 in child.ChildNodes)
                                {
                                    element = (XmlElement)child2;
                                    key[i] = element.InnerText;
                                    i++;
                                }
                            }
                        }
                        Versions.Add(new Version(verionsInstalled, installPaths, key));
                    }
                }
            }
            return Versions;
        }
    }
    /// <summary>
    /// Locates and loads the XML file; folderPath, sampleStatus and di belong to each instance,
    /// while Level is static and shared by every instance's recursive searches.
    /// </summary>
    class XMLParser
    {
        private string filePath;
        public string folderPath;
        private bool StatusFilePath = false;
        private const int MaxLevel = 12;
        private static int Level = 0;
        private bool sampleStatus = false;
        private DirectoryInfo di;

        /// <summary>
        /// Returns the text of child nodeLevel of the first element named tagname; without such an
        /// element, or with too few children, the null result is dereferenced and
        /// NullReferenceException is thrown.
        /// </summary>
        public string XMLParses(int nodeLevel, string tagname)
        {
            XmlDocument doc = GetXmlFileDocument();
            if (doc == null)
            {
                MessageBox.Show("File is not found");
                return "";
            }
            return doc.GetElementsByTagName(tagname)[0].ChildNodes[nodeLevel].InnerText;
        }
        /// <summary>
        /// Picks the search and relative path by InstallInfo.ConfigFileLocation, then treats a
        /// result equal to the working directory as not found, because the finders return that
        /// directory on failure.
        /// </summary>
        public XmlDocument GetXmlFileDocument()
        {
            if (InstallInfo.ConfigFileLocation == ConfigFileLocation.InstalledPath)
            {
                di = FindUtilitiesFolder(new DirectoryInfo(Directory.GetCurrentDirectory()));
                if(!sampleStatus)
                { 
                    // The file is expected at Utilities\InstallInfoGenerator\InstallInfo.xml under
                    // the found folder.
                    filePath = folderPath + @"\InstallInfoGenerator\InstallInfo.xml";
                }
                else
                {
                    filePath = folderPath + @"\InstallInfo.xml";
                }
            }
            else
            {
                di = FindConfigFolder(new DirectoryInfo(Directory.GetCurrentDirectory()));
                filePath = folderPath + @"\InstallInfo.xml";
            }
            if (di.FullName.Equals(Directory.GetCurrentDirectory()))
            {
                MessageBox.Show("Configuration file is not found. Please make sure that this file is available in the [Syncfusion Installed Path]\\Utilities\\InstallInfoGenerator path.");
                return null;
            }
           
            XmlDocument xmlDoc = new XmlDocument();
            // Load throws if the path does not exist, e.g. when a Utilities folder is found but
            // has no InstallInfoGenerator subfolder.
            xmlDoc.Load(filePath);
            return xmlDoc;
        }
        /// <summary>
        /// Checks root for a Utilities subfolder, then recurses into its parent and stores a hit in
        /// folderPath; recursive return values are ignored, and the outermost call reads folderPath
        /// instead. Level counts calls, so at most 12 directories are checked, the start and 11
        /// ancestors, before the 13th call resets Level and gives up.
        /// </summary>
        public DirectoryInfo FindUtilitiesFolder(DirectoryInfo root)
        {
            Level++;
            if (Level > MaxLevel)
            {
                Level = 0;
                return new DirectoryInfo(Directory.GetCurrentDirectory());
            }
            // A plain name returns exact-name matches, case-insensitive on Windows; the lowercase
            // check accepts utilities in any letter case.
            DirectoryInfo[] dir = root.GetDirectories("Utilities");
            if (dir != null && dir.Length != 0)
            {
                for (int i = 0; i < dir.Length; i++)
                {
                    if (dir[i].Name.ToLower().Equals("utilities"))
                    {
                        folderPath = dir[i].FullName.ToString();                       
                        Level = 0;
                    }
                }
            }
            else if (root.Parent != null)
            {
               FindUtilitiesFolder(root.Parent);
            }
            else
            {
                Level = 0;
            }
            // sampleStatus turns true only when the whole walk found no Utilities folder, and the
            // working directory is returned in that case.
            if (folderPath == null)
            {
                sampleStatus = true;
            }
            return new DirectoryInfo(folderPath ?? Directory.GetCurrentDirectory());
        }
        /// <summary>
        /// Same depth-limited upward walk as FindUtilitiesFolder, sharing the Level counter, but
        /// looking for a Config folder that holds InstallInfo.xml directly.
        /// </summary>
        public DirectoryInfo FindConfigFolder(DirectoryInfo root)
        {
            Level++;
            if (Level > MaxLevel)
            {
                Level = 0;
                return new DirectoryInfo(Directory.GetCurrentDirectory());
            }
            DirectoryInfo[] dir = root.GetDirectories("Config");
            if (dir != null && dir.Length != 0)
            {
                for (int i = 0; i < dir.Length; i++)
                {
                    if (dir[i].Name.ToLower().Equals("config"))
                    {
                        folderPath = dir[i].FullName.ToString();
                        Level = 0;
                    }
                }
            }
            else
            {
                FindConfigFolder(root.Parent);
            }
            return new DirectoryInfo(folderPath);
        }

    }
    /// <summary>
    /// None and VS2012 both equal 0 and compare equal; VS2013 through VS2017 take 1 to 3.
    /// </summary>
    public enum VSIDE
    {
        VS2012 = 0,
        VS2013,
        VS2015,
        VS2017,
        None = 0,
    }
    /// <summary>
    /// Values spell version digits, e.g. 7.5 as 75, so numeric order is not release order:
    /// SevenFive (75) is greater than Ten (10).
    /// </summary>
    public enum IISExVersion
    {
        Seven = 7,
        SevenFive = 75,
        Eight = 8,
        Ten = 10,
        None = 0,
    }
    public enum IISVersion
    {
        FiveOne = 51,
        Six = 6,
        Seven = 7,
        SevenFive = 75,
        Eight = 8,
        None = 0,
    }
    /// <summary>
    /// Numeric order differs from release order: Two (2) &lt; Four (4) &lt; ThreeFive (35) &lt;
    /// FourFive (45).
    /// </summary>
    public enum FrameworkVersion
    {
        One = 1,
        OneOne = 11,
        Two = 2,
        ThreeFive = 35,
        Four = 4,
        FourFive = 45,
        FourFiveOne = 451,
        FourSix = 46,
        None = 0,
    }

    /// <summary>
    /// Codes join the version digits and the pack number, e.g. 352 for ThreeSP2.
    /// </summary>
    public enum FrameworkServicePackVersion
    {
        TwoSP1 = 201,
        TwoSP2 = 202,
        TwoSP3 = 203,
        ThreeSP1 = 351,
        ThreeSP2 = 352,
        None = 0,
    }

    public enum MVCVersion
    {
        Five = 5,
        Four = 4,
        Three = 3,
        One = 1,
        Two = 2,
        None = 0,
    }

    /// <summary>
    /// Its only member has value 0, which is also the default of an unassigned field of this type.
    /// </summary>
    public enum ConfigFileLocation
    {
        InstalledPath = 0,
    }

    /// <summary>
    /// IIS implicitly takes the value 1.
    /// </summary>
    public enum StartupMode
    {
        FileSystem = 0,
        IIS,
    }
}
