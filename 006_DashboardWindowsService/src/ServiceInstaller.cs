using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Configuration.Install;

namespace DashboardWindowsService
{
    /// <summary>
    /// Makes installutil pick up this installer when the assembly is installed.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class ServiceInstaller : System.Configuration.Install.Installer
    {
        /// <summary>
        /// For the purposes of installing a service using installer. 
        /// </summary>
        private ServiceProcessInstaller process;

        /// <summary>
        /// For the purposes of installing a service using installer. 
        /// </summary>
        private System.ServiceProcess.ServiceInstaller service;

        /// <summary>
        /// Initializes a new instance of the System.Configuration.Install.Installer class.
        /// </summary>
        public ServiceInstaller()
        {
            this.process = new ServiceProcessInstaller();
            // LocalSystem is needed because the service writes under HKEY_LOCAL_MACHINE and
            // listens on an HTTP port.
            this.process.Account = ServiceAccount.LocalSystem;
            this.service = new System.ServiceProcess.ServiceInstaller();
            // Must match Service.ServiceName, since AfterInstall looks up the service by this name
            // to start it.
            this.service.ServiceName = "Syncfusion Dashboard Service";
            this.service.DisplayName = "Syncfusion Dashboard Service";
            this.service.StartType = ServiceStartMode.Automatic;
            // Starts the service right away, so it becomes available without waiting for a reboot.
            this.service.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.service_AfterInstall);
            this.service.BeforeUninstall += new System.Configuration.Install.InstallEventHandler(service_BeforeUninstall);
            this.service.Context = new System.Configuration.Install.InstallContext("InstallLog.log", null);
            this.Installers.Add(this.process);
            this.Installers.Add(this.service);
        }

        /// <summary>
        /// Event before uninstallation of the service.
        /// </summary>
        /// <param name="sender">Object sender instance</param>
        /// <param name="e">Unistallation argument.</param>
        private void service_BeforeUninstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            try
            {
                // Check the key or value pair availability before uninstallation. 
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("SyncfusionDashboard\\Syncfusion Dashboard Service", true);

                // If the value is available, delete the value during uninstallation.  
                if (key != null)
                {
                    // Closed first so that the open handle does not hold onto the tree while it is
                    // deleted.
                    key.Close();
                    // Removes the whole "SyncfusionDashboard" tree, together with anything else
                    // stored under it, not just the service subkey.
                    Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software", true).DeleteSubKeyTree("SyncfusionDashboard");
                }
            }
            catch (Exception ex)
            {
                Service.ErrorLog(ex.Message);
            }
        }

        /// <summary>
        /// Event after installation of the service.
        /// </summary>
        /// <param name="sender">Object sender instance</param>
        /// <param name="e">Install argument</param>
        private void service_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            // No catch here: if Start throws, the error propagates to the installer.
            using (System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(this.service.ServiceName))
            {
                // Start the service
                sc.Start();
            }
        }

        /// <summary>
        /// On before installation of the service.
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            try
            {
                // To update registry value, we set the url binding service port dynamically with 
                // our service logic.
                Service.AddOrUpdateRegistry(Service.GetAvailablePort());
            }
            catch (Exception ex)
            {
                // Registry failures do not stop the install; OnStart will write the URL later
                // instead.
                Service.ErrorLog(ex.Message);
            }
        }
    }
}
