using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceProcess;

namespace DashboardWindowsService
{
    /// <summary>
    /// This instance is used to create and configure the App service host to receive Client requests.
    /// </summary>
    internal class Service : ServiceBase
    {
        private ServiceHost _host;

        /// <summary>
        /// Base address for App service host.
        /// </summary>
        private Uri baseAddress;

        /// <summary>
        /// Initializes a new instance of the <see cref="Service" /> class.
        /// </summary>
        public Service()
        {
            // These flags only advertise abilities; no OnPause or OnContinue override is shown, so
            // pause and continue fall back to ServiceBase.
            this.CanStop = true;
            this.CanPauseAndContinue = true;
            this.AutoLog = true;
            this.ServiceName = "Syncfusion Dashboard Service";
        }

        /// <summary>
        /// To Log the exceptions during service installation.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public static void ErrorLog(string message)
        {
            // Any failure to write the log is swallowed so that logging can never raise out of a
            // catch block.
            try
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "ErrorLog.txt", true))
                {
                    // Only the time of day is written, so entries from different days cannot be
                    // told apart.
                    sw.WriteLine(DateTime.Now.ToShortTimeString() + ":" + message);
                 }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Main method    
        /// </summary>
        public static void Main()
        {
            // Run blocks until the service stops and expects to be launched by the service control
            // manager.
            Run(new Service());
        }

        /// <summary>
        /// Starts the service.
        /// </summary>
        /// <param name="args">Arguments passed by the service installer context.</param>
        protected override void OnStart(string[] args)
        {
            try
            {
                // Check if the any service host already running than remove it from the environment and  
                // we are creating new and configuring again.
                if (_host != null)
                {
                    // Closing first frees the old listener, so a repeated start does not leave two
                    // hosts competing for the same address.
                    _host.Close();
                    _host = null;
                }

                //Get the service url
                string serviceURL = GetServiceURL();

                // Taken before the registry check, so a stored URL is kept only if it still
                // contains the port that is free now; 3000 free and a stored ":3000/" means no
                // rewrite.
                string port = GetAvailablePort();
                // Check if the serviceURL is null or not. If it is null or not
                // contains source port address we need update or create a new URL 
                if (string.IsNullOrEmpty(serviceURL) || !serviceURL.Contains(port))
                {
                    //Update or create the service URL
                    serviceURL = AddOrUpdateRegistry(port);
                }

                //To pass the url to base address of service.
                baseAddress = new Uri(serviceURL);

                // Create the instance for service host application.
                _host = new ServiceHost(typeof(Syncfusion.DashboardService.DashboardService), baseAddress);
                // A failure here, such as a port taken in the meantime, lands in the catch and the
                // service keeps running with no open host.
                _host.Open();
            }
            catch (Exception ex)
            {
                // Write log the exception details to event viewer and error log file 
                // when an application or service crashes.
                EventLog.WriteEntry(ex.Message);
                ErrorLog(ex.Message);
            }

            // Reached even after a failure above, so the service reports itself started whether or
            // not the host opened.
            base.OnStart(args);
        }

        /// <summary>
        /// Stops the service when the service stops.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                // Close the service host instance if it running with updated configuration. 
                if (_host != null)
                {
                    _host.Close();
                    _host = null;
                }
            }
            catch (Exception ex)
            {
                // Write log the exception details to event viewer and error log file 
                // when an application or service crashes.
                EventLog.WriteEntry(ex.Message);
                ErrorLog(ex.Message);
            }

            // Called after cleanup, so the stop still completes when closing the host threw.
            base.OnStop();
        }

        /// <summary>
        /// Get list of service ports and find available port to host the service.
        /// </summary>
        /// <returns>Port number.</returns>
        internal static string GetAvailablePort()
        {
            //Lowest port to check for the service
            int minimumPort = 3000;

            //Maximum number of service we going to host.
            //You can increase with your machine limits.
            int maximumPort = 9000;
            // Stays 0 when every port from 3000 to 8999 has a listener, and "0" then goes into the
            // URL unchanged.
            int portNumber = 0;

            // Get all active service ports available in system
            var activePort = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(p => p.Port).ToList();

            // Get available port which can we use to host the service.
            for (int i = minimumPort; i < maximumPort; i++)
            {
                // Only active TCP listeners count; a port that is merely connected, or is taken
                // between this check and Open, is not seen here.
                if (!activePort.Contains(i))
                {
                    portNumber = i;
                    break;
                }
            }

            // Return the available port
            return portNumber.ToString();
        }

        /// <summary>
        /// Find available port and Adding or Updating url in registry
        /// </summary>
        /// <param name="portNumber">Reads the available port number</param>
        /// <returns>Returns updated service url</returns>
        internal static string AddOrUpdateRegistry(string portNumber)
        {
            // Configure the service URL with available port number. 
            string serviceUrl = "http://localhost:" + portNumber + "/DashboardService.svc";
            try
            {
                // Check the key or value pair is reavailable    
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("SyncfusionDashboard\\Syncfusion Dashboard Service", true);

                // If the registry value is not available, then create a new value
                if (key == null)
                {
                    // Reached when the subkey is missing; CreateSubKey also creates
                    // "SyncfusionDashboard" if needed and returns the key writable.
                    key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE", true).CreateSubKey("SyncfusionDashboard\\Syncfusion Dashboard Service");
                }

                // Set the new value in key with url and its Registry value type
                key.SetValue("ServiceUrl", serviceUrl, Microsoft.Win32.RegistryValueKind.String);
                // Skipped if SetValue throws, in which case the key is left for the finalizer to
                // release.
                key.Close();
            }
            catch (Exception ex)
            {
                ErrorLog(ex.Message);
            }

            // The URL is returned even when the registry write failed, so the host can still open
            // on this port.
            return serviceUrl;
        }

        /// <summary>
        /// Read the Service URL from the Current Machine registry.
        /// </summary>
        /// <returns>Returns the available service url</returns>
        internal static string GetServiceURL()
        {
            string url = string.Empty;
            try
            {
                // Check the key or value pair is reavailable    
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("SyncfusionDashboard\\Syncfusion Dashboard Service");

                // If the registry value is not available, then ignore.
                if (key != null)
                {
                    // The cast gives null when the value is absent, which OnStart treats the same
                    // as empty; a non-string value throws and ends up as empty here.
                    url = (string)key.GetValue("ServiceUrl");
                    key.Close();
                }
            }
            catch (Exception ex)
            {
                ErrorLog(ex.Message);
                // Any read failure, such as a missing SOFTWARE key, is reported as "no URL" so
                // OnStart writes a new one.
                url = string.Empty;
            }

            return url;
        }
    }
}
