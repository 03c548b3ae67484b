/*
 * Starts a local dashboard web service under IIS Express and keeps the console session tied to it.
 * StartDashboardService looks for the service library, first at the given path and then next to
 * the running program. It then reads or creates an XML settings file in roaming application data,
 * keyed by assembly version. It starts IIS Express on a free port unless another registered launch
 * already has a reachable service. ValidateDashboardService is the shared probe: a true result
 * means the service did not answer with its marker, and callers poll it once a second until that
 * happens.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;

namespace DashboardServiceInstallerIisExpress
{
    internal class IisExpress
    {
        /// <summary>
        /// Created once per process run. It is added to the settings file's instance list, so the
        /// list grows by one entry for each run that registers itself.
        /// </summary>
        private static Guid designerGuid = Guid.NewGuid();

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        internal static string StartIisExpress(Process iisexpressProcess, string location)
        {
            var port = GetAvailablePort();
            var path = GetIisExpressInstalledPath();
            try
            {
                if (!string.IsNullOrEmpty(path))
                {
                    iisexpressProcess.StartInfo = new ProcessStartInfo
                    {
                        // Find path to iisexpress.exe.
                        FileName = path + "iisexpress.exe",
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Arguments = "/path:\"" + location + "\" /port:" + port,
                        UseShellExecute = false,
                        CreateNoWindow = true
                    };
                    iisexpressProcess.Start();
                    return port;
                }
            }
            catch (Exception exception)
            {
                //// when the IISExpress is not installed in program files folder.
                if (exception.HResult == -2147467259)
                {
                    Console.WriteLine(Resource.IisExpressnotification);
                }
                else
                {
                    // Any other start failure only prints its message, and the empty return below
                    // tells the caller no port was assigned.
                    Console.WriteLine(exception.Message);
                }
            }

            return string.Empty;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed")]
        internal static bool IsRunning(Process process)
        {
            try
            {
                Process.GetProcessById(process.Id);
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }

            return true;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed")]
        internal static string GetconfigFile()
        {
            string path = Path.GetTempPath() + "iisexpress\\";
            // Starts at DateTime.MinValue, so any real file's write time is later and replaces it.
            DateTime latestConfigFileDate = new DateTime();

            string iisexpressConfig = string.Empty;
            foreach (string fileName in Directory.GetFiles(path, "*.config"))
            {
                if (fileName.Contains("applicationhost"))
                {
                    var file = new FileInfo(fileName);
                    DateTime configLastWriteTime = file.LastWriteTime;
                    if (configLastWriteTime > latestConfigFileDate)
                    {
                        iisexpressConfig = fileName;
                        latestConfigFileDate = configLastWriteTime;
                    }
                }
            }

            var configpath = iisexpressConfig.Split('\\');
            return configpath[configpath.Length - 1];
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed")]
        internal static void ValidateServiceUrl(string url)
        {
            for (var i = 0; i < 70; i++)
            {
                var exists = ValidateDashboardService(url);
                if (!exists)
                {
                    Console.WriteLine(Resource.ValidateService);
                    return;
                }

                Thread.Sleep(1000);
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Console.WriteLine(System.String)", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        internal static void StartDashboardService(string serviceLibraryPath)
        {
            bool serviceLibrary = false;
            string actualPath = string.Empty;

            //// Service initialization.
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            var syncfusionFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Syncfusion\\Dashboard Platform SDK\\";
            var dashboardFolder = syncfusionFolder + version;
            var configPath = dashboardFolder + "\\DashboardServiceSetting.xml";
            var serviceProcess = new Process();
            string iisExpressPort = string.Empty;
            string serviceSource = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Syncfusion\\Dashboard Platform SDK\\Service";

            // Find service is available or not
            serviceLibrary = File.Exists(serviceLibraryPath + "\\Syncfusion.DashboardService.dll");
            string initialPath = string.Empty;

            // If not found, search in the own directory
            if (!serviceLibrary)
            {
                initialPath = serviceLibraryPath;
                actualPath = AppDomain.CurrentDomain.BaseDirectory;

                // Drops the last folder from the base directory, which ends with a backslash. For
                // example, "C:\App\bin\" is first cut to "C:\App\bin", then cut after the
                // preceding backslash to give "C:\App\".
                actualPath = actualPath.Substring(0, actualPath.Substring(0, actualPath.LastIndexOf("\\", StringComparison.CurrentCultureIgnoreCase)).LastIndexOf("\\", StringComparison.CurrentCultureIgnoreCase) + 1);
                serviceLibraryPath = actualPath + "Service\\bin";
                serviceSource = actualPath + "Service";
                serviceLibrary = File.Exists(serviceLibraryPath + "\\Syncfusion.DashboardService.dll");
            }

            if (serviceLibrary)
            {
                try
                {
                    if (!Directory.Exists(syncfusionFolder))
                    {
                        Directory.CreateDirectory(syncfusionFolder);
                    }

                    if (!Directory.Exists(dashboardFolder))
                    {
                        Directory.CreateDirectory(dashboardFolder);
                    }

                    // This default stays in use when no settings file exists yet, so the first run
                    // always goes on to start IIS Express.
                    var dashboardSettings = new Serialization.DashboardServicePreviewSettings();
                    if (File.Exists(configPath))
                    {
                        dashboardSettings = Serialization.DashboardServiceSerialization.Deserialize(configPath);
                        if (!dashboardSettings.DashboardServiceInstances.Contains(designerGuid))
                        {
                            dashboardSettings.DashboardServiceInstances.Add(designerGuid);
                        }

                        //// Not the first call to start.
                        if (dashboardSettings.DashboardServiceInstances.Count > 1 && !ValidateDashboardService(dashboardSettings.ServiceUrl.ToString()))
                        {
                            Serialization.DashboardServiceSerialization.Serialize(dashboardSettings, configPath);
                            Console.WriteLine(Resource.AlreadyServiceRunningState);
                            return;
                        }
                    }

                    //// First instance / Started but not running.
                    iisExpressPort = StartIisExpress(serviceProcess, serviceSource);

                    if (!string.IsNullOrEmpty(iisExpressPort))
                    {
                        // The URL is rebuilt from the new port every time IIS Express starts,
                        // replacing whatever address was stored before.
                        dashboardSettings.ServiceUrl = "http://localhost:" + iisExpressPort + "/DashboardService.svc";
                        if (!dashboardSettings.DashboardServiceInstances.Contains(designerGuid))
                        {
                            dashboardSettings.DashboardServiceInstances.Add(designerGuid);
                        }

                        Serialization.DashboardServiceSerialization.Serialize(dashboardSettings, configPath);
                    }

                    // Keeps this process alive while the service answers, for at most 1000
                    // one-second checks. It stops with a notice once the service no longer
                    // responds.
                    for (var i = 0; i < 1000; i++)
                    {
                        var exists = ValidateDashboardService(dashboardSettings.ServiceUrl.ToString());
                        if (!exists)
                        {
                            Console.WriteLine(Resource.ValidateService);
                            break;
                        }

                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(actualPath))
                {
                    // The resource text carries "path1" and "path2" placeholders. They are
                    // replaced with the path first tried and the fallback path next to the
                    // program.
                    Console.WriteLine(Resource.UnableToFind.Replace("path1", initialPath).Replace("path2", serviceLibraryPath));
                    Console.WriteLine("\n" + Resource.Hint);
                    Console.WriteLine("Try Again: Y/N?");
                    var ans = Console.ReadLine();
                    // The comparison is case-sensitive, so only an upper-case "Y" retries. The
                    // retry passes the fallback path, not the path first given.
                    if (ans == "Y")
                    {
                        StartDashboardService(serviceLibraryPath);
                        return;
                    }
                    else
                    {
                        Console.WriteLine();
                        return;
                    }
                }
                else
                {
                    Console.WriteLine(Resource.FileNotFound + serviceLibraryPath);
                    Console.WriteLine(Resource.EnterServiceLibraryPath);
                    // Whatever the user types is used as the new library folder for another full
                    // attempt.
                    serviceLibraryPath = Console.ReadLine();
                    StartDashboardService(serviceLibraryPath);
                }
            }
        }

        private static string GetAvailablePort()
        {
            var minRange = 3002;
            var maxRange = 9000;
            var port = 0;

            var activeEndPoints =
                 System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(p => p.Port).ToList();

            for (var m = minRange; m < maxRange; m++)
            {
                if (!activeEndPoints.Contains(m))
                {
                    port = m;
                    break;
                }
            }

            return port.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private static string GetIisExpressInstalledPath()
        {
            // Builds the folder from the PROGRAMFILES environment variable, always ending in a
            // backslash so "iisexpress.exe" can be appended directly.
            return Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\IIS Express\\";
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        private static bool ValidateDashboardService(string dashboardServiceUrl)
        {
            var result = false;
            try
            {
                if (!string.IsNullOrWhiteSpace(dashboardServiceUrl))
                {
                    if (!dashboardServiceUrl.Contains("http://") && !dashboardServiceUrl.Contains("https://"))
                    {
                        dashboardServiceUrl = "http://" + dashboardServiceUrl + "/IsServiceExists";
                    }
                    else
                    {
                        dashboardServiceUrl = dashboardServiceUrl + "/IsServiceExists";
                    }

                    var request = System.Net.WebRequest.Create(new System.Uri(dashboardServiceUrl, System.UriKind.Absolute));
                    request.Method = "GET";
                    using (var webResponse = request.GetResponse())
                    {
                        using (var webStream = new System.IO.StreamReader(webResponse.GetResponseStream()))
                        {
                            //// Check whether the service exists or not
                            if (!webStream.ReadToEnd().Contains(System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("DashboardServiceExists"))))
                            {
                                result = true;
                            }
                        }
                    }

                    dashboardServiceUrl = dashboardServiceUrl.Replace("/IsServiceExists", string.Empty);
                }
            }
            catch (Exception)
            {
                dashboardServiceUrl = dashboardServiceUrl.Replace("/IsServiceExists", string.Empty);
                result = true;
            }

            return result;
        }
    }

    public static class Program
    {
        public static void Main()
        {
            IisExpress.StartDashboardService(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Syncfusion\\Dashboard Platform SDK\\Service\\bin");
            // Waits for a key so the console stays open after the service start or monitoring has
            // ended.
            Console.ReadKey(true);
        }
    }
}
