/*
 * Backs the smart-tag panel for PivotSchemaDesigner with a single CssClass entry. Reads go
 * straight to the control's Model, while writes are routed through the component's property
 * descriptor so the design host sees the change as a normal property edit.
 */
using System.Web.UI.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    internal class PivotSchemaDesignerDesignerActionList : DesignerActionList
    {
        private PivotSchemaDesigner pivotSchemaDesigner;
        private PivotSchemaDesignerDesigner pivotSchemaDesignerDesigner;

        public PivotSchemaDesignerDesignerActionList(PivotSchemaDesignerDesigner designer)
            : base(designer.PivotSchemaDesigner)
        {
            pivotSchemaDesignerDesigner = designer;
            pivotSchemaDesigner = designer.PivotSchemaDesigner;
        }

        
        public string CssClass
        {
            get
            {
                return pivotSchemaDesigner.Model.CssClass;
            }
            set
            {
                SetProperty("CssClass", pivotSchemaDesigner, value);
            }
        }

        /// <summary>
        /// Throws a NullReferenceException if propertyName matches no property on the component,
        /// because the indexer then returns null.
        /// </summary>
        private void SetProperty(string propertyName, object component, object value)
        {
            TypeDescriptor.GetProperties(component)[propertyName].SetValue(component, value);
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // The first argument must equal this class's CssClass member name for the panel to
            // bind the item to it.
            var DesignerActionItemCollection = new DesignerActionItemCollection
                {
                  new DesignerActionPropertyItem("CssClass", "CssClass","PivotSchemaDesigner Properties", "Apply the theme color")
                  };
            return DesignerActionItemCollection;
        }
    }
}
