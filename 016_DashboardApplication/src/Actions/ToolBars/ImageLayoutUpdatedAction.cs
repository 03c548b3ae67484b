namespace DashboardApplication.Actions.ToolBars
{
    #region using directives

    using System.Windows.Media;
    using Views.ToolBars;
    using System.Windows.Interactivity;

    #endregion

    /// <summary>
    /// Represent the targeted action for the <see cref="ImageToolBar"/>'s CbxImageLayout loaded event.
    /// </summary>
    public class ImageLayoutUpdatedAction : TargetedTriggerAction<ImageToolBar>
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
            if (this.Target.ViewModel.Image != null)
            {
                // These indexes must follow the order of the items in Part_ImagePosition: None 0,
                // Fill 1, Uniform 2, any other stretch 3. The selection is taken from Stretch
                // because the fixed size values do not follow the image size.
                switch (this.Target.ViewModel.Image.Stretch)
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
