using System;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Text;
using System.Windows.Input;
using System.Windows;
using System.Collections.Generic;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// RibbonMenuItem automationpeer
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonMenuItemAutomationPeer : MenuItemAutomationPeer, IExpandCollapseProvider, IInvokeProvider, IToggleProvider 
    {
        /// <summary>
        /// Initializes a new instance of the RibbonMenuItemAutomationPeer class.
        /// </summary>
        /// <param name="owner">Instance of RibbonMenuItem to create AutomationPeer</param>
       
        public RibbonMenuItemAutomationPeer(RibbonMenuItem owner)
            : base(owner)
        {

        }

        /// <summary>
        /// GetNameCore of the given container.    Called by framework.
        /// </summary>
        /// <returns> return name information of the control</returns>
        protected override string GetNameCore()
        {
            // The fixed name is used only when the base peer finds no name for the menu item.
            if (string.IsNullOrEmpty(base.GetNameCore()))
                return "RibbonMenuItem";
            return base.GetNameCore();
        }

        /// <summary>
        /// Get the ClassName of the container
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
            // The status is made of '#'-terminated fields in a fixed order: IconSize, then
            // IconBarEnabled. Owners that are not a RibbonMenuItem get null.
            if(!(this.Owner is RibbonMenuItem))
                return null;
            RibbonMenuItem ribbonMenuItem = this.Owner as RibbonMenuItem;
            StringBuilder itemBuilder = new StringBuilder();

            Size iconSize = ribbonMenuItem.IconSize;
            itemBuilder.Append(string.Format("{0}#", ribbonMenuItem.IconSize.ToString()));
            itemBuilder.Append(string.Format("{0}#", ribbonMenuItem.IconBarEnabled.ToString()));
            return itemBuilder.ToString();
        }

        /// <summary>
        /// Returns HelpText information of the given container
        /// </summary>
        /// <returns> return helptext information of the control</returns>
        protected override string GetHelpTextCore()
        {
            if (string.IsNullOrEmpty(base.GetHelpTextCore()))
                return "This is RibbonMenuItem";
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
        /// Returns AccessKey information of the given container.
        /// </summary>
        /// <returns> return accesskey information of the control</returns>
        protected override string GetAccessKeyCore()
        {
            // The result combines the command's key gesture with the keytip path, as in "Ctrl+N;
            // Alt,F,N". It is computed only when no access key is set on the element.
            if (string.IsNullOrEmpty(base.GetAccessKeyCore()))
            {
                //for shortcut key
                string actualKey = null;
                 // Only the first input gesture of a RoutedUICommand is used, and only if it is a
                 // KeyGesture. Other commands and gesture kinds add nothing.
                 if (this.MyOwner.Command is RoutedUICommand && this.MyOwner.Command as RoutedUICommand != null && (this.MyOwner.Command as RoutedUICommand).InputGestures != null && (this.MyOwner.Command as RoutedUICommand).InputGestures.Count > 0 && (this.MyOwner.Command as RoutedUICommand).InputGestures[0] is KeyGesture)
                     {
                         string[] Modifiers = null;
                         KeyGesture gesture = (this.MyOwner.Command as RoutedUICommand).InputGestures[0] as KeyGesture;
                         if (gesture != null)
                         {
                             // A flags enum's ToString joins names with ", ". After the split,
                             // each name except the first keeps a leading space, which is why both
                             // spellings are matched. Example: Control|Shift gives "Control" and "
                             // Shift", which build "Ctrl+Shift".
                             Modifiers = gesture.Modifiers.ToString().Split(',');
                             for (int i = 0; i < Modifiers.Length; i++)
                             {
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
                         // The main key is appended, so "Ctrl+Shift" with Key.N becomes
                         // "Ctrl+Shift+N".
                         actualKey = actualKey + "+" +gesture.Key.ToString();
                     }
                 FrameworkElement parent = this.MyOwner;
                 List<string> keytipList = new List<string>();
                 string key = null;
                // Walks up the logical tree to the Ribbon. RibbonBar keytips and empty keytips are
                // skipped, so the list holds the innermost keytip first.
                while (parent != null && !(parent is Ribbon))
                {
                    string keyvalue = KeyTip.GetKeyTip(parent);
                    if (!string.IsNullOrEmpty(keyvalue) && !(parent is RibbonBar))
                        keytipList.Add(keyvalue);
                    parent = parent.Parent as FrameworkElement;
                }
                // The list is read back to front so that the outermost keytip comes first, for
                // example ",F,N" from the list ["N","F"].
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
                // The gesture part and the keytip part are joined with "; Alt". Example: Ctrl+N
                // with keytips F then N gives "Ctrl+N; Alt,F,N". Keytips alone give "Alt,F,N".
                if (!string.IsNullOrEmpty(actualKey))
                    return actualKey + "; Alt" + key;
                if (string.IsNullOrEmpty(key))
                    return base.GetAccessKeyCore();
                return "Alt" + key;
            }
            return base.GetAccessKeyCore();
        }

        /// <summary>
        /// Object which supports the specified pattern.
        /// </summary>
        /// <param name="patternInterface">PatternInterface is an enumerator of Automation pattern</param>
        /// <returns> return pattern of the control</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Invoke)
                return this;
            return base.GetPattern(patternInterface);

        }
        /// <summary>
        /// Gets MyOwner
        /// </summary>
        private RibbonMenuItem MyOwner
        {
            // The constructor accepts only a RibbonMenuItem, so this cast holds.
            get { return (RibbonMenuItem)Owner; }
        }
    }
}
