/*
 * Sets up and tears down an IIS website and an application pool that share one name, using both
 * appcmd.exe child processes and the ServerManager API. CreateWebsiteInIIS makes the pool and then
 * the site bound to a port. ConfigIIS adds an application to that site. RemoveIISConfig deletes
 * the site and then the pool. Each method first looks for appcmd.exe under the Windows directory
 * and returns quietly if it is absent. Exceptions are not rethrown; each is written to a log file
 * named relative to the current directory, which is created on first write.
 */
using System;
using Microsoft.Web.Administration;
using System.Diagnostics;
using System.IO;

namespace StartSampleBrowserDashboardSDK
{
    /// <summary>
    /// Holds no state, so callers choose the order; Program calls RemoveIISConfig, then
    /// CreateWebsiteInIIS, then ConfigIIS.
    /// </summary>
    public class IISConfig
    {

        /// <summary>
        /// Runs appcmd to create an integrated-pipeline, v4.0 pool running as LocalSystem with
        /// 32-bit apps enabled, and waits for it to exit. It then adds the site through
        /// ServerManager and sets the site's default pool to the pool of the same name. Waiting on
        /// the process means the pool command has finished before the site that names it is
        /// committed.
        /// </summary>
        public void CreateWebsiteInIIS(String portNumber, string path, String siteName)
        {
            string Windir = Environment.GetEnvironmentVariable("windir");
            // Prefers the SysWOW64 copy and falls back to System32; with neither present, nothing
            // is created and nothing is logged.
            string file32 = System.IO.Path.Combine(Windir, "sysWOW64\\inetsrv\\appcmd.exe");
            if (!File.Exists(file32))
            {
                file32 = System.IO.Path.Combine(Windir, "system32\\inetsrv\\appcmd.exe");
                if (!File.Exists(file32))
                   return;
            }
            try
            {
                Process process1 = new Process()
                {
                    StartInfo =
                    {
                        FileName = file32,
                        Arguments = "add apppool /name:\"" + siteName + "\" /managedPipelineMode:Integrated /processModel.identityType:LocalSystem /managedRunTimeVersion:v4.0 /enable32BitAppOnWin64:true",
                        WindowStyle = ProcessWindowStyle.Hidden,
                        UseShellExecute = false,
                        CreateNoWindow = true
                    }
                };
                process1.Start();
                process1.WaitForExit();
                ServerManager iisManager = new ServerManager();
                // The binding "*:" + port + ":" means all addresses, that port and no host name;
                // for example, port "8080" gives "*:8080:". Program removes any site of the same
                // name before calling this.
                var siteNew = iisManager.Sites.Add(siteName.ToString(), "http", "*:" + portNumber + ":", path);
                siteNew.ApplicationDefaults.ApplicationPoolName = siteName;                
                iisManager.CommitChanges();
            }
            catch (Exception ex)
            {
                // Appends if the log exists and otherwise creates it. Both branches write the same
                // entry: the time, the method name and the message, followed by a line of 65
                // asterisks.
                if (File.Exists("StartSampleBrowser_DashboardSDK.log"))
                    File.AppendAllText("StartSampleBrowser_DashboardSDK.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: CreateWebsiteInIIS() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                else
                    File.WriteAllText("StartSampleBrowser_DashboardSDK.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: CreateWebsiteInIIS() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
            }
        }
        /// <summary>
        /// Runs appcmd "add app" to register an application under the named site, with the given
        /// physical path and the pool of the same name. Only a failure to start the process is
        /// caught here; appcmd's exit code and output are not read.
        /// </summary>
        public void ConfigIIS(string path, string siteName)
        {
            string Windir = Environment.GetEnvironmentVariable("windir");
            string file32 = System.IO.Path.Combine(Windir, "sysWOW64\\inetsrv\\appcmd.exe");
            if (!File.Exists(file32))
            {
                file32 = System.IO.Path.Combine(Windir, "system32\\inetsrv\\appcmd.exe");
                if (!File.Exists(file32))
                    return;
            }
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = file32;
                // Each value is wrapped in double quotes so that paths and names containing spaces
                // stay one argument, e.g. /physicalPath:"C:\My Samples\SampleBrowser".
                process.StartInfo.Arguments = "add app /site.name:\"" + siteName + "\" /physicalPath:" + "\"" + path + "\" /applicationPool:\"" + siteName + "\"";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                process.WaitForExit();  
            }
            catch (Exception ex)
            {
                if (File.Exists("StartSampleBrowser_DashboardSDK.log"))
                    File.AppendAllText("StartSampleBrowser_DashboardSDK.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: ConfigIIS() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                else
                    File.WriteAllText("StartSampleBrowser_DashboardSDK.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: ConfigIIS() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
            }
        }

        /// <summary>
        /// The site is removed through ServerManager first, then the pool through appcmd. A missing
        /// site makes RemoveSite return early and appcmd's result is not checked, so this can run
        /// before creation on a machine with nothing to remove.
        /// </summary>
        public void RemoveIISConfig(string sitename)
        {
            this.RemoveSite(sitename);
            this.ProcessCall("delete apppool \"" + sitename + "\"");
        }

        public void RemoveSite(string sitename)
        {
            string Windir = Environment.GetEnvironmentVariable("windir");
            string file32 = Path.Combine(Windir, "sysWOW64\\inetsrv\\appcmd.exe");
            string file64 = Path.Combine(Windir, "system32\\inetsrv\\appcmd.exe");
            // Unlike the other methods, this goes on if either copy of appcmd exists, even though
            // it then uses only ServerManager.
            if (!File.Exists(file32) && !File.Exists(file64))
                return;
            try
            {
                ServerManager serverManager = new ServerManager();
                Site site = serverManager.Sites[sitename];
                // With no site of that name there is nothing to remove, and no change is
                // committed.
                if (site == null)
                    return;
                site.ServerAutoStart = false;
                serverManager.Sites.Remove(site);
                serverManager.CommitChanges();
            }
            catch (Exception ex)
            {
                if (File.Exists("StartSampleBrowser_DashboardSDK.log"))
                    File.AppendAllText("StartSampleBrowser_DashboardSDK.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: RemoveSite() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                else
                    File.WriteAllText("StartSampleBrowser_DashboardSDK.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: RemoveSite() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
            }
        }

        /// <summary>
        /// Checks System32 before SysWOW64, the reverse of the order the other methods use.
        /// </summary>
        private void ProcessCall(string arguments)
        {
            string Windir = Environment.GetEnvironmentVariable("windir");
            string file32 = Windir + "\\system32\\inetsrv\\appcmd.exe";
            Process process = new Process();
            if (!File.Exists(file32))
            {
                file32 = System.IO.Path.Combine(Windir, "sysWOW64\\inetsrv\\appcmd.exe");
                if (!File.Exists(file32))
                    return;
            }
            try
            {
                process.StartInfo.FileName = file32;
                process.StartInfo.Arguments = arguments;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                // Sets the whole process's working directory to appcmd's folder and leaves it
                // there. Relative paths used afterwards, including the log file name, then resolve
                // under that inetsrv folder.
                Environment.CurrentDirectory = Path.GetDirectoryName(process.StartInfo.FileName);
                process.Start();
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                if (File.Exists("StartSampleBrowser_DashboardSDK.log"))
                    File.AppendAllText("StartSampleBrowser_DashboardSDK.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: ProcessCall() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                else
                    File.WriteAllText("StartSampleBrowser_DashboardSDK.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nMethod: ProcessCall() \r\nError Details: " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
            }
        }
    }
}
