/*
 * Request for PivotGauge.GetJsonData: a non-null dataManager selects the OLAP path, otherwise
 * dataSource feeds the relational engine.
 */
using Syncfusion.Olap.Engine;
using System.Web;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.JavaScript
{
    public class PivotGaugeHelper
    {
        public string action { get; set; }
     
     
        public Syncfusion.Olap.Manager.OlapDataManager dataManager { get; set; }
        public object dataSource { get; set; }
      
        public object customObject { get; set; }    
    }
}
