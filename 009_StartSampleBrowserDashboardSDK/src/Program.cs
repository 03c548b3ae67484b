/*
 * Hosts a dashboard SDK sample browser on the local machine and opens it. Main checks for ASP.NET
 * MVC, then Visual Studio through the registry, then full IIS or IIS Express. With IIS, it
 * rebuilds the site and pool through IISConfig unless a started site of the same name already
 * listens on the chosen port. With IIS Express, it starts iisexpress.exe on the sample folder. In
 * both cases the port is written back into InstallInfo.xml and, unless the configure argument was
 * given, a browser is opened; missing prerequisites go to a message box or, in configure mode, to
 * the log.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using Microsoft.Web.Administration;
using Microsoft.Win32;
using System.Threading;
using System.Xml;
using System.Configuration;
using Syncfusion.ServerInstall.Utils;

namespace StartSampleBrowserDashboardSDK
{
    class Program
    {
        static string currentVersion = string.Empty;
        public static string samplesPath = string.Empty;
        /// <summary>
        /// Read from app settings when the class initialises; it prefixes the sample folder, the
        /// site and pool name, and the user messages. A missing setting is null, which string
        /// concatenation treats as empty.
        /// </summary>
        public static string organization = System.Configuration.ConfigurationManager.AppSettings["Organization"];
        static void Main(string[] args)
        {
            try
            {
                bool flag = false;
                bool isVSInstalled = false;

                // Exactly one argument with this exact spelling selects configure mode (flag
                // false): the site is set up, no browser or message box is shown, and problems go
                // to the log instead. Any other arguments, or none, give interactive mode.
                if (args.Length == 1 && args[0].Equals("ConfiugreSampleBrowser"))
                {
                    flag = false;
                }

                else
                {
                    flag = true;
                }

                // Each run starts with a fresh log; later failures append to it or create it.
                DeleteLogFile();
                currentVersion = Syncfusion.ServerInstall.Utils.DashboardPlatformSDK.CurrentVersion.VersionNumber;
                samplesPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), organization + "\\" + "Dashboard Platform SDK" + "\\" + "SampleBrowser");
                string IisexpressPath = Path.Combine(Environment.GetEnvironmentVariable("PROGRAMFILES"), "IIS Express\\iisexpress.exe");
                string webServerPortno = string.Empty;
                string vsInstalledPath = string.Empty;
                string vs2013InstalledPath = string.Empty;
                string vs2015InstalledPath = string.Empty;
                string vs2017InstalledPath = string.Empty;
                // This one name is used for both the IIS site and its application pool.
                string SiteName = organization + "DashboardSDKSampleBrowser";
                // Registry versions 11.0, 12.0, 14.0 and 15.0 are probed; any one non-empty result
                // counts as Visual Studio being installed.
                vsInstalledPath = VSInstalledPath("11.0");
                vs2013InstalledPath = VSInstalledPath("12.0");
                vs2015InstalledPath = VSInstalledPath("14.0");
                vs2017InstalledPath = VSInstalledPath("15.0");
                if (string.IsNullOrEmpty(vsInstalledPath) && string.IsNullOrEmpty(vs2015InstalledPath) && string.IsNullOrEmpty(vs2013InstalledPath) && string.IsNullOrEmpty(vs2017InstalledPath))
                    isVSInstalled = false;
                else
                    isVSInstalled = true;
                // The checks nest: MVC first, then Visual Studio, then a web server. The first
                // check that fails decides which message is shown or logged.
                if (ASPMVC.IsMVC4Installed || ASPMVC.IsMVC5Installed || ASPMVC.IsVS2017MVCInstalled)
                {
                    if (isVSInstalled)
                    {
                        if (isIISInstalled())
                        {
                            IISConfig iisConfig = new IISConfig();
                            // Reuses a configured port if one is returned and otherwise picks a
                            // random one. Random.Next excludes its upper bound, so the range is
                            // 1001 to 19999.
                            webServerPortno = IIS.SDKSampleBrowserIISPortNo;
                            if (string.IsNullOrEmpty(webServerPortno))
                                webServerPortno = string.Format("{0}", new Random().Next(1001, 20000));
                            // The old site and pool are removed and recreated unless a started
                            // site of this name is already bound to this port. A site that is
                            // stopped, or bound to another port, is rebuilt on the new port.
                            // Removal comes first so that the add does not meet an existing name.
                            if (!CheckRunningSite(SiteName, webServerPortno))
                            {
                                iisConfig.RemoveIISConfig(SiteName);
                                iisConfig.CreateWebsiteInIIS(webServerPortno, samplesPath, SiteName);
                                iisConfig.ConfigIIS(samplesPath, SiteName);
                            }
                            // Runs even when the site was already running, so this run's port is
                            // recorded either way.
                            UpdatePortNoInInstallInfo("IIS", webServerPortno);
                            // The URL is passed in quotes to explorer.exe, which hands it to the
                            // default browser.
                            if (flag)
                                Process.Start(new ProcessStartInfo("explorer.exe", "\"" + "http://localhost:" + webServerPortno + "\""));
                        }
                        else if (File.Exists(IisexpressPath))
                        {
                            webServerPortno = IIS.SDKSampleBrowserIISExPortNo;
                            if (string.IsNullOrEmpty(webServerPortno))
                                webServerPortno = string.Format("{0}", new Random().Next(1001, 20000));
                            // Uses the same ServerManager check as the IIS branch. When no match
                            // is reported, a new IIS Express process serves the sample folder on
                            // the port.
                            if (!CheckRunningSite(SiteName, webServerPortno))
                            {
                                // For example, port 8080 gives /path:"<samplesPath>" /port:8080.
                                String samplePath = string.Format("/path:\"{0}\" /port:{1}", samplesPath, webServerPortno);
                                Process iis = new Process()
                                {
                                    StartInfo =
                                {
                                    FileName = IisexpressPath,
                                    Arguments = samplePath,
                                    CreateNoWindow = true,
                                    UseShellExecute = false,
                                }
                                };
                                iis.Start();
                                // Waits a fixed ten seconds after starting, without inspecting the
                                // process, before the port is recorded and the browser opened.
                                Thread.Sleep(new TimeSpan(0, 0, 10));
                            }
                            UpdatePortNoInInstallInfo("IISExpress", webServerPortno);
                            if (flag)
                                Process.Start(new ProcessStartInfo("explorer.exe", "\"" + "http://localhost:" + webServerPortno + "\""));
                        }
                        else if (flag)
                            System.Windows.Forms.MessageBox.Show("Please install IIS or IIS Express to run the " + organization + " Dashboard SDK Sample Browser.", "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        else
                            File.AppendAllText("StartSampleBrowser_DashboardSDK.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nPlease install IIS or IIS Express to run the " + organization + " Dashboard SDK Sample Browser." + "\r\n\r\n" + new string('*', 65));
                    }
                    else if (flag)
                        System.Windows.Forms.MessageBox.Show("Please install Visual Studio 2012 or later versions to run the " + organization + " Dashboard SDK Sample Browser. Also make sure IIS or IIS Express is installed in your machine.", "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    else
                        File.AppendAllText("StartSampleBrowser_DashboardSDK.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nPlease install Visual Studio 2012 or later versions to run the " + organization + " Dashboard SDK Sample Browser. Also make sure IIS or IIS Express is installed in your machine." + "\r\n\r\n" + new string('*', 65));
                }
                else if (flag)
                    System.Windows.Forms.MessageBox.Show("Please install ASP.NET MVC 4 or later versions to run the " + organization + " Dashboard SDK Sample Browser. Also make sure Visual Studio 2012 or later versions and IIS or IIS Express are installed on your machine.", "Information", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                else
                    File.AppendAllText("StartSampleBrowser_DashboardSDK.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nPlease install ASP.NET MVC 4 or later versions to run the " + organization + " Dashboard SDK Sample Browser. Also make sure Visual Studio 2012 or later versions and IIS or IIS Express are installed on your machine." + "\r\n\r\n" + new string('*', 65));

            }
            catch (Exception ex)
            {
                // Uses WriteAllText, so an unexpected error replaces everything the log held from
                // this run with this single entry.
                File.WriteAllText("StartSampleBrowser_DashboardSDK.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: Main() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
            }

        }

        /// <summary>
        /// Failures here, for example a locked file, are swallowed, so a log that cannot be deleted
        /// does not stop the launcher.
        /// </summary>
        private static void DeleteLogFile()
        {
            try
            {
                if (File.Exists("StartSampleBrowser_DashboardSDK.log"))
                {
                    File.Delete("StartSampleBrowser_DashboardSDK.log");
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Returns true only if a site with exactly this name exists, its state reads "Started",
        /// and one of its bindings uses the port; port "8080" with binding *:8080: matches. A port
        /// string that is not an integer, or any ServerManager error, is logged and gives false,
        /// which makes Main rebuild the site.
        /// </summary>
        public static bool CheckRunningSite(string siteName, string portNumber)
        {
            try
            {
                int port = int.Parse(portNumber);
                ServerManager serverManager = new ServerManager();
                Site sitewebsite = serverManager.Sites.FirstOrDefault(s => s.Name == siteName);
                if (sitewebsite != null)
                {
                    if (sitewebsite.State.ToString() == "Started")
                    {
                        foreach (Microsoft.Web.Administration.Binding longrunning in sitewebsite.Bindings)
                        {
                            if (longrunning.EndPoint.Port == port)
                                return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                if (File.Exists("StartSampleBrowser_DashboardSDK.log"))
                    File.AppendAllText("StartSampleBrowser_DashboardSDK.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: CheckRunningSite() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                else
                    File.WriteAllText("StartSampleBrowser_DashboardSDK.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: CheckRunningSite() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));

            }
            return false;
        }

        /// <summary>
        /// Loads InstallInfo.xml under the studio path, writes the port into a child of the first
        /// element named IIS, and saves. Nothing happens if the file is missing. A missing IIS
        /// element, or one with too few children, throws and is logged.
        /// </summary>
        public static void UpdatePortNoInInstallInfo(string webserverType, string portNo)
        {
            string tagName = "IIS";
            try
            {
                string InstallInfoPath = Path.Combine(Syncfusion.ServerInstall.Utils.DashboardPlatformSDK.CurrentVersion.StudioPath, @"Utilities\InstallInfoGenerator\InstallInfo.xml");
                if (File.Exists(InstallInfoPath))
                {
                    XmlDocument xmlDoc = new XmlDocument();

                    xmlDoc.Load(InstallInfoPath);
                    XmlNodeList nodes = xmlDoc.GetElementsByTagName(tagName);
                    // Full IIS writes to child index 13 and anything else, meaning IIS Express, to
                    // index 14. The positions count every child node, so reordering the file
                    // changes which value is replaced.
                    if (webserverType.Equals("IIS"))
                    {
                        nodes[0].ChildNodes[13].InnerText = portNo;
                    }
                    else
                    {
                        nodes[0].ChildNodes[14].InnerText = portNo;
                    }
                    xmlDoc.Save(InstallInfoPath);
                }
            }
            catch (Exception ex)
            {
                if (File.Exists("StartSampleBrowser_DashboardSDK.log"))
                    File.AppendAllText("StartSampleBrowser_DashboardSDK.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: UpdatePortNoInInstallInfo() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                else
                    File.WriteAllText("StartSampleBrowser_DashboardSDK.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: UpdatePortNoInInstallInfo() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));

            }
        }
        /// <summary>
        /// Treats IIS as installed only when the INetStp key gives a non-empty InstallPath that
        /// contains Microsoft.Web.Management.dll. This method has no try block, so a registry read
        /// error reaches Main's handler.
        /// </summary>
        public static bool isIISInstalled()
        {
            string InstallPath = string.Empty;
            RegistryKey isSPEConfiguredKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\INetStp");
            if (isSPEConfiguredKey != null)
            {
                InstallPath = (string)isSPEConfiguredKey.GetValue("InstallPath");
                if (!String.IsNullOrEmpty(InstallPath))
                {
                    if (File.Exists(Path.Combine(InstallPath, "Microsoft.Web.Management.dll")))
                        return true;
                    else
                        return false;
                }
            }
            return false;

        }

        /// <summary>
        /// For 15.0, the install root is read from the value named 15.0 under SxS\VS7, and
        /// devenv.exe is looked for in its Common7\IDE folder. Older versions read InstallDir, and
        /// devenv.exe is looked for directly in that folder.
        /// </summary>
        public static string VSInstalledPath(string VSVersion)
        {
            string vsInstalledPath = string.Empty;
            try
            {
                RegistryKey vsInstalled;
                if (VSVersion.Equals("15.0"))
                {
                    vsInstalled = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\Sxs\VS7");
                    if (vsInstalled != null)
                    {
                        vsInstalledPath = (string)vsInstalled.GetValue(VSVersion);
                        if (!String.IsNullOrEmpty(vsInstalledPath) && File.Exists(string.Format(@"{0}\Common7\IDE\devenv.exe", vsInstalledPath)))
                            return vsInstalledPath;
                    }
                }
                else
                {
                    vsInstalled = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\" + VSVersion);
                    if (vsInstalled != null)
                    {
                        vsInstalledPath = (string)vsInstalled.GetValue("InstallDir");
                        if (!String.IsNullOrEmpty(vsInstalledPath) && File.Exists(string.Format(@"{0}\devenv.exe", vsInstalledPath)))
                            return vsInstalledPath;
                    }
                }
            }
            catch (Exception ex)
            {
                if (File.Exists("StartSampleBrowser_DashboardSDK.log"))
                    File.AppendAllText("StartSampleBrowser_DashboardSDK.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: VSInstalledPath() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                else
                    File.WriteAllText("StartSampleBrowser_DashboardSDK.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: VSInstalledPath() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));

            }
            // Reached when no early return happened. The result is empty if the key or value was
            // missing. If the value was present but devenv.exe was not found, the value read from
            // the registry is returned, and Main still counts that version as installed.
            return vsInstalledPath;
        }


    }
}
