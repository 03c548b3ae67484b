using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;


namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the control that represents an item in a RibbonComboBox.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonComboBoxItem : ComboBoxItem
    {
        /// <summary>
        /// Initializes the static members of the RibbonComboBoxItem class.
        /// </summary>
        static RibbonComboBoxItem()
        {
            // Points the default style key at this type so the theme's RibbonComboBoxItem style
            // applies instead of ComboBoxItem's, and the static constructor runs this once for the
            // type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonComboBoxItem), new FrameworkPropertyMetadata(typeof(RibbonComboBoxItem)));
        }

        /// <summary>
        /// Returns new instance of AutomationPeers.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RibbonComboBoxItemAutomationPeer(this);
        }
    }
}
