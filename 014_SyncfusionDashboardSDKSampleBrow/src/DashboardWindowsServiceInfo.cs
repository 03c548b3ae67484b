/*
 * Reads the address of the dashboard Windows service from the local machine's registry once, in
 * the constructor, and keeps either that address or a message saying why it is missing.
 */
using System;
using Microsoft.Win32;

namespace Syncfusion.DashboardSDK.SampleBrowser.Controllers
{
    /// <summary>
    /// The address of the dashboard Windows service, as the service records it in the registry
    /// when it starts.
    /// </summary>
    public class DashboardWindowsServiceInfo
    {
        public DashboardWindowsServiceInfo()
        {
            ServiceUrl = string.Empty;
            Errormessage = string.Empty;
            try
            {
                // OpenSubKey returns null for a missing key, so an absent key leaves ServiceUrl
                // empty instead of throwing.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SyncfusionDashboard\\Syncfusion Dashboard Service"))
                {
                    if (key != null)
                        ServiceUrl = key.GetValue("ServiceUrl") as string ?? string.Empty;
                }
                // The message covers a missing key, a missing value and a non-string value, since
                // each leaves the address empty.
                if (ServiceUrl == string.Empty)
                    Errormessage = "The dashboard Windows service has not recorded its address.";
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading the key puts its own text in the message.
                Errormessage = ex.Message;
            }
        }

        public string ServiceUrl { get; private set; }
        public string Errormessage { get; private set; }
    }
}
