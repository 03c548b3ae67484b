/*
 * A list box of dashboard widgets that handles selection, renaming, drag to the canvas and
 * double-click opening. A mouse press first runs the list box's preview handler, which records the
 * start point and clears the drag state. ParentGrid_MouseLeftButtonDown then arms that state by
 * looking the selected item's name up in the owning dashboard's WidgetCollection. PreviewMouseMove
 * starts DoDragDrop once the pointer has moved more than 3 units. Stylus input takes a separate
 * path and sets TouchmoveEnable so that the mouse-move drag stays off. Renaming on a slow second
 * click works through _isSelectionChanged, _clickCount and a 250 ms timer.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Syncfusion.Windows.Shared;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Modules.Controls;
using GroupingCategory = DashboardApplication.DesignLayout.GroupingCategory;
namespace DashboardApplication.DesignLayout
{
    /// <summary>
    /// Interaction logic for WidgetsContainer.xaml
    /// </summary>
    public partial class WidgetsContainer : UserControl
    {
        /// <summary>
        /// Identifies the 'SelectedContainer' Dependency Property.
        /// </summary>
        public static readonly DependencyProperty SelectedContainerProperty =
            DependencyProperty.Register("SelectedContainer", typeof(ContainerItem), typeof(AddedControlsContainer), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the 'DashboardItems' Dependency Property.
        /// </summary>
        public static readonly DependencyProperty DashboardItemsProperty =
            DependencyProperty.Register("DashboardItems", typeof(ObservableCollection<ContainerItem>), typeof(AddedControlsContainer), new PropertyMetadata(null));

        /// <summary>
        /// Both internal events use this signature and carry the chosen ContainerItem in
        /// ContainerSelectedEventArgs.
        /// </summary>
        internal delegate void ContainerSelectionEventHandler(object sender, ContainerSelectedEventArgs e);

        /// <summary>
        /// Occurs when the container selection changes.
        /// </summary>
        internal event ContainerSelectionEventHandler ContainerSelectionChanged;
        /// <summary>
        /// Raised only from a double click, with a null sender.
        /// </summary>
        internal event ContainerSelectionEventHandler ContainerSelected;
        public ContainerItem SelectedContainer
        {
            get { return (ContainerItem)this.GetValue(SelectedContainerProperty); }
            set { this.SetValue(SelectedContainerProperty, value); }
        }

        /// <summary>
        /// The report whose WidgetCollection is searched when drag data is built; the stylus-down
        /// and item mouse-down handlers set it before arming a drag.
        /// </summary>
        internal DashboardReport SelectedDashboard { get; set; }

        /// <summary>
        /// Gets the collection of dashboard items.
        /// </summary>
        public ObservableCollection<ContainerItem> DashboardItems
        {
            get { return (ObservableCollection<ContainerItem>)this.GetValue(DashboardItemsProperty); }
            internal set { this.SetValue(DashboardItemsProperty, value); }
        }
        /// <summary>
        /// Delays entering rename mode after a second single click, so that a double click can
        /// cancel it first.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _clickTimer = new System.Windows.Threading.DispatcherTimer();
        public WidgetsContainer()
        {
            InitializeComponent();
            this.DashboardItems = new ObservableCollection<ContainerItem>();
            // View Data stays disabled until the selection handler finds a suitable item.
            this.btnViewData.IsEnabled = false;
            this.ControlsHolderListbox.SelectionChanged += ControlsHolderListbox_SelectionChanged;
            this.ControlsHolderListbox.PreviewMouseLeftButtonDown += ControlsHolderListbox_PreviewMouseLeftButtonDown;
            this.ControlsHolderListbox.PreviewMouseMove += ControlsHolderListbox_PreviewMouseMove;
            this.ControlsHolderListbox.KeyDown += ControlsHolderListbox_KeyDown;
            this.ControlsHolderListbox.PreviewMouseRightButtonDown += ControlsHolderListbox_PreviewMouseRightButtonDown;
#pragma warning disable
            // Stylus down is handled on its own path: it arms the drag and can start it directly,
            // without waiting for a mouse move.
            this.ControlsHolderListbox.StylusDown += ControlsHolderListbox_StylusDown;

            this.ControlsHolderListbox.StylusLeave += ControlsHolderListbox_StylusLeave;
            this.import_icon.Click += importIcon_Click;
            // 250 ms is how long a second single click waits before rename mode begins.
            _clickTimer.Interval = new TimeSpan(0, 0, 0, 0, 250);
            _clickTimer.Tick += ClickTimer_Tick;
        }

        private void ControlsHolderListbox_StylusLeave(object sender, StylusEventArgs e)
        {
            // Lifting the stylus out of the list disarms the drag and clears TouchmoveEnable, so
            // mouse-move drags can run again.
            _draggedData = null;
            _draggedElement = null;
            TouchmoveEnable = false;
            e.Handled = true;
        }


        private void ControlsHolderListbox_StylusDown(object sender, StylusDownEventArgs e)
        {
            // Unlike the mouse path, this reads the report from the designer's current dashboard
            // rather than searching all designers.
            SelectedDashboard = (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport;
            ControlsHolderListbox.SelectionMode = SelectionMode.Single;
            // A press inside a text box's internal view (rename editing) never arms a drag; it and
            // any non-ContainerItem selection disarm it instead.
            if ((e.OriginalSource.ToString() != "System.Windows.Controls.TextBoxView") && ControlsHolderListbox.SelectedItem is ContainerItem)
            {
                ContainerItem selectedItem = ControlsHolderListbox.SelectedItem as ContainerItem;
                if (selectedItem != null)
                {
                    if (selectedItem.IsInDisplayNameEditing)
                    {
                        selectedItem.IsInDisplayNameEditing = false;
                    }
                    if (SelectedDashboard != null && SelectedDashboard.WidgetCollection != null && SelectedDashboard.WidgetCollection.ContainsKey(selectedItem.Name))
                    {
                        _draggedData = SelectedDashboard.WidgetCollection[selectedItem.Name];
                        _draggedElement = ControlsHolderListbox;
                        // This blocks PreviewMouseMove from starting a second drag while the
                        // stylus drag is armed.
                        TouchmoveEnable = true;
                    }
                }
            }
            else
            {
                _draggedData = null;
                _draggedElement = null;
            }
            // The position here is taken relative to the ListBoxItem under the stylus and compared
            // with the point recorded by the mouse preview handler.
            ListBoxItem draggedItem = ResizingAdorner.FindParent<ListBoxItem>(e.OriginalSource as DependencyObject);

            var currentPoint = e.GetPosition(draggedItem);
#pragma warning disable SW002 // The Math class and its functions should be used for arithmetic functions
            var yOffset = Math.Abs(currentPoint.Y - initialMousePosition.Y);
            var xOffset = Math.Abs(currentPoint.X - initialMousePosition.X);
#pragma warning restore SW002 // The Math class and its functions should be used for arithmetic functions

            // More than 3 units on either axis counts as a drag: for example, a start of (10,10)
            // and a current point of (11,14) give yOffset 4, so the drag starts.
            if (yOffset > 3 || xOffset > 3)
            {
                // The stylus drag runs only when the first designer tab is selected.
                if ((System.Windows.Application.Current.MainWindow as MainWindow).DesignerTab.SelectedIndex == 0)
                {
                    if (ControlsHolderListbox.SelectedItem != null && ControlsHolderListbox.SelectedItem is ContainerItem)
                    {
                        if (_draggedData == null)
                        {
                            return;
                        }

                        if (_draggedElement == null)
                        {
                            return;
                        }
                        if (_draggedData != null && _draggedElement != null)
                        {
                            DataObject data = new DataObject();
                            data.SetData("DragSource", _draggedElement);
                            // The widget may have been removed since arming; if its name is gone,
                            // nothing is dragged.
                            if (!SelectedDashboard.WidgetCollection.ContainsKey((ControlsHolderListbox.SelectedItem as ContainerItem).Name))
                            {
                                return;
                            }
                            _draggedData = SelectedDashboard.WidgetCollection[(ControlsHolderListbox.SelectedItem as ContainerItem).Name];

                            data.SetData("DragData", _draggedData);

                            // DragDrop.DoDragDrop blocks until the drop ends; the list box is the
                            // source, and the data carries the formats "DragSource" and "DragData"
                            // with the Copy effect.
                            DragDrop.DoDragDrop((ListBox)_draggedElement, data, DragDropEffects.Copy);
                            // Once the drag finishes, mouse-move drags are allowed again.
                            TouchmoveEnable = false;
                        }

                    }
                }

            }
            e.Handled = true;
        }

        private void ContainerItems_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            SelectItemOnRightClick(e);
            e.Handled = true;
            DashboardApplication.CustomControls.EditableTextItem eText = ResizingAdorner.FindParent<DashboardApplication.CustomControls.EditableTextItem>(e.OriginalSource as DependencyObject);
            if (eText != null)
            {
                var isEditing = eText.IsInEditing;
            }
        }
        /// <summary>
        /// Selects the item for right-click context menu
        /// </summary>
        /// <param name="e"></param>
        private void SelectItemOnRightClick(MouseButtonEventArgs e)
        {
            // Hit-tests at the pointer and walks up to the enclosing ListBoxItem, so a right click
            // on any inner element selects that row before its context menu opens.
            var p = e.GetPosition(ControlsHolderListbox);
            var element = ControlsHolderListbox.InputHitTest(p);
            if (null != element)
            {
                var item = GetVisualParent<ListBoxItem>(element);
                if (null != item)
                {
                    ControlsHolderListbox.SelectedItem = item.Content;
                }
            }
        }
        /// <summary>
        /// Gets the parent visual of specific controls found in the tree
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="element"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public static T GetVisualParent<T>(object element) where T : Visual
        {
            // Returns the element itself if it already is a T. It returns null if the element is
            // not a DependencyObject or no ancestor of type T exists in the visual tree.
            DependencyObject parent = element as DependencyObject;
            while (null != parent && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent as T;
        }
        private void importIcon_Click(object sender, RoutedEventArgs e)
        {
            #region Event Logger
            EventLogger.LogEvent("Import widget option is clicked", EventLogger.Module.MainWindow);
            #endregion
            // ShowDialog makes the import window modal, so this handler returns only after it
            // closes.
            ChildWindows.Views.ImportWidget importwidget = new ChildWindows.Views.ImportWidget();
            importwidget.ShowDialog();
        }
        /// <summary>
        /// The widget object taken from WidgetCollection; together with _draggedElement being
        /// non-null, it marks a drag as armed.
        /// </summary>
        private object _draggedData;
        /// <summary>
        /// The list box used as the drag source; it is cleared together with _draggedData.
        /// </summary>
        private object _draggedElement;
        /// <summary>
        /// True while a stylus drag is armed; it makes PreviewMouseMove return at once.
        /// </summary>
        private bool TouchmoveEnable;


        /// <summary>
        /// Is used for clearing up for element selection in Right click context menu
        /// </summary>
        private bool _isSelectionChanged;
        /// <summary>
        /// Counts left-button releases on the already selected item; on reaching 2, the rename
        /// timer starts. The tick, F2 and a double click reset it to 0.
        /// </summary>
        private int _clickCount;
        /// <summary>
        /// Called when the list box key pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlsHolderListbox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            // F2 enters rename mode at once and zeroes the click count, so the slow-click path
            // does not trigger it again.
            if (e.Key == Key.F2)
            {
                ListBox listbox = sender as ListBox;
                if (listbox.SelectedItem != null && listbox.SelectedItem is ContainerItem)
                {
                    if (!(listbox.SelectedItem as ContainerItem).IsInDisplayNameEditing)
                    {
                        (listbox.SelectedItem as ContainerItem).IsInDisplayNameEditing = true;
                        _clickCount = 0;
                    }
                }
            }
            else if (e.Key == Key.Apps)
            {
                // The context-menu key selects the focused row so that the menu acts on it.
                if (e.OriginalSource is ListBoxItem)
                {
                    ControlsHolderListbox.SelectedItem = (e.OriginalSource as ListBoxItem).Content as ContainerItem;
                }
            }
            else if (e.Key == Key.Return)
            {
                // Enter adds the focused widget to the current designer's canvas by name.
                if (e.OriginalSource is ListBoxItem)
                {
                    (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.AddControlToCanvas(((e.OriginalSource as ListBoxItem).Content as ContainerItem).Name);
                }
            }
        }

        /// <summary>
        /// Called when the ListBox Selection Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>   
        private void ControlsHolderListbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Tells MainGrid_MouseLeftButtonUp that this click changed the selection, so it should
            // not count as a second click.
            _isSelectionChanged = true;
            // The deselected item leaves rename mode and loses its selected flag; only the first
            // removed item is handled, since the list uses single selection.
            if (e.RemovedItems.Count > 0)
            {
                (e.RemovedItems[0] as ContainerItem).IsInDisplayNameEditing = false;
                (e.RemovedItems[0] as ContainerItem).IsSelected = false;
            }
            if (ControlsHolderListbox.SelectedItem == null)
            {
                btnViewData.IsEnabled = false;
                btnDelete.IsEnabled = false;
            }
            else
            {
                var container = ControlsHolderListbox.SelectedItem as ContainerItem;
                container.IsSelected = true;
                // These filter, label and image types have no data to show, so View Data stays
                // disabled for them.
                if (container.ControlType == ControlTypeConstants.EjFilterCombo || container.ControlType == ControlTypeConstants.EjRangeSlider || container.ControlType == ControlTypeConstants.EjDatePicker || container.ControlType == ControlTypeConstants.EjCheckBox || container.ControlType == ControlTypeConstants.EjListBox || container.ControlType == ControlTypeConstants.EjRadioButton || container.ControlType == ControlTypeConstants.Label || container.ControlType == ControlTypeConstants.Image)
                {
                    btnViewData.IsEnabled = false;
                }
                else
                {
                    btnViewData.IsEnabled = true;
                }
                btnDelete.IsEnabled = true;
            }

            if (System.Windows.Application.Current.MainWindow != null && (System.Windows.Application.Current.MainWindow as MainWindow).DesignerTab.SelectedItem != null)
            {
                // Outside the dashboard designer tab, the selection is published and the handler
                // returns early, so neither _clickCount nor the publish menu is touched.
                if (((System.Windows.Application.Current.MainWindow as MainWindow).DesignerTab.SelectedItem as CustomControls.DesignerTabItem).ContentType != CustomControls.DesignerTabItemType.DashboardDesigner)
                {
                    e.Handled = true;
                    SelectedContainer = ControlsHolderListbox.SelectedItem as ContainerItem;
                    if (ContainerSelectionChanged != null && SelectedContainer != null)
                    {
                        if (e.RemovedItems.Count > 0)
                        {
                            (e.RemovedItems[0] as ContainerItem).IsSelected = false;
                        }
                        ContainerSelectionChanged.Invoke(this, new ContainerSelectedEventArgs { SelectedContainer = SelectedContainer });
                    }
                    return;
                }
            }
            // The click that selected an item counts as the first click; the release after it does
            // not add to the count because _isSelectionChanged is set.
            _clickCount = 1;
            if (e.RemovedItems != null && e.RemovedItems.Count > 0)
            {
                if (e.RemovedItems[0] is ContainerItem && (e.RemovedItems[0] as ContainerItem).IsInDisplayNameEditing)
                {
                    (e.RemovedItems[0] as ContainerItem).IsInDisplayNameEditing = false;
                }
            }

            SelectedContainer = ControlsHolderListbox.SelectedItem as ContainerItem;
            if (System.Windows.Application.Current.MainWindow != null)
            {
                // Publishing a widget is enabled exactly when something is selected.
                if ((System.Windows.Application.Current.MainWindow as MainWindow).PublishWidgetMenu != null)
                {
                    (System.Windows.Application.Current.MainWindow as MainWindow).PublishWidgetMenu.IsEnabled = SelectedContainer != null;
                }

            }
            // Listeners are told only about a non-null selection; clearing the selection raises no
            // event.
            if (ContainerSelectionChanged != null && SelectedContainer != null)
            {
                if (e.RemovedItems.Count > 0)
                {
                    (e.RemovedItems[0] as ContainerItem).IsSelected = false;
                }
                ContainerSelectionChanged.Invoke(this, new ContainerSelectedEventArgs { SelectedContainer = SelectedContainer });
            }
            e.Handled = true;
        }
        private Point initialMousePosition;
        private void ParentGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var draggedItem = sender as ListBoxItem;
            // Skips rows whose content is WPF's disconnected-item placeholder, as these have no
            // real widget behind them.
            if (draggedItem.Content.ToString() != "{DisconnectedItem}")
            {
                object content = draggedItem.Content;
                Type type = content.GetType();
                // The Name property is read by reflection, so any content type with a Name works;
                // it is then matched against WidgetCollection keys.
                System.Reflection.PropertyInfo propertyInfo = type.GetProperty("Name");
                object propertyname = propertyInfo.GetValue(content, null);
                // FirstOrDefault returns null when no board holds this widget name, and then no
                // board is selected.
                var ownerDesigner = (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesignerCollection.FirstOrDefault(j => j.CurrentDashboardReport.WidgetCollection.Any(k => k.Key.Equals(propertyname)));
                SelectedDashboard = ownerDesigner != null ? ownerDesigner.CurrentDashboardReport : null;
                ControlsHolderListbox.SelectionMode = SelectionMode.Single;
                // The drag is armed only on a real press outside a text box's internal view while
                // a ContainerItem is selected; otherwise any armed drag is cleared.
                if ((e.OriginalSource.ToString() != "System.Windows.Controls.TextBoxView") && e.ButtonState == MouseButtonState.Pressed && ControlsHolderListbox.SelectedItem is ContainerItem)
                {
                    ContainerItem selectedItem = ControlsHolderListbox.SelectedItem as ContainerItem;
                    if (selectedItem != null)
                    {
                        if (selectedItem.IsInDisplayNameEditing)
                        {
                            selectedItem.IsInDisplayNameEditing = false;
                        }
                        // The drag stays unarmed if no board owns the name or the selected item's
                        // name is missing from that board.
                        if (SelectedDashboard != null && SelectedDashboard.WidgetCollection != null && SelectedDashboard.WidgetCollection.ContainsKey(selectedItem.Name))
                        {
                            _draggedData = SelectedDashboard.WidgetCollection[selectedItem.Name];
                            _draggedElement = ControlsHolderListbox;
                        }
                    }
                }
                else
                {
                    _draggedData = null;
                    _draggedElement = null;
                }
            }

        }

        private void ControlsHolderListbox_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (TouchmoveEnable)
            {
                return;
            }

            // The offset is measured from the point recorded in PreviewMouseLeftButtonDown.
            var currentPoint = e.GetPosition(sender as ListBox);

#pragma warning disable SW002 // The Math class and its functions should be used for arithmetic functions
            var yOffset = Math.Abs(currentPoint.Y - initialMousePosition.Y);
            var xOffset = Math.Abs(currentPoint.X - initialMousePosition.X);
#pragma warning restore SW002 // The Math class and its functions should be used for arithmetic functions

            if (yOffset > 3 || xOffset > 3)
            {
                // A mouse drag needs the left button held and the dashboard-designer tab active;
                // on other tabs the widget list is used only for selection.
                if (e.LeftButton == MouseButtonState.Pressed && ((System.Windows.Application.Current.MainWindow as MainWindow).DesignerTab.SelectedItem as CustomControls.DesignerTabItem).ContentType == CustomControls.DesignerTabItemType.DashboardDesigner)
                {
                    if (ControlsHolderListbox.SelectedItem != null && ControlsHolderListbox.SelectedItem is ContainerItem)
                    {
                        // Both checks stop a drag when the press was not armed, for example a
                        // press inside a text box or one that cleared the state.
                        if (_draggedData == null)
                        {
                            return;
                        }

                        if (_draggedElement == null)
                        {
                            return;
                        }
                        DataObject data = new DataObject();
                        data.SetData("DragSource", _draggedElement);
                        // The widget is looked up again by the current selection's name, so the
                        // dragged object matches the item selected now.
                        _draggedData = SelectedDashboard.WidgetCollection[(ControlsHolderListbox.SelectedItem as ContainerItem).Name];
                        data.SetData("DragData", _draggedData);
                        #region Event Logger

                        // The widget name is added to the logger's parameter dictionary right
                        // before LogEvent so that it is logged with this event.
                        DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Widget name", (ControlsHolderListbox.SelectedItem as ContainerItem).Name);
                        DashboardApplication.DesignerLogManager.EventLogger.LogEvent("A widget is dragged from the widgets container", DashboardApplication.DesignerLogManager.EventLogger.Module.MainWindow);
                        #endregion
                        // This blocks until the drop completes; the target receives the same two
                        // formats as the stylus path.
                        DragDrop.DoDragDrop((ListBox)_draggedElement, data, DragDropEffects.Copy);


                    }
                }
            }

        }

        private void ControlsHolderListbox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ListBox listbox = sender as ListBox;
            ControlsHolderListbox.SelectionMode = SelectionMode.Single;

            // Recorded on every press so that the move threshold is measured from here.
            initialMousePosition = e.GetPosition(listbox);
            if ((e.OriginalSource.ToString() != "System.Windows.Controls.TextBoxView") && e.ButtonState == MouseButtonState.Pressed)
            {
                if (listbox != null)
                {
                    if (listbox.SelectedItem != null && listbox.SelectedItem is ContainerItem && (listbox.SelectedItem as ContainerItem).IsInDisplayNameEditing)
                    {
                        ((ContainerItem)listbox.SelectedItem).IsInDisplayNameEditing = false;
                    }
                }


                // Clearing here means a drag happens only if a later mouse-down handler on the
                // item arms it again.
                _draggedData = null;
                _draggedElement = null;
            }
        }

        private void ControlsHolderListbox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The current item leaves rename mode, then the row under the pointer is selected so
            // the context menu acts on it.
            ControlsHolderListbox.SelectionMode = SelectionMode.Single;
            ListBoxItem item = ResizingAdorner.FindParent<ListBoxItem>(e.OriginalSource as DependencyObject);
            if (ControlsHolderListbox.SelectedItem != null)
            {
                (ControlsHolderListbox.SelectedItem as ContainerItem).IsInDisplayNameEditing = false;
            }

            if (item != null)
            {
                ControlsHolderListbox.SelectedItem = item.Content;
            }
        }
        private void ClickTimer_Tick(object sender, EventArgs e)
        {
            // The timer fires once per second click: it is stopped, the count is zeroed and the
            // selected item goes into rename mode.
            _clickTimer.Stop();
            _clickCount = 0;
            var selectedItem = ControlsHolderListbox.SelectedItem as ContainerItem;

            if (selectedItem != null)
            {
                selectedItem.IsInDisplayNameEditing = true;
            }
            // The drag state is cleared so that a pointer move during renaming does not start a
            // drag.
            _draggedData = null;
            _draggedElement = null;
        }
        private void MainGrid_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A release that followed a selection change is not counted, and the flag is reset for
            // the next release.
            if (!_isSelectionChanged)
            {
                _clickCount += 1;
            }
            _isSelectionChanged = false;
            // Only a count of exactly 2 starts the timer; later releases push the count past 2 and
            // do nothing until it is reset.
            if (_clickCount == 2)
            {
                if (ControlsHolderListbox.SelectedItem is ContainerItem)
                    _clickTimer.Start();
            }
        }

        private void ContainerItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Cancels a pending rename from the slow-click path and zeroes the count, so a double
            // click opens the item instead of renaming it.
            _clickTimer.Stop();
            _clickCount = 0;
            if (ContainerSelected != null)
            {
                SelectedContainer = ControlsHolderListbox.SelectedItem as ContainerItem;
                // The event carries the double-clicked row's content, while SelectedContainer is
                // taken from the list's selection.
                ContainerSelected.Invoke(null, new ContainerSelectedEventArgs { SelectedContainer = (sender as ListBoxItem).Content as ContainerItem });
            }
            e.Handled = true;
        }

        public void Dispose()
        {
            // The items are removed before the collection is released and handlers and bindings
            // are detached.
            Reset();
            this.DashboardItems = null;
            this.ControlsHolderListbox.SelectionChanged -= ControlsHolderListbox_SelectionChanged;
            this.ControlsHolderListbox.PreviewMouseLeftButtonDown -= ControlsHolderListbox_PreviewMouseLeftButtonDown;
            this.ControlsHolderListbox.PreviewMouseMove -= ControlsHolderListbox_PreviewMouseMove;
            this.ControlsHolderListbox.KeyDown -= ControlsHolderListbox_KeyDown;
            BindingOperations.ClearAllBindings(ControlsHolderListbox);
            BindingOperations.ClearAllBindings(this);
        }

        internal void Reset()
        {
            // Removes items from the back one at a time, so each removal raises its own Remove
            // notification instead of a single Reset.
            for (var i = DashboardItems.Count - 1; i >= 0; i--)
            {
                DashboardItems.RemoveAt(i);
            }
        }
    }
}
