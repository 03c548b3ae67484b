namespace DashboardApplication.Model
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;
    
    /// <summary>
    /// Class to hold the join editor data
    /// </summary>
    public class JoinEditorModel : ViewModelBase, IDisposable
    {
        #region Intializer

        /// <summary>
        /// Initializes a new instance of the join editor model
        /// </summary>
        public JoinEditorModel()
        {
            this.RightTableCollection = new ObservableCollection<SchemaInfo>();
            this.LeftTableCollection = new ObservableCollection<SchemaInfo>();
            this.JoinEditorCondition = new ObservableCollection<DataConnection.Model.JoinEditorConditions>();
            // There are only two join types, with inner join at index 0 and left outer join at
            // index 1. The strings are localized, so compare by index, not by text.
            this.JoinRelationItemSource = new List<string>() { DashboardApplication.Localization.ResourceWrapper.JoinRelationshipInnerJoin, DashboardApplication.Localization.ResourceWrapper.JoinRelationshipLeftOuterJoin };
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets Join relationship itemSource collection
        /// </summary>
        public List<string> JoinRelationItemSource
        {
            get
            {
                return this.joinRelationItemSource;
            }

            set
            {
                this.joinRelationItemSource = value;
                this.OnPropertyChanged("JoinRelationItemSource");
            }
        }

        /// <summary>
        /// Gets or sets left table visibility
        /// </summary>
        public Visibility LeftTableVisibility
        {
            get
            {
                return this.leftTableVisibility;
            }

            set
            {
                this.leftTableVisibility = value;
                this.OnPropertyChanged("LeftTableVisibility");
            }
        }      

        /// <summary>
        /// Gets or sets Join Relationship
        /// </summary>
        public string JoinRelation
        {
            get
            {
                return this._joinRelation;
            }

            set
            {
                this._joinRelation = value;
                this.OnPropertyChanged("JoinRelation");
            }
        }

        /// <summary>
        /// Gets or sets Join relationship index
        /// </summary>
        public int JoinRelationIndex
        {
            get
            {
                return this._joinRelationIndex;
            }

            set
            {
                this._joinRelationIndex = value;
                this.OnPropertyChanged("JoinRelationIndex");
            }
        }

        /// <summary>
        /// Gets or sets left table collection
        /// </summary>
        public ObservableCollection<SchemaInfo> LeftTableCollection
        {
            get
            {
                return this._lefttableCollection;
            }

            set
            {
                this._lefttableCollection = value;
                this.OnPropertyChanged("LeftTableCollection");
            }
        }      

        /// <summary>
        /// Gets or sets Right Table Collection
        /// </summary>
        public ObservableCollection<SchemaInfo> RightTableCollection
        {
            get
            {
                return this._rightTableCollection;
            }

            set
            {
                this._rightTableCollection = value;
                this.OnPropertyChanged("RightTableCollection");
            }
        }

        /// <summary>
        /// Gets or sets join editor condition
        /// </summary>
        public ObservableCollection<DataConnection.Model.JoinEditorConditions> JoinEditorCondition
        {
            get
            {
                return this.joinEditorConditions;
            }

            set
            {
                this.joinEditorConditions = value;
                this.OnPropertyChanged("JoinEditorCondition");
            }
        }

        /// <summary>
        /// Gets or sets Selected Left Old Table
        /// </summary>
        public SchemaInfo SelectedLeftOldTable
        {
            get
            {
                return this._selectedLeftOldTable;
            }

            set
            {
                // This setter raises no change notification. The previous selection is internal
                // bookkeeping and is not meant for binding.
                this._selectedLeftOldTable = value;
            }
        }

        /// <summary>
        /// Gets or sets Selected Left Table
        /// </summary>
        public SchemaInfo SelectedLeftTable
        {
            get
            {
                return this._selectedLeftTable;
            }

            set
            {
                // The outgoing selection is kept before it is replaced. Assigning null also saves
                // the old table, but a null previous value never overwrites a saved one.
                if (SelectedLeftTable != null)
                {
                    this.SelectedLeftOldTable = SelectedLeftTable;
                }

                this._selectedLeftTable = value;
                this.OnPropertyChanged("SelectedLeftTable");
            }
        }

        /// <summary>
        /// Gets or sets Selected Right Old Table
        /// </summary>
        public SchemaInfo SelectedRightOldTable
        {
            get
            {
                return this._selectedRightOldTable;
            }

            set
            {
                this._selectedRightOldTable = value;
            }

        }

        /// <summary>
        /// Gets or sets Selected Right Table
        /// </summary>
        public SchemaInfo SelectedRightTable
        {
            get
            {
                return this._selectedRightTable;
            }

            set
            {
                // This mirrors the left-table rule. SelectedRightOldTable keeps the last non-null
                // right table.
                if (SelectedRightTable != null)
                {
                    this.SelectedRightOldTable = SelectedRightTable;
                }

                this._selectedRightTable = value;
                this.OnPropertyChanged("SelectedRightTable");
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Cloning  relationship information for current object
        /// </summary>
        /// <returns>cloned object</returns>
        public object Clone()
        {
            // The selected tables are copied as references, not cloned, so the copy's selections
            // point at the original SchemaInfo objects and not at the clones in its own
            // collections. The old-table fields are not copied.
            JoinEditorModel selfCopy = new JoinEditorModel()
            {
                SelectedRightTable = this.SelectedRightTable,
                SelectedLeftTable = this.SelectedLeftTable,
                LeftTableVisibility = this.LeftTableVisibility,
                JoinRelation = this.JoinRelation,
                JoinRelationIndex = this.JoinRelationIndex
            };

            // Join conditions and both table lists are deep copied item by item. A Clone that
            // returns an item of another type is added as null.
            foreach (var join in this.JoinEditorCondition)
            {
                selfCopy.JoinEditorCondition.Add(join.Clone() as DataConnection.Model.JoinEditorConditions);
            }

            foreach (var table in this.LeftTableCollection)
            {
                selfCopy.LeftTableCollection.Add(table.Clone() as SchemaInfo);
            }

            foreach (var table in this.RightTableCollection)
            {
                selfCopy.RightTableCollection.Add(table.Clone() as SchemaInfo);
            }

            return selfCopy;
        }

        /// <summary>
        /// Disposing this instance
        /// </summary>
        public void Dispose()
        {
            // Dispose called by the user. So, clear both managed and unmanaged resources
            Dispose(true);

            // Suppressing finalization
            GC.SuppressFinalize(this);
            // This forces a full garbage collection on every dispose, which can pause the UI
            // thread.
            GC.Collect();
        }

        #endregion

        #region PRIVATE_METHODS

        /// <summary>
        /// Disposing this instance
        /// </summary>
        /// <param name="disposing">dispose bool</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources.
                // Code to dispose objects from base class.            
                base.Dispose();
                // The collections are cleared before they are set to null. Views still bound to
                // the old instances see them empty, and the setters raise property changes to
                // null.
                if (this.RightTableCollection != null)
                {
                    this.RightTableCollection.Clear();
                    this.RightTableCollection = null;
                }

                if (this.LeftTableCollection != null)
                {
                    this.LeftTableCollection.Clear();
                    this.LeftTableCollection = null;
                }

                ////Nulling private members in this Class
                this._selectedLeftTable = null;                
                // The old-selection fields and the join conditions are left as they are and stay
                // reachable until this object is collected.
                this._selectedRightTable = null;                
            }
        }

        #endregion

        #region PRIVATE_VARIABLES

        /// <summary>
        /// Variable for join relationship
        /// </summary>
        private string _joinRelation;

        /// <summary>
        /// Left table collection
        /// </summary>
        private ObservableCollection<SchemaInfo> _lefttableCollection;

        /// <summary>
        /// Right table collection
        /// </summary>
        private ObservableCollection<SchemaInfo> _rightTableCollection;

        /// <summary>
        /// Join editor conditions
        /// </summary>
        private ObservableCollection<DataConnection.Model.JoinEditorConditions> joinEditorConditions;

        /// <summary>
        /// Left side table
        /// </summary>
        private SchemaInfo _selectedLeftOldTable;

        /// <summary>
        /// Left side table
        /// </summary>
        private SchemaInfo _selectedLeftTable;

        /// <summary>
        /// Right side table
        /// </summary>
        private SchemaInfo _selectedRightOldTable;

        /// <summary>
        /// Right side table
        /// </summary>
        private SchemaInfo _selectedRightTable;

        /// <summary>
        /// Left table visibility
        /// </summary>
        private Visibility leftTableVisibility;

        /// <summary>
        /// Join relationship item source collection
        /// </summary>
        private List<string> joinRelationItemSource;

        /// <summary>
        /// Join relation index
        /// </summary>
        private int _joinRelationIndex;

        #endregion PRIVATE_VARIABLES
    }
}
