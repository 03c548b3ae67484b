/*
 * Carries the settings of one control's drilldown or sort request as settable properties with no
 * logic of its own. Data is typed dynamic, so member access on it is checked only at run time.
 * Nothing here sets or checks any property, so ExpandedMembers stays null until a caller assigns
 * it.
 */
using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.DashboardService.Model
{
    public class ControlDrilldownSettings
    {
        public bool IsDrilldown { get; set; }
        public dynamic Data { get; set; }
        public string ControlId { get; set; }
        public object MasterData { get; set; }
        public string Action { get; set; }


        public string SortedHeaders { get; set; }

        public string ValueSortIndex { get; set; }

        public string ValueSortDirection { get; set; }

        public string ValueSortHeaderInfo { get; set; }

        public string CurrentReport { get; set; }

        public string HeaderTag { get; set; }

        public string MemberInfo { get; set; }

        public string CellPosition { get; set; }

        public string FilterParameters { get; set; }

        public DashboardItem ControlProperties { get; set; }

        public List<ExpandedNodeInfo> ExpandedMembers { get; set; }
    }
}
