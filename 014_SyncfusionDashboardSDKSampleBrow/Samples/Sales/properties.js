var serviceUrl = "http://localhost:8090/DashboardService.svc";
var dashboardPath = "Sales/SalesAnalysis.sydx";
