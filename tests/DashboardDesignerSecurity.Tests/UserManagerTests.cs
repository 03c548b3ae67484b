/*
 * Runs the designer's UserManager against a local DashboardServerHost set up with one account, one
 * group and one category, with its store inside a temp folder. The constructor starts the host and
 * keeps the address it returns for every manager. It also clears the static token, so no test
 * reuses another test's logon. Dispose stops the host before deleting the folder that holds the
 * store. The tests cover logging on, publishing, updating, listing and downloading, a refused
 * logon, an unauthenticated request, and a saved account that logs on again.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using DashboardServerStandIn;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.DashboardDesigner.Security.Model;
using Xunit;

namespace DashboardDesignerSecurity.Tests
{
    /// <summary>
    /// The designer's user manager against the dashboard server stand-in (stubs/DashboardServer) on a free
    /// loopback port, with one account and the category Reports.
    /// </summary>
    public class UserManagerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly DashboardServerHost host;
        private readonly string server;

        public UserManagerTests()
        {
            Directory.CreateDirectory(folder);
            host = new DashboardServerHost(new NameValueCollection
            {
                { "Version", "4.2.0.0" }, { "User", "ann" }, { "Password", "secret" }, { "FirstName", "Ann" }, { "LastName", "Lee" },
                { "Groups", "Sales" }, { "Categories", "Reports" }, { "Store", Path.Combine(folder, "store") },
            });
            // Port 0 lets the host pick a free port; Start returns the address the managers
            // connect to.
            server = host.Start(0);
            // _token is static and shared by all instances; without this reset, one test's logon
            // could leak into the next.
            UserManager._token = null;
        }

        public void Dispose()
        {
            host.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void LogOnPublishesListsAndDownloadsTheUsersDashboards()
        {
            var manager = new UserManager(server, "ann", "secret");
            // GenerateToken logs on; success shows as the string "True" in LoginResult.
            Token token = manager.GenerateToken();
            Assert.Equal("True", token.LoginResult);
            Assert.Equal("4.2.0.0", manager.GetServerVersion());
            Assert.Equal("Ann Lee", manager.GetUserDetail().DisplayName);

            string file = Path.Combine(folder, "temp.sydx");
            File.WriteAllText(file, "a dashboard package");
            // With one category configured, Single yields Reports and fails if the server lists
            // any other count.
            var category = manager.AllCategories().Result.Select(i => new PublishCategory { CategoryId = i.Id, CategoryName = i.Name }).Single();
            Assert.True(manager.PublishItem(file, "Sales", "Units", category, PublishType.Dashboard, false, ".sydx", false).Status);
            Assert.True(manager.IsItemPresent("Sales", category, PublishType.Dashboard.ToString()));
            // Publishing the same name into the same category again is refused, with the status
            // code "400" as a string.
            ApiItemResponse again = manager.PublishItem(file, "Sales", "Units", category, PublishType.Dashboard, false, ".sydx", false);
            Assert.False(again.Status);
            Assert.Equal("400", again.StatusCode);
            File.WriteAllText(file, "the edited package");
            // UpdateItem replaces the content of the existing item; the download below must return
            // this edited text.
            Assert.True(manager.UpdateItem(file, "Sales", "Units", "edited", category, PublishType.Dashboard, true, false).Status);

            // There must still be exactly one item, so the update did not create a second one.
            var item = Assert.Single(manager.GetItems(PublishType.Local).Result);
            Assert.Equal("Sales", item.Name);
            Assert.Equal("Reports", item.CategoryName);
            ItemResponse response = manager.DownloadItem(item.Id, PublishType.Dashboard);
            Assert.True(response.Status);
            // The downloaded bytes, read as UTF-8, must match the text written last.
            Assert.Equal("the edited package", Encoding.UTF8.GetString(response.FileContent));
        }

        [Fact]
        public void RefusedLogOnCarriesTheServersReason()
        {
            Token token = new UserManager(server, "ann", "wrong").GenerateToken();

            Assert.NotEqual("True", token.LoginResult);
            // On a refused logon, LoginStatusInfo carries the server's reason text.
            Assert.Equal("Invalid password", token.LoginStatusInfo);
        }

        [Fact]
        public void RequestsWithoutAValidLogOnAreRefused()
        {
            // Without a valid logon, GetItems throws a WebException whose response is an
            // HttpWebResponse with status 401.
            var exception = Assert.Throws<WebException>(() => new UserManager(server, "ann", "wrong").GetItems(PublishType.Dashboard));

            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)exception.Response).StatusCode);
        }

        [Fact]
        public void SavedAccountLogsOnAgainAtStart()
        {
            string path = Path.Combine(folder, "loginusers.dat");
            // This constructor takes the saved-users file and a folder; nothing is written to the
            // file until AddUser runs.
            var designer = new UserManager(path, folder);
            var ann = new UserInformation { Server = server, UserName = "ann", Password = "secret", FullName = "Ann Lee" };
            designer.AddUser(ann);
            designer.CurrentUser = ann;

            // A second manager on the same file acts as the restarted designer.
            var restarted = new UserManager(path, folder);
            // LoadUserInformation returns an object; here it is the Token from logging on again
            // with the saved credentials.
            var token = (Token)restarted.LoadUserInformation();

            Assert.Equal("True", token.LoginResult);
            Assert.Equal("Ann Lee", restarted.CurrentUser.FullName);
            // CurrentUser must be the same instance as the only entry in UserDetails, not a copy.
            Assert.Same(restarted.CurrentUser, restarted.UserDetails.Single());
            Assert.True(restarted.IsLogOnValid().Item1);
            Assert.Equal("Reports", restarted.AllCategories().Result.Single().Name);
            // A second account with the same server and user name throws
            // DesignerSecurityException.
            Assert.Throws<DesignerSecurityException>(() => restarted.AddUser(new UserInformation { Server = server, UserName = "ann" }));
        }
    }
}
