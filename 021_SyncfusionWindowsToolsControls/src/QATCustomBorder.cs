using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the Custom border for QAT dropdown.
    /// </summary>
    public class QATDropDownCustomBorder : Border
    {
        /// <summary>
        /// Returns new instance of AutomationPeers.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Gives the QAT dropdown border its own automation peer, owned by this instance, so UI
            // Automation clients can reach it.
            return new AutomatableQATDropDownCustomBorderAutomationPeer(this);
        }
    }

    /// <summary>
    /// Represents the Custom border for Gallery popup.
    /// </summary>
    public class RibbonGalleryPopUpCustomBorder : Border
    {
        /// <summary>
        /// Returns new instance of AutomationPeers.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Same pattern for the gallery popup border, with a new peer built for each call and
            // bound to this border.
            return new AutomatableRibbonGalleryPopUpCustomBorderAutomationPeer(this);
        }
    }

    /// <summary>
    /// Represents the Custom ListBox for QAT.
    /// </summary>
    internal class QATListBox : ListBox
    {
        /// <summary>
        /// Returns new instance of AutomationPeers.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new QATListBoxAutomationPeer(this);
        }
    }

    /// <summary>
    /// Represents the Custom TreeView for QAT.
    /// </summary>
    internal class QATTreeView : TreeView
    {
        /// <summary>
        /// Returns new instance of AutomationPeers.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Uses the stock WPF TreeViewAutomationPeer, so screen readers see an ordinary tree.
            return new TreeViewAutomationPeer(this);
        }
    }
}
