/*
 * Runs a modal editor where the user picks a grid column's summary row, changes the summary type
 * of its entries and reorders those entries by drag and drop. The constructor builds a view model
 * from the grid and makes it the DataContext. The handlers share state through the view model's
 * SelectedSummaryRow and its SelectedSummaryRowInfo. Picking a column sets both of these. The
 * combo handler then rewrites that info's SummaryRowSchema, and the drag handlers move that info
 * within GridSummaryRowInfos. When the view model reports CloseWindow as true, the window closes
 * and the main window is made hit-testable and activated again.
 */
#pragma warning disable

namespace DashboardApplication.Views.GridCustomization
{
    using DashboardApplication.CustomControls;
    using DashboardApplication.DesignerLogManager;
    using DashboardApplication.Model.GridCustomization;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.ViewModel.GridCustomization;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Syncfusion.Dashboard.Base.Engine;
    using System.ComponentModel;
    using Syncfusion.Dashboard.Base.Serialization;
    using ListBoxItem = System.Windows.Controls.ListBoxItem;

    /// <summary>
    /// Interaction logic for GridSummaryRowEditor.xaml
    /// </summary>
    public partial class GridSummaryRowEditor : DDModalWindow
    {
        /// <summary>
        /// Backing field for ViewModel, assigned once in the constructor.
        /// </summary>
        private GridSummaryRowEditorViewModel _viewmModel;
        /// <summary>
        /// Info model captured when a drag starts. It is cleared on button release and after any
        /// drop, and ListBoxItem_Drop reorders only while it is set, so a drop with no matching
        /// drag start changes nothing.
        /// </summary>
        private Object _draggedElement;

        public GridSummaryRowEditor(DashboardEjGrid EjGrid)
        {
            InitializeComponent();
            // The same instance serves as DataContext and ViewModel, so XAML bindings and these
            // handlers read and write one shared state.
            this.DataContext = this.ViewModel = new GridSummaryRowEditorViewModel(EjGrid);
            // The subscription lets the view model ask the window to close by raising CloseWindow.
            this.ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            // Focus is cleared on Loaded, once the visual tree exists, so no control starts the
            // dialog with keyboard focus.
            this.Loaded += new RoutedEventHandler(GridSummaryRowEditor_Loaded);
        }

        void GridSummaryRowEditor_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.ClearFocus();
        }

        /// <summary>
        /// Gets or sets Grid Summary Row Editor View Model
        /// </summary>
        public GridSummaryRowEditorViewModel ViewModel
        {
            get
            {
                return _viewmModel;
            }
            set
            {
                _viewmModel = value;
            }
        }

        /// <summary>
        /// handles the view model property Changed event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Property Changed Event arguments</param>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property changes are ignored, and a CloseWindow notification with the flag
            // false also does nothing.
            if (e.PropertyName.Equals("CloseWindow") && ViewModel != null && ViewModel.CloseWindow)
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    // The summary row count is added as a parameter before the closing event is
                    // logged.
                    EventLogger.ParameterDictionary.Add("Grid Summary Rows count", this.ViewModel.GridSummaryRows.Count.ToString());
                    EventLogger.LogEvent("The Summary Row Editor window is closing now", EventLogger.Module.GridSummaryRowEditor);
                }
                // After closing, the main window is made hit-testable again and activated only if
                // it is not already active.
                Close();
                (Application.Current.MainWindow as MainWindow).IsHitTestVisible = true;
                if (!(Application.Current.MainWindow as MainWindow).IsActive)
                {
                    (Application.Current.MainWindow as MainWindow).Activate();
                }
            }
        }

        /// <summary>
        /// Handles the selection change of summary list box
        /// </summary>
        /// <param name="sender">Summary Row List Box</param>
        /// <param name="e">Selection Change Event Arguments</param>
        private void SummaryRowInfoListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                if (this.ViewModel != null && ViewModel.SelectedSummaryRow != null && ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo != null)
                {
                    EventLogger.ParameterDictionary.Add("Selected Summary Row Info Display Name", this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.DisplayName);
                    EventLogger.ParameterDictionary.Add("Selected Summary Row Info Unique Name", this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.UniqueColumnName);
                    EventLogger.ParameterDictionary.Add("Selected Summary Row Info Summary Type", this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SelectedSummaryType);
                }
                EventLogger.LogEvent("Summary Row Info List box selection changed", EventLogger.Module.GridSummaryRowEditor, EventLogger.LogLevel.Debug);
            }
            // Marks the currently selected info as being edited before the removed and added items
            // are adjusted.
            if (this.ViewModel != null && ViewModel.SelectedSummaryRow != null && ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo != null)
            {
                ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.IsEdit = true;
            }

            // The first removed item leaves edit mode and the first added item enters it, so the
            // edit state follows the list selection.
            if (e.RemovedItems != null && e.RemovedItems.Count > 0 && e.RemovedItems[0] is GridSummaryRowEditorModel)
            {
                (e.RemovedItems[0] as GridSummaryRowEditorModel).IsEdit = false;
            }

            if (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is GridSummaryRowEditorModel)
            {
                (e.AddedItems[0] as GridSummaryRowEditorModel).IsEdit = true;
            }
        }

        /// <summary>
        /// handles the combo box selection change
        /// </summary>
        /// <param name="sender">summary row display combo box</param>
        /// <param name="e">selection changed list</param>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Without a selected row, info and schema there is nothing to rewrite, so the handler
            // returns silently.
            if (this.ViewModel != null && ViewModel.SelectedSummaryRow != null && ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo != null && ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema != null)
            {
                ComboBox comboBox = sender as ComboBox;

                // Requiring both removed and added items means the combo's first value assignment,
                // which removes nothing, leaves the schema alone. Only a change from one value to
                // another rewrites it.
                if (e.RemovedItems != null && e.RemovedItems.Count > 0 && e.AddedItems != null && e.AddedItems.Count > 0)
                {
                    // SelectedValue is matched against the shown labels. A label with no case
                    // changes no schema but is still logged below.
                    switch (comboBox.SelectedValue as string)
                    {
                        // The "Auto" case takes its values from the column's own schema. It clears
                        // grouped-data selection, keeps IsExpression only when the column is an
                        // expression, and sets the type to Sum. The key comes from the column, and
                        // the display name comes from the column's SummaryType unless the user
                        // edited it. For example, a column whose SummaryType is Avg gets the
                        // display name "Avg" while the schema type is Sum.
                        case "Auto":
                            ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.IsSelectFromGroupedData = false;
                            if (!ViewModel.SelectedSummaryRow.ColumnSchema.IsExpression)
                            {
                                ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.IsExpression = false;
                            }
                            ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.SummaryType = Syncfusion.Dashboard.Base.Engine.SummaryType.Sum;
                            if (!ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.IsDisplayNameEdited)
                            {
                                ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.DisplayName = ViewModel.SelectedSummaryRow.ColumnSchema.SummaryType.ToString();
                            }
                            ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.Key = ViewModel.SelectedSummaryRow.ColumnSchema.Key;
                            break;
                        // Each remaining label maps to a SummaryType value. For example, "Minimum"
                        // maps to Min and "Distinct Count" maps to CountDistinct. The row's
                        // UniqueColumnName becomes the key, and grouped-data selection is turned
                        // on.
                        case "Sum":
                            UpdateSummaryRowSchema(Syncfusion.Dashboard.Base.Engine.SummaryType.Sum, ViewModel.SelectedSummaryRow.UniqueColumnName, true);
                            break;
                        case "Count":
                            UpdateSummaryRowSchema(Syncfusion.Dashboard.Base.Engine.SummaryType.Count, ViewModel.SelectedSummaryRow.UniqueColumnName, true);
                            break;
                        case "Minimum":
                            UpdateSummaryRowSchema(Syncfusion.Dashboard.Base.Engine.SummaryType.Min, ViewModel.SelectedSummaryRow.UniqueColumnName, true);
                            break;
                        case "Maximum":
                            UpdateSummaryRowSchema(Syncfusion.Dashboard.Base.Engine.SummaryType.Max, ViewModel.SelectedSummaryRow.UniqueColumnName, true);
                            break;
                        case "Average":
                            UpdateSummaryRowSchema(Syncfusion.Dashboard.Base.Engine.SummaryType.Avg, ViewModel.SelectedSummaryRow.UniqueColumnName, true);
                            break;
                        case "Distinct Count":
                            UpdateSummaryRowSchema(Syncfusion.Dashboard.Base.Engine.SummaryType.CountDistinct, ViewModel.SelectedSummaryRow.UniqueColumnName, true);
                            break;
                        case "Custom":
                            UpdateSummaryRowSchema(Syncfusion.Dashboard.Base.Engine.SummaryType.Custom, ViewModel.SelectedSummaryRow.UniqueColumnName, true);
                            break;
                    }

                    // Logging runs after the switch, so it records the schema values as rewritten.
                    if (EventLogger.EventLog.IsDebugEnabled)
                    {
                        if (this.ViewModel != null && ViewModel.SelectedSummaryRow != null && ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo != null)
                        {
                            EventLogger.ParameterDictionary.Add("SchemaInfo Caption", this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.Caption);
                            EventLogger.ParameterDictionary.Add("SchemaInfo Unique Column Name", this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.UniqueColumnName);
                            EventLogger.ParameterDictionary.Add("SchemaInfo Summary Type", this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.SummaryType.ToString());
                            EventLogger.ParameterDictionary.Add("SchemaInfo Summary IsSelectedFromGroupedData", this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.IsSelectFromGroupedData.ToString());
                        }
                        EventLogger.LogEvent("Summary Type selection changed", EventLogger.Module.GridSummaryRowEditor, EventLogger.LogLevel.Debug);
                    }
                }
            }

        }

        /// <summary>
        /// modifies the SummaryRowSchema of the SelectedSummaryRow
        /// </summary>
        /// <param name="summaryType">Type of SummaryRow</param>
        /// <param name="UniqueColumnName">Unique name of the column</param>
        /// <param name="isSelectFromGroupedData">if summary data has to be calculated from groupeddata</param>
        private void UpdateSummaryRowSchema(SummaryType summaryType, string UniqueColumnName, bool isSelectFromGroupedData)
        {
            // The type is written first because the display name and the expression below are both
            // derived from it.
            ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.SummaryType = summaryType;
            if (!ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.IsDisplayNameEdited)
            {
                // An auto display name is the enum name, so choosing "Average" shows "Avg". A name
                // the user has edited is kept.
                ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.DisplayName = summaryType.ToString();
            }
            // The key must be set before the expression is rebuilt below, because the rebuild
            // reads it back from the schema.
            this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.Key = UniqueColumnName;
            ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.IsSelectFromGroupedData = isSelectFromGroupedData;
            // Only aggregated expressions get a regenerated formatted expression. Custom keeps
            // whatever expression it already has.
            if (this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.IsExpression && this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.IsAggregation && summaryType != SummaryType.Custom)
            {
                ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.Expression.FormattedExpression = this.ViewModel.GetFormattedExpressionForAggregatedExpression(summaryType, ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo.SummaryRowSchema.Key);
            }
        }

        /// <summary>
        /// Handles the selection changed of combo box in the summary row editor
        /// </summary>
        /// <param name="sender">comobo box</param>
        /// <param name="e">selection changed event args</param>
        private void SummaryRowCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The sender is cast to ListBox. Any other sender makes the handler do nothing.
            ListBox listBox = sender as ListBox;
            if (listBox != null)
            {
                // This is null when nothing is selected or the item is not a ColumnDisplayName,
                // which leads to the else branch.
                ColumnDisplayName summaryRow = listBox.SelectedItem as ColumnDisplayName;

                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    if (summaryRow != null)
                    {
                        EventLogger.ParameterDictionary.Add("Selected Summary Row Name", summaryRow.DisplayName);
                        EventLogger.ParameterDictionary.Add("Selected Summary Row Unique Name", summaryRow.UniqueColumnName);
                    }
                    EventLogger.LogEvent("Summary row combo box selection changed", EventLogger.Module.GridSummaryRowEditor, EventLogger.LogLevel.Debug);
                }
                // A matching row becomes selected, and its first info becomes the selected info;
                // that info is null when the row has no infos.
                if (summaryRow != null && this.ViewModel.GridSummaryRows.Any(i => i.UniqueColumnName == summaryRow.UniqueColumnName))
                {
                    this.ViewModel.SelectedSummaryRow = this.ViewModel.GridSummaryRows.FirstOrDefault(i => i.UniqueColumnName == summaryRow.UniqueColumnName);
                    this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo = this.ViewModel.GridSummaryRows.FirstOrDefault(i => i.UniqueColumnName == summaryRow.UniqueColumnName).GridSummaryRowInfos.FirstOrDefault();
                }
                else
                {
                    // Clearing the selection makes the combo and drag handlers skip their work
                    // through their null guards.
                    this.ViewModel.SelectedSummaryRow = null;
                }


            }
        }


        /// <summary>
        /// Handles drag of the dragbutton
        /// </summary>
        /// <param name="sender">Drag button</param>
        /// <param name="e">Mouse button event args</param>
        private void DragButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A drag starts only on a left press while an info is selected. DoDragDrop does not
            // return until the drag operation finishes.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (this.ViewModel.SelectedSummaryRow != null && this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo != null)
                {
                    // The info is stored so the item drop handler can tell which entry is moving.
                    _draggedElement = this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo;   // <== Store dragged object for futher processing.
                    DragDrop.DoDragDrop(this, this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo, DragDropEffects.Move);
                }
            }
            else if (e.LeftButton == MouseButtonState.Released)
            {
                // A release with no drag resets the captured element.
                _draggedElement = null;   // <== If button is released then no dragging exists
            }
        }


        /// <summary>
        /// Handles the dropping of dragged item from the list box to its container
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Drag event args</param>
        private void SummaryRowInfoListBox_Drop(object sender, DragEventArgs e)
        {
            // A drop on the list box outside any item is marked handled and discards the dragged
            // element, so the order is unchanged.
            e.Handled = true;
            _draggedElement = null;
        }


        /// <summary>
        /// Rearranges the items in List Box on Drop
        /// </summary>
        /// <param name="sender">ListBoxItem</param>
        /// <param name="e">Drag Event Args</param>
        private void ListBoxItem_Drop(object sender, DragEventArgs e)
        {
            // Marking the event handled keeps the list box Drop handler from also running for this
            // drop.
            e.Handled = true;
            if (_draggedElement != null && _draggedElement is GridSummaryRowEditorModel)
            {
                // Despite its name, this is the drop target: the model bound to the item under the
                // pointer.
                GridSummaryRowEditorModel draggedItem = (sender as ListBoxItem).DataContext as GridSummaryRowEditorModel;

                // Both positions are taken from the current list before it is changed.
                int sourceIndex = this.ViewModel.SelectedSummaryRow.GridSummaryRowInfos.IndexOf(_draggedElement as GridSummaryRowEditorModel);
                int targetIndex = this.ViewModel.SelectedSummaryRow.GridSummaryRowInfos.IndexOf(draggedItem);

                // Moving down inserts after the target first, then removes the original. The
                // source lies before the insert point, so its index is unaffected. For example,
                // dragging A from 0 onto C at 2 in [A,B,C,D] inserts at 3 to give [A,B,C,A,D], and
                // removing index 0 leaves [B,C,A,D].
                if (sourceIndex < targetIndex)
                {
                    this.ViewModel.SelectedSummaryRow.GridSummaryRowInfos.Insert(targetIndex + 1, _draggedElement as GridSummaryRowEditorModel);
                    this.ViewModel.SelectedSummaryRow.GridSummaryRowInfos.RemoveAt(sourceIndex);
                    // The moved entry is reselected by UniqueColumnName, taking the first match.
                    this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo = this.ViewModel.SelectedSummaryRow.GridSummaryRowInfos.FirstOrDefault(i => i.UniqueColumnName == (_draggedElement as GridSummaryRowEditorModel).UniqueColumnName);
                }
                else
                {
                    // Moving up, or onto itself, inserts at the target, which shifts the original
                    // down by one, so index sourceIndex+1 is removed. For example, dragging D from
                    // 3 onto B at 1 in [A,B,C,D] gives [A,D,B,C,D], and removing index 4 leaves
                    // [A,D,B,C]. Dropping B on itself gives [A,B,B,C], and removing index 2 leaves
                    // [A,B,C].
                    int removeIndex = sourceIndex + 1;
                    // The insert grows the list by one, so the check uses the pre-insert count
                    // plus one as the bound for removeIndex.
                    if ((this.ViewModel.SelectedSummaryRow.GridSummaryRowInfos.Count + 1) > removeIndex)
                    {
                        this.ViewModel.SelectedSummaryRow.GridSummaryRowInfos.Insert(targetIndex, _draggedElement as GridSummaryRowEditorModel);
                        this.ViewModel.SelectedSummaryRow.GridSummaryRowInfos.RemoveAt(removeIndex);
                        this.ViewModel.SelectedSummaryRow.SelectedSummaryRowInfo = this.ViewModel.SelectedSummaryRow.GridSummaryRowInfos.FirstOrDefault(i => i.UniqueColumnName == (_draggedElement as GridSummaryRowEditorModel).UniqueColumnName);
                    }
                }
            }
            // The captured element is cleared after every item drop, whether or not a move
            // happened.
            _draggedElement = null;
        }
    }
}
#pragma warning restore
