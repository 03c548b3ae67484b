/*
 * Refreshes the bubble map toolbar's shape data when its trigger fires, as long as the shape list
 * is already filled. It chooses the shape file the same way the properties window does and asks
 * the view model to load that file's property paths. It then restores the saved property
 * selection.
 */
namespace DashboardApplication.Actions.Customization
{
    using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
    using DashboardApplication.Views.ToolBars;
    using System;
    using System.Windows.Interactivity;
    using System.Windows;
    using DashboardApplication.Modules.Controls;
    using System.Windows.Controls;

    public class BubbleMapToolBarLoadedAction : TargetedTriggerAction<BubbleMapToolBar>
    {
        protected override void Invoke(object parameter)
        {
            if (this.Target.shapeData.Items.Count > 0)
            {
                // A missing map or an empty shape name skips the reload. A custom path wins,
                // otherwise the built-in JsonShapes file named after the shape is used.
                if (this.Target.ViewModel.EjBubbleMap != null && !string.IsNullOrEmpty(this.Target.ViewModel.EjBubbleMap.Shape.Name))
                {
                    string selectedItem = this.Target.ViewModel.EjBubbleMap.IsCustomShape ? ((!string.IsNullOrEmpty(this.Target.ViewModel.EjBubbleMap.ShapePath)) ? (this.Target.ViewModel.EjBubbleMap.ShapePath) : (AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + this.Target.ViewModel.EjBubbleMap.Shape.Name + ".json")) : AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + this.Target.ViewModel.EjBubbleMap.Shape.Name + ".json";
                    this.Target.ViewModel.GetBubbleShapePropertyPath(selectedItem);
                }
                // The saved selection is applied only when one exists, so a null leaves the list's
                // current selection alone.
                if(this.Target.ViewModel.ShapePropertyDataSelectedItem != null)
                {
                    this.Target.alternatePropertyPath.SelectedItems = this.Target.ViewModel.ShapePropertyDataSelectedItem;
                }
            }
        }
    }
}
