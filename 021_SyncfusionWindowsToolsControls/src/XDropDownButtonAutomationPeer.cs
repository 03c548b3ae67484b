/*
 * Represents an item of an items control to UI Automation as a Custom control whose class name is
 * always DropDownButton; its name and other properties come from the base ItemAutomationPeer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// AutomationPeer for DropDownButton control
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class XDropDownButtonAutomationPeer : ItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of  <see cref="XDropDownButtonAutomationPeer"/> class.
        /// </summary>
        public XDropDownButtonAutomationPeer(object item, ItemsControlAutomationPeer itemsControlAutomationPeer)
            : base(item, itemsControlAutomationPeer)
        {

        }
        /// <summary>
        /// Custom is reported for every item this peer wraps.
        /// </summary>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }
        /// <summary>
        /// The fixed class name ignores the wrapped item's own type.
        /// </summary>
        protected override string GetClassNameCore()
        {
            return "DropDownButton";
        }
    }
}
