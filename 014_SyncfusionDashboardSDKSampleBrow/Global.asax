<%@ Application Codebehind="src/Global.asax.cs" Inherits="Syncfusion.DashboardSDK.SampleBrowser.MvcApplication" Language="C#" %>
