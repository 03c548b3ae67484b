<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<% var sample = (SamplesTreeViewModel)Model; %>
<!DOCTYPE html>
<html>
<head>
    <title><%: ViewBag.PageTitle %></title>
    <script type="text/javascript" src="<%: Url.Content("~/Scripts/dashboardviewer.js") %>"></script>
</head>
<body>
    <p><%: ViewBag.Description %></p>
    <div id="dashboard" data-service-url="<%: ViewBag.ServiceUrl %>"
         data-dashboard-path="<%: ViewBag.RootPath + "\\\\" + sample.Dashboard %>"
         data-server-url="<%: ViewBag.DashboardServerUrl %>"></div>
</body>
</html>
