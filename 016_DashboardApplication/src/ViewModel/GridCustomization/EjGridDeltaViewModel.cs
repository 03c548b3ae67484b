/*
 * Builds a delta (KPI) column for a grid report from a chosen actual column and a chosen target
 * column, and announces when the delta dialog closes. Setting GridReport fills
 * GridColumnCollection with the report's non-dimension, non-image fields as caption and
 * unique-name pairs to pick from. When the OK command runs, CurrentKpiElements (new delta) or
 * KpiElementsOnEdit (IsToEdit) maps the selected pairs back to the report's schema entries and
 * writes a fresh KpiSchema carrying calculation type, format, indication, display name and display
 * expression. Both OK and Cancel then publish GridDeltaExecution through the event aggregator.
 * ConnectionType switches naming and captions between SSAS and other sources, so it should be set
 * before GridReport.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.Helpers;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Prism.Events;

namespace DashboardApplication.ViewModel.GridCustomization
{
    public class EjGridDeltaViewModel : ViewModelBase
    {
        #region Private Variable
        private string _displayExpression;
        private string _displayName;
        private string _editDeltaName;
        private MeasureFormat _formatProperties;
        private ObservableCollection<HeaderAliasPair> _gridColumnCollection;
        private ObservableCollection<ColumnDisplayName> _gridEditColumnCollection;
        private RelationalReport _gridReport;
        private bool _isMeasureFilter;
        private MeasureFilters _measureFilterInfo;
        private HeaderAliasPair _selectedActualColumn;
        private DeltaColumnType _selectedColumnType;
        private HeaderAliasPair _selectedTargetColumn;
        private DeltaCalculationType _selectedValueType;
        private RangeIndicator _seletedIndication;
        private bool _setBackground;

        /// <summary>
        /// Used only by OkClick to publish GridDeltaExecution when the dialog closes.
        /// </summary>
        private IEventAggregator _eventAggregator; 
        #endregion

        #region Constructor

        public EjGridDeltaViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // OK and Cancel both run OkClick; the command parameter tells them apart.
            GridDeltaCommand = new RelayCommand(OkClick);
            // Gives FormatProperties and MeasureFilterInfo non-null starting values; the
            // non-percentage path of CurrentKpiElements and the measure-filter path of
            // KpiElementsOnEdit hand these instances to the schema.
            FormatProperties = new MeasureFormat();
            MeasureFilterInfo = new MeasureFilters();
        }

        #endregion

        /// <summary>
        /// SsasOleDb selects DeltaMappingNameForSsas, a bracket-stripped ColumnName and plain
        /// captions in the column list; any other value uses DeltaMappingName and captions with
        /// summary types.
        /// </summary>
        public ConnectionProviderType ConnectionType { get; set; }

        public event EventHandler<GridDeltaEventArgs> GridDeltaRemoved;

        //To generate the delta column name
        public string DeltaMappingName
        {
            // Reads the unique column name of the last existing KPI element, parses the segment
            // after its first underscore as a number and adds one; with no report or no KPI
            // elements the result is Delta_1. For example, a last element named Delta_3 gives
            // Delta_4. Only the last element counts, so the order of KpiElements decides the next
            // number, and that name must have a number after its first underscore.
            get
            {
                var nameInfo = new List<string>();
                if (GridReport != null)
                {
                    nameInfo.AddRange(GridReport.KpiElements.Select(item => item.UniqueColumnName));
                }

                return nameInfo.Count == 0
                    ? string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "Delta", 1)
                    : string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "Delta",
                        Convert.ToDouble(nameInfo[nameInfo.Count - 1].Split('_')[1], CultureInfo.InvariantCulture) + 1);
            }
        }

        public string DeltaMappingNameForSsas
        {
            // Same numbering as DeltaMappingName, but read from ColumnName and wrapped as an SSAS
            // measure: a last ColumnName of Delta_2 gives [Measures].[Delta_3]. The SSAS branch of
            // CurrentKpiElements stores the bare Delta_3 as ColumnName, which is the form this
            // getter reads back.
            get
            {

                var nameInfo = new List<string>();
                if (GridReport != null)
                {
                    nameInfo.AddRange(GridReport.KpiElements.Select(item => item.ColumnName));
                }

                return nameInfo.Count == 0
                    ? string.Format(CultureInfo.InvariantCulture, "[Measures].[{0}_{1}]", "Delta", 1)
                    : string.Format(CultureInfo.InvariantCulture, "[Measures].[{0}_{1}]", "Delta",
                        Convert.ToDouble(nameInfo[nameInfo.Count - 1].Split('_')[1], CultureInfo.InvariantCulture) + 1);

            }
        }

        public string DisplayExpression
        {
            get
            {
                return _displayExpression;
            }

            set
            {
                _displayExpression = value;
            }
        }

        /// <summary>
        /// Filled by CurrentKpiElements from the captions; in edit mode a value already here is
        /// kept as the KPI display name when the edited column is marked IsEdited.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return _displayName;
            }

            set
            {
                _displayName = value;
            }
        }

        /// <summary>
        /// Unique column name used by KpiElementsOnEdit to find the edited column in
        /// GridEditColumnCollection.
        /// </summary>
        public string EditDeltaName
        {
            get
            {
                return _editDeltaName;
            }

            set
            {
                _editDeltaName = value;
            }
        }

        public MeasureFormat FormatProperties
        {
            get
            {
                return _formatProperties;
            }

            set
            {
                _formatProperties = value;
                OnPropertyChanged("FormatProperties");
            }
        }

        /// <summary>
        /// Replaced by a new collection each time a non-null GridReport is set;
        /// SelectedActualColumn and SelectedTargetColumn are matched back to report elements
        /// through the UniqueColumnName of these pairs.
        /// </summary>
        public ObservableCollection<HeaderAliasPair> GridColumnCollection
        {
            get
            {
                return _gridColumnCollection;
            }
            internal set
            {
                _gridColumnCollection = value;
            }
        }

        public RelayCommand GridDeltaCommand { get; set; }

        public ObservableCollection<ColumnDisplayName> GridEditColumnCollection
        {
            get
            {
                return _gridEditColumnCollection;
            }

            set
            {
                _gridEditColumnCollection = value;
            }
        }

        public RelationalReport GridReport
        {
            get
            {
                return _gridReport;
            }

            set
            {
                // A null report is ignored, keeping the previous report and column list.
                if (value != null)
                {
                    _gridReport = value;
                    // Reads ConnectionType while building captions, so ConnectionType has to be
                    // set before the report for SSAS captions to appear.
                    GenerateMeasureCollection(_gridReport);
                }
            }
        }

        public bool IsMeasureFilter
        {
            get
            {
                return _isMeasureFilter;
            }

            set
            {
                _isMeasureFilter = value;
                OnPropertyChanged("IsMeasureFilter");
            }
        }

        /// <summary>
        /// When true, OK runs KpiElementsOnEdit instead of CurrentKpiElements.
        /// </summary>
        public bool IsToEdit { get; set; }

        /// <summary>
        /// Result of the OK path: a new SchemaInfo is assigned on each OK and left unchanged on
        /// Cancel.
        /// </summary>
        public SchemaInfo KpiSchema { get; set; }

        public MeasureFilters MeasureFilterInfo
        {
            get
            {
                return _measureFilterInfo;
            }

            set
            {
                _measureFilterInfo = value;
                OnPropertyChanged("MeasureFilterInfo");
            }
        }

        public HeaderAliasPair SelectedActualColumn
        {
            get
            {
                return _selectedActualColumn;
            }
            set
            {
                _selectedActualColumn = value;
                OnPropertyChanged("SelectedActualColumn");
            }
        }

        public DeltaColumnType SelectedColumnType
        {
            get
            {
                return _selectedColumnType;
            }

            set
            {
                _selectedColumnType = value;
                OnPropertyChanged("SelectedColumnType");
            }
        }

        public RangeIndicator SelectedIndication
        {
            get
            {
                return _seletedIndication;
            }

            set
            {
                _seletedIndication = value;
                OnPropertyChanged("SelectedIndication");
            }
        }

        public HeaderAliasPair SelectedTargetColumn
        {
            get
            {
                return _selectedTargetColumn;
            }

            set
            {
                _selectedTargetColumn = value;
                OnPropertyChanged("SelectedTargetColumn");
            }
        }

        public DeltaCalculationType SelectedValueType
        {
            get
            {
                return _selectedValueType;
            }

            set
            {
                _selectedValueType = value;
                // Runs before the change notification so a spark column has already been reset
                // when listeners see the new calculation type.
                ColumnTypeCondition();
                OnPropertyChanged("SelectedValueType");
            }
        }

        public bool SetBackground
        {
            get
            {
                return _setBackground;
            }

            set
            {
                _setBackground = value;
            }
        }

        /// <summary>
        /// To get measure dispaly expression
        /// </summary>
        /// <param name="actual">Actual Value</param>
        /// <param name="target">Target</param>
        /// <param name="gridDeltaExprssions">Delta Type</param>
        /// <returns>Expression</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public string GetDeltaDisplayExpression(string actual, string target, DeltaCalculationType gridDeltaExprssions)
        {
            // A calculation type not listed in the switch leaves the result as an empty string.
            var result = string.Empty;
            // For actual Sales and target Budget: AV gives [(Sales)], AvT gives
            // [(Sales)-(Budget)], AP gives [[(Sales)/(Budget)]*100], AVP subtracts 100 from that
            // percentage, and Combination puts the difference first and the AVP form after it in
            // parentheses.
            switch (gridDeltaExprssions)
            {
                case DeltaCalculationType.AV:
                    result = "[(" + actual + ")]";
                    break;
                case DeltaCalculationType.AvT:
                    result = "[(" + actual + ")-(" + target + ")]";
                    break;
                case DeltaCalculationType.AP:
                    result = "[[(" + actual + ")/(" + target + ")]*100]";
                    break;
                case DeltaCalculationType.AVP:
                    result = "[([(" + actual + ")/(" + target + ") ]*100)-100]";
                    break;
                case DeltaCalculationType.Combination:
                    result = "(" + actual + ")-(" + target + ")([([(" + actual + ")/(" + target + ") ]*100)-100])";
                    break;
            }

            return result;
        }

        /// <summary>
        /// SelectedValueType with SelectedColumnType compare
        /// </summary>
        private void ColumnTypeCondition()
        {
            // A spark column is kept only with AvT, the actual-minus-target type; any other type
            // switches the column type to a plain delta column.
            if (SelectedValueType != DeltaCalculationType.AvT && SelectedColumnType == DeltaColumnType.SparkColumn)
            {
                SelectedColumnType = DeltaColumnType.DeltaColumn;
            }
        }

        /// <summary>
        /// Builds KpiSchema for a new delta from the current selections. Both selected columns must
        /// be non-null and present among the report's column or row elements, because the matched
        /// schema entries are dereferenced without a check.
        /// </summary>
        private void CurrentKpiElements()
        {
            var actualValue = SelectedActualColumn;
            var targetValue = SelectedTargetColumn;
            // Column elements are searched before row elements; the first entry with a matching
            // unique name wins.
            var schema = GridReport.ColumnElements.Concat(GridReport.RowElements);
            var actualSchema = schema.FirstOrDefault(i => i.UniqueColumnName == actualValue.UniqueColumnName);

            var targetSchema = schema.FirstOrDefault(i => i.UniqueColumnName == targetValue.UniqueColumnName);
            var name = ConnectionType != ConnectionProviderType.SsasOleDb ? DeltaMappingName : DeltaMappingNameForSsas;
            var actualField = new KpiColumnInfo
            {
                Key = actualSchema.Key,
                UniqueColumName = actualValue.UniqueColumnName,
                SummaryType = actualSchema.SummaryType,
                IsExpression = actualSchema.IsExpression
            };
            var targetField = new KpiColumnInfo
            {
                Key = targetSchema.Key,
                UniqueColumName = targetValue.UniqueColumnName,
                SummaryType = targetSchema.SummaryType,
                IsExpression = targetSchema.IsExpression
            };
            // Non-SSAS schemas are identified by the generated unique name alone.
            if (ConnectionType != ConnectionProviderType.SsasOleDb)
            {
                KpiSchema = new SchemaInfo
                {
                    IsKpiSchema = true,
                    UniqueColumnName = name,
                    CustomColumnType = FieldType.MeasureField,
                    KpiInfo = new KpiInformation(actualField, targetField)
                };
            }
            else
            {
                var relationalSchema = new SchemaInfo();
                relationalSchema.IsKpiSchema = true;
                relationalSchema.UniqueColumnName = name;
                // Strips the measure wrapper: [Measures].[Delta_3] split on '.' gives [Delta_3],
                // which becomes Delta_3, the form DeltaMappingNameForSsas parses when numbering
                // the next delta.
                relationalSchema.ColumnName = name.Split('.')[1].Replace("[", "").Replace("]", "");
                relationalSchema.CustomColumnType = FieldType.MeasureField;
                relationalSchema.KpiInfo = new KpiInformation(actualField, targetField);
                KpiSchema = relationalSchema;
            }
            

            KpiSchema.KpiInfo.KpiCalculationType = SelectedValueType;

            // Percentage types (AP, AVP) force percentage format with the standard unit on the
            // schema's own format; every other type takes FormatProperties as set in the dialog.
            if (SelectedValueType == DeltaCalculationType.AP || SelectedValueType == DeltaCalculationType.AVP)
            {

                KpiSchema.FormatProperties.FormatType = DataValueFormat.PercentageFormat;
                KpiSchema.FormatProperties.Unit = NumberFormat.Standard;
            }
            else
            {
                KpiSchema.FormatProperties = FormatProperties;
            }

            KpiSchema.KpiInfo.Indication = SelectedIndication;
            KpiSchema.KpiInfo.SetBackground = SetBackground;
            KpiSchema.KpiInfo.ColumnType = SelectedColumnType;

            // Summary types are passed as strings; GetDeltaDisplayName uses them only for non-SSAS
            // reports that are not raw data.
            DisplayName = GetDeltaDisplayName(actualSchema.Caption, targetSchema.Caption,
                actualSchema.SummaryType.ToString(),
                targetSchema.SummaryType.ToString());
            KpiSchema.KpiInfo.DisplayName = DisplayName;
            // Built from captions rather than unique names, the same text shown in the display
            // name.
            DisplayExpression = GetDeltaDisplayExpression(actualSchema.Caption, targetSchema.Caption, SelectedValueType);
            KpiSchema.KpiInfo.DisplayExpression = DisplayExpression;
        }

        /// <summary>
        /// Lists every column and row element except dimension and image fields as a
        /// HeaderAliasPair, replacing the previous collection instance. The alias is the caption
        /// alone for SSAS or raw-data reports and otherwise the caption followed by the summary
        /// type in parentheses.
        /// </summary>
        private void GenerateMeasureCollection(RelationalReport GridReport)
        {
            GridColumnCollection = new ObservableCollection<HeaderAliasPair>();
            foreach (
                var info in
                    GridReport.ColumnElements.Concat(GridReport.RowElements)
                        .Where(i => i.ColumnType != FieldType.DimensionField && !(i.ColumnType == FieldType.ImageField)))
            {
                var summaryType = info.ColumnType == FieldType.MeasureField && info.ColumnType == FieldType.CalculatedMeasure &&
                                  info.IsAggregation
                    ? "AGG"
                    : info.SummaryType.ToString();
                var aliasPair = new HeaderAliasPair();
                if (ConnectionType== ConnectionProviderType.SsasOleDb || GridReport.IsRawData)
                    aliasPair.Alias = info.Caption;
                else
                    aliasPair.Alias = info.Caption + " (" + summaryType + ")";
                // This unique name is the key both KPI builders use to find the schema entry
                // again.
                aliasPair.UniqueColumnName = info.UniqueColumnName;
                aliasPair.ColumnType = info.ColumnType.ToString();
                GridColumnCollection.Add(aliasPair);
            }
        }

        /// <summary>
        /// Gets name of the Delta
        /// </summary>
        /// <param name="actual">Caption of the actual value</param>
        /// <param name="target">Caption of the target value</param>
        /// <returns>Name of the delta</returns>
        public string GetDeltaDisplayName(string actual, string target,string actualSummaryType,string targetSummaryType)
        {
            // For non-SSAS reports that are not raw data, the name reads actual-summary, localized
            // of, actual caption, localized VS, target-summary, localized of, target caption,
            // joined by single spaces; for SSAS, raw data or no report it is just actual, VS,
            // target.
            return ConnectionType != ConnectionProviderType.SsasOleDb && GridReport != null && !GridReport.IsRawData ?  actualSummaryType + " " + Localization.ResourceWrapper.EjGridPropertiesLoadedActionGetDeltaDisplayNameOf + " " + actual + " " + Localization.ResourceWrapper.EjGridPropertiesLoadedActionGetDeltaDisplayNameVS + " " + targetSummaryType + " " + Localization.ResourceWrapper.EjGridPropertiesLoadedActionGetDeltaDisplayNameOf + " " + target
                : actual + " " + Localization.ResourceWrapper.EjGridPropertiesLoadedActionGetDeltaDisplayNameVS + " " + target;
        }

        /// <summary>
        /// Rebuilds KpiSchema for an existing delta. The steps follow CurrentKpiElements, including
        /// a freshly generated unique name, but differ in format handling, display name choice and
        /// measure filter settings.
        /// </summary>
        private void KpiElementsOnEdit()
        {
            var actualValue = SelectedActualColumn;
            var targetValue = SelectedTargetColumn;
            var schema = GridReport.ColumnElements.Concat(GridReport.RowElements);
            var actualSchema = schema.FirstOrDefault(i => i.UniqueColumnName == actualValue.UniqueColumnName);

            var targetSchema = schema.FirstOrDefault(i => i.UniqueColumnName == targetValue.UniqueColumnName);
            var name = ConnectionType != ConnectionProviderType.SsasOleDb ? DeltaMappingName : DeltaMappingNameForSsas;
            var actualField = new KpiColumnInfo
            {
                Key = actualSchema.Key,
                UniqueColumName = actualValue.UniqueColumnName,
                SummaryType = actualSchema.SummaryType,
                IsExpression = actualSchema.IsExpression
            };
            var targetField = new KpiColumnInfo
            {
                Key = targetSchema.Key,
                UniqueColumName = targetValue.UniqueColumnName,
                SummaryType = targetSchema.SummaryType,
                IsExpression = targetSchema.IsExpression
            };
            if (ConnectionType != ConnectionProviderType.SsasOleDb)
            {
                KpiSchema = new SchemaInfo
                {
                    IsKpiSchema = true,
                    UniqueColumnName = name,
                    CustomColumnType = FieldType.MeasureField,
                    KpiInfo = new KpiInformation(actualField, targetField)
                };
            }
            else
            {
                var relationalSchema = new SchemaInfo();
                relationalSchema.IsKpiSchema = true;
                relationalSchema.UniqueColumnName = name;
                relationalSchema.ColumnName = name.Split('.')[1].Replace("[", "").Replace("]", "");
                relationalSchema.CustomColumnType = FieldType.MeasureField;
                relationalSchema.KpiInfo = new KpiInformation(actualField, targetField);
                KpiSchema = relationalSchema;
            }
            

            KpiSchema.KpiInfo.KpiCalculationType = SelectedValueType;
            // Unlike the new-delta path, non-percentage types do not copy FormatProperties, so the
            // schema keeps the format it was created with.
            if (SelectedValueType == DeltaCalculationType.AP || SelectedValueType == DeltaCalculationType.AVP)
            {
                KpiSchema.FormatProperties.FormatType = DataValueFormat.PercentageFormat;
                KpiSchema.FormatProperties.Unit = NumberFormat.Standard;
            }
            
            KpiSchema.KpiInfo.Indication = SelectedIndication;
            KpiSchema.KpiInfo.SetBackground = SetBackground;
            KpiSchema.KpiInfo.ColumnType = SelectedColumnType;
            // Holds the generated display name, used when the name was not edited by the user.
            var actualSummaryType = GetDeltaDisplayName(actualSchema.Caption, targetSchema.Caption,
                actualSchema.SummaryType.ToString(),
                targetSchema.SummaryType.ToString());
            // Finds the edited column by EditDeltaName, which must be present in
            // GridEditColumnCollection; when its IsEdited flag is set, the name already in
            // DisplayName is kept instead of the generated one.
            var isEdited = GridEditColumnCollection.FirstOrDefault(i => i.UniqueColumnName == EditDeltaName).IsEdited;
            KpiSchema.KpiInfo.DisplayName = isEdited ? DisplayName : actualSummaryType;
            DisplayExpression = GetDeltaDisplayExpression(actualSchema.Caption, targetSchema.Caption, SelectedValueType);
            KpiSchema.KpiInfo.DisplayExpression = DisplayExpression;
            // Measure filter settings are carried only in edit mode, and a FilterColumn is
            // attached only when the filter is on.
            KpiSchema.IsMeasureFilter = IsMeasureFilter;
            if (IsMeasureFilter)
            {
                KpiSchema.FilterInfo = new FilterColumn();
                KpiSchema.FilterInfo.MeasureFilterInfo = MeasureFilterInfo;
            }
        }

        /// <summary>
        /// Only the parameter OK builds a schema; any other value, including null, skips that step
        /// but still publishes, so subscribers get IsCreated false and KpiSchema stays unchanged.
        /// </summary>
        private void OkClick(object sender)
        {
            if (sender != null && sender.Equals("OK"))
            {

                if (IsToEdit)
                {
                    KpiElementsOnEdit();
                }
                else
                {
                    CurrentKpiElements();
                }
            }

            _eventAggregator.GetEvent<GridDeltaExecution>().Publish(new GridDeltaEventArgs
            {
                IsCreated = (sender != null && sender.Equals("OK")) 
            });
        }
    }
}
