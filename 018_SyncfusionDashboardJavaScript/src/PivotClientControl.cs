using Syncfusion.Dashboard.JavaScript.Models;
using System.Text;
using System.Web;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Represents the helper class to create the PivotClient on a page
    /// </summary>
    public class PivotClient : Control
    {
        /// <summary>
        /// Property that holds PivotClient properties values
        /// </summary>
        public Syncfusion.Dashboard.JavaScript.Models.PivotClientProperties PivotClientModel { get; set; }

        public override string TagName
        {
            get { return "div"; }
        }

        public override string PluginName
        {
            get { return "ejPivotClient"; }
        }

        protected override object Model
        {
            get { return PivotClientModel; }
        }

        /// <summary>
        /// Default constructor of PivotClient class
        /// </summary>
        public PivotClient()
        {
        }

        /// <summary>
        /// A parameterized constructor that allows to initialize PivotClientModel properties
        /// </summary>
        public PivotClient(string id, Syncfusion.Dashboard.JavaScript.Models.PivotClientProperties propModel)
        {
            this.ID = id;
            this.PivotClientModel = propModel;
        }

        /// <summary>
        /// Returns the HTML string that represents the PivotClient control
        /// </summary>
        public override HtmlString CreateContainer(string controlId)
        {
            return new HtmlString(RenderElement(controlId));
        }

        /// <summary>
        /// Render the PivotClient controls elements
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
