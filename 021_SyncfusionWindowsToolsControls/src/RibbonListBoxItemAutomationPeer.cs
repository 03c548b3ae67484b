using System;
using System.Windows.Automation.Peers;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// RibbonListBoxItem AutomationPeer
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonListBoxItemAutomationPeer : ItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the RibbonListBoxItemAutomationPeer class.
        /// </summary>
        /// <param name="item">Instance of RibbonButton to create AutomationPeer</param>
        /// <param name="owner">ItemsControlAutomationPeer item</param>
        public RibbonListBoxItemAutomationPeer(object item, ItemsControlAutomationPeer owner)
            : base(item, owner)
        {

        }

        /// <summary>
        /// Returns Control Type information of the given container.
        /// </summary>
        /// <returns>Return the control type of the automationpeer</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Items report Custom, and GetPattern returns null. Clients can read an item's name
            // and class, but cannot invoke, select or scroll to it through this peer.
            return AutomationControlType.Custom;
        }

         /// <summary>
        /// Get the ClassName of the container
        /// </summary>
        /// <returns> return classname information of the control</returns>
        protected override string GetClassNameCore()
        {
            // The class name is fixed, whatever type the item has.
            return "RibbonListBoxItem";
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
