using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// RibbonTabDataAutomationPeer for RibbonTab
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonTabDataAutomationPeer : ItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the RibbonTabDataAutomationPeer class.
        /// </summary>
        /// <param name="item">Instance of RibbonTab to create AutomationPeer</param>
        /// <param name="itemsControlAutomationPeer">RibbonTabAutomationPeer</param>
        public RibbonTabDataAutomationPeer(object item, ItemsControlAutomationPeer itemsControlAutomationPeer)
            : base(item, itemsControlAutomationPeer)
        {
        }

        /// <summary>
        /// Returns Control Type information of the given container.
        /// </summary>
        /// <returns>Return the control type of the automationpeer</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Every tab item reports Custom.
            return AutomationControlType.Custom;
         
        }

        /// <summary>
        /// Get the ClassName of the container.
        /// </summary>
        /// <returns> return classname information of the control</returns>
        protected override string GetClassNameCore()
        {
            // The class name is fixed for every item, whatever its type.
            return "RibbonTab";
        }

        /// <summary>
        /// Object which supports the specified pattern.
        /// </summary>
        /// <param name="patternInterface">PatternInterface is an enumerator of Automation pattern</param>
        /// <returns> return pattern of the control</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // No pattern is offered, so tab items cannot be selected through this item peer.
            return null;
        }

    


    }
}
