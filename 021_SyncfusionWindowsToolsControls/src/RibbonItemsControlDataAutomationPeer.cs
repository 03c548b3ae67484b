using System.Windows.Automation.Peers;


namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// RibbonItemsControlDataAutomationPeer for RibbonItems
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonItemsControlDataAutomationPeer : ItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the RibbonItemsControlDataAutomationPeer class.
        /// </summary>
        /// <param name="item">Instance of RibbonButton to create AutomationPeer</param>
        /// <param name="itemsControlAutomationPeer">ItemsControlAutomationPeer item</param>
        public RibbonItemsControlDataAutomationPeer(object item, ItemsControlAutomationPeer itemsControlAutomationPeer)
            : base(item, itemsControlAutomationPeer)
        {
        }

        /// <summary>
        /// Returns Control Type information of the given container.
        /// </summary>
        /// <returns>Return the control type of the automationpeer</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {

            // Every item reports Custom, whatever its type.
            return AutomationControlType.Custom;

        }

        /// <summary>
        /// Get the ClassName of the container.
        /// </summary>
        /// <returns> return classname information of the control</returns>
        protected override string GetClassNameCore()
        {
            // Every item reports the container's class name instead of its own type. Class name
            // therefore cannot tell one item from another.
            return "RibbonItemsControl";
        }
    


    }
}
