/*
 * Two property bags with no logic. PivotClientHelper gathers the parameters of a pivot client
 * request as strings, plus an OlapDataManager, a bool and two values typed as object.
 * PivotClientArgs gathers the parts of a response, each typed as object so any payload can be
 * assigned without conversion. Nothing is validated or given a default, so unset reference
 * properties read null and checkedStatus reads false.
 */
using Syncfusion.Olap.Engine;
using System.Web;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Request parameters, each an independent auto-property, so no member depends on another being
    /// set.
    /// </summary>
    public class PivotClientHelper
    {
        public string action { get; set; }

        public string headerTag { get; set; }

        public string args { get; set; }

        public string drilledSeries { get; set; }

        public string filterParams { get; set; }

        public string currentReport { get; set; }

        /// <summary>
        /// Typed as object, so it accepts any value and its shape is fixed by whoever assigns it.
        /// </summary>
        public object customObject { get; set; }

        public string dimensionName { get; set; }

        public object dataSource { get; set; }

        /// <summary>
        /// The only member typed to an OLAP engine class; every other member is a string, an object
        /// or a bool.
        /// </summary>
        public Syncfusion.Olap.Manager.OlapDataManager dataManager { get; set; }

        public string operationalMode { get; set; }

        public string analysisMode { get; set; }

        public string reportName { get; set; }

        public string clientReports { get; set; }

        public string selectedReport { get; set; }

        public string renameReport { get; set; }

        public string reportString { get; set; }

        public string clientParams { get; set; }

        public string olapReport { get; set; }

        public string dropType { get; set; }

        public string nodeInfo { get; set; }

        public string cubeName { get; set; }

        public string measureGroupName { get; set; }

        /// <summary>
        /// Value type, so when never assigned it reads false rather than null.
        /// </summary>
        public bool checkedStatus { get; set; }

        public string parentNode { get; set; }

        public string tag { get; set; }

        public string layout { get; set; }

        public string pagingInfo { get; set; }

        public string toolbarOperation { get; set; }

        public string clientInfo { get; set; }
        
    
    }

    /// <summary>
    /// Response values, all typed as object so strings, collections and anonymous objects can be
    /// stored alike. The lower-case action and report are separate properties from CurrentAction,
    /// CurrentReport and Reports.
    /// </summary>
    public class PivotClientArgs
    {
        public object PivotReport { get; set; }

        public object GridJSON { get; set; }

        public object ChartJSON { get; set; }

        public object DataModel { get; set; }

        public object EditorTreeInfo { get; set; }

        public object UpdatedReport { get; set; }

        public object JsonRecords { get; set; }

        public object PivotRecords { get; set; }

        public object OlapReport { get; set; }

        public object AnalysisMode { get; set; }

        public object CurrentAction { get; set; }
  
        public object ReportNameList { get; set; }

        public object action { get; set; }

        public object ReportCollection { get; set; }

        public object report { get; set; }

        public object Cubes { get; set; }

        public object Columns { get; set; }

        public object Rows { get; set; }

        public object Slicers { get; set; }

        public object CubeTreeInfo { get; set; }

        public object CurrentReport { get; set; }
 
        public object ClientReports { get; set; }
   
        public object ReportsCount { get; set; }

        public object ReportList { get; set; }
   
        public object MeasureGroups { get; set; }

        public object CurrentCubeName { get; set; }
   
        public object NewReport { get; set; }
     
        public object ControlSettings { get; set; }
   
        public object ChildNodes { get; set; }

        public object Reports { get; set; }

        public object RenamedReport { get; set; }

        public object CubeSelector { get; set; }

        public object FetchSortState { get; set; }
    }
}
