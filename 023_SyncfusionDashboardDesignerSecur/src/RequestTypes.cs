/*
 * Defines three request kinds, each pinned to a fixed integer from zero.
 */
namespace Syncfusion.DashboardDesigner.Security
{
    public enum RequestTypes
    {
        Post = 0,
        Get = 1,
        Put = 2,
    }
}
