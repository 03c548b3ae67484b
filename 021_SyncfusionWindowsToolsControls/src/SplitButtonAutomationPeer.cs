/*
 * Supplies UI Automation values for a split button and reports it with the SplitButton control
 * type. Name, class name, help text and access key are filled in only when the base peer returns
 * an empty string. The access key is built from two sources. The first is the first key gesture of
 * the owner's RoutedUICommand, written as a shortcut such as Ctrl+S. The second is the keytips on
 * the owner and its logical ancestors below the Ribbon, written as an Alt sequence.
 */
using System;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using System.Windows.Input;
using System.Windows;
using System.Collections.Generic;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// SplitButtonAutomationPeer for SplitButton
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class SplitButtonAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the SplitButtonAutomationPeer class.
        /// </summary>
        /// <param name="control">Instance of DropDownButton to create AutomationPeer</param>
        public SplitButtonAutomationPeer(DropDownButton control)
            : base(control)
        {

        }

        /// <summary>
        /// GetNameCore of the given container.    Called by framework.
        /// </summary>
        /// <returns> return name information of the control</returns>
        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty(base.GetNameCore()))
            {
                // When no name is set, a SplitButton's Label text is used. Other owners, or a null
                // Label, get the fixed name.
                if (this.Owner is SplitButton && (this.Owner as SplitButton).Label != null)
                    return (this.Owner as SplitButton).Label.ToString();
                return "SplitButton";
            }
            return base.GetNameCore();
        }

        /// <summary>
        /// Get the ClassName of the container.
        /// </summary>
        /// <returns> return classname information of the control</returns>
        protected override string GetClassNameCore()
        {
            if (string.IsNullOrEmpty(base.GetClassNameCore()))
                return "SplitButton";
            return base.GetClassNameCore();
        }

        /// <summary>
        /// Returns AccessKey information of the given container.
        /// </summary>
        /// <returns> return accesskey information of the control</returns>
        protected override string GetAccessKeyCore()
        {
            if (string.IsNullOrEmpty(base.GetAccessKeyCore()))
            {
                //for shortcut key
                string actualKey = null;
                // Only a RoutedUICommand whose first input gesture is a KeyGesture adds a
                // shortcut. Any other command leaves actualKey null.
                if (this.MyOwner.Command is RoutedUICommand && this.MyOwner.Command as RoutedUICommand != null && (this.MyOwner.Command as RoutedUICommand).InputGestures != null && (this.MyOwner.Command as RoutedUICommand).InputGestures.Count > 0 && (this.MyOwner.Command as RoutedUICommand).InputGestures[0] is KeyGesture)
                {
                    string[] Modifiers = null;
                    KeyGesture gesture = (this.MyOwner.Command as RoutedUICommand).InputGestures[0] as KeyGesture;
                    if (gesture != null)
                    {
                        // ModifierKeys is a flags enum, so ToString gives text such as "Control,
                        // Shift". Splitting on commas leaves a leading space on every name after
                        // the first, which is why both spellings are compared below.
                        Modifiers = gesture.Modifiers.ToString().Split(',');
                        for (int i = 0; i < Modifiers.Length; i++)
                        {
                            // Each matching modifier is joined with '+' in the order the enum
                            // names appear. Control and Windows are shortened to Ctrl and Win.
                            if (Modifiers[i] == "Alt" || Modifiers[i] == " Alt")
                            {
                                if (string.IsNullOrEmpty(actualKey))
                                    actualKey = "Alt";
                                else
                                    actualKey += "+Alt";
                            }
                            else if (Modifiers[i] == "Control" || Modifiers[i] == " Control")
                            {
                                if (string.IsNullOrEmpty(actualKey))
                                    actualKey = "Ctrl";
                                else
                                    actualKey += "+Ctrl";
                            }
                            else if (Modifiers[i] == "Shift" || Modifiers[i] == " Shift")
                            {
                                if (string.IsNullOrEmpty(actualKey))
                                    actualKey = "Shift";
                                else
                                    actualKey += "+Shift";
                            }
                            else if (Modifiers[i] == "Windows" || Modifiers[i] == " Windows")
                            {
                                if (string.IsNullOrEmpty(actualKey))
                                    actualKey = "Win";
                                else
                                    actualKey += "+Win";
                            }
                        }
                    }
                    // Adds the key itself, e.g. Control and Shift with key S give "Ctrl+Shift+S".
                    actualKey = actualKey + "+" + gesture.Key.ToString();
                }
                FrameworkElement parent = this.MyOwner;
                List<string> keytipList = new List<string>();
                string key = null;
                // Walks up the logical tree through Parent and stops at the Ribbon or at a parent
                // that is not a FrameworkElement. Keytips are collected innermost first, and those
                // set on a RibbonBar are skipped.
                while (parent != null && !(parent is Ribbon))
                {
                    string keyvalue = KeyTip.GetKeyTip(parent);
                    if (!string.IsNullOrEmpty(keyvalue) && !(parent is RibbonBar))
                        keytipList.Add(keyvalue);
                    parent = parent.Parent as FrameworkElement;
                }
                // Reads the list backwards so the outermost keytip comes first. Because key starts
                // null, the concatenation begins with a comma, e.g. tab keytip H then button
                // keytip S give ",H,S".
                for (int index = keytipList.Count - 1; index >= 0; index--)
                {
                    if (string.IsNullOrEmpty(keytipList[keytipList.Count - 1]))
                    {
                        if (!string.IsNullOrEmpty(actualKey))
                            return actualKey;
                        return base.GetAccessKeyCore();
                    }

                    key += "," + keytipList[index];

                }
                // With both parts present the result reads like "Ctrl+S; Alt,H,S". With keytips
                // only, it reads "Alt,H,S".
                if (!string.IsNullOrEmpty(actualKey))
                    return actualKey + "; Alt" + key;
                // With no keytips and no shortcut there is nothing to add, so the base value is
                // returned.
                if (string.IsNullOrEmpty(key))
                    return base.GetAccessKeyCore();
                return "Alt" + key;
            }
            return base.GetAccessKeyCore();
        }

        /// <summary>
        /// Returns HelpText information of the given container
        /// </summary>
        /// <returns> return helptext information of the control</returns>
        protected override string GetHelpTextCore()
        {
            if (string.IsNullOrEmpty(base.GetHelpTextCore()))
                return "This is SplitButton";
            return base.GetHelpTextCore();
        }

        /// <summary>
        /// Returns Control Type information of the given container.
        /// </summary>
        /// <returns>Return the control type of the automationpeer</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.SplitButton;
        }

        /// <summary>
        /// Gets MyOwner
        /// </summary>
        private SplitButton MyOwner
        {
            // The direct cast throws InvalidCastException if the owner is some other
            // DropDownButton, so GetAccessKeyCore relies on the owner being a SplitButton.
            get { return (SplitButton)Owner; }
        }

        /// <summary>
        /// Invoke method of the splitbutton; performs no action.
        /// </summary>
        public void Invoke()
        {
        }
    }
}
