/*
 * Backs the smart-tag panel for PivotTreeMap with one CssClass entry. Reads come from the
 * control's Model, while writes go through the property descriptor so the design host records them
 * as ordinary property edits.
 */
using System.Web.UI.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Web.UI;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    internal class PivotTreeMapDesignerActionList : DesignerActionList
    {
        private PivotTreeMap pivotTreeMap;
        private PivotTreeMapDesigner pivotTreeMapdesigner;

        public PivotTreeMapDesignerActionList(PivotTreeMapDesigner designer)
            : base(designer.PivotTreeMap)
        {
            pivotTreeMapdesigner = designer;
            pivotTreeMap = designer.PivotTreeMap;
        }

       
        public string CssClass
        {
            get
            {
                return pivotTreeMap.Model.CssClass;
            }
            set
            {
                SetProperty("CssClass", pivotTreeMap, value);
            }
        }

        /// <summary>
        /// The descriptor lookup returns null for an unknown name, which then throws a
        /// NullReferenceException.
        /// </summary>
        private void SetProperty(string propertyName, object component, object value)
        {
            TypeDescriptor.GetProperties(component)[propertyName].SetValue(component, value);
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // The first argument must match this class's CssClass member name for the panel to
            // bind the item.
            var DesignerActionItemCollection = new DesignerActionItemCollection
                {
                  new DesignerActionPropertyItem("CssClass", "CssClass","PivotTreeMap Properties", "Apply the theme color")
                  };
            return DesignerActionItemCollection;
        }
    }
}
