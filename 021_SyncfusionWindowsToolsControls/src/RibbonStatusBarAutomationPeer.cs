using System.Windows.Controls;
using System.Windows.Automation.Peers;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// RibbonStatusBarAutomationPeer for Ribbonstatusbar
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonStatusBarAutomationPeer: ItemsControlAutomationPeer 
    {
        /// <summary>
        /// Initializes a new instance of the RibbonStatusBarAutomationPeer class.
        /// </summary>
        /// <param name="owner">Instance of RibbonStatusBar to create AutomationPeer</param>
        public RibbonStatusBarAutomationPeer(RibbonStatusBar owner)
            : base(owner)
        {
        }


        /// <summary>
        /// GetNameCore of the given container.    Called by framework.
        /// </summary>
        /// <returns> return name information of the control</returns>
        protected override string GetNameCore()
        {
            // The name is constant, whatever the content or AutomationProperties.Name.
            return "RibbonStatusBar";
        }

        /// <summary>
        /// Get the ClassName of the container.
        /// </summary>
        /// <returns> return classname information of the control</returns>
        protected override string GetClassNameCore()
        {
            // The runtime type name is used, so a subclass reports its own name.
            return this.Owner.GetType().Name;
        }

        /// <summary>
        /// GetItemContainerPatternOverride for ribbon statusbar
        /// </summary>
        /// <param name="item">Item</param>
        /// <returns>return creation of item peer</returns>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Items are wrapped in RibbonStatusBarItemAutomationPeer, which offers no patterns.
            return new RibbonStatusBarItemAutomationPeer(item, this);
        }

    }
}
