/*
 * Keeps the bubble map's shape source in step with the custom-shape check box. Checking it
 * restores a custom path saved earlier as the active ShapePath, text-box path and Shape.
 * Unchecking it stores the current custom path, turns the custom flag off, reselects the matching
 * built-in shape and refreshes the map.
 */
namespace DashboardApplication.Actions.Customization
{
    #region using directives

    using DashboardApplication.Modules.Controls;
    using DashboardApplication.Views.Customization;
    using System;
    using System.Windows;
    using System.Windows.Interactivity;
    using DashboardApplication.CustomControls;

    #endregion

    /// <summary>
    /// Defines the trigger action for <see cref="DashboardApplication.Views.Customization.EjBubbleMapProperties.customShapeCheck"/> 
    /// </summary>
    public class BubbleMapPropertiesCustomShapeFileCheckBoxAction : TargetedTriggerAction<EjBubbleMapProperties>
    {
        #region Overrides

        /// <summary>
        /// Represents Invoke method to Invoke the Custom ShapeFile Checkbox action.
        /// </summary>
        /// <param name="parameter">Instance of the event</param>
        protected override void Invoke(object parameter)
        {
            if (this.Target.customShapeCheck.IsChecked == true)
            {
               // Nothing happens on checking unless a custom path was saved earlier by the
               // unchecked branch.
               if(!String.IsNullOrEmpty(this.Target.ViewModel.EjBubbleMap.CustomShapePath))
               {
                    this.Target.ViewModel.EjBubbleMap.IsCustomShape = true;
                    this.Target.ViewModel.EjBubbleMap.ShapePath = this.Target.ViewModel.EjBubbleMap.CustomShapePath;
                    // The text box shows the file under the current report's Shapes folder, not
                    // the original location. For example, ShapePath "C:\maps\Regions.json" becomes
                    // FilePath + "\Shapes\Regions.json". With no backslash, LastIndexOf gives -1
                    // and the whole path is used.
                    this.Target.customShapeFile.Text = (Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.FilePath + "\\Shapes\\" + this.Target.ViewModel.EjBubbleMap.ShapePath.Substring(this.Target.ViewModel.EjBubbleMap.ShapePath.LastIndexOf("\\", StringComparison.CurrentCultureIgnoreCase) + 1);
                    this.Target.ViewModel.EjBubbleMap.SelectedItem = this.Target.shapeData.SelectionBoxItem as ShapeDataItem;
                    // Name is that file name cut at its first dot, so "Regions.json" gives
                    // "Regions".
                    this.Target.ViewModel.EjBubbleMap.Shape = new ShapeDataItem() { DisplayName = null,Name = this.Target.ViewModel.EjBubbleMap.ShapePath.Substring(this.Target.ViewModel.EjBubbleMap.ShapePath.LastIndexOf("\\", StringComparison.CurrentCultureIgnoreCase) + 1).Split('.')[0] };
                }
            }
            else
            {
                ShapeDataItem item = this.Target.shapeData.SelectionBoxItem as ShapeDataItem;
                // This reads the SelectedItem that the checked branch stores, so it must be
                // non-null here.
                this.Target.shapeData.SelectedItem = new ShapeDataItem { DisplayName = this.Target.ViewModel.EjBubbleMap.SelectedItem.DisplayName, Name = this.Target.ViewModel.EjBubbleMap.SelectedItem.Name };
                // The custom path is saved only while custom mode is on; otherwise it is emptied,
                // and re-checking the box then does nothing.
                this.Target.ViewModel.EjBubbleMap.CustomShapePath = this.Target.ViewModel.EjBubbleMap.IsCustomShape ? this.Target.ViewModel.EjBubbleMap.ShapePath : "";
                this.Target.ViewModel.EjBubbleMap.IsCustomShape = false;
                // Every item whose DisplayName matches the shown item is selected as a new copy,
                // so the last match wins.
                foreach (ShapeDataItem dataItem in this.Target.shapeData.Items)
                {
                    if (dataItem.DisplayName == item.DisplayName)
                    {
                        this.Target.shapeData.SelectedItem = new ShapeDataItem { DisplayName = dataItem.DisplayName, Name = dataItem.Name };
                    }
                }
                this.Target.ViewModel.EjBubbleMap.Refresh();
            }
        }
        #endregion
    }
}
