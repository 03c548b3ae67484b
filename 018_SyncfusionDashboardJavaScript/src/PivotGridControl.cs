using Syncfusion.Dashboard.JavaScript.Models;
using System.Text;
using System.Web;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Represents the helper class to create the PivotGrid on a page
    /// </summary>
    public class PivotGrid : Control
    {
        /// <summary>
        /// Property that holds PivotGrid properties values
        /// </summary>
        public Syncfusion.Dashboard.JavaScript.Models.PivotGridProperties PivotGridModel { get; set; }

        public override string TagName
        {
            get { return "div"; }
        }

        public override string PluginName
        {
            get { return "ejPivotGrid"; }
        }

        protected override object Model
        {
            get { return PivotGridModel; }
        }

        /// <summary>
        /// Default constructor of PivotGrid class
        /// </summary>
        public PivotGrid()
        {
        }

        /// <summary>
        /// A parameterized constructor that allows to initialize PivotGridModel properties
        /// </summary>
        public PivotGrid(string id, Syncfusion.Dashboard.JavaScript.Models.PivotGridProperties propModel)
        {
            this.ID = id;
            this.PivotGridModel = propModel;
        }

        /// <summary>
        /// Returns the HTML string that represents the PivotGrid control
        /// </summary>
        public override HtmlString CreateContainer(string controlId)
        {
            return new HtmlString(RenderElement(controlId));
        }

        /// <summary>
        /// Render the PivotGrid controls elements
        /// </summary>
        public override void RenderControl(string controlId)
        {
            Output.Write(RenderElement(controlId));
        }

        private string RenderElement(string controlId)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<").Append(TagName).Append(" id=\"").Append(controlId + "\"").Append("></").Append(TagName).Append(">");
            return sb.ToString();
        }
    }
}
