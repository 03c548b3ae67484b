/*
 * Supplies UI Automation properties for a Border reported as a Group. The name falls back to a
 * fixed text and the automation id falls back to the Border's own Name, each only when the base
 * peer yields null or empty.
 */
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace Syncfusion.Windows.Tools.Controls
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class AutomatableQATDropDownCustomBorderAutomationPeer : FrameworkElementAutomationPeer
    {
        public AutomatableQATDropDownCustomBorderAutomationPeer(Border control)
            : base(control)
        {

        }
        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty(base.GetNameCore()))
            {
                return "Customize Quick Access Toolbar";
            }
            else
                return base.GetNameCore();
        }
        protected override string GetAutomationIdCore()
        {
            // Owner is the Border given to the constructor, so the type test holds; an unnamed
            // Border has an empty Name, which is returned as an empty id rather than the base
            // value.
            if (string.IsNullOrEmpty(base.GetAutomationIdCore()) && Owner is Border && ((Owner as Border).Name != null))
            {
                return (Owner as Border).Name.ToString();
            }
            else
                return base.GetAutomationIdCore();
        }
        /// <summary>
        /// Returns the base class name as is, with no fallback.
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
            // Reported as Group so clients treat the Border as a container.
            return AutomationControlType.Group;
        }
    }
}
