using System;
using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// RibbonTextBox AutomationPeer for RibbonTextBox Automation support
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonTextBoxAutomationPeer: TextBoxAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the RibbonTextBoxAutomationPeer class.
        /// </summary>
        /// <param name="owner">Instance of RibbonTextBox to create AutomationPeer</param>
        public RibbonTextBoxAutomationPeer(RibbonTextBox owner)
            : base(owner)
        {

        }

        /// <summary>
        /// Returns Control Type information of the given container.
        /// </summary>
        /// <returns>Return the control type of the automationpeer</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {

            // The control is reported as Edit, and the text handling comes from
            // TextBoxAutomationPeer.
            return AutomationControlType.Edit;
        }

        /// <summary>
        /// GetNameCore of the given container.    Called by framework.
        /// </summary>
        /// <returns> return name information of the control</returns>
        protected override string GetNameCore()
        {
            // The name is constant. A label or AutomationProperties.Name set on the box is not
            // read.
            return "RibbonTextBox";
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
