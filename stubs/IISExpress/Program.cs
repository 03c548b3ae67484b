// Stand-in for IIS Express: takes "/path:X /port:N" and serves folder X on http://localhost:N/.
// Debian's xsp4 program stops at start-up on this Mono (its TLS types are gone from
// Mono.Security), so the ASP.NET application host that xsp4 builds is made here instead: the
// application domain comes from Mono.WebServer2 (mono-xsp4) and requests from an HttpListener.
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Hosting;

namespace IISExpress
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string path = null;
            string port = null;
            foreach (string arg in args)
            {
                if (arg.StartsWith("/path:", StringComparison.OrdinalIgnoreCase))
                {
                    // The site's base folder ends in a separator, as the hosted code joins names to it.
                    path = Path.GetFullPath(arg.Substring(6).Trim('"')).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                }
                else if (arg.StartsWith("/port:", StringComparison.OrdinalIgnoreCase))
                {
                    port = arg.Substring(6);
                }
            }
            if (path == null || port == null)
            {
                Console.WriteLine("Usage: iisexpress /path:<folder> /port:<number>");
                Environment.Exit(1);
            }
            Type hostType = Type.GetType("Mono.WebServer.BaseApplicationHost, Mono.WebServer2, Version=0.4.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756", true);
            object host = ApplicationHost.CreateApplicationHost(hostType, "/", path);
            AppDomain site = (AppDomain)hostType.GetProperty("Domain").GetValue(host);
            var server = (Server)site.CreateInstanceFromAndUnwrap(typeof(Server).Assembly.Location, typeof(Server).FullName);
            Console.WriteLine("Serving " + path + " on http://localhost:" + port + "/");
            server.Serve(port);
        }
    }

    /// <summary>
    /// Runs in the site's application domain and hands each request to ASP.NET.
    /// </summary>
    public class Server : MarshalByRefObject
    {
        /// <summary>
        /// Pages served for a folder's address, in IIS Express's order.
        /// </summary>
        private static readonly string[] DefaultDocuments = { "Default.htm", "Default.asp", "index.htm", "index.html", "iisstart.htm", "default.aspx" };

        public void Serve(string port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    // ASP.NET and the site's folders take the path unescaped ("/Basket Mix/", not "/Basket%20Mix/").
                    string page = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                    if (page.EndsWith("/"))
                    {
                        page += Array.Find(DefaultDocuments, name => File.Exists(Path.Combine(HttpRuntime.AppDomainAppPath + page, name))) ?? string.Empty;
                    }
                    HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context, page));
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    context.Response.Abort();
                }
            }
        }
    }

    /// <summary>
    /// One request of the listener as ASP.NET reads it and writes its answer.
    /// </summary>
    internal class ListenerWorkerRequest : SimpleWorkerRequest
    {
        private readonly HttpListenerContext context;

        private readonly string page;

        private readonly string filePath;

        public ListenerWorkerRequest(HttpListenerContext context, string page)
            : base(page.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            this.context = context;
            this.page = page;
            // As IIS does, the file part of the address ends at its first segment that is a file of the site
            // (a page or service); the rest is PathInfo. An address with no such segment is all file path.
            filePath = page;
            for (int end = page.IndexOf('/', 1); end > 0; end = page.IndexOf('/', end + 1))
            {
                if (File.Exists(HttpRuntime.AppDomainAppPath + page.Substring(1, end - 1)))
                {
                    filePath = page.Substring(0, end);
                    break;
                }
            }
        }

        public override string GetUriPath() => page;

        public override string GetFilePath() => filePath;

        public override string GetFilePathTranslated() => HttpRuntime.AppDomainAppPath + filePath.Substring(1).Replace('/', Path.DirectorySeparatorChar);

        public override string GetPathInfo() => page.Substring(filePath.Length);

        public override string GetRawUrl() => context.Request.RawUrl;

        public override string GetHttpVerbName() => context.Request.HttpMethod;

        public override string GetKnownRequestHeader(int index) => context.Request.Headers[GetKnownRequestHeaderName(index)];

        public override string GetUnknownRequestHeader(string name) => context.Request.Headers[name];

        public override int GetLocalPort() => context.Request.LocalEndPoint.Port;

        // The host the address names (localhost), as IIS gives it: the site's own links (Request.Url) must reach the listener.
        public override string GetServerName() => context.Request.Url.Host;

        public override void SendStatus(int statusCode, string statusDescription) => context.Response.StatusCode = statusCode;

        public override void SendKnownResponseHeader(int index, string value) => SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (name == "Content-Length")
            {
                context.Response.ContentLength64 = long.Parse(value);
            }
            else if (name == "Content-Type")
            {
                context.Response.ContentType = value;
            }
            else
            {
                // AddHeader would replace an earlier header of the name: a page's own cookie would drop the session's.
                context.Response.AppendHeader(name, value);
            }
        }

        public override void SendResponseFromMemory(byte[] data, int length) => context.Response.OutputStream.Write(data, 0, length);

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = File.OpenRead(filename))
            {
                var data = new byte[length];
                file.Position = offset;
                SendResponseFromMemory(data, file.Read(data, 0, data.Length));
            }
        }

        public override void FlushResponse(bool finalFlush)
        {
            if (finalFlush)
            {
                context.Response.Close();
            }
        }

        public override byte[] GetPreloadedEntityBody() => null;

        public override int ReadEntityBody(byte[] buffer, int size) => context.Request.InputStream.Read(buffer, 0, size);
    }
}
