/*
 * Exposes a BackstageTabItem to UI Automation as a Custom control. Name, automation id, class name
 * and help text use the base peer's value when non-empty, otherwise the tab's Header, Name,
 * ScreenTip description or a fixed string. Status text reports the selection state and header as
 * '#'-terminated fields.
 */
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Windows;
using System.Text;
namespace Syncfusion.Windows.Tools.Controls
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BackStageTabItemAutomationPeer : FrameworkElementAutomationPeer
    {
        public BackStageTabItemAutomationPeer(BackstageTabItem owner)
            : base(owner)
        { }
        #region AutomationPeer Methods
        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty(base.GetNameCore()))
            {
                if (MyOwner.Header != null)
                {
                    // The header is converted with ToString, so non-text header content gives its
                    // type's ToString result.
                    return MyOwner.Header.ToString();
                }
                else
                    return "BackstageTabItem";
            }
            else
                return base.GetNameCore();
        }

        protected override string GetAutomationIdCore()
        {
            if (string.IsNullOrEmpty(base.GetAutomationIdCore()))
            {
                // Only null is tested; an unnamed tab has an empty Name, which becomes an empty id
                // instead of the fixed one.
                if (MyOwner.Name != null)
                {
                    return MyOwner.Name.ToString();
                }
                else
                    return "BackstageTabItemID";
            }
            else
                return base.GetAutomationIdCore();
        }

        protected override string GetClassNameCore()
        {
            if (string.IsNullOrEmpty(base.GetClassNameCore()))
            {
                return "BackstageTabItem";
            }
            else
                return base.GetClassNameCore();
        }

        protected override string GetHelpTextCore()
        {
            if (string.IsNullOrEmpty(base.GetHelpTextCore()))
            {
                // A plain text tooltip does not count; only a ScreenTip with a Description
                // supplies help text.
                if (MyOwner.ToolTip != null && MyOwner.ToolTip is ScreenTip && (MyOwner.ToolTip as ScreenTip).Description != null)
                {
                    return (MyOwner.ToolTip as ScreenTip).Description.ToString();
                }
                else
                    return "This is BackstageTabItem";
            }
            else
                return base.GetHelpTextCore();
        }

        protected override string GetItemStatusCore()
        {
            if (!(this.Owner is BackstageTabItem))
                return null;
            BackstageTabItem backstage = this.Owner as BackstageTabItem;
            StringBuilder sb = new StringBuilder();
            // IsSelected comes first, then the header: a selected tab headed Info gives
            // "True#Info#", an unselected tab without header gives "False#".
            sb.Append(string.Format("{0}#", backstage.IsSelected.ToString()));
            if (backstage.Header != null)
            {
                sb.Append(string.Format("{0}#", backstage.Header.ToString()));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Custom is reported although the tab can be selected.
        /// </summary>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }
        #endregion
        #region Private Properties

        private BackstageTabItem MyOwner
        {
            get
            {
                // The cast holds because the constructor accepts only a BackstageTabItem.
                return (BackstageTabItem)Owner;
            }
        }
        #endregion
    }
}
