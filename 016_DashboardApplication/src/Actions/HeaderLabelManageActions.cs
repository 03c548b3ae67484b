/*
 * Trigger actions for the header label settings of the container properties window. The bold and
 * italic clicks toggle the container's header font weight and style between Normal and the
 * emphasized value. The foreground action converts the color picker's selected color into a brush
 * on the container. The corner-radius action copies the container's current header foreground back
 * into the color picker.
 */
using DashboardApplication.Views.Customization;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Controls;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// Invoked when header label is edited.
    /// </summary>
    public class BoldClickAction : TargetedTriggerAction<ContainerPropertiesWindow>
    {
        protected override void Invoke(object parameter)
        {
            // Any weight other than Normal, including one not set by this action, is reset to
            // Normal.
            if (Target.ViewModel.ControlsContainer.HeaderFontWeight == FontWeights.Normal)
            {
                Target.ViewModel.ControlsContainer.HeaderFontWeight = FontWeights.Bold;

            }
            else
            {
                Target.ViewModel.ControlsContainer.HeaderFontWeight = FontWeights.Normal;
            }
        }
    }

    /// <summary>
    /// Invoked while corner radius change.
    /// </summary>
    public class CornerRadiusChanged : TargetedTriggerAction<ContainerPropertiesWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target.ViewModel.ControlsContainer != null)
            {
                // Only the foreground is pushed into the picker; no corner radius value is read
                // here.
                Target.foreColor.SelectedColor = Target.ViewModel.ControlsContainer.HeaderLabelForeground;
            }
        }
    }

    /// <summary>
    /// Invoked when foreground of header label changed.
    /// </summary>
    public class HeaderForegroundChanged : TargetedTriggerAction<ContainerPropertiesWindow>
    {
        protected override void Invoke(object parameter)
        {
            BrushConverter converter = new BrushConverter();
            // The color is turned into its string form and parsed back through BrushConverter. A
            // color string yields a SolidColorBrush, which the cast requires.
            SolidColorBrush selectedBrush = (SolidColorBrush)converter.ConvertFromString(Target.foreColor.SelectedColor.ToString());
            Target.ViewModel.ControlsContainer.HeaderLabelForeground = selectedBrush;
        }
    }

    /// <summary>
    /// Invoked while italic clicked.
    /// </summary>
    public class ItalicClickAction : TargetedTriggerAction<ContainerPropertiesWindow>
    {
        protected override void Invoke(object parameter)
        {
            // As with bold, any style other than Normal, such as Oblique, becomes Normal.
            if (Target.ViewModel.ControlsContainer.HeaderFontStyle == FontStyles.Normal)
            {
                Target.ViewModel.ControlsContainer.HeaderFontStyle = FontStyles.Italic;

            }
            else
            {
                Target.ViewModel.ControlsContainer.HeaderFontStyle = FontStyles.Normal;
            }
        }

    }
}
