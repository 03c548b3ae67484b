/*
 * Created by BackStageAutomationPeer for each item of a Backstage and reports that item as a
 * Custom control with the fixed class name BackStageItem.
 */
using System.Windows.Automation.Peers;
using System.ComponentModel;
namespace Syncfusion.Windows.Tools.Controls
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BackStageItemAutomationPeer : ItemAutomationPeer
    {
        /// <summary>
        /// The parent items-control peer passed here ties this item peer to the Backstage's
        /// automation tree.
        /// </summary>
        public BackStageItemAutomationPeer(object item, ItemsControlAutomationPeer itemsControlPeer) :
            base(item, itemsControlPeer)
        { }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetClassNameCore()
        {
            return "BackStageItem";
        }
    }
}
