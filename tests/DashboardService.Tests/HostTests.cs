/*
 * Exercises the service host over HTTP through the fixture's Get, PostJson, Client, Url and Folder
 * members: the existence marker and version answers, the culture script read from the host's
 * folder, the error answer to an unknown job, and the access token checks. Each test class gets
 * one fixture instance that all of its tests share. SecurityTests takes the secure fixture but
 * stores it as a ServiceHostFixture, so it calls the same members. Both classes join the
 * "Dashboard service" collection, as JobTests does, so xUnit runs them one after another rather
 * than in parallel. Answer turns a response body into a dictionary, and JobTests reuses it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;
using Xunit;

namespace DashboardService.Tests
{
    /// <summary>
    /// xUnit matches a collection by this string, so every class that names "Dashboard service"
    /// runs serially against the hosts; a class whose string differs would run in parallel with
    /// them.
    /// </summary>
    [CollectionDefinition("Dashboard service")]
    public class DashboardServiceCollection
    {
    }

    [Collection("Dashboard service")]
    public class HostTests : IClassFixture<ServiceHostFixture>
    {
        private readonly ServiceHostFixture host;

        /// <summary>
        /// xUnit passes the class fixture in, so every test here talks to the same running host.
        /// </summary>
        public HostTests(ServiceHostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Blocks on .Result to read the body, then parses it as a JSON object; a body that is a
        /// bare string or an array would fail this cast. It uses a default serializer, so it is
        /// bound by that serializer's default length limit, unlike the unlimited one in JobTests.
        /// </summary>
        internal static Dictionary<string, object> Answer(System.Net.Http.HttpResponseMessage response)
        {
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void ServiceAnswersIsServiceExistsAndVersion()
        {
            // Contains rather than Equal, so quotes or other wrapping around the fixed marker text
            // still pass.
            Assert.Contains("RGFzaGJvYXJkU2VydmljZUV4aXN0cw==", this.host.Get("IsServiceExists"));
            Assert.Matches("^\"\\d+\\.\\d+\\.\\d+\\.\\d+\"$", this.host.Get("Version"));
        }

        [Fact]
        public void CultureScriptIsReadFromTheCultureFolder()
        {
            // The culture script is a file the host reads from a cultures folder under its own
            // folder, named by the culture code, so it is written before the request is sent.
            Directory.CreateDirectory(Path.Combine(this.host.Folder, "cultures"));
            File.WriteAllText(Path.Combine(this.host.Folder, "cultures", "ej.culture.de-DE.min.js"), "culture('de-DE');");
            // A GET carries the whole request as URL-escaped JSON in the arguments query value,
            // and methodName picks the job just as it does in a POST body.
            var response = this.host.Client.GetAsync(this.host.Url + "/ProcessRequestForGet?arguments=" + Uri.EscapeDataString("{\"methodName\":\"GetCultureScript\",\"culture\":\"de-DE\"}")).Result;
            Assert.Equal("application/javascript", response.Content.Headers.ContentType.MediaType);
            Assert.Contains("culture('de-DE');", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void UnknownMethodNameIsAnsweredAsAnError()
        {
            // An unknown methodName still gets an answer body rather than an HTTP error: Status is
            // false and Message names the job.
            var answer = Answer(this.host.PostJson("ProcessRequestForPost", new { methodName = "GetDashboardScreenshot" }));
            Assert.Equal(false, answer["Status"]);
            Assert.Contains("GetDashboardScreenshot", (string)answer["Message"]);
        }
    }

    [Collection("Dashboard service")]
    public class SecurityTests : IClassFixture<SecureServiceHostFixture>
    {
        /// <summary>
        /// Typed as the base fixture so the same members serve both hosts; the assignment in the
        /// constructor compiles only because the secure fixture converts to this type.
        /// </summary>
        private readonly ServiceHostFixture host;

        public SecurityTests(SecureServiceHostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public void DataRequestNeedsTheAccessToken()
        {
            // With no currentUser at all, a job that needs a token is refused with 401 before it
            // runs.
            var request = new { methodName = "LoadLayout", currentUser = (string)null };
            Assert.Equal(HttpStatusCode.Unauthorized, this.host.PostJson("ProcessRequestForPost", request).StatusCode);

            // GetAccessToken answers a JSON string, so the body is deserialized once more to get
            // the bare token; an empty domain name is accepted here.
            string token = new JavaScriptSerializer().Deserialize<string>(this.host.PostJson("GetAccessToken", new { domainName = string.Empty }).Content.ReadAsStringAsync().Result);
            // currentUser is itself a JSON text holding AccessToken, placed as a string inside the
            // JSON body, so it is serialized twice.
            var user = new JavaScriptSerializer().Serialize(new { AccessToken = token });
            var allowed = this.host.PostJson("ProcessRequestForPost", new { methodName = "LoadLayout", currentUser = user });
            Assert.Equal(HttpStatusCode.OK, allowed.StatusCode);

            // Any change to the token, here one extra leading character, must turn the same
            // request back into a 401.
            var forged = new JavaScriptSerializer().Serialize(new { AccessToken = "x" + token });
            Assert.Equal(HttpStatusCode.Unauthorized, this.host.PostJson("ProcessRequestForPost", new { methodName = "LoadLayout", currentUser = forged }).StatusCode);
        }

        [Fact]
        public void TokenIsAskedForTheJobTheRequestRuns()
        {
            // A job that needs no token runs without one (and answers that no dashboard is loaded); the job
            // is the body's own methodName, not one nested deeper.
            Assert.Contains("Initialize", (string)HostTests.Answer(this.host.PostJson("ProcessRequestForPost", new { methodName = "GetWidgetInfo" }))["Message"]);
            Assert.Equal(HttpStatusCode.Unauthorized, this.host.PostJson("ProcessRequestForPost", new { filter = new { methodName = "GetWidgetInfo" }, methodName = "LoadLayout" }).StatusCode);
            string arguments = new JavaScriptSerializer().Serialize(new { filter = new { methodName = "GetCultureScript" }, methodName = "LoadLayout" });
            // The same rule holds for GET: the nested GetCultureScript does not count, and the
            // top-level LoadLayout still asks for a token.
            Assert.Equal(HttpStatusCode.Unauthorized, this.host.Client.GetAsync(this.host.Url + "/ProcessRequestForGet?arguments=" + Uri.EscapeDataString(arguments)).Result.StatusCode);
        }

        [Fact]
        public void TokenServesOnlyTheDomainItWasIssuedTo()
        {
            // This token is issued for one domain, and the Origin header of later requests is
            // checked against it.
            string token = new JavaScriptSerializer().Deserialize<string>(this.host.PostJson("GetAccessToken", new { methodName = "GetAccessToken", domainName = "http://portal.test" }).Content.ReadAsStringAsync().Result);
            string body = new JavaScriptSerializer().Serialize(new { methodName = "LoadLayout", currentUser = new JavaScriptSerializer().Serialize(new { AccessToken = token }) });
            foreach (var origin in new[] { "http://portal.test", "http://other.test" })
            {
                // A new request message is built on each pass because HttpClient does not send the
                // same HttpRequestMessage twice.
                var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, this.host.Url + "/ProcessRequestForPost") { Content = new System.Net.Http.StringContent(body, System.Text.Encoding.UTF8, "application/json") };
                request.Headers.Add("Origin", origin);
                // Only the issuing origin gets OK; the same token sent from any other origin gets
                // 401.
                Assert.Equal(origin == "http://portal.test" ? HttpStatusCode.OK : HttpStatusCode.Unauthorized, this.host.Client.SendAsync(request).Result.StatusCode);
            }
        }
    }
}
