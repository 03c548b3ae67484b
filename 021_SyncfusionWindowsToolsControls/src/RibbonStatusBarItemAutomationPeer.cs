using System;
using System.Windows.Automation.Peers;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// AutomationPeer for Ribbonstatusbar item for automation
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonStatusBarItemAutomationPeer : ItemAutomationPeer 
    {
        /// <summary>
        /// Initializes a new instance of the RibbonStatusBarItemAutomationPeer class.
        /// </summary>
        /// <param name="item">Item to create AutomationPeer</param>
        /// <param name="owner">AutomationPeer for ItemsControlAutomationPeer</param>
        public RibbonStatusBarItemAutomationPeer(object item, ItemsControlAutomationPeer owner)
            : base(item, owner)
        {

        }

        /// <summary>
        /// Returns Control Type information of the given container.
        /// </summary>
        /// <returns>Return the control type of the automationpeer</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Items report Custom whatever their type. Together with the null patterns below,
            // clients can locate an item but not act on it.
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Get the ClassName of the container
        /// </summary>
        /// <returns> return classname information of the item</returns>
        protected override string GetClassNameCore()
        {
            // The class name is fixed for every item, whatever its type.
            return "RibbonStatusBarItem";
        }

        /// <summary>
        /// Object which supports the specified pattern.
        /// </summary>
        /// <param name="patternInterface">PatternInterface is an enumerator of Automation pattern</param>
        /// <returns> return pattern of the control</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // No pattern is offered, including the ones the base item peer might supply.
            return null;
        }

    }
}
