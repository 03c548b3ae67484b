using Syncfusion.Dashboard.JavaScript.Models;
using System.Text;
using System.Web;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Represents the helper class to create the pager for pivot controls
    /// </summary>
    public class PivotPager : Control
    {
        /// <summary>
        /// Property that holds PivotPager properties values
        /// </summary>
        public Syncfusion.Dashboard.JavaScript.Models.PivotPagerProperties PivotPagerModel { get; set; }

        public override string TagName
        {
            get { return "div"; }
        }

        public override string PluginName
        {
            // Names the client-side plugin bound to the rendered container, so it must match the
            // script widget name.
            get { return "ejPivotPager"; }
        }

        protected override object Model
        {
            get { return PivotPagerModel; }
        }

        /// <summary>
        /// Default constructor of PivotPager class
        /// </summary>
        public PivotPager()
        {
        }

        /// <summary>
        /// A parameterized constructor that allows to initialize PivotPagerModel properties
        /// </summary>
        public PivotPager(string id, Syncfusion.Dashboard.JavaScript.Models.PivotPagerProperties propModel)
        {
            // The id passed here is not the one rendered; RenderElement uses the controlId
            // argument instead.
            this.ID = id;
            this.PivotPagerModel = propModel;
        }

        /// <summary>
        /// Returns the HTML string that represents the PivotPager control
        /// </summary>
        public override System.Web.HtmlString CreateContainer(string controlId)
        {
            return new System.Web.HtmlString(RenderElement(controlId));
        }

        /// <summary>
        /// Render the PivotPager controls elements
        /// </summary>
        public override void RenderControl(string controlId)
        {
            // Writes the same markup as CreateContainer, but to Output instead of returning it.
            Output.Write(RenderElement(controlId));
        }

        private string RenderElement(string controlId)
        {
            StringBuilder sb = new StringBuilder();
            // The controlId is written into the id attribute without HTML encoding, so the caller
            // must supply a value that is already safe for markup. An id of "p1" yields <div
            // id="p1"></div>, an empty element the client plugin fills in.
            sb.Append("<").Append(TagName).Append(" id=\"").Append(controlId + "\"").Append("></").Append(TagName).Append(">");
            return sb.ToString();
        }
    }
}
