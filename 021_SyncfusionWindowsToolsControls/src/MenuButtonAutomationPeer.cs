using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Windows;
using System.Text;
namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// AutomationPeer for MenuButton control
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class MenuButtonAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of <see cref="MenuButtonAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">Owner of <see cref="MenuButtonAutomationPeer"/></param>
        public MenuButtonAutomationPeer(MenuButton owner)
            : base(owner)
        {
        }
        /// <summary>
        /// Defines the type of AutomationControl
        /// </summary>
        /// <returns>Return <see cref="AutomationControlType"/> value</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as Custom rather than as a standard type such as Button or MenuItem.
            return AutomationControlType.Custom;
        }
        /// <summary>
        /// Gets the description of MenuButton status
        /// </summary>
        /// <returns>Return the the string MenuButton status</returns>
        protected override string GetItemStatusCore()
        {
            // Returns null only for a non-MenuButton owner. A MenuButton with no Description gives
            // an empty string, not null.
            if (!(this.Owner is MenuButton))
                return null;
            MenuButton menuButton = this.Owner as MenuButton;
            StringBuilder sb = new StringBuilder();
            // Each field ends in '#', so a Description of "Open" gives "Open#".
            if (menuButton.Description != null)
            {
                sb.Append(string.Format("{0}#", menuButton.Description.ToString()));
            }
            return sb.ToString();
        }
        /// <summary>
        /// Gets a string that describes the functionality of MenuButton
        /// </summary>
        /// <returns>Return the string consist of name for MenuButton</returns>
        protected override string GetNameCore()
        {
            // Always this fixed text. AutomationProperties.Name and the button's content are never
            // consulted.
            return "MenuButton";
        }
    }
}
