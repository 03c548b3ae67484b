using System;
using System.Windows.Automation.Peers;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// SplitButtonDataAutomationPeer for SplitButton
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class XSplitButtonAutomationPeer : ItemAutomationPeer 
    {
        /// <summary>
        /// Initializes a new instance of the XSplitButtonAutomationPeer class.
        /// </summary>
        /// <param name="item">Instance of SplitButtonAutomationPeer to create AutomationPeer</param>
        /// <param name="itemsControlAutomationPeer">Parent SplitButtonAutomationPeer</param>
        public XSplitButtonAutomationPeer(object item, ItemsControlAutomationPeer itemsControlAutomationPeer)
            : base(item, itemsControlAutomationPeer)
        {

        }

        /// <summary>
        /// Returns Control Type information of the given container.
        /// </summary>
        /// <returns>Return the control type of the automationpeer</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Although this is an item peer, it is reported as SplitButton, so each item shows up
            // as a split button inside its container.
            return AutomationControlType.SplitButton;
        }

        /// <summary>
        /// GetNameCore of the given container.    Called by framework.
        /// </summary>
        /// <returns> return name information of the control</returns>
        protected override string GetNameCore()
        {
            // The fixed name is used only when the base item peer finds no name.
            if (string.IsNullOrEmpty(base.GetNameCore()))
                return "SplitButton";
            return base.GetNameCore();
        }

        /// <summary>
        /// Get the ClassName of the container.
        /// </summary>
        /// <returns> return classname information of the control</returns>
        protected override string GetClassNameCore()
        {
            // The class name is fixed for every item, whatever its type.
            return "SplitButton";
        }


    }
}
