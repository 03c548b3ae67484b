/*
 * Pairs a master name with a list of values. Values starts as an empty list and has no setter, so
 * callers fill it in place.
 */
using System.Collections.Generic;

namespace Syncfusion.DashboardService.Model
{
    public class RangeNavigatorMasterData
    {
        public string Master { get; set; }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private List<string> _values = new List<string>();

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> Values
        {
            get
            {
                return _values;
            }
        }
    }
}
