#pragma warning disable 1591

namespace DashboardApplication.Modules.Controls
{
}
#pragma warning restore 1591
