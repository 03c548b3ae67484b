using System;

namespace Syncfusion.DashboardService
{
    public partial class DashboardDataProcessor : IDisposable
    {
    }
}
