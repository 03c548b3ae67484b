<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<% var sample = (SamplesTreeViewModel)Model; %>
<!DOCTYPE html>
<html>
<head>
    <title><%: ViewBag.Title %></title>
    <script type="text/javascript">
        var codeSnippetData = <%= Session["codeSnippetData"] ?? "{}" %>;
        var onDemandTabData = <%= Session["onDemandTabData"] ?? "[]" %>;
        function search(text) {
            var request = new XMLHttpRequest();
            request.open("GET", "<%: Url.Action("GetFilterdData", "Sample") %>?filterText=" + encodeURIComponent(text));
            request.onload = function () {
                var list = document.getElementById("found");
                list.innerHTML = "";
                JSON.parse(request.responseText).forEach(function (category) {
                    (function add(path, nodes) {
                        nodes.forEach(function (item) {
                            if (item.Samples && item.Samples.length) {
                                add(path + item.Name + " - ", item.Samples);
                                return;
                            }
                            var entry = document.createElement("li");
                            entry.textContent = path + item.Name;
                            list.appendChild(entry);
                        });
                    })(category.Name + " - ", category.Samples || []);
                });
            };
            request.send();
        }
    </script>
</head>
<body>
    <h1>Dashboard SDK Sample Browser</h1>
    <input type="search" placeholder="Search samples" oninput="search(this.value)" />
    <ul id="found"></ul>
    <% // A group lists its samples and groups; a sample's address is the path of names the routes read.
       Func<SamplesSchemaViewModel, string, string> tree = null;
       tree = (node, path) => node.Samples != null && node.Samples.Count > 0
           ? Html.Encode(node.Name) + "<ul>" + string.Concat(node.Samples.Select(item => "<li>" + tree(item, path + "/" + item.Name) + "</li>")) + "</ul>"
           : "<a href=\"" + Html.Encode(Url.Content("~/" + path)) + "\">" + Html.Encode(node.Name) + "</a>"; %>
    <ul>
    <% foreach (var category in MvcApplication.SamplesSchemaCollection) { %>
        <li><%= tree(category, category.Name) %></li>
    <% } %>
    </ul>
    <h2><%: sample.Title %></h2>
    <p>
        <a href="<%: Url.Action("CodeSnippet", "Sample", new { id = sample.Id }) %>">Code</a> |
        <a href="<%: Url.Action("Information", "Sample", new { id = sample.Id }) %>">Information</a>
    </p>
    <iframe src="<%: Url.Action("GetDashboard", "Sample", new { id = sample.Id }) %>" width="100%" height="600"></iframe>
</body>
</html>
