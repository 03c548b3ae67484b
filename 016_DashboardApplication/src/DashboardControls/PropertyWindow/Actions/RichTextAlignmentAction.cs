/*
 * Applies the edit window's chosen horizontal alignment to the rich text box when an attached
 * trigger fires. With nothing selected, the whole window is passed to
 * DashboardLabel.ApplyPropertiesToRichTextBox. With a selection, the alignment is set on that
 * range only. Nothing happens while the view model's DisableEvents flag is set.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Interactivity;
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Defines the <see cref="RichTextAlignmentAction" />
    /// </summary>
    public class RichTextAlignmentAction : TargetedTriggerAction<LabelEditWindow>
    {
        /// <summary>
        /// The Invoke
        /// </summary>
        /// <param name="parameter">The parameter<see cref="Object"/></param>
        protected override void Invoke(object parameter)
        {
            // The selection-changed action raises this flag while it copies formatting into the
            // view model, so this guard keeps that copy from being written back into the text.
            if (this.Target.ViewModel.DisableEvents)
                return;
            TextSelection selection = this.Target.TextItem.Selection;
            if (selection.IsEmpty)
            {
                DashboardLabel.ApplyPropertiesToRichTextBox(this.Target);
            }
            else
            {
                TextRange range = new TextRange(selection.Start, selection.End);
                // The value read here only steers the branch: whenever it is non-null, the view
                // model's TextAlignment is applied in its place.
                object alignment = selection.GetPropertyValue(Block.TextAlignmentProperty);
                if (alignment != null)
                    alignment = this.Target.ViewModel.TextAlignment;

                range.ApplyPropertyValue(Block.TextAlignmentProperty, alignment);
            }
            this.Target.TextItem.Focus();
        }
    }
}
