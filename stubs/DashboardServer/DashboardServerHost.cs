// Stand-in for the dashboard server (its REST end points as part 023's UserManager calls them, the URLs of
// 023 Model/ServerConstants.cs): a token for the one user and password of its settings, its version from a
// setting, users and groups, categories, and the dashboards, data sources, widgets and files published to it,
// kept in its store folder. No sign-in service is rebuilt: single sign-on is answered as not enabled.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DashboardServerStandIn
{
    /// <summary>
    /// Serves the dashboard server's end points over HTTP on loopback.
    /// </summary>
    public sealed class DashboardServerHost : IDisposable
    {
        /// <summary>The item type that each publish end point adds or updates.</summary>
        private static readonly Dictionary<string, string> PublishApis = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "/api/v4.0/dashboards", "Dashboard" },
            { "/api/v2.0/dashboards/data-sources", "Datasource" },
            { "/api/v4.0/dashboards/widgets", "Widget" },
            { "/api/v3.0/files", "File" },
        };

        private readonly HttpListener listener = new HttpListener();
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly NameValueCollection settings;
        private readonly string store;
        private readonly string index;
        private readonly List<StoredItem> items;

        /// <summary>
        /// A server with the settings of its config file (Version, User, Password, FirstName, LastName, Email, Groups,
        /// Categories, Store); the categories not yet in the store are added to it.
        /// </summary>
        public DashboardServerHost(NameValueCollection settings)
        {
            this.settings = settings;
            this.store = Path.GetFullPath(settings["Store"]);
            this.index = Path.Combine(this.store, "items.json");
            Directory.CreateDirectory(this.store);
            this.items = File.Exists(this.index) ? JsonConvert.DeserializeObject<List<StoredItem>>(File.ReadAllText(this.index)) : new List<StoredItem>();
            foreach (string category in List("Categories").Where(c => !this.items.Any(i => i.ItemType == "Category" && i.Name == c)))
            {
                this.items.Add(new StoredItem { Id = Guid.NewGuid(), Name = category, ItemType = "Category" });
            }

            this.Save();
        }

        /// <summary>Starts serving on the port (0: a free one) and returns the server's address.</summary>
        public string Start(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            string url = "http://127.0.0.1:" + port;
            this.listener.Prefixes.Add(url + "/");
            this.listener.Start();
            new Thread(this.Serve) { IsBackground = true }.Start();
            return url;
        }

        public void Dispose()
        {
            this.listener.Close();
        }

        private IEnumerable<string> List(string key)
        {
            return (this.settings[key] ?? string.Empty).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0);
        }

        private void Save()
        {
            File.WriteAllText(this.index, JsonConvert.SerializeObject(this.items, Formatting.Indented));
        }

        private void Serve()
        {
            while (this.listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (Exception exception) when (exception is HttpListenerException || exception is ObjectDisposedException || exception is InvalidOperationException)
                {
                    return;
                }

                int status = 200;
                object answer;
                try
                {
                    answer = this.Answer(context.Request, ref status);
                }
                catch (Exception exception)
                {
                    status = 500;
                    answer = new { Message = exception.Message };
                }

                byte[] bytes = answer as byte[] ?? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.StatusCode = status;
                context.Response.ContentType = answer is byte[] ? "application/octet-stream" : "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private object Answer(HttpListenerRequest request, ref int status)
        {
            string body = new StreamReader(request.InputStream).ReadToEnd();
            string path = request.Url.AbsolutePath.TrimEnd('/');
            string method = request.HttpMethod;
            if (Is(path, "/api/token") && method == "POST")
            {
                var form = body.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : string.Empty);
                string reason = !form.ContainsKey("grant_type") || form["grant_type"] != "password" ? "Unsupported grant type" :
                    !string.Equals(form["username"], this.settings["User"], StringComparison.OrdinalIgnoreCase) ? "User not found" :
                    form["password"] != this.settings["Password"] ? "Invalid password" : null;
                if (reason != null)
                {
                    status = 400;
                    return new { LoginResult = "False", LoginStatusInfo = reason };
                }

                string token = Guid.NewGuid().ToString("N");
                this.tokens.Add(token);
                return new { access_token = token, token_type = "bearer", LoginResult = "True" };
            }

            if (Is(path, "/api/server-version/get"))
            {
                return this.settings["Version"];
            }

            if (Is(path, "/api/sso-settings/get"))
            {
                return new { IsEnabled = false };
            }

            string authorization = request.Headers["Authorization"] ?? string.Empty;
            if (!authorization.StartsWith("Bearer ", StringComparison.Ordinal) || !this.tokens.Contains(authorization.Substring(7)))
            {
                status = 401;
                return new { Message = "Authorization has been denied for this request." };
            }

            string[] parts = path.Split('/');
            string user = this.settings["User"];
            var groups = this.List("Groups").Select((name, i) => new { Id = i + 1, Name = name }).ToList();
            if (Is(path, "/api/v1.0/users"))
            {
                // Lists only the one configured user, with UserId fixed at 1, whereas the real
                // server lists every user it holds.
                return new[] { this.User() };
            }

            if (path.StartsWith("/api/v2.0/users/", StringComparison.OrdinalIgnoreCase))
            {
                return Found(string.Equals(Uri.UnescapeDataString(parts[4]), user, StringComparison.OrdinalIgnoreCase) ? this.User() : null, ref status);
            }

            if (Is(path, "/api/v2.0/groups"))
            {
                return groups;
            }

            if (path.StartsWith("/api/v1.0/groups/", StringComparison.OrdinalIgnoreCase) && parts.Length == 6)
            {
                // Any group id from the Groups setting answers with that same single user as its
                // only member, whereas the real server returns each group's own members; group ids
                // here are only positions in the setting, counted from 1.
                return Found(groups.Any(g => g.Id.ToString() == parts[4]) ? new[] { this.User() } : null, ref status);
            }

            if ((Is(path, "/api/v4.0/items") || Is(path, "/api/v3.0/items")) && method == "GET")
            {
                string type = request.QueryString["itemType"];
                return new { Result = this.items.Where(i => string.Equals(i.ItemType, type, StringComparison.OrdinalIgnoreCase)).Select(this.Detail) };
            }

            if (Is(path, "/api/dashboards/widgets/get"))
            {
                return new { Result = this.items.Where(i => i.ItemType == "Widget").Select(this.Detail) };
            }

            if (path.StartsWith("/api/v3.0/items/", StringComparison.OrdinalIgnoreCase) && parts.Length == 6 && parts[5] == "download")
            {
                var file = this.items.FirstOrDefault(i => i.ItemType == "File" && i.Id.ToString() == parts[4]);
                return Found(file != null ? File.ReadAllBytes(this.Content(file)) : null, ref status);
            }

            JObject json = body.Length > 0 && request.ContentType == "application/json" ? JObject.Parse(body) : new JObject();
            if (Is(path, "/api/dashboards/download") || Is(path, "/api/dashboards/data-sources/download") || Is(path, "/api/dashboards/widgets/download"))
            {
                var item = this.items.FirstOrDefault(i => i.ItemType != "Category" && i.Id == (Guid)json["ItemId"]);
                return new { Status = item != null, StatusMessage = item != null ? "Success" : "The item does not exist.", FileContent = item != null ? File.ReadAllBytes(this.Content(item)) : null };
            }

            if (Is(path, "/api/items/is-name-exists"))
            {
                return this.Named((string)json["ItemName"], (Guid?)json["CategoryId"], (string)json["ItemType"]) != null;
            }

            if (Is(path, "/api/favorites/edit"))
            {
                var item = this.items.FirstOrDefault(i => i.Id == (Guid)json["ItemId"]);
                if (item != null)
                {
                    item.IsFavorite = (bool)json["Favorite"];
                    this.Save();
                }

                return item != null;
            }

            string itemType;
            if (PublishApis.TryGetValue(path, out itemType) && (method == "POST" || method == "PUT"))
            {
                return this.Publish(json, itemType, method == "PUT", ref status);
            }

            status = 404;
            return new { Message = "No end point " + method + " " + path };
        }

        /// <summary>
        /// Adds an item (POST) or replaces the content and details of the item of that id, or of that name in that
        /// category (PUT); the item's file is kept in the store.
        /// </summary>
        private object Publish(JObject json, string itemType, bool update, ref int status)
        {
            string name = (string)json["Name"];
            Guid? categoryId = (Guid?)json["CategoryId"];
            var category = this.items.FirstOrDefault(i => i.ItemType == "Category" && i.Id == categoryId);
            var item = update && json["ItemId"].Type == JTokenType.Null ? this.Named(name, categoryId, itemType) :
                update ? this.items.FirstOrDefault(i => i.ItemType == itemType && i.Id == (Guid)json["ItemId"]) : null;
            string refusal = string.IsNullOrEmpty(name) ? "The item name is empty." :
                itemType == "Dashboard" && category == null ? "The category does not exist." :
                update && item == null ? "The item does not exist." :
                !update && this.Named(name, categoryId, itemType) != null ? "An item of that name already exists." : null;
            if (refusal != null)
            {
                status = update && item == null ? 404 : 400;
                return new { Status = false, StatusCode = status.ToString(), Message = refusal };
            }

            if (item == null)
            {
                item = new StoredItem { Id = Guid.NewGuid(), ItemType = itemType };
                this.items.Add(item);
            }

            item.Name = name;
            item.Description = (string)json["Description"];
            item.VersionComment = (string)json["VersionComment"];
            item.CategoryId = category != null ? category.Id : Guid.Empty;
            item.IsPublic = (bool)json["IsPublic"];
            item.IsUnlisted = (bool)json["IsUnlisted"];
            item.Extension = (string)json["Extension"] ?? item.Extension;
            item.Version++;
            File.WriteAllBytes(this.Content(item), json["ItemContent"].ToObject<byte[]>());
            this.Save();
            return new { Status = true, Message = (update ? "Updated " : "Published ") + item.Id };
        }

        /// <summary>The item of that name and type in that category (any category when none is named).</summary>
        private StoredItem Named(string name, Guid? categoryId, string itemType)
        {
            return this.items.FirstOrDefault(i => string.Equals(i.ItemType, itemType, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase) && (categoryId == null || i.CategoryId == categoryId));
        }

        private string Content(StoredItem item)
        {
            return Path.Combine(this.store, item.Id.ToString("N"));
        }

        private object Detail(StoredItem item)
        {
            var category = this.items.FirstOrDefault(i => i.ItemType == "Category" && i.Id == item.CategoryId);
            return new
            {
                item.Id,
                item.Name,
                item.Description,
                CanDownload = item.ItemType != "Category",
                item.IsFavorite,
                item.IsPublic,
                item.IsUnlisted,
                item.CategoryId,
                CategoryName = category != null ? category.Name : null,
                item.Extension,
            };
        }

        private object User()
        {
            string first = this.settings["FirstName"], last = this.settings["LastName"];
            return new { UserId = 1, UserName = this.settings["User"], FirstName = first, LastName = last, DisplayName = (first + " " + last).Trim(), Email = this.settings["Email"], IsActiveDirectoryUser = false, IsAzureAdUser = false };
        }

        private static object Found(object answer, ref int status)
        {
            if (answer == null)
            {
                status = 404;
                return new { Message = "Not found" };
            }

            return answer;
        }

        private static bool Is(string path, string api)
        {
            return string.Equals(path, api, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>An item as the store keeps it.</summary>
        private sealed class StoredItem
        {
            public Guid Id { get; set; }

            public string Name { get; set; }

            public string Description { get; set; }

            public string VersionComment { get; set; }

            public string ItemType { get; set; }

            public Guid CategoryId { get; set; }

            public bool IsPublic { get; set; }

            public bool IsUnlisted { get; set; }

            public bool IsFavorite { get; set; }

            public string Extension { get; set; }

            public int Version { get; set; }
        }
    }
}
