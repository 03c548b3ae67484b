// Stand-in for the dashboard server that the designer signs in to: serves the end points of part 023's UserManager
// on loopback with the settings of DashboardServer.exe.config until stopped.
using System;
using System.Configuration;
using System.Threading;

namespace DashboardServerStandIn
{
    internal static class Program
    {
        private static void Main()
        {
            var host = new DashboardServerHost(ConfigurationManager.AppSettings);
            Console.WriteLine("Dashboard server listening on " + host.Start(int.Parse(ConfigurationManager.AppSettings["Port"])) + " (version " + ConfigurationManager.AppSettings["Version"] + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
