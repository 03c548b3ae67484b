/*
 * Gathers the state one filter works with: an info object for each filter kind (measure,
 * dimension, boolean, date, top-N), the schema list and the chosen schema item, the logical
 * operator and display switches, and lists of previously selected and unselected items. The
 * constructor creates every sub-filter and both item lists but leaves SchemaList null. Assigning
 * DataDesignViewModel trims the top-N summary choices for some connection kinds, and assigning
 * SelectedSchemaItem stores a cloned copy in SelectedSchema.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using DashboardApplication.Helpers;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.DataConnection.ViewModel
{
    public sealed class FilterDataSource : ViewModelBase
    {
        #region Declaration

        /// <summary>
        /// Backing field for DataDesignViewModel. Its setter acts on whatever TopFilter holds at
        /// the moment of assignment.
        /// </summary>
        private DataDesignViewModel _dataDesignViewModel;

        private bool _hideOperand;

        /// <summary>
        /// IsEnableLogicalOperator and IsShowTopN default to true; HideOperandType defaults to
        /// false and the selected operator to the enum's zero value.
        /// </summary>
        private bool _isEnableLogicalOperator = true;

        private bool _isShowTopN = true;

        private OperatorType _selectedOperatorType;

        private SchemaInfo _selectedSchemaItem;

        #endregion Declaration

        #region Constructor

        public FilterDataSource()
        {
            MeasureFilter = new MeasureFilterInfo();
            DimensionFilter = new DimensionFilterInfo();
            BooleanFilter = new BooleanFilterInfo();
            DateFilter = new DateFilterInfo();
            TopFilter = new TopFilterInfo();
            PrevSelectedItems = new List<string>();
            UnSelectedItems = new List<string>();
        }

        #endregion Constructor

        #region Public Properties

        public BooleanFilterInfo BooleanFilter { get; set; }

        public DataDesignViewModel DataDesignViewModel
        {
            get
            {
                return _dataDesignViewModel;
            }

            // CustomAggregate is removed from the top-N summaries for SSAS connections and for
            // ItemData connections outside extract mode. Any other connection, or a null value,
            // leaves the list alone. The removal is not undone if a different view model is
            // assigned later.
            set
            {
                _dataDesignViewModel = value;
                if (_dataDesignViewModel != null)
                {
                    if (_dataDesignViewModel.ConnectionType == ConnectionProviderType.SSAS || ( _dataDesignViewModel.ConnectionType == ConnectionProviderType.ItemData && !_dataDesignViewModel.IsExtractMode))
                    {
                        TopFilter.MeasureSummaries.Remove(SummaryType.CustomAggregate);
                    }
                }
                OnPropertyChanged("DataDesignViewModel");
            }
        }

        public DateFilterInfo DateFilter { get; set; }

        public DimensionFilterInfo DimensionFilter { get; set; }

        public List<string> PrevSelectedItems { get; set; }

        public List<string> UnSelectedItems { get; set; }

        public bool HasEmpty { get; set; }

        public bool HasNull { get; set; }

        public bool HideOperandType
        {
            get
            {
                return _hideOperand;
            }

            set
            {
                _hideOperand = value;
                OnPropertyChanged("HideOperandType");
            }
        }

        public bool IsEnableLogicalOperator
        {
            get
            {
                return _isEnableLogicalOperator;
            }

            set
            {
                _isEnableLogicalOperator = value;
                OnPropertyChanged("IsEnableLogicalOperator");
            }
        }

        public bool IsSavedFilter { get; set; }

        public bool IsSelectedItemsSerialized { get; set; }

        public bool IsShowTopN
        {
            get
            {
                return _isShowTopN;
            }

            set
            {
                _isShowTopN = value;
                OnPropertyChanged("IsShowTopN");
            }
        }

        public MeasureFilterInfo MeasureFilter { get; set; }

        public Collection<SchemaInfo> SchemaList { get; set; }

        public OperatorType SelectedOperatorType
        {
            get
            {
                return _selectedOperatorType;
            }

            set
            {
                _selectedOperatorType = value;
                OnPropertyChanged("SelectedOperatorType");
            }
        }

        public SchemaInfo SelectedSchema { get; set; }

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public SchemaInfo SelectedSchemaItem
        {
            get
            {
                return _selectedSchemaItem;
            }

            set
            {
                // SelectedSchema receives the result of the item's Clone rather than the same
                // reference; a null item clears both properties.
                _selectedSchemaItem = value;
                SelectedSchema = _selectedSchemaItem != null ? _selectedSchemaItem.Clone() as SchemaInfo : null;
                OnPropertyChanged("SelectedSchemaItem");
            }
        }

        public TopFilterInfo TopFilter { get; set; }

        #endregion Public Properties

        #region Clone

        /// <summary>
        /// Mixes deep and shallow copying. SchemaList entries, the selected schema item,
        /// DimensionFilter and DateFilter are cloned, while DataDesignViewModel, BooleanFilter,
        /// MeasureFilter and TopFilter are the same instances as the source's, so changes to those
        /// show up in both objects.
        /// </summary>
        public object Clone()
        {
            FilterDataSource filterDataSourceClone = new FilterDataSource();
            // SchemaList is never set in the constructor. A null or
            // empty list leaves the clone's SchemaList null.
            if (this.SchemaList != null && this.SchemaList.Count > 0)
            {
                filterDataSourceClone.SchemaList = new Collection<SchemaInfo>();
                foreach (var schema in this.SchemaList)
                {
                    filterDataSourceClone.SchemaList.Add(schema.Clone() as SchemaInfo);
                }
            }
            // Assigning through the property runs the CustomAggregate trimming against the clone's
            // freshly constructed TopFilter. That instance is later replaced by the source's
            // TopFilter, which keeps whatever trimming it already had.
            filterDataSourceClone.DataDesignViewModel = this.DataDesignViewModel;
            filterDataSourceClone.BooleanFilter = this.BooleanFilter;
            filterDataSourceClone.DimensionFilter = this.DimensionFilter.Clone() as DimensionFilterInfo;
            filterDataSourceClone.HasEmpty = this.HasEmpty;
            filterDataSourceClone.HasNull = this.HasNull;
            filterDataSourceClone.HideOperandType = this.HideOperandType;
            filterDataSourceClone.IsEnableLogicalOperator = this.IsEnableLogicalOperator;
            filterDataSourceClone.IsSavedFilter = this.IsSavedFilter;
            filterDataSourceClone.IsShowTopN = IsShowTopN;
            filterDataSourceClone.SelectedOperatorType = this.SelectedOperatorType;
            // SelectedSchemaItem's setter below overwrites this with a copy of the item, so this
            // assignment does not last. A null value is copied as null.
            filterDataSourceClone.SelectedSchema = this.SelectedSchema != null ? this.SelectedSchema.Clone() as SchemaInfo : null;
            filterDataSourceClone.SelectedSchemaItem = this.SelectedSchemaItem != null ? this.SelectedSchemaItem.Clone() as SchemaInfo : null;
            filterDataSourceClone.MeasureFilter = this.MeasureFilter;
            filterDataSourceClone.TopFilter = this.TopFilter;
            // The source's DimensionFilter and DateFilter must be non-null, since Clone is called
            // on each of them.
            filterDataSourceClone.DateFilter = this.DateFilter.Clone() as DateFilterInfo;
            filterDataSourceClone.IsSelectedItemsSerialized = this.IsSelectedItemsSerialized;
            return filterDataSourceClone;
        }
        #endregion
    }
}
