using System;
using System.Windows.Interactivity;
using DashboardApplication.Views.ToolBars;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// <para>This action is fired when ChoroplethMapToolBar is loaded and its action is to load 
    /// the UI content of ChoroplethMapToolBar based on current EjChoroplethMap.</para>
    /// </summary>
    public class ChoroplethMapToolBarLoadedAction : TargetedTriggerAction<ChoroplethMapToolBar>
    {
        /// <summary>
        /// Load UI content of current EjChoroplethMap to ChoroplethMapToolBar.
        /// </summary>
        /// <param name="parameter">Parameter which is being invoked.</param>
        protected override void Invoke(object parameter)
        {
            // Nothing is loaded until the shape list has entries.
            if (Target.shapeData.Items.Count > 0)
            {
                if (Target.ViewModel.EjChoroplethMap != null && !string.IsNullOrEmpty(Target.ViewModel.EjChoroplethMap.Shape.Name))
                {
                    string shapeFilePath;

                    // The file path is chosen by the same rule as in the properties panel: the
                    // custom path, or the bundled file named after the shape.
                    if (Target.ViewModel.EjChoroplethMap.IsCustomShape)
                    {
                        shapeFilePath = !string.IsNullOrEmpty(Target.ViewModel.EjChoroplethMap.ShapePath) ? Target.ViewModel.EjChoroplethMap.ShapePath : AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + Target.ViewModel.EjChoroplethMap.Shape.Name + ".json";
                    }
                    else
                    {
                        shapeFilePath = AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + Target.ViewModel.EjChoroplethMap.Shape.Name + ".json";
                    }

                    Target.ViewModel.GetChoroplethShapePropertyPath(shapeFilePath);
                }

                // The saved property selection is applied only when one exists, so an empty
                // selection does not clear the control.
                if (Target.ViewModel.ShapePropertyDataSelectedItem != null)
                {
                    Target.alternatePropertyPath.SelectedItems = Target.ViewModel.ShapePropertyDataSelectedItem;
                }
            }
        }
    }
}
