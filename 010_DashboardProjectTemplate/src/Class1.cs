/*
 * Declares an empty public class with no members in this namespace.
 */
namespace DashboardProjectTemplate
{
    public class Class1
    {
    }
}
