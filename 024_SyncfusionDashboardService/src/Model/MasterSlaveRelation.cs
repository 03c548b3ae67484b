/*
 * Links one master name to a list of slave names; Master can be reassigned, but Slaves has no
 * setter.
 */
using System.Collections.Generic;

namespace Syncfusion.DashboardService.Model
{
    public class MasterSlaveRelation
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private List<string> _slaves;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public MasterSlaveRelation(string master, List<string> slaves)
        {
            Master = master;
            // Stores the caller's list itself, not a copy, so changes made through Slaves or
            // through the caller's list are seen by both.
            _slaves = slaves;
        }

        public string Master { get; set; }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> Slaves { get { return _slaves; } }
    }
}
