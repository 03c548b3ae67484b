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

// The maker's shared WPF library's namespace, imported by the connection parameter (stand-in:
// stubs/Syncfusion.Dashboard.Shared.Wpf), and namespaces of the core that the connection parameter and
// the data providers import without using a member of them.
namespace Syncfusion.Dashboard.Shared.Wpf.Enum
{
}

namespace Syncfusion.Dashboard.Common
{
}

namespace Syncfusion.Dashboard.Json.Serializer
{
}

namespace Syncfusion.Dashboard.Serialization.Helpers
{
}
