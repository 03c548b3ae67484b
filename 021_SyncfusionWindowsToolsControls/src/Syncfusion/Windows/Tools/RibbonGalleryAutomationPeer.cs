/*
 * Supplies UI Automation properties for a RibbonGallery. Each string getter returns the base
 * peer's value when it is non-empty, and otherwise a value taken from the gallery or a fixed
 * default. Item status packs gallery state into one string, and the access key is built from key
 * tips found by walking up the element tree.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Syncfusion.Windows.Tools.Controls;
using System.ComponentModel;
using System.Text;
using System.Windows;

namespace Syncfusion.Windows.Tools
{
    /// <summary>
    /// RibbonGalleryAutomationPeer class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class RibbonGalleryAutomationPeer : FrameworkElementAutomationPeer
    {
        public RibbonGalleryAutomationPeer(RibbonGallery ribbonGallery)
            : base(ribbonGallery)
        {
        }

        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty(base.GetNameCore()))
            {
                return "RibbonGallery";
            }

            return base.GetNameCore();
        }

        /// <summary>
        /// Each value is followed by '#'. With MenuIconBarEnabled true, HasFilters false, no
        /// current filter and indexes 2 and 0, the result is "True#False#2#0#". The filter field is
        /// omitted when CurrentFilter is null, so the later fields shift position. Returns null
        /// when the owner is not a RibbonGallery.
        /// </summary>
        protected override string GetItemStatusCore()
        {
            if (!(Owner is RibbonGallery))
                return null;

            RibbonGallery _gallery = Owner as RibbonGallery;
            
            StringBuilder builder = new StringBuilder();
            builder.Append(string.Format("{0}#", _gallery.MenuIconBarEnabled.ToString()));
            builder.Append(string.Format("{0}#", _gallery.HasFilters.ToString()));
            
            if (_gallery.CurrentFilter != null)
            {
                builder.Append(string.Format("{0}#", _gallery.CurrentFilter.ToString()));
            }
            builder.Append(string.Format("{0}#", _gallery.GallerySelectedItemIndex.ToString()));
            builder.Append(string.Format("{0}#", _gallery.GalleySelectedFilterIndex.ToString()));
            return builder.ToString();
        }

        /// <summary>
        /// Falls back to the gallery's Name before using the fixed identifier.
        /// </summary>
        protected override string GetAutomationIdCore()
        {
            if (string.IsNullOrEmpty(base.GetAutomationIdCore()))
            {
                if (MyOwner.Name != null)
                {
                    return MyOwner.Name.ToString();
                }

                return "RibbonGalleryID";
            }

            return base.GetAutomationIdCore();
        }

        protected override string GetClassNameCore()
        {
            if (string.IsNullOrEmpty(base.GetClassNameCore()))
            {
                return "RibbonGallery";
            }

            return base.GetClassNameCore();
        }

        protected override string GetAccessKeyCore()
        {
            if (string.IsNullOrEmpty(base.GetAccessKeyCore()))
            {
                FrameworkElement _element = MyOwner;
                List<string> _list = new List<string>();
                string _keyTip = null;

                // Collects non-empty key tips from the gallery outward through its parents,
                // stopping at the Ribbon or at the top of the tree, so the list runs innermost
                // first.
                while (_element != null && !(_element is Ribbon))
                {
                    string _tip = KeyTip.GetKeyTip(_element);
                    if (!string.IsNullOrEmpty(_tip))
                    {
                        _list.Add(_tip);
                    }

                    _element = (FrameworkElement)_element.Parent;
                }

                // Reading the list backwards puts the outermost tip first. Tips "G" on the gallery
                // and "H" on its parent give ",H,G", which is returned as "Alt,H,G".
                for (int i = _list.Count - 1; i >= 0; i--)
                {
                    if (string.IsNullOrEmpty(_list[_list.Count - 1]))
                    {
                        return base.GetAccessKeyCore();
                    }
                    else
                    {
                        _keyTip += "," + _list[i];
                    }
                }

                // If no key tips are found on the path, this stays null and the base value is
                // returned.
                if (string.IsNullOrEmpty(_keyTip))
                {
                    return base.GetAccessKeyCore();
                }

                return "Alt" + _keyTip;
            }

            return base.GetAccessKeyCore();
        }

        protected override string GetHelpTextCore()
        {
            if (string.IsNullOrEmpty(base.GetHelpTextCore()))
            {
                // A ScreenTip tooltip with a description supplies the help text; any other tooltip
                // falls through to the fixed text.
                if (MyOwner.ToolTip != null && MyOwner.ToolTip is ScreenTip && (MyOwner.ToolTip as ScreenTip).Description != null)
                {
                    return (MyOwner.ToolTip as ScreenTip).Description.ToString();
                }

                return "This is RibbonGallery";
            }

            return base.GetHelpTextCore();
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// No control pattern is exposed for any pattern interface.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            return null;
        }

        /// <summary>
        /// The owner typed as the RibbonGallery passed to the constructor.
        /// </summary>
        private RibbonGallery MyOwner
        {
            get { return (RibbonGallery)Owner; }
        }
    }
}
