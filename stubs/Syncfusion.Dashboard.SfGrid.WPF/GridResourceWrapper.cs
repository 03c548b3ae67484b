// Stand-in for the maker's data grid's resource hook (GridResourceWrapper), which cannot be had: the
// application names the assembly and namespace that hold its localized grid texts. The grid stand-in
// draws no texts of its own, so the hook only keeps what it is given.
using System.Reflection;

namespace Syncfusion.UI.Xaml.Grid
{
    /// <summary>Where the grid takes its localized texts from.</summary>
    public static class GridResourceWrapper
    {
        private static Assembly resourceAssembly;

        private static string resourceNamespace;

        /// <summary>Takes the grid's texts from the resources of <paramref name="assembly"/> under <paramref name="nameSpace"/>.</summary>
        public static void SetResources(Assembly assembly, string nameSpace)
        {
            resourceAssembly = assembly;
            resourceNamespace = nameSpace;
        }
    }
}
