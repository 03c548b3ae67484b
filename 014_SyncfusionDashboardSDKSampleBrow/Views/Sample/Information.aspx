<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<% var sample = (SamplesTreeViewModel)Model; %>
<!DOCTYPE html>
<html>
<head><title><%: ViewBag.Title %></title></head>
<body>
    <h2><%: sample.Title %></h2>
    <p><%: sample.Description %></p>
</body>
</html>
