using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace DashboardService.Tests
{
    /// <summary>
    /// The service as a site (Web.config, DashboardService.svc, bin/) served by the IIS Express
    /// stand-in, as 013 starts it.
    /// </summary>
    [Collection("Dashboard service")]
    public class SiteHostTests : IDisposable
    {
        private readonly string site = Path.Combine(Path.GetTempPath(), "dashboard-site-" + Guid.NewGuid().ToString("N"));

        private readonly Process server;

        private readonly string url;

        public SiteHostTests()
        {
            string bin = Path.Combine(this.site, "bin");
            Directory.CreateDirectory(bin);
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Site")))
            {
                File.Copy(file, Path.Combine(this.site, Path.GetFileName(file)));
            }

            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iisexpress.exe") + "\" /path:\"" + this.site + Path.DirectorySeparatorChar + "\" /port:" + port) { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            this.server = Process.Start(start);
            this.url = "http://localhost:" + port + "/DashboardService.svc";
        }

        public void Dispose()
        {
            this.server.Kill();
            this.server.WaitForExit(10000);
            Directory.Delete(this.site, true);
        }

        [Fact]
        public void SiteAnswersIsServiceExistsAndItsJobs()
        {
            using (var client = new HttpClient { Timeout = TimeSpan.FromMinutes(2) })
            {
                string exists = null;
                for (int i = 0; i < 300 && exists == null; i++)
                {
                    try
                    {
                        exists = client.GetStringAsync(this.url + "/IsServiceExists").Result;
                    }
                    catch (AggregateException)
                    {
                        Thread.Sleep(200);
                    }
                }

                Assert.Contains("RGFzaGJvYXJkU2VydmljZUV4aXN0cw==", exists);
                string package = SalesPackage.Write(Path.Combine(this.site, "package"));
                var initialize = new StringContent("{\"methodName\":\"Initialize\",\"dashboardPath\":\"" + package.Replace("\\", "\\\\") + "\"}", System.Text.Encoding.UTF8, "application/json");
                var answer = HostTests.Answer(client.PostAsync(this.url + "/ProcessRequestForPost", initialize).Result);
                string instanceId = (string)new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<System.Collections.Generic.Dictionary<string, object>>((string)answer["Data"])["InstanceId"];
                string grid = client.GetStringAsync(this.url + "/ProcessRequestForGet?arguments=" + Uri.EscapeDataString("{\"methodName\":\"GetWidgetInfo\",\"instanceId\":\"" + instanceId + "\",\"controlName\":\"Grid_1\"}")).Result;
                Assert.Contains("East", grid);
                Assert.Contains("30", grid);

                // A hosted site hands the image widget's picture out as a file of its Attachments folder.
                string image = client.GetStringAsync(this.url + "/ProcessRequestForGet?arguments=" + Uri.EscapeDataString("{\"methodName\":\"GetWidgetInfo\",\"instanceId\":\"" + instanceId + "\",\"controlName\":\"Image_1\"}")).Result;
                Assert.Contains("/Attachments/Logo.png", image);
                // The link names the host the request named (the site answers localhost only).
                Assert.Contains("http://localhost:", image);
                Assert.True(File.Exists(Path.Combine(this.site, "Attachments", "Logo.png")));
            }
        }
    }
}
