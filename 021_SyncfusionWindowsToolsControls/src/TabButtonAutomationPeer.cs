using System;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// TabButtonAutomationPeer for TabButton
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class TabButtonAutomationPeer : System.Windows.Automation.Peers.ToggleButtonAutomationPeer 
    {
        /// <summary>
        /// Initializes a new instance of the TabButtonAutomationPeer class.
        /// </summary>
        /// <param name="owner">Instance of TabButton to create AutomationPeer</param>
        public TabButtonAutomationPeer(TabButton owner)
            : base(owner)
        {
        }

        /// <summary>
        /// GetNameCore of the given container.    Called by framework.
        /// </summary>
        /// <returns> return name information of the control</returns>
        protected override string GetNameCore()
        {
            // The name is constant. Neither the content nor AutomationProperties.Name is read.
            return "TabButton";
        }

        /// <summary>
        /// Returns Control Type information of the given container.
        /// </summary>
        /// <returns>Return the control type of the automationpeer</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // The control is reported as Button, while the toggle state still comes from
            // ToggleButtonAutomationPeer.
            return AutomationControlType.Button;

        }
    }
}
