using System;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// RibbonRadioButton AutomationPeer for automation
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonRadioButtonAutomationPeer: RadioButtonAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the RibbonRadioButtonAutomationPeer class.
        /// </summary>
        /// <param name="owner">Instance of RibbonRadioButton to create AutomationPeer</param>
        public RibbonRadioButtonAutomationPeer(RibbonRadioButton owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns Control Type information of the given container.
        /// </summary>
        /// <returns>Return the control type of the automationpeer</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {

            // The control is reported as Button, while selection behaviour still comes from
            // RadioButtonAutomationPeer.
            return AutomationControlType.Button;
        }

        /// <summary>
        /// GetNameCore of the given container.    Called by framework.
        /// </summary>
        /// <returns> return name information of the control</returns>
        protected override string GetNameCore()
        {
            // The name is constant. Neither the content nor AutomationProperties.Name is read, so
            // every radio button sounds the same.
            return "RibbonRadioButton";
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

    }
}
