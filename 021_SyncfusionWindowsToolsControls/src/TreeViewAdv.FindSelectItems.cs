/*
 * Implements range selection over the tree, the lookup of the item under a point, drag-popup
 * placement and the check that a drop target is not inside the dragged items. FindSelectItems
 * walks items in display order. It pops children from m_itemsStack (containers) and l_itemStack
 * (data objects without containers), and selects or clears everything between an anchor and a
 * target node; where both share a parent it can instead select a sibling index range. Progress is
 * carried between calls in fields such as isSet, m_startIndex, tempCurrentNode and
 * TempParentItemsControl. FindItemByPoint starts from the row GetFirstVisibleItem finds by hit
 * testing, then sums row heights until the point falls inside one. The static drop check reads the
 * shared DragOverTreeView and startitem state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Resources;
using System.Windows.Markup;

using MessageBox = System.Windows.MessageBox;
using Syncfusion.Windows.Tools;
using Syncfusion.Windows.Shared;

namespace Syncfusion.Windows.Tools.Controls
{
    #region CLASS TREEVIEWADV
    /// <summary>
    /// The TreeViewAdv control is a hierarchical structure of child nodes to inherited parent nodes. You can use a TreeView control to structure a variety of data, such as an organization chart, directory structure, or table of contents.
    /// </summary>
    /// <remarks>
    /// <para>A TreeViewAdv control is a hierarchical structure of child nodes to inherited parent nodes. A node contains a label and an optional bitmap. A node can be expanded to show its child nodes. A node that does not have any children may have a different icon depending on whether the <see cref="Syncfusion.Windows.Tools.Controls.TreeViewAdv.EnableLeafNodeImages"></see> property is set.</para>
    /// 
    /// <para>You can use a TreeView control to structure a variety of data, such as an organization chart, directory structure, or table of contents.</para>
    /// <para>The TreeView control class exposes the following main objects:</para>
    /// <list type="bullet">
    /// <item><description>TreeView control</description></item>
    /// <item><description>TreeViewItemAdv</description></item>
    /// </list>
    /// </remarks>
    /// <example>
    /// <para>This sample illustrates how to create a TreeViewAdv control and add to the window.
    /// <code lang="XAML">
    /// <![CDATA[<syncfusion:TreeViewAdv Name="FileExplorer"  
    ///                     ItemsSource={Binding FileStructure} >]]>
    /// </code>
    /// </para>
    /// <para>Create the collection in the Model as follows 
    /// <code lang="CS">
    /// <![CDATA[
    ///private ObservableCollection<object> _fileStructure;
    /// 
    ///public ObservableCollection<object> FileStructure
    ///{
    ///    get { return _fileStructure; }
    ///    set 
    ///    {
    ///        _fileStructure = value;
    ///        OnPropertyChanged("FileStructure");
    ///    }
    ///}
    /// 
    ///FileStructure = new ObservableCollection<object>();
    ///string[] filePaths = Directory.GetLogicalDrives();
    /// 
    ///if (filePaths != null)
    ///{
    ///    for (int count = 0; count < filePaths.Length; count++)
    ///    {
    ///        ObservableCollection<object> folderStructure = new ObservableCollection<object>();
    ///        folderStructure = GetFolderStructure(filePaths[count]);
    ///        if (folderStructure != null)
    ///            FileStructure.Add(folderStructure);
    ///    }
    ///}
    /// 
    /// 
    /// 
    ///private ObservableCollection<object> GetFolderStructure(string path)
    ///{
    ///    ObservableCollection<object> LibraryCollection = new ObservableCollection<object>();
    ///    string[] directories = Directory.GetDirectories(path);
    /// 
    ///    if (directories != null)
    ///    {
    ///        for (int count = 0; count < directories.Length; count++)
    ///        {
    ///            ObservableCollection<object> folder = new ObservableCollection<object>();
    ///            folder = GetFolderStructure(directories[count]);
    ///            LibraryCollection.Add(folder);
    ///        }
    ///    }
    ///    return LibraryCollection;
    ///}
    /// ]]>
    /// </code>
    /// </para>
    /// </example>
    /// <seealso cref="Syncfusion.Windows.Tools.Controls.TreeViewItemAdv"/>
    public partial class TreeViewAdv : ItemsControl, IItemsPanelRef, IItemContainer
    {
        #region Overridden Methods
        /// <summary>
        /// Selects (select true) or unselects (select false) the items between currentNode and
        /// targetNode in display order, and sets findedTarget once both ends are passed. The
        /// Extended virtualization branches run first; the general do-while walk at the end always
        /// runs afterwards, continuing from the internalindex they left. Outside Extended
        /// virtualization, the first endpoint met turns setfillTarget on and the second endpoint is
        /// changed and ends the walk. For example, with rows A, B, C, D and endpoints B and D, the
        /// rows B, C and D are changed and A is not.
        /// </summary>
        private void FindSelectItems(TreeViewItemAdv currentNode, TreeViewItemAdv targetNode, ref bool findedTarget, bool select)
        {
            bool setfillTarget;
            int internalindex;
            // Top-level item count; each walk ends once internalindex has run past it and the
            // stacks are empty.
            int count = this.Items.Count;
            // Each endpoint's position inside its own parent is stored in fields; a node with no
            // ParentItemsControl leaves the previously stored value in place.
            if ((object)targetNode != null && (object)targetNode.ParentItemsControl != null)
            {
                internaltargetindex = targetNode.ParentItemsControl.ItemContainerGenerator.IndexFromContainer(targetNode);
                internaltargetnode = targetNode;
            }
            if ((object)currentNode != null && (object)currentNode.ParentItemsControl != null)
            {
                internalcurrentindex = currentNode.ParentItemsControl.ItemContainerGenerator.IndexFromContainer(currentNode);
                internalcurrentnode = currentNode;
            }
            TreeViewItemAdv currentItem;
            object currentobject;
            // The first container is pushed to start the walk only when virtualization is off or
            // in Recycling mode.
            GetFirstItem(out currentobject, out currentItem);
            if (currentItem != null)
            {
                if (!this.IsVirtualizing || this.VirtualizationMode == VirtualizationMode.Recycling)
                    m_itemsStack.Push(currentItem);
            }
            // setfillTarget is true while the walk is between the two endpoints; internalindex is
            // the top-level position the walk has reached.
            setfillTarget = false;
            internalindex = 0;
            int currentNodeIndex = 0;
            int internalindex1 = 0;
            // currentNodeIndex is the anchor's sibling index. When the anchor has no
            // ParentItemsControl but the target's parent is a tree item, the anchor's Header is
            // searched in that parent's Items. IndexOf and IndexFromContainer give -1 when absent,
            // which steers to the detached-anchor branch below.
            if (currentNode != null)
            {
                if (currentNode.ParentItemsControl == null && (targetNode.ParentItemsControl as TreeViewItemAdv) != null)
                    currentNodeIndex = (targetNode.ParentItemsControl as TreeViewItemAdv).Items.IndexOf(currentNode.Header);
                else if (currentNode.ParentItemsControl != null)
                    currentNodeIndex = currentNode.ParentItemsControl.ItemContainerGenerator.IndexFromContainer(currentNode);
                else
                    currentNodeIndex = ItemContainerGenerator.IndexFromContainer(currentNode);

                // The anchor and whether it is detached are kept in fields for the branches below
                // and later calls.
                tempCurrentNode = currentNode;
                if (currentNode.ParentItemsControl == null)
                    isSelectItemsChanged = true;
            }

            // internalindex1 is the target's index among its siblings and bounds the same-parent
            // range selection.
            if (targetNode != null)
            {
                if (targetNode.ParentItemsControl != null)
                    internalindex1 = targetNode.ParentItemsControl.ItemContainerGenerator.IndexFromContainer(targetNode);
                else
                    internalindex1 = ItemContainerGenerator.IndexFromContainer(targetNode);

                // tempTargetIndex is the root-level index of the target's parent item, or of the
                // target itself at the top level (-1 if that item is not a root container). It is
                // compared with tempCurrentIndex to tell whether the target lies before the
                // anchor.
                if (targetNode.ParentTreeViewItem != null)
                    tempTargetIndex = ItemContainerGenerator.IndexFromContainer(targetNode.ParentTreeViewItem);
                else
                    tempTargetIndex = ItemContainerGenerator.IndexFromContainer(targetNode);

                tempTargetNode = targetNode;

                // Records a visible target whose anchor is missing or has no parent container.
                if (targetNode.IsVisible )
                {
                    if (currentNode == null || currentNode.ParentItemsControl == null)
                        isTargetNodeParentNotVisible = true;
                }
            }

            // In Extended virtualization containers may be recycled (see the note in the last
            // loop), so the range is rebuilt from sibling indexes, model items and LinearItems
            // instead of relying on realized containers alone.
            if (this.IsVirtualizing && this.VirtualizationMode == VirtualizationMode.Extended)
            {
                // Both endpoints are attached but under different parents, and they are not both
                // first children. The walk runs from the top, toggling setfillTarget at each
                // endpoint as the final loop does.
                if (currentNode != null && currentNode.ParentItemsControl != null &&
                   targetNode.ParentItemsControl != null && currentNode.ParentItemsControl != targetNode.ParentItemsControl &&
                   (currentNodeIndex != 0 || internalindex1 != 0))
                {
                        while (true)
                        {
                            // An empty l_itemStack means the next entry has a container. Otherwise
                            // the next entry is a data object pushed without one, and it is added
                            // to or removed from SelectedItems directly.
                            if (l_itemStack.Count == 0)
                            {
                                // Meeting either endpoint the first time opens the range. Meeting
                                // one the second time changes that item, sets findedTarget and
                                // leaves the loop.
                                TreeViewItemAdv Item = GetNextTreeViewItemAdv(ref internalindex);
                                if (Item == currentNode || Item == targetNode)
                                {
                                    if (!setfillTarget)
                                    {
                                      setfillTarget = true;
                                    }
                                  else
                                  {
                                    setfillTarget = false;
                                    findedTarget = true;
                                    if (select)
                                    {
                                      if (!IsMultiselection)
                                        IsMultiselection = true;
                                      AddNodeToSelectedItems(Item);
                                    }
                                    else
                                      RemoveNodeFromSelectedItems(Item);
                                    break;
                                  }
                                }
                                if (currentNode.ParentItemsControl != null)
                                {
                                    TempParentItemsControl = null;
                                }
                                if (setfillTarget)
                                {
                                      if (select)
                                      {
                                        if(!IsMultiselection)
                                          IsMultiselection = true;

                                        this.AddNodeToSelectedItems(Item);
                                      }
                                      else
                                        this.RemoveNodeFromSelectedItems(Item);
                                }
                                // Children are pushed last-first so they pop in display order
                                // straight after their parent, which makes the walk depth-first.
                                if (Item != null && Item.IsExpanded)
                                {
                                    for (int i = Item.Items.Count - 1; i >= 0; i--)
                                    {
                                        PushInnerItemToStack(Item, i);
                                    }
                                }
                            }
                            else
                            {
                                object Item = GetNextobject(ref internalindex);
                                if (currentNode.ParentItemsControl != null)
                                {
                                    TempParentItemsControl = null;
                                }

                                if (setfillTarget)
                                {
                                      if (select)
                                      {
                                            if(!IsMultiselection)
                                                IsMultiselection = true;

                                            SelectedItems.Add(Item);
                                      }
                                      else
                                            SelectedItems.Remove(Item);
                                }
                            }

                            // The walk stops when both stacks are empty and internalindex has
                            // reached Items.Count or a null top-level item. For example, with
                            // three top-level items, internalindex 3 ends it because 3 < 4.
                            if (m_itemsStack.Count == 0)
                            {
                                if (l_itemStack.Count == 0)
                                {
                                    if (count < internalindex + 1)
                                    {
                                        break;
                                    }
                                    if (this.Items[internalindex] == null)
                                        break;
                                }
                            }
                        }
                }
                else if (startindex == -1 && currentNodeIndex == -1 && TempParentItemsControl != targetNode.ParentItemsControl)
                {
                    if (currentNode != null && currentNode.ParentItemsControl == null && targetNode.ParentItemsControl != null &&
                        (currentNodeIndex != 0 || internalindex1 != 0))
                    {
                        TreeViewItemAdv tempItem = null;
                        IVirtualTree modeldata = null;

                        // Pre-scan of selected or expanded model entries. modeldata becomes the
                        // entry whose treeItems hold the anchor's header; firsttime stays set
                        // across entries once pushing has begun.
                        firsttime = false;
                        for (int i = 0; i < modelItems.Count; i++)
                        {
                            if (modelItems[i].iTree.IsSelected ||
                                modelItems[i].iTree.IsExpanded)
                            {
                                for (int j = 0; j <= modelItems[i].treeItems.Count - 1; j++)
                                {
                                    if (modelItems[i].treeItems[j] == tempCurrentNode.Header)
                                    {
                                        modeldata = modelItems[i].iTree;
                                        break;
                                    }
                                }

                                if (modelItems[i].iTree == tempCurrentNode.Header ||
                                    modelItems[i].iTree == modeldata)
                                {
                                    int index = i;
                                    // When the entry for the anchor has no container at index i,
                                    // its treeItems are pushed onto l_itemStack in order. Pushing
                                    // stops at the target's header, or at once if the entry is the
                                    // target's parent.
                                    tempItem = GetNextTreeViewItemAdv(ref index);
                                    if (tempItem == null)
                                    {
                                        for (int j = 0; j <= modelItems[i].treeItems.Count - 1; j++)
                                        {
                                            if (modelItems[i].iTree == tempTargetNode.ParentTreeViewItem.Header ||
                                                modelItems[i].treeItems[j] == tempTargetNode.Header)
                                            {
                                                firsttime = false;
                                                break;
                                            }

                                            if (modelItems[i].iTree == tempCurrentNode.Header || firsttime)
                                            {
                                                PushOuterItemToStack(modelItems[i].treeItems, j);
                                                firsttime = true;
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        // Main walk for a detached anchor. isSet is a field that stays true from
                        // the first item added until the walk ends.
                        while (true)
                        {
                            if (l_itemStack.Count == 0)
                            {
                                tempItem = GetNextTreeViewItemAdv(ref internalindex);

                                // Reaching the anchor, or the target once isSet is on, changes
                                // that item and ends the walk.
                                if ((tempItem == currentNode || (tempItem == targetNode && isSet)))
                                {
                                    if (select)
                                    {
                                        if (!IsMultiselection)
                                            IsMultiselection = true;
                                        AddNodeToSelectedItems(tempItem);
                                    }
                                    else
                                        RemoveNodeFromSelectedItems(tempItem);
                                    isSet = false;
                                    break;
                                }
                                // Running out of containers after the range has started also ends
                                // it.
                                if (tempItem == null && isSet)
                                {
                                    isSet = false;
                                    break;
                                }

                                // tempTargetIndex <= tempCurrentIndex means the target comes
                                // first: nothing is added until the target is met, then every
                                // following item is added. Otherwise items are added from the
                                // start, skipping TempParentItemsControl, the first model root and
                                // items already selected.
                                if (tempTargetIndex <= tempCurrentIndex)
                                {
                                    if (tempItem != null &&
                                        targetNode == tempItem)
                                    {
                                        AddNodeToSelectedItems(tempItem);
                                        isSet = true;
                                    }
                                    else if (isSet)
                                    {
                                        AddNodeToSelectedItems(tempItem);
                                    }
                                }
                                else if (TempParentItemsControl != tempItem && tempItem != null &&
                                   tempTargetIndex > tempCurrentIndex && tempItem.Header != modelItems[0].iTree &&
                                   !tempItem.IsSelected)
                                {
                                    AddNodeToSelectedItems(tempItem);
                                    isSet = true;
                                }

                                if (tempItem != null && tempItem.IsExpanded)
                                {
                                    for (int i = tempItem.Items.Count - 1; i >= 0; i--)
                                    {
                                        PushInnerItemToStack(tempItem, i);
                                    }
                                }
                            }
                            else
                            {
                                // Data objects popped from l_itemStack are added to SelectedItems
                                // whatever the value of select.
                                object Item = GetNextobject(ref internalindex);
                                SelectedItems.Add(Item);
                            }
                            if (m_itemsStack.Count == 0)
                            {
                                if (l_itemStack.Count == 0)
                                {
                                    if (count < internalindex + 1)
                                    {
                                        break;
                                    }
                                    if (this.Items[internalindex] == null)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    
                    // No anchor at all: the walk runs from the top, adding items as in the
                    // detached case above. Termination here looks one top-level item ahead
                    // (internalindex + 1) and checks only m_itemsStack.
                    if (currentNode == null && currentNodeIndex == 0 && TempParentItemsControl != targetNode.ParentItemsControl)
                    {
                        while (true)
                        {
                            TreeViewItemAdv tempItem = GetNextTreeViewItemAdv(ref internalindex);

                            if ((tempItem == targetNode && isSet))
                            {
                                if (select)
                                {
                                    if (!IsMultiselection)
                                        IsMultiselection = true;
                                    AddNodeToSelectedItems(tempItem);
                                }
                                else
                                    RemoveNodeFromSelectedItems(tempItem);
                                isSet = false;
                                break;
                            }
                            // An exhausted walk with the range open clears isSet so the next call
                            // starts fresh.
                            if (tempItem == null && isSet)
                            {
                                isSet = false;
                                break;
                            }
                            if (tempTargetIndex <= tempCurrentIndex)
                            {
                                if (tempItem != null &&
                                    targetNode == tempItem)
                                {
                                    AddNodeToSelectedItems(tempItem);
                                    isSet = true;
                                }
                                else if (isSet)
                                {
                                    AddNodeToSelectedItems(tempItem);
                                }
                            }
                            else if (TempParentItemsControl != tempItem && tempItem != null && tempTargetIndex > tempCurrentIndex)
                            {
                                AddNodeToSelectedItems(tempItem);
                                isSet = true;
                            }

                            if (tempItem != null && tempItem.IsExpanded)
                            {
                                for (int i = tempItem.Items.Count - 1; i >= 0; i--)
                                {
                                    PushInnerItemToStack(tempItem, i);
                                }
                            }
                            if (m_itemsStack.Count == 0)
                            {
                                if (count <= internalindex + 1)
                                {
                                    break;
                                }
                                if (this.Items[internalindex + 1] == null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same-parent case, which selects the contiguous sibling range between
                        // m_startIndex and internalindex1. m_startIndex is a field, so it keeps
                        // the earlier anchor when currentNodeIndex is -1.
                        if (currentNodeIndex >= 0 && currentNodeIndex != m_startIndex)
                            m_startIndex = currentNodeIndex;

                        // The general walk below also continues from this index.
                        internalindex = m_startIndex;

                        if (TempParentItemsControl != null)
                            TempParentItemsControl = null;

                        // canExecuteshift is a one-shot flag. When it is set, the existing
                        // selection is kept and the range is added to it, and the flag is cleared.
                        // Otherwise every selected container is unselected and the three selection
                        // lists are emptied first.
                        if (!canExecuteshift)
                        {
                            foreach (TreeViewItemAdv temp in m_selectedContainers)
                            {
                                (temp as TreeViewItemAdv).IsSelected = false;
                            }

                            SelectedItems.Clear();
                            m_selectedContainers.Clear();
                            DraggingParentItmes.Clear();

                        }
                        else
                        {
                            canExecuteshift = false;
                        }

                        TreeViewItemAdv Item = null;
                        // Both indexes must be valid. The range is inclusive and always visited in
                        // ascending order; for example, m_startIndex 5 and internalindex1 2 visit
                        // 2, 3, 4 and 5.
                        if (m_startIndex >= 0 && internalindex1 >= 0)
                        {
                            if (m_startIndex > internalindex1)
                            {
                                // Descending case. For each index, the data item is taken from the
                                // parent picked by the conditions below and added to
                                // SelectedItems, with the container read from that parent's
                                // generator by index.
                                for (int i = internalindex1; i <= m_startIndex; i++)
                                {
                                    if (currentNode == null || currentNode.ParentItemsControl == null)
                                    {
                                        if (targetNode.ParentItemsControl is TreeViewItemAdv)
                                        {
                                            Item = targetNode.ParentItemsControl.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv;
                                            SelectedItems.Add(targetNode.ParentItemsControl.Items[i]);
                                        }
                                    }
                                    if (currentNode != null && currentNode.ParentItemsControl != null)
                                    {
                                        Item = currentNode.ParentItemsControl.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv;
                                        SelectedItems.Add(currentNode.ParentItemsControl.Items[i]);
                                    }
                                    else if (Item == null && targetNode.ParentItemsControl != null)
                                    {
                                        Item = targetNode.ParentItemsControl.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv;
                                        SelectedItems.Add(targetNode.ParentItemsControl.Items[i]);
                                    }
                                    else
                                    {
                                        Item = ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv;
                                        SelectedItems.Add(this.Items[i]);
                                    }
                                    // With no realized container, the container is looked up in
                                    // LinearItems by its data item. Any exception from the lookup
                                    // is swallowed and leaves Item null, so only the data item is
                                    // selected for that index.
                                    if(Item == null)
                                    {
                                        ItemsControl owner = currentNode != null && currentNode.ParentItemsControl != null ? currentNode.ParentItemsControl : (ItemsControl)this;
                                        if((currentNode == null || currentNode.ParentItemsControl == null) && targetNode.ParentItemsControl is TreeViewItemAdv)
                                        {
                                            try
                                            {
                                                Item = targetNode.ParentTreeView.LinearItems[targetNode.ParentItemsControl.Items[i]];
                                            }
                                            catch (Exception) { }
                                        }
                                        else if(owner.Items.Count > i && LinearItems.ContainsKey(owner.Items[i])) 
                                        {
                                            Item = LinearItems[owner.Items[i]];
                                        }
                                    }
                                    // Each container found is recorded together with its parent,
                                    // so m_selectedContainers and DraggingParentItmes grow in
                                    // step.
                                    if (Item != null)
                                    {
                                        m_selectedContainers.Add(Item);
                                        DraggingParentItmes.Add(Item.ParentItemsControl);
                                    }
                                }
                            }
                            else
                            {
                                // Ascending case, from the anchor to the target. When the anchor
                                // is detached and the target's parent is a tree item, the
                                // container is resolved from the data item rather than the index.
                                for (int i = m_startIndex; i <= internalindex1; i++)
                                {
                                    if ((currentNode == null || currentNode.ParentItemsControl == null) &&
                                        targetNode.ParentItemsControl is TreeViewItemAdv)
                                    {
                                        Item = targetNode.ParentItemsControl.ItemContainerGenerator.ContainerFromItem(targetNode.ParentItemsControl.Items[i]) as TreeViewItemAdv;
                                        SelectedItems.Add(targetNode.ParentItemsControl.Items[i]);
                                    }
                                    else if (currentNode != null && currentNode.ParentItemsControl != null)
                                    {
                                        Item = currentNode.ParentItemsControl.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv;
                                        SelectedItems.Add(currentNode.ParentItemsControl.Items[i]);
                                    }
                                    else if (Item == null && targetNode.ParentItemsControl != null)
                                    {
                                        Item = targetNode.ParentItemsControl.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv;
                                        SelectedItems.Add(targetNode.ParentItemsControl.Items[i]);
                                    }
                                    else
                                    {
                                        Item = ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv;
                                        SelectedItems.Add(this.Items[i]);
                                    }
                                    if (Item == null)
                                    {
                                        // The fallback owner follows the same priority as the
                                        // chain above: the target's tree-item parent for a
                                        // detached anchor, then the anchor's parent, then the tree
                                        // itself.
                                        ItemsControl owner = (currentNode == null || currentNode.ParentItemsControl == null) && targetNode.ParentItemsControl is TreeViewItemAdv ? targetNode.ParentItemsControl : currentNode != null && currentNode.ParentItemsControl != null ? currentNode.ParentItemsControl : (ItemsControl)this;
                                        if (owner.Items.Count > i && LinearItems.ContainsKey(owner.Items[i]))
                                            Item = LinearItems[owner.Items[i]];
                                    }
                                    if (Item != null)
                                    {
                                        m_selectedContainers.Add(Item);
                                        DraggingParentItmes.Add(Item.ParentItemsControl);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // General walk, always run after the branches above. It repeats while m_itemsStack
            // holds items or a non-null top-level item exists at internalindex + 1. For example,
            // with three top-level items and internalindex 2 it ends because 3 > 3 is false.
            do
            {
                TreeViewItemAdv Item = GetNextTreeViewItemAdv(ref internalindex);
                // In Extended virtualization the flag is set on each non-null item and cleared
                // after the step, then set again only when the item is targetNode. The first
                // non-null item after the target therefore breaks the loop. Adding is skipped
                // below, so this mode only removes items when select is false.
                if (IsVirtualizing && this.VirtualizationMode == VirtualizationMode.Extended && Item != null)
                {
                    if (setfillTarget)
                        break;
                    
                    setfillTarget = true;
                }
                else if (Item == currentNode || Item == targetNode)
                {
                    if (!setfillTarget)
                    {
                        setfillTarget = true;
                    }
                    else
                    {
                        setfillTarget = false;
                        findedTarget = true;
                        if (select)
                        {
                            if (!IsMultiselection)
                                IsMultiselection = true;
                            AddNodeToSelectedItems(Item);
                        }
                        else
                            RemoveNodeFromSelectedItems(Item);
                        break;
                    }
                }
                // Every item inside the open range, including the endpoint that opened it, is
                // added or removed.
                if (setfillTarget)
                {
                    if (select)
                    {
                        if (!IsMultiselection)
                            IsMultiselection = true;
                        //When Virtualization modes as ExtendedWith, item container been recycled when we use scrollintoview - calls from keyup/keydown.
                        if (this.VirtualizationMode != VirtualizationMode.Extended || !IsVirtualizing)
                            AddNodeToSelectedItems(Item);
                    }
                    else
                        RemoveNodeFromSelectedItems(Item);
                }
                if (setfillTarget && IsVirtualizing && this.VirtualizationMode == VirtualizationMode.Extended)
                {
                    setfillTarget = false;
                }

                if (IsVirtualizing && this.VirtualizationMode == VirtualizationMode.Extended && Item != null && targetNode != null)
                {
                    if (Item == targetNode)
                    {
                        setfillTarget = true;
                    }
                }

                // Expanded items push their children in reverse, so the next pops follow display
                // order.
                if (Item != null && Item.IsExpanded)
                {
                    for (int i = Item.Items.Count - 1; i >= 0; i--)
                    {
                        PushInnerItemToStack(Item, i);
                    }
                }
            }
            while (m_itemsStack.Count != 0 || count > internalindex + 1 && this.Items[internalindex + 1] != null);
        }

        #endregion
        #region DependencyProperties

        /// <summary>
        /// Forces the items panel to re-render.
        /// </summary>
        private void UpdateShowRootLines()
        {
            InvalidatePanelRender(this);
        }

        /// <summary>
        /// Writes SelectedPath through its property key, since the property is read-only to
        /// callers.
        /// </summary>
        private void SetSelectedPath(string value)
        {
            this.SetValue(TreeViewAdv.SelectedPathPropertyKey, value);
        }

        /// <summary>
        /// Builds a path by prefixing PathSeparator and each node's text while climbing
        /// ParentTreeViewItem to the root, then prefixing the tree's own text. For example, B under
        /// A gives tree text, separator, A, separator, B. A null item gives an empty string.
        /// </summary>
        private string GetPathToItem(object item)
        {
            string path = string.Empty;
            if (item != null)
            {
                if (item is TreeViewItemAdv)
                {
                    TreeViewItemAdv selectedNode = item as TreeViewItemAdv;
                    TreeViewItemAdv actualNode = selectedNode;
                    do
                    {
                        // A container contributes its ToString text at every level.
                        path = TreeViewAdv.PathSeparator + actualNode.ToString() + path;
                        actualNode = actualNode.ParentTreeViewItem;
                    } while (actualNode != null);

                    if (selectedNode.ParentTreeView != null)
                    {
                        path = selectedNode.ParentTreeView.ToString() + path;
                    }
                }
                else
                {
                    // A data object uses SelectedContainer's chain instead of the object passed
                    // in, and headers that are null are skipped.
                    TreeViewItemAdv actualNode = SelectedContainer;
                    do
                    {
                        if (actualNode.Header != null)
                            path = TreeViewAdv.PathSeparator + actualNode.Header.ToString() + path;
                        actualNode = actualNode.ParentTreeViewItem;
                    } while (actualNode != null);

                    if (SelectedContainer.ParentTreeView != null)
                    {
                        path = SelectedContainer.ParentTreeView.ToString() + path;
                    }
                }
            }

            return path;
        }

        /// <summary>
        /// Found on first use by name in ScrollHost's template and cached. It stays null, and is
        /// searched again on the next access, while no element of that name and type is found.
        /// </summary>
        internal TreeViewHeaderRowPresenter HeaderRowPresenter
        {
            get
            {
                if (this.m_headerRowPresenter == null)
                {
                    this.m_headerRowPresenter = ScrollHost.Template.FindName(TreeViewAdv.C_headerRowPresenter, ScrollHost) as TreeViewHeaderRowPresenter;
                }

                return m_headerRowPresenter;
            }
        }

        /// <summary>
        /// Finds the topmost visible row by hit testing a horizontal line just below the top (7
        /// units, plus the header row in multi-column mode). The scan runs from the right edge
        /// leftwards until a hit resolves to a tree item. offset is how far that item's top lies
        /// above the scroll host's top, scaled by the DPI fraction.
        /// </summary>
        private TreeViewItemAdv GetFirstVisibleItem(out double offset)
        {
            offset = 0;
            TreeViewItemAdv findItem = null;
            int lenth = Convert.ToInt32(this.ActualWidth);
            double inscrollext = 7;
            // In multi-column mode the scan line is moved below the header row and spans only the
            // summed column widths.
            if (MultiColumnEnable && HeaderRowPresenter != null)
            {
                inscrollext += HeaderRowPresenter.ActualHeight;
                lenth = GetLenghtColumns();
            }

            // x runs from width - 1 down to 1, so x = 0 is never tested, and a width of 1 or less
            // tests nothing.
            for (int hittest = lenth - 1; hittest > 0; hittest--)
            {
                IInputElement iInputElement = InputHitTest(new Point(hittest, inscrollext));
                if (iInputElement != null)
                {
                    findItem = GetTreeViewItemFromChildren(iInputElement as FrameworkElement);
                    if (findItem != null)
                        break;
                }
            }

            if (findItem != null)
            {
                // The scroll host's origin expressed in the item's coordinates; a positive Y means
                // the item starts above the visible area.
                Point p1 = this.ScrollHost.TranslatePoint(new Point(0, 0), findItem);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
                //UWP-12418, to get proper offset we need to use Syncfusion utility MousUtil reference and calculate the dpi accordingly.
                offset = p1.Y * MouseUtils.GetDPIFraction();
            }

            return findItem;
        }

        /// <summary>
        /// Sums the column widths, each rounded to an int by Convert.ToInt32 (half to even).
        /// Returns 0 when WrappedColumns is null.
        /// </summary>
        private int GetLenghtColumns()
        {
            int lenth = 0;
            if (WrappedColumns != null)
            {
                for (int i = 0; i < WrappedColumns.Count; i++)
                {
                    lenth += Convert.ToInt32(WrappedColumns[i].ActualWidth);
                }
            }

            return lenth;
        }
        /// <summary>
        /// TreeViewItemAdv find by point.
        /// </summary>
        /// <param name="p">The point.</param>
        /// <returns>TreeViewItemAdv.</returns>
        public TreeViewItemAdv FindItemByPoint(Point p)
        {
            // Returns null for points with Y at or above zero's top edge or beyond the scaled
            // width. Starting at the first visible row, heights plus margins accumulate in
            // totalHeight, and the row whose band (totalHeight - ActualHeight - offset,
            // totalHeight - offset], scaled by scalefractiony and the DPI fraction, holds p.Y is
            // returned. Example with no offset, margins or scaling and 20-high rows: p.Y 30 misses
            // the first row (20) and hits the second (40).
            TreeViewItemAdv findItem = null;

            if (p.Y > 0 && p.X < this.ActualWidth * MouseUtils.GetDPIFraction() * scalefractionx)
            {
                double totalHeight = 0;
                double offset = 0;
                TreeViewItemAdv firstItem = GetFirstVisibleItem(out offset);
                if (firstItem != null)
                {
                    totalHeight = 0;
                    do
                    {
                        // margin also considered. no optimation with precalculated height is not added bcoz it involves wasted computation.
                        totalHeight += firstItem.Margin.Top + firstItem.Margin.Bottom;
                        // An expanded item adds only its header height; a collapsed one adds its
                        // desired height when that is larger than the header.
                        if (firstItem.CompleteHeaderElement != null)
                        {
                            if (firstItem.DesiredSize.Height > firstItem.CompleteHeaderElement.ActualHeight)
                            {
                                if (!firstItem.IsExpanded)
                                    totalHeight += firstItem.DesiredSize.Height;
                                else
                                    totalHeight += firstItem.CompleteHeaderElement.ActualHeight;
                            }
                            else
                                totalHeight += firstItem.CompleteHeaderElement.ActualHeight;
                        }
                        else
                        {
                            if (firstItem.DesiredSize.Height > firstItem.ActualHeight)
                            {
                                if (!firstItem.IsExpanded)
                                    totalHeight += firstItem.DesiredSize.Height;
                                else
                                    totalHeight += firstItem.ActualHeight;
                            }
                            else
                                totalHeight += firstItem.ActualHeight;
                        }
                        if ((totalHeight - offset) * scalefractiony * MouseUtils.GetDPIFraction() >= p.Y &&
                            ((totalHeight - firstItem.ActualHeight - offset) * scalefractiony * MouseUtils.GetDPIFraction() < p.Y))
                        {
                            // For the example above, m_pointovercontroldiff is 40 - 30 = 10, the
                            // distance from the point down to the row's bottom.
                            m_pointovercontroldiff = totalHeight * MouseUtils.GetDPIFraction() - p.Y;
                            findItem = firstItem;
                            break;
                        }
                        // Moves on to the next visible row until the point is matched or the rows
                        // run out.
                        firstItem = firstItem.GetNextVisibleItem(true);
                    } while (firstItem != null);
                }
            }

            return findItem;
        }

        /// <summary>
        /// Layouts the popup container.
        /// </summary>
        private void LayoutPopupContainer()
        {
            // While the drag popup is open, it follows the mouse minus m_dragOffset so the grab
            // point stays under the pointer; the new rectangle is applied only after m_loaded.
            // Otherwise the dragging container is built, placed at m_dragStart minus the offset
            // with the container's size, and the popup is opened.
            Rect r;
            if (m_dragPopup.IsOpen)
            {
                Point offset;
                // A browser-hosted tree reads the mouse position relative to this control;
                // otherwise the no-argument overload is used.
                if (BrowserInteropHelper.IsBrowserHosted)
                    offset = MouseUtils.GetMousePosition(this);
                else
                    offset = MouseUtils.GetMousePosition();

                r = this.m_dragPopup.PlacementRectangle;
                r.X = offset.X - m_dragOffset.X;
                r.Y = offset.Y - m_dragOffset.Y;
                if (m_loaded)
                    m_dragPopup.PlacementRectangle = r;
            }
            else
            {
                ItemsControl container = GetDraggingContainer();

                if (container != null && this.m_dragPopup != null)
                {
                    m_dragPopup.Child = container;
                    m_dragPopup.LayoutTransform = this.LayoutTransform;
                    m_dragPopup.PlacementTarget = this;

                    double offsetX = this.m_dragStart.X - this.m_dragOffset.X;
                    double offsetY = this.m_dragStart.Y - this.m_dragOffset.Y;

                    r = new Rect(offsetX, offsetY, container.Width, container.Height);
                    m_dragPopup.PlacementRectangle = r;
                    if (MultiColumnEnable)
                    {
                        // In multi-column mode with a drag visual width, the popup is also shifted
                        // by the drag offset times the current scale factors.
                        if (dragvisualborder.Width > 0 || DragAdornerWidth > 0)
                        {
                            m_dragPopup.HorizontalOffset = m_dragOffset.X * scalefractionx;
                            m_dragPopup.VerticalOffset = m_dragOffset.Y * scalefractiony;
                        }
                    }

                    m_dragPopup.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// Gets the is possiple drop.
        /// </summary>
        /// <param name="targetItem">The target item.</param>
        /// <returns>bool.</returns>
        private static bool GetIsPossipleDrop(ItemsControl targetItem)
        {
            // Decides whether targetItem may take a drop from the static DragOverTreeView. A
            // target that is itself being dragged accepts only if it shows the drag marker, or if
            // a different start item is dragging. Any other target is refused when an ancestor is
            // a dragged container or its Header equals a dragged item's Header, which stops items
            // being dropped into their own descendants. A top-level target is accepted.
            bool isPossible = false;
            if (targetItem != null && DragOverControl != null && DragOverTreeView != null)
            {
                if (DragOverTreeView.DraggingItmesContiners.Contains(targetItem as TreeViewItemAdv))
                {
                    isPossible = (targetItem as TreeViewItemAdv).IsNeedShowDragMarker;

                    if (isPossible == false && startitem != null && startitem.IsDraging && startitem != targetItem as TreeViewItemAdv)
                        isPossible = true;
                }
                else
                {
                    // Enabled here to drop levelbyLevel Items without parent's into its Child.
                    isPossible = true;
                    TreeViewItemAdv treeContainer = targetItem as TreeViewItemAdv;
                    if (treeContainer != null && treeContainer.ParentTreeViewItem != null)
                    {
                        // Each pass climbs one parent and compares it with every dragged
                        // container; the last pass compares a null parent.
                        do
                        {
                            if (!isPossible)
                                break;

                            treeContainer = treeContainer.ParentTreeViewItem;
                            TreeViewItemAdvCollection treeItemCollection = DragOverTreeView.DraggingItmesContiners;
                            for (int i = 0; i < treeItemCollection.Count; i++)
                            {
                                if (treeContainer == treeItemCollection[i] || (targetItem as TreeViewItemAdv).Header.Equals(treeItemCollection[i].Header))
                                {
                                    isPossible = false;
                                    break;
                                }
                            }
                        } while (treeContainer != null);
                    }
                }
            }
            return isPossible;
        }

        /// <summary>
        /// Unselects all items.
        /// </summary>
        /// <param name="tree">The tree.</param>
        private static void UnselectAllItems(TreeViewAdv tree)
        {
            // Clears IsSelected on each selected container, working from the end of the list so
            // the loop stays valid if clearing removes the entry. IsSelectionChangeActive is
            // raised around each change, and SingleSelection(null, null, false) then clears the
            // single selection.
            if (tree != null)
            {
                if (tree.m_selectedContainers != null && tree.m_selectedContainers.Count > 0)
                {
                    for (int i = tree.m_selectedContainers.Count - 1; i >= 0; i--)
                    {
                        TreeViewItemAdv item = tree.m_selectedContainers[i];
                        if (item != null)
                        {
                            tree.IsSelectionChangeActive = true;
                            item.IsSelected = false;
                            tree.IsSelectionChangeActive = false;
                        }
                    }
                }

                tree.IsSelectionChangeActive = true;
                tree.SingleSelection(null, null, false);
                tree.IsSelectionChangeActive = false;
            }
        }

        /// <summary>
        /// Replaces the whole selection with dropSelectContainer after a drop. With ItemsSource the
        /// data object (its Header) is stored, after restoring Header from
        /// m_treeviewitemactualobject when its DataContext is not among Items. Without ItemsSource
        /// the container itself is the selected item.
        /// </summary>
        private void UpdateDragDropSelection(ItemsControl targetItemsControl, TreeObjectCollection data, bool bIsInternal)
        {
            if (dropSelectContainer != null)
            {
                if (ItemsSource != null)  // mvvm pattern
                {
                    if (dropSelectContainer.DataContext != null && !Items.Contains(dropSelectContainer.DataContext))
                        dropSelectContainer.Header = dropSelectContainer.m_treeviewitemactualobject;

                    SelectedItems.Clear();
                    m_selectedContainers.Clear();
                    SelectedItems.Add(dropSelectContainer.Header);
                    m_selectedContainers.Add(dropSelectContainer);
                }
                else
                {
                    SelectedItems.Clear();
                    m_selectedContainers.Clear();
                    SelectedItems.Add(dropSelectContainer as object);
                    m_selectedContainers.Add(dropSelectContainer);
                }
            }
        }

        /// <summary>
        /// Re-runs IsSelected coercion on every selected container, or on SelectedContainer when
        /// the list is empty. m_bUpdatingCoerce is true only for the duration of each CoerceValue
        /// call.
        /// </summary>
        private void UpdateIsSelectedSelectedItems()
        {
            if (m_selectedContainers.Count > 0)
            {
                for (int i = 0; i < m_selectedContainers.Count; i++)
                {
                    m_selectedContainers[i].m_bUpdatingCoerce = true;
                    m_selectedContainers[i].CoerceValue(TreeViewItemAdv.IsSelectedProperty);
                    m_selectedContainers[i].m_bUpdatingCoerce = false;
                }
            }
            else if (SelectedContainer != null)
            {
                SelectedContainer.m_bUpdatingCoerce = true;
                SelectedContainer.CoerceValue(TreeViewItemAdv.IsSelectedProperty);
                SelectedContainer.m_bUpdatingCoerce = false;
            }
        }

        /// <summary>
        /// Property-changed callback that forwards to the instance method.
        /// </summary>
        static void OnColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TreeViewAdv).OnColumnsChanged();
        }

        /// <summary>
        /// Subscribes to the new Columns collection so later additions or removals also rebuild the
        /// wrapped columns, then rebuilds them now.
        /// </summary>
        void OnColumnsChanged()
        {
            if (Columns != null)
                Columns.CollectionChanged += new NotifyCollectionChangedEventHandler(ColumnCollectionChanged);

            SetWrappedColumns();
        }

        void ColumnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetWrappedColumns();
        }
        #endregion
    }
    #endregion
}
