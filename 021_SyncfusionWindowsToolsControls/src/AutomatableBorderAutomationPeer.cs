/*
 * Supplies UI Automation properties for a Border and presents it to clients as a Button. Each text
 * property asks the base peer first and uses a fixed fallback string only when the base value is
 * null or empty, so a name, class name or help text set on the element itself wins.
 */
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace Syncfusion.Windows.Tools.Controls
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class AutomatableBorderAutomationPeer : FrameworkElementAutomationPeer
    {
        public AutomatableBorderAutomationPeer(Border control)
            : base(control)
        {

        }
        /// <summary>
        /// A non-empty base name is returned unchanged, though the base is queried a second time to
        /// return it.
        /// </summary>
        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty(base.GetNameCore()))
            {
                return "DropDownButton";
            }
            else
                return base.GetNameCore();
        }
        protected override string GetClassNameCore()
        {
            if (string.IsNullOrEmpty(base.GetClassNameCore()))
            {
                return "DropDownButton";
            }
            else
                return base.GetClassNameCore();
        }
        /// <summary>
        /// Returns exactly what the base peer returns, with no fallback.
        /// </summary>
        protected override string GetAccessKeyCore()
        {
            return base.GetAccessKeyCore();
        }
        protected override string GetHelpTextCore()
        {
            if (string.IsNullOrEmpty(base.GetHelpTextCore()))
            {
                return "This is DropDownButton";
            }
            else
                return base.GetHelpTextCore();
        }

        /// <summary>
        /// Defines the type of AutomationControl
        /// </summary>
        /// <returns>Return <see cref="AutomationControlType"/> value</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // The type stays Button whichever text properties came from the fallbacks.
            return AutomationControlType.Button;
        }
    }
}
