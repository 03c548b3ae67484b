/*
 * Trigger action for a CanvasColorSelector: a selection in its color list closes the popup, and a
 * selected Path's Fill becomes both SelectedColor and SelectedBrush.
 */
using System.Windows.Input;
using System.Windows.Interactivity;

namespace DashboardApplication.CustomControls.Actions
{
    public class ColorListBoxSelectionChangedAction : TargetedTriggerAction<CanvasColorSelector>
    {
        #region Overrides

        protected override void Invoke(object parameter)
        {
            KeyEventArgs eventArgs = parameter as KeyEventArgs;
            if (this.Target.ColorListBox.SelectedItem != null)
            {
                this.Target.PART_Popup.IsOpen = false;

                if (this.Target.ColorListBox.SelectedItem is System.Windows.Shapes.Path)
                    this.Target.SelectedColor = this.Target.SelectedBrush
                        = (this.Target.ColorListBox.SelectedItem as System.Windows.Shapes.Path).Fill;
            }
            // Key event arguments are marked handled even when nothing is selected, so the key
            // goes no further.
            if (eventArgs != null)
                eventArgs.Handled = true;

        }
        #endregion
    }
}
