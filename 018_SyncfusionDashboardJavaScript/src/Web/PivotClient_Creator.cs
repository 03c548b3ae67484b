/*
 * Connects a PivotClient to rendering and to the ASP.NET design surface. PivotClientCreator takes
 * on the control's ID, client and unique IDs, and server events. It renders a div that the
 * ejPivotClient plugin is attached to, using the PivotClient's model. PivotClientDesigner shows a
 * static image placeholder at design time, after making sure the web.config resource keys exist.
 * It also lazily supplies a smart-tag list with a single CssClass entry, which
 * PivotClientDesignerActionList writes back onto the component through its property descriptor.
 */
using System.Web.UI;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.Routing;
using System.Web.UI.Design;
using System.Web;
namespace Syncfusion.Dashboard.JavaScript.Web
{
    using Syncfusion.Dashboard.JavaScript.Base;
    using Syncfusion.Dashboard.JavaScript;
    internal class PivotClientCreator : Syncfusion.Dashboard.JavaScript.Control
    {
       
        /// <summary>
        /// Replaced by the control passed to the second constructor. Only the parameterless
        /// constructor keeps this new instance.
        /// </summary>
        PivotClient pivotClient = new PivotClient();


        public PivotClientCreator()
        {
        }

        /// <summary>
        /// Copying the identifiers and server events makes the rendered container and script use
        /// the same IDs and handlers as the real control.
        /// </summary>
        public PivotClientCreator(PivotClient control)
        {
            ID = control.ID;
            Parent = control;
            pivotClient = control;
            this.ClientID = control.ClientID;
            this.UniqueID = control.UniqueID;
            ServerEvents = control.ServerEvents;

        }

        /// <summary>
        /// Specifies which control has to be used.
        /// </summary>
        public override string TagName
        {
            get { return "div"; }
        }

        /// <summary>
        /// Specifies the plugin name.
        /// </summary>
        public override string PluginName
        {
            get { return "ejPivotClient"; }
        }

        /// <summary>
        /// Sets the model.
        /// </summary>
        protected override object Model
        {
            get
            {
                // The plugin options come straight from the wrapped PivotClient's model, so
                // changes made to that model before rendering are included.
                return this.pivotClient.Model;
            }
        }

        /// <summary>
        /// Create a container.
        /// </summary>
        public override HtmlString CreateContainer(string controlId)
        {
            
            // For a controlId of "pc1", this produces an empty element, <div id="pc1"></div>. The
            // plugin fills it on the client.
            var div = new TagBuilder(TagName) { Attributes = { { "id", controlId } } };
            return new HtmlString(string.Format(div.ToString()));

        }
    }


    internal class PivotClientDesigner : System.Web.UI.Design.ControlDesigner
    {
        DesignerActionListCollection actionList;
        public PivotClient PivotClient
        {
            // The as cast yields null when the designed component is not a PivotClient.
            get { return Component as PivotClient; }
        }
        
        public PivotClientDesigner()
        {
        }

        public PivotClient HostControl
        {
            get { return this.Component as PivotClient; }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The list is built on first access and then cached, so later calls return the
                // same collection.
                if (actionList == null)
                {
                    actionList = new DesignerActionListCollection();
                    actionList.Add(new PivotClientDesignerActionList(this));
                }
                return actionList;
            }
        }

        public override string GetDesignTimeHtml()
        {
            PivotClient PivotClient = (PivotClient)this.Component;
            // Makes sure the resource keys exist in web.config before the placeholder is drawn.
            DesignerHelper.GetResourceInfo(this.GetService(typeof(IWebApplication)));
            string url = PivotClient.Page.ClientScript.GetWebResourceUrl(this.GetType(), "Syncfusion.EJ.Pivot.Images.PivotClient_Designer.png");

            // Shows a fixed 400 by 300 image in place of the real control, tagged with the
            // control's ID.
            return  CreatePlaceHolderDesignTimeHtml("<img id='" + this.PivotClient.ID + "' src='" + url + "' height=300 width=400></img>");

        }

    }

    internal class PivotClientDesignerActionList : DesignerActionList
    {
        PivotClient pivotClient;
        PivotClientDesigner design;

        public PivotClientDesignerActionList(PivotClientDesigner designer)
            : base(designer.PivotClient)
        {
            design = designer;
            pivotClient = designer.PivotClient;
        }

        public string CssClass
        {
            get { return pivotClient.Model.CssClass; }
            set
            {
                // Setting the value through the property descriptor, rather than assigning it
                // directly, lets the designer see the change.
                SetProperty("CssClass", pivotClient, value);
            }
        }

        void SetProperty(string propertyName, object component, object value)
        {
            TypeDescriptor.GetProperties(component)[propertyName].SetValue(component, value);
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
    
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            // The first argument must match the public CssClass property of this class. The
            // remaining arguments are the display name, the category and the description.
            items.Add(new DesignerActionPropertyItem("CssClass", "CssClass", "CssClass", "PivotClient Properties"));

            return items;
        }
    }
}
