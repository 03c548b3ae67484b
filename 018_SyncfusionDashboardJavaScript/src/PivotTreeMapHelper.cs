/*
 * Two behavior-free classes hold values through auto-properties: one pairs an action string and an
 * OLAP data manager with report and drill strings, the other carries four untyped values.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System;
using System.Linq.Expressions;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.JavaScript
{
    public class PivotTreeMapHelper
    {
        public string action { get; set; }

        public Syncfusion.Olap.Manager.OlapDataManager dataManager { set; get; }
        public object customObject { set; get; }
        public string drillInfo { set; get; }
        public string olapReport { set; get; }
        public string currentReport { set; get; }
        public string clientReports { set; get; }
    }

    public class PivotTreeMapArgs
    {
        /// <summary>
        /// Typed as object, so any value can be assigned; each stays null until set.
        /// </summary>
        public object JsonRecords { get; set; }
        public object OlapReport { get; set; }
        public object ClientReports { get; set; }
        public object Exception { get; set; }
    }
}
