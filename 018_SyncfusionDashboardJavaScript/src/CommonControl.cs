using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Base of the WebForms pivot server controls: registers the scripts the control depends on
    /// and routes a post back from the client plugin to the control's server events.
    /// </summary>
    public abstract class CommonControl : WebControl, IPostBackEventHandler
    {
        protected CommonControl() : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>
        /// The embedded script and style resources the control needs, in load order.
        /// </summary>
        public virtual List<string> GetDependentFiles()
        {
            return new List<string>();
        }

        /// <summary>
        /// Raises the server event named by the client.
        /// </summary>
        public virtual void PostBackEventHandler(string EventName, Dictionary<string, object> args)
        {
        }

        /// <summary>
        /// Takes the state of the client model back into the server model.
        /// </summary>
        public virtual void UpdateServerModel(Dictionary<string, object> ClientModel)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page == null)
                return;
            foreach (string file in GetDependentFiles())
            {
                string url = Page.ClientScript.GetWebResourceUrl(typeof(ResourceFinder), file);
                if (file.EndsWith(".css", StringComparison.OrdinalIgnoreCase))
                    Page.ClientScript.RegisterClientScriptBlock(typeof(ResourceFinder), file, "<link rel=\"stylesheet\" href=\"" + url + "\" />", false);
                else
                    Page.ClientScript.RegisterClientScriptInclude(typeof(ResourceFinder), file, url);
            }
        }

        /// <summary>
        /// The control's creator writes its container, so only the child controls are rendered here.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            RenderContents(writer);
        }

        /// <summary>
        /// The post back argument is the JSON the start-up script sends: the event's type, its
        /// arguments and the client model.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            var args = new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Deserialize<Dictionary<string, object>>(eventArgument);
            object model;
            if (args.TryGetValue("model", out model) && model is Dictionary<string, object>)
                UpdateServerModel((Dictionary<string, object>)model);
            object type;
            args.TryGetValue("type", out type);
            PostBackEventHandler(type as string, args);
        }
    }
}
