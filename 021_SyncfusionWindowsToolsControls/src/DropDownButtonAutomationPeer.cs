using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// AutomationPeer for DropDownButton control
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DropDownButtonAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of  <see cref="DropDownButtonAutomationPeer"/> class.
        /// </summary>
        public DropDownButtonAutomationPeer(DropDownButton control)
            : base(control)
        {

        }
        /// <summary>
        /// Returns the name of the UI element that is represented by this peer
        /// </summary>
        /// <returns>Return the string contains name of DropDownButton</returns>
        protected override string GetNameCore()
        {
            // Name order: explicit AutomationProperties.Name, then the Label text, then
            // "DropDownButton".
            if (string.IsNullOrEmpty(base.GetNameCore()))
            {
                if (MyOwner.Label != null)
                {
                    return MyOwner.Label.ToString();
                }
                else
                    return "DropDownButton";
            }
            else
                return base.GetNameCore();
        }
        /// <summary>
        /// Returns the string that identifies the UI element
        /// </summary>
        /// <returns>Return the string contains Id for DropDownButton control</returns>
        protected override string GetAutomationIdCore()
        {
            // ID order: explicit AutomationId, then the element Name, then "DropDownButtonID".
            if (string.IsNullOrEmpty(base.GetAutomationIdCore()))
            {
                if (MyOwner.Name != null)
                {
                    return MyOwner.Name.ToString();
                }
                else
                    return "DropDownButtonID";
            }
            else
                return base.GetAutomationIdCore();
        }
        /// <summary>
        /// Gets a string that describes the class of UI element.
        /// </summary>
        /// <returns>Return DropDownButton control as string.</returns>
        protected override string GetClassNameCore()
        {
            if (string.IsNullOrEmpty(base.GetClassNameCore()))
            {
                return "DropDownButton";
            }
            else
                return base.GetClassNameCore();
        }
        /// <summary>
        /// Gets access key of the DropDownButton control
        /// </summary>
        /// <returns>Return the string that identifies the access key for DropDownButton</returns>
        protected override string GetAccessKeyCore()
        {
            // An explicit access key wins. Otherwise one is built from the KeyTip values on the
            // owner and its logical parents.
            if (string.IsNullOrEmpty(base.GetAccessKeyCore()))
            {
                FrameworkElement frameworkElement = this.MyOwner;
                List<string> keyTips = new List<string>();
                string accessKey = null;
                // Walks Parent up to the Ribbon, excluding it, and stops early when Parent is
                // null. Key tips are collected innermost first.
                for (; frameworkElement != null && !(frameworkElement is Ribbon); frameworkElement = (FrameworkElement)frameworkElement.Parent)
                {
                    string keyTip = KeyTip.GetKeyTip(frameworkElement);
                    // Key tips set on a RibbonBar are left out of the sequence.
                    if (!string.IsNullOrEmpty(keyTip) && !(frameworkElement is RibbonBar))
                    {
                        keyTips.Add(keyTip);
                    }
                }
                // Reads the list backwards so the outermost key tip comes first. Example: the
                // owner has "D" and its tab has "H", so keyTips is ["D","H"] and accessKey becomes
                // ",H,D".
                for (int i = keyTips.Count - 1; i >= 0; i--)
                {
                    if ((string.IsNullOrEmpty(keyTips[keyTips.Count - 1])))
                        return base.GetAccessKeyCore();
                    accessKey = accessKey + "," + keyTips[i];
                }
                // With no key tips the base value is returned. Otherwise "Alt" is prefixed, giving
                // "Alt,H,D" for the example above.
                if ((string.IsNullOrEmpty(accessKey)))
                    return base.GetAccessKeyCore();
                else
                    return "Alt" + accessKey;
            }
            else
                return base.GetAccessKeyCore();
        }
        /// <summary>
        /// Gets description of the DropDownButton control 
        /// </summary>
        /// <returns>Return the string that gives description about DropDownButton control</returns>
        protected override string GetHelpTextCore()
        {
            if (string.IsNullOrEmpty(base.GetHelpTextCore()))
            {
                // A plain string tooltip, or a ScreenTip without Description, falls through to the
                // fixed text.
                if (MyOwner.ToolTip != null && MyOwner.ToolTip is ScreenTip && (MyOwner.ToolTip as ScreenTip).Description != null)
                {
                    return (MyOwner.ToolTip as ScreenTip).Description.ToString();
                }
                else
                    return "This is DropDownButton";
            }
            else
                return base.GetHelpTextCore();
        }
        /// <summary>
        /// Return the string that describes the control that’s associated with the UI element.
        /// </summary>
        /// <returns>Return the controltype of the UI element</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            // Reports "button" although the control type below is Custom.
            return "button";
        }
        /// <summary>
        /// Defines the type of AutomationControl
        /// </summary>
        /// <returns>Return <see cref="AutomationControlType"/> value</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }
        /// <summary>
        /// Gets the description of DropDownButton status
        /// </summary>
        /// <returns>Return the string DropDownbutton status</returns>
        protected override string GetItemStatusCore()
        {
            if (!(this.Owner is DropDownButton))
                return null;
            DropDownButton dropDownButton = this.Owner as DropDownButton;
            StringBuilder sb = new StringBuilder();
            // IsGroup is always written first, then the toggle tooltip if set, each ending in '#'.
            // Example: "True#Options#".
            sb.Append(string.Format("{0}#", dropDownButton.IsGroup.ToString()));
            if (dropDownButton.ToggleButtonToolTip != null)
            {
                sb.Append(string.Format("{0}#", dropDownButton.ToggleButtonToolTip.ToString()));
            }
            return sb.ToString();
        }
        private DropDownButton MyOwner
        {
            get
            {
                return (DropDownButton)Owner;
            }
        }
        public void Invoke()
        {
        }
    }
}
