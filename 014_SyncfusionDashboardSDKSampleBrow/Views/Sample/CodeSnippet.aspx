<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<% var sample = (SamplesTreeViewModel)Model; %>
<!DOCTYPE html>
<html>
<head><title><%: ViewBag.Title %></title></head>
<body>
    <h2><%: sample.Title %></h2>
    <% foreach (var path in sample.Code) { %>
        <h3><%: path %></h3>
        <pre class="code" data-path="<%: path %>"></pre>
    <% } %>
    <script type="text/javascript">
        Array.prototype.forEach.call(document.querySelectorAll("pre.code"), function (pre) {
            var request = new XMLHttpRequest();
            var options = JSON.stringify({ defaultCode: true, needJS: true, needCSS: true });
            request.open("GET", "<%: Url.Action("GetCode", "Sample") %>?path=" + encodeURIComponent(pre.getAttribute("data-path")) + "&prop=" + encodeURIComponent(options));
            request.onload = function () { pre.textContent = request.responseText; };
            request.send();
        });
    </script>
</body>
</html>
