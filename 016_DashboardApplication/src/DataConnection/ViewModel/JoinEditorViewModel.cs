/*
 * Backs a dialog where the user builds join relations between tables chosen on a data design
 * canvas. Each JoinEditorModel row in the collection is one relation and holds its own list of
 * JoinEditorConditions. OldTableRelation rebuilds the rows from the data engine's stored
 * TableRelations, and NewTableRelation and NewJoinCondition build fresh ones. The selection
 * handlers keep table choices and column lists consistent across rows. UpdateRelation writes the
 * rows back into DataEngine.TableRelations and sets MergeRelations or UpdateRelations;
 * CloseCommandExecuted then reads those flags to either place the new table on the canvas or undo
 * its selection. Distinct values for the value picker come from a server query, or, for file and
 * cloud sources, from reading the source directly. DataDesignViewModel must be set before any
 * method that reads it runs.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Model;
using DashboardApplication.ViewModel;
using Kent.Boogaart.KBCsv;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
using Syncfusion.Dashboard.Linq;
using Syncfusion.XlsIO;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;

using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#pragma warning disable 1591


namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Class for join editor conditions
    /// </summary>
    public class JoinEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// The join editor mode
        /// </summary>
        private ObservableCollection<JoinEditorModel> joinEditorModel;

        /// <summary>
        /// The data design view model
        /// </summary>
        private DataDesignViewModel _dataDesignViewModel;

        /// <summary>
        /// Variable to check close window
        /// </summary>
        private bool _closeWindow = false;

        /// <summary>
        /// Variable to check update relations
        /// </summary>
        private bool updateRelations = false;

        /// <summary>
        ///Variable to check merge relations
        /// </summary>
        private bool mergeRelations = false;

        /// <summary>
        /// The join editor types
        /// </summary>
        private JoinEditorType _joinEditorTypes;

        /// <summary>
        /// The join editor button content
        /// </summary>
        private string _joinEditorButtonContent;

        /// <summary>
        /// Variable which marks an edit in progress
        /// </summary>
        public bool IsEdit = false;

        /// <summary>
        /// An enum for join editor type
        /// </summary>
        public enum JoinEditorType
        {
            /// <summary>
            /// Update
            /// </summary>
            Update,

            /// <summary>
            /// Merge
            /// </summary>
            Merge
        }

        /// <summary>
        /// Gets or sets the join editor mode.
        /// </summary>
        /// <value>
        /// The join editor model collection.
        /// </value>
        public ObservableCollection<JoinEditorModel> JoinEditorModel
        {
            get
            {
                return joinEditorModel;
            }

            set
            {
                joinEditorModel = value;
                // Replacing the whole collection is announced under this property's name, so views
                // re-read the collection itself; adding or removing rows relies on the
                // ObservableCollection's own change events instead.
                OnPropertyChanged("JoinEditorModel");
            }
        }

        /// <summary>
        /// Gets or sets the data design view model.
        /// </summary>
        /// <value>
        /// The data design view model.
        /// </value>
        public DataDesignViewModel DataDesignViewModel
        {
            get
            {
                return _dataDesignViewModel;
            }

            set
            {
                _dataDesignViewModel = value;
                // Nearly every method below reads tables, the data engine and the connection type
                // through this reference, so it has to be assigned before the dialog starts
                // raising commands.
                OnPropertyChanged("DataDesignViewModel");
            }
        }

        /// <summary>
        /// Close window
        /// </summary>
        public bool CloseWindow
        {
            get
            {
                return _closeWindow;
            }

            set
            {
                // UpdateRelation and the cancel path of CloseCommandExecuted set this to true to
                // ask for the dialog to close; this class only raises the change notification and
                // never closes a window itself.
                _closeWindow = value;
                OnPropertyChanged("CloseWindow");
            }
        }

        /// <summary>
        /// Gets or Sets Merge Relations
        /// </summary>
        public bool MergeRelations
        {
            get
            {
                return mergeRelations;
            }

            set
            {
                // No change notification is raised here. UpdateRelation sets the flag in merge
                // mode, and CloseCommandExecuted reads it and resets it after placing the table.
                mergeRelations = value;
            }
        }

        /// <summary>
        /// Gets or Sets Update Relations
        /// </summary>
        public bool UpdateRelations
        {
            get
            {
                return updateRelations;
            }

            set
            {
                // UpdateRelation sets this flag in update mode, and nothing in this class resets
                // it. While it is true, the non-merge close path leaves the table selection as it
                // is.
                updateRelations = value;
            }
        }

        /// <summary>
        /// Gets or sets the join editor types
        /// </summary>
        /// <value>
        /// The join editor types
        /// </value>
        public JoinEditorType JoinEditorTypes
        {
            get
            {
                return _joinEditorTypes;
            }

            set
            {
                // UpdateRelation decides between merge and update by comparing
                // JoinEditorButtonContent with the enum name, not by reading this value.
                _joinEditorTypes = value;
                OnPropertyChanged("JoinEditorTypes");
            }
        }

        /// <summary>
        /// Gets or sets join editor button content
        /// </summary>
        /// <value>
        /// Join editor button content
        /// </value>
        public string JoinEditorButtonContent
        {
            get
            {
                return _joinEditorButtonContent;
            }

            set
            {
                // The button text also decides behaviour: "Merge" selects the merge branch in
                // UpdateRelation, and "Update" stops CloseCommandExecuted from deselecting the
                // table when the dialog closes.
                _joinEditorButtonContent = value;
                OnPropertyChanged("JoinEditorButtonContent");
            }
        }

        /// <summary>
        /// Gets or sets SelectFormComboBox.
        /// </summary>
        /// <value>
        /// Whether the value was selected from the combo box.
        /// </value>
        public bool SelectFormComboBox { get; set; }

        /// <summary>
        /// Gets or sets IsPaging.
        /// </summary>
        /// <value>
        /// Whether the values are filtered by search text.
        /// </value>
        public bool IsPaging { get; set; }

        /// <summary>
        /// Gets or sets the close command.
        /// </summary>
        /// <value>
        /// The close command.
        /// </value>
        public ICommand CloseCommand { get; set; }

        /// <summary>
        /// Gets or sets the update command.
        /// </summary>
        /// <value>
        /// The update command.
        /// </value>
        public ICommand UpdateCommand { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="JoinEditorViewModel" /> class.
        /// </summary>
        public JoinEditorViewModel()
        {
            // Starting with an empty collection lets the handlers and NewJoinCondition iterate
            // over it and count it before any relation is loaded.
            JoinEditorModel = new ObservableCollection<JoinEditorModel>();
            // The Update button runs UpdateRelation, which stores the relations and then asks the
            // dialog to close; closing runs CloseCommandExecuted.
            UpdateCommand = new RelayCommand(UpdateRelation);
            CloseCommand = new RelayCommand(CloseCommandExecuted);
        }

        /// <summary>
        /// Close Command Executed
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void CloseCommandExecuted(object parameter)
        {
            DataDesignViewModel dataDesignViewModelModel = DataDesignViewModel;
            // Merge branch: UpdateRelation has just stored the relations in merge mode, so the
            // joined tables become part of the design.
            if (MergeRelations)
            {
                // Copies into SchemaInfoCollectionDetails each selected table that is not already
                // listed there, matched by UniqueColumnName.
                AddTableRelation(dataDesignViewModelModel);

                // UpdateRelation sets AddTable to true, so the canvas view for the new table is
                // built only after a confirmed merge.
                if (dataDesignViewModelModel.AddTable)
                {
                    dataDesignViewModelModel.GenerateCreateTableQuery();
                    TableSchemaView tableSchemaView = new TableSchemaView();
                    tableSchemaView.InitialFilterList = dataDesignViewModelModel.InitialFilterList;
                    // A weak event subscription means the view's TableSchemaRemoved event does not
                    // keep the data design view model alive through the view.
                    WeakEventManager<TableSchemaView, EventArgs>.AddHandler(tableSchemaView, "TableSchemaRemoved", dataDesignViewModelModel.TableSchemaView_TableSchemaRemoved);
                    tableSchemaView.SelectedTable = dataDesignViewModelModel.ClonedSchema;
                    // When the table arrived by drag and drop, the view is placed at the drop
                    // point, measured against the canvas that was the drag source.
                    if (dataDesignViewModelModel.DragEventArgs != null && (dataDesignViewModelModel.DragEventArgs as DragEventArgs).Source != null)
                    {
                        Point position = (dataDesignViewModelModel.DragEventArgs as DragEventArgs).GetPosition((dataDesignViewModelModel.DragEventArgs as DragEventArgs).Source as ScrollableCanvas);
                        Canvas.SetTop(tableSchemaView, position.Y);
                        Canvas.SetLeft(tableSchemaView, position.X);
                    }
                    else
                    {
                        Canvas.SetTop(tableSchemaView, 5.5);
                        // Without a drop point, views are placed 200 units apart along the top at
                        // a height of 5.5. For example, with 3 existing views the left edge is
                        // 600, but on a canvas 500 wide 600 exceeds 500, so it falls back to 1.
                        Canvas.SetLeft(tableSchemaView, (dataDesignViewModelModel.TableSchemaViews.Count * 200) > ((((Application.Current.MainWindow as MainWindow).DesignerTab.SelectedContent) as DataDesignView).TableCanvas.ActualWidth) ? 1 : dataDesignViewModelModel.TableSchemaViews.Count * 200);
                    }

                    if (!dataDesignViewModelModel.TableSchemaViews.Contains(tableSchemaView))
                    {
                        dataDesignViewModelModel.TableSchemaViews.Add(tableSchemaView);
                        // Detaching before attaching keeps SchemaInfoEdited from being handled
                        // twice for the same view.
                        tableSchemaView.SchemaInfoEdited -= dataDesignViewModelModel.TableSchemaView_SchemaInfoEdited;
                        tableSchemaView.SchemaInfoEdited += dataDesignViewModelModel.TableSchemaView_SchemaInfoEdited;
                    }
                }

                DataDesignViewModel.JoinEditorOpen = true;
                (Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = false;
                // Clearing the flag stops a later close from adding the table and its view a
                // second time.
                MergeRelations = false;
            }
            else
            {
                // This is the cancel path, taken when the dialog closes without an update and is
                // not in "Update" mode. The table being added is dropped from SelectedTables, it
                // and its columns are deselected, and renamed captions go back to the column
                // names, so a column "cust_id" captioned "Customer" reads "cust_id" again.
                if (!UpdateRelations && JoinEditorButtonContent != "Update")
                {
                    dataDesignViewModelModel.SelectedTables.Remove(dataDesignViewModelModel.Data as SchemaInfo);
                    (dataDesignViewModelModel.Data as SchemaInfo).SchemaInfoCollection.ForEach(i => { i.IsSelected = false; });
                    (dataDesignViewModelModel.Data as SchemaInfo).IsSelected = false;
                    (dataDesignViewModelModel.Data as SchemaInfo).SchemaInfoCollection.FindAll(i => { return i.ColumnName != i.Caption; })
                        .ForEach(j => { j.Caption = j.ColumnName; });

                    // Clearing AddTable keeps a later merge close from building a canvas view for
                    // the cancelled table.
                    dataDesignViewModelModel.AddTable = false;
                    CloseWindow = true;
                }

                // JoinEditorOpen ends up true on every path through this method and through
                // UpdateRelation.
                DataDesignViewModel.JoinEditorOpen = true;
            }
        }

        /// <summary>
        /// Update Relation
        /// </summary>
        /// <param name="obj">The object.</param>
        private void UpdateRelation(object obj)
        {
            DataDesignViewModel dataDesignViewModelModel = DataDesignViewModel;
            // An existing list is cleared in place rather than replaced, so anything else holding
            // the same list sees the rebuilt relations.
            if (dataDesignViewModelModel.DataEngine.TableRelations == null)
            {
                dataDesignViewModelModel.DataEngine.TableRelations = new List<TableRelation>();
            }
            else
            {
                dataDesignViewModelModel.DataEngine.TableRelations.Clear();
            }

            // One TableRelation is produced per row, in row order. The order matters because
            // OldTableRelation treats the first relation's left table as the start of the join
            // chain.
            foreach (JoinEditorModel item in JoinEditorModel)
            {
                TableRelation relation = new TableRelation();
                // A row without a left table stores a null name. The right table is read without a
                // check, so every row needs one.
                relation.LeftTableUniqueColumnName = item.SelectedLeftTable != null ? item.SelectedLeftTable.UniqueColumnName : null;
                relation.RightTableUniqueColumnName = item.SelectedRightTable.UniqueColumnName;
                // Only indexes 0 and 1 map to join names; any other index keeps whatever
                // JoinRelation the row already had.
                switch (item.JoinRelationIndex)
                {
                    case 0:
                        item.JoinRelation = "Inner Join";
                        break;
                    case 1:
                        item.JoinRelation = "Left Outer Join";
                        break;
                }

                relation.JoinRelation = item.JoinRelation;
                // Each condition is copied field by field, so every condition must have both a
                // left and a right column selected.
                foreach (JoinEditorConditions conditions in item.JoinEditorCondition)
                {
                    RelationshipCondtion condition = new RelationshipCondtion();
                    condition.LeftUniqueColumnName = conditions.SelectedLeftColumn.UniqueColumnName;
                    condition.RightUniqueColumnName = conditions.SelectedRightColumn.UniqueColumnName;
                    condition.IsValueChecked = conditions.IsValueChecked;
                    condition.SelectedRightColumnValue = conditions.SelectedRightColumnValue;
                    condition.Condition = conditions.Condition;
                    condition.ConditionRelationShip = conditions.ConditionRelationShip;
                    relation.RelationshipConditions.Add(condition);
                }

                dataDesignViewModelModel.DataEngine.TableRelations.Add(relation);

                if (relation != null)
                {
                    // The logger's parameter dictionary receives an entry per relation. Its key is
                    // the left name, the join type and the right name separated by two spaces, for
                    // example "Orders  Inner Join  Customers", and its value is the relation
                    // serialized as JSON.
                    EventLogger.ParameterDictionary.Add(relation.LeftTableUniqueColumnName + "  " + relation.JoinRelation + "  " + relation.RightTableUniqueColumnName, JsonConvert.SerializeObject(relation));
                }
            }

            // Restores the selection on the table being added. Unless the selected tree node is an
            // active table, the table and all of its columns are marked selected; otherwise only
            // the selected column inside it is marked.
            if (dataDesignViewModelModel.SelectedSchemaInfo != null && dataDesignViewModelModel.Data != null)
            {
                if (dataDesignViewModelModel.SelectedSchemaInfo.TreeNodeType != NodeType.ActiveTable)
                {
                    (dataDesignViewModelModel.Data as SchemaInfo).SchemaInfoCollection.ForEach(i => { i.IsSelected = true; });
                    (dataDesignViewModelModel.Data as SchemaInfo).IsSelected = true;
                }
                else
                {
                    (dataDesignViewModelModel.Data as SchemaInfo).SchemaInfoCollection.ForEach(i => { if (i == dataDesignViewModelModel.SelectedSchemaInfo) { i.IsSelected = true; } });
                }
            }

            // CloseCommandExecuted checks AddTable in its merge branch before creating the canvas
            // view.
            dataDesignViewModelModel.AddTable = true;
            DataDesignViewModel.JoinEditorOpen = true;
            // The mode is chosen from the button text: "Merge" sets MergeRelations, and any other
            // text sets UpdateRelations. Each choice logs its own event.
            if (JoinEditorButtonContent == JoinEditorType.Merge.ToString())
            {
                MergeRelations = true;
                EventLogger.LogEvent("Join Editor conditions merged", EventLogger.Module.JoinEditor);
            }
            else
            {
                UpdateRelations = true;
                EventLogger.LogEvent("Join Editor conditions Updated", EventLogger.Module.JoinEditor);
            }

            // Closing happens last, after the relations and flags are in place, so the close
            // handler sees the final state.
            CloseWindow = true;
        }

        /// <summary>
        /// Add Table Relation
        /// </summary>
        /// <param name="dataDesignViewModel">The data design view model.</param>
        private static void AddTableRelation(DataDesignViewModel dataDesignViewModel)
        {
            // Example: with SelectedTables A, B and C, and details already holding A, only B and C
            // are appended. A table that is already present is never added twice.
            foreach (SchemaInfo item in dataDesignViewModel.SelectedTables)
            {
                if (dataDesignViewModel.SchemaInfoCollectionDetails.All(schemaItem => schemaItem.UniqueColumnName != item.UniqueColumnName))
                {
                    dataDesignViewModel.SchemaInfoCollectionDetails.Add(item);
                }
            }
        }

        /// <summary>
        /// New Table Relation
        /// </summary>
        /// <param name="selectedTable">The selected table.</param>
        /// <returns>join editor model</returns>
        public JoinEditorModel NewTableRelation(SchemaInfo selectedTable)
        {
            // Builds a row that joins selectedTable, as the right table, to some other selected
            // table on the left. The row is returned without being added to JoinEditorModel.
            JoinEditorModel tableRelation = new JoinEditorModel();
            tableRelation.LeftTableVisibility = Visibility.Collapsed;
            tableRelation.LeftTableCollection.Clear();
            tableRelation.RightTableCollection.Clear();
            foreach (SchemaInfo item in DataDesignViewModel.SelectedTables)
            {
                // The row gets its own clones of the selected tables in both lists, instead of the
                // instances held by the data design view model.
                tableRelation.LeftTableCollection.Add(item.Clone() as SchemaInfo);
                tableRelation.RightTableCollection.Add(item.Clone() as SchemaInfo);
            }

            tableRelation.JoinRelation = "Inner Join";
            // The right side is the given table and the left side is the first other selected
            // table. With SelectedTables [Orders, Customers] and Customers given, the row is
            // Orders → Customers; with only one selected table the left stays null.
            tableRelation.SelectedRightTable = tableRelation.RightTableCollection.FirstOrDefault(i => i.UniqueColumnName == selectedTable.UniqueColumnName);
            tableRelation.SelectedLeftTable = tableRelation.LeftTableCollection.FirstOrDefault(i => i.UniqueColumnName != selectedTable.UniqueColumnName);
            // NewJoinCondition sees the given table as the right table, so the first condition
            // prefers a right column from it.
            tableRelation.JoinEditorCondition.Add(NewJoinCondition(tableRelation.SelectedRightTable));
            // Hiding Remove on the first condition keeps every row with at least one condition.
            tableRelation.JoinEditorCondition[0].RemoveButtonVisibility = System.Windows.Visibility.Collapsed;
            return tableRelation;
        }

        /// <summary>
        /// OldTables the relation.
        /// </summary>
        /// <returns>table collection</returns>
        public ObservableCollection<JoinEditorModel> OldTableRelation()
        {
            // tableCollection grows as relations are read: the first relation's left table, then
            // each relation's right table. Each row's column lists therefore only offer tables
            // joined so far. For relations A→B and B→C, the first row sees [A, B] and the second
            // sees [A, B, C].
            List<string> tableCollection = new List<string>();
            ObservableCollection<JoinEditorModel> joinEditorModel = new ObservableCollection<JoinEditorModel>();
            foreach (TableRelation relation in DataDesignViewModel.DataEngine.TableRelations)
            {
                if (tableCollection.Count == 0)
                {
                    tableCollection.Add(relation.LeftTableUniqueColumnName);
                }

                tableCollection.Add(relation.RightTableUniqueColumnName);

                JoinEditorModel joinEditorItem = new JoinEditorModel();
                joinEditorItem.LeftTableVisibility = System.Windows.Visibility.Collapsed;
                joinEditorItem.LeftTableCollection.Clear();
                joinEditorItem.RightTableCollection.Clear();
                // The stored name is turned back into the combo index. Names other than the two
                // join types leave the index at its default.
                joinEditorItem.JoinRelation = relation.JoinRelation;
                if (relation.JoinRelation == "Inner Join")
                {
                    joinEditorItem.JoinRelationIndex = 0;
                }
                else if (relation.JoinRelation == "Left Outer Join")
                {
                    joinEditorItem.JoinRelationIndex = 1;
                }

                // Unlike NewTableRelation, these lists hold the SchemaInfo instances from
                // SelectedTables themselves, not clones.
                foreach (SchemaInfo item in DataDesignViewModel.SelectedTables)
                {
                    joinEditorItem.LeftTableCollection.Add(item);
                    if (item.UniqueColumnName == relation.LeftTableUniqueColumnName)
                    {
                        joinEditorItem.SelectedLeftTable = item;
                    }

                    joinEditorItem.RightTableCollection.Add(item);
                    if (item.UniqueColumnName == relation.RightTableUniqueColumnName)
                    {
                        joinEditorItem.SelectedRightTable = item;
                    }
                }

                joinEditorItem.LeftTableVisibility = System.Windows.Visibility.Collapsed;
                foreach (RelationshipCondtion item in relation.RelationshipConditions)
                {
                    JoinEditorConditions joinEditor = new JoinEditorConditions();

                    joinEditor.LeftTableColumnCollection.Clear();
                    joinEditor.RightTableColumnCollection.Clear();
                    // The left column list holds every column of the tables joined so far. Saved
                    // left and right columns are found in it by unique name; a name that is not
                    // found leaves that selection unset.
                    foreach (SchemaInfo table in DataDesignViewModel.SelectedTables)
                    {
                        if (tableCollection.Any(i => i == table.UniqueColumnName))
                        {
                            foreach (SchemaInfo schemaView in table.SchemaInfoCollection)
                            {
                                joinEditor.LeftTableColumnCollection.Add(schemaView);

                                if (schemaView.UniqueColumnName == item.LeftUniqueColumnName)
                                {
                                    joinEditor.SelectedLeftColumn = schemaView;
                                }

                                if (schemaView.UniqueColumnName == item.RightUniqueColumnName)
                                {
                                    joinEditor.SelectedRightColumn = schemaView;
                                }
                            }
                        }
                    }

                    // The right-side choices are the columns whose type matches the restored right
                    // column.
                    joinEditor.RightTableColumnCollection = GetRightTableCollection(joinEditor.SelectedRightColumn, tableCollection);
                    joinEditor.IsValueChecked = item.IsValueChecked;
                    // The value box is shown only for conditions saved with a fixed value.
                    joinEditor.IsValueVisibility = item.IsValueChecked ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    joinEditor.SelectedRightColumnValue = item.SelectedRightColumnValue;
                    // Every condition first shows its AND/OR chooser and hides its Add button;
                    // after the loop, the last condition is switched the other way.
                    joinEditor.AddConditionButtonVisibility = System.Windows.Visibility.Collapsed;
                    joinEditor.ConditionVisibility = System.Windows.Visibility.Visible;
                    joinEditor.Condition = item.Condition;
                    joinEditor.ConditionRelationShip = item.ConditionRelationShip;
                    joinEditorItem.JoinEditorCondition.Add(joinEditor);
                }

                // The first and last conditions are indexed directly, so each stored relation
                // needs at least one condition.
                joinEditorItem.JoinEditorCondition[0].RemoveButtonVisibility = System.Windows.Visibility.Collapsed;

                // Example: with 3 conditions, condition 0 hides Remove, and condition 2 shows Add
                // and hides its AND/OR chooser, because a relationship connector only sits between
                // two conditions.
                joinEditorItem.JoinEditorCondition[relation.RelationshipConditions.Count - 1].AddConditionButtonVisibility = System.Windows.Visibility.Visible;
                joinEditorItem.JoinEditorCondition[relation.RelationshipConditions.Count - 1].ConditionVisibility = System.Windows.Visibility.Collapsed;

                joinEditorModel.Add(joinEditorItem);
            }

            return joinEditorModel;
        }

        /// <summary>
        /// New Join Condition
        /// </summary>
        /// <param name="selectedRightTable">The selected right table.</param>
        /// <returns>
        /// The join editor conditions
        /// </returns>
        public JoinEditorConditions NewJoinCondition(SchemaInfo selectedRightTable)
        {
            // Builds a condition for the row whose right table is selectedRightTable. The value
            // box and relationship chooser start hidden.
            JoinEditorConditions joinConditions = new JoinEditorConditions();
            joinConditions.IsValueChecked = false;
            joinConditions.IsValueVisibility = System.Windows.Visibility.Collapsed;
            joinConditions.ConditionVisibility = System.Windows.Visibility.Collapsed;
            joinConditions.LeftTableColumnCollection.Clear();
            joinConditions.RightTableColumnCollection.Clear();
            List<string> tableCollection = new List<string>();
            // With rows present, names are taken from the first row's left table, then from each
            // right table up to and including the row with this right table. For rows A→B, B→C and
            // C→D with C given, the result is [A, B, C].
            if (JoinEditorModel != null && JoinEditorModel.Count > 0)
            {
                for (int k = 0; k < JoinEditorModel.Count; k++)
                {
                    if (k == 0)
                    {
                        tableCollection.Add(JoinEditorModel[k].SelectedLeftTable.UniqueColumnName);
                    }

                    tableCollection.Add(JoinEditorModel[k].SelectedRightTable.UniqueColumnName);
                    if (JoinEditorModel[k].SelectedRightTable.UniqueColumnName == selectedRightTable.UniqueColumnName)
                    {
                        break;
                    }
                }
            }
            else
            {
                // With no rows yet, as when NewTableRelation builds the first row, every selected
                // table is offered.
                DataDesignViewModel.SelectedTables.ForEach(k => tableCollection.Add(k.UniqueColumnName));
            }

            // Adds the right table when the loop never reached it, for example for a row that is
            // not yet in the collection.
            if (!tableCollection.Contains(selectedRightTable.UniqueColumnName))
            {
                tableCollection.Add(selectedRightTable.UniqueColumnName);
            }

            // Left choices are clones of all columns of the included tables, kept in
            // SelectedTables order.
            DataDesignViewModel.SelectedTables.ForEach(i =>
            {
                if (tableCollection.Any(table => table == i.UniqueColumnName))
                {
                    foreach (SchemaInfo schemaView in i.SchemaInfoCollection)
                    {
                        joinConditions.LeftTableColumnCollection.Add(schemaView.Clone() as SchemaInfo);
                    }
                }
            });

            // The first offered column becomes the default left column, so at least one included
            // table must have a column.
            joinConditions.SelectedLeftColumn = joinConditions.LeftTableColumnCollection[0];
            // Right choices are limited to columns whose type matches the left column's type.
            joinConditions.RightTableColumnCollection = GetRightTableCollection(joinConditions.SelectedLeftColumn, tableCollection);
            // A compatible column from the row's right table is preferred. Failing that, the first
            // compatible column is used, and with no compatible column the selection is null.
            joinConditions.SelectedRightColumn = joinConditions.RightTableColumnCollection.FirstOrDefault(i => i.Parent.UniqueColumnName == selectedRightTable.UniqueColumnName);
            if (joinConditions.SelectedRightColumn == null)
            {
                joinConditions.SelectedRightColumn = joinConditions.RightTableColumnCollection.Count > 0 ? joinConditions.RightTableColumnCollection[0] : null;
            }

            // New conditions start as equality joined with AND.
            joinConditions.Condition = "=";
            joinConditions.ConditionRelationShip = "AND";
            return joinConditions;
        }

        /// <summary>
        /// Checkboxes the click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments</param>
        public void CheckboxClickEvent(object sender, ExecutedRoutedEventArgs e)
        {
            // The routed command handlers below take the row or condition from e.Parameter and do
            // nothing when it is missing or of another type.
            JoinEditorConditions joinEditorConditions = e.Parameter as JoinEditorConditions;
            if (joinEditorConditions != null)
            {
                CheckBoxClick(joinEditorConditions);
            }
        }

        /// <summary>
        /// Buttons click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments</param>
        public void ButtonClickEvent(object sender, ExecutedRoutedEventArgs e)
        {
            JoinEditorConditions joinEditorConditions = e.Parameter as JoinEditorConditions;
            if (joinEditorConditions != null)
            {
                // Appends a new condition after the clicked one.
                ButtonClick(joinEditorConditions);
            }
        }

        /// <summary>
        /// Buttons the remove click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments</param>
        public void RemoveConditionButtonClickEvent(object sender, ExecutedRoutedEventArgs e)
        {
            JoinEditorConditions joinEditorConditions = e.Parameter as JoinEditorConditions;
            if (joinEditorConditions != null)
            {
                // Removes the clicked condition and moves the Add button to whatever condition is
                // now last.
                RemoveConditionButtonClick(joinEditorConditions);
            }
        }

        /// <summary>
        /// Left table selection changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments</param>
        public void LeftTableSelectionChangedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            JoinEditorModel joinEditorModel = e.Parameter as JoinEditorModel;
            if (joinEditorModel != null)
            {
                // Swaps table choices between rows when needed, then rebuilds every column list.
                LeftTableSelectionChanged(joinEditorModel);
            }
        }

        /// <summary>
        /// Right table selection changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments</param>
        public void RightTableSelectionChangedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            JoinEditorModel joinEditorModel = e.Parameter as JoinEditorModel;
            if (joinEditorModel != null)
            {
                RightTableSelectionChanged(joinEditorModel);
            }
        }

        /// <summary>
        /// Left column selection changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments</param>
        public void LeftColumnSelectionChangedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            JoinEditorConditions joinEditorConditions = e.Parameter as JoinEditorConditions;
            if (joinEditorConditions != null)
            {
                LeftColumnSelectionChanged(joinEditorConditions);
            }
        }

        /// <summary>
        /// Right column selection changed
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments</param>
        public void RightColumnSelectionChangedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            JoinEditorConditions joinEditorConditions = e.Parameter as JoinEditorConditions;
            if (joinEditorConditions != null)
            {
                RightColumnSelectionChanged(joinEditorConditions);
            }
        }

        /// <summary>
        /// Joins the editor condition selection changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments</param>
        public void JoinEditorConditionsSelectionChangedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            JoinEditorModel joinEditorModel = e.Parameter as JoinEditorModel;
            if (joinEditorModel != null)
            {
                // Unlike UpdateRelation, an unknown index falls back to "Inner Join" here instead
                // of keeping the old name.
                switch (joinEditorModel.JoinRelationIndex)
                {
                    case 0:
                        joinEditorModel.JoinRelation = "Inner Join";
                        break;
                    case 1:
                        joinEditorModel.JoinRelation = "Left Outer Join";
                        break;
                    default:
                        joinEditorModel.JoinRelation = "Inner Join";
                        break;
                }
            }
        }

        /// <summary>
        /// Check Box Click
        /// </summary>
        /// <param name="joinEditorConditions">The join editor conditions.</param>
        public void CheckBoxClick(JoinEditorConditions joinEditorConditions)
        {
            // The owning row is found by reference. Ticking shows the fixed-value box and
            // unticking hides it; either way any chosen value is cleared.
            JoinEditorModel.ForEach(i =>
            {
                if (i.JoinEditorCondition.Any(j => j == joinEditorConditions))
                {
                    if (joinEditorConditions.IsValueChecked)
                    {
                        i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].IsValueVisibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].IsValueVisibility = System.Windows.Visibility.Collapsed;
                    }

                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].SelectedRightColumnValue = string.Empty;
                }
            });
        }

        /// <summary>
        /// Buttons the click.
        /// </summary>
        /// <param name="joinEditorConditions">The join editor conditions.</param>
        public void ButtonClick(JoinEditorConditions joinEditorConditions)
        {
            // Appending is only offered on the last condition. The clicked condition gains an
            // AND/OR chooser and loses its Add button, and a new condition is built for the row's
            // right table.
            JoinEditorModel.ForEach(i =>
            {
                if (i.JoinEditorCondition.Any(j => j == joinEditorConditions))
                {
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].AddConditionButtonVisibility = System.Windows.Visibility.Collapsed;
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].ConditionVisibility = System.Windows.Visibility.Visible;
                    i.JoinEditorCondition.Add(NewJoinCondition(i.SelectedRightTable));
                }
            });
        }

        /// <summary>
        /// Removes the condition.
        /// </summary>
        /// <param name="joinEditorConditions">The join editor conditions.</param>
        public void RemoveConditionButtonClick(JoinEditorConditions joinEditorConditions)
        {
            // After removal, the new last condition gets the Add button back and hides its
            // chooser. Its relationship resets to the localized AND resource, since no condition
            // follows it any more. If the list becomes empty, nothing else changes.
            JoinEditorModel.ForEach(i =>
            {
                if (i.JoinEditorCondition.Any(j => j == joinEditorConditions))
                {
                    i.JoinEditorCondition.Remove(joinEditorConditions);
                    if (i.JoinEditorCondition.Count > 0)
                    {
                        i.JoinEditorCondition[i.JoinEditorCondition.Count - 1].AddConditionButtonVisibility = System.Windows.Visibility.Visible;
                        i.JoinEditorCondition[i.JoinEditorCondition.Count - 1].ConditionVisibility = System.Windows.Visibility.Collapsed;
                        i.JoinEditorCondition[i.JoinEditorCondition.Count - 1].ConditionRelationShip = ResourceWrapper.InitialFilterAnd;
                    }
                }
            });
        }

        /// <summary>
        /// Gets the left table selection changed.
        /// </summary>
        /// <param name="joinEditorModel">The join editor model.</param>
        public void LeftTableSelectionChanged(JoinEditorModel joinEditorModel)
        {
            // IsEdit is true while a row's table is being reassigned, so a call that arrives
            // during that assignment skips the swap and only refreshes the column lists.
            if (!IsEdit)
            {
                JoinEditorModel.ForEach(i =>
                {
                    IsEdit = true;
                    // A row whose right table equals the newly chosen left table gets the previous
                    // left table instead. Example: when row A→B changes its left to B, its right B
                    // matches, so the row becomes B→A.
                    if (i.SelectedRightTable != null && (i.SelectedRightTable.UniqueColumnName == joinEditorModel.SelectedLeftTable.UniqueColumnName))
                    {
                        i.SelectedRightTable = i.RightTableCollection.FirstOrDefault(k => k.UniqueColumnName == joinEditorModel.SelectedLeftOldTable.UniqueColumnName);
                    }

                    IsEdit = false;
                });
            }

            // Column lists are rebuilt after every change, whether or not any swap happened.
            UpdateColumnCollections();
        }

        /// <summary>
        /// Gets the right table selection changed.
        /// </summary>
        /// <param name="joinEditorModel">The join editor model.</param>
        public void RightTableSelectionChanged(JoinEditorModel joinEditorModel)
        {
            // Uses the same IsEdit guard as the left-table handler.
            if (!IsEdit)
            {
                JoinEditorModel.ForEach(i =>
                {
                    IsEdit = true;
                    // A row whose left table equals the new right table takes the old right table
                    // as its left. Otherwise, any other row with the same right table takes the
                    // old right table. Example: for rows A→B and B→C, changing row 2's right to B
                    // makes row 1 A→C and row 2 C→B.
                    if (i.SelectedLeftTable != null && (i.SelectedLeftTable.UniqueColumnName == joinEditorModel.SelectedRightTable.UniqueColumnName))
                    {
                        i.SelectedLeftTable = i.LeftTableCollection.FirstOrDefault(k => k.UniqueColumnName == joinEditorModel.SelectedRightOldTable.UniqueColumnName);
                    }
                    else
                    {
                        // This branch reads each row's SelectedRightTable without a null check.
                        if (i != joinEditorModel && i.SelectedRightTable.UniqueColumnName == joinEditorModel.SelectedRightTable.UniqueColumnName)
                        {
                            i.SelectedRightTable = i.RightTableCollection.FirstOrDefault(k => k.UniqueColumnName == joinEditorModel.SelectedRightOldTable.UniqueColumnName);
                        }
                    }

                    IsEdit = false;
                });
            }

            // Refreshing afterwards makes every condition's column lists match the new chain of
            // tables.
            UpdateColumnCollections();
        }

        /// <summary>
        /// Gets the left column selection changed.
        /// </summary>
        /// <param name="joinEditorConditions">The join editor conditions.</param>
        public void LeftColumnSelectionChanged(JoinEditorConditions joinEditorConditions)
        {
            // tableCollection grows row by row, so by the time the owning row is reached it holds
            // the tables joined up to that row.
            List<string> tableCollection = new List<string>();
            JoinEditorModel.ForEach(i =>
            {
                if (tableCollection.Count == 0)
                {
                    tableCollection.Add(i.SelectedLeftTable.UniqueColumnName);
                }

                tableCollection.Add(i.SelectedRightTable.UniqueColumnName);

                // The right side is reset only when the new left column's type differs from the
                // currently selected right column's type. The single & evaluates both operands for
                // every row.
                bool checker = joinEditorConditions.SelectedLeftColumn != null && joinEditorConditions.SelectedRightColumn != null && DataDesignViewModel.GetColumnType(joinEditorConditions.SelectedLeftColumn.DefaultDataType) != DataDesignViewModel.GetColumnType(joinEditorConditions.SelectedRightColumn.DefaultDataType);
                if (i.JoinEditorCondition.Any(j => j == joinEditorConditions) & checker)
                {
                    // Example: changing the left column from a number to a text column while the
                    // right column is a number replaces the right list with text columns and
                    // selects the first, or null if there is none. The fixed value is also
                    // cleared.
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].RightTableColumnCollection = GetRightTableCollection(joinEditorConditions.SelectedLeftColumn, tableCollection);
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].SelectedRightColumn = i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].RightTableColumnCollection.Count > 0 ? i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].RightTableColumnCollection[0] : null;
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].IsValueChecked = false;
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].IsValueVisibility = System.Windows.Visibility.Collapsed;
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].SelectedRightColumnValue = string.Empty;
                }
            });
        }

        /// <summary>
        /// Gets the right column selection changed.
        /// </summary>
        /// <param name="joinEditorConditions">The join editor conditions.</param>
        public void RightColumnSelectionChanged(JoinEditorConditions joinEditorConditions)
        {
            // A new right column invalidates any fixed value chosen for the old one, so the value
            // box is unticked, hidden and emptied.
            JoinEditorModel.ForEach(i =>
            {
                if (i.JoinEditorCondition.Any(j => j == joinEditorConditions))
                {
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].IsValueChecked = false;
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].IsValueVisibility = System.Windows.Visibility.Collapsed;
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].SelectedRightColumnValue = string.Empty;
                }
            });
        }

        /// <summary>
        /// Gets the right table collection.
        /// </summary>
        /// <param name="selectedInfo">The selected information.</param>
        /// <param name="tableCollection">The table collection.</param>
        /// <returns>Right table collection</returns>
        public ObservableCollection<SchemaInfo> GetRightTableCollection(SchemaInfo selectedInfo, List<string> tableCollection)
        {
            // Returns, from the tables named in tableCollection, the columns whose type matches
            // selectedInfo's type. These are the SelectedTables instances, not clones, and the
            // list includes the matching column's own table. A null selectedInfo gives an empty
            // collection.
            ObservableCollection<SchemaInfo> rightColumns = new ObservableCollection<SchemaInfo>();
            if (selectedInfo != null)
            {
                foreach (SchemaInfo table in DataDesignViewModel.SelectedTables)
                {
                    if (tableCollection.Any(i => i == table.UniqueColumnName))
                    {
                        foreach (SchemaInfo schemaView in table.SchemaInfoCollection)
                        {
                            if (DataDesignViewModel.GetColumnType(schemaView.DefaultDataType) == DataDesignViewModel.GetColumnType(selectedInfo.DefaultDataType))
                            {
                                rightColumns.Add(schemaView);
                            }
                        }
                    }
                }
            }

            return rightColumns;
        }

        /// <summary>
        /// Update Column Collections OnJoinrelationChange
        /// </summary>
        private void UpdateColumnCollections()
        {
            // Rebuilds the left and right lists of every condition in every row using the
            // cumulative table chain, and keeps each previous selection when a column with the
            // same unique name is still offered.
            List<string> tableCollection = new List<string>();
            foreach (JoinEditorModel i in JoinEditorModel)
            {
                if (tableCollection.Count == 0)
                {
                    tableCollection.Add(i.SelectedLeftTable.UniqueColumnName);
                }

                tableCollection.Add(i.SelectedRightTable.UniqueColumnName);

                foreach (JoinEditorConditions condition in i.JoinEditorCondition)
                {
                    SchemaInfo leftSchema = condition.SelectedLeftColumn;
                    SchemaInfo rightSchema = condition.SelectedRightColumn;
                    // The old selections are saved before clearing, because the lists are refilled
                    // with fresh clones and the selections are matched back by name.
                    condition.LeftTableColumnCollection.Clear();
                    condition.RightTableColumnCollection.Clear();

                    foreach (SchemaInfo table in DataDesignViewModel.SelectedTables)
                    {
                        if (tableCollection.Any(name => name == table.UniqueColumnName))
                        {
                            foreach (SchemaInfo schemaView in table.SchemaInfoCollection)
                            {
                                condition.LeftTableColumnCollection.Add(schemaView.Clone() as SchemaInfo);
                            }
                        }
                    }

                    leftSchema = condition.LeftTableColumnCollection.FirstOrDefault(k => k.UniqueColumnName == leftSchema.UniqueColumnName);
                    // When the old left column is gone, for example because its table left the
                    // chain, the first offered column is used.
                    condition.SelectedLeftColumn = leftSchema != null ? leftSchema : condition.LeftTableColumnCollection[0];
                    condition.RightTableColumnCollection = GetRightTableCollection(condition.SelectedLeftColumn, tableCollection);
                    rightSchema = condition.RightTableColumnCollection.FirstOrDefault(k => k.UniqueColumnName == rightSchema.UniqueColumnName);
                    // The same fallback applies on the right side, picking the first column whose
                    // type matches the new left column.
                    condition.SelectedRightColumn = rightSchema != null ? rightSchema : condition.RightTableColumnCollection[0];
                }
            }
        }

        /// <summary>
        /// Buttons the right value click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        public void RightValueClickEvent(object sender, ExecutedRoutedEventArgs e)
        {
            JoinEditorConditions joinEditorConditions = e.Parameter as JoinEditorConditions;
            if (joinEditorConditions != null)
            {
                RightValueClick(joinEditorConditions);
            }
        }

        /// <summary>
        /// Rights the value click.
        /// </summary>
        /// <param name="joinEditorConditions">The join editor conditions.</param>
        public void RightValueClick(JoinEditorConditions joinEditorConditions)
        {
            // Loads the values with an empty search text, then hides the loading indicator on the
            // owning condition. IsPaging is left as it is, and only a search sets it.
            GetSelectedRightValueList(joinEditorConditions, string.Empty);
            JoinEditorModel.ForEach(i =>
            {
                if (i.JoinEditorCondition.Any(j => j == joinEditorConditions))
                {
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].LoadingIndicatorVisibility = System.Windows.Visibility.Collapsed;
                }
            });
        }

        /// <summary>
        /// Buttons the search text changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        public void SearchTextChangedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            TextBox textBox = e.OriginalSource as TextBox;
            JoinEditorConditions joinEditorConditions = e.Parameter as JoinEditorConditions;
            if (textBox != null && !string.IsNullOrEmpty(textBox.Text))
            {
                // Picking a value from the list also changes the text.
                // RightValueSelectionChangeEvent sets SelectFormComboBox first, so that change
                // does not start a search.
                if (!SelectFormComboBox)
                {
                    string searchText = textBox.Text;

                    if (joinEditorConditions != null)
                    {
                        IsPaging = true;
                        // A typed search switches on paging, so the query is filtered by the text
                        // before the list is reloaded.
                        GetSelectedRightValueList(joinEditorConditions, searchText);
                        joinEditorConditions.LoadingIndicatorVisibility = System.Windows.Visibility.Collapsed;
                    }

                    // Focus goes back to the text box so typing can continue after the list is
                    // refreshed.
                    textBox.Focus();
                }
            }

            // The flag is cleared on every call, so a list pick suppresses only the next text
            // change.
            SelectFormComboBox = false;
        }

        /// <summary>
        /// Forms the combo box selection change event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        public void RightValueSelectionChangeEvent(object sender, ExecutedRoutedEventArgs e)
        {
            // Marks the next text change as coming from a list pick rather than from typing.
            SelectFormComboBox = true;
        }

        /// <summary>
        /// Gets the selected right value list.
        /// </summary>
        /// <param name="joinEditorConditions">The join editor conditions.</param>
        /// <param name="searchText">The search text.</param>
        public void GetSelectedRightValueList(JoinEditorConditions joinEditorConditions, string searchText)
        {
            // For the row that owns the condition, shows the loading indicator and value box, then
            // queries values of the selected right column. The first column of the result fills
            // RightColumnValueList.
            DataTable tempDataTable = new DataTable();
            JoinEditorModel.ForEach(i =>
            {
                if (i.JoinEditorCondition.Any(j => j == joinEditorConditions))
                {
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].LoadingIndicatorVisibility = System.Windows.Visibility.Visible;
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].IsValueVisibility = System.Windows.Visibility.Visible;
                    // A clone is queried so the sort, field type and filter changes below never
                    // reach the selected column itself.
                    SchemaInfo selectedSchemaInfo = joinEditorConditions.SelectedRightColumn.Clone() as SchemaInfo;
                    selectedSchemaInfo.SortDirection = SortDirection.None;
                    selectedSchemaInfo.CustomColumnType = FieldType.Dimension;
                    // A changed data type is reverted on the clone so values are read with the
                    // column's original type.
                    if (selectedSchemaInfo.IsDataTypeChanged)
                    {
                        selectedSchemaInfo.IsDataTypeChanged = false;
                        selectedSchemaInfo.DataType = selectedSchemaInfo.DefaultDataType;
                        selectedSchemaInfo.CustomColumnType = FieldType.Dimension;
                    }

                    if (IsPaging)
                    {
                        // While paging, a Contains filter on the search text is attached to the
                        // clone.
                        FilterColumn filterColumn = new FilterColumn() { ColumnInfo = selectedSchemaInfo, DimensionFilterInfo = new Syncfusion.Dashboard.Base.Filter.DimensionFilter() };
                        filterColumn.DimensionFilterInfo.Conditions = TextFilterOption.Contains;
                        filterColumn.DimensionFilterInfo.Text.Clear();
                        filterColumn.DimensionFilterInfo.Text.Add(searchText);
                        selectedSchemaInfo.GridAllowFilterInfo = filterColumn;
                    }

                    List<SchemaInfo> schemaCollection = new List<SchemaInfo> { selectedSchemaInfo };

                    // PostgreSQL always uses ConnectionString; other sources use
                    // InternalConnectionString when it is set. The query asks for rows 1 to 1000
                    // only.
                    ServerDataProviderParameters parameters = new ServerDataProviderParameters()
                    {
                        ConnectionString = DataDesignViewModel.ConnectionType == ConnectionProviderType.PostgreSQL ? DataDesignViewModel.DataEngine.ConnectionString : DataDesignViewModel.DataEngine.InternalConnectionString == null ? DataDesignViewModel.DataEngine.ConnectionString : DataDesignViewModel.DataEngine.InternalConnectionString,
                        IsSelectQueryForServerModeFilterPopup = true,
                        IsQueryMode = DataDesignViewModel.DataEngine.IsQueryMode,
                        QueryText = DataDesignViewModel.DataEngine.QueryText,
                        TemporaryTableName = DataDesignViewModel.DataEngine.TemporaryTableName,
                        Connection = DataDesignViewModel.DataEngine.ConnectionOption,
                        DatabaseConnection = DataDesignViewModel.DataEngine.DatabaseConnection,
                        StartRowNumber = 1,
                        EndRowNumber = 1000
                    };

                    parameters.SchemaInfoCollection.AddRange(schemaCollection);
                    // First requires the column's parent table to be among the row's right tables,
                    // matched by unique name. For PostgreSQL that table's Key is replaced by its
                    // ExtractKey.
                    SchemaInfo filteredSchema = i.RightTableCollection.First(k => k.UniqueColumnName == selectedSchemaInfo.Parent.UniqueColumnName).Clone() as SchemaInfo;
                    filteredSchema.Key = DataDesignViewModel.ConnectionType == ConnectionProviderType.PostgreSQL ? filteredSchema.ExtractKey : filteredSchema.Key;

                    parameters.OriginalSchemaInfoCollection.Add(filteredSchema);

                    // When the engine has relations, any query parameters already in the new
                    // object are cleared; the engine's parameters are copied in either way.
                    if (DataDesignViewModel.DataEngine.TableRelations != null)
                    {
                        parameters.QueryParameters.Clear();
                    }

                    foreach (QueryParameters parameter in DataDesignViewModel.DataEngine.Parameters)
                    {
                        parameters.QueryParameters.Add(parameter);
                    }

                    parameters.DashboardParameters.Clear();
                    foreach (DashboardParameter item in DataDesignViewModel.DataEngine.DashboardParameters)
                    {
                        parameters.DashboardParameters.Add(item);
                    }

                    ServerDataProvider provider;
                    // ODBC sources get a provider built with the extra flag and the engine's user;
                    // other sources get the server's supported keywords instead.
                    if (DataDesignViewModel.DataEngine.ConnectionType != ConnectionProviderType.ODBC)
                    {
                        provider = new ServerDataProvider(DataDesignViewModel.DataEngine.ConnectionString, DataDesignViewModel.DataEngine.ConnectionType, DataDesignViewModel.DataEngine.OdbcDbmsServerType) { OdbcServerSupportedKeywords = DataDesignViewModel.DataEngine.OdbcServerSupportedKeywords };
                    }
                    else
                    {
                        provider = new ServerDataProvider(DataDesignViewModel.DataEngine.ConnectionString, DataDesignViewModel.DataEngine.ConnectionType, DataDesignViewModel.DataEngine.OdbcDbmsServerType, true, DataDesignViewModel.DataEngine.User);
                    }

                    // Because && binds tighter than ||, the server is queried when the parent
                    // table appears by name in the engine's original schema, or when the source is
                    // not CSV, JSON, Azure Table Storage or Salesforce. Only the remaining cases
                    // read the source directly.
                    if (DataDesignViewModel.DataEngine.OriginalSchemaInfoCollection.Any(k => k.ColumnName == selectedSchemaInfo.Parent.ColumnName) || DataDesignViewModel.ConnectionType != ConnectionProviderType.CSVFiles && DataDesignViewModel.ConnectionType != ConnectionProviderType.JSON && DataDesignViewModel.ConnectionType != ConnectionProviderType.AzureTableStorage && DataDesignViewModel.ConnectionType != ConnectionProviderType.SalesForceFiles)
                    {
                        tempDataTable = provider.GetTable(parameters);
                    }
                    else
                    {
                        tempDataTable = GetTableValueFromSource(selectedSchemaInfo);
                    }

                    // Rebuilds the list from the first result column, skipping DBNull and empty
                    // text and trimming each value, so " NY " is stored as "NY". Duplicates are
                    // not removed here.
                    i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].RightColumnValueList.Clear();
                    foreach (DataRow item in tempDataTable.AsEnumerable())
                    {
                        if (!(item[0] is DBNull) && !string.IsNullOrEmpty(item[0].ToString()))
                        {
                            i.JoinEditorCondition[i.JoinEditorCondition.IndexOf(joinEditorConditions)].RightColumnValueList.Add(item[0].ToString().Trim());
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Get values for JSON file.
        /// </summary>
        /// <param name="selectedSchemaInfo">Selected schema column.</param>
        /// <returns>Filtered Values.</returns>
        private DataTable GetJsonValue(SchemaInfo selectedSchemaInfo)
        {
            // Finds the JSON table whose name equals the parent table's ColumnName and returns the
            // distinct values of the column, since ToTable with true drops duplicate rows. If the
            // table or column is missing, an empty table is returned.
            if (DataDesignViewModel.JsonDataInfo != null && DataDesignViewModel.JsonDataInfo.ResultantJsonTables != null && selectedSchemaInfo.Parent != null)
            {
                DataTable resultantTable = DataDesignViewModel.JsonDataInfo.ResultantJsonTables.FirstOrDefault(table => table.TableName == selectedSchemaInfo.Parent.ColumnName);
                if (resultantTable != null && resultantTable.Columns.Contains(selectedSchemaInfo.ColumnName))
                {
                    string[] columns = new string[] { selectedSchemaInfo.ColumnName };
                    return resultantTable.DefaultView.ToTable(true, columns);
                }
            }

            return new DataTable();
        }

        /// <summary>
        /// Gets the table value from source.
        /// </summary>
        /// <param name="selectedSchemaInfo">The selected schema information.</param>
        /// <returns>Table of column values from the source</returns>
        public DataTable GetTableValueFromSource(SchemaInfo selectedSchemaInfo)
        {
            // Picks a reader by connection type. Source types other than CSV, JSON, Azure Table
            // Storage and Salesforce return an empty table.
            DataTable dataTable = new DataTable();
            if (DataDesignViewModel.ConnectionType == ConnectionProviderType.CSVFiles || DataDesignViewModel.ConnectionType == ConnectionProviderType.JSON)
            {
                string filetype = Path.GetExtension(DataDesignViewModel.ConnectionString);
                // The file extension of ConnectionString decides the reader. Only ".xer" and
                // ".XER" reach the XER parser; other extensions, in any case, use the loaded
                // workbook.
                if (filetype == ".json" || DataDesignViewModel.ConnectionType == ConnectionProviderType.JSON)
                {
                    dataTable = GetJsonValue(selectedSchemaInfo);
                }
                else if (filetype == ".xer" || filetype == ".XER")
                {
                    dataTable = GetXerValue(selectedSchemaInfo);
                }
                else
                {
                    dataTable = GetFileTypeValue(selectedSchemaInfo);
                }
            }
            else if (DataDesignViewModel.ConnectionType == ConnectionProviderType.AzureTableStorage)
            {
                dataTable = GetAzureTableStorageValue(selectedSchemaInfo);
            }
            else if (DataDesignViewModel.ConnectionType == ConnectionProviderType.SalesForceFiles)
            {
                dataTable = GetSalesforceValue(selectedSchemaInfo);
            }

            return dataTable;
        }

        /// <summary>
        /// Gets the xer value.
        /// </summary>
        /// <param name="selectedSchemaInfo">The selected schema information.</param>
        /// <returns>Table from XER Files</returns>
        public DataTable GetXerValue(SchemaInfo selectedSchemaInfo)
        {
            DataTable dataTable = new DataTable();
            string[] fullText = null;
            string[] splitWords = null;
            string tableName = null;
            List<string> rowLists = new List<string>();
            List<List<string>> tableColumnList = new List<List<string>>();
            Dictionary<string, List<List<string>>> resultantDictionary = new Dictionary<string, List<List<string>>>();
            // Reads the whole file at once, using the connection string with "Data Source="
            // removed as the path.
            fullText = File.ReadAllLines(DataDesignViewModel.ConnectionString.Replace("Data Source=", ""));
            for (int counter = 0; counter < fullText.Length; counter++)
            {
                char[] arr = new char[] { '\t' };
                // A line containing "%T" anywhere starts a table, and its second tab-separated
                // field is the table name.
                if (fullText[counter].Contains("%T"))
                {
                    tableName = fullText[counter].Split(arr)[1];
                }

                string currentTableName = tableName;
                // Consecutive "%R" lines are the rows of the current table. Each is stored without
                // its first field, and the inner loop moves counter forward past them.
                while (fullText[counter].Contains("%R"))
                {
                    rowLists.Clear();
                    splitWords = fullText[counter].Split(arr);
                    for (int j = 1; j < splitWords.Length; j++)
                    {
                        rowLists.Add(splitWords[j]);
                    }

                    counter++;
                    List<string> currentList = new List<string>(rowLists);
                    tableColumnList.Add(currentList);
                }

                // When a run of rows was collected, it is stored under the table name that was
                // current before the run.
                if (currentTableName != null && rowLists != null && tableColumnList.Count > 0)
                {
                    List<List<string>> columnValueList = new List<List<string>>();
                    columnValueList.AddRange(tableColumnList);
                    resultantDictionary.Add(currentTableName, columnValueList);
                    tableColumnList.Clear();
                    // Stepping back one line makes the for loop's increment return to the line
                    // that ended the run, so a "%T" line right after the rows is not skipped.
                    counter--;
                }
            }

            if (resultantDictionary.Count > 0)
            {
                // Only the table named like the column's parent is used.
                foreach (KeyValuePair<string, List<List<string>>> item in resultantDictionary)
                {
                    if (item.Key == selectedSchemaInfo.Parent.ColumnName)
                    {
                        // The column position is taken from the selected table that owns the
                        // column, so it is only right when that table's column order matches the
                        // field order of the XER rows; a missing column gives -1 and the row
                        // lookup below throws.
                        SchemaInfo parentTable = DataDesignViewModel.SelectedTables.FirstOrDefault(t => t.UniqueColumnName == selectedSchemaInfo.Parent.UniqueColumnName) ?? (DataDesignViewModel.Data as SchemaInfo);
                        int index = parentTable.SchemaInfoCollection.IndexOf(parentTable.SchemaInfoCollection.FirstOrDefault(i => i.ColumnName == selectedSchemaInfo.ColumnName));
                        // The result has a single column named after the selected column.
                        if (dataTable.Columns != null && !dataTable.Columns.Contains(selectedSchemaInfo.ColumnName))
                        {
                            dataTable.Columns.Add(selectedSchemaInfo.ColumnName);
                        }

                        for (int m = 0; m < item.Value.Count; m++)
                        {
                            // Single quotes are doubled, so "O'Neil" becomes "O''Neil"; null and
                            // empty fields are added unchanged.
                            string row = string.IsNullOrEmpty(Convert.ToString(item.Value[m][index])) ? item.Value[m][index] : (Convert.ToString(item.Value[m][index]).Replace("'", "''"));
                            dataTable.Rows.Add(row);
                        }
                    }
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Gets the type of the file.
        /// </summary>
        /// <param name="selectedSchemaInfo">The selected schema information.</param>
        /// <returns>Value for csv and excel files</returns>
        public DataTable GetFileTypeValue(SchemaInfo selectedSchemaInfo)
        {
            DataTable dataTable = new DataTable();
            // Only visible worksheets whose name equals the parent table's ColumnName are read.
            foreach (IWorksheet worksheet in DataDesignViewModel.Workbook.Worksheets.Cast<IWorksheet>().Where(sheet => sheet.Name == selectedSchemaInfo.Parent.ColumnName && sheet.Visibility == WorksheetVisibility.Visible))
            {
                // On sheets whose used range goes beyond column 100, formatting is left out of the
                // used range before the columns are scanned and LastRow is read.
                if (worksheet.UsedRange.LastColumn > 100)
                {
                    worksheet.UsedRangeIncludesFormatting = false;
                }

                int i = 0;
                foreach (IRange item in worksheet.Columns)
                {
                    // A column matches when its DisplayText equals the column name. The export
                    // starts at row 1 of that column, with 0-based i becoming 1-based i + 1, so i
                    // = 2 exports column 3. It treats the first row as names, computes formulas
                    // and detects types, and a later match overwrites an earlier one.
                    if (item.DisplayText == selectedSchemaInfo.ColumnName)
                    {
                        dataTable = worksheet.ExportDataTable(1, i + 1, worksheet.UsedRange.LastRow, 1, ExcelExportDataTableOptions.ColumnNames | ExcelExportDataTableOptions.ComputedFormulaValues | ExcelExportDataTableOptions.DetectColumnTypes);
                    }

                    i++;
                }
            }

            // When rows were exported, only the distinct values of the column are returned.
            DataTable returnDataTable = dataTable.Rows.Count > 0 ? dataTable.DefaultView.ToTable(true, new string[] { selectedSchemaInfo.ColumnName }) : dataTable;
            dataTable = returnDataTable;
            return returnDataTable;
        }

        /// <summary>
        /// Gets the azure table storage value.
        /// </summary>
        /// <param name="selectedSchemaInfo">The selected schema information.</param>
        /// <returns>Value for Azure Table Storage</returns>
        public DataTable GetAzureTableStorageValue(SchemaInfo selectedSchemaInfo)
        {
            DataTable dataTable = new DataTable();
            // The connection string holds the storage account settings, and the table is the one
            // named like the column's parent.
            CloudStorageAccount storageAccount = CloudStorageAccount.Parse(DataDesignViewModel.ConnectionString);
            CloudTableClient tableClient = storageAccount.CreateCloudTableClient();
            CloudTable table = tableClient.GetTableReference(selectedSchemaInfo.Parent.ColumnName);
            dataTable = new DataTable();
            // An empty TableQuery returns every entity in the table.
            var list = table.ExecuteQuery(new TableQuery()).ToList();
            // Column names come from the first entity's properties only, so the table must hold at
            // least one entity.
            var columns = list[0].Properties.Keys.ToList();

            foreach (var item in list)
            {
                foreach (var column in columns)
                {
                    if (selectedSchemaInfo.ColumnName == column)
                    {
                        if (dataTable.Columns != null && !dataTable.Columns.Contains(selectedSchemaInfo.ColumnName))
                        {
                            dataTable.Columns.Add(column);
                        }

                        // The property's type name picks which typed value is read. Date values
                        // are converted to local time, and unlisted types are read as strings.
                        switch (Convert.ToString(item.Properties[column].PropertyType, CultureInfo.InvariantCulture))
                        {
                            case "Int32":
                                dataTable.Rows.Add(item.Properties[column].Int32Value);
                                break;

                            case "Int64":
                                dataTable.Rows.Add(item.Properties[column].Int64Value);
                                break;

                            case "Double":
                                dataTable.Rows.Add(item.Properties[column].DoubleValue);
                                break;

                            case "Guid":
                                dataTable.Rows.Add(item.Properties[column].GuidValue);
                                break;

                            case "DateTime":
                                dataTable.Rows.Add(item.Properties[column].DateTimeOffsetValue.Value.LocalDateTime);
                                break;

                            case "Boolean":
                                dataTable.Rows.Add(item.Properties[column].BooleanValue);
                                break;

                            case "Binary":
                                dataTable.Rows.Add(item.Properties[column].BinaryValue);
                                break;

                            default:
                                dataTable.Rows.Add(item.Properties[column].StringValue);
                                break;
                        }
                    }
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Gets the salesforce value.
        /// </summary>
        /// <param name="selectedSchemaInfo">The selected schema information.</param>
        /// <returns>Value for Salesforce</returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public DataTable GetSalesforceValue(SchemaInfo selectedSchemaInfo)
        {
            DataTable result = new DataTable();
            // The query text is built from the parent table, and the provider returns the data as
            // a sequence of CSV text blocks.
            SchemaProvider provider = new SchemaProvider(DataDesignViewModel.ConnectionString, ConnectionProviderType.SalesForceFiles, OdbcDbmsType.None);
            provider.ConnectionString = DataDesignViewModel.ConnectionString;
            provider.SelectedSchema = selectedSchemaInfo.Parent;
            result = new DataTable();
            foreach (var csvdata in provider.GetSalesForceData(SalesForceQueryHelper.GetQueryFromParent(selectedSchemaInfo.Parent)))
            {
                // Each block is decoded as UTF-8 and read on its own, starting with its header
                // record.
                using (var datastream = new MemoryStream(Encoding.UTF8.GetBytes(csvdata)))
                using (var csvreader = new CsvReader(datastream))
                {
                    csvreader.ReadHeaderRecord();
                    while (csvreader.HasMoreRecords)
                    {
                        var data = csvreader.ReadDataRecord();
                        // Records whose field count differs from the header are skipped.
                        if (csvreader.HeaderRecord.Count == data.Count())
                        {
                            for (int k = 0; k < csvreader.HeaderRecord.Count; k++)
                            {
                                // Only the field under the header equal to the column name is
                                // kept. The column is created on the first match, and each match
                                // adds one row.
                                if (csvreader.HeaderRecord[k] == selectedSchemaInfo.ColumnName)
                                {
                                    if (result.Columns != null && !result.Columns.Contains(selectedSchemaInfo.ColumnName))
                                    {
                                        result.Columns.Add(csvreader.HeaderRecord[k]);
                                    }

                                    result.Rows.Add(data[k]);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
    }
}
