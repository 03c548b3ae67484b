/*
 * Runs a modal dialog whose data context is a UserFilterAddColumnViewModel; the dialog closes
 * itself when the view model raises a change for "IsClose". When the window loads and the view
 * model reports an SSAS source, the dialog reveals the preselected column in SSASTreeView. It
 * walks upward from SelectedColumn with OlapSchema.GetParent to collect the column's ancestors and
 * reverses them to root-first order. It then descends the tree one container at a time, expanding
 * each level and forcing layout so that the next level's containers exist. Finally it scrolls the
 * selected column's own container into view.
 */
#region Using section
using DashboardApplication.CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DashboardApplication.DataConnection.ViewModel;
using System.Diagnostics.CodeAnalysis;
#endregion
namespace DashboardApplication.Views
{
    /// <summary>
    /// Interaction logic for UserFilterAddColumnWindow.xaml
    /// </summary>
    public partial class UserFilterAddColumnWindow : DDModalWindow
    {
        private UserFilterAddColumnViewModel _viewModel;
        /// <summary>
        /// Initializes a new instance of the <see cref="UserFilterAddColumnWindow"/> class.
        /// </summary>
        public UserFilterAddColumnWindow()
        {
            this.InitializeComponent();
            // The view model is created once and serves as both the DataContext and the ViewModel
            // property, so bindings and code-behind act on the same instance.
            this.DataContext = this.ViewModel = new UserFilterAddColumnViewModel();
            ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            // The tree is revealed on Loaded, not in the constructor, because the tree creates its
            // item containers only after it has been laid out.
            this.Loaded += UserFilterAddColumnWindow_Loaded;
        }

        /// <summary>
        /// Gets or sets the viewmodel.
        /// </summary>
        public UserFilterAddColumnViewModel ViewModel
        {
            get
            {
                return _viewModel;
            }
            set
            {
                _viewModel = value;
            }
        }

        /// <summary>
        /// User Filter Window Loaded
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arguments</param>
        private void UserFilterAddColumnWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Holds the ancestors of the selected column, nearest parent first, until they are
            // reversed below.
            List<Syncfusion.Dashboard.Base.Data.SchemaInfo> parentObjects = new List<Syncfusion.Dashboard.Base.Data.SchemaInfo>();
            if (this.ViewModel.IsSsas)
            {
                int currentCount = 0;
                Syncfusion.Dashboard.Base.Data.SchemaInfo schemaInfo = this.ViewModel.SelectedColumn;
                // The number of parent lookups is capped at ColumnsList.Count, and the loop stops
                // earlier once GetParent returns null. For example, a column two levels below the
                // top yields Parent, then Grandparent, then null, giving [Parent, Grandparent].
                while (this.ViewModel.ColumnsList.Count > currentCount)
                {
                    currentCount++;
                    schemaInfo = Syncfusion.Dashboard.Base.OlapSchema.GetParent(schemaInfo, this.ViewModel.ColumnsList);
                    if (schemaInfo == null)
                    {
                        break;
                    }

                    parentObjects.Add(schemaInfo);
                }

                if (parentObjects.Count != 0)
                {
                    // Reversing gives root-first order, for example [Grandparent, Parent], which
                    // matches the path down from the tree's top level.
                    parentObjects.Reverse();
                    List<Syncfusion.Dashboard.Base.Data.SchemaInfo> subItems = this.ViewModel.ColumnsList;
                    TreeViewItem treeView = null;
                    currentCount = 0;
                    foreach (Syncfusion.Dashboard.Base.Data.SchemaInfo objObjectServer in parentObjects)
                    {
                        if (objObjectServer != null)
                        {
                            // The ancestor's position in the current level's collection is used
                            // directly as its container index. This assumes the tree shows each
                            // level's collection in the same order.
                            int index = subItems.IndexOf(objObjectServer);
                            if (index != -1)
                            {
                                subItems = subItems[index].SchemaInfoCollection;
                                TreeViewItem temptreeView = null;
                                // currentCount counts only the levels whose container was found.
                                // While it is zero, the lookup starts from SSASTreeView's top
                                // level; after that, it starts from the last expanded item.
                                if (currentCount != 0 && treeView != null)
                                {
                                    temptreeView = (System.Windows.Controls.TreeViewItem)(treeView.ItemContainerGenerator.ContainerFromIndex(index));
                                }
                                else
                                {
                                    temptreeView = (System.Windows.Controls.TreeViewItem)(this.SSASTreeView.ItemContainerGenerator.ContainerFromIndex(index));
                                }

                                // A container that has not been generated leaves treeView at the
                                // last item that was expanded.
                                if (temptreeView != null)
                                {
                                    currentCount++;
                                    treeView = temptreeView;

                                    treeView.IsExpanded = true;
                                    // UpdateLayout makes the newly expanded item generate its
                                    // child containers, so the next ContainerFromIndex call can
                                    // find them.
                                    treeView.UpdateLayout();
                                    treeView.BringIntoView();
                                }
                            }
                        }
                    }

                    // After the loop, subItems holds the children of the last ancestor, which are
                    // the selected column's siblings. The column's index among them picks its
                    // container.
                    if (subItems != null && treeView != null)
                    {
                        int index = subItems.IndexOf(this.ViewModel.SelectedColumn);
                        if (index != -1)
                        {
                            Control control = treeView.ItemContainerGenerator.ContainerFromIndex(index) as Control;
                            if (control != null)
                            {
                                control.BringIntoView();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Triggers when the properties are changed
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arguments</param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // "IsClose" is the view model's signal to close the dialog.
            if (e.PropertyName == "IsClose")
            {
                this.Close();
            }
        }
    }
}
