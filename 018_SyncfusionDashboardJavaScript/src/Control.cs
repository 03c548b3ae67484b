using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Base of every pivot widget helper: an HTML container named by the control's id, and the
    /// start-up script that calls the client plugin on it with the model as its options.
    /// The MVC helpers render both through ToHtmlString; the WebForms creators render the
    /// container and register the script with the page through InitializeScript.
    /// </summary>
    public abstract class Control : IHtmlString
    {
        private string clientId;
        private TextWriter output;

        /// <summary>
        /// The id the markup is rendered for.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// The WebForms server control this helper renders for; null for the MVC helpers.
        /// </summary>
        public System.Web.UI.Control Parent { get; set; }

        /// <summary>
        /// The id of the element in the page; the ID unless a server control set another.
        /// </summary>
        public string ClientID
        {
            get { return string.IsNullOrEmpty(clientId) ? ID : clientId; }
            set { clientId = value; }
        }

        /// <summary>
        /// The name a WebForms post back is addressed to.
        /// </summary>
        public string UniqueID { get; set; }

        /// <summary>
        /// The client events that post back to a server handler.
        /// </summary>
        public List<string> ServerEvents { get; set; }

        /// <summary>
        /// The writer that Render and RenderControl write to; the extensions' shared writer
        /// unless one is set here (the builders make their own control and set none).
        /// </summary>
        public TextWriter Output
        {
            get { return output ?? EJExtension.Output; }
            set { output = value; }
        }

        /// <summary>
        /// The tag of the container element.
        /// </summary>
        public abstract string TagName { get; }

        /// <summary>
        /// The name of the client plugin that the script calls.
        /// </summary>
        public abstract string PluginName { get; }

        /// <summary>
        /// The options handed to the client plugin.
        /// </summary>
        protected abstract object Model { get; }

        /// <summary>
        /// The container element with the given id.
        /// </summary>
        public virtual HtmlString CreateContainer(string controlId)
        {
            TagBuilder tag = new TagBuilder(TagName);
            tag.Attributes.Add("id", controlId);
            return new HtmlString(tag.ToString());
        }

        /// <summary>
        /// Writes the container with the given id to Output.
        /// </summary>
        public virtual void RenderControl(string controlId)
        {
            Output.Write(CreateContainer(controlId).ToHtmlString());
        }

        /// <summary>
        /// Writes the container and its script to Output.
        /// </summary>
        public void Render()
        {
            Output.Write(ToHtmlString());
        }

        /// <summary>
        /// The container, followed by its start-up script unless a WebForms page registers that.
        /// </summary>
        public string ToHtmlString()
        {
            string container = CreateContainer(ClientID).ToHtmlString();
            if (Parent != null)
                return container;
            return container + "<script type=\"text/javascript\">" + GetScript() + "</script>";
        }

        /// <summary>
        /// Registers the start-up script with the page of the server control.
        /// </summary>
        public void InitializeScript()
        {
            if (Parent == null || Parent.Page == null)
                return;
            Parent.Page.ClientScript.RegisterStartupScript(Parent.GetType(), ClientID, GetScript(), true);
        }

        /// <summary>
        /// jQuery(function ($) { $("#id").plugin({options}); }); with the server events, when a
        /// server handler is attached, posting back to UniqueID.
        /// </summary>
        protected virtual string GetScript()
        {
            StringBuilder script = new StringBuilder();
            script.Append("jQuery(function ($) { $(\"#").Append(ClientID).Append("\").").Append(PluginName).Append('(')
                .Append(Model == null ? "{}" : new SerializeObject().SerializeToJson(Model)).Append(");");
            if (ServerEvents != null && ServerEvents.Count > 0 && Parent != null && Parent.Page != null)
            {
                // Each listed event posts its name and arguments, and the client model, to the server control.
                string postBack = Parent.Page.ClientScript.GetPostBackEventReference(Parent, "__ARGS__");
                script.Append(" var widget = $(\"#").Append(ClientID).Append("\").data(\"").Append(PluginName).Append("\");");
                foreach (string name in ServerEvents)
                {
                    script.Append(" widget.option(\"").Append(name).Append("\", function (args) { var data = JSON.stringify({ type: \"")
                        .Append(name).Append("\", args: args, model: widget.model }); ")
                        .Append(postBack.Replace("'__ARGS__'", "data")).Append("; });");
                }
            }
            script.Append(" });");
            return script.ToString();
        }
    }
}
