/*
 * PortalList owns a list of Portal entries, each pairing a portal id with a root folder. The list
 * is created in the constructor and exposed only by reference.
 */
using System.Collections.Generic;

namespace Syncfusion.DashboardService.Model
{
    public class PortalList
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private readonly List<Portal> _portals;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<Portal> Portals
        {
            get { return _portals; }
        }

        public PortalList()
        {
            _portals = new List<Portal>();
        }
    }

    public class Portal
    {
        public string PortalId { get; set; }

        public string RootFolder { get; set; }
    }
}
