using System;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Text;
using System.Windows.Automation.Provider;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// RibbonTab AutomationPeer
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonTabAutomationPeer : ItemsControlAutomationPeer,ISelectionItemProvider
    {
        /// <summary>
        /// Initializes a new instance of the RibbonTabAutomationPeer class.
        /// </summary>
        /// <param name="ribbonTab">Instance of RibbonTab to create AutomationPeer</param>
        public RibbonTabAutomationPeer(ItemsControl ribbonTab)
            : base(ribbonTab)
        {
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
        /// Returns ItemStatus information of the given container
        /// </summary>
        /// <returns> return itemstatus information of the control</returns>
        protected override string GetItemStatusCore()
        {
            // The status is made of '#'-terminated fields in a fixed order: Caption, IsChecked,
            // ContextColor, IsCancelRibbonState. Caption is left out when it is null, so readers
            // see either three or four fields.
            if(!(this.Owner is RibbonTab))
                return null ;
            RibbonTab ribbonTab = this.Owner as RibbonTab ;
            StringBuilder itemBuilder = new StringBuilder();

            if (ribbonTab.Caption != null)
            {
                itemBuilder.Append(string.Format("{0}#", ribbonTab.Caption.ToString()));
            }
            itemBuilder.Append(string.Format("{0}#", ribbonTab.IsChecked.ToString()));

            Syncfusion.Windows.Tools.ColorScheme contextColor = ribbonTab.ContextColor;
            itemBuilder.Append(string.Format("{0}#", ribbonTab.ContextColor.ToString()));
            itemBuilder.Append(string.Format("{0}#", ribbonTab.IsCancelRibbonState.ToString()));

            return itemBuilder.ToString();
        }

        /// <summary>
        /// GetNameCore of the given container.    Called by framework.
        /// </summary>
        /// <returns> return name information of the control</returns>
        protected override string GetNameCore()
        {
            // A RibbonTab is named by its Caption text. The fixed name is used for other
            // ItemsControl owners and for a RibbonTab whose Caption is not set.
            if (this.Owner is RibbonTab && (this.Owner as RibbonTab).Caption != null)
                return (this.Owner as RibbonTab ).Caption.ToString();
            return "RibbonTab";
        }

        /// <summary>
        /// Returns HelpText information of the given container
        /// </summary>
        /// <returns> return helptext information of the control</returns>
        protected override string GetHelpTextCore()
        {
            if (string.IsNullOrEmpty(base.GetHelpTextCore()))
                return "This is RibbonTab";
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
        /// GetItemContainerPatternOverride for ribbon tab
        /// </summary>
        /// <param name="item">Item</param>
        /// <returns>return creation of item peer</returns>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Each item is wrapped in a RibbonBarDataAutomationPeer that has this tab peer as its
            // parent.
            return new RibbonBarDataAutomationPeer(item, this);
            
        }

        /// <summary>
        /// Object which supports the specified pattern.
        /// </summary>
        /// <param name="patternInterface">PatternInterface is an enumerator of Automation pattern</param>
        /// <returns> return pattern of the control</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // The SelectionItem pattern is served by this peer through its ISelectionItemProvider
            // members.
            if (patternInterface == PatternInterface.SelectionItem)
                return this;
            return base.GetPattern(patternInterface);
        }


        #region ISelectionItemProvider Members

        /// <summary>
        /// Adds the current item to the collection of selected items.
        /// </summary>
        public void AddToSelection()
        {
        }
        /// <summary>
        /// Boolean value to indicates whether the current RibbonTab is selected
        /// </summary>
        public bool IsSelected
        {

            get
            {
                // The selection state mirrors IsChecked. Owners that are not a RibbonTab never
                // report as selected.
                if ((this.Owner is RibbonTab) && (this.Owner as RibbonTab).IsChecked)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Removes this item from selection.
        /// </summary>
        public void RemoveFromSelection()
        {
        }

        /// <summary>
        /// Selects this item. If selection already contains other items, they may be
        /// removed if the element does not support multiple selection.
        /// </summary>
        public void Select()
        {
            // Only this tab's IsChecked is set here; nothing in this method clears the other tabs.
            // Owners that are not a RibbonTab are left unchanged.
            if ((this.Owner is RibbonTab))
                (this.Owner as RibbonTab).IsChecked = true;
        }
        #endregion

        #region IRawElementProviderSimple Members

        /// <summary>
        /// Gets the container of the selection; always null.
        /// </summary>
        public IRawElementProviderSimple SelectionContainer
        {
            // No selection container is reported, so clients cannot reach the parent through this
            // pattern.
            get { return null; }
        }

        #endregion
    }
}
