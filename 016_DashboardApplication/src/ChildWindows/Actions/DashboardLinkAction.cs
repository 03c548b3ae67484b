/*
 * Inserts the selected field's placeholder "{{:name}}" into a link URL text box at the caret and
 * saves the edited text as the selected control's ReportUrlPath. The first field list and URLPath
 * are checked first. FieldList1 and GridURLPath are used only when the first list has no
 * HeaderAliasPair selected.
 */
namespace DashboardApplication.ChildWindows.Actions
{
    using System.Windows.Interactivity;
    using DashboardApplication.ChildWindows.Views;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// Action for dashboard link.
    /// </summary>
    public class DashboardLinkAction : TargetedTriggerAction<DashboardLinking>
    {
        /// <summary>
        /// Invoke theprocess of dashboard link.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Invoke(object parameter)
        {
            if (this.Target.FieldList.SelectedItem is HeaderAliasPair)
            {
                string newString = (this.Target.FieldList.SelectedItem as HeaderAliasPair).UniqueColumnName;
                // Text is inserted at SelectionStart, so selected text stays in place. With text
                // "page?id=" and the caret at 8, column "Sum(Sales)" gives
                // "page?id={{:Sum(Sales)}}".
                this.Target.URLPath.Text = this.Target.URLPath.Text.Insert(this.Target.URLPath.SelectionStart, "{{:" + newString + "}}");
                this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath = this.Target.URLPath.Text;
            }
            else if (this.Target.FieldList1.SelectedItem is HeaderAliasPair)
            {
                // Grid variant; it writes the same ReportUrlPath property.
                string newString = (this.Target.FieldList1.SelectedItem as HeaderAliasPair).UniqueColumnName;
                this.Target.GridURLPath.Text = this.Target.GridURLPath.Text.Insert(this.Target.GridURLPath.SelectionStart, "{{:" + newString + "}}");
                this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath = this.Target.GridURLPath.Text;
            }
        }
    }
}
