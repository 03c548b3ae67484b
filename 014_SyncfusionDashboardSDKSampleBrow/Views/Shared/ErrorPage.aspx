<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Dashboard SDK Sample Browser - Error</title></head>
<body>
    <h1>Dashboard SDK Sample Browser</h1>
    <p>The sample you asked for is not in the sample browser.</p>
    <ul>
    <% foreach (var sample in MvcApplication.SamplesCollection) { %>
        <li><a href="<%: Url.Content("~/" + sample.ParentName + "/" + sample.Name) %>"><%: sample.ParentName %> - <%: sample.Name %></a></li>
    <% } %>
    </ul>
</body>
</html>
