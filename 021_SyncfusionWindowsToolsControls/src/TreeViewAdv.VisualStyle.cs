/*
 * Supports a TreeViewAdv control by preparing its multi-column layout, applying a skin chosen from
 * a visual style value, raising load-on-demand requests when nodes expand, and finding item
 * containers among the top-level items. Column setup works in two steps: a default column is
 * created when none exist, and then the column collection is wrapped and stored in a read-only
 * dependency property once a template is present. Visual style names are checked and mapped to
 * enum values, and the chosen value is passed to SkinStorage under a guard flag so that nested
 * calls do nothing. The container lookups first use items that are already TreeViewItemAdv and
 * fall back to the ItemContainerGenerator for generated containers.
 */
#region [Using]

using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using Syncfusion.Windows.Shared;
#endregion

namespace Syncfusion.Windows.Tools.Controls
{
    #region Treeview

    public partial class TreeViewAdv : ItemsControl, IItemsPanelRef, IItemContainer
    {
        #region Methods

        private void SetWrappedColumns()
        {
            // Nothing is wrapped until multi-column mode is on and both Columns and Template
            // exist, so a caller must call this again after any of them changes.
            if (this.MultiColumnEnable == true && this.Columns != null && this.Template != null)
            { 
                TreeViewColumnCollection columns = TreeViewColumn.GetWrapperColumnCollection(this.Columns);
                // WrappedColumns is read-only to outside code, so it is written through its
                // property key.
                this.SetValue(WrappedColumnsPropertyKey, columns);
            }
        }

        private void InitializeDefaultColumn()
        {
            if (this.MultiColumnEnable == true)
            {
                // A default column is added only when the collection is missing or empty, so
                // columns the user supplied are never replaced or added to.
                if (this.Columns == null || this.Columns.Count == 0)
                {
                    TreeViewColumn doc = new TreeViewColumn();
                    // The GridLength constructor that takes only a number gives a fixed pixel
                    // width, here 100 pixels.
                    doc.Width = new GridLength(100);
                    doc.Header = C_sortingPropertyName;

                    Binding valueBinding = new Binding(C_sortingPropertyName);
                    // FindAncestor with level 1 binds each cell to the nearest enclosing
                    // TreeViewItemAdv, so every row shows the C_sortingPropertyName value of its
                    // own item and not the tree's value.
                    valueBinding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TreeViewItemAdv), 1);

                    doc.DisplayMemberBinding = valueBinding;

                    if (this.Columns == null)
                    {
                        this.Columns = new TreeViewColumnCollection(); 
                    }
                    this.Columns.Add(doc);
                }
            }
        }

        #region Visual Style

        /// <summary>
        /// This method sets the skin for the treeview based on the Visual Style property,
        /// unless a visual style change is already in progress.
        /// </summary>
        private void UpdateVisualStyle(TreeViewAdvVisualStyle style)
        {
            // The flag blocks nested calls: if applying a skin triggers another style update, that
            // inner call returns at once and the current switch finishes alone.
            if (!this.m_bVisualStyleChanging)
            {
                this.m_bVisualStyleChanging = true;
                switch (style)
                {
                    case TreeViewAdvVisualStyle.Office2007Blue:
                        SkinStorage.SetVisualStyle(this, C_nameOffice2007BlueVisualStyle);
                        break;
                    case TreeViewAdvVisualStyle.Office2007Silver:
                        SkinStorage.SetVisualStyle(this, C_nameOffice2007SilverVisualStyle);
                        break;
                    case TreeViewAdvVisualStyle.Office2007Black:
                        SkinStorage.SetVisualStyle(this, C_nameOffice2007BlackVisualStyle);
                        break;
                    case TreeViewAdvVisualStyle.Office2003:
                        SkinStorage.SetVisualStyle(this, C_nameOffice2003VisualStyle);
                        break;
                    case TreeViewAdvVisualStyle.Blend:
                        SkinStorage.SetVisualStyle(this, C_nameBlendVisualStyle);
                        break;
                    case TreeViewAdvVisualStyle.Office2010Black:
                        SkinStorage.SetVisualStyle(this, C_nameOffice2010BlackVisualStyle);
                        break;
                    case TreeViewAdvVisualStyle.Office2010Silver:
                        SkinStorage.SetVisualStyle(this, C_nameOffice2010SilverVisualStyle);
                        break;
                    case TreeViewAdvVisualStyle.Office2010Blue:
                        SkinStorage.SetVisualStyle(this, C_nameOffice2010BlueVisualStyle);
                        break;
                    case TreeViewAdvVisualStyle.Metro:
                        SkinStorage.SetVisualStyle(this, C_nameMetroVisualStyle);
                        break;
                    case TreeViewAdvVisualStyle.Transparent:
                        SkinStorage.SetVisualStyle(this, C_nameTransparentVisualStyle);
                        break;
                    case TreeViewAdvVisualStyle.ShinyBlue:
                        SkinStorage.SetVisualStyle(this, C_nameShinyBlueVisualStyle);
                        break;
                    case TreeViewAdvVisualStyle.ShinyRed:
                        SkinStorage.SetVisualStyle(this, C_nameShinyRedVisualStyle);
                        break;
                    case TreeViewAdvVisualStyle.Office2013:
                        SkinStorage.SetVisualStyle(this, C_nameOffice2013VisualStyle);
                        break;
                    // Default and any enum value without its own case fall through to the skin
                    // named "Default".
                    default:
                        SkinStorage.SetVisualStyle(this, "Default");
                        break;
                }

                // The layout is updated before the flag is cleared, so any style update that
                // layout causes is still ignored.
                this.UpdateLayout();
                this.m_bVisualStyleChanging = false;
            }
        }

        /// <summary>
        /// Determines whether [is registered visual style] [the specified style].
        /// </summary>
        /// <param name="style">The style.</param>
        /// <returns>
        /// 	<c>true</c> if [is registered visual style] [the specified style]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsRegisteredVisualStyle(string style)
        {
            // A name is registered if it matches the ToString of one of the fourteen enum values
            // checked here or one of six theme names given as fixed strings; the match is exact
            // and case-sensitive.
            bool isRegisteredStyle = false;

            if (TreeViewAdvVisualStyle.Blend.ToString() == style ||
                TreeViewAdvVisualStyle.Default.ToString() == style ||
                TreeViewAdvVisualStyle.Office2003.ToString() == style ||
                TreeViewAdvVisualStyle.Office2007Black.ToString() == style ||
                TreeViewAdvVisualStyle.Office2007Blue.ToString() == style ||
                TreeViewAdvVisualStyle.Office2007Silver.ToString() == style ||
                TreeViewAdvVisualStyle.Office2010Silver.ToString() == style ||
                TreeViewAdvVisualStyle.Office2010Blue.ToString() == style ||
                TreeViewAdvVisualStyle.Office2010Black.ToString() == style ||
                TreeViewAdvVisualStyle.Metro.ToString() == style ||
                TreeViewAdvVisualStyle.Transparent.ToString() == style ||
                TreeViewAdvVisualStyle.ShinyBlue.ToString() == style ||
                TreeViewAdvVisualStyle.ShinyRed.ToString() == style ||
                TreeViewAdvVisualStyle.Office2013.ToString() == style ||
                style == "Luna.NormalColor" ||
                style == "Luna.Metallic" ||
                style == "Luna.Homestead" ||
                style == "Royale.NormalColor" ||
                style == "Zune.NormalColor" ||
                style == "Aero.NormalColor")
                isRegisteredStyle = true;

            return isRegisteredStyle;
        }

        /// <summary>
        /// Gets the converted visual style.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <returns></returns>
        private TreeViewAdvVisualStyle GetConvertedVisualStyle(string style)
        {
            // An unmatched name, including null, stays Default; for example "Luna.Metallic" counts
            // as registered above but converts to Default here because it has no enum counterpart.
            TreeViewAdvVisualStyle returnStyle = TreeViewAdvVisualStyle.Default;

            if (style == TreeViewAdvVisualStyle.Blend.ToString())
                returnStyle = TreeViewAdvVisualStyle.Blend;
            else if (style == TreeViewAdvVisualStyle.Office2003.ToString())
                returnStyle = TreeViewAdvVisualStyle.Office2003;
            else if (style == TreeViewAdvVisualStyle.Office2007Black.ToString())
                returnStyle = TreeViewAdvVisualStyle.Office2007Black;
            else if (style == TreeViewAdvVisualStyle.Office2007Blue.ToString())
                returnStyle = TreeViewAdvVisualStyle.Office2007Blue;
            else if (style == TreeViewAdvVisualStyle.Office2007Silver.ToString())
                returnStyle = TreeViewAdvVisualStyle.Office2007Silver;
            else if (style == TreeViewAdvVisualStyle.Office2010Blue.ToString())
                returnStyle = TreeViewAdvVisualStyle.Office2010Blue;
            else if (style == TreeViewAdvVisualStyle.Office2010Black.ToString())
                returnStyle = TreeViewAdvVisualStyle.Office2010Black;
            else if (style == TreeViewAdvVisualStyle.Office2010Silver.ToString())
                returnStyle = TreeViewAdvVisualStyle.Office2010Silver;
            else if (style == TreeViewAdvVisualStyle.Metro.ToString()) 
                returnStyle = TreeViewAdvVisualStyle.Metro;
            else if (style == TreeViewAdvVisualStyle.Transparent.ToString())
                returnStyle = TreeViewAdvVisualStyle.Transparent;
            else if (style == TreeViewAdvVisualStyle.ShinyBlue.ToString())
                returnStyle = TreeViewAdvVisualStyle.ShinyBlue;
            else if (style == TreeViewAdvVisualStyle.ShinyRed.ToString())
                returnStyle = TreeViewAdvVisualStyle.ShinyRed;
            else if (style == TreeViewAdvVisualStyle.Office2013.ToString())
                returnStyle = TreeViewAdvVisualStyle.Office2013;
            return returnStyle;
        }
        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Raised by ExpandingTreeViewItem for nodes marked IsLoadOnDemand, with the expanding node
        /// carried in the event args so a handler can add its children.
        /// </summary>
        public event LoadOnDemandEventHandler LoadOnDemand;
        #endregion

        #region Internal Events


        internal void ExpandingTreeViewItem(object sender)
        {

            // Senders that are not TreeViewItemAdv are ignored without notice.
            TreeViewItemAdv node = sender as TreeViewItemAdv;
            if (node != null)
            {
                if (node.IsLoadOnDemand == true)
                {
                    // IsLoading is set before the event is raised, so handlers already see the
                    // node in its loading state; it is set whether or not a handler is attached.
                    node.IsLoading = true;
                    if (LoadOnDemand != null)
                    {
                        LoadOnDemand(this,new LoadonDemandEventArgs(){TreeViewItem = node});
                    }
                }
            }

        }
       

        #endregion

        #region IItemsPanelRef Members

        TreeViewAdvItemsPanel IItemsPanelRef.ItemsPanel
        {
            get
            {
                // The "as" cast gives null when the panel found is not a TreeViewAdvItemsPanel.
                return GetItemsPanel(this, GetItemsPanelType()) as TreeViewAdvItemsPanel;
            }
        }

        #endregion
        #region IItemContainer Members

        TreeViewItemAdv IItemContainer.GetItem(int index)
        {
            TreeViewItemAdv result = null;
            // A negative index or an empty Items collection returns null without touching the
            // generator.
            if (index > -1 && Items.Count > 0)
            {
                // An item that is already a TreeViewItemAdv is its own container; data items are
                // mapped to their generated container, which is null if that container has not
                // been generated yet.
                if ((result = Items[index] as TreeViewItemAdv) == null)
                {
                    result = this.ItemContainerGenerator.ContainerFromIndex(index) as TreeViewItemAdv;
                }
            }
            return result;
        }

        int IItemContainer.GetIndex(object obj)
        {
            // -1 means not found: it is returned for null input, for a data item with no generated
            // container, and by IndexFromContainer when the object is not a container of this
            // control.
            int result = -1;
            if (obj != null)
            {
                if (obj is TreeViewItemAdv)
                {
                    // The object is treated as a container and its position is looked up directly,
                    // without a ContainerFromItem step.
                    result = this.ItemContainerGenerator.IndexFromContainer(obj as TreeViewItemAdv);
                }
                else
                {
                    TreeViewItemAdv temp = this.ItemContainerGenerator.ContainerFromItem(obj) as TreeViewItemAdv;
                    if (temp != null)
                    {
                        result = this.ItemContainerGenerator.IndexFromContainer(temp);
                    }
                }
            }
            return result;
        }

        TreeViewItemAdv IItemContainer.GetFirstVisibleItem()
        {
            TreeViewItemAdv node = null;
            // Only top-level items are scanned, from first to last; nested child nodes are never
            // examined.
            for (int i = 0; i < Items.Count; i++)
            {
                TreeViewItemAdv temp = Items[i] as TreeViewItemAdv;
                if (temp == null)
                {
                    temp = this.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv;
                }
                // Hidden and Collapsed items are both skipped, and so are items without a
                // generated container; null is returned if none is Visible.
                if (temp != null && temp.Visibility == Visibility.Visible)
                {
                    node = temp;
                    break ;
                }
            }
            return node;
        }

        TreeViewItemAdv IItemContainer.GetLastVisibleItem()
        {
            TreeViewItemAdv node = null;
            // The same scan as GetFirstVisibleItem, but running from the last index down to 0 so
            // the first match found is the last visible top-level item.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                TreeViewItemAdv temp = Items[i] as TreeViewItemAdv;
                if (temp == null)
                {
                    temp = this.ItemContainerGenerator.ContainerFromIndex(i) as TreeViewItemAdv;
                }
                if (temp != null && temp.Visibility == Visibility.Visible)
                {
                    node = temp;
                    break;
                }
            }
            return node;
        }

        #endregion

    }
    #endregion


    #region Virtualization

    /// <summary>
    /// Holds a single IVirtualTree reference and a list of IVirtualTree items as public fields,
    /// with no logic of its own.
    /// </summary>
    public class TreeModel
    {
        public IVirtualTree iTree;

        /// <summary>
        /// The list starts empty instead of null, so callers can add to it at once; iTree starts as
        /// null until it is assigned.
        /// </summary>
        public List<IVirtualTree> treeItems = new List<IVirtualTree>();

    }
    #endregion

}
