/*
 * A combo box that draws each item as a check box and keeps the checked items' text in
 * SelectedItems. Toggling a check box builds a new list and passes it to CheckItems. CheckItems
 * sets IsCheckAll and SelectedIndexes, stores the list and raises SelectionChanged. Storing
 * SelectedItems rewrites the text. Setting IsCheckAll to true, or replacing ItemsSource while it
 * is true, checks every item. Items are matched by their ToString text, so items with equal text
 * share one checked state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace DashboardApplication.Views.UserControls
{
    /// <summary>
    /// A combo box whose items are check boxes: the checked items are its selected items (a
    /// change of them raises SelectionChanged), and its text lists them.
    /// </summary>
    public class MultipleSelectionComboBox : ComboBox
    {
        /// <summary>
        /// The change callback runs only when a different list is stored, which is why
        /// Item_CheckChanged always hands over a copy.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(List<string>), typeof(MultipleSelectionComboBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (obj, args) => ((MultipleSelectionComboBox)obj).UpdateText()));

        public static readonly DependencyProperty SelectedIndexesProperty = DependencyProperty.Register("SelectedIndexes", typeof(List<int>), typeof(MultipleSelectionComboBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Only a true value acts: CheckAll checks every item, while false or null leaves the
        /// checks as they are.
        /// </summary>
        public static readonly DependencyProperty IsCheckAllProperty = DependencyProperty.Register("IsCheckAll", typeof(bool?), typeof(MultipleSelectionComboBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (obj, args) => ((MultipleSelectionComboBox)obj).CheckAll()));

        public static readonly DependencyProperty IsIncludeItemsProperty = DependencyProperty.Register("IsIncludeItems", typeof(bool), typeof(MultipleSelectionComboBox),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private bool showLoadingIndicator;

        public MultipleSelectionComboBox()
        {
            // Editable shows the joined text in the box, and read-only stops the user typing over
            // it.
            this.IsEditable = true;
            this.IsReadOnly = true;
            this.SelectedItems = new List<string>();
            // The check box's content binds to the item itself, and its handlers run for each
            // check box the template creates.
            var checkBox = new FrameworkElementFactory(typeof(CheckBox));
            checkBox.SetBinding(ContentControl.ContentProperty, new Binding());
            checkBox.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(this.Item_Loaded));
            checkBox.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(this.Item_CheckChanged));
            checkBox.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(this.Item_CheckChanged));
            this.ItemTemplate = new DataTemplate { VisualTree = checkBox };
        }

        /// <summary>The items that are checked.</summary>
        public List<string> SelectedItems
        {
            get { return (List<string>)this.GetValue(SelectedItemsProperty); }
            set { this.SetValue(SelectedItemsProperty, value); }
        }

        /// <summary>The positions of the checked items in the item list.</summary>
        public List<int> SelectedIndexes
        {
            get { return (List<int>)this.GetValue(SelectedIndexesProperty); }
            set { this.SetValue(SelectedIndexesProperty, value); }
        }

        /// <summary>Whether every item is checked (true), none (false) or some (null); checks every item when set to true.</summary>
        public bool? IsCheckAll
        {
            get { return (bool?)this.GetValue(IsCheckAllProperty); }
            set { this.SetValue(IsCheckAllProperty, value); }
        }

        /// <summary>Whether the item check boxes have a third, undetermined state.</summary>
        public bool IsThreeStateEnabled { get; set; }

        /// <summary>Whether the checked items are the ones a filter keeps, rather than drops.</summary>
        public bool IsIncludeItems
        {
            get { return (bool)this.GetValue(IsIncludeItemsProperty); }
            set { this.SetValue(IsIncludeItemsProperty, value); }
        }

        /// <summary>The list cannot be used while its items load.</summary>
        public bool ShowLoadingIndicator
        {
            get
            {
                return this.showLoadingIndicator;
            }

            set
            {
                this.showLoadingIndicator = value;
                // Disabling the control blocks both opening the list and toggling items while
                // loading.
                this.IsEnabled = !value;
            }
        }

        /// <summary>New items are all checked while IsCheckAll is true.</summary>
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            // This runs after the base call so that the check-all works on the new items.
            this.CheckAll();
        }

        private void Item_Loaded(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            checkBox.IsThreeState = this.IsThreeStateEnabled;
            // Setting true on an unchecked box raises Checked, so Item_CheckChanged runs: the item
            // moves to the end of SelectedItems and SelectionChanged is raised again.
            checkBox.IsChecked = this.SelectedItems != null && this.SelectedItems.Contains(ItemText(checkBox.DataContext));
        }

        private void Item_CheckChanged(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            string item = ItemText(checkBox.DataContext);
            // A fresh list, rather than the stored one changed in place, is what fires the
            // SelectedItems change callback.
            var selectedItems = this.SelectedItems == null ? new List<string>() : new List<string>(this.SelectedItems);
            // Removing before adding keeps each text once, and a re-checked item goes to the end;
            // an undetermined (null) box counts as unchecked.
            selectedItems.Remove(item);
            if (checkBox.IsChecked == true)
            {
                selectedItems.Add(item);
            }

            this.CheckItems(selectedItems);
        }

        private void CheckAll()
        {
            if (this.IsCheckAll == true && this.ItemsSource != null)
            {
                this.CheckItems(this.ItemsSource.Cast<object>().Select(ItemText).ToList());
            }
        }

        /// <summary>Checks the given items: the selected items, their positions and whether all, some or none are checked follow.</summary>
        private void CheckItems(List<string> selectedItems)
        {
            if (this.ItemsSource != null)
            {
                var items = this.ItemsSource.Cast<object>().Select(ItemText).ToList();
                // With items A, B and C: A and C checked gives null, none gives false, all three
                // give true. An empty item list also gives true. A change to true re-enters
                // through CheckAll with every item, then stops, because the second true is no
                // change.
                this.SetCurrentValue(IsCheckAllProperty, items.All(selectedItems.Contains) ? true : selectedItems.Count == 0 ? false : (bool?)null);
                // A text missing from the items gives -1, and a repeated text gives its first
                // position.
                this.SelectedIndexes = selectedItems.Select(item => items.IndexOf(item)).ToList();
            }

            // Without an ItemsSource the list is still stored and the event raised, but IsCheckAll
            // and SelectedIndexes keep their old values.
            this.SelectedItems = selectedItems;
            // The event reports no removed items and the whole selection as added.
            this.RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, new List<string>(), selectedItems));
        }

        private void UpdateText()
        {
            if (this.SelectedItems != null && this.SelectedItems.Count > 0)
            {
                this.Text = string.Join(", ", this.SelectedItems);
            }
        }

        private static string ItemText(object item)
        {
            // A null item counts as an empty string, so it matches a selected empty text.
            return item == null ? string.Empty : item.ToString();
        }
    }
}
