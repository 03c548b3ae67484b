// Stand-in for a Hive server: starts a HiveServer1 and a HiveServer2 endpoint on loopback with the
// settings of HiveServer.exe.config and serves until stopped.
using System;
using System.Configuration;
using System.Threading;

namespace HiveStandIn
{
    internal static class Program
    {
        private static void Main()
        {
            var settings = ConfigurationManager.AppSettings;
            var host = new HiveHost(settings["Database"], settings["User"], settings["Password"]);
            int port = host.StartHiveServer(int.Parse(settings["HiveServerPort"]));
            Console.WriteLine("HiveServer listening on 127.0.0.1:" + port);
            port = host.StartHiveServer2(int.Parse(settings["HiveServer2Port"]));
            Console.WriteLine("HiveServer2 listening on 127.0.0.1:" + port + (host.UsesSasl ? " (SASL PLAIN)" : ""));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
