/*
 * Tests the sample browser's SampleController by calling it in-process, and tests the whole site
 * by serving it over HTTP. In-process calls get a controller whose context maps "~/" paths into
 * the site folder under the repository root, so GetFilterdData and GetCode read the real sample
 * files. Each call to Serve starts a separate server process on a free loopback port, fetches the
 * requested pages, then kills the server. One test serves a temporary copy of the site with its
 * sample list rewritten, which leaves the shared folder unchanged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Syncfusion.DashboardSDK.SampleBrowser;
using Syncfusion.DashboardSDK.SampleBrowser.Controllers;
using Xunit;

namespace SampleBrowser.Tests
{
    public class SampleControllerTests
    {
        /// <summary>
        /// The repository root is four directory levels above the test's base directory, and the
        /// site folder sits directly inside it.
        /// </summary>
        private static readonly string Repository = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        private static readonly string Site = Path.Combine(Repository, "014_SyncfusionDashboardSDKSampleBrow");

        private class SiteServer : HttpServerUtilityBase
        {
            public override string MapPath(string path)
            {
                // The leading '~' and '/' characters are trimmed so that "~/Samples/x" becomes
                // Site/Samples/x; otherwise Path.Combine would treat "/Samples" as a rooted path
                // and drop Site.
                return Path.Combine(Site, path.TrimStart('~', '/'));
            }
        }

        /// <summary>
        /// Only Server is overridden; the other HttpContextBase members keep the base behaviour,
        /// which throws NotImplementedException if the controller touches them.
        /// </summary>
        private class SiteContext : HttpContextBase
        {
            private readonly HttpServerUtilityBase server = new SiteServer();
            public override HttpServerUtilityBase Server { get { return server; } }
        }

        private static SampleController Controller()
        {
            var controller = new SampleController();
            // The controller reaches SiteServer through this ControllerContext when it maps paths.
            controller.ControllerContext = new ControllerContext(new SiteContext(), new RouteData(), controller);
            return controller;
        }

        [Fact]
        public void GetFilterdDataKeepsOnlyTheMatchingSamplesOfEachLevel()
        {
            // The search term is written in uppercase to show that matching ignores case. Sales
            // keeps Revenue and drops Targets, Finance→Budgets keeps Revenue Plan and drops Costs,
            // and an empty term leaves nothing, so the result is "[]".
            MvcApplication.LoadSamples(@"[
                { ""Name"": ""Sales"", ""Samples"": [ { ""Name"": ""Revenue"" }, { ""Name"": ""Targets"" } ] },
                { ""Name"": ""Finance"", ""Samples"": [ { ""Name"": ""Budgets"", ""Samples"": [ { ""Name"": ""Revenue Plan"" }, { ""Name"": ""Costs"" } ] } ] },
                { ""Name"": ""Revenue Trends"", ""Samples"": [ { ""Name"": ""Monthly"" } ] } ]");

            string found = Controller().GetFilterdData("REVENUE");

            Assert.Contains("\"Name\":\"Revenue\"", found);
            Assert.DoesNotContain("Targets", found);
            Assert.Contains("\"Name\":\"Revenue Plan\"", found);
            Assert.DoesNotContain("Costs", found);
            // A category whose own name matches keeps all its samples.
            Assert.Contains("\"Name\":\"Monthly\"", found);
            Assert.Equal("[]", Controller().GetFilterdData(""));
        }

        [Fact]
        public void GetCodePutsTheCategoryScriptAndStyleInTheirPlaces()
        {
            string options = "{\"defaultCode\":true,\"needJS\":true,\"needCSS\":true}";

            // The single options string turns on default code plus the category's script and
            // style.
            string code = Controller().GetCode("Samples/Sales/SalesAnalysis.html", new[] { options });

            string script = File.ReadAllText(Path.Combine(Site, "Samples/Sales/properties.js"));
            string style = File.ReadAllText(Path.Combine(Site, "Samples/Sales/properties.css"));
            // The category's properties.js must follow the element with id sampleProperty, and
            // properties.css must follow the style marker comment; the version placeholder must be
            // gone.
            Assert.Contains("id=\"sampleProperty\">\n" + script, code);
            Assert.Contains("/*Properties-Style */\n" + style, code);
            Assert.DoesNotContain("{{:version}}", code);

            string plain = Controller().GetCode("Samples/Sales/SalesAnalysis.html", new[] { "{\"defaultCode\":true}" });
            Assert.Equal(File.ReadAllText(Path.Combine(Site, "Samples/Sales/SalesAnalysis.html")).Replace("{{:version}}", "0.0.0.0"), plain);
        }

        [Fact]
        public void GetCodeReadsOnlyTheSamplesFolder()
        {
            // A path outside the Samples folder must throw HttpException rather than return the
            // sample list's contents.
            Assert.Throws<HttpException>(() => Controller().GetCode("App_Data/samples.json", new[] { "{\"defaultCode\":true}" }));
        }

        [Fact]
        public void SiteServesTheFirstSampleAndItsCategoryFilesOverHttp()
        {
            // The pages come back in the same order as the addresses, so pages[0] is the root
            // page.
            string[] pages = Serve(Site, "/", "/Samples/Sales/properties.css");

            Assert.Contains("<h2>Sales Analysis</h2>", pages[0]);
            Assert.Contains("/Sample/GetDashboard/1", pages[0]);
            Assert.Equal(File.ReadAllText(Path.Combine(Site, "Samples/Sales/properties.css")), pages[1]);
        }

        [Fact]
        public void TreeLinksTheSamplesOfNestedGroups()
        {
            // A GUID-named temporary copy lets this test rewrite samples.json without touching the
            // shared site folder. Each path's remainder after Site begins with a separator, so
            // plain concatenation rebuilds it under the copy.
            string copy = Path.Combine(Path.GetTempPath(), "samplebrowser-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(Site, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(copy + file.Substring(Site.Length)));
                File.Copy(file, copy + file.Substring(Site.Length));
            }
            File.WriteAllText(Path.Combine(copy, "App_Data/samples.json"), @"[ { ""Name"": ""Sales"", ""Samples"": [ { ""Name"": ""Overview"" },
                { ""Name"": ""Regions"", ""Samples"": [ { ""Name"": ""Basket Mix"", ""Title"": ""Basket mix by region"" } ] } ] } ]");

            // A sample's name with a space reaches the site unescaped, as its address names it.
            string[] pages = Serve(copy, "/", "/Sales/Regions/Basket%20Mix");
            // The copy is deleted before the assertions, so a failed assertion does not leave it
            // behind.
            Directory.Delete(copy, true);

            // The link is built from the group path and the sample's name, while the sample page's
            // heading uses its Title.
            Assert.Contains("<a href=\"/Sales/Regions/Basket Mix\">Basket Mix</a>", pages[0]);
            Assert.Contains("<h2>Basket mix by region</h2>", pages[1]);
        }

        /// <summary>
        /// Serves the site folder with the IIS Express stand-in and answers the pages at the addresses.
        /// A server that stops before it answers (its probed port taken meanwhile by another test run)
        /// is started again on a new port.
        /// </summary>
        private static string[] Serve(string site, params string[] addresses)
        {
            string output = null;
            bool stopped;
            // The loop repeats only when a server exited on its own; it gives up after three
            // starts.
            for (int start = 0; start < 3; start++)
            {
                // Port 0 makes the operating system pick a free port. The probe is stopped so the
                // server can bind that port, and another process may take it in the meantime.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();

                var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Repository, "stubs/IISExpress/bin/Debug/iisexpress.exe") + "\" \"/path:" + site + "\" /port:" + port)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                using (Process server = Process.Start(info))
                {
                    // Both streams are drained asynchronously from the start so the server cannot
                    // block on a full pipe; their text feeds the failure message.
                    var error = server.StandardError.ReadToEndAsync();
                    var standard = server.StandardOutput.ReadToEndAsync();
                    try
                    {
                        string page = null;
                        // The first address is tried up to 60 times, one second apart, and polling
                        // stops early if the server exits.
                        for (int attempt = 0; attempt < 60 && page == null && !server.HasExited; attempt++)
                        {
                            try
                            {
                                using (var client = new WebClient())
                                    page = client.DownloadString("http://localhost:" + port + addresses[0]);
                            }
                            catch (WebException)
                            {
                                Thread.Sleep(1000);
                            }
                        }
                        if (page != null)
                        {
                            using (var client = new WebClient())
                                return Array.ConvertAll(addresses, address => address == addresses[0] ? page : client.DownloadString("http://localhost:" + port + address));
                        }
                    }
                    finally
                    {
                        // The finally block runs even after the return above, so the server is
                        // always killed and waited on before pages are returned. `stopped` records
                        // whether it had already exited by itself.
                        stopped = server.HasExited;
                        if (!stopped)
                        {
                            server.Kill();
                        }
                        server.WaitForExit();
                    }
                    // Reading the results only after WaitForExit means the streams have reached
                    // their end.
                    output = standard.Result + error.Result;
                }
                // A server that was still running but never answered will not do better on a new
                // port, so the loop ends and the method throws.
                if (!stopped)
                {
                    break;
                }
            }
            throw new Xunit.Sdk.XunitException("The site was not served: " + output);
        }
    }
}
