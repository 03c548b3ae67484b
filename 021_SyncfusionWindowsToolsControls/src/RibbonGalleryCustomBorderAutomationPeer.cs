/*
 * Supplies UI Automation properties for a Border and presents it as a Button. Name, class name and
 * help text each use the base peer's value when non-empty and otherwise a fixed DropDownGridButton
 * text.
 */
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace Syncfusion.Windows.Tools.Controls
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RibbonGalleryCustomBorderAutomationPeer : FrameworkElementAutomationPeer
    {
        public RibbonGalleryCustomBorderAutomationPeer(Border control)
            : base(control)
        {
        }
        /// <summary>
        /// A non-empty base name is returned as is, after querying the base a second time.
        /// </summary>
        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty(base.GetNameCore()))
            {
                return "DropDownGridButton";
            }
            else
                return base.GetNameCore();
        }
        protected override string GetClassNameCore()
        {
            if (string.IsNullOrEmpty(base.GetClassNameCore()))
            {
                return "DropDownGridButton";
            }
            else
                return base.GetClassNameCore();
        }
        /// <summary>
        /// Returns exactly the base access key, with no fallback.
        /// </summary>
        protected override string GetAccessKeyCore()
        {
            return base.GetAccessKeyCore();
        }
        protected override string GetHelpTextCore()
        {
            if (string.IsNullOrEmpty(base.GetHelpTextCore()))
            {
                return "This is DropDownGridButton";
            }
            else
                return base.GetHelpTextCore();
        }
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Button is reported regardless of which texts were substituted.
            return AutomationControlType.Button;
        }
    }
}
