using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.DashboardDesigner.Security.Model;
using Xunit;

namespace DashboardDesignerSecurity.Tests
{
    /// <summary>
    /// The designer's user manager against a small dashboard server on loopback that keeps one
    /// account and a few items.
    /// </summary>
    public class UserManagerTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string server;
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly Guid dashboardId = Guid.NewGuid();
        private readonly byte[] dashboardFile = Encoding.UTF8.GetBytes("a dashboard package");
        private readonly string accessToken = Guid.NewGuid().ToString("N");

        public UserManagerTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = "http://127.0.0.1:" + port + "/bi";
            listener.Prefixes.Add(server + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            Directory.CreateDirectory(folder);
            UserManager._token = null;
        }

        public void Dispose()
        {
            listener.Close();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LogOnListsAndDownloadsTheUsersDashboards()
        {
            var manager = new UserManager(server, "ann", "secret");

            Token token = manager.GenerateToken();
            Assert.Equal("True", token.LoginResult);

            var items = manager.GetItems(PublishType.Local).Result;
            var item = Assert.Single(items);
            Assert.Equal("Sales", item.Name);
            Assert.Equal("Reports", item.CategoryName);

            ItemResponse response = manager.DownloadItem(item.Id, PublishType.Dashboard);
            Assert.True(response.Status);
            Assert.Equal(dashboardFile, response.FileContent);
        }

        [Fact]
        public void RefusedLogOnCarriesTheServersReason()
        {
            Token token = new UserManager(server, "ann", "wrong").GenerateToken();

            Assert.NotEqual("True", token.LoginResult);
            Assert.Equal("Invalid password", token.LoginStatusInfo);
        }

        [Fact]
        public void RequestsWithoutAValidLogOnAreRefused()
        {
            var exception = Assert.Throws<WebException>(() => new UserManager(server, "ann", "wrong").GetItems(PublishType.Dashboard));

            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)exception.Response).StatusCode);
        }

        [Fact]
        public void SavedAccountLogsOnAgainAtStart()
        {
            string path = Path.Combine(folder, "loginusers.dat");
            var designer = new UserManager(path, folder);
            var ann = new UserInformation { Server = server, UserName = "ann", Password = "secret", FullName = "Ann Lee" };
            designer.AddUser(ann);
            designer.CurrentUser = ann;

            var restarted = new UserManager(path, folder);
            var token = (Token)restarted.LoadUserInformation();

            Assert.Equal("True", token.LoginResult);
            Assert.Equal("Ann Lee", restarted.CurrentUser.FullName);
            Assert.Same(restarted.CurrentUser, restarted.UserDetails.Single());
            Assert.True(restarted.IsLogOnValid().Item1);
            Assert.Equal("Sales", restarted.GetItems(PublishType.Dashboard).Result.Single().Name);
            Assert.Throws<DesignerSecurityException>(() => restarted.AddUser(new UserInformation { Server = server, UserName = "ann" }));
        }

        /// <summary>
        /// Answers the token, item list and download end points the way the dashboard server does.
        /// </summary>
        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                var request = context.Request;
                string body = new StreamReader(request.InputStream).ReadToEnd();
                string path = request.Url.AbsolutePath.Substring("/bi".Length);
                int status = 200;
                object answer;
                if (path == "/api/token")
                {
                    var form = body.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]));
                    bool valid = form["grant_type"] == "password" && form["username"] == "ann" && form["password"] == "secret";
                    status = valid ? 200 : 400;
                    answer = valid
                        ? (object)new Dictionary<string, string> { { "access_token", accessToken }, { "LoginResult", "True" } }
                        : new Dictionary<string, string> { { "LoginResult", "False" }, { "LoginStatusInfo", "Invalid password" } };
                }
                else if (request.Headers["Authorization"] != "Bearer " + accessToken)
                {
                    status = 401;
                    answer = new { Message = "Authorization has been denied for this request." };
                }
                else if (path == "/api/v4.0/items" && request.HttpMethod == "GET")
                {
                    var items = new List<object>();
                    if (request.QueryString["itemType"] == "Dashboard")
                    {
                        items.Add(new { Id = dashboardId, Name = "Sales", CategoryName = "Reports", CanDownload = true });
                    }

                    answer = new { Result = items };
                }
                else if (path == "/api/Dashboards/download" && request.HttpMethod == "POST" && request.ContentType == "application/json")
                {
                    bool found = (Guid)JObject.Parse(body)["ItemId"] == dashboardId;
                    answer = new { Status = found, StatusMessage = found ? "Success" : "Not found", FileContent = found ? dashboardFile : null };
                }
                else
                {
                    status = 404;
                    answer = new { Message = "No end point " + path };
                }

                byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
