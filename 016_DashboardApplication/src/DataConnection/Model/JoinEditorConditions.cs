using Syncfusion.Dashboard.Base.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

#pragma warning disable 1591

namespace DashboardApplication.DataConnection.Model
{
    /// <summary>
    /// Represents the functionalities of join editor
    /// </summary>
    public class JoinEditorConditions : DashboardApplication.ViewModel.ViewModelBase
    {
        #region private field variables
        private Visibility isValueVisibility;
        private bool isValueChecked;
        private bool isRightColumnEnabled;
        private Visibility addConditionButtonVisibility;
        private ObservableCollection<SchemaInfo> _lefttableColumnCollection = new ObservableCollection<SchemaInfo>();
        private ObservableCollection<SchemaInfo> _rightTableColumnCollection = new ObservableCollection<SchemaInfo>();
        private string condition;
        private ObservableCollection<string> rightColumnValueList = new ObservableCollection<string>();
        private Visibility _loadingIndicatorVisibility;
        private string selectedRightColumnValue;
        private string conditionRelationShip;
        /// <summary>
        /// Choices offered for linking this condition to the one before it.
        /// </summary>
        private List<string> joinRelationShipConditionItemSource = new List<string>() { "AND", "OR", "AND NOT", "OR NOT" };
        /// <summary>
        /// Comparison operators offered between the left column and the right column or value.
        /// </summary>
        private List<string> conditionItemSource = new List<string>() { "=", ">=", "<=", "!=" };
        private Visibility conditionVisibility;
        private Visibility removeButtonVisibility;
        private SchemaInfo _selectedLeftColumn;
        private Visibility valueButtonVisibility;
        private SchemaInfo _selectedRightColumn;
        #endregion

        /// <summary>
        ///Initializes a new instance of the <see cref="JoinEditorConditions"/> class.
        /// </summary>
        public JoinEditorConditions()
        {

        }

        /// <summary>
        /// Clone JoinEditorConditions Object
        /// </summary>
        public object Clone()
        {
            // Scalar settings, the selected columns and the value list are copied by reference, so
            // the clone shares RightColumnValueList and both SchemaInfo selections with this
            // instance.
            JoinEditorConditions joinEditorCondition = new JoinEditorConditions()
            {
                IsValueChecked = IsValueChecked,
                IsValueVisibility = IsValueVisibility,
                AddConditionButtonVisibility = AddConditionButtonVisibility,
                ConditionVisibility = ConditionVisibility,
                SelectedRightColumn = SelectedRightColumn,
                SelectedLeftColumn = SelectedLeftColumn,
                RemoveButtonVisibility = RemoveButtonVisibility,
                RightColumnValueList = RightColumnValueList,
                SelectedRightColumnValue = SelectedRightColumnValue,
                Condition = Condition,
                ConditionRelationShip = ConditionRelationShip,

            };

            // Only the two column collections get new SchemaInfo copies, so editing a column in
            // the clone's lists leaves this instance's lists untouched.
            foreach (SchemaInfo lefttableSchema in LeftTableColumnCollection)
            {
                // If SchemaInfo.Clone returns something that is not a SchemaInfo, the "as" cast
                // adds null to the list rather than throwing.
                joinEditorCondition.LeftTableColumnCollection.Add(lefttableSchema.Clone() as SchemaInfo);
            }
            // Condition and ConditionRelationShip are copied in the initializer above.
            foreach (SchemaInfo rightTableSchema in RightTableColumnCollection)
            {
                joinEditorCondition.RightTableColumnCollection.Add(rightTableSchema.Clone() as SchemaInfo);
            }
            return joinEditorCondition;
        }
        /// <summary>
        /// Gets or sets the left table column collection.
        /// </summary>
        /// <value>
        /// The left table column collection.
        /// </value>
        public ObservableCollection<SchemaInfo> LeftTableColumnCollection
        {
            get { return _lefttableColumnCollection; }
            set
            {
                _lefttableColumnCollection = value;
                OnPropertyChanged("LeftTableColumnCollection");
            }
        }

        /// <summary>
        /// Gets or sets the right table column collection.
        /// </summary>
        /// <value>
        /// The right table column collection.
        /// </value>
        public ObservableCollection<SchemaInfo> RightTableColumnCollection
        {
            get { return _rightTableColumnCollection; }
            set
            {
                _rightTableColumnCollection = value;
                OnPropertyChanged("RightTableColumnCollection");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [right coulmn enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [right coulmn enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool IsRightColumnEnabled
        {
            get { return isRightColumnEnabled; }
            set
            {
                isRightColumnEnabled = value;
                OnPropertyChanged("IsRightColumnEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [join conditions check.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [join conditions check; otherwise, <c>false</c>.
        /// </value>
        public bool IsValueChecked
        {
            get { return isValueChecked; }
            set
            {
                // The field is written before IsRightColumnEnabled is changed, so anything
                // reacting to that change already reads the new value.
                isValueChecked = value;
                // Comparing against a typed value and comparing against a right column exclude
                // each other, so the right column picker is turned off while value mode is on.
                if (IsValueChecked)
                {
                    IsRightColumnEnabled = false;
                }
                else
                {
                    IsRightColumnEnabled = true;
                }
                OnPropertyChanged("IsValueChecked");
            }
        }

        /// <summary>
        /// Gets or sets the is value visibility.
        /// </summary>
        /// <value>
        ///   The is value visibility.
        /// </value>
        public Visibility IsValueVisibility
        {
            get { return isValueVisibility; }
            set
            {
                isValueVisibility = value;
                OnPropertyChanged("IsValueVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the visibility of add condition button.
        /// </summary>
        /// <value>
        /// The add condition button visibility.
        /// </value>
        public Visibility AddConditionButtonVisibility
        {
            get { return addConditionButtonVisibility; }
            set
            {
                addConditionButtonVisibility = value;
                OnPropertyChanged("AddConditionButtonVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the selected right column value list.
        /// </summary>
        /// <value>
        /// The selected right column value list.
        /// </value>
        public ObservableCollection<string> RightColumnValueList
        {
            get { return rightColumnValueList; }
            set
            {
                rightColumnValueList = value;
                OnPropertyChanged("RightColumnValueList");
            }
        }

        /// <summary>
        /// Gets or sets the condition.
        /// </summary>
        /// <value>
        /// The condition.
        /// </value>
        public string Condition
        {
            get { return condition; }
            set
            {
                condition = value;
                OnPropertyChanged("Condition");
            }
        }

        /// <summary>
        /// Gets or sets the visibility of loading indicator.
        /// </summary>
        /// <value>
        /// The loading indicator visibility.
        /// </value>
        public Visibility LoadingIndicatorVisibility
        {
            get { return _loadingIndicatorVisibility; }
            set
            {
                _loadingIndicatorVisibility = value;
                OnPropertyChanged("LoadingIndicatorVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the selected right column value.
        /// </summary>
        /// <value>
        /// The selected right column value.
        /// </value>
        public string SelectedRightColumnValue
        {
            get { return selectedRightColumnValue; }
            set
            {
                // For Measure columns only numeric text is kept; for example "12.5" is stored,
                // while "abc" is dropped and the previous value stays.
                if (SelectedRightColumn != null && SelectedRightColumn.ColumnType == FieldType.Measure)
                {
                    double tempValue = 0;
                    // Null or empty input is checked as "0", so clearing the box is always
                    // accepted and stores the empty or null value itself.
                    if (double.TryParse(string.IsNullOrEmpty(value) ? "0" : value, out tempValue))
                    {
                        selectedRightColumnValue = value;
                    }
                }
                else
                {
                    selectedRightColumnValue = value;
                }
                // Change is raised even when the input was rejected, so a bound text box reloads
                // the kept value and discards what was typed.
                OnPropertyChanged("SelectedRightColumnValue");
            }
        }

        /// <summary>
        /// Gets or sets the condition relation ship.
        /// </summary>
        /// <value>
        /// The condition relation ship.
        /// </value>
        public string ConditionRelationShip
        {
            get { return conditionRelationShip; }
            set
            {
                conditionRelationShip = value;
                OnPropertyChanged("ConditionRelationShip");
            }
        }

        /// <summary>
        /// Gets or sets the condition item source.
        /// </summary>
        /// <value>
        /// The condition item source.
        /// </value>
        public List<string> ConditionItemSource
        {
            get { return conditionItemSource; }
            set
            {
                conditionItemSource = value;
                OnPropertyChanged("ConditionItemSource");
            }
        }

        /// <summary>
        /// Gets or sets the join relation ship condition item source.
        /// </summary>
        /// <value>
        /// The join relation ship condition item source.
        /// </value>
        public List<string> JoinRelationShipConditionItemSource
        {
            get { return joinRelationShipConditionItemSource; }
            set
            {
                joinRelationShipConditionItemSource = value;
                OnPropertyChanged("JoinRelationShipConditionItemSource");
            }
        }

        /// <summary>
        /// Gets or sets the visibility of condition.
        /// </summary>
        /// <value>
        /// The condition visibility.
        /// </value>
        public Visibility ConditionVisibility
        {
            get { return conditionVisibility; }
            set
            {
                conditionVisibility = value;
                OnPropertyChanged("ConditionVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the visibility of remove button.
        /// </summary>
        /// <value>
        /// The remove button visibility.
        /// </value>
        public Visibility RemoveButtonVisibility
        {
            get { return removeButtonVisibility; }
            set
            {
                removeButtonVisibility = value;
                OnPropertyChanged("RemoveButtonVisibility");
            }
        }

        public Visibility ValueButtonVisibility
        {
            get { return valueButtonVisibility; }
            set
            {
                valueButtonVisibility = value;
                OnPropertyChanged("ValueButtonVisibility");
            }
        }

        public SchemaInfo SelectedRightColumn
        {
            get
            {
                return _selectedRightColumn;
            }
            set
            {
                // The field is written before ValueButtonVisibility changes, so its listeners see
                // the new selection.
                _selectedRightColumn = value;
                // Only the exact data type string "DateTime" hides the value button; any other
                // type, or no column, shows it.
                if (_selectedRightColumn != null && _selectedRightColumn.DefaultDataType == "DateTime")
                {
                    ValueButtonVisibility = Visibility.Collapsed;
                }
                else
                {
                    ValueButtonVisibility = Visibility.Visible;
                }
                OnPropertyChanged("SelectedRightColumn");
            }
        }

        public SchemaInfo SelectedLeftColumn
        {
            get
            {
                return _selectedLeftColumn;
            }
            set
            {
                _selectedLeftColumn = value;
                OnPropertyChanged("SelectedLeftColumn");
            }
        }
    }

}
