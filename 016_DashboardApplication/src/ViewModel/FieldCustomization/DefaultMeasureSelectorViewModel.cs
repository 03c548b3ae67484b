/*
 * Builds a two-level tree of numeric and measure columns for picking a default measure, then
 * writes the chosen column back to SchemaInfoNode. Setting DataEngine pulls the data source's
 * schemas from the wizard's shared dictionary and trims each numeric column to its selected
 * children. It keeps those columns in measureSource and groups clones of their children under root
 * nodes named by MeasureValue. SelectedMeasureItem checks one child and its root, SearchText
 * rebuilds the tree from measureSource through a caption filter, and ExecuteCommand writes the
 * choice back, raises DefaultMeasureSelected and sets IsClose.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using System.ComponentModel;
using DashboardApplication.Helpers;
using DashboardApplication.DataConnection.ViewModel;
using System.Windows;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.ViewModel.FieldCustomization
{
    public class DefaultMeasureSelectorViewModel : ViewModelBase
    {
        private RelationalEngine _dataEngine;
        private bool _isClose;
        /// <summary>
        /// Parent columns that still had selected children after trimming; SearchMeasure clones
        /// these to rebuild the tree, so this list, not Measures, is the source for every search.
        /// </summary>
        private List<SchemaInfo> measureSource = new List<SchemaInfo>();
        private bool _enableSave = true;
        /// <summary>
        /// Holds root nodes only, one per distinct MeasureValue, with the child columns in each
        /// root's SchemaInfoCollection. Replacing the collection through the setter raises no
        /// change notification.
        /// </summary>
        private ObservableCollection<DefaultMeasureField> measures = new ObservableCollection<DefaultMeasureField>();
        private SchemaInfo _schemaInfoNode;
        private DefaultMeasureField selectedNode;
        private string _searchText = String.Empty;
        private Visibility _showMessage = Visibility.Collapsed;

        public DefaultMeasureSelectorViewModel()
        {
            ExecuteCommand = new RelayCommand(OnExecuted);
            SelectedMeasureItem = new RelayCommand(SelectedMeasureItemClick);
        }

        public event EventHandler<DefaultMeasureSelectorEventArgs> DefaultMeasureSelected;

        /// <summary>
        /// Assigning runs GeneratMeasures at once, so SchemaInfoNode has to be set first, because
        /// building reads its DefaultMeasure, and DataSourceName must be a key in the wizard's
        /// dictionary.
        /// </summary>
        public RelationalEngine DataEngine
        {
            get { return _dataEngine; }
            set
            {
                _dataEngine = value;
                GeneratMeasures();
            }
        }

        public bool EnableSave
        {
            get { return _enableSave; }
            set
            {
                _enableSave = value;
                OnPropertyChanged("EnableSave");
            }
        }

        public RelayCommand ExecuteCommand
        {
            get;
            set;
        }

        public RelayCommand SelectedMeasureItem
        {
            get;
            set;
        }

        public bool IsClose
        {
            get { return _isClose; }
            set
            {
                _isClose = value;
                OnPropertyChanged("IsClose");
            }
        }

        public ObservableCollection<DefaultMeasureField> Measures
        {
            get
            {
                return measures;
            }
            set
            {
                measures = value;
            }
        }

        public DefaultMeasureField SelectedNode
        {
            get { return selectedNode; }
            set
            {
                selectedNode = value;
                OnPropertyChanged("SelectedNode");
            }
        }

        public SchemaInfo SchemaInfoNode
        {
            get { return _schemaInfoNode; }
            set
            {
                _schemaInfoNode = value;
                OnPropertyChanged("SchemaInfoNode");
            }
        }

        /// <summary>
        /// Each assignment rebuilds the whole tree through SearchMeasure, so a binding that updates
        /// per keystroke refilters on every character.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                OnPropertyChanged("SearchText");
                SearchMeasure(value);
            }
        }

        public Visibility ShowMessage
        {
            get { return _showMessage; }
            set
            {
                _showMessage = value;
                OnPropertyChanged("ShowMessage");
            }
        }

        /// <summary>
        /// Keeps a single selection: it clears every checked root and all its children, then checks
        /// the clicked child and the root whose UniqueColumnName equals the child's MeasureValue.
        /// Clicking a root only clears the tree and leaves SelectedNode on that root, which
        /// OnExecuted then ignores.
        /// </summary>
        public void SelectedMeasureItemClick(object parameter)
        {
            var checkedItem = Measures.Where(measure => measure.IsChecked);
            if (checkedItem.Any())
            {
                foreach (var item in checkedItem)
                {
                    item.IsChecked = false;
                    foreach (var internalItem in item.SchemaInfoCollection)
                    {
                        internalItem.IsChecked = false;
                    }
                }
            }
            // A parameter that is not a DefaultMeasureField gives null, which leaves nothing
            // selected.
            var checkedItems = parameter as DefaultMeasureField;
            SelectedNode = checkedItems;
            if (SelectedNode != null && SelectedNode.TreeNodeType != NodeType.Root)
            {
                SelectedNode.IsChecked = true;
                if (SelectedNode.IsChecked && !String.IsNullOrEmpty(SelectedNode.MeasureValue))
                {
                    foreach (var item in Measures)
                    {
                        // Roots carry their MeasureValue as UniqueColumnName, so this finds the
                        // clicked child's group, and the return stops at the first match.
                        if (SelectedNode.IsChecked && !String.IsNullOrEmpty(item.UniqueColumnName) && item.UniqueColumnName == SelectedNode.MeasureValue)
                        {
                            item.IsChecked = true;
                            return;
                        }
                    }
                }
            }
        }

        public void OnExecuted(object parameter)
        {
            // Only the "OK" parameter writes the default measure back; any other value, including
            // null, closes the dialog without a change. OK before any measure is clicked, or
            // after a group header was clicked, keeps the default as it was.
            if (parameter != null && parameter.ToString().Equals("OK") && SelectedNode != null && SelectedNode.TreeNodeType != NodeType.Root)
            {
                SchemaInfoNode.DefaultMeasure = SelectedNode.UniqueColumnName;
            }
            // IsCreated is true for OK even when nothing was written back because no child was
            // selected.
            if (DefaultMeasureSelected != null)
            {
                DefaultMeasureSelected(this, new DefaultMeasureSelectorEventArgs() { IsCreated = parameter != null && parameter.ToString().Equals("OK") });
            }
            IsClose = true;
        }

        private void GeneratMeasures()
        {
            // Each SchemaDetails entry of the named data source is one group, handled on its own.
            // The trimming below changes the stored schemas in the shared dictionary in place, so
            // unselected children are removed there too, not just from this dialog.
            foreach (var schemas in DataSourceWizardViewModel.RdbDictionary[DataEngine.DataSourceName].SchemaDetails.Select(i => i.SchemaInfoCollection))
            {
                var internalMeasureSource = new List<SchemaInfo>();
                for (int index = 0; index < schemas.Count; index++)
                {
                    // Only Number and Measure columns are offered; columns of other types are
                    // neither trimmed nor listed.
                    if (schemas[index].ColumnType == FieldType.Number || schemas[index].ColumnType == FieldType.Measure)
                    {
                        // The buffer is reused for each column, so it is emptied before collecting
                        // that column's selected children.
                        internalMeasureSource.Clear();
                        foreach (var internalInfo in schemas[index].SchemaInfoCollection)
                        {
                            if (internalInfo.IsSelected)
                            {
                                internalMeasureSource.Add(internalInfo);
                            }
                        }
                        schemas[index].SchemaInfoCollection.Clear();
                        schemas[index].SchemaInfoCollection.AddRange(internalMeasureSource);
                        // A column with no selected children is left with an empty child list and
                        // is not listed.
                        if (internalMeasureSource.Count > 0)
                        {
                            // measureSource is never cleared here, so it keeps adding across
                            // schema groups (the search rebuilds the tree from all of them), and
                            // calling this twice adds the same columns again.
                            measureSource.Add(schemas[index]);
                        }
                    }
                }
                // The tree is built from clones of this group's columns only, so later edits to the
                // display nodes do not touch the stored schema.
                var measureSourceCopy = measureSource.Where(i => schemas.Contains(i)).Select(i => i.Clone() as SchemaInfo).ToList();
                // Declared outside the lambdas, strMeasure keeps the last parent name across
                // children and columns; it is read only for children whose MeasureValue is null.
                string strMeasure = String.Empty;
                DefaultMeasureField measureSchemaField = new DefaultMeasureField();
                DefaultMeasureField measureField = new DefaultMeasureField();

                measureSourceCopy.ForEach(i =>
                {
                    i.SchemaInfoCollection.ForEach(j =>
                        {
                            if (j.MeasureValue == null)
                                strMeasure = i.UniqueColumnName;
                            // A child starts checked when its UniqueColumnName equals the current
                            // DefaultMeasure; an empty default leaves every child unchecked.
                            measureSchemaField = new DefaultMeasureField
                            {
                                UniqueColumnName = j.UniqueColumnName,
                                Caption = j.Caption,
                                MeasureValue = j.MeasureValue == null ? strMeasure : j.MeasureValue,
                                ColumnName = j.ColumnName,
                                TreeNodeType = NodeType.ColumnInfo,
                                ColumnType = FieldType.Number,
                                CustomColumnType = FieldType.Number,
                                ActualDataType = j.ActualDataType,
                                DataType = j.DataType,
                                IsChecked = !string.IsNullOrEmpty(SchemaInfoNode.DefaultMeasure) && j.UniqueColumnName == SchemaInfoNode.DefaultMeasure,
                            };
                            // Children are grouped by MeasureValue: two children whose
                            // MeasureValue is "Sales" give one root captioned "Sales" holding
                            // both, in the order they are met.
                            if (!Measures.Any(k => k.Caption == measureSchemaField.MeasureValue && k.TreeNodeType == NodeType.Root))
                            {
                                measureField = new DefaultMeasureField
                                {
                                    UniqueColumnName = measureSchemaField.MeasureValue,
                                    Caption = measureSchemaField.MeasureValue,
                                    TreeNodeType = NodeType.Root,
                                    IsChecked = measureSchemaField.IsChecked
                                };
                                // Each root's PropertyChanged turns saving back on; SearchMeasure
                                // unhooks these handlers before it drops the roots.
                                measureField.PropertyChanged += measureField_PropertyChanged;
                                measureField.SchemaInfoCollection.Clear();
                                measureField.SchemaInfoCollection.Add(measureSchemaField);
                                Measures.Add(measureField);
                            }
                            else
                            {
                                measureField = Measures.FirstOrDefault(k => k.Caption == measureSchemaField.MeasureValue && k.TreeNodeType == NodeType.Root);
                                if (measureField != null)
                                {
                                    // A root is checked if any of its children is, so the group
                                    // holding the current default shows as checked.
                                    measureField.IsChecked = measureField.IsChecked || measureSchemaField.IsChecked;
                                    measureField.SchemaInfoCollection.Add(measureSchemaField);
                                }
                            }
                        });
                });
            }
            // The empty-list message shows when no Number or Measure column in any group kept a
            // selected child.
            ShowMessage = Measures.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Any property change on a root, such as the check set by SelectedMeasureItemClick, turns
        /// saving back on after a search has turned it off.
        /// </summary>
        private void measureField_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            EnableSave = true;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private void SearchMeasure(string searchText)
        {
            // Before the tree is dropped, the checked child is stored in SelectedNode so the
            // rebuilt tree can check it again. With several checked roots, the last one's checked
            // child wins, and a checked root with no checked child sets null.
            var checkedItem = Measures.Where(measure => measure.IsChecked);
            if (checkedItem.Any())
            {
                foreach (var item in checkedItem)
                {
                    SelectedNode = ((item.SchemaInfoCollection)).FirstOrDefault(i => i.IsChecked);
                }
            }
            // Handlers come off each root before it is removed so discarded roots stop changing
            // EnableSave; going from the end keeps the indices valid.
            for (var index = Measures.Count - 1; index >= 0; index--)
            {
                Measures[index].PropertyChanged -= measureField_PropertyChanged;
                Measures.RemoveAt(index);
            }
            Measures.Clear();
            // Rebuilds from fresh clones of every stored column across all groups, not from the
            // current and possibly filtered Measures.
            var measureSourceCopy = measureSource.Select(i => i.Clone() as SchemaInfo).ToList();
            string strMeasure = String.Empty;
            DefaultMeasureField measureSchemaField = new DefaultMeasureField();
            DefaultMeasureField measureField = new DefaultMeasureField();

            measureSourceCopy.ForEach(i =>
            {
                i.SchemaInfoCollection.ForEach(j =>
                {
                    // A child with no MeasureValue is grouped under its parent column's unique
                    // name, as in the initial tree.
                    if (j.MeasureValue == null)
                        strMeasure = i.UniqueColumnName;
                    // Checked state here follows the stored SelectedNode, not
                    // SchemaInfoNode.DefaultMeasure as in the first build.
                    measureSchemaField = new DefaultMeasureField
                    {
                        UniqueColumnName = j.UniqueColumnName,
                        Caption = j.Caption,
                        MeasureValue = j.MeasureValue == null ? strMeasure : j.MeasureValue,
                        ColumnName = j.ColumnName,
                        TreeNodeType = NodeType.ColumnInfo,
                        ColumnType = FieldType.Number,
                        CustomColumnType = FieldType.Number,
                        ActualDataType = j.ActualDataType,
                        DataType = j.DataType,
                        IsChecked = SelectedNode != null && !String.IsNullOrEmpty(SelectedNode.UniqueColumnName) && j.UniqueColumnName == SelectedNode.UniqueColumnName,
                    };
                    // The filter tests the parent column's caption, not the child's, so a match
                    // keeps all of its children: searching "sal" keeps every child of a column
                    // captioned "Sales". An empty search matches every column.
                    if (i.Caption.ToLower(System.Globalization.CultureInfo.CurrentCulture).Contains(searchText.ToLower(System.Globalization.CultureInfo.InvariantCulture)))
                    {
                        if (!Measures.Any(k => k.Caption == measureSchemaField.MeasureValue && k.TreeNodeType == NodeType.Root))
                        {
                            measureField = new DefaultMeasureField
                            {
                                UniqueColumnName = measureSchemaField.MeasureValue,
                                Caption = measureSchemaField.MeasureValue,
                                TreeNodeType = NodeType.Root,
                                IsChecked = measureSchemaField.IsChecked
                            };
                            measureField.PropertyChanged += measureField_PropertyChanged;
                            measureField.SchemaInfoCollection.Clear();
                            measureField.SchemaInfoCollection.Add(measureSchemaField);
                            Measures.Add(measureField);
                        }
                        else
                        {
                            measureField = Measures.FirstOrDefault(k => k.Caption == measureSchemaField.MeasureValue && k.TreeNodeType == NodeType.Root);
                            if (measureField != null)
                            {
                                measureField.IsChecked = measureField.IsChecked || measureSchemaField.IsChecked;
                                measureField.SchemaInfoCollection.Add(measureSchemaField);
                            }
                        }
                    }
                });
            });
            // Saving stays on only while the filtered tree still holds a checked root, so a search
            // that hides the selection turns saving off until another item is clicked.
            EnableSave = Measures.Count > 0 && Measures.Any(i => i.IsChecked) ? true : false;
            ShowMessage = Measures.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
