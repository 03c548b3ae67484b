using System;
using System.Windows.Automation.Peers;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// AutomationPeer for RibbonMenuGroup item for Automation
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonMenuGroupItemAutomationPeer : ItemAutomationPeer 
    {
        /// <summary>
        /// Initializes a new instance of the RibbonMenuGroupItemAutomationPeer class.
        /// </summary>
        /// <param name="item">Item to create AutomationPeer</param>
        /// <param name="owner">AutomationPeer for ItemsControlAutomationPeer</param>
        public RibbonMenuGroupItemAutomationPeer(object item, ItemsControlAutomationPeer owner)
            : base(item, owner)
        {
            
        }

        /// <summary>
        /// Returns Control Type information of the given container.
        /// </summary>
        /// <returns>Return the control type of the automationpeer</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // The item is reported as Custom and offers no patterns. Clients can find it but
            // cannot act on it through this peer.
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Get the ClassName of the container
        /// </summary>
        /// <returns> return classname information of the control</returns>
        protected override string GetClassNameCore()
        {
            // The class name is fixed whatever the item's type, unlike the peers that use
            // Owner.GetType().Name.
            return "RibbonMenuGroupItem";
        }

        /// <summary>
        /// Object which supports the specified pattern.
        /// </summary>
        /// <param name="patternInterface">PatternInterface is an enumerator of Automation pattern</param>
        /// <returns> return pattern of the control</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            return null;
        }


    }
}
