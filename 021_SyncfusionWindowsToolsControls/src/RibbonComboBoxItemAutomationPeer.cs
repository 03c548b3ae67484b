using System;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Collections.Generic;
using System.Windows;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// RibbonComboBoxItem AutomationPeer 
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class RibbonComboBoxItemAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the RibbonComboBoxItemAutomationPeer class.
        /// </summary>
        /// <param name="item">Instance of RibbonComboBoxItem to create AutomationPeer</param>
        public RibbonComboBoxItemAutomationPeer(RibbonComboBoxItem item)
            : base(item)
        {
        }

        /// <summary>
        /// GetNameCore of the given container.    Called by framework.
        /// </summary>
        /// <returns> return name information of the control</returns>
        protected override string GetNameCore()
        {
            // The fallbacks below apply only when the base peer finds no name. An
            // AutomationProperties.Name set on the item therefore takes precedence over them.
            if (string.IsNullOrEmpty(base.GetNameCore()))
            {
                // The item's Content text is tried first. An item with no Content reports the
                // fixed name "RibbonComboBoxItem".
                if (this.MyOwner.Content != null)
                    return this.MyOwner.Content.ToString();
                return "RibbonComboBoxItem";
            }
            return base.GetNameCore();
        }


        /// <summary>
        /// Returns AutomationId information of the given container.    Called by framework.
        /// </summary>
        /// <returns>return automatonID information of the control</returns>
        protected override string GetAutomationIdCore()
        {
            // An explicit AutomationId comes first and the element Name second. Every unnamed item
            // shares the fixed id below, so give an item a Name if tests need to tell it apart by
            // id.
            if (string.IsNullOrEmpty(base.GetAutomationIdCore()))
            {
                if (!string.IsNullOrEmpty(this.MyOwner.Name))
                    return this.MyOwner.Name.ToString();
                return "RibbonComboBoxItemID";
            }
            return base.GetAutomationIdCore();
        }


        /// <summary>
        /// Get the ClassName of the container.
        /// </summary>
        /// <returns> return classname information of the control</returns>
        protected override string GetClassNameCore()
        {
            if (string.IsNullOrEmpty(base.GetClassNameCore()))
                return "RibbonComboBoxItem";
            return base.GetClassNameCore();
        }

        /// <summary>
        /// Returns AccessKey information of the given container.
        /// </summary>
        /// <returns> return accesskey information of the control</returns>
        protected override string GetAccessKeyCore()
        {
            // The keytip path is built only when no access key is set on the element.
            if (string.IsNullOrEmpty(base.GetAccessKeyCore()))
            {
                //for shortcut key
                string actualKey = null;
                FrameworkElement parent = this.MyOwner;
                List<string> keytipList = new List<string>();
                string key = null;
                // Walks up the logical tree from the item. The walk stops at the Ribbon, or at an
                // element whose parent is not a FrameworkElement. RibbonBar keytips and empty
                // keytips are skipped, so the list holds the innermost keytip first.
                while (parent != null && !(parent is Ribbon))
                {
                    string keyvalue = KeyTip.GetKeyTip(parent);
                    if (!string.IsNullOrEmpty(keyvalue) && !(parent is RibbonBar))
                        keytipList.Add(keyvalue);
                    parent = parent.Parent as FrameworkElement;
                }
                // The list is read back to front so that the outermost keytip comes first.
                // Example: a tab keytip "H" above an item keytip "C" gives the list ["C","H"] and
                // the result "Alt,H,C".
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
                if (!string.IsNullOrEmpty(actualKey))
                    return actualKey + "; Alt" + key;
                // When there are no keytips anywhere on the path, the base value is returned.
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
            {
                // Help text is taken only from a ScreenTip's Description. A plain string tooltip
                // is ignored, and the fixed text is used instead.
                if (this.MyOwner.ToolTip != null && this.MyOwner.ToolTip is ScreenTip && (this.MyOwner.ToolTip as ScreenTip).Description != null)
                {
                    return (this.MyOwner.ToolTip as ScreenTip).Description.ToString();
                }
                return "This is RibbonComboBoxItem";
            }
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
        /// Object which supports the specified pattern.
        /// </summary>
        /// <param name="patternInterface">PatternInterface is an enumerator of Automation pattern</param>
        /// <returns> return pattern of the control</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            object patterns = null;
            if (patternInterface == PatternInterface.Selection)
                patterns = base.GetPattern(patternInterface);
            return patterns;
        }

        /// <summary>
        /// Gets MyOwner
        /// </summary>
        private RibbonComboBoxItem MyOwner
        {
            // The constructor accepts only a RibbonComboBoxItem, so this cast holds.
            get { return (RibbonComboBoxItem)Owner; }
        }

    }
}
