// Namespaces that the switcher's files import but whose members they no longer use; declared so the
// using directives resolve.
namespace DashboardConnectionSwitcher.Commands
{
}

namespace DashboardConnectionSwitcher.Constants
{
}

namespace DashboardConnectionSwitcher.DataProvider.Constants
{
}

namespace DashboardConnectionSwitcher.Helpers
{
}

namespace DashboardConnectionSwitcher.ResourceAccess
{
}

// The maker's shared WPF library's namespaces, imported by the connection parameter and switcher
// data provider (stand-in: stubs/Syncfusion.Dashboard.Shared.Wpf).
namespace Syncfusion.Dashboard.Shared.Wpf.Enum
{
}
