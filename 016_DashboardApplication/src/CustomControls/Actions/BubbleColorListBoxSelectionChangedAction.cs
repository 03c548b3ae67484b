/*
 * Trigger action for a BubbleColorSelector: when its color list has a selection, it closes the
 * selector's popup and, if the selected item is a Path, copies that Path's Fill into both
 * SelectedColor and SelectedBrush.
 */
using System.Windows.Interactivity;

namespace DashboardApplication.CustomControls.Actions
{
    public class BubbleColorListBoxSelectionChangedAction : TargetedTriggerAction<BubbleColorSelector>
    {
        #region Overrides

        protected override void Invoke(object parameter)
        {
            if (this.Target.ColorListBox.SelectedItem != null)
            {
                this.Target.PART_Popup.IsOpen = false;

                if (this.Target.ColorListBox.SelectedItem is System.Windows.Shapes.Path)
                    this.Target.SelectedColor = this.Target.SelectedBrush
                        = (this.Target.ColorListBox.SelectedItem as System.Windows.Shapes.Path).Fill;
            }
        }
        #endregion
    }
}
