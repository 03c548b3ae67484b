/*
 * Supplies UI Automation properties for a Border reported as a Group. Its name falls back to a
 * fixed text and its automation id to the Border's Name, each used only when the base peer gives
 * null or empty.
 */
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace Syncfusion.Windows.Tools.Controls
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class AutomatableRibbonGalleryPopUpCustomBorderAutomationPeer : FrameworkElementAutomationPeer
    {
        public AutomatableRibbonGalleryPopUpCustomBorderAutomationPeer(Border control)
            : base(control)
        {

        }
        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty(base.GetNameCore()))
            {
                return "Ribbon Gallery Window";
            }
            else
                return base.GetNameCore();
        }
        protected override string GetAutomationIdCore()
        {
            // The Name check guards against null only; an unnamed Border has an empty Name, so the
            // returned id is then empty.
            if (string.IsNullOrEmpty(base.GetAutomationIdCore()) && Owner is Border && ((Owner as Border).Name != null))
            {
                return (Owner as Border).Name.ToString();
            }
            else
                return base.GetAutomationIdCore();
        }
        /// <summary>
        /// Returns the base class name unchanged.
        /// </summary>
        protected override string GetClassNameCore()
        {
            return base.GetClassNameCore();
        }

        /// <summary>
        /// Defines the type of AutomationControl
        /// </summary>
        /// <returns>Return <see cref="AutomationControlType"/> value</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Group is reported regardless of which name or id was chosen.
            return AutomationControlType.Group;
        }
    }
}
