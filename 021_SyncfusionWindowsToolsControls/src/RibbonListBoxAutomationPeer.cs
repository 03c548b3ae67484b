using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Text;
using System.Windows.Controls;
using System.Windows;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// RibbonListBox AutomationPeer
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonListBoxAutomationPeer: ListBoxAutomationPeer 
    {
        /// <summary>
        /// Initializes a new instance of the RibbonListBoxAutomationPeer class.
        /// </summary>
        /// <param name="owner">Instance of RibbonListBox to create AutomationPeer</param>
        public RibbonListBoxAutomationPeer(RibbonListBox owner)
            : base(owner)
        {
        }

        
        /// <summary>
        /// GetNameCore of the given container.    Called by framework.
        /// </summary>
        /// <returns> return name information of the control</returns>
        protected override string GetNameCore()
        {
            // The name is constant. AutomationProperties.Name set on the list box is not read.
            return "RibbonListBox";
        }

        /// <summary>
        /// Returns ItemStatus information of the given container
        /// </summary>
        /// <returns> return itemstatus information of the control</returns>
        protected override string GetItemStatusCore()
        {
            // Only a RibbonListBox owner has a SmallIcon to report; any other owner gets null.
            if(!(this.Owner is RibbonListBox))
                return null ;
            RibbonListBox ribbonListBox = this.Owner as RibbonListBox;
            StringBuilder itemBuilder = new StringBuilder();

            // The status is one '#'-terminated field when SmallIcon is set, and an empty string
            // otherwise.
            if (ribbonListBox.SmallIcon != null)
            {
                itemBuilder.Append(string.Format("{0}#", ribbonListBox.SmallIcon.ToString()));
            }
            return itemBuilder.ToString();
        }

        /// <summary>
        /// Get the ClassName of the container
        /// </summary>
        /// <returns> return classname information of the control</returns>
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

       /// <summary>
       /// GetItemContainerPatternOverride for ribbonlistbox
       /// </summary>
       /// <param name="item">Item</param>
       /// <returns>return creation of item peer</returns>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Items are wrapped in RibbonListBoxItemAutomationPeer, which exposes no patterns.
            return new RibbonListBoxItemAutomationPeer(item, this) ;
        }

    }
}
