/*
 * Supplies UI Automation peers for the docking float window, the document tab control, the tab
 * control and the tab item, giving automation clients names, ids, access keys, help text and
 * control types. The float-window and tab-item peers look first at the content they host: the
 * element inside the tabbed host, or the document tab's content. They use that content's
 * AutomationProperties values when non-empty, then fall back to the header stored at construction,
 * then to the base WPF peer. Each peer reports a fixed control type and answers the Invoke pattern
 * with itself.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;


namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// UI Automation for the NativeFloatWindow control.
    /// </summary>
    internal class NativeFloatWindowAutomationPeer : WindowAutomationPeer, IInvokeProvider
    {
        #region Fields
    
        /// <summary>
        /// Window this peer describes; its hosted elements are read again on every query rather
        /// than cached.
        /// </summary>
        private NativeFloatWindow owner;
        /// <summary>
        /// Header object given at construction; its ToString text is the fallback id and name.
        /// </summary>
        private object Header;

        #endregion
   
        #region Constructors
        public NativeFloatWindowAutomationPeer(NativeFloatWindow control, object header)
            : base(control)
        {
            this.owner = control;
            this.Header = header;
        }

        #endregion
        #region Methods
      

        #region AutomationPeer overrides
        #region Non-Static Members
        /// <summary>
        /// Chooses the id in this order: the automation name of the element inside the tabbed host,
        /// that element's Name, the header text, then the base id. For example, with an empty
        /// automation name and an element named "Output", the id is "Output".
        /// </summary>
        protected override string GetAutomationIdCore()
        {
            if (this.owner != null && owner.InternalDataContext is DockedElementTabbedHost
                && ((owner.InternalDataContext as DockedElementTabbedHost).InternalDataContext != null))
            {
                object control=(owner.InternalDataContext as
                    DockedElementTabbedHost).InternalDataContext.GetValue(AutomationProperties.NameProperty);
                if (control != null && control.ToString() != "")
                {
                return control.ToString();
                }
                 // Reached only when the hosted element's automation name is null or empty, so its
                 // FrameworkElement.Name is the second choice.
                 FrameworkElement element = (owner.InternalDataContext as
                     DockedElementTabbedHost).InternalDataContext;
                 if (element != null && element.Name != "")
                     return element.Name.ToString();
            }

            // Used when the window hosts no tabbed element or neither of that element's names is
            // set; an empty header text is skipped.
            if (Header != null && Header.ToString() != "")
            {
                 return Header.ToString();
            }

                return base.GetAutomationIdCore();
        }
        /// <summary>
        /// Takes the primary element's automation name when non-empty, otherwise the header text,
        /// otherwise the base name.
        /// </summary>
        protected override string GetNameCore()
        {
                if (this.owner != null && this.owner.PrimaryElement != null && this.owner.PrimaryElement  != null)
                {
                object control1=this.owner.PrimaryElement.GetValue(AutomationProperties.NameProperty);
                if (control1 != null && control1.ToString() != "")
                {
                    return control1.ToString();
                }
            }

                // Unlike the id, only a null header is skipped here, so a header whose text is
                // empty still yields an empty name.
                if (Header != null)
                {
                    return Header.ToString();
                }
            

            return base.GetNameCore();
        }
        #region Specific Acessibility Peer 

        /// <summary>
        /// Gets the AccessKey Override.
        /// </summary>
        protected override string GetAccessKeyCore()
        {
            // Uses the primary element's access key when set, else the base window peer's.
            if (this.owner != null && this.owner.PrimaryElement != null && this.owner.PrimaryElement  != null)
            {
                object value = this.owner.PrimaryElement.GetValue(AutomationProperties.AccessKeyProperty);
                if (value != null && value.ToString() != "")
                {
                    return value.ToString();
                }
            }

            return base.GetAccessKeyCore();
        }

        /// <summary>
        /// Gets the Help Text Override.
        /// </summary>
        protected override string GetHelpTextCore()
        {
            if (this.owner != null && this.owner.PrimaryElement != null && this.owner.PrimaryElement  != null)
            {
                object value = this.owner.PrimaryElement.GetValue(AutomationProperties.HelpTextProperty);
                if (value != null && value.ToString() != "")
                {
                    return value.ToString();
                }
            }

            // Fixed fallback when the primary element has no help text; the base help text is not
            // consulted.
            return "Native FloatWindow";
        }

        /// <summary>
        /// Gets the AutomationControlType Override.
        /// </summary>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Reported as a title bar whatever the window contains.
            return AutomationControlType.TitleBar;
        }
        #endregion
        #endregion Non-Static Members

        /// <summary>
        /// Returns this peer for the Invoke pattern, so automation clients reach the Invoke method
        /// below; every other pattern is resolved by the base window peer.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Invoke)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }
        #endregion AutomationPeer overrides


        #region IInvokeProvider Members
        public void Invoke()
        {
        }
        #endregion IInvokeProvider Members

        #endregion Methods
    }

    /// <summary>
    /// UI Automation for the DocumentTabControl control.
    /// </summary>
    internal class DocumentTabControlAutomationPeer : FrameworkElementAutomationPeer, IInvokeProvider
    {
        /// <summary>
        /// Keeps no reference to the control, because every value this peer reports is a constant.
        /// </summary>
        public DocumentTabControlAutomationPeer(DocumentTabControl control)
            : base(control)
        {
         
        }

        #region AutomationPeer overrides
    
        protected override string GetNameCore()
        {
            return "DocumentTabControl";
        }

       protected override string GetHelpTextCore()
        {
            return "This is Document Container of DockingManager";
        }      
      
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Tab;
        }

        /// <summary>
        /// Answers the Invoke pattern with this peer; other patterns go to the base peer.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Invoke)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }
        #endregion AutomationPeer overrides


        #region IInvokeProvider Members
        public void Invoke()
        {
          
        }
        #endregion IInvokeProvider Members


    }   
  

    /// <summary>
    /// UI Automation for the TabControlExt control.
    /// </summary>
    internal class TabControlExtAutomationPeer : FrameworkElementAutomationPeer, IInvokeProvider
    {
        private TabControlExt owner;
        public TabControlExtAutomationPeer(TabControlExt control)
            : base(control)
        {
            this.owner = control;
        }

        #region AutomationPeer overrides

        /// <summary>
        /// Replaces an empty automation name with the fixed text, so an unnamed tab control is
        /// still announced; a name set on the control is left to the base peer.
        /// </summary>
        protected override string GetNameCore()
        {
            if (this.owner != null && owner.GetValue(AutomationProperties.NameProperty)!=null && owner.GetValue(AutomationProperties.NameProperty).ToString() == "")
                return "TabControlExt";

            return base.GetNameCore();
        }
       
        protected override string GetAccessKeyCore()
        {
            // Returns the fixed text when the owner's automation access key is empty and its Name
            // value is non-null; otherwise the base access key.
            if (this.owner != null && owner.GetValue(AutomationProperties.NameProperty) != null && owner.GetValue(AutomationProperties.AccessKeyProperty).ToString() == "")
                return "TabControlExt";

            return base.GetAccessKeyCore();
        }

        protected override string GetHelpTextCore()
        {
            // Same substitution for help text: an empty help text becomes the fixed text.
            if (this.owner != null && owner.GetValue(AutomationProperties.NameProperty) != null && owner.GetValue(AutomationProperties.HelpTextProperty).ToString() == "")
                return "TabControlExt";

            return base.GetHelpTextCore();
        }
      
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Tab;
        }

        /// <summary>
        /// Answers the Invoke pattern with this peer; other patterns go to the base peer.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Invoke)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }
        #endregion AutomationPeer overrides


        #region IInvokeProvider Members
        public void Invoke()
        {
            
        }
        #endregion IInvokeProvider Members
    }

    /// <summary>
    /// UI Automation for the TabItemExt control.
    /// </summary>
    internal class TabItemExtAutomationPeer : FrameworkElementAutomationPeer, IInvokeProvider
    {
        #region Fields

        /// <summary>
        /// Tab item described; its parent and content are looked up on each query.
        /// </summary>
        private TabItemExt owner;
        /// <summary>
        /// Header given by the creator; used as fallback id and name while the tab item has no
        /// automation name of its own.
        /// </summary>
        private object Header;

        #endregion

        #region Constructors

        public TabItemExtAutomationPeer(TabItemExt control, object header)
            : base(control)
        {
            this.owner = control;
            this.Header = header;
        }

        #endregion

        #region AutomationPeer overrides
        /// <summary>
        /// For a tab inside a DocumentTabControl, the hosted content's automation name becomes the
        /// id. Otherwise the header text is used only while the tab item's own automation name is
        /// empty, leaving an explicitly named tab to the base peer.
        /// </summary>
        protected override string GetAutomationIdCore()
        {
            if (this.owner != null && (this.owner.TabControlParent != null && this.owner.TabControlParent is DocumentTabControl)) 
            {
                // Content that is not a FrameworkElement is skipped, and resolution falls through
                // to the header check.
                UIElement content = DocumentTabControl.GetContent(owner);
                if (content != null && content is FrameworkElement)
                {
                    object control = ((content as FrameworkElement)).GetValue(AutomationProperties.NameProperty);
                    if (control != null && control.ToString() != "")
                    {
                        return control.ToString();
                    }
                }
            }

            if (Header != null && owner.GetValue(AutomationProperties.NameProperty) != null && owner.GetValue(AutomationProperties.NameProperty).ToString() == "")
            {
                return Header.ToString();
            }
            
            return base.GetAutomationIdCore();
        }
        /// <summary>
        /// Follows the same order as the id, so a document tab whose content is named "Editor"
        /// reports "Editor" as both id and name.
        /// </summary>
        protected override string GetNameCore()
        {
            if (this.owner != null &&(this.owner.TabControlParent!=null && this.owner.TabControlParent is DocumentTabControl))
            {
                UIElement content = DocumentTabControl.GetContent(owner);
                if (content != null && content is FrameworkElement )
                {
                    object control =((content as FrameworkElement)).GetValue(AutomationProperties.NameProperty);
                    if (control != null && control.ToString() != "")
                    {
                        return control.ToString();
                    }
                }
            }

            if (Header != null && owner.GetValue(AutomationProperties.NameProperty) != null && owner.GetValue(AutomationProperties.NameProperty).ToString() == "")
            {
                return Header.ToString();
            }
            
            return base.GetNameCore();
        }

        /// <summary>
        /// Gets the AccessKey Override.
        /// </summary>
        protected override string GetAccessKeyCore()
        {
            // Only document tabs take an access key from their content; all other tabs use the
            // base peer's.
            if (this.owner != null && (this.owner.TabControlParent != null && this.owner.TabControlParent is DocumentTabControl))
            {
                UIElement element=DocumentTabControl.GetContent(owner);
                if (element != null && element is FrameworkElement)
                {
                    object value = (element as FrameworkElement).GetValue(AutomationProperties.AccessKeyProperty);
                    if (value != null && value.ToString() != "")
                    {
                        return value.ToString();
                    }
                }
            }
            return base.GetAccessKeyCore();
        }
        protected override string GetHelpTextCore()
        {
            // Document tabs take help text from their content first.
            if (this.owner != null && (this.owner.TabControlParent != null && this.owner.TabControlParent is DocumentTabControl))
            {
                UIElement element=DocumentTabControl.GetContent(owner);
                if (element != null && element is FrameworkElement)
                {
                    object value = (element as FrameworkElement).GetValue(AutomationProperties.HelpTextProperty);
                    if (value != null && value.ToString() != "")
                    {
                        return value.ToString();
                    }
                }
            }

            // Otherwise, a tab with a header but no help text of its own gets a fixed description.
            if (Header != null && owner.GetValue(AutomationProperties.NameProperty) != null && owner.GetValue(AutomationProperties.HelpTextProperty).ToString() == "")
            {
                return "This is Header of TabItem";
            }

            return base.GetHelpTextCore();
        }

        /// <summary>
        /// Gets the AutomationControlType Override.
        /// </summary>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.TabItem;
        }

        /// <summary>
        /// Answers the Invoke pattern with this peer; other patterns go to the base peer.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Invoke)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        #endregion AutomationPeer overrides

        #region IInvokeProvider Members

        public void Invoke()
        {
          
        }

        #endregion IInvokeProvider Members
    }
}
