/*
 * Adapts a PivotTreeMap for rendering under the ejPivotTreeMap plugin name. The constructor copies
 * the host's ID, ClientID, UniqueID and ServerEvents and makes the host its parent. Model returns
 * the host's PivotTreeMapProperties, so the base class works from the host's current property
 * values.
 */
using System.Web;
using System.Web.UI;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using Syncfusion.Dashboard.JavaScript.Models;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    internal class PivotTreeMapCreator : Control
    {

        #region Private members
        /// <summary>
        /// Used only when the parameterless constructor runs; the other constructor replaces it
        /// with the host control.
        /// </summary>
        PivotTreeMap pivotTreeMap = new PivotTreeMap();
        #endregion

        #region Public members


        public PivotTreeMapCreator()
        { }

        public PivotTreeMapCreator(PivotTreeMap control)
        {

            this.ID = control.ID;
            this.Parent = control;
            pivotTreeMap = control;
            ClientID = control.ClientID;
            UniqueID = control.UniqueID;
            // ServerEvents is copied once, so DrillSuccess subscriptions made after this point are
            // not reflected; it is null when there are none.
            ServerEvents = control.ServerEvents;
        }

        #endregion

        #region HTML Rendering
        /// <summary>
        /// PivotTreeMap control TagName for rendering in HTML.
        /// </summary>
        public override string TagName
        {
            get
            {
                return "div";
            }

        }

        /// <summary>
        /// PivotTreeMap control PluginName for rendering in HTML
        /// </summary>
        public override string PluginName
        {
            get
            {
                return "ejPivotTreeMap";
            }


        }

        protected override object Model
        {
            get { return pivotTreeMap.Model; }
        }

        public override HtmlString CreateContainer(string controlId)
        {
            // Produces an empty div whose id is controlId; formatting with no arguments leaves it
            // unchanged unless the text contains braces.
            return new HtmlString(string.Format(new TagBuilder(TagName) { Attributes = { { "id", controlId } } }.ToString(), new object[0]));
        }

        #endregion
    }

}
