/*
 * Exposes a Border as a MenuItem whose name and automation id come from the nearest RibbonButton
 * ancestor found by VisualUtils.FindAncestor. Without such an ancestor, or without a label on it,
 * fixed QATMenuItem texts are used for the name, and the id falls back to the base peer when there
 * is no ancestor.
 */
using Syncfusion.Windows.Shared;
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Windows.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class OuterBorderAutomationPeer : FrameworkElementAutomationPeer
    {
        public OuterBorderAutomationPeer(Border control)
            : base(control)
        {

        }
        protected override string GetNameCore()
        {
            // The ancestor search runs twice, once for the type test and once for the cast, both
            // starting from the same Border.
            if (VisualUtils.FindAncestor(MyOwner, typeof(RibbonButton)) is RibbonButton)
            {
                RibbonButton rbBtn = VisualUtils.FindAncestor(MyOwner, typeof(RibbonButton)) as RibbonButton;
                if (rbBtn.Label != null)
                {
                    return rbBtn.Label.ToString();
                }
                else
                    return "QATMenuItem";
            }
            else
                return "QATMenuItem";
        }
        /// <summary>
        /// Unlike the name, the id comes from the base peer when no RibbonButton ancestor exists.
        /// </summary>
        protected override string GetAutomationIdCore()
        {
            if (VisualUtils.FindAncestor(MyOwner, typeof(RibbonButton)) is RibbonButton)
            {
                RibbonButton rbBtn = VisualUtils.FindAncestor(MyOwner, typeof(RibbonButton)) as RibbonButton;
                if (rbBtn.Label != null)
                {
                    // The label is concatenated with "_Id", so label Paste gives "Paste_Id".
                    return rbBtn.Label + "_Id";
                }
                else
                    return "QATMenuItem_Id";
            }
            else
                return base.GetAutomationIdCore();
        }
        protected override string GetClassNameCore()
        {
            return base.GetClassNameCore();
        }
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as MenuItem whatever the ancestor lookup found.
            return AutomationControlType.MenuItem;
        }
        private Border MyOwner
        {
            get
            {
                return (Border)Owner;
            }
        }
    }
}
