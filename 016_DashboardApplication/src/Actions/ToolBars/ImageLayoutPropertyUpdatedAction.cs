namespace DashboardApplication.Actions.ToolBars
{
    #region using directives

    using System.Windows.Media;
    using DashboardApplication.DashboardControls.PropertyWindow.Views;
    using System.Windows.Interactivity;

    #endregion

    /// <summary>
    /// Represent the targeted action for the <see cref="ImagePropertiesWindow"/>'s CbxImageLayout loaded event.
    /// </summary>
    public class ImageLayoutPropertyUpdatedAction : TargetedTriggerAction<ImagePropertiesWindow>
    {
        #region Overrides

        /// <summary>
        /// Update the CbxImageLayout SelectedIndex based on Image's Stretch. 
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Invoke(object parameter)
        {
            //EC-41213:Image position gets changed to Normal while reopening the saved file.
            //Since the FixedWidth and FixedHeight properties will not update with image dimension, changed the layout selection index in stretch logic.
            if (this.Target.ViewModel.DashboardImage != null)
            {
                // Same mapping as the toolbar: None 0, Fill 1, Uniform 2, any other stretch 3. The
                // index order must match the combo box items in this window.
                switch (this.Target.ViewModel.DashboardImage.Stretch)
                {
                    case Stretch.Fill:
                        this.Target.Part_ImagePosition.SelectedIndex = 1;
                        break;
                    case Stretch.None:
                        this.Target.Part_ImagePosition.SelectedIndex = 0;
                        break;
                    case Stretch.Uniform:
                        this.Target.Part_ImagePosition.SelectedIndex = 2;
                        break;
                    default:
                        this.Target.Part_ImagePosition.SelectedIndex = 3;
                        break;
                }
            }
        }

        #endregion
    }
}
