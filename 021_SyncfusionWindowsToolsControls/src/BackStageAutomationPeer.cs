using System.Linq;
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Windows;
using System.Text;
namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Selector peer for the Backstage. Its item peers come from CreateItemAutomationPeer below.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BackStageAutomationPeer : SelectorAutomationPeer
    {
        public BackStageAutomationPeer(Backstage owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns a string that describes the UI element.
        /// </summary>
        /// <returns>
        /// Return the string that describes the BackStage name.
        /// </returns>
        protected override string GetClassNameCore()
        {
            // Always "BackStage"; the base class name is never used.
            return "BackStage";
        }

        /// <summary>
        /// Returns a string that describes the functionality of
        ///  BackStage control.
        /// </summary>
        /// <returns>
        /// Return the string that describes the Backstage name.
        /// </returns>
        protected override string GetNameCore()
        {
            // Falls back to "BackStage" only when AutomationProperties.Name is empty.
            if (string.IsNullOrEmpty(base.GetNameCore()))
            {
                return "BackStage";
            }
            else
                return base.GetNameCore();
        }

        /// <summary>
        /// Returns a string that describes the help text of the BackStage.
        /// </summary>
        /// <returns>
        /// Return a string that describes the help text of the BackStage.
        /// </returns>
        protected override string GetHelpTextCore()
        {
            if (string.IsNullOrEmpty(base.GetHelpTextCore()))
            {
                return "This is BackStage";
            }
            else
                return base.GetHelpTextCore();
        }

        /// <summary>
        /// Defines the type of UI automation control.
        /// </summary>
        /// <returns>
        /// Return the AutomationControlType.Custom value.
        /// </returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Returns a string that describes the status of BackStage.
        /// </summary>
        protected override string GetItemStatusCore()
        {
            // Returns null for a non-Backstage owner. Otherwise it writes the selected tab content
            // and then the selected tab item foreground, each converted with ToString and followed
            // by '#'. If neither is set, the result is an empty string.
            if (!(this.Owner is Backstage))
                return null;
            Backstage backstage = this.Owner as Backstage;
            StringBuilder sb = new StringBuilder();
            if (backstage.SelectedTabContent != null)
            {
                sb.Append(string.Format("{0}#", backstage.SelectedTabContent.ToString()));
            }
            if (backstage.SelectedTabItemForeground != null)
            {
                sb.Append(string.Format("{0}#", backstage.SelectedTabItemForeground.ToString()));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Creates a new items peer for BackStage
        /// </summary>
        /// <param name="item">Items that exists in BackStage items collection</param>
        /// <returns>Return <see cref="BackStageItemAutomationPeer"/> value</returns>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Every item, whatever its type, gets a BackStageItemAutomationPeer with this peer as
            // its container.
            return new BackStageItemAutomationPeer(item, this);
        }
    }
}
