/*
 * Builds a temporary Web Forms site and checks the HTML that the pivot controls render. It copies
 * the test's DLLs into bin and writes a Default.aspx that sets schema designer properties in
 * Page_Load. It then runs iisexpress.exe under mono on a free port and polls until the page is
 * served. Finally it kills the server and deletes the site.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace DashboardJavaScript.Tests
{
    public class ServerControlTests
    {
        [Fact]
        public void WebFormsPivotGridWritesOneContainerAndRegistersItsScript()
        {
            string site = Path.Combine(Path.GetTempPath(), "pivot-webforms-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(dll, Path.Combine(site, "bin", Path.GetFileName(dll)));
            File.WriteAllText(Path.Combine(site, "Default.aspx"),
                "<%@ Page Language=\"C#\" %>\n" +
                "<%@ Register TagPrefix=\"ej\" Namespace=\"Syncfusion.Dashboard.JavaScript.Web\" Assembly=\"Syncfusion.Dashboard.JavaScript\" %>\n" +
                "<script runat=\"server\">void Page_Load(object s, EventArgs e) { Schema1.OlapSettings.ShowKPI = true; Schema1.Height = \"300px\"; }</script>\n" +
                "<html><body><form id=\"form1\" runat=\"server\"><ej:PivotGrid ID=\"PivotGrid1\" runat=\"server\" Url=\"/api/pivot\" /><ej:PivotSchemaDesigner ID=\"Schema1\" runat=\"server\" /></form></body></html>\n");

            // Port 0 makes the OS assign a free port; the listener is read and stopped so the
            // server can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The path goes four levels up from the test output folder to the built server.
            string host = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/IISExpress/bin/Debug/iisexpress.exe"));
            var start = new ProcessStartInfo("mono", "\"" + host + "\" \"/path:" + site + "\" /port:" + port) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process server = Process.Start(start))
            {
                try
                {
                    string page = null;
                    // The server is given up to 60 tries, one second apart, to start; the loop
                    // ends at the first successful download.
                    for (int attempt = 0; attempt < 60 && page == null; attempt++)
                    {
                        try
                        {
                            using (var client = new WebClient())
                                page = client.DownloadString("http://localhost:" + port + "/Default.aspx");
                        }
                        catch (WebException)
                        {
                            Thread.Sleep(1000);
                        }
                    }
                    Assert.NotNull(page);
                    // Splitting on the container tag gives one more piece than there are matches,
                    // so this asserts exactly one PivotGrid1 div.
                    Assert.Equal(1, page.Split(new[] { "<div id=\"PivotGrid1\">" }, StringSplitOptions.None).Length - 1);
                    Assert.Contains("$(\"#PivotGrid1\").ejPivotGrid({\"url\":\"/api/pivot\"", page);
                    // The values set in Page_Load must appear in the serialized options as showKpi
                    // and height.
                    Assert.Contains("$(\"#Schema1\").ejPivotSchemaDesigner({\"Olap\":{\"showKpi\":true},\"height\":\"300px\"", page);
                }
                finally
                {
                    // This runs in finally, so the server is killed even when an assertion fails.
                    server.Kill();
                    Directory.Delete(site, true);
                }
            }
        }
    }
}
