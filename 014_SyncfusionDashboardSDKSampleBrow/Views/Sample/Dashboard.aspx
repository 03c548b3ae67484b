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
                    (category.Samples || []).forEach(function (item) {
                        var entry = document.createElement("li");
                        entry.textContent = category.Name + " - " + item.Name;
                        list.appendChild(entry);
                    });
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
    <ul>
    <% foreach (var category in MvcApplication.SamplesSchemaCollection) { %>
        <li><%: category.Name %>
            <ul>
            <% foreach (var item in MvcApplication.SamplesCollection.Where(s => s.ParentName == category.Name)) { %>
                <li><a href="<%: Url.Content("~/" + item.ParentName + "/" + item.Name) %>"><%: item.Name %></a></li>
            <% } %>
            </ul>
        </li>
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
