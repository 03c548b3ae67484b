/*
 * Wraps a ribbon element or a RibbonCommandProvider as a quick access toolbar entry, capturing its
 * command, command parameter, label, small icon and tooltip when it is constructed. For an element
 * source, these values come from whichever interfaces the element implements. Any non-null values
 * registered for its command in RibbonCommandManager.CommandDictionary then replace them.
 * GetQATClone builds a fresh wrapper over the same source. SetQATElement picks or clones the
 * element actually shown in the toolbar, and SetIndexes copies this item's position data onto
 * another object. QATItemEventArgs bundles a source element with an original and a cloned item for
 * event handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using Syncfusion.Windows.Tools;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Event data pairing an original item with its cloned counterpart; the constructor fills
    /// SourceElement, OriginalItem and ClonedItem, while ItemIndex stays null unless a handler or
    /// raiser assigns it.
    /// </summary>
    public class QATItemEventArgs : EventArgs
    {
	    private object original;
	    private object cloned;

        public UIElement SourceElement { get; set; }
        public object OriginalItem
        {
            get { return original; }
            set { original = value; }
        }
        public object ClonedItem
        {
            get { return cloned; }
            set { cloned = value; }
        }
        public object ItemIndex { get; set; }

        public QATItemEventArgs(UIElement item,object _original,object _cloned)
        {
            this.SourceElement = item;
            this.OriginalItem = _original;
            this.ClonedItem = _cloned;
        }
    }

    [DesignTimeVisible(false)]
    internal class QuickAccessToolBarItem : IRibbonControl,INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every instance and never reset in this class, so numbering keeps climbing
        /// across all items handled by SetQATElement while isMoreCommands is true.
        /// </summary>
        static internal int QATItemIndex = 0;
        /// <summary>
        /// Static switch read by SetQATElement; while it is true, each call to that method assigns
        /// the next counter value to the toolbar element.
        /// </summary>
        static internal bool isMoreCommands = false;
        internal char ribbonItemType = 'r';       
        internal bool isItemAvailable =  true;
        /// <summary>
        /// Starts at int.MaxValue so an item whose index was never assigned has the largest
        /// possible value.
        /// </summary>
        private int index = int.MaxValue;
        /// <summary>
        /// Attached integer defaulting to 0, set on toolbar elements by SetQATElement; it is
        /// separate from QuickAccessToolBar.GetQATItemIndex, which the -1 checks below read.
        /// </summary>
        static internal readonly DependencyProperty QATItemIndexProperty = DependencyProperty.RegisterAttached("QATItemIndex", typeof(int), typeof(QuickAccessToolBarItem), new UIPropertyMetadata(0));

        /// <summary>
        /// Null means the position is unknown, and SetIndexes then skips it; a tabGroupIndex of -1
        /// is skipped as well.
        /// </summary>
        internal int? tabGroupIndex,barIndex,tabindex;
        internal string itemIndexString;
        internal int mainQATindex;        
        private object m_toolTip;
        private string m_label;
        private ImageSource m_image;
        internal object m_sourceElement;
        private UIElement m_qatUIElement;
        private ICommand m_command;
        private object m_commandParameter;
        /// <summary>
        /// Size form the source had when wrapped, captured only for ICollapsable sources that are
        /// not BackStageCommandButtons.
        /// </summary>
        internal SizeForm oldSizeForm;
        
        internal string tabCaption;

        public ICommand Command
        {
            get { return this.m_command; }
        }

        public object CommandParameter
        {
            get { return this.m_commandParameter; }
        }
        
        public string Label
        {
            get { return m_label; }
            // Label and SmallIcon are the only values that can change after construction, so they
            // are the only ones that raise PropertyChanged.
            internal set
            {
                m_label = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Label"));
            }
        }

        public ImageSource SmallIcon
        {
            get { return m_image; }
            internal set
            {
                m_image = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SmallIcon"));
            }
        }

        public object ToolTip
        {
            get { return m_toolTip; }
        }

        public object SourceElement
        {
            get { return m_sourceElement; }
        }

        public UIElement QATUIElement
        {
            get { return m_qatUIElement; }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Gets the value for QAT item index.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        static internal int GetQATItemIndex(DependencyObject obj)
        {
            return (int)obj.GetValue(QATItemIndexProperty);
        }

        /// <summary>
        /// Sets the value for QAT item index.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="value">The value.</param>
        static internal void SetQATItemIndex(DependencyObject obj, int value)
        {
            obj.SetValue(QATItemIndexProperty, value);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickAccessToolBarItem"/> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public QuickAccessToolBarItem(RibbonCommandProvider provider)
        {
            this.m_command = provider.Command;
            this.m_commandParameter = provider.CommandParameter;
            this.m_toolTip = provider.ToolTip;
            this.m_image = provider.SmallIcon;
            this.m_label = provider.Label;
            // Storing the provider itself as the source is what lets GetQATClone detect it and
            // take this constructor again.
            this.m_sourceElement = provider;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickAccessToolBarItem"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public QuickAccessToolBarItem(UIElement source)
        {
            // With a null source every field keeps its default, so Label, Command and the rest all
            // read as null.
            if (source != null)
            {
                if (source is ICommandSource)
                {
                    this.m_command = (source as ICommandSource).Command;
                    this.m_commandParameter = (source as ICommandSource).CommandParameter;
                }
                // The dialog launcher inside a RibbonBar template takes the bar's LauncherToolTip;
                // if the source is also an IRibbonControl, the tooltip assigned further down
                // replaces it.
                if ((source as FrameworkElement).Name == "PART_DialogLauncherButton")
                {
                    RibbonBar parent = (source as FrameworkElement).TemplatedParent as RibbonBar;
                    if (parent != null)
                    {
                        this.m_toolTip = parent.LauncherToolTip;
                    }
                }
                if (source is IRibbonControl)
                {
                    IRibbonControl sourceElement = source as IRibbonControl;
                    // Backstage buttons expose their caption and image through Header and Icon
                    // rather than Label and SmallIcon.
                    if (source is BackStageCommandButton)
                    {
                        BackStageCommandButton tempBackstageItem = source as BackStageCommandButton;
                        this.m_label = tempBackstageItem.Header;
                        this.m_image = tempBackstageItem.Icon;
                    }
                    else
                    {
                        this.m_label = sourceElement.Label;
                        this.m_image = sourceElement.SmallIcon;
                        if (source is ICollapsable)
                        {
                            this.oldSizeForm = ((ICollapsable)source).SizeForm;
                        }
                    }
                    this.m_toolTip = sourceElement.ToolTip;

                    //Replace the previous values if commands exist.                    
                    if (Command != null && RibbonCommandManager.CommandDictionary.ContainsKey(Command))
                    {
                        if (RibbonCommandManager.CommandDictionary[Command].SmallIcon != null)
                        {
                            this.m_image = RibbonCommandManager.CommandDictionary[Command].SmallIcon;
                        }
                        if (RibbonCommandManager.CommandDictionary[Command].Label != null)
                        {
                            this.m_label = RibbonCommandManager.CommandDictionary[Command].Label;
                        }
                        if (RibbonCommandManager.CommandDictionary[Command].ToolTip != null)
                        {
                            this.m_toolTip = RibbonCommandManager.CommandDictionary[Command].ToolTip;
                        }                        
                    }
                }
                else if (source is RibbonMenuItem && (source as RibbonMenuItem).Header != null)
                {
                    this.m_label = (source as RibbonMenuItem).Header.ToString();
                }
                else
                {
                    this.m_label = source.DependencyObjectType.Name;
                }
                this.m_sourceElement = source;   
            }
        }

        internal QuickAccessToolBarItem GetQATClone()
        {
            QuickAccessToolBarItem item = null;                                  
                // Element clones also copy tabindex, barIndex and itemIndexString, but not
                // tabGroupIndex, mainQATindex, ribbonItemType, Index or the toolbar element, so
                // SetQATElement must run again on the clone.
                if (this.SourceElement is RibbonCommandProvider)
                {
                    item = new QuickAccessToolBarItem(SourceElement as RibbonCommandProvider);                   
                }
                else
                {
                    item = new QuickAccessToolBarItem(SourceElement as UIElement);
                    item.tabindex = tabindex;
                    item.barIndex = barIndex;
                    item.itemIndexString = itemIndexString;
                }                
            return item;
        }

        /// <summary>
        /// Sets the qat ui element.
        /// </summary>
        internal void SetQATElement()
        {
            // The element is chosen only once; later calls keep it and only repeat the numbering
            // below.
            if (this.m_qatUIElement == null)
            {
                // A source already marked with a toolbar index other than -1 is shown directly;
                // any other source is deep-cloned, so the ribbon keeps its own instance.
                if (QuickAccessToolBar.GetQATItemIndex(SourceElement as DependencyObject) != -1)
                {
                    this.m_qatUIElement = SourceElement as UIElement;
                }
                else
                {
                    UIElement clonedElement = CloneManager.CloneGeneral(this.m_sourceElement, true);
                    // A cloned bar keeps a link back to its source through Tag, but only when the
                    // source bar's Tag was already set.
                    if (clonedElement is RibbonBar && (SourceElement as RibbonBar).Tag!=null)
                    {
                        (clonedElement as FrameworkElement).Tag = SourceElement;
                    }
                    this.m_qatUIElement = clonedElement;
                }
            }
            // The counter advances before it is stored, so with the counter at 0 the first
            // numbered element gets 1, the next 2, and so on.
            if (isMoreCommands)
            {
                QATItemIndex++;
                SetQATItemIndex(this.QATUIElement, QATItemIndex);
            }
        }
        
        /// <summary>
        /// Sets the index.
        /// </summary>
        /// <param name="target">The target.</param>
        internal void SetIndexes(DependencyObject target)
        {
            // Copies this item's recorded positions onto target, writing only values that are
            // actually known so that target keeps its existing values for the rest.
            if (QuickAccessToolBar.GetQATItemIndex(this.SourceElement as DependencyObject) != -1)
            {
                QuickAccessToolBar.SetQATItemIndex(target, QuickAccessToolBar.GetQATItemIndex(this.SourceElement as DependencyObject));
            }
            if (tabGroupIndex.HasValue && tabGroupIndex!=-1)
            {
                QATCustomizationDialog.SetItemTabGroupIndex(target, tabGroupIndex.Value);
            }
            if (tabindex.HasValue)
            {
                QATCustomizationDialog.SetItemTabIndex(target, tabindex.Value);
            }
            if (barIndex.HasValue)
            {
                QATCustomizationDialog.SetItemBarIndex(target, barIndex.Value);
            }
            // The ribbon item type is copied unconditionally, whatever value the source element
            // holds.
            QATCustomizationDialog.SetRibbonItemType(target, QATCustomizationDialog.GetRibbonItemType(this.SourceElement as DependencyObject));
            if (!string.IsNullOrEmpty(itemIndexString))
            {
                QATCustomizationDialog.SetItemIndexString(target, itemIndexString);
            }
        }
               
    }
}
