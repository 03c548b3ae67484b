using System;
using System.Text;
using System.Windows.Automation.Peers;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// RibbonItemsControl peer for automation
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonItemsControlAutomationPeer : ItemsControlAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the RibbonItemsControlAutomationPeer class.
        /// </summary>
        /// <param name="ribbonItemsControl">Instance of RibbonItemsControl to create AutomationPeer</param>
        public RibbonItemsControlAutomationPeer(System.Windows.Controls.ItemsControl ribbonItemsControl)
            : base(ribbonItemsControl)
        {
        }

        /// <summary>
        /// Get the ClassName of the container.
        /// </summary>
        /// <returns> return classname information of the control</returns>
        protected override string GetClassNameCore()
        {
            // The runtime type name is used, so a subclass reports its own name rather than
            // RibbonItemsControl.
            return this.Owner.GetType().Name;
        }


        /// <summary>
        /// Returns ItemStatus information of the given container
        /// </summary>
        /// <returns> return itemstatus information of the control</returns>
        protected override string GetItemStatusCore()
        {
            // The constructor accepts any ItemsControl, so owners that are not a
            // RibbonItemsControl get null here.
            if(!(this.Owner is RibbonItemsControl))
                return null ;
            RibbonItemsControl ribbonItemsControl = this.Owner as RibbonItemsControl ;
            StringBuilder itemBuilder = new StringBuilder();

            // The status is made of '#'-terminated fields in a fixed order: IsMultiLine,
            // SplitLabelIntoTwoLine, then CollapseLabel. Example: "True#False#" when CollapseLabel
            // is null. There are three fields otherwise, so readers must not assume a fixed field
            // count.
            itemBuilder.Append(string.Format("{0}#", ribbonItemsControl.IsMultiLine.ToString()));
            itemBuilder.Append(string.Format("{0}#", ribbonItemsControl.SplitLabelIntoTwoLine.ToString()));

              if (ribbonItemsControl.CollapseLabel != null)
                {
                itemBuilder.Append(string.Format("{0}#", ribbonItemsControl.CollapseLabel.ToString()));
                }

            return itemBuilder.ToString();
        }

        /// <summary>
        /// GetNameCore of the given container.    Called by framework.
        /// </summary>
        /// <returns> return name information of the control</returns>
        protected override string GetNameCore()
        {
            // The name is constant, so every instance reads the same to a screen reader whatever
            // its content.
            return "RibbonItemsControl";
        }

        /// <summary>
        /// Returns HelpText information of the given container
        /// </summary>
        /// <returns> return helptext information of the control</returns>
        protected override string GetHelpTextCore()
        {
            if (string.IsNullOrEmpty(base.GetHelpTextCore()))
                return "This is RibbonItemsControl";
            return base.GetHelpTextCore();
        }

        /// <summary>
        /// Returns Control Type information of the given container.
        /// </summary>
        /// <returns>Return the control type of the automationpeer</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;

        }

        /// <summary>
        /// GetItemContainerPatternOverride for ribbon itemscontrol
        /// </summary>
        /// <param name="item">Item</param>
        /// <returns>return creation of item peer</returns>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Each item is wrapped in a RibbonItemsControlDataAutomationPeer that has this peer as
            // its parent.
            return new RibbonItemsControlDataAutomationPeer(item, this);
        }

        /// <summary>
        /// Get pattern for RibbonItemsControl
        /// </summary>
        /// <param name="patternInterface">PatternInterface is an enumerator of Automation pattern</param>
        /// <returns> return pattern of the control</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.SelectionItem)
                return null;
            return base.GetPattern(patternInterface);
        }
    }
}
