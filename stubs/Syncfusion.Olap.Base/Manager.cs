// Stand-in for the maker's OLAP data manager (Syncfusion.Olap.Manager). It keeps the reports and
// the cube schema it is given; with no SSAS server to query, its results are empty.
using System.Collections.Generic;
using Syncfusion.Olap.Data;
using Syncfusion.Olap.DataProvider;
using Syncfusion.Olap.Engine;
using Syncfusion.Olap.Reports;

namespace Syncfusion.Olap.Manager
{
    public class OlapDataManager
    {
        public OlapDataManager()
        {
        }

        public OlapDataManager(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }
        public IOlapDataProvider DataProvider { get; set; }
        public string CurrentCubeName { get; set; }
        public CubeSchema CurrentCubeSchema { get; set; } = new CubeSchema();
        public OlapReport CurrentReport { get; set; } = new OlapReport();
        public OlapReportCollection Reports { get; set; } = new OlapReportCollection();
        public PivotEngine PivotEngine { get; private set; }
        public object ItemSource { get; set; }

        public CellSet ExecuteCellSet()
        {
            return new CellSet();
        }

        public int ExecuteCount()
        {
            return 0;
        }

        public PivotEngine ExecuteOlapTable()
        {
            return ExecuteOlapTable(GridLayout.Page);
        }

        public PivotEngine ExecuteOlapTable(GridLayout layout)
        {
            return PivotEngine = new PivotEngine();
        }

        public PivotEngine ExecuteOlapTable(CellSet cellSet, GridLayout layout)
        {
            return PivotEngine = new PivotEngine();
        }

        public List<PositionInfo> GetPositionsInfo(PivotCellDescriptor cell)
        {
            return new List<PositionInfo>();
        }

        /// <summary>
        /// The body is empty, so the report and the pivot table stay as they were; the library's
        /// manager expands or collapses the member in the current report.
        /// </summary>
        public void ToggleExpandableState(PivotCellDescriptorType type, Member member, GridLayout layout, bool state)
        {
        }

        public void ToggleExpandableStateOnDrillPosition(Member member, PivotCellDescriptorType type, List<PositionInfo> positions, ExpandableState state)
        {
        }
    }
}
