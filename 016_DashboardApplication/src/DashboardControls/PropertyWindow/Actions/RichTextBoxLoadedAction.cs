/*
 * Seeds the edit window's view model from the label being edited once the text box has loaded. It
 * copies the label's highlight color and maps the label's vertical alignment text onto a
 * VerticalAlignment value. Unlike the formatting actions, it ignores DisableEvents, and it does
 * nothing while the text box has no document.
 */
using System.Windows;
using System.Windows.Interactivity;
using DashboardApplication.DashboardControls.PropertyWindow.Views;

namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Defines the <see cref="RichTextBoxLoadedAction" />
    /// </summary>
    public class RichTextBoxLoadedAction : TargetedTriggerAction<LabelEditWindow>
    {
        /// <summary>
        /// The Invoke
        /// </summary>
        /// <param name="parameter">The parameter<see cref="Object"/></param>
        protected override void Invoke(object parameter)
        {
            if (Target.TextItem.Document != null)
            {
                if (Target.ParentLabelControl.HighlightColor != null)
                    Target.ViewModel.HighlightColor = Target.ParentLabelControl.HighlightColor;
                // Matching is exact and case-sensitive: "top" or any other text falls to default
                // and leaves the view model's current value in place, which is Top unless it was
                // set earlier.
                if (Target.ParentLabelControl.VerticalTextAlignment != null)
                    switch (Target.ParentLabelControl.VerticalTextAlignment)
                    {
                        case "Top":
                            Target.ViewModel.VerticalTextAlignment = VerticalAlignment.Top;
                            break;
                        case "Center":
                            Target.ViewModel.VerticalTextAlignment = VerticalAlignment.Center;
                            break;
                        case "Bottom":
                            Target.ViewModel.VerticalTextAlignment = VerticalAlignment.Bottom;
                            break;
                        default:
                            break;
                    }
            }
        }
    }
}
